using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelvaLia
{
    /// <summary>
    /// 文件安全性设置：设置/修改/删除密码、打开时是否需要密码、只读权限。
    /// 已有密码时须先输入原密码；以 DialogResult.Yes 关闭表示应用。
    /// </summary>
    [System.ComponentModel.DesignerCategory("Form")]
    public class FileSecurityForm : Form
    {
        private string _oldPasswordHash = "";
        private string _newPasswordHash = "";
        private TextBox _txtOldPwd, _txtNewPwd, _txtConfirmPwd;
        private CheckBox _chkRemovePwd, _chkPasswordUse, _chkReadOnly;
        private Label _lblMsg;
        private Button _btnOk, _btnCancel;

        public string OldPasswordHash
        {
            set
            {
                _oldPasswordHash = value;
                // 没有原密码时无需输入，也无可删除
                _txtOldPwd.Enabled = value.Length > 0;
                _chkRemovePwd.Enabled = value.Length > 0;
            }
        }

        // 未修改时为原哈希，删除时为 ""
        public string NewPasswordHash { get { return _newPasswordHash; } }

        // 1 = 只读，0 = 可编辑
        public int Permissions
        {
            get { return _chkReadOnly.Checked ? 1 : 0; }
            set { _chkReadOnly.Checked = value == 1; }
        }

        // 1 = 打开文件时需要密码
        public int PasswordUse
        {
            get { return _chkPasswordUse.Checked ? 1 : 0; }
            set { _chkPasswordUse.Checked = value == 1; }
        }

        public FileSecurityForm()
        {
            BuildUi();
            Icon = AppIcons.Logo;
        }

        private void BuildUi()
        {
            Text = LangService.T("文件安全性设置", "檔案安全性設定", "File Security");
            Font = new Font("Microsoft YaHei UI", 9f);
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 318);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;

            var grpPwd = new GroupBox { Text = LangService.T("密码", "密碼", "Password") };
            grpPwd.SetBounds(16, 12, 348, 172);
            var lblOld = new Label { Text = LangService.T("原密码：", "原密碼：", "Current:") };
            lblOld.SetBounds(14, 26, 96, 22);
            _txtOldPwd = new TextBox { PasswordChar = '*', Enabled = false };
            _txtOldPwd.SetBounds(112, 24, 220, 24);
            var lblNew = new Label { Text = LangService.T("新密码：", "新密碼：", "New:") };
            lblNew.SetBounds(14, 58, 96, 22);
            _txtNewPwd = new TextBox { PasswordChar = '*' };
            _txtNewPwd.SetBounds(112, 56, 220, 24);
            var lblConfirm = new Label { Text = LangService.T("确认新密码：", "確認新密碼：", "Confirm:") };
            lblConfirm.SetBounds(14, 90, 96, 22);
            _txtConfirmPwd = new TextBox { PasswordChar = '*' };
            _txtConfirmPwd.SetBounds(112, 88, 220, 24);
            _chkRemovePwd = new CheckBox { Text = LangService.T("删除密码", "刪除密碼", "Remove password"), Enabled = false };
            _chkRemovePwd.SetBounds(14, 118, 318, 22);
            _chkRemovePwd.CheckedChanged += delegate
            {
                _txtNewPwd.Enabled = !_chkRemovePwd.Checked;
                _txtConfirmPwd.Enabled = !_chkRemovePwd.Checked;
            };
            _chkPasswordUse = new CheckBox { Text = LangService.T("打开文件时需要输入密码", "開啟檔案時需要輸入密碼", "Require password to open") };
            _chkPasswordUse.SetBounds(14, 142, 318, 22);
            grpPwd.Controls.Add(lblOld); grpPwd.Controls.Add(_txtOldPwd);
            grpPwd.Controls.Add(lblNew); grpPwd.Controls.Add(_txtNewPwd);
            grpPwd.Controls.Add(lblConfirm); grpPwd.Controls.Add(_txtConfirmPwd);
            grpPwd.Controls.Add(_chkRemovePwd);
            grpPwd.Controls.Add(_chkPasswordUse);

            var grpPerm = new GroupBox { Text = LangService.T("权限", "權限", "Permissions") };
            grpPerm.SetBounds(16, 190, 348, 56);
            _chkReadOnly = new CheckBox { Text = LangService.T("只读（禁止编辑）", "唯讀（禁止編輯）", "Read-only (no editing)") };
            _chkReadOnly.SetBounds(14, 24, 318, 22);
            grpPerm.Controls.Add(_chkReadOnly);

            _lblMsg = new Label { ForeColor = Color.Red };
            _lblMsg.SetBounds(16, 252, 348, 20);

            _btnOk = new Button { Text = LangService.T("确定", "確定", "OK") };
            _btnOk.SetBounds(190, 278, 84, 28);
            _btnOk.Click += _btnOk_Click;
            _btnCancel = new Button { Text = LangService.T("取消", "取消", "Cancel"), DialogResult = DialogResult.Cancel };
            _btnCancel.SetBounds(280, 278, 84, 28);
            AcceptButton = _btnOk;
            CancelButton = _btnCancel;

            Controls.Add(grpPwd);
            Controls.Add(grpPerm);
            Controls.Add(_lblMsg);
            Controls.Add(_btnOk);
            Controls.Add(_btnCancel);
        }

        private void _btnOk_Click(object sender, EventArgs e)
        {
            // 已有密码：须先输入正确的原密码，否则不接受任何修改
            if (_oldPasswordHash.Length > 0 && LabelDocument.Sha1Hex(_txtOldPwd.Text) != _oldPasswordHash)
            {
                _lblMsg.Text = LangService.T("原密码错误。", "原密碼錯誤。", "The current password is wrong.");
                return;
            }
            string hash = _oldPasswordHash;
            if (_chkRemovePwd.Checked) hash = "";
            else if (_txtNewPwd.Text.Length > 0)
            {
                if (_txtNewPwd.Text != _txtConfirmPwd.Text)
                {
                    _lblMsg.Text = LangService.T("两次输入的新密码不一致。", "兩次輸入的新密碼不一致。", "The new passwords do not match.");
                    return;
                }
                hash = LabelDocument.Sha1Hex(_txtNewPwd.Text);
            }
            // 没有密码时无法要求打开时输入密码
            if (_chkPasswordUse.Checked && hash.Length == 0)
            {
                _lblMsg.Text = LangService.T("请先设置密码。", "請先設定密碼。", "Set a password first.");
                return;
            }
            _newPasswordHash = hash;
            DialogResult = DialogResult.Yes;
        }
    }
}
