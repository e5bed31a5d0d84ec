/*
 * Holds the process-wide UI language (Simplified Chinese, Traditional Chinese or English), saves
 * it to lang.config in the program directory, and translates text. T picks one of three literal
 * strings passed inline. Apply walks a form's controls, menus, toolbar items and status items and
 * swaps texts found in a static dictionary keyed by control name. Load sets Current from the file
 * and Apply reads Current, so a form that is already open only changes language when Apply runs on
 * it again after the switch.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SelvaLia
{
    // 软件多语言服务：简体 / 繁体 / 英文（按控件名查映射）
    public static class LangService
    {
        /// <summary>
        /// These codes are also used as culture names when the UI culture is set.
        /// </summary>
        public const string L_ZH = "zh-CN";
        public const string L_TW = "zh-Hant";
        public const string L_EN = "en";

        /// <summary>
        /// Simplified Chinese is the default until Load runs or Current is set.
        /// </summary>
        private static string _current = L_ZH;
        // 控件名 → {zh-CN, zh-Hant, en}
        private static readonly Dictionary<string, string[]> _texts;

        public static string Current
        {
            get { return _current; }
            // Any value other than the two alternative codes, including null, becomes zh-CN. Only
            // the calling thread's UI culture is changed, and a failure to create the culture is
            // ignored.
            set
            {
                if (value == L_TW || value == L_EN) _current = value;
                else _current = L_ZH;
                try { System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(_current); }
                catch { }
            }
        }

        public static bool IsZh { get { return _current == L_ZH; } }
        public static bool IsTw { get { return _current == L_TW; } }
        public static bool IsEn { get { return _current == L_EN; } }

        /// <summary>
        /// Used for text that is not tied to a control name, such as error messages. Any state
        /// other than en or zh-Hant returns the zh argument.
        /// </summary>
        public static string T(string zh, string tw, string en)
        {
            if (IsEn) return en;
            if (IsTw) return tw;
            return zh;
        }

        /// <summary>
        /// Assigns through the indexer, so a later Add with the same name replaces the earlier
        /// entry instead of throwing.
        /// </summary>
        private static void Add(string name, string zh, string tw, string en)
        {
            _texts[name] = new string[] { zh, tw, en };
        }

        /// <summary>
        /// Each array holds the translations in the order zh-CN, zh-Hant, en, which matches the
        /// indexes read by CurrentText and the comparisons in SetControlText and SetItemText. The
        /// same text appears under several keys because lookup is by control name.
        /// </summary>
        static LangService()
        {
            _texts = new Dictionary<string, string[]>();

            // ===== 字典（未列的文本直接原样显示）=====
            Add("MainForm", "SelvaLia 标签设计软件", "SelvaLia 標籤設計軟體", "SelvaLia Label Designer");
            // 菜单
            Add("mFile", "文件(&F)", "檔案(&F)", "&File");
            Add("mNew", "新建(&N)", "新建(&N)", "&New");
            Add("mOpen", "打开(&O)...", "開啟(&O)...", "&Open...");
            Add("mSave", "保存(&S)", "儲存(&S)", "&Save");
            Add("mSaveAs", "另存为(&A)...", "另存新檔(&A)...", "Save &As...");
            Add("mClose", "关闭(&C)", "關閉(&C)", "&Close");
            Add("mCloseAll", "关闭所有", "全部關閉", "Close &All");
            Add("mPrint", "打印(&P)", "列印(&P)", "&Print");
            Add("mPrintPreview", "打印预览(&V)", "列印預覽(&V)", "Print Pre&view");
            Add("mPrintPdf", "打印PDF文件", "列印PDF檔案", "Print PDF &File");
            Add("mDelete", "删除", "刪除", "&Delete");
            Add("mExit", "退出(&X)", "結束(&X)", "E&xit");
            Add("mEdit", "编辑(&E)", "編輯(&E)", "&Edit");
            Add("mUndo", "撤销(&U)", "復原(&U)", "&Undo");
            Add("mRedo", "恢复(&R)", "重做(&R)", "&Redo");
            Add("mDeleteSel", "删除(&D)", "刪除(&D)", "&Delete");
            Add("mView", "查看(&V)", "檢視(&V)", "&View");
            Add("mFit", "撑满窗口", "撐滿視窗", "Fit to &Window");
            Add("mZoomIn", "放大", "放大", "Zoom &In");
            Add("mZoomOut", "缩小", "縮小", "Zoom &Out");
            Add("mCreate", "创建(&C)", "建立(&C)", "&Create");
            Add("mBarcode1D", "一维条码(&1)", "一維條碼(&1)", "1D Bar&code");
            Add("mQrCode", "二维条码(&2)", "二維條碼(&2)", "2D &Code");
            Add("mText", "文字(&3)", "文字(&3)", "&Text");
            Add("mLine", "直线(&4)", "直線(&4)", "&Line");
            Add("mSlash", "斜线(&5)", "斜線(&5)", "S&lash");
            Add("mRect", "矩形圆形(&6)", "矩形圓形(&6)", "Rect&angle");
            Add("mTable", "表格(&7)", "表格(&7)", "&Table");
            Add("mImage", "图片(&8)", "圖片(&8)", "&Image");
            Add("mRfid", "RFID(&9)", "RFID(&9)", "&RFID");
            Add("mDb", "数据库(&D)", "資料庫(&D)", "&Database");
            Add("mDbSetup", "设置数据库...", "設定資料庫...", "Database Se&tup...");
            Add("mDbSelect", "选择数据库记录...", "選擇資料庫記錄...", "Select &Record...");
            Add("mSetup", "设置(&S)", "設定(&S)", "&Setup");
            Add("mLang", "语言(&L)", "語言(&L)", "&Language");
            // The three language entries show each language in its own script, whatever the
            // current language is.
            Add("mLangZh", "中文", "中文", "中文");
            Add("mLangTw", "繁體中文", "繁體中文", "繁體中文");
            Add("mLangEn", "English", "English", "English");
            Add("mAssoc", "设置文件关联", "設定檔案關聯", "File &Association");
            Add("mSecurity", "文件安全性设置", "檔案安全性設定", "File &Security");
            Add("mPrinter", "设置打印机...", "設定印表機...", "&Printer...");
            Add("mNetPrinter", "网络打印机...", "網路印表機...", "&Network Printer...");
            Add("mRfidCal", "RFID标签校准...", "RFID標籤校正...", "RFID &Calibration...");
            Add("mWin", "窗口(&W)", "視窗(&W)", "&Window");
            Add("mCascade", "层叠", "重疊顯示", "&Cascade");
            Add("mTileH", "横向平铺", "水平並排", "Tile &Horizontal");
            Add("mTileV", "纵向平铺", "垂直並排", "Tile &Vertical");
            Add("mHelp", "帮助(&H)", "說明(&H)", "&Help");
            Add("mHelpDoc", "使用说明", "使用說明", "&Documentation");
            Add("mAbout", "关于软件(&A)", "關於軟體(&A)", "&About");
            Add("mVisit", "访问公司网站", "造訪公司網站", "&Visit Website");
            // 工具栏按钮
            Add("_tbCut", "剪切", "剪下", "Cut");
            Add("_tbCopy", "复制", "複製", "Copy");
            Add("_tbPaste", "粘贴", "貼上", "Paste");
            Add("_tbUndo", "撤销", "復原", "Undo");
            Add("_tbRedo", "恢复", "重做", "Redo");
            Add("_tbLabelSetup", "标签格式设置", "標籤格式設定", "Label Setup");
            Add("_tbPrintPreview", "打印预览", "列印預覽", "Preview");
            Add("_tbPrint", "打印", "列印", "Print");
            Add("_tbSelect", "默认", "預設", "Select");
            Add("_tbBarcode1D", "一维条码", "一維條碼", "1D Code");
            Add("_tbQrCode", "二维条码", "二維條碼", "2D Code");
            Add("_tbText", "文字", "文字", "Text");
            Add("_tbLine", "直线", "直線", "Line");
            Add("_tbSlash", "斜线", "斜線", "Slash");
            Add("_tbRect", "矩形圆形", "矩形圓形", "Rect");
            Add("_tbTable", "表格", "表格", "Table");
            Add("_tbImage", "图片", "圖片", "Image");
            Add("_tbRfid", "RFID", "RFID", "RFID");
            Add("_tbDbSetup", "设置数据库", "設定資料庫", "DB Setup");
            Add("_tbDbSelect", "选择数据库记录", "選擇資料庫記錄", "Select Record");
            Add("_tbDbRefresh", "刷新", "重新整理", "Refresh");
            Add("_tbDbFirst", "首条", "第一筆", "First");
            Add("_tbDbPrev", "上一条", "上一筆", "Prev");
            Add("_tbDbNext", "下一条", "下一筆", "Next");
            Add("_tbDbLast", "末条", "最後一筆", "Last");
            Add("_tbZoomIn", "放大", "放大", "Zoom In");
            Add("_tbZoomOut", "缩小", "縮小", "Zoom Out");
            Add("_tbFit", "自适应", "自動調整", "Fit");
            Add("_lblMsg", "就绪", "就緒", "Ready");
            // 标签设计窗体
            Add("LabelForm", "未命名标签", "未命名標籤", "Untitled Label");
            Add("_chkGrid", "显示网格", "顯示格線", "Show Grid");
            Add("_btnProperties", "对象属性...", "物件屬性...", "Properties...");
            Add("_btnDelete", "删除对象", "刪除物件", "Delete Object");
            Add("_lblTitle", "对象列表", "物件清單", "Object List");
            Add("_lblInfo", "就绪", "就緒", "Ready");
            // 标签右键菜单
            Add("_mCut", "剪切", "剪下", "Cut");
            Add("_mCopy", "复制", "複製", "Copy");
            Add("_mPaste", "粘贴", "貼上", "Paste");
            Add("_mDel", "删除", "刪除", "Delete");
            Add("_mAll", "全选", "全選", "Select All");
            Add("_mFront", "移到最前", "移到最前", "Bring to Front");
            Add("_mFwd", "前移", "前移", "Forward");
            Add("_mBwd", "后移", "後移", "Backward");
            Add("_mBack", "移到最后", "移到最后", "Send to Back");
            Add("_mGroup", "群组", "群組", "Group");
            Add("_mUngroup", "解除群组", "解除群組", "Ungroup");
            Add("_mProp", "属性", "屬性", "Properties");
            Add("_mBarSpace", "条码间距调整", "條碼間距調整", "Bar Space Adjust");
            Add("_mSetup", "标签格式设置", "標籤格式設定", "Label Setup");
            Add("_mImg", "保存图片到打印机", "儲存圖片到印表機", "Save Image to Printer");
            Add("_mAllImg", "保存整个标签到打印机", "儲存整個標籤到印表機", "Save Whole Label to Printer");
        }

        // ===== 配置持久化：程序目录下 lang.config =====
        private static string ConfigPath
        {
            get { return Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "lang.config"); }
        }

        /// <summary>
        /// The file content is trimmed, and only the exact codes zh-Hant or en are honored. A
        /// missing file, unknown content or a read error all fall back to zh-CN. Assigning Current
        /// also updates the UI culture.
        /// </summary>
        public static void Load()
        {
            try
            {
                if (File.Exists(ConfigPath))
                {
                    string v = File.ReadAllText(ConfigPath).Trim();
                    if (v == L_TW || v == L_EN) Current = v;
                    else Current = L_ZH;
                }
                else
                {
                    Current = L_ZH;
                }
            }
            catch
            {
                Current = L_ZH;
            }
        }

        public static void Save()
        {
            // Write errors are swallowed, so the choice may simply not be saved.
            try { File.WriteAllText(ConfigPath, Current); }
            catch { }
        }

        // ===== 运行时切换：按控件名查字典，替换当前窗体语言 =====
        public static void Apply(Form form)
        {
            if (form == null) return;
            // The form's own caption is looked up by form.Name before its child controls are
            // visited.
            SetControlText(form, form.Name);
            foreach (Control c in form.Controls)
                ApplyTree(c);
        }

        /// <summary>
        /// MenuStrip and StatusStrip derive from ToolStrip, so their items are visited by both
        /// their own branch and the ToolStrip branch. This is harmless because an already
        /// translated text still matches a stored entry and is set to the same value again.
        /// </summary>
        private static void ApplyTree(Control c)
        {
            if (c == null) return;
            SetControlText(c, c.Name);
            MenuStrip ms = c as MenuStrip;
            if (ms != null)
            {
                foreach (ToolStripItem it in ms.Items)
                    ApplyMenuItem(it as ToolStripMenuItem);
            }
            ToolStrip ts = c as ToolStrip;
            if (ts != null)
            {
                foreach (ToolStripItem it in ts.Items)
                    ApplyToolItem(it);
            }
            StatusStrip ss = c as StatusStrip;
            if (ss != null)
            {
                foreach (ToolStripItem it in ss.Items)
                    ApplyToolItem(it);
            }
            foreach (Control ch in c.Controls)
                ApplyTree(ch);
        }

        /// <summary>
        /// Recurses through drop-down items. Separators and other non-menu items cast to null and
        /// are ignored.
        /// </summary>
        private static void ApplyMenuItem(ToolStripMenuItem mi)
        {
            if (mi == null) return;
            SetItemText(mi, mi.Name);
            foreach (ToolStripItem it in mi.DropDownItems)
                ApplyMenuItem(it as ToolStripMenuItem);
        }

        private static void ApplyToolItem(ToolStripItem it)
        {
            ToolStripMenuItem mi = it as ToolStripMenuItem;
            if (mi != null)
            {
                ApplyMenuItem(mi);
            }
            else
            {
                SetItemText(it, it.Name);
            }
        }

        // 文本匹配任一语言（中/繁/英）则替换为当前语言
        private static void SetControlText(Control c, string name)
        {
            // Replaces the text only when it equals one of the three stored translations, so
            // runtime text is left alone. For example, a label showing "Ready" becomes "就緒" under
            // zh-Hant, but a label showing a different status message keeps it.
            if (c == null || string.IsNullOrEmpty(name)) return;
            string[] v;
            if (!_texts.TryGetValue(name, out v)) return;
            if (c.Text != v[0] && c.Text != v[1] && c.Text != v[2]) return;
            c.Text = CurrentText(v);
        }

        /// <summary>
        /// Text and ToolTipText are checked separately against the stored translations, so a button
        /// can have one, both or neither updated.
        /// </summary>
        private static void SetItemText(ToolStripItem it, string name)
        {
            if (it == null || string.IsNullOrEmpty(name)) return;
            string[] v;
            if (!_texts.TryGetValue(name, out v)) return;
            if (it.Text == v[0] || it.Text == v[1] || it.Text == v[2])
                it.Text = CurrentText(v);
            ToolStripButton b = it as ToolStripButton;
            if (b != null && !string.IsNullOrEmpty(b.ToolTipText))
            {
                if (b.ToolTipText == v[0] || b.ToolTipText == v[1] || b.ToolTipText == v[2])
                    b.ToolTipText = CurrentText(v);
            }
        }

        private static string CurrentText(string[] v)
        {
            // Index 2 is English, index 1 is Traditional Chinese, and index 0 is used otherwise.
            if (IsEn) return v[2];
            if (IsTw) return v[1];
            return v[0];
        }

        // 按控件名取三种语言文本
        public static string[] Get(string name)
        {
            // Returns the stored array itself, in zh, tw, en order, or null for an unknown name.
            string[] texts;
            if (_texts.TryGetValue(name, out texts)) return texts;
            return null;
        }
    }
}
