/*
 * Exercises database sources end to end: MariaDB tables read through DatabaseReader and
 * DatabaseSetupForm, and a delimited text file driven through LabelForm's setup, record-selection
 * and record-stepping commands. MySQL tests call CreateDatabase, which records a per-test database
 * name in _mysqlDb; Dispose drops that database afterward, so tests that never call it never
 * contact the server. Dialog-driven tests register a callback that acts only on the expected form
 * and returns false for any other, then invoke the LabelForm command that opens that dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Xunit;

namespace SelvaLia.Tests
{
    public class DatabaseTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "selvalia-dbt-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Null until CreateDatabase runs; Dispose uses it to decide whether a database must be
        /// dropped.
        /// </summary>
        private string _mysqlDb;

        public DatabaseTests() { Directory.CreateDirectory(_dir); }

        public void Dispose()
        {
            // Folder cleanup errors are swallowed, but a failure to drop the database still throws
            // out of Dispose.
            try { Directory.Delete(_dir, true); } catch { }
            if (_mysqlDb != null)
                using (MySqlConnection cn = new MySqlConnection(ServerConn)) { cn.Open(); Exec(cn, "DROP DATABASE " + _mysqlDb); }
        }

        /// <summary>
        /// MariaDB 连接（不含库名）：环境变量 SELVALIA_MYSQL，默认为 .ci/run 启动的本机服务器。
        /// </summary>
        private static string ServerConn
        {
            // The string must end with ';' because CreateDatabase appends "Database=..." directly
            // after it; the built-in default already does.
            get { return Environment.GetEnvironmentVariable("SELVALIA_MYSQL") ?? "Server=127.0.0.1;Port=3306;User Id=selvalia;Password=selvalia;"; }
        }

        /// <summary>
        /// 建本测试专用的库（Dispose 时删除），执行给出的建表语句，返回含 Database= 的连接字符串。
        /// 并发的测试运行各用各的库。
        /// </summary>
        private string CreateDatabase(params string[] ddl)
        {
            // Eight hex characters of a new GUID give each test its own database name, so
            // concurrent runs never share one.
            _mysqlDb = "selvalia_test_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (MySqlConnection cn = new MySqlConnection(ServerConn))
            {
                cn.Open();
                // utf8mb4 lets the non-ASCII sample values round-trip unchanged.
                Exec(cn, "CREATE DATABASE " + _mysqlDb + " CHARACTER SET utf8mb4");
            }
            // The tables are created over a second connection that names the new database, running
            // one DDL statement per Exec call.
            string conn = ServerConn + "Database=" + _mysqlDb + ";";
            using (MySqlConnection cn = new MySqlConnection(conn))
            {
                cn.Open();
                foreach (string sql in ddl) Exec(cn, sql);
            }
            return conn;
        }

        private static void Exec(MySqlConnection cn, string sql, params object[] args)
        {
            using (MySqlCommand cmd = new MySqlCommand(sql, cn))
            {
                // Arguments bind by position to @p0, @p1 and so on, matching the placeholders in
                // the INSERT statements below.
                for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
                cmd.ExecuteNonQuery();
            }
        }

        private static void Insert(string conn, string sql, params object[] args)
        {
            // Each insert opens and closes its own connection.
            using (MySqlConnection cn = new MySqlConnection(conn)) { cn.Open(); Exec(cn, sql, args); }
        }

        [Fact]
        public void ReadsMySqlTableIntoRecords()
        {
            string conn = CreateDatabase("CREATE TABLE goods (Name VARCHAR(40), Qty INT, Note VARCHAR(40))");
            // A null Note, and a value containing ';' and quotes, check that database values are
            // not re-parsed as delimited text.
            Insert(conn, "INSERT INTO goods VALUES (@p0, @p1, @p2)", "苹果", 12, null);
            Insert(conn, "INSERT INTO goods VALUES (@p0, @p1, @p2)", "Pear; \"B\"", 7, "x");
            var doc = new LabelDocument
            {
                DatabaseType = 3, DatabaseConnString = conn, DatabaseTable = "goods",
                DatabaseFields = new[] { "Name", "Qty", "Note" }
            };

            doc.DbTable = DatabaseReader.ReadTable(doc);
            Assert.Equal(2, doc.DbTable.Rows.Count);
            // DbIndex counts from 1, so 1 selects the first inserted row; its null Note resolves
            // to an empty string inside the brackets.
            doc.DbIndex = 1;
            Assert.Equal("苹果 x12 []", doc.ResolveDbText("{Name} x{Qty} [{Note}]"));
            doc.DbIndex = 2;
            Assert.Equal("Pear; \"B\" x7 [x]", doc.ResolveDbText("{Name} x{Qty} [{Note}]"));
        }

        [Fact]
        public void SetupFormLoadsFieldsOfTheChosenMySqlTable()
        {
            // 表 a_goods 排在前面；重新打开设置窗口时选回保存的 b_orders，字段与预览须换成它的
            string conn = CreateDatabase("CREATE TABLE a_goods (Name VARCHAR(20))",
                "CREATE TABLE b_orders (OrderNo VARCHAR(20), Customer VARCHAR(20))");
            Insert(conn, "INSERT INTO b_orders VALUES (@p0, @p1)", "A-1", "张三");
            // 读取失败时窗口会弹出模态消息框，所以先确认驱动在程序目录
            Assert.True(File.Exists(Path.Combine(System.Windows.Forms.Application.StartupPath, "MySql.Data.dll")));
            // MySQL 类型也要先选一个文件才会加载（原有行为）
            string marker = Path.Combine(_dir, "mysql.txt");
            File.WriteAllText(marker, "");
            var doc = new LabelDocument { DatabaseType = 3, DatabaseFile = marker, DatabaseConnString = conn, DatabaseTable = "b_orders" };

            using (DatabaseSetupForm f = new DatabaseSetupForm(doc))
            {
                // The saved table must be selected again even though a_goods sorts first.
                // FieldsInfo lists each column followed by ';', and RowCount matches the single
                // row inserted into b_orders.
                Assert.Equal("b_orders", f.SelectedTable);
                Assert.Equal("OrderNo;Customer;", f.FieldsInfo());
                Assert.Equal(1, f.RowCount);
            }
        }

        [Fact]
        public void LabelWindowSetsUpTextSourceAndTicksRecordsToPrint()
        {
            string path = Path.Combine(_dir, "list.csv");
            // A header line followed by three records.
            File.WriteAllText(path, "Name,Qty\r\nA,1\r\nB,2\r\nC,3\r\n", new UTF8Encoding(true));
            using (LabelForm form = new LabelForm(new LabelDocument()))
            {
                form.Show();
                // 数据库 → 设置数据库：选文本类型、首行为列名、打开文件、确定
                Ui.OnDialog(f =>
                {
                    DatabaseSetupForm s = f as DatabaseSetupForm;
                    if (s == null) return false;
                    // Inside the callback the test picks type 1, ticks the header box, loads the
                    // file and confirms, all before OpenDatabaseSetup returns.
                    s.SelectType(1);
                    Ui.Field<CheckBox>(s, "_chkHeader").Checked = true;
                    s.OpenFile(path);
                    Ui.Field<Button>(s, "btnOK").PerformClick();
                    return true;
                });
                form.OpenDatabaseSetup();
                LabelDocument doc = form.Document;
                // Confirming stores both the loaded table and the header names as DatabaseFields.
                Assert.Equal(3, doc.DbTable.Rows.Count);
                Assert.Equal(new[] { "Name", "Qty" }, doc.DatabaseFields);

                // 数据库 → 选择数据库记录：全选后去掉第二条
                Ui.OnDialog(f =>
                {
                    DatabaseSelectRecordForm s = f as DatabaseSelectRecordForm;
                    if (s == null) return false;
                    Ui.Field<Button>(s, "_btnAll").PerformClick();
                    // Grid rows count from 0, so row 1 is the second record, B.
                    Ui.Field<DataGridView>(s, "_grid").Rows[1].Cells[0].Value = false;
                    Ui.Field<Button>(s, "_btnOK").PerformClick();
                    return true;
                });
                form.SelectRecord();
                // DbSelected holds the zero-based indexes of the ticked rows, and DbIndex is 1.
                // Choosing records changes neither the table's columns nor its rows.
                Assert.Equal(new List<int> { 0, 2 }, doc.DbSelected);
                Assert.Equal(1, doc.DbIndex);
                Assert.Equal(2, doc.DbTable.Columns.Count);
                Assert.Equal(3, doc.DbTable.Rows.Count);
            }
        }

        [Fact]
        public void LabelWindowStepsThroughRecordsAndRereadsData()
        {
            string path = Path.Combine(_dir, "steps.csv");
            File.WriteAllText(path, "Name\r\nA\r\nB\r\nC\r\n", new UTF8Encoding(true));
            var doc = new LabelDocument { DatabaseType = 1, DatabaseFile = path, DatabaseSeparator = ",", DatabaseHasHeader = true, DatabaseFields = new[] { "Name" } };
            using (LabelForm form = new LabelForm(doc))
            {
                form.Show();
                // Refresh reads the file and points at record 1.
                form.RefreshRecord();   // 数据库 → 刷新
                Assert.Equal(1, doc.DbIndex);
                form.DataBaseNextRecord();
                Assert.Equal("B", doc.ResolveDbText("{Name}"));
                // After one step the status bar shows the 1-based position and the total: 2 of 3.
                Assert.Contains("记录 2/3", Ui.Field<ToolStripStatusLabel>(form, "_lblInfo").Text);
                form.DataBaseLastRecord();
                // Stepping past the last record stays on 3, and stepping before the first, just
                // below, stays on 1.
                form.DataBaseNextRecord();
                Assert.Equal(3, doc.DbIndex);
                form.DataBaseFirstRecord();
                form.DataBasePreviousRecord();
                Assert.Equal(1, doc.DbIndex);

                doc.DbSelected = new List<int> { 1 };
                // Re-reading the grown file picks up the fourth row and resets DbSelected to null.
                File.AppendAllText(path, "D\r\n");
                form.RefreshRecord();
                Assert.Equal(4, doc.DbTable.Rows.Count);
                Assert.Null(doc.DbSelected);
            }
        }

        [Fact]
        public void TextHeadersWithSpacesAfterSeparatorResolve()
        {
            // 设置窗口保存去掉空格的字段名 "Qty"；读取时表头也须去空格，否则打印时取不到值
            string path = Path.Combine(_dir, "goods.csv");
            // The header " Qty" is trimmed to Qty, and the blank third header gets the default
            // name 列3. Cell values keep their leading spaces, hence " 3" and " z" in the expected
            // text.
            File.WriteAllText(path, "Name, Qty,  \r\nApple, 3, z\r\n", new UTF8Encoding(true));
            var doc = new LabelDocument
            {
                DatabaseType = 1, DatabaseFile = path, DatabaseSeparator = ",", DatabaseHasHeader = true,
                DatabaseFields = new[] { "Name", "Qty", "列3" }
            };

            doc.DbTable = DatabaseReader.ReadTable(doc);
            doc.DbIndex = 1;
            Assert.Equal("Apple| 3| z", doc.ResolveDbText("{Name}|{Qty}|{列3}"));
        }

        [Fact]
        public void XlsxUnknownOrEmptySheetFallsBackToFirstSheet()
        {
            string path = Path.Combine(_dir, "a.xlsx");
            DatabaseReaderTests.WriteXlsx(path,
                new[] { new[] { "Name", "Qty" }, new[] { "A", "1" } },
                new[] { new[] { "Code" }, new[] { "X9" } });

            foreach (string sheet in new[] { "Renamed", "" })
            {
                // Both an unknown sheet name and an empty one fall back to the first sheet, whose
                // header becomes the columns.
                DataTable t = DatabaseReader.ReadTable(0, path, null, true, sheet, null);
                Assert.Equal(new[] { "Name", "Qty" }, new[] { t.Columns[0].ColumnName, t.Columns[1].ColumnName });
                Assert.Equal("A", t.Rows[0]["Name"]);
            }
        }
    }
}
