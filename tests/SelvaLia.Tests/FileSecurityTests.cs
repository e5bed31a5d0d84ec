using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace SelvaLia.Tests
{
    public class FileSecurityTests
    {
        static T Field<T>(Form f, string name)
        {
            return (T)f.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
        }

        static void Type(Form f, string box, string text) { Field<TextBox>(f, box).Text = text; }

        static DialogResult ClickOk(Form f)
        {
            Field<Button>(f, "_btnOk").PerformClick();
            return f.DialogResult;
        }

        static FileSecurityForm SecurityForm(string oldHash, int passwordUse)
        {
            var f = new FileSecurityForm();
            f.OldPasswordHash = oldHash;
            f.Permissions = 0;
            f.PasswordUse = passwordUse;
            f.Show();
            return f;
        }

        [Fact]
        public void PasswordPromptOpensOnlyWithTheRightPassword()
        {
            using (var f = new FileSecurityPWDInputForm())
            {
                f.PasswordHash = LabelDocument.Sha1Hex("abc");
                f.Show();
                Type(f, "_txtPwd", "");
                Assert.NotEqual(DialogResult.Yes, ClickOk(f));
                Type(f, "_txtPwd", "abd");
                Assert.NotEqual(DialogResult.Yes, ClickOk(f));
                Type(f, "_txtPwd", "abc");
                Assert.Equal(DialogResult.Yes, ClickOk(f));
            }
        }

        [Fact]
        public void NewPasswordNeedsConfirmationAndIsAcceptedOnOpening()
        {
            using (var f = SecurityForm("", 1))
            {
                Type(f, "_txtNewPwd", "abc");
                Type(f, "_txtConfirmPwd", "abx");
                Assert.NotEqual(DialogResult.Yes, ClickOk(f));
                Type(f, "_txtConfirmPwd", "abc");
                f.Permissions = 1;
                Assert.Equal(DialogResult.Yes, ClickOk(f));
                Assert.Equal(1, f.Permissions);
                Assert.Equal(1, f.PasswordUse);
                using (var p = new FileSecurityPWDInputForm())
                {
                    p.PasswordHash = f.NewPasswordHash;
                    p.Show();
                    Type(p, "_txtPwd", "abc");
                    Assert.Equal(DialogResult.Yes, ClickOk(p));
                }
            }
            // 没有密码不能要求打开时输入密码
            using (var f = SecurityForm("", 1))
                Assert.NotEqual(DialogResult.Yes, ClickOk(f));
        }

        [Fact]
        public void ExistingPasswordIsAskedBeforeChanges()
        {
            string old = LabelDocument.Sha1Hex("abc");
            using (var f = SecurityForm(old, 1))
            {
                Type(f, "_txtOldPwd", "wrong");
                f.Permissions = 1;
                Assert.NotEqual(DialogResult.Yes, ClickOk(f));
            }
            using (var f = SecurityForm(old, 1))
            {
                Type(f, "_txtOldPwd", "abc");
                f.Permissions = 1;
                Assert.Equal(DialogResult.Yes, ClickOk(f));
                Assert.Equal(old, f.NewPasswordHash);
                Assert.Equal(1, f.Permissions);
            }
            using (var f = SecurityForm(old, 0))
            {
                Type(f, "_txtOldPwd", "abc");
                Field<CheckBox>(f, "_chkRemovePwd").Checked = true;
                Assert.Equal(DialogResult.Yes, ClickOk(f));
                Assert.Equal("", f.NewPasswordHash);
            }
        }

        [Fact]
        public void PermissionEditedOutsideTheProgramIsTampered()
        {
            var doc = new LabelDocument { FilePasswordHash = "", FilePermissions = 1, FilePasswordUse = 0 };
            doc.FileSecuritySig = LabelDocument.ComputeSecuritySig("", 1, 0);
            string path = Path.GetTempFileName();
            try
            {
                doc.Save(path);
                bool has, tampered;
                LabelDocument.VerifySecurity(LabelDocument.Load(path), out has, out tampered);
                Assert.True(has);
                Assert.False(tampered);

                // 外部程序解开文件，把只读改为可编辑后以明文保存（明文模板仍可打开）
                MethodInfo decrypt = typeof(LabelDocument).GetMethod("DecryptTemplate", BindingFlags.NonPublic | BindingFlags.Static);
                string xml = Encoding.UTF8.GetString((byte[])decrypt.Invoke(null, new object[] { File.ReadAllBytes(path) }));
                File.WriteAllText(path, xml.Replace("<FilePermissions>1</FilePermissions>", "<FilePermissions>0</FilePermissions>"));
                LabelDocument edited = LabelDocument.Load(path);
                Assert.Equal(0, edited.FilePermissions);
                LabelDocument.VerifySecurity(edited, out has, out tampered);
                Assert.True(tampered);
            }
            finally { File.Delete(path); }
        }
    }
}
