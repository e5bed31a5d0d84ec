/*
 * Hosts one label document in a designer window: a LabelDesignPanel inside an auto-scrolling host,
 * a format toolbar, a status strip, a hidden object list and a right-click menu, all of which
 * forward to the panel. The constructor builds the controls, fills the font and size lists,
 * assigns the document and checks its file security, then subscribes to panel events. From then
 * on, selection changes refresh the list and toolbar, and document changes mark the form dirty and
 * feed the snapshot-based undo history. The _loading and _saving flags silence those reactions
 * while the form itself changes controls or the document, and the security values live in form
 * fields that are copied into the document only when saving or cloning.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace SelvaLia
{
    /// <summary>
    /// Marks the class for the Windows Forms designer so the file opens as a form in design view.
    /// </summary>
    [DesignerCategory("Form")]
    public class LabelForm : Form
    {
        /// <summary>
        /// Upper bound on undo entries. A push that takes the count past it rebuilds the stack from
        /// Take(30), which reads newest first. That result is then reversed so the newest ends on
        /// top again and the oldest is dropped; for example, 31 entries become the newest 30.
        /// </summary>
        private const int UndoMaxDepth = 30;

        // ============================================================
        // 字段
        // ============================================================
        private PrivateFontCollection _fontColl;
        /// <summary>
        /// Path this form saves to. Empty means there is no file yet, so SaveDocument falls through
        /// to SaveAsDocument; it is set by a successful Save As or a load.
        /// </summary>
        private string _currentFile = "";
        /// <summary>
        /// Re-entry guard shared by UpdateObjectList and SyncSelectionFromList: while one of them
        /// is changing the list or the panel selection, the other returns at once, so the two
        /// events do not bounce back and forth.
        /// </summary>
        private bool _syncingList;
        /// <summary>
        /// True while the form itself writes to controls or the document (font setup, toolbar sync,
        /// loading). While it is set, ApplyFontToSelection ignores toolbar events, and
        /// DocumentChanged neither marks the form dirty nor records undo.
        /// </summary>
        private bool _loading;
        /// <summary>
        /// True only while Document.Save runs, so a DocumentChanged raised during saving neither
        /// sets _dirty again nor adds an undo step.
        /// </summary>
        private bool _saving;
        /// <summary>
        /// Unsaved-changes flag checked when the form closes. It is set by document changes and by
        /// dialogs and prints that change content, and cleared only after a successful save or a
        /// load.
        /// </summary>
        private bool _dirty;

        // 文件安全性
        private string _filePasswordHash = "";
        /// <summary>
        /// Permission value held by the form; 1 means read-only (IsReadOnly), which disables
        /// editing through UpdateReadOnlyUi. It is written into the document only by
        /// ApplySecurityToDocument and CloneDoc.
        /// </summary>
        private int _filePermissions;
        /// <summary>
        /// When this is 1 and a password hash is stored, VerifyDocumentSecurity asks for the
        /// password before the document may be used.
        /// </summary>
        private int _filePasswordUse;

        // 工具按钮
        private readonly Dictionary<DesignTool, ToolStripButton> _toolButtons =
            new Dictionary<DesignTool, ToolStripButton>();

        // 撤销/重做栈
        private Stack<LabelDocument> _undo = new Stack<LabelDocument>();
        /// <summary>
        /// Receives a clone of the current document on each Undo. PushUndoBase and the dialog
        /// commits clear it, so redo only follows an unbroken chain of undos.
        /// </summary>
        private Stack<LabelDocument> _redo = new Stack<LabelDocument>();
        /// <summary>
        /// In-process clipboard of object copies, separate from the system clipboard. Copy replaces
        /// it only when something was copied, and Paste clones from it, so these objects never
        /// enter the document themselves.
        /// </summary>
        private List<LabelObject> _clipboard = new List<LabelObject>();

        // 撤销快照机制：
        //   _undoBase —— 当前文档的备份。模型一旦变动，就先把 _undoBase 压入
        //     撤销栈（即上一个状态），再以新状态作为新的 _undoBase。
        //   拖拽/改尺寸期间只压入一个快照，落位后落锚，
        //   以「一次拖拽操作」为单位撤销，而不是每个像素。
        // 离散编辑（每次击键文本改动等）的阈值则为 700ms：超过此间隔才会
        //   压入独立快照——打字一次仅计一步撤销，Ctrl+Z 不再需逐字删除。
        private LabelDocument _undoBase;
        /// <summary>
        /// Set on the first document change during a panel drag or resize and cleared on the first
        /// change after it ends, so the whole gesture yields one undo step.
        /// </summary>
        private bool _dragSnapshotTaken;
        /// <summary>
        /// Time of the last merged discrete edit. DateTime.MinValue makes the gap to Now huge, so
        /// the next edit always starts a new undo step; dialog commits, Undo and Redo reset it to
        /// that value.
        /// </summary>
        private DateTime _lastEditTime = DateTime.MinValue;

        // 界面控件
        private IContainer components = null;
        private ToolStrip _toolbar;
        private ToolStripComboBox _cmbFont;
        private ToolStripComboBox _cmbSize;
        private ToolStripSeparator _tsep1;
        private ToolStripButton _btnBold;
        private ToolStripButton _btnItalic;
        private ToolStripButton _btnBlack;
        private ToolStripSeparator _tsep2;
        private ToolStripButton _btnRotL;
        private ToolStripButton _btnRotR;
        private ToolStripButton _btnPageRotL;
        private ToolStripButton _btnPageRotR;
        private ToolStripSeparator _tsep3;
        private ToolStripButton _btnAlignL;
        private ToolStripButton _btnAlignH;
        private ToolStripButton _btnAlignR;
        private ToolStripButton _btnAlignT;
        private ToolStripButton _btnAlignV;
        private ToolStripButton _btnAlignB;
        private ToolStripSeparator _tsep4;
        private ToolStripButton _btnDistH;
        private ToolStripButton _btnDistV;
        private ToolStripButton _btnPageCenterH;
        private ToolStripButton _btnPageCenterV;
        /// <summary>
        /// Auto-scrolling host of the design panel; FitToWindow fits the paper into its client
        /// area.
        /// </summary>
        private Panel _scrollHost;
        private LabelDesignPanel _panel;
        private StatusStrip _status;
        /// <summary>
        /// Shows the pointer position in millimetres, updated by OnPanelMouseMove.
        /// </summary>
        private ToolStripStatusLabel _lblPos;
        private ToolStripStatusLabel _sp;
        /// <summary>
        /// Shared status text. UpdateZoomLabel writes zoom, object count and record position here;
        /// save, load-progress and print messages overwrite it until the next update.
        /// </summary>
        private ToolStripStatusLabel _lblInfo;
        /// <summary>
        /// Starts hidden, yet the object list inside it is still rebuilt on every selection or
        /// document change.
        /// </summary>
        private Panel _rightPanel;
        private Panel _btnPanel;
        private CheckBox _chkGrid;
        private Button _btnProperties;
        private Button _btnDelete;
        /// <summary>
        /// Rows follow SortedObjects order one to one; both list sync methods rely on this to map a
        /// row index to an object.
        /// </summary>
        private ListBox _objList;
        private Label _lblTitle;
        private ContextMenuStrip _menuRight;
        private ToolStripMenuItem _mCut;
        private ToolStripMenuItem _mCopy;
        private ToolStripMenuItem _mPaste;
        private ToolStripMenuItem _mDel;
        private ToolStripMenuItem _mAll;
        private ToolStripSeparator _csep1;
        private ToolStripMenuItem _mFront;
        private ToolStripMenuItem _mFwd;
        private ToolStripMenuItem _mBwd;
        private ToolStripMenuItem _mBack;
        private ToolStripSeparator _csep2;
        private ToolStripMenuItem _mGroup;
        private ToolStripMenuItem _mUngroup;
        private ToolStripSeparator _csep3;
        private ToolStripMenuItem _mProp;
        /// <summary>
        /// Shown by the menu's Opening handler only when the last selected object is a 1D barcode.
        /// </summary>
        private ToolStripMenuItem _mBarSpace;
        private ToolStripSeparator _csep4;
        private ToolStripMenuItem _mSetup;
        private ToolStripSeparator _csep5;
        private ToolStripMenuItem _mImg;
        private ToolStripMenuItem _mAllImg;

        /// <summary>
        /// Raised on every pointer move over the panel with coordinates in millimetres, clamped to
        /// zero at the paper's top-left.
        /// </summary>
        public event EventHandler<LabelMousePosEventArgs> MousePositionChanged;
        /// <summary>
        /// Raised after each object list rebuild and after the security settings change, letting
        /// listeners refresh their own view of the document.
        /// </summary>
        public event EventHandler DocumentTouched;
        /// <summary>
        /// Raised by SetActiveTool after the panel's tool has been changed.
        /// </summary>
        public event EventHandler<LabelToolEventArgs> ActiveToolChanged;

        // ============================================================
        // 公共属性
        // ============================================================
        public LabelDesignPanel DesignPanel { get { return _panel; } }
        /// <summary>
        /// Setting the path changes neither the window title nor the dirty flag; only the next save
        /// uses it.
        /// </summary>
        public string CurrentFile { get { return _currentFile; } set { _currentFile = value; } }
        /// <summary>
        /// Read from the form's field, not the document, so after a tampered file or a security
        /// dialog it reflects what the form enforces.
        /// </summary>
        public bool IsReadOnly { get { return _filePermissions == 1; } }
        public string FilePasswordHash { get { return _filePasswordHash; } }
        public int FilePermissions { get { return _filePermissions; } }
        public int FilePasswordUse { get { return _filePasswordUse; } }
        /// <summary>
        /// Set only when the password prompt does not return Yes; nothing in this class clears it
        /// afterwards.
        /// </summary>
        public bool SecurityDenied { get; private set; }

        /// <summary>
        /// Always the panel's current document. Undo, Redo and LoadDocument replace that object, so
        /// callers should not keep the reference.
        /// </summary>
        public LabelDocument Document { get { return _panel.Document; } }

        // ============================================================
        // 构造函数
        // ============================================================
        public LabelForm() : this(new LabelDocument())
        {
        }

        /// <summary>
        /// Order matters here. Controls exist before icons and language text are applied, and the
        /// font and size lists are filled with _loading set. Security is verified before panel
        /// events are hooked, so the initial document is never counted as an edit.
        /// </summary>
        public LabelForm(LabelDocument doc)
        {
            // Must run first: every later step reads or writes controls it creates.
            InitializeComponent();
            this.Icon = AppIcons.Logo;
            ApplyFormatToolbarIcons();
            this.Text = LangService.T("未命名标签", "未命名標籤", "Untitled Label");
            this.StartPosition = FormStartPosition.Manual;
            this.WindowState = FormWindowState.Maximized;

            // 设计器模式下不执行初始化逻辑（避免设计器崩溃）
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;

            // 套用多语系文字
            LangService.Apply(this);

            // With _loading set, setting SelectedIndex in InitComboBoxes still raises
            // SelectedIndexChanged, but ApplyFontToSelection returns at once.
            _loading = true;
            LoadFonts();
            InitComboBoxes();
            _loading = false;

            // Assigned before the DocumentChanged handler is attached, so this first assignment
            // leaves _dirty false and the undo history empty.
            _panel.Document = doc;
            // A refused password only sets SecurityDenied here; unlike LoadDocument, the
            // constructor does not close the form.
            VerifyDocumentSecurity();

            // Selection changes rebuild the list and pull the last selected object's font state
            // into the toolbar.
            _panel.SelectionChanged += delegate { UpdateObjectList(); SyncToolbarFromSelection(); };
            // Order: rebuild the list, mark dirty unless the form is loading or saving, then let
            // OnPanelDocumentChanged decide on an undo snapshot.
            _panel.DocumentChanged += delegate { UpdateObjectList(); if (!_loading && !_saving) _dirty = true; OnPanelDocumentChanged(); };
            // First undo baseline: the state the first edit will push, so Ctrl+Z can return to it.
            _undoBase = CloneDoc();

            _panel.MouseMove += OnPanelMouseMove;
            this.FormClosing += LabelForm_FormClosing;
            // Double-click and the panel's edit request both open the property dialog for the last
            // selected object.
            _panel.DoubleClick += delegate { OpenObjectProperty(); };
            _panel.PlaceObjectRequested += OnPlaceObjectRequested;
            _panel.EditObjectRequested += delegate { OpenObjectProperty(); };

            _panel.ContextMenuStrip = _menuRight;

            // Replaces the title set above with the same untitled text plus the suffix that Save
            // As also uses.
            this.Text = LangService.T("未命名标签", "未命名標籤", "Untitled Label") + " - SelvaLia";
            // Fitted now and again once the form is shown, when the maximized client size of the
            // host is final.
            this.Shown += delegate { FitToWindow(); };
            FitToWindow();
            UpdateObjectList();
        }

        /// <summary>
        /// 给格式工具栏的旋转、页面旋转、对齐与等距按钮换上专属图标。
        /// </summary>
        private void ApplyFormatToolbarIcons()
        {
            // These buttons use DisplayStyle.Image, so their Text glyphs never show and the images
            // set here are all they display. The false argument picks the counter-clockwise
            // variant, matching the -90 and RotatePage(false) click handlers.
            _btnRotL.Image = SelvaLia.Services.ToolbarIcons.RotateObject(false);
            _btnRotR.Image = SelvaLia.Services.ToolbarIcons.RotateObject(true);
            _btnPageRotL.Image = SelvaLia.Services.ToolbarIcons.RotatePage(false);
            _btnPageRotR.Image = SelvaLia.Services.ToolbarIcons.RotatePage(true);

            // 文本对齐（水平、垂直）
            _btnAlignL.Image = SelvaLia.Services.ToolbarIcons.AlignLeft();
            _btnAlignH.Image = SelvaLia.Services.ToolbarIcons.AlignHCenter();
            _btnAlignR.Image = SelvaLia.Services.ToolbarIcons.AlignRight();
            _btnAlignT.Image = SelvaLia.Services.ToolbarIcons.AlignTop();
            _btnAlignV.Image = SelvaLia.Services.ToolbarIcons.AlignVCenter();
            _btnAlignB.Image = SelvaLia.Services.ToolbarIcons.AlignBottom();

            // 等距/页面居中
            _btnDistH.Image = SelvaLia.Services.ToolbarIcons.DistributeH();
            _btnDistV.Image = SelvaLia.Services.ToolbarIcons.DistributeV();
            _btnPageCenterH.Image = SelvaLia.Services.ToolbarIcons.PageCenterH();
            _btnPageCenterV.Image = SelvaLia.Services.ToolbarIcons.PageCenterV();
        }

        /// <summary>
        /// Collects font files from the myFont folder beside the executable into a private
        /// collection, which InitComboBoxes appends to the font list. The pattern *.??f takes
        /// three-letter extensions ending in f. A file that fails to load is skipped on its own,
        /// and the outer catch covers folder access errors.
        /// </summary>
        private void LoadFonts()
        {
            // Created before the try so _fontColl is never null, even when the folder is missing
            // or unreadable.
            _fontColl = new PrivateFontCollection();
            try
            {
                // 加载应用程序目录下 myFont 文件夹中的字体
                string appFolder = Path.Combine(Application.StartupPath, "myFont");
                if (Directory.Exists(appFolder))
                {
                    foreach (string f in Directory.GetFiles(appFolder, "*.??f"))
                    {
                        try { _fontColl.AddFontFile(f); } catch { /* 跳过无法加载的字体 */ }
                    }
                }
            }
            catch { /* 忽略加载失败的字体文件 */ }
        }

        /// <summary>
        /// Fills the font list with installed families first and the private ones after them, so a
        /// duplicate name resolves to the installed entry through IndexOf. The default choice falls
        /// back from the first preferred Chinese name to the next, then to the first entry; with an
        /// empty list the index stays -1 and nothing is selected.
        /// </summary>
        private void InitComboBoxes()
        {
            foreach (FontFamily ff in FontFamily.Families)
                _cmbFont.Items.Add(ff.Name);
            for (int i = 0; i < _fontColl.Families.Length; i++)
                _cmbFont.Items.Add(_fontColl.Families[i].Name);

            // 优先选择黑体，其次宋体
            int idx = _cmbFont.Items.IndexOf("黑体");
            if (idx < 0) idx = _cmbFont.Items.IndexOf("宋体");
            if (idx < 0) idx = _cmbFont.Items.IndexOf("SimSun");
            if (idx < 0 && _cmbFont.Items.Count > 0) idx = 0; // 回退到第一个可用字体
            _cmbFont.SelectedIndex = idx;

            int[] sizes = new int[] { 8, 9, 10, 12, 14, 16, 18, 20, 24, 28, 32, 36, 48, 64, 72, 96 };
            foreach (int sz in sizes) _cmbSize.Items.Add(sz.ToString());
            // Index 3 of the size table is 12, the first four entries being 8, 9, 10 and 12.
            _cmbSize.SelectedIndex = 3; // 默认 12
        }

        // ============================================================
        // 缩放适应窗口（视图缩放，不改变精确 96DPI 坐标映射）
        // ============================================================
        public void FitToWindow()
        {
            // Without a panel or a document there is nothing to measure.
            if (_panel == null || _panel.Document == null)
                return;

            // A zero or negative zoom is read as 1 so the division below cannot blow up.
            float curZoom = _panel.Zoom <= 0 ? 1f : _panel.Zoom;
            // Dividing by the current zoom gives the paper size at zoom 1. Example: at 96 px per
            // inch, a 100 × 50 mm label is about 378 × 189 px.
            float physW = _panel.MmToPx(_panel.Document.PaperWidth) / curZoom;
            float physH = _panel.MmToPx(_panel.Document.PaperHeight) / curZoom;
            // A zero-size paper returns without touching the zoom.
            if (physW <= 0 || physH <= 0) return;

            Control host = _panel.Parent != null ? _panel.Parent : _scrollHost;
            // 70 px is left for margins, with at least 100 px in either direction. Example: a 900
            // × 600 host gives 830 × 530.
            float availW = Math.Max(100, host.ClientSize.Width - 70);
            float availH = Math.Max(100, host.ClientSize.Height - 70);
            // The smaller ratio keeps both sides visible: min(830 / 378, 530 / 189) = min(2.196,
            // 2.804), so the zoom becomes about 2.196.
            _panel.SetZoom(Math.Min(availW / physW, availH / physH));
            // Resizing after the zoom lets the scroll host's scroll range follow the new paper
            // size.
            _panel.ResizeToContent();
            UpdateZoomLabel();
        }

        public void ZoomIn()
        {
            // Steps by a factor of 1.25, the same factor ZoomOut divides by.
            _panel.SetZoom(_panel.Zoom * 1.25f);
            _panel.ResizeToContent();
            UpdateZoomLabel();
        }

        public void ZoomOut()
        {
            _panel.SetZoom(_panel.Zoom / 1.25f);
            _panel.ResizeToContent();
            UpdateZoomLabel();
        }

        /// <summary>
        /// Writes the zoom, object count and, when a data source is active, the record position to
        /// the status bar. The percentage is truncated, so a zoom of 2.196 shows 219%.
        /// </summary>
        private void UpdateZoomLabel()
        {
            string dbInfo = "";
            // Record info appears only when DbEnabled is true. DbIndex is 1-based, so the first of
            // 20 rows reads 1/20.
            if (_panel.Document.DbEnabled)
            {
                dbInfo = "  记录 " + _panel.Document.DbIndex + "/" + _panel.Document.DbTable.Rows.Count;
            }
            _lblInfo.Text = "缩放 " + (int)(_panel.Zoom * 100) + "%  共 " + _panel.Document.Objects.Count + " 个对象" + dbInfo;
        }

        // ============================================================
        // 鼠标位置
        // ============================================================
        private void OnPanelMouseMove(object sender, MouseEventArgs e)
        {
            // The panel position minus the paper offset is converted to millimetres. At zoom 1 and
            // 96 px per inch, a point 96 px right of the paper edge reads 25.40 mm.
            double mmX = _panel.PxToMm(e.X - _panel.PaperOffsetX);
            double mmY = _panel.PxToMm(e.Y - _panel.PaperOffsetY);
            // A pointer left of or above the paper reads as 0 instead of a negative value.
            if (mmX < 0) mmX = 0;
            if (mmY < 0) mmY = 0;
            _lblPos.Text = "X:" + Math.Round(mmX, 2).ToString("0.00") + "mm  Y:" + Math.Round(mmY, 2).ToString("0.00") + "mm";
            if (MousePositionChanged != null) MousePositionChanged(this, new LabelMousePosEventArgs(mmX, mmY));
        }

        // ============================================================
        // 对象列表
        // ============================================================
        private void UpdateObjectList()
        {
            // Clearing the items and setting SelectedIndex below both raise SelectedIndexChanged.
            // The flag makes SyncSelectionFromList return, so the rebuild never changes the
            // panel's selection.
            if (_syncingList) return;
            if (_objList == null || _panel == null || _panel.Document == null) return;
            _syncingList = true;
            try
            {
                // Batches the refill so the list redraws once.
                _objList.BeginUpdate();
                _objList.Items.Clear();
                List<LabelObject> sorted = _panel.Document.SortedObjects();
                foreach (LabelObject o in sorted)
                {
                    // Each row reads type, object name, a group marker when GroupId is set, and
                    // the layer after L.
                    string extra = string.IsNullOrEmpty(o.GroupId) ? "" : " [组]";
                    _objList.Items.Add(o.TypeName() + "  " + o.ObjectName + extra + "  L" + o.Layer);
                }
                _objList.EndUpdate();

                // The list highlights the first selected object, found by reference in the sorted
                // list; with nothing selected the highlight is cleared.
                if (_panel.SelectedObjects.Count > 0)
                {
                    LabelObject sel = _panel.SelectedObjects[0];
                    for (int i = 0; i < sorted.Count; i++)
                    {
                        if (object.ReferenceEquals(sorted[i], sel))
                        {
                            _objList.SelectedIndex = i;
                            break;
                        }
                    }
                }
                else
                {
                    _objList.SelectedIndex = -1;
                }

                UpdateZoomLabel();
                // Fires on every rebuild, which includes plain selection changes, not only content
                // edits.
                if (DocumentTouched != null) DocumentTouched(this, EventArgs.Empty);
            }
            finally
            {
                // Reset in finally so an exception in the rebuild cannot leave both sync methods
                // muted.
                _syncingList = false;
            }
        }

        private void SyncSelectionFromList()
        {
            // Ignores changes made by UpdateObjectList itself; a negative index means the list
            // selection was cleared.
            if (_syncingList) return;
            if (_objList.SelectedIndex < 0 || _panel == null) return;
            // Because the flag stays set, the SelectionChanged rebuild that SelectObject may
            // trigger returns at once, leaving the clicked row in place.
            _syncingList = true;
            try
            {
                List<LabelObject> sorted = _panel.Document.SortedObjects();
                // The row index maps back through SortedObjects, the same order the list was built
                // in. Rows past the current object count are skipped, and holding Ctrl passes true
                // as the second SelectObject argument.
                if (_objList.SelectedIndex < sorted.Count)
                    _panel.SelectObject(sorted[_objList.SelectedIndex], Control.ModifierKeys == Keys.Control);
            }
            finally
            {
                _syncingList = false;
            }
        }

        // ============================================================
        // 工具操作
        // ============================================================
        public void SetActiveTool(DesignTool tool)
        {
            // Sets the panel tool, ticks only the matching button in _toolButtons, then notifies
            // listeners.
            _panel.ActiveTool = tool;
            foreach (KeyValuePair<DesignTool, ToolStripButton> kv in _toolButtons)
                kv.Value.Checked = (kv.Key == tool);
            if (ActiveToolChanged != null) ActiveToolChanged(this, new LabelToolEventArgs(tool));
            // Choosing the RFID tool always shows placement instructions first; the object itself
            // is placed by the next click on the label.
            if (tool == DesignTool.Rfid)
            {
                MessageBox.Show(this,
                    "请在标签上单击放置 RFID 对象，\n然后在弹出的属性窗口中设置 RFID 参数。",
                    "RFID", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        // ============================================================
        // 格式工具栏：字体/大小/样式/旋转/对齐
        // ============================================================
        // 只作用于文本/条码等「可设字体」的对象，
        // 避免用户仅选中图片或线条时误改非文本对象。
        private void ApplyFontToSelection()
        {
            // Returns while the form syncs controls from a selection, so those changes are not
            // written back to the objects.
            if (_loading) return;                       // 程序同步控件时不触发
            if (_panel.SelectedObjects.Count == 0) return;
            string fontName = _cmbFont.SelectedItem != null ? _cmbFont.SelectedItem.ToString() : "";
            double fontSize = 12;
            // A failed parse leaves 0, which the next check turns into 12; parsing uses the
            // current culture. Examples: 'abc' gives 12, '0.5' gives 12, and '1000' is cut to 800.
            double.TryParse(_cmbSize.Text, out fontSize);
            if (fontSize < 1) fontSize = 12;
            if (fontSize > 800) fontSize = 800;   // 防止异常大字号导致绘图堆栈溢出

            // Records whether any selected object took the settings, so bounds syncing and the
            // repaint happen only then.
            bool applied = false;
            foreach (LabelObject o in _panel.SelectedObjects)
            {
                bool isText = (o.ObjectType == ObjectType.Text);
                bool isBarcode = (o.ObjectType == ObjectType.Barcode1D ||
                                  o.ObjectType == ObjectType.QrCode);
                // Images, lines, shapes and other types keep their font settings untouched.
                if (!isText && !isBarcode) continue;                  // 非文本对象跳过字体设置
                applied = true;

                // 字体名/字号仅对文本与一维条码有意义
                if (isText || o.ObjectType == ObjectType.Barcode1D)
                {
                    if (!string.IsNullOrEmpty(fontName))
                        o.FontName = fontName;
                    if (fontSize > 0)
                        o.FontSize = (float)fontSize;
                }
                // 样式位在文本/条码/二维条码上均有意义
                o.FontBold = _btnBold.Checked;
                o.FontItalic = _btnItalic.Checked;
                o.FontBlackBack = _btnBlack.Checked;
            }

            if (applied)
            {
                // Bounds are recomputed after every object is updated, because font changes alter
                // text extents.
                foreach (LabelObject o in _panel.SelectedObjects)
                    _panel.SyncTextBounds(o);
                _panel.Invalidate();
            }
        }

        private void SyncToolbarFromSelection()
        {
            // Muting with _loading keeps the combo and button changes below from firing
            // ApplyFontToSelection back onto the selection.
            _loading = true;
            try
            {
                // 也根据当前选中对象同步字体/大小/样式控件
                LabelObject cur = null;
                // The last selected object drives the toolbar, matching the object the property
                // dialog edits.
                if (_panel.SelectedObjects.Count > 0)
                    cur = _panel.SelectedObjects[_panel.SelectedObjects.Count - 1];
                bool isText = (cur != null && cur.ObjectType == ObjectType.Text);
                bool isBarcode = (cur != null && (cur.ObjectType == ObjectType.Barcode1D ||
                                                  cur.ObjectType == ObjectType.QrCode));
                bool isFontableTextObj = (cur != null && (cur.ObjectType == ObjectType.Text ||
                                                          cur.ObjectType == ObjectType.Barcode1D));
                if (isFontableTextObj)
                {
                    // A font name missing from the list leaves the combo on its previous entry.
                    int fi = _cmbFont.Items.IndexOf(cur.FontName);
                    if (fi >= 0) _cmbFont.SelectedIndex = fi;
                    // Text is set first so sizes outside the list still show. The format '0.#'
                    // turns 12 into '12' and 10.5 into '10.5'; only a string found in the list
                    // also moves SelectedIndex.
                    string fsize = cur.FontSize.ToString("0.#");
                    _cmbSize.Text = fsize;
                    fi = _cmbSize.Items.IndexOf(fsize);
                    if (fi >= 0) _cmbSize.SelectedIndex = fi;
                }
                // Style buttons follow text objects, 1D barcodes and QR codes; any other type, or
                // no selection, clears them.
                if (isText || isBarcode)
                {
                    _btnBold.Checked = cur.FontBold;
                    _btnItalic.Checked = cur.FontItalic;
                    _btnBlack.Checked = cur.FontBlackBack;
                }
                else
                {
                    _btnBold.Checked = false;
                    _btnItalic.Checked = false;
                    _btnBlack.Checked = false;
                }
            }
            finally
            {
                _loading = false;
            }
        }

        // ============================================================
        // 放置对象 & 属性
        // ============================================================
        private void OnPlaceObjectRequested(object sender, PlaceObjectEventArgs e)
        {
            // A null template means the tool cannot make an object now, so the tool falls back to
            // Select without adding anything.
            LabelObject newObj = _panel.CreateTemplateObject(e.Tool);
            if (newObj == null)
            {
                // 如果无法创建对象（如未选择图片），恢复到选择工具
                SetActiveTool(DesignTool.Select);
                return;
            }
            // The click position arrives in millimetres and becomes the object's top-left corner.
            newObj.X = e.Xmm;
            newObj.Y = e.Ymm;

            // Images skip the property dialog: they are sized by AutoFitObject, added at once, and
            // the tool returns to Select.
            if (newObj.ObjectType == ObjectType.Image)
            {
                _panel.AutoFitObject(newObj);
                _panel.AddObject(newObj);
                SetActiveTool(DesignTool.Select);
                return;
            }

            // Other types open their dialog first, and the object is added only on OK, so Cancel
            // discards it. The tool returns to Select in both cases.
            if (OpenPropertyFor(newObj, true))
            {
                _panel.SyncTextBounds(newObj);
                _panel.AddObject(newObj);
            }
            SetActiveTool(DesignTool.Select);
        }

        /// <summary>
        /// Wraps a property dialog in one undo step. The state before the dialog is cloned up front
        /// because the dialogs write into the object, and that clone is pushed only when the dialog
        /// returns OK.
        /// </summary>
        public bool OpenPropertyFor(LabelObject o, bool isNew)
        {
            LabelDocument beforeState = CloneDoc();
            bool result = OpenPropertyDialog(o, isNew);
            if (result)
            {
                _undo.Push(beforeState);
                // Trim example: after the 31st push, Take(30) keeps the newest 30 and Reverse
                // restores newest-on-top order in the rebuilt stack.
                if (_undo.Count > UndoMaxDepth) _undo = new Stack<LabelDocument>(_undo.Take(UndoMaxDepth).Reverse());
                _redo.Clear();
                // The fresh baseline and the MinValue timer make the next discrete edit a separate
                // step instead of merging it into this one.
                _undoBase = CloneDoc();   // 与撤销基线保持同步
                _lastEditTime = DateTime.MinValue;
            }
            return result;
        }

        // 按对象类型弹出对应的属性窗体
        private bool OpenPropertyDialog(LabelObject o, bool isNew)
        {
            // Picks the dialog by ObjectType. Each case returns true only on OK, after any refit
            // it needs, and false for every other result.
            switch (o.ObjectType)
            {
                case ObjectType.Text:
                {
                    using (TextPropertyForm f = new TextPropertyForm(o, _panel.Document))
                    {
                        if (f.ShowDialog(this) == DialogResult.OK) return true;
                    }
                    break;
                }
                case ObjectType.Barcode1D:
                {
                    // The second argument is false for 1D barcodes and true for QR codes, so both
                    // share one dialog class.
                    using (BarcodePropertyForm f = new BarcodePropertyForm(o, false, _panel.Document))
                    {
                        if (f.ShowDialog(this) == DialogResult.OK)
                        {
                            _panel.FitBarcodeBox(o);   // 撤销基线即含随条的外框
                            return true;
                        }
                    }
                    break;
                }
                case ObjectType.QrCode:
                {
                    using (BarcodePropertyForm f = new BarcodePropertyForm(o, true, _panel.Document))
                    {
                        if (f.ShowDialog(this) == DialogResult.OK)
                        {
                            _panel.FitBarcodeBox(o);   // 撤销基线即含随条的外框
                            return true;
                        }
                    }
                    break;
                }
                case ObjectType.Image:
                {
                    using (ImagePropertyForm f = new ImagePropertyForm(o))
                    {
                        if (f.ShowDialog(this) == DialogResult.OK)
                        {
                            _panel.SyncImageBounds(o);   // 属性窗口可能改了图片尺寸
                            return true;
                        }
                    }
                    break;
                }
                // All four shape types share the line dialog.
                case ObjectType.Line:
                case ObjectType.Slash:
                case ObjectType.Rectangle:
                case ObjectType.Ellipse:
                {
                    using (LinePropertyForm f = new LinePropertyForm(o))
                    {
                        if (f.ShowDialog(this) == DialogResult.OK) return true;
                    }
                    break;
                }
                case ObjectType.Rfid:
                {
                    using (RFIDPropertyForm f = new RFIDPropertyForm(o))
                    {
                        if (f.ShowDialog(this) == DialogResult.OK) return true;
                    }
                    break;
                }
                default:
                {
                    // The generic dialog gets a title of the new-object prefix plus the type name
                    // only for new objects, and null otherwise.
                    using (ObjectPropertyForm form = new ObjectPropertyForm(o, isNew ? ("新建" + o.TypeName()) : null))
                    {
                        if (form.ShowDialog(this) == DialogResult.OK) return true;
                    }
                    break;
                }
            }
            return false;
        }

        public void OpenObjectProperty()
        {
            // With nothing selected there is nothing to edit; otherwise the last selected object
            // is edited.
            if (_panel.SelectedObjects.Count == 0) return;
            LabelObject o = _panel.SelectedObjects[_panel.SelectedObjects.Count - 1];
            if (OpenPropertyFor(o, false))
            {
                // After OK, the bounds, toolbar and view are refreshed because the dialog may have
                // changed text, font or size.
                _panel.SyncTextBounds(o);
                SyncToolbarFromSelection();
                _panel.Invalidate();
            }
        }
        // 刷新文档显示
        public void RefreshDocument() { _panel.Invalidate(); }

        // ============================================================
        // 数据库设置
        // ============================================================
        public void OpenDatabaseSetup()
        {
            // The setup dialog receives the document itself. On OK the table is read again and the
            // view redrawn; no undo step is recorded.
            using (DatabaseSetupForm form = new DatabaseSetupForm(_panel.Document))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    ReloadDatabase();
                    RefreshDocument();
                }
            }
        }

        // 刷新当前记录：重新从数据库读取表格
        public void RefreshRecord()
        {
            // Reading again discards the current record choice, resetting to the first record and
            // clearing any batch selection.
            ReloadDatabase();
            RefreshDocument();
        }

        public void SelectRecord()
        {
            // Without an active data source, only a hint is shown.
            if (!_panel.Document.DbEnabled)
            {
                MessageBox.Show(this, "请先通过 [数据库-设置数据库] 加载数据。", "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            using (DatabaseSelectRecordForm form = new DatabaseSelectRecordForm(_panel.Document.DbTable))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // Row indices from the dialog are treated as zero-based while DbIndex counts
                    // from 1. For example, checked rows 4 and 7 store {4, 7} and show record 5.
                    List<int> checkedRows = form.SelectedRows;
                    // An empty or missing choice keeps the previous batch selection untouched.
                    if (checkedRows == null || checkedRows.Count == 0) return;
                    _panel.Document.DbSelected = checkedRows;   // 记录本次批量打印要印的记录
                    _panel.Document.DbIndex = checkedRows[0] + 1; // 预览定位到首条记录
                    RefreshDocument();
                    UpdateZoomLabel();
                }
            }
        }

        public void DataBaseFirstRecord() { MoveDbRecord(1); }
        /// <summary>
        /// Previous and Next step from the current index. MoveDbRecord clamps the result, so
        /// Previous on record 1 stays at 1.
        /// </summary>
        public void DataBasePreviousRecord() { MoveDbRecord(_panel.Document.DbIndex - 1); }
        public void DataBaseNextRecord() { MoveDbRecord(_panel.Document.DbIndex + 1); }
        /// <summary>
        /// Last uses the row count only when a data source is active; otherwise 1 is passed and
        /// MoveDbRecord shows its hint.
        /// </summary>
        public void DataBaseLastRecord() { MoveDbRecord(_panel.Document.DbEnabled ? _panel.Document.DbTable.Rows.Count : 1); }

        private void ReloadDatabase()
        {
            try
            {
                // DoEvents lets the wait cursor and status text appear before the read blocks the
                // UI thread.
                UseWaitCursor = true;
                _lblInfo.Text = "正在读取数据库…";
                Application.DoEvents();
                _panel.Document.DbTable = DatabaseReader.ReadTable(_panel.Document);
            }
            catch (Exception ex)
            {
                // On failure the table is cleared and the error shown; the steps after the finally
                // block still run.
                _panel.Document.DbTable = null;
                MessageBox.Show(this, "读取数据库失败：" + ex.Message, "数据库",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                UseWaitCursor = false;
            }
            // Reading again always resets the position: record 1 when a data source is active, 0
            // when not.
            _panel.Document.DbIndex = _panel.Document.DbEnabled ? 1 : 0;
            _panel.Document.DbSelected = null; // 重新读取数据库后，作废上次的批量打印选择
            UpdateZoomLabel();
        }

        private void MoveDbRecord(int idx)
        {
            if (!_panel.Document.DbEnabled)
            {
                MessageBox.Show(this, "请先通过 [数据库-设置数据库] 加载数据。", "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Clamps into 1 to row count. With 10 rows, 0 becomes 1 and 12 becomes 10; with no
            // rows the index ends at 0.
            if (idx < 1) idx = 1;
            if (idx > _panel.Document.DbTable.Rows.Count) idx = _panel.Document.DbTable.Rows.Count;
            _panel.Document.DbIndex = idx;
            RefreshDocument();
            UpdateZoomLabel();
        }

        // ============================================================
        // 条码间距调整
        // ============================================================
        public void OpenBarSpaceAdjust()
        {
            // Only the last selected object counts, and only when it is a 1D barcode; the menu
            // item is hidden in every other case too.
            if (_panel.SelectedObjects.Count == 0) return;
            LabelObject o = _panel.SelectedObjects[_panel.SelectedObjects.Count - 1];
            if (o.ObjectType != ObjectType.Barcode1D) return;

            // Cloned before the dialog so Cancel leaves no trace and OK records the pre-adjustment
            // state as one undo step.
            LabelDocument beforeState = CloneDoc();
            using (BarSpaceAdjustForm form = new BarSpaceAdjustForm(o))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // Changes reach the object only here, after OK. The barcode box is then refit,
                    // followed by the same undo bookkeeping as OpenPropertyFor.
                    form.ApplyTo(o);
                    _panel.FitBarcodeBox(o);   // 外框随条宽
                    _panel.Invalidate();
                    _dirty = true;
                    _undo.Push(beforeState);
                    if (_undo.Count > UndoMaxDepth) _undo = new Stack<LabelDocument>(_undo.Take(UndoMaxDepth).Reverse());
                    _redo.Clear();
                    _undoBase = CloneDoc();   // 与撤销基线保持同步
                    _lastEditTime = DateTime.MinValue;
                }
            }
        }

        // ============================================================
        // 标签格式设置
        // ============================================================
        public void OpenLabelSetup()
        {
            // Same pattern as bar spacing: snapshot first, then apply and record one undo step
            // only on OK. ResizeToContent follows because the paper size may change.
            LabelDocument beforeState = CloneDoc();
            using (LabelSetupForm form = new LabelSetupForm(_panel.Document))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    form.ApplyTo(_panel.Document);
                    _panel.ResizeToContent();
                    _panel.Invalidate();
                    _dirty = true;
                    _undo.Push(beforeState);
                    if (_undo.Count > UndoMaxDepth) _undo = new Stack<LabelDocument>(_undo.Take(UndoMaxDepth).Reverse());
                    _redo.Clear();
                    _undoBase = CloneDoc();   // 与撤销基线保持同步
                    _lastEditTime = DateTime.MinValue;
                }
            }
        }

        // ============================================================
        // 文件操作
        // ============================================================
        private void LabelForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A clean document closes without asking.
            if (!_dirty) return;
            DialogResult dr = MessageBox.Show(this,
                "当前模板有未保存的修改，是否保存？",
                "SelvaLia", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (dr == DialogResult.Yes)
            {
                SaveDocument();
                // SaveDocument leaves _dirty true when saving fails or Save As is cancelled, which
                // keeps the form open.
                e.Cancel = _dirty; // 保存失败则取消关闭
            }
            else if (dr == DialogResult.No)
            {
                e.Cancel = false;
            }
            else
            {
                // Cancel, or dismissing the box, keeps the form open.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Copies the form's security values into the document and recomputes its signature from
        /// the same three values, so VerifySecurity on the next load finds them consistent. This
        /// runs just before every save.
        /// </summary>
        private void ApplySecurityToDocument(LabelDocument doc)
        {
            doc.FilePasswordHash = _filePasswordHash;
            doc.FilePermissions = _filePermissions;
            doc.FilePasswordUse = _filePasswordUse;
            doc.FileSecuritySig = LabelDocument.ComputeSecuritySig(_filePasswordHash, _filePermissions, _filePasswordUse);
        }

        public void SaveDocument()
        {
            // No path yet, so Save As asks for one.
            if (string.IsNullOrEmpty(_currentFile))
            {
                SaveAsDocument();
            }
            else
            {
                // _saving mutes DocumentChanged reactions during the write.
                _saving = true;
                try
                {
                    ApplySecurityToDocument(_panel.Document);
                    // A failed save returns from inside try. finally still clears _saving, while
                    // _dirty and the status text stay as they were.
                    if (!_panel.Document.Save(_currentFile)) return;   // 保存失败：仍为未保存
                }
                finally
                {
                    _saving = false;
                }
                _dirty = false;
                _lblInfo.Text = "已保存：" + _currentFile;
            }
        }

        public void SaveAsDocument()
        {
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                // Only the template extension is offered, and it is added when the user omits it.
                sfd.Filter = "SelvaLia 模板 (*.spn)|*.spn";
                sfd.DefaultExt = "spn";
                sfd.AddExtension = true;
                if (sfd.ShowDialog(this) == DialogResult.OK)
                {
                    _saving = true;
                    try
                    {
                        ApplySecurityToDocument(_panel.Document);
                        if (!_panel.Document.Save(sfd.FileName)) return;   // 保存失败：仍为未保存，不换文件名
                    }
                    finally
                    {
                        _saving = false;
                    }
                    // Only after a successful write does the chosen path become current and the
                    // title follow the file name.
                    _currentFile = sfd.FileName;
                    _dirty = false;
                    this.Text = Path.GetFileName(sfd.FileName) + " - SelvaLia";
                    _lblInfo.Text = "已保存：" + _currentFile;
                }
            }
        }

        public void LoadDocument(string path)
        {
            // A null result leaves the current document and its history untouched.
            var doc = LabelDocument.Load(path);
            if (doc != null)
            {
                // Swapping the document and syncing text bounds under _loading keeps them from
                // marking the form dirty or recording undo.
                _loading = true;
                try
                {
                    _panel.Document = doc;
                    _panel.SyncAllTextBounds();   // 同步所有文本对象的边界
                }
                finally
                {
                    _loading = false;
                }
                // History from the previous document is discarded and a fresh baseline taken from
                // the loaded one. The drag flag is reset so no half-finished gesture carries over.
                _undo.Clear();
                _redo.Clear();
                _undoBase = CloneDoc();
                _dragSnapshotTaken = false;
                _currentFile = path;
                _dirty = false;
                this.Text = Path.GetFileName(path) + " - SelvaLia";

                // Checked after the form has switched documents. A refused password closes the
                // form, and since _dirty was just cleared, closing asks nothing.
                VerifyDocumentSecurity();
                if (SecurityDenied)
                {
                    Close();
                    return;
                }

                FitToWindow();
                UpdateObjectList();
            }
        }

        /// <summary>
        /// 安全性校验：校验码不符时忽略安全设置；需要密码时弹出密码输入，未通过则拒绝打开。
        /// </summary>
        public void VerifyDocumentSecurity()
        {
            LabelDocument doc = _panel.Document;
            if (doc == null) return;

            bool hasSecurity, tampered;
            // Compares the stored signature with the stored values; tampered is true when they
            // disagree.
            LabelDocument.VerifySecurity(doc, out hasSecurity, out tampered);

            if (tampered)
            {
                // 校验码不符：文件可能被手动修改，安全设置强制失效
                MessageBox.Show(this,
                    LangService.T("文件安全性校验失败，文件可能被修改，安全设置已忽略。",
                                   "檔案安全性驗證失敗，檔案可能被修改，安全設定已忽略。",
                                   "File security verification failed. The file may have been modified; security settings are ignored."),
                    LangService.T("警告", "警告", "Warning"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Only the form's copies are reset; the next save writes these empty values and a
                // fresh signature into the document.
                _filePasswordHash = "";
                _filePermissions = 0;
                _filePasswordUse = 0;
                UpdateReadOnlyUi();
            }
            else
            {
                // A null hash becomes empty so the length test below works.
                _filePasswordHash = doc.FilePasswordHash ?? "";
                _filePermissions = doc.FilePermissions;
                _filePasswordUse = doc.FilePasswordUse;

                // The prompt appears only when password use is 1 and a hash is stored; the dialog
                // receives the hash to compare against.
                if (_filePasswordUse == 1 && _filePasswordHash.Length > 0)
                {
                    using (FileSecurityPWDInputForm pwdForm = new FileSecurityPWDInputForm())
                    {
                        pwdForm.PasswordHash = _filePasswordHash;
                        pwdForm.ShowDialog(this);
                        // Any result other than Yes, including closing the prompt, denies access
                        // and skips the read-only UI update.
                        if (pwdForm.DialogResult != DialogResult.Yes)
                        {
                            SecurityDenied = true;
                            return;
                        }
                    }
                }
                UpdateReadOnlyUi();
            }
        }

        public void OpenFileSecurity()
        {
            using (FileSecurityForm form = new FileSecurityForm())
            {
                // The dialog starts from the form's current values, not the document's.
                form.OldPasswordHash = _filePasswordHash;
                form.Permissions = _filePermissions;
                form.PasswordUse = _filePasswordUse;

                form.ShowDialog(this);
                // Only Yes applies the new values. They reach the document at the next save or
                // clone, while the read-only UI and listeners update now.
                if (form.DialogResult == DialogResult.Yes)
                {
                    _filePasswordHash = form.NewPasswordHash;
                    _filePermissions = form.Permissions;
                    _filePasswordUse = form.PasswordUse;
                    _dirty = true;
                    UpdateReadOnlyUi();
                    if (DocumentTouched != null) DocumentTouched(this, EventArgs.Empty);
                }
            }
        }

        public void UpdateReadOnlyUi()
        {
            // One flag drives the panel's ReadOnly state and the enabled state of every editing
            // control; changing the permission away from 1 re-enables them.
            bool ro = IsReadOnly;
            if (_panel != null) _panel.ReadOnly = ro;
            if (_btnProperties != null) _btnProperties.Enabled = !ro;
            if (_btnDelete != null) _btnDelete.Enabled = !ro;
            if (_cmbFont != null) _cmbFont.Enabled = !ro;
            if (_cmbSize != null) _cmbSize.Enabled = !ro;
            if (_btnBold != null) _btnBold.Enabled = !ro;
            if (_btnItalic != null) _btnItalic.Enabled = !ro;
            if (_btnBlack != null) _btnBlack.Enabled = !ro;
            if (_btnRotL != null) _btnRotL.Enabled = !ro;
            if (_btnRotR != null) _btnRotR.Enabled = !ro;
            if (_btnPageRotL != null) _btnPageRotL.Enabled = !ro;
            if (_btnPageRotR != null) _btnPageRotR.Enabled = !ro;
            if (_btnAlignL != null) _btnAlignL.Enabled = !ro;
            if (_btnAlignH != null) _btnAlignH.Enabled = !ro;
            if (_btnAlignR != null) _btnAlignR.Enabled = !ro;
            if (_btnAlignT != null) _btnAlignT.Enabled = !ro;
            if (_btnAlignV != null) _btnAlignV.Enabled = !ro;
            if (_btnAlignB != null) _btnAlignB.Enabled = !ro;
            if (_btnDistH != null) _btnDistH.Enabled = !ro;
            if (_btnDistV != null) _btnDistV.Enabled = !ro;
            if (_btnPageCenterH != null) _btnPageCenterH.Enabled = !ro;
            if (_btnPageCenterV != null) _btnPageCenterV.Enabled = !ro;
        }

        // ============================================================
        // 打印预览/打印
        // ============================================================
        public void PrintPreview()
        {
            // Preview is refused when PrintMode is 1 or the printer path contains NET:. Otherwise
            // the same print dialog as Print opens, without the serial check.
            LabelDocument doc = _panel.Document;
            // 打印模式为 1 或打印机路径含 "NET:" 时不进行预览
            if (doc.PrintMode == 1 ||
                (doc.PrinterPath != null && doc.PrinterPath.Contains("NET:")))
            {
                MessageBox.Show(this, "当前模式下不能预览标签！", "打印预览",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            using (PrintPropertyForm form = new PrintPropertyForm(doc))
            {
                form.ShowDialog(this);
            }
        }

        // 计算一张标签可变数据的指纹：由流水号数据项及数据来源为 1 的对象的内容连接而成。
        // 打印后指纹若变化（流水号推进），提示用户保存模板保留进度。
        private static string SerialSignature(LabelDocument doc)
        {
            // A null document or object list yields an empty signature.
            if (doc == null || doc.Objects == null) return "";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (LabelObject o in doc.Objects)
            {
                if (o == null) continue;
                // Objects with data items add only items of Type 1; objects without items add
                // their own content when DataSource is 1. Example: serial items 0001 and A05 give
                // '0001|A05|'.
                if (o.DataItems != null && o.DataItems.Count > 0)
                {
                    foreach (LabelDataItem it in o.DataItems)
                        if (it != null && it.Type == 1) sb.Append(it.Text).Append('|');
                }
                else if (o.DataSource == 1)
                {
                    // Text objects add Text; every other type adds BarcodeData.
                    sb.Append(o.ObjectType == ObjectType.Text ? o.Text : o.BarcodeData).Append('|');
                }
            }
            return sb.ToString();
        }

        public void Print()
        {
            LabelDocument doc = _panel.Document;
            // Taken before the dialog so a change in serial content during printing can be
            // detected.
            string serialBefore = SerialSignature(doc);   // 打印前指纹（含流水号等可变数据）
            using (PrintPropertyForm form = new PrintPropertyForm(doc))
            {
                form.ShowDialog(this);
            }
            // The repaint and list refresh follow because printing may have changed object
            // content.
            _panel.Invalidate();
            UpdateObjectList();

            // 若打印过程推进了流水号，则模板内容已改 → 提醒保存以便下次续号
            string serialAfter = SerialSignature(doc);
            // A differing signature marks the template dirty, so closing asks to save the advanced
            // values.
            if (serialAfter != serialBefore)
            {
                _dirty = true;
                _lblInfo.Text = "流水号已推进：保存模板可保留进度（下次打开不再重复）";
            }
        }

        // ============================================================
        // 图片/整标签保存到打印机（右键菜单）
        // ============================================================
        private void SaveImageToPrinter()
        {
            // Writes the last selected object to an image file the user chooses; with nothing
            // selected it does nothing.
            if (_panel.SelectedObjects.Count == 0) return;
            LabelObject o = _panel.SelectedObjects[_panel.SelectedObjects.Count - 1];

            // The dialog is disposed by hand on every path: in the cancel branch and in finally.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "PNG 图片 (*.png)|*.png|BMP 图片 (*.bmp)|*.bmp";
            sfd.FileName = "object_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".png";
            if (sfd.ShowDialog(this) != DialogResult.OK) { sfd.Dispose(); return; }

            try
            {
                float dpi = 96f;
                // Size in pixels at 96 dpi, truncated and never below 1. A 50 mm wide object gives
                // 50 / 25.4 × 96 = 188.98, so 188 px.
                int wPx = Math.Max(1, (int)(o.Width / 25.4 * dpi));
                int hPx = Math.Max(1, (int)(o.Height / 25.4 * dpi));
                using (Bitmap bmp = new Bitmap(wPx, hPx))
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.Clear(Color.White);
                        // A throwaway panel with a new document holds one copy at the origin, so
                        // the render covers only this object and the original keeps its position.
                        LabelDesignPanel clip = new LabelDesignPanel();
                        clip.Document = new LabelDocument();
                        LabelObject copy = o.Clone();   // 移到原点的副本：位图只有对象大小，且不动原对象
                        copy.X = 0;
                        copy.Y = 0;
                        clip.Document.Objects.Add(copy);
                        clip.SetZoom(1f);
                        clip.RenderPage(g);
                    }
                    // A .bmp extension, in any letter case, selects BMP; any other name is saved
                    // as PNG.
                    ImageFormat fmt = string.Equals(Path.GetExtension(sfd.FileName), ".bmp", StringComparison.OrdinalIgnoreCase)
                        ? ImageFormat.Bmp : ImageFormat.Png;
                    bmp.Save(sfd.FileName, fmt);
                }
                MessageBox.Show(this, "图片已保存到：" + sfd.FileName, "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Any failure while drawing or writing is reported here, and the dialog is still
                // disposed in finally.
                MessageBox.Show(this, "保存失败：" + ex.Message, "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                sfd.Dispose();
            }
        }

        private void SaveWholeLabelToPrinter()
        {
            // 弹出打印窗体（同“文件→打印”：流水号推进则提醒保存）
            Print();
        }

        // ============================================================
        // 撤销/重做（快照式，最多 UndoMaxDepth 层）
        // ============================================================
        public void Snapshot()
        {
            // For changes made outside DocumentChanged; call it after such a change. The old
            // baseline, still the pre-change state, is pushed, a new baseline is taken and the
            // timer is reset, so the change becomes its own undo step.
            PushUndoBase();
            _undoBase = CloneDoc();
            _lastEditTime = DateTime.MinValue;
        }

        private void PushUndoBase()
        {
            // No baseline yet means there is nothing to push.
            if (_undoBase == null) return;
            _undo.Push(_undoBase);
            if (_undo.Count > UndoMaxDepth) _undo = new Stack<LabelDocument>(_undo.Take(UndoMaxDepth).Reverse());
            // Any new step invalidates the redo chain.
            _redo.Clear();
        }

        private void OnPanelDocumentChanged()
        {
            if (_loading || _saving) return;   // 加载/保存期间的对象属性同步不入撤销栈

            // While the panel reports an interaction, only the first change pushes the baseline,
            // which is the state before the gesture; later moves push nothing.
            if (_panel.IsInteracting)
            {
                // 一次拖拽/改尺寸过程只压入一个快照（以交互起始状态为准）
                if (!_dragSnapshotTaken)
                {
                    _dragSnapshotTaken = true;
                    PushUndoBase();
                }
            }
            else
            {
                // The first change after the gesture takes the post-gesture baseline without
                // pushing, so the gesture stays one step.
                if (_dragSnapshotTaken)
                {
                    // 一次拖拽/改尺寸完成 → 落锚，以单次拖拽为一步撤销
                    _dragSnapshotTaken = false;
                    _undoBase = CloneDoc();
                    _lastEditTime = DateTime.MinValue;
                }
                else
                {
                    // 离散编辑（逐字输入等）：快速击键合并为一步撤销。
                    // 若距上次编辑已超过 700ms 则压入新的独立快照；否则并入当前步。
                    if ((DateTime.Now - _lastEditTime).TotalMilliseconds >= 700)
                        PushUndoBase();
                    // The timer counts from the last edit, not the first. Keys at 0, 300 and 600
                    // ms form one step, and a key at 1400 ms (800 ms later) starts another. The
                    // baseline is refreshed on every edit, so that second push holds the state
                    // after the 600 ms key.
                    _lastEditTime = DateTime.Now;
                    _undoBase = CloneDoc();
                }
            }
        }

        public LabelDocument CloneDoc()
        {
            // Builds a fresh document from the panel's layout, printer and data-source settings
            // plus a Clone of each object. Runtime fields such as DbTable, DbIndex, DbSelected and
            // SerialCounter are not copied; CarryRuntimeState restores them on Undo and Redo.
            LabelDocument copy = new LabelDocument();
            copy.Version = _panel.Document.Version;
            copy.Software = _panel.Document.Software;
            copy.LabelWidth = _panel.Document.LabelWidth;
            copy.LabelHeight = _panel.Document.LabelHeight;
            copy.Columns = _panel.Document.Columns;
            copy.Rows = _panel.Document.Rows;
            copy.LeftMargin = _panel.Document.LeftMargin;
            copy.TopMargin = _panel.Document.TopMargin;
            copy.RightMargin = _panel.Document.RightMargin;
            copy.BottomMargin = _panel.Document.BottomMargin;
            copy.GapX = _panel.Document.GapX;
            copy.GapY = _panel.Document.GapY;
            copy.PrintMode = _panel.Document.PrintMode;
            copy.PrinterName = _panel.Document.PrinterName;
            copy.PrinterPath = _panel.Document.PrinterPath;
            copy.Dpi = _panel.Document.Dpi;
            copy.ArrangeType = _panel.Document.ArrangeType;
            foreach (LabelObject o in _panel.Document.Objects)
                copy.Objects.Add(o.Clone());
            // Security comes from the form's fields, not the document, with a freshly computed
            // signature, so a restored snapshot carries the settings in force when it was taken.
            copy.FilePasswordHash = _filePasswordHash;
            copy.FilePermissions = _filePermissions;
            copy.FilePasswordUse = _filePasswordUse;
            copy.FileSecuritySig = LabelDocument.ComputeSecuritySig(_filePasswordHash, _filePermissions, _filePasswordUse);
            copy.DatabaseType = _panel.Document.DatabaseType;
            copy.DatabaseFile = _panel.Document.DatabaseFile;
            copy.DatabaseSeparator = _panel.Document.DatabaseSeparator;
            copy.DatabaseHasHeader = _panel.Document.DatabaseHasHeader;
            copy.DatabaseTable = _panel.Document.DatabaseTable;
            copy.DatabaseFields = _panel.Document.DatabaseFields;
            copy.DatabaseConnString = _panel.Document.DatabaseConnString;
            copy.DatabasePassword = _panel.Document.DatabasePassword;
            copy.DatabasePasswordEnc = _panel.Document.DatabasePasswordEnc;
            return copy;
        }

        public void Undo()
        {
            // An empty history does nothing.
            if (_undo.Count == 0) return;
            // The current state is cloned onto the redo stack before it is replaced.
            _redo.Push(CloneDoc());
            LabelDocument current = _panel.Document;
            // The popped snapshot becomes the live document itself, so it leaves the history.
            _panel.Document = _undo.Pop();
            CarryRuntimeState(current, _panel.Document);   // 撤销/重做不改变数据库或流水号状态
            // The selection is cleared because the restored document holds different object
            // instances.
            _panel.ClearSelection();
            _panel.Invalidate();
            UpdateObjectList();
            // A new baseline and a MinValue timer start the next edit as a separate step.
            _undoBase = CloneDoc();
            _lastEditTime = DateTime.MinValue;
        }

        public void Redo()
        {
            if (_redo.Count == 0) return;
            // Mirror of Undo: the current state goes onto the undo stack and the popped redo entry
            // becomes live, with runtime state, selection and baseline handled the same way.
            _undo.Push(CloneDoc());
            LabelDocument current = _panel.Document;
            _panel.Document = _redo.Pop();
            CarryRuntimeState(current, _panel.Document);
            _panel.ClearSelection();
            _panel.Invalidate();
            UpdateObjectList();
            _undoBase = CloneDoc();
            _lastEditTime = DateTime.MinValue;
        }

        // 把「当前会话的数据库/流水号运行态」带到撤销/重做恢复出来的新文档里。
        // 撤销/重做不改变数据库记录或流水号，需沿用现状。
        private static void CarryRuntimeState(LabelDocument from, LabelDocument to)
        {
            // If either side is null nothing is carried. Otherwise the same table, record index,
            // batch selection and serial counter move across, so undo never rewinds a data
            // position or serial number.
            if (from == null || to == null) return;
            to.DbTable = from.DbTable;
            to.DbIndex = from.DbIndex;
            to.DbSelected = from.DbSelected;
            to.SerialCounter = from.SerialCounter;
        }

        // ============================================================
        // 剪贴/粘贴
        // ============================================================
        public void Cut()
        {
            // Copy must run before DeleteSelected, which removes the objects.
            if (_panel.SelectedObjects.Count == 0) return;
            Copy();
            DeleteSelected();
        }

        public void Copy()
        {
            var copies = _panel.CopySelected();
            // An empty copy keeps the previous clipboard contents.
            if (copies.Count > 0) _clipboard = copies;
        }

        public void Paste()
        {
            if (_clipboard.Count == 0) return;
            var newList = new List<LabelObject>();
            // Each paste clones again, so pasting twice gives two independent sets.
            foreach (var o in _clipboard) newList.Add(o.Clone());
            _panel.PasteObjects(newList);
        }

        public void DeleteSelected()
        {
            _panel.DeleteSelected();
        }

        public void SelectAll()
        {
            _panel.SelectAll();
        }

        // ============================================================
        // 快捷键处理
        // ============================================================
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees keys before the focused control. Read-only mode
            // lets only Ctrl+S through to a save, swallows other Ctrl combinations, Delete and the
            // arrow keys, and passes the rest to the base handler.
            if (IsReadOnly)
            {
                if (e.Control && e.KeyCode == Keys.S)
                {
                    SaveDocument();
                    e.Handled = true;
                }
                else if (e.Control || e.KeyCode == Keys.Delete || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right
                  || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
                {
                    e.Handled = true;
                }
                else base.OnKeyDown(e);
                return;
            }

            // Editable mode maps Ctrl with S, Z, Y, C, V, X and A; every other key goes to the
            // base handler.
            if (e.Control && e.KeyCode == Keys.S)
            {
                SaveDocument();
                e.Handled = true;
            }
            else if (e.Control && e.KeyCode == Keys.Z)
            {
                Undo();
                e.Handled = true;
            }
            else if (e.Control && e.KeyCode == Keys.Y)
            {
                Redo();
                e.Handled = true;
            }
            else if (e.Control && e.KeyCode == Keys.C)
            {
                Copy();
                e.Handled = true;
            }
            else if (e.Control && e.KeyCode == Keys.V)
            {
                Paste();
                e.Handled = true;
            }
            else if (e.Control && e.KeyCode == Keys.X)
            {
                Cut();
                e.Handled = true;
            }
            else if (e.Control && e.KeyCode == Keys.A)
            {
                _panel.SelectAll();
                e.Handled = true;
            }
            else
            {
                base.OnKeyDown(e);
            }
        }

        // ============================================================
        // 工具栏事件
        // ============================================================
        private void _cmbFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Also raised when the toolbar sync changes the index, but _loading stops that change
            // from reaching the selection.
            ApplyFontToSelection();
        }

        private void _cmbSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            ApplyFontToSelection();
        }

        private void _cmbSize_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter applies a size typed into the box, even one missing from the list;
            // SuppressKeyPress stops the key from going further.
            if (e.KeyCode == Keys.Enter)
            {
                ApplyFontToSelection();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// With CheckOnClick, the button's Checked state is already toggled when Click fires, so
        /// ApplyFontToSelection reads the new value.
        /// </summary>
        private void _btnBold_Click(object sender, EventArgs e) { ApplyFontToSelection(); }
        private void _btnItalic_Click(object sender, EventArgs e) { ApplyFontToSelection(); }
        private void _btnBlack_Click(object sender, EventArgs e) { ApplyFontToSelection(); }

        /// <summary>
        /// Negative degrees turn counter-clockwise, as the tooltip says; page rotation takes false
        /// for left.
        /// </summary>
        private void _btnRotL_Click(object sender, EventArgs e) { _panel.RotateSelected(-90); }
        private void _btnRotR_Click(object sender, EventArgs e) { _panel.RotateSelected(90); }
        private void _btnPageRotL_Click(object sender, EventArgs e) { _panel.RotatePage(false); }
        private void _btnPageRotR_Click(object sender, EventArgs e) { _panel.RotatePage(true); }

        private void _btnAlignL_Click(object sender, EventArgs e) { _panel.AlignSelected(AlignAction.Left); }
        private void _btnAlignH_Click(object sender, EventArgs e) { _panel.AlignSelected(AlignAction.HorizontalCenter); }
        private void _btnAlignR_Click(object sender, EventArgs e) { _panel.AlignSelected(AlignAction.Right); }
        private void _btnAlignT_Click(object sender, EventArgs e) { _panel.AlignSelected(AlignAction.Top); }
        private void _btnAlignV_Click(object sender, EventArgs e) { _panel.AlignSelected(AlignAction.VerticalCenter); }
        private void _btnAlignB_Click(object sender, EventArgs e) { _panel.AlignSelected(AlignAction.Bottom); }
        /// <summary>
        /// true distributes or centres horizontally, false vertically.
        /// </summary>
        private void _btnDistH_Click(object sender, EventArgs e) { _panel.DistributeSelected(true); }
        private void _btnDistV_Click(object sender, EventArgs e) { _panel.DistributeSelected(false); }
        private void _btnPageCenterH_Click(object sender, EventArgs e) { _panel.PageCenterSelected(true); }
        private void _btnPageCenterV_Click(object sender, EventArgs e) { _panel.PageCenterSelected(false); }

        private void _objList_SelectedIndexChanged(object sender, EventArgs e) { SyncSelectionFromList(); }

        private void _btnProperties_Click(object sender, EventArgs e) { OpenObjectProperty(); }
        private void _btnDelete_Click(object sender, EventArgs e) { DeleteSelected(); }

        // ============================================================
        // 右键菜单
        // ============================================================
        private void _menuRight_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Items that need a selection follow it. Grouping needs at least two objects, and
            // Paste needs a non-empty clipboard.
            bool has = _panel.SelectedObjects.Count > 0;
            _mCut.Enabled = has;
            _mCopy.Enabled = has;
            _mDel.Enabled = has;
            _mAll.Enabled = true;
            _mFront.Enabled = has;
            _mFwd.Enabled = has;
            _mBwd.Enabled = has;
            _mBack.Enabled = has;
            _mGroup.Enabled = has && _panel.SelectedObjects.Count >= 2;
            _mUngroup.Enabled = has;
            _mProp.Enabled = has;
            _mSetup.Enabled = true;
            _mBarSpace.Enabled = true;
            _mImg.Enabled = true;
            _mAllImg.Enabled = true;
            _mPaste.Enabled = (_clipboard.Count > 0);

            // Bar spacing shows only when the last selected object is a 1D barcode.
            bool isBarcode = has && _panel.SelectedObjects[_panel.SelectedObjects.Count - 1].ObjectType == ObjectType.Barcode1D;
            _mBarSpace.Visible = isBarcode;

            // Read-only mode disables every editing item. The two output items stay enabled; the
            // object image export returns on its own when nothing is selected.
            if (IsReadOnly)
            {
                _mCut.Enabled = false;
                _mCopy.Enabled = false;
                _mPaste.Enabled = false;
                _mDel.Enabled = false;
                _mAll.Enabled = false;
                _mFront.Enabled = false;
                _mFwd.Enabled = false;
                _mBwd.Enabled = false;
                _mBack.Enabled = false;
                _mGroup.Enabled = false;
                _mUngroup.Enabled = false;
                _mProp.Enabled = false;
                _mBarSpace.Enabled = false;
                _mSetup.Enabled = false;
            }
        }

        private void _mCut_Click(object sender, EventArgs e) { Cut(); }
        private void _mCopy_Click(object sender, EventArgs e) { Copy(); }
        private void _mPaste_Click(object sender, EventArgs e) { Paste(); }
        private void _mDel_Click(object sender, EventArgs e) { DeleteSelected(); }
        private void _mAll_Click(object sender, EventArgs e) { _panel.SelectAll(); }
        private void _mFront_Click(object sender, EventArgs e) { _panel.BringToFront(); }
        private void _mFwd_Click(object sender, EventArgs e) { _panel.BringForward(); }
        private void _mBwd_Click(object sender, EventArgs e) { _panel.SendBackward(); }
        private void _mBack_Click(object sender, EventArgs e) { _panel.SendToBack(); }
        private void _mGroup_Click(object sender, EventArgs e) { _panel.GroupSelected(); }
        private void _mUngroup_Click(object sender, EventArgs e) { _panel.UngroupSelected(); }
        private void _mProp_Click(object sender, EventArgs e) { OpenObjectProperty(); }
        private void _mBarSpace_Click(object sender, EventArgs e) { OpenBarSpaceAdjust(); }
        private void _mSetup_Click(object sender, EventArgs e) { OpenLabelSetup(); }
        private void _mImg_Click(object sender, EventArgs e) { SaveImageToPrinter(); }
        private void _mAllImg_Click(object sender, EventArgs e) { SaveWholeLabelToPrinter(); }

        // ============================================================
        // 窗体设计器代码
        // ============================================================
        protected override void Dispose(bool disposing)
        {
            // Only on explicit disposal; the finalizer path leaves managed components alone.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out all controls. They are added to the form in the order scroll host,
        /// right panel, toolbar, status strip, and docking handles the later-added ones first. So
        /// the status bar and toolbar take the edges, then the right panel, and the scroll host
        /// fills the rest. The font box accepts list entries only, the size box also takes typed
        /// text, KeyPreview is turned on for OnKeyDown, and the right panel starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this._toolbar = new ToolStrip();
            this._cmbFont = new ToolStripComboBox();
            this._cmbSize = new ToolStripComboBox();
            this._tsep1 = new ToolStripSeparator();
            this._btnBold = new ToolStripButton();
            this._btnItalic = new ToolStripButton();
            this._btnBlack = new ToolStripButton();
            this._tsep2 = new ToolStripSeparator();
            this._btnRotL = new ToolStripButton();
            this._btnRotR = new ToolStripButton();
            this._btnPageRotL = new ToolStripButton();
            this._btnPageRotR = new ToolStripButton();
            this._tsep3 = new ToolStripSeparator();
            this._btnAlignL = new ToolStripButton();
            this._btnAlignH = new ToolStripButton();
            this._btnAlignR = new ToolStripButton();
            this._btnAlignT = new ToolStripButton();
            this._btnAlignV = new ToolStripButton();
            this._btnAlignB = new ToolStripButton();
            this._tsep4 = new ToolStripSeparator();
            this._btnDistH = new ToolStripButton();
            this._btnDistV = new ToolStripButton();
            this._btnPageCenterH = new ToolStripButton();
            this._btnPageCenterV = new ToolStripButton();
            this._scrollHost = new Panel();
            this._panel = new LabelDesignPanel();
            this._status = new StatusStrip();
            this._lblPos = new ToolStripStatusLabel();
            this._sp = new ToolStripStatusLabel();
            this._lblInfo = new ToolStripStatusLabel();
            this._rightPanel = new Panel();
            this._btnPanel = new Panel();
            this._chkGrid = new CheckBox();
            this._btnProperties = new Button();
            this._btnDelete = new Button();
            this._objList = new ListBox();
            this._lblTitle = new Label();
            this._menuRight = new ContextMenuStrip(this.components);
            this._mCut = new ToolStripMenuItem();
            this._mCopy = new ToolStripMenuItem();
            this._mPaste = new ToolStripMenuItem();
            this._mDel = new ToolStripMenuItem();
            this._mAll = new ToolStripMenuItem();
            this._csep1 = new ToolStripSeparator();
            this._mFront = new ToolStripMenuItem();
            this._mFwd = new ToolStripMenuItem();
            this._mBwd = new ToolStripMenuItem();
            this._mBack = new ToolStripMenuItem();
            this._csep2 = new ToolStripSeparator();
            this._mGroup = new ToolStripMenuItem();
            this._mUngroup = new ToolStripMenuItem();
            this._csep3 = new ToolStripSeparator();
            this._mProp = new ToolStripMenuItem();
            this._mBarSpace = new ToolStripMenuItem();
            this._csep4 = new ToolStripSeparator();
            this._mSetup = new ToolStripMenuItem();
            this._csep5 = new ToolStripSeparator();
            this._mImg = new ToolStripMenuItem();
            this._mAllImg = new ToolStripMenuItem();
            this._toolbar.SuspendLayout();
            this._scrollHost.SuspendLayout();
            this._status.SuspendLayout();
            this._rightPanel.SuspendLayout();
            this._btnPanel.SuspendLayout();
            this._menuRight.SuspendLayout();
            this.SuspendLayout();
            //
            // _toolbar
            //
            this._toolbar.GripStyle = ToolStripGripStyle.Hidden;
            this._toolbar.Items.AddRange(new ToolStripItem[] {
                this._cmbFont, this._cmbSize, this._tsep1,
                this._btnBold, this._btnItalic, this._btnBlack, this._tsep2,
                this._btnRotL, this._btnRotR, this._btnPageRotL, this._btnPageRotR, this._tsep3,
                this._btnAlignL, this._btnAlignH, this._btnAlignR, this._btnAlignT, this._btnAlignV, this._btnAlignB, this._tsep4,
                this._btnDistH, this._btnDistV, this._btnPageCenterH, this._btnPageCenterV });
            this._toolbar.Location = new Point(0, 0);
            this._toolbar.Name = "_toolbar";
            this._toolbar.Padding = new Padding(5, 1, 5, 1);
            this._toolbar.Size = new Size(857, 27);
            this._toolbar.TabIndex = 0;
            //
            // _cmbFont
            //
            this._cmbFont.AutoSize = false;
            this._cmbFont.DropDownStyle = ComboBoxStyle.DropDownList;
            this._cmbFont.Name = "_cmbFont";
            this._cmbFont.Size = new Size(121, 25);
            this._cmbFont.SelectedIndexChanged += new EventHandler(this._cmbFont_SelectedIndexChanged);
            //
            // _cmbSize
            //
            this._cmbSize.AutoSize = false;
            this._cmbSize.DropDownStyle = ComboBoxStyle.DropDown;
            this._cmbSize.Name = "_cmbSize";
            this._cmbSize.Size = new Size(52, 25);
            this._cmbSize.SelectedIndexChanged += new EventHandler(this._cmbSize_SelectedIndexChanged);
            this._cmbSize.KeyDown += new KeyEventHandler(this._cmbSize_KeyDown);
            //
            // _tsep1
            //
            this._tsep1.Name = "_tsep1";
            this._tsep1.Size = new Size(6, 25);
            //
            // _btnBold
            //
            this._btnBold.CheckOnClick = true;
            this._btnBold.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this._btnBold.Font = new Font("Microsoft YaHei UI", 9F, FontStyle.Bold);
            this._btnBold.Name = "_btnBold";
            this._btnBold.Size = new Size(23, 22);
            this._btnBold.Text = "B";
            this._btnBold.ToolTipText = "粗体";
            this._btnBold.Click += new EventHandler(this._btnBold_Click);
            //
            // _btnItalic
            //
            this._btnItalic.CheckOnClick = true;
            this._btnItalic.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this._btnItalic.Font = new Font("Microsoft YaHei UI", 9F, FontStyle.Italic);
            this._btnItalic.Name = "_btnItalic";
            this._btnItalic.Size = new Size(23, 22);
            this._btnItalic.Text = "I";
            this._btnItalic.ToolTipText = "斜体";
            this._btnItalic.Click += new EventHandler(this._btnItalic_Click);
            //
            // _btnBlack
            //
            this._btnBlack.CheckOnClick = true;
            this._btnBlack.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this._btnBlack.Name = "_btnBlack";
            this._btnBlack.Size = new Size(23, 22);
            this._btnBlack.Text = "■";
            this._btnBlack.ToolTipText = "黑底(反白)";
            this._btnBlack.Click += new EventHandler(this._btnBlack_Click);
            //
            // _tsep2
            //
            this._tsep2.Name = "_tsep2";
            this._tsep2.Size = new Size(6, 25);
            //
            // _btnRotL
            //
            this._btnRotL.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._btnRotL.Name = "_btnRotL";
            this._btnRotL.Size = new Size(23, 22);
            this._btnRotL.Text = "⟲";
            this._btnRotL.ToolTipText = "左旋转（选中对象逆时针90°）";
            this._btnRotL.Click += new EventHandler(this._btnRotL_Click);
            //
            // _btnRotR
            //
            this._btnRotR.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._btnRotR.Name = "_btnRotR";
            this._btnRotR.Size = new Size(23, 22);
            this._btnRotR.Text = "⟳";
            this._btnRotR.ToolTipText = "旋转（选中对象顺时针90°）";
            this._btnRotR.Click += new EventHandler(this._btnRotR_Click);
            //
            // _btnPageRotL
            //
            this._btnPageRotL.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._btnPageRotL.Name = "_btnPageRotL";
            this._btnPageRotL.Size = new Size(23, 22);
            this._btnPageRotL.Text = "⇤";
            this._btnPageRotL.ToolTipText = "页面左旋转";
            this._btnPageRotL.Click += new EventHandler(this._btnPageRotL_Click);
            //
            // _btnPageRotR
            //
            this._btnPageRotR.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._btnPageRotR.Name = "_btnPageRotR";
            this._btnPageRotR.Size = new Size(23, 22);
            this._btnPageRotR.Text = "⇥";
            this._btnPageRotR.ToolTipText = "页面旋转";
            this._btnPageRotR.Click += new EventHandler(this._btnPageRotR_Click);
            //
            // _tsep3
            //
            this._tsep3.Name = "_tsep3";
            this._tsep3.Size = new Size(6, 25);
            //
            // _btnAlignL
            //
            this._btnAlignL.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._btnAlignL.Name = "_btnAlignL";
            this._btnAlignL.Size = new Size(24, 22);
            this._btnAlignL.Text = "⬅";
            this._btnAlignL.ToolTipText = "左对齐";
            this._btnAlignL.Click += new EventHandler(this._btnAlignL_Click);
            //
            // _btnAlignH
            //
            this._btnAlignH.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._btnAlignH.Name = "_btnAlignH";
            this._btnAlignH.Size = new Size(23, 22);
            this._btnAlignH.Text = "⇹";
            this._btnAlignH.ToolTipText = "水平居中";
            this._btnAlignH.Click += new EventHandler(this._btnAlignH_Click);
            //
            // _btnAlignR
            //
            this._btnAlignR.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._btnAlignR.Name = "_btnAlignR";
            this._btnAlignR.Size = new Size(28, 22);
            this._btnAlignR.Text = "➡";
            this._btnAlignR.ToolTipText = "右对齐";
            this._btnAlignR.Click += new EventHandler(this._btnAlignR_Click);
            //
            // _btnAlignT
            //
            this._btnAlignT.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._btnAlignT.Name = "_btnAlignT";
            this._btnAlignT.Size = new Size(23, 22);
            this._btnAlignT.Text = "⬆";
            this._btnAlignT.ToolTipText = "顶端对齐";
            this._btnAlignT.Click += new EventHandler(this._btnAlignT_Click);
            //
            // _btnAlignV
            //
            this._btnAlignV.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._btnAlignV.Name = "_btnAlignV";
            this._btnAlignV.Size = new Size(23, 22);
            this._btnAlignV.Text = "↕";
            this._btnAlignV.ToolTipText = "垂直居中";
            this._btnAlignV.Click += new EventHandler(this._btnAlignV_Click);
            //
            // _btnAlignB
            //
            this._btnAlignB.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._btnAlignB.Name = "_btnAlignB";
            this._btnAlignB.Size = new Size(23, 22);
            this._btnAlignB.Text = "⬇";
            this._btnAlignB.ToolTipText = "底端对齐";
            this._btnAlignB.Click += new EventHandler(this._btnAlignB_Click);
            //
            // _tsep4
            //
            this._tsep4.Name = "_tsep4";
            this._tsep4.Size = new Size(6, 25);
            //
            // _btnDistH
            //
            this._btnDistH.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._btnDistH.Name = "_btnDistH";
            this._btnDistH.Size = new Size(23, 22);
            this._btnDistH.Text = "⇆";
            this._btnDistH.ToolTipText = "水平等距";
            this._btnDistH.Click += new EventHandler(this._btnDistH_Click);
            //
            // _btnDistV
            //
            this._btnDistV.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._btnDistV.Name = "_btnDistV";
            this._btnDistV.Size = new Size(23, 22);
            this._btnDistV.Text = "⇅";
            this._btnDistV.ToolTipText = "垂直等距";
            this._btnDistV.Click += new EventHandler(this._btnDistV_Click);
            //
            // _btnPageCenterH
            //
            this._btnPageCenterH.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._btnPageCenterH.Name = "_btnPageCenterH";
            this._btnPageCenterH.Size = new Size(24, 22);
            this._btnPageCenterH.Text = "⭘";
            this._btnPageCenterH.ToolTipText = "页面水平居中";
            this._btnPageCenterH.Click += new EventHandler(this._btnPageCenterH_Click);
            //
            // _btnPageCenterV
            //
            this._btnPageCenterV.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this._btnPageCenterV.Name = "_btnPageCenterV";
            this._btnPageCenterV.Size = new Size(36, 22);
            this._btnPageCenterV.Text = "⭘⭘";
            this._btnPageCenterV.ToolTipText = "页面垂直居中";
            this._btnPageCenterV.Click += new EventHandler(this._btnPageCenterV_Click);
            //
            // _scrollHost
            //
            this._scrollHost.AutoScroll = true;
            this._scrollHost.BackColor = Color.FromArgb(240, 240, 240);
            this._scrollHost.Controls.Add(this._panel);
            this._scrollHost.Dock = DockStyle.Fill;
            this._scrollHost.Location = new Point(0, 27);
            this._scrollHost.Margin = new Padding(3, 2, 3, 2);
            this._scrollHost.Name = "_scrollHost";
            this._scrollHost.Size = new Size(668, 411);
            this._scrollHost.TabIndex = 1;
            //
            // _panel
            //
            this._panel.ActiveTool = DesignTool.Select;
            this._panel.BackColor = Color.White;
            this._panel.Location = new Point(0, 0);
            this._panel.Margin = new Padding(3, 2, 3, 2);
            this._panel.Name = "_panel";
            this._panel.PendingImagePath = null;
            this._panel.Size = new Size(171, 141);
            this._panel.TabIndex = 0;
            //
            // _status
            //
            this._status.Items.AddRange(new ToolStripItem[] { this._lblPos, this._sp, this._lblInfo });
            this._status.Location = new Point(0, 438);
            this._status.Name = "_status";
            this._status.Padding = new Padding(1, 0, 12, 0);
            this._status.Size = new Size(857, 22);
            this._status.TabIndex = 2;
            //
            // _lblPos
            //
            this._lblPos.Name = "_lblPos";
            this._lblPos.Size = new Size(129, 17);
            this._lblPos.Text = "X:0.00mm  Y:0.00mm";
            //
            // _sp
            //
            this._sp.Name = "_sp";
            this._sp.Size = new Size(16, 17);
            this._sp.Text = "  ";
            //
            // _lblInfo
            //
            this._lblInfo.Name = "_lblInfo";
            this._lblInfo.Size = new Size(32, 17);
            this._lblInfo.Text = "就绪";
            //
            // _rightPanel
            //
            this._rightPanel.BorderStyle = BorderStyle.FixedSingle;
            this._rightPanel.Controls.Add(this._btnPanel);
            this._rightPanel.Controls.Add(this._objList);
            this._rightPanel.Controls.Add(this._lblTitle);
            this._rightPanel.Dock = DockStyle.Right;
            this._rightPanel.Location = new Point(668, 27);
            this._rightPanel.Margin = new Padding(3, 2, 3, 2);
            this._rightPanel.Name = "_rightPanel";
            this._rightPanel.Size = new Size(189, 411);
            this._rightPanel.TabIndex = 3;
            this._rightPanel.Visible = false;
            //
            // _btnPanel
            //
            this._btnPanel.Controls.Add(this._chkGrid);
            this._btnPanel.Controls.Add(this._btnProperties);
            this._btnPanel.Controls.Add(this._btnDelete);
            this._btnPanel.Dock = DockStyle.Bottom;
            this._btnPanel.Location = new Point(0, 341);
            this._btnPanel.Margin = new Padding(3, 2, 3, 2);
            this._btnPanel.Name = "_btnPanel";
            this._btnPanel.Size = new Size(187, 68);
            this._btnPanel.TabIndex = 2;
            //
            // _chkGrid
            //
            this._chkGrid.AutoSize = true;
            this._chkGrid.Checked = true;
            this._chkGrid.CheckState = CheckState.Checked;
            this._chkGrid.Location = new Point(7, 4);
            this._chkGrid.Margin = new Padding(3, 2, 3, 2);
            this._chkGrid.Name = "_chkGrid";
            this._chkGrid.Size = new Size(72, 16);
            this._chkGrid.TabIndex = 0;
            this._chkGrid.Text = "显示网格";
            this._chkGrid.UseVisualStyleBackColor = true;
            //
            // _btnProperties
            //
            this._btnProperties.Location = new Point(7, 21);
            this._btnProperties.Margin = new Padding(3, 2, 3, 2);
            this._btnProperties.Name = "_btnProperties";
            this._btnProperties.Size = new Size(79, 18);
            this._btnProperties.TabIndex = 1;
            this._btnProperties.Text = "对象属性...";
            this._btnProperties.UseVisualStyleBackColor = true;
            this._btnProperties.Click += new EventHandler(this._btnProperties_Click);
            //
            // _btnDelete
            //
            this._btnDelete.Location = new Point(93, 21);
            this._btnDelete.Margin = new Padding(3, 2, 3, 2);
            this._btnDelete.Name = "_btnDelete";
            this._btnDelete.Size = new Size(79, 18);
            this._btnDelete.TabIndex = 2;
            this._btnDelete.Text = "删除对象";
            this._btnDelete.UseVisualStyleBackColor = true;
            this._btnDelete.Click += new EventHandler(this._btnDelete_Click);
            //
            // _objList
            //
            this._objList.Dock = DockStyle.Fill;
            this._objList.Font = new Font("宋体", 9F);
            this._objList.FormattingEnabled = true;
            this._objList.ItemHeight = 12;
            this._objList.Location = new Point(0, 17);
            this._objList.Margin = new Padding(3, 2, 3, 2);
            this._objList.Name = "_objList";
            this._objList.Size = new Size(187, 392);
            this._objList.TabIndex = 1;
            this._objList.SelectedIndexChanged += new EventHandler(this._objList_SelectedIndexChanged);
            //
            // _lblTitle
            //
            this._lblTitle.Dock = DockStyle.Top;
            this._lblTitle.Font = new Font("宋体", 10F, FontStyle.Bold);
            this._lblTitle.Location = new Point(0, 0);
            this._lblTitle.Name = "_lblTitle";
            this._lblTitle.Size = new Size(187, 17);
            this._lblTitle.TabIndex = 0;
            this._lblTitle.Text = "对象列表";
            this._lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            //
            // _menuRight
            //
            this._menuRight.Items.AddRange(new ToolStripItem[] {
                this._mCut, this._mCopy, this._mPaste, this._mDel, this._mAll, this._csep1,
                this._mFront, this._mFwd, this._mBwd, this._mBack, this._csep2,
                this._mGroup, this._mUngroup, this._csep3,
                this._mProp, this._mBarSpace, this._csep4,
                this._mSetup, this._csep5,
                this._mImg, this._mAllImg });
            this._menuRight.Name = "_menuRight";
            this._menuRight.Size = new Size(197, 386);
            this._menuRight.Opening += new CancelEventHandler(this._menuRight_Opening);
            //
            // _mCut
            //
            this._mCut.Name = "_mCut";
            this._mCut.Size = new Size(196, 22);
            this._mCut.Text = "剪切";
            this._mCut.Click += new EventHandler(this._mCut_Click);
            //
            // _mCopy
            //
            this._mCopy.Name = "_mCopy";
            this._mCopy.Size = new Size(196, 22);
            this._mCopy.Text = "复制";
            this._mCopy.Click += new EventHandler(this._mCopy_Click);
            //
            // _mPaste
            //
            this._mPaste.Name = "_mPaste";
            this._mPaste.Size = new Size(196, 22);
            this._mPaste.Text = "粘贴";
            this._mPaste.Click += new EventHandler(this._mPaste_Click);
            //
            // _mDel
            //
            this._mDel.Name = "_mDel";
            this._mDel.Size = new Size(196, 22);
            this._mDel.Text = "删除";
            this._mDel.Click += new EventHandler(this._mDel_Click);
            //
            // _mAll
            //
            this._mAll.Name = "_mAll";
            this._mAll.Size = new Size(196, 22);
            this._mAll.Text = "全选";
            this._mAll.Click += new EventHandler(this._mAll_Click);
            //
            // _csep1
            //
            this._csep1.Name = "_csep1";
            this._csep1.Size = new Size(193, 6);
            //
            // _mFront
            //
            this._mFront.Name = "_mFront";
            this._mFront.Size = new Size(196, 22);
            this._mFront.Text = "移到最前";
            this._mFront.Click += new EventHandler(this._mFront_Click);
            //
            // _mFwd
            //
            this._mFwd.Name = "_mFwd";
            this._mFwd.Size = new Size(196, 22);
            this._mFwd.Text = "前移";
            this._mFwd.Click += new EventHandler(this._mFwd_Click);
            //
            // _mBwd
            //
            this._mBwd.Name = "_mBwd";
            this._mBwd.Size = new Size(196, 22);
            this._mBwd.Text = "后移";
            this._mBwd.Click += new EventHandler(this._mBwd_Click);
            //
            // _mBack
            //
            this._mBack.Name = "_mBack";
            this._mBack.Size = new Size(196, 22);
            this._mBack.Text = "移到最后";
            this._mBack.Click += new EventHandler(this._mBack_Click);
            //
            // _csep2
            //
            this._csep2.Name = "_csep2";
            this._csep2.Size = new Size(193, 6);
            //
            // _mGroup
            //
            this._mGroup.Name = "_mGroup";
            this._mGroup.Size = new Size(196, 22);
            this._mGroup.Text = "群组";
            this._mGroup.Click += new EventHandler(this._mGroup_Click);
            //
            // _mUngroup
            //
            this._mUngroup.Name = "_mUngroup";
            this._mUngroup.Size = new Size(196, 22);
            this._mUngroup.Text = "解除群组";
            this._mUngroup.Click += new EventHandler(this._mUngroup_Click);
            //
            // _csep3
            //
            this._csep3.Name = "_csep3";
            this._csep3.Size = new Size(193, 6);
            //
            // _mProp
            //
            this._mProp.Name = "_mProp";
            this._mProp.Size = new Size(196, 22);
            this._mProp.Text = "属性";
            this._mProp.Click += new EventHandler(this._mProp_Click);
            //
            // _mBarSpace
            //
            this._mBarSpace.Name = "_mBarSpace";
            this._mBarSpace.Size = new Size(196, 22);
            this._mBarSpace.Text = "条码间距调整";
            this._mBarSpace.Click += new EventHandler(this._mBarSpace_Click);
            //
            // _csep4
            //
            this._csep4.Name = "_csep4";
            this._csep4.Size = new Size(193, 6);
            //
            // _mSetup
            //
            this._mSetup.Name = "_mSetup";
            this._mSetup.Size = new Size(196, 22);
            this._mSetup.Text = "标签格式设置";
            this._mSetup.Click += new EventHandler(this._mSetup_Click);
            //
            // _csep5
            //
            this._csep5.Name = "_csep5";
            this._csep5.Size = new Size(193, 6);
            //
            // _mImg
            //
            this._mImg.Name = "_mImg";
            this._mImg.Size = new Size(196, 22);
            this._mImg.Text = "保存图片到打印机";
            this._mImg.Click += new EventHandler(this._mImg_Click);
            //
            // _mAllImg
            //
            this._mAllImg.Name = "_mAllImg";
            this._mAllImg.Size = new Size(196, 22);
            this._mAllImg.Text = "保存整个标签到打印机";
            this._mAllImg.Click += new EventHandler(this._mAllImg_Click);
            //
            // LabelForm
            //
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.SteelBlue;
            this.ClientSize = new Size(857, 460);
            this.Controls.Add(this._scrollHost);
            this.Controls.Add(this._rightPanel);
            this.Controls.Add(this._toolbar);
            this.Controls.Add(this._status);
            this.KeyPreview = true;
            this.Margin = new Padding(3, 2, 3, 2);
            this.Name = "LabelForm";
            this.Text = "未命名标签";
            this._toolbar.ResumeLayout(false);
            this._toolbar.PerformLayout();
            this._scrollHost.ResumeLayout(false);
            this._status.ResumeLayout(false);
            this._status.PerformLayout();
            this._rightPanel.ResumeLayout(false);
            this._btnPanel.ResumeLayout(false);
            this._btnPanel.PerformLayout();
            this._menuRight.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
