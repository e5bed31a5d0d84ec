/*
 * Implements the main window: an MDI container that hosts one label-design child window per
 * document and routes menu, toolbar, shortcut and drag-drop commands to whichever child is active.
 * Most commands go through ActiveForm_Do, which calls the active child or shows a notice when
 * there is none. New and opened children are wired to status-bar and tool-check updates when they
 * are created. Whenever the active child changes or reports a change, OnActiveChildChanged
 * refreshes the status text, the checked tool button and the read-only enabling together. Language
 * changes are saved and then applied to this form and to every open child.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;

namespace SelvaLia
{
    [System.ComponentModel.DesignerCategory("Form")]
    public class MainForm : Form
    {
        /// <summary>
        /// Maps each of the ten design tools to its toolbar button so UpdateToolCheck can check
        /// exactly the button of the active tool. The clipboard, undo, print, database and zoom
        /// buttons are not in this map and are never checked by it.
        /// </summary>
        private readonly Dictionary<DesignTool, ToolStripButton> _toolButtons = new Dictionary<DesignTool, ToolStripButton>();
        /// <summary>
        /// Next number for an untitled window title. CreateLabelForm increments it after each
        /// untitled window and resets it to 1 when the last child closes.
        /// </summary>
        private int _newCounter = 1;   // “新建”标签编号

        /// <summary>
        /// The parameterless overload passes null, which takes the "create one empty untitled
        /// window" branch below.
        /// </summary>
        public MainForm() : this(null) { }

        public MainForm(string openFile)
        {
            // Must run first: every control field used by the rest of the constructor is created
            // here.
            InitializeComponent();

            // 窗体图标（Logo 水滴 + 标签，设置标签页也会沿用此图标）
            Icon = AppIcons.Logo;

            // Fills the tool map before anything can call UpdateToolCheck; an empty map would
            // leave every tool button unchecked.
            RegisterToolButtons();

            // 应用当前语言（中文/繁體/English）到整个菜单栏
            LangService.Apply(this);
            // Runs after LangService.Apply(this) so the checked language item matches the language
            // just applied.
            UpdateLangCheck();

            // 根据当前文件关联状态决定菜单项是否显示
            UpdateAssociationMenu();
            // Re-evaluated each time the Settings menu opens, so the association item hides as
            // soon as the association exists, for example after _mAssoc_Click.
            mSetup.DropDownOpening += (s, e) => UpdateAssociationMenu();

            // 支持将 .spn 模板文件拖文件到本窗体打开
            this.AllowDrop = true;
            // DragEnter decides whether the drop is allowed; DragDrop then opens the files.
            this.DragEnter += MainForm_DragEnter;
            this.DragDrop += MainForm_DragDrop;

            // 设计器实例化本窗体时不创建真实子窗口，也不挂载运行时事件
            // （否则 Visual Studio 的设计/预览也会弹出一个真实的 LabelForm）
            if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime)
                return;

            // 标签页切换时：刷新标题/状态栏/工具选中状态/只读控件
            MdiChildActivate += (s, e) => OnActiveChildChanged();

            // A file passed at startup is opened only when the window is first shown, so the child
            // and any error box appear over a visible main window. Otherwise one empty untitled
            // window is created straight away.
            if (!string.IsNullOrEmpty(openFile))
            {
                // Shown fires once per form, so the file is loaded only once.
                Shown += (s, e) => OpenDocumentSafely(openFile);
            }
            else
            {
                // Passing false skips the label setup dialog and gives the window an "Untitled"
                // title with the next number.
                CreateLabelForm(false);
            }
        }

        /// <summary>待命令行/启动参数打开的文件，在主窗体显示时加载</summary>
        private void OpenDocumentSafely(string file)
        {
            // Any exception from creating or loading becomes a warning box instead of escaping the
            // Shown handler.
            try
            {
                var lf = CreateLabelForm(false);
                // A null result means the window was not created, for example because access to
                // its security settings was denied; nothing is loaded then.
                if (lf != null) lf.LoadDocument(file);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, LangService.T("打开模板失败：", "開啟範本失敗：", "Failed to open template: ") + ex.Message,
                    "SelvaLia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Each key gets exactly one button. Adding a tool means adding its button here, in
        /// UpdateReadOnlyState and in the toolbar layout.
        /// </summary>
        private void RegisterToolButtons()
        {
            _toolButtons[DesignTool.Select] = _tbSelect;
            _toolButtons[DesignTool.Barcode1D] = _tbBarcode1D;
            _toolButtons[DesignTool.QrCode] = _tbQrCode;
            _toolButtons[DesignTool.Text] = _tbText;
            _toolButtons[DesignTool.Line] = _tbLine;
            _toolButtons[DesignTool.Slash] = _tbSlash;
            _toolButtons[DesignTool.Rectangle] = _tbRect;
            _toolButtons[DesignTool.Table] = _tbTable;
            _toolButtons[DesignTool.Image] = _tbImage;
            _toolButtons[DesignTool.Rfid] = _tbRfid;
        }

        // ==================== 拖放打开模板 ====================

        /// <summary>拖入文件时：只接受 .spn 模板文件，显示复制光标</summary>
        private void MainForm_DragEnter(object sender, DragEventArgs e)
        {
            // The default is None, so anything without a file list, or whose first file is not
            // .spn, shows the no-drop cursor.
            e.Effect = DragDropEffects.None;
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
                // Only the first file is checked and the comparison is case-insensitive through
                // ToLower. For example, [a.spn, b.txt] is accepted, while [b.txt, a.spn] is
                // refused.
                if (files != null && files.Length > 0 && System.IO.Path.GetExtension(files[0]).ToLower() == ".spn")
                    e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>松开文件：逐个打开拖入的 .spn 模板文件</summary>
        private void MainForm_DragDrop(object sender, DragEventArgs e)
        {
            // The data is checked again because DragDrop does not depend on what DragEnter
            // decided.
            if (!e.Data.GetDataPresent(DataFormats.FileDrop)) return;
            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (files == null || files.Length == 0) return;

            // Each .spn file gets its own new window; other extensions are skipped without a
            // message.
            foreach (string file in files)
            {
                if (System.IO.Path.GetExtension(file).ToLower() != ".spn") continue;
                LabelForm lf = CreateLabelForm(false);
                if (lf != null)
                {
                    // A load failure is reported per file, so the remaining files in the drop
                    // still open.
                    try { lf.LoadDocument(file); }
                    catch (Exception ex)
                    {
                        MessageBox.Show(this, LangService.T("打开模板失败：", "開啟範本失敗：", "Failed to open template: ") + ex.Message,
                            "SelvaLia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        /// <summary>活动标签页切换/创建后，更新标题、位置信息、按钮选中与只读状态</summary>
        private void OnActiveChildChanged()
        {
            // Sets the status text from the active child. For example, with C:\a.spn open
            // read-only in English it shows "Current label: C:\a.spn (Read-only)", and an unsaved
            // window shows "Untitled".
            if (ActiveMdiChild is LabelForm lf)
            {
                _lblMsg.Text = LangService.T("当前标签：", "目前標籤：", "Current label: ")
                    + (string.IsNullOrEmpty(lf.CurrentFile) ? LangService.T("未命名", "未命名", "Untitled") : lf.CurrentFile);
                if(lf.IsReadOnly)_lblMsg.Text += LangService.T("（只读）", "（唯讀）", " (Read-only)");
            }
            else
            {
                // No active child happens when the last child closes or a non-label child is
                // active.
                _lblMsg.Text = LangService.T("就绪", "就緒", "Ready");
            }
			
            // Tool checks and enabling are refreshed on every call, so these two must stay in step
            // with the status text whenever the active child changes.
            UpdateToolCheck();
            UpdateReadOnlyState();
        }

        /// <summary>
        /// A button is checked only when an active LabelForm exists and its DesignPanel's active
        /// tool equals the button's key. With no active child, every tool button is unchecked,
        /// including Select.
        /// </summary>
        private void UpdateToolCheck()
        {
            var active = ActiveMdiChild as LabelForm;
            foreach (var pair in _toolButtons)
                pair.Value.Checked = active != null && active.DesignPanel.ActiveTool == pair.Key;
        }

        /// <summary>根据活动子窗口是否为只读模板，禁用/启用相关按钮与菜单</summary>
        private void UpdateReadOnlyState()
        {
            // With no active child, ro is false and everything is enabled. Clicks then reach
            // ActiveForm_Do, which shows the "no window" notice.
            var lf = ActiveLabelForm();
            bool ro = lf != null && lf.IsReadOnly;

            // Read-only disables the drawing tools, clipboard, undo/redo, label setup and the Edit
            // and Create menus. Print, preview, zoom, fit and the database buttons stay enabled.
            _tbSelect.Enabled = !ro;
            _tbBarcode1D.Enabled = !ro;
            _tbQrCode.Enabled = !ro;
            _tbText.Enabled = !ro;
            _tbLine.Enabled = !ro;
            _tbSlash.Enabled = !ro;
            _tbRect.Enabled = !ro;
            _tbTable.Enabled = !ro;
            _tbImage.Enabled = !ro;
            _tbRfid.Enabled = !ro;
            _tbCut.Enabled = !ro;
            _tbCopy.Enabled = !ro;
            _tbPaste.Enabled = !ro;
            _tbUndo.Enabled = !ro;
            _tbRedo.Enabled = !ro;
            _tbLabelSetup.Enabled = !ro;

            mEdit.Enabled = !ro;
            mCreate.Enabled = !ro;
        }

        /// <summary>
        /// Null when there is no active child or the active child is not a LabelForm.
        /// </summary>
        private LabelForm ActiveLabelForm()
        {
            return ActiveMdiChild as LabelForm;
        }

        /// <summary>
        /// Common gate for commands that need a document: it runs the action on the active
        /// LabelForm, or shows the notice instead.
        /// </summary>
        private void ActiveForm_Do(Action<LabelForm> action)
        {
            var lf = ActiveLabelForm();
            if (lf != null) action(lf);
            else MsgNoActive();
        }

        private void MsgNoActive()
        {
            MessageBox.Show(this, LangService.T("请先新建或打开一个标签窗口。", "請先新建或開啟一個標籤視窗。", "Please create or open a label window first."),
                LangService.T("提示", "提示", "Notice"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void MsgTodo(string feature)
        {
            // The feature name replaces the literal {0} placeholder in the text of the current
            // language.
            MessageBox.Show(this, LangService.T("功能“{0}”将在后续版本提供。", "功能「{0}」將在後續版本提供。", "Feature \"{0}\" will be provided in a later version.").Replace("{0}", feature), LangService.T("提示", "提示", "Notice"),
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Builds a multi-line text from the localized lines plus AppVersion's version and release
        /// date, and shows it in one information box.
        /// </summary>
        private void ShowAbout()
        {
            string msg =
                LangService.T("SelvaLia 标签设计软件", "SelvaLia 標籤設計軟體", "SelvaLia Label Designer") + "\n\n" +
                LangService.T("版　　本：", "版　　本：", "Version: ") + AppVersion.Version + "\n" +
                LangService.T("更新日期：", "更新日期：", "Updated: ") + AppVersion.ReleaseDate + "\n\n" +
                LangService.T("单位名称：示例软件有限公司", "單位名稱：示例軟體有限公司", "Company: Example Software Co., Ltd.") + "\n" +
                LangService.T("地　　址：示例市示例路1号", "地　　址：示例市示例路1號", "Address: No.1 Example Road, Example City") + "\n" +
                LangService.T("电　　话：000-00000000", "電　　話：000-00000000", "Tel: 000-00000000") + "\n" +
                LangService.T("网　　址：http://www.vendor.example", "網　　址：http://www.vendor.example", "Web: http://www.vendor.example");
            MessageBox.Show(this, msg, LangService.T("关于软件", "關於軟體", "About"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 新建子窗口：askSetup 为 true 时先弹出标签格式设置框
        /// </summary>
        private LabelForm CreateLabelForm(bool askSetup)
        {
            // A fresh document is created first so the setup dialog can edit its defaults before
            // any window exists.
            LabelDocument doc = new LabelDocument();
            if (askSetup)
            {
                using (LabelSetupForm frm = new LabelSetupForm(doc))
                {
                    // Cancelling the setup dialog returns null and creates no window; the using
                    // block still disposes the dialog.
                    if (frm.ShowDialog(this) != DialogResult.OK)
                        return null;
                    // The dialog's values are copied into the document only on OK.
                    frm.ApplyTo(doc);
                }
            }

            var lf = new LabelForm(doc);
            lf.MdiParent = this;
			// Only windows created without the setup dialog get a numbered "Untitled" title. For
			// example, three such windows are titled Untitled1, Untitled2 and Untitled3, and
			// _newCounter ends at 4.
			if(!askSetup) {
				lf.Text = LangService.T("未命名标签", "未命名標籤", "Untitled") + _newCounter + " - " + "SelvaLia";
				_newCounter++;
			} 
            // The localized text is applied after the title is set and before the window is shown.
            LangService.Apply(lf);

            // Any change the child reports re-runs the status, tool-check and read-only refresh.
            lf.DocumentTouched += (s, e) => OnActiveChildChanged();
            lf.MousePositionChanged += (s, e) =>
            {
                // Only the active child writes the position. For example, Xmm 3.14159 and Ymm 0.5
                // show as "X:3.14mm  Y:0.50mm".
                if (s == ActiveMdiChild)
                {
                    _lblPos.Text = "X:" + Math.Round(e.Xmm, 2).ToString("0.00") +
                                   "mm  Y:" + Math.Round(e.Ymm, 2).ToString("0.00") + "mm";
                }
            };
            // Keeps the toolbar check in step when the tool changes inside the child rather than
            // through this form.
            lf.ActiveToolChanged += (s, e) => UpdateToolCheck();
            // The test holds only when no other child remains open, whether or not the closing
            // form is still listed; an empty array also passes. Numbering restarts at 1 only after
            // the last window closes.
            lf.FormClosed += (s, e) => { if (Array.TrueForAll(MdiChildren, c => c == s)) _newCounter = 1; };   // 最后一个窗口关闭后才从 1 重新编号

            // 新建的子窗口（默认 96×150mm 等）不适配现有窗口时，自动放大以撑满工作区
            if (lf.SecurityDenied)
            {
                // A window whose security check was denied is disposed before it is ever shown,
                // and null tells the caller not to load into it.
                lf.Dispose();
                return null;
            }
            // Show comes before FitToWindow, so the fit is calculated for the window's real place
            // in the MDI client area.
            lf.Show();
            lf.FitToWindow();
            return lf;
        }

        /// <summary>打开已有模板文件到新子窗口</summary>
        private void OpenDocument()
        {
            // The filter is localized; the first entry limits the list to .spn files and the
            // second allows any file.
            using (var dlg = new OpenFileDialog())
            {
                dlg.Filter = LangService.T("SelvaLia 模板 (*.spn)|*.spn|所有文件|*.*", "SelvaLia 範本 (*.spn)|*.spn|所有檔案|*.*", "SelvaLia Template (*.spn)|*.spn|All Files|*.*");
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // A null result from Load is treated as a failed or unreadable file, and the
                    // error box below is shown.
                    var doc = LabelDocument.Load(dlg.FileName);
                    if (doc != null)
                    {
                        var lf = new LabelForm(doc);
                        lf.MdiParent = this;
                        // CurrentFile is set before the window is shown, so the status text and
                        // later saves use the opened path.
                        lf.CurrentFile = dlg.FileName;
                        LangService.Apply(lf);
                        // 使用密码文件但未输入正确密码：不打开样式
                        if (lf.SecurityDenied) { lf.Dispose(); return; }
                        // This repeats CreateLabelForm's handler wiring for loaded documents; a
                        // change to one wiring needs the same change here.
                        lf.DocumentTouched += (s2, e2) => OnActiveChildChanged();
                        lf.MousePositionChanged += (s2, e2) =>
                        {
                            if (s2 == ActiveMdiChild)
                                _lblPos.Text = "X:" + Math.Round(e2.Xmm, 2).ToString("0.00") +
                                               "mm  Y:" + Math.Round(e2.Ymm, 2).ToString("0.00") + "mm";
                        };
                        lf.ActiveToolChanged += (s2, e2) => UpdateToolCheck();
                        lf.Show();
                        lf.FitToWindow();   // 计算尺寸撑满工作区（不使用 Dock）
                        // Called explicitly after Show so the status bar shows the new file name
                        // and read-only state at once.
                        OnActiveChildChanged();
                    }
                    else
                    {
                        MessageBox.Show(this, LangService.T("文件加载失败或格式不正确。", "檔案載入失敗或格式不正確。", "Failed to load the file or the format is incorrect."), LangService.T("提示", "提示", "Notice"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        // ==================== 快捷键 ====================
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Ctrl+N opens the setup dialog, the same as the New menu item. Returning true before
            // base is reached consumes the key, so it is not also handled as the menu's shortcut.
            if (keyData == (Keys.N | Keys.Control))
            {
                CreateLabelForm(true);
                return true;
            }
            if (keyData == (Keys.O | Keys.Control))
            {
                OpenDocument();
                return true;
            }
            // Every other key falls through to the normal handling, including the menu shortcuts
            // Ctrl+S, Ctrl+P, Ctrl+Z, Ctrl+Y and Delete.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        // ==================== 文件菜单事件 ====================
        private void _mNew_Click(object sender, EventArgs e) { CreateLabelForm(true); }
        private void _mOpen_Click(object sender, EventArgs e) { OpenDocument(); }
        private void _mSave_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.SaveDocument()); }
        private void _mSaveAs_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.SaveAsDocument()); }
        private void _mClose_Click(object sender, EventArgs e)
        {
            // Closes only the active child; nothing happens when there is none.
            if (ActiveMdiChild != null) ActiveMdiChild.Close();
        }
        private void _mCloseAll_Click(object sender, EventArgs e)
        {
            // Walks a copy of the child list, so the set being closed stays fixed while windows
            // close. A child that cancels its close stays open, and the loop goes on.
            var children = new Form[MdiChildren.Length];
            Array.Copy(MdiChildren, children, MdiChildren.Length);
            foreach (var f in children) f.Close();
        }
        private void _mPrint_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.Print()); }
        private void _mPrintPreview_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.PrintPreview()); }
        private void _mPrintPdf_Click(object sender, EventArgs e)
        {
            // The PDF print dialog does not depend on an active label window, so it does not go
            // through ActiveForm_Do.
            using (var dlg = new PdfPrintForm())
            {
                dlg.ShowDialog(this);
            }
        }
        /// <summary>
        /// Closing the main form also closes its MDI children.
        /// </summary>
        private void _mExit_Click(object sender, EventArgs e) { Close(); }

        // ==================== 编辑菜单事件 ====================
        private void _mUndo_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.Undo()); }
        private void _mRedo_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.Redo()); }
        private void _mDeleteSel_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.DeleteSelected()); }

        // ==================== 查看菜单事件 ====================
        private void _mFit_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.FitToWindow()); }
        private void _mZoomIn_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.ZoomIn()); }
        private void _mZoomOut_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.ZoomOut()); }

        // ==================== 创建菜单事件 ====================
        private void _mBarcode1D_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.SetActiveTool(DesignTool.Barcode1D)); }
        private void _mQrCode_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.SetActiveTool(DesignTool.QrCode)); }
        private void _mText_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.SetActiveTool(DesignTool.Text)); }
        private void _mLine_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.SetActiveTool(DesignTool.Line)); }
        private void _mSlash_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.SetActiveTool(DesignTool.Slash)); }
        private void _mRect_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.SetActiveTool(DesignTool.Rectangle)); }
        private void _mTable_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.SetActiveTool(DesignTool.Table)); }
        private void _mImage_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.SetActiveTool(DesignTool.Image)); }
        private void _mRfid_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.SetActiveTool(DesignTool.Rfid)); }

        // ==================== 数据库菜单事件 ====================
        private void _mDbSetup_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.OpenDatabaseSetup()); }
        private void _mDbSelect_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.SelectRecord()); }

        // ==================== 设置菜单 / 语言 ====================

        /// <summary>切换界面语言（中文/繁體/English），重译主菜单和各标签页内的系统菜单</summary>
        private void SetLanguage(string lang)
        {
            // The new language is stored and saved before it is applied, so LangService.T returns
            // the new language's text in every refresh below.
            LangService.Current = lang;
            LangService.Save();
            LangService.Apply(this);   // 重译主菜单
            // Each open child is retranslated too, not just the main menu.
            foreach (var child in MdiChildren)
                LangService.Apply(child);   // 重译各标签页（LabelForm 内支持多语言的系统菜单）
            UpdateLangCheck();
            // Rebuilds the status text, which was composed in the previous language.
            OnActiveChildChanged();
        }

        /// <summary>
        /// Exactly one of the three items is checked, as long as LangService reports exactly one
        /// current language.
        /// </summary>
        private void UpdateLangCheck()
        {
            mLangZh.Checked = LangService.IsZh;
            mLangTw.Checked = LangService.IsTw;
            mLangEn.Checked = LangService.IsEn;
        }

        /// <summary>
        /// The codes passed here are the values stored in LangService.Current.
        /// </summary>
        private void _mLangZh_Click(object sender, EventArgs e) { SetLanguage("zh-CN"); }
        private void _mLangTw_Click(object sender, EventArgs e) { SetLanguage("zh-Hant"); }
        private void _mLangEn_Click(object sender, EventArgs e) { SetLanguage("en"); }

        private void UpdateAssociationMenu()
        {
            // 当前程序作为 .spn 模板文件打开方式时，主菜单不再显示该项
            mAssoc.Visible = !FileAssociator.IsAssociated();
        }

        private void _mAssoc_Click(object sender, EventArgs e)
        {
            // The association is written first, and the confirmation box appears once
            // EnsureAssociation returns. The menu item itself hides the next time the Settings
            // menu opens.
            FileAssociator.EnsureAssociation(true);
            MessageBox.Show(this, LangService.T(".spn 模板文件已关联到本程序，双击 .spn 文件即可用 SelvaLia 打开。",
                ".spn 範本檔案已關聯到本程式，雙擊 .spn 檔案即可用 SelvaLia 開啟。",
                ".spn template files have been associated with this program. Double-click a .spn file to open it with SelvaLia."),
                LangService.T("文件关联", "檔案關聯", "File Association"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// This command checks for an active window by hand rather than through ActiveForm_Do, with
        /// the same result.
        /// </summary>
        private void _mSecurity_Click(object sender, EventArgs e)
        {
            var lf = ActiveLabelForm();
            if (lf == null) { MsgNoActive(); return; }
            lf.OpenFileSecurity();
        }

        private void _mPrinter_Click(object sender, EventArgs e)
        {
            using (PrinterSettingForm dlg = new PrinterSettingForm())
            {
                dlg.ShowDialog(this);
            }
        }

        private void _mNetPrinter_Click(object sender, EventArgs e)
        {
            using (NetPrinterSettingForm dlg = new NetPrinterSettingForm())
            {
                // The settings are applied only when the dialog closes with OK.
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    dlg.ApplySettings();
            }
        }

        /// <summary>
        /// Calibration does not need an active label window; its menu item is hidden in the layout
        /// below.
        /// </summary>
        private void _mRfidCal_Click(object sender, EventArgs e) { using (RFIDCalibrationForm dlg = new RFIDCalibrationForm())
            {
                dlg.ShowDialog(this);
            } }

        // ==================== 窗口菜单事件 ====================
        private void _mCascade_Click(object sender, EventArgs e) { LayoutMdi(MdiLayout.Cascade); }
        private void _mTileH_Click(object sender, EventArgs e) { LayoutMdi(MdiLayout.TileHorizontal); }
        private void _mTileV_Click(object sender, EventArgs e) { LayoutMdi(MdiLayout.TileVertical); }

        // ==================== 帮助菜单事件 ====================
        private void _mHelpDoc_Click(object sender, EventArgs e) { MsgTodo("使用说明"); }
        private void _mAbout_Click(object sender, EventArgs e) { ShowAbout(); }
        private void _mVisit_Click(object sender, EventArgs e)
        {
            // Any failure to launch the browser is ignored, so no message is shown.
            try { Process.Start("http://www.vendor.example"); } catch { }
        }

        // ==================== 工具条事件 ====================
        private void _tbCut_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.Cut()); }
        private void _tbCopy_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.Copy()); }
        private void _tbPaste_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.Paste()); }
        private void _tbUndo_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.Undo()); }
        private void _tbRedo_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.Redo()); }
        /// <summary>
        /// The toolbar handlers repeat the menu handlers, and those that need a document all go
        /// through ActiveForm_Do.
        /// </summary>
        private void _tbLabelSetup_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.OpenLabelSetup()); }
        private void _tbPrintPreview_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.PrintPreview()); }
        private void _tbPrint_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.Print()); }
        /// <summary>
        /// The tool buttons use CheckOnClick, so a click toggles the button first. UpdateToolCheck
        /// then resets the checks from the child's real tool through ActiveToolChanged.
        /// </summary>
        private void _tbSelect_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.SetActiveTool(DesignTool.Select)); }
        private void _tbBarcode1D_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.SetActiveTool(DesignTool.Barcode1D)); }
        private void _tbQrCode_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.SetActiveTool(DesignTool.QrCode)); }
        private void _tbText_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.SetActiveTool(DesignTool.Text)); }
        private void _tbLine_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.SetActiveTool(DesignTool.Line)); }
        private void _tbSlash_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.SetActiveTool(DesignTool.Slash)); }
        private void _tbRect_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.SetActiveTool(DesignTool.Rectangle)); }
        private void _tbTable_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.SetActiveTool(DesignTool.Table)); }
        private void _tbImage_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.SetActiveTool(DesignTool.Image)); }
        private void _tbRfid_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.SetActiveTool(DesignTool.Rfid)); }
        private void _tbDbSetup_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.OpenDatabaseSetup()); }
        private void _tbDbSelect_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.SelectRecord()); }
        private void _tbDbRefresh_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.RefreshRecord()); }
        private void _tbDbFirst_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.DataBaseFirstRecord()); }
        private void _tbDbPrev_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.DataBasePreviousRecord()); }
        private void _tbDbNext_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.DataBaseNextRecord()); }
        private void _tbDbLast_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.DataBaseLastRecord()); }
        private void _tbZoomIn_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.ZoomIn()); }
        private void _tbZoomOut_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.ZoomOut()); }
        private void _tbFit_Click(object sender, EventArgs e) { ActiveForm_Do(f => f.FitToWindow()); }

        // ==================== 窗体布局 ====================
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer component container, if any, then the form itself, which disposes
        /// its controls.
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
        /// Builds the menu bar, the toolbar and the status bar, and docks all three on an MDI
        /// container that starts maximized. The RFID menu item, the RFID calibration item and the
        /// RFID tool button start hidden. Select starts checked until the first UpdateToolCheck.
        /// Ctrl+N and Ctrl+O are also set as menu shortcuts, but ProcessCmdKey takes those keys
        /// first.
        /// </summary>
        private void InitializeComponent()
        {
            this._menu = new System.Windows.Forms.MenuStrip();
            this.mFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.mClose = new System.Windows.Forms.ToolStripMenuItem();
            this.mCloseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.sepF1 = new System.Windows.Forms.ToolStripSeparator();
            this.mPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.mPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.mPrintPdf = new System.Windows.Forms.ToolStripMenuItem();
            this.sepF2 = new System.Windows.Forms.ToolStripSeparator();
            this.mExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.mRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.sepE1 = new System.Windows.Forms.ToolStripSeparator();
            this.mDeleteSel = new System.Windows.Forms.ToolStripMenuItem();
            this.mView = new System.Windows.Forms.ToolStripMenuItem();
            this.mFit = new System.Windows.Forms.ToolStripMenuItem();
            this.mZoomIn = new System.Windows.Forms.ToolStripMenuItem();
            this.mZoomOut = new System.Windows.Forms.ToolStripMenuItem();
            this.mCreate = new System.Windows.Forms.ToolStripMenuItem();
            this.mBarcode1D = new System.Windows.Forms.ToolStripMenuItem();
            this.mQrCode = new System.Windows.Forms.ToolStripMenuItem();
            this.mText = new System.Windows.Forms.ToolStripMenuItem();
            this.mLine = new System.Windows.Forms.ToolStripMenuItem();
            this.mSlash = new System.Windows.Forms.ToolStripMenuItem();
            this.mRect = new System.Windows.Forms.ToolStripMenuItem();
            this.mTable = new System.Windows.Forms.ToolStripMenuItem();
            this.mImage = new System.Windows.Forms.ToolStripMenuItem();
            this.mRfid = new System.Windows.Forms.ToolStripMenuItem();
            this.mDb = new System.Windows.Forms.ToolStripMenuItem();
            this.mDbSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.mDbSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.mSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.mLang = new System.Windows.Forms.ToolStripMenuItem();
            this.mLangZh = new System.Windows.Forms.ToolStripMenuItem();
            this.mLangTw = new System.Windows.Forms.ToolStripMenuItem();
            this.mLangEn = new System.Windows.Forms.ToolStripMenuItem();
            this.mAssoc = new System.Windows.Forms.ToolStripMenuItem();
            this.mSecurity = new System.Windows.Forms.ToolStripMenuItem();
            this.mPrinter = new System.Windows.Forms.ToolStripMenuItem();
            this.mNetPrinter = new System.Windows.Forms.ToolStripMenuItem();
            this.mRfidCal = new System.Windows.Forms.ToolStripMenuItem();
            this.mWin = new System.Windows.Forms.ToolStripMenuItem();
            this.mCascade = new System.Windows.Forms.ToolStripMenuItem();
            this.mTileH = new System.Windows.Forms.ToolStripMenuItem();
            this.mTileV = new System.Windows.Forms.ToolStripMenuItem();
            this.mHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mHelpDoc = new System.Windows.Forms.ToolStripMenuItem();
            this.mAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.mVisit = new System.Windows.Forms.ToolStripMenuItem();
            this._toolbar = new System.Windows.Forms.ToolStrip();
            this._tbCut = new System.Windows.Forms.ToolStripButton();
            this._tbCopy = new System.Windows.Forms.ToolStripButton();
            this._tbPaste = new System.Windows.Forms.ToolStripButton();
            this._tsep2 = new System.Windows.Forms.ToolStripSeparator();
            this._tbUndo = new System.Windows.Forms.ToolStripButton();
            this._tbRedo = new System.Windows.Forms.ToolStripButton();
            this._tsep3 = new System.Windows.Forms.ToolStripSeparator();
            this._tbLabelSetup = new System.Windows.Forms.ToolStripButton();
            this._tbPrintPreview = new System.Windows.Forms.ToolStripButton();
            this._tbPrint = new System.Windows.Forms.ToolStripButton();
            this._tsep4 = new System.Windows.Forms.ToolStripSeparator();
            this._tbSelect = new System.Windows.Forms.ToolStripButton();
            this._tbBarcode1D = new System.Windows.Forms.ToolStripButton();
            this._tbQrCode = new System.Windows.Forms.ToolStripButton();
            this._tbText = new System.Windows.Forms.ToolStripButton();
            this._tbLine = new System.Windows.Forms.ToolStripButton();
            this._tbSlash = new System.Windows.Forms.ToolStripButton();
            this._tbRect = new System.Windows.Forms.ToolStripButton();
            this._tbTable = new System.Windows.Forms.ToolStripButton();
            this._tbImage = new System.Windows.Forms.ToolStripButton();
            this._tbRfid = new System.Windows.Forms.ToolStripButton();
            this._tsep5 = new System.Windows.Forms.ToolStripSeparator();
            this._tbDbSetup = new System.Windows.Forms.ToolStripButton();
            this._tbDbSelect = new System.Windows.Forms.ToolStripButton();
            this._tbDbRefresh = new System.Windows.Forms.ToolStripButton();
            this._tbDbFirst = new System.Windows.Forms.ToolStripButton();
            this._tbDbPrev = new System.Windows.Forms.ToolStripButton();
            this._tbDbNext = new System.Windows.Forms.ToolStripButton();
            this._tbDbLast = new System.Windows.Forms.ToolStripButton();
            this._tsep6 = new System.Windows.Forms.ToolStripSeparator();
            this._tbZoomIn = new System.Windows.Forms.ToolStripButton();
            this._tbZoomOut = new System.Windows.Forms.ToolStripButton();
            this._tbFit = new System.Windows.Forms.ToolStripButton();
            this._tsep7 = new System.Windows.Forms.ToolStripSeparator();
            this._status = new System.Windows.Forms.StatusStrip();
            this._lblMsg = new System.Windows.Forms.ToolStripStatusLabel();
            this._sp1 = new System.Windows.Forms.ToolStripStatusLabel();
            this._lblPos = new System.Windows.Forms.ToolStripStatusLabel();
            this._sp2 = new System.Windows.Forms.ToolStripStatusLabel();
            this._lblZoom = new System.Windows.Forms.ToolStripStatusLabel();
            this._menu.SuspendLayout();
            this._toolbar.SuspendLayout();
            this._status.SuspendLayout();
            this.SuspendLayout();
            // 
            // _menu
            // 
            this._menu.Font = new System.Drawing.Font("微软雅黑", 9F);
            this._menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.mFile,
                this.mEdit,
                this.mView,
                this.mCreate,
                this.mDb,
                this.mSetup,
                this.mWin,
                this.mHelp});
            this._menu.Location = new System.Drawing.Point(0, 0);
            this._menu.Name = "_menu";
            this._menu.Padding = new System.Windows.Forms.Padding(5, 1, 0, 1);
            this._menu.Size = new System.Drawing.Size(878, 24);
            this._menu.TabIndex = 0;
            this._menu.Text = "menuStrip1";
            // 
            // mFile
            // 
            this.mFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.mNew,
                this.mOpen,
                this.mSave,
                this.mSaveAs,
                this.mClose,
                this.mCloseAll,
                this.sepF1,
                this.mPrint,
                this.mPrintPreview,
                this.mPrintPdf,
                this.sepF2,
                this.mExit});
            this.mFile.Name = "mFile";
            this.mFile.Size = new System.Drawing.Size(58, 22);
            this.mFile.Text = "文件(&F)";
            // 
            // mNew
            // 
            this.mNew.Name = "mNew";
            this.mNew.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N;
            this.mNew.Size = new System.Drawing.Size(174, 22);
            this.mNew.Text = "新建(&N)";
            this.mNew.Click += new System.EventHandler(this._mNew_Click);
            // 
            // mOpen
            // 
            this.mOpen.Name = "mOpen";
            this.mOpen.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O;
            this.mOpen.Size = new System.Drawing.Size(174, 22);
            this.mOpen.Text = "打开(&O)...";
            this.mOpen.Click += new System.EventHandler(this._mOpen_Click);
            // 
            // mSave
            // 
            this.mSave.Name = "mSave";
            this.mSave.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
            this.mSave.Size = new System.Drawing.Size(174, 22);
            this.mSave.Text = "保存(&S)";
            this.mSave.Click += new System.EventHandler(this._mSave_Click);
            // 
            // mSaveAs
            // 
            this.mSaveAs.Name = "mSaveAs";
            this.mSaveAs.Size = new System.Drawing.Size(174, 22);
            this.mSaveAs.Text = "另存为(&A)...";
            this.mSaveAs.Click += new System.EventHandler(this._mSaveAs_Click);
            // 
            // mClose
            // 
            this.mClose.Name = "mClose";
            this.mClose.Size = new System.Drawing.Size(174, 22);
            this.mClose.Text = "关闭(&C)";
            this.mClose.Click += new System.EventHandler(this._mClose_Click);
            // 
            // mCloseAll
            // 
            this.mCloseAll.Name = "mCloseAll";
            this.mCloseAll.Size = new System.Drawing.Size(174, 22);
            this.mCloseAll.Text = "关闭所有";
            this.mCloseAll.Click += new System.EventHandler(this._mCloseAll_Click);
            // 
            // sepF1
            // 
            this.sepF1.Name = "sepF1";
            this.sepF1.Size = new System.Drawing.Size(171, 6);
            // 
            // mPrint
            // 
            this.mPrint.Name = "mPrint";
            this.mPrint.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P;
            this.mPrint.Size = new System.Drawing.Size(174, 22);
            this.mPrint.Text = "打印(&P)";
            this.mPrint.Click += new System.EventHandler(this._mPrint_Click);
            // 
            // mPrintPreview
            // 
            this.mPrintPreview.Name = "mPrintPreview";
            this.mPrintPreview.Size = new System.Drawing.Size(174, 22);
            this.mPrintPreview.Text = "打印预览(&V)";
            this.mPrintPreview.Click += new System.EventHandler(this._mPrintPreview_Click);
            // 
            // mPrintPdf
            // 
            this.mPrintPdf.Name = "mPrintPdf";
            this.mPrintPdf.Size = new System.Drawing.Size(174, 22);
            this.mPrintPdf.Text = "打印PDF文件";
            this.mPrintPdf.Click += new System.EventHandler(this._mPrintPdf_Click);
            // 
            // sepF2
            // 
            this.sepF2.Name = "sepF2";
            this.sepF2.Size = new System.Drawing.Size(171, 6);
            // 
            // mExit
            // 
            this.mExit.Name = "mExit";
            this.mExit.Size = new System.Drawing.Size(174, 22);
            this.mExit.Text = "退出(&X)";
            this.mExit.Click += new System.EventHandler(this._mExit_Click);
            // 
            // mEdit
            // 
            this.mEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.mUndo,
                this.mRedo,
                this.sepE1,
                this.mDeleteSel});
            this.mEdit.Name = "mEdit";
            this.mEdit.Size = new System.Drawing.Size(59, 22);
            this.mEdit.Text = "编辑(&E)";
            // 
            // mUndo
            // 
            this.mUndo.Name = "mUndo";
            this.mUndo.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z;
            this.mUndo.Size = new System.Drawing.Size(162, 22);
            this.mUndo.Text = "撤销(&U)";
            this.mUndo.Click += new System.EventHandler(this._mUndo_Click);
            // 
            // mRedo
            // 
            this.mRedo.Name = "mRedo";
            this.mRedo.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y;
            this.mRedo.Size = new System.Drawing.Size(162, 22);
            this.mRedo.Text = "恢复(&R)";
            this.mRedo.Click += new System.EventHandler(this._mRedo_Click);
            // 
            // sepE1
            // 
            this.sepE1.Name = "sepE1";
            this.sepE1.Size = new System.Drawing.Size(159, 6);
            // 
            // mDeleteSel
            // 
            this.mDeleteSel.Name = "mDeleteSel";
            this.mDeleteSel.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.mDeleteSel.Size = new System.Drawing.Size(162, 22);
            this.mDeleteSel.Text = "删除(&D)";
            this.mDeleteSel.Click += new System.EventHandler(this._mDeleteSel_Click);
            // 
            // mView
            // 
            this.mView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.mFit,
                this.mZoomIn,
                this.mZoomOut});
            this.mView.Name = "mView";
            this.mView.Size = new System.Drawing.Size(60, 22);
            this.mView.Text = "查看(&V)";
            // 
            // mFit
            // 
            this.mFit.Name = "mFit";
            this.mFit.Size = new System.Drawing.Size(124, 22);
            this.mFit.Text = "撑满窗口";
            this.mFit.Click += new System.EventHandler(this._mFit_Click);
            // 
            // mZoomIn
            // 
            this.mZoomIn.Name = "mZoomIn";
            this.mZoomIn.Size = new System.Drawing.Size(124, 22);
            this.mZoomIn.Text = "放大";
            this.mZoomIn.Click += new System.EventHandler(this._mZoomIn_Click);
            // 
            // mZoomOut
            // 
            this.mZoomOut.Name = "mZoomOut";
            this.mZoomOut.Size = new System.Drawing.Size(124, 22);
            this.mZoomOut.Text = "缩小";
            this.mZoomOut.Click += new System.EventHandler(this._mZoomOut_Click);
            // 
            // mCreate
            // 
            this.mCreate.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.mBarcode1D,
                this.mQrCode,
                this.mText,
                this.mLine,
                this.mSlash,
                this.mRect,
                this.mTable,
                this.mImage,
                this.mRfid});
            this.mCreate.Name = "mCreate";
            this.mCreate.Size = new System.Drawing.Size(60, 22);
            this.mCreate.Text = "创建(&C)";
            // 
            // mBarcode1D
            // 
            this.mBarcode1D.Name = "mBarcode1D";
            this.mBarcode1D.Size = new System.Drawing.Size(139, 22);
            this.mBarcode1D.Text = "一维条码(&1)";
            this.mBarcode1D.Click += new System.EventHandler(this._mBarcode1D_Click);
            // 
            // mQrCode
            // 
            this.mQrCode.Name = "mQrCode";
            this.mQrCode.Size = new System.Drawing.Size(139, 22);
            this.mQrCode.Text = "二维条码(&2)";
            this.mQrCode.Click += new System.EventHandler(this._mQrCode_Click);
            // 
            // mText
            // 
            this.mText.Name = "mText";
            this.mText.Size = new System.Drawing.Size(139, 22);
            this.mText.Text = "文字(&3)";
            this.mText.Click += new System.EventHandler(this._mText_Click);
            // 
            // mLine
            // 
            this.mLine.Name = "mLine";
            this.mLine.Size = new System.Drawing.Size(139, 22);
            this.mLine.Text = "直线(&4)";
            this.mLine.Click += new System.EventHandler(this._mLine_Click);
            // 
            // mSlash
            // 
            this.mSlash.Name = "mSlash";
            this.mSlash.Size = new System.Drawing.Size(139, 22);
            this.mSlash.Text = "斜线(&5)";
            this.mSlash.Click += new System.EventHandler(this._mSlash_Click);
            // 
            // mRect
            // 
            this.mRect.Name = "mRect";
            this.mRect.Size = new System.Drawing.Size(139, 22);
            this.mRect.Text = "矩形圆形(&6)";
            this.mRect.Click += new System.EventHandler(this._mRect_Click);
            // 
            // mTable
            // 
            this.mTable.Name = "mTable";
            this.mTable.Size = new System.Drawing.Size(139, 22);
            this.mTable.Text = "表格(&7)";
            this.mTable.Click += new System.EventHandler(this._mTable_Click);
            // 
            // mImage
            // 
            this.mImage.Name = "mImage";
            this.mImage.Size = new System.Drawing.Size(139, 22);
            this.mImage.Text = "图片(&8)";
            this.mImage.Click += new System.EventHandler(this._mImage_Click);
            // 
            // mRfid
            // 
            this.mRfid.Name = "mRfid";
            this.mRfid.Size = new System.Drawing.Size(139, 22);
            this.mRfid.Text = "RFID(&9)";
            this.mRfid.Visible = false;
            this.mRfid.Click += new System.EventHandler(this._mRfid_Click);
            // 
            // mDb
            // 
            this.mDb.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.mDbSetup,
                this.mDbSelect});
            this.mDb.Name = "mDb";
            this.mDb.Size = new System.Drawing.Size(73, 22);
            this.mDb.Text = "数据库(&D)";
            // 
            // mDbSetup
            // 
            this.mDbSetup.Name = "mDbSetup";
            this.mDbSetup.Size = new System.Drawing.Size(169, 22);
            this.mDbSetup.Text = "设置数据库...";
            this.mDbSetup.Click += new System.EventHandler(this._mDbSetup_Click);
            // 
            // mDbSelect
            // 
            this.mDbSelect.Name = "mDbSelect";
            this.mDbSelect.Size = new System.Drawing.Size(169, 22);
            this.mDbSelect.Text = "选择数据库记录...";
            this.mDbSelect.Click += new System.EventHandler(this._mDbSelect_Click);
            // 
            // mSetup
            // 
            this.mSetup.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.mLang,
                this.mAssoc,
                this.mSecurity,
                this.mPrinter,
                this.mNetPrinter,
                this.mRfidCal});
            this.mSetup.Name = "mSetup";
            this.mSetup.Size = new System.Drawing.Size(59, 22);
            this.mSetup.Text = "设置(&S)";
            // 
            // mLang
            // 
            this.mLang.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.mLangZh,
                this.mLangTw,
                this.mLangEn});
            this.mLang.Name = "mLang";
            this.mLang.Size = new System.Drawing.Size(160, 22);
            this.mLang.Text = "语言(&L)";
            // 
            // mLangZh
            // 
            this.mLangZh.Name = "mLangZh";
            this.mLangZh.Size = new System.Drawing.Size(124, 22);
            this.mLangZh.Text = "中文";
            this.mLangZh.Click += new System.EventHandler(this._mLangZh_Click);
            // 
            // mLangTw
            // 
            this.mLangTw.Name = "mLangTw";
            this.mLangTw.Size = new System.Drawing.Size(124, 22);
            this.mLangTw.Text = "繁體中文";
            this.mLangTw.Click += new System.EventHandler(this._mLangTw_Click);
            // 
            // mLangEn
            // 
            this.mLangEn.Name = "mLangEn";
            this.mLangEn.Size = new System.Drawing.Size(124, 22);
            this.mLangEn.Text = "English";
            this.mLangEn.Click += new System.EventHandler(this._mLangEn_Click);
            // 
            // mAssoc
            // 
            this.mAssoc.Name = "mAssoc";
            this.mAssoc.Size = new System.Drawing.Size(160, 22);
            this.mAssoc.Text = "设置文件关联";
            this.mAssoc.Click += new System.EventHandler(this._mAssoc_Click);
            // 
            // mSecurity
            // 
            this.mSecurity.Name = "mSecurity";
            this.mSecurity.Size = new System.Drawing.Size(160, 22);
            this.mSecurity.Text = "文件安全性设置";
            this.mSecurity.Click += new System.EventHandler(this._mSecurity_Click);
            // 
            // mPrinter
            // 
            this.mPrinter.Name = "mPrinter";
            this.mPrinter.Size = new System.Drawing.Size(160, 22);
            this.mPrinter.Text = "设置打印机...";
            this.mPrinter.Click += new System.EventHandler(this._mPrinter_Click);
            // 
            // mNetPrinter
            // 
            this.mNetPrinter.Name = "mNetPrinter";
            this.mNetPrinter.Size = new System.Drawing.Size(160, 22);
            this.mNetPrinter.Text = "网络打印机...";
            this.mNetPrinter.Click += new System.EventHandler(this._mNetPrinter_Click);
            // 
            // mRfidCal
            // 
            this.mRfidCal.Name = "mRfidCal";
            this.mRfidCal.Size = new System.Drawing.Size(160, 22);
            this.mRfidCal.Text = "RFID标签校准...";
            this.mRfidCal.Visible = false;
            this.mRfidCal.Click += new System.EventHandler(this._mRfidCal_Click);
            // 
            // mWin
            // 
            this.mWin.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.mCascade,
                this.mTileH,
                this.mTileV});
            this.mWin.Name = "mWin";
            this.mWin.Size = new System.Drawing.Size(64, 22);
            this.mWin.Text = "窗口(&W)";
            // 
            // mCascade
            // 
            this.mCascade.Name = "mCascade";
            this.mCascade.Size = new System.Drawing.Size(124, 22);
            this.mCascade.Text = "层叠";
            this.mCascade.Click += new System.EventHandler(this._mCascade_Click);
            // 
            // mTileH
            // 
            this.mTileH.Name = "mTileH";
            this.mTileH.Size = new System.Drawing.Size(124, 22);
            this.mTileH.Text = "横向平铺";
            this.mTileH.Click += new System.EventHandler(this._mTileH_Click);
            // 
            // mTileV
            // 
            this.mTileV.Name = "mTileV";
            this.mTileV.Size = new System.Drawing.Size(124, 22);
            this.mTileV.Text = "纵向平铺";
            this.mTileV.Click += new System.EventHandler(this._mTileV_Click);
            // 
            // mHelp
            // 
            this.mHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.mHelpDoc,
                this.mAbout,
                this.mVisit});
            this.mHelp.Name = "mHelp";
            this.mHelp.Size = new System.Drawing.Size(61, 22);
            this.mHelp.Text = "帮助(&H)";
            // 
            // mHelpDoc
            // 
            this.mHelpDoc.Name = "mHelpDoc";
            this.mHelpDoc.Size = new System.Drawing.Size(172, 22);
            this.mHelpDoc.Text = "使用说明";
            this.mHelpDoc.Click += new System.EventHandler(this._mHelpDoc_Click);
            // 
            // mAbout
            // 
            this.mAbout.Name = "mAbout";
            this.mAbout.Size = new System.Drawing.Size(172, 22);
            this.mAbout.Text = "关于软件(&A)";
            this.mAbout.Click += new System.EventHandler(this._mAbout_Click);
            // 
            // mVisit
            // 
            this.mVisit.Name = "mVisit";
            this.mVisit.Size = new System.Drawing.Size(172, 22);
            this.mVisit.Text = "访问公司网站";
            this.mVisit.Click += new System.EventHandler(this._mVisit_Click);
            // 
            // _toolbar
            // 
            this._toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this._tbCut,
                this._tbCopy,
                this._tbPaste,
                this._tsep2,
                this._tbUndo,
                this._tbRedo,
                this._tsep3,
                this._tbLabelSetup,
                this._tbPrintPreview,
                this._tbPrint,
                this._tsep4,
                this._tbSelect,
                this._tbBarcode1D,
                this._tbQrCode,
                this._tbText,
                this._tbLine,
                this._tbSlash,
                this._tbRect,
                this._tbTable,
                this._tbImage,
                this._tbRfid,
                this._tsep5,
                this._tbDbSetup,
                this._tbDbSelect,
                this._tbDbRefresh,
                this._tbDbFirst,
                this._tbDbPrev,
                this._tbDbNext,
                this._tbDbLast,
                this._tsep6,
                this._tbZoomIn,
                this._tbZoomOut,
                this._tbFit,
                this._tsep7});
            this._toolbar.Location = new System.Drawing.Point(0, 24);
            this._toolbar.Name = "_toolbar";
            this._toolbar.Padding = new System.Windows.Forms.Padding(5, 1, 5, 1);
            this._toolbar.Size = new System.Drawing.Size(878, 26);
            this._toolbar.TabIndex = 1;
            // 
            // _tbCut
            // 
            this._tbCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tbCut.Name = "_tbCut";
            this._tbCut.Size = new System.Drawing.Size(36, 21);
            this._tbCut.Text = "剪切";
            this._tbCut.ToolTipText = "剪切";
            this._tbCut.Click += new System.EventHandler(this._tbCut_Click);
            // 
            // _tbCopy
            // 
            this._tbCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tbCopy.Name = "_tbCopy";
            this._tbCopy.Size = new System.Drawing.Size(36, 21);
            this._tbCopy.Text = "复制";
            this._tbCopy.ToolTipText = "复制";
            this._tbCopy.Click += new System.EventHandler(this._tbCopy_Click);
            // 
            // _tbPaste
            // 
            this._tbPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tbPaste.Name = "_tbPaste";
            this._tbPaste.Size = new System.Drawing.Size(36, 21);
            this._tbPaste.Text = "粘贴";
            this._tbPaste.ToolTipText = "粘贴";
            this._tbPaste.Click += new System.EventHandler(this._tbPaste_Click);
            // 
            // _tsep2
            // 
            this._tsep2.Name = "_tsep2";
            this._tsep2.Size = new System.Drawing.Size(6, 24);
            // 
            // _tbUndo
            // 
            this._tbUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tbUndo.Name = "_tbUndo";
            this._tbUndo.Size = new System.Drawing.Size(36, 21);
            this._tbUndo.Text = "撤销";
            this._tbUndo.ToolTipText = "撤销(Ctrl+Z)";
            this._tbUndo.Click += new System.EventHandler(this._tbUndo_Click);
            // 
            // _tbRedo
            // 
            this._tbRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tbRedo.Name = "_tbRedo";
            this._tbRedo.Size = new System.Drawing.Size(36, 21);
            this._tbRedo.Text = "恢复";
            this._tbRedo.ToolTipText = "恢复(Ctrl+Y)";
            this._tbRedo.Click += new System.EventHandler(this._tbRedo_Click);
            // 
            // _tsep3
            // 
            this._tsep3.Name = "_tsep3";
            this._tsep3.Size = new System.Drawing.Size(6, 24);
            // 
            // _tbLabelSetup
            // 
            this._tbLabelSetup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tbLabelSetup.Name = "_tbLabelSetup";
            this._tbLabelSetup.Size = new System.Drawing.Size(84, 21);
            this._tbLabelSetup.Text = "标签格式设置";
            this._tbLabelSetup.ToolTipText = "标签纸张/行列设置";
            this._tbLabelSetup.Click += new System.EventHandler(this._tbLabelSetup_Click);
            // 
            // _tbPrintPreview
            // 
            this._tbPrintPreview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tbPrintPreview.Name = "_tbPrintPreview";
            this._tbPrintPreview.Size = new System.Drawing.Size(60, 21);
            this._tbPrintPreview.Text = "打印预览";
            this._tbPrintPreview.ToolTipText = "打印预览";
            this._tbPrintPreview.Click += new System.EventHandler(this._tbPrintPreview_Click);
            // 
            // _tbPrint
            // 
            this._tbPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tbPrint.Name = "_tbPrint";
            this._tbPrint.Size = new System.Drawing.Size(36, 21);
            this._tbPrint.Text = "打印";
            this._tbPrint.ToolTipText = "打印";
            this._tbPrint.Click += new System.EventHandler(this._tbPrint_Click);
            // 
            // _tsep4
            // 
            this._tsep4.Name = "_tsep4";
            this._tsep4.Size = new System.Drawing.Size(6, 24);
            // 
            // _tbSelect
            // 
            this._tbSelect.CheckOnClick = true;
            this._tbSelect.Checked = true;
            this._tbSelect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tbSelect.Name = "_tbSelect";
            this._tbSelect.Size = new System.Drawing.Size(36, 21);
            this._tbSelect.Text = "默认";
            this._tbSelect.ToolTipText = "选择/移动对象（默认箭头）";
            this._tbSelect.Click += new System.EventHandler(this._tbSelect_Click);
            // 
            // _tbBarcode1D
            // 
            this._tbBarcode1D.CheckOnClick = true;
            this._tbBarcode1D.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tbBarcode1D.Name = "_tbBarcode1D";
            this._tbBarcode1D.Size = new System.Drawing.Size(60, 21);
            this._tbBarcode1D.Text = "一维条码";
            this._tbBarcode1D.ToolTipText = "一维条码";
            this._tbBarcode1D.Click += new System.EventHandler(this._tbBarcode1D_Click);
            // 
            // _tbQrCode
            // 
            this._tbQrCode.CheckOnClick = true;
            this._tbQrCode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tbQrCode.Name = "_tbQrCode";
            this._tbQrCode.Size = new System.Drawing.Size(60, 21);
            this._tbQrCode.Text = "二维条码";
            this._tbQrCode.ToolTipText = "二维条码";
            this._tbQrCode.Click += new System.EventHandler(this._tbQrCode_Click);
            // 
            // _tbText
            // 
            this._tbText.CheckOnClick = true;
            this._tbText.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tbText.Name = "_tbText";
            this._tbText.Size = new System.Drawing.Size(36, 21);
            this._tbText.Text = "文字";
            this._tbText.ToolTipText = "文字";
            this._tbText.Click += new System.EventHandler(this._tbText_Click);
            // 
            // _tbLine
            // 
            this._tbLine.CheckOnClick = true;
            this._tbLine.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tbLine.Name = "_tbLine";
            this._tbLine.Size = new System.Drawing.Size(36, 21);
            this._tbLine.Text = "直线";
            this._tbLine.ToolTipText = "直线";
            this._tbLine.Click += new System.EventHandler(this._tbLine_Click);
            // 
            // _tbSlash
            // 
            this._tbSlash.CheckOnClick = true;
            this._tbSlash.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tbSlash.Name = "_tbSlash";
            this._tbSlash.Size = new System.Drawing.Size(36, 21);
            this._tbSlash.Text = "斜线";
            this._tbSlash.ToolTipText = "斜线";
            this._tbSlash.Click += new System.EventHandler(this._tbSlash_Click);
            // 
            // _tbRect
            // 
            this._tbRect.CheckOnClick = true;
            this._tbRect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tbRect.Name = "_tbRect";
            this._tbRect.Size = new System.Drawing.Size(60, 21);
            this._tbRect.Text = "矩形圆形";
            this._tbRect.ToolTipText = "矩形/圆形";
            this._tbRect.Click += new System.EventHandler(this._tbRect_Click);
            // 
            // _tbTable
            // 
            this._tbTable.CheckOnClick = true;
            this._tbTable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tbTable.Name = "_tbTable";
            this._tbTable.Size = new System.Drawing.Size(36, 21);
            this._tbTable.Text = "表格";
            this._tbTable.ToolTipText = "表格";
            this._tbTable.Click += new System.EventHandler(this._tbTable_Click);
            // 
            // _tbImage
            // 
            this._tbImage.CheckOnClick = true;
            this._tbImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tbImage.Name = "_tbImage";
            this._tbImage.Size = new System.Drawing.Size(36, 21);
            this._tbImage.Text = "图片";
            this._tbImage.ToolTipText = "图片";
            this._tbImage.Click += new System.EventHandler(this._tbImage_Click);
            // 
            // _tbRfid
            // 
            this._tbRfid.CheckOnClick = true;
            this._tbRfid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tbRfid.Name = "_tbRfid";
            this._tbRfid.Size = new System.Drawing.Size(39, 21);
            this._tbRfid.Text = "RFID";
            this._tbRfid.ToolTipText = "RFID";
            this._tbRfid.Visible = false;
            this._tbRfid.Click += new System.EventHandler(this._tbRfid_Click);
            // 
            // _tsep5
            // 
            this._tsep5.Name = "_tsep5";
            this._tsep5.Size = new System.Drawing.Size(6, 24);
            // 
            // _tbDbSetup
            // 
            this._tbDbSetup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tbDbSetup.Name = "_tbDbSetup";
            this._tbDbSetup.Size = new System.Drawing.Size(72, 21);
            this._tbDbSetup.Text = "设置数据库";
            this._tbDbSetup.ToolTipText = "设置数据库";
            this._tbDbSetup.Click += new System.EventHandler(this._tbDbSetup_Click);
            // 
            // _tbDbSelect
            // 
            this._tbDbSelect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tbDbSelect.Name = "_tbDbSelect";
            this._tbDbSelect.Size = new System.Drawing.Size(96, 21);
            this._tbDbSelect.Text = "选择数据库记录";
            this._tbDbSelect.ToolTipText = "选择数据库记录";
            this._tbDbSelect.Click += new System.EventHandler(this._tbDbSelect_Click);
            // 
            // _tbDbRefresh
            // 
            this._tbDbRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tbDbRefresh.Name = "_tbDbRefresh";
            this._tbDbRefresh.Size = new System.Drawing.Size(36, 21);
            this._tbDbRefresh.Text = "刷新";
            this._tbDbRefresh.ToolTipText = "刷新记录";
            this._tbDbRefresh.Click += new System.EventHandler(this._tbDbRefresh_Click);
            // 
            // _tbDbFirst
            // 
            this._tbDbFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tbDbFirst.Name = "_tbDbFirst";
            this._tbDbFirst.Size = new System.Drawing.Size(36, 21);
            this._tbDbFirst.Text = "首条";
            this._tbDbFirst.ToolTipText = "首条记录";
            this._tbDbFirst.Click += new System.EventHandler(this._tbDbFirst_Click);
            // 
            // _tbDbPrev
            // 
            this._tbDbPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tbDbPrev.Name = "_tbDbPrev";
            this._tbDbPrev.Size = new System.Drawing.Size(48, 21);
            this._tbDbPrev.Text = "上一条";
            this._tbDbPrev.ToolTipText = "上一条记录";
            this._tbDbPrev.Click += new System.EventHandler(this._tbDbPrev_Click);
            // 
            // _tbDbNext
            // 
            this._tbDbNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tbDbNext.Name = "_tbDbNext";
            this._tbDbNext.Size = new System.Drawing.Size(48, 21);
            this._tbDbNext.Text = "下一条";
            this._tbDbNext.ToolTipText = "下一条记录";
            this._tbDbNext.Click += new System.EventHandler(this._tbDbNext_Click);
            // 
            // _tbDbLast
            // 
            this._tbDbLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tbDbLast.Name = "_tbDbLast";
            this._tbDbLast.Size = new System.Drawing.Size(36, 21);
            this._tbDbLast.Text = "末条";
            this._tbDbLast.ToolTipText = "末条记录";
            this._tbDbLast.Click += new System.EventHandler(this._tbDbLast_Click);
            // 
            // _tsep6
            // 
            this._tsep6.Name = "_tsep6";
            this._tsep6.Size = new System.Drawing.Size(6, 6);
            // 
            // _tbZoomIn
            // 
            this._tbZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tbZoomIn.Name = "_tbZoomIn";
            this._tbZoomIn.Size = new System.Drawing.Size(36, 21);
            this._tbZoomIn.Text = "放大";
            this._tbZoomIn.ToolTipText = "放大";
            this._tbZoomIn.Click += new System.EventHandler(this._tbZoomIn_Click);
            // 
            // _tbZoomOut
            // 
            this._tbZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tbZoomOut.Name = "_tbZoomOut";
            this._tbZoomOut.Size = new System.Drawing.Size(36, 21);
            this._tbZoomOut.Text = "缩小";
            this._tbZoomOut.ToolTipText = "缩小";
            this._tbZoomOut.Click += new System.EventHandler(this._tbZoomOut_Click);
            // 
            // _tbFit
            // 
            this._tbFit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._tbFit.Name = "_tbFit";
            this._tbFit.Size = new System.Drawing.Size(48, 21);
            this._tbFit.Text = "自适应";
            this._tbFit.ToolTipText = "撑满窗口";
            this._tbFit.Click += new System.EventHandler(this._tbFit_Click);
            // 
            // _tsep7
            // 
            this._tsep7.Name = "_tsep7";
            this._tsep7.Size = new System.Drawing.Size(6, 6);
            // 
            // _status
            // 
            this._status.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this._lblMsg,
                this._sp1,
                this._lblPos,
                this._sp2,
                this._lblZoom});
            this._status.Location = new System.Drawing.Point(0, 470);
            this._status.Name = "_status";
            this._status.Padding = new System.Windows.Forms.Padding(1, 0, 12, 0);
            this._status.Size = new System.Drawing.Size(878, 22);
            this._status.TabIndex = 2;
            // 
            // _lblMsg
            // 
            this._lblMsg.Name = "_lblMsg";
            this._lblMsg.Size = new System.Drawing.Size(32, 17);
            this._lblMsg.Text = "就绪";
            // 
            // _sp1
            // 
            this._sp1.Name = "_sp1";
            this._sp1.Size = new System.Drawing.Size(16, 17);
            this._sp1.Text = "  ";
            // 
            // _lblPos
            // 
            this._lblPos.Name = "_lblPos";
            this._lblPos.Size = new System.Drawing.Size(129, 17);
            this._lblPos.Text = "X:0.00mm  Y:0.00mm";
            // 
            // _sp2
            // 
            this._sp2.Name = "_sp2";
            this._sp2.Size = new System.Drawing.Size(16, 17);
            this._sp2.Text = "  ";
            // 
            // _lblZoom
            // 
            this._lblZoom.Name = "_lblZoom";
            this._lblZoom.Size = new System.Drawing.Size(0, 17);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(878, 492);
            this.Controls.Add(this._toolbar);
            this.Controls.Add(this._menu);
            this.Controls.Add(this._status);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this._menu;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MinimumSize = new System.Drawing.Size(880, 506);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SelvaLia 标签设计软件";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this._menu.ResumeLayout(false);
            this._menu.PerformLayout();
            this._toolbar.ResumeLayout(false);
            this._toolbar.PerformLayout();
            this._status.ResumeLayout(false);
            this._status.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip _menu;
        private System.Windows.Forms.ToolStripMenuItem mFile;
        private System.Windows.Forms.ToolStripMenuItem mNew;
        private System.Windows.Forms.ToolStripMenuItem mOpen;
        private System.Windows.Forms.ToolStripMenuItem mSave;
        private System.Windows.Forms.ToolStripMenuItem mSaveAs;
        private System.Windows.Forms.ToolStripMenuItem mClose;
        private System.Windows.Forms.ToolStripMenuItem mCloseAll;
        private System.Windows.Forms.ToolStripSeparator sepF1;
        private System.Windows.Forms.ToolStripMenuItem mPrint;
        private System.Windows.Forms.ToolStripMenuItem mPrintPreview;
        private System.Windows.Forms.ToolStripMenuItem mPrintPdf;
        private System.Windows.Forms.ToolStripSeparator sepF2;
        private System.Windows.Forms.ToolStripMenuItem mExit;
        private System.Windows.Forms.ToolStripMenuItem mEdit;
        private System.Windows.Forms.ToolStripMenuItem mUndo;
        private System.Windows.Forms.ToolStripMenuItem mRedo;
        private System.Windows.Forms.ToolStripSeparator sepE1;
        private System.Windows.Forms.ToolStripMenuItem mDeleteSel;
        private System.Windows.Forms.ToolStripMenuItem mView;
        private System.Windows.Forms.ToolStripMenuItem mFit;
        private System.Windows.Forms.ToolStripMenuItem mZoomIn;
        private System.Windows.Forms.ToolStripMenuItem mZoomOut;
        private System.Windows.Forms.ToolStripMenuItem mCreate;
        private System.Windows.Forms.ToolStripMenuItem mBarcode1D;
        private System.Windows.Forms.ToolStripMenuItem mQrCode;
        private System.Windows.Forms.ToolStripMenuItem mText;
        private System.Windows.Forms.ToolStripMenuItem mLine;
        private System.Windows.Forms.ToolStripMenuItem mSlash;
        private System.Windows.Forms.ToolStripMenuItem mRect;
        private System.Windows.Forms.ToolStripMenuItem mTable;
        private System.Windows.Forms.ToolStripMenuItem mImage;
        private System.Windows.Forms.ToolStripMenuItem mRfid;
        private System.Windows.Forms.ToolStripMenuItem mDb;
        private System.Windows.Forms.ToolStripMenuItem mDbSetup;
        private System.Windows.Forms.ToolStripMenuItem mDbSelect;
        private System.Windows.Forms.ToolStripMenuItem mSetup;
        private System.Windows.Forms.ToolStripMenuItem mLang;
        private System.Windows.Forms.ToolStripMenuItem mLangZh;
        private System.Windows.Forms.ToolStripMenuItem mLangTw;
        private System.Windows.Forms.ToolStripMenuItem mLangEn;
        private System.Windows.Forms.ToolStripMenuItem mAssoc;
        private System.Windows.Forms.ToolStripMenuItem mSecurity;
        private System.Windows.Forms.ToolStripMenuItem mPrinter;
        private System.Windows.Forms.ToolStripMenuItem mNetPrinter;
        private System.Windows.Forms.ToolStripMenuItem mRfidCal;
        private System.Windows.Forms.ToolStripMenuItem mWin;
        private System.Windows.Forms.ToolStripMenuItem mCascade;
        private System.Windows.Forms.ToolStripMenuItem mTileH;
        private System.Windows.Forms.ToolStripMenuItem mTileV;
        private System.Windows.Forms.ToolStripMenuItem mHelp;
        private System.Windows.Forms.ToolStripMenuItem mHelpDoc;
        private System.Windows.Forms.ToolStripMenuItem mAbout;
        private System.Windows.Forms.ToolStripMenuItem mVisit;
        private System.Windows.Forms.ToolStrip _toolbar;
        private System.Windows.Forms.ToolStripButton _tbCut;
        private System.Windows.Forms.ToolStripButton _tbCopy;
        private System.Windows.Forms.ToolStripButton _tbPaste;
        private System.Windows.Forms.ToolStripSeparator _tsep2;
        private System.Windows.Forms.ToolStripButton _tbUndo;
        private System.Windows.Forms.ToolStripButton _tbRedo;
        private System.Windows.Forms.ToolStripSeparator _tsep3;
        private System.Windows.Forms.ToolStripButton _tbLabelSetup;
        private System.Windows.Forms.ToolStripButton _tbPrintPreview;
        private System.Windows.Forms.ToolStripButton _tbPrint;
        private System.Windows.Forms.ToolStripSeparator _tsep4;
        /// <summary>
        /// Its initial Checked state is only a starting display; UpdateToolCheck overwrites it from
        /// the active child's tool.
        /// </summary>
        private System.Windows.Forms.ToolStripButton _tbSelect;
        private System.Windows.Forms.ToolStripButton _tbBarcode1D;
        private System.Windows.Forms.ToolStripButton _tbQrCode;
        private System.Windows.Forms.ToolStripButton _tbText;
        private System.Windows.Forms.ToolStripButton _tbLine;
        private System.Windows.Forms.ToolStripButton _tbSlash;
        private System.Windows.Forms.ToolStripButton _tbRect;
        private System.Windows.Forms.ToolStripButton _tbTable;
        private System.Windows.Forms.ToolStripButton _tbImage;
        private System.Windows.Forms.ToolStripButton _tbRfid;
        private System.Windows.Forms.ToolStripSeparator _tsep5;
        private System.Windows.Forms.ToolStripButton _tbDbSetup;
        private System.Windows.Forms.ToolStripButton _tbDbSelect;
        private System.Windows.Forms.ToolStripButton _tbDbRefresh;
        private System.Windows.Forms.ToolStripButton _tbDbFirst;
        private System.Windows.Forms.ToolStripButton _tbDbPrev;
        private System.Windows.Forms.ToolStripButton _tbDbNext;
        private System.Windows.Forms.ToolStripButton _tbDbLast;
        private System.Windows.Forms.ToolStripSeparator _tsep6;
        private System.Windows.Forms.ToolStripButton _tbZoomIn;
        private System.Windows.Forms.ToolStripButton _tbZoomOut;
        private System.Windows.Forms.ToolStripButton _tbFit;
        private System.Windows.Forms.ToolStripSeparator _tsep7;
        private System.Windows.Forms.StatusStrip _status;
        /// <summary>
        /// Shows "Ready" or the current file and its read-only mark, always set by
        /// OnActiveChildChanged.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel _lblMsg;
        private System.Windows.Forms.ToolStripStatusLabel _sp1;
        /// <summary>
        /// Updated only by the MousePositionChanged handlers, and only for the active child.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel _lblPos;
        private System.Windows.Forms.ToolStripStatusLabel _sp2;
        private System.Windows.Forms.ToolStripStatusLabel _lblZoom;
    }
}
