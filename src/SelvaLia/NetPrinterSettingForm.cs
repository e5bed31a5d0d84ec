/*
 * Presents a three-tab dialog for a network label printer that reaches the printer only through
 * PrinterService calls keyed by the IP text box, never through a Windows print dialog. At startup
 * the constructor restores the most recently written .dat file from a "netprinter" folder.
 * SaveConfig writes one value per line, and LoadLastConfig reads those lines back by position. The
 * file path that was loaded is kept in the IP box's Tag for DeleteConfig. Pressing OK saves the
 * file, sends a speed and density byte command, and then closes the dialog with OK.
 */
namespace SelvaLia
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// 网口打印机设置窗口（静默发送，不弹出 Windows 打印对话框）。
    /// </summary>
    [DesignerCategory("Form")]
    public class NetPrinterSettingForm : Form
    {
        /// <summary>
        /// Folder beside the executable holding one .dat file per printer name; it is created on
        /// first save.
        /// </summary>
        private readonly string _saveDir;

        #region 设计器控件声明
        private TabControl tabs;
        private TabPage _tabParam;
        private Label lblName;
        private TextBox _txtName;
        private Label lblIp;
        private TextBox _txtIp;
        private Label lblDpi;
        private ComboBox _cboDpi;
        private Label lblSpeed;
        private NumericUpDown _udSpeed;
        private Label lblDensity;
        private NumericUpDown _udDensity;
        private Label lblDirection;
        private ComboBox _cboDirection;
        private CheckBox _chkGap;
        private Label _lblTip;
        private TabPage _tabOp;
        private Button bInit;
        private Button bTest;
        private Button bCal;
        private Button bFeed;
        private Label lblStatusTitle;
        private Label _lblStatus;
        private Button btnStatus;
        private TabPage _tabAdv;
        private Label lblMode;
        private ComboBox _cboMode;
        private Label lblDir2;
        private ComboBox _cboDir;
        private Label lblTear;
        private ComboBox _cboTear;
        private Label lblMedia;
        private ComboBox _cboMedia;
        private Panel bottom;
        private Button btnDelete;
        private Button btnCancel;
        private Button btnOk;
        private System.ComponentModel.IContainer components = null;
        #endregion

        public NetPrinterSettingForm()
        {
            InitializeComponent();
            this.Icon = AppIcons.Logo;

            _saveDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "netprinter");

            // In the Windows Forms designer the constructor stops here, so no configuration files
            // are read while the form is being designed.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;

            LoadLastConfig();
        }

        /// <summary>
        /// Every network call and PrinterTarget use this trimmed text, so surrounding spaces are
        /// ignored and a whitespace-only entry counts as empty.
        /// </summary>
        private string GetIp()
        {
            return _txtIp.Text.Trim();
        }

        // 静默发送单条打印机指令。
        private void SendOp(string command)
        {
            string ip = GetIp();
            if (string.IsNullOrEmpty(ip))
            {
                MessageBox.Show(this, "请先输入打印机 IP 地址。",
                    "网络打印机设置", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The message echoes the command without its trailing CR LF; for example, "MD\r\n" is
            // shown as "MD".
            bool ok = PrinterService.SendStringToPrinterByNet(ip, command, 5000);
            MessageBox.Show(this, ok
                ? "指令已发送：" + command.Replace("\r\n", "")
                : "指令发送失败，请检查 IP 与网络连接。",
                "网络打印机设置", MessageBoxButtons.OK, ok ? MessageBoxIcon.Information : MessageBoxIcon.Error);
        }

        private void RefreshStatus()
        {
            string ip = GetIp();
            // With no IP the call returns silently and the status label keeps whatever text it
            // showed before.
            if (string.IsNullOrEmpty(ip)) return;
            int code = PrinterService.GetPrinterStatusByNet(ip, 5000);
            _lblStatus.Text = PrinterService.StatusCodeText(code);
        }

        private void LoadLastConfig()
        {
            try
            {
                if (!Directory.Exists(_saveDir)) return;
                string[] files = Directory.GetFiles(_saveDir, "*.dat");
                if (files.Length == 0) return;
                // Only one .dat file is read: the one saved last, so with several saved printers
                // the last configuration is restored.
                Array.Sort(files, (a, b) => File.GetLastWriteTimeUtc(b).CompareTo(File.GetLastWriteTimeUtc(a)));
                // After the descending sort by write time, index 0 is the newest file.
                string[] lines = File.ReadAllLines(files[0]);
                // Lines are read back in SaveConfig's order: name, IP, DPI, then the options.
                if (lines.Length < 3) return;
                _txtName.Text = lines[0];
                _txtIp.Text = lines[1];
                // The Tag holds the loaded file's path, and DeleteConfig deletes only that file;
                // saving under a different name does not change it.
                _txtIp.Tag = files[0];
                // The option lines come before the DPI parse, so a blank DPI does not lose them.
                // A file with fewer lines keeps the control defaults.
                if (lines.Length >= 10)
                {
                    _udSpeed.Value = int.Parse(lines[3]);
                    _udDensity.Value = int.Parse(lines[4]);
                    _cboDirection.SelectedIndex = int.Parse(lines[5]);
                    _chkGap.Checked = lines[6] == "1";
                    _cboMode.SelectedIndex = int.Parse(lines[7]);
                    _cboTear.SelectedIndex = int.Parse(lines[8]);
                    _cboMedia.SelectedIndex = int.Parse(lines[9]);
                }
                // Any value other than 300 or 600, including 203, selects index 0. For example,
                // "600" gives index 2. A non-numeric line throws here and is swallowed by the
                // empty catch, but the options above are already applied.
                int dpi = int.Parse(lines[2]);
                _cboDpi.SelectedIndex = dpi == 300 ? 1 : (dpi == 600 ? 2 : 0);
            }
            catch { }
        }

        private void SaveConfig()
        {
            try
            {
                if (!Directory.Exists(_saveDir))
                    Directory.CreateDirectory(_saveDir);
                // A blank name saves to "printer.dat". An I/O failure is reported in a message box.
                string fileName = Path.Combine(_saveDir,
                    (_txtName.Text.Trim().Length > 0 ? _txtName.Text.Trim() : "printer") + ".dat");
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(_txtName.Text);
                sb.AppendLine(_txtIp.Text);
                // The writes must stay in the order that LoadLastConfig indexes (0 through 9), so
                // adding a field means changing both methods.
                sb.AppendLine(_cboDpi.Text);
                sb.AppendLine(((int)_udSpeed.Value).ToString());
                sb.AppendLine(((int)_udDensity.Value).ToString());
                sb.AppendLine(_cboDirection.SelectedIndex.ToString());
                sb.AppendLine(_chkGap.Checked ? "1" : "0");
                sb.AppendLine(_cboMode.SelectedIndex.ToString());
                sb.AppendLine(_cboTear.SelectedIndex.ToString());
                sb.AppendLine(_cboMedia.SelectedIndex.ToString());
                File.WriteAllText(fileName, sb.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "配置保存失败：" + ex.Message, "网络打印机设置",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void DeleteConfig()
        {
            try
            {
                // Without a prior load the Tag is empty, so the "nothing to delete" message is
                // shown. Exceptions from File.Delete are dropped without any message.
                string path = _txtIp.Tag as string;
                if (!string.IsNullOrEmpty(path) && File.Exists(path))
                {
                    File.Delete(path);
                    _txtName.Clear();
                    _txtIp.Clear();
                    MessageBox.Show(this, "配置已删除。", "网络打印机设置",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(this, "未找到可删除的配置。", "网络打印机设置",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch { }
        }

        // 打印目标
        public string PrinterTarget
        {
            // An empty IP still yields the bare prefix "NET:".
            get { return "NET:" + GetIp(); }
        }

        // 保存配置，并把速度、浓度参数经指令发送到打印机。
        // 指令格式：
        //   [144, 232, 6, 252, 速度, 浓度, 132, 0, 139, 0, 254, 253]
        public void ApplySettings()
        {
            // The configuration is saved before the IP check, so with a blank IP the settings are
            // stored but nothing is sent.
            SaveConfig();
            string ip = GetIp();
            if (string.IsNullOrEmpty(ip)) return;
            int speed = (int)_udSpeed.Value;
            int density = (int)_udDensity.Value;
            // Speed 1–8 maps to 160–153 and density 0–20 maps to 131–111, so both fit in a byte.
            // For example, speed 4 and density 8 give 157 and 123.
            byte[] cmd = new byte[] {
                144, 232, 6, 252,
                (byte)(161 - speed), (byte)(131 - density),
                132, 0, 139, 0, 254, 253 };
            PrinterService.SendBytestoPrinterByNet(ip, cmd, 5000);
        }

        #region 按钮事件
        private void _btnDelete_Click(object sender, EventArgs e) { DeleteConfig(); }
        /// <summary>
        /// Each operation button sends one text command ending in CR LF, matching the code shown in
        /// its caption.
        /// </summary>
        private void _bInit_Click(object sender, EventArgs e) { SendOp("^@\r\n"); }
        private void _bTest_Click(object sender, EventArgs e) { SendOp("MD\r\n"); }
        private void _bCal_Click(object sender, EventArgs e) { SendOp("U\r\n"); }
        private void _bFeed_Click(object sender, EventArgs e) { SendOp("FM\r\n"); }
        private void _btnStatus_Click(object sender, EventArgs e) { RefreshStatus(); }
        /// <summary>
        /// btnOk also carries DialogResult.OK from the designer; ApplySettings finishes before the
        /// dialog closes, so the file is written and the command sent before the caller sees OK.
        /// </summary>
        private void _btnOk_Click(object sender, EventArgs e)
        {
            ApplySettings();
            this.DialogResult = DialogResult.OK;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is disposed here; the controls themselves
            // are released by base.Dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabs = new System.Windows.Forms.TabControl();
            this._tabParam = new System.Windows.Forms.TabPage();
            this.lblName = new System.Windows.Forms.Label();
            this._txtName = new System.Windows.Forms.TextBox();
            this.lblIp = new System.Windows.Forms.Label();
            this._txtIp = new System.Windows.Forms.TextBox();
            this.lblDpi = new System.Windows.Forms.Label();
            this._cboDpi = new System.Windows.Forms.ComboBox();
            this.lblSpeed = new System.Windows.Forms.Label();
            this._udSpeed = new System.Windows.Forms.NumericUpDown();
            this.lblDensity = new System.Windows.Forms.Label();
            this._udDensity = new System.Windows.Forms.NumericUpDown();
            this.lblDirection = new System.Windows.Forms.Label();
            this._cboDirection = new System.Windows.Forms.ComboBox();
            this._chkGap = new System.Windows.Forms.CheckBox();
            this._lblTip = new System.Windows.Forms.Label();
            this._tabOp = new System.Windows.Forms.TabPage();
            this.bInit = new System.Windows.Forms.Button();
            this.bTest = new System.Windows.Forms.Button();
            this.bCal = new System.Windows.Forms.Button();
            this.bFeed = new System.Windows.Forms.Button();
            this.lblStatusTitle = new System.Windows.Forms.Label();
            this._lblStatus = new System.Windows.Forms.Label();
            this.btnStatus = new System.Windows.Forms.Button();
            this._tabAdv = new System.Windows.Forms.TabPage();
            this.lblMode = new System.Windows.Forms.Label();
            this._cboMode = new System.Windows.Forms.ComboBox();
            this.lblDir2 = new System.Windows.Forms.Label();
            this._cboDir = new System.Windows.Forms.ComboBox();
            this.lblTear = new System.Windows.Forms.Label();
            this._cboTear = new System.Windows.Forms.ComboBox();
            this.lblMedia = new System.Windows.Forms.Label();
            this._cboMedia = new System.Windows.Forms.ComboBox();
            this.bottom = new System.Windows.Forms.Panel();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.tabs.SuspendLayout();
            this._tabParam.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._udSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._udDensity)).BeginInit();
            this._tabOp.SuspendLayout();
            this._tabAdv.SuspendLayout();
            this.bottom.SuspendLayout();
            this.SuspendLayout();
            //
            // tabs
            //
            this.tabs.Controls.Add(this._tabParam);
            this.tabs.Controls.Add(this._tabOp);
            this.tabs.Controls.Add(this._tabAdv);
            this.tabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabs.Location = new System.Drawing.Point(0, 0);
            this.tabs.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabs.Name = "tabs";
            this.tabs.SelectedIndex = 0;
            this.tabs.Size = new System.Drawing.Size(394, 264);
            this.tabs.TabIndex = 0;
            //
            // _tabParam
            //
            this._tabParam.BackColor = System.Drawing.Color.White;
            this._tabParam.Controls.Add(this.lblName);
            this._tabParam.Controls.Add(this._txtName);
            this._tabParam.Controls.Add(this.lblIp);
            this._tabParam.Controls.Add(this._txtIp);
            this._tabParam.Controls.Add(this.lblDpi);
            this._tabParam.Controls.Add(this._cboDpi);
            this._tabParam.Controls.Add(this.lblSpeed);
            this._tabParam.Controls.Add(this._udSpeed);
            this._tabParam.Controls.Add(this.lblDensity);
            this._tabParam.Controls.Add(this._udDensity);
            this._tabParam.Controls.Add(this.lblDirection);
            this._tabParam.Controls.Add(this._cboDirection);
            this._tabParam.Controls.Add(this._chkGap);
            this._tabParam.Controls.Add(this._lblTip);
            this._tabParam.Location = new System.Drawing.Point(4, 22);
            this._tabParam.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._tabParam.Name = "_tabParam";
            this._tabParam.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._tabParam.Size = new System.Drawing.Size(386, 238);
            this._tabParam.TabIndex = 0;
            this._tabParam.Text = "参数设置";
            //
            // lblName
            //
            this.lblName.Location = new System.Drawing.Point(26, 16);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(81, 14);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "打印机名：";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // _txtName
            //
            this._txtName.Location = new System.Drawing.Point(120, 14);
            this._txtName.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._txtName.Name = "_txtName";
            this._txtName.Size = new System.Drawing.Size(215, 21);
            this._txtName.TabIndex = 1;
            //
            // lblIp
            //
            this.lblIp.Location = new System.Drawing.Point(26, 40);
            this.lblIp.Name = "lblIp";
            this.lblIp.Size = new System.Drawing.Size(81, 14);
            this.lblIp.TabIndex = 2;
            this.lblIp.Text = "IP 地址：";
            this.lblIp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // _txtIp
            //
            this._txtIp.Location = new System.Drawing.Point(120, 38);
            this._txtIp.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._txtIp.Name = "_txtIp";
            this._txtIp.Size = new System.Drawing.Size(215, 21);
            this._txtIp.TabIndex = 3;
            //
            // lblDpi
            //
            this.lblDpi.Location = new System.Drawing.Point(26, 64);
            this.lblDpi.Name = "lblDpi";
            this.lblDpi.Size = new System.Drawing.Size(81, 14);
            this.lblDpi.TabIndex = 4;
            this.lblDpi.Text = "分辨率：";
            this.lblDpi.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // _cboDpi
            //
            this._cboDpi.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboDpi.Items.AddRange(new object[] {
            "203",
            "300",
            "600"});
            this._cboDpi.Location = new System.Drawing.Point(120, 62);
            this._cboDpi.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._cboDpi.Name = "_cboDpi";
            this._cboDpi.Size = new System.Drawing.Size(86, 20);
            this._cboDpi.TabIndex = 5;
            //
            // lblSpeed
            //
            this.lblSpeed.Location = new System.Drawing.Point(223, 64);
            this.lblSpeed.Name = "lblSpeed";
            this.lblSpeed.Size = new System.Drawing.Size(39, 14);
            this.lblSpeed.TabIndex = 6;
            this.lblSpeed.Text = "速度：";
            this.lblSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // _udSpeed
            //
            this._udSpeed.Location = new System.Drawing.Point(274, 62);
            this._udSpeed.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._udSpeed.Maximum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this._udSpeed.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._udSpeed.Name = "_udSpeed";
            this._udSpeed.Size = new System.Drawing.Size(60, 21);
            this._udSpeed.TabIndex = 7;
            this._udSpeed.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            //
            // lblDensity
            //
            this.lblDensity.Location = new System.Drawing.Point(26, 88);
            this.lblDensity.Name = "lblDensity";
            this.lblDensity.Size = new System.Drawing.Size(81, 14);
            this.lblDensity.TabIndex = 8;
            this.lblDensity.Text = "浓度：";
            this.lblDensity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // _udDensity
            //
            this._udDensity.Location = new System.Drawing.Point(120, 86);
            this._udDensity.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._udDensity.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this._udDensity.Name = "_udDensity";
            this._udDensity.Size = new System.Drawing.Size(60, 21);
            this._udDensity.TabIndex = 9;
            this._udDensity.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            //
            // lblDirection
            //
            this.lblDirection.Location = new System.Drawing.Point(223, 88);
            this.lblDirection.Name = "lblDirection";
            this.lblDirection.Size = new System.Drawing.Size(39, 14);
            this.lblDirection.TabIndex = 10;
            this.lblDirection.Text = "方向：";
            this.lblDirection.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // _cboDirection
            //
            this._cboDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboDirection.Items.AddRange(new object[] {
            "正向",
            "反向"});
            this._cboDirection.Location = new System.Drawing.Point(274, 86);
            this._cboDirection.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._cboDirection.Name = "_cboDirection";
            this._cboDirection.Size = new System.Drawing.Size(69, 20);
            this._cboDirection.TabIndex = 11;
            //
            // _chkGap
            //
            this._chkGap.Checked = true;
            this._chkGap.CheckState = System.Windows.Forms.CheckState.Checked;
            this._chkGap.Location = new System.Drawing.Point(120, 110);
            this._chkGap.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._chkGap.Name = "_chkGap";
            this._chkGap.Size = new System.Drawing.Size(103, 17);
            this._chkGap.TabIndex = 12;
            this._chkGap.Text = "标签有间隙";
            this._chkGap.UseVisualStyleBackColor = true;
            //
            // _lblTip
            //
            this._lblTip.ForeColor = System.Drawing.Color.Gray;
            this._lblTip.Location = new System.Drawing.Point(26, 141);
            this._lblTip.Name = "_lblTip";
            this._lblTip.Size = new System.Drawing.Size(309, 28);
            this._lblTip.TabIndex = 13;
            this._lblTip.Text = "输入打印机 IP 地址后，通过 TCP 9100 端口发送打印指令。";
            //
            // _tabOp
            //
            this._tabOp.BackColor = System.Drawing.Color.White;
            this._tabOp.Controls.Add(this.bInit);
            this._tabOp.Controls.Add(this.bTest);
            this._tabOp.Controls.Add(this.bCal);
            this._tabOp.Controls.Add(this.bFeed);
            this._tabOp.Controls.Add(this.lblStatusTitle);
            this._tabOp.Controls.Add(this._lblStatus);
            this._tabOp.Controls.Add(this.btnStatus);
            this._tabOp.Location = new System.Drawing.Point(4, 22);
            this._tabOp.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._tabOp.Name = "_tabOp";
            this._tabOp.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._tabOp.Size = new System.Drawing.Size(386, 238);
            this._tabOp.TabIndex = 1;
            this._tabOp.Text = "操作";
            //
            // bInit
            //
            this.bInit.Location = new System.Drawing.Point(43, 14);
            this.bInit.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.bInit.Name = "bInit";
            this.bInit.Size = new System.Drawing.Size(94, 21);
            this.bInit.TabIndex = 0;
            this.bInit.Text = "初始化(^@)";
            this.bInit.UseVisualStyleBackColor = true;
            this.bInit.Click += new System.EventHandler(this._bInit_Click);
            //
            // bTest
            //
            this.bTest.Location = new System.Drawing.Point(150, 14);
            this.bTest.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.bTest.Name = "bTest";
            this.bTest.Size = new System.Drawing.Size(94, 21);
            this.bTest.TabIndex = 1;
            this.bTest.Text = "测试页(MD)";
            this.bTest.UseVisualStyleBackColor = true;
            this.bTest.Click += new System.EventHandler(this._bTest_Click);
            //
            // bCal
            //
            this.bCal.Location = new System.Drawing.Point(43, 42);
            this.bCal.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.bCal.Name = "bCal";
            this.bCal.Size = new System.Drawing.Size(94, 21);
            this.bCal.TabIndex = 2;
            this.bCal.Text = "校准(U)";
            this.bCal.UseVisualStyleBackColor = true;
            this.bCal.Click += new System.EventHandler(this._bCal_Click);
            //
            // bFeed
            //
            this.bFeed.Location = new System.Drawing.Point(150, 42);
            this.bFeed.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.bFeed.Name = "bFeed";
            this.bFeed.Size = new System.Drawing.Size(94, 21);
            this.bFeed.TabIndex = 3;
            this.bFeed.Text = "送纸(FM)";
            this.bFeed.UseVisualStyleBackColor = true;
            this.bFeed.Click += new System.EventHandler(this._bFeed_Click);
            //
            // lblStatusTitle
            //
            this.lblStatusTitle.Location = new System.Drawing.Point(26, 80);
            this.lblStatusTitle.Name = "lblStatusTitle";
            this.lblStatusTitle.Size = new System.Drawing.Size(81, 14);
            this.lblStatusTitle.TabIndex = 4;
            this.lblStatusTitle.Text = "打印机状态：";
            this.lblStatusTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // _lblStatus
            //
            this._lblStatus.Location = new System.Drawing.Point(120, 78);
            this._lblStatus.Name = "_lblStatus";
            this._lblStatus.Size = new System.Drawing.Size(154, 17);
            this._lblStatus.TabIndex = 5;
            this._lblStatus.Text = "未查询";
            //
            // btnStatus
            //
            this.btnStatus.Location = new System.Drawing.Point(283, 76);
            this.btnStatus.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnStatus.Name = "btnStatus";
            this.btnStatus.Size = new System.Drawing.Size(60, 18);
            this.btnStatus.TabIndex = 6;
            this.btnStatus.Text = "刷新";
            this.btnStatus.UseVisualStyleBackColor = true;
            this.btnStatus.Click += new System.EventHandler(this._btnStatus_Click);
            //
            // _tabAdv
            //
            this._tabAdv.BackColor = System.Drawing.Color.White;
            this._tabAdv.Controls.Add(this.lblMode);
            this._tabAdv.Controls.Add(this._cboMode);
            this._tabAdv.Controls.Add(this.lblDir2);
            this._tabAdv.Controls.Add(this._cboDir);
            this._tabAdv.Controls.Add(this.lblTear);
            this._tabAdv.Controls.Add(this._cboTear);
            this._tabAdv.Controls.Add(this.lblMedia);
            this._tabAdv.Controls.Add(this._cboMedia);
            this._tabAdv.Location = new System.Drawing.Point(4, 22);
            this._tabAdv.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._tabAdv.Name = "_tabAdv";
            this._tabAdv.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._tabAdv.Size = new System.Drawing.Size(386, 238);
            this._tabAdv.TabIndex = 2;
            this._tabAdv.Text = "高级";
            //
            // lblMode
            //
            this.lblMode.Location = new System.Drawing.Point(26, 16);
            this.lblMode.Name = "lblMode";
            this.lblMode.Size = new System.Drawing.Size(81, 14);
            this.lblMode.TabIndex = 0;
            this.lblMode.Text = "驱动方式：";
            this.lblMode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // _cboMode
            //
            this._cboMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboMode.Items.AddRange(new object[] {
            "无驱动(网络)",
            "驱动"});
            this._cboMode.Location = new System.Drawing.Point(120, 14);
            this._cboMode.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._cboMode.Name = "_cboMode";
            this._cboMode.Size = new System.Drawing.Size(121, 20);
            this._cboMode.TabIndex = 1;
            //
            // lblDir2
            //
            this.lblDir2.Location = new System.Drawing.Point(26, 40);
            this.lblDir2.Name = "lblDir2";
            this.lblDir2.Size = new System.Drawing.Size(81, 14);
            this.lblDir2.TabIndex = 2;
            this.lblDir2.Text = "打印方向：";
            this.lblDir2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // _cboDir
            //
            this._cboDir.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboDir.Items.AddRange(new object[] {
            "正向",
            "反向"});
            this._cboDir.Location = new System.Drawing.Point(120, 38);
            this._cboDir.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._cboDir.Name = "_cboDir";
            this._cboDir.Size = new System.Drawing.Size(121, 20);
            this._cboDir.TabIndex = 3;
            //
            // lblTear
            //
            this.lblTear.Location = new System.Drawing.Point(26, 64);
            this.lblTear.Name = "lblTear";
            this.lblTear.Size = new System.Drawing.Size(81, 14);
            this.lblTear.TabIndex = 4;
            this.lblTear.Text = "撕纸模式：";
            this.lblTear.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // _cboTear
            //
            this._cboTear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboTear.Items.AddRange(new object[] {
            "关闭",
            "开启"});
            this._cboTear.Location = new System.Drawing.Point(120, 62);
            this._cboTear.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._cboTear.Name = "_cboTear";
            this._cboTear.Size = new System.Drawing.Size(121, 20);
            this._cboTear.TabIndex = 5;
            //
            // lblMedia
            //
            this.lblMedia.Location = new System.Drawing.Point(26, 88);
            this.lblMedia.Name = "lblMedia";
            this.lblMedia.Size = new System.Drawing.Size(81, 14);
            this.lblMedia.TabIndex = 6;
            this.lblMedia.Text = "介质校准：";
            this.lblMedia.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // _cboMedia
            //
            this._cboMedia.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboMedia.Items.AddRange(new object[] {
            "自动",
            "手动"});
            this._cboMedia.Location = new System.Drawing.Point(120, 86);
            this._cboMedia.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._cboMedia.Name = "_cboMedia";
            this._cboMedia.Size = new System.Drawing.Size(121, 20);
            this._cboMedia.TabIndex = 7;
            //
            // bottom
            //
            this.bottom.Controls.Add(this.btnDelete);
            this.bottom.Controls.Add(this.btnCancel);
            this.bottom.Controls.Add(this.btnOk);
            this.bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottom.Location = new System.Drawing.Point(0, 264);
            this.bottom.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.bottom.Name = "bottom";
            this.bottom.Size = new System.Drawing.Size(394, 32);
            this.bottom.TabIndex = 1;
            //
            // btnDelete
            //
            this.btnDelete.Location = new System.Drawing.Point(17, 6);
            this.btnDelete.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(77, 21);
            this.btnDelete.TabIndex = 0;
            this.btnDelete.Text = "删除";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this._btnDelete_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(214, 6);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(77, 21);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            // btnOk
            //
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(300, 6);
            this.btnOk.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(77, 21);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this._btnOk_Click);
            //
            // NetPrinterSettingForm
            //
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(394, 296);
            this.Controls.Add(this.tabs);
            this.Controls.Add(this.bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NetPrinterSettingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "网络打印机设置";
            this.tabs.ResumeLayout(false);
            this._tabParam.ResumeLayout(false);
            this._tabParam.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._udSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._udDensity)).EndInit();
            this._tabOp.ResumeLayout(false);
            this._tabAdv.ResumeLayout(false);
            this.bottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
