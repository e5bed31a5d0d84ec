using System;
using System.Data;
using System.IO;
using System.Text;
using MySql.Data.MySqlClient;
using Xunit;

namespace SelvaLia.Tests
{
    public class DatabaseTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "selvalia-dbt-" + Guid.NewGuid().ToString("N"));

        public DatabaseTests() { Directory.CreateDirectory(_dir); }
        public void Dispose() { try { Directory.Delete(_dir, true); } catch { } }

        /// <summary>
        /// MariaDB 连接（不含库名）：环境变量 SELVALIA_MYSQL，默认为 .ci/run 启动的本机服务器。
        /// </summary>
        private static string ServerConn
        {
            get { return Environment.GetEnvironmentVariable("SELVALIA_MYSQL") ?? "Server=127.0.0.1;Port=3306;User Id=selvalia;Password=selvalia;"; }
        }

        private static void Exec(MySqlConnection cn, string sql, params object[] args)
        {
            using (MySqlCommand cmd = new MySqlCommand(sql, cn))
            {
                for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
                cmd.ExecuteNonQuery();
            }
        }

        [Fact]
        public void ReadsMySqlTableIntoRecords()
        {
            // 每次用新表名，并发的测试运行互不干扰
            string table = "goods_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (MySqlConnection cn = new MySqlConnection(ServerConn))
            {
                cn.Open();
                Exec(cn, "CREATE DATABASE IF NOT EXISTS selvalia_test CHARACTER SET utf8mb4");
                Exec(cn, "CREATE TABLE selvalia_test." + table + " (Name VARCHAR(40), Qty INT, Note VARCHAR(40)) CHARACTER SET utf8mb4");
                try
                {
                    Exec(cn, "INSERT INTO selvalia_test." + table + " VALUES (@p0, @p1, @p2)", "苹果", 12, null);
                    Exec(cn, "INSERT INTO selvalia_test." + table + " VALUES (@p0, @p1, @p2)", "Pear; \"B\"", 7, "x");
                    var doc = new LabelDocument
                    {
                        DatabaseType = 3,
                        DatabaseConnString = ServerConn + "Database=selvalia_test;",
                        DatabaseTable = table,
                        DatabaseFields = new[] { "Name", "Qty", "Note" }
                    };

                    doc.DbTable = DatabaseReader.ReadTable(doc);
                    Assert.Equal(2, doc.DbTable.Rows.Count);
                    doc.DbIndex = 1;
                    Assert.Equal("苹果 x12 []", doc.ResolveDbText("{Name} x{Qty} [{Note}]"));
                    doc.DbIndex = 2;
                    Assert.Equal("Pear; \"B\" x7 [x]", doc.ResolveDbText("{Name} x{Qty} [{Note}]"));
                }
                finally { Exec(cn, "DROP TABLE selvalia_test." + table); }
            }
        }

        [Fact]
        public void TextHeadersWithSpacesAfterSeparatorResolve()
        {
            // 设置窗口保存去掉空格的字段名 "Qty"；读取时表头也须去空格，否则打印时取不到值
            string path = Path.Combine(_dir, "goods.csv");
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
                DataTable t = DatabaseReader.ReadTable(0, path, null, true, sheet, null);
                Assert.Equal(new[] { "Name", "Qty" }, new[] { t.Columns[0].ColumnName, t.Columns[1].ColumnName });
                Assert.Equal("A", t.Rows[0]["Name"]);
            }
        }
    }
}
