/*
 * Drives the main window, label windows and the command-line printer through the same calls the
 * program makes, then checks results on disk, in the registry or at a loopback printer socket.
 * Each test saves a one-object label in its own temp directory and queues the answer to the next
 * modal dialog before the call that shows it, because that call blocks until the dialog closes.
 * Private handlers and fields are reached by name, so renaming them breaks these tests. Some tests
 * also write beside the test binaries: crash logs, lang.config and the preview JPEG.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace SelvaLia.Tests
{
    /// <summary>主窗口的文件、安全性、语言与命令行作业，按程序的接法从 MainForm/LabelForm 走到结果。</summary>
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// xUnit builds one instance per test, so the GUID gives every test its own directory and
        /// repeated or parallel runs never share files.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "selvalia-main-" + Guid.NewGuid().ToString("N"));

        public MainWindowTests() { Directory.CreateDirectory(_dir); }
        /// <summary>
        /// Errors are swallowed so that a locked or already-removed directory cannot turn a passed
        /// test into a failure.
        /// </summary>
        public void Dispose() { try { Directory.Delete(_dir, true); } catch { } }

        /// <summary>
        /// The single 20×5 text object at (5,5) lets tests assert Single on Objects to prove they
        /// opened this exact file, and Empty once it has been cleared and saved.
        /// </summary>
        private string SavedLabel(string name)
        {
            var doc = new LabelDocument();
            doc.Objects.Add(new LabelObject { ObjectType = ObjectType.Text, X = 5, Y = 5, Width = 20, Height = 5 });
            string path = Path.Combine(_dir, name);
            doc.Save(path);
            return path;
        }

        /// <summary>下一个模态窗口（此处为 MessageBox）以 result 关闭，返回时记下它是哪种窗体。</summary>
        private static Func<Form> AnswerNext(DialogResult result)
        {
            // Both lambdas capture this variable. The hook stores the form when the dialog
            // appears, and the returned getter reads it later. The getter gives null if no dialog
            // came.
            Form seen = null;
            Ui.OnDialog(f => { seen = f; f.DialogResult = result; return true; });
            return () => seen;
        }

        /// <summary>Program.Main 对带文件参数的启动调用的 CommandLinePrinter.Run（internal 类）。</summary>
        private static bool RunCommandLine(string[] args)
        {
            // The type is not public, so it is looked up by full name in MainForm's assembly. Run
            // is static, takes the raw argument array and reports success as a bool.
            Type t = typeof(MainForm).Assembly.GetType("SelvaLia.CommandLinePrinter");
            return (bool)t.GetMethod("Run").Invoke(null, new object[] { args });
        }

        [Fact]
        public void StartNewLabelDropAndCloseWithSavePrompt()
        {
            string path = SavedLabel("drop.spn");
            using (var main = new MainForm())
            {
                main.Show();
                Assert.Single(main.MdiChildren);   // 启动即有一个空白标签

                // Cancelling the setup dialog must abort creation: the call returns null and the
                // child count stays at one.
                Ui.OnDialog<LabelSetupForm>(null, DialogResult.Cancel);
                Assert.Null(Ui.Call(main, "CreateLabelForm", true));
                Assert.Single(main.MdiChildren);
                // On OK, the mode index chosen in setup becomes Document.PrintMode and the path
                // text becomes PrinterPath. Index 2 is the network mode that the print tests pair
                // with an IP address.
                Ui.OnDialog<LabelSetupForm>(f =>
                {
                    Ui.Field<ComboBox>(f, "_cboMode").SelectedIndex = 2;
                    Ui.Field<TextBox>(f, "_txtPath").Text = "127.0.0.1";
                }, DialogResult.OK);
                var made = (LabelForm)Ui.Call(main, "CreateLabelForm", true);
                Assert.Equal(2, main.MdiChildren.Length);
                Assert.Equal(2, made.Document.PrintMode);
                Assert.Equal("127.0.0.1", made.Document.PrinterPath);

                // 拖入一个 .spn 和一个其它文件：只为 .spn 开窗
                var data = new DataObject(DataFormats.FileDrop, new[] { path, Path.Combine(_dir, "note.txt") });
                // note.txt is never created, so its extension alone must keep it out. The child
                // count rises by exactly one, from 2 to 3.
                Ui.Call(main, "MainForm_DragDrop", main, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                Assert.Equal(3, main.MdiChildren.Length);
                // New children are appended, so index 2 is the window for the dropped file.
                var dropped = (LabelForm)main.MdiChildren[2];
                Assert.Equal(path, dropped.CurrentFile);
                Assert.Single(dropped.Document.Objects);

                // 有未保存修改时关闭：取消则留下，是则保存后关闭
                dropped.SelectAll();
                // Deleting every object leaves unsaved changes, and those changes are what make
                // Close ask to save.
                dropped.DeleteSelected();
                // Cancel must veto the close: the form stays alive and the file on disk still
                // holds one object.
                AnswerNext(DialogResult.Cancel);
                dropped.Close();
                Assert.False(dropped.IsDisposed);
                Assert.Single(LabelDocument.Load(path).Objects);
                // Yes saves to CurrentFile and then closes, so reloading the path now finds no
                // objects.
                AnswerNext(DialogResult.Yes);
                dropped.Close();
                Assert.True(dropped.IsDisposed);
                Assert.Empty(LabelDocument.Load(path).Objects);
            }
        }

        [Fact]
        public void FileArgumentOpensWindowWithTheFile()
        {
            string path = SavedLabel("arg.spn");
            // A file path given to the constructor replaces the blank startup label rather than
            // sitting beside it, hence exactly one child.
            using (var main = new MainForm(path))
            {
                main.Show();
                // Pending window messages are processed before the children are inspected, so work
                // posted during startup has already run.
                Application.DoEvents();
                Assert.Single(main.MdiChildren);
                var lf = (LabelForm)main.MdiChildren[0];
                Assert.Equal(path, lf.CurrentFile);
                Assert.Single(lf.Document.Objects);
            }
        }

        [Fact]
        public void CrashIsLoggedAndReported()
        {
            // The newest crash_*.txt is taken, so logs left by earlier runs cannot satisfy the
            // check.
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "crash");
            Func<Form> box = AnswerNext(DialogResult.OK);
            typeof(MainForm).Assembly.GetType("SelvaLia.Program").GetMethod("HandleCrash", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new InvalidOperationException("boom-" + _dir) });
            // A non-null form proves a dialog was shown, not only that a log was written.
            Assert.NotNull(box());
            string log = Directory.GetFiles(dir, "crash_*.txt").OrderBy(File.GetLastWriteTimeUtc).Last();
            Assert.Contains("boom-" + _dir, File.ReadAllText(log));
            File.Delete(log);
        }

        [Fact]
        public void PasswordReadOnlyAndTamperedTemplates()
        {
            string path = SavedLabel("secure.spn");
            // The form is built from a loaded document and is given CurrentFile only before
            // saving, so the new security settings are written back to the same path.
            using (var lf = new LabelForm(LabelDocument.Load(path)))
            {
                lf.Show();
                // The OK button is clicked inside the dialog so that its own checks on the
                // matching password fields run before the Yes result. Use 1 with permission 1
                // makes the window read-only immediately.
                Ui.OnDialog<FileSecurityForm>(f =>
                {
                    Ui.Field<TextBox>(f, "_txtNewPwd").Text = "abc";
                    Ui.Field<TextBox>(f, "_txtConfirmPwd").Text = "abc";
                    f.PasswordUse = 1;
                    f.Permissions = 1;
                    Ui.Field<Button>(f, "_btnOk").PerformClick();
                }, DialogResult.Yes);
                lf.OpenFileSecurity();
                Assert.True(lf.IsReadOnly);
                lf.CurrentFile = path;
                lf.SaveDocument();
            }

            // 不输入密码：拒绝打开
            Ui.OnDialog<FileSecurityPWDInputForm>(null, DialogResult.Cancel);
            // SecurityDenied is decided during construction, before the form is ever shown.
            using (var lf = new LabelForm(LabelDocument.Load(path)))
                Assert.True(lf.SecurityDenied);

            // 密码正确：只读打开，面板拒绝修改
            Ui.OnDialog<FileSecurityPWDInputForm>(f =>
            {
                Ui.Field<TextBox>(f, "_txtPwd").Text = "abc";
                Ui.Field<Button>(f, "_btnOk").PerformClick();
            }, DialogResult.Yes);
            using (var lf = new LabelForm(LabelDocument.Load(path)))
            {
                lf.Show();
                Assert.False(lf.SecurityDenied);
                Assert.True(lf.IsReadOnly);
                // The design panel carries the read-only flag as well, so select-all plus delete
                // still leaves the single object in place.
                Assert.True(lf.DesignPanel.ReadOnly);
                lf.SelectAll();
                lf.DeleteSelected();
                Assert.Single(lf.Document.Objects);
            }

            // 程序外改动了权限（签名不符）：警告后安全设置失效，不再要密码
            LabelDocument tampered = LabelDocument.Load(path);
            // Only FilePermissions changes, through a plain load and save that bypass the form's
            // own security handling.
            tampered.FilePermissions = 0;
            tampered.Save(path);
            Func<Form> box = AnswerNext(DialogResult.OK);
            using (var lf = new LabelForm(LabelDocument.Load(path)))
            {
                // Whatever dialog appeared must not be the password prompt.
                Assert.IsNotType<FileSecurityPWDInputForm>(box());
                Assert.False(lf.SecurityDenied);
                Assert.False(lf.IsReadOnly);
                // FilePasswordUse falls to 0, so the security settings are cleared rather than
                // merely skipped for this open.
                Assert.Equal(0, lf.FilePasswordUse);
            }
        }

        [Fact]
        public void LanguageSwitchRetranslatesMenusAndIsSaved()
        {
            // The choice is persisted beside the test binaries as the bare culture name.
            string config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lang.config");
            using (var main = new MainForm())
            {
                main.Show();
                // Every switch is undone in the finally back to zh-CN, so later tests and runs
                // start with the default menus even if an assert fails.
                try
                {
                    Ui.Call(main, "SetLanguage", "en");
                    Assert.Equal("en", File.ReadAllText(config));
                    // The text is read from the live menu item, which proves the menus are
                    // retranslated in place and not only at the next start.
                    Assert.Equal("&File", Ui.Field<ToolStripMenuItem>(main, "mFile").Text);
                    Ui.Call(main, "SetLanguage", "zh-Hant");
                    Assert.Equal("檔案(&F)", Ui.Field<ToolStripMenuItem>(main, "mFile").Text);
                }
                finally { Ui.Call(main, "SetLanguage", "zh-CN"); }
                Assert.Equal("文件(&F)", Ui.Field<ToolStripMenuItem>(main, "mFile").Text);
            }
        }

        [Fact]
        public void AssociationMenuTakesOverAnotherProgramsMapping()
        {
            // Only the per-user class key is touched, so no elevation is needed.
            const string key = @"Software\Classes\.spn";
            object before;
            using (RegistryKey ck = Registry.CurrentUser.CreateSubKey(key))
            {
                // The old default value is kept, and the key is pointed at another ProgID, so the
                // program starts out not associated.
                before = ck.GetValue("");
                ck.SetValue("", "Other.Document");
            }
            try
            {
                using (var main = new MainForm())
                {
                    main.Show();
                    Assert.False(FileAssociator.IsAssociated());
                    AnswerNext(DialogResult.OK);
                    // The menu handler must take over the foreign mapping. Its confirmation box is
                    // pre-answered with OK.
                    Ui.Call(main, "_mAssoc_Click", main, EventArgs.Empty);
                    Assert.True(FileAssociator.IsAssociated());
                }
            }
            finally
            {
                using (RegistryKey ck = Registry.CurrentUser.CreateSubKey(key))
                    if (before != null) ck.SetValue("", before);
            }
        }

        [Fact]
        public void CommandLinePrintsQuantityToNetworkPrinterAndWritesPreview()
        {
            // Port 0 lets the OS choose a free port, which is read back from LocalEndpoint to
            // build the printer address.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var received = new MemoryStream();
            // CopyTo runs until the client closes, so the whole job is in the stream once the
            // thread ends. Exceptions, including those from Stop, are ignored.
            var t = new Thread(() =>
            {
                try { using (TcpClient c = listener.AcceptTcpClient()) c.GetStream().CopyTo(received); }
                catch { }
            });
            t.Start();
            string path = Path.Combine(_dir, "cmd.spn");
            try
            {
                var doc = LabelDocument.Load(SavedLabel("cmd.spn"));
                doc.PrintMode = 2;
                doc.PrinterPath = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
                doc.Save(path);
                // These arguments ask for quantity 2 and copies 1 on the printer the document
                // names. Two PRINT 1,1 commands in the job show that the quantity becomes two
                // separate prints of one copy each.
                Assert.True(RunCommandLine(new[] { path, "/P", "/N:2", "/C:1" }));
                // The ten-second cap keeps a stalled send from hanging the test.
                t.Join(10000);
            }
            finally { listener.Stop(); }
            // ASCII maps each byte to exactly one character, so counting markers in the text
            // matches the raw job.
            string job = Encoding.ASCII.GetString(received.ToArray());
            // Splitting on the marker gives count + 1 parts. For example, two markers give three
            // parts.
            Assert.Equal(2, job.Split(new[] { "PRINT 1,1" }, StringSplitOptions.None).Length - 1);

            // /I writes the preview image into the application's startup folder. The old file is
            // deleted first so the check reads a fresh image.
            string jpg = Path.Combine(Application.StartupPath, "LabelPreview.jpg");
            File.Delete(jpg);
            Assert.True(RunCommandLine(new[] { path, "/P", "/I" }));
            using (var img = Image.FromFile(jpg))
                Assert.True(img.Width > img.Height);   // 60×40 mm 标签
        }
    }
}
