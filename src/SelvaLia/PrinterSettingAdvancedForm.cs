/*
 * Sends printer parameter commands to a target string fixed at construction, and shows read-only
 * connection details in a tabbed dialog. The constructor builds the designer layout, gathers the
 * thirteen value boxes into _valueBoxes in the same order as _cmds and _names, and then fills the
 * read-only labels unless it is running in the designer. Each Set button passes a fixed index to
 * SendParam, which builds a #UM> command and routes it through SendRaw. The command page sends
 * each non-blank line on its own, and saving writes the target and the raw box texts to a text
 * file beside the executable.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace SelvaLia
{
    /// <summary>
    /// 打印机“高级设置”子窗口：逐条发送 # UM 参数指令 / 初始化 / 读取参数 / 自定义指令 / 发送命令全文 / 高级信息。
    /// 布局与控件采用设计器生成的代码（Visual Studio 设计器可直接编辑）。
    /// </summary>
    [DesignerCategory("Form")]
    public class PrinterSettingAdvancedForm : Form
    {
        /// <summary>
        /// Printer target text, never null after construction because null becomes an empty string.
        /// Its prefix selects the mode label in LoadReadOnly and the status query in ReadParams.
        /// </summary>
        private readonly string _target;
        /// <summary>
        /// Filled by InitValueBoxes. Index i pairs with _cmds[i] and _names[i], so a reorder in any
        /// of the three arrays must be mirrored in the other two and in the click handlers' fixed
        /// indexes.
        /// </summary>
        private TextBox[] _valueBoxes;
        private Label[] _readonlyLabels;
        /// <summary>
        /// Codes appended after the #UM&gt; prefix in SendParam, and used as keys in the saved
        /// file. Holds 13 entries, matching _valueBoxes and _names.
        /// </summary>
        private readonly string[] _cmds = { "FD", "PD", "SD", "DM", "DL", "ST", "CD", "OD", "AG", "DR", "OS", "SP", "OT" };
        /// <summary>
        /// Used only in the empty-value warning, looked up by the same index as _cmds.
        /// </summary>
        private readonly string[] _names = { "出纸距离", "打印头距离", "打印浓度", "传感器距离", "传感器停止", "打印模式", "标签偏移", "传感器偏移", "自动间隙", "碳带距离", "固定打印速度", "撕纸位置", "扩展参数" };

        /// <summary>
        /// With an empty target at runtime, LoadReadOnly shows the unselected text and
        /// SendRaw-based actions stop with a warning.
        /// </summary>
        public PrinterSettingAdvancedForm()
            : this("")
        {
        }

        public PrinterSettingAdvancedForm(string target)
        {
            _target = target ?? "";
            InitializeComponent();
            Icon = AppIcons.Logo;
            // Must run after InitializeComponent, because the array reads the control fields it
            // creates. SendParam and SaveParams index into the result.
            InitValueBoxes();
            // 设计器模式下跳过打印机查询，仅显示界面
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                // Returning here keeps the designer from calling PrinterService, so the labels
                // keep their designer texts.
                return;
            }
            LoadReadOnly();
        }

        // 绑定设计器生成的数值输入框（顺序需与 _cmds 一致）
        private void InitValueBoxes()
        {
            _valueBoxes = new TextBox[]
            {
                _tbFD, _tbPD, _tbSD, _tbDM, _tbDL, _tbST, _tbCD,
                _tbOD, _tbAG, _tbDR, _tbOS, _tbSP, _tbOT
            };
        }

        // 只读参数：打印机目标、打印模式、分辨率、速度、浓度
        private void LoadReadOnly()
        {
            bool isNet = _target.StartsWith("NET:", StringComparison.OrdinalIgnoreCase);
            // These checks are case-sensitive, unlike the NET: check above.
            bool isLptOrCom = _target.StartsWith("COM") || _target.StartsWith("LPT");
            bool isUnc = _target.StartsWith(@"\\");

            // Only a non-empty target that matches none of the three prefix checks is queried. For
            // example, "COM1" gives dpi 0, so the label falls back to 203 dpi.
            int dpi = (!string.IsNullOrEmpty(_target) && !isNet && !isLptOrCom && !isUnc)
                ? PrinterService.GetPrinterMaxDpi(_target) : 0;
            // Any non-positive result, including a target that was never queried, shows the fixed
            // 203 dpi text.
            string dpiStr = dpi > 0 ? (dpi + " dpi") : "203 dpi";

            // Values are listed in label order: target, mode, resolution, then fixed speed and
            // density texts. NET: gives the network mode, COM, LPT or \\ gives the driverless
            // mode, and anything else gives the driver mode.
            string[] values =
            {
                string.IsNullOrEmpty(_target) ? "未选择" : _target,
                isNet ? "网络打印" : (isLptOrCom || isUnc ? "无驱动打印" : "驱动打印"),
                dpiStr,
                "4",
                "8"
            };
            _readonlyLabels = new Label[] { _lblRO0, _lblRO1, _lblRO2, _lblRO3, _lblRO4 };
            for (int i = 0; i < _readonlyLabels.Length && i < values.Length; i++)
                _readonlyLabels[i].Text = values[i];
        }

        /// <summary>发送一条裸指令（末尾补 \r\n），返回是否成功。</summary>
        private bool SendRaw(string command)
        {
            // Checked before any I/O, so an empty target never reaches PrinterService and the
            // caller gets false.
            if (string.IsNullOrEmpty(_target))
            {
                MessageBox.Show(this, "未选择打印机目标，请先返回打印机设置选择。", "高级设置",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // The command is passed unchanged with a fixed document name and a 5000 timeout. A
            // false result shows an error box and is returned as is.
            bool ok = PrinterService.SendToTarget(_target, command, "SelvaLia", 5000);
            if (!ok)
            {
                MessageBox.Show(this, "指令发送失败，请检查打印机连接。", "高级设置",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return ok;
        }

        /// <summary>发送带 #UM&gt; 前缀的参数指令。</summary>
        private void SendParam(int idx)
        {
            // Only trimming and an empty check are applied; any other text is sent exactly as
            // typed.
            string value = _valueBoxes[idx].Text.Trim();
            if (value.Length == 0)
            {
                MessageBox.Show(this, "请输入" + _names[idx] + "数值。", "高级设置",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // For example, index 2 with " 12 " typed in the box sends "#UM>SD12\r\n".
            SendRaw("#UM>" + _cmds[idx] + value + "\r\n");
        }

        private void SendCustom()
        {
            string text = _txtCustom.Text.Trim();
            // An empty box sends nothing and shows no message.
            if (text.Length == 0) return;
            // Trim has already removed any trailing CR or LF, so the terminator is appended here.
            if (!text.EndsWith("\r\n")) text += "\r\n";
            SendRaw(text);
        }

        private void SendCmdText()
        {
            // CRLF is normalised to LF before splitting, so each typed line becomes one element.
            string[] lines = _txtCmd.Text.Replace("\r\n", "\n").Split('\n');
            int ok = 0;
            foreach (string line in lines)
            {
                string txt = line.Trim();
                if (txt.Length == 0) continue;
                string cmd = txt;
                if (!cmd.EndsWith("\r\n")) cmd += "\r\n";
                // This call bypasses SendRaw, so there is no empty-target warning and no per-line
                // error box. A failure only lowers the count shown at the end.
                bool sent = PrinterService.SendToTarget(_target, cmd, "SelvaLia", 5000);
                if (sent) ok++;
            }

            // For example, seven non-blank lines with one failed send report 6.
            MessageBox.Show(this, "已发送 " + ok + " 条命令。", "高级设置",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void ReadParams()
        {
            int status;
            // A NET: target passes the text after the four-character prefix, trimmed, to the
            // network query. COM, LPT, \\ and / prefixes use the driverless query, and anything
            // else stops with a message.
            if (_target.StartsWith("NET:", StringComparison.OrdinalIgnoreCase))
                status = PrinterService.GetPrinterStatusByNet(_target.Substring(4).Trim(), 5000);
            else if (_target.StartsWith("COM") || _target.StartsWith("LPT") || _target.StartsWith(@"\\") || _target.StartsWith("/"))
                status = PrinterService.GetPrinterStatusNoDriver(_target);
            else
            {
                // 驱动打印机或未选打印机：不查询，也不显示状态
                MessageBox.Show(this, "驱动模式或未选择打印机，无法读取打印机状态。", "读取参数", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Driver or empty targets return before any query, so no status text is shown.
                return;
            }

            // StatusCodeText turns the code from either query branch into display text.
            MessageBox.Show(this,
                "打印机状态：" + PrinterService.StatusCodeText(status) + "\r\n\r\n"
                + "完整参数读取需打印机固件返回指令支持，当前版本仅读取状态。",
                "读取参数", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void SaveParams()
        {
            try
            {
                // The output is one Target= line followed by one CODE=value line per _cmds entry,
                // in array order, with each box's text saved untrimmed.
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Target=" + _target);
                for (int i = 0; i < _cmds.Length; i++)
                    sb.AppendLine(_cmds[i] + "=" + _valueBoxes[i].Text);
                // Writes to the application base directory and replaces any earlier file. Any
                // exception is caught and shown in a message box instead of propagating.
                System.IO.File.WriteAllText(
                    System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "printer_adv.txt"), sb.ToString());
                MessageBox.Show(this, "参数已保存。", "高级设置", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "保存失败：" + ex.Message, "高级设置", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Each handler passes a fixed index into _cmds, so these must stay in step with the arrays
        /// and with InitValueBoxes.
        /// </summary>
        private void _btnFD_Click(object sender, EventArgs e) { SendParam(0); }
        private void _btnPD_Click(object sender, EventArgs e) { SendParam(1); }
        private void _btnSD_Click(object sender, EventArgs e) { SendParam(2); }
        private void _btnDM_Click(object sender, EventArgs e) { SendParam(3); }
        private void _btnDL_Click(object sender, EventArgs e) { SendParam(4); }
        private void _btnST_Click(object sender, EventArgs e) { SendParam(5); }
        private void _btnCD_Click(object sender, EventArgs e) { SendParam(6); }
        private void _btnOD_Click(object sender, EventArgs e) { SendParam(7); }
        private void _btnAG_Click(object sender, EventArgs e) { SendParam(8); }
        private void _btnDR_Click(object sender, EventArgs e) { SendParam(9); }
        private void _btnOS_Click(object sender, EventArgs e) { SendParam(10); }
        private void _btnSP_Click(object sender, EventArgs e) { SendParam(11); }
        private void _btnOT_Click(object sender, EventArgs e) { SendParam(12); }
        /// <summary>
        /// Sends a fixed command through SendRaw without reading any text box.
        /// </summary>
        private void _bInit_Click(object sender, EventArgs e) { SendRaw("#UM>IF\r\n"); }
        private void _bRead_Click(object sender, EventArgs e) { ReadParams(); }
        private void _bSend_Click(object sender, EventArgs e) { SendCustom(); }
        private void _btnSend_Click(object sender, EventArgs e) { SendCmdText(); }
        private void _btnSave_Click(object sender, EventArgs e) { SaveParams(); }

        // ================= 以下为 Visual Studio 设计器生成的代码 =================
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container when disposing, then lets the base Form release its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out three tab pages in a TabControl that fills the form, above a bottom panel
        /// holding a Close button. That button is the AcceptButton and returns DialogResult.OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabs = new System.Windows.Forms.TabControl();
            this._tabParam = new System.Windows.Forms.TabPage();
            this._lblFD = new System.Windows.Forms.Label();
            this._tbFD = new System.Windows.Forms.TextBox();
            this._btnFD = new System.Windows.Forms.Button();
            this._lblPD = new System.Windows.Forms.Label();
            this._tbPD = new System.Windows.Forms.TextBox();
            this._btnPD = new System.Windows.Forms.Button();
            this._lblSD = new System.Windows.Forms.Label();
            this._tbSD = new System.Windows.Forms.TextBox();
            this._btnSD = new System.Windows.Forms.Button();
            this._lblDM = new System.Windows.Forms.Label();
            this._tbDM = new System.Windows.Forms.TextBox();
            this._btnDM = new System.Windows.Forms.Button();
            this._lblDL = new System.Windows.Forms.Label();
            this._tbDL = new System.Windows.Forms.TextBox();
            this._btnDL = new System.Windows.Forms.Button();
            this._lblST = new System.Windows.Forms.Label();
            this._tbST = new System.Windows.Forms.TextBox();
            this._btnST = new System.Windows.Forms.Button();
            this._lblCD = new System.Windows.Forms.Label();
            this._tbCD = new System.Windows.Forms.TextBox();
            this._btnCD = new System.Windows.Forms.Button();
            this._lblOD = new System.Windows.Forms.Label();
            this._tbOD = new System.Windows.Forms.TextBox();
            this._btnOD = new System.Windows.Forms.Button();
            this._lblAG = new System.Windows.Forms.Label();
            this._tbAG = new System.Windows.Forms.TextBox();
            this._btnAG = new System.Windows.Forms.Button();
            this._lblDR = new System.Windows.Forms.Label();
            this._tbDR = new System.Windows.Forms.TextBox();
            this._btnDR = new System.Windows.Forms.Button();
            this._lblOS = new System.Windows.Forms.Label();
            this._tbOS = new System.Windows.Forms.TextBox();
            this._btnOS = new System.Windows.Forms.Button();
            this._lblSP = new System.Windows.Forms.Label();
            this._tbSP = new System.Windows.Forms.TextBox();
            this._btnSP = new System.Windows.Forms.Button();
            this._lblOT = new System.Windows.Forms.Label();
            this._tbOT = new System.Windows.Forms.TextBox();
            this._btnOT = new System.Windows.Forms.Button();
            this.bInit = new System.Windows.Forms.Button();
            this.bRead = new System.Windows.Forms.Button();
            this.lbCustom = new System.Windows.Forms.Label();
            this._txtCustom = new System.Windows.Forms.TextBox();
            this.bSend = new System.Windows.Forms.Button();
            this._tabCmd = new System.Windows.Forms.TabPage();
            this.lbTip = new System.Windows.Forms.Label();
            this._txtCmd = new System.Windows.Forms.TextBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.lbTip2 = new System.Windows.Forms.Label();
            this._tabAdv = new System.Windows.Forms.TabPage();
            this._lblKey0 = new System.Windows.Forms.Label();
            this._lblRO0 = new System.Windows.Forms.Label();
            this._lblKey1 = new System.Windows.Forms.Label();
            this._lblRO1 = new System.Windows.Forms.Label();
            this._lblKey2 = new System.Windows.Forms.Label();
            this._lblRO2 = new System.Windows.Forms.Label();
            this._lblKey3 = new System.Windows.Forms.Label();
            this._lblRO3 = new System.Windows.Forms.Label();
            this._lblKey4 = new System.Windows.Forms.Label();
            this._lblRO4 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.lbTip3 = new System.Windows.Forms.Label();
            this.bottom = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.tabs.SuspendLayout();
            this._tabParam.SuspendLayout();
            this._tabCmd.SuspendLayout();
            this._tabAdv.SuspendLayout();
            this.bottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabs
            // 
            this.tabs.Controls.Add(this._tabParam);
            this.tabs.Controls.Add(this._tabCmd);
            this.tabs.Controls.Add(this._tabAdv);
            this.tabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabs.Location = new System.Drawing.Point(0, 0);
            this.tabs.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabs.Name = "tabs";
            this.tabs.SelectedIndex = 0;
            this.tabs.Size = new System.Drawing.Size(429, 424);
            this.tabs.TabIndex = 0;
            // 
            // _tabParam
            // 
            this._tabParam.BackColor = System.Drawing.Color.White;
            this._tabParam.Controls.Add(this._lblFD);
            this._tabParam.Controls.Add(this._tbFD);
            this._tabParam.Controls.Add(this._btnFD);
            this._tabParam.Controls.Add(this._lblPD);
            this._tabParam.Controls.Add(this._tbPD);
            this._tabParam.Controls.Add(this._btnPD);
            this._tabParam.Controls.Add(this._lblSD);
            this._tabParam.Controls.Add(this._tbSD);
            this._tabParam.Controls.Add(this._btnSD);
            this._tabParam.Controls.Add(this._lblDM);
            this._tabParam.Controls.Add(this._tbDM);
            this._tabParam.Controls.Add(this._btnDM);
            this._tabParam.Controls.Add(this._lblDL);
            this._tabParam.Controls.Add(this._tbDL);
            this._tabParam.Controls.Add(this._btnDL);
            this._tabParam.Controls.Add(this._lblST);
            this._tabParam.Controls.Add(this._tbST);
            this._tabParam.Controls.Add(this._btnST);
            this._tabParam.Controls.Add(this._lblCD);
            this._tabParam.Controls.Add(this._tbCD);
            this._tabParam.Controls.Add(this._btnCD);
            this._tabParam.Controls.Add(this._lblOD);
            this._tabParam.Controls.Add(this._tbOD);
            this._tabParam.Controls.Add(this._btnOD);
            this._tabParam.Controls.Add(this._lblAG);
            this._tabParam.Controls.Add(this._tbAG);
            this._tabParam.Controls.Add(this._btnAG);
            this._tabParam.Controls.Add(this._lblDR);
            this._tabParam.Controls.Add(this._tbDR);
            this._tabParam.Controls.Add(this._btnDR);
            this._tabParam.Controls.Add(this._lblOS);
            this._tabParam.Controls.Add(this._tbOS);
            this._tabParam.Controls.Add(this._btnOS);
            this._tabParam.Controls.Add(this._lblSP);
            this._tabParam.Controls.Add(this._tbSP);
            this._tabParam.Controls.Add(this._btnSP);
            this._tabParam.Controls.Add(this._lblOT);
            this._tabParam.Controls.Add(this._tbOT);
            this._tabParam.Controls.Add(this._btnOT);
            this._tabParam.Controls.Add(this.bInit);
            this._tabParam.Controls.Add(this.bRead);
            this._tabParam.Controls.Add(this.lbCustom);
            this._tabParam.Controls.Add(this._txtCustom);
            this._tabParam.Controls.Add(this.bSend);
            this._tabParam.Location = new System.Drawing.Point(4, 22);
            this._tabParam.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._tabParam.Name = "_tabParam";
            this._tabParam.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._tabParam.Size = new System.Drawing.Size(421, 398);
            this._tabParam.TabIndex = 0;
            this._tabParam.Text = "参数设置";
            // 
            // _lblFD
            // 
            this._lblFD.Location = new System.Drawing.Point(17, 11);
            this._lblFD.Name = "_lblFD";
            this._lblFD.Size = new System.Drawing.Size(111, 14);
            this._lblFD.TabIndex = 0;
            this._lblFD.Text = "出纸距离 [0-200] mm";
            // 
            // _tbFD
            // 
            this._tbFD.Location = new System.Drawing.Point(137, 8);
            this._tbFD.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._tbFD.Name = "_tbFD";
            this._tbFD.Size = new System.Drawing.Size(78, 21);
            this._tbFD.TabIndex = 1;
            // 
            // _btnFD
            // 
            this._btnFD.Location = new System.Drawing.Point(223, 8);
            this._btnFD.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._btnFD.Name = "_btnFD";
            this._btnFD.Size = new System.Drawing.Size(51, 18);
            this._btnFD.TabIndex = 2;
            this._btnFD.Text = "设置";
            this._btnFD.UseVisualStyleBackColor = true;
            this._btnFD.Click += new System.EventHandler(this._btnFD_Click);
            // 
            // _lblPD
            // 
            this._lblPD.Location = new System.Drawing.Point(17, 36);
            this._lblPD.Name = "_lblPD";
            this._lblPD.Size = new System.Drawing.Size(111, 14);
            this._lblPD.TabIndex = 3;
            this._lblPD.Text = "打印头距离 [0-200] mm";
            // 
            // _tbPD
            // 
            this._tbPD.Location = new System.Drawing.Point(137, 34);
            this._tbPD.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._tbPD.Name = "_tbPD";
            this._tbPD.Size = new System.Drawing.Size(78, 21);
            this._tbPD.TabIndex = 4;
            // 
            // _btnPD
            // 
            this._btnPD.Location = new System.Drawing.Point(223, 33);
            this._btnPD.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._btnPD.Name = "_btnPD";
            this._btnPD.Size = new System.Drawing.Size(51, 18);
            this._btnPD.TabIndex = 5;
            this._btnPD.Text = "设置";
            this._btnPD.UseVisualStyleBackColor = true;
            this._btnPD.Click += new System.EventHandler(this._btnPD_Click);
            // 
            // _lblSD
            // 
            this._lblSD.Location = new System.Drawing.Point(17, 61);
            this._lblSD.Name = "_lblSD";
            this._lblSD.Size = new System.Drawing.Size(111, 14);
            this._lblSD.TabIndex = 6;
            this._lblSD.Text = "打印浓度 [0-20] 级";
            // 
            // _tbSD
            // 
            this._tbSD.Location = new System.Drawing.Point(137, 59);
            this._tbSD.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._tbSD.Name = "_tbSD";
            this._tbSD.Size = new System.Drawing.Size(78, 21);
            this._tbSD.TabIndex = 7;
            // 
            // _btnSD
            // 
            this._btnSD.Location = new System.Drawing.Point(223, 59);
            this._btnSD.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._btnSD.Name = "_btnSD";
            this._btnSD.Size = new System.Drawing.Size(51, 18);
            this._btnSD.TabIndex = 8;
            this._btnSD.Text = "设置";
            this._btnSD.UseVisualStyleBackColor = true;
            this._btnSD.Click += new System.EventHandler(this._btnSD_Click);
            // 
            // _lblDM
            // 
            this._lblDM.Location = new System.Drawing.Point(17, 87);
            this._lblDM.Name = "_lblDM";
            this._lblDM.Size = new System.Drawing.Size(111, 14);
            this._lblDM.TabIndex = 9;
            this._lblDM.Text = "传感器距离 [0-200] mm";
            // 
            // _tbDM
            // 
            this._tbDM.Location = new System.Drawing.Point(137, 85);
            this._tbDM.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._tbDM.Name = "_tbDM";
            this._tbDM.Size = new System.Drawing.Size(78, 21);
            this._tbDM.TabIndex = 10;
            // 
            // _btnDM
            // 
            this._btnDM.Location = new System.Drawing.Point(223, 84);
            this._btnDM.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._btnDM.Name = "_btnDM";
            this._btnDM.Size = new System.Drawing.Size(51, 18);
            this._btnDM.TabIndex = 11;
            this._btnDM.Text = "设置";
            this._btnDM.UseVisualStyleBackColor = true;
            this._btnDM.Click += new System.EventHandler(this._btnDM_Click);
            // 
            // _lblDL
            // 
            this._lblDL.Location = new System.Drawing.Point(17, 112);
            this._lblDL.Name = "_lblDL";
            this._lblDL.Size = new System.Drawing.Size(111, 14);
            this._lblDL.TabIndex = 12;
            this._lblDL.Text = "传感器停止 [0-200] mm";
            // 
            // _tbDL
            // 
            this._tbDL.Location = new System.Drawing.Point(137, 110);
            this._tbDL.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._tbDL.Name = "_tbDL";
            this._tbDL.Size = new System.Drawing.Size(78, 21);
            this._tbDL.TabIndex = 13;
            // 
            // _btnDL
            // 
            this._btnDL.Location = new System.Drawing.Point(223, 109);
            this._btnDL.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._btnDL.Name = "_btnDL";
            this._btnDL.Size = new System.Drawing.Size(51, 18);
            this._btnDL.TabIndex = 14;
            this._btnDL.Text = "设置";
            this._btnDL.UseVisualStyleBackColor = true;
            this._btnDL.Click += new System.EventHandler(this._btnDL_Click);
            // 
            // _lblST
            // 
            this._lblST.Location = new System.Drawing.Point(17, 138);
            this._lblST.Name = "_lblST";
            this._lblST.Size = new System.Drawing.Size(111, 14);
            this._lblST.TabIndex = 15;
            this._lblST.Text = "打印模式 [0-1]";
            // 
            // _tbST
            // 
            this._tbST.Location = new System.Drawing.Point(137, 136);
            this._tbST.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._tbST.Name = "_tbST";
            this._tbST.Size = new System.Drawing.Size(78, 21);
            this._tbST.TabIndex = 16;
            // 
            // _btnST
            // 
            this._btnST.Location = new System.Drawing.Point(223, 135);
            this._btnST.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._btnST.Name = "_btnST";
            this._btnST.Size = new System.Drawing.Size(51, 18);
            this._btnST.TabIndex = 17;
            this._btnST.Text = "设置";
            this._btnST.UseVisualStyleBackColor = true;
            this._btnST.Click += new System.EventHandler(this._btnST_Click);
            // 
            // _lblCD
            // 
            this._lblCD.Location = new System.Drawing.Point(17, 163);
            this._lblCD.Name = "_lblCD";
            this._lblCD.Size = new System.Drawing.Size(111, 14);
            this._lblCD.TabIndex = 18;
            this._lblCD.Text = "标签偏移 [-100~100] mm";
            // 
            // _tbCD
            // 
            this._tbCD.Location = new System.Drawing.Point(137, 161);
            this._tbCD.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._tbCD.Name = "_tbCD";
            this._tbCD.Size = new System.Drawing.Size(78, 21);
            this._tbCD.TabIndex = 19;
            // 
            // _btnCD
            // 
            this._btnCD.Location = new System.Drawing.Point(223, 160);
            this._btnCD.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._btnCD.Name = "_btnCD";
            this._btnCD.Size = new System.Drawing.Size(51, 18);
            this._btnCD.TabIndex = 20;
            this._btnCD.Text = "设置";
            this._btnCD.UseVisualStyleBackColor = true;
            this._btnCD.Click += new System.EventHandler(this._btnCD_Click);
            // 
            // _lblOD
            // 
            this._lblOD.Location = new System.Drawing.Point(17, 188);
            this._lblOD.Name = "_lblOD";
            this._lblOD.Size = new System.Drawing.Size(111, 14);
            this._lblOD.TabIndex = 21;
            this._lblOD.Text = "传感器偏移 [0-200] mm";
            // 
            // _tbOD
            // 
            this._tbOD.Location = new System.Drawing.Point(137, 186);
            this._tbOD.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._tbOD.Name = "_tbOD";
            this._tbOD.Size = new System.Drawing.Size(78, 21);
            this._tbOD.TabIndex = 22;
            // 
            // _btnOD
            // 
            this._btnOD.Location = new System.Drawing.Point(223, 186);
            this._btnOD.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._btnOD.Name = "_btnOD";
            this._btnOD.Size = new System.Drawing.Size(51, 18);
            this._btnOD.TabIndex = 23;
            this._btnOD.Text = "设置";
            this._btnOD.UseVisualStyleBackColor = true;
            this._btnOD.Click += new System.EventHandler(this._btnOD_Click);
            // 
            // _lblAG
            // 
            this._lblAG.Location = new System.Drawing.Point(17, 214);
            this._lblAG.Name = "_lblAG";
            this._lblAG.Size = new System.Drawing.Size(111, 14);
            this._lblAG.TabIndex = 24;
            this._lblAG.Text = "自动间隙 [0-200] mm";
            // 
            // _tbAG
            // 
            this._tbAG.Location = new System.Drawing.Point(137, 212);
            this._tbAG.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._tbAG.Name = "_tbAG";
            this._tbAG.Size = new System.Drawing.Size(78, 21);
            this._tbAG.TabIndex = 25;
            // 
            // _btnAG
            // 
            this._btnAG.Location = new System.Drawing.Point(223, 211);
            this._btnAG.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._btnAG.Name = "_btnAG";
            this._btnAG.Size = new System.Drawing.Size(51, 18);
            this._btnAG.TabIndex = 26;
            this._btnAG.Text = "设置";
            this._btnAG.UseVisualStyleBackColor = true;
            this._btnAG.Click += new System.EventHandler(this._btnAG_Click);
            // 
            // _lblDR
            // 
            this._lblDR.Location = new System.Drawing.Point(17, 239);
            this._lblDR.Name = "_lblDR";
            this._lblDR.Size = new System.Drawing.Size(111, 14);
            this._lblDR.TabIndex = 27;
            this._lblDR.Text = "碳带距离 [0-200] mm";
            // 
            // _tbDR
            // 
            this._tbDR.Location = new System.Drawing.Point(137, 237);
            this._tbDR.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._tbDR.Name = "_tbDR";
            this._tbDR.Size = new System.Drawing.Size(78, 21);
            this._tbDR.TabIndex = 28;
            // 
            // _btnDR
            // 
            this._btnDR.Location = new System.Drawing.Point(223, 236);
            this._btnDR.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._btnDR.Name = "_btnDR";
            this._btnDR.Size = new System.Drawing.Size(51, 18);
            this._btnDR.TabIndex = 29;
            this._btnDR.Text = "设置";
            this._btnDR.UseVisualStyleBackColor = true;
            this._btnDR.Click += new System.EventHandler(this._btnDR_Click);
            // 
            // _lblOS
            // 
            this._lblOS.Location = new System.Drawing.Point(17, 265);
            this._lblOS.Name = "_lblOS";
            this._lblOS.Size = new System.Drawing.Size(111, 14);
            this._lblOS.TabIndex = 30;
            this._lblOS.Text = "固定打印速度 [1-8] 级";
            // 
            // _tbOS
            // 
            this._tbOS.Location = new System.Drawing.Point(137, 263);
            this._tbOS.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._tbOS.Name = "_tbOS";
            this._tbOS.Size = new System.Drawing.Size(78, 21);
            this._tbOS.TabIndex = 31;
            // 
            // _btnOS
            // 
            this._btnOS.Location = new System.Drawing.Point(223, 262);
            this._btnOS.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._btnOS.Name = "_btnOS";
            this._btnOS.Size = new System.Drawing.Size(51, 18);
            this._btnOS.TabIndex = 32;
            this._btnOS.Text = "设置";
            this._btnOS.UseVisualStyleBackColor = true;
            this._btnOS.Click += new System.EventHandler(this._btnOS_Click);
            // 
            // _lblSP
            // 
            this._lblSP.Location = new System.Drawing.Point(17, 290);
            this._lblSP.Name = "_lblSP";
            this._lblSP.Size = new System.Drawing.Size(111, 14);
            this._lblSP.TabIndex = 33;
            this._lblSP.Text = "撕纸位置 [0-200] mm";
            // 
            // _tbSP
            // 
            this._tbSP.Location = new System.Drawing.Point(137, 288);
            this._tbSP.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._tbSP.Name = "_tbSP";
            this._tbSP.Size = new System.Drawing.Size(78, 21);
            this._tbSP.TabIndex = 34;
            // 
            // _btnSP
            // 
            this._btnSP.Location = new System.Drawing.Point(223, 287);
            this._btnSP.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._btnSP.Name = "_btnSP";
            this._btnSP.Size = new System.Drawing.Size(51, 18);
            this._btnSP.TabIndex = 35;
            this._btnSP.Text = "设置";
            this._btnSP.UseVisualStyleBackColor = true;
            this._btnSP.Click += new System.EventHandler(this._btnSP_Click);
            // 
            // _lblOT
            // 
            this._lblOT.Location = new System.Drawing.Point(17, 316);
            this._lblOT.Name = "_lblOT";
            this._lblOT.Size = new System.Drawing.Size(111, 14);
            this._lblOT.TabIndex = 36;
            this._lblOT.Text = "扩展参数 [0-200]";
            // 
            // _tbOT
            // 
            this._tbOT.Location = new System.Drawing.Point(137, 313);
            this._tbOT.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._tbOT.Name = "_tbOT";
            this._tbOT.Size = new System.Drawing.Size(78, 21);
            this._tbOT.TabIndex = 37;
            // 
            // _btnOT
            // 
            this._btnOT.Location = new System.Drawing.Point(223, 313);
            this._btnOT.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._btnOT.Name = "_btnOT";
            this._btnOT.Size = new System.Drawing.Size(51, 18);
            this._btnOT.TabIndex = 38;
            this._btnOT.Text = "设置";
            this._btnOT.UseVisualStyleBackColor = true;
            this._btnOT.Click += new System.EventHandler(this._btnOT_Click);
            // 
            // bInit
            // 
            this.bInit.Location = new System.Drawing.Point(17, 342);
            this.bInit.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.bInit.Name = "bInit";
            this.bInit.Size = new System.Drawing.Size(77, 20);
            this.bInit.TabIndex = 0;
            this.bInit.Text = "初始化";
            this.bInit.UseVisualStyleBackColor = true;
            this.bInit.Click += new System.EventHandler(this._bInit_Click);
            // 
            // bRead
            // 
            this.bRead.Location = new System.Drawing.Point(103, 342);
            this.bRead.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.bRead.Name = "bRead";
            this.bRead.Size = new System.Drawing.Size(77, 20);
            this.bRead.TabIndex = 1;
            this.bRead.Text = "读取参数";
            this.bRead.UseVisualStyleBackColor = true;
            this.bRead.Click += new System.EventHandler(this._bRead_Click);
            // 
            // lbCustom
            // 
            this.lbCustom.Location = new System.Drawing.Point(17, 371);
            this.lbCustom.Name = "lbCustom";
            this.lbCustom.Size = new System.Drawing.Size(77, 14);
            this.lbCustom.TabIndex = 2;
            this.lbCustom.Text = "自定义命令：";
            // 
            // _txtCustom
            // 
            this._txtCustom.Location = new System.Drawing.Point(94, 368);
            this._txtCustom.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._txtCustom.Name = "_txtCustom";
            this._txtCustom.Size = new System.Drawing.Size(223, 21);
            this._txtCustom.TabIndex = 3;
            // 
            // bSend
            // 
            this.bSend.Location = new System.Drawing.Point(326, 368);
            this.bSend.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.bSend.Name = "bSend";
            this.bSend.Size = new System.Drawing.Size(60, 18);
            this.bSend.TabIndex = 4;
            this.bSend.Text = "发送";
            this.bSend.UseVisualStyleBackColor = true;
            this.bSend.Click += new System.EventHandler(this._bSend_Click);
            // 
            // _tabCmd
            // 
            this._tabCmd.BackColor = System.Drawing.Color.White;
            this._tabCmd.Controls.Add(this.lbTip);
            this._tabCmd.Controls.Add(this._txtCmd);
            this._tabCmd.Controls.Add(this.btnSend);
            this._tabCmd.Controls.Add(this.lbTip2);
            this._tabCmd.Location = new System.Drawing.Point(4, 22);
            this._tabCmd.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._tabCmd.Name = "_tabCmd";
            this._tabCmd.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._tabCmd.Size = new System.Drawing.Size(421, 398);
            this._tabCmd.TabIndex = 1;
            this._tabCmd.Text = "命令";
            // 
            // lbTip
            // 
            this.lbTip.Location = new System.Drawing.Point(17, 11);
            this.lbTip.Name = "lbTip";
            this.lbTip.Size = new System.Drawing.Size(377, 14);
            this.lbTip.TabIndex = 0;
            this.lbTip.Text = "在此输入 ZPL / ZM 系列命令，每行一条，将逐行发送到打印机：";
            // 
            // _txtCmd
            // 
            this._txtCmd.AcceptsReturn = true;
            this._txtCmd.Font = new System.Drawing.Font("Consolas", 10F);
            this._txtCmd.Location = new System.Drawing.Point(17, 31);
            this._txtCmd.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._txtCmd.Multiline = true;
            this._txtCmd.Name = "_txtCmd";
            this._txtCmd.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this._txtCmd.Size = new System.Drawing.Size(378, 213);
            this._txtCmd.TabIndex = 1;
            this._txtCmd.Text = "N\r\nI8,1,001\r\nS4\r\nH8\r\nq600\r\nQ300,16\r\nW1,1\r\n";
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(309, 251);
            this.btnSend.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(86, 21);
            this.btnSend.TabIndex = 2;
            this.btnSend.Text = "发送全部";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this._btnSend_Click);
            // 
            // lbTip2
            // 
            this.lbTip2.ForeColor = System.Drawing.Color.Gray;
            this.lbTip2.Location = new System.Drawing.Point(17, 256);
            this.lbTip2.Name = "lbTip2";
            this.lbTip2.Size = new System.Drawing.Size(257, 14);
            this.lbTip2.TabIndex = 3;
            this.lbTip2.Text = "发送时自动为每条命令补充 \\r\\n 结尾。";
            // 
            // _tabAdv
            // 
            this._tabAdv.BackColor = System.Drawing.Color.White;
            this._tabAdv.Controls.Add(this._lblKey0);
            this._tabAdv.Controls.Add(this._lblRO0);
            this._tabAdv.Controls.Add(this._lblKey1);
            this._tabAdv.Controls.Add(this._lblRO1);
            this._tabAdv.Controls.Add(this._lblKey2);
            this._tabAdv.Controls.Add(this._lblRO2);
            this._tabAdv.Controls.Add(this._lblKey3);
            this._tabAdv.Controls.Add(this._lblRO3);
            this._tabAdv.Controls.Add(this._lblKey4);
            this._tabAdv.Controls.Add(this._lblRO4);
            this._tabAdv.Controls.Add(this.btnSave);
            this._tabAdv.Controls.Add(this.lbTip3);
            this._tabAdv.Location = new System.Drawing.Point(4, 22);
            this._tabAdv.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._tabAdv.Name = "_tabAdv";
            this._tabAdv.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._tabAdv.Size = new System.Drawing.Size(421, 398);
            this._tabAdv.TabIndex = 2;
            this._tabAdv.Text = "高级";
            // 
            // _lblKey0
            // 
            this._lblKey0.Location = new System.Drawing.Point(26, 16);
            this._lblKey0.Name = "_lblKey0";
            this._lblKey0.Size = new System.Drawing.Size(86, 14);
            this._lblKey0.TabIndex = 2;
            this._lblKey0.Text = "打印机目标：";
            this._lblKey0.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lblRO0
            // 
            this._lblRO0.Location = new System.Drawing.Point(129, 16);
            this._lblRO0.Name = "_lblRO0";
            this._lblRO0.Size = new System.Drawing.Size(240, 14);
            this._lblRO0.TabIndex = 3;
            this._lblRO0.Text = "未选择";
            // 
            // _lblKey1
            // 
            this._lblKey1.Location = new System.Drawing.Point(26, 39);
            this._lblKey1.Name = "_lblKey1";
            this._lblKey1.Size = new System.Drawing.Size(86, 14);
            this._lblKey1.TabIndex = 4;
            this._lblKey1.Text = "打印模式：";
            this._lblKey1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lblRO1
            // 
            this._lblRO1.Location = new System.Drawing.Point(129, 39);
            this._lblRO1.Name = "_lblRO1";
            this._lblRO1.Size = new System.Drawing.Size(240, 14);
            this._lblRO1.TabIndex = 5;
            this._lblRO1.Text = "驱动打印";
            // 
            // _lblKey2
            // 
            this._lblKey2.Location = new System.Drawing.Point(26, 61);
            this._lblKey2.Name = "_lblKey2";
            this._lblKey2.Size = new System.Drawing.Size(86, 14);
            this._lblKey2.TabIndex = 6;
            this._lblKey2.Text = "分辨率：";
            this._lblKey2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lblRO2
            // 
            this._lblRO2.Location = new System.Drawing.Point(129, 61);
            this._lblRO2.Name = "_lblRO2";
            this._lblRO2.Size = new System.Drawing.Size(240, 14);
            this._lblRO2.TabIndex = 7;
            this._lblRO2.Text = "203 dpi";
            // 
            // _lblKey3
            // 
            this._lblKey3.Location = new System.Drawing.Point(26, 84);
            this._lblKey3.Name = "_lblKey3";
            this._lblKey3.Size = new System.Drawing.Size(86, 14);
            this._lblKey3.TabIndex = 8;
            this._lblKey3.Text = "速度：";
            this._lblKey3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lblRO3
            // 
            this._lblRO3.Location = new System.Drawing.Point(129, 84);
            this._lblRO3.Name = "_lblRO3";
            this._lblRO3.Size = new System.Drawing.Size(240, 14);
            this._lblRO3.TabIndex = 9;
            this._lblRO3.Text = "4";
            // 
            // _lblKey4
            // 
            this._lblKey4.Location = new System.Drawing.Point(26, 107);
            this._lblKey4.Name = "_lblKey4";
            this._lblKey4.Size = new System.Drawing.Size(86, 14);
            this._lblKey4.TabIndex = 10;
            this._lblKey4.Text = "浓度：";
            this._lblKey4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lblRO4
            // 
            this._lblRO4.Location = new System.Drawing.Point(129, 107);
            this._lblRO4.Name = "_lblRO4";
            this._lblRO4.Size = new System.Drawing.Size(240, 14);
            this._lblRO4.TabIndex = 11;
            this._lblRO4.Text = "8";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(257, 133);
            this.btnSave.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(103, 21);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "保存参数";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this._btnSave_Click);
            // 
            // lbTip3
            // 
            this.lbTip3.ForeColor = System.Drawing.Color.Gray;
            this.lbTip3.Location = new System.Drawing.Point(26, 162);
            this.lbTip3.Name = "lbTip3";
            this.lbTip3.Size = new System.Drawing.Size(360, 28);
            this.lbTip3.TabIndex = 1;
            this.lbTip3.Text = "只读参数显示当前打印机连接信息。保存参数将当前高级设置写入配置文件。";
            // 
            // bottom
            // 
            this.bottom.Controls.Add(this.btnClose);
            this.bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottom.Location = new System.Drawing.Point(0, 424);
            this.bottom.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.bottom.Name = "bottom";
            this.bottom.Size = new System.Drawing.Size(429, 31);
            this.bottom.TabIndex = 1;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(326, 5);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(86, 21);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // PrinterSettingAdvancedForm
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(429, 455);
            this.Controls.Add(this.tabs);
            this.Controls.Add(this.bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrinterSettingAdvancedForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "打印机高级设置";
            this.tabs.ResumeLayout(false);
            this._tabParam.ResumeLayout(false);
            this._tabParam.PerformLayout();
            this._tabCmd.ResumeLayout(false);
            this._tabCmd.PerformLayout();
            this._tabAdv.ResumeLayout(false);
            this.bottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region 设计器布局控件

        // 窗口根布局
        private System.Windows.Forms.TabControl tabs;
        private System.Windows.Forms.TabPage _tabParam;

        // 参数设置页：出纸距离 / 打印头距离 / 打印浓度 / 传感器距离 / 传感器停止
        private System.Windows.Forms.Label _lblFD;
        /// <summary>
        /// Adding a parameter needs a box here, an entry in InitValueBoxes, _cmds and _names, and a
        /// handler using the next index.
        /// </summary>
        private System.Windows.Forms.TextBox _tbFD;
        private System.Windows.Forms.Button _btnFD;

        private System.Windows.Forms.Label _lblPD;
        private System.Windows.Forms.TextBox _tbPD;
        private System.Windows.Forms.Button _btnPD;

        private System.Windows.Forms.Label _lblSD;
        private System.Windows.Forms.TextBox _tbSD;
        private System.Windows.Forms.Button _btnSD;

        private System.Windows.Forms.Label _lblDM;
        private System.Windows.Forms.TextBox _tbDM;
        private System.Windows.Forms.Button _btnDM;

        private System.Windows.Forms.Label _lblDL;
        private System.Windows.Forms.TextBox _tbDL;
        private System.Windows.Forms.Button _btnDL;

        // 参数设置页：打印模式 / 标签偏移 / 传感器偏移 / 自动间隙 / 碳带距离
        private System.Windows.Forms.Label _lblST;
        private System.Windows.Forms.TextBox _tbST;
        private System.Windows.Forms.Button _btnST;

        private System.Windows.Forms.Label _lblCD;
        private System.Windows.Forms.TextBox _tbCD;
        private System.Windows.Forms.Button _btnCD;

        private System.Windows.Forms.Label _lblOD;
        private System.Windows.Forms.TextBox _tbOD;
        private System.Windows.Forms.Button _btnOD;

        private System.Windows.Forms.Label _lblAG;
        private System.Windows.Forms.TextBox _tbAG;
        private System.Windows.Forms.Button _btnAG;

        private System.Windows.Forms.Label _lblDR;
        private System.Windows.Forms.TextBox _tbDR;
        private System.Windows.Forms.Button _btnDR;

        // 参数设置页：固定打印速度 / 撕纸位置 / 扩展参数
        private System.Windows.Forms.Label _lblOS;
        private System.Windows.Forms.TextBox _tbOS;
        private System.Windows.Forms.Button _btnOS;

        private System.Windows.Forms.Label _lblSP;
        private System.Windows.Forms.TextBox _tbSP;
        private System.Windows.Forms.Button _btnSP;

        private System.Windows.Forms.Label _lblOT;
        private System.Windows.Forms.TextBox _tbOT;
        private System.Windows.Forms.Button _btnOT;

        // 参数设置页：初始化 / 读取参数 / 自定义指令
        private System.Windows.Forms.Button bInit;
        private System.Windows.Forms.Button bRead;
        private System.Windows.Forms.Label lbCustom;
        private System.Windows.Forms.TextBox _txtCustom;
        private System.Windows.Forms.Button bSend;

        // 命令页
        private System.Windows.Forms.TabPage _tabCmd;
        private System.Windows.Forms.Label lbTip;
        /// <summary>
        /// Multiline box read line by line by SendCmdText; its preset text comes from
        /// InitializeComponent.
        /// </summary>
        private System.Windows.Forms.TextBox _txtCmd;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.Label lbTip2;

        // 高级页：打印机目标 / 打印模式 / 分辨率 / 速度 / 浓度（均为只读）
        private System.Windows.Forms.TabPage _tabAdv;
        private System.Windows.Forms.Label _lblKey0;
        /// <summary>
        /// _lblRO0 through _lblRO4 receive LoadReadOnly's values in this order. Their designer
        /// texts remain only while the form is in the designer.
        /// </summary>
        private System.Windows.Forms.Label _lblRO0;
        private System.Windows.Forms.Label _lblKey1;
        private System.Windows.Forms.Label _lblRO1;
        private System.Windows.Forms.Label _lblKey2;
        private System.Windows.Forms.Label _lblRO2;
        private System.Windows.Forms.Label _lblKey3;
        private System.Windows.Forms.Label _lblRO3;
        private System.Windows.Forms.Label _lblKey4;
        private System.Windows.Forms.Label _lblRO4;

        // 保存按钮（高级页）
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label lbTip3;

        // 底部
        private System.Windows.Forms.Panel bottom;
        /// <summary>
        /// Has no click handler; it closes the dialog through its DialogResult.
        /// </summary>
        private System.Windows.Forms.Button btnClose;

        #endregion
        // =======================================================================
    }
}
