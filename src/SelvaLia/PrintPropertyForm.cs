/*
 * Lets the user pick the print mode, target, label count, copies and, when the document has a
 * database loaded, a record range for one job. The mode and target chosen here are not written
 * back to the document. Initial values come from the LabelDocument. The record list is derived
 * from the range plus the document's selected rows, and it drives both the label count and a
 * preview of the first page rendered by PrintService.RenderSheet. Preview and Print both hand the
 * current values to PrintService.PrintTo, and only a successful real print closes the form with
 * OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SelvaLia
{
    /// <summary>
    /// 打印窗体：打印方式与打印机（取自文档，可改，只用于本次打印）、张数、份数、
    /// 数据库记录范围（已加载数据库时）、页面预览；【预览】【打印】经 PrintService 完成。
    /// </summary>
    [System.ComponentModel.DesignerCategory("Form")]
    public class PrintPropertyForm : Form
    {
        /// <summary>
        /// The caller's own document: a print through PrintTo advances its serial values and stores
        /// LastQuantity and LastCopies on it.
        /// </summary>
        private readonly LabelDocument _doc;

        private ComboBox _cboMode;
        private ComboBox _cboTarget;
        private NumericUpDown _udQuantity;
        private NumericUpDown _udCopies;
        private GroupBox _grpRecords;
        private NumericUpDown _udFrom;
        private NumericUpDown _udTo;
        private Label _lblRecords;
        private PictureBox _pbPreview;
        private Button _btnPreview;
        private Button _btnPrint;
        private Button _btnClose;

        public PrintPropertyForm(LabelDocument doc)
        {
            _doc = doc;
            Icon = AppIcons.Logo;
            BuildUi();
            LoadValues();
            // Only the image still on screen is disposed here; earlier previews are disposed by
            // RefreshPreview as they are replaced.
            FormClosed += (s, e) => { if (_pbPreview.Image != null) _pbPreview.Image.Dispose(); };
        }

        private void BuildUi()
        {
            Text = LangService.T("打印", "列印", "Print");
            Font = new Font("Microsoft YaHei UI", 9f);
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(580, 370);

            GroupBox grpPrinter = new GroupBox();
            grpPrinter.Text = LangService.T("打印机", "印表機", "Printer");
            grpPrinter.SetBounds(12, 8, 300, 96);
            grpPrinter.Controls.Add(NewLabel(LangService.T("打印方式：", "列印方式：", "Mode:"), 10, 28));
            _cboMode = new ComboBox();
            _cboMode.DropDownStyle = ComboBoxStyle.DropDownList;
            _cboMode.Items.AddRange(new object[]
            {
                LangService.T("驱动打印", "驅動列印", "Printer driver"),
                LangService.T("无驱动（设备路径）", "無驅動（裝置路徑）", "No-Driver (device path)"),
                LangService.T("网络打印（TCP 9100）", "網路列印（TCP 9100）", "Network (TCP 9100)")
            });
            _cboMode.SetBounds(100, 24, 186, 24);
            grpPrinter.Controls.Add(_cboMode);
            grpPrinter.Controls.Add(NewLabel(LangService.T("打印机：", "印表機：", "Target:"), 10, 62));
            _cboTarget = new ComboBox();
            _cboTarget.SetBounds(100, 58, 186, 24);
            grpPrinter.Controls.Add(_cboTarget);
            Controls.Add(grpPrinter);

            GroupBox grpCount = new GroupBox();
            grpCount.Text = LangService.T("数量", "數量", "Quantity");
            grpCount.SetBounds(12, 110, 300, 96);
            grpCount.Controls.Add(NewLabel(LangService.T("打印张数：", "列印張數：", "Labels:"), 10, 28));
            _udQuantity = NewNum(100, 24, 1, 99999);
            grpCount.Controls.Add(_udQuantity);
            grpCount.Controls.Add(NewLabel(LangService.T("每张份数：", "每張份數：", "Copies:"), 10, 62));
            _udCopies = NewNum(100, 58, 1, 9999);
            grpCount.Controls.Add(_udCopies);
            Controls.Add(grpCount);

            _grpRecords = new GroupBox();
            _grpRecords.Text = LangService.T("数据库记录", "資料庫記錄", "Database records");
            _grpRecords.SetBounds(12, 212, 300, 96);
            _grpRecords.Controls.Add(NewLabel(LangService.T("从：", "從：", "From:"), 10, 28));
            // From and To start with a 1 to 1 range; LoadValues raises their Maximum to the
            // table's row count when a database is loaded.
            _udFrom = NewNum(100, 24, 1, 1);
            _grpRecords.Controls.Add(_udFrom);
            _grpRecords.Controls.Add(NewLabel(LangService.T("到：", "到：", "To:"), 10, 62));
            _udTo = NewNum(100, 58, 1, 1);
            _grpRecords.Controls.Add(_udTo);
            _lblRecords = new Label();
            _lblRecords.SetBounds(196, 28, 100, 56);
            _grpRecords.Controls.Add(_lblRecords);
            Controls.Add(_grpRecords);

            GroupBox grpPreview = new GroupBox();
            grpPreview.Text = LangService.T("预览", "預覽", "Preview");
            grpPreview.SetBounds(324, 8, 244, 300);
            _pbPreview = new PictureBox();
            _pbPreview.SizeMode = PictureBoxSizeMode.Zoom;
            _pbPreview.BackColor = Color.FromArgb(235, 235, 235);
            _pbPreview.SetBounds(10, 22, 224, 268);
            grpPreview.Controls.Add(_pbPreview);
            Controls.Add(grpPreview);

            _btnPreview = NewButton(LangService.T("预览", "預覽", "Preview"), 300);
            _btnPreview.Click += (s, e) => DoPrint(true);
            _btnPrint = NewButton(LangService.T("打印", "列印", "Print"), 390);
            _btnPrint.Click += (s, e) => DoPrint(false);
            _btnClose = NewButton(LangService.T("关闭", "關閉", "Close"), 480);
            // Only Close has a DialogResult; the Preview and Print handlers decide for themselves
            // whether the form closes.
            _btnClose.DialogResult = DialogResult.Cancel;
            AcceptButton = _btnPrint;
            CancelButton = _btnClose;
        }

        private static Label NewLabel(string text, int x, int y)
        {
            Label l = new Label();
            l.Text = text; l.TextAlign = ContentAlignment.MiddleRight; l.SetBounds(x, y, 88, 20);
            return l;
        }

        private static NumericUpDown NewNum(int x, int y, int min, int max)
        {
            NumericUpDown n = new NumericUpDown();
            n.Minimum = min; n.Maximum = max; n.SetBounds(x, y, 90, 24);
            return n;
        }

        private Button NewButton(string text, int x)
        {
            Button b = new Button();
            b.Text = text; b.SetBounds(x, 324, 84, 30); b.UseVisualStyleBackColor = true;
            Controls.Add(b);
            return b;
        }

        private void LoadValues()
        {
            // A stored mode outside 0 to 2 falls back to driver printing. The SelectedIndexChanged
            // handler is attached afterwards, so this assignment doesn't fire it, and FillTargets
            // is called once explicitly.
            _cboMode.SelectedIndex = (_doc.PrintMode >= 0 && _doc.PrintMode <= 2) ? _doc.PrintMode : 0;
            FillTargets();
            _cboMode.SelectedIndexChanged += (s, e) => FillTargets();
            // Clamped to the box's own 1 to 9999 range, because assigning a Value outside Minimum
            // and Maximum throws.
            _udCopies.Value = Math.Max(1, Math.Min(9999, _doc.LastCopies));
            _grpRecords.Enabled = _doc.DbEnabled;
            _lblRecords.Text = LangService.T("未加载数据库", "未載入資料庫", "No database");
            if (_doc.DbEnabled)
            {
                // 范围初值：选中的记录（DbSelected，0 起）的首末条，否则从当前记录到末条
                int count = _doc.DbTable.Rows.Count;
                // Maximum must be raised before the values are set, or record numbers above 1
                // would be out of range. The values are clamped to the row count for the same
                // reason. Example: selected rows 3 and 7 (0-based) give From 4 and To 8.
                _udFrom.Maximum = count; _udTo.Maximum = count;
                List<int> records = PrintService.RecordsOf(_doc);
                if (records.Count > 0)
                {
                    _udFrom.Value = Math.Max(1, Math.Min(count, records[0]));
                    _udTo.Value = Math.Max(1, Math.Min(count, records[records.Count - 1]));
                }
                // Handlers are attached only after both start values are in place, so the setup
                // doesn't recompute on each assignment. The explicit call then fills the count
                // label, the quantity and the preview once.
                _udFrom.ValueChanged += (s, e) => RecordsChanged();
                _udTo.ValueChanged += (s, e) => RecordsChanged();
                RecordsChanged();
            }
            else
            {
                // Without a database the quantity comes from the last job; with one,
                // RecordsChanged derives it from the record count instead.
                _udQuantity.Value = Math.Max(1, Math.Min(99999, _doc.LastQuantity));
                RefreshPreview();
            }
        }

        // 打印方式对应的可选目标：驱动打印机 / USB 设备路径 / 网络 IP（手输）；初值取文档
        private void FillTargets()
        {
            // Network mode gets no list, so the user types the IP into the editable combo box.
            // Modes 1 and 2 both start from the document's PrinterPath, mode 0 from PrinterName.
            _cboTarget.Items.Clear();
            if (_cboMode.SelectedIndex == 0) _cboTarget.Items.AddRange(PrinterService.GetPrinterDrivers().ToArray());
            else if (_cboMode.SelectedIndex == 1) _cboTarget.Items.AddRange(PrinterService.GetUSBPrinters().ToArray());
            _cboTarget.Text = (_cboMode.SelectedIndex == 0 ? _doc.PrinterName : _doc.PrinterPath) ?? "";
        }

        // 本次要打印的记录（1 起）：范围内选中的记录，未选择记录时为整个范围
        private List<int> Records()
        {
            // Selected rows are 0-based and turned into 1-based record numbers. Example:
            // DbSelected {0, 4, 9} with From 2 and To 9 yields only record 5, since records 1 and
            // 10 fall outside. With no selection, From 3 and To 5 yield 3, 4, 5, and From greater
            // than To yields an empty list.
            if (!_doc.DbEnabled) return null;
            int from = (int)_udFrom.Value, to = (int)_udTo.Value;
            List<int> records = new List<int>();
            if (_doc.DbSelected != null && _doc.DbSelected.Count > 0)
            {
                foreach (int row in _doc.DbSelected)
                    if (row + 1 >= from && row + 1 <= to) records.Add(row + 1);
            }
            else
            {
                for (int i = from; i <= to; i++) records.Add(i);
            }
            return records;
        }

        private void RecordsChanged()
        {
            List<int> records = Records();
            _lblRecords.Text = LangService.T("共 ", "共 ", "") + records.Count + LangService.T(" 条", " 筆", " records");
            // An empty range leaves the quantity unchanged because the box can't go below 1.
            // PrintTo then caps the quantity at zero records and returns false.
            if (records.Count > 0) _udQuantity.Value = Math.Min(99999, records.Count);
            RefreshPreview();
        }

        private void RefreshPreview()
        {
            List<int> records = Records();
            // Shows only the first page: at most Columns × Rows labels, starting at serial offset
            // 0 and record offset 0, and fewer when the record list is shorter. The new image is
            // assigned before the old one is disposed, so the PictureBox never holds a disposed
            // image.
            int count = Math.Max(1, _doc.Columns) * Math.Max(1, _doc.Rows);
            if (records != null) count = Math.Min(count, records.Count);
            Image old = _pbPreview.Image;
            _pbPreview.Image = PrintService.RenderSheet(_doc, 0, count, records, 0);
            if (old != null) old.Dispose();
        }

        private void DoPrint(bool preview)
        {
            PrintOptions options = new PrintOptions();
            options.Quantity = (int)_udQuantity.Value;
            options.Copies = (int)_udCopies.Value;
            // advance = true makes a real print write the next serial values back to the document.
            // PrintTo also returns true for a shown preview, hence the !preview test: previews
            // keep the form open. On failure PrintTo has already shown its message, and the form
            // stays open.
            if (PrintService.PrintTo(_doc, options, _cboMode.SelectedIndex, _cboTarget.Text.Trim(), Records(), this, preview, false, true) && !preview)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
