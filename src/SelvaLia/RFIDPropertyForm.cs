/*
 * Edits the RFID settings of a LabelObject in a modal dialog and can also send RFID read and write
 * commands straight to a printer or encoder. LoadFromObject copies the object's fields into the
 * tab controls, and ApplyToObject copies them back only when OK is clicked. The HF, UHF, Encode
 * and Detect tabs build text commands from the current control values. They send these through
 * SendReadCmd or SendCmdOnly, which use ResolveTarget to choose between a network address and a
 * no-driver device path. Detect repeats a read several times, shows the log, and can save it to a
 * file and POST it to a URL.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Net;

namespace SelvaLia
{
	public class RFIDPropertyForm : Form
	{
		#region 控件声明
		private TabControl	tc;
		private TabPage		_tabHF, _tabUHF, _tabEnc, _tabDetect, _tabSim;

		// HF
		private GroupBox	g1HF; NumericUpDown _udHFPower, _udHFStep, _udHFStop;
		private CheckBox	_chkHFArea;
		private TextBox		_txtHFAreaValue;
		private GroupBox	g2HF; ComboBox _cmbHFLabelType; NumericUpDown _udHFStartBlock, _udHFModPower;
		private CheckBox	_chkHFLock, _chkHFVerify;
		private Button		btnHFRead, btnHFWrite;
		private TextBox		_txtHFResult;

		// UHF
		private GroupBox	g1UHF; ComboBox _cmbUHFArea; NumericUpDown _udUHFPower, _udUHFStep;
		private GroupBox	g2UHF; CheckBox _chkUhfTid, _chkUhfEpc, _chkUhfUser, _chkUhfSec;
		private GroupBox	g3UHF; TextBox _txtGJbReadPwd; Label _lblReadPwd; CheckBox _chkGJbReset;
		private TextBox		_txtGJbOldWrite; Label _lblOldWrite; TextBox _txtGJbNewWrite; Label _lblNewWrite;
		private GroupBox	g4UHF; ComboBox _cmbGjbEpc, _cmbGjbUser;
		private Button		btnUHFRead, btnUHFWrite;
		private TextBox		_txtUHFResult;

		// Encode
		private GroupBox	g1Enc; ComboBox _cmbEncType; TextBox _txtEncBlock; Label _lblDataBlock;
		private ComboBox	_cmbEncDataType, _cmbEncText; NumericUpDown _udEncRetry;
		/// <summary>
		/// Second copies of the HF encoding controls for the Encode tab. LoadFromObject fills both
		/// sets from the same fields, but ApplyToObject reads only these copies.
		/// </summary>
		private GroupBox	g2Enc; NumericUpDown _udHFStartBlock2, _udHFModPower2; CheckBox _chkHFLock2, _chkHFVerify2; ComboBox _cmbHFLabelType2;
		private GroupBox	g3Enc; TextBox _txtAccNew, _txtAccOld, _txtKill; Label _lblAccNew, _lblAccOld; CheckBox _chkUseKill;
		private GroupBox	g4Enc; CheckBox _chkAccDb, _chkOldDb, _chkKillDb; ComboBox _cmbAccField, _cmbOldField, _cmbKillField;
		private Button		btnEncWrite, btnEncRead;
		private TextBox		_txtEncResult;

		// Detect / Sim
		private GroupBox	g1Det; ComboBox _cmbReadMode; NumericUpDown _udErrTimes, _udTimeout;
		private TextBox		_txtSaveFile, _txtPostUrl; Label _lblSaveFile, _lblPostUrl;
		private Button		btnStart, btnBrowse;
		private TextBox		_txtDetectResult;
		private GroupBox	g1Sim; CheckBox _chkSim; ComboBox _cmbSimMode; Label _lblSimTip;

		/// <summary>
		/// The communication target typed by the user. When it is not empty it takes priority over
		/// the object's PrinterName.
		/// </summary>
		private GroupBox gTarget; private TextBox _txtTarget;
		private Panel bottom; private Button btnOK, btnCancel;

		// Labels
		private Label		_lblHF1, _lblHF2, _lblHF3, _lblHF4, _lblHF5, _lblHF6;
		private Label		_lblUHF1, _lblUHF2, _lblUHF3, _lblUHF4, _lblUHF5;
		private Label		_lblEnc1, _lblEnc2, _lblEnc3, _lblEnc4, _lblEnc5, _lblEnc6, _lblEnc7;
		private Label		_lblDet1, _lblDet2, _lblDet3;
		private Label		_lblSim1;
		#endregion

		/// <summary>
		/// The object edited in place; the parameterless constructor creates a new one.
		/// </summary>
		private LabelObject _obj;
		/// <summary>
		/// Set to false by each constructor once the initial load is done.
		/// </summary>
		private bool _loading = true;
		private System.ComponentModel.IContainer components = null;

		public RFIDPropertyForm()
		{
			InitializeComponent();
			this.Icon = AppIcons.Logo;
			// In the designer the constructor returns here, so no LabelObject is created and no
			// load runs.
			if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;
			_obj = new LabelObject();
			LoadFromObject();
			_loading = false;
			FormFitHelper.FitToScreen(this);
		}

		/// <summary>
		/// _obj is set before the controls exist, and LoadFromObject runs after them. With a null
		/// obj, the controls keep their designer defaults and ApplyToObject does nothing.
		/// </summary>
		public RFIDPropertyForm(LabelObject obj)
		{
			_obj = obj;
			InitializeComponent();
			this.Icon = AppIcons.Logo;
			LoadFromObject();
			_loading = false;
			FormFitHelper.FitToScreen(this);
		}

		// ================================================================
		// 数据加载 / 保存
		// ================================================================
		private void LoadFromObject()
		{
			// Each number goes through Clamp because setting NumericUpDown.Value outside
			// Minimum..Maximum throws. SelectedIndex must also stay within the item count. For
			// example, an HFmodulepower of 45 shows as 30.
			if (_obj == null) return;

			// HF
			_udHFPower.Value		= Clamp(_obj.HFmodulepower, 0, 30);
			// RFIDDatatype feeds three controls: this step spinner and the UHF one (0..15), and
			// the Encode data-type combo (0..3).
			_udHFStep.Value			= Clamp(_obj.RFIDDatatype, 0, 15);
			_udHFStop.Value			= Clamp(1, 0, 2);
			_chkHFArea.Checked		= _obj.Controlarea15693;
			_txtHFAreaValue.Text	= _obj.Controlvalue15693;
			// A stored value of 1 selects ISO14443A; any other value selects ISO15693.
			_cmbHFLabelType.SelectedIndex = (_obj.HFlabeltype==1)?1:0;
			_udHFStartBlock.Value	= Clamp(_obj.HFstartblock, 0, 4095);
			_udHFModPower.Value		= Clamp(_obj.HFmodulepower, 0, 30);
			_chkHFLock.Checked		= _obj.HFlocklabel;
			_chkHFVerify.Checked	= _obj.HFreadverifylabel;
			_udHFStartBlock2.Value	= Clamp(_obj.HFstartblock, 0, 4095);
			_udHFModPower2.Value	= Clamp(_obj.HFmodulepower, 0, 30);
			_chkHFLock2.Checked		= _obj.HFlocklabel;
			_chkHFVerify2.Checked	= _obj.HFreadverifylabel;
			_cmbHFLabelType2.SelectedIndex = (_obj.HFlabeltype==1)?1:0;

			// UHF
			_cmbUHFArea.SelectedIndex	= 0;
			_udUHFPower.Value			= Clamp(_obj.HFmodulepower, 0, 30);
			_udUHFStep.Value			= Clamp(_obj.RFIDDatatype, 0, 15);
			_chkUhfTid.Checked			= _obj.RFIDtidcontrol;
			_chkUhfEpc.Checked			= _obj.RFIDepccontrol;
			_chkUhfUser.Checked			= _obj.RFIDuser0control;
			_chkUhfSec.Checked			= _obj.RFIDsecuritycontrol;
			_txtGJbReadPwd.Text			= _obj.RFIDgjbreadpwd;
			_chkGJbReset.Checked		= _obj.RFIDgjbresetreadpwd;
			_txtGJbOldWrite.Text		= _obj.RFIDgjboldwritepwd;
			_txtGJbNewWrite.Text		= _obj.RFIDgjbnewwritepwd;
			_cmbGjbEpc.SelectedIndex	= Clamp(_obj.RFIDgjbepcencode, 0, 3);
			_cmbGjbUser.SelectedIndex	= Clamp(_obj.RFIDgjbuserencode, 0, 3);

			// Encode
			_cmbEncType.SelectedIndex	= (_obj.RFIDEncodertype==2)?1:0;
			_txtEncBlock.Text			= _obj.RFIDDatablock;
			_cmbEncDataType.SelectedIndex = Clamp(_obj.RFIDDatatype, 0, 3);
			_cmbEncText.SelectedIndex	= (_obj.RFIDTextencoding==1)?1:0;
			_udEncRetry.Value			= Clamp(_obj.RFIDerrortimes, 0, 10);
			_txtAccNew.Text				= _obj.RFIDaccessnewpwd;
			_txtAccOld.Text				= _obj.RFIDaccessoldpwd;
			_chkUseKill.Checked			= _obj.RFIDkillpwdcontrol;
			_txtKill.Text				= _obj.RFIDkillpwd;
			_chkAccDb.Checked			= _obj.accesspwdfromdatabase;
			_cmbAccField.Text			= _obj.accesspwdfield;
			_chkOldDb.Checked			= _obj.oldpwdfromdatabase;
			_cmbOldField.Text			= _obj.oldpwdfield;
			_chkKillDb.Checked			= _obj.killpwdfromdatabase;
			_cmbKillField.Text			= _obj.killpwdfield;

			// Detect
			_cmbReadMode.SelectedIndex	= Clamp(_obj.RFIDreadidmode, 0, 2);
			// The range 0..100 matches the NumericUpDown default Maximum, since
			// InitializeComponent sets none for this spinner.
			_udErrTimes.Value			= Clamp(_obj.RFIDerrortimes, 0, 100);
			// A timeout of zero or less becomes 3000 before clamping. Examples: 0 gives 3000, 50
			// gives 100, 90000 gives 60000.
			_udTimeout.Value			= Clamp(_obj.RFIDtimeout<=0?3000:_obj.RFIDtimeout, 100, 60000);
			_txtSaveFile.Text			= _obj.RFIDsavefile;
			_txtPostUrl.Text			= _obj.RFIDposturl;

			// Sim
			_chkSim.Checked				= _obj.RFIDsimulation;
			_cmbSimMode.SelectedIndex	= Clamp(_obj.RFIDsimmode, 0, 2);

			// Target
			_txtTarget.Text				= _obj.PrinterName ?? "";
		}

		private void ApplyToObject()
		{
			if (_obj == null) return;

			// The HF values come from the Encode-tab copies, so edits to the matching controls on
			// the HF tab are not written back.
			_obj.HFmodulepower				= (int)_udHFModPower2.Value;
			_obj.RFIDDatatype				= (int)_udHFStep.Value;
			_obj.Controlarea15693			= _chkHFArea.Checked;
			_obj.Controlvalue15693			= _txtHFAreaValue.Text;
			_obj.HFlabeltype				= (_cmbHFLabelType2.SelectedIndex==1)?1:0;
			_obj.HFstartblock				= (int)_udHFStartBlock2.Value;
			_obj.HFlocklabel				= _chkHFLock2.Checked;
			_obj.HFreadverifylabel			= _chkHFVerify2.Checked;
			_obj.RFIDtidcontrol				= _chkUhfTid.Checked;
			_obj.RFIDepccontrol				= _chkUhfEpc.Checked;
			_obj.RFIDuser0control			= _chkUhfUser.Checked;
			_obj.RFIDsecuritycontrol		= _chkUhfSec.Checked;
			_obj.RFIDgjbreadpwd				= _txtGJbReadPwd.Text;
			_obj.RFIDgjbresetreadpwd		= _chkGJbReset.Checked;
			_obj.RFIDgjboldwritepwd			= _txtGJbOldWrite.Text;
			_obj.RFIDgjbnewwritepwd			= _txtGJbNewWrite.Text;
			_obj.RFIDgjbepcencode			= _cmbGjbEpc.SelectedIndex;
			_obj.RFIDgjbuserencode			= _cmbGjbUser.SelectedIndex;
			// Index 1 (HF) is stored as 2; index 0 (UHF) is stored as 1.
			_obj.RFIDEncodertype			= (_cmbEncType.SelectedIndex==1)?2:1;
			_obj.RFIDDatablock				= _txtEncBlock.Text;
			_obj.RFIDDatatype				= _cmbEncDataType.SelectedIndex;
			_obj.RFIDTextencoding			= (_cmbEncText.SelectedIndex==1)?1:0;
			_obj.RFIDerrortimes				= (int)_udEncRetry.Value;
			_obj.RFIDaccessnewpwd			= _txtAccNew.Text;
			_obj.RFIDaccessoldpwd			= _txtAccOld.Text;
			_obj.RFIDkillpwdcontrol			= _chkUseKill.Checked;
			_obj.RFIDkillpwd				= _txtKill.Text;
			_obj.accesspwdfromdatabase		= _chkAccDb.Checked;
			_obj.accesspwdfield				= _cmbAccField.Text;
			_obj.oldpwdfromdatabase			= _chkOldDb.Checked;
			_obj.oldpwdfield				= _cmbOldField.Text;
			_obj.killpwdfromdatabase		= _chkKillDb.Checked;
			_obj.killpwdfield				= _cmbKillField.Text;

			_obj.RFIDreadidmode				= _cmbReadMode.SelectedIndex;
			_obj.RFIDtimeout				= (int)_udTimeout.Value;
			_obj.RFIDsavefile				= _txtSaveFile.Text;
			_obj.RFIDposturl				= _txtPostUrl.Text;

			_obj.RFIDsimulation				= _chkSim.Checked;
			_obj.RFIDsimmode				= _cmbSimMode.SelectedIndex;

			// An empty target box leaves PrinterName unchanged, so clearing the box never erases
			// it.
			if (!String.IsNullOrEmpty(_txtTarget.Text))
				_obj.PrinterName			= _txtTarget.Text;
		}

		// ================================================================
		// 通信辅助
		// ================================================================
		private string ResolveTarget()
		{
			// Order of choice: the typed target first, then the object's PrinterName, then "". An
			// empty result makes both send helpers fail.
			if (!String.IsNullOrEmpty(_txtTarget.Text)) return _txtTarget.Text;
			if (_obj != null && !String.IsNullOrEmpty(_obj.PrinterName)) return _obj.PrinterName;
			return "";
		}

		private string SendReadCmd(string cmd, int readSize, int timeoutMs = 5000)
		{
			string target = ResolveTarget();
			if (target.StartsWith("NET:") || target.StartsWith("192.") || target.StartsWith("10.") || target.StartsWith("172."))
			{
				string ip = target.StartsWith("NET:") ? target.Substring(4) : target;
				return PrinterService.ReadDataFromPrinterByNet(ip, cmd, timeoutMs);
			}
			// Errors come back as strings starting with "Error:" rather than as exceptions.
			// Callers choose the result colour from that prefix.
			if (String.IsNullOrEmpty(target))
				return "Error:未指定通信目标。";
			// A device path gets the command first, then the reply is read back.
			if (!PrinterService.SendBytestoPrinterNoDriver(target, System.Text.Encoding.UTF8.GetBytes(cmd), false))
				return "Error:指令发送失败。";
			// Reads at most readSize bytes and waits up to timeoutMs for them.
			return PrinterService.ReadDataFromPrinterNoDriver(target, readSize, timeoutMs);
		}

		/// <summary>
		/// Returns true when the command was handed over. No reply is read back for device paths.
		/// </summary>
		private bool SendCmdOnly(string cmd)
		{
			string target = ResolveTarget();
			if (target.StartsWith("NET:") || target.StartsWith("192.") || target.StartsWith("10.") || target.StartsWith("172."))
			{
				string ip = target.StartsWith("NET:") ? target.Substring(4) : target;
				// TCP: send and ignore response; only a failed connection or send counts as false.
				return !PrinterService.ReadDataFromPrinterByNet(ip, cmd, 3000).StartsWith("Error:");
			}
			if (String.IsNullOrEmpty(target)) return false;
			return PrinterService.SendBytestoPrinterNoDriver(target, System.Text.Encoding.UTF8.GetBytes(cmd), false);
		}

		// ================================================================
		// HF 操作
		// ================================================================
		private void DoHFRead()
		{
			// With area index 0, step 0 and stop 1, this builds "HR0,1,0,0,0,1,1" followed by CR
			// LF.
			string cmd = "HR" + _cmbUHFArea.SelectedIndex + ",1,0," + (int)_udHFStep.Value + ",0,1," + (int)_udHFStop.Value + "\r\n";
			string result = SendReadCmd(cmd, 256);
			_txtHFResult.Text = result;
			_txtHFResult.ForeColor = result.StartsWith("Error:") ? System.Drawing.Color.DarkRed : System.Drawing.Color.DarkGreen;
		}

		private void DoHFWrite()
		{
			// The data-block text is inserted as typed. With area 0, block ABC, step 0 and stop 1,
			// this gives "HW0,1,ABC,0,1,0,1".
			string cmd = "HW" + _cmbUHFArea.SelectedIndex + ",1," + _txtEncBlock.Text + ",0,1," + (int)_udHFStep.Value + "," + (int)_udHFStop.Value + "\r\n";
			bool ok = SendCmdOnly(cmd);
			// Trim drops the trailing CR LF, so the command shows on one line.
			_txtHFResult.Text = (ok ? "已发送写卡指令: " : "写卡指令发送失败: ") + cmd.Trim();
			_txtHFResult.ForeColor = ok ? System.Drawing.Color.DarkGreen : System.Drawing.Color.DarkRed;
		}

		// ================================================================
		// UHF 操作
		// ================================================================
		private void DoUHFRead()
		{
			// Reader type 1 is passed here. The Encode and Detect reads pass 2 for HF.
			string cmd = PrinterService.BuildRFIDReadCmd(1, _cmbUHFArea.SelectedIndex,
				(int)_udUHFPower.Value, (int)_udUHFStep.Value, 1);
			string result = SendReadCmd(cmd, 256);
			_txtUHFResult.Text = result;
			_txtUHFResult.ForeColor = result.StartsWith("Error:") ? System.Drawing.Color.DarkRed : System.Drawing.Color.DarkGreen;
		}

		private void DoUHFWrite()
		{
			// The data block is wrapped in double quotes. With area 0, power 2, step 0 and block
			// ABC, this gives "WD0,1,2,0,"ABC",0,0,0".
			string cmd = "WD" + _cmbUHFArea.SelectedIndex + ",1," + (int)_udUHFPower.Value + "," + (int)_udUHFStep.Value + ",\"" + _txtEncBlock.Text + "\",0,0,0\r\n";
			bool ok = SendCmdOnly(cmd);
			_txtUHFResult.Text = (ok ? "已发送写入指令: " : "写入指令发送失败: ") + cmd.Trim();
			_txtUHFResult.ForeColor = ok ? System.Drawing.Color.DarkGreen : System.Drawing.Color.DarkRed;
		}

		// ================================================================
		// 编码区操作
		// ================================================================
		private void DoEncWrite()
		{
			string cmd;
			bool ok;
			// Sends the same command strings as DoHFWrite and DoUHFWrite, chosen by the encoder
			// combo, and reports to the Encode tab's result box.
			if (_cmbEncType.SelectedIndex == 1) // HF
			{
				cmd = "HW" + _cmbUHFArea.SelectedIndex + ",1," + _txtEncBlock.Text + ",0,1," + (int)_udHFStep.Value + "," + (int)_udHFStop.Value + "\r\n";
				ok = SendCmdOnly(cmd);
				_txtEncResult.Text = ok ? "HF 写入指令已发送" : "HF 写入指令发送失败";
			}
			else // UHF
			{
				cmd = "WD" + _cmbUHFArea.SelectedIndex + ",1," + (int)_udUHFPower.Value + "," + (int)_udUHFStep.Value + ",\"" + _txtEncBlock.Text + "\",0,0,0\r\n";
				ok = SendCmdOnly(cmd);
				_txtEncResult.Text = ok ? "UHF 写入指令已发送" : "UHF 写入指令发送失败";
			}
			_txtEncResult.ForeColor = ok ? System.Drawing.Color.DarkGreen : System.Drawing.Color.DarkRed;
		}

		private void DoEncRead()
		{
			// Type 2 for HF and 1 for UHF, matching the RFIDEncodertype mapping. The step and stop
			// values always come from the HF-tab spinners.
			string cmd = PrinterService.BuildRFIDReadCmd(_cmbEncType.SelectedIndex == 1 ? 2 : 1,
				_cmbUHFArea.SelectedIndex, (int)_udUHFPower.Value, (int)_udHFStep.Value,
				(int)_udHFStop.Value);
			string result = SendReadCmd(cmd, 256);
			_txtEncResult.Text = result;
			_txtEncResult.ForeColor = result.StartsWith("Error:") ? System.Drawing.Color.DarkRed : System.Drawing.Color.DarkGreen;
		}

		// ================================================================
		// 检测操作
		// ================================================================
		private void DoDetect()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			int times = (int)_udErrTimes.Value;
			int timeout = (int)_udTimeout.Value;
			sb.AppendLine("检测开始 模式=" + _cmbReadMode.SelectedItem + " 次数=" + times + " 超时=" + timeout + "ms");

			// With a count of 0, no reads run and the log holds only the header line.
			for (int i = 0; i < times; i++)
			{
				string cmd = PrinterService.BuildRFIDReadCmd(
					_cmbEncType.SelectedIndex == 1 ? 2 : 1,
					0, (int)_udUHFPower.Value,
					(int)_udHFStep.Value, (int)_udHFStop.Value);

				// Every read uses the spinner's timeout instead of the 5000 ms default.
				string result = SendReadCmd(cmd, 256, timeout);
				sb.AppendLine("#" + (i + 1) + ": " + result);
				// The loop runs on the UI thread. DoEvents lets the form repaint between reads.
				// The 200 ms pause comes only between reads, so three reads add two pauses (400
				// ms).
				Application.DoEvents();
				if (i < times - 1)
					Thread.Sleep(200);
			}
			// The log is shown before saving or posting. Any failure below is appended and shown
			// again.
			_txtDetectResult.Text = sb.ToString();

			// 保存到文件
			if (!String.IsNullOrEmpty(_txtSaveFile.Text))
			{
				// The file is overwritten on each run. A write failure is shown on screen.
				try { System.IO.File.WriteAllText(_txtSaveFile.Text, sb.ToString(), System.Text.Encoding.UTF8); }
				catch (Exception ex)
				{
					// If the save fails, its message joins the log, so a later POST also carries
					// it.
					sb.AppendLine("保存失败: " + ex.Message);
					_txtDetectResult.Text = sb.ToString();
				}
			}

			// POST
			if (!String.IsNullOrEmpty(_txtPostUrl.Text))
			{
				// Posts one form field named result whose value is the whole log, URL-escaped and
				// sent as UTF-8. A failure is shown only on screen.
				try
				{
					using (System.Net.WebClient wc = new System.Net.WebClient())
					{
						wc.Encoding = System.Text.Encoding.UTF8;
						wc.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
						wc.UploadString(_txtPostUrl.Text, "POST", "result=" + Uri.EscapeDataString(sb.ToString()));
					}
				}
				catch (Exception ex)
				{
					sb.AppendLine("POST 失败: " + ex.Message);
					_txtDetectResult.Text = sb.ToString();
				}
			}
		}

		// ================================================================
		// 事件处理
		// ================================================================
		private void _btnHFRead_Click(object sender, EventArgs e)	{ DoHFRead(); }
		private void _btnHFWrite_Click(object sender, EventArgs e)	{ DoHFWrite(); }
		private void _btnUHFRead_Click(object sender, EventArgs e)	{ DoUHFRead(); }
		private void _btnUHFWrite_Click(object sender, EventArgs e)	{ DoUHFWrite(); }
		private void _btnEncWrite_Click(object sender, EventArgs e)	{ DoEncWrite(); }
		private void _btnEncRead_Click(object sender, EventArgs e)	{ DoEncRead(); }
		private void _btnStart_Click(object sender, EventArgs e)	{ DoDetect(); }

		/// <summary>
		/// ApplyToObject must run before DialogResult is set, because setting it closes the modal
		/// form.
		/// </summary>
		private void _btnOK_Click(object sender, EventArgs e)
		{
			ApplyToObject();
			DialogResult = DialogResult.OK;
		}

		private void _btnCancel_Click(object sender, EventArgs e)
		{
			// Only the OK button calls ApplyToObject, so the object keeps its values when the
			// dialog is cancelled.
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Only fills in the path. The file is written when detection runs.
		/// </summary>
		private void _btnBrowse_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog d = new SaveFileDialog())
			{
				d.Filter = "文本文件|*.txt";
				if (d.ShowDialog() == DialogResult.OK)
					_txtSaveFile.Text = d.FileName;
			}
		}

		// ================================================================
		// 工具
		// ================================================================
		private static int Clamp(int v, int min, int max)
		{
			// Returns min when v is below it, max when v is above it, and otherwise v. For
			// example, Clamp(-5, 0, 30) gives 0.
			if (v < min) return min;
			if (v > max) return max;
			return v;
		}

		// ================================================================
		// InitializeComponent
		// ================================================================
		protected override void Dispose(bool disposing)
		{
			// Disposes the component container, if one exists, before the base form disposes its
			// controls.
			if (disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the five tabs, the target box and the OK/Cancel panel. Layout is suspended and
		/// each NumericUpDown is put in BeginInit while properties are set, so Value and Maximum
		/// can be assigned in any order. The Maximum values set here are the upper bounds that
		/// LoadFromObject clamps to.
		/// </summary>
		private void InitializeComponent()
		{
			this.tc = new TabControl();
			this._tabHF = new TabPage();
			this.g1HF = new GroupBox();
			this._udHFPower = new NumericUpDown();
			this._udHFStep = new NumericUpDown();
			this._udHFStop = new NumericUpDown();
			this._chkHFArea = new CheckBox();
			this._txtHFAreaValue = new TextBox();
			this._lblHF1 = new Label(); this._lblHF2 = new Label(); this._lblHF3 = new Label();
			this.g2HF = new GroupBox();
			this._cmbHFLabelType = new ComboBox();
			this._udHFStartBlock = new NumericUpDown();
			this._udHFModPower = new NumericUpDown();
			this._chkHFLock = new CheckBox();
			this._chkHFVerify = new CheckBox();
			this._lblHF4 = new Label(); this._lblHF5 = new Label(); this._lblHF6 = new Label();
			this.btnHFRead = new Button();
			this.btnHFWrite = new Button();
			this._txtHFResult = new TextBox();
			this._tabUHF = new TabPage();
			this.g1UHF = new GroupBox();
			this._cmbUHFArea = new ComboBox();
			this._udUHFPower = new NumericUpDown();
			this._udUHFStep = new NumericUpDown();
			this._lblUHF1 = new Label(); this._lblUHF2 = new Label(); this._lblUHF3 = new Label();
			this.g2UHF = new GroupBox();
			this._chkUhfTid = new CheckBox();
			this._chkUhfEpc = new CheckBox();
			this._chkUhfUser = new CheckBox();
			this._chkUhfSec = new CheckBox();
			this.g3UHF = new GroupBox();
			this._txtGJbReadPwd = new TextBox();
			this._lblReadPwd = new Label();
			this._chkGJbReset = new CheckBox();
			this._txtGJbOldWrite = new TextBox();
			this._lblOldWrite = new Label();
			this._txtGJbNewWrite = new TextBox();
			this._lblNewWrite = new Label();
			this.g4UHF = new GroupBox();
			this._cmbGjbEpc = new ComboBox();
			this._cmbGjbUser = new ComboBox();
			this._lblUHF4 = new Label(); this._lblUHF5 = new Label();
			this.btnUHFRead = new Button();
			this.btnUHFWrite = new Button();
			this._txtUHFResult = new TextBox();
			this._tabEnc = new TabPage();
			this.g1Enc = new GroupBox();
			this._cmbEncType = new ComboBox();
			this._txtEncBlock = new TextBox();
			this._lblDataBlock = new Label();
			this._cmbEncDataType = new ComboBox();
			this._cmbEncText = new ComboBox();
			this._udEncRetry = new NumericUpDown();
			this._lblEnc1 = new Label(); this._lblEnc2 = new Label(); this._lblEnc3 = new Label(); this._lblEnc4 = new Label();
			this.g2Enc = new GroupBox();
			this._udHFStartBlock2 = new NumericUpDown();
			this._udHFModPower2 = new NumericUpDown();
			this._chkHFLock2 = new CheckBox();
			this._chkHFVerify2 = new CheckBox();
			this._cmbHFLabelType2 = new ComboBox();
			this._lblEnc5 = new Label(); this._lblEnc6 = new Label(); this._lblEnc7 = new Label();
			this.g3Enc = new GroupBox();
			this._txtAccNew = new TextBox();
			this._lblAccNew = new Label();
			this._txtAccOld = new TextBox();
			this._lblAccOld = new Label();
			this._chkUseKill = new CheckBox();
			this._txtKill = new TextBox();
			this.g4Enc = new GroupBox();
			this._chkAccDb = new CheckBox();
			this._cmbAccField = new ComboBox();
			this._chkOldDb = new CheckBox();
			this._cmbOldField = new ComboBox();
			this._chkKillDb = new CheckBox();
			this._cmbKillField = new ComboBox();
			this.btnEncWrite = new Button();
			this.btnEncRead = new Button();
			this._txtEncResult = new TextBox();
			this._tabDetect = new TabPage();
			this.g1Det = new GroupBox();
			this._cmbReadMode = new ComboBox();
			this._udErrTimes = new NumericUpDown();
			this._udTimeout = new NumericUpDown();
			this._txtSaveFile = new TextBox();
			this._lblSaveFile = new Label();
			this.btnBrowse = new Button();
			this._txtPostUrl = new TextBox();
			this._lblPostUrl = new Label();
			this._lblDet1 = new Label(); this._lblDet2 = new Label(); this._lblDet3 = new Label();
			this.btnStart = new Button();
			this._txtDetectResult = new TextBox();
			this._tabSim = new TabPage();
			this.g1Sim = new GroupBox();
			this._chkSim = new CheckBox();
			this._cmbSimMode = new ComboBox();
			this._lblSim1 = new Label();
			this._lblSimTip = new Label();
			this.gTarget = new GroupBox();
			this._txtTarget = new TextBox();
			this.bottom = new Panel();
			this.btnOK = new Button();
			this.btnCancel = new Button();

			this.tc.SuspendLayout();
			this._tabHF.SuspendLayout();
			this.g1HF.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._udHFPower)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._udHFStep)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._udHFStop)).BeginInit();
			this.g2HF.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._udHFStartBlock)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._udHFModPower)).BeginInit();
			this._tabUHF.SuspendLayout();
			this.g1UHF.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._udUHFPower)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._udUHFStep)).BeginInit();
			this.g2UHF.SuspendLayout();
			this.g3UHF.SuspendLayout();
			this.g4UHF.SuspendLayout();
			this._tabEnc.SuspendLayout();
			this.g1Enc.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._udEncRetry)).BeginInit();
			this.g2Enc.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._udHFStartBlock2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._udHFModPower2)).BeginInit();
			this.g3Enc.SuspendLayout();
			this.g4Enc.SuspendLayout();
			this._tabDetect.SuspendLayout();
			this.g1Det.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._udErrTimes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._udTimeout)).BeginInit();
			this._tabSim.SuspendLayout();
			this.g1Sim.SuspendLayout();
			this.gTarget.SuspendLayout();
			this.bottom.SuspendLayout();
			this.SuspendLayout();

			// ---- TabControl ----
			this.tc.Controls.Add(this._tabHF);
			this.tc.Controls.Add(this._tabUHF);
			this.tc.Controls.Add(this._tabEnc);
			this.tc.Controls.Add(this._tabDetect);
			this.tc.Controls.Add(this._tabSim);
			this.tc.Dock = DockStyle.Fill;
			this.tc.Location = new System.Drawing.Point(0,0);
			this.tc.Margin = new Padding(3,2,3,2);
			this.tc.Name = "tc";
			this.tc.SelectedIndex = 0;
			this.tc.Size = new System.Drawing.Size(566,366);
			this.tc.TabIndex = 0;

			// ---- _tabHF ----
			this._tabHF.BackColor = System.Drawing.Color.White;
			this._tabHF.Controls.Add(this.g1HF);
			this._tabHF.Controls.Add(this.g2HF);
			this._tabHF.Controls.Add(this.btnHFRead);
			this._tabHF.Controls.Add(this.btnHFWrite);
			this._tabHF.Controls.Add(this._txtHFResult);
			this._tabHF.Location = new System.Drawing.Point(4,22);
			this._tabHF.Margin = new Padding(3,2,3,2);
			this._tabHF.Name = "_tabHF";
			this._tabHF.Padding = new Padding(5,4,5,4);
			this._tabHF.Size = new System.Drawing.Size(558,340);
			this._tabHF.TabIndex = 0; this._tabHF.Text = "高频";

			// HF GroupBox1
			this.g1HF.Controls.Add(this._udHFPower);
			this.g1HF.Controls.Add(this._udHFStep);
			this.g1HF.Controls.Add(this._udHFStop);
			this.g1HF.Controls.Add(this._chkHFArea);
			this.g1HF.Controls.Add(this._txtHFAreaValue);
			this.g1HF.Controls.Add(this._lblHF1);
			this.g1HF.Controls.Add(this._lblHF2);
			this.g1HF.Controls.Add(this._lblHF3);
			this.g1HF.Location = new System.Drawing.Point(5,6); this.g1HF.Margin = new Padding(3,2,3,2);
			this.g1HF.Name = "g1HF"; this.g1HF.Padding = new Padding(3,2,3,2);
			this.g1HF.Size = new System.Drawing.Size(266,85);
			this.g1HF.TabIndex = 0; this.g1HF.TabStop = false; this.g1HF.Text = "读写参数";

			this._udHFPower.Location = new System.Drawing.Point(62,14); this._udHFPower.Margin = new Padding(3,2,3,2); this._udHFPower.Name = "_udHFPower";
			this._udHFPower.Size = new System.Drawing.Size(45,21); this._udHFPower.TabIndex = 0;
			this._udHFPower.Maximum = new decimal(new int[]{30,0,0,0});
			this._udHFPower.Value = new decimal(new int[]{2,0,0,0});

			this._udHFStep.Location = new System.Drawing.Point(147,14); this._udHFStep.Margin = new Padding(3,2,3,2); this._udHFStep.Name = "_udHFStep";
			this._udHFStep.Size = new System.Drawing.Size(45,21); this._udHFStep.TabIndex = 2;
			this._udHFStep.Maximum = new decimal(new int[]{15,0,0,0});

			this._udHFStop.Location = new System.Drawing.Point(233,14); this._udHFStop.Margin = new Padding(3,2,3,2); this._udHFStop.Name = "_udHFStop";
			this._udHFStop.Size = new System.Drawing.Size(27,21); this._udHFStop.TabIndex = 4;
			this._udHFStop.Maximum = new decimal(new int[]{2,0,0,0});
			this._udHFStop.Value = new decimal(new int[]{1,0,0,0});

			this._chkHFArea.Location = new System.Drawing.Point(17,56); this._chkHFArea.Margin = new Padding(3,2,3,2); this._chkHFArea.Name = "_chkHFArea";
			this._chkHFArea.Size = new System.Drawing.Size(129,17);
			this._chkHFArea.TabIndex = 6; this._chkHFArea.Text = "控制区域(AFI)";
			this._chkHFArea.UseVisualStyleBackColor = true;

			this._txtHFAreaValue.Location = new System.Drawing.Point(154,54); this._txtHFAreaValue.Margin = new Padding(3,2,3,2); this._txtHFAreaValue.Name = "_txtHFAreaValue";
			this._txtHFAreaValue.Size = new System.Drawing.Size(78,21); this._txtHFAreaValue.TabIndex = 7;

			this._lblHF1.Location = new System.Drawing.Point(9,16); this._lblHF1.Name = "_lblHF1";
			this._lblHF1.Size = new System.Drawing.Size(51,14); this._lblHF1.TabIndex = 1; this._lblHF1.Text = "功率";

			this._lblHF2.Location = new System.Drawing.Point(94,16); this._lblHF2.Name = "_lblHF2";
			this._lblHF2.Size = new System.Drawing.Size(51,14); this._lblHF2.TabIndex = 3; this._lblHF2.Text = "步进";

			this._lblHF3.Location = new System.Drawing.Point(180,16); this._lblHF3.Name = "_lblHF3";
			this._lblHF3.Size = new System.Drawing.Size(51,14); this._lblHF3.TabIndex = 5; this._lblHF3.Text = "停止位";

			// HF GroupBox2
			this.g2HF.Controls.Add(this._cmbHFLabelType);
			this.g2HF.Controls.Add(this._udHFStartBlock);
			this.g2HF.Controls.Add(this._udHFModPower);
			this.g2HF.Controls.Add(this._chkHFLock);
			this.g2HF.Controls.Add(this._chkHFVerify);
			this.g2HF.Controls.Add(this._lblHF4);
			this.g2HF.Controls.Add(this._lblHF5);
			this.g2HF.Controls.Add(this._lblHF6);
			this.g2HF.Location = new System.Drawing.Point(279,6); this.g2HF.Margin = new Padding(3,2,3,2); this.g2HF.Name = "g2HF";
			this.g2HF.Padding = new Padding(3,2,3,2);
			this.g2HF.Size = new System.Drawing.Size(273,85);
			this.g2HF.TabIndex = 8; this.g2HF.TabStop = false; this.g2HF.Text = "编码参数";

			this._cmbHFLabelType.DropDownStyle = ComboBoxStyle.DropDownList;
			this._cmbHFLabelType.Items.AddRange(new object[]{"ISO15693","ISO14443A"});
			this._cmbHFLabelType.Location = new System.Drawing.Point(70,16); this._cmbHFLabelType.Margin = new Padding(3,2,3,2); this._cmbHFLabelType.Name = "_cmbHFLabelType";
			this._cmbHFLabelType.Size = new System.Drawing.Size(121,20);
			this._cmbHFLabelType.TabIndex = 0;

			this._udHFStartBlock.Location = new System.Drawing.Point(207,14); this._udHFStartBlock.Margin = new Padding(3,2,3,2); this._udHFStartBlock.Name = "_udHFStartBlock";
			this._udHFStartBlock.Size = new System.Drawing.Size(51,21); this._udHFStartBlock.TabIndex = 2;
			this._udHFStartBlock.Maximum = new decimal(new int[]{4095,0,0,0});

			this._udHFModPower.Location = new System.Drawing.Point(70,42); this._udHFModPower.Margin = new Padding(3,2,3,2); this._udHFModPower.Name = "_udHFModPower";
			this._udHFModPower.Size = new System.Drawing.Size(45,21); this._udHFModPower.TabIndex = 4;
			this._udHFModPower.Maximum = new decimal(new int[]{30,0,0,0});
			this._udHFModPower.Value = new decimal(new int[]{2,0,0,0});

			this._chkHFLock.Location = new System.Drawing.Point(146,41); this._chkHFLock.Margin = new Padding(3,2,3,2); this._chkHFLock.Name = "_chkHFLock";
			this._chkHFLock.Size = new System.Drawing.Size(77,17);
			this._chkHFLock.TabIndex = 6; this._chkHFLock.Text = "锁定标签";
			this._chkHFLock.UseVisualStyleBackColor = true;

			this._chkHFVerify.Location = new System.Drawing.Point(223,41); this._chkHFVerify.Margin = new Padding(3,2,3,2); this._chkHFVerify.Name = "_chkHFVerify";
			this._chkHFVerify.Size = new System.Drawing.Size(86,17);
			this._chkHFVerify.TabIndex = 7; this._chkHFVerify.Text = "写后读校验";
			this._chkHFVerify.UseVisualStyleBackColor = true;

			this._lblHF4.Location = new System.Drawing.Point(9,18); this._lblHF4.Name = "_lblHF4";
			this._lblHF4.Size = new System.Drawing.Size(60,14); this._lblHF4.TabIndex = 1; this._lblHF4.Text = "标签类型";

			this._lblHF5.Location = new System.Drawing.Point(154,16); this._lblHF5.Name = "_lblHF5";
			this._lblHF5.Size = new System.Drawing.Size(51,14); this._lblHF5.TabIndex = 3; this._lblHF5.Text = "起始块";

			this._lblHF6.Location = new System.Drawing.Point(9,44); this._lblHF6.Name = "_lblHF6";
			this._lblHF6.Size = new System.Drawing.Size(60,14); this._lblHF6.TabIndex = 5; this._lblHF6.Text = "模块功率";

			// HF buttons
			this.btnHFRead.Location = new System.Drawing.Point(9,96); this.btnHFRead.Margin = new Padding(3,2,3,2); this.btnHFRead.Name = "btnHFRead";
			this.btnHFRead.Size = new System.Drawing.Size(69,20);
			this.btnHFRead.TabIndex = 9; this.btnHFRead.Text = "读卡"; this.btnHFRead.UseVisualStyleBackColor = true;
			this.btnHFRead.Click += new System.EventHandler(_btnHFRead_Click);

			this.btnHFWrite.Location = new System.Drawing.Point(82,96); this.btnHFWrite.Margin = new Padding(3,2,3,2); this.btnHFWrite.Name = "btnHFWrite";
			this.btnHFWrite.Size = new System.Drawing.Size(69,20);
			this.btnHFWrite.TabIndex = 10; this.btnHFWrite.Text = "写卡"; this.btnHFWrite.UseVisualStyleBackColor = true;
			this.btnHFWrite.Click += new System.EventHandler(_btnHFWrite_Click);

			this._txtHFResult.BackColor = System.Drawing.Color.White;
			this._txtHFResult.ForeColor = System.Drawing.Color.DarkRed;
			this._txtHFResult.Location = new System.Drawing.Point(163,96); this._txtHFResult.Margin = new Padding(3,2,3,2); this._txtHFResult.Name = "_txtHFResult";
			this._txtHFResult.ReadOnly = true; this._txtHFResult.Size = new System.Drawing.Size(390,21);
			this._txtHFResult.TabIndex = 11;

			// ---- _tabUHF ----
			this._tabUHF.BackColor = System.Drawing.Color.White;
			this._tabUHF.Controls.Add(this.g1UHF);
			this._tabUHF.Controls.Add(this.g2UHF);
			this._tabUHF.Controls.Add(this.g3UHF);
			this._tabUHF.Controls.Add(this.g4UHF);
			this._tabUHF.Controls.Add(this.btnUHFRead);
			this._tabUHF.Controls.Add(this.btnUHFWrite);
			this._tabUHF.Controls.Add(this._txtUHFResult);
			this._tabUHF.Location = new System.Drawing.Point(4,22);
			this._tabUHF.Margin = new Padding(3,2,3,2);
			this._tabUHF.Name = "_tabUHF";
			this._tabUHF.Padding = new Padding(5,4,5,4);
			this._tabUHF.Size = new System.Drawing.Size(558,340);
			this._tabUHF.TabIndex = 1; this._tabUHF.Text = "超高频";

			// UHF G1
			this.g1UHF.Controls.Add(this._cmbUHFArea);
			this.g1UHF.Controls.Add(this._udUHFPower);
			this.g1UHF.Controls.Add(this._udUHFStep);
			this.g1UHF.Controls.Add(this._lblUHF1);
			this.g1UHF.Controls.Add(this._lblUHF2);
			this.g1UHF.Controls.Add(this._lblUHF3);
			this.g1UHF.Location = new System.Drawing.Point(5,6); this.g1UHF.Margin = new Padding(3,2,3,2); this.g1UHF.Name = "g1UHF";
			this.g1UHF.Padding = new Padding(3,2,3,2);
			this.g1UHF.Size = new System.Drawing.Size(266,71);
			this.g1UHF.TabIndex = 0; this.g1UHF.TabStop = false; this.g1UHF.Text = "读取参数";

			this._cmbUHFArea.DropDownStyle = ComboBoxStyle.DropDownList;
			this._cmbUHFArea.Items.AddRange(new object[]{"EPC区(0)","TID区(1)","用户区(2)"});
			this._cmbUHFArea.Location = new System.Drawing.Point(70,16); this._cmbUHFArea.Margin = new Padding(3,2,3,2); this._cmbUHFArea.Name = "_cmbUHFArea";
			this._cmbUHFArea.Size = new System.Drawing.Size(76,20); this._cmbUHFArea.TabIndex = 0;

			this._udUHFPower.Location = new System.Drawing.Point(207,14); this._udUHFPower.Margin = new Padding(3,2,3,2); this._udUHFPower.Name = "_udUHFPower";
			this._udUHFPower.Size = new System.Drawing.Size(45,21); this._udUHFPower.TabIndex = 2;
			this._udUHFPower.Maximum = new decimal(new int[]{30,0,0,0});
			this._udUHFPower.Value = new decimal(new int[]{2,0,0,0});

			this._udUHFStep.Location = new System.Drawing.Point(207,41); this._udUHFStep.Margin = new Padding(3,2,3,2); this._udUHFStep.Name = "_udUHFStep";
			this._udUHFStep.Size = new System.Drawing.Size(45,21); this._udUHFStep.TabIndex = 4;
			this._udUHFStep.Maximum = new decimal(new int[]{15,0,0,0});

			this._lblUHF1.Location = new System.Drawing.Point(9,18); this._lblUHF1.Name = "_lblUHF1";
			this._lblUHF1.Size = new System.Drawing.Size(60,14); this._lblUHF1.TabIndex = 1; this._lblUHF1.Text = "区域";

			this._lblUHF2.Location = new System.Drawing.Point(154,16); this._lblUHF2.Name = "_lblUHF2";
			this._lblUHF2.Size = new System.Drawing.Size(51,14); this._lblUHF2.TabIndex = 3; this._lblUHF2.Text = "功率";

			this._lblUHF3.Location = new System.Drawing.Point(154,43); this._lblUHF3.Name = "_lblUHF3";
			this._lblUHF3.Size = new System.Drawing.Size(51,14); this._lblUHF3.TabIndex = 5; this._lblUHF3.Text = "步进";

			// UHF G2
			this.g2UHF.Controls.Add(this._chkUhfTid);
			this.g2UHF.Controls.Add(this._chkUhfEpc);
			this.g2UHF.Controls.Add(this._chkUhfUser);
			this.g2UHF.Controls.Add(this._chkUhfSec);
			this.g2UHF.Location = new System.Drawing.Point(279,6); this.g2UHF.Margin = new Padding(3,2,3,2); this.g2UHF.Name = "g2UHF";
			this.g2UHF.Padding = new Padding(3,2,3,2);
			this.g2UHF.Size = new System.Drawing.Size(273,71);
			this.g2UHF.TabIndex = 1; this.g2UHF.TabStop = false; this.g2UHF.Text = "写入区控制";

			this._chkUhfTid.Location = new System.Drawing.Point(13,18); this._chkUhfTid.Margin = new Padding(3,2,3,2); this._chkUhfTid.Name = "_chkUhfTid";
			this._chkUhfTid.Size = new System.Drawing.Size(69,17);
			this._chkUhfTid.TabIndex = 0; this._chkUhfTid.Text = "TID区";
			this._chkUhfTid.UseVisualStyleBackColor = true;

			this._chkUhfEpc.Location = new System.Drawing.Point(86,18); this._chkUhfEpc.Margin = new Padding(3,2,3,2); this._chkUhfEpc.Name = "_chkUhfEpc";
			this._chkUhfEpc.Size = new System.Drawing.Size(69,17);
			this._chkUhfEpc.TabIndex = 1; this._chkUhfEpc.Text = "EPC区";
			this._chkUhfEpc.UseVisualStyleBackColor = true;

			this._chkUhfUser.Location = new System.Drawing.Point(159,18); this._chkUhfUser.Margin = new Padding(3,2,3,2); this._chkUhfUser.Name = "_chkUhfUser";
			this._chkUhfUser.Size = new System.Drawing.Size(77,17);
			this._chkUhfUser.TabIndex = 2; this._chkUhfUser.Text = "用户区";
			this._chkUhfUser.UseVisualStyleBackColor = true;

			this._chkUhfSec.Location = new System.Drawing.Point(223,18); this._chkUhfSec.Margin = new Padding(3,2,3,2); this._chkUhfSec.Name = "_chkUhfSec";
			this._chkUhfSec.Size = new System.Drawing.Size(69,17);
			this._chkUhfSec.TabIndex = 3; this._chkUhfSec.Text = "安全区";
			this._chkUhfSec.UseVisualStyleBackColor = true;

			// UHF G3
			this.g3UHF.Controls.Add(this._txtGJbReadPwd);  this.g3UHF.Controls.Add(this._lblReadPwd);
			this.g3UHF.Controls.Add(this._chkGJbReset);
			this.g3UHF.Controls.Add(this._txtGJbOldWrite);  this.g3UHF.Controls.Add(this._lblOldWrite);
			this.g3UHF.Controls.Add(this._txtGJbNewWrite);  this.g3UHF.Controls.Add(this._lblNewWrite);
			this.g3UHF.Location = new System.Drawing.Point(5,82); this.g3UHF.Margin = new Padding(3,2,3,2); this.g3UHF.Name = "g3UHF";
			this.g3UHF.Padding = new Padding(3,2,3,2);
			this.g3UHF.Size = new System.Drawing.Size(266,92);
			this.g3UHF.TabIndex = 2; this.g3UHF.TabStop = false; this.g3UHF.Text = "GJB 密码";

			this._txtGJbReadPwd.Location = new System.Drawing.Point(94,16); this._txtGJbReadPwd.Margin = new Padding(3,2,3,2); this._txtGJbReadPwd.Name = "_txtGJbReadPwd";
			this._txtGJbReadPwd.Size = new System.Drawing.Size(103,21); this._txtGJbReadPwd.TabIndex = 0;
			this._lblReadPwd.Location = new System.Drawing.Point(10,18); this._lblReadPwd.Name = "_lblReadPwd";
			this._lblReadPwd.Size = new System.Drawing.Size(69,14); this._lblReadPwd.TabIndex = 1; this._lblReadPwd.Text = "读密码";

			this._chkGJbReset.Location = new System.Drawing.Point(206,17); this._chkGJbReset.Margin = new Padding(3,2,3,2); this._chkGJbReset.Name = "_chkGJbReset";
			this._chkGJbReset.Size = new System.Drawing.Size(137,17);
			this._chkGJbReset.TabIndex = 2; this._chkGJbReset.Text = "重置读密码(仅一次)";
			this._chkGJbReset.UseVisualStyleBackColor = true;

			this._txtGJbOldWrite.Location = new System.Drawing.Point(94,42); this._txtGJbOldWrite.Margin = new Padding(3,2,3,2); this._txtGJbOldWrite.Name = "_txtGJbOldWrite";
			this._txtGJbOldWrite.Size = new System.Drawing.Size(103,21); this._txtGJbOldWrite.TabIndex = 3;
			this._lblOldWrite.Location = new System.Drawing.Point(10,45); this._lblOldWrite.Name = "_lblOldWrite";
			this._lblOldWrite.Size = new System.Drawing.Size(69,14); this._lblOldWrite.TabIndex = 4; this._lblOldWrite.Text = "旧写密码";

			this._txtGJbNewWrite.Location = new System.Drawing.Point(94,68); this._txtGJbNewWrite.Margin = new Padding(3,2,3,2); this._txtGJbNewWrite.Name = "_txtGJbNewWrite";
			this._txtGJbNewWrite.Size = new System.Drawing.Size(103,21); this._txtGJbNewWrite.TabIndex = 5;
			this._lblNewWrite.Location = new System.Drawing.Point(10,71); this._lblNewWrite.Name = "_lblNewWrite";
			this._lblNewWrite.Size = new System.Drawing.Size(69,14); this._lblNewWrite.TabIndex = 6; this._lblNewWrite.Text = "新写密码";

			// UHF G4
			this.g4UHF.Controls.Add(this._cmbGjbEpc);
			this.g4UHF.Controls.Add(this._cmbGjbUser);
			this.g4UHF.Controls.Add(this._lblUHF4);
			this.g4UHF.Controls.Add(this._lblUHF5);
			this.g4UHF.Location = new System.Drawing.Point(279,82); this.g4UHF.Margin = new Padding(3,2,3,2); this.g4UHF.Name = "g4UHF";
			this.g4UHF.Padding = new Padding(3,2,3,2);
			this.g4UHF.Size = new System.Drawing.Size(273,92);
			this.g4UHF.TabIndex = 3; this.g4UHF.TabStop = false; this.g4UHF.Text = "编码方式";

			this._cmbGjbEpc.DropDownStyle = ComboBoxStyle.DropDownList;
			this._cmbGjbEpc.Items.AddRange(new object[]{"自动","GB2312","UTF-8","HEX"});
			this._cmbGjbEpc.Location = new System.Drawing.Point(70,16); this._cmbGjbEpc.Margin = new Padding(3,2,3,2); this._cmbGjbEpc.Name = "_cmbGjbEpc";
			this._cmbGjbEpc.Size = new System.Drawing.Size(121,20); this._cmbGjbEpc.TabIndex = 0;

			this._cmbGjbUser.DropDownStyle = ComboBoxStyle.DropDownList;
			this._cmbGjbUser.Items.AddRange(new object[]{"自动","GB2312","UTF-8","HEX"});
			this._cmbGjbUser.Location = new System.Drawing.Point(70,44); this._cmbGjbUser.Margin = new Padding(3,2,3,2); this._cmbGjbUser.Name = "_cmbGjbUser";
			this._cmbGjbUser.Size = new System.Drawing.Size(121,20); this._cmbGjbUser.TabIndex = 2;

			this._lblUHF4.Location = new System.Drawing.Point(9,18); this._lblUHF4.Name = "_lblUHF4";
			this._lblUHF4.Size = new System.Drawing.Size(60,14); this._lblUHF4.TabIndex = 1; this._lblUHF4.Text = "EPC编码";

			this._lblUHF5.Location = new System.Drawing.Point(9,46); this._lblUHF5.Name = "_lblUHF5";
			this._lblUHF5.Size = new System.Drawing.Size(60,14); this._lblUHF5.TabIndex = 3; this._lblUHF5.Text = "用户区编码";

			// UHF buttons
			this.btnUHFRead.Location = new System.Drawing.Point(9,179); this.btnUHFRead.Margin = new Padding(3,2,3,2); this.btnUHFRead.Name = "btnUHFRead";
			this.btnUHFRead.Size = new System.Drawing.Size(69,20);
			this.btnUHFRead.TabIndex = 4; this.btnUHFRead.Text = "读取"; this.btnUHFRead.UseVisualStyleBackColor = true;
			this.btnUHFRead.Click += new System.EventHandler(_btnUHFRead_Click);

			this.btnUHFWrite.Location = new System.Drawing.Point(82,179); this.btnUHFWrite.Margin = new Padding(3,2,3,2); this.btnUHFWrite.Name = "btnUHFWrite";
			this.btnUHFWrite.Size = new System.Drawing.Size(69,20);
			this.btnUHFWrite.TabIndex = 5; this.btnUHFWrite.Text = "写入"; this.btnUHFWrite.UseVisualStyleBackColor = true;
			this.btnUHFWrite.Click += new System.EventHandler(_btnUHFWrite_Click);

			this._txtUHFResult.BackColor = System.Drawing.Color.White;
			this._txtUHFResult.ForeColor = System.Drawing.Color.DarkRed;
			this._txtUHFResult.Location = new System.Drawing.Point(163,179); this._txtUHFResult.Margin = new Padding(3,2,3,2); this._txtUHFResult.Name = "_txtUHFResult";
			this._txtUHFResult.ReadOnly = true; this._txtUHFResult.Size = new System.Drawing.Size(390,21);
			this._txtUHFResult.TabIndex = 6;

			// ---- _tabEnc ----
			this._tabEnc.BackColor = System.Drawing.Color.White;
			this._tabEnc.Controls.Add(this.g1Enc);
			this._tabEnc.Controls.Add(this.g2Enc);
			this._tabEnc.Controls.Add(this.g3Enc);
			this._tabEnc.Controls.Add(this.g4Enc);
			this._tabEnc.Controls.Add(this.btnEncWrite);
			this._tabEnc.Controls.Add(this.btnEncRead);
			this._tabEnc.Controls.Add(this._txtEncResult);
			this._tabEnc.Location = new System.Drawing.Point(4,22);
			this._tabEnc.Margin = new Padding(3,2,3,2);
			this._tabEnc.Name = "_tabEnc";
			this._tabEnc.Padding = new Padding(5,4,5,4);
			this._tabEnc.Size = new System.Drawing.Size(558,340);
			this._tabEnc.TabIndex = 2; this._tabEnc.Text = "编码";

			// Enc G1
			this.g1Enc.Controls.Add(this._cmbEncType);
			this.g1Enc.Controls.Add(this._txtEncBlock);
			this.g1Enc.Controls.Add(this._lblDataBlock);
			this.g1Enc.Controls.Add(this._cmbEncDataType);
			this.g1Enc.Controls.Add(this._cmbEncText);
			this.g1Enc.Controls.Add(this._udEncRetry);
			this.g1Enc.Controls.Add(this._lblEnc1);
			this.g1Enc.Controls.Add(this._lblEnc2);
			this.g1Enc.Controls.Add(this._lblEnc3);
			this.g1Enc.Controls.Add(this._lblEnc4);
			this.g1Enc.Location = new System.Drawing.Point(5,6); this.g1Enc.Margin = new Padding(3,2,3,2); this.g1Enc.Name = "g1Enc";
			this.g1Enc.Padding = new Padding(3,2,3,2);
			this.g1Enc.Size = new System.Drawing.Size(547,71);
			this.g1Enc.TabIndex = 0; this.g1Enc.TabStop = false; this.g1Enc.Text = "编码参数";

			this._cmbEncType.DropDownStyle = ComboBoxStyle.DropDownList;
			this._cmbEncType.Items.AddRange(new object[]{"UHF","HF"});
			this._cmbEncType.Location = new System.Drawing.Point(70,16); this._cmbEncType.Margin = new Padding(3,2,3,2); this._cmbEncType.Name = "_cmbEncType";
			this._cmbEncType.Size = new System.Drawing.Size(112,20); this._cmbEncType.TabIndex = 0;

			this._txtEncBlock.Location = new System.Drawing.Point(250,16); this._txtEncBlock.Margin = new Padding(3,2,3,2); this._txtEncBlock.Name = "_txtEncBlock";
			this._txtEncBlock.Size = new System.Drawing.Size(95,21); this._txtEncBlock.TabIndex = 2;

			this._lblDataBlock.Location = new System.Drawing.Point(199,18); this._lblDataBlock.Name = "_lblDataBlock";
			this._lblDataBlock.Size = new System.Drawing.Size(51,14); this._lblDataBlock.TabIndex = 3; this._lblDataBlock.Text = "数据块";

			this._cmbEncDataType.DropDownStyle = ComboBoxStyle.DropDownList;
			this._cmbEncDataType.Items.AddRange(new object[]{"ASCII","HEX","GB2312","UTF-8"});
			this._cmbEncDataType.Location = new System.Drawing.Point(409,16); this._cmbEncDataType.Margin = new Padding(3,2,3,2); this._cmbEncDataType.Name = "_cmbEncDataType";
			this._cmbEncDataType.Size = new System.Drawing.Size(112,20); this._cmbEncDataType.TabIndex = 4;

			this._cmbEncText.DropDownStyle = ComboBoxStyle.DropDownList;
			this._cmbEncText.Items.AddRange(new object[]{"UTF-8","GB2312"});
			this._cmbEncText.Location = new System.Drawing.Point(70,44); this._cmbEncText.Margin = new Padding(3,2,3,2); this._cmbEncText.Name = "_cmbEncText";
			this._cmbEncText.Size = new System.Drawing.Size(112,20); this._cmbEncText.TabIndex = 6;

			this._udEncRetry.Location = new System.Drawing.Point(250,42); this._udEncRetry.Margin = new Padding(3,2,3,2); this._udEncRetry.Name = "_udEncRetry";
			this._udEncRetry.Size = new System.Drawing.Size(45,21); this._udEncRetry.TabIndex = 8;
			this._udEncRetry.Maximum = new decimal(new int[]{10,0,0,0});
			this._udEncRetry.Value = new decimal(new int[]{3,0,0,0});

			this._lblEnc1.Location = new System.Drawing.Point(9,18); this._lblEnc1.Name = "_lblEnc1";
			this._lblEnc1.Size = new System.Drawing.Size(60,14); this._lblEnc1.TabIndex = 1; this._lblEnc1.Text = "编码器";
			this._lblEnc2.Location = new System.Drawing.Point(343,19); this._lblEnc2.Name = "_lblEnc2";
			this._lblEnc2.Size = new System.Drawing.Size(60,14); this._lblEnc2.TabIndex = 5; this._lblEnc2.Text = "数据类型";
			this._lblEnc3.Location = new System.Drawing.Point(9,46); this._lblEnc3.Name = "_lblEnc3";
			this._lblEnc3.Size = new System.Drawing.Size(60,14); this._lblEnc3.TabIndex = 7; this._lblEnc3.Text = "文本编码";
			this._lblEnc4.Location = new System.Drawing.Point(197,44); this._lblEnc4.Name = "_lblEnc4";
			this._lblEnc4.Size = new System.Drawing.Size(51,14); this._lblEnc4.TabIndex = 9; this._lblEnc4.Text = "错误重试";

			// Enc G2
			this.g2Enc.Controls.Add(this._udHFStartBlock2);
			this.g2Enc.Controls.Add(this._udHFModPower2);
			this.g2Enc.Controls.Add(this._chkHFLock2);
			this.g2Enc.Controls.Add(this._chkHFVerify2);
			this.g2Enc.Controls.Add(this._cmbHFLabelType2);
			this.g2Enc.Controls.Add(this._lblEnc5);
			this.g2Enc.Controls.Add(this._lblEnc6);
			this.g2Enc.Controls.Add(this._lblEnc7);
			this.g2Enc.Location = new System.Drawing.Point(5,82); this.g2Enc.Margin = new Padding(3,2,3,2); this.g2Enc.Name = "g2Enc";
			this.g2Enc.Padding = new Padding(3,2,3,2);
			this.g2Enc.Size = new System.Drawing.Size(547,71);
			this.g2Enc.TabIndex = 1; this.g2Enc.TabStop = false; this.g2Enc.Text = "HF 编码";

			this._udHFStartBlock2.Location = new System.Drawing.Point(62,16); this._udHFStartBlock2.Margin = new Padding(3,2,3,2); this._udHFStartBlock2.Name = "_udHFStartBlock2";
			this._udHFStartBlock2.Size = new System.Drawing.Size(45,21); this._udHFStartBlock2.TabIndex = 0;
			this._udHFStartBlock2.Maximum = new decimal(new int[]{4095,0,0,0});

			this._udHFModPower2.Location = new System.Drawing.Point(173,16); this._udHFModPower2.Margin = new Padding(3,2,3,2); this._udHFModPower2.Name = "_udHFModPower2";
			this._udHFModPower2.Size = new System.Drawing.Size(45,21); this._udHFModPower2.TabIndex = 2;
			this._udHFModPower2.Maximum = new decimal(new int[]{30,0,0,0});
			this._udHFModPower2.Value = new decimal(new int[]{2,0,0,0});

			this._chkHFLock2.Location = new System.Drawing.Point(249,17); this._chkHFLock2.Margin = new Padding(3,2,3,2); this._chkHFLock2.Name = "_chkHFLock2";
			this._chkHFLock2.Size = new System.Drawing.Size(77,17);
			this._chkHFLock2.TabIndex = 4; this._chkHFLock2.Text = "锁定标签";
			this._chkHFLock2.UseVisualStyleBackColor = true;

			this._chkHFVerify2.Location = new System.Drawing.Point(343,17); this._chkHFVerify2.Margin = new Padding(3,2,3,2); this._chkHFVerify2.Name = "_chkHFVerify2";
			this._chkHFVerify2.Size = new System.Drawing.Size(86,17);
			this._chkHFVerify2.TabIndex = 5; this._chkHFVerify2.Text = "读写校验";
			this._chkHFVerify2.UseVisualStyleBackColor = true;

			this._cmbHFLabelType2.DropDownStyle = ComboBoxStyle.DropDownList;
			this._cmbHFLabelType2.Items.AddRange(new object[]{"ISO15693","ISO14443A"});
			this._cmbHFLabelType2.Location = new System.Drawing.Point(70,44); this._cmbHFLabelType2.Margin = new Padding(3,2,3,2); this._cmbHFLabelType2.Name = "_cmbHFLabelType2";
			this._cmbHFLabelType2.Size = new System.Drawing.Size(121,20);
			this._cmbHFLabelType2.TabIndex = 6;

			this._lblEnc5.Location = new System.Drawing.Point(9,18); this._lblEnc5.Name = "_lblEnc5";
			this._lblEnc5.Size = new System.Drawing.Size(51,14); this._lblEnc5.TabIndex = 1; this._lblEnc5.Text = "起始块";
			this._lblEnc6.Location = new System.Drawing.Point(120,18); this._lblEnc6.Name = "_lblEnc6";
			this._lblEnc6.Size = new System.Drawing.Size(51,14); this._lblEnc6.TabIndex = 3; this._lblEnc6.Text = "模块功率";
			this._lblEnc7.Location = new System.Drawing.Point(9,46); this._lblEnc7.Name = "_lblEnc7";
			this._lblEnc7.Size = new System.Drawing.Size(60,14); this._lblEnc7.TabIndex = 7; this._lblEnc7.Text = "标签类型";

			// Enc G3 密码
			this.g3Enc.Controls.Add(this._txtAccNew);  this.g3Enc.Controls.Add(this._lblAccNew);
			this.g3Enc.Controls.Add(this._txtAccOld);  this.g3Enc.Controls.Add(this._lblAccOld);
			this.g3Enc.Controls.Add(this._chkUseKill);
			this.g3Enc.Controls.Add(this._txtKill);
			this.g3Enc.Location = new System.Drawing.Point(5,158); this.g3Enc.Margin = new Padding(3,2,3,2); this.g3Enc.Name = "g3Enc";
			this.g3Enc.Padding = new Padding(3,2,3,2);
			this.g3Enc.Size = new System.Drawing.Size(547,78);
			this.g3Enc.TabIndex = 2; this.g3Enc.TabStop = false; this.g3Enc.Text = "密码设置";

			this._txtAccNew.Location = new System.Drawing.Point(94,16); this._txtAccNew.Margin = new Padding(3,2,3,2); this._txtAccNew.Name = "_txtAccNew";
			this._txtAccNew.Size = new System.Drawing.Size(112,21); this._txtAccNew.TabIndex = 0;
			this._lblAccNew.Location = new System.Drawing.Point(10,18); this._lblAccNew.Name = "_lblAccNew";
			this._lblAccNew.Size = new System.Drawing.Size(77,14); this._lblAccNew.TabIndex = 1; this._lblAccNew.Text = "新访问密码";

			this._txtAccOld.Location = new System.Drawing.Point(300,16); this._txtAccOld.Margin = new Padding(3,2,3,2); this._txtAccOld.Name = "_txtAccOld";
			this._txtAccOld.Size = new System.Drawing.Size(112,21); this._txtAccOld.TabIndex = 2;
			this._lblAccOld.Location = new System.Drawing.Point(216,18); this._lblAccOld.Name = "_lblAccOld";
			this._lblAccOld.Size = new System.Drawing.Size(77,14); this._lblAccOld.TabIndex = 3; this._lblAccOld.Text = "旧访问密码";

			this._chkUseKill.Location = new System.Drawing.Point(10,42); this._chkUseKill.Margin = new Padding(3,2,3,2); this._chkUseKill.Name = "_chkUseKill";
			this._chkUseKill.Size = new System.Drawing.Size(103,17);
			this._chkUseKill.TabIndex = 4; this._chkUseKill.Text = "使用销毁密码";
			this._chkUseKill.UseVisualStyleBackColor = true;

			this._txtKill.Location = new System.Drawing.Point(120,40); this._txtKill.Margin = new Padding(3,2,3,2); this._txtKill.Name = "_txtKill";
			this._txtKill.Size = new System.Drawing.Size(112,21); this._txtKill.TabIndex = 5;

			// Enc G4 数据库
			this.g4Enc.Controls.Add(this._chkAccDb);
			this.g4Enc.Controls.Add(this._cmbAccField);
			this.g4Enc.Controls.Add(this._chkOldDb);
			this.g4Enc.Controls.Add(this._cmbOldField);
			this.g4Enc.Controls.Add(this._chkKillDb);
			this.g4Enc.Controls.Add(this._cmbKillField);
			this.g4Enc.Location = new System.Drawing.Point(5,241); this.g4Enc.Margin = new Padding(3,2,3,2); this.g4Enc.Name = "g4Enc";
			this.g4Enc.Padding = new Padding(3,2,3,2);
			this.g4Enc.Size = new System.Drawing.Size(547,64);
			this.g4Enc.TabIndex = 3; this.g4Enc.TabStop = false; this.g4Enc.Text = "密码来自数据库";

			this._chkAccDb.Location = new System.Drawing.Point(10,16); this._chkAccDb.Margin = new Padding(3,2,3,2); this._chkAccDb.Name = "_chkAccDb";
			this._chkAccDb.Size = new System.Drawing.Size(77,17);
			this._chkAccDb.TabIndex = 0; this._chkAccDb.Text = "访问密码";
			this._chkAccDb.UseVisualStyleBackColor = true;

			this._cmbAccField.Location = new System.Drawing.Point(94,14); this._cmbAccField.Margin = new Padding(3,2,3,2); this._cmbAccField.Name = "_cmbAccField";
			this._cmbAccField.Size = new System.Drawing.Size(121,20); this._cmbAccField.TabIndex = 1;

			this._chkOldDb.Location = new System.Drawing.Point(240,16); this._chkOldDb.Margin = new Padding(3,2,3,2); this._chkOldDb.Name = "_chkOldDb";
			this._chkOldDb.Size = new System.Drawing.Size(69,17);
			this._chkOldDb.TabIndex = 2; this._chkOldDb.Text = "旧密码";
			this._chkOldDb.UseVisualStyleBackColor = true;

			this._cmbOldField.Location = new System.Drawing.Point(309,14); this._cmbOldField.Margin = new Padding(3,2,3,2); this._cmbOldField.Name = "_cmbOldField";
			this._cmbOldField.Size = new System.Drawing.Size(121,20); this._cmbOldField.TabIndex = 3;

			this._chkKillDb.Location = new System.Drawing.Point(10,38); this._chkKillDb.Margin = new Padding(3,2,3,2); this._chkKillDb.Name = "_chkKillDb";
			this._chkKillDb.Size = new System.Drawing.Size(77,17);
			this._chkKillDb.TabIndex = 4; this._chkKillDb.Text = "销毁密码";
			this._chkKillDb.UseVisualStyleBackColor = true;

			this._cmbKillField.Location = new System.Drawing.Point(94,37); this._cmbKillField.Margin = new Padding(3,2,3,2); this._cmbKillField.Name = "_cmbKillField";
			this._cmbKillField.Size = new System.Drawing.Size(121,20); this._cmbKillField.TabIndex = 5;

			// Enc buttons
			this.btnEncWrite.Location = new System.Drawing.Point(9,311); this.btnEncWrite.Margin = new Padding(3,2,3,2); this.btnEncWrite.Name = "btnEncWrite";
			this.btnEncWrite.Size = new System.Drawing.Size(69,20);
			this.btnEncWrite.TabIndex = 4; this.btnEncWrite.Text = "写入"; this.btnEncWrite.UseVisualStyleBackColor = true;
			this.btnEncWrite.Click += new System.EventHandler(_btnEncWrite_Click);

			this.btnEncRead.Location = new System.Drawing.Point(82,311); this.btnEncRead.Margin = new Padding(3,2,3,2); this.btnEncRead.Name = "btnEncRead";
			this.btnEncRead.Size = new System.Drawing.Size(69,20);
			this.btnEncRead.TabIndex = 5; this.btnEncRead.Text = "读取"; this.btnEncRead.UseVisualStyleBackColor = true;
			this.btnEncRead.Click += new System.EventHandler(_btnEncRead_Click);

			this._txtEncResult.BackColor = System.Drawing.Color.White;
			this._txtEncResult.ForeColor = System.Drawing.Color.DarkRed;
			this._txtEncResult.Location = new System.Drawing.Point(163,311); this._txtEncResult.Margin = new Padding(3,2,3,2); this._txtEncResult.Name = "_txtEncResult";
			this._txtEncResult.ReadOnly = true; this._txtEncResult.Size = new System.Drawing.Size(390,21);
			this._txtEncResult.TabIndex = 6;

			// ---- _tabDetect ----
			this._tabDetect.BackColor = System.Drawing.Color.White;
			this._tabDetect.Controls.Add(this.g1Det);
			this._tabDetect.Controls.Add(this.btnStart);
			this._tabDetect.Controls.Add(this._txtDetectResult);
			this._tabDetect.Location = new System.Drawing.Point(4,22);
			this._tabDetect.Margin = new Padding(3,2,3,2);
			this._tabDetect.Name = "_tabDetect";
			this._tabDetect.Padding = new Padding(5,4,5,4);
			this._tabDetect.Size = new System.Drawing.Size(558,340);
			this._tabDetect.TabIndex = 3; this._tabDetect.Text = "检测";

			this.g1Det.Controls.Add(this._cmbReadMode);
			this.g1Det.Controls.Add(this._udErrTimes);
			this.g1Det.Controls.Add(this._udTimeout);
			this.g1Det.Controls.Add(this._txtSaveFile);
			this.g1Det.Controls.Add(this._lblSaveFile);
			this.g1Det.Controls.Add(this.btnBrowse);
			this.g1Det.Controls.Add(this._txtPostUrl);
			this.g1Det.Controls.Add(this._lblPostUrl);
			this.g1Det.Controls.Add(this._lblDet1);
			this.g1Det.Controls.Add(this._lblDet2);
			this.g1Det.Controls.Add(this._lblDet3);
			this.g1Det.Location = new System.Drawing.Point(5,6); this.g1Det.Margin = new Padding(3,2,3,2); this.g1Det.Name = "g1Det";
			this.g1Det.Padding = new Padding(3,2,3,2);
			this.g1Det.Size = new System.Drawing.Size(547,100);
			this.g1Det.TabIndex = 0; this.g1Det.TabStop = false; this.g1Det.Text = "检测参数";

			this._cmbReadMode.DropDownStyle = ComboBoxStyle.DropDownList;
			this._cmbReadMode.Items.AddRange(new object[]{"一次","连续","间隔"});
			this._cmbReadMode.Location = new System.Drawing.Point(70,16); this._cmbReadMode.Margin = new Padding(3,2,3,2); this._cmbReadMode.Name = "_cmbReadMode";
			this._cmbReadMode.Size = new System.Drawing.Size(129,20); this._cmbReadMode.TabIndex = 0;

			this._udErrTimes.Location = new System.Drawing.Point(259,14); this._udErrTimes.Margin = new Padding(3,2,3,2); this._udErrTimes.Name = "_udErrTimes";
			this._udErrTimes.Size = new System.Drawing.Size(51,21); this._udErrTimes.TabIndex = 2;
			this._udErrTimes.Value = new decimal(new int[]{3,0,0,0});

			this._udTimeout.Increment = new decimal(new int[]{100,0,0,0});
			this._udTimeout.Location = new System.Drawing.Point(360,14); this._udTimeout.Margin = new Padding(3,2,3,2); this._udTimeout.Name = "_udTimeout";
			this._udTimeout.Size = new System.Drawing.Size(77,21); this._udTimeout.TabIndex = 4;
			this._udTimeout.Maximum = new decimal(new int[]{60000,0,0,0});
			this._udTimeout.Minimum = new decimal(new int[]{100,0,0,0});
			this._udTimeout.Value = new decimal(new int[]{3000,0,0,0});

			this._txtSaveFile.Location = new System.Drawing.Point(111,44); this._txtSaveFile.Margin = new Padding(3,2,3,2); this._txtSaveFile.Name = "_txtSaveFile";
			this._txtSaveFile.Size = new System.Drawing.Size(215,21); this._txtSaveFile.TabIndex = 6;
			this._lblSaveFile.Location = new System.Drawing.Point(10,47); this._lblSaveFile.Name = "_lblSaveFile";
			this._lblSaveFile.Size = new System.Drawing.Size(69,14); this._lblSaveFile.TabIndex = 7; this._lblSaveFile.Text = "保存文件";

			this.btnBrowse.Location = new System.Drawing.Point(334,41); this.btnBrowse.Margin = new Padding(3,2,3,2); this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(60,18);
			this.btnBrowse.TabIndex = 8; this.btnBrowse.Text = "浏览";
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new System.EventHandler(_btnBrowse_Click);

			this._txtPostUrl.Location = new System.Drawing.Point(111,68); this._txtPostUrl.Margin = new Padding(3,2,3,2); this._txtPostUrl.Name = "_txtPostUrl";
			this._txtPostUrl.Size = new System.Drawing.Size(266,21); this._txtPostUrl.TabIndex = 9;
			this._lblPostUrl.Location = new System.Drawing.Point(10,71); this._lblPostUrl.Name = "_lblPostUrl";
			this._lblPostUrl.Size = new System.Drawing.Size(77,14); this._lblPostUrl.TabIndex = 10; this._lblPostUrl.Text = "POST URL";

			this._lblDet1.Location = new System.Drawing.Point(9,18); this._lblDet1.Name = "_lblDet1";
			this._lblDet1.Size = new System.Drawing.Size(60,14); this._lblDet1.TabIndex = 1; this._lblDet1.Text = "读ID模式";
			this._lblDet2.Location = new System.Drawing.Point(206,16); this._lblDet2.Name = "_lblDet2";
			this._lblDet2.Size = new System.Drawing.Size(51,14); this._lblDet2.TabIndex = 3; this._lblDet2.Text = "错误次数";
			this._lblDet3.Location = new System.Drawing.Point(307,16); this._lblDet3.Name = "_lblDet3";
			this._lblDet3.Size = new System.Drawing.Size(51,14); this._lblDet3.TabIndex = 5; this._lblDet3.Text = "超时(ms)";

			this.btnStart.Location = new System.Drawing.Point(6,110); this.btnStart.Margin = new Padding(3,2,3,2); this.btnStart.Name = "btnStart";
			this.btnStart.Size = new System.Drawing.Size(86,21);
			this.btnStart.TabIndex = 1; this.btnStart.Text = "开始检测"; this.btnStart.UseVisualStyleBackColor = true;
			this.btnStart.Click += new System.EventHandler(_btnStart_Click);

			this._txtDetectResult.BackColor = System.Drawing.Color.White;
			this._txtDetectResult.ForeColor = System.Drawing.Color.DarkRed;
			this._txtDetectResult.Location = new System.Drawing.Point(5,147); this._txtDetectResult.Margin = new Padding(3,2,3,2); this._txtDetectResult.Multiline = true;
			this._txtDetectResult.Name = "_txtDetectResult";
			this._txtDetectResult.ReadOnly = true;
			this._txtDetectResult.ScrollBars = ScrollBars.Vertical;
			this._txtDetectResult.Size = new System.Drawing.Size(547,172);
			this._txtDetectResult.TabIndex = 2;

			// ---- _tabSim ----
			this._tabSim.BackColor = System.Drawing.Color.White;
			this._tabSim.Controls.Add(this.g1Sim);
			this._tabSim.Controls.Add(this._lblSimTip);
			this._tabSim.Location = new System.Drawing.Point(4,22);
			this._tabSim.Margin = new Padding(3,2,3,2);
			this._tabSim.Name = "_tabSim";
			this._tabSim.Padding = new Padding(5,4,5,4);
			this._tabSim.Size = new System.Drawing.Size(558,340);
			this._tabSim.TabIndex = 4; this._tabSim.Text = "仿真";

			this.g1Sim.Controls.Add(this._chkSim);
			this.g1Sim.Controls.Add(this._cmbSimMode);
			this.g1Sim.Controls.Add(this._lblSim1);
			this.g1Sim.Location = new System.Drawing.Point(5,6); this.g1Sim.Margin = new Padding(3,2,3,2); this.g1Sim.Name = "g1Sim";
			this.g1Sim.Padding = new Padding(3,2,3,2);
			this.g1Sim.Size = new System.Drawing.Size(547,85);
			this.g1Sim.TabIndex = 0; this.g1Sim.TabStop = false; this.g1Sim.Text = "仿真参数";

			this._chkSim.Location = new System.Drawing.Point(10,17); this._chkSim.Margin = new Padding(3,2,3,2); this._chkSim.Name = "_chkSim";
			this._chkSim.Size = new System.Drawing.Size(111,17);
			this._chkSim.TabIndex = 0; this._chkSim.Text = "启用仿真模式";
			this._chkSim.UseVisualStyleBackColor = true;

			this._cmbSimMode.DropDownStyle = ComboBoxStyle.DropDownList;
			this._cmbSimMode.Items.AddRange(new object[]{"自动","单标签","多标签"});
			this._cmbSimMode.Location = new System.Drawing.Point(79,42); this._cmbSimMode.Margin = new Padding(3,2,3,2); this._cmbSimMode.Name = "_cmbSimMode";
			this._cmbSimMode.Size = new System.Drawing.Size(138,20); this._cmbSimMode.TabIndex = 1;

			this._lblSim1.Location = new System.Drawing.Point(10,44); this._lblSim1.Name = "_lblSim1";
			this._lblSim1.Size = new System.Drawing.Size(60,14); this._lblSim1.TabIndex = 2; this._lblSim1.Text = "工作模式";

			this._lblSimTip.ForeColor = System.Drawing.Color.Gray;
			this._lblSimTip.Location = new System.Drawing.Point(9,99); this._lblSimTip.Name = "_lblSimTip";
			this._lblSimTip.Size = new System.Drawing.Size(514,42);
			this._lblSimTip.TabIndex = 1;
			this._lblSimTip.Text = "仿真模式用于生产环境调试：不连接打印机，模拟标签编码/写入过程，输出仿真日志。"; 

			// ---- gTarget ----
			this.gTarget.Controls.Add(this._txtTarget);
			this.gTarget.Dock = DockStyle.Bottom;
			this.gTarget.Location = new System.Drawing.Point(0,366);
			this.gTarget.Margin = new Padding(3,2,3,2);
			this.gTarget.Name = "gTarget"; this.gTarget.Padding = new Padding(7,6,7,6);
			this.gTarget.Size = new System.Drawing.Size(566,41);
			this.gTarget.TabIndex = 1; this.gTarget.TabStop = false;
			this.gTarget.Text = "通信目标（无驱动设备路径 或 NET:IP，空则用对象指定打印机）";

			this._txtTarget.Location = new System.Drawing.Point(9,16); this._txtTarget.Margin = new Padding(3,2,3,2); this._txtTarget.Name = "_txtTarget";
			this._txtTarget.Size = new System.Drawing.Size(481,21); this._txtTarget.TabIndex = 0;

			// ---- bottom ----
			this.bottom.Controls.Add(this.btnOK);
			this.bottom.Controls.Add(this.btnCancel);
			this.bottom.Dock = DockStyle.Bottom;
			this.bottom.Location = new System.Drawing.Point(0,407);
			this.bottom.Margin = new Padding(3,2,3,2);
			this.bottom.Name = "bottom"; this.bottom.Size = new System.Drawing.Size(566,31);
			this.bottom.TabIndex = 2;

			this.btnOK.Location = new System.Drawing.Point(403,4); this.btnOK.Margin = new Padding(3,2,3,2); this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(73,21);
			this.btnOK.TabIndex = 0; this.btnOK.Text = "确定"; this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(_btnOK_Click);

			this.btnCancel.Location = new System.Drawing.Point(480,4); this.btnCancel.Margin = new Padding(3,2,3,2); this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(73,21);
			this.btnCancel.TabIndex = 1; this.btnCancel.Text = "取消"; this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(_btnCancel_Click);

			// ---- Form ----
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F,12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(566,438);
			this.Controls.Add(this.tc);
			this.Controls.Add(this.gTarget);
			this.Controls.Add(this.bottom);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Margin = new Padding(3,2,3,2);
			this.MaximizeBox = false; this.MinimizeBox = false;
			this.Name = "RFIDPropertyForm";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "RFID 属性";

			this.tc.ResumeLayout(false);
			this._tabHF.ResumeLayout(false); this._tabHF.PerformLayout();
			this.g1HF.ResumeLayout(false); this.g1HF.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._udHFPower)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._udHFStep)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._udHFStop)).EndInit();
			this.g2HF.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._udHFStartBlock)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._udHFModPower)).EndInit();
			this._tabUHF.ResumeLayout(false); this._tabUHF.PerformLayout();
			this.g1UHF.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._udUHFPower)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._udUHFStep)).EndInit();
			this.g2UHF.ResumeLayout(false);
			this.g3UHF.ResumeLayout(false); this.g3UHF.PerformLayout();
			this.g4UHF.ResumeLayout(false);
			this._tabEnc.ResumeLayout(false); this._tabEnc.PerformLayout();
			this.g1Enc.ResumeLayout(false); this.g1Enc.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._udEncRetry)).EndInit();
			this.g2Enc.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._udHFStartBlock2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._udHFModPower2)).EndInit();
			this.g3Enc.ResumeLayout(false); this.g3Enc.PerformLayout();
			this.g4Enc.ResumeLayout(false);
			this._tabDetect.ResumeLayout(false); this._tabDetect.PerformLayout();
			this.g1Det.ResumeLayout(false); this.g1Det.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._udErrTimes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._udTimeout)).EndInit();
			this._tabSim.ResumeLayout(false);
			this.g1Sim.ResumeLayout(false);
			this.gTarget.ResumeLayout(false); this.gTarget.PerformLayout();
			this.bottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
