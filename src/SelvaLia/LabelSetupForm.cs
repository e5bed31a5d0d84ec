/*
 * Edits a LabelDocument's print settings in a dialog: printer mode, printer, device path and DPI,
 * page size, label grid (size, gaps, columns, rows, margins) and arrangement. The constructor
 * copies a document into the controls through LoadFromDoc, then hooks every numeric box to a
 * PictureBox that redraws the page sketch. ApplyTo writes the controls back into any document; OK
 * and Cancel only set DialogResult, so the caller decides whether to call it. Page size is derived
 * from label size, margins and gaps unless the page boxes hold a value the user evidently typed,
 * and CurrentPageSize and ApplyTo share that rule so the sketch matches what is saved.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelvaLia
{
    [System.ComponentModel.DesignerCategory("Form")]
    public class LabelSetupForm : Form
    {
        /// <summary>
        /// Chains to the main constructor with a new LabelDocument, so the controls start from that
        /// document's default values.
        /// </summary>
        public LabelSetupForm() : this(new LabelDocument()) { }

        /// <summary>
        /// Source of the values loaded at startup and of the objects PdfPrint reuses; the form
        /// never writes settings into it itself, that happens only when a caller passes it to
        /// ApplyTo.
        /// </summary>
        private readonly LabelDocument _doc;
        /// <summary>
        /// Held true only around the printer and mode assignments in LoadFromDoc, so
        /// _cboPrinter_SelectedIndexChanged skips AutoFillDpi there and LoadFromDoc chooses the DPI
        /// itself afterwards.
        /// </summary>
        private bool _loadingDoc;   // 批量给控件赋值期间不触发联动
        /// <summary>
        /// Compared with a 0.001 tolerance in CurrentPageSize and ApplyTo: a page box still showing
        /// exactly this value counts as untouched, and the formula result is used instead.
        /// </summary>
        private double _loadedPageW, _loadedPageH;   // 载入时的页面尺寸：页面框未改动时按公式重算

        private System.ComponentModel.IContainer components = null;

        private TabControl tabs;
        private TabPage tpPrinter;
        private TabPage tpPage;
        private TabPage tpLabel;
        private TabPage tpArrange;
        private Label lblMode;
        private ComboBox _cboMode;
        private Label lblPrinter;
        private ComboBox _cboPrinter;
        private Label lblPath;
        private TextBox _txtPath;
        private Label lblDpi;
        private NumericUpDown _udDpi;
        private Button btnRefresh;
        private Button btnGetDpi;
        private Label tipPrinter;
        private Label lblPageW;
        private NumericUpDown _udPageW;
        private Label lblPageH;
        private NumericUpDown _udPageH;
        private Button btnAuto;
        private Label lblAuto;
        private Label pgTip;
        private Label lblLabelW;
        private NumericUpDown _udLabelW;
        private Label lblLabelH;
        private NumericUpDown _udLabelH;
        private Label lblGapX;
        private NumericUpDown _udGapX;
        private Label lblGapY;
        private NumericUpDown _udGapY;
        private Label lblCols;
        private NumericUpDown _udCols;
        private Label lblRows;
        private NumericUpDown _udRows;
        private Label lblLeft;
        private NumericUpDown _udLeft;
        private Label lblTop;
        private NumericUpDown _udTop;
        private Label lblRight;
        private NumericUpDown _udRight;
        private Label lblBottom;
        private NumericUpDown _udBottom;
        private PictureBox _pbPreview;
        private Label lblArrange;
        private ComboBox _cboArrange;
        private Label arTip;
        private Panel bottom;
        private Button btnOpen;
        private Button btnPdf;
        private Button btnCancel;
        private Button btnOk;

        public LabelSetupForm(LabelDocument doc)
        {
            // Controls must exist before anything below reads or sets them.
            InitializeComponent();
            // 使用程序图标
            Icon = AppIcons.Logo;
            _doc = doc;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Font = new Font("Microsoft YaHei UI", 9f);
            // 设计态（VS 设计器）会实例化本窗体，但不能触发文件/打印机/预览等运行时逻辑
            if (System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Designtime)
            {
                // Values are loaded before the preview handlers are attached, so the dozen Value
                // assignments do not each invalidate the sketch; one RefreshPreview then draws it.
                LoadValues();
                WirePreviewEvents();
                RefreshPreview();
            }
            FormFitHelper.FitToScreen(this);
        }

        /// <summary>
        /// One shared handler for the twelve boxes the sketch reads; DPI, mode, printer and
        /// arrangement do not affect the drawing and are not hooked.
        /// </summary>
        private void WirePreviewEvents()
        {
            EventHandler refresh = (s, ev) => RefreshPreview();
            _udPageW.ValueChanged += refresh;
            _udPageH.ValueChanged += refresh;
            _udLabelW.ValueChanged += refresh;
            _udLabelH.ValueChanged += refresh;
            _udGapX.ValueChanged += refresh;
            _udGapY.ValueChanged += refresh;
            _udCols.ValueChanged += refresh;
            _udRows.ValueChanged += refresh;
            _udLeft.ValueChanged += refresh;
            _udTop.ValueChanged += refresh;
            _udRight.ValueChanged += refresh;
            _udBottom.ValueChanged += refresh;
        }

        private void RefreshModeUI()
        {
            // Index 0 is driver printing, which needs no path, so the path box is enabled only for
            // indices 1 and 2.
            bool driverMode = _cboMode.SelectedIndex == 0;
            _txtPath.Enabled = !driverMode;
        }

        /// <summary>
        /// Rebuilds the printer list from driver printers followed by USB printers; each source is
        /// wrapped separately, so if one throws the other's entries still appear.
        /// </summary>
        private void LoadPrinters()
        {
            // 保留当前选择
            string prev = _cboPrinter.SelectedItem != null ? _cboPrinter.SelectedItem.ToString() : null;
            _cboPrinter.Items.Clear();
            try
            {
                foreach (string p in PrinterService.GetPrinterDrivers())
                    _cboPrinter.Items.Add(p);
            }
            catch { }
            try
            {
                foreach (string p in PrinterService.GetUSBPrinters())
                    _cboPrinter.Items.Add(p);
            }
            catch { }

            // The earlier selection is restored only if the same text is still listed; otherwise
            // the first entry is chosen, and an empty list leaves nothing selected.
            if (prev != null && _cboPrinter.Items.Contains(prev))
                _cboPrinter.SelectedItem = prev;
            else if (_cboPrinter.Items.Count > 0)
                _cboPrinter.SelectedIndex = 0;
        }

        /// <summary>
        /// Writes the formula result into the page boxes; that value then usually differs from both
        /// the label width and the loaded size, so ApplyTo treats it as a typed value and keeps it
        /// even if the label fields change later.
        /// </summary>
        private void AutoCalcPage()
        {
            double lw = (double)_udLabelW.Value, lh = (double)_udLabelH.Value;
            int cols = (int)_udCols.Value, rows = (int)_udRows.Value;
            double gx = (double)_udGapX.Value, gy = (double)_udGapY.Value;
            double left = (double)_udLeft.Value, right = (double)_udRight.Value;
            double top = (double)_udTop.Value, bottom = (double)_udBottom.Value;
            // Example: label 40, margins 2 and 2, gap 3 and 3 columns give 40 + 2 + 2 + 3 × 2 =
            // 50. A result above the page box Maximum of 1000 is held at 1000.
            _udPageW.Value = Math.Min(_udPageW.Maximum, (decimal)(lw + left + right + gx * (cols - 1)));
            _udPageH.Value = Math.Min(_udPageH.Maximum, (decimal)(lh + top + bottom + gy * (rows - 1)));
        }

        /// <summary>
        /// Loads the chosen file into the controls only; _doc is not replaced, and a null result
        /// from LabelDocument.Load leaves the form as it was.
        /// </summary>
        private void OpenFile()
        {
            using (var ofd = new OpenFileDialog())
            {
                ofd.Filter = "标签模板 (*.spn)|*.spn|所有文件 (*.*)|*.*";
                if (ofd.ShowDialog(this) != DialogResult.OK) return;
                LabelDocument doc = LabelDocument.Load(ofd.FileName);
                // LoadFromDoc also resets _loadedPageW and _loadedPageH to the file's page size.
                if (doc != null) LoadFromDoc(doc);
            }
        }

        private void PdfPrint()
        {
            // Prints _doc's objects with the settings now in the controls; _doc itself changes only
            // through ApplyTo on OK.
            LabelDocument doc = new LabelDocument { Objects = _doc.Objects, DatabaseFields = _doc.DatabaseFields, DbTable = _doc.DbTable,
                DbIndex = _doc.DbIndex, DbSelected = _doc.DbSelected, SerialCounter = _doc.SerialCounter };
            ApplyTo(doc);
            PrintService.Print(doc, true, this);
        }

        private void LoadValues()
        {
            LoadFromDoc(_doc);
        }

        /// <summary>把一个 LabelDocument 的值加载到控件（打开文件/初始化 复用）。</summary>
        private void LoadFromDoc(LabelDocument doc)
        {
            _loadingDoc = true;
            try
            {
                LoadPrinters();
                // A stored mode outside 0..2 falls back to driver printing; setting the index runs
                // RefreshModeUI through the event.
                _cboMode.SelectedIndex = (doc.PrintMode >= 0 && doc.PrintMode <= 2) ? doc.PrintMode : 0;
                _txtPath.Text = doc.PrinterPath ?? "";
                // The saved printer is selected only when it is in the current list; otherwise the
                // selection made by LoadPrinters stays.
                if (!string.IsNullOrEmpty(doc.PrinterName) && _cboPrinter.Items.Contains(doc.PrinterName))
                    _cboPrinter.SelectedItem = doc.PrinterName;
            }
            finally { _loadingDoc = false; }
            // 分辨率：优先读取所选打印机的最大分辨率，读不到时用文档值，再不行用 203。
            if (!AutoFillDpi())
                SetDpiValue(doc.Dpi > 0 ? doc.Dpi : 203);
            // The page boxes take the document's LabelWidth and LabelHeight, which ApplyTo fills
            // with the page size; the label boxes take the inverse of its formula. Each value must
            // lie within its box's Minimum..Maximum, or setting Value throws.
            _udPageW.Value = (decimal)doc.LabelWidth;
            _udPageH.Value = (decimal)doc.LabelHeight;
            // Recorded after the boxes are set, so these match the page boxes exactly until the
            // user edits them.
            _loadedPageW = doc.LabelWidth;
            _loadedPageH = doc.LabelHeight;
            // Example: page width 50, margins 2 and 2, gap 3 and 3 columns give 50 − 2 − 2 − 3 × 2
            // = 40; a column count below 1 counts as 1, and a result under 0.5 is raised to 0.5.
            _udLabelW.Value = Math.Max(0.5m, (decimal)(doc.LabelWidth - doc.LeftMargin - doc.RightMargin - doc.GapX * (Math.Max(1, doc.Columns) - 1)));
            _udLabelH.Value = Math.Max(0.5m, (decimal)(doc.LabelHeight - doc.TopMargin - doc.BottomMargin - doc.GapY * (Math.Max(1, doc.Rows) - 1)));
            // Gap and margin boxes keep the NumericUpDown default range of 0 to 100.
            _udGapX.Value = (decimal)doc.GapX;
            _udGapY.Value = (decimal)doc.GapY;
            // Counts are raised to at least 1; the column and row boxes allow at most 10.
            _udCols.Value = Math.Max(1, doc.Columns);
            _udRows.Value = Math.Max(1, doc.Rows);
            _udLeft.Value = (decimal)doc.LeftMargin;
            _udTop.Value = (decimal)doc.TopMargin;
            _udRight.Value = (decimal)doc.RightMargin;
            _udBottom.Value = (decimal)doc.BottomMargin;
            _cboArrange.SelectedIndex = (doc.ArrangeType >= 0 && doc.ArrangeType <= 2) ? doc.ArrangeType : 0;
        }

        /// <summary>
        /// LabelWidth and LabelHeight receive the page size, not the single label size, which is
        /// why LoadFromDoc puts them into the page boxes and derives the label size backwards.
        /// </summary>
        public void ApplyTo(LabelDocument doc)
        {
            doc.PrintMode = _cboMode.SelectedIndex;
            // No selection stores an empty printer name.
            doc.PrinterName = _cboPrinter.SelectedItem != null ? _cboPrinter.SelectedItem.ToString() : "";
            doc.PrinterPath = _txtPath.Text.Trim();
            doc.Dpi = (int)_udDpi.Value;
            doc.ArrangeType = _cboArrange.SelectedIndex;
            doc.GapX = (double)_udGapX.Value;
            doc.GapY = (double)_udGapY.Value;
            doc.Columns = (int)_udCols.Value;
            doc.Rows = (int)_udRows.Value;
            doc.LeftMargin = (double)_udLeft.Value;
            doc.TopMargin = (double)_udTop.Value;
            doc.RightMargin = (double)_udRight.Value;
            doc.BottomMargin = (double)_udBottom.Value;
            double lw = (double)_udLabelW.Value, lh = (double)_udLabelH.Value;
            // Example: label 40, margins 2 and 2, gap 3 and 3 columns give a computed page width
            // of 50.
            double pw = lw + (double)_udLeft.Value + (double)_udRight.Value + (double)_udGapX.Value * (doc.Columns - 1);
            double ph = lh + (double)_udTop.Value + (double)_udBottom.Value + (double)_udGapY.Value * (doc.Rows - 1);
            // 如页面设置里手动改过（不等于标签框，也不是载入时的值），使用用户值；否则用自动计算
            if (_udPageW.Value > 0 && Math.Abs((double)_udPageW.Value - lw) > 0.001 && Math.Abs((double)_udPageW.Value - _loadedPageW) > 0.001) pw = (double)_udPageW.Value;
            if (_udPageH.Value > 0 && Math.Abs((double)_udPageH.Value - lh) > 0.001 && Math.Abs((double)_udPageH.Value - _loadedPageH) > 0.001) ph = (double)_udPageH.Value;
            doc.LabelWidth = pw;
            doc.LabelHeight = ph;
        }

        // 取当前页面尺寸：若用户在“页面尺寸”手动改过则用手动值，否则按标签/边距/间距自动算
        private void CurrentPageSize(out double pw, out double ph)
        {
            // Repeats ApplyTo's page-size rule against the live controls so the sketch shows the
            // size that would be saved.
            double lw = (double)_udLabelW.Value, lh = (double)_udLabelH.Value;
            int cols = (int)_udCols.Value, rows = (int)_udRows.Value;
            double gx = (double)_udGapX.Value, gy = (double)_udGapY.Value;
            double left = (double)_udLeft.Value, right = (double)_udRight.Value;
            double top = (double)_udTop.Value, bottom = (double)_udBottom.Value;
            pw = lw + left + right + gx * (cols - 1);
            ph = lh + top + bottom + gy * (rows - 1);
            double mw = (double)_udPageW.Value, mh = (double)_udPageH.Value;
            if (mw > 0 && Math.Abs(mw - lw) > 0.001 && Math.Abs(mw - _loadedPageW) > 0.001) pw = mw;
            if (mh > 0 && Math.Abs(mh - lh) > 0.001 && Math.Abs(mh - _loadedPageH) > 0.001) ph = mh;
        }

        private void RefreshPreview()
        {
            // Only marks the box for repainting; the drawing happens in _pbPreview_Paint.
            if (_pbPreview != null) _pbPreview.Invalidate();
        }

        // ============ 页面示意图 ============

        private void _pbPreview_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            RectangleF cr = _pbPreview.ClientRectangle;
            // A 14-pixel band around the page holds the dimension text; with less than 20 pixels
            // of room left nothing is drawn.
            float pad = 14, availW = cr.Width - pad * 2f, availH = cr.Height - pad * 2f;
            if (availW < 20 || availH < 20) return;

            double pw, ph;
            CurrentPageSize(out pw, out ph);
            // A zero or negative page size would give an infinite or negative scale, so drawing
            // stops.
            if (pw <= 0 || ph <= 0) return;
            double lw = (double)_udLabelW.Value, lh = (double)_udLabelH.Value;
            int cols = Math.Max(1, (int)_udCols.Value), rows = Math.Max(1, (int)_udRows.Value);
            double gx = (double)_udGapX.Value, gy = (double)_udGapY.Value;

            // One factor for both axes keeps the page's proportions: with room 200 × 400 and a 50
            // × 30 page, min(4, 13.3) = 4 gives a 200 × 120 sketch, then centred.
            float scale = Math.Min(availW / (float)pw, availH / (float)ph);
            float pageW = (float)pw * scale, pageH = (float)ph * scale;
            float x0 = cr.X + (cr.Width - pageW) / 2f, y0 = cr.Y + (cr.Height - pageH) / 2f;
            RectangleF page = new RectangleF(x0, y0, pageW, pageH);

            g.Clear(_pbPreview.BackColor);
            using (var pen = new Pen(Color.FromArgb(120, Color.Gray), 1.2f))
                g.DrawRectangle(pen, page.X, page.Y, page.Width, page.Height);

            // 标签格子：页面按 列×行 均分
            double cellW = pw / cols, cellH = ph / rows;
            using (var fill = new SolidBrush(Color.FromArgb(255, 235, 245, 255)))
            using (var stroke = new Pen(Color.FromArgb(70, Color.SteelBlue), 0.8f))
            {
                for (int c = 0; c < cols; c++)
                    for (int r = 0; r < rows; r++)
                    {
                        // Both edges of a cell come from its index, so neighbouring cells share an
                        // exact edge with no rounding seam.
                        float x = x0 + (float)(c * cellW) * scale;
                        float x2 = x0 + (float)((c + 1) * cellW) * scale;
                        float y = y0 + (float)(r * cellH) * scale;
                        float y2 = y0 + (float)((r + 1) * cellH) * scale;
                        g.FillRectangle(fill, x, y, x2 - x, y2 - y);
                        g.DrawRectangle(stroke, x, y, x2 - x, y2 - y);
                    }
            }

            // 尺寸标注
            using (Font f = new Font("Microsoft YaHei UI", 8f))
            using (Brush bb = new SolidBrush(Color.FromArgb(160, Color.DimGray)))
            {
                // "0.#" shows at most one decimal, e.g. 50.25 becomes "50.3" and 50 becomes "50".
                string wText = pw.ToString("0.#") + " mm";
                string hText = ph.ToString("0.#") + " mm";
                SizeF ws = g.MeasureString(wText, f);
                SizeF hs = g.MeasureString(hText, f);
                // The width text sits centred in the band above the page; the height text is drawn
                // vertically in the band on its left.
                g.DrawString(wText, f, bb, x0 + (pageW - ws.Width) / 2f, y0 - pad + 2);
                using (StringFormat vf = new StringFormat(StringFormatFlags.DirectionVertical))
                    g.DrawString(hText, f, bb, x0 - pad + 3, y0 + (pageH - hs.Width) / 2f, vf);
            }

            // 页面下方：标签与排列信息
            using (Font f = new Font("Microsoft YaHei UI", 8.5f, FontStyle.Regular))
            using (Brush bb = new SolidBrush(Color.FromArgb(200, Color.FromArgb(60, 60, 60))))
            {
                string info = "标签 " + lw.ToString("0.#") + "×" + lh.ToString("0.#") +
                              " mm  列×行 " + cols + "×" + rows + "  间距 " +
                              gx.ToString("0.#") + "×" + gy.ToString("0.#") + " mm";
                SizeF s = g.MeasureString(info, f);
                // The summary line is placed 6 pixels below the page and centred on it.
                g.DrawString(info, f, bb, x0 + (pageW - s.Width) / 2f, y0 + pageH + 6);
            }
        }

        /// <summary>
        /// The scale depends on the box's client size, so a resize needs a fresh sketch.
        /// </summary>
        private void _pbPreview_Resize(object sender, EventArgs e)
        {
            RefreshPreview();
        }

        private void _cboMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshModeUI();
        }

        /// <summary>切换打印机时用其最大分辨率覆盖原值（加载初始值时 _loadingDoc 期间不触发）。</summary>
        private void _cboPrinter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // LoadFromDoc picks the DPI after the printer list settles, so selection changes while
            // loading are ignored here.
            if (_loadingDoc) return;
            AutoFillDpi();
        }

        /// <summary>把分辨率框设为给定值（限定在控件范围内）。</summary>
        private void SetDpiValue(int dpi)
        {
            // Zero or negative means no value; anything else is clamped to the box's 100..4800
            // range so setting Value cannot throw.
            if (dpi <= 0) return;
            decimal v = dpi;
            if (v < _udDpi.Minimum) v = _udDpi.Minimum;
            if (v > _udDpi.Maximum) v = _udDpi.Maximum;
            _udDpi.Value = v;
        }

        /// <summary>
        /// 自动填充分辨率：从所选打印机读取最大分辨率填入。
        /// 返回是否已自动填入。
        /// </summary>
        private bool AutoFillDpi()
        {
            try
            {
                // With nothing selected the name is null; any exception from reading the driver is
                // swallowed and reported as false.
                string name = _cboPrinter.SelectedItem as string;
                int dpi = PrinterService.GetPrinterMaxDpi(name);
                // Only a positive DPI counts as a reading; zero or less leaves the box unchanged.
                if (dpi > 0) { SetDpiValue(dpi); return true; }
            }
            catch { }
            return false;
        }

        private void _btnGetDpi_Click(object sender, EventArgs e)
        {
            string printer = _cboPrinter.SelectedItem as string;
            // Checked first so an empty selection gets its own message instead of the generic
            // failure.
            if (string.IsNullOrEmpty(printer))
            {
                MessageBox.Show(this, "请先选择打印机。", "获取分辨率", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (AutoFillDpi())
                MessageBox.Show(this, "已从打印机驱动获取最大分辨率：" + (int)_udDpi.Value + " DPI",
                                "获取分辨率", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show(this, "无法从该打印机驱动读取分辨率（可能是 USB 设备路径或驱动未提供）。",
                                "获取分辨率", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void _btnRefresh_Click(object sender, EventArgs e)
        {
            // After rebuilding the list the DPI is read again for whichever printer is now
            // selected.
            LoadPrinters();
            AutoFillDpi();
        }

        private void _btnAuto_Click(object sender, EventArgs e)
        {
            AutoCalcPage();
        }

        private void _btnOpen_Click(object sender, EventArgs e)
        {
            OpenFile();
        }

        private void _btnPdf_Click(object sender, EventArgs e)
        {
            PdfPrint();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds four tabs (printer, page size, label size, arrangement) above a bottom button
        /// bar. The numeric boxes are wrapped in BeginInit and EndInit so Minimum, Maximum and
        /// Value can be set in any order; page boxes go up to 1000, label boxes to 500, DPI
        /// 100..4800 starting at 203, counts 1..10. OK and Cancel carry DialogResult values and are
        /// the Accept and Cancel buttons, so Enter and Escape close the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            tabs = new TabControl();
            tpPrinter = new TabPage();
            lblMode = new Label();
            _cboMode = new ComboBox();
            lblPrinter = new Label();
            _cboPrinter = new ComboBox();
            lblPath = new Label();
            _txtPath = new TextBox();
            lblDpi = new Label();
            _udDpi = new NumericUpDown();
            btnRefresh = new Button();
            btnGetDpi = new Button();
            tipPrinter = new Label();
            tpPage = new TabPage();
            lblPageW = new Label();
            _udPageW = new NumericUpDown();
            lblPageH = new Label();
            _udPageH = new NumericUpDown();
            btnAuto = new Button();
            lblAuto = new Label();
            pgTip = new Label();
            tpLabel = new TabPage();
            lblLabelW = new Label();
            _udLabelW = new NumericUpDown();
            lblLabelH = new Label();
            _udLabelH = new NumericUpDown();
            lblGapX = new Label();
            _udGapX = new NumericUpDown();
            lblGapY = new Label();
            _udGapY = new NumericUpDown();
            lblCols = new Label();
            _udCols = new NumericUpDown();
            lblRows = new Label();
            _udRows = new NumericUpDown();
            lblLeft = new Label();
            _udLeft = new NumericUpDown();
            lblTop = new Label();
            _udTop = new NumericUpDown();
            lblRight = new Label();
            _udRight = new NumericUpDown();
            lblBottom = new Label();
            _udBottom = new NumericUpDown();
            _pbPreview = new PictureBox();
            tpArrange = new TabPage();
            lblArrange = new Label();
            _cboArrange = new ComboBox();
            arTip = new Label();
            bottom = new Panel();
            btnOpen = new Button();
            btnPdf = new Button();
            btnCancel = new Button();
            btnOk = new Button();
            tabs.SuspendLayout();
            tpPrinter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_udDpi).BeginInit();
            tpPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_udPageW).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_udPageH).BeginInit();
            tpLabel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_udLabelW).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_udLabelH).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_udGapX).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_udGapY).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_udCols).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_udRows).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_udLeft).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_udTop).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_udRight).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_udBottom).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_pbPreview).BeginInit();
            tpArrange.SuspendLayout();
            SuspendLayout();

            // tabs
            tabs.Controls.Add(tpPrinter);
            tabs.Controls.Add(tpPage);
            tabs.Controls.Add(tpLabel);
            tabs.Controls.Add(tpArrange);
            tabs.Dock = DockStyle.Fill;
            tabs.Location = new Point(0, 0);
            tabs.Name = "tabs";
            tabs.SelectedIndex = 0;
            tabs.Size = new Size(620, 505);
            tabs.TabIndex = 0;

            // tpPrinter
            tpPrinter.Controls.Add(lblMode);
            tpPrinter.Controls.Add(_cboMode);
            tpPrinter.Controls.Add(lblPrinter);
            tpPrinter.Controls.Add(_cboPrinter);
            tpPrinter.Controls.Add(lblPath);
            tpPrinter.Controls.Add(_txtPath);
            tpPrinter.Controls.Add(lblDpi);
            tpPrinter.Controls.Add(_udDpi);
            tpPrinter.Controls.Add(btnRefresh);
            tpPrinter.Controls.Add(btnGetDpi);
            tpPrinter.Controls.Add(tipPrinter);
            tpPrinter.Location = new Point(4, 22);
            tpPrinter.Name = "tpPrinter";
            tpPrinter.Padding = new Padding(3);
            tpPrinter.Size = new Size(612, 479);
            tpPrinter.TabIndex = 0;
            tpPrinter.Text = "打印机设置";
            tpPrinter.UseVisualStyleBackColor = true;

            lblMode.Location = new Point(30, 23);
            lblMode.Name = "lblMode";
            lblMode.Size = new Size(120, 20);
            lblMode.TabIndex = 0;
            lblMode.Text = "打印模式：";
            lblMode.TextAlign = ContentAlignment.MiddleRight;

            _cboMode.DropDownStyle = ComboBoxStyle.DropDownList;
            _cboMode.Items.AddRange(new object[] { "驱动打印", "无驱动打印", "网络打印" });
            _cboMode.Location = new Point(160, 20);
            _cboMode.Name = "_cboMode";
            _cboMode.Size = new Size(380, 20);
            _cboMode.TabIndex = 1;
            _cboMode.SelectedIndexChanged += _cboMode_SelectedIndexChanged;

            lblPrinter.Location = new Point(30, 59);
            lblPrinter.Name = "lblPrinter";
            lblPrinter.Size = new Size(120, 20);
            lblPrinter.TabIndex = 2;
            lblPrinter.Text = "打印机：";
            lblPrinter.TextAlign = ContentAlignment.MiddleRight;

            _cboPrinter.DropDownStyle = ComboBoxStyle.DropDownList;
            _cboPrinter.Location = new Point(160, 56);
            _cboPrinter.Name = "_cboPrinter";
            _cboPrinter.Size = new Size(380, 20);
            _cboPrinter.TabIndex = 3;
            _cboPrinter.SelectedIndexChanged += _cboPrinter_SelectedIndexChanged;

            lblPath.Location = new Point(30, 95);
            lblPath.Name = "lblPath";
            lblPath.Size = new Size(120, 20);
            lblPath.TabIndex = 4;
            lblPath.Text = "设备路径/IP：";
            lblPath.TextAlign = ContentAlignment.MiddleRight;

            _txtPath.Enabled = false;
            _txtPath.Location = new Point(160, 92);
            _txtPath.Name = "_txtPath";
            _txtPath.Size = new Size(380, 21);
            _txtPath.TabIndex = 5;

            lblDpi.Location = new Point(30, 131);
            lblDpi.Name = "lblDpi";
            lblDpi.Size = new Size(120, 20);
            lblDpi.TabIndex = 6;
            lblDpi.Text = "分辨率(DPI)：";
            lblDpi.TextAlign = ContentAlignment.MiddleRight;

            _udDpi.Location = new Point(160, 128);
            _udDpi.Maximum = 4800m;
            _udDpi.Minimum = 100m;
            _udDpi.Name = "_udDpi";
            _udDpi.Size = new Size(120, 21);
            _udDpi.TabIndex = 7;
            _udDpi.Value = 203m;

            btnRefresh.Location = new Point(300, 128);
            btnRefresh.Name = "btnRefresh";
            btnRefresh.Size = new Size(90, 26);
            btnRefresh.TabIndex = 8;
            btnRefresh.Text = "刷新设备";
            btnRefresh.UseVisualStyleBackColor = true;
            btnRefresh.Click += _btnRefresh_Click;

            btnGetDpi.Location = new Point(400, 128);
            btnGetDpi.Name = "btnGetDpi";
            btnGetDpi.Size = new Size(110, 26);
            btnGetDpi.TabIndex = 8;
            btnGetDpi.Text = "获取分辨率";
            btnGetDpi.UseVisualStyleBackColor = true;
            btnGetDpi.Click += _btnGetDpi_Click;

            tipPrinter.ForeColor = Color.Gray;
            tipPrinter.Location = new Point(30, 174);
            tipPrinter.Name = "tipPrinter";
            tipPrinter.Size = new Size(540, 44);
            tipPrinter.TabIndex = 9;
            tipPrinter.Text = "提示：驱动打印使用 Windows 打印机驱动；无驱动打印需选择 USB 设备路径；\n网络打印直接输入打印机 IP 地址。\n分辨率选择打印机后自动从其驱动读取最大分辨率，也可点“获取分辨率”刷新或手动修改。";

            // tpPage
            tpPage.Controls.Add(lblPageW);
            tpPage.Controls.Add(_udPageW);
            tpPage.Controls.Add(lblPageH);
            tpPage.Controls.Add(_udPageH);
            tpPage.Controls.Add(btnAuto);
            tpPage.Controls.Add(lblAuto);
            tpPage.Controls.Add(pgTip);
            tpPage.Location = new Point(4, 22);
            tpPage.Name = "tpPage";
            tpPage.Padding = new Padding(3);
            tpPage.Size = new Size(612, 479);
            tpPage.TabIndex = 1;
            tpPage.Text = "页面尺寸";
            tpPage.UseVisualStyleBackColor = true;

            lblPageW.Location = new Point(30, 23);
            lblPageW.Name = "lblPageW";
            lblPageW.Size = new Size(120, 20);
            lblPageW.TabIndex = 0;
            lblPageW.Text = "页面宽(mm)：";
            lblPageW.TextAlign = ContentAlignment.MiddleRight;

            _udPageW.DecimalPlaces = 1;
            _udPageW.Increment = 0.5m;
            _udPageW.Location = new Point(160, 20);
            _udPageW.Maximum = 1000m;
            _udPageW.Name = "_udPageW";
            _udPageW.Size = new Size(160, 21);
            _udPageW.TabIndex = 1;
            _udPageW.Value = 60m;

            lblPageH.Location = new Point(30, 59);
            lblPageH.Name = "lblPageH";
            lblPageH.Size = new Size(120, 20);
            lblPageH.TabIndex = 2;
            lblPageH.Text = "页面高(mm)：";
            lblPageH.TextAlign = ContentAlignment.MiddleRight;

            _udPageH.DecimalPlaces = 1;
            _udPageH.Increment = 0.5m;
            _udPageH.Location = new Point(160, 56);
            _udPageH.Maximum = 1000m;
            _udPageH.Name = "_udPageH";
            _udPageH.Size = new Size(160, 21);
            _udPageH.TabIndex = 3;
            _udPageH.Value = 40m;

            btnAuto.Location = new Point(160, 106);
            btnAuto.Name = "btnAuto";
            btnAuto.Size = new Size(120, 28);
            btnAuto.TabIndex = 4;
            btnAuto.Text = "自动计算";
            btnAuto.UseVisualStyleBackColor = true;
            btnAuto.Click += _btnAuto_Click;

            lblAuto.ForeColor = Color.Gray;
            lblAuto.Location = new Point(300, 110);
            lblAuto.Name = "lblAuto";
            lblAuto.Size = new Size(260, 20);
            lblAuto.TabIndex = 5;
            lblAuto.Text = "按 标签尺寸+边距+间距*(列数-1) 推算";

            pgTip.ForeColor = Color.Gray;
            pgTip.Location = new Point(30, 154);
            pgTip.Name = "pgTip";
            pgTip.Size = new Size(520, 50);
            pgTip.TabIndex = 6;
            pgTip.Text = "页面尺寸为整张标签纸（含边距与间距）的尺寸，\n即打印纸张实际大小。";

            // tpLabel
            tpLabel.Controls.Add(lblLabelW);
            tpLabel.Controls.Add(_udLabelW);
            tpLabel.Controls.Add(lblLabelH);
            tpLabel.Controls.Add(_udLabelH);
            tpLabel.Controls.Add(lblGapX);
            tpLabel.Controls.Add(_udGapX);
            tpLabel.Controls.Add(lblGapY);
            tpLabel.Controls.Add(_udGapY);
            tpLabel.Controls.Add(lblCols);
            tpLabel.Controls.Add(_udCols);
            tpLabel.Controls.Add(lblRows);
            tpLabel.Controls.Add(_udRows);
            tpLabel.Controls.Add(lblLeft);
            tpLabel.Controls.Add(_udLeft);
            tpLabel.Controls.Add(lblTop);
            tpLabel.Controls.Add(_udTop);
            tpLabel.Controls.Add(lblRight);
            tpLabel.Controls.Add(_udRight);
            tpLabel.Controls.Add(_pbPreview);
            tpLabel.Controls.Add(lblBottom);
            tpLabel.Controls.Add(_udBottom);
            tpLabel.Location = new Point(4, 22);
            tpLabel.Name = "tpLabel";
            tpLabel.Padding = new Padding(3);
            tpLabel.Size = new Size(612, 479);
            tpLabel.TabIndex = 2;
            tpLabel.Text = "标签尺寸";
            tpLabel.UseVisualStyleBackColor = true;

            lblLabelW.Location = new Point(30, 19);
            lblLabelW.Name = "lblLabelW";
            lblLabelW.Size = new Size(120, 20);
            lblLabelW.TabIndex = 0;
            lblLabelW.Text = "标签宽(mm)：";
            lblLabelW.TextAlign = ContentAlignment.MiddleRight;

            _udLabelW.DecimalPlaces = 1;
            _udLabelW.Increment = 0.5m;
            _udLabelW.Location = new Point(160, 16);
            _udLabelW.Maximum = 500m;
            _udLabelW.Name = "_udLabelW";
            _udLabelW.Size = new Size(160, 21);
            _udLabelW.TabIndex = 1;

            lblLabelH.Location = new Point(30, 51);
            lblLabelH.Name = "lblLabelH";
            lblLabelH.Size = new Size(120, 20);
            lblLabelH.TabIndex = 2;
            lblLabelH.Text = "标签高(mm)：";
            lblLabelH.TextAlign = ContentAlignment.MiddleRight;

            _udLabelH.DecimalPlaces = 1;
            _udLabelH.Increment = 0.5m;
            _udLabelH.Location = new Point(160, 48);
            _udLabelH.Maximum = 500m;
            _udLabelH.Name = "_udLabelH";
            _udLabelH.Size = new Size(160, 21);
            _udLabelH.TabIndex = 3;

            lblGapX.Location = new Point(30, 87);
            lblGapX.Name = "lblGapX";
            lblGapX.Size = new Size(120, 20);
            lblGapX.TabIndex = 4;
            lblGapX.Text = "水平间距(mm)：";
            lblGapX.TextAlign = ContentAlignment.MiddleRight;

            _udGapX.DecimalPlaces = 1;
            _udGapX.Increment = 0.5m;
            _udGapX.Location = new Point(160, 84);
            _udGapX.Name = "_udGapX";
            _udGapX.Size = new Size(160, 21);
            _udGapX.TabIndex = 5;

            lblGapY.Location = new Point(30, 119);
            lblGapY.Name = "lblGapY";
            lblGapY.Size = new Size(120, 20);
            lblGapY.TabIndex = 6;
            lblGapY.Text = "垂直间距(mm)：";
            lblGapY.TextAlign = ContentAlignment.MiddleRight;

            _udGapY.DecimalPlaces = 1;
            _udGapY.Increment = 0.5m;
            _udGapY.Location = new Point(160, 116);
            _udGapY.Name = "_udGapY";
            _udGapY.Size = new Size(160, 21);
            _udGapY.TabIndex = 7;

            lblCols.Location = new Point(30, 155);
            lblCols.Name = "lblCols";
            lblCols.Size = new Size(120, 20);
            lblCols.TabIndex = 8;
            lblCols.Text = "列数：";
            lblCols.TextAlign = ContentAlignment.MiddleRight;

            _udCols.Location = new Point(160, 152);
            _udCols.Maximum = 10m;
            _udCols.Minimum = 1m;
            _udCols.Name = "_udCols";
            _udCols.Size = new Size(160, 21);
            _udCols.TabIndex = 9;
            _udCols.Value = 1m;

            lblRows.Location = new Point(30, 187);
            lblRows.Name = "lblRows";
            lblRows.Size = new Size(120, 20);
            lblRows.TabIndex = 10;
            lblRows.Text = "行数：";
            lblRows.TextAlign = ContentAlignment.MiddleRight;

            _udRows.Location = new Point(160, 184);
            _udRows.Maximum = 10m;
            _udRows.Minimum = 1m;
            _udRows.Name = "_udRows";
            _udRows.Size = new Size(160, 21);
            _udRows.TabIndex = 11;
            _udRows.Value = 1m;

            lblLeft.Location = new Point(30, 223);
            lblLeft.Name = "lblLeft";
            lblLeft.Size = new Size(120, 20);
            lblLeft.TabIndex = 12;
            lblLeft.Text = "左边距(mm)：";
            lblLeft.TextAlign = ContentAlignment.MiddleRight;

            _udLeft.DecimalPlaces = 1;
            _udLeft.Increment = 0.5m;
            _udLeft.Location = new Point(160, 220);
            _udLeft.Name = "_udLeft";
            _udLeft.Size = new Size(160, 21);
            _udLeft.TabIndex = 13;

            lblTop.Location = new Point(30, 255);
            lblTop.Name = "lblTop";
            lblTop.Size = new Size(120, 20);
            lblTop.TabIndex = 14;
            lblTop.Text = "上边距(mm)：";
            lblTop.TextAlign = ContentAlignment.MiddleRight;

            _udTop.DecimalPlaces = 1;
            _udTop.Increment = 0.5m;
            _udTop.Location = new Point(160, 252);
            _udTop.Name = "_udTop";
            _udTop.Size = new Size(160, 21);
            _udTop.TabIndex = 15;

            lblRight.Location = new Point(30, 287);
            lblRight.Name = "lblRight";
            lblRight.Size = new Size(120, 20);
            lblRight.TabIndex = 16;
            lblRight.Text = "右边距(mm)：";
            lblRight.TextAlign = ContentAlignment.MiddleRight;

            _udRight.DecimalPlaces = 1;
            _udRight.Increment = 0.5m;
            _udRight.Location = new Point(160, 284);
            _udRight.Name = "_udRight";
            _udRight.Size = new Size(160, 21);
            _udRight.TabIndex = 17;

            lblBottom.Location = new Point(30, 319);
            lblBottom.Name = "lblBottom";
            lblBottom.Size = new Size(120, 20);
            lblBottom.TabIndex = 18;
            lblBottom.Text = "下边距(mm)：";
            lblBottom.TextAlign = ContentAlignment.MiddleRight;

            _udBottom.DecimalPlaces = 1;
            _udBottom.Increment = 0.5m;
            _udBottom.Location = new Point(160, 316);
            _udBottom.Name = "_udBottom";
            _udBottom.Size = new Size(160, 21);
            _udBottom.TabIndex = 19;

            _pbPreview.BackColor = Color.White;
            _pbPreview.BorderStyle = BorderStyle.FixedSingle;
            _pbPreview.Location = new Point(336, 12);
            _pbPreview.Name = "_pbPreview";
            _pbPreview.Size = new Size(265, 450);
            _pbPreview.TabIndex = 20;
            _pbPreview.TabStop = false;
            _pbPreview.Paint += _pbPreview_Paint;
            _pbPreview.Resize += _pbPreview_Resize;

            // tpArrange
            tpArrange.Controls.Add(lblArrange);
            tpArrange.Controls.Add(_cboArrange);
            tpArrange.Controls.Add(arTip);
            tpArrange.Location = new Point(4, 22);
            tpArrange.Name = "tpArrange";
            tpArrange.Padding = new Padding(3);
            tpArrange.Size = new Size(612, 479);
            tpArrange.TabIndex = 3;
            tpArrange.Text = "页面排列";
            tpArrange.UseVisualStyleBackColor = true;

            lblArrange.Location = new Point(30, 23);
            lblArrange.Name = "lblArrange";
            lblArrange.Size = new Size(120, 20);
            lblArrange.TabIndex = 0;
            lblArrange.Text = "排列方式：";
            lblArrange.TextAlign = ContentAlignment.MiddleRight;

            _cboArrange.DropDownStyle = ComboBoxStyle.DropDownList;
            _cboArrange.Items.AddRange(new object[] { "普通排列", "水平优先（按行）", "垂直优先（按列）" });
            _cboArrange.Location = new Point(160, 20);
            _cboArrange.Name = "_cboArrange";
            _cboArrange.Size = new Size(300, 20);
            _cboArrange.TabIndex = 1;

            arTip.ForeColor = Color.Gray;
            arTip.Location = new Point(30, 70);
            arTip.Name = "arTip";
            arTip.Size = new Size(520, 70);
            arTip.TabIndex = 2;
            arTip.Text = "普通排列：按行列顺序逐格放置标签；\n水平优先：同一行标签依次水平排布；\n垂直优先：同一列标签依次垂直排布。";

            // 底部按钮
            btnOpen.Location = new Point(20, 8);
            btnOpen.Name = "btnOpen";
            btnOpen.Size = new Size(120, 32);
            btnOpen.TabIndex = 1;
            btnOpen.Text = "打开文件";
            btnOpen.UseVisualStyleBackColor = true;
            btnOpen.Click += _btnOpen_Click;

            btnPdf.Location = new Point(150, 8);
            btnPdf.Name = "btnPdf";
            btnPdf.Size = new Size(120, 32);
            btnPdf.TabIndex = 2;
            btnPdf.Text = "PDF打印";
            btnPdf.UseVisualStyleBackColor = true;
            btnPdf.Click += _btnPdf_Click;

            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(340, 8);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(120, 32);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "取消";
            btnCancel.UseVisualStyleBackColor = true;

            btnOk.DialogResult = DialogResult.OK;
            btnOk.Location = new Point(480, 8);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(120, 32);
            btnOk.TabIndex = 4;
            btnOk.Text = "确定";
            btnOk.UseVisualStyleBackColor = true;

            bottom.Dock = DockStyle.Bottom;
            bottom.Location = new Point(0, 554);
            bottom.Name = "bottom";
            bottom.Size = new Size(620, 46);
            bottom.TabIndex = 10;

            // LabelSetupForm
            AcceptButton = btnOk;
            AutoScaleDimensions = new SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(620, 600);
            bottom.Controls.Add(btnOk);
            bottom.Controls.Add(btnCancel);
            bottom.Controls.Add(btnPdf);
            bottom.Controls.Add(btnOpen);
            Controls.Add(bottom);
            Controls.Add(tabs);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "LabelSetupForm";
            Text = "标签格式设置";

            tabs.ResumeLayout(false);
            tpPrinter.ResumeLayout(false);
            tpPrinter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_udDpi).EndInit();
            tpPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)_udPageW).EndInit();
            ((System.ComponentModel.ISupportInitialize)_udPageH).EndInit();
            tpLabel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)_udLabelW).EndInit();
            ((System.ComponentModel.ISupportInitialize)_udLabelH).EndInit();
            ((System.ComponentModel.ISupportInitialize)_udGapX).EndInit();
            ((System.ComponentModel.ISupportInitialize)_udGapY).EndInit();
            ((System.ComponentModel.ISupportInitialize)_udCols).EndInit();
            ((System.ComponentModel.ISupportInitialize)_udRows).EndInit();
            ((System.ComponentModel.ISupportInitialize)_udLeft).EndInit();
            ((System.ComponentModel.ISupportInitialize)_udTop).EndInit();
            ((System.ComponentModel.ISupportInitialize)_udRight).EndInit();
            ((System.ComponentModel.ISupportInitialize)_udBottom).EndInit();
            ((System.ComponentModel.ISupportInitialize)_pbPreview).EndInit();
            tpArrange.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
