/*
 * Builds a PDF printing window that opens a document, previews one page (or four pages in a 2x2
 * grid) and prints a page range either through an installed printer driver or as raw bitmap bytes
 * to a USB device path. The form's fields hold all viewer state (file, page count, current page,
 * zoom, rotation, crop and no-driver target), and every toolbar handler changes that state and
 * then calls RefreshPreview, which rebuilds the preview from scratch. A document must be opened
 * first, since preview and print both return early while the file path is empty. Printing reads
 * the range and copy count from the controls and drives the progress bar one page at a time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelvaLia.Services;

namespace SelvaLia
{
    /// <summary>
    /// PDF 打印窗体 - 打开 PDF 并按页渲染打印
    /// </summary>
    public class PdfPrintForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ToolStrip _ts;
        private System.Windows.Forms.ToolStripButton _btnFirst;
        private System.Windows.Forms.ToolStripButton _btnPrev;
        private System.Windows.Forms.ToolStripButton _btnNext;
        private System.Windows.Forms.ToolStripButton _btnLast;
        private System.Windows.Forms.ToolStripLabel _lblPage;
        private System.Windows.Forms.ToolStripButton _btnZoomIn;
        private System.Windows.Forms.ToolStripButton _btnZoomOut;
        private System.Windows.Forms.ToolStripButton _btnFit;
        private System.Windows.Forms.ToolStripButton _btnRotateL;
        private System.Windows.Forms.ToolStripButton _btnRotateR;
        private System.Windows.Forms.ToolStripButton _btnCrop;
        private System.Windows.Forms.ToolStripButton _btnSplit;

        private System.Windows.Forms.NumericUpDown _tsCopies;

        #region 打印设置区
        private GroupBox _gSetting;
        private Label _lblCurrent;
        private Button _btnPProp;
        private Button _btnPSetting;
        private Button _btnNoDriver;
        private ComboBox _cmbPrinter;
        private Label _lblPrinterLabel;
        #endregion

        #region 进度区
        private GroupBox _gProcess;
        private ProgressBar _pgBar;
        private TextBox _txtTo;
        private TextBox _txtFrom;
        private Label _lblTo;
        private Label _lblRange;
        private NumericUpDown _udCopies;
        private Label _lblCopies;
        #endregion

        #region 预览区
        private GroupBox _gPreview;
        private PictureBox _preview;
        private Label _lblZoom;
        #endregion

        private Button _btnOpen;
        private Button _btnPrint;

        #region Win32 API
        [DllImport("winspool.drv", EntryPoint = "OpenPrinter", SetLastError = true)]
        private static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);

        [DllImport("winspool.drv", EntryPoint = "PrinterProperties", SetLastError = true)]
        private static extern bool PrinterProperties(IntPtr hWnd, IntPtr hPrinter);

        [DllImport("winspool.drv", EntryPoint = "ClosePrinter", SetLastError = true)]
        private static extern bool ClosePrinter(IntPtr hPrinter);
        #endregion

        /// <summary>
        /// Empty means no document is open; RefreshPreview and DoPrint both check it before doing
        /// anything.
        /// </summary>
        private string _pdfFile = "";
        private int _pageCount = 0;
        /// <summary>
        /// Zero-based index into the document; the page label shows it plus one.
        /// </summary>
        private int _curPage = 0;
        /// <summary>
        /// Preview scale factor applied to the page size; zoom buttons multiply or divide it by
        /// 1.2, so two zoom-ins give 1.44.
        /// </summary>
        private float _zoom = 1f;
        /// <summary>
        /// Rotation in degrees, kept to 0, 90, 180 or 270 by the modulo in the rotate handlers.
        /// </summary>
        private int _rotate = 0;
        private bool _cropMode = false;
        /// <summary>
        /// Set by PickNoDriver; when true, DoPrint sends pages to _devPath through PrintRaw instead
        /// of the selected driver printer.
        /// </summary>
        private bool _noDriver = false;
        private string _devPath = "";

        private System.ComponentModel.IContainer components = null;

        public PdfPrintForm()
        {
            InitializeComponent();
            Icon = AppIcons.Logo;
            _btnRotateL.Image = ToolbarIcons.RotatePage(false);
            _btnRotateR.Image = ToolbarIcons.RotatePage(true);
            // In the designer the constructor stops here, so printer enumeration and screen
            // fitting run only at run time.
            if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime) return;
            ReloadPrinters();
            FormFitHelper.FitToScreen(this);
        }

        private void _btnFirst_Click(object sender, EventArgs e)
        {
            _curPage = 0;
            RefreshPreview();
        }

        private void _btnPrev_Click(object sender, EventArgs e)
        {
            if (_curPage > 0)
            {
                _curPage--;
                RefreshPreview();
            }
        }

        private void _btnNext_Click(object sender, EventArgs e)
        {
            if (_curPage < _pageCount - 1)
            {
                _curPage++;
                RefreshPreview();
            }
        }

        private void _btnLast_Click(object sender, EventArgs e)
        {
            // Math.Max keeps the index at 0 when no document is loaded and _pageCount is 0.
            _curPage = Math.Max(0, _pageCount - 1);
            RefreshPreview();
        }

        private void _btnZoomIn_Click(object sender, EventArgs e)
        {
            _zoom *= 1.2f;
            RefreshPreview();
        }

        private void _btnZoomOut_Click(object sender, EventArgs e)
        {
            _zoom /= 1.2f;
            RefreshPreview();
        }

        private void _btnFit_Click(object sender, EventArgs e)
        {
            // Resets the scale to 1; the PictureBox's Zoom size mode still scales the bitmap to
            // fit the control.
            _zoom = 1f;
            RefreshPreview();
        }

        private void _btnRotateL_Click(object sender, EventArgs e)
        {
            // Adding 270 is a left turn of 90 degrees without going negative: 0 becomes 270, then
            // 180.
            _rotate = (_rotate + 270) % 360;
            RefreshPreview();
        }

        private void _btnRotateR_Click(object sender, EventArgs e)
        {
            _rotate = (_rotate + 90) % 360;
            RefreshPreview();
        }

        private void _btnCrop_Click(object sender, EventArgs e)
        {
            // The button's Checked state is the toggle, and _cropMode mirrors it for
            // RefreshPreview and the zoom label.
            _btnCrop.Checked = !_btnCrop.Checked;
            _cropMode = _btnCrop.Checked;
            RefreshPreview();
        }

        private void _btnSplit_Click(object sender, EventArgs e)
        {
            // Split mode has no field of its own; RefreshPreview reads _btnSplit.Checked directly.
            _btnSplit.Checked = !_btnSplit.Checked;
            RefreshPreview();
        }

        private void _form_Resize(object sender, EventArgs e)
        {
            if (_gPreview == null) return;
            // Leaves a 12-pixel margin on each side; a 1024-wide client gives 1000, matching the
            // designer sizes.
            int mw = ClientSize.Width - 24;
            _gSetting.SetBounds(12, 36, mw, 88);
            _gProcess.SetBounds(12, 132, mw, 92);
            // The preview takes all height left under the two group boxes, minus room for the
            // bottom buttons: a 760-high client gives 460.
            _gPreview.SetBounds(12, 232, mw, ClientSize.Height - 300);
            _btnOpen.Location = new Point(_gPreview.Right - 240, _gPreview.Bottom + 14);
            _btnPrint.Location = new Point(_gPreview.Right - 120, _gPreview.Bottom + 14);
        }

        private void ReloadPrinters()
        {
            _cmbPrinter.Items.Clear();
            List<string> drivers = PrinterService.GetPrinterDrivers();
            foreach (string d in drivers) _cmbPrinter.Items.Add(d);
            PrintDocument pd = new PrintDocument();
            string name = pd.PrinterSettings.PrinterName;
            // Preselects the system default printer when it appears in the driver list, otherwise
            // the first entry.
            int idx = _cmbPrinter.Items.IndexOf(name);
            if (idx >= 0) _cmbPrinter.SelectedIndex = idx;
            else if (_cmbPrinter.Items.Count > 0) _cmbPrinter.SelectedIndex = 0;
            UpdateCurrentLabel();
        }

        private void UpdateCurrentLabel()
        {
            // The label shows the USB device path while no-driver mode is on, even though the
            // combo box still holds a selection.
            if (_noDriver) _lblCurrent.Text = "当前打印机: [无驱动] " + _devPath;
            else _lblCurrent.Text = "当前打印机: " + (_cmbPrinter.SelectedItem ?? "(未选择)");
        }

        private void _btnNoDriver_Click(object sender, EventArgs e)
        {
            PickNoDriver();
        }

        private void PickNoDriver()
        {
            List<string> usb = PrinterService.GetUSBPrinters();
            if (usb.Count == 0)
            {
                MessageBox.Show("未找到 USB 打印机设备。");
                return;
            }
            string picked = "";
            using (SelectUsbForm f = new SelectUsbForm(usb))
            {
                if (f.ShowDialog(this) == DialogResult.OK) picked = f.Selected;
            }
            // Cancelling the dialog or picking nothing leaves the previous printer mode unchanged.
            if (string.IsNullOrEmpty(picked)) return;
            _noDriver = true;
            _devPath = picked;
            UpdateCurrentLabel();
        }

        private void _btnPSetting_Click(object sender, EventArgs e)
        {
            OpenPrinterSetting();
        }

        private void OpenPrinterSetting()
        {
            using (PrinterSettingForm f = new PrinterSettingForm())
            {
                f.ShowDialog(this);
            }
            // The settings dialog may have changed the installed printers, so the list and default
            // selection are rebuilt afterwards.
            ReloadPrinters();
        }

        private void _btnPProp_Click(object sender, EventArgs e)
        {
            OpenPrinterProperties();
        }

        private void OpenPrinterProperties()
        {
            if (_cmbPrinter.SelectedItem == null)
            {
                MessageBox.Show("请先选择打印机。");
                return;
            }
            string name = _cmbPrinter.SelectedItem.ToString();
            IntPtr hPrinter = IntPtr.Zero;
            try
            {
                // The handle is opened on the printer name from the combo box; on failure the
                // finally block skips ClosePrinter because the handle is still zero.
                if (!OpenPrinter(name, out hPrinter, IntPtr.Zero))
                {
                    MessageBox.Show("打开打印机失败。");
                    return;
                }
                // Shows the driver's properties dialog owned by this window.
                PrinterProperties(this.Handle, hPrinter);
            }
            finally
            {
                if (hPrinter != IntPtr.Zero) ClosePrinter(hPrinter);
            }
        }

        private void _btnOpen_Click(object sender, EventArgs e)
        {
            OpenPdf();
        }

        private void OpenPdf()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "PDF 文件|*.pdf|所有文件|*.*";
            if (dlg.ShowDialog(this) != DialogResult.OK) return;
            _pdfFile = dlg.FileName;
            // A count of zero or less is treated as an unreadable file; _pdfFile is already set at
            // that point.
            _pageCount = PdfRenderer.GetPageCount(_pdfFile);
            if (_pageCount <= 0)
            {
                MessageBox.Show("无法解析 PDF 文件。");
                return;
            }
            // Opening a file resets page and zoom, but rotation, crop and split settings carry
            // over to the new document.
            _curPage = 0;
            _zoom = 1f;
            RefreshPreview();
        }

        private void RefreshPreview()
        {
            // 上一张预览图由本窗体生成，换图前释放
            if (_preview.Image != null) { Image old = _preview.Image; _preview.Image = null; old.Dispose(); }
            // With no document there is nothing to render, and the page and zoom labels keep their
            // previous text.
            if (string.IsNullOrEmpty(_pdfFile))
            {
                _preview.Image = null;
                return;
            }
            try
            {
                // 分割模式：2x2 显示连续四页
                if (_btnSplit != null && _btnSplit.Checked)
                {
                    _preview.Image = RenderSplit();
                }
                else
                {
                    SizeF sz = PdfRenderer.GetPageSize(_pdfFile, _curPage);
                    float z = _zoom;
                    // Guards against a non-positive zoom so the size calculation never goes to
                    // zero or below.
                    if (z <= 0) z = 1f;
                    // Each side is at least 40 pixels; a 600×800 page size at zoom 1.2 renders as
                    // 720×960.
                    int w = Math.Max(40, (int)(sz.Width * z));
                    int h = Math.Max(40, (int)(sz.Height * z));
                    Bitmap bmp = PdfRenderer.RenderPage(_pdfFile, _curPage, w, h);
                    // The rotated or cropped copy replaces the bitmap, which is released.
                    if (_rotate != 0 && bmp != null)
                    {
                        // Each transform returns a new bitmap, so the intermediate one is disposed
                        // to keep only the final image alive.
                        Bitmap src = bmp;
                        bmp = RotateImage(src, _rotate);
                        src.Dispose();
                    }
                    if (_cropMode && bmp != null)
                    {
                        Bitmap src = bmp;
                        bmp = CropCenter(src);
                        src.Dispose();
                    }
                    _preview.Image = bmp;
                }
                // The label is updated only after rendering succeeds; the catch block replaces it
                // with an error text.
                _lblPage.Text = " 页码: " + (_curPage + 1) + "/" + _pageCount + " ";
                _lblZoom.Text = "缩放: " + (_zoom * 100).ToString("0") + "%"
                    + (_rotate != 0 ? " 旋转:" + _rotate + "°" : "")
                    + (_cropMode ? " [裁剪]" : "")
                    + (_btnSplit != null && _btnSplit.Checked ? " [分割]" : "");
            }
            catch (Exception ex)
            {
                _preview.Image = null;
                _lblPage.Text = " 渲染错误 ";
                MessageBox.Show("渲染失败：" + ex.Message);
            }
        }

        private Bitmap RenderSplit()
        {
            // 2x2 分割
            int cellW = 360, cellH = 480;
            // Two 360×480 cells plus a 10-pixel gap give a 730×970 canvas with a white background.
            Bitmap dest = new Bitmap(cellW * 2 + 10, cellH * 2 + 10);
            using (Graphics g = Graphics.FromImage(dest))
            {
                g.Clear(Color.White);
                for (int r = 0; r < 2; r++)
                {
                    for (int c = 0; c < 2; c++)
                    {
                        // Cells show consecutive pages starting at the current page, left to right
                        // and then top to bottom.
                        int idx = _curPage + r * 2 + c;
                        // Past the last page the inner loop stops, so with 6 pages and current
                        // page 4 the top row shows pages 4 and 5 and the bottom row stays blank.
                        if (idx >= _pageCount) break;
                        Bitmap bmp = PdfRenderer.RenderPageFit(_pdfFile, idx, cellW - 4, cellH - 4, 1f);
                        if (bmp != null)
                        {
                            // Cells are spaced 365 pixels across and 485 down, and each page is
                            // drawn 4 pixels smaller than its cell.
                            g.DrawImage(bmp, c * (cellW + 5), r * (cellH + 5), cellW - 4, cellH - 4);
                            bmp.Dispose();
                        }
                    }
                }
            }
            return dest;
        }

        private static Bitmap RotateImage(Bitmap src, int angle)
        {
            switch (angle)
            {
                case 90:
                case 270:
                {
                    // Quarter turns swap width and height, so a 600×800 source yields an 800×600
                    // result.
                    Bitmap dest = new Bitmap(src.Height, src.Width);
                    using (Graphics g = Graphics.FromImage(dest))
                    {
                        // Moving the origin to the destination centre, rotating, then shifting
                        // back by half the source size makes the source rotate about its own
                        // centre and land inside the swapped canvas.
                        g.TranslateTransform(dest.Width / 2f, dest.Height / 2f);
                        g.RotateTransform(angle);
                        g.TranslateTransform(-src.Width / 2f, -src.Height / 2f);
                        g.DrawImage(src, 0, 0);
                    }
                    return dest;
                }
                case 180:
                {
                    Bitmap dest = new Bitmap(src.Width, src.Height);
                    using (Graphics g = Graphics.FromImage(dest))
                    {
                        g.TranslateTransform(src.Width / 2f, src.Height / 2f);
                        g.RotateTransform(180f);
                        g.TranslateTransform(-src.Width / 2f, -src.Height / 2f);
                        g.DrawImage(src, 0, 0);
                    }
                    return dest;
                }
                default:
                    // Any other angle returns a copy rather than the source itself, so the caller
                    // can always dispose the source.
                    return (Bitmap)src.Clone();
            }
        }

        private static Bitmap CropCenter(Bitmap src)
        {
            // Keeps the central 80 percent: a 1000×1200 bitmap becomes 800×960, taken from offset
            // (100, 120).
            int w = (int)(src.Width * 0.8);
            int h = (int)(src.Height * 0.8);
            Bitmap dest = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(dest))
            {
                g.DrawImage(src, new Rectangle(0, 0, w, h), new Rectangle((src.Width - w) / 2, (src.Height - h) / 2, w, h), GraphicsUnit.Pixel);
            }
            return dest;
        }

        private void _btnPrint_Click(object sender, EventArgs e)
        {
            DoPrint();
        }

        private void DoPrint()
        {
            if (string.IsNullOrEmpty(_pdfFile))
            {
                MessageBox.Show("请先打开 PDF 文件。");
                return;
            }
            // If parsing fails, TryParse sets the value to 0, so a bad start becomes 1 after
            // clamping and a bad end makes the range invalid.
            int from = 1, to = _pageCount;
            int.TryParse(_txtFrom.Text, out from);
            int.TryParse(_txtTo.Text, out to);
            if (from < 1) from = 1;
            if (to > _pageCount) to = _pageCount;
            // Example: with 5 pages, "1" to "999" is clamped to 1–5; "4" to "2" is rejected here.
            if (from > to) { MessageBox.Show("打印范围无效。"); return; }
            int copies = (int)_udCopies.Value;
            // One progress step per printed page per copy, so 5 pages and 2 copies give a maximum
            // of 10.
            _pgBar.Maximum = (to - from + 1) * copies;
            _pgBar.Value = 0;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // Exceptions from either print path, including a failed raw send, end up in the
                // message below, and the cursor is restored in the finally block.
                if (_noDriver) PrintRaw(from, to, copies);
                else PrintViaDriver(from, to, copies);
            }
            catch (Exception ex)
            {
                MessageBox.Show("打印失败：" + ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void PrintViaDriver(int from, int to, int copies)
        {
            // The zoom, rotation, crop and split preview settings are not used here; each page is
            // rendered to the full page bounds.
            PrintDocument pd = new PrintDocument();
            if (_cmbPrinter.SelectedItem != null) pd.PrinterSettings.PrinterName = _cmbPrinter.SelectedItem.ToString();
            for (int c = 0; c < copies; c++)
            {
                int page = from;
                // The handler captures the loop variable page, so each Print call renders
                // whichever page the loop below has reached.
                PrintPageEventHandler h = delegate(object s, PrintPageEventArgs e)
                {
                    int pageIdx = page - 1;
                    Bitmap bmp = PdfRenderer.RenderPage(_pdfFile, pageIdx, e.PageBounds.Width, e.PageBounds.Height);
                    if (bmp != null)
                    {
                        e.Graphics.DrawImage(bmp, 0, 0, e.PageBounds.Width, e.PageBounds.Height);
                        bmp.Dispose();
                    }
                    // Each Print call produces a one-page job; the loop starts a new job for the
                    // next page.
                    e.HasMorePages = false;
                };
                pd.PrintPage += h;
                // The copy loop repeats the whole range, so copies come out collated: 1–5, then
                // 1–5 again.
                for (; page <= to; page++)
                {
                    pd.Print();
                    _pgBar.Value = Math.Min(_pgBar.Value + 1, _pgBar.Maximum);
                    Application.DoEvents();
                }
                // The handler is removed so the next copy's handler, with its own captured page,
                // is the only one attached.
                pd.PrintPage -= h;
            }
        }

        private void PrintRaw(int from, int to, int copies)
        {
            for (int c = 0; c < copies; c++)
            {
                for (int p = from; p <= to; p++)
                {
                    // Each page is rendered, saved as BMP bytes and sent on its own to the device
                    // path.
                    Bitmap bmp = PdfRenderer.RenderPage(_pdfFile, p - 1, 0, 0);
                    byte[] data = null;
                    using (MemoryStream ms = new MemoryStream())
                    {
                        bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
                        data = ms.ToArray();
                        bmp.Dispose();
                    }
                    bool ok = PrinterService.SendBytestoPrinterNoDriver(_devPath, data, false);
                    // A failed send stops the job; pages already sent are not recalled, and
                    // DoPrint shows the message.
                    if (!ok) throw new Exception("无驱动发送失败: " + _devPath);
                    _pgBar.Value = Math.Min(_pgBar.Value + 1, _pgBar.Maximum);
                    // DoEvents lets the window repaint the progress bar between pages while
                    // printing runs on the UI thread.
                    Application.DoEvents();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container; the preview bitmap belongs to the PictureBox, which
            // is disposed with the form's controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the toolbar, the three group boxes and the bottom buttons, wires each Click
        /// handler and the form's Resize to _form_Resize; the starting bounds match what
        /// _form_Resize computes for a 1024×760 client.
        /// </summary>
        private void InitializeComponent()
        {
            this._ts = new System.Windows.Forms.ToolStrip();
            this._btnFirst = new System.Windows.Forms.ToolStripButton();
            this._btnPrev = new System.Windows.Forms.ToolStripButton();
            this._btnNext = new System.Windows.Forms.ToolStripButton();
            this._btnLast = new System.Windows.Forms.ToolStripButton();
            this._lblPage = new System.Windows.Forms.ToolStripLabel();
            this._btnZoomIn = new System.Windows.Forms.ToolStripButton();
            this._btnZoomOut = new System.Windows.Forms.ToolStripButton();
            this._btnFit = new System.Windows.Forms.ToolStripButton();
            this._btnRotateL = new System.Windows.Forms.ToolStripButton();
            this._btnRotateR = new System.Windows.Forms.ToolStripButton();
            this._btnCrop = new System.Windows.Forms.ToolStripButton();
            this._btnSplit = new System.Windows.Forms.ToolStripButton();
            this._gSetting = new System.Windows.Forms.GroupBox();
            this._lblCurrent = new System.Windows.Forms.Label();
            this._btnPProp = new System.Windows.Forms.Button();
            this._btnPSetting = new System.Windows.Forms.Button();
            this._btnNoDriver = new System.Windows.Forms.Button();
            this._cmbPrinter = new System.Windows.Forms.ComboBox();
            this._lblPrinterLabel = new System.Windows.Forms.Label();
            this._gProcess = new System.Windows.Forms.GroupBox();
            this._pgBar = new System.Windows.Forms.ProgressBar();
            this._txtTo = new System.Windows.Forms.TextBox();
            this._txtFrom = new System.Windows.Forms.TextBox();
            this._lblTo = new System.Windows.Forms.Label();
            this._lblRange = new System.Windows.Forms.Label();
            this._udCopies = new System.Windows.Forms.NumericUpDown();
            this._lblCopies = new System.Windows.Forms.Label();
            this._gPreview = new System.Windows.Forms.GroupBox();
            this._preview = new System.Windows.Forms.PictureBox();
            this._lblZoom = new System.Windows.Forms.Label();
            this._btnOpen = new System.Windows.Forms.Button();
            this._btnPrint = new System.Windows.Forms.Button();
            this._ts.SuspendLayout();
            this._gSetting.SuspendLayout();
            this._gProcess.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._udCopies)).BeginInit();
            this._gPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._preview)).BeginInit();
            this.SuspendLayout();
            // _ts
            this._ts.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._ts.ImageScalingSize = new System.Drawing.Size(18, 18);
            this._ts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._btnFirst, this._btnPrev, this._btnNext, this._btnLast, this._lblPage,
            this._btnZoomIn, this._btnZoomOut, this._btnFit, this._btnRotateL, this._btnRotateR, this._btnCrop, this._btnSplit});
            this._ts.Location = new System.Drawing.Point(0, 0);
            this._ts.Name = "_ts";
            this._ts.Size = new System.Drawing.Size(1024, 26);
            this._ts.TabIndex = 0;
            // _btnFirst
            this._btnFirst.Name = "_btnFirst";
            this._btnFirst.Size = new System.Drawing.Size(25, 23);
            this._btnFirst.Text = "|◀";
            this._btnFirst.ToolTipText = "首条";
            this._btnFirst.Click += new System.EventHandler(this._btnFirst_Click);
            // _btnPrev
            this._btnPrev.Name = "_btnPrev";
            this._btnPrev.Size = new System.Drawing.Size(23, 23);
            this._btnPrev.Text = "◀";
            this._btnPrev.ToolTipText = "上一条";
            this._btnPrev.Click += new System.EventHandler(this._btnPrev_Click);
            // _btnNext
            this._btnNext.Name = "_btnNext";
            this._btnNext.Size = new System.Drawing.Size(23, 23);
            this._btnNext.Text = "▶";
            this._btnNext.ToolTipText = "下一条";
            this._btnNext.Click += new System.EventHandler(this._btnNext_Click);
            // _btnLast
            this._btnLast.Name = "_btnLast";
            this._btnLast.Size = new System.Drawing.Size(25, 23);
            this._btnLast.Text = "▶|";
            this._btnLast.ToolTipText = "末条";
            this._btnLast.Click += new System.EventHandler(this._btnLast_Click);
            // _lblPage
            this._lblPage.Name = "_lblPage";
            this._lblPage.Size = new System.Drawing.Size(62, 23);
            this._lblPage.Text = " 页码: -/- ";
            // _btnZoomIn
            this._btnZoomIn.Name = "_btnZoomIn";
            this._btnZoomIn.Size = new System.Drawing.Size(24, 23);
            this._btnZoomIn.Text = "＋";
            this._btnZoomIn.ToolTipText = "放大";
            this._btnZoomIn.Click += new System.EventHandler(this._btnZoomIn_Click);
            // _btnZoomOut
            this._btnZoomOut.Name = "_btnZoomOut";
            this._btnZoomOut.Size = new System.Drawing.Size(24, 23);
            this._btnZoomOut.Text = "－";
            this._btnZoomOut.ToolTipText = "缩小";
            this._btnZoomOut.Click += new System.EventHandler(this._btnZoomOut_Click);
            // _btnFit
            this._btnFit.Name = "_btnFit";
            this._btnFit.Size = new System.Drawing.Size(23, 23);
            this._btnFit.Text = "□";
            this._btnFit.ToolTipText = "自适应";
            this._btnFit.Click += new System.EventHandler(this._btnFit_Click);
            // _btnRotateL
            this._btnRotateL.Name = "_btnRotateL";
            this._btnRotateL.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._btnRotateL.Size = new System.Drawing.Size(23, 23);
            this._btnRotateL.Text = "⟲";
            this._btnRotateL.ToolTipText = "页面左旋转";
            this._btnRotateL.Click += new System.EventHandler(this._btnRotateL_Click);
            // _btnRotateR
            this._btnRotateR.Name = "_btnRotateR";
            this._btnRotateR.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._btnRotateR.Size = new System.Drawing.Size(23, 23);
            this._btnRotateR.Text = "⟳";
            this._btnRotateR.ToolTipText = "页面旋转";
            this._btnRotateR.Click += new System.EventHandler(this._btnRotateR_Click);
            // _btnCrop
            this._btnCrop.Name = "_btnCrop";
            this._btnCrop.Size = new System.Drawing.Size(28, 23);
            this._btnCrop.Text = "✂";
            this._btnCrop.ToolTipText = "裁剪";
            this._btnCrop.Click += new System.EventHandler(this._btnCrop_Click);
            // _btnSplit
            this._btnSplit.Name = "_btnSplit";
            this._btnSplit.Size = new System.Drawing.Size(23, 23);
            this._btnSplit.Text = "⊞";
            this._btnSplit.ToolTipText = "分割";
            this._btnSplit.Click += new System.EventHandler(this._btnSplit_Click);

            // _gSetting
            this._gSetting.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._gSetting.Controls.Add(this._lblCurrent);
            this._gSetting.Controls.Add(this._btnPProp);
            this._gSetting.Controls.Add(this._btnPSetting);
            this._gSetting.Controls.Add(this._btnNoDriver);
            this._gSetting.Controls.Add(this._cmbPrinter);
            this._gSetting.Controls.Add(this._lblPrinterLabel);
            this._gSetting.Location = new System.Drawing.Point(12, 36);
            this._gSetting.Name = "_gSetting";
            this._gSetting.Size = new System.Drawing.Size(1000, 88);
            this._gSetting.TabIndex = 1;
            this._gSetting.TabStop = false;
            this._gSetting.Text = "打印设置";
            // _lblCurrent
            this._lblCurrent.ForeColor = System.Drawing.Color.Red;
            this._lblCurrent.Location = new System.Drawing.Point(90, 56);
            this._lblCurrent.Name = "_lblCurrent";
            this._lblCurrent.Size = new System.Drawing.Size(400, 22);
            this._lblCurrent.TabIndex = 5;
            this._lblCurrent.Text = "当前打印机: (未选择)";
            // _btnPProp
            this._btnPProp.Location = new System.Drawing.Point(550, 22);
            this._btnPProp.Name = "_btnPProp";
            this._btnPProp.Size = new System.Drawing.Size(100, 28);
            this._btnPProp.TabIndex = 4;
            this._btnPProp.Text = "打印机属性";
            this._btnPProp.UseVisualStyleBackColor = true;
            this._btnPProp.Click += new System.EventHandler(this._btnPProp_Click);
            // _btnPSetting
            this._btnPSetting.Location = new System.Drawing.Point(440, 22);
            this._btnPSetting.Name = "_btnPSetting";
            this._btnPSetting.Size = new System.Drawing.Size(100, 28);
            this._btnPSetting.TabIndex = 3;
            this._btnPSetting.Text = "打印机设置";
            this._btnPSetting.UseVisualStyleBackColor = true;
            this._btnPSetting.Click += new System.EventHandler(this._btnPSetting_Click);
            // _btnNoDriver
            this._btnNoDriver.Location = new System.Drawing.Point(360, 22);
            this._btnNoDriver.Name = "_btnNoDriver";
            this._btnNoDriver.Size = new System.Drawing.Size(70, 28);
            this._btnNoDriver.TabIndex = 2;
            this._btnNoDriver.Text = "无驱动";
            this._btnNoDriver.UseVisualStyleBackColor = true;
            this._btnNoDriver.Click += new System.EventHandler(this._btnNoDriver_Click);
            // _cmbPrinter
            this._cmbPrinter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbPrinter.Location = new System.Drawing.Point(90, 24);
            this._cmbPrinter.Name = "_cmbPrinter";
            this._cmbPrinter.Size = new System.Drawing.Size(260, 25);
            this._cmbPrinter.TabIndex = 1;
            // _lblPrinterLabel
            this._lblPrinterLabel.Location = new System.Drawing.Point(12, 27);
            this._lblPrinterLabel.Name = "_lblPrinterLabel";
            this._lblPrinterLabel.Size = new System.Drawing.Size(70, 20);
            this._lblPrinterLabel.TabIndex = 0;
            this._lblPrinterLabel.Text = "打印机";

            // _gProcess
            this._gProcess.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._gProcess.Controls.Add(this._pgBar);
            this._gProcess.Controls.Add(this._txtTo);
            this._gProcess.Controls.Add(this._txtFrom);
            this._gProcess.Controls.Add(this._lblTo);
            this._gProcess.Controls.Add(this._lblRange);
            this._gProcess.Controls.Add(this._udCopies);
            this._gProcess.Controls.Add(this._lblCopies);
            this._gProcess.Location = new System.Drawing.Point(12, 132);
            this._gProcess.Name = "_gProcess";
            this._gProcess.Size = new System.Drawing.Size(1000, 92);
            this._gProcess.TabIndex = 2;
            this._gProcess.TabStop = false;
            this._gProcess.Text = "进度";
            // _pgBar
            this._pgBar.Location = new System.Drawing.Point(12, 60);
            this._pgBar.Name = "_pgBar";
            this._pgBar.Size = new System.Drawing.Size(560, 20);
            this._pgBar.TabIndex = 6;
            // _txtTo
            this._txtTo.Location = new System.Drawing.Point(320, 24);
            this._txtTo.Name = "_txtTo";
            this._txtTo.Size = new System.Drawing.Size(50, 23);
            this._txtTo.TabIndex = 5;
            this._txtTo.Text = "999";
            // _txtFrom
            this._txtFrom.Location = new System.Drawing.Point(230, 24);
            this._txtFrom.Name = "_txtFrom";
            this._txtFrom.Size = new System.Drawing.Size(50, 23);
            this._txtFrom.TabIndex = 4;
            this._txtFrom.Text = "1";
            // _lblTo
            this._lblTo.Location = new System.Drawing.Point(286, 27);
            this._lblTo.Name = "_lblTo";
            this._lblTo.Size = new System.Drawing.Size(30, 20);
            this._lblTo.TabIndex = 3;
            this._lblTo.Text = "至";
            // _lblRange
            this._lblRange.Location = new System.Drawing.Point(160, 27);
            this._lblRange.Name = "_lblRange";
            this._lblRange.Size = new System.Drawing.Size(70, 20);
            this._lblRange.TabIndex = 2;
            this._lblRange.Text = "打印范围";
            // _udCopies
            this._udCopies.Location = new System.Drawing.Point(90, 24);
            this._udCopies.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this._udCopies.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._udCopies.Name = "_udCopies";
            this._udCopies.Size = new System.Drawing.Size(60, 23);
            this._udCopies.TabIndex = 1;
            this._udCopies.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // _lblCopies
            this._lblCopies.Location = new System.Drawing.Point(12, 27);
            this._lblCopies.Name = "_lblCopies";
            this._lblCopies.Size = new System.Drawing.Size(70, 20);
            this._lblCopies.TabIndex = 0;
            this._lblCopies.Text = "份数";

            // _gPreview
            this._gPreview.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._gPreview.Controls.Add(this._preview);
            this._gPreview.Controls.Add(this._lblZoom);
            this._gPreview.Location = new System.Drawing.Point(12, 232);
            this._gPreview.Name = "_gPreview";
            this._gPreview.Size = new System.Drawing.Size(1000, 460);
            this._gPreview.TabIndex = 3;
            this._gPreview.TabStop = false;
            this._gPreview.Text = "预览";
            // _preview
            this._preview.BackColor = System.Drawing.Color.White;
            this._preview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._preview.Dock = System.Windows.Forms.DockStyle.Fill;
            this._preview.Location = new System.Drawing.Point(3, 19);
            this._preview.Name = "_preview";
            this._preview.Size = new System.Drawing.Size(994, 416);
            this._preview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._preview.TabIndex = 0;
            this._preview.TabStop = false;
            // _lblZoom
            this._lblZoom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._lblZoom.Location = new System.Drawing.Point(3, 435);
            this._lblZoom.Name = "_lblZoom";
            this._lblZoom.Size = new System.Drawing.Size(994, 22);
            this._lblZoom.TabIndex = 1;
            this._lblZoom.Text = "缩放: 100%";
            this._lblZoom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // _btnOpen
            this._btnOpen.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this._btnOpen.Location = new System.Drawing.Point(772, 706);
            this._btnOpen.Name = "_btnOpen";
            this._btnOpen.Size = new System.Drawing.Size(110, 32);
            this._btnOpen.TabIndex = 4;
            this._btnOpen.Text = "打开PDF";
            this._btnOpen.UseVisualStyleBackColor = true;
            this._btnOpen.Click += new System.EventHandler(this._btnOpen_Click);
            // _btnPrint
            this._btnPrint.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this._btnPrint.Location = new System.Drawing.Point(892, 706);
            this._btnPrint.Name = "_btnPrint";
            this._btnPrint.Size = new System.Drawing.Size(110, 32);
            this._btnPrint.TabIndex = 5;
            this._btnPrint.Text = "打印";
            this._btnPrint.UseVisualStyleBackColor = true;
            this._btnPrint.Click += new System.EventHandler(this._btnPrint_Click);

            // PdfPrintForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.ClientSize = new System.Drawing.Size(1024, 760);
            this.Controls.Add(this._btnPrint);
            this.Controls.Add(this._btnOpen);
            this.Controls.Add(this._gPreview);
            this.Controls.Add(this._gProcess);
            this.Controls.Add(this._gSetting);
            this.Controls.Add(this._ts);
            this.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.Name = "PdfPrintForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PDF 打印";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Resize += new System.EventHandler(this._form_Resize);
            this._ts.ResumeLayout(false);
            this._ts.PerformLayout();
            this._gSetting.ResumeLayout(false);
            this._gProcess.ResumeLayout(false);
            this._gProcess.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._udCopies)).EndInit();
            this._gPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._preview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
