/*
 * Provides a dialog for checking a label printer's sensors through a host settings form, which
 * supplies the connection instead of the dialog opening its own. The constructor builds all
 * controls in code, with each caption picked by LangService.T. A live query sends the combo box
 * text through the host's QueryPrinter and puts the reply, plus a hex dump for short replies, at
 * the top of a read-only log. The self-test button asks TsplCommands for a protocol-specific
 * command and sends it through the host without reading anything back.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace SelvaLia
{
    [System.ComponentModel.DesignerCategory("Form")]
    public class SensorCheckForm : Form
    {
        /// <summary>
        /// The host supplies the transport (QueryPrinter, SendCommandText) and also the protocol
        /// for the self-test, which is read from the host on each click rather than taken from the
        /// constructor argument.
        /// </summary>
        private readonly PrinterSettingForm _host;   // 借其连接发命令
        private ComboBox _cboCmd;
        private TextBox _txtResult;
        private Button _btnQuery, _btnSelfTest, _btnClose;
        private Label _lblTarget;

        /// <summary>
        /// The protocol, target and mode are used only to fill the header label: mode 1 shows
        /// No-Driver, mode 2 shows NET, and any other value shows Driver.
        /// </summary>
        public SensorCheckForm(PrinterSettingForm host, PrinterProtocol protocol,
                               string target, int mode)
        {
            _host = host;
            BuildUi(protocol, target, mode);
            Icon = AppIcons.Logo;
        }

        private void BuildUi(PrinterProtocol protocol, string target, int mode)
        {
            Text = LangService.T("传感器状态检测", "感測器狀態檢測", "Sensor Check");
            Font = new Font("Microsoft YaHei UI", 9f);
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(520, 460);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;

            _lblTarget = new Label
            {
                Text = LangService.T("目标：", "目標：", "Target: ") + target + "   |   " +
                       LangService.T("协议：", "協定：", "Protocol: ") +
                       TsplCommands.ProtocolDisplayName(protocol) + "   |   " +
                       (mode == 1 ? LangService.T("无驱动", "無驅動", "No-Driver")
                        : mode == 2 ? "NET" : LangService.T("驱动", "驅動", "Driver"))
            };
            _lblTarget.SetBounds(16, 12, 488, 22);

            var grpQuery = new GroupBox { Text = LangService.T("实时检测", "即時檢測", "Live Query") };
            grpQuery.SetBounds(16, 44, 488, 60);
            var lblCmdLabel = new Label { Text = LangService.T("查询指令：", "查詢指令：", "Query: ") };
            lblCmdLabel.SetBounds(14, 24, 80, 22);
            // The DropDown style lets the user type a command that is not in the list, and DoQuery
            // reads Text, so typed and picked commands are handled the same way.
            _cboCmd = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown };
            _cboCmd.Items.AddRange(new object[] { "SENSORCHECK\r\n", "PS\r\n", "GAPDETECT\r\n", "^XA^HZ^XZ\r\n" });
            _cboCmd.SelectedIndex = 0;
            _cboCmd.SetBounds(98, 22, 250, 24);
            _btnQuery = new Button { Text = LangService.T("发送并读取", "傳送並讀取", "Send & Read") };
            _btnQuery.SetBounds(360, 21, 110, 28);
            _btnQuery.Click += delegate { DoQuery(); };

            var grpResult = new GroupBox { Text = LangService.T("返回数据", "回傳資料", "Response") };
            grpResult.SetBounds(16, 110, 488, 220);
            _txtResult = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                Font = new Font("Consolas", 9f),
                Text = ""
            };
            _txtResult.SetBounds(14, 20, 458, 190);

            var grpSelf = new GroupBox { Text = LangService.T("自检页（可靠路径）", "自檢頁（可靠路徑）", "Self Test (reliable)") };
            grpSelf.SetBounds(16, 336, 488, 78);
            var lblHint = new Label
            {
                Text = LangService.T(
                    "打印机自检页会打印间隙/黑标/碳带等传感器读数。CT2130 TSPL 无标准实时读回指令，读不到时请打印自检页查看。",
                    "印表機自檢頁會列印間隙/黑標/碳帶等感測器讀數。CT2130 TSPL 無標準即時讀回指令，讀不到時請列印自檢頁檢視。",
                    "The self-test page prints gap/mark/ribbon sensor readings. CT2130 TSPL has no standard live read-back; if timeout, print the self-test page.")
            };
            lblHint.SetBounds(14, 20, 458, 34);
            _btnSelfTest = new Button
            {
                Text = LangService.T("打印自检页 (SELFTEST)", "列印自檢頁 (SELFTEST)", "Print Self Test (SELFTEST)")
            };
            _btnSelfTest.SetBounds(150, 58, 220, 28);
            _btnSelfTest.Click += delegate
            {
                string cmd = TsplCommands.SelfTestCmd(_host.CurrentProtocol);
                // A null command from SelfTestCmd is treated like a failed send, so nothing is
                // sent and the failure line is logged; both outcomes are appended at the end of
                // the log, while query results go on top.
                if (cmd != null && _host.SendCommandText(cmd))
                    _txtResult.AppendText(Environment.NewLine + ">>> SELFTEST sent\r\n");
                else _txtResult.AppendText(Environment.NewLine + ">>> " +
                    LangService.T("自检指令发送失败", "自檢指令傳送失敗", "Self-test send failed") + "\r\n");
            };

            _btnClose = new Button { Text = LangService.T("关闭", "關閉", "Close") };
            _btnClose.SetBounds(420, 424, 84, 28);
            _btnClose.Click += delegate { Close(); };
            // Setting CancelButton makes the Esc key close the dialog through the same button.
            CancelButton = _btnClose;

            Controls.Add(_lblTarget);
            Controls.Add(grpQuery);
            grpQuery.Controls.Add(_cboCmd); grpQuery.Controls.Add(lblCmdLabel); grpQuery.Controls.Add(_btnQuery);
            Controls.Add(grpResult);
            grpResult.Controls.Add(_txtResult);
            Controls.Add(grpSelf);
            grpSelf.Controls.Add(lblHint);
            grpSelf.Controls.Add(_btnSelfTest);
            Controls.Add(_btnClose);
        }

        private void DoQuery()
        {
            string cmd = _cboCmd.Text;
            // Empty text sends nothing; otherwise a missing CRLF terminator is added, so typing PS
            // sends "PS\r\n".
            if (cmd.Length == 0) return;
            if (!cmd.EndsWith("\r\n")) cmd += "\r\n";
            string resp;
            // Any exception from the host becomes an "Error:" string, so it takes the same branch
            // below as an error reply.
            try { resp = _host.QueryPrinter(cmd); }
            catch (Exception ex) { resp = "Error:" + ex.Message; }

            StringBuilder sb = new StringBuilder();
            // CRLF is replaced by a space so the echoed command stays on one line, e.g.
            // "SENSORCHECK\r\n" shows as ">>> SENSORCHECK ".
            sb.Append(">>> ").Append(cmd.Replace("\r\n", " ")).Append(Environment.NewLine);
            if (resp == null || resp.Length == 0)
            {
                sb.Append(LangService.T("（无返回）打印机未响应。", "（無回傳）印表機未回應。",
                                        "(no response) Printer did not reply.")).Append(Environment.NewLine);
            }
            else if (resp.StartsWith("Error", StringComparison.OrdinalIgnoreCase))
            {
                // This branch handles replies starting with "Error" in any letter case, whether
                // they came from the host or from the catch above, and adds the self-test hint
                // after them.
                sb.Append(resp).Append(Environment.NewLine);
                sb.Append(LangService.T(
                    "提示：CT2130 TSPL 无标准实时读回指令，若固件不支持请用“打印自检页”查看传感器读数。",
                    "提示：CT2130 TSPL 無標準即時讀回指令，若韌體不支援請用「列印自檢頁」檢視感測器讀數。",
                    "Note: CT2130 TSPL has no standard live read-back. If unsupported, use 'Print Self Test'."))
                    .Append(Environment.NewLine);
            }
            else
            {
                sb.Append(resp).Append(Environment.NewLine);
                // The dump shows the reply string re-encoded as UTF-8, only when that takes at
                // most 256 bytes; a reply of "OK" gives "HEX: 4F 4B ".
                byte[] raw = System.Text.Encoding.UTF8.GetBytes(resp);
                if (raw.Length <= 256)
                {
                    sb.Append("HEX: ");
                    for (int i = 0; i < raw.Length; i++) sb.Append(raw[i].ToString("X2")).Append(' ');
                    sb.Append(Environment.NewLine);
                }
            }
            // The new block is placed before the existing text, so the newest result appears at
            // the top of the log.
            _txtResult.Text = sb.ToString() + _txtResult.Text;   // 新结果置顶
        }
    }
}
