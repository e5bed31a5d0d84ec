/*
 * Checks that DatabaseReader.ReadTable turns a delimited text file, and a chosen worksheet of a
 * generated .xlsx, into DataTable rows, and that DatabaseSetupForm previews the same cells. Each
 * test instance works in its own temporary folder, which the constructor creates and Dispose
 * deletes. WriteXlsx builds the workbook with System.IO.Packaging, so no spreadsheet program is
 * needed, and DatabaseTests reuses it for its own sheets.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Packaging;
using System.Text;
using Xunit;

namespace SelvaLia.Tests
{
    public class DatabaseReaderTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID in the folder name keeps repeated or parallel runs from sharing files.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "selvalia-db-" + Guid.NewGuid().ToString("N"));

        public DatabaseReaderTests() { Directory.CreateDirectory(_dir); }
        /// <summary>
        /// Deletion errors, such as a file still held open, are swallowed so cleanup never fails a
        /// test.
        /// </summary>
        public void Dispose() { try { Directory.Delete(_dir, true); } catch { } }

        /// <summary>写一个最小的 .xlsx：每个工作表一组行（单元格为共享字符串，以 "is:" 开头的写成内联字符串）。</summary>
        internal static void WriteXlsx(string path, params string[][][] sheets)
        {
            const string ns = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
            const string relNs = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            // FileMode.Create replaces any existing file. Cells that are not inline take
            // consecutive indexes from one counter shared by all sheets, and their text is
            // appended to the shared-string table in the same order, so index n always names the
            // nth <si>. For example, two sheets of two cells each use indexes 0 to 3.
            using (Package pkg = Package.Open(path, FileMode.Create))
            {
                var wbUri = new Uri("/xl/workbook.xml", UriKind.Relative);
                PackagePart wb = pkg.CreatePart(wbUri, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml");
                pkg.CreateRelationship(wbUri, TargetMode.Internal, relNs + "/officeDocument");
                var sheetList = new StringBuilder();
                var shared = new StringBuilder();
                int count = 0;
                for (int s = 0; s < sheets.Length; s++)
                {
                    var sheetUri = new Uri("/xl/worksheets/sheet" + (s + 1) + ".xml", UriKind.Relative);
                    PackagePart sp = pkg.CreatePart(sheetUri, "application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml");
                    // The workbook's <sheet> entry must carry this relationship id as r:id, or a
                    // reader cannot find the worksheet part.
                    PackageRelationship rel = wb.CreateRelationship(new Uri("worksheets/sheet" + (s + 1) + ".xml", UriKind.Relative), TargetMode.Internal, relNs + "/worksheet");
                    sheetList.Append("<sheet name=\"Sheet" + (s + 1) + "\" sheetId=\"" + (s + 1) + "\" r:id=\"" + rel.Id + "\"/>");
                    var data = new StringBuilder();
                    for (int r = 0; r < sheets[s].Length; r++)
                    {
                        data.Append("<row>");
                        for (int c = 0; c < sheets[s][r].Length; c++)
                        {
                            // Column letters come from 'A' + c, so a row may hold at most 26
                            // cells.
                            string cell = "<c r=\"" + (char)('A' + c) + (r + 1) + "\" t=\"";
                            // A value written as "is:X9" is stored inline as X9 and uses no
                            // shared-string index.
                            if (sheets[s][r][c].StartsWith("is:"))
                            {
                                data.Append(cell + "inlineStr\"><is><t>" + sheets[s][r][c].Substring(3) + "</t></is></c>");
                                continue;
                            }
                            data.Append(cell + "s\"><v>" + count++ + "</v></c>");
                            shared.Append("<si><t>" + sheets[s][r][c] + "</t></si>");
                        }
                        data.Append("</row>");
                    }
                    Write(sp, "<worksheet xmlns=\"" + ns + "\"><sheetData>" + data + "</sheetData></worksheet>");
                }
                PackagePart sst = pkg.CreatePart(new Uri("/xl/sharedStrings.xml", UriKind.Relative), "application/vnd.openxmlformats-officedocument.spreadsheetml.sharedStrings+xml");
                Write(sst, "<sst xmlns=\"" + ns + "\">" + shared + "</sst>");
                // The workbook part is written last because its sheet list is only complete after
                // the loop.
                Write(wb, "<workbook xmlns=\"" + ns + "\" xmlns:r=\"" + relNs + "\"><sheets>" + sheetList + "</sheets></workbook>");
            }
        }

        private static void Write(PackagePart part, string xml)
        {
            // UTF8Encoding(false) writes the part without a byte-order mark.
            using (var w = new StreamWriter(part.GetStream(FileMode.Create), new UTF8Encoding(false))) w.Write(xml);
        }

        [Fact]
        public void ReadsDelimitedTextWithHeader()
        {
            string path = Path.Combine(_dir, "a.csv");
            // Expected result: the blank line yields no record, so two rows remain. "Pear" has no
            // second field and reads as an empty Code, and "001" keeps its leading zeros as text.
            File.WriteAllText(path, "Name;Code\r\n苹果;001\r\n\r\nPear\r\n", new UTF8Encoding(true));
            var doc = new LabelDocument { DatabaseType = 1, DatabaseFile = path, DatabaseSeparator = ";", DatabaseHasHeader = true };

            DataTable t = DatabaseReader.ReadTable(doc);
            Assert.Equal(2, t.Rows.Count);
            Assert.Equal("苹果", t.Rows[0]["Name"]);
            Assert.Equal("001", t.Rows[0]["Code"]);
            Assert.Equal("", t.Rows[1]["Code"]);
        }

        [Fact]
        public void ReadsNamedXlsxSheet()
        {
            string path = Path.Combine(_dir, "a.xlsx");
            WriteXlsx(path,
                new[] { new[] { "Name", "Qty" }, new[] { "A", "1" } },
                new[] { new[] { "Code", "Price" }, new[] { "is:X9", "2.5" }, new[] { "Y8" } });
            // DatabaseTable selects the second sheet. The result has two rows even though the last
            // row holds a single cell, and "2.5", stored as a shared string, comes back as text.
            var doc = new LabelDocument { DatabaseType = 0, DatabaseFile = path, DatabaseHasHeader = true, DatabaseTable = "Sheet2" };

            DataTable t = DatabaseReader.ReadTable(doc);
            Assert.Equal(2, t.Rows.Count);
            Assert.Equal("X9", t.Rows[0]["Code"]);
            Assert.Equal("2.5", t.Rows[0]["Price"]);
            Assert.Equal("Y8", t.Rows[1]["Code"]);
            // 设置窗口的预览读同一个内联字符串
            using (DatabaseSetupForm f = new DatabaseSetupForm(doc))
                Assert.Equal("X9", Ui.Field<DataTable>(f, "_table").Rows[0]["Code"]);
        }
    }
}
