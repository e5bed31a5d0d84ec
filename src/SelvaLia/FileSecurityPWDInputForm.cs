using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelvaLia
{
    /// <summary>
    /// 打开受密码保护的模板时输入密码。密码正确时以 DialogResult.Yes 关闭，其它结果均拒绝打开。
    /// </summary>
    [System.ComponentModel.DesignerCategory("Form")]
    public class FileSecurityPWDInputForm : Form
    {
        private string _passwordHash = "";   // 模板中保存的密码哈希
        private TextBox _txtPwd;
        private Label _lblMsg;
        private Button _btnOk, _btnCancel;

        public string PasswordHash { set { _passwordHash = value; } }

        public FileSecurityPWDInputForm()
        {
            BuildUi();
            Icon = AppIcons.Logo;
        }

        private void BuildUi()
        {
            Text = LangService.T("输入文件密码", "輸入檔案密碼", "File Password");
            Font = new Font("Microsoft YaHei UI", 9f);
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(340, 130);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;

            var lblPwd = new Label { Text = LangService.T("此文件需要密码才能打开：", "此檔案需要密碼才能開啟：", "This file requires a password to open:") };
            lblPwd.SetBounds(16, 14, 308, 22);
            _txtPwd = new TextBox { PasswordChar = '*' };
            _txtPwd.SetBounds(16, 40, 308, 24);
            _lblMsg = new Label { ForeColor = Color.Red };
            _lblMsg.SetBounds(16, 68, 308, 20);

            _btnOk = new Button { Text = LangService.T("确定", "確定", "OK") };
            _btnOk.SetBounds(150, 92, 84, 28);
            _btnOk.Click += _btnOk_Click;
            _btnCancel = new Button { Text = LangService.T("取消", "取消", "Cancel"), DialogResult = DialogResult.Cancel };
            _btnCancel.SetBounds(240, 92, 84, 28);
            AcceptButton = _btnOk;
            CancelButton = _btnCancel;

            Controls.Add(lblPwd);
            Controls.Add(_txtPwd);
            Controls.Add(_lblMsg);
            Controls.Add(_btnOk);
            Controls.Add(_btnCancel);
        }

        private void _btnOk_Click(object sender, EventArgs e)
        {
            // 与 FileSecurityForm 保存时相同的哈希；不符时留在对话框中重输
            if (LabelDocument.Sha1Hex(_txtPwd.Text) == _passwordHash)
            {
                DialogResult = DialogResult.Yes;
                return;
            }
            _lblMsg.Text = LangService.T("密码错误，请重新输入。", "密碼錯誤，請重新輸入。", "Wrong password. Please try again.");
            _txtPwd.SelectAll();
            _txtPwd.Focus();
        }
    }
}
