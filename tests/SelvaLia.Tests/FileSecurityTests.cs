/*
 * Drives the password dialogs without modal loops. FileSecurityPWDInputForm accepts only text
 * whose Sha1Hex matches PasswordHash. FileSecurityForm checks the old password, the confirmation
 * and the open-protection choice before returning a new hash. Helpers set private text boxes
 * through reflection, click OK and read back DialogResult, where Yes means accepted and anything
 * else means refused.
 */
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SelvaLia.Tests
{
    public class FileSecurityTests
    {
        static T Field<T>(Form f, string name)
        {
            // Reads a private instance field by name. A misspelt name makes GetField return null,
            // so the call throws a NullReferenceException.
            return (T)f.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
        }

        static void Type(Form f, string box, string text) { Field<TextBox>(f, box).Text = text; }

        static DialogResult ClickOk(Form f)
        {
            Field<Button>(f, "_btnOk").PerformClick();
            // DialogResult is read straight after the click; only Yes counts as accepted.
            return f.DialogResult;
        }

        static FileSecurityForm SecurityForm(string oldHash, int passwordUse)
        {
            // An empty oldHash means no existing password. Permissions starts at 0, and each test
            // sets its own value where it matters.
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
                // An empty entry and a one-character miss are both refused.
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
                // Permissions is set after typing and is reported back unchanged once the dialog
                // accepts.
                f.Permissions = 1;
                Assert.Equal(DialogResult.Yes, ClickOk(f));
                Assert.Equal(1, f.Permissions);
                Assert.Equal(1, f.PasswordUse);
                using (var p = new FileSecurityPWDInputForm())
                {
                    // The returned hash must open the prompt with the new password.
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
                // A matching old password with no new one typed returns the existing hash; ticking
                // removal in the last case returns an empty hash.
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
    }
}
