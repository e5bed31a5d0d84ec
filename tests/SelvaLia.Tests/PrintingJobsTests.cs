/*
 * Drives the application's printing paths end to end through its real forms: label printing and
 * preview, printer settings with sensor and advanced parameters, network printer and RFID
 * calibration dialogs, and raw PDF page output. A loopback TCP listener acts as the printer and
 * records each connection's bytes as one job. Boxes dismisses and counts message boxes, and
 * InDialog or Ui.OnDialog answer modal windows from a WinForms timer that fires inside the
 * ShowDialog message loop. Each dialog handler must be registered before the call that opens the
 * dialog, because that call blocks until the dialog closes. The assertions then compare the
 * recorded jobs, the saved files and the form fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SelvaLia.Tests
{
    /// <summary>打印、打印机设置、网络打印机、RFID 校准与 PDF 打印作业：从标签窗口/主菜单按程序的接法走到打印机收到的字节。</summary>
    public class PrintingJobsTests
    {
        /// <summary>本机临时端口上的打印机：每个连接收到的字节记为一个作业；reply 按已收文本给出应答（null 不应答）。</summary>
        private sealed class Printer : IDisposable
        {
            /// <summary>
            /// Port 0 lets the OS pick a free port, and Address reads the chosen port back from
            /// LocalEndpoint after Start.
            /// </summary>
            private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
            /// <summary>
            /// Per-connection threads append to this list while Jobs() reads it, so every access is
            /// made under lock(_jobs).
            /// </summary>
            private readonly List<byte[]> _jobs = new List<byte[]>();

            /// <summary>
            /// reply receives all the text received so far on that connection, not just the latest
            /// chunk, so it can match a prefix or a suffix of the whole job.
            /// </summary>
            public Printer(Func<string, string> reply = null)
            {
                _listener.Start();
                // The accept loop runs on a background thread until Dispose stops the listener;
                // AcceptTcpClient then throws, and the empty catch ends the loop.
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            TcpClient c = _listener.AcceptTcpClient();
                            // Each connection gets its own thread, so a client that keeps its
                            // socket open does not hold up the next accept.
                            new Thread(() => Serve(c, reply)) { IsBackground = true }.Start();
                        }
                    }
                    catch { }
                }) { IsBackground = true }.Start();
            }

            private void Serve(TcpClient c, Func<string, string> reply)
            {
                MemoryStream got = new MemoryStream();
                using (c)
                {
                    NetworkStream s = c.GetStream();
                    // A job ends when the client closes, so Read returns 0, or after 1 s of
                    // silence, when Read throws and the catch falls through to record what
                    // arrived. A client that waits for a reply therefore still has its job
                    // recorded.
                    s.ReadTimeout = 1000;
                    byte[] buf = new byte[65536];
                    try
                    {
                        int n;
                        while ((n = s.Read(buf, 0, buf.Length)) > 0)
                        {
                            got.Write(buf, 0, n);
                            // For example, the sensor printer replies "PAPER EMPTY\r\n" once
                            // "SENSORCHECK\r\n" has arrived. Every later read evaluates the whole
                            // text again, so the same reply can be sent more than once.
                            string answer = reply == null ? null : reply(Encoding.ASCII.GetString(got.ToArray()));
                            if (answer != null) { byte[] a = Encoding.ASCII.GetBytes(answer); s.Write(a, 0, a.Length); }
                        }
                    }
                    catch { }
                }
                // The job is recorded only after its connection closes, so jobs are ordered by
                // when they finished, not by when they connected.
                lock (_jobs) _jobs.Add(got.ToArray());
            }

            public string Address { get { return "127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port; } }

            /// <summary>等到收满 count 个作业，按收到顺序返回其文本（Latin-1，一字节一字符）。</summary>
            public List<string> Jobs(int count)
            {
                // Polls up to 100 times at 50 ms, about 5 s in all, and pumps messages so forms
                // and timers keep running. If fewer jobs arrive, it returns what it has and the
                // caller's asserts report the gap.
                for (int i = 0; i < 100; i++)
                {
                    lock (_jobs) if (_jobs.Count >= count) break;
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                // Returns every job recorded so far, not only the first count, so a caller such as
                // Jobs(7) followed by Count() sees them all. The one-byte-per-char decoding keeps
                // raw byte values comparable as string escapes.
                lock (_jobs) return _jobs.Select(j => Encoding.GetEncoding(28591).GetString(j)).ToList();
            }

            public void Dispose() { _listener.Stop(); }
        }

        /// <summary>在 using 期间关闭弹出的每个 MessageBox（发送成功/失败提示）。</summary>
        private sealed class Boxes : IDisposable
        {
            /// <summary>
            /// A Forms timer ticks on the UI thread, so it also runs inside a modal box's own
            /// message loop and can close the box from there.
            /// </summary>
            private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 50 };
            /// <summary>
            /// Incremented once for each box closed, so tests can check how many notices appeared.
            /// </summary>
            public int Count;

            public Boxes()
            {
                _timer.Tick += delegate
                {
                    // OpenForms is copied first, because setting DialogResult closes a modal form
                    // and can change the live collection during the loop.
                    foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
                        if (f.Modal && f.Visible && f.GetType().FullName.Contains("MessageBox")) { Count++; f.DialogResult = DialogResult.OK; }
                };
                _timer.Start();
            }

            public void Dispose() { _timer.Dispose(); }
        }

        /// <summary>下一个 T 窗口出现时只执行一次 act（act 中可再弹 MessageBox），然后以 result 关闭。</summary>
        private static void InDialog<T>(Action<T> act, DialogResult result) where T : Form
        {
            // done makes act run only once, even if the window is still open on the next tick;
            // returning true also tells Ui.OnDialog to stop its timer.
            bool done = false;
            Ui.OnDialog(f =>
            {
                T t = f as T;
                if (done || t == null) return false;
                done = true;
                act(t);
                // act may already have closed the window, for example by pressing print, so result
                // is set only on a window that is still shown and not disposed.
                if (!t.IsDisposed && t.Visible) t.DialogResult = result;
                return true;
            });
        }

        private static void Set(object o, string field, object value)
        {
            // Looks only at non-public instance fields declared on the object's own type, unlike
            // Ui.Field, which walks base types. An unknown name makes GetField return null, so
            // SetValue throws NullReferenceException.
            o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
        }

        private static void Menu(MainForm main, string handler)
        {
            // Invokes the menu item's click handler directly with main as sender, so menu items
            // that are hidden can still be reached.
            Ui.Call(main, handler, main, EventArgs.Empty);
        }

        private static string Beside(string name)
        {
            // The application keeps these files next to its executable, and the tests delete them
            // afterwards.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
        }

        [Fact]
        public void PrintPreviewAndSaveWholeLabel_FromLabelWindow()
        {
            using (var printer = new Printer())
            using (var boxes = new Boxes())
            {
                // PrintMode 2 sends the job to PrinterPath, which here is the listener's address.
                var doc = new LabelDocument { LabelWidth = 40, LabelHeight = 30, PrintMode = 2, PrinterPath = printer.Address };
                // A single data item starts at 0001 with SerialStep 1, and each print advances it,
                // first to 0002, as the asserts below check.
                doc.Objects.Add(new LabelObject
                {
                    ObjectType = ObjectType.Text, X = 2, Y = 2, Width = 30, Height = 10, FontSize = 20, DataSource = 1, Text = "0001",
                    DataItems = new List<LabelDataItem> { new LabelDataItem { Type = 1, Text = "0001", SerialStep = 1, FixedLength = true } }
                });
                using (var form = new LabelForm(doc))
                {
                    form.Show();
                    // 打印：打印窗体按文档的网络打印机发出；流水号推进后模板标为已改
                    InDialog<PrintPropertyForm>(f => Ui.Field<Button>(f, "_btnPrint").PerformClick(), DialogResult.Cancel);
                    form.Print();
                    Assert.Equal("0002", doc.Objects[0].Text);
                    Assert.True(Ui.Field<bool>(form, "_dirty"));
                    // 右键“保存整个标签到打印机”：同一打印窗体，推进的流水号同样标为已改
                    Set(form, "_dirty", false);
                    InDialog<PrintPropertyForm>(f => Ui.Field<Button>(f, "_btnPrint").PerformClick(), DialogResult.Cancel);
                    Ui.Call(form, "SaveWholeLabelToPrinter");
                    Assert.True(Ui.Field<bool>(form, "_dirty"));
                    // Two connections are expected, one per print. The BITMAP arguments fit 8 dots
                    // per mm: 40 mm is 320 dots, packed 8 to a byte into 40 bytes, and 30 mm is
                    // 240 rows.
                    List<string> jobs = printer.Jobs(2);
                    Assert.Equal(2, jobs.Count);
                    Assert.All(jobs, j => Assert.Contains("SIZE 40mm,30mm", j));
                    Assert.All(jobs, j => Assert.Contains("BITMAP 0,0,40,240,0,", j));
                    Assert.NotEqual(jobs[0], jobs[1]);   // 第二张印的是推进后的号
                    Assert.Equal(2, boxes.Count);         // 两次“打印完成”

                    // 打印预览：设备路径模式拒绝，网络 IP 模式打开打印窗体
                    doc.PrintMode = 1;
                    // In device path mode the preview is refused with a message box, which takes
                    // the count from 2 to 3.
                    form.PrintPreview();
                    Assert.Equal(3, boxes.Count);
                    doc.PrintMode = 2;
                    bool opened = false;
                    // opened only records that a PrintPropertyForm appeared; the handler closes it
                    // with Cancel and never presses print.
                    Ui.OnDialog<PrintPropertyForm>(f => opened = true, DialogResult.Cancel);
                    form.PrintPreview();
                    Assert.True(opened);
                }
            }
        }

        [Fact]
        public void PrinterSettings_SaveSendOperateSensorAndAdvanced_FromMainMenu()
        {
            // device is an ordinary temp file given as the device path, so whatever the form
            // writes to it can be read back. All three files are removed in finally.
            string dat = Beside("printersetting.dat"), adv = Beside("printer_adv.txt"), device = Path.GetTempFileName();
            // A job ending in ESC ! ? gets 0x04, which RefreshStatus shows as StatusCodeText(4). A
            // job starting with SENSORCHECK gets "PAPER EMPTY". Every other job gets no reply.
            using (var printer = new Printer(t => t.EndsWith("\x1b!?") ? "\x04" : t.StartsWith("SENSORCHECK") ? "PAPER EMPTY\r\n" : null))
            using (new Boxes())
            using (var main = new MainForm())
            {
                try
                {
                    main.Show();
                    // 设置→设置打印机：网络模式、本机打印机；确定时保存 printersetting.dat 并下发参数
                    InDialog<PrinterSettingForm>(f =>
                    {
                        // Index 2 is the mode that the third line of the saved file later shows as
                        // "2".
                        Ui.Field<ComboBox>(f, "_cboMode").SelectedIndex = 2;
                        Ui.Field<TextBox>(f, "_txtIp").Text = printer.Address;
                        Ui.Call(f, "DoCalibrate", PrinterCalibKind.GapDetect);
                        Ui.Call(f, "SendCmd", TsplCommands.FeedCmd(PrinterProtocol.Tspl), true);
                        // Of the five lines, the comment line, the blank line and the REM line are
                        // dropped, which leaves two commands. That gives the status ending in 2/2
                        // and the separate SOUND and HOME jobs asserted later.
                        Ui.Field<TextBox>(f, "_txtCustom").Text = "; 注释\r\nSOUND 1,100\r\n\r\nREM x\r\nHOME";
                        Ui.Call(f, "SendCustomCmd");
                        Assert.EndsWith("2/2", Ui.Field<Label>(f, "_lblStatus").Text);
                        Ui.Call(f, "RefreshStatus");
                        Assert.Equal(PrinterService.StatusCodeText(4), Ui.Field<Label>(f, "_lblStatus").Text);

                        // 传感器检测：应答与十六进制显示在“返回数据”组中
                        using (var sensor = new SensorCheckForm(f, PrinterProtocol.Tspl, f.TargetDesc, 2))
                        {
                            Ui.Call(sensor, "DoQuery");
                            TextBox result = Ui.Field<TextBox>(sensor, "_txtResult");
                            Assert.Contains("PAPER EMPTY", result.Text);
                            Assert.Contains("HEX:", result.Text);
                            Assert.IsType<GroupBox>(result.Parent);
                            // 无驱动设备路径：查询指令先写到设备再读回
                            Ui.Field<ComboBox>(f, "_cboMode").SelectedIndex = 1;
                            Ui.Field<TextBox>(f, "_txtPath").Text = device;
                            Ui.Call(sensor, "DoQuery");
                            Ui.Field<ComboBox>(f, "_cboMode").SelectedIndex = 2;
                            Assert.Equal("SENSORCHECK\r\n", File.ReadAllText(device));
                        }

                        // 高级：#UM> 参数逐条发送，保存到 printer_adv.txt
                        using (var advanced = new PrinterSettingAdvancedForm(f.TargetDesc))
                        {
                            // Only FD is set. Its send appears as the "#UM>FD12" job and its save
                            // as the FD=12 line in printer_adv.txt.
                            Ui.Field<TextBox>(advanced, "_tbFD").Text = "12";
                            Ui.Call(advanced, "_btnFD_Click", advanced, EventArgs.Empty);
                            Ui.Call(advanced, "SaveParams");
                        }
                        // Saves printersetting.dat and sends the speed and density header.
                        // InDialog then sets OK only if the window is still shown.
                        Ui.Call(f, "ApplyAndClose");
                    }, DialogResult.OK);
                    // Opens the dialog whose handler was registered above, and returns only after
                    // the dialog closes.
                    Menu(main, "_mPrinter_Click");

                    // Eight jobs are expected: gap detect, feed, the two custom commands, the
                    // status query, the network sensor query, FD and the applied settings.
                    List<string> jobs = printer.Jobs(8);
                    // EndsWith is used because a calibration job can carry a media header before
                    // the detect command, as CalibrateCmd does for TSPL.
                    Assert.Contains(jobs, j => j.EndsWith("GAPDETECT\r\n"));
                    // Contains on the list needs a whole job equal to the line, which shows that
                    // each of these lines went over its own connection.
                    foreach (string line in new[] { "FORMFEED", "SOUND 1,100", "HOME", "#UM>FD12" })
                        Assert.Contains(line + "\r\n", jobs);
                    Assert.DoesNotContain(jobs, j => j.Contains("REM") || j.Contains("注释"));
                    Assert.Contains(jobs, j => j.StartsWith("SPEED 4\r\nDENSITY 8\r\n"));
                    Assert.Contains("FD=12", File.ReadAllLines(adv));
                    string[] saved = File.ReadAllLines(dat);
                    // In the saved file, line index 2 holds the mode index and line index 5 holds
                    // the address.
                    Assert.Equal("2", saved[2]);
                    Assert.Equal(printer.Address, saved[5]);
                    // A new form reloads the saved file and reports a network target with the NET:
                    // prefix.
                    using (var again = new PrinterSettingForm())
                        Assert.Equal("NET:" + printer.Address, again.TargetDesc);
                }
                finally
                {
                    File.Delete(dat);
                    File.Delete(adv);
                    File.Delete(device);
                }
            }
        }

        [Fact]
        public void NetworkPrinterAndRfidCalibration_FromMainMenu()
        {
            // A unique name keeps this saved configuration from clashing with others in the shared
            // netprinter folder.
            string name = "t" + Guid.NewGuid().ToString("N");
            string saved = Path.Combine(Beside("netprinter"), name + ".dat"), device = Path.GetTempFileName();
            // Only jobs starting with RD get a reply line; the 100.0% asserted below depends on
            // every read being answered.
            using (var printer = new Printer(t => t.StartsWith("RD") ? "E2003412\r\n" : null))
            using (new Boxes())
            using (var main = new MainForm())
            {
                try
                {
                    main.Show();
                    // 设置→网络打印机：快捷操作发指令，确定后保存配置并发 ZMIN 参数包；再打开时速度仍是所存的值
                    InDialog<NetPrinterSettingForm>(f =>
                    {
                        Ui.Field<TextBox>(f, "_txtName").Text = name;
                        Ui.Field<TextBox>(f, "_txtIp").Text = printer.Address;
                        // Speed 6 is checked again on a new form, which shows that the value
                        // survives the save.
                        Ui.Field<NumericUpDown>(f, "_udSpeed").Value = 6;
                        Ui.Call(f, "_bFeed_Click", f, EventArgs.Empty);
                        Ui.Call(f, "_btnOk_Click", f, EventArgs.Empty);
                    }, DialogResult.OK);
                    Menu(main, "_mNetPrinter_Click");
                    List<string> jobs = printer.Jobs(2);
                    // The feed job is first because its connection closes before OK sends the
                    // parameter packet.
                    Assert.Equal("FM\r\n", jobs[0]);
                    // The parameter packet is compared byte for byte, as escaped chars in the
                    // decoded job text.
                    Assert.Contains("\x90\xE8\x06\xFC\x9B\x7B\x84\x00\x8B\x00\xFE\xFD", jobs);
                    // Line index 1 of the saved configuration holds the address.
                    Assert.Equal(printer.Address, File.ReadAllLines(saved)[1]);
                    using (var again = new NetPrinterSettingForm())
                        Assert.Equal(6, Ui.Field<NumericUpDown>(again, "_udSpeed").Value);

                    // 设置→RFID标签校准（隐藏菜单）：两档功率各读两次，列出每档成功率
                    // 设备路径目标先写入指令再读回；开着的波形计时器随窗体关闭而停止
                    ListView rows = null;
                    System.Windows.Forms.Timer wave = null;
                    InDialog<RFIDCalibrationForm>(f =>
                    {
                        // The wave and state buttons write to the temp file; the target then
                        // switches to the listener for calibration.
                        Ui.Field<TextBox>(f, "_txtTarget").Text = device;
                        Ui.Call(f, "_btnWave_Click", f, EventArgs.Empty);
                        Ui.Call(f, "_btnState_Click", f, EventArgs.Empty);
                        wave = Ui.Field<System.Windows.Forms.Timer>(f, "_waveTimer");
                        Ui.Field<TextBox>(f, "_txtTarget").Text = "NET:" + printer.Address;
                        // Setting end to start + 1 gives two power steps, and times 2 gives two
                        // reads per step, so four RD jobs and two rows.
                        Ui.Field<NumericUpDown>(f, "_udCalEnd").Value = Ui.Field<NumericUpDown>(f, "_udCalStart").Value + 1;
                        Ui.Field<NumericUpDown>(f, "_udCalTimes").Value = 2;
                        rows = Ui.Field<ListView>(f, "_lvCal");
                        Ui.Call(f, "_btnCalStart_Click", f, EventArgs.Empty);
                        // This second watcher closes the dialog with OK only once the info label
                        // reports completion. InDialog passes None so it does not close the dialog
                        // early. The assignment inside the expression sets the result and yields
                        // true.
                        Ui.OnDialog(d => d == f && Ui.Field<Label>(f, "_lblCalInfo").Text == "校准完成。" && (d.DialogResult = DialogResult.OK) == DialogResult.OK);
                    }, DialogResult.None);
                    Menu(main, "_mRfidCal_Click");
                    // Each row has six columns. Index 4 of the second power step holds its success
                    // rate: 2 answered reads out of 2 gives 100.0%.
                    Assert.Equal(2, rows.Items.Count);
                    Assert.Equal(6, rows.Columns.Count);
                    Assert.Equal("100.0%", rows.Items[1].SubItems[4].Text);
                    // Waits for up to seven jobs in total, then counts only the four reads.
                    Assert.Equal(4, printer.Jobs(7).Count(j => j.StartsWith("RD0,1,")));
                    Assert.Equal("RQ2,1\r\n", File.ReadAllText(device));
                    Assert.False(wave.Enabled);
                }
                finally
                {
                    File.Delete(saved);
                    File.Delete(device);
                    // The folder is removed only if it is left empty, so other saved printers stay
                    // in place.
                    if (Directory.GetFileSystemEntries(Beside("netprinter")).Length == 0) Directory.Delete(Beside("netprinter"));
                }
            }
        }

        [Fact]
        public void PdfPreviewAndRawPrintToChosenDevice()
        {
            string pdf = Path.GetTempFileName(), device = Path.GetTempFileName();
            // The previous value is restored in finally, so later tests see an unchanged
            // environment.
            string oldList = Environment.GetEnvironmentVariable("SELVALIA_USB_PRINTERS");
            // Makes the temp file the device that SelectUsbForm can offer.
            Environment.SetEnvironmentVariable("SELVALIA_USB_PRINTERS", device);
            try
            {
                using (new Boxes())
                using (var form = new PdfPrintForm())
                {
                    form.Show();
                    // The private fields are set directly, so paging works on an empty temp file;
                    // with two pages, Next moves the label from 1/2 to 2/2.
                    Set(form, "_pdfFile", pdf);
                    Set(form, "_pageCount", 2);
                    // 预览：翻页、旋转、裁剪
                    Ui.Call(form, "_btnNext_Click", form, EventArgs.Empty);
                    Ui.Call(form, "_btnRotateR_Click", form, EventArgs.Empty);
                    Ui.Call(form, "_btnCrop_Click", form, EventArgs.Empty);
                    Assert.Contains("2/2", Ui.Field<ToolStripLabel>(form, "_lblPage").Text);
                    Assert.Contains("旋转:90°", Ui.Field<Label>(form, "_lblZoom").Text);
                    // 无驱动：在 SelectUsbForm 中选设备路径，各页以 BMP 原样写入
                    Ui.OnDialog<SelectUsbForm>(f => Ui.Call(f, "Accept"), DialogResult.OK);
                    Ui.Call(form, "_btnNoDriver_Click", form, EventArgs.Empty);
                    Assert.Contains(device, Ui.Field<Label>(form, "_lblCurrent").Text);
                    Ui.Call(form, "DoPrint");
                    byte[] sent = File.ReadAllBytes(device);
                    // Each page is written as a BMP file, so the device file begins with the "BM"
                    // signature.
                    Assert.Equal((byte)'B', sent[0]);
                    Assert.Equal((byte)'M', sent[1]);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("SELVALIA_USB_PRINTERS", oldList);
                File.Delete(pdf);
                File.Delete(device);
            }
        }
    }
}
