/*
 * Edits one label text object in a modal dialog with data, font, format and advanced tabs.
 * LoadValues copies the object's values into the controls and stores a clone of each data item in
 * the Tag of a grid row, so data edits work only on those clones. ApplyTo, run by the OK button,
 * writes the controls and fresh clones of the row items back to the object. The grid's current row
 * drives the source combo and the sub-panels below it: selecting a row loads its options, and
 * their change events save them back. The _loadingOptions and _loadingSubBox flags stop those
 * loads from coming back as saves.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace SelvaLia
{
    /// <summary>
    /// 文字属性对话框：
    /// 选项卡：数据 / 字体 / 格式 / 高级；底部【确定】【取消】。
    /// 【数据】页：数据源类型下拉 + 内容表格 +
    /// 【添加】【删除】【上移】【下移】按钮，表格下方是子项内容/共享名称，再下方是"全部数据"只读合并显示，
    /// 方便一次看清一个对象下有几个数据源、拼合后是什么。
    /// </summary>
    [DesignerCategory("Form")]
    public class TextPropertyForm : Form
    {
        /// <summary>
        /// The object being edited: LoadValues reads it and the OK button passes it to ApplyTo.
        /// _doc is null when either shorter constructor is used; then shared names are looked up
        /// only among this dialog's rows, and the database field list stays empty.
        /// </summary>
        private readonly LabelObject _obj;
        private readonly LabelDocument _doc;

        /// <summary>
        /// Colour kept as an ARGB int outside any control. The colour button's dialog starts from
        /// it and replaces it only on OK, and ApplyTo writes it to TextColorArgb.
        /// </summary>
        private int _colorArgb = Color.Black.ToArgb();

        // 日期/时间格式选项
        internal static readonly string[] _dateTimeFormats = new string[]
        {
            "yyyy年MM月dd日","yyyyMMdd","yyMMdd","yyyy-MM-dd","yyyy","yy",
            "yyyy年MM月dd日 HH时mm分ss秒","yyyy-MM-dd HH:mm:ss","HHmmss","HH:mm:ss","HH时mm分ss秒","HH时mm分",
            "yyyy年MM月","MM-dd","MM月dd日","yyyyMMddHHmmss","MM","dd","周数","月(16进制)","yyyyMM"
        };

        /// <summary>内容/数据源类型名（索引与 LabelDataItem.Type 对应：0=常量 1=流水号 2=日期/时间 3=数据库）。</summary>
        private static readonly string[] _dataTypeNames = new string[] { "常量", "流水号", "日期/时间", "数据库" };

        private TabControl tabs;
        private TabPage tabData;
        private TabPage tabFont;
        private TabPage tabFormat;
        private TabPage tabAdvanced;
        private Panel bottom;
        private Button btnCancel;
        private Button btnOk;
        private Label lblContent;
        /// <summary>
        /// Filled from the object's Text but hidden; ApplyTo takes the object's Text from
        /// _txtDataAll instead.
        /// </summary>
        private TextBox _txtContent;
        private Label lblSource;
        private ComboBox _cboSource;
        private Label tipData;
        private DataGridView _gridData;
        private Button _btnDataAdd;
        private Button _btnDataDel;
        private Button _btnDataUp;
        private Button _btnDataDown;
        private Label _lblDataAll;
        /// <summary>
        /// Read-only join of the grid's content cells. ApplyTo copies its text into the object's
        /// Text, so it has to be refreshed after every change to a content cell or to the row
        /// order.
        /// </summary>
        private TextBox _txtDataAll;
        private Label _lblSubContent;
        private TextBox _txtSubContent;
        private Label _lblShared;
        private ComboBox _cboShared;
        private Label _lblSerialType;
        private ComboBox _cboSerialType;
        private Label _lblSerialStep;
        private NumericUpDown _udSerialStep;
        private Label _lblSerialChars;
        private TextBox _txtSerialChars;
        private CheckBox _chkFixedLen;
        private Label _lblDateTimeType;
        private ComboBox _cboDateTimeType;
        private Label _lblDtOffset;
        private NumericUpDown _udDtOffset;
        private Label _lblDbField;
        private ComboBox _cboDbField;
        private Label lblFont;
        private ComboBox _cboFont;
        private Label lblFontSize;
        private NumericUpDown _udFontSize;
        private Label lblHZoom;
        private NumericUpDown _udHZoom;
        private CheckBox _chkBold;
        private CheckBox _chkItalic;
        private CheckBox _chkUnderline;
        private CheckBox _chkBlackBack;
        private CheckBox _chkOutline;
        private Label lblColor;
        private Button _btnColor;
        private Label lblRotate;
        private ComboBox _cboRotate;
        private Label lblTemplate;
        private CheckBox _chkUseTemplate;
        private TextBox _txtTemplate;
        private Label lblType;
        private ComboBox _cboType;
        private Label lblWidth;
        private NumericUpDown _udWidth;
        private Label lblLineSpace;
        private NumericUpDown _udLineSpace;
        private Label lblAlignH;
        private ComboBox _cboAlignH;
        private Label lblAlignV;
        private ComboBox _cboAlignV;
        private Label lblRoundRadius;
        private NumericUpDown _udRoundRadius;
        private Label lblArc;
        private NumericUpDown _udArc;
        private Label tipFormat;
        private Label lblOther;
        private CheckBox _chkLocked;
        private CheckBox _chkNoPrint;
        private Label lblPos;
        private Label lblX;
        private NumericUpDown _udX;
        private Label lblY;
        private NumericUpDown _udY;
        private Label lblW;
        private NumericUpDown _udW;
        private Label lblH;
        private NumericUpDown _udH;

        private IContainer components = null;

        /// <summary>
        /// Edits a fresh LabelObject with no document.
        /// </summary>
        public TextPropertyForm() : this(new LabelObject()) { }

        public TextPropertyForm(LabelObject obj) : this(obj, null) { }

        /// <summary>
        /// InitializeComponent must create the controls before LoadValues fills them. The font is
        /// set before LoadValues, and FitToScreen runs last, on the filled form.
        /// </summary>
        public TextPropertyForm(LabelObject obj, LabelDocument doc)
        {
            InitializeComponent();
            Icon = AppIcons.Logo;
            _obj = obj;
            _doc = doc;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            // 统一指定字体：微软雅黑 9pt
            Font = new Font("Microsoft YaHei UI", 9f);
            LoadValues();
            FormFitHelper.FitToScreen(this);
        }

        /// <summary>
        /// Order matters here. First the panels for the new type are shown, then the row's options
        /// are saved (skipped while _loadingOptions is set), then the joined text is rebuilt.
        /// Saving also stores the index as the row's Type and renames its type cell.
        /// </summary>
        private void _cboSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshSourceUI();
            SaveOptionsToSelected();
            RefreshDataAll();
        }

        /// <summary>把"数据源类型"下拉的选择同步到当前选中行的 Type。</summary>
        private void RefreshTypeColumn()
        {
            var di = CurrentGridItem();
            if (di == null) return;
            di.Type = Math.Max(0, _cboSource.SelectedIndex);
            if (_gridData.CurrentRow != null) _gridData.CurrentRow.Cells[0].Value = TypeName(di.Type);
        }

        /// <summary>把当前选中行的数据选项（数据源/序列/日期/数据库）写到数据源下拉与子面板。</summary>
        private void LoadOptionsFromSelected()
        {
            // With no current row the source combo falls back to index 0 and the panels keep
            // whatever they showed.
            var di = CurrentGridItem();
            if (di == null) { _cboSource.SelectedIndex = 0; return; }
            // Setting the controls below fires their change handlers, which call
            // SaveOptionsToSelected. The flag makes those calls return, so half-loaded panel
            // values do not overwrite the row's stored options.
            _loadingOptions = true;
            try
            {
                // Set only when it differs, because setting it runs the source combo's handler. A
                // stored type outside 0..3 is clamped, e.g. 7 selects 3 and -2 selects 0.
                if (_cboSource.SelectedIndex != di.Type)
                    _cboSource.SelectedIndex = Math.Min(3, Math.Max(0, di.Type));
                // Stored values are clamped to each control's range before assignment. A
                // SerialStep of 0 shows as 1, and a serial type above 4 shows as the custom
                // charset entry.
                _cboSerialType.SelectedIndex = Math.Min(4, Math.Max(0, di.SerialType));
                _udSerialStep.Value = Math.Min(1000, Math.Max(1, di.SerialStep == 0 ? 1 : di.SerialStep));
                _txtSerialChars.Text = di.SerialChars ?? "";
                _chkFixedLen.Checked = di.FixedLength;
                // A custom format text wins over the DateTimeType index. With no custom text, the
                // index picks an entry of _dateTimeFormats, clamped to the array bounds.
                if (!string.IsNullOrEmpty(di.DateTimeFormat)) _cboDateTimeType.Text = di.DateTimeFormat;
                else _cboDateTimeType.SelectedIndex = Math.Min(_dateTimeFormats.Length - 1, Math.Max(0, di.DateTimeType));
                _udDtOffset.Value = Math.Min(10000, Math.Max(-10000, di.DateTimeOffset));
                if (!string.IsNullOrEmpty(di.DatabaseField))
                {
                    // A field in the list is selected. A name that is not listed is kept as typed
                    // text, so it is shown and saved back unchanged.
                    if (_cboDbField.Items.Contains(di.DatabaseField)) _cboDbField.SelectedItem = di.DatabaseField;
                    else _cboDbField.Text = di.DatabaseField;
                }
                else _cboDbField.Text = "";
                // Called directly because the source combo's handler does not run when the index
                // was already right.
                RefreshSourceUI();
            }
            finally { _loadingOptions = false; }
        }

        /// <summary>把当前数据源下拉与子面板的选项写回当前选中行（编辑时调用）。</summary>
        private void SaveOptionsToSelected()
        {
            if (_loadingOptions) return;
            var di = CurrentGridItem();
            if (di == null) return;
            // Every option is saved whatever the current type. A row switched from serial to date
            // and back therefore still holds its serial settings.
            di.Type = Math.Max(0, _cboSource.SelectedIndex);
            di.SerialType = _cboSerialType.SelectedIndex;
            di.SerialStep = (int)_udSerialStep.Value;
            di.SerialChars = _txtSerialChars.Text;
            di.FixedLength = _chkFixedLen.Checked;
            SaveDateTimeOption(di);
            di.DateTimeOffset = (int)_udDtOffset.Value;
            // Trimmed, so spaces around a typed field name are not stored.
            di.DatabaseField = (_cboDbField.Text ?? "").Trim();
            if (_gridData.CurrentRow != null) _gridData.CurrentRow.Cells[0].Value = TypeName(di.Type);
        }

        /// <summary>
        /// A text that exactly matches a listed format is stored as its index, with the custom text
        /// cleared. Any other text is stored as DateTimeFormat and the index is left alone.
        /// Example: "yyyy-MM-dd" gives DateTimeType 3 and an empty format, while "yyyy/MM/dd" keeps
        /// the old index and stores the text. An empty box stores an empty format, which on reload
        /// falls back to the index.
        /// </summary>
        private void SaveDateTimeOption(LabelDataItem di)
        {
            string txt = (_cboDateTimeType.Text ?? "").Trim();
            int idx = Array.IndexOf(_dateTimeFormats, txt);
            if (idx >= 0) { di.DateTimeType = idx; di.DateTimeFormat = ""; }
            else { di.DateTimeFormat = txt; /* 用户自定义格式：保留原编辑框 DateTimeType 不变 */ }
        }

        /// <summary>
        /// Shared handler for the change events of the sub-panel controls: saves the panels into
        /// the current row, then rebuilds the joined text.
        /// </summary>
        private void _subOption_Changed(object sender, EventArgs e)
        {
            SaveOptionsToSelected();
            RefreshDataAll();
        }

        private void _cboSerialType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 4 is the last serial type entry, the custom character set. Only that entry
            // shows the charset box.
            bool isCustom = _cboSerialType.SelectedIndex == 4; // 自定义
            _lblSerialChars.Visible = isCustom;
            _txtSerialChars.Visible = isCustom;
            _subOption_Changed(sender, e);
        }

        /// <summary>根据数据源下拉切换子面板可见性与提示：数据源类型下拉始终可见，子面板按类型选择显示。</summary>
        private void RefreshSourceUI()
        {
            // Indices follow _dataTypeNames; 0 (constant) shows no sub-panel. The serial,
            // date/time and database panels sit at the same positions, so at most one set is made
            // visible.
            int t = _cboSource.SelectedIndex;
            bool serial = (t == 1);
            bool dt = (t == 2);
            bool db = (t == 3);

            _lblSerialType.Visible = serial; _cboSerialType.Visible = serial;
            _lblSerialStep.Visible = serial; _udSerialStep.Visible = serial;
            // The charset row needs both the serial type and the custom entry.
            _lblSerialChars.Visible = serial && _cboSerialType.SelectedIndex == 4;
            _txtSerialChars.Visible = serial && _cboSerialType.SelectedIndex == 4;
            _chkFixedLen.Visible = serial;

            _lblDateTimeType.Visible = dt; _cboDateTimeType.Visible = dt;
            _lblDtOffset.Visible = dt; _udDtOffset.Visible = dt;

            _lblDbField.Visible = db; _cboDbField.Visible = db;

            // No selection (-1) falls through to the last branch and clears the tip.
            if (t == 0) tipData.Text = "固定：显示输入的文字内容。";
            else if (t == 1) tipData.Text = "流水号：按打印序号递增，支持多种进制与自定义字符集。";
            else if (t == 2) tipData.Text = "日期/时间：按所选格式自动取当前日期时间，可偏移天数；格式框可直接输入自定义格式（如 yyyy/MM/dd HH:mm）。";
            else if (t == 3) tipData.Text = "数据库：从当前数据库记录取指定字段的值。";
            else tipData.Text = "";
        }

        /// <summary>
        /// Out-of-range types show as the first name rather than throwing, e.g. -1 or 9 show as the
        /// constant type.
        /// </summary>
        private static string TypeName(int type)
        {
            if (type >= 0 && type < _dataTypeNames.Length) return _dataTypeNames[type];
            return _dataTypeNames[0];
        }

        // ---------- 数据列表 ----------
        private void InitDataGrid()
        {
            // Rebuilt from scratch on each call. Cell 0 is the type name and cell 1 the content,
            // an order every other method reads by index. The type column is read-only because the
            // type changes only through the source combo.
            _gridData.Columns.Clear();
            var colType = new DataGridViewTextBoxColumn();
            colType.Name = "ColType"; colType.HeaderText = "数据源类型"; colType.ReadOnly = true; colType.SortMode = DataGridViewColumnSortMode.NotSortable;
            var colText = new DataGridViewTextBoxColumn();
            colText.Name = "ColText"; colText.HeaderText = "内容";
            _gridData.Columns.Add(colType);
            _gridData.Columns.Add(colText);
            _gridData.Columns[0].Width = 90;
            _gridData.Columns[1].Width = 200;
            // 内容列不可点击排序（行顺序即拼接顺序）
            _gridData.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        private void _gridData_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e) { }

        /// <summary>
        /// Only content edits (column 1) change data, and rows without an item in Tag are ignored.
        /// Any finished edit also refreshes the sub-content box and the joined text, since both
        /// show the cell's text.
        /// </summary>
        private void _gridData_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;
            var row = _gridData.Rows[e.RowIndex];
            if (!(row.Tag is LabelDataItem)) return;
            var item = (LabelDataItem)row.Tag;
            if (e.ColumnIndex == 1)                 // 内容列
            {
                // A cleared cell's null value is stored as an empty string.
                string v = (row.Cells[1].Value ?? "").ToString();
                item.Text = v;
                SyncSharedContent(item, v);
            }
            SyncSubContentBox();
            RefreshDataAll();
        }

        /// <summary>"共享名称"同名内容自动同步：改一个的内容，其它同名项一起改（数据源类型/序列/日期/数据库选项也一起同步）。</summary>
        private void SyncSharedContent(LabelDataItem di, string newText)
        {
            // Items with no shared name are never linked, so an empty name does not group all
            // unnamed rows together.
            if (string.IsNullOrEmpty(di.SharedName)) return;
            // Only grid rows are updated. Items of other objects in the document with the same
            // name are not touched here.
            foreach (DataGridViewRow r in _gridData.Rows)
            {
                var o = r.Tag as LabelDataItem;
                if (o != null && !ReferenceEquals(o, di) && o.SharedName == di.SharedName)
                {
                    // Options are copied before the text, and both cells are rewritten so the row
                    // shows the new type and content.
                    CopySharedFields(o, di);
                    o.Text = newText;
                    r.Cells[0].Value = TypeName(o.Type);
                    r.Cells[1].Value = newText;
                }
            }
        }

        /// <summary>
        /// Copies every data option except Text and SharedName; callers set Text themselves, and
        /// the names are already equal.
        /// </summary>
        private void CopySharedFields(LabelDataItem dst, LabelDataItem src)
        {
            dst.Type = src.Type;
            dst.SerialType = src.SerialType; dst.SerialStep = src.SerialStep; dst.SerialChars = src.SerialChars;
            dst.FixedLength = src.FixedLength;
            dst.DateTimeType = src.DateTimeType; dst.DateTimeFormat = src.DateTimeFormat; dst.DateTimeOffset = src.DateTimeOffset;
            dst.DatabaseField = src.DatabaseField;
        }

        /// <summary>
        /// SyncSubContentBox runs first, so the content and name boxes show the new row before its
        /// options fill the panels.
        /// </summary>
        private void _gridData_SelectionChanged(object sender, EventArgs e)
        {
            SyncSubContentBox();
            LoadOptionsFromSelected();
        }

        /// <summary>把当前选中行的内容/共享名称同步到表格下方小格（选中某行后显示它的数据与共享名）。</summary>
        private void SyncSubContentBox()
        {
            // Returns while the box has not been created yet.
            if (_txtSubContent == null) return;
            // The flag stops the content and name boxes' change handlers from treating these
            // values as user edits.
            _loadingSubBox = true;
            try
            {
                var di = CurrentGridItem();
                _txtSubContent.Text = di == null ? "" : (di.Text ?? "");
                // With no current row both boxes are emptied and disabled.
                _txtSubContent.Enabled = di != null;
                _cboShared.Text = di == null ? "" : (di.SharedName ?? "");
                _cboShared.Enabled = di != null;
            }
            finally { _loadingSubBox = false; }
        }

        /// <summary>
        /// A row whose Tag is not a LabelDataItem yields null, the same as having no current row.
        /// </summary>
        private LabelDataItem CurrentGridItem()
        {
            if (_gridData == null || _gridData.CurrentRow == null) return null;
            return _gridData.CurrentRow.Tag as LabelDataItem;
        }

        /// <summary>
        /// _loadingSubBox guards the content and shared-name boxes, and _loadingOptions guards the
        /// source combo and sub-panels. Each flag is raised while code fills those controls.
        /// </summary>
        private bool _loadingSubBox = false;
        private bool _loadingOptions = false;

        /// <summary>
        /// Each keystroke updates the item, its content cell, every grid row with the same shared
        /// name, and the joined text.
        /// </summary>
        private void _txtSubContent_TextChanged(object sender, EventArgs e)
        {
            if (_loadingSubBox) return;
            var di = CurrentGridItem();
            if (di == null) return;
            string v = _txtSubContent.Text;
            di.Text = v;
            if (_gridData.CurrentRow != null) _gridData.CurrentRow.Cells[1].Value = v;
            SyncSharedContent(di, v);
            RefreshDataAll();
        }

        /// <summary>
        /// This handler is wired to SelectedIndexChanged; a typed name comes through
        /// _cboShared_Validated once the box is left, never halfway through typing. A row that
        /// takes a name already in use adopts that item's options and text; the other items are
        /// not changed to match it.
        /// </summary>
        private void _cboShared_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_loadingSubBox) return;
            var di = CurrentGridItem();
            if (di == null) return;
            // An emptied name detaches the row: the name is stored and nothing else changes.
            di.SharedName = _cboShared.Text;
            if (!string.IsNullOrEmpty(di.SharedName))
            {
                // With no other item of that name, the row keeps its own options and becomes the
                // first holder of the name.
                var src = FindSharedSource(di);
                if (src != null)
                {
                    string v = src.Text ?? "";
                    // Compared before the copy, so a row with the same text but another type or other
                    // options still has its type cell and panels refreshed.
                    bool same = v == di.Text && di.Type == src.Type && di.SerialType == src.SerialType && di.SerialStep == src.SerialStep
                        && di.SerialChars == src.SerialChars && di.FixedLength == src.FixedLength && di.DateTimeType == src.DateTimeType
                        && di.DateTimeFormat == src.DateTimeFormat && di.DateTimeOffset == src.DateTimeOffset && di.DatabaseField == src.DatabaseField;
                    CopySharedFields(di, src);
                    if (!same)
                    {
                        di.Text = v;
                        if (_gridData.CurrentRow != null)
                        {
                            _gridData.CurrentRow.Cells[0].Value = TypeName(di.Type);
                            _gridData.CurrentRow.Cells[1].Value = v;
                        }
                        _loadingSubBox = true;
                        try
                        {
                            _txtSubContent.Text = v;
                            // The source combo's change handler would save the panels' old options
                            // over the copied ones; LoadOptionsFromSelected lowers this guard again.
                            _loadingOptions = true;
                            _cboSource.SelectedIndex = Math.Min(3, Math.Max(0, di.Type));
                            LoadOptionsFromSelected();
                        }
                        finally { _loadingSubBox = false; }
                        // Pushes the adopted text and options on to any other grid rows with the
                        // same name.
                        SyncSharedContent(di, v);
                        RefreshDataAll();
                    }
                }
            }
        }

        /// <summary>键入的共享名称在离开输入框时才生效，名称未变则不再同步。</summary>
        private void _cboShared_Validated(object sender, EventArgs e)
        {
            var di = CurrentGridItem();
            if (di != null && di.SharedName != _cboShared.Text) _cboShared_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Other rows in the grid are searched before the other objects in the document, and the
        /// first item with the same name wins. Returns null when no other item carries that name.
        /// The edited object itself is skipped there: its items are the rows, held as copies.
        /// </summary>
        private LabelDataItem FindSharedSource(LabelDataItem cur)
        {
            // Example: rows A and B and another object's item C are all named "p". For row B the
            // search returns A, and C is reached only when no other row has the name.
            foreach (DataGridViewRow r in _gridData.Rows)
            {
                var o = r.Tag as LabelDataItem;
                if (o != null && !ReferenceEquals(o, cur) && o.SharedName == cur.SharedName)
                    return o;
            }
            if (_doc != null && _doc.Objects != null)
            {
                foreach (var obj in _doc.Objects)
                {
                    if (obj == null || obj.DataItems == null || ReferenceEquals(obj, _obj)) continue;
                    foreach (var o in obj.DataItems)
                    {
                        if (o != null && !ReferenceEquals(o, cur) && o.SharedName == cur.SharedName)
                            return o;
                    }
                }
            }
            return null;
        }

        /// <summary>刷新共享名称下拉（含文档其它对象已用过的名称）。</summary>
        private void RefreshSharedCombo()
        {
            // The SortedSet drops duplicate names and keeps the list sorted.
            if (_cboShared == null) return;
            string txt = _cboShared.Text;
            var set = new System.Collections.Generic.SortedSet<string>();
            foreach (DataGridViewRow r in _gridData.Rows)
            {
                var di = r.Tag as LabelDataItem;
                string s = di == null ? "" : (di.SharedName ?? "");
                if (!string.IsNullOrEmpty(s)) set.Add(s);
            }
            // Unlike FindSharedSource, this also reads the edited object's own stored items, not
            // just the grid rows.
            if (_doc != null && _doc.Objects != null)
                foreach (var obj in _doc.Objects)
                {
                    if (obj == null || obj.DataItems == null) continue;
                    foreach (var di in obj.DataItems)
                        if (di != null && !string.IsNullOrEmpty(di.SharedName)) set.Add(di.SharedName);
                }
            // Clearing the items can change the combo text, so the typed text is saved first and
            // put back afterwards. Putting back a listed name selects it, which runs
            // _cboShared_SelectedIndexChanged for the current row.
            _cboShared.Items.Clear();
            foreach (var s in set) _cboShared.Items.Add(s);
            _cboShared.Text = txt;
        }

        /// <summary>"全部数据"只读显示：把各子行内容按顺序拼接。</summary>
        private void RefreshDataAll()
        {
            // Reads the cells, not the items, so it follows a content cell as soon as its value is
            // set. Texts are joined with no separator, e.g. rows "12" and "AB" give "12AB"; with
            // no rows the box becomes empty.
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < _gridData.Rows.Count; i++)
            {
                var v = _gridData.Rows[i].Cells[1].Value;
                sb.Append(v == null ? "" : Convert.ToString(v));
            }
            _txtDataAll.Text = sb.ToString();
        }

        // 刷新"全部数据"显示
        private void RefreshDataList() { RefreshDataAll(); }

        /// <summary>
        /// The new item takes the type shown in the source combo and the default text. Moving the
        /// current cell to its content cell selects the new row.
        /// </summary>
        private void _btnDataAdd_Click(object sender, EventArgs e)
        {
            var di = new LabelDataItem();
            // No selection (-1) becomes the constant type 0.
            di.Type = Math.Max(0, _cboSource.SelectedIndex);
            di.Text = "12345678";
            int idx = _gridData.Rows.Add();
            var row = _gridData.Rows[idx];
            row.Cells[0].Value = TypeName(di.Type);
            row.Cells[1].Value = di.Text;
            row.Tag = di;
            _gridData.CurrentCell = row.Cells[1];
            SyncSubContentBox();
            RefreshDataAll();
        }

        /// <summary>
        /// The removed row's item is dropped with it. The shared-name list is rebuilt because that
        /// name may no longer be in use.
        /// </summary>
        private void _btnDataDel_Click(object sender, EventArgs e)
        {
            if (_gridData.CurrentRow == null) return;
            int i = _gridData.CurrentRow.Index;
            _gridData.Rows.RemoveAt(i);
            RefreshDataList();
            RefreshSharedCombo();
        }

        /// <summary>
        /// The same row object is reinserted one place higher and keeps its Tag item. Moving the
        /// current cell with it keeps the selection on that row, and the joined text is rebuilt
        /// because row order is join order.
        /// </summary>
        private void _btnDataUp_Click(object sender, EventArgs e)
        {
            if (_gridData.CurrentRow == null) return;
            int i = _gridData.CurrentRow.Index;
            // The first row cannot move up.
            if (i <= 0) return;
            var row = _gridData.Rows[i];
            _gridData.Rows.RemoveAt(i);
            _gridData.Rows.Insert(i - 1, row);
            _gridData.CurrentCell = _gridData.Rows[i - 1].Cells[1];
            RefreshDataList();
        }

        /// <summary>
        /// Mirror of moving up; the last row cannot move down.
        /// </summary>
        private void _btnDataDown_Click(object sender, EventArgs e)
        {
            if (_gridData.CurrentRow == null) return;
            int i = _gridData.CurrentRow.Index;
            if (i >= _gridData.Rows.Count - 1) return;
            var row = _gridData.Rows[i];
            _gridData.Rows.RemoveAt(i);
            _gridData.Rows.Insert(i + 1, row);
            _gridData.CurrentCell = _gridData.Rows[i + 1].Cells[1];
            RefreshDataList();
        }

        /// <summary>
        /// The dialog opens at the current colour; Cancel leaves _colorArgb unchanged.
        /// </summary>
        private void _btnColor_Click(object sender, EventArgs e)
        {
            var cd = new ColorDialog { Color = Color.FromArgb(_colorArgb) };
            if (cd.ShowDialog(this) == DialogResult.OK) _colorArgb = cd.Color.ToArgb();
        }

        private void _cboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshTypeUI();
        }

        /// <summary>
        /// Runs before the form closes with the button's DialogResult.OK. ApplyTo writes straight
        /// into _obj, the same instance the caller passed in.
        /// </summary>
        private void _btnOk_Click(object sender, EventArgs e)
        {
            ApplyTo(_obj);
        }

        /// <summary>
        /// Index 1 is circular and 2 arc text. The radius is enabled for both, the arc angle only
        /// for arc, and plain and paragraph text disable both.
        /// </summary>
        private void RefreshTypeUI()
        {
            int t = _cboType.SelectedIndex;
            bool circle = t == 1, arc = t == 2;
            _udRoundRadius.Enabled = circle || arc;
            _udArc.Enabled = arc;
        }

        /// <summary>
        /// The format and field lists are filled before the first row is made current and its
        /// options are loaded. The shared combo is filled only after the rows exist.
        /// </summary>
        private void LoadValues()
        {
            // If listing the installed fonts fails, the list starts empty; the stored font is
            // added further down either way.
            try { foreach (FontFamily f in FontFamily.Families) _cboFont.Items.Add(f.Name); }
            catch { }

            _txtContent.Text = _obj.Text ?? "";

            InitDataGrid();
            _gridData.Rows.Clear();
            if (_obj.DataItems != null && _obj.DataItems.Count > 0)
            {
                foreach (var di in _obj.DataItems)
                {
                    // Null entries are skipped, so the grid can have fewer rows than DataItems.
                    if (di == null) continue;
                    int idx = _gridData.Rows.Add();
                    _gridData.Rows[idx].Cells[0].Value = TypeName(di.Type);
                    _gridData.Rows[idx].Cells[1].Value = di.Text ?? "";
                    // A copy, so edits reach the object only through ApplyTo on OK.
                    _gridData.Rows[idx].Tag = di.Clone();
                }
            }
            // An object with no items gets one constant row with the default text, so the grid is
            // never empty after loading.
            if (_gridData.Rows.Count == 0)
            {
                var di0 = new LabelDataItem { Type = 0, Text = "12345678" };
                int idx = _gridData.Rows.Add();
                _gridData.Rows[idx].Cells[0].Value = TypeName(di0.Type);
                _gridData.Rows[idx].Cells[1].Value = di0.Text;
                _gridData.Rows[idx].Tag = di0;
                // The default row is written back to _obj at once, so it stays on the object even
                // if the dialog is cancelled (as a copy, so edits to the row do not).
                _obj.DataItems = new List<LabelDataItem> { di0.Clone() };
            }

            // 序列/日期时间/数据库选项：日期/时间格式 + 偏移，数据库字段可编辑
            foreach (var f in _dateTimeFormats) _cboDateTimeType.Items.Add(f);
            // Field names come from the document's DatabaseFields when it has any, otherwise from
            // the column names of DbTable. Empty names are skipped, and with no document the list
            // stays empty.
            if (_doc != null)
            {
                if (_doc.DatabaseFields != null && _doc.DatabaseFields.Length > 0)
                {
                    foreach (var f in _doc.DatabaseFields) if (!string.IsNullOrEmpty(f)) _cboDbField.Items.Add(f);
                }
                else if (_doc.DbTable != null)
                {
                    for (int fi = 0; fi < _doc.DbTable.Columns.Count; fi++)
                    {
                        string cname = _doc.DbTable.Columns[fi].ColumnName;
                        if (!string.IsNullOrEmpty(cname)) _cboDbField.Items.Add(cname);
                    }
                }
            }
            // Making the first content cell current selects the first row; its options are then
            // loaded explicitly.
            if (_gridData.Rows.Count > 0) { _gridData.CurrentCell = _gridData.Rows[0].Cells[1]; LoadOptionsFromSelected(); }
            SyncSubContentBox();
            RefreshSharedCombo();

            RefreshDataAll();

            // A stored font that is not installed is listed too, so the list can show it and OK keeps it.
            if (!_cboFont.Items.Contains(_obj.FontName ?? "黑体")) _cboFont.Items.Add(_obj.FontName ?? "黑体");
            _cboFont.Text = _obj.FontName ?? "黑体";
            // Values are clamped to each control's Minimum..Maximum because NumericUpDown throws
            // on values outside that range, e.g. a FontSize of 2 shows as 4.
            _udFontSize.Value = (decimal)Math.Min(300, Math.Max(4, _obj.FontSize));
            // A zero or negative zoom shows as 1.
            _udHZoom.Value = (decimal)Math.Min(100, Math.Max(0.1f, _obj.CharHZoom > 0 ? _obj.CharHZoom : 1f));
            _chkBold.Checked = _obj.FontBold;
            _chkItalic.Checked = _obj.FontItalic;
            _chkUnderline.Checked = _obj.FontUnderline;
            _chkBlackBack.Checked = _obj.FontBlackBack;
            _chkOutline.Checked = _obj.TextOutline;
            _colorArgb = _obj.TextColorArgb;

            // 方向：0/90/180/270
            int rot = (_obj.Rotation % 360 + 360) % 360;
            _cboRotate.SelectedIndex = rot / 90;
            if (_cboRotate.SelectedIndex > 3) _cboRotate.SelectedIndex = 0;

            _txtTemplate.Text = _obj.TextTemplate ?? "";
            _chkUseTemplate.Checked = _obj.UseTextTemplate;

            // Stored enum values are clamped to the list entries, e.g. a TextAlign of 5 selects
            // the right-hand entry.
            _cboType.SelectedIndex = Math.Min(3, Math.Max(0, _obj.TextType));
            _udWidth.Value = (decimal)Math.Min(500, Math.Max(1, _obj.Width));
            _udLineSpace.Value = (decimal)Math.Min(3, Math.Max(0.5f, _obj.LineSpacing));
            _cboAlignH.SelectedIndex = Math.Min(2, Math.Max(0, (int)_obj.TextAlign));
            _cboAlignV.SelectedIndex = Math.Min(2, Math.Max(0, (int)_obj.TextVAlign));
            _udRoundRadius.Value = (decimal)Math.Max(1, _obj.TextRoundRadius);
            _udArc.Value = (decimal)Math.Max(10, Math.Min(360, _obj.TextArc));
            RefreshTypeUI();

            _chkLocked.Checked = _obj.Locked;
            // The checkbox is the inverse of Enable: checked means the object is not printed.
            _chkNoPrint.Checked = !_obj.Enable;
            _udX.Value = (decimal)_obj.X; _udY.Value = (decimal)_obj.Y;
            _udW.Value = (decimal)_obj.Width; _udH.Value = (decimal)_obj.Height;
        }

        /// <summary>
        /// Writes every tab back into o. Text becomes the joined content, and DataItems become
        /// clones of the row items in row order. DataSource takes the first row's type, or the
        /// source combo's index when there are no rows.
        /// </summary>
        public void ApplyTo(LabelObject o)
        {
            o.Text = _txtDataAll.Text;     // 所有数据顺序拼接

            // 数据列表：拼接只以数据列表内容顺序串接；
            // 选项按每行自己保存的 Type / 序列 / 日期 / 数据库设置
            if (o.DataItems == null) o.DataItems = new List<LabelDataItem>();
            // The existing list instance is cleared and refilled rather than replaced.
            o.DataItems.Clear();
            foreach (DataGridViewRow r in _gridData.Rows)
            {
                var di = r.Tag as LabelDataItem;
                // A row without an item gets a default one.
                if (di == null) di = new LabelDataItem();
                // The cell text is copied into the row's item, so item and cell agree before
                // cloning.
                di.Text = (r.Cells[1].Value ?? "").ToString();
                // Cloning keeps the dialog's row items separate from the object's list, so later
                // edits in the dialog do not reach the object without another ApplyTo.
                o.DataItems.Add(di.Clone());
            }
            o.DataSource = o.DataItems.Count > 0 ? o.DataItems[0].Type : Math.Max(0, _cboSource.SelectedIndex);

            o.FontName = _cboFont.Text;
            o.FontSize = (float)_udFontSize.Value;
            o.CharHZoom = (float)_udHZoom.Value;
            o.FontBold = _chkBold.Checked; o.FontItalic = _chkItalic.Checked; o.FontUnderline = _chkUnderline.Checked;
            o.FontBlackBack = _chkBlackBack.Checked; o.TextOutline = _chkOutline.Checked;
            o.TextColorArgb = _colorArgb;
            // Indices 0..3 map back to 0, 90, 180 and 270 degrees.
            o.Rotation = _cboRotate.SelectedIndex * 90;
            o.UseTextTemplate = _chkUseTemplate.Checked; o.TextTemplate = _txtTemplate.Text;
            o.TextType = _cboType.SelectedIndex;
            o.Width = (double)_udWidth.Value;
            o.LineSpacing = (float)_udLineSpace.Value;
            // Combo indices cast straight to the enums, in the order LoadValues used to select
            // them.
            o.TextAlign = (TextAlign)_cboAlignH.SelectedIndex;
            o.TextVAlign = (TextVAlign)_cboAlignV.SelectedIndex;
            o.TextRoundRadius = (double)_udRoundRadius.Value;
            o.TextArc = (double)_udArc.Value;
            o.Locked = _chkLocked.Checked; o.Enable = !_chkNoPrint.Checked;
            o.X = (double)_udX.Value; o.Y = (double)_udY.Value;
            o.Width = (double)_udW.Value; o.Height = (double)_udH.Value;
        }

        /// <summary>
        /// Disposes the designer container; the base Form disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds all four tabs and the bottom buttons and hooks each change event to its handler.
        /// Several data-tab controls share positions, and RefreshSourceUI picks which ones are
        /// visible. Layout is suspended during setup, and the numeric controls sit inside
        /// BeginInit/EndInit, so their ranges are set before their values.
        /// </summary>
        private void InitializeComponent()
        {
            tabs = new TabControl();
            tabData = new TabPage();
            lblContent = new Label();
            _txtContent = new TextBox();
            _gridData = new DataGridView();
            _btnDataAdd = new Button();
            _btnDataDel = new Button();
            _btnDataUp = new Button();
            _btnDataDown = new Button();
            _lblDataAll = new Label();
            _txtDataAll = new TextBox();
            _lblSubContent = new Label();
            _txtSubContent = new TextBox();
            _lblShared = new Label();
            _cboShared = new ComboBox();
            lblSource = new Label();
            _cboSource = new ComboBox();
            tipData = new Label();
            _lblSerialType = new Label();
            _cboSerialType = new ComboBox();
            _lblSerialStep = new Label();
            _udSerialStep = new NumericUpDown();
            _lblSerialChars = new Label();
            _txtSerialChars = new TextBox();
            _chkFixedLen = new CheckBox();
            _lblDateTimeType = new Label();
            _cboDateTimeType = new ComboBox();
            _lblDtOffset = new Label();
            _udDtOffset = new NumericUpDown();
            _lblDbField = new Label();
            _cboDbField = new ComboBox();
            tabFont = new TabPage();
            lblFont = new Label();
            _cboFont = new ComboBox();
            lblFontSize = new Label();
            _udFontSize = new NumericUpDown();
            lblHZoom = new Label();
            _udHZoom = new NumericUpDown();
            _chkBold = new CheckBox();
            _chkItalic = new CheckBox();
            _chkUnderline = new CheckBox();
            _chkBlackBack = new CheckBox();
            _chkOutline = new CheckBox();
            lblColor = new Label();
            _btnColor = new Button();
            lblRotate = new Label();
            _cboRotate = new ComboBox();
            lblTemplate = new Label();
            _chkUseTemplate = new CheckBox();
            _txtTemplate = new TextBox();
            tabFormat = new TabPage();
            lblType = new Label();
            _cboType = new ComboBox();
            lblWidth = new Label();
            _udWidth = new NumericUpDown();
            lblLineSpace = new Label();
            _udLineSpace = new NumericUpDown();
            lblAlignH = new Label();
            _cboAlignH = new ComboBox();
            lblAlignV = new Label();
            _cboAlignV = new ComboBox();
            lblRoundRadius = new Label();
            _udRoundRadius = new NumericUpDown();
            lblArc = new Label();
            _udArc = new NumericUpDown();
            tipFormat = new Label();
            tabAdvanced = new TabPage();
            lblOther = new Label();
            _chkLocked = new CheckBox();
            _chkNoPrint = new CheckBox();
            lblPos = new Label();
            lblX = new Label();
            _udX = new NumericUpDown();
            lblY = new Label();
            _udY = new NumericUpDown();
            lblW = new Label();
            _udW = new NumericUpDown();
            lblH = new Label();
            _udH = new NumericUpDown();
            bottom = new Panel();
            btnCancel = new Button();
            btnOk = new Button();
            tabs.SuspendLayout();
            tabData.SuspendLayout();
            ((ISupportInitialize)_gridData).BeginInit();
            ((ISupportInitialize)_udSerialStep).BeginInit();
            ((ISupportInitialize)_udDtOffset).BeginInit();
            tabFont.SuspendLayout();
            ((ISupportInitialize)_udFontSize).BeginInit();
            ((ISupportInitialize)_udHZoom).BeginInit();
            tabFormat.SuspendLayout();
            ((ISupportInitialize)_udWidth).BeginInit();
            ((ISupportInitialize)_udLineSpace).BeginInit();
            ((ISupportInitialize)_udRoundRadius).BeginInit();
            ((ISupportInitialize)_udArc).BeginInit();
            tabAdvanced.SuspendLayout();
            ((ISupportInitialize)_udX).BeginInit();
            ((ISupportInitialize)_udY).BeginInit();
            ((ISupportInitialize)_udW).BeginInit();
            ((ISupportInitialize)_udH).BeginInit();
            bottom.SuspendLayout();
            SuspendLayout();

            // tabs
            tabs.Controls.Add(tabData);
            tabs.Controls.Add(tabFont);
            tabs.Controls.Add(tabFormat);
            tabs.Controls.Add(tabAdvanced);
            tabs.Dock = DockStyle.Fill;
            tabs.Location = new Point(0, 0);
            tabs.Name = "tabs";
            tabs.SelectedIndex = 0;
            tabs.Size = new Size(620, 600);
            tabs.TabIndex = 0;

            // ---------- 数据页 ----------
            tabData.Controls.Add(lblContent);
            tabData.Controls.Add(_txtContent);
            tabData.Controls.Add(_gridData);
            tabData.Controls.Add(_btnDataAdd);
            tabData.Controls.Add(_btnDataDel);
            tabData.Controls.Add(_btnDataUp);
            tabData.Controls.Add(_btnDataDown);
            tabData.Controls.Add(_lblDataAll);
            tabData.Controls.Add(_txtDataAll);
            tabData.Controls.Add(_lblSubContent);
            tabData.Controls.Add(_txtSubContent);
            tabData.Controls.Add(_lblShared);
            tabData.Controls.Add(_cboShared);
            tabData.Controls.Add(lblSource);
            tabData.Controls.Add(_cboSource);
            tabData.Controls.Add(tipData);
            tabData.Controls.Add(_lblSerialType);
            tabData.Controls.Add(_cboSerialType);
            tabData.Controls.Add(_lblSerialStep);
            tabData.Controls.Add(_udSerialStep);
            tabData.Controls.Add(_lblSerialChars);
            tabData.Controls.Add(_txtSerialChars);
            tabData.Controls.Add(_chkFixedLen);
            tabData.Controls.Add(_lblDateTimeType);
            tabData.Controls.Add(_cboDateTimeType);
            tabData.Controls.Add(_lblDtOffset);
            tabData.Controls.Add(_udDtOffset);
            tabData.Controls.Add(_lblDbField);
            tabData.Controls.Add(_cboDbField);
            tabData.Location = new Point(4, 22);
            tabData.Name = "tabData";
            tabData.Padding = new Padding(3);
            tabData.Size = new Size(612, 574);
            tabData.TabIndex = 0;
            tabData.Text = "数据";
            tabData.UseVisualStyleBackColor = true;

            lblContent.Location = new Point(30, 400); lblContent.Name = "lblContent"; lblContent.Size = new Size(100, 20);
            lblContent.TabIndex = 0; lblContent.Text = "文字内容："; lblContent.TextAlign = ContentAlignment.MiddleRight;
            lblContent.Visible = false;

            _txtContent.Location = new Point(130, 397); _txtContent.Multiline = true; _txtContent.Name = "_txtContent";
            _txtContent.ScrollBars = ScrollBars.Vertical; _txtContent.Size = new Size(440, 100); _txtContent.TabIndex = 1;
            _txtContent.Visible = false;

            _gridData.AllowUserToAddRows = false;
            _gridData.AllowUserToDeleteRows = false;
            _gridData.ColumnHeadersHeight = 24;
            _gridData.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            _gridData.EditMode = DataGridViewEditMode.EditOnEnter;
            _gridData.Location = new Point(130, 41);
            _gridData.Name = "_gridData";
            _gridData.RowHeadersVisible = false;
            _gridData.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _gridData.Size = new Size(350, 150);
            _gridData.TabIndex = 40;
            _gridData.CellBeginEdit += _gridData_CellBeginEdit;
            _gridData.CellEndEdit += _gridData_CellEndEdit;
            _gridData.SelectionChanged += _gridData_SelectionChanged;

            _btnDataAdd.Location = new Point(490, 41); _btnDataAdd.Name = "_btnDataAdd"; _btnDataAdd.Size = new Size(80, 26);
            _btnDataAdd.TabIndex = 41; _btnDataAdd.Text = "添加"; _btnDataAdd.UseVisualStyleBackColor = true;
            _btnDataAdd.Click += _btnDataAdd_Click;

            _btnDataDel.Location = new Point(490, 101); _btnDataDel.Name = "_btnDataDel"; _btnDataDel.Size = new Size(80, 26);
            _btnDataDel.TabIndex = 43; _btnDataDel.Text = "删除"; _btnDataDel.UseVisualStyleBackColor = true;
            _btnDataDel.Click += _btnDataDel_Click;

            _btnDataUp.Location = new Point(490, 131); _btnDataUp.Name = "_btnDataUp"; _btnDataUp.Size = new Size(80, 26);
            _btnDataUp.TabIndex = 44; _btnDataUp.Text = "上移"; _btnDataUp.UseVisualStyleBackColor = true;
            _btnDataUp.Click += _btnDataUp_Click;

            _btnDataDown.Location = new Point(490, 161); _btnDataDown.Name = "_btnDataDown"; _btnDataDown.Size = new Size(80, 26);
            _btnDataDown.TabIndex = 45; _btnDataDown.Text = "下移"; _btnDataDown.UseVisualStyleBackColor = true;
            _btnDataDown.Click += _btnDataDown_Click;

            _lblDataAll.Location = new Point(30, 259); _lblDataAll.Name = "_lblDataAll"; _lblDataAll.Size = new Size(100, 20);
            _lblDataAll.TabIndex = 46; _lblDataAll.Text = "全部数据："; _lblDataAll.TextAlign = ContentAlignment.MiddleRight;

            _txtDataAll.BackColor = SystemColors.ControlLight;
            _txtDataAll.Location = new Point(130, 256); _txtDataAll.Multiline = true; _txtDataAll.Name = "_txtDataAll";
            _txtDataAll.ReadOnly = true; _txtDataAll.Size = new Size(440, 50); _txtDataAll.TabIndex = 47;

            _lblSubContent.Location = new Point(30, 199); _lblSubContent.Name = "_lblSubContent"; _lblSubContent.Size = new Size(100, 20);
            _lblSubContent.TabIndex = 46; _lblSubContent.Text = "内容："; _lblSubContent.TextAlign = ContentAlignment.MiddleRight;

            _txtSubContent.Location = new Point(130, 196); _txtSubContent.Name = "_txtSubContent"; _txtSubContent.Size = new Size(440, 21);
            _txtSubContent.TabIndex = 46;
            _txtSubContent.TextChanged += _txtSubContent_TextChanged;

            _lblShared.Location = new Point(30, 229); _lblShared.Name = "_lblShared"; _lblShared.Size = new Size(100, 20);
            _lblShared.TabIndex = 46; _lblShared.Text = "共享名称："; _lblShared.TextAlign = ContentAlignment.MiddleRight;

            _cboShared.Location = new Point(130, 226); _cboShared.Name = "_cboShared"; _cboShared.Size = new Size(440, 20);
            _cboShared.TabIndex = 46;
            _cboShared.SelectedIndexChanged += _cboShared_SelectedIndexChanged;
            _cboShared.Validated += _cboShared_Validated;

            lblSource.Location = new Point(30, 5); lblSource.Name = "lblSource"; lblSource.Size = new Size(100, 20);
            lblSource.TabIndex = 2; lblSource.Text = "数据源："; lblSource.TextAlign = ContentAlignment.MiddleRight;

            _cboSource.DropDownStyle = ComboBoxStyle.DropDownList;
            _cboSource.Items.AddRange(new object[] { "常量", "流水号", "日期/时间", "数据库" });
            _cboSource.Location = new Point(130, 6); _cboSource.Name = "_cboSource"; _cboSource.Size = new Size(200, 20);
            _cboSource.TabIndex = 3;
            _cboSource.SelectedIndexChanged += _cboSource_SelectedIndexChanged;

            tipData.ForeColor = Color.Gray;
            tipData.Location = new Point(30, 420); tipData.Name = "tipData"; tipData.Size = new Size(540, 28); tipData.TabIndex = 4;
            tipData.Text = "数据源：固定=输入内容；流水号=按序号递增；日期/时间=自动取值；数据库=取当前记录字段。";

            _lblSerialType.Location = new Point(30, 312); _lblSerialType.Name = "_lblSerialType"; _lblSerialType.Size = new Size(100, 20);
            _lblSerialType.TabIndex = 5; _lblSerialType.Text = "流水号进制："; _lblSerialType.TextAlign = ContentAlignment.MiddleRight;

            _cboSerialType.DropDownStyle = ComboBoxStyle.DropDownList;
            _cboSerialType.Items.AddRange(new object[] { "数字(0-9)", "字母(A-Z)", "36进制", "16进制", "自定义字符集" });
            _cboSerialType.Location = new Point(130, 309); _cboSerialType.Name = "_cboSerialType"; _cboSerialType.Size = new Size(200, 20);
            _cboSerialType.TabIndex = 6;
            _cboSerialType.SelectedIndexChanged += _cboSerialType_SelectedIndexChanged;

            _lblSerialStep.Location = new Point(30, 342); _lblSerialStep.Name = "_lblSerialStep"; _lblSerialStep.Size = new Size(100, 20);
            _lblSerialStep.TabIndex = 7; _lblSerialStep.Text = "步进："; _lblSerialStep.TextAlign = ContentAlignment.MiddleRight;

            _udSerialStep.Location = new Point(130, 339);
            _udSerialStep.Maximum = 1000m; _udSerialStep.Minimum = 1m;
            _udSerialStep.Name = "_udSerialStep"; _udSerialStep.Size = new Size(200, 21); _udSerialStep.TabIndex = 8;
            _udSerialStep.Value = 1m;
            _udSerialStep.ValueChanged += _subOption_Changed;

            _lblSerialChars.Location = new Point(30, 372); _lblSerialChars.Name = "_lblSerialChars"; _lblSerialChars.Size = new Size(100, 20);
            _lblSerialChars.TabIndex = 9; _lblSerialChars.Text = "字符集："; _lblSerialChars.TextAlign = ContentAlignment.MiddleRight;

            _txtSerialChars.Location = new Point(130, 369); _txtSerialChars.Name = "_txtSerialChars"; _txtSerialChars.Size = new Size(440, 21);
            _txtSerialChars.TabIndex = 10;
            _txtSerialChars.TextChanged += _subOption_Changed;

            _chkFixedLen.AutoSize = true;
            _chkFixedLen.Location = new Point(130, 397); _chkFixedLen.Name = "_chkFixedLen"; _chkFixedLen.Size = new Size(156, 16);
            _chkFixedLen.TabIndex = 11; _chkFixedLen.Text = "固定长度（不足补前缀）";
            _chkFixedLen.CheckedChanged += _subOption_Changed;

            _lblDateTimeType.Location = new Point(30, 312); _lblDateTimeType.Name = "_lblDateTimeType"; _lblDateTimeType.Size = new Size(100, 20);
            _lblDateTimeType.TabIndex = 5; _lblDateTimeType.Text = "日期格式："; _lblDateTimeType.TextAlign = ContentAlignment.MiddleRight;

            _cboDateTimeType.Location = new Point(130, 309); _cboDateTimeType.Name = "_cboDateTimeType"; _cboDateTimeType.Size = new Size(300, 20);
            _cboDateTimeType.TabIndex = 6;
            _cboDateTimeType.SelectedIndexChanged += _subOption_Changed;
            _cboDateTimeType.TextUpdate += _subOption_Changed;

            _lblDtOffset.Location = new Point(30, 342); _lblDtOffset.Name = "_lblDtOffset"; _lblDtOffset.Size = new Size(100, 20);
            _lblDtOffset.TabIndex = 7; _lblDtOffset.Text = "偏移(天)："; _lblDtOffset.TextAlign = ContentAlignment.MiddleRight;

            _udDtOffset.Location = new Point(130, 339);
            _udDtOffset.Maximum = 10000m; _udDtOffset.Minimum = -10000m;
            _udDtOffset.Name = "_udDtOffset"; _udDtOffset.Size = new Size(200, 21); _udDtOffset.TabIndex = 8;
            _udDtOffset.ValueChanged += _subOption_Changed;

            _lblDbField.Location = new Point(30, 312); _lblDbField.Name = "_lblDbField"; _lblDbField.Size = new Size(100, 20);
            _lblDbField.TabIndex = 5; _lblDbField.Text = "数据库字段："; _lblDbField.TextAlign = ContentAlignment.MiddleRight;

            _cboDbField.Location = new Point(130, 309); _cboDbField.Name = "_cboDbField"; _cboDbField.Size = new Size(300, 20);
            _cboDbField.TabIndex = 6;
            _cboDbField.SelectedIndexChanged += _subOption_Changed;
            _cboDbField.TextUpdate += _subOption_Changed;

            // ---------- 字体页 ----------
            tabFont.Controls.Add(lblFont);
            tabFont.Controls.Add(_cboFont);
            tabFont.Controls.Add(lblFontSize);
            tabFont.Controls.Add(_udFontSize);
            tabFont.Controls.Add(lblHZoom);
            tabFont.Controls.Add(_udHZoom);
            tabFont.Controls.Add(_chkBold);
            tabFont.Controls.Add(_chkItalic);
            tabFont.Controls.Add(_chkUnderline);
            tabFont.Controls.Add(_chkBlackBack);
            tabFont.Controls.Add(_chkOutline);
            tabFont.Controls.Add(lblColor);
            tabFont.Controls.Add(_btnColor);
            tabFont.Controls.Add(lblRotate);
            tabFont.Controls.Add(_cboRotate);
            tabFont.Controls.Add(lblTemplate);
            tabFont.Controls.Add(_chkUseTemplate);
            tabFont.Controls.Add(_txtTemplate);
            tabFont.Location = new Point(4, 22);
            tabFont.Name = "tabFont";
            tabFont.Padding = new Padding(3);
            tabFont.Size = new Size(612, 574);
            tabFont.TabIndex = 1;
            tabFont.Text = "字体";
            tabFont.UseVisualStyleBackColor = true;

            lblFont.Location = new Point(30, 19); lblFont.Name = "lblFont"; lblFont.Size = new Size(100, 20);
            lblFont.TabIndex = 0; lblFont.Text = "字体："; lblFont.TextAlign = ContentAlignment.MiddleRight;

            _cboFont.DropDownStyle = ComboBoxStyle.DropDownList;
            _cboFont.Location = new Point(130, 16); _cboFont.Name = "_cboFont"; _cboFont.Size = new Size(220, 20); _cboFont.TabIndex = 1;

            lblFontSize.Location = new Point(30, 45); lblFontSize.Name = "lblFontSize"; lblFontSize.Size = new Size(100, 20);
            lblFontSize.TabIndex = 2; lblFontSize.Text = "字号(pt)："; lblFontSize.TextAlign = ContentAlignment.MiddleRight;

            _udFontSize.DecimalPlaces = 1; _udFontSize.Increment = 0.1m;
            _udFontSize.Location = new Point(130, 42);
            _udFontSize.Maximum = 300m; _udFontSize.Minimum = 4m;
            _udFontSize.Name = "_udFontSize"; _udFontSize.Size = new Size(100, 21); _udFontSize.TabIndex = 3;
            _udFontSize.Value = 9m;

            lblHZoom.Location = new Point(232, 45); lblHZoom.Name = "lblHZoom"; lblHZoom.Size = new Size(110, 20);
            lblHZoom.TabIndex = 4; lblHZoom.Text = "横向缩放："; lblHZoom.TextAlign = ContentAlignment.MiddleRight;

            _udHZoom.DecimalPlaces = 2; _udHZoom.Increment = 0.1m;
            _udHZoom.Location = new Point(350, 42);
            _udHZoom.Maximum = 100m; _udHZoom.Minimum = 0.1m;
            _udHZoom.Name = "_udHZoom"; _udHZoom.Size = new Size(100, 21); _udHZoom.TabIndex = 5;
            _udHZoom.Value = 1.00m;

            _chkBold.Location = new Point(130, 74); _chkBold.Name = "_chkBold"; _chkBold.Size = new Size(80, 24);
            _chkBold.TabIndex = 4; _chkBold.Text = "粗体"; _chkBold.UseVisualStyleBackColor = true;

            _chkItalic.Location = new Point(240, 74); _chkItalic.Name = "_chkItalic"; _chkItalic.Size = new Size(80, 24);
            _chkItalic.TabIndex = 5; _chkItalic.Text = "斜体"; _chkItalic.UseVisualStyleBackColor = true;

            _chkUnderline.Location = new Point(330, 74); _chkUnderline.Name = "_chkUnderline"; _chkUnderline.Size = new Size(90, 24);
            _chkUnderline.TabIndex = 6; _chkUnderline.Text = "下划线"; _chkUnderline.UseVisualStyleBackColor = true;

            _chkBlackBack.Location = new Point(130, 95); _chkBlackBack.Name = "_chkBlackBack"; _chkBlackBack.Size = new Size(100, 24);
            _chkBlackBack.TabIndex = 7; _chkBlackBack.Text = "黑底白字"; _chkBlackBack.UseVisualStyleBackColor = true;

            _chkOutline.Location = new Point(240, 95); _chkOutline.Name = "_chkOutline"; _chkOutline.Size = new Size(100, 24);
            _chkOutline.TabIndex = 8; _chkOutline.Text = "文字轮廓"; _chkOutline.UseVisualStyleBackColor = true;

            lblColor.Location = new Point(30, 123); lblColor.Name = "lblColor"; lblColor.Size = new Size(100, 20);
            lblColor.TabIndex = 9; lblColor.Text = "颜色："; lblColor.TextAlign = ContentAlignment.MiddleRight;

            _btnColor.Location = new Point(130, 122); _btnColor.Name = "_btnColor"; _btnColor.Size = new Size(120, 26);
            _btnColor.TabIndex = 10; _btnColor.Text = "选择颜色..."; _btnColor.UseVisualStyleBackColor = true;
            _btnColor.Click += _btnColor_Click;

            lblRotate.Location = new Point(30, 154); lblRotate.Name = "lblRotate"; lblRotate.Size = new Size(100, 20);
            lblRotate.TabIndex = 11; lblRotate.Text = "方向："; lblRotate.TextAlign = ContentAlignment.MiddleRight;

            _cboRotate.DropDownStyle = ComboBoxStyle.DropDownList;
            _cboRotate.Items.AddRange(new object[] { "0°", "90°", "180°", "270°" });
            _cboRotate.Location = new Point(130, 153); _cboRotate.Name = "_cboRotate"; _cboRotate.Size = new Size(120, 20);
            _cboRotate.TabIndex = 12;

            lblTemplate.Location = new Point(30, 196); lblTemplate.Name = "lblTemplate"; lblTemplate.Size = new Size(100, 20);
            lblTemplate.TabIndex = 13; lblTemplate.Text = "模板："; lblTemplate.TextAlign = ContentAlignment.MiddleRight;

            _chkUseTemplate.AutoSize = true;
            _chkUseTemplate.Checked = true;
            _chkUseTemplate.CheckState = CheckState.Checked;
            _chkUseTemplate.Location = new Point(130, 174); _chkUseTemplate.Name = "_chkUseTemplate"; _chkUseTemplate.Size = new Size(96, 16);
            _chkUseTemplate.TabIndex = 12; _chkUseTemplate.Text = "启用文字模板"; _chkUseTemplate.UseVisualStyleBackColor = true;

            _txtTemplate.Location = new Point(130, 193); _txtTemplate.Name = "_txtTemplate"; _txtTemplate.Size = new Size(440, 21);
            _txtTemplate.TabIndex = 14;

            // ---------- 格式页 ----------
            tabFormat.Controls.Add(lblType);
            tabFormat.Controls.Add(_cboType);
            tabFormat.Controls.Add(lblWidth);
            tabFormat.Controls.Add(_udWidth);
            tabFormat.Controls.Add(lblLineSpace);
            tabFormat.Controls.Add(_udLineSpace);
            tabFormat.Controls.Add(lblAlignH);
            tabFormat.Controls.Add(_cboAlignH);
            tabFormat.Controls.Add(lblAlignV);
            tabFormat.Controls.Add(_cboAlignV);
            tabFormat.Controls.Add(lblRoundRadius);
            tabFormat.Controls.Add(_udRoundRadius);
            tabFormat.Controls.Add(lblArc);
            tabFormat.Controls.Add(_udArc);
            tabFormat.Controls.Add(tipFormat);
            tabFormat.Location = new Point(4, 22);
            tabFormat.Name = "tabFormat";
            tabFormat.Padding = new Padding(3);
            tabFormat.Size = new Size(612, 574);
            tabFormat.TabIndex = 2;
            tabFormat.Text = "格式";
            tabFormat.UseVisualStyleBackColor = true;

            lblType.Location = new Point(30, 19); lblType.Name = "lblType"; lblType.Size = new Size(100, 20);
            lblType.TabIndex = 0; lblType.Text = "类型："; lblType.TextAlign = ContentAlignment.MiddleRight;

            _cboType.DropDownStyle = ComboBoxStyle.DropDownList;
            _cboType.Items.AddRange(new object[] { "普通文字", "圆形字", "弧形字", "段落" });
            _cboType.Location = new Point(130, 16); _cboType.Name = "_cboType"; _cboType.Size = new Size(200, 20);
            _cboType.TabIndex = 1;
            _cboType.SelectedIndexChanged += _cboType_SelectedIndexChanged;

            lblWidth.Location = new Point(30, 53); lblWidth.Name = "lblWidth"; lblWidth.Size = new Size(100, 20);
            lblWidth.TabIndex = 2; lblWidth.Text = "宽度(mm)："; lblWidth.TextAlign = ContentAlignment.MiddleRight;

            _udWidth.Location = new Point(130, 50);
            _udWidth.Maximum = 500m; _udWidth.Minimum = 1m;
            _udWidth.Name = "_udWidth"; _udWidth.Size = new Size(120, 21); _udWidth.TabIndex = 3;
            _udWidth.Value = 50m;

            lblLineSpace.Location = new Point(30, 87); lblLineSpace.Name = "lblLineSpace"; lblLineSpace.Size = new Size(100, 20);
            lblLineSpace.TabIndex = 4; lblLineSpace.Text = "行距(倍)："; lblLineSpace.TextAlign = ContentAlignment.MiddleRight;

            _udLineSpace.DecimalPlaces = 1; _udLineSpace.Increment = 0.1m;
            _udLineSpace.Location = new Point(130, 84);
            _udLineSpace.Maximum = 3m; _udLineSpace.Minimum = 0.5m;
            _udLineSpace.Name = "_udLineSpace"; _udLineSpace.Size = new Size(120, 21); _udLineSpace.TabIndex = 5;
            _udLineSpace.Value = 1m;

            lblAlignH.Location = new Point(30, 121); lblAlignH.Name = "lblAlignH"; lblAlignH.Size = new Size(100, 20);
            lblAlignH.TabIndex = 6; lblAlignH.Text = "水平对齐："; lblAlignH.TextAlign = ContentAlignment.MiddleRight;

            _cboAlignH.DropDownStyle = ComboBoxStyle.DropDownList;
            _cboAlignH.Items.AddRange(new object[] { "左对齐", "居中", "右对齐" });
            _cboAlignH.Location = new Point(130, 118); _cboAlignH.Name = "_cboAlignH"; _cboAlignH.Size = new Size(120, 20);
            _cboAlignH.TabIndex = 7;

            lblAlignV.Location = new Point(270, 121); lblAlignV.Name = "lblAlignV"; lblAlignV.Size = new Size(100, 20);
            lblAlignV.TabIndex = 8; lblAlignV.Text = "垂直对齐："; lblAlignV.TextAlign = ContentAlignment.MiddleRight;

            _cboAlignV.DropDownStyle = ComboBoxStyle.DropDownList;
            _cboAlignV.Items.AddRange(new object[] { "顶端", "居中", "底端" });
            _cboAlignV.Location = new Point(376, 121); _cboAlignV.Name = "_cboAlignV"; _cboAlignV.Size = new Size(120, 20);
            _cboAlignV.TabIndex = 9;

            lblRoundRadius.Location = new Point(30, 155); lblRoundRadius.Name = "lblRoundRadius"; lblRoundRadius.Size = new Size(100, 20);
            lblRoundRadius.TabIndex = 10; lblRoundRadius.Text = "圆形字半径(mm)："; lblRoundRadius.TextAlign = ContentAlignment.MiddleRight;

            _udRoundRadius.Location = new Point(130, 152);
            _udRoundRadius.Maximum = 500m; _udRoundRadius.Minimum = 1m;
            _udRoundRadius.Name = "_udRoundRadius"; _udRoundRadius.Size = new Size(120, 21); _udRoundRadius.TabIndex = 11;
            _udRoundRadius.Value = 20m;

            lblArc.Location = new Point(270, 155); lblArc.Name = "lblArc"; lblArc.Size = new Size(100, 20);
            lblArc.TabIndex = 12; lblArc.Text = "弧度(°)："; lblArc.TextAlign = ContentAlignment.MiddleRight;

            _udArc.Location = new Point(376, 157);
            _udArc.Maximum = 360m; _udArc.Minimum = 10m;
            _udArc.Name = "_udArc"; _udArc.Size = new Size(120, 21); _udArc.TabIndex = 13;
            _udArc.Value = 180m;

            tipFormat.ForeColor = Color.Gray;
            tipFormat.Location = new Point(30, 190); tipFormat.Name = "tipFormat"; tipFormat.Size = new Size(540, 50); tipFormat.TabIndex = 14;
            tipFormat.Text = "普通文字：边框自动紧贴文字，随字体大小与内容自动调整。\r\n段落：边框可自由拖动，文字达到边框宽度自动换行。\r\n圆形字按半径在圆弧上排列文字；弧形字按弧度排布。";

            // ---------- 高级页 ----------
            tabAdvanced.Controls.Add(lblOther);
            tabAdvanced.Controls.Add(_chkLocked);
            tabAdvanced.Controls.Add(_chkNoPrint);
            tabAdvanced.Controls.Add(lblPos);
            tabAdvanced.Controls.Add(lblX);
            tabAdvanced.Controls.Add(_udX);
            tabAdvanced.Controls.Add(lblY);
            tabAdvanced.Controls.Add(_udY);
            tabAdvanced.Controls.Add(lblW);
            tabAdvanced.Controls.Add(_udW);
            tabAdvanced.Controls.Add(lblH);
            tabAdvanced.Controls.Add(_udH);
            tabAdvanced.Location = new Point(4, 22);
            tabAdvanced.Name = "tabAdvanced";
            tabAdvanced.Padding = new Padding(3);
            tabAdvanced.Size = new Size(612, 574);
            tabAdvanced.TabIndex = 3;
            tabAdvanced.Text = "高级";
            tabAdvanced.UseVisualStyleBackColor = true;

            lblOther.Location = new Point(30, 16); lblOther.Name = "lblOther"; lblOther.Size = new Size(100, 20);
            lblOther.TabIndex = 1; lblOther.Text = "其他选项："; lblOther.TextAlign = ContentAlignment.MiddleRight;

            _chkLocked.Location = new Point(130, 13); _chkLocked.Name = "_chkLocked"; _chkLocked.Size = new Size(100, 24);
            _chkLocked.TabIndex = 2; _chkLocked.Text = "禁止拖动"; _chkLocked.UseVisualStyleBackColor = true;

            _chkNoPrint.Location = new Point(250, 13); _chkNoPrint.Name = "_chkNoPrint"; _chkNoPrint.Size = new Size(100, 24);
            _chkNoPrint.TabIndex = 3; _chkNoPrint.Text = "禁止打印"; _chkNoPrint.UseVisualStyleBackColor = true;

            lblPos.Location = new Point(-2, 45); lblPos.Name = "lblPos"; lblPos.Size = new Size(100, 20);
            lblPos.TabIndex = 4; lblPos.Text = "位置(mm)："; lblPos.TextAlign = ContentAlignment.MiddleRight;

            lblX.Location = new Point(108, 50); lblX.Name = "lblX"; lblX.Size = new Size(22, 20);
            lblX.TabIndex = 5; lblX.Text = "X"; lblX.TextAlign = ContentAlignment.MiddleRight;

            _udX.DecimalPlaces = 1; _udX.Increment = 0.1m;
            _udX.Location = new Point(130, 50);
            _udX.Maximum = 1000m; _udX.Minimum = -1000m;
            _udX.Name = "_udX"; _udX.Size = new Size(100, 21); _udX.TabIndex = 6;

            lblY.Location = new Point(228, 53); lblY.Name = "lblY"; lblY.Size = new Size(100, 20);
            lblY.TabIndex = 7; lblY.Text = "Y"; lblY.TextAlign = ContentAlignment.MiddleRight;

            _udY.DecimalPlaces = 1; _udY.Increment = 0.1m;
            _udY.Location = new Point(334, 52);
            _udY.Maximum = 1000m; _udY.Minimum = -1000m;
            _udY.Name = "_udY"; _udY.Size = new Size(100, 21); _udY.TabIndex = 8;

            lblW.Location = new Point(24, 85); lblW.Name = "lblW"; lblW.Size = new Size(100, 20);
            lblW.TabIndex = 9; lblW.Text = "宽"; lblW.TextAlign = ContentAlignment.MiddleRight;

            _udW.DecimalPlaces = 1; _udW.Increment = 0.1m;
            _udW.Location = new Point(130, 84);
            _udW.Maximum = 1000m;
            _udW.Name = "_udW"; _udW.Size = new Size(100, 21); _udW.TabIndex = 10;

            lblH.Location = new Point(228, 87); lblH.Name = "lblH"; lblH.Size = new Size(100, 20);
            lblH.TabIndex = 11; lblH.Text = "高"; lblH.TextAlign = ContentAlignment.MiddleRight;

            _udH.DecimalPlaces = 1; _udH.Increment = 0.1m;
            _udH.Location = new Point(334, 85);
            _udH.Maximum = 1000m;
            _udH.Name = "_udH"; _udH.Size = new Size(100, 21); _udH.TabIndex = 12;

            // ---------- 底部按钮 ----------
            bottom.Controls.Add(btnCancel);
            bottom.Controls.Add(btnOk);
            bottom.Dock = DockStyle.Bottom;
            bottom.Location = new Point(0, 554);
            bottom.Name = "bottom";
            bottom.Size = new Size(620, 46);
            bottom.TabIndex = 1;

            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(390, 8); btnCancel.Name = "btnCancel"; btnCancel.Size = new Size(100, 30);
            btnCancel.TabIndex = 0; btnCancel.Text = "取消"; btnCancel.UseVisualStyleBackColor = true;

            btnOk.DialogResult = DialogResult.OK;
            btnOk.Location = new Point(500, 8); btnOk.Name = "btnOk"; btnOk.Size = new Size(100, 30);
            btnOk.TabIndex = 1; btnOk.Text = "确定"; btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += _btnOk_Click;

            // 窗体
            AcceptButton = btnOk;
            AutoScaleDimensions = new SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(620, 600);
            Controls.Add(bottom);
            Controls.Add(tabs);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TextPropertyForm";
            Text = "文字属性";

            tabs.ResumeLayout(false);
            tabData.ResumeLayout(false);
            tabData.PerformLayout();
            ((ISupportInitialize)_gridData).EndInit();
            ((ISupportInitialize)_udSerialStep).EndInit();
            ((ISupportInitialize)_udDtOffset).EndInit();
            tabFont.ResumeLayout(false);
            tabFont.PerformLayout();
            ((ISupportInitialize)_udFontSize).EndInit();
            ((ISupportInitialize)_udHZoom).EndInit();
            tabFormat.ResumeLayout(false);
            ((ISupportInitialize)_udWidth).EndInit();
            ((ISupportInitialize)_udLineSpace).EndInit();
            ((ISupportInitialize)_udRoundRadius).EndInit();
            ((ISupportInitialize)_udArc).EndInit();
            tabAdvanced.ResumeLayout(false);
            ((ISupportInitialize)_udX).EndInit();
            ((ISupportInitialize)_udY).EndInit();
            ((ISupportInitialize)_udW).EndInit();
            ((ISupportInitialize)_udH).EndInit();
            bottom.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
