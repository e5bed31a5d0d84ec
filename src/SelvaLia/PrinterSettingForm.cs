/*
 * A modal dialog that edits which printer to talk to, which command protocol to use, and the media
 * and print parameters. It can also send one-off control commands, calibration, custom text lines
 * or whole files, and it stores the settings in a line-based file. The constructor builds every
 * tab first, then sets default selections, lists printers and loads the saved file. Protocol is
 * derived from two combo boxes, and the channel comes from the mode combo, where any missing
 * selection counts as driver mode. All output goes through SendBytes, which picks the driver, raw
 * device path, serial port or TCP network route from that mode. OK saves the file, sends the apply
 * command for the current protocol (or a ZMIN parameter packet) and closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Text;
using System.IO;

namespace SelvaLia
{
    /// <summary>
    /// 打印机 / 通信配置：TSPL / 标准 ZPL 双协议。
    /// 支持打印机驱动 / 无驱动(USB/COM/LPT) / 网络(9100) 三种通道。
    /// 保存到 printersetting.dat（字段集：协议 / USB/COM 参数 / 网络 / 介质 / 打印参数 / ZPL 附加参数）。
    /// </summary>
    [System.ComponentModel.DesignerCategory("Form")]
    public class PrinterSettingForm : Form
    {
        /// <summary>
        /// Settings file in the application base directory. The constructor assigns it,
        /// LoadSettings reads it and SaveSettings overwrites it.
        /// </summary>
        private readonly string _saveFile;

        // 控件
        private ComboBox _cboProtocol, _cboZplMode;
        /// <summary>
        /// Mode combo index 0 is driver printing, 1 is a raw device path and 2 is network.
        /// SendBytes, RefreshStatus, QueryPrinter and TargetDesc all branch on these positions.
        /// </summary>
        private ComboBox _cboMode, _cboPrinter;
        private TextBox _txtPath, _txtIp;
        private Label _lblNetHint;
        /// <summary>
        /// RefreshUiState enables this group in every mode except driver mode.
        /// </summary>
        private GroupBox _grpSerial;
        private ComboBox _cboBaud, _cboDataBits, _cboParity, _cboStopBits;
        /// <summary>
        /// When checked, a device path starting with COM is opened with the baud, data bit, parity
        /// and stop bit choices. When unchecked, the same path is written like any other raw
        /// device.
        /// </summary>
        private CheckBox _chkUseSerial;
        private ComboBox _cboMedia;
        private CheckBox _chkRibbon;
        /// <summary>
        /// Width, height, gap and black mark are in millimetres, and the offset is in dots. The
        /// CurW/CurH/CurGap/CurBlack properties convert them to double for the command builders.
        /// </summary>
        private NumericUpDown _udW, _udH, _udGapMm, _udBlackMm, _udOffsetDot;
        private NumericUpDown _udSpeed, _udDensity;
        private ComboBox _cboDirection;
        private CheckBox _chkMirror;
        /// <summary>
        /// Extra settings used only by the standard ZPL apply command. The group is shown only
        /// while standard ZPL is selected.
        /// </summary>
        private GroupBox _grpZpl;
        private NumericUpDown _udZLeft, _udZTop, _udZTear;
        private Label _lblParamTip;
        private Button _btnCalAuto, _btnCalGap, _btnCalBline, _btnFeed, _btnBackfeed, _btnHome, _bInit, _btnSelfTest, _btnTestLabel, _btnBeep, _btnCls;
        private TextBox _txtCustom;
        private Button _btnSendCustom;
        private Label _lblOpTip;
        private Button _btnAdv;
        /// <summary>
        /// Read-only summary lines on the Advanced tab, rewritten by UpdateAdvReadonly on every
        /// RefreshUiState.
        /// </summary>
        private Label _lblRO0, _lblRO1, _lblRO2;
        private Label _lblStatus;
        private Button _btnSensorCheck, _btnStatus, _btnOk, _btnCancel;

        // 当前协议（从下拉框 + ZPL 体系推导）
        private PrinterProtocol Protocol
        {
            get
            {
                // Protocol index 1 means ZPL, and the flavour combo then decides. Flavour index 1
                // gives ZplStd; index 0, or no selection, gives ZplZmin.
                if (_cboProtocol.SelectedIndex == 1) // ZPL
                    return _cboZplMode.SelectedIndex == 1 ? PrinterProtocol.ZplStd : PrinterProtocol.ZplZmin;
                // Protocol index 0, and also no selection at all, falls through to TSPL.
                return PrinterProtocol.Tspl;
            }
        }

        public PrinterSettingForm()
        {
            Icon = AppIcons.Logo;
            // BuildUi must run first because every later step reads the control fields it creates.
            BuildUi();
            _saveFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "printersetting.dat");
            // In the designer, stop before selecting items, listing printers or reading the
            // settings file.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;
            // Defaults are set before loading, so a missing, short or broken settings file still
            // leaves every combo with a valid selection. Setting the protocol, flavour and mode
            // indexes also fires their SelectedIndexChanged handlers, which run RefreshUiState.
            InitDefaults();
            // Printers are listed before LoadSettings because the saved printer name is restored
            // only if it is already in the list.
            LoadPrinters();
            LoadSettings();
            // Run once more so the enabled states, ranges and tips match the final loaded values.
            RefreshUiState();
        }

        /// <summary>选项框首次构建时给一次性默认值（不依赖是否加载到 .dat）。</summary>
        private void InitDefaults()
        {
            // Each combo is forced to its first item only when nothing is selected yet. For the
            // serial combos that means 9600 baud, 8 data bits, the first parity entry and 1 stop
            // bit. ComBaud and ComDataBits parse the selected item and need one to exist.
            if (_cboProtocol.SelectedIndex < 0) _cboProtocol.SelectedIndex = 0;
            if (_cboZplMode.SelectedIndex < 0) _cboZplMode.SelectedIndex = 0;
            if (_cboMode.SelectedIndex < 0) _cboMode.SelectedIndex = 0;       // 驱动
            if (_cboMedia.SelectedIndex < 0) _cboMedia.SelectedIndex = 0;     // 间隙标签
            if (_cboDirection.SelectedIndex < 0) _cboDirection.SelectedIndex = 0;
            if (_cboBaud.SelectedIndex < 0) _cboBaud.SelectedIndex = 0;       // 9600
            if (_cboDataBits.SelectedIndex < 0) _cboDataBits.SelectedIndex = 0;
            if (_cboParity.SelectedIndex < 0) _cboParity.SelectedIndex = 0;
            if (_cboStopBits.SelectedIndex < 0) _cboStopBits.SelectedIndex = 0;
        }

        // ===================== 窗体骨架 =====================
        private void BuildUi()
        {
            Text = LangService.T("打印机设置", "印表機設定", "Printer Settings");
            Font = new Font("Microsoft YaHei UI", 9f);
            StartPosition = FormStartPosition.CenterParent;
            // Fixed client area of 600x620. The tab control fills the top 520 pixels, and the
            // status label and buttons sit below it.
            ClientSize = new Size(600, 620);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;

            // Tab order is communication, parameters, operations, advanced. Each builder assigns
            // the control fields used later, so all four must run before any field is read.
            TabControl tab = new TabControl();
            tab.SetBounds(12, 10, 576, 520);
            tab.TabPages.Add(BuildTabComm());
            tab.TabPages.Add(BuildTabParam());
            tab.TabPages.Add(BuildTabOp());
            tab.TabPages.Add(BuildTabAdv());
            Controls.Add(tab);

            _lblStatus = new Label();
            _lblStatus.BorderStyle = BorderStyle.Fixed3D;
            _lblStatus.TextAlign = ContentAlignment.MiddleLeft;
            _lblStatus.Text = LangService.T("就绪", "就緒", "Ready");
            _lblStatus.SetBounds(12, 536, 300, 34);
            Controls.Add(_lblStatus);

            _btnSensorCheck = new Button();
            _btnSensorCheck.Text = LangService.T("传感器检测...", "感測器檢測...", "Sensor Check...");
            _btnSensorCheck.SetBounds(318, 540, 108, 28);
            // The sensor check and status buttons act on whatever target is selected now, even if
            // it has not been saved.
            _btnSensorCheck.Click += (s, e) => OpenSensorCheck();
            Controls.Add(_btnSensorCheck);

            _btnStatus = new Button();
            _btnStatus.Text = LangService.T("查询状态", "查詢狀態", "Status");
            _btnStatus.SetBounds(431, 540, 75, 28);
            _btnStatus.Click += (s, e) => RefreshStatus();
            Controls.Add(_btnStatus);

            _btnOk = new Button();
            _btnOk.Text = LangService.T("确定", "確定", "OK");
            _btnOk.SetBounds(432, 578, 75, 30);
            // OK saves and applies through ApplyAndClose. Cancel below closes without saving or
            // sending anything.
            _btnOk.Click += (s, e) => ApplyAndClose();
            Controls.Add(_btnOk);

            _btnCancel = new Button();
            _btnCancel.Text = LangService.T("取消", "取消", "Cancel");
            _btnCancel.SetBounds(513, 578, 75, 30);
            _btnCancel.Click += (s, e) => { DialogResult = DialogResult.Cancel; Close(); };
            // Making this the CancelButton lets Esc close the dialog the same way, with
            // DialogResult.Cancel.
            CancelButton = _btnCancel;
            Controls.Add(_btnCancel);
        }

        // ----- Tab1 打印机 / 通信 -----
        private TabPage BuildTabComm()
        {
            TabPage p = new TabPage(LangService.T("打印机 / 通信", "印表機 / 通信", "Printer / Comm"));
            p.Padding = new Padding(8);

            int x = 12;
            Label lblProto = NewLabel(LangService.T("指令协议：", "指令協定：", "Protocol: "), x, 20, 120, 22);
            _cboProtocol = NewCombo(140, 18, 170);
            // Item positions matter: Protocol, RefreshUiState, LoadSettings and SaveSettings treat
            // index 0 as TSPL and index 1 as ZPL.
            _cboProtocol.Items.AddRange(new object[] { "TSPL", "ZPL" });
            // All three selector combos re-run RefreshUiState, so enabled states, numeric ranges
            // and tip texts follow every change.
            _cboProtocol.SelectedIndexChanged += (s, e) => RefreshUiState();

            Label lblZplMode = NewLabel(LangService.T("ZPL 体系：", "ZPL 體系：", "ZPL flavor: "), x, 52, 120, 22);
            _cboZplMode = NewCombo(140, 50, 170);
            // Index 0 is the ZMIN flavour and index 1 is standard ZPL, which matches the checks in
            // Protocol and RefreshUiState.
            _cboZplMode.Items.AddRange(new object[] { "ZMIN 私有", LangService.T("标准 ZPL", "標準 ZPL", "Standard ZPL") });
            _cboZplMode.SelectedIndexChanged += (s, e) => RefreshUiState();

            Label lblMode = NewLabel(LangService.T("打印模式：", "列印模式：", "Mode: "), x, 84, 120, 22);
            _cboMode = NewCombo(140, 82, 380);
            // The order of these three items defines ModeIndex values 0, 1 and 2 for every sending
            // and query path.
            _cboMode.Items.AddRange(new object[] { LangService.T("驱动打印", "驅動列印", "Driver"),
                                                   LangService.T("无驱动打印（USB/COM/LPT 路径）", "無驅動列印（USB/COM/LPT 路徑）", "No-Driver (USB/COM/LPT path)"),
                                                   LangService.T("网络打印（TCP 9100）", "網路列印（TCP 9100）", "Network (TCP 9100)") });
            _cboMode.SelectedIndexChanged += (s, e) => RefreshUiState();

            Label lblPrinter = NewLabel(LangService.T("打印机：", "印表機：", "Printer: "), x, 120, 120, 22);
            _cboPrinter = NewCombo(140, 118, 380);

            Label lblPath = NewLabel(LangService.T("设备路径：", "裝置路徑：", "Device path: "), x, 156, 120, 22);
            _txtPath = new TextBox();
            _txtPath.SetBounds(140, 154, 380, 24);

            _lblNetHint = NewLabel(LangService.T("例：USB001 / COM3 / LPT1 / \\\\主机名\\打印机；网络模式在下方输入 IP", "例：USB001 / COM3 / LPT1 / \\\\主機\\印表機；網路模式在下方輸入 IP", "e.g. USB001 / COM3 / LPT1 / \\\\host\\printer; enter IP below for network"), x, 180, 500, 18);
            _lblNetHint.ForeColor = Color.Gray;

            Label lblIp = NewLabel(LangService.T("网络 IP：", "網路 IP：", "IP: "), x, 202, 120, 22);
            _txtIp = new TextBox();
            _txtIp.SetBounds(140, 200, 170, 24);

            _grpSerial = new GroupBox();
            _grpSerial.Text = LangService.T("COM 串口参数", "COM 串口參數", "COM Serial");
            _grpSerial.SetBounds(12, 240, 544, 90);
            _chkUseSerial = new CheckBox();
            _chkUseSerial.Text = LangService.T("按以下参数打开 COM 口", "依下列參數開啟 COM 埠", "Open COM with these params");
            _chkUseSerial.SetBounds(14, 20, 220, 20);
            _chkUseSerial.Checked = true;
            Label lblBaud = NewLabel(LangService.T("波特率", "鮑率", "Baud"), 250, 18, 60, 18);
            _cboBaud = NewCombo(310, 16, 90);
            // Baud items are plain numbers because ComBaud parses the selected text with
            // int.Parse, and LoadSettings matches the saved value by text.
            _cboBaud.Items.AddRange(new object[] { "9600", "19200", "38400", "57600", "115200" });
            Label lblDataBits = NewLabel(LangService.T("数据位", "資料位元", "Data bits"), 408, 18, 60, 18);
            _cboDataBits = NewCombo(468, 16, 62);
            _cboDataBits.Items.AddRange(new object[] { "8", "7" });
            Label lblParity = NewLabel(LangService.T("校验", "檢查", "Parity"), 250, 54, 60, 18);
            _cboParity = NewCombo(310, 52, 90);
            // Parity positions 0 to 4 become codes 0 to 4 in ComParity. The settings file stores
            // the item text, not the index.
            _cboParity.Items.AddRange(new object[] { "无", "奇", "偶", "Mark", "Space" });
            Label lblStop = NewLabel(LangService.T("停止位", "停止位元", "Stop bits"), 408, 54, 60, 18);
            _cboStopBits = NewCombo(468, 52, 62);
            // ComStopBits maps the second item to 2 and any other selection to 0.
            _cboStopBits.Items.AddRange(new object[] { "1", "2" });

            p.Controls.AddRange(new Control[] { lblProto, _cboProtocol, lblZplMode, _cboZplMode, lblMode, _cboMode, lblPrinter, _cboPrinter,
                                                lblPath, _txtPath, _lblNetHint, lblIp, _txtIp, _grpSerial });
            return p;
        }

        // ----- Tab2 介质与打印参数 -----
        private TabPage BuildTabParam()
        {
            TabPage p = new TabPage(LangService.T("介质与打印参数", "介質與列印參數", "Media & Params"));
            p.Padding = new Padding(8);

            // lw is the label width, c1 the x of the first input column and cw the combo width.
            // Second-column controls are placed 190 pixels to the right.
            int x = 12, lw = 140, c1 = 170, cw = 170;
            Label lblMedia = NewLabel(LangService.T("介质类型：", "介質類型：", "Media: "), x, 20, lw, 22);
            _cboMedia = NewCombo(c1, 18, cw);
            // Media positions 0, 1 and 2 become Gap, BlackLine and Continuous in CurMedia.
            _cboMedia.Items.AddRange(new object[] { LangService.T("间隙标签", "間隙標籤", "Gap label"),
                                                    LangService.T("黑标标签", "黑標標籤", "Black mark"),
                                                    LangService.T("连续纸", "連續紙", "Continuous") });
            _chkRibbon = new CheckBox();
            _chkRibbon.Text = LangService.T("热转印（使用碳带）", "熱轉印（使用碳帶）", "Thermal transfer (ribbon)");
            _chkRibbon.SetBounds(360, 20, 220, 20);

            Label lblW = NewLabel(LangService.T("标签宽：", "標籤寬：", "Width: "), x, 52, lw, 22);
            // NewNum arguments are x, y, width, minimum, maximum and initial value. Label width is
            // 1 to 300 mm, starting at 60.
            _udW = NewNum(c1, 50, 90, 1, 300, 60);
            Label unitW = NewLabel("mm", c1 + 96, 52, 30, 22);
            Label lblH = NewLabel(LangService.T("标签高：", "標籤高：", "Height: "), x + 190, 52, lw - 40, 22);
            _udH = NewNum(c1 + 190, 50, 90, 1, 300, 40);
            Label unitH = NewLabel("mm", c1 + 190 + 96, 52, 30, 22);

            Label lblGap = NewLabel(LangService.T("间隙：", "間隙：", "Gap: "), x, 84, lw, 22);
            // Gap and black mark height both allow 0 to 100 mm, with defaults of 2 and 5.
            _udGapMm = NewNum(c1, 82, 90, 0, 100, 2);
            Label unitGap = NewLabel("mm", c1 + 96, 84, 30, 22);
            Label lblBk = NewLabel(LangService.T("黑标高：", "黑標高：", "Mark height: "), x + 190, 84, lw - 40, 22);
            _udBlackMm = NewNum(c1 + 190, 82, 90, 0, 100, 5);
            Label unitBk = NewLabel("mm", c1 + 190 + 96, 84, 30, 22);

            Label lblOff = NewLabel(LangService.T("停止位偏移：", "停止位偏移：", "Offset: "), x, 116, lw, 22);
            // The offset may be negative. BuildApplyCommand emits it only when it is non-zero.
            _udOffsetDot = NewNum(c1, 114, 90, -3000, 3000, 0);
            Label unitOff = NewLabel(LangService.T("dot", "dot", "dot"), c1 + 96, 116, 40, 22);

            Label lblSpeed = NewLabel(LangService.T("打印速度：", "列印速度：", "Speed: "), x, 148, lw, 22);
            // These starting ranges are only defaults; RefreshUiState narrows speed and density
            // for the selected protocol.
            _udSpeed = NewNum(c1, 146, 90, 1, 12, 4);
            Label lblDen = NewLabel(LangService.T("打印浓度：", "列印濃度：", "Density: "), x + 190, 148, lw - 40, 22);
            _udDensity = NewNum(c1 + 190, 146, 90, 0, 30, 8);

            Label lblDir = NewLabel(LangService.T("打印方向：", "列印方向：", "Direction: "), x, 180, lw, 22);
            _cboDirection = NewCombo(c1, 178, cw);
            // Index 1 is reverse. The apply command and the settings file both encode it as 1, and
            // anything else as 0.
            _cboDirection.Items.AddRange(new object[] { LangService.T("正向（从上到下）", "正向（從上到下）", "Forward"), LangService.T("反向（从下到上）", "反向（從下到上）", "Reverse") });
            _chkMirror = new CheckBox();
            _chkMirror.Text = LangService.T("镜像", "鏡像", "Mirror");
            _chkMirror.SetBounds(360, 180, 120, 22);

            // 标准 ZPL 附加参数组
            _grpZpl = new GroupBox();
            _grpZpl.Text = LangService.T("标准 ZPL 附加参数", "標準 ZPL 附加參數", "Standard ZPL extras");
            _grpZpl.SetBounds(12, 212, 544, 96);
            Label lblZLeft = NewLabel(LangService.T("左偏移：", "左偏移：", "Left offset: "), 20, 26, 100, 20);
            // Left and top offsets accept -9999 to 9999. Tear position accepts 0 to 100 and is
            // labelled as a percentage.
            _udZLeft = NewNum(140, 24, 90, -9999, 9999, 0);
            Label lblZTop = NewLabel(LangService.T("顶部偏移：", "頂部偏移：", "Top offset: "), 280, 26, 100, 20);
            _udZTop = NewNum(400, 24, 90, -9999, 9999, 0);
            Label lblZTear = NewLabel(LangService.T("撕纸位置：", "撕紙位置：", "Tear pos: "), 20, 62, 100, 20);
            _udZTear = NewNum(140, 60, 90, 0, 100, 0);
            Label unitZTear = NewLabel("%", 236, 62, 20, 20);
            _grpZpl.Controls.AddRange(new Control[] { lblZLeft, _udZLeft, lblZTop, _udZTop, lblZTear, _udZTear, unitZTear });

            // Text is filled in by UpdateParamTip for the current protocol.
            _lblParamTip = NewLabel("", x, 316, 540, 30);
            _lblParamTip.ForeColor = Color.DimGray;

            p.Controls.AddRange(new Control[]
            {
                lblMedia, _cboMedia, _chkRibbon,
                lblW, _udW, unitW, lblH, _udH, unitH,
                lblGap, _udGapMm, unitGap, lblBk, _udBlackMm, unitBk,
                lblOff, _udOffsetDot, unitOff,
                lblSpeed, _udSpeed, lblDen, _udDensity,
                lblDir, _cboDirection, _chkMirror,
                _grpZpl,
                _lblParamTip
            });
            return p;
        }

        // ----- Tab3 操作与校准 -----
        private TabPage BuildTabOp()
        {
            TabPage p = new TabPage(LangService.T("操作与校准", "操作與校正", "Actions & Calib"));
            p.Padding = new Padding(8);

            GroupBox grpCal = new GroupBox();
            grpCal.Text = LangService.T("介质校准", "介質校正", "Media Calibration");
            grpCal.SetBounds(12, 12, 544, 96);
            Label lblTip = NewLabel(LangService.T("先在“介质与打印参数”设好介质类型/尺寸再校准", "先在「介質與列印參數」設定好介質類型/尺寸再校正", "Set media type/size first, then calibrate"), 14, 16, 500, 18);
            lblTip.ForeColor = Color.DimGray;
            _btnCalAuto = NewBtn(LangService.T("自动校准 (AUTODETECT)", "自動校正 (AUTODETECT)", "Auto calibrate (AUTODETECT)"), 14, 42, 168, 30);
            // Each calibration button passes only its kind; DoCalibrate builds the command from
            // the protocol and media settings at click time.
            _btnCalAuto.Click += (s, e) => DoCalibrate(PrinterCalibKind.Auto);
            _btnCalGap = NewBtn(LangService.T("间隙校准 (GAPDETECT)", "間隙校正 (GAPDETECT)", "Gap calibrate (GAPDETECT)"), 190, 42, 168, 30);
            _btnCalGap.Click += (s, e) => DoCalibrate(PrinterCalibKind.GapDetect);
            _btnCalBline = NewBtn(LangService.T("黑标校准 (BLINEDETECT)", "黑標校正 (BLINEDETECT)", "Mark calibrate (BLINEDETECT)"), 366, 42, 178, 30);
            _btnCalBline.Click += (s, e) => DoCalibrate(PrinterCalibKind.BlineDetect);
            grpCal.Controls.AddRange(new Control[] { lblTip, _btnCalAuto, _btnCalGap, _btnCalBline });

            GroupBox grpMove = new GroupBox();
            grpMove.Text = LangService.T("走纸 / 系统", "走紙 / 系統", "Feed / System");
            grpMove.SetBounds(12, 114, 544, 64);
            _btnFeed = NewBtn(LangService.T("送纸", "送紙", "Feed"), 14, 22, 100, 30);
            // Each operation builds its command from Protocol when clicked, so switching protocol
            // changes what the next click sends. A builder that returns null or empty makes
            // SendCmd show a not-supported notice instead of sending.
            _btnFeed.Click += (s, e) => SendCmd(TsplCommands.FeedCmd(Protocol), true);
            _btnBackfeed = NewBtn(LangService.T("退纸", "退紙", "Backfeed"), 122, 22, 100, 30);
            // The backfeed amount is fixed at 50 for every click.
            _btnBackfeed.Click += (s, e) => SendCmd(TsplCommands.BackfeedCmd(Protocol, 50), true);
            _btnHome = NewBtn(LangService.T("定位原点", "定位原點", "Home"), 230, 22, 100, 30);
            _btnHome.Click += (s, e) => SendCmd(TsplCommands.HomeCmd(Protocol), true);
            _bInit = NewBtn(LangService.T("初始化", "初始化", "Init"), 338, 22, 100, 30);
            _bInit.Click += (s, e) => SendCmd(TsplCommands.InitCmd(Protocol), true);
            _btnBeep = NewBtn(LangService.T("蜂鸣", "蜂鳴", "Beep"), 446, 22, 84, 30);
            _btnBeep.Click += (s, e) => SendCmd(TsplCommands.BeepCmd(Protocol), true);
            grpMove.Controls.AddRange(new Control[] { _btnFeed, _btnBackfeed, _btnHome, _bInit, _btnBeep });

            GroupBox grpTest = new GroupBox();
            grpTest.Text = LangService.T("自检 / 测试", "自檢 / 測試", "Self Test");
            grpTest.SetBounds(12, 184, 544, 64);
            _btnSelfTest = NewBtn(LangService.T("自检页 (SELFTEST)", "自檢頁 (SELFTEST)", "Self test (SELFTEST)"), 14, 22, 168, 30);
            _btnSelfTest.Click += (s, e) => SendCmd(TsplCommands.SelfTestCmd(Protocol), true);
            _btnTestLabel = NewBtn(LangService.T("测试标签", "測試標籤", "Test label"), 190, 22, 120, 30);
            // The test label uses the current width, height and gap, and it is checked for a null
            // command before sending.
            _btnTestLabel.Click += (s, e) => SendTestLabel();
            _btnCls = NewBtn(LangService.T("清除缓冲", "清除緩衝", "CLS"), 318, 22, 110, 30);
            _btnCls.Click += (s, e) => SendCmd(TsplCommands.ClsCmd(Protocol), true);
            grpTest.Controls.AddRange(new Control[] { _btnSelfTest, _btnTestLabel, _btnCls });

            // Text is filled in by UpdateParamTip with the operation summary for the current
            // protocol.
            _lblOpTip = NewLabel("", 12, 256, 540, 42);
            _lblOpTip.ForeColor = Color.DimGray;

            GroupBox grpCmd = new GroupBox();
            grpCmd.Text = LangService.T("自定义指令 / 发送文件", "自訂指令 / 傳送檔案", "Custom Commands / Send File");
            grpCmd.SetBounds(12, 300, 544, 188);
            Label lblCustom = NewLabel(LangService.T("支持多行，每行作为一条指令依次发送；也可选择文件（.prn/.txt/.bin 等）整体发送到打印机。", "支援多行，每行作為一條指令依序傳送；也可選擇檔案（.prn/.txt/.bin 等）整體傳送到印表機。", "Multiple lines supported; each line is sent in sequence. Or pick a file (.prn/.txt/.bin etc.) to send as-is."), 14, 18, 516, 30);
            lblCustom.ForeColor = Color.DimGray;
            _txtCustom = new TextBox();
            _txtCustom.Multiline = true;
            _txtCustom.ScrollBars = ScrollBars.Vertical;
            // Word wrap is off so each visible line is exactly one command line for SendCustomCmd.
            _txtCustom.WordWrap = false;
            _txtCustom.Font = new Font("Consolas", 9f);
            _txtCustom.SetBounds(14, 50, 516, 96);
            _btnSendCustom = NewBtn(LangService.T("发送指令", "傳送指令", "Send Commands"), 290, 152, 116, 28);
            _btnSendCustom.Click += (s, e) => SendCustomCmd();
            Button btnSendFile = NewBtn(LangService.T("发送文件...", "傳送檔案...", "Send File..."), 414, 152, 116, 28);
            btnSendFile.Click += (s, e) => SendFileCmd();
            grpCmd.Controls.AddRange(new Control[] { lblCustom, _txtCustom, _btnSendCustom, btnSendFile });

            p.Controls.AddRange(new Control[] { grpCal, grpMove, grpTest, _lblOpTip, grpCmd });
            return p;
        }

        // ----- Tab4 高级 -----
        private TabPage BuildTabAdv()
        {
            TabPage p = new TabPage(LangService.T("高级", "進階", "Advanced"));
            p.Padding = new Padding(8);
            Label lb = NewLabel(LangService.T("高级设置：13 项 #UM> 系列校准指令（原 LabelSoft 体系），及自定义 ZPL/ZM 命令逐行发送。", "進階設定：13 項 #UM> 系列校正指令（原 LabelSoft 體系），及自訂 ZPL/ZM 命令逐行傳送。", "Advanced: 13 #UM> calibration commands (LabelSoft system) and custom ZPL/ZM lines."), 12, 16, 540, 40);
            _btnAdv = NewBtn(LangService.T("打开高级设置窗体...", "開啟進階設定視窗...", "Open Advanced Settings..."), 150, 60, 240, 32);
            // The advanced form is given only the current target description.
            _btnAdv.Click += (s, e) => OpenAdvanced();
            // These three labels are read-only and filled by UpdateAdvReadonly.
            _lblRO0 = NewLabel("", 12, 108, 540, 22);
            _lblRO1 = NewLabel("", 12, 134, 540, 22);
            _lblRO2 = NewLabel("", 12, 160, 540, 22);
            p.Controls.AddRange(new Control[] { lb, _btnAdv, _lblRO0, _lblRO1, _lblRO2 });
            return p;
        }

        // ===================== 控件工厂 =====================
        private static Label NewLabel(string text, int x, int y, int w, int h)
        {
            Label l = new Label();
            l.Text = text; l.SetBounds(x, y, w, h); l.TextAlign = ContentAlignment.MiddleLeft;
            return l;
        }
        private static ComboBox NewCombo(int x, int y, int w)
        {
            ComboBox c = new ComboBox();
            // DropDownList blocks free typing, so SelectedItem is either one of the listed items
            // or null.
            c.DropDownStyle = ComboBoxStyle.DropDownList;
            c.SetBounds(x, y, w, 24);
            return c;
        }
        private static NumericUpDown NewNum(int x, int y, int w, decimal min, decimal max, decimal val)
        {
            NumericUpDown n = new NumericUpDown();
            // Minimum and Maximum are set before Value, so an initial value outside the control's
            // default 0 to 100 range is accepted without an out-of-range exception.
            n.Minimum = min; n.Maximum = max; n.Value = val;
            n.SetBounds(x, y, w, 24);
            return n;
        }
        private static Button NewBtn(string text, int x, int y, int w, int h)
        {
            Button b = new Button();
            b.Text = text; b.SetBounds(x, y, w, h); b.UseVisualStyleBackColor = true;
            return b;
        }

        // ===================== 取目标 / 发送 =====================
        private int ModeIndex { get { return _cboMode.SelectedIndex < 0 ? 0 : _cboMode.SelectedIndex; } }
        /// <summary>
        /// Returns an empty string when no printer is selected, which SendBytes and ApplyAndClose
        /// treat as having no target.
        /// </summary>
        private string GetPrinterName() { return _cboPrinter.SelectedItem != null ? _cboPrinter.SelectedItem.ToString() : ""; }
        private string GetDevicePath() { return _txtPath.Text.Trim(); }
        private string GetIp() { return _txtIp.Text.Trim(); }

        /// <summary>
        /// Driver mode gives the printer name, network mode gives "NET:" followed by the IP, and
        /// no-driver mode gives the device path. Because of the prefix, network mode never yields
        /// an empty string.
        /// </summary>
        public string TargetDesc
        {
            get
            {
                if (ModeIndex == 0) return GetPrinterName();
                if (ModeIndex == 2) return "NET:" + GetIp();
                return GetDevicePath();
            }
        }

        /// <summary>
        /// The COM prefix test upper-cases the path first, so "com3" and "COM3" both match.
        /// </summary>
        private bool IsComTarget { get { return ModeIndex == 1 && GetDevicePath().ToUpper().StartsWith("COM"); } }

        /// <summary>
        /// These parse the selected item text, so they depend on InitDefaults or LoadSettings
        /// having selected an item.
        /// </summary>
        private int ComBaud { get { return int.Parse(_cboBaud.SelectedItem.ToString()); } }
        private int ComDataBits { get { return int.Parse(_cboDataBits.SelectedItem.ToString()); } }
        private int ComParity
        {
            get
            {
                // The parity position maps straight to its code. Positions 1 to 4 give 1 to 4, and
                // no selection falls to 0.
                switch (_cboParity.SelectedIndex)
                {
                    case 1: return 1; // 奇
                    case 2: return 2; // 偶
                    case 3: return 3; // Mark
                    case 4: return 4; // Space
                    default: return 0; // 无
                }
            }
        }
        /// <summary>
        /// Only the second item gives 2. The first item, or no selection, gives 0.
        /// </summary>
        private int ComStopBits { get { return _cboStopBits.SelectedIndex == 1 ? 2 : 0; } }

        private bool SendText(string text)
        {
            // Null or empty text returns false before any channel is touched, and shows no dialog.
            if (string.IsNullOrEmpty(text)) return false;
            // 统一 UTF-8 编码传输，按当前身份分发（驱动 / 无驱动(USB|COM|LPT) / 网络9100）。
            byte[] data = Encoding.UTF8.GetBytes(text);
            // Text is sent as UTF-8 bytes through the same dispatch used for file sends.
            return SendBytes(data);
        }

        /// <summary>把原始字节按当前身份分发（驱动 / 无驱动(USB|COM|LPT) / 网络9100），供文本与文件发送共用。指令为 ASCII，与 UTF-8 等价。</summary>
        private bool SendBytes(byte[] data)
        {
            // Network is checked first, then no-driver, and driver mode is the fall-through. Every
            // branch warns and returns false if its target field is empty. The network send uses a
            // 5000 timeout.
            if (ModeIndex == 2) // 网络
            {
                string ip = GetIp();
                if (string.IsNullOrEmpty(ip)) { WarnNoTarget(); return false; }
                return PrinterService.SendBytestoPrinterByNet(ip, data, 5000);
            }
            if (ModeIndex == 1) // 无驱动
            {
                string p = GetDevicePath();
                if (string.IsNullOrEmpty(p)) { WarnNoTarget(); return false; }
                // Serial settings are used only for a COM path with the checkbox ticked. For
                // example, "COM3" with the box ticked opens the port at the chosen baud; unticked,
                // it is written like a USB or LPT path.
                if (p.ToUpper().StartsWith("COM") && _chkUseSerial.Checked)
                    return PrinterService.SendBytesToSerial(p, data, ComBaud, ComDataBits, ComParity, ComStopBits);
                return PrinterService.SendBytestoPrinterNoDriver(p, data, false);
            }
            // 驱动
            string name = GetPrinterName();
            if (string.IsNullOrEmpty(name)) { WarnNoTarget(); return false; }
            // Driver mode passes the printer name and a fixed job name.
            return PrinterService.SendBytesToPrinter(name, data, "SelvaLia", false);
        }

        private void WarnNoTarget()
        {
            MessageBox.Show(this, LangService.T("请先选择打印机、输入设备路径或 IP 地址。", "請先選擇印表機、輸入裝置路徑或 IP 位址。", "Select a printer or enter device path / IP first."),
                            LangService.T("打印机设置", "印表機設定", "Printer Settings"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void SendCmd(string cmd, bool report)
        {
            // An empty command means the protocol-specific builder had nothing for this action, so
            // nothing is sent.
            if (string.IsNullOrEmpty(cmd))
            {
                MessageBox.Show(this, LangService.T("当前协议不支持该操作，请切换协议或使用打印机面板。", "目前協定不支援此操作，請切換協定或使用印表機面板。", "Not supported for the current protocol. Switch protocol or use the printer panel."),
                                LangService.T("打印机设置", "印表機設定", "Printer Settings"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            bool ok = SendText(cmd);
            if (report)
            {
                // On success the command is echoed with every CRLF pair removed, so a multi-line
                // command shows on one line. The message appears only when report is true, as it
                // is for every caller here.
                MessageBox.Show(this, ok ? LangService.T("指令已发送：", "指令已傳送：", "Command sent: ") + cmd.Replace("\r\n", "")
                                        : LangService.T("指令发送失败，请检查打印机连接。", "指令傳送失敗，請檢查印表機連線。", "Failed to send command. Check the printer connection."),
                                LangService.T("打印机设置", "印表機設定", "Printer Settings"), MessageBoxButtons.OK, ok ? MessageBoxIcon.Information : MessageBoxIcon.Error);
            }
        }

        private void RefreshStatus()
        {
            string desc = TargetDesc;
            // An empty description stops here. This happens in driver mode with no printer, or in
            // no-driver mode with an empty path.
            if (string.IsNullOrEmpty(desc)) { WarnNoTarget(); return; }
            int code;
            // Network and no-driver modes ask the printer for a numeric status code, which
            // StatusCodeText turns into display text. No-driver mode queries by path even when the
            // serial checkbox is ticked. Driver mode only shows a fixed hint and queries nothing.
            if (ModeIndex == 2) code = PrinterService.GetPrinterStatusByNet(GetIp(), 5000);
            else if (ModeIndex == 1) code = PrinterService.GetPrinterStatusNoDriver(GetDevicePath());
            else { _lblStatus.Text = LangService.T("驱动模式：请通过系统打印队列查看状态", "驅動模式：請透過系統列印佇列檢視狀態", "Driver mode: check via Windows print queue"); return; }
            _lblStatus.Text = PrinterService.StatusCodeText(code);
        }

        /// <summary>读回打印机（供传感器检测）：网络 / 无驱动 COM / 无驱动 USB/LPT 可读回；UNC 路径与驱动模式不可读回。</summary>
        public string QueryPrinter(string command)
        {
            // Network, COM and device-path read-back send the command and wait for a reply.
            // Failures come back as text starting with "Error:" rather than an exception.
            if (ModeIndex == 2) return PrinterService.ReadDataFromPrinterByNet(GetIp(), command, 5000);
            // A ticked COM path reads through the serial port with a 4000 timeout. Other device
            // paths are written and then read back; UNC paths are not.
            if (ModeIndex == 1)
            {
                string p = GetDevicePath();
                if (p.ToUpper().StartsWith("COM") && _chkUseSerial.Checked)
                    return PrinterService.ReadFromSerial(p, command, ComBaud, ComDataBits, ComParity, ComStopBits, 4000);
                // The literal is one backslash, so any path starting with one, such as a
                // \\host\printer share, returns this error text without sending anything.
                if (p.StartsWith("\\")) return "Error:no read-back on UNC path.";
                // The command is written to the device first, then up to 512 bytes are read back
                // with a 4000 timeout.
                if (!PrinterService.SendBytestoPrinterNoDriver(p, Encoding.UTF8.GetBytes(command), false)) return "Error:send failed.";
                return PrinterService.ReadDataFromPrinterNoDriver(p, 512, 4000);
            }
            // Driver mode returns this error text and sends nothing.
            return "Error:driver mode has no read-back.";
        }

        // ===================== 校准 / 操作 =====================
        private double CurW { get { return (double)_udW.Value; } }
        /// <summary>
        /// The decimal control values are converted to double for the TsplCommands builders.
        /// </summary>
        private double CurH { get { return (double)_udH.Value; } }
        private double CurGap { get { return (double)_udGapMm.Value; } }
        private double CurBlack { get { return (double)_udBlackMm.Value; } }
        private PrinterMediaKind CurMedia
        {
            get
            {
                // Position 1 gives BlackLine and position 2 gives Continuous. Position 0, or no
                // selection, gives Gap.
                int i = _cboMedia.SelectedIndex;
                if (i == 1) return PrinterMediaKind.BlackLine;
                if (i == 2) return PrinterMediaKind.Continuous;
                return PrinterMediaKind.Gap;
            }
        }

        private void DoCalibrate(PrinterCalibKind kind)
        {
            // The command depends on the protocol, media kind, calibration kind and the current
            // size, gap and black mark values. Any edits on the parameter tab apply here even if
            // they have not been saved.
            string cmd = TsplCommands.CalibrateCmd(Protocol, CurMedia, kind, CurW, CurH, CurGap, CurBlack);
            // Null is how the builder reports that this protocol has no calibration command;
            // nothing is sent in that case.
            if (cmd == null)
            {
                MessageBox.Show(this, LangService.T("标准 ZPL 无统一校准指令，请使用打印机面板校准，或切换到 TSPL/ZMIN 协议。", "標準 ZPL 無統一校正指令，請使用印表機面板校正，或切換到 TSPL/ZMIN 協定。", "Standard ZPL has no calibration command. Use the printer panel, or switch to TSPL/ZMIN."),
                                LangService.T("校准", "校正", "Calibration"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Success only means the bytes were handed to the channel. Nothing is read back, so
            // the user is asked to watch the printer feed.
            if (SendText(cmd))
            {
                _lblStatus.Text = LangService.T("校准指令已发送", "校正指令已傳送", "Calibration sent");
                MessageBox.Show(this, LangService.T("校准指令已发送，请观察打印机走纸并确认校准完成。", "校正指令已傳送，請觀察印表機走紙並確認校正完成。", "Calibration command sent. Watch the printer feed to confirm."),
                                LangService.T("校准", "校正", "Calibration"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(this, LangService.T("校准指令发送失败，请检查连接。", "校正指令傳送失敗，請檢查連線。", "Failed to send calibration command."),
                                LangService.T("校准", "校正", "Calibration"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SendTestLabel()
        {
            string lbl = TsplCommands.TestLabelCmd(Protocol, CurW, CurH, CurGap);
            // Null means no test-label command exists for this protocol. Otherwise SendCmd sends
            // the label and reports the result.
            if (lbl == null)
            {
                MessageBox.Show(this, LangService.T("当前协议无测试标签指令，请用自检页。", "目前協定無測試標籤指令，請用自檢頁。", "No test-label command for this protocol; use self test."),
                                LangService.T("测试", "測試", "Test"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            SendCmd(lbl, true);
        }

        /// <summary>发送“自定义指令”文本框中的内容：逐行发送（跳过空行以及以分号/井号开头或 REM 开头的注释行），逐行带上回车换行作为终结符。</summary>
        private void SendCustomCmd()
        {
            // CRLF is normalised to LF before splitting. Trim on each piece also removes any
            // leftover CR.
            string[] lines = _txtCustom.Text.Replace("\r\n", "\n").Split('\n');
            int ok = 0, tot = 0;
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                // Prefixes are checked after trimming and are case-sensitive. "REM " needs the
                // trailing space, so a lone "REM" or "rem x" is still sent.
                if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("#") || line.StartsWith("REM "))
                    continue;
                // tot counts only the lines that are actually sent, not blank or comment lines.
                tot++;
                string cmd = line;
                // Trimming has removed any line ending, so every line gets CRLF appended. Each
                // line is a separate SendText call, and a failed line does not stop the ones after
                // it.
                if (!cmd.EndsWith("\r\n")) cmd += "\r\n";
                if (SendText(cmd)) ok++;
            }
            // If every line was blank or a comment, only a notice is shown and the status label is
            // left unchanged.
            if (tot == 0)
            {
                MessageBox.Show(this, LangService.T("没有可发送的指令行。", "沒有可傳送的指令行。", "No commands to send."), LangService.T("自定义指令", "自訂指令", "Custom Commands"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // For example, 3 of 4 lines succeeding shows "3/4" and a warning icon, because ok
            // differs from tot.
            _lblStatus.Text = LangService.T("指令发送：", "指令傳送：", "Commands sent: ") + ok + "/" + tot;
            MessageBox.Show(this, LangService.T("已发送 {0}/{1} 条指令。", "已傳送 {0}/{1} 條指令。", "Sent {0}/{1} commands.").Replace("{0}", ok.ToString()).Replace("{1}", tot.ToString()),
                            LangService.T("自定义指令", "自訂指令", "Custom Commands"), MessageBoxButtons.OK, ok == tot ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
        }

        /// <summary>“发送文件…”：读取所选文件的字节，按当前身份（驱动 / 无驱动 / 网络）原样发往打印机（用于发已做好的指令/程序文件）。</summary>
        private void SendFileCmd()
        {
            // The dialog is disposed when the method returns on any path.
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = LangService.T("打印机文件 (*.prn;*.txt;*.bin;*.zpl;*.lbl)|*.prn;*.txt;*.bin;*.zpl;*.lbl|所有文件 (*.*)|*.*",
                                           "印表機檔案 (*.prn;*.txt;*.bin;*.zpl;*.lbl)|*.prn;*.txt;*.bin;*.zpl;*.lbl|所有檔案 (*.*)|*.*",
                                           "Printer files (*.prn;*.txt;*.bin;*.zpl;*.lbl)|*.prn;*.txt;*.bin;*.zpl;*.lbl|All files (*.*)|*.*");
                // Cancelling the file picker returns silently.
                if (ofd.ShowDialog(this) != DialogResult.OK) return;
                byte[] data;
                // The whole file is read into memory. Read errors such as a missing or locked file
                // are shown, and nothing is sent.
                try { data = File.ReadAllBytes(ofd.FileName); }
                catch (Exception ex)
                {
                    MessageBox.Show(this, LangService.T("文件读取失败：", "檔案讀取失敗：", "Failed to read file: ") + ex.Message, LangService.T("发送文件", "傳送檔案", "Send File"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Empty files are rejected here because SendBytes has no empty check of its own.
                if (data.Length == 0)
                {
                    MessageBox.Show(this, LangService.T("文件为空。", "檔案為空。", "File is empty."), LangService.T("发送文件", "傳送檔案", "Send File"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // The bytes go out unchanged, with no encoding step and no line splitting, through
                // the current channel.
                bool ok = SendBytes(data);
                if (!ok)
                {
                    MessageBox.Show(this, LangService.T("文件发送失败，请检查打印机连接。", "檔案傳送失敗，請檢查印表機連線。", "Failed to send file. Check the printer connection."), LangService.T("发送文件", "傳送檔案", "Send File"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The status label shows only the file name, while the message box shows the full
                // path and byte count.
                _lblStatus.Text = LangService.T("已发送文件：", "已傳送檔案：", "File sent: ") + Path.GetFileName(ofd.FileName) + " (" + data.Length + " " + LangService.T("字节", "位元組", "bytes") + ")";
                MessageBox.Show(this, LangService.T("文件已发送：{0}（{1} 字节）。", "檔案已傳送：{0}（{1} 位元組）。", "File sent: {0} ({1} bytes).").Replace("{0}", ofd.FileName).Replace("{1}", data.Length.ToString()),
                                LangService.T("发送文件", "傳送檔案", "Send File"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        // ===================== 窗体启停 =====================
        private void OpenSensorCheck()
        {
            // The sensor check form gets this form itself plus the protocol, target and mode at
            // the moment it opens. It runs modally and is disposed on close.
            using (SensorCheckForm f = new SensorCheckForm(this, Protocol, TargetDesc, ModeIndex))
                f.ShowDialog(this);
        }

        private void OpenAdvanced()
        {
            using (PrinterSettingAdvancedForm f = new PrinterSettingAdvancedForm(TargetDesc))
                f.ShowDialog(this);
        }

        private void LoadPrinters()
        {
            // Driver names are listed first and USB printers are appended after them. Each
            // source's exceptions are swallowed separately, so a failure in one still leaves the
            // other's entries.
            _cboPrinter.Items.Clear();
            try
            {
                foreach (string n in PrinterService.GetPrinterDrivers()) { _cboPrinter.Items.Add(n); }
            }
            catch { }
            try
            {
                foreach (string n in PrinterService.GetUSBPrinters()) { _cboPrinter.Items.Add(n); }
            }
            catch { }
            // The first entry is selected by default; LoadSettings may then replace it with the
            // saved name.
            if (_cboPrinter.Items.Count > 0) _cboPrinter.SelectedIndex = 0;
        }

        private void RefreshUiState()
        {
            // Only protocol index 0 counts as TSPL here. The flavour combo is enabled for every
            // other index.
            bool isTspl = _cboProtocol.SelectedIndex == 0;
            _cboZplMode.Enabled = !isTspl;
            bool isZminZpl;
            if (_cboProtocol.SelectedIndex == 1)
            {
                isZminZpl = _cboZplMode.SelectedIndex == 0; // ZMIN 私有
                _udSpeed.Minimum = 1;
                // ZMIN allows speed 1 to 8 and density 0 to 20. Standard ZPL allows speed 1 to 12
                // and density 0 to 30.
                _udSpeed.Maximum = isZminZpl ? 8 : 12;     // ZMIN 1~8 ; 标准 1~12
                _udDensity.Minimum = 0;
                _udDensity.Maximum = isZminZpl ? 20 : 30;   // ZMIN 0~20 ; 标准 0~30
                // Values are pulled down into the new range. For example, density 25 becomes 20
                // after switching to ZMIN.
                if (_udDensity.Value > _udDensity.Maximum) _udDensity.Value = _udDensity.Maximum;
                if (_udSpeed.Value > _udSpeed.Maximum) _udSpeed.Value = _udSpeed.Maximum;
                _grpZpl.Visible = !isZminZpl;
            }
            else
            {
                // TSPL, or no protocol selection, allows speed 1 to 12 and density 0 to 15. Speed
                // needs no clamp because no branch sets a maximum above 12.
                _udSpeed.Minimum = 1; _udSpeed.Maximum = 12;
                _udDensity.Minimum = 0; _udDensity.Maximum = 15;
                if (_udDensity.Value > _udDensity.Maximum) _udDensity.Value = _udDensity.Maximum;
                _grpZpl.Visible = false;
            }
            // Driver mode enables only the printer list. The path, hint and serial group need a
            // non-driver mode, and the IP box needs network mode.
            bool isDriver = ModeIndex == 0, isNet = ModeIndex == 2;
            _cboPrinter.Enabled = isDriver;
            _txtPath.Enabled = !isDriver;
            _lblNetHint.Enabled = !isDriver;
            _txtIp.Enabled = isNet;
            _grpSerial.Enabled = !isDriver;
            // The tips and read-only summary are refreshed last so they reflect the states just
            // set.
            UpdateParamTip();
            UpdateAdvReadonly();
        }

        private void UpdateAdvReadonly()
        {
            _lblRO0.Text = LangService.T("目标：", "目標：", "Target: ") + TargetDesc;
            _lblRO1.Text = LangService.T("协议：", "協定：", "Protocol: ") + TsplCommands.ProtocolDisplayName(Protocol);
            // The channel name follows ModeIndex, so no selection shows as the printer driver.
            _lblRO2.Text = LangService.T("通道：", "通道：", "Channel: ") + (ModeIndex == 2 ? LangService.T("网络 TCP 9100", "網路 TCP 9100", "Network TCP 9100") : ModeIndex == 1 ? LangService.T("无驱动（设备路径）", "無驅動（裝置路徑）", "No-Driver (device path)") : LangService.T("打印机驱动", "印表機驅動", "Printer driver"));
        }

        private void UpdateParamTip()
        {
            // Protocol is read once and the same value drives both tip labels.
            PrinterProtocol p = Protocol;
            if (p == PrinterProtocol.Tspl)
                _lblParamTip.Text = LangService.T("TSPL：确定时下发 SPEED/DENSITY/DIRECTION，并发送介质尺寸（SIZE+GAP/BLINE）。校准在“操作与校准”页。", "TSPL：確定時傳送 SPEED/DENSITY/DIRECTION，並傳送介質尺寸（SIZE+GAP/BLINE）。校正請用「操作與校正」頁。", "TSPL: applies SPEED/DENSITY/DIRECTION and media size (SIZE+GAP/BLINE). Calibrate on Actions page.");
            else if (p == PrinterProtocol.ZplZmin)
                _lblParamTip.Text = LangService.T("ZPL(ZMIN)：速度/浓度以 ZMIN 参数包下发；初始化 ^@ / 自检 MD / 校准 U / 送纸 FM。", "ZPL(ZMIN)：速度/濃度以 ZMIN 參數包傳送；初始化 ^@ / 自檢 MD / 校正 U / 送紙 FM。", "ZPL(ZMIN): speed/density via ZMIN param packet; ^@ init, MD self-test, U calibrate, FM feed.");
            else
                _lblParamTip.Text = LangService.T("标准 ZPL：确定时下发 ^PR/^MD/^MN/^LS/^LT/^ST 参数指令；校准请用打印机面板。", "標準 ZPL：確定時傳送 ^PR/^MD/^MN/^LS/^LT/^ST 參數指令；校正請用印表機面板。", "Standard ZPL: applies ^PR/^MD/^MN/^LS/^LT/^ST. Calibration via printer panel.");

            if (p == PrinterProtocol.Tspl)
                _lblOpTip.Text = LangService.T("TSPL 操作：校准=自动 AUTODETECT / 间隙 GAPDETECT / 黑标 BLINEDETECT；送纸 FORMFEED；退纸 BACKFEED；自检 SELFTEST；蜂鸣 SOUND。", "TSPL 操作：校正=自動 AUTODETECT / 間隙 GAPDETECT / 黑標 BLINEDETECT；送紙 FORMFEED；退紙 BACKFEED；自檢 SELFTEST；蜂鳴 SOUND。", "TSPL: calibrate AUTODETECT/GAPDETECT/BLINEDETECT; feed FORMFEED; backfeed BACKFEED; self test SELFTEST; beep SOUND.");
            else if (p == PrinterProtocol.ZplZmin)
                _lblOpTip.Text = LangService.T("ZPL(ZMIN) 操作：校准 U；送纸 FM；自检 MD；初始化 ^@；不支持退纸/蜂鸣。", "ZPL(ZMIN) 操作：校正 U；送紙 FM；自檢 MD；初始化 ^@；不支援退紙/蜂鳴。", "ZPL(ZMIN): calibrate U; feed FM; self test MD; init ^@; no backfeed/beep.");
            else
                _lblOpTip.Text = LangService.T("标准 ZPL：仅可发参数指令（^PR/^MD/^MN/^LS/^LT/^ST）与文本标签；校准/送纸请用打印机面板。", "標準 ZPL：僅可傳參數指令（^PR/^MD/^MN/^LS/^LT/^ST）與文字標籤；校正/送紙請用印表機面板。", "Standard ZPL: parameter commands and text label only; calibrate/feed via printer panel.");
        }

        // ===================== 配置 保存 / 应用 =====================
        private void LoadSettings()
        {
            try
            {
                // A missing file keeps the defaults already set.
                if (!File.Exists(_saveFile)) return;
                string[] lines = File.ReadAllLines(_saveFile);
                // A file shorter than 15 lines is ignored entirely. SaveSettings always writes 24.
                if (lines.Length < 15) return;
                // The lines are, in order: protocol, flavour, mode, printer, path, IP, four serial
                // values, media, ribbon, speed, density, four sizes, offset, direction, mirror and
                // three ZPL extras. A parse failure jumps to the empty catch and keeps every field
                // already applied.
                int proto = int.Parse(lines[0]);
                // Setting the protocol and flavour fires RefreshUiState, so speed and density are
                // clamped below against the loaded protocol's ranges. For example, a saved density
                // of 25 under ZMIN loads as 20.
                _cboProtocol.SelectedIndex = proto == 1 ? 1 : 0;
                _cboZplMode.SelectedIndex = int.Parse(lines[1]) == 1 ? 1 : 0;
                // The mode index is assigned unchecked; an out-of-range value throws, and the
                // remaining lines are skipped.
                _cboMode.SelectedIndex = int.Parse(lines[2]);
                // The saved printer is restored only if it appears in the list LoadPrinters just
                // built.
                if (lines[3].Length > 0 && _cboPrinter.Items.Contains(lines[3])) _cboPrinter.SelectedItem = lines[3];
                _txtPath.Text = lines[4];
                _txtIp.Text = lines[5];
                // Serial values are matched against the item texts. A value with no matching item
                // leaves the current selection.
                int baud = 0; if (int.TryParse(lines[6], out baud)) SelectCombo(_cboBaud, baud.ToString());
                SelectCombo(_cboDataBits, lines[7]);
                SelectCombo(_cboParity, lines[8]);
                SelectCombo(_cboStopBits, lines[9]);
                // Media is applied only for indexes 0 to 2, so a saved -1 is ignored.
                int mi = int.Parse(lines[10]); if (mi >= 0 && mi <= 2) _cboMedia.SelectedIndex = mi;
                _chkRibbon.Checked = lines[11] == "1";
                if (lines.Length >= 13)
                {
                    _udSpeed.Value = ClampNum(_udSpeed, lines[12]);
                    _udDensity.Value = ClampNum(_udDensity, lines[13]);
                }
                // The size, offset and orientation block needs at least 21 lines, and the ZPL
                // extras need 24.
                if (lines.Length >= 21)
                {
                    _udW.Value = ClampNum(_udW, lines[14]);
                    _udH.Value = ClampNum(_udH, lines[15]);
                    _udGapMm.Value = ClampNum(_udGapMm, lines[16]);
                    _udBlackMm.Value = ClampNum(_udBlackMm, lines[17]);
                    _udOffsetDot.Value = ClampNum(_udOffsetDot, lines[18]);
                    _cboDirection.SelectedIndex = lines[19] == "1" ? 1 : 0;
                    _chkMirror.Checked = lines[20] == "1";
                }
                if (lines.Length >= 24)
                {
                    _udZLeft.Value = ClampNum(_udZLeft, lines[21]);
                    _udZTop.Value = ClampNum(_udZTop, lines[22]);
                    _udZTear.Value = ClampNum(_udZTear, lines[23]);
                }
            }
            catch { }
        }

        private static decimal ClampNum(NumericUpDown n, string s)
        {
            decimal d;
            // Unparsable text keeps the control's current value. Parsed values are clamped to the
            // range; for example, "350" for width gives 300.
            if (!decimal.TryParse(s, out d)) return n.Value;
            if (d < n.Minimum) d = n.Minimum;
            if (d > n.Maximum) d = n.Maximum;
            return d;
        }

        private static void SelectCombo(ComboBox c, string val)
        {
            // Items are compared by exact, case-sensitive text. With no match, the selection is
            // left unchanged.
            for (int i = 0; i < c.Items.Count; i++) if (string.Equals(c.Items[i].ToString(), val)) { c.SelectedIndex = i; return; }
        }

        private void SaveSettings()
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // The write order must match the indexes that LoadSettings reads.
                sb.AppendLine(_cboProtocol.SelectedIndex == 1 ? "1" : "0"); // protocol
                sb.AppendLine(_cboZplMode.SelectedIndex == 1 ? "1" : "0");  // zpl mode
                // ModeIndex maps no selection to 0, so the file always stores a valid mode.
                sb.AppendLine(ModeIndex.ToString());
                sb.AppendLine(GetPrinterName());
                sb.AppendLine(GetDevicePath());
                sb.AppendLine(GetIp());
                // ComBaud parses the selected item; any exception here, or in the write, is
                // reported in the message box below.
                sb.AppendLine(ComBaud.ToString());
                sb.AppendLine(_cboDataBits.SelectedItem != null ? _cboDataBits.SelectedItem.ToString() : "8");
                // Parity is written as the displayed item text, which LoadSettings matches with
                // SelectCombo.
                sb.AppendLine(_cboParity.SelectedItem != null ? _cboParity.SelectedItem.ToString() : "无");
                sb.AppendLine(_cboStopBits.SelectedItem != null ? _cboStopBits.SelectedItem.ToString() : "1");
                sb.AppendLine(_cboMedia.SelectedIndex.ToString());
                sb.AppendLine(_chkRibbon.Checked ? "1" : "0");
                sb.AppendLine(((int)_udSpeed.Value).ToString());
                sb.AppendLine(((int)_udDensity.Value).ToString());
                // Sizes are written with double.ToString and read back with decimal.TryParse, both
                // in the current culture.
                sb.AppendLine(CurW.ToString());
                sb.AppendLine(CurH.ToString());
                sb.AppendLine(CurGap.ToString());
                sb.AppendLine(CurBlack.ToString());
                sb.AppendLine(((int)_udOffsetDot.Value).ToString());
                sb.AppendLine(_cboDirection.SelectedIndex == 1 ? "1" : "0");
                sb.AppendLine(_chkMirror.Checked ? "1" : "0");
                sb.AppendLine(((int)_udZLeft.Value).ToString());
                sb.AppendLine(((int)_udZTop.Value).ToString());
                sb.AppendLine(((int)_udZTear.Value).ToString());
                // The whole file is rewritten each time.
                File.WriteAllText(_saveFile, sb.ToString());
            }
            catch (Exception ex)
            {
                // A save failure is only reported; ApplyAndClose still goes on to send and close.
                MessageBox.Show(this, LangService.T("设置保存失败：", "設定儲存失敗：", "Failed to save settings: ") + ex.Message, LangService.T("打印机设置", "印表機設定", "Printer Settings"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>构造当前协议的“应用当前打印参数”命令（SPEED/DENSITY/^PR 等）。</summary>
        private string BuildApplyCommand()
        {
            PrinterProtocol p = Protocol;
            StringBuilder sb;
            // TSPL order is speed, density, direction and the media header. The offset command is
            // appended only when the offset is non-zero.
            if (p == PrinterProtocol.Tspl)
            {
                sb = new StringBuilder();
                sb.Append(TsplCommands.TsplSpeed((int)_udSpeed.Value));
                sb.Append(TsplCommands.TsplDensity((int)_udDensity.Value));
                sb.Append(TsplCommands.TsplDirection(_cboDirection.SelectedIndex == 1 ? 1 : 0, _chkMirror.Checked ? 1 : 0));
                sb.Append(TsplCommands.TsplMediaHeader(CurMedia, CurW, CurH, CurGap, CurBlack));
                if ((int)_udOffsetDot.Value != 0) sb.Append(TsplCommands.TsplOffset((int)_udOffsetDot.Value));
                return sb.ToString();
            }
            // Standard ZPL sends speed, density, media type, left and top offsets and tear
            // position.
            if (p == PrinterProtocol.ZplStd)
            {
                sb = new StringBuilder();
                sb.Append(TsplCommands.ZplStdSpeed((int)_udSpeed.Value));
                sb.Append(TsplCommands.ZplStdDensity((int)_udDensity.Value));
                sb.Append(TsplCommands.ZplStdMedia(CurMedia));
                sb.Append(TsplCommands.ZplStdLeftOffset((int)_udZLeft.Value));
                sb.Append(TsplCommands.ZplStdTopOffset((int)_udZTop.Value));
                sb.Append(TsplCommands.ZplStdTearPosition((int)_udZTear.Value));
                return sb.ToString();
            }
            return ""; // ZMIN：参数走参数包直接发附加字节，不拼文本
        }

        private void ApplyAndClose()
        {
            // Settings are saved before the target check, so they persist even when the
            // missing-printer warning keeps the dialog open.
            SaveSettings();
            if (ModeIndex == 0 && string.IsNullOrEmpty(GetPrinterName()))
            {
                MessageBox.Show(this, LangService.T("未选择打印机。", "未選擇印表機。", "No printer selected."), LangService.T("打印机设置", "印表機設定", "Printer Settings"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            PrinterProtocol p = Protocol;
            // ZMIN gets the binary parameter packet. The other protocols get the text built by
            // BuildApplyCommand.
            if (p == PrinterProtocol.ZplZmin)
            {
                if (!SendBytes(BuildZminParamBytes()))
                {
                    MessageBox.Show(this, LangService.T("参数发送失败，请检查打印机连接。", "參數傳送失敗，請檢查印表機連線。", "Failed to send parameters."), LangService.T("打印机设置", "印表機設定", "Printer Settings"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                if (!SendText(BuildApplyCommand()))
                {
                    MessageBox.Show(this, LangService.T("参数发送失败，请检查打印机连接。", "參數傳送失敗，請檢查印表機連線。", "Failed to send parameters."), LangService.T("打印机设置", "印表機設定", "Printer Settings"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    _lblStatus.Text = LangService.T("参数已应用", "參數已套用", "Parameters applied");
                }
            }
            // The dialog closes with OK even after a send failure; that failure is reported only
            // in the message box.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>ZMIN 参数包：第 5 字节由速度换算（161 - 速度），第 6 字节由浓度换算（131 - 浓度），其余为固定字节。</summary>
        private byte[] BuildZminParamBytes()
        {
            // Speed 4 gives a fifth byte of 157 (161 - 4), and density 8 gives a sixth byte of 123
            // (131 - 8). Within the ZMIN ranges set by RefreshUiState, the fifth byte stays
            // between 153 and 160 and the sixth between 111 and 131.
            int speed = (int)_udSpeed.Value;
            int density = (int)_udDensity.Value;
            return new byte[]
            {
                0x90,0xE8,0x06,0xFC,
                (byte)(161 - speed),
                (byte)(131 - density),
                0x84,0x00,
                0x8B,0x00,
                0xFE,0xFD
            };
        }

        // ===================== 对外属性 =====================
        public int SerialBaudValue { get { return ComBaud; } }
        /// <summary>
        /// These read-only values expose the live control state to other forms, without needing the
        /// settings file.
        /// </summary>
        public int SerialDataBitsValue { get { return ComDataBits; } }
        public int SerialParityValue { get { return ComParity; } }
        public int SerialStopBitsValue { get { return ComStopBits; } }
        public bool UseSerialParams { get { return _chkUseSerial.Checked; } }
        public string DevicePathValue { get { return GetDevicePath(); } }
        public string IpValue { get { return GetIp(); } }
        public string PrinterNameValue { get { return GetPrinterName(); } }
        public int ModeIndexValue { get { return ModeIndex; } }
        public PrinterProtocol CurrentProtocol { get { return Protocol; } }
        /// <summary>
        /// Outside callers go through the same SendText path, including the empty-text check and
        /// the missing-target warnings.
        /// </summary>
        public bool SendCommandText(string text) { return SendText(text); }
    }
}
