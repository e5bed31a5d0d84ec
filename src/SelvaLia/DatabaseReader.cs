/*
 * Loads tabular data for a label document into a DataTable from one of four sources, chosen by an
 * integer type. The sources are XLSX workbooks read directly as ZIP packages of XML parts,
 * delimited text files, Access databases through OleDb, and MySQL through a driver assembly loaded
 * by reflection. The XLSX and text paths both reduce their input to a list of string rows and pass
 * it to BuildTable, which creates string columns named from the header row or as "列N". The Access
 * path builds bracket-quoted SELECT statements. It shares connection-string building and
 * open-error wrapping across full reads, previews, row counts and table listing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Reflection;
using System.IO;
using System.IO.Packaging;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

namespace SelvaLia
{
    public static class DatabaseReader
    {
        /// <summary>
        /// A null document yields null. Type 2 goes straight to the four-argument ReadAccess, so
        /// the document's field list limits which columns are read. Every other type goes through
        /// the general overload, which takes no field list.
        /// </summary>
        public static DataTable ReadTable(LabelDocument doc)
        {
            if (doc == null) return null;
            if (doc.DatabaseType == 2)
                return ReadAccess(doc.DatabaseFile, doc.DatabaseTable, doc.DatabasePassword, doc.DatabaseFields);
            return ReadTable(doc.DatabaseType, doc.DatabaseFile, doc.DatabaseSeparator,
                doc.DatabaseHasHeader, doc.DatabaseTable, doc.DatabaseConnString, doc.DatabasePassword);
        }

        public static DataTable ReadTable(int type, string file, string separator, bool hasHeader,
                                          string table, string connString)
        {
            // Same as the seven-argument overload with no password.
            return ReadTable(type, file, separator, hasHeader, table, connString, null);
        }

        public static DataTable ReadTable(int type, string file, string separator, bool hasHeader,
                                          string table, string connString, string password)
        {
            // Type codes are 0 for XLSX, 1 for text, 2 for Access and 3 for MySQL. Any other value
            // returns null instead of throwing.
            switch (type)
            {
                case 0:
                    return ReadExcel(file, hasHeader, table);
                case 1:
                    return ReadText(file, separator, hasHeader);
                case 2:
                    return ReadAccess(file, table, password);
                case 3:
                    return ReadMySql(connString, table);
                default:
                    return null;
            }
        }

        // ===== Excel (XLSX，OPC/ZIP + OpenXML) =====
        public static DataTable ReadExcel(string file, bool hasHeader, string sheetName)
        {
            // A missing file returns null, while unreadable content throws, so callers see two
            // different failure paths.
            if (string.IsNullOrEmpty(file) || !File.Exists(file)) return null;
            // The extension check is case-insensitive through ToLower. Legacy binary workbooks are
            // rejected because only the OPC/XML layout is parsed here.
            if (file.ToLower().EndsWith(".xls"))
                throw new Exception("老版 .xls 请先另存为 .xlsx 格式。");

            List<string> sheetNames = new List<string>();
            // The package is opened read-only and disposed in the finally block only after
            // ReadSheet returns, because ReadSheet reads its parts from this same open package.
            Package pkg = Package.Open(file, FileMode.Open, FileAccess.Read, FileShare.Read);
            try
            {
                XElement wb = LoadXml(pkg, "/xl/workbook.xml");
                if (wb != null)
                {
                    // Collects sheet names in workbook order, matching on the local name so any
                    // namespace prefix is accepted.
                    foreach (XElement el in wb.Descendants())
                    {
                        if (el.Name.LocalName == "sheet" && el.Attribute("name") != null)
                            sheetNames.Add(el.Attribute("name").Value);
                    }
                }
                if (sheetNames.Count == 0) throw new Exception("未找到工作表。");
                // An empty or unknown requested name falls back to the first sheet instead of
                // failing. For example, asking for "Sheet9" in a workbook with "Sheet1" and
                // "Sheet2" reads "Sheet1".
                if (string.IsNullOrEmpty(sheetName) || !sheetNames.Contains(sheetName)) sheetName = sheetNames[0];
                return ReadSheet(pkg, sheetName, hasHeader);
            }
            finally { ((IDisposable)pkg).Dispose(); }
        }

        /// <summary>
        /// Resolves a sheet name to its worksheet part in three hops: the relationship id on the
        /// sheet element in workbook.xml, the matching Relationship Target in workbook.xml.rels,
        /// then the part itself. The cells are then read row by row, with shared strings
        /// substituted.
        /// </summary>
        private static DataTable ReadSheet(Package pkg, string sheetName, bool hasHeader)
        {
            // 1. 从 workbook.xml 定位 sheet 对应关系 id
            string rId = null;
            XElement wb = LoadXml(pkg, "/xl/workbook.xml");
            XElement rels = LoadXml(pkg, "/xl/_rels/workbook.xml.rels");
            string wantTarget = null;
            if (wb != null)
            {
                foreach (XElement el in wb.Descendants())
                {
                    if (el.Name.LocalName == "sheet" && el.Attribute("name") != null &&
                        el.Attribute("name").Value == sheetName)
                    {
                        // The relationship id normally sits in the officeDocument relationships
                        // namespace. The fallback loop accepts any attribute whose local name is
                        // "id".
                        XAttribute idAttr = el.Attribute(XName.Get("id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships"));
                        if (idAttr == null)
                        {
                            foreach (XAttribute a in el.Attributes())
                                if (a.Name.LocalName == "id") { idAttr = a; break; }
                        }
                        if (idAttr != null) rId = idAttr.Value;
                        // Stops at the first sheet with a matching name, whether or not an id was
                        // found.
                        break;
                    }
                }
            }

            // 2. 用 rId 查关系，定位工作表 part path
            if (rId != null && rels != null)
            {
                foreach (XElement el in rels.Descendants())
                {
                    if (el.Name.LocalName == "Relationship" && el.Attribute("Id") != null &&
                        el.Attribute("Id").Value == rId && el.Attribute("Target") != null)
                    {
                        wantTarget = el.Attribute("Target").Value;
                        break;
                    }
                }
            }

            string sheetPath;
            if (wantTarget != null)
            {
                sheetPath = wantTarget;
                // Targets are normally relative to /xl/, so "worksheets/sheet2.xml" becomes
                // "/xl/worksheets/sheet2.xml". Targets that already start with "/" are kept as
                // they are.
                if (!sheetPath.StartsWith("/")) sheetPath = "/xl/" + sheetPath;
                // Collapses a doubled "/xl//xl/" prefix and a "worksheets/../" step so the string
                // matches a part name inside the package.
                sheetPath = sheetPath.Replace("/xl//xl/", "/xl/").Replace("/xl/worksheets/../", "/");
            }
            else
            {
                // When no relationship resolved, the conventional first sheet part is assumed. If
                // that part is absent, LoadXml returns null and the exception below is thrown.
                sheetPath = "/xl/worksheets/sheet1.xml";   // 兜底（非常规文件）
            }

            // 共享字符串表
            List<string> strings = new List<string>();
            XElement sst = LoadXml(pkg, "/xl/sharedStrings.xml");
            if (sst != null)
            {
                // Each si element's Value joins all of its text runs, so rich text comes out as
                // plain text. The list position equals the shared-string index used by cells of
                // type "s".
                foreach (XElement si in sst.Descendants())
                    if (si.Name.LocalName == "si") strings.Add(si.Value);
            }
            // 定位 sheet
            XElement sheetRoot = LoadXml(pkg, sheetPath);
            if (sheetRoot == null) throw new Exception("无法读取工作表: " + sheetPath);

            int maxCols = 0;
            List<List<string>> rows = new List<List<string>>();
            foreach (XElement row in sheetRoot.Descendants())
            {
                if (row.Name.LocalName != "row") continue;
                List<string> cells = new List<string>();
                foreach (XElement cell in row.Elements())
                {
                    if (cell.Name.LocalName != "c") continue;
                    string r = cell.Attribute("r") != null ? cell.Attribute("r").Value : "";
                    // ColIndex gives the zero-based column from the cell reference, e.g. "C5"
                    // gives 2. Empty cells may be omitted from the XML, so the row is padded with
                    // empty strings up to that index; a row holding only C5 becomes ["", "",
                    // value].
                    int col = ColIndex(r);
                    while (cells.Count < col) cells.Add("");
                    // The t attribute selects how the value is read: "s" means the v text is a
                    // shared-string index, "inlineStr" takes the text of the is element, and
                    // anything else keeps the raw v text.
                    string type = cell.Attribute("t") != null ? cell.Attribute("t").Value : "";
                    string val = "";
                    foreach (XElement ch in cell.Elements())
                    {
                        if (ch.Name.LocalName == "v") val = ch.Value;
                        else if (ch.Name.LocalName == "is" && type == "inlineStr") val = ch.Value;
                    }
                    // If the index does not parse or is out of range, the raw v text stays as the
                    // value.
                    if (type == "s")
                    {
                        int idx;
                        if (int.TryParse(val, out idx) && idx >= 0 && idx < strings.Count) val = strings[idx];
                    }
                    cells.Add(val);
                }
                // Rows can differ in length, so maxCols tracks the widest one for BuildTable to
                // pad the others.
                if (cells.Count > maxCols) maxCols = cells.Count;
                rows.Add(cells);
            }
            // A sheet with no row elements is an error, not an empty table.
            if (rows.Count == 0) throw new Exception("工作表为空。");
            return BuildTable(rows, maxCols, hasHeader);
        }

        // ===== 文本文件（CSV/TXT） =====
        public static DataTable ReadText(string file, string separator, bool hasHeader)
        {
            if (string.IsNullOrEmpty(file) || !File.Exists(file)) return null;
            // An empty separator defaults to a comma.
            if (string.IsNullOrEmpty(separator)) separator = ",";
            List<string[]> all = new List<string[]>();
            // Text is decoded with the system default code page unless a byte-order mark
            // identifies a Unicode encoding, because BOM detection is turned on.
            using (StreamReader sr = new StreamReader(file, Encoding.Default, true))
            {
                // Turns CRLF and lone CR into LF so that files with any line-ending style split
                // into the same lines.
                string text = sr.ReadToEnd().Replace("\r\n", "\n").Replace('\r', '\n');
                string[] lines = text.Split('\n');
                foreach (string line in lines)
                {
                    // Whitespace-only lines are dropped, so they never become records and never
                    // count as the header.
                    if (line.Trim().Length == 0) continue;
                    // Splits on the whole separator string, so multi-character separators work.
                    // StringSplitOptions.None keeps empty fields so that column positions stay
                    // aligned.
                    all.Add(line.Split(new string[] { separator }, StringSplitOptions.None));
                }
            }
            if (all.Count == 0) throw new Exception("文件为空。");
            int maxCols = 0;
            foreach (string[] row in all) if (row.Length > maxCols) maxCols = row.Length;
            if (maxCols == 0) throw new Exception("无法解析列。");
            List<List<string>> rows = new List<List<string>>();
            foreach (string[] row in all)
            {
                List<string> cells = new List<string>();
                // Pads every row to the widest row; for example, rows of 3 and 5 fields both
                // become 5 cells.
                for (int i = 0; i < maxCols; i++)
                    cells.Add(i < row.Length ? row[i] : "");
                rows.Add(cells);
            }
            // 表头去掉首尾空格，与 DatabaseSetupForm.LoadText 保存的字段名一致（xlsx 不去）
            if (hasHeader) for (int i = 0; i < maxCols; i++) rows[0][i] = rows[0][i].Trim();
            return BuildTable(rows, maxCols, hasHeader);
        }

        // ===== Access（.mdb Jet 4.0 / .accdb ACE 12.0）=====
        public static string BuildAccessConnString(string file, string password)
        {
            // The provider is chosen by extension: ".accdb" uses ACE 12.0, and anything else,
            // including ".mdb", uses Jet 4.0.
            string prov = file.ToLower().EndsWith(".accdb") ? "Provider=Microsoft.ACE.OLEDB.12.0;" : "Provider=Microsoft.Jet.OLEDB.4.0;";
            string cs = prov + "Data Source=" + QuoteConnValue(file) + ";";
            if (!string.IsNullOrEmpty(password))
                cs += "Jet OLEDB:Database Password=" + QuoteConnValue(password) + ";";
            return cs;
        }

        /// <summary>
        /// Wraps the value in double quotes, doubling any embedded quotes, when it contains ';' or
        /// '"'. For example, a;b"c becomes "a;b""c". Other values pass through unchanged.
        /// </summary>
        internal static string QuoteConnValue(string v)
        {
            if (v.IndexOf(';') >= 0 || v.IndexOf('"') >= 0)
                return "\"" + v.Replace("\"", "\"\"") + "\"";
            return v;
        }

        /// <summary>
        /// Any failure to open the database, such as a wrong password or a missing provider,
        /// returns false because every exception is swallowed.
        /// </summary>
        public static bool TestAccessConnection(string file, string password)
        {
            if (string.IsNullOrEmpty(file) || !File.Exists(file)) return false;
            try
            {
                using (OleDbConnection cn = new OleDbConnection(BuildAccessConnString(file, password)))
                {
                    cn.Open();
                    cn.Close();
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        // 不限行数
        public static DataTable ReadAccess(string file, string table)
        {
            return ReadAccess(file, table, null, null);
        }

        public static DataTable ReadAccess(string file, string table, string password)
        {
            return ReadAccess(file, table, password, null);
        }

        // 全量读取；fields 为要读的列名数组（null/空 → 全部）
        public static DataTable ReadAccess(string file, string table, string password, string[] fields)
        {
            // A maxRows of 0 adds no TOP clause, so every row is read.
            return ReadAccessCore(file, table, password, fields, 0);
        }

        // 预览：Top {maxRows}（默认 200）
        public static DataTable ReadAccessPreview(string file, string table, string password, int maxRows)
        {
            // A non-positive maxRows uses 200, so 0 produces SELECT TOP 200 * FROM [table].
            // Passing null fields returns all columns.
            return ReadAccessCore(file, table, password, null, maxRows > 0 ? maxRows : 200);
        }

        /// <summary>
        /// A missing file returns an empty list rather than null. Only schema rows whose TABLE_TYPE
        /// is exactly "TABLE" are listed, which leaves out entries the provider reports with other
        /// types, such as views.
        /// </summary>
        public static List<string> ListAccessTables(string file, string password)
        {
            List<string> list = new List<string>();
            if (string.IsNullOrEmpty(file) || !File.Exists(file)) return list;
            string cs = BuildAccessConnString(file, password);
            using (OleDbConnection cn = new OleDbConnection(cs))
            {
                // Open failures are rethrown with a localized hint about the password, followed by
                // the provider's own message.
                try { cn.Open(); } catch (OleDbException ex) { throw AccessOpenError(ex); }
                DataTable dt = cn.GetSchema("Tables");
                foreach (DataRow r in dt.Rows)
                {
                    string tType = r["TABLE_TYPE"] == null ? "" : r["TABLE_TYPE"].ToString();
                    if (tType == "TABLE")
                        list.Add(r["TABLE_NAME"].ToString());
                }
            }
            return list;
        }

        // 目标表总行数
        public static int CountAccessRows(string file, string table, string password)
        {
            // Returns 0 for a missing file or an empty table name. The table name is escaped
            // through Bracket.
            if (string.IsNullOrEmpty(file) || !File.Exists(file) || string.IsNullOrEmpty(table)) return 0;
            string cs = BuildAccessConnString(file, password);
            using (OleDbConnection cn = new OleDbConnection(cs))
            {
                try { cn.Open(); } catch (OleDbException ex) { throw AccessOpenError(ex); }
                using (OleDbCommand cmd = new OleDbCommand("SELECT COUNT(*) FROM " + Bracket(table), cn))
                {
                    object o = cmd.ExecuteScalar();
                    int n;
                    // The scalar is parsed from its string form, so any numeric type returned by
                    // the provider is accepted. Null, DBNull or unparsable text gives 0.
                    return (o != null && !(o is DBNull) && int.TryParse(o.ToString(), out n)) ? n : 0;
                }
            }
        }

        // 选表（fields 为 null/空 → SELECT *；否则 SELECT [f1],[f2]）+ TOP 截断
        private static DataTable ReadAccessCore(string file, string table, string password, string[] fields, int maxRows)
        {
            if (string.IsNullOrEmpty(file) || !File.Exists(file)) return null;
            string cs = BuildAccessConnString(file, password);
            using (OleDbConnection cn = new OleDbConnection(cs))
            {
                try { cn.Open(); } catch (OleDbException ex) { throw AccessOpenError(ex); }
                string t = table;
                // An empty table name falls back to the first user table in schema order, and
                // throws if there is none.
                if (string.IsNullOrEmpty(t)) t = FirstAccessTable(cn);
                string sel = BuildAccessSelect(t, fields, maxRows);
                using (OleDbCommand cmd = new OleDbCommand(sel, cn))
                {
                    OleDbDataAdapter da = new OleDbDataAdapter(cmd);
                    DataTable result = new DataTable();
                    // Column names and types come from the provider, unlike the all-string columns
                    // built for XLSX and text.
                    da.Fill(result);
                    return result;
                }
            }
        }

        private static Exception AccessOpenError(Exception ex)
        {
            // The hint and the original message are joined on separate lines. The original
            // exception is not attached as InnerException.
            return new Exception(SelvaLia.LangService.T("无法打开 Access 数据库，请检查数据库密码是否正确。", "無法開啟 Access 資料庫，請檢查資料庫密碼是否正確。", "Cannot open the Access database. Please check whether the database password is correct.") + "\r\n" + ex.Message);
        }

        private static string FirstAccessTable(OleDbConnection cn)
        {
            DataTable dt = cn.GetSchema("Tables");
            foreach (DataRow r in dt.Rows)
            {
                string tType = r["TABLE_TYPE"] == null ? "" : r["TABLE_TYPE"].ToString();
                if (tType == "TABLE") return r["TABLE_NAME"].ToString();
            }
            throw new Exception("未找到数据表。");
        }

        /// <summary>
        /// For example, table "Orders", fields {"Id","Name"} and maxRows 200 give SELECT TOP 200
        /// [Id],[Name] FROM [Orders].
        /// </summary>
        private static string BuildAccessSelect(string table, string[] fields, int maxRows)
        {
            StringBuilder sb = new StringBuilder("SELECT ");
            if (maxRows > 0)
                sb.Append("TOP ").Append(maxRows).Append(' ');
            sb.Append(ColumnsClause(fields)).Append(" FROM ").Append(Bracket(table));
            return sb.ToString();
        }

        private static string ColumnsClause(string[] fields)
        {
            // A null or empty array, or one holding only empty names, yields "*".
            if (fields == null || fields.Length == 0) return "*";
            StringBuilder sb = new StringBuilder();
            foreach (string f in fields)
            {
                if (string.IsNullOrEmpty(f)) continue;
                if (sb.Length > 0) sb.Append(',');
                sb.Append(Bracket(f));
            }
            return sb.Length == 0 ? "*" : sb.ToString();
        }

        private static string Bracket(string name)
        {
            // Doubles every closing bracket inside the name, so a]b becomes [a]]b]. Null becomes
            // [].
            return "[" + (name == null ? "" : name.Replace("]", "]]")) + "]";
        }

        // ===== MySql（反射加载 MySql.Data.dll） =====
        public static DataTable ReadMySql(string connString, string table)
        {
            // An empty connection string returns null before the driver is loaded.
            if (string.IsNullOrEmpty(connString)) return null;
            // The driver DLL is loaded from the application startup directory, and every call goes
            // through reflection, so there is no compile-time reference to it.
            Assembly asm = Assembly.LoadFrom(
                Path.Combine(Application.StartupPath, "MySql.Data.dll"));
            Type connType = asm.GetType("MySql.Data.MySqlClient.MySqlConnection");
            object conn = Activator.CreateInstance(connType, new object[] { connString });
            // Open runs before the try block, so the Close in finally only runs once a connection
            // has actually opened.
            conn.GetType().InvokeMember("Open",
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod,
                null, conn, null);
            try
            {
                if (string.IsNullOrEmpty(table))
                {
                    // 取第一个表
                    DataTable schema = conn.GetType().InvokeMember("GetSchema",
                        BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance,
                        null, conn, new object[] { "Tables" }) as DataTable;
                    // Without a table name, uses the TABLE_NAME of the first row of the "Tables"
                    // schema. An empty schema throws.
                    if (schema != null && schema.Rows.Count > 0)
                        table = schema.Rows[0]["TABLE_NAME"].ToString();
                    if (string.IsNullOrEmpty(table)) throw new Exception("未找到数据表。");
                }
                Type adapterType = asm.GetType("MySql.Data.MySqlClient.MySqlDataAdapter");
                object adapter = Activator.CreateInstance(adapterType,
                    new object[] { "SELECT * FROM `" + table.Replace("`", "``") + "`", conn });
                DataTable result = new DataTable();
                adapterType.InvokeMember("Fill",
                    BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance,
                    null, adapter, new object[] { result });
                return result;
            }
            finally
            {
                conn.GetType().InvokeMember("Close",
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod,
                    null, conn, null);
            }
        }

        /// <summary>
        /// With hasHeader, the first row supplies the column names and is skipped as data. Empty
        /// header cells become "列" plus the 1-based column number, so ["Name",""] gives "Name" and
        /// "列2". Duplicate names make Columns.Add throw a DuplicateNameException. A header-only
        /// input gives columns but no rows.
        /// </summary>
        private static DataTable BuildTable(List<List<string>> rows, int maxCols, bool hasHeader)
        {
            DataTable dt = new DataTable();
            int start = hasHeader ? 1 : 0;
            if (hasHeader)
            {
                List<string> header = rows[0];
                for (int c = 0; c < maxCols; c++)
                {
                    string name = (c < header.Count && header[c].Length > 0) ? header[c] : ("列" + (c + 1));
                    dt.Columns.Add(name, typeof(string));
                }
            }
            else
            {
                for (int c = 0; c < maxCols; c++)
                    dt.Columns.Add("列" + (c + 1), typeof(string));
            }
            for (int r = start; r < rows.Count; r++)
            {
                DataRow dr = dt.NewRow();
                List<string> cells = rows[r];
                for (int c = 0; c < maxCols; c++)
                    dr[c] = c < cells.Count ? cells[c] : "";
                dt.Rows.Add(dr);
            }
            return dt;
        }

        /// <summary>
        /// Returns null when the part is missing, unreadable or not well-formed XML, because every
        /// exception is swallowed. Callers treat null as "absent".
        /// </summary>
        private static XElement LoadXml(Package pkg, string partPath)
        {
            try
            {
                Uri uri = new Uri(partPath, UriKind.Relative);
                if (!pkg.PartExists(uri)) return null;
                using (Stream s = pkg.GetPart(uri).GetStream())
                    return XElement.Load(s);
            }
            catch { return null; }
        }

        /// <summary>
        /// Reads the leading uppercase letters as base 26 with A=1, then subtracts one. For
        /// example, "AB12" gives 1*26+2 = 28, which returns 27. Reading stops at the first other
        /// character, so an empty or digit-only reference returns -1 and the padding loop adds
        /// nothing.
        /// </summary>
        private static int ColIndex(string cellRef)
        {
            int col = 0;
            foreach (char ch in cellRef)
            {
                if (ch >= 'A' && ch <= 'Z') col = col * 26 + (ch - 'A' + 1);
                else break;
            }
            return col - 1;
        }
    }
}
