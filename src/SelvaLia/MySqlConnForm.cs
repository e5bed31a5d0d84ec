/*
 * Collects MySQL server, port, user, password and database in a fixed dialog and exposes them as
 * one connection string, rebuilt from the current control values each time it is read. The Test
 * button loads MySql.Data.dll from the application folder by reflection, then opens and closes a
 * connection with that string. The OK button closes the dialog only once a database name has been
 * entered.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace SelvaLia
{
    /// <summary>
    /// MySQL 连接设置：服务器、端口、用户、密码、数据库，确定后给出 MySql.Data 格式的连接字符串。
    /// </summary>
    [System.ComponentModel.DesignerCategory("Form")]
    public class MySqlConnForm : Form
    {
        private TextBox _txtServer, _txtUser, _txtPwd, _txtDatabase;
        private NumericUpDown _udPort;
        private Button _btnTest, _btnOK, _btnCancel;

        // 查询不带库名，所以必须含 Database=；含 ; 或 " 的值按 DatabaseReader 的规则加引号
        public string ConnectionString
        {
            // Built fresh on every read, so it always matches what is in the boxes at that moment.
            // Server and database are trimmed, user and password are passed untrimmed, and the
            // port comes from the numeric box, which keeps it between 1 and 65535.
            get
            {
                return "Server=" + DatabaseReader.QuoteConnValue(_txtServer.Text.Trim()) +
                       ";Port=" + _udPort.Value +
                       ";User Id=" + DatabaseReader.QuoteConnValue(_txtUser.Text) +
                       ";Password=" + DatabaseReader.QuoteConnValue(_txtPwd.Text) +
                       ";Database=" + DatabaseReader.QuoteConnValue(_txtDatabase.Text.Trim()) + ";";
            }
        }

        public MySqlConnForm()
        {
            // BuildUi must run first, because ConnectionString and the click handlers all
            // dereference the controls it creates.
            BuildUi();
            Icon = AppIcons.Logo;
        }

        private void BuildUi()
        {
            Text = LangService.T("MySQL 连接", "MySQL 連線", "MySQL Connection");
            Font = new Font("微软雅黑", 9f);
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(330, 232);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;

            _txtServer = new TextBox { Text = "localhost" };
            _udPort = new NumericUpDown { Minimum = 1, Maximum = 65535, Value = 3306 };
            _txtUser = new TextBox { Text = "root" };
            _txtPwd = new TextBox { PasswordChar = '*' };
            _txtDatabase = new TextBox();
            // Labels and input controls are paired by index, so names and boxes must keep the same
            // length and order. Each row sits 32 pixels below the last, with the label 3 pixels
            // lower than its box so the text lines up.
            string[] names =
            {
                LangService.T("服务器：", "伺服器：", "Server: "),
                LangService.T("端口：", "連接埠：", "Port: "),
                LangService.T("用户：", "使用者：", "User: "),
                LangService.T("密码：", "密碼：", "Password: "),
                LangService.T("数据库：", "資料庫：", "Database: ")
            };
            Control[] boxes = { _txtServer, _udPort, _txtUser, _txtPwd, _txtDatabase };
            for (int i = 0; i < boxes.Length; i++)
            {
                Label lbl = new Label { Text = names[i] };
                lbl.SetBounds(16, 18 + i * 32, 90, 22);
                boxes[i].SetBounds(110, 15 + i * 32, 200, 24);
                Controls.Add(lbl);
                Controls.Add(boxes[i]);
            }

            _btnTest = new Button { Text = LangService.T("测试连接", "測試連線", "Test") };
            _btnTest.SetBounds(16, 190, 90, 28);
            _btnTest.Click += delegate { TestConnection(); };
            _btnOK = new Button { Text = LangService.T("确定", "確定", "OK") };
            _btnOK.SetBounds(138, 190, 84, 28);
            _btnOK.Click += delegate
            {
                // Only the database is required; an empty server or user is not checked here.
                // Since this is the AcceptButton, Enter goes through the same check, and returning
                // without setting DialogResult keeps the dialog open.
                if (_txtDatabase.Text.Trim().Length == 0)
                {
                    MessageBox.Show(this, LangService.T("请填写数据库名。", "請填寫資料庫名稱。", "Please enter the database name."), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                DialogResult = DialogResult.OK;
            };
            // A button's DialogResult closes the dialog without any handler, and as CancelButton
            // it also answers Escape.
            _btnCancel = new Button { Text = LangService.T("取消", "取消", "Cancel"), DialogResult = DialogResult.Cancel };
            _btnCancel.SetBounds(228, 190, 84, 28);
            AcceptButton = _btnOK;
            CancelButton = _btnCancel;
            Controls.Add(_btnTest);
            Controls.Add(_btnOK);
            Controls.Add(_btnCancel);
        }

        private void TestConnection()
        {
            // 与 DatabaseReader 一样从程序目录反射加载 MySql.Data.dll
            string err = null;
            try
            {
                // Any step can throw into the catch below: LoadFrom when the DLL isn't there,
                // CreateInstance when GetType returns null for an unknown type name, and Open when
                // the login is refused.
                Assembly asm = Assembly.LoadFrom(Path.Combine(Application.StartupPath, "MySql.Data.dll"));
                Type connType = asm.GetType("MySql.Data.MySqlClient.MySqlConnection");
                object conn = Activator.CreateInstance(connType, new object[] { ConnectionString });
                connType.InvokeMember("Open", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null, conn, null);
                connType.InvokeMember("Close", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null, conn, null);
            }
            catch (Exception ex)
            {
                // 反射调用的异常包在 TargetInvocationException 里，取内层消息
                err = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
            }
            // The test only reports the outcome and never sets DialogResult, so the dialog stays
            // open either way.
            if (err == null)
                MessageBox.Show(this, LangService.T("连接成功。", "連線成功。", "Connected successfully."), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show(this, LangService.T("连接失败：", "連線失敗：", "Connection failed: ") + err, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
