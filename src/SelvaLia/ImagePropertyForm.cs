/*
 * Edits one image element of a LabelObject in a modal dialog: it takes a picture from a file, the
 * built-in icon library or a capture of the primary screen, shows it in a preview, can run one
 * transform and one pixel filter on it, and edits position, size, transparency, no-print and lock
 * settings. Two fields carry the image between steps: _currentImage is the bitmap in the preview,
 * and _rawImageBytes holds the undecoded source bytes. On OK, ApplyTo stores the raw bytes if
 * there are any, and otherwise stores the preview encoded as PNG. Processing clears the raw bytes,
 * so a processed result is the one that gets saved.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Drawing.Drawing2D;

namespace SelvaLia
{
    /// <summary>
    /// The form owns _currentImage and disposes it whenever it is replaced. _obj is changed only
    /// through ApplyTo, so cancelling leaves the element as it was.
    /// </summary>
    [System.ComponentModel.DesignerCategory("Form")]
    public class ImagePropertyForm : Form
    {
        /// <summary>
        /// The element being edited. LoadValues reads it once in the constructor, ApplyProcessing
        /// falls back to its ImageData when there is no preview, and the OK button writes back into
        /// it.
        /// </summary>
        private readonly LabelObject _obj;
        /// <summary>
        /// Owned by the form: SetCurrentImage and ApplyProcessing dispose the old instance before
        /// they replace it.
        /// </summary>
        private Bitmap _currentImage;            // 预览中的当前图片（位图）
        /// <summary>
        /// Null after a screen capture or after ApplyProcessing; ApplyTo then encodes _currentImage
        /// as PNG instead.
        /// </summary>
        private byte[] _rawImageBytes;           // 原始字节（SVG 或其他格式保留可矢量缩放）
        /// <summary>
        /// Starts as white and changes only through the colour dialog or LoadValues. It reaches the
        /// element only in ApplyTo.
        /// </summary>
        private int _transArgb = Color.White.ToArgb();

        // ---- 控件字段 ----
        private System.Windows.Forms.GroupBox grpSrc;
        private System.Windows.Forms.RadioButton _rbFile;
        private System.Windows.Forms.RadioButton _rbDb;
        private System.Windows.Forms.RadioButton _rbScreen;
        private System.Windows.Forms.Button _btnPick;
        private System.Windows.Forms.Label lblPreviewTitle;
        private System.Windows.Forms.PictureBox _picPreview;
        private System.Windows.Forms.RadioButton _rbFixed;
        private System.Windows.Forms.GroupBox grpIcon;
        private System.Windows.Forms.Label lblIconCat;
        private System.Windows.Forms.ComboBox _cboIconCat;
        private System.Windows.Forms.Label lblIconHint;
        private System.Windows.Forms.ListView _lvIcons;
        private System.Windows.Forms.ImageList _ilIcons;
        private System.Windows.Forms.GroupBox grpProc;
        private System.Windows.Forms.Label lblResizeLabel;
        private System.Windows.Forms.ComboBox _cboResize;
        private System.Windows.Forms.Label lblProcessLabel;
        private System.Windows.Forms.ComboBox _cboProcess;
        private System.Windows.Forms.Label lblThresholdLabel;
        private System.Windows.Forms.TrackBar _tbThreshold;
        private System.Windows.Forms.Label _lblThreshold;
        private System.Windows.Forms.Button _btnApply;
        private System.Windows.Forms.GroupBox grpPos;
        private System.Windows.Forms.Label lblPosX;
        private System.Windows.Forms.NumericUpDown _udX;
        private System.Windows.Forms.Label lblPosY;
        private System.Windows.Forms.NumericUpDown _udY;
        private System.Windows.Forms.Label lblPosW;
        private System.Windows.Forms.NumericUpDown _udW;
        private System.Windows.Forms.Label lblPosH;
        private System.Windows.Forms.NumericUpDown _udH;
        private System.Windows.Forms.GroupBox grpAdv;
        private System.Windows.Forms.CheckBox _chkTransparent;
        private System.Windows.Forms.Button _btnTransColor;
        private System.Windows.Forms.CheckBox _chkNoPrint;
        private System.Windows.Forms.CheckBox _chkLocked;
        private System.Windows.Forms.Panel bottom;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        /// <summary>
        /// Null unless a designer container is created; Dispose checks for that.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        // ---- 控件构造 ----

        public ImagePropertyForm()
            : this(new LabelObject()) { }
        /// <summary>
        /// InitializeComponent has to run first because LoadValues writes into the controls, and
        /// _obj has to be set before LoadValues reads it.
        /// </summary>
        public ImagePropertyForm(LabelObject obj)
        {
            InitializeComponent();
            Icon = AppIcons.Logo;
            _obj = obj;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Font = new Font("Microsoft YaHei UI", 9f);
            LoadValues();
            // Runs last, after LoadValues has filled the controls.
            FormFitHelper.FitToScreen(this);
        }

        // ---------------- 事件逻辑 ----------------

        private void _btnPick_Click(object sender, EventArgs e) { PickImage(); }

        private void _cboProcess_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Other filters leave the track bar disabled, but its value is still passed to
            // ProcessImage, where only filter 2 reads it.
            _tbThreshold.Enabled = (_cboProcess.SelectedIndex == 2);   // "黑白(阈值)"
        }
        private void _tbThreshold_Scroll(object sender, EventArgs e)
        {
            // Only Scroll updates the text. The designer sets the initial text to match the
            // initial value of 128.
            _lblThreshold.Text = "阈值: " + _tbThreshold.Value;
        }
        private void _btnApply_Click(object sender, EventArgs e) { ApplyProcessing(); }
        private void _chkTransparent_CheckedChanged(object sender, EventArgs e)
        {
            // LoadValues sets _chkTransparent from the element, which fires this handler, so the
            // button state follows the loaded value.
            _btnTransColor.Enabled = _chkTransparent.Checked;
        }
        private void _btnTransColor_Click(object sender, EventArgs e)
        {
            // The dialog opens on the current colour. If it is cancelled, _transArgb keeps its old
            // value.
            using (var cd = new ColorDialog())
            {
                cd.Color = Color.FromArgb(_transArgb);
                if (cd.ShowDialog(this) == DialogResult.OK) _transArgb = cd.Color.ToArgb();
            }
        }
        /// <summary>
        /// btnOk has DialogResult.OK, so the form closes after this runs. Cancel never calls
        /// ApplyTo.
        /// </summary>
        private void _btnOk_Click(object sender, EventArgs e)
        {
            // 写回对象：有原始字节则保留，否则将当前预览图存为 PNG
            ApplyTo(_obj);
        }

        // ---------------- 选图 ----------------
        private void PickImage()
        {
            // Chooses the source from whichever radio button is checked. Only the file and screen
            // branches load a new image here.
            if (_rbFile.Checked)
            {
                using (var ofd = new OpenFileDialog())
                {
                    ofd.Filter = "图片/SVG (*.png;*.jpg;*.jpeg;*.bmp;*.gif;*.svg;*.emf;*.wmf)|*.png;*.jpg;*.jpeg;*.bmp;*.gif;*.svg;*.emf;*.wmf|所有文件 (*.*)|*.*";
                    if (ofd.ShowDialog(this) != DialogResult.OK) return;
                    try
                    {
                        // The file bytes are kept as the raw bytes, so OK stores the file
                        // unchanged unless processing is applied afterwards.
                        var bytes = File.ReadAllBytes(ofd.FileName);
                        var bmp = LoadImage(bytes);
                        // An empty file decodes to null and is ignored without a message.
                        if (bmp == null) return;
                        SetCurrentImage(bmp, bytes);
                    }
                    catch (Exception ex)
                    {
                        // Read errors and decode errors, such as Image.FromStream rejecting
                        // unsupported data, both end here.
                        MessageBox.Show(this, "加载图片失败：" + ex.Message, "图片属性", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            else if (_rbFixed.Checked)
            {
                // Selecting an icon already previews it, so in this branch the button only
                // re-applies the current selection.
                if (_lvIcons.SelectedItems.Count == 0)
                    MessageBox.Show(this, "请先在下方「固定图片」列表中选择一个图标。", "图片属性", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    ApplySelectedIcon();
            }
            else if (_rbDb.Checked)
            {
                // The database source only shows this notice and leaves the image as it is.
                MessageBox.Show(this, "数据库图片源需要数据库模块支持，请先使用图片文件导入。", "图片属性", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (_rbScreen.Checked)
            {
                try
                {
                    // Captures the full bounds of the primary screen at native size.
                    var sz = Screen.PrimaryScreen.Bounds;
                    var bmp = new Bitmap(sz.Width, sz.Height);
                    using (Graphics g = Graphics.FromImage(bmp)) { g.CopyFromScreen(sz.X, sz.Y, 0, 0, sz.Size); }
                    // No raw bytes go with the capture, so ApplyTo will encode it as PNG.
                    SetCurrentImage(bmp, null);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, "屏幕截图失败：" + ex.Message, "图片属性", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        // 字节 → Bitmap（自动识别 SVG）
        private static Bitmap LoadImage(byte[] bytes)
        {
            // Callers treat null as "nothing to load".
            if (bytes == null || bytes.Length == 0) return null;
            if (SvgRenderer.IsSvg(bytes))
            {
                // SVG content is rasterised at 300×300 for the preview. If rendering returns null,
                // the bytes go on to the GDI+ decoder below.
                var rast = SvgRenderer.Render(bytes, 300, 300);
                if (rast != null) return rast;
            }
            // new Bitmap(img) copies the pixels, so the result does not depend on the stream or
            // image, which are disposed here.
            using (var ms = new MemoryStream(bytes)) using (var img = Image.FromStream(ms)) return new Bitmap(img);
        }

        // 新图入库：记原始字节，刷新预览
        private void SetCurrentImage(Bitmap bmp, byte[] rawBytes)
        {
            // A null bitmap leaves the current image and the raw bytes unchanged.
            if (bmp == null) return;
            // Skips disposal when the same instance is passed again, so the image now being
            // installed is never disposed.
            if (_currentImage != null && !ReferenceEquals(_currentImage, bmp)) _currentImage.Dispose();
            _currentImage = bmp;
            _rawImageBytes = rawBytes;
            _picPreview.Image = bmp;
        }

        // 固定图片：列表项被选中时刷新预览（选一次就显示，无需再点按钮）
        private void _rbFixed_CheckedChanged(object sender, EventArgs e)
        {
            // The icon group is usable only in fixed-image mode. Categories are loaded the first
            // time that mode is checked.
            grpIcon.Enabled = _rbFixed.Checked;
            if (_rbFixed.Checked) LoadIconCategories();
        }
        private void _cboIconCat_SelectedIndexChanged(object sender, EventArgs e) { LoadIconList(); }
        private void _lvIcons_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Previewing on selection happens only in fixed-image mode.
            if (_rbFixed.Checked) ApplySelectedIcon();
        }
        // 初始化分类
        private void LoadIconCategories()
        {
            // Categories load once. Later calls return at once, which keeps the current category
            // and list.
            if (_cboIconCat.Items.Count > 0) return;
            _cboIconCat.Items.Clear();
            // With no library data the combo stays empty and no icon list is built.
            if (!IconLibrary.HasData) { lblIconHint.Text = "未找到内置图片库"; return; }
            foreach (var c in IconLibrary.GetCategories()) _cboIconCat.Items.Add(c);
            // Setting SelectedIndex fires _cboIconCat_SelectedIndexChanged, which fills the list
            // for the first category.
            if (_cboIconCat.Items.Count > 0) _cboIconCat.SelectedIndex = 0; else lblIconHint.Text = "图片库中没有分类";
        }
        // 按分类加载图标列表（缩略图）
        private void LoadIconList()
        {
            // EndUpdate is in finally, so the list redraws even when the catch below swallows an
            // error and leaves the list partly filled.
            _lvIcons.BeginUpdate();
            try
            {
                _lvIcons.Items.Clear();
                _lvIcons.LargeImageList = _ilIcons;
                // The image list is rebuilt for each category, so each item's ImageIndex must
                // point into the new set.
                _ilIcons.Images.Clear();
                if (_cboIconCat.SelectedItem == null) return;
                foreach (var f in IconLibrary.GetIcons(_cboIconCat.SelectedItem.ToString()))
                {
                    var thumb = MakeThumbnail(f.Data, 48);
                    // Icons that fail to make a thumbnail get no list item, so the count below
                    // includes only icons that can be shown.
                    if (thumb == null) continue;
                    _ilIcons.Images.Add(thumb);
                    var lvi = new System.Windows.Forms.ListViewItem(Path.GetFileNameWithoutExtension(f.Name));
                    // The thumbnail was just appended, so Count - 1 is its index.
                    lvi.ImageIndex = _ilIcons.Images.Count - 1;
                    // ApplySelectedIcon reads the IconFile back from Tag to get its
                    // full-resolution bytes.
                    lvi.Tag = f;
                    _lvIcons.Items.Add(lvi);
                }
                lblIconHint.Text = "共 " + _lvIcons.Items.Count + " 个图标，选择后显示到预览区";
            }
            catch { }
            finally { _lvIcons.EndUpdate(); }
        }
        /// <summary>
        /// Fits the image into a size×size white square, keeping its aspect ratio and centring it.
        /// Example with size 48 and a 96×48 source: sx = 0.5 and sy = 1, so s = 0.5; the image is
        /// drawn 48×24 at (0, 12). Any failure returns null.
        /// </summary>
        private static Bitmap MakeThumbnail(byte[] bytes, int size)
        {
            Bitmap src = null;
            try
            {
                if (bytes == null || bytes.Length == 0) return null;
                // SVG is rendered straight at thumbnail size. Other formats are decoded at full
                // size and scaled below.
                src = SvgRenderer.IsSvg(bytes) ? SvgRenderer.Render(bytes, size, size) : LoadImage(bytes);
                if (src == null) return null;
                var thumb = new Bitmap(size, size);
                using (Graphics g = Graphics.FromImage(thumb))
                {
                    g.Clear(Color.White);
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    float sx = (float)size / src.Width, sy = (float)size / src.Height;
                    float s = Math.Min(sx, sy);
                    // Math.Max keeps a very thin image at least one pixel wide or high.
                    int dw = Math.Max(1, (int)(src.Width * s)), dh = Math.Max(1, (int)(src.Height * s));
                    g.DrawImage(src, (size - dw) / 2, (size - dh) / 2, dw, dh);
                }
                return thumb;
            }
            catch { return null; }
            finally { if (src != null) src.Dispose(); }
        }
        /// <summary>
        /// Decodes the selected icon at full preview size and keeps its original bytes, so OK
        /// stores the icon data rather than a re-encoded bitmap.
        /// </summary>
        private void ApplySelectedIcon()
        {
            try
            {
                if (_lvIcons.SelectedItems.Count == 0) return;
                var f = _lvIcons.SelectedItems[0].Tag as IconLibrary.IconFile;
                if (f == null || f.Data == null || f.Data.Length == 0) return;
                var bmp = LoadImage(f.Data);
                if (bmp == null) return;
                SetCurrentImage(bmp, f.Data);   // 保留原始字节（SVG/矢量）
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "载入图标失败：" + ex.Message, "图片属性", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        // ---------------- 图像处理流程 ----------------
        private void ApplyProcessing()
        {
            // Replaces the preview with the transformed and filtered copy. Any error shows a
            // message and leaves the preview as it was.
            try
            {
                var src = _currentImage;
                if (src == null)
                {
                    // With no preview image, processing starts from the element's stored bytes. If
                    // there are none, there is nothing to do; bytes that do not decode are reported
                    // below.
                    if (_obj.ImageData != null) src = LoadImage(_obj.ImageData);
                    else return;
                }
                // An unselected combo gives -1, which matches no case, so ProcessImage returns a
                // plain copy.
                var outb = ProcessImage(src, _cboResize.SelectedIndex, _cboProcess.SelectedIndex, _tbThreshold.Value);
                // A bitmap decoded just for this call is temporary and is released here. The
                // preview bitmap is released on the next line.
                if (!ReferenceEquals(src, _currentImage)) src.Dispose();
                if (_currentImage != null) _currentImage.Dispose();
                _currentImage = outb;
                _rawImageBytes = null;   // 已是新位图，丢弃原始 SVG 字节
                _picPreview.Image = outb;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "图像处理失败：" + ex.Message, "图片属性", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Works on a copy, so src is never changed. Transform indices 0–6 have no case here
        /// because they are only stored as ResizeMode; 7–12 change the pixels. Every replaced
        /// intermediate bitmap is disposed by the using blocks.
        /// </summary>
        private Bitmap ProcessImage(Bitmap src, int resize, int process, int threshold)
        {
            var bmp = new Bitmap(src);
            switch (resize)
            {
                // old is disposed only after RotateImage has drawn it into the new bitmap.
                case 7: using (var old = bmp) bmp = RotateImage(old, 90); break;
                case 8: using (var old = bmp) bmp = RotateImage(old, 180); break;
                case 9: using (var old = bmp) bmp = RotateImage(old, 270); break;
                case 10: bmp.RotateFlip(RotateFlipType.RotateNoneFlipX); break;
                // Rotating 180° and then flipping horizontally gives a vertical flip.
                case 11: bmp.RotateFlip(RotateFlipType.Rotate180FlipX); break;
                // Index 12 returns straight away, so the filter chosen in _cboProcess is not
                // applied on top of the inversion.
                case 12: using (bmp) return Negative(bmp);
            }
            switch (process)
            {
                case 1: using (bmp) return Gray(bmp);
                case 2: using (bmp) return Threshold(bmp, threshold);
                case 3: using (bmp) return Negative(bmp);
                case 4: using (bmp) return Emboss(bmp);
                case 5: using (bmp) return Sharpen(bmp);
                case 6: using (bmp) return Blur(bmp);
                case 7: using (bmp) return Mosaic(bmp, 8);
                case 8: using (bmp) return Sepia(bmp);
                // With no filter, the transformed copy itself is returned, so the caller still
                // gets a bitmap separate from src.
                default: return bmp;
            }
        }
        /// <summary>
        /// For 90 and 270 the output canvas swaps the source width and height; otherwise it keeps
        /// them. The rotation turns around the centre (to the canvas centre, rotate, back by the
        /// source centre), and any area the rotated image does not cover stays white.
        /// </summary>
        private static Bitmap RotateImage(Bitmap src, float angle)
        {
            var dst = angle % 180 == 0 ? new Bitmap(src.Width, src.Height) : new Bitmap(src.Height, src.Width);
            using (Graphics g = Graphics.FromImage(dst))
            {
                g.Clear(Color.White);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // Example: rotating a 200×100 source by 90 gives a 100×200 canvas. The origin
                // moves to (50, 100), the canvas turns, and the image is drawn offset by (-100,
                // -50), so its centre lands on the canvas centre.
                g.TranslateTransform(dst.Width / 2f, dst.Height / 2f);
                g.RotateTransform(angle);
                g.TranslateTransform(-src.Width / 2f, -src.Height / 2f);
                g.DrawImage(src, 0, 0);
            }
            return dst;
        }
        private static Bitmap Gray(Bitmap src)
        {
            var dst = new Bitmap(src.Width, src.Height);
            for (int y = 0; y < src.Height; y++)
                for (int x = 0; x < src.Width; x++)
                {
                    var c = src.GetPixel(x, y);
                    // The weights add up to 1, so the result stays within 0–255. For example, pure
                    // red (255, 0, 0) becomes grey 76. Alpha is kept.
                    int g = (int)(c.R * 0.299 + c.G * 0.587 + c.B * 0.114);
                    dst.SetPixel(x, y, Color.FromArgb(c.A, g, g, g));
                }
            return dst;
        }
        private static Bitmap Threshold(Bitmap src, int th)
        {
            var dst = new Bitmap(src.Width, src.Height);
            for (int y = 0; y < src.Height; y++)
                for (int x = 0; x < src.Width; x++)
                {
                    var c = src.GetPixel(x, y);
                    int g = (int)(c.R * 0.299 + c.G * 0.587 + c.B * 0.114);
                    // Luminance at or above th becomes white. With th 128, a grey of 127 turns
                    // black and a grey of 128 turns white.
                    int v = (g >= th) ? 255 : 0;
                    dst.SetPixel(x, y, Color.FromArgb(c.A, v, v, v));
                }
            return dst;
        }
        private static Bitmap Negative(Bitmap src)
        {
            var dst = new Bitmap(src.Width, src.Height);
            for (int y = 0; y < src.Height; y++)
                for (int x = 0; x < src.Width; x++)
                {
                    var c = src.GetPixel(x, y);
                    // Inverts the colour channels and keeps alpha.
                    dst.SetPixel(x, y, Color.FromArgb(c.A, 255 - c.R, 255 - c.G, 255 - c.B));
                }
            return dst;
        }
        private static Bitmap Emboss(Bitmap src)
        {
            var dst = new Bitmap(src.Width, src.Height);
            // The loops skip the one-pixel border, which keeps the new bitmap's initial pixels.
            for (int y = 1; y < src.Height - 1; y++)
                for (int x = 1; x < src.Width - 1; x++)
                {
                    var c = src.GetPixel(x, y);
                    var n = src.GetPixel(x + 1, y + 1);
                    // Only the red channel is used: the difference from the lower-right neighbour,
                    // offset by 128 and clamped. For example, 200 against 100 gives 228.
                    int v = Math.Max(0, Math.Min(255, c.R - n.R + 128));
                    dst.SetPixel(x, y, Color.FromArgb(c.A, v, v, v));
                }
            return dst;
        }
        private static Bitmap Sharpen(Bitmap src)
        {
            var dst = new Bitmap(src.Width, src.Height);
            // The weights add up to 1, so flat areas stay the same. For example, a centre of 100
            // with four neighbours of 90 gives 500 - 360 = 140. Border pixels are not written and
            // the output is opaque.
            int[,] k = { { 0, -1, 0 }, { -1, 5, -1 }, { 0, -1, 0 } };
            for (int y = 1; y < src.Height - 1; y++)
                for (int x = 1; x < src.Width - 1; x++)
                {
                    int r = 0, g = 0, b = 0;
                    for (int j = -1; j <= 1; j++)
                        for (int i = -1; i <= 1; i++)
                        {
                            var c = src.GetPixel(x + i, y + j);
                            int w = k[j + 1, i + 1];
                            r += c.R * w; g += c.G * w; b += c.B * w;
                        }
                    dst.SetPixel(x, y, Color.FromArgb(255, Math.Max(0, Math.Min(255, r)), Math.Max(0, Math.Min(255, g)), Math.Max(0, Math.Min(255, b))));
                }
            return dst;
        }
        private static Bitmap Blur(Bitmap src)
        {
            var dst = new Bitmap(src.Width, src.Height);
            for (int y = 1; y < src.Height - 1; y++)
                for (int x = 1; x < src.Width - 1; x++)
                {
                    int r = 0, g = 0, b = 0, cnt = 0;
                    for (int j = -1; j <= 1; j++)
                        for (int i = -1; i <= 1; i++)
                        {
                            var c = src.GetPixel(x + i, y + j);
                            r += c.R; g += c.G; b += c.B; cnt++;
                        }
                    // Inside the border cnt is always 9, so each channel is the plain 3×3 mean.
                    // The output is opaque.
                    dst.SetPixel(x, y, Color.FromArgb(255, r / cnt, g / cnt, b / cnt));
                }
            return dst;
        }
        private static Bitmap Mosaic(Bitmap src, int block)
        {
            var dst = new Bitmap(src.Width, src.Height);
            // Steps in blocks of block×block and paints each block with its mean colour. Edge
            // blocks are cut at the bitmap edge; for example, a width of 20 gives blocks starting
            // at x = 0, 8 and 16, and the last one is 4 wide.
            for (int y = 0; y < src.Height; y += block)
                for (int x = 0; x < src.Width; x += block)
                {
                    int r = 0, g = 0, b = 0, cnt = 0;
                    for (int j = y; j < Math.Min(src.Height, y + block); j++)
                        for (int i = x; i < Math.Min(src.Width, x + block); i++)
                        {
                            var c = src.GetPixel(i, j);
                            r += c.R; g += c.G; b += c.B; cnt++;
                        }
                    if (cnt == 0) continue;
                    var col = Color.FromArgb(255, r / cnt, g / cnt, b / cnt);
                    for (int j = y; j < Math.Min(src.Height, y + block); j++)
                        for (int i = x; i < Math.Min(src.Width, x + block); i++)
                            dst.SetPixel(i, j, col);
                }
            return dst;
        }
        private static Bitmap Sepia(Bitmap src)
        {
            var dst = new Bitmap(src.Width, src.Height);
            for (int y = 0; y < src.Height; y++)
                for (int x = 0; x < src.Width; x++)
                {
                    var c = src.GetPixel(x, y);
                    int r = (int)(c.R * 0.393 + c.G * 0.769 + c.B * 0.189);
                    int g = (int)(c.R * 0.349 + c.G * 0.686 + c.B * 0.168);
                    int b = (int)(c.R * 0.272 + c.G * 0.534 + c.B * 0.131);
                    // The sums can go above 255, so each channel is capped. White becomes (255,
                    // 255, 238), because blue is 255 × 0.937 = 238.9, truncated.
                    dst.SetPixel(x, y, Color.FromArgb(c.A, Math.Min(255, r), Math.Min(255, g), Math.Min(255, b)));
                }
            return dst;
        }

        // ---------------- 载入 + 应用 ----------------
        private void LoadValues()
        {
            int rm = _obj.ResizeMode;
            // A stored mode outside 0–6 shows as index 2. The rotation and flip entries, 7–12, are
            // never preselected.
            if (rm < 0 || rm > 6) rm = 2;
            _cboResize.SelectedIndex = rm;

            // 如有图像数据，解码并预览
            if (_obj.ImageData != null)
            {
                try
                {
                    // If decoding throws, _rawImageBytes is never set and both fields stay null.
                    // ApplyTo then leaves the element's ImageData untouched.
                    _currentImage = LoadImage(_obj.ImageData);
                    _rawImageBytes = _obj.ImageData;
                    _picPreview.Image = _currentImage;
                }
                catch { }
            }

            // _rbFile is checked by default, so the icon group starts disabled.
            grpIcon.Enabled = _rbFixed.Checked;

            // The designer limits X and Y to -1000..1000 and width and height to 0..1000. The
            // Value setter throws for values outside these ranges.
            _udX.Value = (decimal)_obj.X;
            _udY.Value = (decimal)_obj.Y;
            _udW.Value = (decimal)_obj.Width;
            _udH.Value = (decimal)_obj.Height;
            _chkTransparent.Checked = _obj.Transparent;
            // A stored value of 0 counts as unset and falls back to white.
            _transArgb = _obj.TransparentColorArgb != 0 ? _obj.TransparentColorArgb : Color.White.ToArgb();
            // The check box shows the inverse of Enable, and ApplyTo inverts it back.
            _chkNoPrint.Checked = !_obj.Enable;
            _chkLocked.Checked = _obj.Locked;
        }

        /// <summary>
        /// Public, so the dialog's settings can be copied onto any element. If there is neither raw
        /// bytes nor a preview, the target's ImageData is left as it was.
        /// </summary>
        public void ApplyTo(LabelObject o)
        {
            if (_rawImageBytes != null && _rawImageBytes.Length > 0)
            {
                // 保留原始字节（SVG/矢量）
                o.ImageData = (byte[])_rawImageBytes.Clone();
            }
            else if (_currentImage != null)
            {
                using (var ms = new MemoryStream())
                {
                    _currentImage.Save(ms, ImageFormat.Png);
                    o.ImageData = ms.ToArray();
                }
            }
            int rm = _cboResize.SelectedIndex;
            // Only the layout modes 0–6 are stored. A rotation or flip choice leaves the element's
            // ResizeMode unchanged.
            if (rm >= 0 && rm <= 6) o.ResizeMode = rm;
            o.X = (double)_udX.Value;
            o.Y = (double)_udY.Value;
            o.Width = (double)_udW.Value;
            o.Height = (double)_udH.Value;
            o.Transparent = _chkTransparent.Checked;
            o.TransparentColorArgb = _transArgb;
            o.Enable = !_chkNoPrint.Checked;
            o.Locked = _chkLocked.Checked;
        }

        // ============================================================
        // InitializeComponent
        // ============================================================
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container, if there is one, before the base Form cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places all controls and wires their events, so it must run before LoadValues.
        /// In the decimal constants, the fourth int is the scale and sign: 65536 gives 0.1 steps,
        /// and the sign bit gives a minimum of -1000.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpSrc = new System.Windows.Forms.GroupBox();
            this._rbFile = new System.Windows.Forms.RadioButton();
            this._rbDb = new System.Windows.Forms.RadioButton();
            this._rbScreen = new System.Windows.Forms.RadioButton();
            this._btnPick = new System.Windows.Forms.Button();
            this.lblPreviewTitle = new System.Windows.Forms.Label();
            this._picPreview = new System.Windows.Forms.PictureBox();
            this._rbFixed = new System.Windows.Forms.RadioButton();
            this.grpIcon = new System.Windows.Forms.GroupBox();
            this.lblIconCat = new System.Windows.Forms.Label();
            this._cboIconCat = new System.Windows.Forms.ComboBox();
            this.lblIconHint = new System.Windows.Forms.Label();
            this._lvIcons = new System.Windows.Forms.ListView();
            this._ilIcons = new System.Windows.Forms.ImageList();
            this.grpProc = new System.Windows.Forms.GroupBox();
            this.lblResizeLabel = new System.Windows.Forms.Label();
            this._cboResize = new System.Windows.Forms.ComboBox();
            this.lblProcessLabel = new System.Windows.Forms.Label();
            this._cboProcess = new System.Windows.Forms.ComboBox();
            this.lblThresholdLabel = new System.Windows.Forms.Label();
            this._tbThreshold = new System.Windows.Forms.TrackBar();
            this._lblThreshold = new System.Windows.Forms.Label();
            this._btnApply = new System.Windows.Forms.Button();
            this.grpPos = new System.Windows.Forms.GroupBox();
            this.lblPosX = new System.Windows.Forms.Label();
            this._udX = new System.Windows.Forms.NumericUpDown();
            this.lblPosY = new System.Windows.Forms.Label();
            this._udY = new System.Windows.Forms.NumericUpDown();
            this.lblPosW = new System.Windows.Forms.Label();
            this._udW = new System.Windows.Forms.NumericUpDown();
            this.lblPosH = new System.Windows.Forms.Label();
            this._udH = new System.Windows.Forms.NumericUpDown();
            this.grpAdv = new System.Windows.Forms.GroupBox();
            this._chkTransparent = new System.Windows.Forms.CheckBox();
            this._btnTransColor = new System.Windows.Forms.Button();
            this._chkNoPrint = new System.Windows.Forms.CheckBox();
            this._chkLocked = new System.Windows.Forms.CheckBox();
            this.bottom = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.grpSrc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picPreview)).BeginInit();
            this.grpIcon.SuspendLayout();
            this.grpProc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._tbThreshold)).BeginInit();
            this.grpPos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._udX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._udY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._udW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._udH)).BeginInit();
            this.grpAdv.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpSrc
            // 
            this.grpSrc.Controls.Add(this._rbFile);
            this.grpSrc.Controls.Add(this._rbDb);
            this.grpSrc.Controls.Add(this._rbScreen);
            this.grpSrc.Controls.Add(this._rbFixed);
            this.grpSrc.Location = new System.Drawing.Point(10, 8);
            this.grpSrc.Name = "grpSrc";
            this.grpSrc.Size = new System.Drawing.Size(200, 128);
            this.grpSrc.TabIndex = 0; this.grpSrc.TabStop = false; this.grpSrc.Text = "来源";
            // 
            // _rbFile
            // 
            this._rbFile.Checked = true;
            this._rbFile.Location = new System.Drawing.Point(15, 26);
            this._rbFile.Name = "_rbFile"; this._rbFile.Size = new System.Drawing.Size(110, 22); this._rbFile.TabIndex = 0; this._rbFile.TabStop = true; this._rbFile.Text = "图片文件"; this._rbFile.UseVisualStyleBackColor = true;
            // 
            // _rbDb
            // 
            this._rbDb.Location = new System.Drawing.Point(15, 52); this._rbDb.Name = "_rbDb"; this._rbDb.Size = new System.Drawing.Size(110, 22); this._rbDb.TabIndex = 1; this._rbDb.Text = "数据库"; this._rbDb.UseVisualStyleBackColor = true;
            // 
            // _rbScreen
            // 
            this._rbScreen.Location = new System.Drawing.Point(15, 78); this._rbScreen.Name = "_rbScreen"; this._rbScreen.Size = new System.Drawing.Size(110, 22); this._rbScreen.TabIndex = 2; this._rbScreen.Text = "屏幕截图"; this._rbScreen.UseVisualStyleBackColor = true;
            // 
            // _rbFixed
            // 
            this._rbFixed.Location = new System.Drawing.Point(15,104); this._rbFixed.Name = "_rbFixed"; this._rbFixed.Size = new System.Drawing.Size(110,22); this._rbFixed.TabIndex = 3; this._rbFixed.Text = "固定图片"; this._rbFixed.UseVisualStyleBackColor = true; this._rbFixed.CheckedChanged += new System.EventHandler(this._rbFixed_CheckedChanged);
            // 
            // _btnPick
            // 
            this._btnPick.Location = new System.Drawing.Point(220, 30); this._btnPick.Name = "_btnPick"; this._btnPick.Size = new System.Drawing.Size(120, 28); this._btnPick.TabIndex = 1; this._btnPick.Text = "选择图片..."; this._btnPick.UseVisualStyleBackColor = true; this._btnPick.Click += new System.EventHandler(this._btnPick_Click);
            // 
            // lblPreviewTitle
            // 
            this.lblPreviewTitle.ForeColor = System.Drawing.Color.Gray; this.lblPreviewTitle.Location = new System.Drawing.Point(220, 66); this.lblPreviewTitle.Name = "lblPreviewTitle"; this.lblPreviewTitle.Size = new System.Drawing.Size(100, 20); this.lblPreviewTitle.TabIndex = 2; this.lblPreviewTitle.Text = "预览区";
            // 
            // _picPreview
            // 
            this._picPreview.BackColor = System.Drawing.Color.White; this._picPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle; this._picPreview.Location = new System.Drawing.Point(220, 88); this._picPreview.Name = "_picPreview"; this._picPreview.Size = new System.Drawing.Size(210, 180); this._picPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom; this._picPreview.TabIndex = 3; this._picPreview.TabStop = false;
            //
            // _cboIconCat / lblIconCat / lblIconHint / _lvIcons / _ilIcons
            //
            this.lblIconCat.Location = new System.Drawing.Point(10,28); this.lblIconCat.Name = "lblIconCat"; this.lblIconCat.Size = new System.Drawing.Size(48,20); this.lblIconCat.TabIndex=0; this.lblIconCat.Text = "分类："; this.lblIconCat.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._cboIconCat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList; this._cboIconCat.Location=new System.Drawing.Point(62,25); this._cboIconCat.Name = "_cboIconCat"; this._cboIconCat.Size=new System.Drawing.Size(150,20); this._cboIconCat.TabIndex=1; this._cboIconCat.SelectedIndexChanged += new System.EventHandler(this._cboIconCat_SelectedIndexChanged);
            this.lblIconHint.ForeColor = System.Drawing.Color.Gray; this.lblIconHint.Location = new System.Drawing.Point(216,28); this.lblIconHint.Name = "lblIconHint"; this.lblIconHint.Size=new System.Drawing.Size(206,20); this.lblIconHint.TabIndex=2; this.lblIconHint.Text="选择图标后自动显示到预览区";
            this._lvIcons.HideSelection = false; this._lvIcons.LargeImageList = this._ilIcons; this._lvIcons.Location=new System.Drawing.Point(10,50); this._lvIcons.MultiSelect=false; this._lvIcons.Name = "_lvIcons"; this._lvIcons.Size=new System.Drawing.Size(410,88); this._lvIcons.TabIndex=3; this._lvIcons.UseCompatibleStateImageBehavior=false; this._lvIcons.View = System.Windows.Forms.View.LargeIcon; this._lvIcons.SelectedIndexChanged += new System.EventHandler(this._lvIcons_SelectedIndexChanged);
            this._ilIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit; this._ilIcons.ImageSize=new System.Drawing.Size(48,48); this._ilIcons.TransparentColor=System.Drawing.Color.Transparent;
            // 
            // grpProc
            // 
            this.grpProc.Controls.Add(this.lblResizeLabel);
            this.grpProc.Controls.Add(this._cboResize);
            this.grpProc.Controls.Add(this.lblProcessLabel);
            this.grpProc.Controls.Add(this._cboProcess);
            this.grpProc.Controls.Add(this.lblThresholdLabel);
            this.grpProc.Controls.Add(this._tbThreshold);
            this.grpProc.Controls.Add(this._lblThreshold);
            this.grpProc.Controls.Add(this._btnApply);
            this.grpProc.Location = new System.Drawing.Point(450, 8); this.grpProc.Name = "grpProc"; this.grpProc.Size = new System.Drawing.Size(200, 260); this.grpProc.TabIndex = 4; this.grpProc.TabStop = false; this.grpProc.Text = "图像处理";
            // 
            // lblResizeLabel
            // 
            this.lblResizeLabel.Location = new System.Drawing.Point(10, 26); this.lblResizeLabel.Name = "lblResizeLabel"; this.lblResizeLabel.Size = new System.Drawing.Size(70, 20); this.lblResizeLabel.TabIndex = 0; this.lblResizeLabel.Text = "缩放方式："; this.lblResizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _cboResize
            // 
            this._cboResize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList; this._cboResize.Items.AddRange(new object[] { "无", "拉伸", "等比缩放", "居中", "平铺", "拉伸填充", "裁剪", "旋转90°", "旋转180°", "旋转270°", "水平翻转", "垂直翻转", "反色" }); this._cboResize.Location = new System.Drawing.Point(80, 24); this._cboResize.Name = "_cboResize"; this._cboResize.Size = new System.Drawing.Size(110, 20); this._cboResize.TabIndex = 1;
            // 
            // lblProcessLabel
            // 
            this.lblProcessLabel.Location = new System.Drawing.Point(10, 58); this.lblProcessLabel.Name = "lblProcessLabel"; this.lblProcessLabel.Size = new System.Drawing.Size(70, 20); this.lblProcessLabel.TabIndex = 2; this.lblProcessLabel.Text = "图像处理："; this.lblProcessLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _cboProcess
            // 
            this._cboProcess.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList; this._cboProcess.Items.AddRange(new object[] { "无", "灰度", "黑白(阈值)", "负片", "浮雕", "锐化", "模糊", "马赛克", "褐色" }); this._cboProcess.Location = new System.Drawing.Point(80, 56); this._cboProcess.Name = "_cboProcess"; this._cboProcess.Size = new System.Drawing.Size(110, 20); this._cboProcess.TabIndex = 3; this._cboProcess.SelectedIndexChanged += new System.EventHandler(this._cboProcess_SelectedIndexChanged);
            // 
            // lblThresholdLabel
            // 
            this.lblThresholdLabel.Location = new System.Drawing.Point(10, 90); this.lblThresholdLabel.Name = "lblThresholdLabel"; this.lblThresholdLabel.Size = new System.Drawing.Size(70, 20); this.lblThresholdLabel.TabIndex = 4; this.lblThresholdLabel.Text = "阈值："; this.lblThresholdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _tbThreshold
            // 
            this._tbThreshold.Enabled = false; this._tbThreshold.Location = new System.Drawing.Point(80, 88); this._tbThreshold.Maximum = 255; this._tbThreshold.Name = "_tbThreshold"; this._tbThreshold.Size = new System.Drawing.Size(110, 45); this._tbThreshold.TabIndex = 5; this._tbThreshold.TickFrequency = 32; this._tbThreshold.Value = 128; this._tbThreshold.Scroll += new System.EventHandler(this._tbThreshold_Scroll);
            // 
            // _lblThreshold
            // 
            this._lblThreshold.ForeColor = System.Drawing.Color.Gray; this._lblThreshold.Location = new System.Drawing.Point(10, 122); this._lblThreshold.Name = "_lblThreshold"; this._lblThreshold.Size = new System.Drawing.Size(80, 20); this._lblThreshold.TabIndex = 6; this._lblThreshold.Text = "阈值: 128";
            // 
            // _btnApply
            // 
            this._btnApply.Location = new System.Drawing.Point(55, 156); this._btnApply.Name = "_btnApply"; this._btnApply.Size = new System.Drawing.Size(90, 28); this._btnApply.TabIndex = 7; this._btnApply.Text = "应用处理"; this._btnApply.UseVisualStyleBackColor = true; this._btnApply.Click += new System.EventHandler(this._btnApply_Click);
            // 
            // grpPos
            // 
            this.grpPos.Controls.Add(this.lblPosX);
            this.grpPos.Controls.Add(this._udX);
            this.grpPos.Controls.Add(this.lblPosY);
            this.grpPos.Controls.Add(this._udY);
            this.grpPos.Controls.Add(this.lblPosW);
            this.grpPos.Controls.Add(this._udW);
            this.grpPos.Controls.Add(this.lblPosH);
            this.grpPos.Controls.Add(this._udH);
            this.grpPos.Location = new System.Drawing.Point(450, 278); this.grpPos.Name = "grpPos"; this.grpPos.Size = new System.Drawing.Size(200, 178); this.grpPos.TabIndex = 5; this.grpPos.TabStop = false; this.grpPos.Text = "位置尺寸";
            // 
            // lblPosX
            // 
            this.lblPosX.Location = new System.Drawing.Point(10, 26); this.lblPosX.Name = "lblPosX"; this.lblPosX.Size = new System.Drawing.Size(70, 20); this.lblPosX.TabIndex = 0; this.lblPosX.Text = "X(mm)："; this.lblPosX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udX
            // 
            this._udX.DecimalPlaces = 1; this._udX.Increment = new decimal(new int[] { 1, 0, 0, 65536 }); this._udX.Location = new System.Drawing.Point(80, 24); this._udX.Maximum = new decimal(new int[] { 1000, 0, 0, 0 }); this._udX.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 }); this._udX.Name = "_udX"; this._udX.Size = new System.Drawing.Size(100, 21); this._udX.TabIndex = 1;
            // 
            // lblPosY
            // 
            this.lblPosY.Location = new System.Drawing.Point(10, 56); this.lblPosY.Name = "lblPosY"; this.lblPosY.Size = new System.Drawing.Size(70, 20); this.lblPosY.TabIndex = 2; this.lblPosY.Text = "Y(mm)："; this.lblPosY.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udY
            // 
            this._udY.DecimalPlaces = 1; this._udY.Increment = new decimal(new int[] { 1, 0, 0, 65536 }); this._udY.Location = new System.Drawing.Point(80, 54); this._udY.Maximum = new decimal(new int[] { 1000, 0, 0, 0 }); this._udY.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 }); this._udY.Name = "_udY"; this._udY.Size = new System.Drawing.Size(100, 21); this._udY.TabIndex = 3;
            // 
            // lblPosW
            // 
            this.lblPosW.Location = new System.Drawing.Point(10, 86); this.lblPosW.Name = "lblPosW"; this.lblPosW.Size = new System.Drawing.Size(70, 20); this.lblPosW.TabIndex = 4; this.lblPosW.Text = "宽(mm)："; this.lblPosW.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udW
            // 
            this._udW.DecimalPlaces = 1; this._udW.Increment = new decimal(new int[] { 1, 0, 0, 65536 }); this._udW.Location = new System.Drawing.Point(80, 84); this._udW.Maximum = new decimal(new int[] { 1000, 0, 0, 0 }); this._udW.Name = "_udW"; this._udW.Size = new System.Drawing.Size(100, 21); this._udW.TabIndex = 5;
            // 
            // lblPosH
            // 
            this.lblPosH.Location = new System.Drawing.Point(10, 106); this.lblPosH.Name = "lblPosH"; this.lblPosH.Size = new System.Drawing.Size(70, 20); this.lblPosH.TabIndex = 6; this.lblPosH.Text = "高(mm)："; this.lblPosH.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udH
            // 
            this._udH.DecimalPlaces = 1; this._udH.Increment = new decimal(new int[] { 1, 0, 0, 65536 }); this._udH.Location = new System.Drawing.Point(80, 104); this._udH.Maximum = new decimal(new int[] { 1000, 0, 0, 0 }); this._udH.Name = "_udH"; this._udH.Size = new System.Drawing.Size(100, 21); this._udH.TabIndex = 7;
            // 
            // grpAdv
            // 
            this.grpAdv.Controls.Add(this._chkTransparent);
            this.grpAdv.Controls.Add(this._btnTransColor);
            this.grpAdv.Controls.Add(this._chkNoPrint);
            this.grpAdv.Controls.Add(this._chkLocked);
            this.grpAdv.Location = new System.Drawing.Point(10, 278); this.grpAdv.Name = "grpAdv"; this.grpAdv.Size = new System.Drawing.Size(430, 110); this.grpAdv.TabIndex = 6; this.grpAdv.TabStop = false; this.grpAdv.Text = "高级";
            // 
            // _chkTransparent
            // 
            this._chkTransparent.Location = new System.Drawing.Point(15, 28); this._chkTransparent.Name = "_chkTransparent"; this._chkTransparent.Size = new System.Drawing.Size(70, 24); this._chkTransparent.TabIndex = 0; this._chkTransparent.Text = "透明"; this._chkTransparent.UseVisualStyleBackColor = true; this._chkTransparent.CheckedChanged += new System.EventHandler(this._chkTransparent_CheckedChanged);
            // 
            // _btnTransColor
            // 
            this._btnTransColor.Enabled = false; this._btnTransColor.Location = new System.Drawing.Point(95, 24); this._btnTransColor.Name = "_btnTransColor"; this._btnTransColor.Size = new System.Drawing.Size(80, 26); this._btnTransColor.TabIndex = 1; this._btnTransColor.Text = "透明色"; this._btnTransColor.UseVisualStyleBackColor = true; this._btnTransColor.Click += new System.EventHandler(this._btnTransColor_Click);
            // 
            // _chkNoPrint
            // 
            this._chkNoPrint.Location = new System.Drawing.Point(200, 28); this._chkNoPrint.Name = "_chkNoPrint"; this._chkNoPrint.Size = new System.Drawing.Size(100, 24); this._chkNoPrint.TabIndex = 2; this._chkNoPrint.Text = "禁止打印"; this._chkNoPrint.UseVisualStyleBackColor = true;
            // 
            // _chkLocked
            // 
            this._chkLocked.Location = new System.Drawing.Point(310, 28); this._chkLocked.Name = "_chkLocked"; this._chkLocked.Size = new System.Drawing.Size(100, 24); this._chkLocked.TabIndex = 3; this._chkLocked.Text = "禁止拖动"; this._chkLocked.UseVisualStyleBackColor = true;
            // 
            // bottom
            // 
            this.bottom.Controls.Add(this.btnOk);
            this.bottom.Controls.Add(this.btnCancel);
            this.bottom.Dock = System.Windows.Forms.DockStyle.Bottom; this.bottom.Location = new System.Drawing.Point(0, 548); this.bottom.Name = "bottom"; this.bottom.Size = new System.Drawing.Size(660, 46); this.bottom.TabIndex = 20;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel; this.btnCancel.Location = new System.Drawing.Point(430, 8); this.btnCancel.Name = "btnCancel"; this.btnCancel.Size = new System.Drawing.Size(100, 30); this.btnCancel.TabIndex = 7; this.btnCancel.Text = "取消"; this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK; this.btnOk.Location = new System.Drawing.Point(540, 8); this.btnOk.Name = "btnOk"; this.btnOk.Size = new System.Drawing.Size(100, 30); this.btnOk.TabIndex = 8; this.btnOk.Text = "确定"; this.btnOk.UseVisualStyleBackColor = true; this.btnOk.Click += new System.EventHandler(this._btnOk_Click);
            // 
            // grpIcon
            //
            this.grpIcon.Controls.Add(this.lblIconCat); this.grpIcon.Controls.Add(this._cboIconCat); this.grpIcon.Controls.Add(this.lblIconHint); this.grpIcon.Controls.Add(this._lvIcons);
            this.grpIcon.Location = new System.Drawing.Point(10,390); this.grpIcon.Name="grpIcon"; this.grpIcon.Size=new System.Drawing.Size(430,148); this.grpIcon.TabIndex=7; this.grpIcon.TabStop=false; this.grpIcon.Text="固定图片";
            // 
            // ImagePropertyForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(660, 594);
            this.Controls.Add(this.bottom);
            this.Controls.Add(this.grpAdv);
            this.Controls.Add(this.grpPos);
            this.Controls.Add(this.grpProc);
            this.Controls.Add(this._picPreview);
            this.Controls.Add(this.lblPreviewTitle);
            this.Controls.Add(this._btnPick);
            this.Controls.Add(this.grpIcon);
            this.Controls.Add(this.grpSrc);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImagePropertyForm";
            this.Text = "图片属性";
            this.grpSrc.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._picPreview)).EndInit();
            this.grpProc.ResumeLayout(false);
            this.grpProc.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._tbThreshold)).EndInit();
            this.grpPos.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._udX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._udY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._udW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._udH)).EndInit();
            this.grpAdv.ResumeLayout(false);
            this.grpIcon.ResumeLayout(false);
            this.grpIcon.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
