/*
 * Runs a modal dialog that edits one barcode label object, in either its one-dimensional or
 * two-dimensional form, across four tabs: data, format, font and advanced. LoadValues copies the
 * object's data items into grid rows, and each row's Tag holds its own LabelDataItem. The content
 * box, the shared-name combo and the option panels all show the current row and write back into
 * that Tag as they change. Items with the same shared name are kept in step, and a source item can
 * be found in other objects of the document. Every edit redraws the preview, and only ApplyTo,
 * called from the OK button, writes the results back to the object. Two loading flags stop the
 * change handlers from firing back while code fills the controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ZXing;
using ZXing.Common;

namespace SelvaLia
{
    // 条码属性窗口。
    [DesignerCategory("Form")]
    public class BarcodePropertyForm : Form
    {
        /// <summary>
        /// The object being edited. LoadValues reads it, and the OK handler passes it to ApplyTo.
        /// </summary>
        private readonly LabelObject _obj;
        /// <summary>
        /// Fixed for the form's lifetime. It decides which enum fills _cboType, which casts ApplyTo
        /// and RefreshPreview use, and which format and text controls apply.
        /// </summary>
        private readonly bool _is2D;
        /// <summary>
        /// May be null, because two of the constructors pass null. When set, it supplies the
        /// database field names and the other objects' data items, which are used for shared-name
        /// lookup and for the shared-name list.
        /// </summary>
        private readonly LabelDocument _doc;

        /// <summary>
        /// An item's DateTimeType is an index into this array, so reordering it changes the meaning
        /// of stored items. Text that matches no entry exactly is stored in DateTimeFormat instead.
        /// </summary>
        private static readonly string[] _dateTimeFormats = new string[] {
            "yyyy年MM月dd日","yyyyMMdd","yyMMdd","yyyy-MM-dd","yyyy","yy",
            "yyyy年MM月dd日 HH时mm分ss秒","yyyy-MM-dd HH:mm:ss",
            "HHmmss","HH:mm:ss","HH时mm分ss秒","HH时mm分",
            "yyyy年MM月","MM-dd","MM月dd日","yyyyMMddHHmmss",
            "MM","dd","周数","月(16进制)","yyyyMM"
        };
        /// <summary>
        /// Indexed by LabelDataItem.Type, in the same order as the four _cboSource items. Code
        /// clamps indexes to 0..3 against this order.
        /// </summary>
        private static readonly string[] _dataTypeNames = { "常量", "流水号", "日期/时间", "数据库" };

        // ================= 控件 =================
        private TabControl tabs;
        private TabPage tabData, tabFormat, tabFont, tabAdvanced;
        private Panel bottom;
        private Button btnCancel, btnOk;

        // 数据（同类型多条）
        private Label lblSource;
        private ComboBox _cboSource;

        private Label lblDataList;
        private DataGridView _gridData;
        private Button btnAdd, btnDel, btnClear, btnUp, btnDown;

        private Label lblDataAll;
        private TextBox _txtDataAll;

        private Label _lblSubContent;
        private TextBox _txtSubContent;

        private Label _lblShared;
        private ComboBox _cboShared;

        private Label tipData;

        // 流水号
        private Label _lblSerialType;
        private ComboBox _cboSerialType;
        private Label _lblSerialStep;
        private NumericUpDown _udSerialStep;
        private Label _lblSerialChars;
        private TextBox _txtSerialChars;
        private CheckBox _chkFixedLen;

        // 日期/时间
        private Label _lblDateTimeType;
        private ComboBox _cboDateTimeType;
        private Label _lblDtOffset;
        private NumericUpDown _udDtOffset;

        // 数据库
        private Label _lblDbField;
        private ComboBox _cboDbField;

        /// <summary>
        /// Text colour picked through the dialog. LoadValues overwrites it from the object, and
        /// ApplyTo writes it back.
        /// </summary>
        private int _colorArgb = Color.Black.ToArgb();
        /// <summary>
        /// Raised while code fills the content box and the shared combo, so their change handlers
        /// do not treat that fill as a user edit.
        /// </summary>
        private bool _loadingSubBox;
        /// <summary>
        /// Raised while the option panels are filled from an item, so SaveOptionsToSelected does
        /// not copy half-loaded control values back into it.
        /// </summary>
        private bool _loadingOptions;

        // 格式
        private Label lblType;
        private ComboBox _cboType;
        private Label lblScale; private NumericUpDown _udScale;
        private Label lblFormatParam; // 1D
        private CheckBox _chkCheckNum, _chkStartChar;
        private Label lblEC; private ComboBox _cboEC;
        private Label lblVersion; private NumericUpDown _udVersion;
        private Label _lblDmShape; private ComboBox _cboDmShape;
        private Label lblTemplate;
        private CheckBox _chkUseTemplate;
        private TextBox _txtTemplate;
        private Label lblPreview;
        private PictureBox _picPreview;
        private Label tipFormat;

        // 字体
        private Label lblFont; private ComboBox _cboFont;
        private Label lblFontSize; private NumericUpDown _udFontSize;
        private CheckBox _chkBold, _chkItalic, _chkUnderline;
        private CheckBox _chkShowText;
        private Label lblColor; private Button _btnColor;
        private Label _lblTextPos;
        private ComboBox _cboTextPos;
        private Label _lblTextAlign1;
        private ComboBox _cboTextAlign1;
        private Label _lblTextOffset;
        private NumericUpDown _udTextOffset;
        private Label _lblEanGuard;
        private CheckBox _chkEanGuard;

        // 高级
        private Label lblAlign; private ComboBox _cboAlign;
        private Label lblOther; private CheckBox _chkLocked, _chkNoPrint;
        private Label lblPos;
        private Label lblX; private NumericUpDown _udX;
        private Label lblY; private NumericUpDown _udY;
        private Label lblW; private NumericUpDown _udW;
        private Label lblH; private NumericUpDown _udH;

        /// <summary>
        /// Edits a fresh one-dimensional object with no document.
        /// </summary>
        public BarcodePropertyForm() : this(new LabelObject(), false) { }
        public BarcodePropertyForm(LabelObject obj, bool is2D) : this(obj, is2D, null) { }

        public BarcodePropertyForm(LabelObject obj, bool is2D, LabelDocument doc)
        {
            // InitializeComponent must come first so that every control exists before the fields
            // and the loaders touch them.
            InitializeComponent();
            Icon = AppIcons.Logo;
            _obj = obj;
            _is2D = is2D;
            _doc = doc;
            this.Text = is2D ? "二维码属性" : "条码属性";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false; MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            this.Font = new Font("Microsoft YaHei UI", 9F);
            // Human-readable text can only be toggled for one-dimensional barcodes.
            _chkShowText.Enabled = !_is2D;

            // 避免设计器加载时执行初始化
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                // Must run before LoadValues, which selects a _cboType index only when the stored
                // enum value is below Items.Count.
                FillBarcodeTypes();
                LoadValues();
            }
            FormFitHelper.FitToScreen(this);
        }

        // ---------------- 事件 ----------------
        private void _btnAdd_Click(object sender, EventArgs e) { AddDataItem(); }
        private void _btnDel_Click(object sender, EventArgs e) { DeleteDataItem(); }
        /// <summary>
        /// With no rows, RefreshPreview falls back to the now empty all-data box, so the preview
        /// shows its placeholder content.
        /// </summary>
        private void _btnClear_Click(object sender, EventArgs e)
        {
            _gridData.Rows.Clear();
            _txtDataAll.Text = "";
            RefreshPreview();
        }
        private void _btnUp_Click(object sender, EventArgs e) { MoveDataItemUp(); _txtDataAll.Text = BuildDataAll(); }
        private void _btnDown_Click(object sender, EventArgs e) { MoveDataItemDown(); _txtDataAll.Text = BuildDataAll(); }
        private void _cboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_is2D)
            {
                // In 2D mode the shape controls appear only for the entry at index 2 of the
                // Barcode2DType values.
                bool dm = _cboType.SelectedIndex == 2;
                _lblDmShape.Visible = dm; _cboDmShape.Visible = dm;
            }
            else
            {
                _lblDmShape.Visible = false; _cboDmShape.Visible = false;
            }
            RefreshPreview();
            RefreshBarcodeTextUI();
        }
        /// <summary>
        /// Text position, alignment and offset apply only to 1D barcodes. The guard-bar option also
        /// needs Barcode1D.IsEan to accept the selected type. The SelectedIndex &gt;= 0 test keeps
        /// -1 from being cast before anything is selected.
        /// </summary>
        private void RefreshBarcodeTextUI()
        {
            bool oneD = !_is2D;
            _lblTextPos.Visible = oneD; _cboTextPos.Visible = oneD;
            _lblTextAlign1.Visible = oneD; _cboTextAlign1.Visible = oneD;
            _lblTextOffset.Visible = oneD; _udTextOffset.Visible = oneD;
            bool ean = oneD && _cboType.SelectedIndex >= 0 && Barcode1D.IsEan((Barcode1DType)_cboType.SelectedIndex);
            _lblEanGuard.Visible = ean; _chkEanGuard.Visible = ean;
        }
        /// <summary>
        /// Shared handler for the text position, alignment, offset and guard-bar controls. It only
        /// redraws the preview.
        /// </summary>
        private void _ctrlChanged(object sender, EventArgs e) { RefreshPreview(); }
        private void _cboDmShape_SelectedIndexChanged(object sender, EventArgs e) { RefreshPreview(); }
        private void _udScale_ValueChanged(object sender, EventArgs e) { RefreshPreview(); }
        private void _btnColor_Click(object sender, EventArgs e)
        {
            // Only the ARGB value is kept. Cancelling the dialog leaves the earlier colour in
            // place.
            using (ColorDialog d = new ColorDialog())
            {
                d.Color = Color.FromArgb(_colorArgb);
                if (d.ShowDialog(this) == DialogResult.OK) _colorArgb = d.Color.ToArgb();
            }
        }
        /// <summary>
        /// btnOk also carries DialogResult.OK, so the dialog closes after this write-back.
        /// </summary>
        private void _btnOk_Click(object sender, EventArgs e) { ApplyTo(_obj); }

        /// <summary>
        /// For example, 2 gives the third name, while -1 or 7 fall back to the first name.
        /// </summary>
        private static string TypeName(int type) { return type >= 0 && type < _dataTypeNames.Length ? _dataTypeNames[type] : _dataTypeNames[0]; }

        /// <summary>
        /// Other code addresses cells by position: column 0 holds the read-only type name and
        /// column 1 the content. Sorting is off, so row order stays the concatenation order the
        /// user arranged.
        /// </summary>
        private void InitDataGrid()
        {
            _gridData.Columns.Clear();
            DataGridViewTextBoxColumn colType = new DataGridViewTextBoxColumn();
            colType.Name = "ColType"; colType.HeaderText = "数据源类型"; colType.ReadOnly = true;
            colType.SortMode = DataGridViewColumnSortMode.NotSortable;
            DataGridViewTextBoxColumn colText = new DataGridViewTextBoxColumn();
            colText.Name = "ColText"; colText.HeaderText = "内容";
            _gridData.Columns.Add(colType); _gridData.Columns.Add(colText);
            _gridData.Columns[0].Width = 90; _gridData.Columns[1].Width = 200;
            _gridData.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
        }
        private void _gridData_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
        }
        private void _gridData_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
        }
        private void _gridData_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Header-row edits and rows whose Tag is not a LabelDataItem are ignored. Only edits
            // to column 1 change the item's text.
            if (e.RowIndex < 0) return;
            DataGridViewRow row = _gridData.Rows[e.RowIndex];
            if (!(row.Tag is LabelDataItem)) return;
            LabelDataItem di = (LabelDataItem)row.Tag;
            if (e.ColumnIndex == 1)
            {
                string t = (row.Cells[1].Value ?? "").ToString();
                di.Text = t;
                SyncSharedContent(di, t);
            }
            SyncSubContentBox();// 同步显示
            _txtDataAll.Text = BuildDataAll();
            RefreshPreview();
        }
        // 内容修改时，按共享名把内容和选项同步到列表中其他同名数据项。
        private void SyncSharedContent(LabelDataItem di, string newText)
        {
            // An empty shared name means the item is unshared. Only grid rows are updated here,
            // and other document objects are left alone. For example, if rows A and B share one
            // name and A's text becomes "X9", B takes "X9" along with A's type and options, and
            // both of B's cells are rewritten.
            if (string.IsNullOrEmpty(di.SharedName)) return;
            foreach (DataGridViewRow row in _gridData.Rows)
            {
                LabelDataItem o = row.Tag as LabelDataItem;
                if (o != null && !ReferenceEquals(o, di) && o.SharedName == di.SharedName)
                {
                    CopySharedFields(o, di);
                    o.Text = newText;
                    row.Cells[0].Value = TypeName(o.Type);
                    row.Cells[1].Value = newText;
                }
            }
        }
        // 把同名条目的类型/选项复制到当前条目（以最近编辑的一条为准）
        private void CopySharedFields(LabelDataItem dst, LabelDataItem src)
        {
            // Copies the type and every option field, but neither Text nor SharedName. Callers set
            // the text themselves.
            dst.Type = src.Type; dst.SerialType = src.SerialType; dst.SerialStep = src.SerialStep;
            dst.SerialChars = src.SerialChars; dst.FixedLength = src.FixedLength;
            dst.DateTimeType = src.DateTimeType; dst.DateTimeFormat = src.DateTimeFormat;
            dst.DateTimeOffset = src.DateTimeOffset; dst.DatabaseField = src.DatabaseField;
        }
        // 选中项变化 —— 同步到格式 UI（类型/选项）
        private void _gridData_SelectionChanged(object sender, EventArgs e) { SyncSubContentBox(); LoadOptionsFromSelected(); }

        /// <summary>
        /// Fills the content box and the shared combo from the current row, and clears and disables
        /// both when no row is current. The null check covers calls made before the controls exist.
        /// </summary>
        private void SyncSubContentBox()
        {
            if (_txtSubContent == null) return;
            _loadingSubBox = true;
            try
            {
                LabelDataItem di = CurrentGridItem();
                _txtSubContent.Text = di == null ? "" : (di.Text ?? "");
                _txtSubContent.Enabled = di != null;
                _cboShared.Text = di == null ? "" : (di.SharedName ?? "");
                _cboShared.Enabled = di != null;
            }
            finally { _loadingSubBox = false; }
        }

        /// <summary>
        /// Returns null when there is no current row or when that row's Tag is not a LabelDataItem.
        /// </summary>
        private LabelDataItem CurrentGridItem()
        {
            if (_gridData == null || _gridData.CurrentRow == null) return null;
            return _gridData.CurrentRow.Tag as LabelDataItem;
        }

        private void _txtSubContent_TextChanged(object sender, EventArgs e)
        {
            // Each keystroke writes into the item and its grid cell at once, then spreads the text
            // to rows that share the same name.
            if (_loadingSubBox) return;
            LabelDataItem di = CurrentGridItem();
            if (di == null) return;
            string t = _txtSubContent.Text;
            di.Text = t;
            if (_gridData.CurrentRow != null) _gridData.CurrentRow.Cells[1].Value = t;
            SyncSharedContent(di, t);
            _txtDataAll.Text = BuildDataAll();
            RefreshPreview();
        }

        /// <summary>
        /// This handler is wired to SelectedIndexChanged; a typed name comes through
        /// _cboShared_Validated once the box is left, never halfway through typing.
        /// </summary>
        private void _cboShared_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_loadingSubBox) return;
            LabelDataItem di = CurrentGridItem();
            if (di == null) return;
            // An empty text clears the name and unshares the item. Only a non-empty name looks for
            // a source.
            di.SharedName = _cboShared.Text;

            // 若改为共享且指定了名称：把源条目（共享的那一条）的设置应用到当前条目，
            // 这样数据类型下拉及类型特有属性 UI 会立即同步显示（选项共享）
            if (!string.IsNullOrEmpty(di.SharedName))
            {
                LabelDataItem src = FindSharedSource(di);
                if (src != null)
                {
                    string t = src.Text ?? "";
                    // Compared before CopySharedFields, which copies the options either way. The
                    // grid, text box and option controls are refreshed only when the text, type or
                    // options actually change.
                    bool same = t == di.Text && di.Type == src.Type && di.SerialType == src.SerialType && di.SerialStep == src.SerialStep
                        && di.SerialChars == src.SerialChars && di.FixedLength == src.FixedLength && di.DateTimeType == src.DateTimeType
                        && di.DateTimeFormat == src.DateTimeFormat && di.DateTimeOffset == src.DateTimeOffset && di.DatabaseField == src.DatabaseField;
                    CopySharedFields(di, src);
                    if (!same)
                    {
                        di.Text = t;
                        if (_gridData.CurrentRow != null)
                        {
                            _gridData.CurrentRow.Cells[0].Value = TypeName(di.Type);
                            _gridData.CurrentRow.Cells[1].Value = t;
                        }
                        _loadingSubBox = true;
                        try
                        {
                            _txtSubContent.Text = t;
                            // The source combo's change handler would save the panels' old options
                            // over the copied ones; LoadOptionsFromSelected lowers this guard again.
                            _loadingOptions = true;
                            _cboSource.SelectedIndex = Math.Min(3, Math.Max(0, di.Type));
                            LoadOptionsFromSelected();
                        }
                        finally { _loadingSubBox = false; }
                        // Runs after the copy, so any other rows with this name also take the
                        // source's text and options.
                        SyncSharedContent(di, t);
                        _txtDataAll.Text = BuildDataAll();
                        RefreshPreview();
                    }
                }
            }
        }

        /// <summary>键入的共享名称在离开输入框时才生效，名称未变则不再同步。</summary>
        private void _cboShared_Validated(object sender, EventArgs e)
        {
            LabelDataItem di = CurrentGridItem();
            // Calls the selection handler only when the typed name differs. A name already applied
            // from the list is not synced a second time.
            if (di != null && di.SharedName != _cboShared.Text) _cboShared_SelectedIndexChanged(sender, e);
        }

        // 在列表与当前文档其他对象的数据项中查找同共享名的条目（作为共享源）
        private LabelDataItem FindSharedSource(LabelDataItem cur)
        {
            // Rows are searched before the document, and the first match becomes the source. Rows
            // hold copies of _obj.DataItems, so the document scan skips _obj itself.
            // ReferenceEquals keeps cur from being its own source. Returns null for a name used
            // nowhere else.
            foreach (DataGridViewRow row in _gridData.Rows)
            {
                LabelDataItem o = row.Tag as LabelDataItem;
                if (o != null && !ReferenceEquals(o, cur) && o.SharedName == cur.SharedName) return o;
            }
            if (_doc != null && _doc.Objects != null)
            {
                foreach (LabelObject ob in _doc.Objects)
                {
                    if (ob == null || ob.DataItems == null || ReferenceEquals(ob, _obj)) continue;
                    foreach (LabelDataItem o in ob.DataItems)
                    {
                        if (o != null && !ReferenceEquals(o, cur) && o.SharedName == cur.SharedName) return o;
                    }
                }
            }
            return null;
        }

        // 收集所有条目的共享名（含当前文档中其他对象的数据项）供下拉选择
        private void RefreshSharedCombo()
        {
            // The list is built only from LoadValues, so names typed later are not offered until
            // the dialog reopens.
            if (_cboShared == null) return;
            string cur = _cboShared.Text;
            // SortedSet drops duplicate names and keeps the list sorted. The earlier text is put
            // back after Items.Clear.
            SortedSet<string> all = new SortedSet<string>();
            foreach (DataGridViewRow row in _gridData.Rows)
            {
                LabelDataItem o = row.Tag as LabelDataItem;
                string s = o == null ? "" : (o.SharedName ?? "");
                if (!string.IsNullOrEmpty(s)) all.Add(s);
            }
            if (_doc != null && _doc.Objects != null)
            {
                foreach (LabelObject ob in _doc.Objects)
                {
                    if (ob == null || ob.DataItems == null) continue;
                    foreach (LabelDataItem o in ob.DataItems)
                        if (o != null && !string.IsNullOrEmpty(o.SharedName)) all.Add(o.SharedName);
                }
            }
            _cboShared.Items.Clear();
            foreach (string s in all) _cboShared.Items.Add(s);
            _cboShared.Text = cur;
        }

        /// <summary>
        /// Joins the column-1 cell values in row order with no separator, and a null cell adds
        /// nothing. For example, rows "AB" and "12" give "AB12".
        /// </summary>
        private string BuildDataAll()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < _gridData.Rows.Count; i++)
            {
                object v = _gridData.Rows[i].Cells[1].Value;
                sb.Append(v == null ? "" : Convert.ToString(v));
            }
            return sb.ToString();
        }

        /// <summary>
        /// With a null or empty list, it falls back to the trimmed all-data box. Otherwise it joins
        /// the items' Text values and ignores the grid cells. ApplyTo and RefreshPreview both use
        /// it.
        /// </summary>
        private string BuildPreviewText(List<LabelDataItem> items, LabelObject o)
        {
            if (items == null || items.Count == 0) return _txtDataAll.Text.Trim();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (LabelDataItem di in items)
                sb.Append(di.Text ?? "");
            return sb.ToString();
        }

        private void _cboSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The panels are shown first. The save that follows then writes the new type, with
            // whatever the now-visible panel holds, into the current item, unless _loadingOptions
            // is raised.
            RefreshSourceUI();
            SaveOptionsToSelected();
            _txtDataAll.Text = BuildDataAll();
            RefreshPreview();
        }

        private void RefreshTypeColumn()
        {
            LabelDataItem di = CurrentGridItem();
            if (di == null) return;
            di.Type = Math.Max(0, _cboSource.SelectedIndex);
            if (_gridData.CurrentRow != null) _gridData.CurrentRow.Cells[0].Value = TypeName(di.Type);
        }

        private void LoadOptionsFromSelected()
        {
            LabelDataItem di = CurrentGridItem();
            // With no row, source index 0 is selected. Its handler then finds no item to save
            // into.
            if (di == null) { _cboSource.SelectedIndex = 0; return; }
            _loadingOptions = true;
            try
            {
                // Each value is clamped to its control's range before assignment, because
                // NumericUpDown.Value throws outside Minimum..Maximum. A stored step of 0 is shown
                // as 1, and out-of-range types land on 0 or 3.
                if (_cboSource.SelectedIndex != di.Type) _cboSource.SelectedIndex = Math.Min(3, Math.Max(0, di.Type));
                _cboSerialType.SelectedIndex = Math.Min(4, Math.Max(0, di.SerialType));
                _udSerialStep.Value = Math.Min(1000, Math.Max(1, di.SerialStep == 0 ? 1 : di.SerialStep));
                _txtSerialChars.Text = di.SerialChars ?? "";
                _chkFixedLen.Checked = di.FixedLength;
                // A custom format string takes priority over the stored index.
                if (!string.IsNullOrEmpty(di.DateTimeFormat))
                    _cboDateTimeType.Text = di.DateTimeFormat;
                else
                    _cboDateTimeType.SelectedIndex = Math.Min(_dateTimeFormats.Length - 1, Math.Max(0, di.DateTimeType));
                _udDtOffset.Value = Math.Min(10000, Math.Max(-10000, di.DateTimeOffset));
                if (!string.IsNullOrEmpty(di.DatabaseField))
                {
                    // A field name missing from the list is still shown as free text, which the
                    // editable combo allows.
                    if (_cboDbField.Items.Contains(di.DatabaseField)) _cboDbField.SelectedItem = di.DatabaseField;
                    else _cboDbField.Text = di.DatabaseField;
                }
                else _cboDbField.Text = "";
                RefreshSourceUI();
            }
            finally { _loadingOptions = false; }
        }

        /// <summary>
        /// The match is exact after trimming. For example, "yyyyMMdd" is found at index 1, so
        /// DateTimeType becomes 1 and DateTimeFormat is cleared. "dd/MM" matches nothing, so it
        /// goes into DateTimeFormat and DateTimeType is left unchanged.
        /// </summary>
        private void SaveDateTimeOption(LabelDataItem di)
        {
            string t = (_cboDateTimeType.Text ?? "").Trim();
            int idx = Array.IndexOf(_dateTimeFormats, t);
            if (idx >= 0) { di.DateTimeType = idx; di.DateTimeFormat = ""; }
            else { di.DateTimeFormat = t; }
        }

        /// <summary>
        /// Stores every option field whatever the source type, so values from hidden panels are
        /// kept too. It also refreshes the row's type-name cell.
        /// </summary>
        private void SaveOptionsToSelected()
        {
            if (_loadingOptions) return;
            LabelDataItem di = CurrentGridItem();
            if (di == null) return;
            di.Type = Math.Max(0, _cboSource.SelectedIndex);
            di.SerialType = _cboSerialType.SelectedIndex;
            di.SerialStep = (int)_udSerialStep.Value;
            di.SerialChars = _txtSerialChars.Text;
            di.FixedLength = _chkFixedLen.Checked;
            SaveDateTimeOption(di);
            di.DateTimeOffset = (int)_udDtOffset.Value;
            di.DatabaseField = (_cboDbField.Text ?? "").Trim();
            if (_gridData.CurrentRow != null) _gridData.CurrentRow.Cells[0].Value = TypeName(di.Type);
        }

        private void _cboSerialType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 4 is the custom character set, the only serial type that shows the character
            // box.
            bool custom = _cboSerialType.SelectedIndex == 4;
            _lblSerialChars.Visible = custom; _txtSerialChars.Visible = custom;
            _subOption_Changed(sender, e);
        }
        private void _subOption_Changed(object sender, EventArgs e)
        {
            SaveOptionsToSelected();
            _txtDataAll.Text = BuildDataAll();
            RefreshPreview();
        }

        /// <summary>
        /// The serial, date/time and database panels sit at the same spot, and at most one is
        /// visible. Index 0 (constant) and -1 hide all of them.
        /// </summary>
        private void RefreshSourceUI()
        {
            int t = _cboSource.SelectedIndex;
            bool serial = t == 1;
            bool dt = t == 2;
            bool db = t == 3;
            _lblSerialType.Visible = serial; _cboSerialType.Visible = serial;
            _lblSerialStep.Visible = serial; _udSerialStep.Visible = serial;
            _lblSerialChars.Visible = serial && _cboSerialType.SelectedIndex == 4;
            _txtSerialChars.Visible = serial && _cboSerialType.SelectedIndex == 4;
            _chkFixedLen.Visible = serial;
            _lblDateTimeType.Visible = dt; _cboDateTimeType.Visible = dt;
            _lblDtOffset.Visible = dt; _udDtOffset.Visible = dt;
            _lblDbField.Visible = db; _cboDbField.Visible = db;
        }

        /// <summary>
        /// Items are the enum names in Enum.GetValues order. Other code casts SelectedIndex
        /// straight to the enum, which only matches when the values run 0, 1, 2… in that order.
        /// </summary>
        private void FillBarcodeTypes()
        {
            if (_is2D)
            {
                foreach (Barcode2DType t in Enum.GetValues(typeof(Barcode2DType))) _cboType.Items.Add(t.ToString());
            }
            else
            {
                foreach (Barcode1DType t in Enum.GetValues(typeof(Barcode1DType))) _cboType.Items.Add(t.ToString());
            }
        }

        // ---------------- 按钮：添加 删除 清空 复位 ----------------
        private void AddDataItem()
        {
            // The Tag is set before CurrentCell moves. The SelectionChanged fired by that move
            // then already finds the new item and loads its options.
            LabelDataItem di = new LabelDataItem();
            di.Type = 0;
            int idx = _gridData.Rows.Add();
            DataGridViewRow row = _gridData.Rows[idx];
            row.Cells[0].Value = TypeName(Math.Max(0, _cboSource.SelectedIndex));
            row.Cells[1].Value = "12345678";
            row.Tag = di;
            di.Type = Math.Max(0, _cboSource.SelectedIndex);
            di.Text = "12345678";
            _gridData.CurrentCell = row.Cells[1];
            SyncSubContentBox();
            _txtDataAll.Text = BuildDataAll();
        }
        private void RefreshDataList()
        {
            _txtDataAll.Text = BuildDataAll();
            RefreshPreview();
        }
        private void DeleteDataItem()
        {
            if (_gridData.CurrentRow == null) return;
            int idx = _gridData.CurrentRow.Index;
            // The item lives only in the row's Tag, so it goes with the row.
            _gridData.Rows.RemoveAt(idx);
            RefreshDataList();
        }
        /// <summary>
        /// RemoveAt followed by Insert reuses the same row object, so its Tag item and cells move
        /// with it. Setting CurrentCell keeps the moved row selected. The top row, or no selection,
        /// does nothing.
        /// </summary>
        private void MoveDataItemUp()
        {
            if (_gridData.CurrentRow == null) return;
            int idx = _gridData.CurrentRow.Index;
            if (idx <= 0) return;
            DataGridViewRow row = _gridData.Rows[idx];
            _gridData.Rows.RemoveAt(idx);
            _gridData.Rows.Insert(idx - 1, row);
            _gridData.CurrentCell = _gridData.Rows[idx - 1].Cells[0];
            RefreshDataList();
        }
        private void MoveDataItemDown()
        {
            if (_gridData.CurrentRow == null) return;
            int idx = _gridData.CurrentRow.Index;
            // The last row cannot move further down.
            if (idx >= _gridData.Rows.Count - 1) return;
            DataGridViewRow row = _gridData.Rows[idx];
            _gridData.Rows.RemoveAt(idx);
            _gridData.Rows.Insert(idx + 1, row);
            _gridData.CurrentCell = _gridData.Rows[idx + 1].Cells[0];
            RefreshDataList();
        }

        // ---------------- 读写 ----------------
        private void LoadValues()
        {
            // 下拉数据源
            foreach (string f in _dateTimeFormats) { _cboDateTimeType.Items.Add(f); }
            // A non-empty DatabaseFields array takes priority. The DbTable column names are used
            // only when that array is null or empty.
            if (_doc != null)
            {
                if (_doc.DatabaseFields != null && _doc.DatabaseFields.Length > 0)
                {
                    foreach (string f in _doc.DatabaseFields) { if (!string.IsNullOrEmpty(f)) _cboDbField.Items.Add(f); }
                }
                else if (_doc.DbTable != null)
                {
                    for (int i = 0; i < _doc.DbTable.Columns.Count; i++)
                    {
                        string cn = _doc.DbTable.Columns[i].ColumnName;
                        if (!string.IsNullOrEmpty(cn)) _cboDbField.Items.Add(cn);
                    }
                }
            }
            // At this point the grid has no rows, so the source handler fired by this selection
            // has no item to save into.
            _cboSource.SelectedIndex = Math.Min(3, Math.Max(0, _obj.DataSource));
            RefreshSourceUI();

            // 数据列表初始化
            InitDataGrid();
            _gridData.Rows.Clear();
            if (_obj.DataItems != null)
            {
                foreach (object o in _obj.DataItems)
                {
                    LabelDataItem di = o as LabelDataItem;
                    // Entries that are not LabelDataItem become constant items holding their
                    // string form.
                    if (di == null) di = new LabelDataItem { Type = 0, Text = Convert.ToString(o) };
                    int idx = _gridData.Rows.Add();
                    _gridData.Rows[idx].Cells[0].Value = TypeName(di.Type);
                    _gridData.Rows[idx].Cells[1].Value = di.Text ?? "";
                    // A copy, so edits reach the object only through ApplyTo on OK.
                    _gridData.Rows[idx].Tag = di.Clone();
                }
            }
            // An object with no data items but with BarcodeData gets a single constant row holding
            // that text.
            if (_gridData.Rows.Count == 0 && !string.IsNullOrEmpty(_obj.BarcodeData))
            {
                LabelDataItem di = new LabelDataItem { Type = 0, Text = _obj.BarcodeData };
                int idx = _gridData.Rows.Add();
                _gridData.Rows[idx].Cells[0].Value = TypeName(di.Type);
                _gridData.Rows[idx].Cells[1].Value = di.Text ?? "";
                _gridData.Rows[idx].Tag = di;
            }
            if (_gridData.Rows.Count > 0)
            {
                // Making the first row current loads its options into the panels before the shared
                // list and the all-data box are filled.
                _gridData.CurrentCell = _gridData.Rows[0].Cells[1];
                LoadOptionsFromSelected();
            }
            SyncSubContentBox();
            RefreshSharedCombo();
            _txtDataAll.Text = BuildDataAll();

            // 格式
            if (_is2D)
            {
                int t = (int)_obj.Barcode2DType;
                // An out-of-range stored type leaves _cboType with no selection.
                if (t >= 0 && t < _cboType.Items.Count) _cboType.SelectedIndex = t;
                _cboEC.SelectedIndex = Math.Min(3, Math.Max(0, _obj.ErrorCorrectionLevel));
                _udVersion.Value = Math.Min(40, Math.Max(0, _obj.QrVersion));
                _cboDmShape.SelectedIndex = Math.Min(_cboDmShape.Items.Count - 1, Math.Max(0, _obj.DataMatrixShape));
                bool dm = _cboType.SelectedIndex == 2;
                _lblDmShape.Visible = dm; _cboDmShape.Visible = dm;
            }
            else
            {
                int t = (int)_obj.Barcode1DType;
                if (t >= 0 && t < _cboType.Items.Count) _cboType.SelectedIndex = t;
                _chkCheckNum.Checked = _obj.Code39CheckNum;
                _chkStartChar.Checked = _obj.Code39StartChar;
                _cboTextPos.SelectedIndex = Math.Min(1, Math.Max(0, _obj.BarcodeTextPos));
                _cboTextAlign1.SelectedIndex = Math.Min(2, Math.Max(0, _obj.BarcodeTextAlign));
                // Clamped through double to the offset control's own limits, so the assignment
                // stays in range.
                _udTextOffset.Value = (decimal)Math.Min((double)_udTextOffset.Maximum, Math.Max((double)_udTextOffset.Minimum, _obj.BarcodeTextOffset));
                _chkEanGuard.Checked = _obj.EanGuardBar;
            }
            // A non-positive stored width is replaced by 0.3.
            _udScale.Value = (decimal)(_obj.BarWidth > 0 ? _obj.BarWidth : 0.3);
            _chkUseTemplate.Checked = _obj.UseTextTemplate;
            _txtTemplate.Text = _obj.TextTemplate ?? "";

            // 字体
            if (_cboFont.Items.Count == 0)
            {
                // The font list is filled only once, and any failure while enumerating families is
                // swallowed.
                try { foreach (FontFamily ff in FontFamily.Families) _cboFont.Items.Add(ff.Name); } catch { }
            }
            // A null font name is treated as "Arial". A name not in the list selects the first
            // font.
            if (_cboFont.Items.Contains(_obj.FontName ?? "Arial")) _cboFont.SelectedItem = _obj.FontName ?? "Arial"; else _cboFont.SelectedIndex = 0;
            _udFontSize.Value = Math.Min(200, Math.Max(4, (decimal)_obj.FontSize));
            _chkBold.Checked = _obj.FontBold; _chkItalic.Checked = _obj.FontItalic; _chkUnderline.Checked = _obj.FontUnderline;
            _chkShowText.Checked = _obj.ShowText;
            _colorArgb = _obj.TextColorArgb;

            // 高级
            _chkLocked.Checked = _obj.Locked;
            // The checkbox is inverted: checked means the object is not enabled for printing.
            _chkNoPrint.Checked = !_obj.Enable;
            SetUD(_udX, (decimal)_obj.X); SetUD(_udY, (decimal)_obj.Y);
            SetUD(_udW, (decimal)_obj.Width); SetUD(_udH, (decimal)_obj.Height);
            RefreshBarcodeTextUI();
            RefreshPreview();
        }

        /// <summary>
        /// Content comes from each row's Tag text, or from the cell when the row has no item, and
        /// falls back to "1234567890" when empty. The scale becomes pixels per module: 8 per unit
        /// in 2D and 20 in 1D, at least 1. For example, 0.3 gives 2 px in 2D, and a 95-character 1D
        /// pattern becomes 95 × 6 = 570 px wide by 100 px high.
        /// </summary>
        private void RefreshPreview()
        {
            if (_picPreview == null) return;
            Image old = _picPreview.Image;
            try
            {
                string content;
                if (_gridData.Rows.Count > 0)
                {
                    List<LabelDataItem> itemsTmp = new List<LabelDataItem>();
                    foreach (DataGridViewRow row in _gridData.Rows)
                    {
                        LabelDataItem di = row.Tag as LabelDataItem;
                        if (di == null) di = new LabelDataItem { Type = 0, Text = (row.Cells[1].Value ?? "").ToString() };
                        itemsTmp.Add(di);
                    }
                    content = BuildPreviewText(itemsTmp, _obj);
                }
                else
                {
                    content = _txtDataAll.Text.Trim();
                }
                if (string.IsNullOrEmpty(content)) content = "1234567890";
                float scale = _udScale.Value > 0 ? (float)_udScale.Value : 0.3f;
                // 放大渲染保证可读性
                if (_is2D)
                {
                    BitMatrix m = Barcode2D.CreateMatrix((Barcode2DType)_cboType.SelectedIndex, content,
                        _cboEC.SelectedIndex, (int)_udVersion.Value, false, _cboDmShape.SelectedIndex);
                    int module = Math.Max(1, (int)(scale * 8));
                    _picPreview.Image = Barcode2D.MatrixToBitmap(m, module);
                }
                else
                {
                    // Each '1' in the returned pattern is painted as a black column one module
                    // wide. Every other character stays white.
                    string pattern = Barcode1D.Encode((Barcode1DType)_cboType.SelectedIndex, content,
                        _chkCheckNum.Checked, _chkStartChar.Checked);
                    int module = Math.Max(1, (int)(scale * 20));
                    int w = pattern.Length * module; int h = 100;
                    Bitmap bmp = new Bitmap(w, h);
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.Clear(Color.White);
                        using (SolidBrush br = new SolidBrush(Color.Black))
                            for (int i = 0; i < pattern.Length; i++)
                                if (pattern[i] == '1') g.FillRectangle(br, i * module, 0, module, h);
                    }
                    _picPreview.Image = bmp;
                }
            }
            catch (Exception ex)
            {
                // An encoding error is drawn as a red message in the preview instead of escaping
                // the event handler, so invalid content typed mid-edit does not interrupt the
                // dialog.
                Bitmap bmp = new Bitmap(300, 80);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    using (Font f = new Font("Microsoft YaHei UI", 9f)) g.DrawString("编码失败：" + ex.Message, f, Brushes.Red, 4, 30);
                }
                _picPreview.Image = bmp;
            }
            // The replaced preview is released once the new one is shown.
            if (old != null && old != _picPreview.Image) old.Dispose();
        }

        private void SetUD(NumericUpDown n, decimal v)
        {
            if (n == null) return;
            // Clamping keeps NumericUpDown.Value from throwing on a stored position or size
            // outside the control's limits.
            v = Math.Min(n.Maximum, Math.Max(n.Minimum, v));
            n.Value = v;
        }

        public void ApplyTo(LabelObject o)
        {
            // Each row's item takes its cell text, then is cloned, so the object never shares
            // instances with the grid. With no rows, DataItems becomes null and DataSource falls
            // back to the source combo. Otherwise DataSource is the first item's type.
            List<LabelDataItem> items = new List<LabelDataItem>();
            foreach (DataGridViewRow row in _gridData.Rows)
            {
                LabelDataItem di = row.Tag as LabelDataItem;
                // A row without an item contributes a default item carrying only the cell text.
                if (di == null) di = new LabelDataItem();
                di.Text = (row.Cells[1].Value ?? "").ToString();
                items.Add(di.Clone());
            }
            o.DataItems = items.Count > 0 ? items : null;
            o.DataSource = items.Count > 0 ? items[0].Type : Math.Max(0, _cboSource.SelectedIndex);
            // BarcodeData is the concatenation of the item texts, the same string the preview
            // encodes.
            o.BarcodeData = BuildPreviewText(items, o);
            if (o.BarcodeData == null) o.BarcodeData = "";

            if (_is2D)
            {
                o.Barcode2DType = (Barcode2DType)_cboType.SelectedIndex;
                o.ErrorCorrectionLevel = _cboEC.SelectedIndex;
                o.QrVersion = (int)_udVersion.Value;
                o.DataMatrixShape = _cboDmShape.SelectedIndex;
            }
            else
            {
                o.Barcode1DType = (Barcode1DType)_cboType.SelectedIndex;
                o.Code39CheckNum = _chkCheckNum.Checked; o.Code39StartChar = _chkStartChar.Checked;
                o.BarcodeTextPos = _cboTextPos.SelectedIndex;
                o.BarcodeTextAlign = _cboTextAlign1.SelectedIndex;
                o.BarcodeTextOffset = (double)_udTextOffset.Value;
                o.EanGuardBar = _chkEanGuard.Checked;
            }
            o.BarWidth = (double)_udScale.Value;
            o.UseTextTemplate = _chkUseTemplate.Checked;
            o.TextTemplate = _txtTemplate.Text;

            o.FontName = _cboFont.Text; o.FontSize = (float)_udFontSize.Value;
            o.FontBold = _chkBold.Checked; o.FontItalic = _chkItalic.Checked; o.FontUnderline = _chkUnderline.Checked;
            o.ShowText = _chkShowText.Checked;
            o.TextColorArgb = _colorArgb;

            // An alignment index outside 0..5, including -1 when nothing is selected, leaves
            // TextAlign and TextVAlign unchanged.
            switch (_cboAlign.SelectedIndex)
            {
                case 0: o.TextAlign = TextAlign.Left; o.TextVAlign = TextVAlign.Top; break;
                case 1: o.TextAlign = TextAlign.Center; o.TextVAlign = TextVAlign.Top; break;
                case 2: o.TextAlign = TextAlign.Right; o.TextVAlign = TextVAlign.Top; break;
                case 3: o.TextAlign = TextAlign.Left; o.TextVAlign = TextVAlign.Top; break;
                case 4: o.TextAlign = TextAlign.Center; o.TextVAlign = TextVAlign.Middle; break;
                case 5: o.TextAlign = TextAlign.Center; o.TextVAlign = TextVAlign.Bottom; break;
            }

            o.Locked = _chkLocked.Checked;
            // The inverse of the load: a checked no-print box stores Enable as false.
            o.Enable = !_chkNoPrint.Checked;
            o.X = (double)_udX.Value; o.Y = (double)_udY.Value; o.Width = (double)_udW.Value; o.Height = (double)_udH.Value;
        }

        // ================= 设计器生成 UI =================
        protected override void Dispose(bool disposing) {
            // InitializeComponent never assigns components, so only the base disposal runs here.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Builds the layout and wires the handlers. _subOption_Changed serves the serial step,
        /// characters and fixed-length box, the date format and offset, and the database field.
        /// _ctrlChanged serves the text position, alignment, offset and guard bar. _cboShared
        /// listens to both Validated and SelectedIndexChanged. AcceptButton and CancelButton map
        /// Enter and Esc to the OK and Cancel buttons.
        /// </summary>
        private void InitializeComponent() {
            this.tabs = new System.Windows.Forms.TabControl();
            this.tabData = new System.Windows.Forms.TabPage();
            this.lblSource = new System.Windows.Forms.Label();
            this._cboSource = new System.Windows.Forms.ComboBox();
            this.lblDataList = new System.Windows.Forms.Label();
            this._gridData = new System.Windows.Forms.DataGridView();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnDel = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.lblDataAll = new System.Windows.Forms.Label();
            this._txtDataAll = new System.Windows.Forms.TextBox();
            this._lblSubContent = new System.Windows.Forms.Label();
            this._txtSubContent = new System.Windows.Forms.TextBox();
            this._lblShared = new System.Windows.Forms.Label();
            this._cboShared = new System.Windows.Forms.ComboBox();
            this.tipData = new System.Windows.Forms.Label();
            this._lblSerialType = new System.Windows.Forms.Label();
            this._cboSerialType = new System.Windows.Forms.ComboBox();
            this._lblSerialStep = new System.Windows.Forms.Label();
            this._udSerialStep = new System.Windows.Forms.NumericUpDown();
            this._lblSerialChars = new System.Windows.Forms.Label();
            this._txtSerialChars = new System.Windows.Forms.TextBox();
            this._chkFixedLen = new System.Windows.Forms.CheckBox();
            this._lblDateTimeType = new System.Windows.Forms.Label();
            this._cboDateTimeType = new System.Windows.Forms.ComboBox();
            this._lblDtOffset = new System.Windows.Forms.Label();
            this._udDtOffset = new System.Windows.Forms.NumericUpDown();
            this._lblDbField = new System.Windows.Forms.Label();
            this._cboDbField = new System.Windows.Forms.ComboBox();
            this.tabFormat = new System.Windows.Forms.TabPage();
            this.lblType = new System.Windows.Forms.Label();
            this._cboType = new System.Windows.Forms.ComboBox();
            this.lblScale = new System.Windows.Forms.Label();
            this._udScale = new System.Windows.Forms.NumericUpDown();
            this.lblFormatParam = new System.Windows.Forms.Label();
            this._chkCheckNum = new System.Windows.Forms.CheckBox();
            this._chkStartChar = new System.Windows.Forms.CheckBox();
            this.lblEC = new System.Windows.Forms.Label();
            this._cboEC = new System.Windows.Forms.ComboBox();
            this.lblVersion = new System.Windows.Forms.Label();
            this._udVersion = new System.Windows.Forms.NumericUpDown();
            this._lblDmShape = new System.Windows.Forms.Label();
            this._cboDmShape = new System.Windows.Forms.ComboBox();
            this.lblTemplate = new System.Windows.Forms.Label();
            this._chkUseTemplate = new System.Windows.Forms.CheckBox();
            this._txtTemplate = new System.Windows.Forms.TextBox();
            this.lblPreview = new System.Windows.Forms.Label();
            this._picPreview = new System.Windows.Forms.PictureBox();
            this.tipFormat = new System.Windows.Forms.Label();
            this.tabFont = new System.Windows.Forms.TabPage();
            this.lblFont = new System.Windows.Forms.Label();
            this._cboFont = new System.Windows.Forms.ComboBox();
            this.lblFontSize = new System.Windows.Forms.Label();
            this._udFontSize = new System.Windows.Forms.NumericUpDown();
            this._chkBold = new System.Windows.Forms.CheckBox();
            this._chkItalic = new System.Windows.Forms.CheckBox();
            this._chkUnderline = new System.Windows.Forms.CheckBox();
            this._chkShowText = new System.Windows.Forms.CheckBox();
            this.lblColor = new System.Windows.Forms.Label();
            this._btnColor = new System.Windows.Forms.Button();
            this._lblTextPos = new System.Windows.Forms.Label();
            this._cboTextPos = new System.Windows.Forms.ComboBox();
            this._lblTextAlign1 = new System.Windows.Forms.Label();
            this._cboTextAlign1 = new System.Windows.Forms.ComboBox();
            this._lblTextOffset = new System.Windows.Forms.Label();
            this._udTextOffset = new System.Windows.Forms.NumericUpDown();
            this._lblEanGuard = new System.Windows.Forms.Label();
            this._chkEanGuard = new System.Windows.Forms.CheckBox();
            this.tabAdvanced = new System.Windows.Forms.TabPage();
            this.lblAlign = new System.Windows.Forms.Label();
            this._cboAlign = new System.Windows.Forms.ComboBox();
            this.lblOther = new System.Windows.Forms.Label();
            this._chkLocked = new System.Windows.Forms.CheckBox();
            this._chkNoPrint = new System.Windows.Forms.CheckBox();
            this.lblPos = new System.Windows.Forms.Label();
            this.lblX = new System.Windows.Forms.Label();
            this._udX = new System.Windows.Forms.NumericUpDown();
            this.lblY = new System.Windows.Forms.Label();
            this._udY = new System.Windows.Forms.NumericUpDown();
            this.lblW = new System.Windows.Forms.Label();
            this._udW = new System.Windows.Forms.NumericUpDown();
            this.lblH = new System.Windows.Forms.Label();
            this._udH = new System.Windows.Forms.NumericUpDown();
            this.bottom = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.tabs.SuspendLayout();
            this.tabData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gridData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._udSerialStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._udDtOffset)).BeginInit();
            this.tabFormat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._udScale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._udVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._picPreview)).BeginInit();
            this.tabFont.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._udFontSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._udTextOffset)).BeginInit();
            this.tabAdvanced.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._udX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._udY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._udW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._udH)).BeginInit();
            this.bottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabs
            // 
            this.tabs.Controls.Add(this.tabData);
            this.tabs.Controls.Add(this.tabFormat);
            this.tabs.Controls.Add(this.tabFont);
            this.tabs.Controls.Add(this.tabAdvanced);
            this.tabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabs.Location = new System.Drawing.Point(0, 0);
            this.tabs.Name = "tabs";
            this.tabs.SelectedIndex = 0;
            this.tabs.Size = new System.Drawing.Size(620, 600);
            this.tabs.TabIndex = 0;
            // 
            // tabData
            // 
            this.tabData.Controls.Add(this.lblSource);
            this.tabData.Controls.Add(this._cboSource);
            this.tabData.Controls.Add(this.lblDataList);
            this.tabData.Controls.Add(this._gridData);
            this.tabData.Controls.Add(this.btnAdd);
            this.tabData.Controls.Add(this.btnDel);
            this.tabData.Controls.Add(this.btnClear);
            this.tabData.Controls.Add(this.btnUp);
            this.tabData.Controls.Add(this.btnDown);
            this.tabData.Controls.Add(this.lblDataAll);
            this.tabData.Controls.Add(this._txtDataAll);
            this.tabData.Controls.Add(this._lblSubContent);
            this.tabData.Controls.Add(this._txtSubContent);
            this.tabData.Controls.Add(this._lblShared);
            this.tabData.Controls.Add(this._cboShared);
            this.tabData.Controls.Add(this.tipData);
            this.tabData.Controls.Add(this._lblSerialType);
            this.tabData.Controls.Add(this._cboSerialType);
            this.tabData.Controls.Add(this._lblSerialStep);
            this.tabData.Controls.Add(this._udSerialStep);
            this.tabData.Controls.Add(this._lblSerialChars);
            this.tabData.Controls.Add(this._txtSerialChars);
            this.tabData.Controls.Add(this._chkFixedLen);
            this.tabData.Controls.Add(this._lblDateTimeType);
            this.tabData.Controls.Add(this._cboDateTimeType);
            this.tabData.Controls.Add(this._lblDtOffset);
            this.tabData.Controls.Add(this._udDtOffset);
            this.tabData.Controls.Add(this._lblDbField);
            this.tabData.Controls.Add(this._cboDbField);
            this.tabData.Location = new System.Drawing.Point(4, 22);
            this.tabData.Name = "tabData";
            this.tabData.Padding = new System.Windows.Forms.Padding(3);
            this.tabData.Size = new System.Drawing.Size(612, 574);
            this.tabData.TabIndex = 0;
            this.tabData.Text = "数据";
            this.tabData.UseVisualStyleBackColor = true;
            // 
            // lblSource
            // 
            this.lblSource.Location = new System.Drawing.Point(30, 19);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(100, 20);
            this.lblSource.TabIndex = 0;
            this.lblSource.Text = "数据源：";
            this.lblSource.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _cboSource
            // 
            this._cboSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboSource.Items.AddRange(new object[] {
            "常量",
            "流水号",
            "日期/时间",
            "数据库"});
            this._cboSource.Location = new System.Drawing.Point(130, 16);
            this._cboSource.Name = "_cboSource";
            this._cboSource.Size = new System.Drawing.Size(200, 20);
            this._cboSource.TabIndex = 1;
            this._cboSource.SelectedIndexChanged += new System.EventHandler(this._cboSource_SelectedIndexChanged);
            // 
            // lblDataList
            // 
            this.lblDataList.Location = new System.Drawing.Point(30, 51);
            this.lblDataList.Name = "lblDataList";
            this.lblDataList.Size = new System.Drawing.Size(100, 20);
            this.lblDataList.TabIndex = 2;
            this.lblDataList.Text = "条码数据列表：";
            this.lblDataList.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _gridData
            // 
            this._gridData.AllowUserToAddRows = false;
            this._gridData.AllowUserToDeleteRows = false;
            this._gridData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this._gridData.ColumnHeadersHeight = 24;
            this._gridData.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this._gridData.Location = new System.Drawing.Point(130, 48);
            this._gridData.Name = "_gridData";
            this._gridData.RowHeadersVisible = false;
            this._gridData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._gridData.Size = new System.Drawing.Size(300, 150);
            this._gridData.TabIndex = 3;
            this._gridData.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this._gridData_CellBeginEdit);
            this._gridData.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this._gridData_CellEndEdit);
            this._gridData.SelectionChanged += new System.EventHandler(this._gridData_SelectionChanged);
            this._gridData.ColumnAdded += new System.Windows.Forms.DataGridViewColumnEventHandler(this._gridData_ColumnAdded);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(445, 48);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(60, 26);
            this.btnAdd.TabIndex = 4;
            this.btnAdd.Text = "添加";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this._btnAdd_Click);
            // 
            // btnDel
            // 
            this.btnDel.Location = new System.Drawing.Point(445, 80);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(60, 26);
            this.btnDel.TabIndex = 6;
            this.btnDel.Text = "删除";
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new System.EventHandler(this._btnDel_Click);
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(510, 80);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(60, 26);
            this.btnClear.TabIndex = 7;
            this.btnClear.Text = "清空";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this._btnClear_Click);
            // 
            // btnUp
            // 
            this.btnUp.Location = new System.Drawing.Point(445, 112);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(60, 26);
            this.btnUp.TabIndex = 8;
            this.btnUp.Text = "上移";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this._btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(510, 112);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(60, 26);
            this.btnDown.TabIndex = 9;
            this.btnDown.Text = "下移";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this._btnDown_Click);
            // 
            // lblDataAll
            // 
            this.lblDataAll.Location = new System.Drawing.Point(30, 272);
            this.lblDataAll.Name = "lblDataAll";
            this.lblDataAll.Size = new System.Drawing.Size(100, 20);
            this.lblDataAll.TabIndex = 8;
            this.lblDataAll.Text = "全部数据：";
            this.lblDataAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lblSubContent
            // 
            this._lblSubContent.Location = new System.Drawing.Point(30, 213);
            this._lblSubContent.Name = "_lblSubContent";
            this._lblSubContent.Size = new System.Drawing.Size(100, 20);
            this._lblSubContent.TabIndex = 8;
            this._lblSubContent.Text = "内容：";
            this._lblSubContent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _txtSubContent
            // 
            this._txtSubContent.Location = new System.Drawing.Point(130, 210);
            this._txtSubContent.Name = "_txtSubContent";
            this._txtSubContent.Size = new System.Drawing.Size(440, 21);
            this._txtSubContent.TabIndex = 8;
            this._txtSubContent.TextChanged += new System.EventHandler(this._txtSubContent_TextChanged);
            // 
            // _lblShared
            // 
            this._lblShared.Location = new System.Drawing.Point(30, 243);
            this._lblShared.Name = "_lblShared";
            this._lblShared.Size = new System.Drawing.Size(100, 20);
            this._lblShared.TabIndex = 8;
            this._lblShared.Text = "共享名称：";
            this._lblShared.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _cboShared
            // 
            this._cboShared.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this._cboShared.Location = new System.Drawing.Point(130, 240);
            this._cboShared.Name = "_cboShared";
            this._cboShared.Size = new System.Drawing.Size(440, 20);
            this._cboShared.TabIndex = 8;
            this._cboShared.Validated += new System.EventHandler(this._cboShared_Validated);
            this._cboShared.SelectedIndexChanged += new System.EventHandler(this._cboShared_SelectedIndexChanged);
            // 
            // _txtDataAll
            // 
            this._txtDataAll.BackColor = System.Drawing.SystemColors.ControlLight;
            this._txtDataAll.Location = new System.Drawing.Point(130, 272);
            this._txtDataAll.Multiline = true;
            this._txtDataAll.Name = "_txtDataAll";
            this._txtDataAll.ReadOnly = true;
            this._txtDataAll.Size = new System.Drawing.Size(440, 50);
            this._txtDataAll.TabIndex = 9;
            // 
            // tipData
            // 
            this.tipData.ForeColor = System.Drawing.Color.Gray;
            this.tipData.Location = new System.Drawing.Point(30, 445);
            this.tipData.Name = "tipData";
            this.tipData.Size = new System.Drawing.Size(540, 44);
            this.tipData.TabIndex = 10;
            this.tipData.Text = "提示：固定=显示输入内容；流水号=按序号递增；日期/时间=自动取当前日期时间。\r\n列表中的每一项在打印时按记录逐条替换。";
            // 
            // _lblSerialType
            // 
            this._lblSerialType.Location = new System.Drawing.Point(30, 340);
            this._lblSerialType.Name = "_lblSerialType";
            this._lblSerialType.Size = new System.Drawing.Size(100, 20);
            this._lblSerialType.TabIndex = 11;
            this._lblSerialType.Text = "流水号进制：";
            this._lblSerialType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _cboSerialType
            // 
            this._cboSerialType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboSerialType.Items.AddRange(new object[] {
            "数字(0-9)",
            "字母(A-Z)",
            "36进制",
            "16进制",
            "自定义字符集"});
            this._cboSerialType.Location = new System.Drawing.Point(130, 337);
            this._cboSerialType.Name = "_cboSerialType";
            this._cboSerialType.Size = new System.Drawing.Size(200, 20);
            this._cboSerialType.TabIndex = 12;
            this._cboSerialType.SelectedIndexChanged += new System.EventHandler(this._cboSerialType_SelectedIndexChanged);
            // 
            // _lblSerialStep
            // 
            this._lblSerialStep.Location = new System.Drawing.Point(30, 370);
            this._lblSerialStep.Name = "_lblSerialStep";
            this._lblSerialStep.Size = new System.Drawing.Size(100, 20);
            this._lblSerialStep.TabIndex = 13;
            this._lblSerialStep.Text = "步进：";
            this._lblSerialStep.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udSerialStep
            // 
            this._udSerialStep.Location = new System.Drawing.Point(130, 367);
            this._udSerialStep.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this._udSerialStep.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._udSerialStep.Name = "_udSerialStep";
            this._udSerialStep.Size = new System.Drawing.Size(200, 21);
            this._udSerialStep.TabIndex = 14;
            this._udSerialStep.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._udSerialStep.ValueChanged += new System.EventHandler(this._subOption_Changed);
            // 
            // _lblSerialChars
            // 
            this._lblSerialChars.Location = new System.Drawing.Point(30, 400);
            this._lblSerialChars.Name = "_lblSerialChars";
            this._lblSerialChars.Size = new System.Drawing.Size(100, 20);
            this._lblSerialChars.TabIndex = 15;
            this._lblSerialChars.Text = "字符集：";
            this._lblSerialChars.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _txtSerialChars
            // 
            this._txtSerialChars.Location = new System.Drawing.Point(130, 397);
            this._txtSerialChars.Name = "_txtSerialChars";
            this._txtSerialChars.Size = new System.Drawing.Size(440, 21);
            this._txtSerialChars.TabIndex = 16;
            this._txtSerialChars.TextChanged += new System.EventHandler(this._subOption_Changed);
            // 
            // _chkFixedLen
            // 
            this._chkFixedLen.AutoSize = true;
            this._chkFixedLen.Location = new System.Drawing.Point(360, 340);
            this._chkFixedLen.Name = "_chkFixedLen";
            this._chkFixedLen.Size = new System.Drawing.Size(156, 16);
            this._chkFixedLen.TabIndex = 17;
            this._chkFixedLen.Text = "固定长度（不足补前缀）";
            this._chkFixedLen.CheckedChanged += new System.EventHandler(this._subOption_Changed);
            // 
            // _lblDateTimeType
            // 
            this._lblDateTimeType.Location = new System.Drawing.Point(30, 340);
            this._lblDateTimeType.Name = "_lblDateTimeType";
            this._lblDateTimeType.Size = new System.Drawing.Size(100, 20);
            this._lblDateTimeType.TabIndex = 11;
            this._lblDateTimeType.Text = "日期格式：";
            this._lblDateTimeType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _cboDateTimeType
            // 
            this._cboDateTimeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this._cboDateTimeType.Location = new System.Drawing.Point(130, 337);
            this._cboDateTimeType.Name = "_cboDateTimeType";
            this._cboDateTimeType.Size = new System.Drawing.Size(300, 20);
            this._cboDateTimeType.TabIndex = 12;
            this._cboDateTimeType.SelectedIndexChanged += new System.EventHandler(this._subOption_Changed);
            this._cboDateTimeType.TextUpdate += new System.EventHandler(this._subOption_Changed);
            // 
            // _lblDtOffset
            // 
            this._lblDtOffset.Location = new System.Drawing.Point(30, 370);
            this._lblDtOffset.Name = "_lblDtOffset";
            this._lblDtOffset.Size = new System.Drawing.Size(100, 20);
            this._lblDtOffset.TabIndex = 13;
            this._lblDtOffset.Text = "偏移(天)：";
            this._lblDtOffset.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udDtOffset
            // 
            this._udDtOffset.Location = new System.Drawing.Point(130, 367);
            this._udDtOffset.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this._udDtOffset.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this._udDtOffset.Name = "_udDtOffset";
            this._udDtOffset.Size = new System.Drawing.Size(200, 21);
            this._udDtOffset.TabIndex = 14;
            this._udDtOffset.ValueChanged += new System.EventHandler(this._subOption_Changed);
            // 
            // _lblDbField
            // 
            this._lblDbField.Location = new System.Drawing.Point(30, 340);
            this._lblDbField.Name = "_lblDbField";
            this._lblDbField.Size = new System.Drawing.Size(100, 20);
            this._lblDbField.TabIndex = 11;
            this._lblDbField.Text = "数据库字段：";
            this._lblDbField.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _cboDbField
            // 
            this._cboDbField.Location = new System.Drawing.Point(130, 337);
            this._cboDbField.Name = "_cboDbField";
            this._cboDbField.Size = new System.Drawing.Size(300, 20);
            this._cboDbField.TabIndex = 12;
            this._cboDbField.TextUpdate += new System.EventHandler(this._subOption_Changed);
            this._cboDbField.SelectedIndexChanged += new System.EventHandler(this._subOption_Changed);
            // 
            // tabFormat
            // 
            this.tabFormat.Controls.Add(this.lblType);
            this.tabFormat.Controls.Add(this._cboType);
            this.tabFormat.Controls.Add(this.lblScale);
            this.tabFormat.Controls.Add(this._udScale);
            this.tabFormat.Controls.Add(this.lblFormatParam);
            this.tabFormat.Controls.Add(this._chkCheckNum);
            this.tabFormat.Controls.Add(this._chkStartChar);
            this.tabFormat.Controls.Add(this.lblEC);
            this.tabFormat.Controls.Add(this._cboEC);
            this.tabFormat.Controls.Add(this.lblVersion);
            this.tabFormat.Controls.Add(this._udVersion);
            this.tabFormat.Controls.Add(this._lblDmShape);
            this.tabFormat.Controls.Add(this._cboDmShape);
            this.tabFormat.Controls.Add(this.lblTemplate);
            this.tabFormat.Controls.Add(this._chkUseTemplate);
            this.tabFormat.Controls.Add(this._txtTemplate);
            this.tabFormat.Controls.Add(this.lblPreview);
            this.tabFormat.Controls.Add(this._picPreview);
            this.tabFormat.Controls.Add(this.tipFormat);
            this.tabFormat.Location = new System.Drawing.Point(4, 22);
            this.tabFormat.Name = "tabFormat";
            this.tabFormat.Padding = new System.Windows.Forms.Padding(3);
            this.tabFormat.Size = new System.Drawing.Size(612, 574);
            this.tabFormat.TabIndex = 1;
            this.tabFormat.Text = "格式";
            this.tabFormat.UseVisualStyleBackColor = true;
            // 
            // lblType
            // 
            this.lblType.Location = new System.Drawing.Point(30, 19);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(100, 20);
            this.lblType.TabIndex = 0;
            this.lblType.Text = "条码类型：";
            this.lblType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _cboType
            // 
            this._cboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboType.Location = new System.Drawing.Point(130, 16);
            this._cboType.Name = "_cboType";
            this._cboType.Size = new System.Drawing.Size(220, 20);
            this._cboType.TabIndex = 1;
            this._cboType.SelectedIndexChanged += new System.EventHandler(this._cboType_SelectedIndexChanged);
            // 
            // lblScale
            // 
            this.lblScale.Location = new System.Drawing.Point(30, 51);
            this.lblScale.Name = "lblScale";
            this.lblScale.Size = new System.Drawing.Size(100, 20);
            this.lblScale.TabIndex = 2;
            this.lblScale.Text = "缩放(模块宽mm)：";
            this.lblScale.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udScale
            // 
            this._udScale.DecimalPlaces = 2;
            this._udScale.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this._udScale.Location = new System.Drawing.Point(130, 48);
            this._udScale.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this._udScale.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this._udScale.Name = "_udScale";
            this._udScale.Size = new System.Drawing.Size(120, 21);
            this._udScale.TabIndex = 3;
            this._udScale.Value = new decimal(new int[] {
            3,
            0,
            0,
            65536});
            this._udScale.ValueChanged += new System.EventHandler(this._udScale_ValueChanged);
            // 
            // lblFormatParam
            // 
            this.lblFormatParam.Location = new System.Drawing.Point(30, 83);
            this.lblFormatParam.Name = "lblFormatParam";
            this.lblFormatParam.Size = new System.Drawing.Size(100, 20);
            this.lblFormatParam.TabIndex = 4;
            this.lblFormatParam.Text = "格式参数：";
            this.lblFormatParam.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _chkCheckNum
            // 
            this._chkCheckNum.Location = new System.Drawing.Point(130, 80);
            this._chkCheckNum.Name = "_chkCheckNum";
            this._chkCheckNum.Size = new System.Drawing.Size(90, 24);
            this._chkCheckNum.TabIndex = 5;
            this._chkCheckNum.Text = "校验位";
            this._chkCheckNum.UseVisualStyleBackColor = true;
            // 
            // _chkStartChar
            // 
            this._chkStartChar.Location = new System.Drawing.Point(230, 80);
            this._chkStartChar.Name = "_chkStartChar";
            this._chkStartChar.Size = new System.Drawing.Size(110, 24);
            this._chkStartChar.TabIndex = 6;
            this._chkStartChar.Text = "起始/结束符";
            this._chkStartChar.UseVisualStyleBackColor = true;
            // 
            // lblEC
            // 
            this.lblEC.Location = new System.Drawing.Point(130, 83);
            this.lblEC.Name = "lblEC";
            this.lblEC.Size = new System.Drawing.Size(100, 20);
            this.lblEC.TabIndex = 7;
            this.lblEC.Text = "纠错等级：";
            this.lblEC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _cboEC
            // 
            this._cboEC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboEC.Items.AddRange(new object[] {
            "L",
            "M",
            "Q",
            "H"});
            this._cboEC.Location = new System.Drawing.Point(210, 80);
            this._cboEC.Name = "_cboEC";
            this._cboEC.Size = new System.Drawing.Size(90, 20);
            this._cboEC.TabIndex = 8;
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(310, 83);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(100, 20);
            this.lblVersion.TabIndex = 9;
            this.lblVersion.Text = "版本：";
            this.lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udVersion
            // 
            this._udVersion.Location = new System.Drawing.Point(416, 83);
            this._udVersion.Maximum = new decimal(new int[] {
            40,
            0,
            0,
            0});
            this._udVersion.Name = "_udVersion";
            this._udVersion.Size = new System.Drawing.Size(70, 21);
            this._udVersion.TabIndex = 10;
            // 
            // _lblDmShape
            // 
            this._lblDmShape.Location = new System.Drawing.Point(30, 117);
            this._lblDmShape.Name = "_lblDmShape";
            this._lblDmShape.Size = new System.Drawing.Size(100, 20);
            this._lblDmShape.TabIndex = 11;
            this._lblDmShape.Text = "形状：";
            this._lblDmShape.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _cboDmShape
            // 
            this._cboDmShape.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboDmShape.Items.AddRange(new object[] {
            "自动方形",
            "自动方形",
            "自动矩形",
            "10x10",
            "12x12",
            "14x14",
            "16x16",
            "18x18",
            "20x20",
            "22x22",
            "24x24",
            "26x26",
            "32x32",
            "36x36",
            "40x40",
            "44x44",
            "48x48",
            "52x52",
            "64x64",
            "72x72",
            "80x80",
            "88x88",
            "96x96",
            "104x104",
            "120x120",
            "132x132",
            "144x144",
            "8x18",
            "8x32",
            "12x26",
            "12x36",
            "16x36",
            "16x48"});
            this._cboDmShape.Location = new System.Drawing.Point(130, 114);
            this._cboDmShape.Name = "_cboDmShape";
            this._cboDmShape.Size = new System.Drawing.Size(120, 20);
            this._cboDmShape.TabIndex = 12;
            this._cboDmShape.SelectedIndexChanged += new System.EventHandler(this._cboDmShape_SelectedIndexChanged);
            // 
            // _chkUseTemplate
            // 
            this._chkUseTemplate.AutoSize = true;
            this._chkUseTemplate.Checked = true;
            this._chkUseTemplate.Location = new System.Drawing.Point(130, 116);
            this._chkUseTemplate.Name = "_chkUseTemplate";
            this._chkUseTemplate.Size = new System.Drawing.Size(110, 22);
            this._chkUseTemplate.TabIndex = 12;
            this._chkUseTemplate.Text = "启用文字模板";
            this._chkUseTemplate.UseVisualStyleBackColor = true;
            // 
            // lblTemplate
            // 
            this.lblTemplate.Location = new System.Drawing.Point(30, 145);
            this.lblTemplate.Name = "lblTemplate";
            this.lblTemplate.Size = new System.Drawing.Size(100, 20);
            this.lblTemplate.TabIndex = 13;
            this.lblTemplate.Text = "文字模板：";
            this.lblTemplate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _txtTemplate
            // 
            this._txtTemplate.Location = new System.Drawing.Point(130, 142);
            this._txtTemplate.Name = "_txtTemplate";
            this._txtTemplate.Size = new System.Drawing.Size(440, 21);
            this._txtTemplate.TabIndex = 14;
            // 
            // lblPreview
            // 
            this.lblPreview.Location = new System.Drawing.Point(30, 151);
            this.lblPreview.Name = "lblPreview";
            this.lblPreview.Size = new System.Drawing.Size(100, 20);
            this.lblPreview.TabIndex = 13;
            this.lblPreview.Text = "预览：";
            this.lblPreview.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _picPreview
            // 
            this._picPreview.BackColor = System.Drawing.Color.White;
            this._picPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._picPreview.Location = new System.Drawing.Point(130, 148);
            this._picPreview.Name = "_picPreview";
            this._picPreview.Size = new System.Drawing.Size(440, 180);
            this._picPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._picPreview.TabIndex = 14;
            this._picPreview.TabStop = false;
            // 
            // tipFormat
            // 
            this.tipFormat.ForeColor = System.Drawing.Color.Gray;
            this.tipFormat.Location = new System.Drawing.Point(30, 338);
            this.tipFormat.Name = "tipFormat";
            this.tipFormat.Size = new System.Drawing.Size(540, 40);
            this.tipFormat.TabIndex = 15;
            this.tipFormat.Text = "提示：校验位/起始符仅 Code39 有效；纠错等级与版本仅二维码有效（版本 0=自动）。";
            // 
            // tabFont
            // 
            this.tabFont.Controls.Add(this.lblFont);
            this.tabFont.Controls.Add(this._cboFont);
            this.tabFont.Controls.Add(this.lblFontSize);
            this.tabFont.Controls.Add(this._udFontSize);
            this.tabFont.Controls.Add(this._chkBold);
            this.tabFont.Controls.Add(this._chkItalic);
            this.tabFont.Controls.Add(this._chkUnderline);
            this.tabFont.Controls.Add(this._chkShowText);
            this.tabFont.Controls.Add(this.lblColor);
            this.tabFont.Controls.Add(this._btnColor);
            this.tabFont.Controls.Add(this._lblTextPos);
            this.tabFont.Controls.Add(this._cboTextPos);
            this.tabFont.Controls.Add(this._lblTextAlign1);
            this.tabFont.Controls.Add(this._cboTextAlign1);
            this.tabFont.Controls.Add(this._lblTextOffset);
            this.tabFont.Controls.Add(this._udTextOffset);
            this.tabFont.Controls.Add(this._lblEanGuard);
            this.tabFont.Controls.Add(this._chkEanGuard);
            this.tabFont.Location = new System.Drawing.Point(4, 22);
            this.tabFont.Name = "tabFont";
            this.tabFont.Padding = new System.Windows.Forms.Padding(3);
            this.tabFont.Size = new System.Drawing.Size(612, 574);
            this.tabFont.TabIndex = 2;
            this.tabFont.Text = "字体";
            this.tabFont.UseVisualStyleBackColor = true;
            // 
            // lblFont
            // 
            this.lblFont.Location = new System.Drawing.Point(30, 19);
            this.lblFont.Name = "lblFont";
            this.lblFont.Size = new System.Drawing.Size(100, 20);
            this.lblFont.TabIndex = 0;
            this.lblFont.Text = "文字字体：";
            this.lblFont.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _cboFont
            // 
            this._cboFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboFont.Location = new System.Drawing.Point(130, 16);
            this._cboFont.Name = "_cboFont";
            this._cboFont.Size = new System.Drawing.Size(220, 20);
            this._cboFont.TabIndex = 1;
            // 
            // lblFontSize
            // 
            this.lblFontSize.Location = new System.Drawing.Point(30, 51);
            this.lblFontSize.Name = "lblFontSize";
            this.lblFontSize.Size = new System.Drawing.Size(100, 20);
            this.lblFontSize.TabIndex = 2;
            this.lblFontSize.Text = "字号(pt)：";
            this.lblFontSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udFontSize
            // 
            this._udFontSize.Location = new System.Drawing.Point(130, 48);
            this._udFontSize.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this._udFontSize.Minimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this._udFontSize.Name = "_udFontSize";
            this._udFontSize.Size = new System.Drawing.Size(100, 21);
            this._udFontSize.TabIndex = 3;
            this._udFontSize.Value = new decimal(new int[] {
            9,
            0,
            0,
            0});
            // 
            // _chkBold
            // 
            this._chkBold.Location = new System.Drawing.Point(130, 80);
            this._chkBold.Name = "_chkBold";
            this._chkBold.Size = new System.Drawing.Size(80, 24);
            this._chkBold.TabIndex = 4;
            this._chkBold.Text = "粗体";
            this._chkBold.UseVisualStyleBackColor = true;
            // 
            // _chkItalic
            // 
            this._chkItalic.Location = new System.Drawing.Point(220, 80);
            this._chkItalic.Name = "_chkItalic";
            this._chkItalic.Size = new System.Drawing.Size(80, 24);
            this._chkItalic.TabIndex = 5;
            this._chkItalic.Text = "斜体";
            this._chkItalic.UseVisualStyleBackColor = true;
            // 
            // _chkUnderline
            // 
            this._chkUnderline.Location = new System.Drawing.Point(310, 80);
            this._chkUnderline.Name = "_chkUnderline";
            this._chkUnderline.Size = new System.Drawing.Size(90, 24);
            this._chkUnderline.TabIndex = 6;
            this._chkUnderline.Text = "下划线";
            this._chkUnderline.UseVisualStyleBackColor = true;
            // 
            // _chkShowText
            // 
            this._chkShowText.Location = new System.Drawing.Point(130, 112);
            this._chkShowText.Name = "_chkShowText";
            this._chkShowText.Size = new System.Drawing.Size(200, 24);
            this._chkShowText.TabIndex = 7;
            this._chkShowText.Text = "条码下方显示人读字符";
            this._chkShowText.UseVisualStyleBackColor = true;
            // 
            // lblColor
            // 
            this.lblColor.Location = new System.Drawing.Point(30, 151);
            this.lblColor.Name = "lblColor";
            this.lblColor.Size = new System.Drawing.Size(100, 20);
            this.lblColor.TabIndex = 8;
            this.lblColor.Text = "文字颜色：";
            this.lblColor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _btnColor
            // 
            this._btnColor.Location = new System.Drawing.Point(130, 148);
            this._btnColor.Name = "_btnColor";
            this._btnColor.Size = new System.Drawing.Size(120, 26);
            this._btnColor.TabIndex = 9;
            this._btnColor.Text = "选择颜色...";
            this._btnColor.UseVisualStyleBackColor = true;
            this._btnColor.Click += new System.EventHandler(this._btnColor_Click);
            // 
            // _lblTextPos
            // 
            this._lblTextPos.Location = new System.Drawing.Point(30, 190);
            this._lblTextPos.Name = "_lblTextPos";
            this._lblTextPos.Size = new System.Drawing.Size(100, 20);
            this._lblTextPos.TabIndex = 10;
            this._lblTextPos.Text = "文字位置：";
            this._lblTextPos.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _cboTextPos
            // 
            this._cboTextPos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboTextPos.Items.AddRange(new object[] {
            "条码下方",
            "条码上方"});
            this._cboTextPos.Location = new System.Drawing.Point(130, 187);
            this._cboTextPos.Name = "_cboTextPos";
            this._cboTextPos.Size = new System.Drawing.Size(120, 20);
            this._cboTextPos.TabIndex = 11;
            this._cboTextPos.SelectedIndexChanged += new System.EventHandler(this._ctrlChanged);
            // 
            // _lblTextAlign1
            // 
            this._lblTextAlign1.Location = new System.Drawing.Point(30, 222);
            this._lblTextAlign1.Name = "_lblTextAlign1";
            this._lblTextAlign1.Size = new System.Drawing.Size(100, 20);
            this._lblTextAlign1.TabIndex = 12;
            this._lblTextAlign1.Text = "对齐方式：";
            this._lblTextAlign1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _cboTextAlign1
            // 
            this._cboTextAlign1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboTextAlign1.Items.AddRange(new object[] {
            "左对齐",
            "居中",
            "右对齐"});
            this._cboTextAlign1.Location = new System.Drawing.Point(130, 219);
            this._cboTextAlign1.Name = "_cboTextAlign1";
            this._cboTextAlign1.Size = new System.Drawing.Size(120, 20);
            this._cboTextAlign1.TabIndex = 13;
            this._cboTextAlign1.SelectedIndexChanged += new System.EventHandler(this._ctrlChanged);
            // 
            // _lblTextOffset
            // 
            this._lblTextOffset.Location = new System.Drawing.Point(30, 254);
            this._lblTextOffset.Name = "_lblTextOffset";
            this._lblTextOffset.Size = new System.Drawing.Size(100, 20);
            this._lblTextOffset.TabIndex = 14;
            this._lblTextOffset.Text = "文字偏移(mm)：";
            this._lblTextOffset.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udTextOffset
            // 
            this._udTextOffset.DecimalPlaces = 1;
            this._udTextOffset.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this._udTextOffset.Location = new System.Drawing.Point(130, 251);
            this._udTextOffset.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this._udTextOffset.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this._udTextOffset.Name = "_udTextOffset";
            this._udTextOffset.Size = new System.Drawing.Size(120, 21);
            this._udTextOffset.TabIndex = 15;
            this._udTextOffset.ValueChanged += new System.EventHandler(this._ctrlChanged);
            // 
            // _lblEanGuard
            // 
            this._lblEanGuard.Location = new System.Drawing.Point(30, 289);
            this._lblEanGuard.Name = "_lblEanGuard";
            this._lblEanGuard.Size = new System.Drawing.Size(100, 20);
            this._lblEanGuard.TabIndex = 16;
            this._lblEanGuard.Text = "警戒栏：";
            this._lblEanGuard.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _chkEanGuard
            // 
            this._chkEanGuard.Location = new System.Drawing.Point(130, 286);
            this._chkEanGuard.Name = "_chkEanGuard";
            this._chkEanGuard.Size = new System.Drawing.Size(180, 24);
            this._chkEanGuard.TabIndex = 17;
            this._chkEanGuard.Text = "显示警戒栏(首/中/尾长条)";
            this._chkEanGuard.UseVisualStyleBackColor = true;
            this._chkEanGuard.CheckedChanged += new System.EventHandler(this._ctrlChanged);
            // 
            // tabAdvanced
            // 
            this.tabAdvanced.Controls.Add(this.lblAlign);
            this.tabAdvanced.Controls.Add(this._cboAlign);
            this.tabAdvanced.Controls.Add(this.lblOther);
            this.tabAdvanced.Controls.Add(this._chkLocked);
            this.tabAdvanced.Controls.Add(this._chkNoPrint);
            this.tabAdvanced.Controls.Add(this.lblPos);
            this.tabAdvanced.Controls.Add(this.lblX);
            this.tabAdvanced.Controls.Add(this._udX);
            this.tabAdvanced.Controls.Add(this.lblY);
            this.tabAdvanced.Controls.Add(this._udY);
            this.tabAdvanced.Controls.Add(this.lblW);
            this.tabAdvanced.Controls.Add(this._udW);
            this.tabAdvanced.Controls.Add(this.lblH);
            this.tabAdvanced.Controls.Add(this._udH);
            this.tabAdvanced.Location = new System.Drawing.Point(4, 22);
            this.tabAdvanced.Name = "tabAdvanced";
            this.tabAdvanced.Padding = new System.Windows.Forms.Padding(3);
            this.tabAdvanced.Size = new System.Drawing.Size(612, 574);
            this.tabAdvanced.TabIndex = 3;
            this.tabAdvanced.Text = "高级";
            this.tabAdvanced.UseVisualStyleBackColor = true;
            // 
            // lblAlign
            // 
            this.lblAlign.Location = new System.Drawing.Point(30, 19);
            this.lblAlign.Name = "lblAlign";
            this.lblAlign.Size = new System.Drawing.Size(100, 20);
            this.lblAlign.TabIndex = 0;
            this.lblAlign.Text = "条码对齐：";
            this.lblAlign.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _cboAlign
            // 
            this._cboAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboAlign.Items.AddRange(new object[] {
            "左对齐",
            "水平居中",
            "右对齐",
            "顶端对齐",
            "垂直居中",
            "底端对齐"});
            this._cboAlign.Location = new System.Drawing.Point(130, 16);
            this._cboAlign.Name = "_cboAlign";
            this._cboAlign.Size = new System.Drawing.Size(200, 20);
            this._cboAlign.TabIndex = 1;
            // 
            // lblOther
            // 
            this.lblOther.Location = new System.Drawing.Point(30, 70);
            this.lblOther.Name = "lblOther";
            this.lblOther.Size = new System.Drawing.Size(100, 20);
            this.lblOther.TabIndex = 3;
            this.lblOther.Text = "其他选项：";
            this.lblOther.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _chkLocked
            // 
            this._chkLocked.Location = new System.Drawing.Point(130, 67);
            this._chkLocked.Name = "_chkLocked";
            this._chkLocked.Size = new System.Drawing.Size(100, 24);
            this._chkLocked.TabIndex = 4;
            this._chkLocked.Text = "禁止拖动";
            this._chkLocked.UseVisualStyleBackColor = true;
            // 
            // _chkNoPrint
            // 
            this._chkNoPrint.Location = new System.Drawing.Point(250, 67);
            this._chkNoPrint.Name = "_chkNoPrint";
            this._chkNoPrint.Size = new System.Drawing.Size(100, 24);
            this._chkNoPrint.TabIndex = 5;
            this._chkNoPrint.Text = "禁止打印";
            this._chkNoPrint.UseVisualStyleBackColor = true;
            // 
            // lblPos
            // 
            this.lblPos.Location = new System.Drawing.Point(30, 207);
            this.lblPos.Name = "lblPos";
            this.lblPos.Size = new System.Drawing.Size(100, 20);
            this.lblPos.TabIndex = 6;
            this.lblPos.Text = "位置(mm)：";
            this.lblPos.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblX
            // 
            this.lblX.Location = new System.Drawing.Point(108, 207);
            this.lblX.Name = "lblX";
            this.lblX.Size = new System.Drawing.Size(100, 20);
            this.lblX.TabIndex = 7;
            this.lblX.Text = "X";
            this.lblX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udX
            // 
            this._udX.DecimalPlaces = 1;
            this._udX.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this._udX.Location = new System.Drawing.Point(210, 206);
            this._udX.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this._udX.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this._udX.Name = "_udX";
            this._udX.Size = new System.Drawing.Size(100, 21);
            this._udX.TabIndex = 8;
            // 
            // lblY
            // 
            this.lblY.Location = new System.Drawing.Point(228, 207);
            this.lblY.Name = "lblY";
            this.lblY.Size = new System.Drawing.Size(100, 20);
            this.lblY.TabIndex = 9;
            this.lblY.Text = "Y";
            this.lblY.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udY
            // 
            this._udY.DecimalPlaces = 1;
            this._udY.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this._udY.Location = new System.Drawing.Point(334, 206);
            this._udY.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this._udY.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this._udY.Name = "_udY";
            this._udY.Size = new System.Drawing.Size(100, 21);
            this._udY.TabIndex = 10;
            // 
            // lblW
            // 
            this.lblW.Location = new System.Drawing.Point(108, 241);
            this.lblW.Name = "lblW";
            this.lblW.Size = new System.Drawing.Size(100, 20);
            this.lblW.TabIndex = 11;
            this.lblW.Text = "宽";
            this.lblW.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udW
            // 
            this._udW.DecimalPlaces = 1;
            this._udW.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this._udW.Location = new System.Drawing.Point(210, 238);
            this._udW.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this._udW.Name = "_udW";
            this._udW.Size = new System.Drawing.Size(100, 21);
            this._udW.TabIndex = 12;
            // 
            // lblH
            // 
            this.lblH.Location = new System.Drawing.Point(230, 238);
            this.lblH.Name = "lblH";
            this.lblH.Size = new System.Drawing.Size(100, 20);
            this.lblH.TabIndex = 13;
            this.lblH.Text = "高";
            this.lblH.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _udH
            // 
            this._udH.DecimalPlaces = 1;
            this._udH.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this._udH.Location = new System.Drawing.Point(334, 238);
            this._udH.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this._udH.Name = "_udH";
            this._udH.Size = new System.Drawing.Size(100, 21);
            this._udH.TabIndex = 14;
            // 
            // bottom
            // 
            this.bottom.Controls.Add(this.btnCancel);
            this.bottom.Controls.Add(this.btnOk);
            this.bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottom.Location = new System.Drawing.Point(0, 554);
            this.bottom.Name = "bottom";
            this.bottom.Size = new System.Drawing.Size(620, 46);
            this.bottom.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(390, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(500, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 30);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this._btnOk_Click);
            // 
            // BarcodePropertyForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(620, 600);
            this.Controls.Add(this.bottom);
            this.Controls.Add(this.tabs);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BarcodePropertyForm";
            this.Text = "条码属性";
            this.tabs.ResumeLayout(false);
            this.tabData.ResumeLayout(false);
            this.tabData.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gridData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._udSerialStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._udDtOffset)).EndInit();
            this.tabFormat.ResumeLayout(false);
            this.tabFormat.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._udScale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._udVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._picPreview)).EndInit();
            this.tabFont.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._udFontSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._udTextOffset)).EndInit();
            this.tabAdvanced.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._udX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._udY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._udW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._udH)).EndInit();
            this.bottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
