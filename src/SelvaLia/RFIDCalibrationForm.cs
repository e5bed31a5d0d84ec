/*
 * Provides an RFID calibration dialog that sends text commands to a printer over the network or
 * USB, and shows the replies. The calibration sweep runs on a WinForms timer: the start handler
 * sets the sweep size, and each tick tests one power level and adds one row to the list. The
 * tuning tab builds an RQ2 command from the combo box and an optional parameter. The detection tab
 * sends AL and SL once, then animates curves that are computed locally. Every send goes through
 * SendCmd, which reads the target text box again on each call.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SelvaLia
{
    /// <summary>
    /// RFID 基础校准：灵敏度校准（功率步进自动测，按读标签成功率列出各档位）、
    /// 功率/灵敏度调参（RQ2,1/RQ2,5系列指令）。
    /// </summary>
    public class RFIDCalibrationForm : Form
    {
        private System.Windows.Forms.Timer _calTimer;
        private System.Windows.Forms.Timer _waveTimer;
        /// <summary>
        /// Zero-based index of the next power level to test; the sweep is complete once it reaches
        /// _calTotal.
        /// </summary>
        private int _calIdx;
        private int _calDone;
        private int _calTotal;
        private System.Windows.Forms.TextBox _txtTarget;
        private System.Windows.Forms.Label _lblStatus;
        private System.Windows.Forms.Button _btnConnect;
        private System.Windows.Forms.TabControl _tc;
        private System.Windows.Forms.TabPage _tabCal;
        private System.Windows.Forms.ListView _lvCal;
        private System.Windows.Forms.Label _lblCalInfo;
        private System.Windows.Forms.ProgressBar _pbCal;
        private System.Windows.Forms.Button _btnCalStop;
        private System.Windows.Forms.Button _btnCalStart;
        private System.Windows.Forms.GroupBox _gpCal;
        private System.Windows.Forms.Label _lblCalTimes;
        private System.Windows.Forms.NumericUpDown _udCalTimes;
        private System.Windows.Forms.Label _lblCalStep;
        private System.Windows.Forms.NumericUpDown _udCalStep;
        private System.Windows.Forms.Label _lblCalEnd;
        private System.Windows.Forms.NumericUpDown _udCalEnd;
        private System.Windows.Forms.Label _lblCalStart;
        private System.Windows.Forms.NumericUpDown _udCalStart;
        private System.Windows.Forms.TabPage _tabRQ;
        private System.Windows.Forms.TextBox _txtRQResult;
        private System.Windows.Forms.Label _lblRQResult;
        private System.Windows.Forms.GroupBox _gpRQ;
        private System.Windows.Forms.Button _btnSendRQ;
        private System.Windows.Forms.TextBox _txtParam;
        private System.Windows.Forms.Label _lblParam;
        private System.Windows.Forms.ComboBox _cmbRQ;
        private System.Windows.Forms.Label _lblRQ;
        private System.Windows.Forms.TabPage _tabState;
        private System.Windows.Forms.PictureBox _pbWave;
        private System.Windows.Forms.TextBox _txtState;
        private System.Windows.Forms.Button _btnWave;
        private System.Windows.Forms.Button _btnState;
        /// <summary>
        /// Phase offset for the animated curves; each wave tick adds 0.15 to it and the paint
        /// handler reads it.
        /// </summary>
        private double _wavePhase = 0;
        private System.ComponentModel.IContainer components = null;

        public RFIDCalibrationForm()
        {
            InitializeComponent();
            // 调参指令默认选第一项（查询状态），未选时不会发出空指令
            _cmbRQ.SelectedIndex = 0;
            // 校准结果列（与 _calTimer_Tick 每行的 6 项对应）；详细视图无列时不显示任何行
            foreach (string h in new[] { "档位", "功率", "步进", "次数", "成功率", "成功率(整)" }) _lvCal.Columns.Add(h, 90);
            this.Icon = AppIcons.Logo;
            // At most one power level is tested per 400 ms tick, so the UI thread is free between
            // levels even though each level blocks while it sends.
            _calTimer = new System.Windows.Forms.Timer();
            _calTimer.Interval = 400;
            _calTimer.Tick += _calTimer_Tick;
            _waveTimer = new System.Windows.Forms.Timer();
            _waveTimer.Interval = 80;
            _waveTimer.Tick += _waveTimer_Tick;
            FormFitHelper.FitToScreen(this);
        }

        // ======== 状态 ========
        private void _btnConnect_Click(object sender, EventArgs e)
        {
            // Only the status label changes here; SendCmd does not check it, so commands can be
            // sent without connecting first.
            string target = _txtTarget.Text.Trim();
            if (string.IsNullOrEmpty(target)) { _lblStatus.Text = "未填写目标"; return; }
            // This path always uses the network, even when the target has no NET: prefix.
            string hostC = target.StartsWith("NET:") ? target.Substring(4) : target;
            string connectSeq = "NB" + 9100 + "," + hostC + ",1\r\n";
            string resp = PrinterService.ReadDataFromPrinterByNet(hostC, connectSeq, 3000);
            // A reply starting with "Error:" is how PrinterService failures are recognised here
            // and in the calibration loop.
            if (resp.StartsWith("Error:")) { _lblStatus.Text = "连接失败"; _lblStatus.ForeColor = Color.Red; }
            else { _lblStatus.Text = "已连接"; _lblStatus.ForeColor = Color.DarkGreen; }
        }

        // ======== 通用发送：含网口时走 NET，否则 USB ========
        private string SendCmd(string cmd)
        {
            string target = _txtTarget.Text.Trim();
            // Returning an Error: string rather than throwing lets callers treat an empty target
            // like any failed send.
            if (string.IsNullOrEmpty(target)) return "Error:未填写通信目标。";
            // Targets with a NET: prefix, or beginning 192., 10. or 172., go over the network.
            // Anything else is passed on as a USB target: the command is written to the device,
            // then the reply is read back.
            if (target.StartsWith("NET:") || target.StartsWith("192.") || target.StartsWith("10.") || target.StartsWith("172."))
            {
                string host = target.StartsWith("NET:") ? target.Substring(4) : target;
                return PrinterService.ReadDataFromPrinterByNet(host, cmd, 4000);
            }
            // The USB path needs two calls, a write and then a read of up to 256 bytes with a 4000
            // ms timeout; a failed write returns before any read is attempted.
            if (!PrinterService.SendBytestoPrinterNoDriver(target, System.Text.Encoding.UTF8.GetBytes(cmd), false)) return "Error:指令发送失败。";
            return PrinterService.ReadDataFromPrinterNoDriver(target, 256, 4000);
        }

        // ======== 灵敏度校准（功率步进自动测，按读标签成功率列出各档位）========
        private void _btnCalStart_Click(object sender, EventArgs e)
        {
            // The start button also stops a sweep that is already running.
            if (_calTimer.Enabled) { StopCalibration(); return; }
            _lvCal.Items.Clear();
            int start = (int)_udCalStart.Value;
            int end = (int)_udCalEnd.Value;
            int step = (int)_udCalStep.Value;
            // Counts levels from start up to end; for example, start 5, end 15, step 3 gives
            // 10/3+1 = 4 levels (5, 8, 11, 14), so 15 itself is not tested. If end is below start,
            // the count falls back to 1.
            _calTotal = Math.Max(1, ((end - start) / Math.Max(1, step)) + 1);
            _calIdx = 0; _calDone = 0;
            _pbCal.Maximum = _calTotal; _pbCal.Value = 0;
            _btnCalStart.Text = "校准中...";
            _calTimer.Start();
        }

        private void _btnCalStop_Click(object sender, EventArgs e)
        {
            StopCalibration();
        }

        private void StopCalibration()
        {
            _calTimer.Stop();
            _btnCalStart.Text = "开始校准";
            _lblCalInfo.Text = "已停止。";
        }

        private void _calTimer_Tick(object sender, EventArgs e)
        {
            // The tick after the last level ends the sweep; StopCalibration's "stopped" text is
            // then replaced with the completion message.
            if (_calIdx >= _calTotal) { StopCalibration(); _lblCalInfo.Text = "校准完成。"; return; }
            int power = (int)_udCalStart.Value + _calIdx * (int)_udCalStep.Value;
            // Clamps the power to the end value; for example, start 10, end 5 gives one level, and
            // it is sent at power 5.
            if (power > (int)_udCalEnd.Value) power = (int)_udCalEnd.Value;
            int times = (int)_udCalTimes.Value;
            // 按该功率发送读标签指令 times 次，有返回即计为成功
            int success = 0;
            for (int i = 0; i < times; i++)
            {
                string resp = SendCmd(PrinterService.BuildRFIDReadCmd(1, 0, power, 1, 1));
                // A read counts as a success when the reply is not empty and has no Error: prefix;
                // the reply content is not parsed.
                if (!resp.StartsWith("Error:") && resp.Length > 0) success++;
            }
            // For example, 2 successes out of 3 gives 66.67, shown as "66.7%" and "67%" in the
            // last two columns.
            double rate = times > 0 ? (double)success / times * 100 : 0;
            string[] row = { (_calIdx + 1).ToString(), power.ToString(), ((int)_udCalStep.Value).ToString(), times.ToString(), rate.ToString("0.0") + "%", rate.ToString("0") + "%" };
            _lvCal.Items.Add(new ListViewItem(row));
            _pbCal.Value = Math.Min(_calIdx + 1, _calTotal);
            _lblCalInfo.Text = "正在校准 功率=" + power + " 档位 " + (_calIdx + 1) + "/" + _calTotal;
            _calIdx++;
            // Processes pending UI messages so that the new row and the progress bar show before
            // the next blocking tick.
            Application.DoEvents();
        }

        // ======== 功率/灵敏度调参（RQ2 系列）========
        private void _btnSendRQ_Click(object sender, EventArgs e)
        {
            string rqCmd = "";
            // The cases follow the order of the combo box items; DropDownList style and the
            // default index of 0 keep the selection in range.
            switch (_cmbRQ.SelectedIndex)
            {
                case 0: rqCmd = "RQ2,1"; break; // 查询状态
                case 1: rqCmd = "RQ2,2"; break; // 标签读写距离
                case 2: rqCmd = "RQ2,5"; break; // 标签灵敏度
                case 3: rqCmd = "RQ2,7"; break; // 功率参数
                case 4: rqCmd = "RQ2,8"; break; // 步进参数
            }
            // The parameter is added after a comma; for example, power parameters with "20" sends
            // "RQ2,7,20".
            if (!string.IsNullOrEmpty(_txtParam.Text.Trim())) rqCmd += "," + _txtParam.Text.Trim();
            string cmd = rqCmd + "\r\n";
            string resp = SendCmd(cmd);
            // Echoes the command without its CRLF, then shows the raw reply or error text.
            _txtRQResult.Text = ">> " + rqCmd + "\r\n" + resp;
        }

        // ======== 固件检测原语：AL/SL/RQ2,1 ========
        private void _btnState_Click(object sender, EventArgs e)
        {
            string resp = SendCmd("RQ2,1\r\n");
            _txtState.Text = "RQ2,1 状态查询\r\n" + resp;
        }

        private void _btnWave_Click(object sender, EventArgs e)
        {
            // Stopping only halts the animation and sends nothing; starting sends AL and then SL,
            // and ignores both replies.
            if (_waveTimer.Enabled) { _waveTimer.Stop(); }
            else
            {
                SendCmd("AL\r\n");
                SendCmd("SL\r\n");
                _waveTimer.Start();
            }
        }

        private void _waveTimer_Tick(object sender, EventArgs e)
        {
            _wavePhase += 0.15;
            // Invalidate queues a repaint, which _pbWave_Paint then draws.
            if (_pbWave != null) _pbWave.Invalidate();
        }

        private void _pbWave_Paint(object sender, PaintEventArgs e)
        {
            // Skips drawing when the box is too narrow to plot.
            if (_pbWave == null || _pbWave.Width < 10) return;
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            int w = _pbWave.Width, h = _pbWave.Height, mid = h / 2;
            using (Pen pen1 = new Pen(Color.Lime, 2))
            using (Pen pen2 = new Pen(Color.Orange, 2))
            using (Pen gridPen = new Pen(Color.FromArgb(40, 255, 255, 255), 1))
            {
                // Draws a faint grid every 40 px behind the curves.
                for (int x = 0; x < w; x += 40) g.DrawLine(gridPen, x, 0, x, h);
                for (int y = 0; y < h; y += 40) g.DrawLine(gridPen, 0, y, w, y);
                PointF prev1 = PointF.Empty, prev2 = PointF.Empty;
                for (int x = 0; x < w; x++)
                {
                    // Each pixel advances the phase by 0.05, so about 126 px makes one full cycle
                    // of the first curve.
                    double ph = _wavePhase + x * 0.05;
                    // The two curves swing 70% and 40% of the half height about the middle, so
                    // neither reaches the edges; both come only from the phase and x.
                    float y1 = mid + (float)(Math.Sin(ph) * mid * 0.7);
                    float y2 = mid + (float)(Math.Sin(ph * 0.7 + 1.3) * mid * 0.4);
                    PointF p1 = new PointF(x, y1), p2 = new PointF(x, y2);
                    // Each curve is built from one-pixel segments, and the first column only sets
                    // the starting point.
                    if (x > 0) { g.DrawLine(pen1, prev1, p1); g.DrawLine(pen2, prev2, p2); }
                    prev1 = p1; prev2 = p2;
                }
            }
            using (Font font = new Font("微软雅黑", 9))
            {
                g.DrawString("AL 灵敏度曲线", font, Brushes.Lime, 6, 4);
                g.DrawString("SL 距离曲线", font, Brushes.Orange, 6, 22);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // 两个计时器不在 components 中：关闭窗体时停止并释放，不再向打印机发指令
            if (disposing)
            {
                _calTimer.Dispose();
                _waveTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the spinner limits that bound the sweep math: start and end power 0–30, step 1–10,
        /// and reads per level 1–50.
        /// </summary>
        private void InitializeComponent()
        {
            this._txtTarget = new System.Windows.Forms.TextBox();
            this._lblStatus = new System.Windows.Forms.Label();
            this._btnConnect = new System.Windows.Forms.Button();
            this._tc = new System.Windows.Forms.TabControl();
            this._tabCal = new System.Windows.Forms.TabPage();
            this._lvCal = new System.Windows.Forms.ListView();
            this._lblCalInfo = new System.Windows.Forms.Label();
            this._pbCal = new System.Windows.Forms.ProgressBar();
            this._btnCalStop = new System.Windows.Forms.Button();
            this._btnCalStart = new System.Windows.Forms.Button();
            this._gpCal = new System.Windows.Forms.GroupBox();
            this._lblCalTimes = new System.Windows.Forms.Label();
            this._udCalTimes = new System.Windows.Forms.NumericUpDown();
            this._lblCalStep = new System.Windows.Forms.Label();
            this._udCalStep = new System.Windows.Forms.NumericUpDown();
            this._lblCalEnd = new System.Windows.Forms.Label();
            this._udCalEnd = new System.Windows.Forms.NumericUpDown();
            this._lblCalStart = new System.Windows.Forms.Label();
            this._udCalStart = new System.Windows.Forms.NumericUpDown();
            this._tabRQ = new System.Windows.Forms.TabPage();
            this._txtRQResult = new System.Windows.Forms.TextBox();
            this._lblRQResult = new System.Windows.Forms.Label();
            this._gpRQ = new System.Windows.Forms.GroupBox();
            this._btnSendRQ = new System.Windows.Forms.Button();
            this._txtParam = new System.Windows.Forms.TextBox();
            this._lblParam = new System.Windows.Forms.Label();
            this._cmbRQ = new System.Windows.Forms.ComboBox();
            this._lblRQ = new System.Windows.Forms.Label();
            this._tabState = new System.Windows.Forms.TabPage();
            this._pbWave = new System.Windows.Forms.PictureBox();
            this._txtState = new System.Windows.Forms.TextBox();
            this._btnWave = new System.Windows.Forms.Button();
            this._btnState = new System.Windows.Forms.Button();
            this._tc.SuspendLayout();
            this._tabCal.SuspendLayout();
            this._gpCal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._udCalTimes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._udCalStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._udCalEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._udCalStart)).BeginInit();
            this._tabRQ.SuspendLayout();
            this._gpRQ.SuspendLayout();
            this._tabState.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbWave)).BeginInit();
            this.SuspendLayout();
            //
            // _txtTarget
            //
            this._txtTarget.Location = new System.Drawing.Point(10, 22);
            this._txtTarget.Name = "_txtTarget";
            this._txtTarget.Size = new System.Drawing.Size(430, 23);
            this._txtTarget.TabIndex = 0;
            //
            // _lblStatus
            //
            this._lblStatus.ForeColor = System.Drawing.Color.Gray;
            this._lblStatus.Location = new System.Drawing.Point(448, 26);
            this._lblStatus.Name = "_lblStatus";
            this._lblStatus.Size = new System.Drawing.Size(150, 22);
            this._lblStatus.TabIndex = 1;
            this._lblStatus.Text = "未连接";
            //
            // _btnConnect
            //
            this._btnConnect.Location = new System.Drawing.Point(540, 20);
            this._btnConnect.Name = "_btnConnect";
            this._btnConnect.Size = new System.Drawing.Size(56, 26);
            this._btnConnect.TabIndex = 2;
            this._btnConnect.Text = "连接";
            this._btnConnect.UseVisualStyleBackColor = true;
            this._btnConnect.Click += new System.EventHandler(this._btnConnect_Click);
            //
            // _tc
            //
            this._tc.Controls.Add(this._tabCal);
            this._tc.Controls.Add(this._tabRQ);
            this._tc.Controls.Add(this._tabState);
            this._tc.Location = new System.Drawing.Point(8, 70);
            this._tc.Name = "_tc";
            this._tc.SelectedIndex = 0;
            this._tc.Size = new System.Drawing.Size(604, 520);
            this._tc.TabIndex = 3;
            //
            // _tabCal
            //
            this._tabCal.Controls.Add(this._lvCal);
            this._tabCal.Controls.Add(this._lblCalInfo);
            this._tabCal.Controls.Add(this._pbCal);
            this._tabCal.Controls.Add(this._btnCalStop);
            this._tabCal.Controls.Add(this._btnCalStart);
            this._tabCal.Controls.Add(this._gpCal);
            this._tabCal.Location = new System.Drawing.Point(4, 26);
            this._tabCal.Name = "_tabCal";
            this._tabCal.Padding = new System.Windows.Forms.Padding(6);
            this._tabCal.Size = new System.Drawing.Size(596, 490);
            this._tabCal.TabIndex = 0;
            this._tabCal.Text = "校准";
            this._tabCal.UseVisualStyleBackColor = true;
            //
            // _lvCal
            //
            this._lvCal.FullRowSelect = true;
            this._lvCal.GridLines = true;
            this._lvCal.HideSelection = false;
            this._lvCal.Location = new System.Drawing.Point(6, 194);
            this._lvCal.Name = "_lvCal";
            this._lvCal.Size = new System.Drawing.Size(580, 270);
            this._lvCal.TabIndex = 5;
            this._lvCal.UseCompatibleStateImageBehavior = false;
            this._lvCal.View = System.Windows.Forms.View.Details;
            //
            // _lblCalInfo
            //
            this._lblCalInfo.ForeColor = System.Drawing.Color.DarkGreen;
            this._lblCalInfo.Location = new System.Drawing.Point(6, 166);
            this._lblCalInfo.Name = "_lblCalInfo";
            this._lblCalInfo.Size = new System.Drawing.Size(580, 22);
            this._lblCalInfo.TabIndex = 4;
            this._lblCalInfo.Text = "就绪。";
            //
            // _pbCal
            //
            this._pbCal.Location = new System.Drawing.Point(6, 142);
            this._pbCal.Name = "_pbCal";
            this._pbCal.Size = new System.Drawing.Size(580, 20);
            this._pbCal.TabIndex = 3;
            //
            // _btnCalStop
            //
            this._btnCalStop.Location = new System.Drawing.Point(112, 104);
            this._btnCalStop.Name = "_btnCalStop";
            this._btnCalStop.Size = new System.Drawing.Size(70, 30);
            this._btnCalStop.TabIndex = 2;
            this._btnCalStop.Text = "停止";
            this._btnCalStop.UseVisualStyleBackColor = true;
            this._btnCalStop.Click += new System.EventHandler(this._btnCalStop_Click);
            //
            // _btnCalStart
            //
            this._btnCalStart.Location = new System.Drawing.Point(6, 104);
            this._btnCalStart.Name = "_btnCalStart";
            this._btnCalStart.Size = new System.Drawing.Size(100, 30);
            this._btnCalStart.TabIndex = 1;
            this._btnCalStart.Text = "开始校准";
            this._btnCalStart.UseVisualStyleBackColor = true;
            this._btnCalStart.Click += new System.EventHandler(this._btnCalStart_Click);
            //
            // _gpCal
            //
            this._gpCal.Controls.Add(this._lblCalTimes);
            this._gpCal.Controls.Add(this._udCalTimes);
            this._gpCal.Controls.Add(this._lblCalStep);
            this._gpCal.Controls.Add(this._udCalStep);
            this._gpCal.Controls.Add(this._lblCalEnd);
            this._gpCal.Controls.Add(this._udCalEnd);
            this._gpCal.Controls.Add(this._lblCalStart);
            this._gpCal.Controls.Add(this._udCalStart);
            this._gpCal.Location = new System.Drawing.Point(6, 6);
            this._gpCal.Name = "_gpCal";
            this._gpCal.Size = new System.Drawing.Size(580, 90);
            this._gpCal.TabIndex = 0;
            this._gpCal.TabStop = false;
            this._gpCal.Text = "灵敏度校准参数";
            //
            // _lblCalTimes
            //
            this._lblCalTimes.Location = new System.Drawing.Point(426, 24);
            this._lblCalTimes.Name = "_lblCalTimes";
            this._lblCalTimes.Size = new System.Drawing.Size(70, 20);
            this._lblCalTimes.TabIndex = 7;
            this._lblCalTimes.Text = "每档次数";
            //
            // _udCalTimes
            //
            this._udCalTimes.Location = new System.Drawing.Point(502, 22);
            this._udCalTimes.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
            this._udCalTimes.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this._udCalTimes.Name = "_udCalTimes";
            this._udCalTimes.Size = new System.Drawing.Size(60, 23);
            this._udCalTimes.TabIndex = 6;
            this._udCalTimes.Value = new decimal(new int[] { 3, 0, 0, 0 });
            //
            // _lblCalStep
            //
            this._lblCalStep.Location = new System.Drawing.Point(299, 24);
            this._lblCalStep.Name = "_lblCalStep";
            this._lblCalStep.Size = new System.Drawing.Size(37, 20);
            this._lblCalStep.TabIndex = 5;
            this._lblCalStep.Text = "步进";
            //
            // _udCalStep
            //
            this._udCalStep.Location = new System.Drawing.Point(342, 22);
            this._udCalStep.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this._udCalStep.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this._udCalStep.Name = "_udCalStep";
            this._udCalStep.Size = new System.Drawing.Size(60, 23);
            this._udCalStep.TabIndex = 4;
            this._udCalStep.Value = new decimal(new int[] { 1, 0, 0, 0 });
            //
            // _lblCalEnd
            //
            this._lblCalEnd.Location = new System.Drawing.Point(140, 25);
            this._lblCalEnd.Name = "_lblCalEnd";
            this._lblCalEnd.Size = new System.Drawing.Size(70, 20);
            this._lblCalEnd.TabIndex = 3;
            this._lblCalEnd.Text = "结束功率";
            //
            // _udCalEnd
            //
            this._udCalEnd.Location = new System.Drawing.Point(212, 22);
            this._udCalEnd.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
            this._udCalEnd.Name = "_udCalEnd";
            this._udCalEnd.Size = new System.Drawing.Size(60, 23);
            this._udCalEnd.TabIndex = 2;
            this._udCalEnd.Value = new decimal(new int[] { 15, 0, 0, 0 });
            //
            // _lblCalStart
            //
            this._lblCalStart.Location = new System.Drawing.Point(10, 25);
            this._lblCalStart.Name = "_lblCalStart";
            this._lblCalStart.Size = new System.Drawing.Size(70, 20);
            this._lblCalStart.TabIndex = 1;
            this._lblCalStart.Text = "起始功率";
            //
            // _udCalStart
            //
            this._udCalStart.Location = new System.Drawing.Point(82, 22);
            this._udCalStart.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
            this._udCalStart.Name = "_udCalStart";
            this._udCalStart.Size = new System.Drawing.Size(60, 23);
            this._udCalStart.TabIndex = 0;
            this._udCalStart.Value = new decimal(new int[] { 5, 0, 0, 0 });
            //
            // _tabRQ
            //
            this._tabRQ.Controls.Add(this._txtRQResult);
            this._tabRQ.Controls.Add(this._lblRQResult);
            this._tabRQ.Controls.Add(this._gpRQ);
            this._tabRQ.Location = new System.Drawing.Point(4, 26);
            this._tabRQ.Name = "_tabRQ";
            this._tabRQ.Padding = new System.Windows.Forms.Padding(6);
            this._tabRQ.Size = new System.Drawing.Size(596, 490);
            this._tabRQ.TabIndex = 1;
            this._tabRQ.Text = "调参";
            this._tabRQ.UseVisualStyleBackColor = true;
            //
            // _txtRQResult
            //
            this._txtRQResult.BackColor = System.Drawing.Color.White;
            this._txtRQResult.Location = new System.Drawing.Point(6, 140);
            this._txtRQResult.Multiline = true;
            this._txtRQResult.Name = "_txtRQResult";
            this._txtRQResult.ReadOnly = true;
            this._txtRQResult.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._txtRQResult.Size = new System.Drawing.Size(580, 330);
            this._txtRQResult.TabIndex = 2;
            //
            // _lblRQResult
            //
            this._lblRQResult.Location = new System.Drawing.Point(6, 114);
            this._lblRQResult.Name = "_lblRQResult";
            this._lblRQResult.Size = new System.Drawing.Size(120, 22);
            this._lblRQResult.TabIndex = 1;
            this._lblRQResult.Text = "返回结果：";
            //
            // _gpRQ
            //
            this._gpRQ.Controls.Add(this._btnSendRQ);
            this._gpRQ.Controls.Add(this._txtParam);
            this._gpRQ.Controls.Add(this._lblParam);
            this._gpRQ.Controls.Add(this._cmbRQ);
            this._gpRQ.Controls.Add(this._lblRQ);
            this._gpRQ.Location = new System.Drawing.Point(6, 6);
            this._gpRQ.Name = "_gpRQ";
            this._gpRQ.Size = new System.Drawing.Size(580, 100);
            this._gpRQ.TabIndex = 0;
            this._gpRQ.TabStop = false;
            this._gpRQ.Text = "功率步进调参（RQ2 系列）";
            //
            // _btnSendRQ
            //
            this._btnSendRQ.Location = new System.Drawing.Point(320, 58);
            this._btnSendRQ.Name = "_btnSendRQ";
            this._btnSendRQ.Size = new System.Drawing.Size(70, 28);
            this._btnSendRQ.TabIndex = 4;
            this._btnSendRQ.Text = "发送";
            this._btnSendRQ.UseVisualStyleBackColor = true;
            this._btnSendRQ.Click += new System.EventHandler(this._btnSendRQ_Click);
            //
            // _txtParam
            //
            this._txtParam.Location = new System.Drawing.Point(90, 60);
            this._txtParam.Name = "_txtParam";
            this._txtParam.Size = new System.Drawing.Size(200, 23);
            this._txtParam.TabIndex = 3;
            //
            // _lblParam
            //
            this._lblParam.Location = new System.Drawing.Point(10, 64);
            this._lblParam.Name = "_lblParam";
            this._lblParam.Size = new System.Drawing.Size(80, 20);
            this._lblParam.TabIndex = 2;
            this._lblParam.Text = "参数(可空)";
            //
            // _cmbRQ
            //
            this._cmbRQ.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbRQ.Items.AddRange(new object[] { "RQ2,1 查询状态", "RQ2,2 标签读写距离", "RQ2,5 标签灵敏度", "RQ2,7 功率参数", "RQ2,8 步进参数" });
            this._cmbRQ.Location = new System.Drawing.Point(90, 22);
            this._cmbRQ.Name = "_cmbRQ";
            this._cmbRQ.Size = new System.Drawing.Size(240, 25);
            this._cmbRQ.TabIndex = 1;
            //
            // _lblRQ
            //
            this._lblRQ.Location = new System.Drawing.Point(10, 26);
            this._lblRQ.Name = "_lblRQ";
            this._lblRQ.Size = new System.Drawing.Size(60, 20);
            this._lblRQ.TabIndex = 0;
            this._lblRQ.Text = "指令";
            //
            // _tabState
            //
            this._tabState.Controls.Add(this._pbWave);
            this._tabState.Controls.Add(this._txtState);
            this._tabState.Controls.Add(this._btnWave);
            this._tabState.Controls.Add(this._btnState);
            this._tabState.Location = new System.Drawing.Point(4, 26);
            this._tabState.Name = "_tabState";
            this._tabState.Padding = new System.Windows.Forms.Padding(6);
            this._tabState.Size = new System.Drawing.Size(596, 490);
            this._tabState.TabIndex = 2;
            this._tabState.Text = "检测";
            this._tabState.UseVisualStyleBackColor = true;
            //
            // _pbWave
            //
            this._pbWave.BackColor = System.Drawing.Color.Black;
            this._pbWave.Location = new System.Drawing.Point(6, 142);
            this._pbWave.Name = "_pbWave";
            this._pbWave.Size = new System.Drawing.Size(580, 330);
            this._pbWave.TabIndex = 3;
            this._pbWave.TabStop = false;
            this._pbWave.Paint += new System.Windows.Forms.PaintEventHandler(this._pbWave_Paint);
            //
            // _txtState
            //
            this._txtState.BackColor = System.Drawing.Color.White;
            this._txtState.Location = new System.Drawing.Point(6, 44);
            this._txtState.Multiline = true;
            this._txtState.Name = "_txtState";
            this._txtState.ReadOnly = true;
            this._txtState.Size = new System.Drawing.Size(580, 90);
            this._txtState.TabIndex = 2;
            //
            // _btnWave
            //
            this._btnWave.Location = new System.Drawing.Point(144, 6);
            this._btnWave.Name = "_btnWave";
            this._btnWave.Size = new System.Drawing.Size(130, 30);
            this._btnWave.TabIndex = 1;
            this._btnWave.Text = "开始波形(AL/SL)";
            this._btnWave.UseVisualStyleBackColor = true;
            this._btnWave.Click += new System.EventHandler(this._btnWave_Click);
            //
            // _btnState
            //
            this._btnState.Location = new System.Drawing.Point(6, 6);
            this._btnState.Name = "_btnState";
            this._btnState.Size = new System.Drawing.Size(130, 30);
            this._btnState.TabIndex = 0;
            this._btnState.Text = "查询状态(RQ2,1)";
            this._btnState.UseVisualStyleBackColor = true;
            this._btnState.Click += new System.EventHandler(this._btnState_Click);
            //
            // RFIDCalibrationForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(620, 600);
            this.Controls.Add(this._tc);
            this.Controls.Add(this._txtTarget);
            this.Controls.Add(this._lblStatus);
            this.Controls.Add(this._btnConnect);
            this.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RFIDCalibrationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "RFID 校准";
            this._tc.ResumeLayout(false);
            this._tabCal.ResumeLayout(false);
            this._gpCal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._udCalTimes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._udCalStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._udCalEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._udCalStart)).EndInit();
            this._tabRQ.ResumeLayout(false);
            this._tabRQ.PerformLayout();
            this._gpRQ.ResumeLayout(false);
            this._gpRQ.PerformLayout();
            this._tabState.ResumeLayout(false);
            this._tabState.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbWave)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
