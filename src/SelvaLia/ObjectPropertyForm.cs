/*
 * Edits one LabelObject in place through a tabbed dialog. The constructor builds every control and
 * keeps only the common tab plus the one page that matches the object's ObjectType, then
 * LoadValues copies the object's fields into the controls. Pressing OK runs SaveValues, which
 * copies the controls back. Cancel closes without saving, but the image buttons change the object
 * at once. Color buttons keep their chosen Color in Tag, and table cells travel as pipe-separated
 * lines through CellsToString and StringToCells.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelvaLia
{
    /// <summary>对象属性对话框（根据对象类型动态显示相应页）</summary>
    [global::System.ComponentModel.DesignerCategory("Form")]
    public class ObjectPropertyForm : Form
    {
        /// <summary>
        /// The object being edited. SaveValues and the image buttons write straight into it, so the
        /// caller's reference sees every change; no copy is made.
        /// </summary>
        private LabelObject _obj;
        /// <summary>
        /// Parameterless constructor that edits a fresh LabelObject, so the form can be created
        /// without an argument.
        /// </summary>
        public ObjectPropertyForm() : this(new LabelObject()) { }

        /// <summary>
        /// The title is built from the object's TypeName, e.g. "对象属性 - " followed by that name.
        /// </summary>
        public ObjectPropertyForm(LabelObject obj) : this(obj, "对象属性 - " + obj.TypeName()) { }
        /// <summary>
        /// Order matters: InitializeComponent must run first because every later step touches
        /// controls it creates. LoadValues must run after the page selection and after the color
        /// Tags are set.
        /// </summary>
        public ObjectPropertyForm(LabelObject obj, string title)
        {
            InitializeComponent();
            this.Icon = AppIcons.Logo;
            _obj = obj;
            this.Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false; MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            // 初始化颜色按钮 Tag
            _btnTextColor.Tag = Color.Black;
            // Tag must always hold a Color, because _colorButton_Click and SaveValues unbox it.
            // Object types whose LoadValues branch never sets a button keep black here.
            _btnLineColor.Tag = Color.Black;
            _btnFillColor.Tag = Color.Black;
            // 设计器时不执行绑定
            if (System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Designtime)
            {
                ShowPagesForType(_obj.ObjectType);
                LoadValues();
            }
            SelvaLia.FormFitHelper.FitToScreen(this);
        }

        /// <summary>
        /// Shared click handler for the text, line and fill color buttons. The picked color goes
        /// into Tag, which SaveValues reads, and into BackColor as a visible swatch. If the color
        /// dialog is cancelled, both stay unchanged.
        /// </summary>
        private void _colorButton_Click(object sender, EventArgs e)
        {
            var btn = sender as Button;
            if (btn == null) return;
            using (var dlg = new ColorDialog())
            {
                // The unbox assumes Tag is a Color, which the constructor and LoadValues
                // guarantee.
                dlg.Color = (Color)btn.Tag;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    btn.Tag = dlg.Color;
                    btn.BackColor = dlg.Color;
                }
            }
        }

        /// <summary>
        /// Reads the chosen file into ImageData immediately, not in SaveValues, so the bytes stay
        /// on the object even if the dialog is later cancelled.
        /// </summary>
        private void _btnSelectImage_Click(object sender, EventArgs e)
        {
            using (var ofd = new OpenFileDialog())
            {
                ofd.Filter = "图片文件|*.png;*.jpg;*.jpeg;*.bmp;*.gif|所有文件|*.*";
                if (ofd.ShowDialog(this) == DialogResult.OK)
                {
                    _txtImagePath.Text = ofd.FileName;
                    // If the read fails, the path box already shows the new file while ImageData
                    // keeps its earlier value.
                    try { _obj.ImageData = System.IO.File.ReadAllBytes(ofd.FileName); }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Like selecting, clearing acts on the object at once. With ImageData null and an empty
        /// path, SaveValues will not reload anything.
        /// </summary>
        private void _btnClearImage_Click(object sender, EventArgs e)
        {
            _txtImagePath.Text = "";
            _obj.ImageData = null;
        }

        /// <summary>
        /// _btnOk has DialogResult OK, so the form closes after this handler returns. The Cancel
        /// button has no handler, so nothing is saved on that path.
        /// </summary>
        private void _btnOk_Click(object sender, EventArgs e)
        {
            SaveValues();
        }

        /// <summary>
        /// Clears all eight pages that InitializeComponent added, then re-adds the common page and
        /// at most one type page. Removed pages keep their controls, so LoadValues and SaveValues
        /// can still read and write them.
        /// </summary>
        private void ShowPagesForType(ObjectType t)
        {
            // 清空，通用页始终显示
            _tabs.TabPages.Clear();
            _tabs.TabPages.Add(tabCommon);
            // An ObjectType not listed here shows only the common page.
            switch (t)
            {
                case ObjectType.Text:
                    _tabs.TabPages.Add(tabText);
                    break;
                case ObjectType.Barcode1D:
                    _tabs.TabPages.Add(tabBarcode);
                    break;
                case ObjectType.QrCode:
                    _tabs.TabPages.Add(tabQr);
                    break;
                case ObjectType.Line:
                case ObjectType.Slash:
                case ObjectType.Rectangle:
                case ObjectType.Ellipse:
                    _tabs.TabPages.Add(tabShape);
                    break;
                case ObjectType.Image:
                    _tabs.TabPages.Add(tabImage);
                    break;
                case ObjectType.Table:
                    _tabs.TabPages.Add(tabTable);
                    break;
                case ObjectType.Rfid:
                    _tabs.TabPages.Add(tabRfid);
                    break;
            }
        }

        /// <summary>
        /// Returns every installed family. A name that throws is skipped rather than aborting the
        /// list.
        /// </summary>
        private string[] GetFontNames()
        {
            var list = new System.Collections.Generic.List<string>();
            foreach (var f in FontFamily.Families)
            {
                try { list.Add(f.Name); } catch { }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Fills the common controls, then only the controls of the page for this ObjectType. Other
        /// pages keep their designer defaults.
        /// </summary>
        private void LoadValues()
        {
            _lblType.Text = "  " + _obj.TypeName() + "对象属性";
            _txtName.Text = _obj.ObjectName;
            // Setting NumericUpDown.Value outside Minimum..Maximum throws, so each stored number
            // is first clamped. For example, a Rotation of 450 shows as 359, and saving then
            // stores 359.
            _udX.Value = Clamp((decimal)_obj.X, _udX);
            _udY.Value = Clamp((decimal)_obj.Y, _udY);
            _udW.Value = Clamp((decimal)_obj.Width, _udW);
            _udH.Value = Clamp((decimal)_obj.Height, _udH);
            // Layer and Rotation are ints and convert to decimal implicitly.
            _udLayer.Value = Clamp(_obj.Layer, _udLayer);
            _udRotate.Value = Clamp(_obj.Rotation, _udRotate);
            _chkEnable.Checked = _obj.Enable;

            switch (_obj.ObjectType)
            {
                case ObjectType.Text:
                    // Fonts are listed once. A stored FontName that is not installed cannot be
                    // selected, so SaveValues then falls back to 宋体.
                    if (_cboFontName.Items.Count == 0)
                    {
                        try { foreach (var n in GetFontNames()) _cboFontName.Items.Add(n); } catch { }
                    }
                    _txtText.Text = _obj.Text;
                    _cboFontName.SelectedItem = _obj.FontName;
                    // The size is matched as text against the fixed list. A size of 12 gives "12"
                    // and is selected; 10.5 gives "10.5", which is not listed, so nothing is
                    // selected and SaveValues stores 12.
                    _cboFontSize.SelectedItem = _obj.FontSize.ToString("0.##");
                    // The enum value is used as the list index, so TextAlign 0, 1 and 2 must
                    // follow the order 左对齐, 居中, 右对齐. Setting an index outside the list throws.
                    _cboAlign.SelectedIndex = (int)_obj.TextAlign;
                    _cboVAlign.SelectedIndex = (int)_obj.TextVAlign;
                    _chkBold.Checked = _obj.FontBold;
                    _chkItalic.Checked = _obj.FontItalic;
                    _chkUnderline.Checked = _obj.FontUnderline;
                    _btnTextColor.Tag = _obj.TextColor;
                    _btnTextColor.BackColor = _obj.TextColor;
                    _udLineSpacing.Value = Clamp((decimal)_obj.LineSpacing, _udLineSpacing);
                    break;
                case ObjectType.Barcode1D:
                    _cboBarcodeType.SelectedIndex = (int)_obj.Barcode1DType;
                    _txtBarcodeData.Text = _obj.BarcodeData;
                    // _udBarcodeHeight sets only a minimum, so its maximum is the NumericUpDown
                    // default of 100.
                    _udBarcodeHeight.Value = Clamp((decimal)_obj.BarcodeHeight, _udBarcodeHeight);
                    _udBarWidth.Value = Clamp((decimal)_obj.BarWidth, _udBarWidth);
                    _chkShowText.Checked = _obj.ShowText;
                    _chkCode39Check.Checked = _obj.Code39CheckNum;
                    _chkCode39Start.Checked = _obj.Code39StartChar;
                    break;
                case ObjectType.QrCode:
                    _cbo2DType.SelectedIndex = (int)_obj.Barcode2DType;
                    _txtQrData.Text = _obj.BarcodeData;
                    // ErrorCorrectionLevel is the index into L, M, Q and H. For the version below,
                    // 12 gives (12 + 4) / 5 + 8 = 11, the "15" item. 33 gives 15, the "40" item,
                    // and 40 gives min(15, 16) = 15.
                    _cboECLevel.SelectedIndex = _obj.ErrorCorrectionLevel;
                    // The list holds 自动, 1-10, 15, 20, 25, 30 and 40. A version not listed selects the
                    // next larger one, so the data still fits.
                    _cboQrVersion.SelectedIndex = _obj.QrVersion <= 0 ? 0 : (_obj.QrVersion <= 10 ? _obj.QrVersion : Math.Min(15, (_obj.QrVersion + 4) / 5 + 8));
                    break;
                case ObjectType.Line:
                case ObjectType.Slash:
                case ObjectType.Rectangle:
                case ObjectType.Ellipse:
                    _udLineWidth.Value = Clamp((decimal)_obj.LineWidth, _udLineWidth);
                    // DashStyle is stored as the index into 实线, 虚线, 点线, 点划线.
                    _cboDash.SelectedIndex = _obj.DashStyle;
                    _btnLineColor.Tag = _obj.LineColor; _btnLineColor.BackColor = _obj.LineColor;
                    _btnFillColor.Tag = _obj.FillColor; _btnFillColor.BackColor = _obj.FillColor;
                    _chkFill.Checked = _obj.FillEnabled;
                    _udCorner.Value = Clamp((decimal)_obj.CornerRadius, _udCorner);
                    break;
                case ObjectType.Image:
                    // Only the path is shown; ImageData is left as it is.
                    _txtImagePath.Text = _obj.ImageFilePath;
                    _chkStretch.Checked = _obj.Stretch;
                    break;
                case ObjectType.Table:
                    _udRows.Value = Clamp(_obj.TableRows, _udRows);
                    _udCols.Value = Clamp(_obj.TableCols, _udCols);
                    // The text is built from the stored row and column counts, not the clamped
                    // ones. A stored 60 rows shows 60 lines, but SaveValues cuts the cells down to
                    // the 50 rows the spinner allows.
                    _txtCells.Text = CellsToString(_obj.TableCellTexts, _obj.TableRows, _obj.TableCols);
                    _udTableLineWidth.Value = Clamp((decimal)_obj.LineWidth, _udTableLineWidth);
                    break;
                case ObjectType.Rfid:
                    // Encoder type 2 selects the second item. Any other stored value selects the
                    // first item, and SaveValues maps that back to 1.
                    _cboRfidType.SelectedIndex = (_obj.RFIDEncodertype == 2 ? 1 : 0);
                    _cboRfidData.SelectedIndex = _obj.RFIDDatatype;
                    _txtRfidBlock.Text = _obj.RFIDDatablock;
                    // Only 1 selects GB2312; any other value shows UTF-8.
                    _cboRfidEncoding.SelectedIndex = (_obj.RFIDTextencoding == 1) ? 1 : 0;
                    _udRfidRetry.Value = Clamp(_obj.RFIDerrortimes, _udRfidRetry);
                    _chkReadIdOnly.Checked = _obj.ReadIDOnly;
                    break;
            }
        }

        /// <summary>
        /// Writes the common fields, then only the fields of the current ObjectType. Fields of
        /// other types on the object are left untouched.
        /// </summary>
        private void SaveValues()
        {
            _obj.ObjectName = _txtName.Text;
            _obj.X = (double)_udX.Value;
            _obj.Y = (double)_udY.Value;
            _obj.Width = (double)_udW.Value;
            _obj.Height = (double)_udH.Value;
            // The casts truncate decimals, which is exact here because the layer and rotation
            // spinners have no decimal places.
            _obj.Layer = (int)_udLayer.Value;
            _obj.Rotation = (int)_udRotate.Value;
            _obj.Enable = _chkEnable.Checked;

            switch (_obj.ObjectType)
            {
                case ObjectType.Text:
                    _obj.Text = _txtText.Text;
                    // With no selection, for example after a stored font that is not installed,
                    // the name falls back to 宋体.
                    _obj.FontName = _cboFontName.SelectedItem != null ? _cboFontName.SelectedItem.ToString() : "宋体";
                    float fs;
                    // Parse failure and no selection both end in 12.
                    if (!float.TryParse(_cboFontSize.SelectedItem != null ? _cboFontSize.SelectedItem.ToString() : "12", out fs)) fs = 12;
                    _obj.FontSize = fs;
                    _obj.TextAlign = (TextAlign)_cboAlign.SelectedIndex;
                    _obj.TextVAlign = (TextVAlign)_cboVAlign.SelectedIndex;
                    _obj.FontBold = _chkBold.Checked;
                    _obj.FontItalic = _chkItalic.Checked;
                    _obj.FontUnderline = _chkUnderline.Checked;
                    // The color comes from Tag, not BackColor, so only a Color put there by
                    // LoadValues, the constructor or the color dialog is saved.
                    _obj.TextColor = (Color)_btnTextColor.Tag;
                    _obj.LineSpacing = (float)_udLineSpacing.Value;
                    break;
                case ObjectType.Barcode1D:
                    _obj.Barcode1DType = (Barcode1DType)_cboBarcodeType.SelectedIndex;
                    _obj.BarcodeData = _txtBarcodeData.Text;
                    _obj.BarcodeHeight = (double)_udBarcodeHeight.Value;
                    _obj.BarWidth = (double)_udBarWidth.Value;
                    _obj.ShowText = _chkShowText.Checked;
                    _obj.Code39CheckNum = _chkCode39Check.Checked;
                    _obj.Code39StartChar = _chkCode39Start.Checked;
                    break;
                case ObjectType.QrCode:
                    _obj.Barcode2DType = (Barcode2DType)_cbo2DType.SelectedIndex;
                    _obj.BarcodeData = _txtQrData.Text;
                    _obj.ErrorCorrectionLevel = _cboECLevel.SelectedIndex;
                    // Inverse of the LoadValues mapping: index 12 gives (12 - 8) * 5 = 20, and
                    // index 15 gives 40. Index -1, when nothing is selected, stores 0, meaning
                    // automatic. A loaded version of 12 is saved as 15.
                    int v = _cboQrVersion.SelectedIndex;
                    if (v <= 0) _obj.QrVersion = 0;
                    else if (v <= 10) _obj.QrVersion = v;
                    else if (v <= 14) _obj.QrVersion = (v - 8) * 5;
                    else if (v == 15) _obj.QrVersion = 40;
                    else _obj.QrVersion = 0;
                    break;
                case ObjectType.Line:
                case ObjectType.Slash:
                case ObjectType.Rectangle:
                case ObjectType.Ellipse:
                    _obj.LineWidth = (double)_udLineWidth.Value;
                    _obj.DashStyle = _cboDash.SelectedIndex;
                    _obj.LineColor = (Color)_btnLineColor.Tag;
                    _obj.FillColor = (Color)_btnFillColor.Tag;
                    _obj.FillEnabled = _chkFill.Checked;
                    _obj.CornerRadius = (double)_udCorner.Value;
                    break;
                case ObjectType.Image:
                    _obj.Stretch = _chkStretch.Checked;
                    _obj.ImageFilePath = _txtImagePath.Text;
                    // Loads the file only when no bytes are held yet, e.g. an object that has a
                    // path but no data. A failed read leaves ImageData null.
                    if (_obj.ImageData == null && !string.IsNullOrEmpty(_txtImagePath.Text))
                    {
                        try { _obj.ImageData = System.IO.File.ReadAllBytes(_txtImagePath.Text); } catch { }
                    }
                    break;
                case ObjectType.Table:
                    // Rows and columns are stored first because StringToCells sizes the cell array
                    // from them.
                    _obj.TableRows = (int)_udRows.Value;
                    _obj.TableCols = (int)_udCols.Value;
                    _obj.TableCellTexts = StringToCells(_txtCells.Text, _obj.TableRows, _obj.TableCols);
                    _obj.LineWidth = (double)_udTableLineWidth.Value;
                    break;
                case ObjectType.Rfid:
                    // Index 1 stores 2, and everything else stores 1, the reverse of the
                    // LoadValues mapping.
                    _obj.RFIDEncodertype = (_cboRfidType.SelectedIndex == 1) ? 2 : 1;
                    _obj.RFIDDatatype = _cboRfidData.SelectedIndex;
                    _obj.RFIDDatablock = _txtRfidBlock.Text;
                    // Unlike the load side, the index is stored as is: 0 for UTF-8 and 1 for
                    // GB2312.
                    _obj.RFIDTextencoding = _cboRfidEncoding.SelectedIndex;
                    _obj.RFIDerrortimes = (int)_udRfidRetry.Value;
                    _obj.ReadIDOnly = _chkReadIdOnly.Checked;
                    break;
            }
        }

        /// <summary>
        /// Returns v limited to the control's own Minimum..Maximum, so the result can always be
        /// assigned to ud.Value.
        /// </summary>
        private static decimal Clamp(decimal v, NumericUpDown ud)
        {
            if (v < ud.Minimum) return ud.Minimum;
            if (v > ud.Maximum) return ud.Maximum;
            return v;
        }

        /// <summary>
        /// Turns the row-major cell array into one line per row, with cells joined by '|'. A null
        /// or empty array gives "", and cells past the end of the array show as empty.
        /// </summary>
        private static string CellsToString(string[] cells, int rows, int cols)
        {
            if (cells == null || cells.Length == 0) return "";
            var lines = new System.Collections.Generic.List<string>();
            for (int r = 0; r < rows; r++)
            {
                var parts = new System.Collections.Generic.List<string>();
                for (int c = 0; c < cols; c++)
                {
                    // Row-major index: with 3 columns, row 1 column 2 is cell 5. For example,
                    // cells {a, b, c} with 2 rows and 2 columns give "a|b" and "c|".
                    int idx = r * cols + c;
                    parts.Add(idx < cells.Length ? cells[idx] : "");
                }
                lines.Add(string.Join("|", parts.ToArray()));
            }
            return string.Join("\r\n", lines.ToArray());
        }

        /// <summary>
        /// Parses the editor text back into exactly rows*cols cells in row-major order. Each kept
        /// line gives exactly cols cells. A cell that contains '|' cannot round-trip, because the
        /// join in CellsToString splits it into two cells here.
        /// </summary>
        private static string[] StringToCells(string text, int rows, int cols)
        {
            // Both CRLF and bare LF line breaks split rows.
            var raw = text.Replace("\r\n", "\n").Split(new[] { '\n' });
            var list = new System.Collections.Generic.List<string>();
            foreach (var line in raw)
            {
                // With two or more columns, blank lines are dropped, so the rows below move up. For
                // example, "a|b\n\nc" with 2 rows and 2 columns gives a, b, c, "". With one column a
                // blank line is an empty cell.
                if (string.IsNullOrEmpty(line) && cols > 1) continue;
                // Extra pieces on a line are dropped and missing ones become "". For example,
                // "a|b|c" with 2 columns gives a and b.
                var parts = line.Split(new[] { '|' });
                for (int c = 0; c < cols; c++)
                    list.Add(c < parts.Length ? parts[c] : "");
            }
            // 填充/截断到 rows*cols
            while (list.Count < rows * cols) list.Add("");
            // Extra lines beyond rows are cut off, e.g. 3 lines for a 2-row table lose the last
            // row.
            if (list.Count > rows * cols) list.RemoveRange(rows * cols, list.Count - rows * cols);
            return list.ToArray();
        }
#region Designer generated code

        /// <summary>
        /// Container disposed in Dispose. Nothing in InitializeComponent adds to it, so it stays
        /// null unless other code sets it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label _lblType;
        private System.Windows.Forms.TabControl _tabs;
        private System.Windows.Forms.TabPage tabCommon;
        private System.Windows.Forms.TabPage tabText;
        private System.Windows.Forms.TabPage tabBarcode;
        private System.Windows.Forms.TabPage tabQr;
        private System.Windows.Forms.TabPage tabShape;
        private System.Windows.Forms.TabPage tabImage;
        private System.Windows.Forms.TabPage tabTable;
        private System.Windows.Forms.TabPage tabRfid;
        private System.Windows.Forms.Panel bottom;
        private System.Windows.Forms.Button _btnOk;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox _txtName;
        private System.Windows.Forms.Label lblX;
        private System.Windows.Forms.NumericUpDown _udX;
        private System.Windows.Forms.Label lblY;
        private System.Windows.Forms.NumericUpDown _udY;
        private System.Windows.Forms.Label lblW;
        private System.Windows.Forms.NumericUpDown _udW;
        private System.Windows.Forms.Label lblH;
        private System.Windows.Forms.NumericUpDown _udH;
        private System.Windows.Forms.Label lblLayer;
        private System.Windows.Forms.NumericUpDown _udLayer;
        private System.Windows.Forms.Label lblRotate;
        private System.Windows.Forms.NumericUpDown _udRotate;
        private System.Windows.Forms.CheckBox _chkEnable;
        private System.Windows.Forms.Label lblTipCommon;

        private System.Windows.Forms.Label lblText;
        private System.Windows.Forms.TextBox _txtText;
        private System.Windows.Forms.Label lblFontName;
        private System.Windows.Forms.ComboBox _cboFontName;
        private System.Windows.Forms.Label lblFontSize;
        private System.Windows.Forms.ComboBox _cboFontSize;
        private System.Windows.Forms.Label lblAlign;
        private System.Windows.Forms.ComboBox _cboAlign;
        private System.Windows.Forms.Label lblVAlign;
        private System.Windows.Forms.ComboBox _cboVAlign;
        private System.Windows.Forms.CheckBox _chkBold;
        private System.Windows.Forms.CheckBox _chkItalic;
        private System.Windows.Forms.CheckBox _chkUnderline;
        private System.Windows.Forms.Label lblTextColor;
        private System.Windows.Forms.Button _btnTextColor;
        private System.Windows.Forms.Label lblLineSpacing;
        private System.Windows.Forms.NumericUpDown _udLineSpacing;

        private System.Windows.Forms.Label lblBarcodeType;
        private System.Windows.Forms.ComboBox _cboBarcodeType;
        private System.Windows.Forms.Label lblBarcodeData;
        private System.Windows.Forms.TextBox _txtBarcodeData;
        private System.Windows.Forms.Label lblBarcodeHeight;
        private System.Windows.Forms.NumericUpDown _udBarcodeHeight;
        private System.Windows.Forms.Label lblBarWidth;
        private System.Windows.Forms.NumericUpDown _udBarWidth;
        private System.Windows.Forms.CheckBox _chkShowText;
        private System.Windows.Forms.CheckBox _chkCode39Check;
        private System.Windows.Forms.CheckBox _chkCode39Start;
        private System.Windows.Forms.Label lblTipBarcode;

        private System.Windows.Forms.Label lbl2DType;
        private System.Windows.Forms.ComboBox _cbo2DType;
        private System.Windows.Forms.Label lblQrData;
        private System.Windows.Forms.TextBox _txtQrData;
        private System.Windows.Forms.Label lblECLevel;
        private System.Windows.Forms.ComboBox _cboECLevel;
        private System.Windows.Forms.Label lblQrVersion;
        private System.Windows.Forms.ComboBox _cboQrVersion;
        private System.Windows.Forms.Label lblTipQr;

        private System.Windows.Forms.Label lblLineWidth;
        private System.Windows.Forms.NumericUpDown _udLineWidth;
        private System.Windows.Forms.Label lblDash;
        private System.Windows.Forms.ComboBox _cboDash;
        private System.Windows.Forms.Label lblLineColor;
        private System.Windows.Forms.Button _btnLineColor;
        private System.Windows.Forms.Label lblFillColor;
        private System.Windows.Forms.Button _btnFillColor;
        private System.Windows.Forms.CheckBox _chkFill;
        private System.Windows.Forms.Label lblCorner;
        private System.Windows.Forms.NumericUpDown _udCorner;
        private System.Windows.Forms.Label lblTipShape;

        private System.Windows.Forms.Label lblImageFile;
        private System.Windows.Forms.TextBox _txtImagePath;
        private System.Windows.Forms.Button _btnSelectImage;
        private System.Windows.Forms.Button _btnClearImage;
        private System.Windows.Forms.CheckBox _chkStretch;
        private System.Windows.Forms.Label lblTipImage;

        private System.Windows.Forms.Label lblRows;
        private System.Windows.Forms.NumericUpDown _udRows;
        private System.Windows.Forms.Label lblCols;
        private System.Windows.Forms.NumericUpDown _udCols;
        private System.Windows.Forms.Label lblCells;
        private System.Windows.Forms.TextBox _txtCells;
        private System.Windows.Forms.Label _lblTableLineWidth;
        private System.Windows.Forms.NumericUpDown _udTableLineWidth;
        private System.Windows.Forms.Label lblTipTable;

        private System.Windows.Forms.Label lblRfidType;
        private System.Windows.Forms.ComboBox _cboRfidType;
        private System.Windows.Forms.Label lblRfidData;
        private System.Windows.Forms.ComboBox _cboRfidData;
        private System.Windows.Forms.Label lblRfidBlock;
        private System.Windows.Forms.TextBox _txtRfidBlock;
        private System.Windows.Forms.Label lblRfidEncoding;
        private System.Windows.Forms.ComboBox _cboRfidEncoding;
        private System.Windows.Forms.Label lblRfidRetry;
        private System.Windows.Forms.NumericUpDown _udRfidRetry;
        private System.Windows.Forms.CheckBox _chkReadIdOnly;
        private System.Windows.Forms.Label lblTipRfid;

        /// <summary>
        /// Disposes the component container when disposing, then lets Form dispose its controls.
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
        /// Creates every page and control and adds all eight pages to _tabs. ShowPagesForType later
        /// removes the ones that do not apply. The three color buttons share _colorButton_Click,
        /// and only OK has a click handler that saves.
        /// </summary>
        private void InitializeComponent()
        {
            _lblType = new System.Windows.Forms.Label();

            _tabs = new System.Windows.Forms.TabControl();
            tabCommon = new System.Windows.Forms.TabPage();
            lblName = new System.Windows.Forms.Label();
            _txtName = new System.Windows.Forms.TextBox();
            lblX = new System.Windows.Forms.Label();
            _udX = new System.Windows.Forms.NumericUpDown();
            lblY = new System.Windows.Forms.Label();
            _udY = new System.Windows.Forms.NumericUpDown();
            lblW = new System.Windows.Forms.Label();
            _udW = new System.Windows.Forms.NumericUpDown();
            lblH = new System.Windows.Forms.Label();
            _udH = new System.Windows.Forms.NumericUpDown();
            lblLayer = new System.Windows.Forms.Label();
            _udLayer = new System.Windows.Forms.NumericUpDown();
            lblRotate = new System.Windows.Forms.Label();
            _udRotate = new System.Windows.Forms.NumericUpDown();
            _chkEnable = new System.Windows.Forms.CheckBox();
            lblTipCommon = new System.Windows.Forms.Label();

            tabText = new System.Windows.Forms.TabPage();
            lblText = new System.Windows.Forms.Label();
            _txtText = new System.Windows.Forms.TextBox();
            lblFontName = new System.Windows.Forms.Label();
            _cboFontName = new System.Windows.Forms.ComboBox();
            lblFontSize = new System.Windows.Forms.Label();
            _cboFontSize = new System.Windows.Forms.ComboBox();
            lblAlign = new System.Windows.Forms.Label();
            _cboAlign = new System.Windows.Forms.ComboBox();
            lblVAlign = new System.Windows.Forms.Label();
            _cboVAlign = new System.Windows.Forms.ComboBox();
            _chkBold = new System.Windows.Forms.CheckBox();
            _chkItalic = new System.Windows.Forms.CheckBox();
            _chkUnderline = new System.Windows.Forms.CheckBox();
            lblTextColor = new System.Windows.Forms.Label();
            _btnTextColor = new System.Windows.Forms.Button();
            lblLineSpacing = new System.Windows.Forms.Label();
            _udLineSpacing = new System.Windows.Forms.NumericUpDown();

            tabBarcode = new System.Windows.Forms.TabPage();
            lblBarcodeType = new System.Windows.Forms.Label();
            _cboBarcodeType = new System.Windows.Forms.ComboBox();
            lblBarcodeData = new System.Windows.Forms.Label();
            _txtBarcodeData = new System.Windows.Forms.TextBox();
            lblBarcodeHeight = new System.Windows.Forms.Label();
            _udBarcodeHeight = new System.Windows.Forms.NumericUpDown();
            lblBarWidth = new System.Windows.Forms.Label();
            _udBarWidth = new System.Windows.Forms.NumericUpDown();
            _chkShowText = new System.Windows.Forms.CheckBox();
            _chkCode39Check = new System.Windows.Forms.CheckBox();
            _chkCode39Start = new System.Windows.Forms.CheckBox();
            lblTipBarcode = new System.Windows.Forms.Label();

            tabQr = new System.Windows.Forms.TabPage();
            lbl2DType = new System.Windows.Forms.Label();
            _cbo2DType = new System.Windows.Forms.ComboBox();
            lblQrData = new System.Windows.Forms.Label();
            _txtQrData = new System.Windows.Forms.TextBox();
            lblECLevel = new System.Windows.Forms.Label();
            _cboECLevel = new System.Windows.Forms.ComboBox();
            lblQrVersion = new System.Windows.Forms.Label();
            _cboQrVersion = new System.Windows.Forms.ComboBox();
            lblTipQr = new System.Windows.Forms.Label();

            tabShape = new System.Windows.Forms.TabPage();
            lblLineWidth = new System.Windows.Forms.Label();
            _udLineWidth = new System.Windows.Forms.NumericUpDown();
            lblDash = new System.Windows.Forms.Label();
            _cboDash = new System.Windows.Forms.ComboBox();
            lblLineColor = new System.Windows.Forms.Label();
            _btnLineColor = new System.Windows.Forms.Button();
            lblFillColor = new System.Windows.Forms.Label();
            _btnFillColor = new System.Windows.Forms.Button();
            _chkFill = new System.Windows.Forms.CheckBox();
            lblCorner = new System.Windows.Forms.Label();
            _udCorner = new System.Windows.Forms.NumericUpDown();
            lblTipShape = new System.Windows.Forms.Label();

            tabImage = new System.Windows.Forms.TabPage();
            lblImageFile = new System.Windows.Forms.Label();
            _txtImagePath = new System.Windows.Forms.TextBox();
            _btnSelectImage = new System.Windows.Forms.Button();
            _btnClearImage = new System.Windows.Forms.Button();
            _chkStretch = new System.Windows.Forms.CheckBox();
            lblTipImage = new System.Windows.Forms.Label();

            tabTable = new System.Windows.Forms.TabPage();
            lblRows = new System.Windows.Forms.Label();
            _udRows = new System.Windows.Forms.NumericUpDown();
            lblCols = new System.Windows.Forms.Label();
            _udCols = new System.Windows.Forms.NumericUpDown();
            lblCells = new System.Windows.Forms.Label();
            _txtCells = new System.Windows.Forms.TextBox();
            _lblTableLineWidth = new System.Windows.Forms.Label();
            _udTableLineWidth = new System.Windows.Forms.NumericUpDown();
            lblTipTable = new System.Windows.Forms.Label();

            tabRfid = new System.Windows.Forms.TabPage();
            lblRfidType = new System.Windows.Forms.Label();
            _cboRfidType = new System.Windows.Forms.ComboBox();
            lblRfidData = new System.Windows.Forms.Label();
            _cboRfidData = new System.Windows.Forms.ComboBox();
            lblRfidBlock = new System.Windows.Forms.Label();
            _txtRfidBlock = new System.Windows.Forms.TextBox();
            lblRfidEncoding = new System.Windows.Forms.Label();
            _cboRfidEncoding = new System.Windows.Forms.ComboBox();
            lblRfidRetry = new System.Windows.Forms.Label();
            _udRfidRetry = new System.Windows.Forms.NumericUpDown();
            _chkReadIdOnly = new System.Windows.Forms.CheckBox();
            lblTipRfid = new System.Windows.Forms.Label();

            bottom = new System.Windows.Forms.Panel();
            _btnCancel = new System.Windows.Forms.Button();
            _btnOk = new System.Windows.Forms.Button();

            _tabs.SuspendLayout();
            tabCommon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_udX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_udY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_udW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_udH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_udLayer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_udRotate)).BeginInit();
            tabText.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_udLineSpacing)).BeginInit();
            tabBarcode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_udBarcodeHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_udBarWidth)).BeginInit();
            tabQr.SuspendLayout();
            tabShape.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_udLineWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_udCorner)).BeginInit();
            tabImage.SuspendLayout();
            tabTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_udRows)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_udCols)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_udTableLineWidth)).BeginInit();
            tabRfid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_udRfidRetry)).BeginInit();
            bottom.SuspendLayout();
            SuspendLayout();
            // 
            // _lblType
            // 
            _lblType.Dock = System.Windows.Forms.DockStyle.Top;
            _lblType.Font = new Font("宋体", 11F, FontStyle.Bold, GraphicsUnit.Point, 134);
            _lblType.Location = new System.Drawing.Point(0, 0);
            _lblType.Name = "_lblType";
            _lblType.Size = new System.Drawing.Size(440, 30);
            _lblType.TabIndex = 3;
            _lblType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tabs
            // 
            _tabs.Controls.Add(tabCommon);
            _tabs.Controls.Add(tabText);
            _tabs.Controls.Add(tabBarcode);
            _tabs.Controls.Add(tabQr);
            _tabs.Controls.Add(tabShape);
            _tabs.Controls.Add(tabImage);
            _tabs.Controls.Add(tabTable);
            _tabs.Controls.Add(tabRfid);
            _tabs.Dock = System.Windows.Forms.DockStyle.Fill;
            _tabs.Location = new System.Drawing.Point(0, 30);
            _tabs.Name = "_tabs";
            _tabs.SelectedIndex = 0;
            _tabs.Size = new System.Drawing.Size(440, 430);
            _tabs.TabIndex = 1;
            // 
            // tabCommon
            // 
            tabCommon.Controls.Add(lblName);
            tabCommon.Controls.Add(_txtName);
            tabCommon.Controls.Add(lblX);
            tabCommon.Controls.Add(_udX);
            tabCommon.Controls.Add(lblY);
            tabCommon.Controls.Add(_udY);
            tabCommon.Controls.Add(lblW);
            tabCommon.Controls.Add(_udW);
            tabCommon.Controls.Add(lblH);
            tabCommon.Controls.Add(_udH);
            tabCommon.Controls.Add(lblLayer);
            tabCommon.Controls.Add(_udLayer);
            tabCommon.Controls.Add(lblRotate);
            tabCommon.Controls.Add(_udRotate);
            tabCommon.Controls.Add(_chkEnable);
            tabCommon.Controls.Add(lblTipCommon);
            tabCommon.Location = new System.Drawing.Point(4, 22);
            tabCommon.Name = "tabCommon";
            tabCommon.Padding = new System.Windows.Forms.Padding(3);
            tabCommon.Size = new System.Drawing.Size(432, 404);
            tabCommon.TabIndex = 0;
            tabCommon.Text = "通用";
            tabCommon.UseVisualStyleBackColor = true;
            // 
            // lblName
            // 
            lblName.Location = new System.Drawing.Point(12, 12);
            lblName.Name = "lblName";
            lblName.Size = new System.Drawing.Size(90, 20);
            lblName.TabIndex = 0;
            lblName.Text = "名称";
            lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _txtName
            // 
            _txtName.Location = new System.Drawing.Point(107, 10);
            _txtName.Name = "_txtName";
            _txtName.Size = new System.Drawing.Size(255, 21);
            _txtName.TabIndex = 1;
            // 
            // lblX
            // 
            lblX.Location = new System.Drawing.Point(12, 40);
            lblX.Name = "lblX";
            lblX.Size = new System.Drawing.Size(90, 20);
            lblX.TabIndex = 2;
            lblX.Text = "X (mm)";
            lblX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udX
            // 
            _udX.DecimalPlaces = 1;
            _udX.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            _udX.Location = new System.Drawing.Point(107, 38);
            _udX.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            _udX.Minimum = new decimal(new int[] { 9999, 0, 0, -2147483648 });
            _udX.Name = "_udX";
            _udX.Size = new System.Drawing.Size(120, 21);
            _udX.TabIndex = 3;
            // 
            // lblY
            // 
            lblY.Location = new System.Drawing.Point(12, 68);
            lblY.Name = "lblY";
            lblY.Size = new System.Drawing.Size(90, 20);
            lblY.TabIndex = 4;
            lblY.Text = "Y (mm)";
            lblY.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udY
            // 
            _udY.DecimalPlaces = 1;
            _udY.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            _udY.Location = new System.Drawing.Point(107, 66);
            _udY.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            _udY.Minimum = new decimal(new int[] { 9999, 0, 0, -2147483648 });
            _udY.Name = "_udY";
            _udY.Size = new System.Drawing.Size(120, 21);
            _udY.TabIndex = 5;
            // 
            // lblW
            // 
            lblW.Location = new System.Drawing.Point(12, 96);
            lblW.Name = "lblW";
            lblW.Size = new System.Drawing.Size(90, 20);
            lblW.TabIndex = 6;
            lblW.Text = "宽 (mm)";
            lblW.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udW
            // 
            _udW.DecimalPlaces = 1;
            _udW.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            _udW.Location = new System.Drawing.Point(107, 94);
            _udW.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            _udW.Name = "_udW";
            _udW.Size = new System.Drawing.Size(120, 21);
            _udW.TabIndex = 7;
            // 
            // lblH
            // 
            lblH.Location = new System.Drawing.Point(12, 124);
            lblH.Name = "lblH";
            lblH.Size = new System.Drawing.Size(90, 20);
            lblH.TabIndex = 8;
            lblH.Text = "高 (mm)";
            lblH.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udH
            // 
            _udH.DecimalPlaces = 1;
            _udH.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            _udH.Location = new System.Drawing.Point(107, 122);
            _udH.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            _udH.Name = "_udH";
            _udH.Size = new System.Drawing.Size(120, 21);
            _udH.TabIndex = 9;
            // 
            // lblLayer
            // 
            lblLayer.Location = new System.Drawing.Point(230, 96);
            lblLayer.Name = "lblLayer";
            lblLayer.Size = new System.Drawing.Size(90, 20);
            lblLayer.TabIndex = 10;
            lblLayer.Text = "层级";
            lblLayer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udLayer
            // 
            _udLayer.Location = new System.Drawing.Point(325, 94);
            _udLayer.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            _udLayer.Name = "_udLayer";
            _udLayer.Size = new System.Drawing.Size(90, 21);
            _udLayer.TabIndex = 11;
            // 
            // lblRotate
            // 
            lblRotate.Location = new System.Drawing.Point(230, 124);
            lblRotate.Name = "lblRotate";
            lblRotate.Size = new System.Drawing.Size(90, 20);
            lblRotate.TabIndex = 12;
            lblRotate.Text = "旋转°";
            lblRotate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udRotate
            // 
            _udRotate.Increment = new decimal(new int[] { 90, 0, 0, 0 });
            _udRotate.Location = new System.Drawing.Point(325, 122);
            _udRotate.Maximum = new decimal(new int[] { 359, 0, 0, 0 });
            _udRotate.Name = "_udRotate";
            _udRotate.Size = new System.Drawing.Size(90, 21);
            _udRotate.TabIndex = 13;
            // 
            // _chkEnable
            // 
            _chkEnable.AutoSize = true;
            _chkEnable.Location = new System.Drawing.Point(12, 156);
            _chkEnable.Name = "_chkEnable";
            _chkEnable.Size = new System.Drawing.Size(150, 16);
            _chkEnable.TabIndex = 14;
            _chkEnable.Text = "启用（参与打印/显示）";
            _chkEnable.UseVisualStyleBackColor = true;
            // 
            // lblTipCommon
            // 
            lblTipCommon.ForeColor = System.Drawing.Color.Gray;
            lblTipCommon.Location = new System.Drawing.Point(12, 200);
            lblTipCommon.Name = "lblTipCommon";
            lblTipCommon.Size = new System.Drawing.Size(400, 40);
            lblTipCommon.TabIndex = 15;
            lblTipCommon.Text = "提示：宽/高单位为毫米(mm)。直线/斜线由 X,Y 与 X+宽,Y+高 定义。";
            // 
            // tabText
            // 
            tabText.Controls.Add(lblText);
            tabText.Controls.Add(_txtText);
            tabText.Controls.Add(lblFontName);
            tabText.Controls.Add(_cboFontName);
            tabText.Controls.Add(lblFontSize);
            tabText.Controls.Add(_cboFontSize);
            tabText.Controls.Add(lblAlign);
            tabText.Controls.Add(_cboAlign);
            tabText.Controls.Add(lblVAlign);
            tabText.Controls.Add(_cboVAlign);
            tabText.Controls.Add(_chkBold);
            tabText.Controls.Add(_chkItalic);
            tabText.Controls.Add(_chkUnderline);
            tabText.Controls.Add(lblTextColor);
            tabText.Controls.Add(_btnTextColor);
            tabText.Controls.Add(lblLineSpacing);
            tabText.Controls.Add(_udLineSpacing);
            tabText.Location = new System.Drawing.Point(4, 22);
            tabText.Name = "tabText";
            tabText.Padding = new System.Windows.Forms.Padding(3);
            tabText.Size = new System.Drawing.Size(432, 404);
            tabText.TabIndex = 1;
            tabText.Text = "文字";
            tabText.UseVisualStyleBackColor = true;
            // 
            // lblText
            // 
            lblText.Location = new System.Drawing.Point(12, 12);
            lblText.Name = "lblText";
            lblText.Size = new System.Drawing.Size(90, 20);
            lblText.TabIndex = 0;
            lblText.Text = "内容";
            lblText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _txtText
            // 
            _txtText.Location = new System.Drawing.Point(107, 10);
            _txtText.Multiline = true;
            _txtText.Name = "_txtText";
            _txtText.Size = new System.Drawing.Size(255, 50);
            _txtText.TabIndex = 1;
            // 
            // lblFontName
            // 
            lblFontName.Location = new System.Drawing.Point(12, 68);
            lblFontName.Name = "lblFontName";
            lblFontName.Size = new System.Drawing.Size(90, 20);
            lblFontName.TabIndex = 2;
            lblFontName.Text = "字体";
            lblFontName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _cboFontName
            // 
            _cboFontName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _cboFontName.Location = new System.Drawing.Point(107, 66);
            _cboFontName.Name = "_cboFontName";
            _cboFontName.Size = new System.Drawing.Size(120, 20);
            _cboFontName.TabIndex = 3;
            // 
            // lblFontSize
            // 
            lblFontSize.Location = new System.Drawing.Point(230, 68);
            lblFontSize.Name = "lblFontSize";
            lblFontSize.Size = new System.Drawing.Size(90, 20);
            lblFontSize.TabIndex = 4;
            lblFontSize.Text = "字号";
            lblFontSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _cboFontSize
            // 
            _cboFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _cboFontSize.Items.AddRange(new object[] { "6", "7", "8", "9", "10", "12", "14", "16", "18", "20", "24", "28", "32", "36", "48", "72" });
            _cboFontSize.Location = new System.Drawing.Point(325, 66);
            _cboFontSize.Name = "_cboFontSize";
            _cboFontSize.Size = new System.Drawing.Size(90, 20);
            _cboFontSize.TabIndex = 5;
            // 
            // lblAlign
            // 
            lblAlign.Location = new System.Drawing.Point(12, 96);
            lblAlign.Name = "lblAlign";
            lblAlign.Size = new System.Drawing.Size(90, 20);
            lblAlign.TabIndex = 6;
            lblAlign.Text = "水平";
            lblAlign.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _cboAlign
            // 
            _cboAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _cboAlign.Items.AddRange(new object[] { "左对齐", "居中", "右对齐" });
            _cboAlign.Location = new System.Drawing.Point(107, 94);
            _cboAlign.Name = "_cboAlign";
            _cboAlign.Size = new System.Drawing.Size(120, 20);
            _cboAlign.TabIndex = 7;
            // 
            // lblVAlign
            // 
            lblVAlign.Location = new System.Drawing.Point(230, 96);
            lblVAlign.Name = "lblVAlign";
            lblVAlign.Size = new System.Drawing.Size(90, 20);
            lblVAlign.TabIndex = 8;
            lblVAlign.Text = "垂直";
            lblVAlign.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _cboVAlign
            // 
            _cboVAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _cboVAlign.Items.AddRange(new object[] { "顶部", "居中", "底部" });
            _cboVAlign.Location = new System.Drawing.Point(325, 94);
            _cboVAlign.Name = "_cboVAlign";
            _cboVAlign.Size = new System.Drawing.Size(90, 20);
            _cboVAlign.TabIndex = 9;
            // 
            // _chkBold
            // 
            _chkBold.AutoSize = true;
            _chkBold.Location = new System.Drawing.Point(12, 126);
            _chkBold.Name = "_chkBold";
            _chkBold.Size = new System.Drawing.Size(48, 16);
            _chkBold.TabIndex = 10;
            _chkBold.Text = "加粗";
            _chkBold.UseVisualStyleBackColor = true;
            // 
            // _chkItalic
            // 
            _chkItalic.AutoSize = true;
            _chkItalic.Location = new System.Drawing.Point(90, 126);
            _chkItalic.Name = "_chkItalic";
            _chkItalic.Size = new System.Drawing.Size(48, 16);
            _chkItalic.TabIndex = 11;
            _chkItalic.Text = "斜体";
            _chkItalic.UseVisualStyleBackColor = true;
            // 
            // _chkUnderline
            // 
            _chkUnderline.AutoSize = true;
            _chkUnderline.Location = new System.Drawing.Point(168, 126);
            _chkUnderline.Name = "_chkUnderline";
            _chkUnderline.Size = new System.Drawing.Size(60, 16);
            _chkUnderline.TabIndex = 12;
            _chkUnderline.Text = "下划线";
            _chkUnderline.UseVisualStyleBackColor = true;
            // 
            // lblTextColor
            // 
            lblTextColor.Location = new System.Drawing.Point(12, 158);
            lblTextColor.Name = "lblTextColor";
            lblTextColor.Size = new System.Drawing.Size(90, 20);
            lblTextColor.TabIndex = 13;
            lblTextColor.Text = "颜色";
            lblTextColor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _btnTextColor
            // 
            _btnTextColor.Location = new System.Drawing.Point(107, 156);
            _btnTextColor.Name = "_btnTextColor";
            _btnTextColor.Size = new System.Drawing.Size(70, 24);
            _btnTextColor.TabIndex = 14;
            _btnTextColor.Text = "颜色";
            _btnTextColor.UseVisualStyleBackColor = true;
            _btnTextColor.Click += _colorButton_Click;
            // 
            // lblLineSpacing
            // 
            lblLineSpacing.Location = new System.Drawing.Point(12, 190);
            lblLineSpacing.Name = "lblLineSpacing";
            lblLineSpacing.Size = new System.Drawing.Size(90, 20);
            lblLineSpacing.TabIndex = 15;
            lblLineSpacing.Text = "行距";
            lblLineSpacing.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udLineSpacing
            // 
            _udLineSpacing.DecimalPlaces = 1;
            _udLineSpacing.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            _udLineSpacing.Location = new System.Drawing.Point(107, 188);
            _udLineSpacing.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            _udLineSpacing.Minimum = new decimal(new int[] { 5, 0, 0, 65536 });
            _udLineSpacing.Name = "_udLineSpacing";
            _udLineSpacing.Size = new System.Drawing.Size(120, 21);
            _udLineSpacing.TabIndex = 16;
            _udLineSpacing.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // tabBarcode
            // 
            tabBarcode.Controls.Add(lblBarcodeType);
            tabBarcode.Controls.Add(_cboBarcodeType);
            tabBarcode.Controls.Add(lblBarcodeData);
            tabBarcode.Controls.Add(_txtBarcodeData);
            tabBarcode.Controls.Add(lblBarcodeHeight);
            tabBarcode.Controls.Add(_udBarcodeHeight);
            tabBarcode.Controls.Add(lblBarWidth);
            tabBarcode.Controls.Add(_udBarWidth);
            tabBarcode.Controls.Add(_chkShowText);
            tabBarcode.Controls.Add(_chkCode39Check);
            tabBarcode.Controls.Add(_chkCode39Start);
            tabBarcode.Controls.Add(lblTipBarcode);
            tabBarcode.Location = new System.Drawing.Point(4, 22);
            tabBarcode.Name = "tabBarcode";
            tabBarcode.Padding = new System.Windows.Forms.Padding(3);
            tabBarcode.Size = new System.Drawing.Size(432, 404);
            tabBarcode.TabIndex = 2;
            tabBarcode.Text = "条码";
            tabBarcode.UseVisualStyleBackColor = true;
            // 
            // lblBarcodeType
            // 
            lblBarcodeType.Location = new System.Drawing.Point(12, 12);
            lblBarcodeType.Name = "lblBarcodeType";
            lblBarcodeType.Size = new System.Drawing.Size(90, 20);
            lblBarcodeType.TabIndex = 0;
            lblBarcodeType.Text = "条码类型";
            lblBarcodeType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _cboBarcodeType
            // 
            _cboBarcodeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _cboBarcodeType.Items.AddRange(new object[] { "Code 128 Auto", "Code 39", "EAN-13", "EAN-8", "UPC-A", "UPC-E", "ITF-14", "Codabar", "Code 93", "Code 11", "Interleaved 2 of 5", "Industrial 2 of 5", "Standard 2 of 5", "MSI (Mod10)" });
            _cboBarcodeType.Location = new System.Drawing.Point(107, 10);
            _cboBarcodeType.Name = "_cboBarcodeType";
            _cboBarcodeType.Size = new System.Drawing.Size(250, 20);
            _cboBarcodeType.TabIndex = 1;
            // 
            // lblBarcodeData
            // 
            lblBarcodeData.Location = new System.Drawing.Point(12, 40);
            lblBarcodeData.Name = "lblBarcodeData";
            lblBarcodeData.Size = new System.Drawing.Size(90, 20);
            lblBarcodeData.TabIndex = 2;
            lblBarcodeData.Text = "数据";
            lblBarcodeData.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _txtBarcodeData
            // 
            _txtBarcodeData.Location = new System.Drawing.Point(107, 38);
            _txtBarcodeData.Name = "_txtBarcodeData";
            _txtBarcodeData.Size = new System.Drawing.Size(255, 21);
            _txtBarcodeData.TabIndex = 3;
            // 
            // lblBarcodeHeight
            // 
            lblBarcodeHeight.Location = new System.Drawing.Point(12, 68);
            lblBarcodeHeight.Name = "lblBarcodeHeight";
            lblBarcodeHeight.Size = new System.Drawing.Size(90, 20);
            lblBarcodeHeight.TabIndex = 4;
            lblBarcodeHeight.Text = "条高(mm)";
            lblBarcodeHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udBarcodeHeight
            // 
            _udBarcodeHeight.DecimalPlaces = 1;
            _udBarcodeHeight.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            _udBarcodeHeight.Location = new System.Drawing.Point(107, 66);
            _udBarcodeHeight.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            _udBarcodeHeight.Name = "_udBarcodeHeight";
            _udBarcodeHeight.Size = new System.Drawing.Size(120, 21);
            _udBarcodeHeight.TabIndex = 5;
            _udBarcodeHeight.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // lblBarWidth
            // 
            lblBarWidth.Location = new System.Drawing.Point(230, 68);
            lblBarWidth.Name = "lblBarWidth";
            lblBarWidth.Size = new System.Drawing.Size(90, 20);
            lblBarWidth.TabIndex = 6;
            lblBarWidth.Text = "模块宽";
            lblBarWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udBarWidth
            // 
            _udBarWidth.DecimalPlaces = 2;
            _udBarWidth.Increment = new decimal(new int[] { 5, 0, 0, 131072 });
            _udBarWidth.Location = new System.Drawing.Point(325, 66);
            _udBarWidth.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            _udBarWidth.Minimum = new decimal(new int[] { 5, 0, 0, 131072 });
            _udBarWidth.Name = "_udBarWidth";
            _udBarWidth.Size = new System.Drawing.Size(90, 21);
            _udBarWidth.TabIndex = 7;
            _udBarWidth.Value = new decimal(new int[] { 5, 0, 0, 131072 });
            // 
            // _chkShowText
            // 
            _chkShowText.AutoSize = true;
            _chkShowText.Location = new System.Drawing.Point(12, 96);
            _chkShowText.Name = "_chkShowText";
            _chkShowText.Size = new System.Drawing.Size(96, 16);
            _chkShowText.TabIndex = 8;
            _chkShowText.Text = "显示人读字符";
            _chkShowText.UseVisualStyleBackColor = true;
            // 
            // _chkCode39Check
            // 
            _chkCode39Check.AutoSize = true;
            _chkCode39Check.Location = new System.Drawing.Point(12, 122);
            _chkCode39Check.Name = "_chkCode39Check";
            _chkCode39Check.Size = new System.Drawing.Size(102, 16);
            _chkCode39Check.TabIndex = 9;
            _chkCode39Check.Text = "Code39 校验位";
            _chkCode39Check.UseVisualStyleBackColor = true;
            // 
            // _chkCode39Start
            // 
            _chkCode39Start.AutoSize = true;
            _chkCode39Start.Location = new System.Drawing.Point(150, 122);
            _chkCode39Start.Name = "_chkCode39Start";
            _chkCode39Start.Size = new System.Drawing.Size(102, 16);
            _chkCode39Start.TabIndex = 10;
            _chkCode39Start.Text = "Code39 起始符";
            _chkCode39Start.UseVisualStyleBackColor = true;
            // 
            // lblTipBarcode
            // 
            lblTipBarcode.ForeColor = System.Drawing.Color.Gray;
            lblTipBarcode.Location = new System.Drawing.Point(12, 160);
            lblTipBarcode.Name = "lblTipBarcode";
            lblTipBarcode.Size = new System.Drawing.Size(380, 40);
            lblTipBarcode.TabIndex = 11;
            lblTipBarcode.Text = "Code39 数据仅支持 A-Z 0-9 - . $ / + % 空格。\r\nEAN/UPC/ITF 仅支持数字。";
            // 
            // tabQr
            // 
            tabQr.Controls.Add(lbl2DType);
            tabQr.Controls.Add(_cbo2DType);
            tabQr.Controls.Add(lblQrData);
            tabQr.Controls.Add(_txtQrData);
            tabQr.Controls.Add(lblECLevel);
            tabQr.Controls.Add(_cboECLevel);
            tabQr.Controls.Add(lblQrVersion);
            tabQr.Controls.Add(_cboQrVersion);
            tabQr.Controls.Add(lblTipQr);
            tabQr.Location = new System.Drawing.Point(4, 22);
            tabQr.Name = "tabQr";
            tabQr.Padding = new System.Windows.Forms.Padding(3);
            tabQr.Size = new System.Drawing.Size(432, 404);
            tabQr.TabIndex = 3;
            tabQr.Text = "二维码";
            tabQr.UseVisualStyleBackColor = true;
            // 
            // lbl2DType
            // 
            lbl2DType.Location = new System.Drawing.Point(12, 12);
            lbl2DType.Name = "lbl2DType";
            lbl2DType.Size = new System.Drawing.Size(90, 20);
            lbl2DType.TabIndex = 0;
            lbl2DType.Text = "码制";
            lbl2DType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _cbo2DType
            // 
            _cbo2DType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _cbo2DType.Items.AddRange(new object[] { "QR Code", "PDF 417", "Data Matrix", "Aztec Code" });
            _cbo2DType.Location = new System.Drawing.Point(107, 10);
            _cbo2DType.Name = "_cbo2DType";
            _cbo2DType.Size = new System.Drawing.Size(250, 20);
            _cbo2DType.TabIndex = 1;
            // 
            // lblQrData
            // 
            lblQrData.Location = new System.Drawing.Point(12, 40);
            lblQrData.Name = "lblQrData";
            lblQrData.Size = new System.Drawing.Size(90, 20);
            lblQrData.TabIndex = 2;
            lblQrData.Text = "数据";
            lblQrData.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _txtQrData
            // 
            _txtQrData.Location = new System.Drawing.Point(107, 38);
            _txtQrData.Multiline = true;
            _txtQrData.Name = "_txtQrData";
            _txtQrData.Size = new System.Drawing.Size(255, 50);
            _txtQrData.TabIndex = 3;
            // 
            // lblECLevel
            // 
            lblECLevel.Location = new System.Drawing.Point(12, 96);
            lblECLevel.Name = "lblECLevel";
            lblECLevel.Size = new System.Drawing.Size(90, 20);
            lblECLevel.TabIndex = 4;
            lblECLevel.Text = "纠错";
            lblECLevel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _cboECLevel
            // 
            _cboECLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _cboECLevel.Items.AddRange(new object[] { "L (7%)", "M (15%)", "Q (25%)", "H (30%)" });
            _cboECLevel.Location = new System.Drawing.Point(107, 94);
            _cboECLevel.Name = "_cboECLevel";
            _cboECLevel.Size = new System.Drawing.Size(120, 20);
            _cboECLevel.TabIndex = 5;
            // 
            // lblQrVersion
            // 
            lblQrVersion.Location = new System.Drawing.Point(230, 96);
            lblQrVersion.Name = "lblQrVersion";
            lblQrVersion.Size = new System.Drawing.Size(90, 20);
            lblQrVersion.TabIndex = 6;
            lblQrVersion.Text = "版本";
            lblQrVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _cboQrVersion
            // 
            _cboQrVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _cboQrVersion.Items.AddRange(new object[] { "自动", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "15", "20", "25", "30", "40" });
            _cboQrVersion.Location = new System.Drawing.Point(325, 94);
            _cboQrVersion.Name = "_cboQrVersion";
            _cboQrVersion.Size = new System.Drawing.Size(90, 20);
            _cboQrVersion.TabIndex = 7;
            // 
            // lblTipQr
            // 
            lblTipQr.ForeColor = System.Drawing.Color.Gray;
            lblTipQr.Location = new System.Drawing.Point(12, 140);
            lblTipQr.Name = "lblTipQr";
            lblTipQr.Size = new System.Drawing.Size(380, 40);
            lblTipQr.TabIndex = 8;
            lblTipQr.Text = "版本为 QR 专用：1~40，自动则按数据量选择。\r\n支持中文（GB2312 编码）。";
            // 
            // tabShape
            // 
            tabShape.Controls.Add(lblLineWidth);
            tabShape.Controls.Add(_udLineWidth);
            tabShape.Controls.Add(lblDash);
            tabShape.Controls.Add(_cboDash);
            tabShape.Controls.Add(lblLineColor);
            tabShape.Controls.Add(_btnLineColor);
            tabShape.Controls.Add(lblFillColor);
            tabShape.Controls.Add(_btnFillColor);
            tabShape.Controls.Add(_chkFill);
            tabShape.Controls.Add(lblCorner);
            tabShape.Controls.Add(_udCorner);
            tabShape.Controls.Add(lblTipShape);
            tabShape.Location = new System.Drawing.Point(4, 22);
            tabShape.Name = "tabShape";
            tabShape.Padding = new System.Windows.Forms.Padding(3);
            tabShape.Size = new System.Drawing.Size(432, 404);
            tabShape.TabIndex = 4;
            tabShape.Text = "图形";
            tabShape.UseVisualStyleBackColor = true;
            // 
            // lblLineWidth
            // 
            lblLineWidth.Location = new System.Drawing.Point(12, 12);
            lblLineWidth.Name = "lblLineWidth";
            lblLineWidth.Size = new System.Drawing.Size(90, 20);
            lblLineWidth.TabIndex = 0;
            lblLineWidth.Text = "线宽(mm)";
            lblLineWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udLineWidth
            // 
            _udLineWidth.DecimalPlaces = 1;
            _udLineWidth.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            _udLineWidth.Location = new System.Drawing.Point(107, 10);
            _udLineWidth.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            _udLineWidth.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            _udLineWidth.Name = "_udLineWidth";
            _udLineWidth.Size = new System.Drawing.Size(120, 21);
            _udLineWidth.TabIndex = 1;
            _udLineWidth.Value = new decimal(new int[] { 1, 0, 0, 65536 });
            // 
            // lblDash
            // 
            lblDash.Location = new System.Drawing.Point(230, 12);
            lblDash.Name = "lblDash";
            lblDash.Size = new System.Drawing.Size(90, 20);
            lblDash.TabIndex = 2;
            lblDash.Text = "线型";
            lblDash.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _cboDash
            // 
            _cboDash.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _cboDash.Items.AddRange(new object[] { "实线", "虚线", "点线", "点划线" });
            _cboDash.Location = new System.Drawing.Point(325, 10);
            _cboDash.Name = "_cboDash";
            _cboDash.Size = new System.Drawing.Size(90, 20);
            _cboDash.TabIndex = 3;
            // 
            // lblLineColor
            // 
            lblLineColor.Location = new System.Drawing.Point(12, 44);
            lblLineColor.Name = "lblLineColor";
            lblLineColor.Size = new System.Drawing.Size(90, 20);
            lblLineColor.TabIndex = 4;
            lblLineColor.Text = "线条色";
            lblLineColor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _btnLineColor
            // 
            _btnLineColor.Location = new System.Drawing.Point(107, 42);
            _btnLineColor.Name = "_btnLineColor";
            _btnLineColor.Size = new System.Drawing.Size(70, 24);
            _btnLineColor.TabIndex = 5;
            _btnLineColor.Text = "颜色";
            _btnLineColor.UseVisualStyleBackColor = true;
            _btnLineColor.Click += _colorButton_Click;
            // 
            // lblFillColor
            // 
            lblFillColor.Location = new System.Drawing.Point(230, 44);
            lblFillColor.Name = "lblFillColor";
            lblFillColor.Size = new System.Drawing.Size(90, 20);
            lblFillColor.TabIndex = 6;
            lblFillColor.Text = "填充色";
            lblFillColor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _btnFillColor
            // 
            _btnFillColor.Location = new System.Drawing.Point(325, 42);
            _btnFillColor.Name = "_btnFillColor";
            _btnFillColor.Size = new System.Drawing.Size(70, 24);
            _btnFillColor.TabIndex = 7;
            _btnFillColor.Text = "颜色";
            _btnFillColor.UseVisualStyleBackColor = true;
            _btnFillColor.Click += _colorButton_Click;
            // 
            // _chkFill
            // 
            _chkFill.AutoSize = true;
            _chkFill.Location = new System.Drawing.Point(12, 74);
            _chkFill.Name = "_chkFill";
            _chkFill.Size = new System.Drawing.Size(72, 16);
            _chkFill.TabIndex = 8;
            _chkFill.Text = "填充背景";
            _chkFill.UseVisualStyleBackColor = true;
            // 
            // lblCorner
            // 
            lblCorner.Location = new System.Drawing.Point(12, 104);
            lblCorner.Name = "lblCorner";
            lblCorner.Size = new System.Drawing.Size(90, 20);
            lblCorner.TabIndex = 9;
            lblCorner.Text = "圆角";
            lblCorner.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udCorner
            // 
            _udCorner.Location = new System.Drawing.Point(107, 102);
            _udCorner.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
            _udCorner.Name = "_udCorner";
            _udCorner.Size = new System.Drawing.Size(120, 21);
            _udCorner.TabIndex = 10;
            // 
            // lblTipShape
            // 
            lblTipShape.ForeColor = System.Drawing.Color.Gray;
            lblTipShape.Location = new System.Drawing.Point(12, 140);
            lblTipShape.Name = "lblTipShape";
            lblTipShape.Size = new System.Drawing.Size(380, 40);
            lblTipShape.TabIndex = 11;
            lblTipShape.Text = "矩形可用圆角半径（mm）。圆形对象宽高相等时为正圆。";
            // 
            // tabImage
            // 
            tabImage.Controls.Add(lblImageFile);
            tabImage.Controls.Add(_txtImagePath);
            tabImage.Controls.Add(_btnSelectImage);
            tabImage.Controls.Add(_btnClearImage);
            tabImage.Controls.Add(_chkStretch);
            tabImage.Controls.Add(lblTipImage);
            tabImage.Location = new System.Drawing.Point(4, 22);
            tabImage.Name = "tabImage";
            tabImage.Padding = new System.Windows.Forms.Padding(3);
            tabImage.Size = new System.Drawing.Size(432, 404);
            tabImage.TabIndex = 5;
            tabImage.Text = "图片";
            tabImage.UseVisualStyleBackColor = true;
            // 
            // lblImageFile
            // 
            lblImageFile.Location = new System.Drawing.Point(12, 14);
            lblImageFile.Name = "lblImageFile";
            lblImageFile.Size = new System.Drawing.Size(90, 20);
            lblImageFile.TabIndex = 0;
            lblImageFile.Text = "图片文件：";
            // 
            // _txtImagePath
            // 
            _txtImagePath.Location = new System.Drawing.Point(12, 38);
            _txtImagePath.Name = "_txtImagePath";
            _txtImagePath.ReadOnly = true;
            _txtImagePath.Size = new System.Drawing.Size(300, 21);
            _txtImagePath.TabIndex = 1;
            // 
            // _btnSelectImage
            // 
            _btnSelectImage.Location = new System.Drawing.Point(320, 36);
            _btnSelectImage.Name = "_btnSelectImage";
            _btnSelectImage.Size = new System.Drawing.Size(100, 26);
            _btnSelectImage.TabIndex = 2;
            _btnSelectImage.Text = "选择图片...";
            _btnSelectImage.UseVisualStyleBackColor = true;
            _btnSelectImage.Click += _btnSelectImage_Click;
            // 
            // _btnClearImage
            // 
            _btnClearImage.Location = new System.Drawing.Point(320, 68);
            _btnClearImage.Name = "_btnClearImage";
            _btnClearImage.Size = new System.Drawing.Size(100, 26);
            _btnClearImage.TabIndex = 3;
            _btnClearImage.Text = "清除";
            _btnClearImage.UseVisualStyleBackColor = true;
            _btnClearImage.Click += _btnClearImage_Click;
            // 
            // _chkStretch
            // 
            _chkStretch.AutoSize = true;
            _chkStretch.Location = new System.Drawing.Point(12, 74);
            _chkStretch.Name = "_chkStretch";
            _chkStretch.Size = new System.Drawing.Size(96, 16);
            _chkStretch.TabIndex = 4;
            _chkStretch.Text = "拉伸填满区域";
            _chkStretch.UseVisualStyleBackColor = true;
            // 
            // lblTipImage
            // 
            lblTipImage.ForeColor = System.Drawing.Color.Gray;
            lblTipImage.Location = new System.Drawing.Point(12, 110);
            lblTipImage.Name = "lblTipImage";
            lblTipImage.Size = new System.Drawing.Size(380, 40);
            lblTipImage.TabIndex = 5;
            lblTipImage.Text = "图片随模板 (.spn) 一起保存，可脱离原文件打开。";
            // 
            // tabTable
            // 
            tabTable.Controls.Add(lblRows);
            tabTable.Controls.Add(_udRows);
            tabTable.Controls.Add(lblCols);
            tabTable.Controls.Add(_udCols);
            tabTable.Controls.Add(lblCells);
            tabTable.Controls.Add(_txtCells);
            tabTable.Controls.Add(_lblTableLineWidth);
            tabTable.Controls.Add(_udTableLineWidth);
            tabTable.Controls.Add(lblTipTable);
            tabTable.Location = new System.Drawing.Point(4, 22);
            tabTable.Name = "tabTable";
            tabTable.Padding = new System.Windows.Forms.Padding(3);
            tabTable.Size = new System.Drawing.Size(432, 404);
            tabTable.TabIndex = 6;
            tabTable.Text = "表格";
            tabTable.UseVisualStyleBackColor = true;
            // 
            // lblRows
            // 
            lblRows.Location = new System.Drawing.Point(12, 12);
            lblRows.Name = "lblRows";
            lblRows.Size = new System.Drawing.Size(90, 20);
            lblRows.TabIndex = 0;
            lblRows.Text = "行数";
            lblRows.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udRows
            // 
            _udRows.Location = new System.Drawing.Point(107, 10);
            _udRows.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
            _udRows.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            _udRows.Name = "_udRows";
            _udRows.Size = new System.Drawing.Size(120, 21);
            _udRows.TabIndex = 1;
            _udRows.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // lblCols
            // 
            lblCols.Location = new System.Drawing.Point(230, 12);
            lblCols.Name = "lblCols";
            lblCols.Size = new System.Drawing.Size(90, 20);
            lblCols.TabIndex = 2;
            lblCols.Text = "列数";
            lblCols.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udCols
            // 
            _udCols.Location = new System.Drawing.Point(325, 10);
            _udCols.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
            _udCols.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            _udCols.Name = "_udCols";
            _udCols.Size = new System.Drawing.Size(90, 21);
            _udCols.TabIndex = 3;
            _udCols.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // lblCells
            // 
            lblCells.Location = new System.Drawing.Point(12, 44);
            lblCells.Name = "lblCells";
            lblCells.Size = new System.Drawing.Size(320, 20);
            lblCells.TabIndex = 4;
            lblCells.Text = "单元格内容（每行用|分隔，按行优先）：";
            // 
            // _txtCells
            // 
            _txtCells.Location = new System.Drawing.Point(12, 66);
            _txtCells.Multiline = true;
            _txtCells.Name = "_txtCells";
            _txtCells.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            _txtCells.Size = new System.Drawing.Size(380, 120);
            _txtCells.TabIndex = 5;
            // 
            // _lblTableLineWidth
            // 
            _lblTableLineWidth.Location = new System.Drawing.Point(12, 192);
            _lblTableLineWidth.Name = "_lblTableLineWidth";
            _lblTableLineWidth.Size = new System.Drawing.Size(90, 20);
            _lblTableLineWidth.TabIndex = 6;
            _lblTableLineWidth.Text = "线条宽度(mm)：";
            _lblTableLineWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udTableLineWidth
            // 
            _udTableLineWidth.DecimalPlaces = 1;
            _udTableLineWidth.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            _udTableLineWidth.Location = new System.Drawing.Point(107, 192);
            _udTableLineWidth.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            _udTableLineWidth.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            _udTableLineWidth.Name = "_udTableLineWidth";
            _udTableLineWidth.Size = new System.Drawing.Size(120, 21);
            _udTableLineWidth.TabIndex = 7;
            _udTableLineWidth.Value = new decimal(new int[] { 5, 0, 0, 65536 });
            // 
            // lblTipTable
            // 
            lblTipTable.ForeColor = System.Drawing.Color.Gray;
            lblTipTable.Location = new System.Drawing.Point(12, 200);
            lblTipTable.Name = "lblTipTable";
            lblTipTable.Size = new System.Drawing.Size(380, 40);
            lblTipTable.TabIndex = 6;
            lblTipTable.Text = "示例：标题1|标题2|标题3|标题4\n数据1|数据2|数据3|数据4";
            // 
            // tabRfid
            // 
            tabRfid.Controls.Add(lblRfidType);
            tabRfid.Controls.Add(_cboRfidType);
            tabRfid.Controls.Add(lblRfidData);
            tabRfid.Controls.Add(_cboRfidData);
            tabRfid.Controls.Add(lblRfidBlock);
            tabRfid.Controls.Add(_txtRfidBlock);
            tabRfid.Controls.Add(lblRfidEncoding);
            tabRfid.Controls.Add(_cboRfidEncoding);
            tabRfid.Controls.Add(lblRfidRetry);
            tabRfid.Controls.Add(_udRfidRetry);
            tabRfid.Controls.Add(_chkReadIdOnly);
            tabRfid.Controls.Add(lblTipRfid);
            tabRfid.Location = new System.Drawing.Point(4, 22);
            tabRfid.Name = "tabRfid";
            tabRfid.Padding = new System.Windows.Forms.Padding(3);
            tabRfid.Size = new System.Drawing.Size(432, 404);
            tabRfid.TabIndex = 7;
            tabRfid.Text = "RFID";
            tabRfid.UseVisualStyleBackColor = true;
            // 
            // lblRfidType
            // 
            lblRfidType.Location = new System.Drawing.Point(12, 12);
            lblRfidType.Name = "lblRfidType";
            lblRfidType.Size = new System.Drawing.Size(90, 20);
            lblRfidType.TabIndex = 0;
            lblRfidType.Text = "类型";
            lblRfidType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _cboRfidType
            // 
            _cboRfidType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _cboRfidType.Items.AddRange(new object[] { "UHF (EPC)", "HF (ISO15693)" });
            _cboRfidType.Location = new System.Drawing.Point(107, 10);
            _cboRfidType.Name = "_cboRfidType";
            _cboRfidType.Size = new System.Drawing.Size(250, 20);
            _cboRfidType.TabIndex = 1;
            // 
            // lblRfidData
            // 
            lblRfidData.Location = new System.Drawing.Point(12, 40);
            lblRfidData.Name = "lblRfidData";
            lblRfidData.Size = new System.Drawing.Size(90, 20);
            lblRfidData.TabIndex = 2;
            lblRfidData.Text = "数据";
            lblRfidData.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _cboRfidData
            // 
            _cboRfidData.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _cboRfidData.Items.AddRange(new object[] { "块数据", "EPC 码", "TID 码", "用户区" });
            _cboRfidData.Location = new System.Drawing.Point(107, 38);
            _cboRfidData.Name = "_cboRfidData";
            _cboRfidData.Size = new System.Drawing.Size(250, 20);
            _cboRfidData.TabIndex = 3;
            // 
            // lblRfidBlock
            // 
            lblRfidBlock.Location = new System.Drawing.Point(12, 68);
            lblRfidBlock.Name = "lblRfidBlock";
            lblRfidBlock.Size = new System.Drawing.Size(90, 20);
            lblRfidBlock.TabIndex = 4;
            lblRfidBlock.Text = "数据块";
            lblRfidBlock.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _txtRfidBlock
            // 
            _txtRfidBlock.Location = new System.Drawing.Point(107, 66);
            _txtRfidBlock.Name = "_txtRfidBlock";
            _txtRfidBlock.Size = new System.Drawing.Size(120, 21);
            _txtRfidBlock.TabIndex = 5;
            // 
            // lblRfidEncoding
            // 
            lblRfidEncoding.Location = new System.Drawing.Point(230, 68);
            lblRfidEncoding.Name = "lblRfidEncoding";
            lblRfidEncoding.Size = new System.Drawing.Size(90, 20);
            lblRfidEncoding.TabIndex = 6;
            lblRfidEncoding.Text = "编码";
            lblRfidEncoding.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _cboRfidEncoding
            // 
            _cboRfidEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _cboRfidEncoding.Items.AddRange(new object[] { "UTF-8", "GB2312" });
            _cboRfidEncoding.Location = new System.Drawing.Point(325, 66);
            _cboRfidEncoding.Name = "_cboRfidEncoding";
            _cboRfidEncoding.Size = new System.Drawing.Size(90, 20);
            _cboRfidEncoding.TabIndex = 7;
            // 
            // lblRfidRetry
            // 
            lblRfidRetry.Location = new System.Drawing.Point(12, 96);
            lblRfidRetry.Name = "lblRfidRetry";
            lblRfidRetry.Size = new System.Drawing.Size(90, 20);
            lblRfidRetry.TabIndex = 8;
            lblRfidRetry.Text = "重试次数";
            lblRfidRetry.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udRfidRetry
            // 
            _udRfidRetry.Location = new System.Drawing.Point(107, 94);
            _udRfidRetry.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            _udRfidRetry.Name = "_udRfidRetry";
            _udRfidRetry.Size = new System.Drawing.Size(120, 21);
            _udRfidRetry.TabIndex = 9;
            // 
            // _chkReadIdOnly
            // 
            _chkReadIdOnly.AutoSize = true;
            _chkReadIdOnly.Location = new System.Drawing.Point(12, 124);
            _chkReadIdOnly.Name = "_chkReadIdOnly";
            _chkReadIdOnly.Size = new System.Drawing.Size(138, 16);
            _chkReadIdOnly.TabIndex = 10;
            _chkReadIdOnly.Text = "只读 ID（不写数据）";
            _chkReadIdOnly.UseVisualStyleBackColor = true;
            // 
            // lblTipRfid
            // 
            lblTipRfid.ForeColor = System.Drawing.Color.Gray;
            lblTipRfid.Location = new System.Drawing.Point(12, 160);
            lblTipRfid.Name = "lblTipRfid";
            lblTipRfid.Size = new System.Drawing.Size(380, 40);
            lblTipRfid.TabIndex = 11;
            lblTipRfid.Text = "RFID 对象在打印时触发读写卡，具体读写由打印通道实现。\r\n此版本实现对象建模与属性配置。";
            // 
            // bottom
            // 
            bottom.Controls.Add(_btnCancel);
            bottom.Controls.Add(_btnOk);
            bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            bottom.Location = new System.Drawing.Point(0, 414);
            bottom.Name = "bottom";
            bottom.Size = new System.Drawing.Size(440, 46);
            bottom.TabIndex = 2;
            // 
            // _btnCancel
            // 
            _btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            _btnCancel.Location = new System.Drawing.Point(240, 8);
            _btnCancel.Name = "_btnCancel";
            _btnCancel.Size = new System.Drawing.Size(90, 28);
            _btnCancel.TabIndex = 0;
            _btnCancel.Text = "取消";
            _btnCancel.UseVisualStyleBackColor = true;
            // 
            // _btnOk
            // 
            _btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            _btnOk.Location = new System.Drawing.Point(130, 8);
            _btnOk.Name = "_btnOk";
            _btnOk.Size = new System.Drawing.Size(90, 28);
            _btnOk.TabIndex = 1;
            _btnOk.Text = "确定";
            _btnOk.UseVisualStyleBackColor = true;
            _btnOk.Click += _btnOk_Click;
            // 
            // ObjectPropertyForm
            // 
            AcceptButton = _btnOk;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = _btnCancel;
            ClientSize = new System.Drawing.Size(440, 460);
            Controls.Add(bottom);
            Controls.Add(_tabs);
            Controls.Add(_lblType);
Icon = AppIcons.Logo;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ObjectPropertyForm";
            Text = "对象属性";
            _tabs.ResumeLayout(false);
            tabCommon.ResumeLayout(false);
            tabCommon.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_udX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_udY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_udW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_udH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_udLayer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_udRotate)).EndInit();
            tabText.ResumeLayout(false);
            tabText.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_udLineSpacing)).EndInit();
            tabBarcode.ResumeLayout(false);
            tabBarcode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_udBarcodeHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_udBarWidth)).EndInit();
            tabQr.ResumeLayout(false);
            tabQr.PerformLayout();
            tabShape.ResumeLayout(false);
            tabShape.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_udLineWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_udCorner)).EndInit();
            tabImage.ResumeLayout(false);
            tabImage.PerformLayout();
            tabTable.ResumeLayout(false);
            tabTable.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_udRows)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_udCols)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_udTableLineWidth)).EndInit();
            tabRfid.ResumeLayout(false);
            tabRfid.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_udRfidRetry)).EndInit();
            bottom.ResumeLayout(false);
            ResumeLayout(false);
        }

#endregion
    }
}
