/*
 * Lets the user pick a data source for a LabelDocument: an .xlsx workbook, a delimited text file,
 * an Access database or a MySQL server. It lists the source's sheets or tables, previews rows in a
 * grid and lets the user choose which columns to bind. Opening with a document copies its saved
 * settings into the controls and reloads the source. OK writes the controls back through
 * ApplyToDoc, while Cancel leaves the document untouched. Every load path resets and then fills
 * the shared _table, _totalRows, sheet combo and field list, and FillFields and UpdateHint then
 * refresh the field list and status line. The type combo index (0 Excel, 1 text, 2 Access, 3
 * MySQL) picks the loader in each switch, so its item order must stay fixed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.IO.Packaging;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

namespace SelvaLia
{
    // 数据库设置窗口 - 数据库+工作表+字段同页
    [System.ComponentModel.DesignerCategory("Form")]
    public class DatabaseSetupForm : Form
    {
        /// <summary>
        /// Whatever text the sheet combo shows; empty when no source was loaded.
        /// </summary>
        public string SelectedTable { get { return _cmbSheet.Text; } }
        /// <summary>
        /// Field names in the list's current selection, in list order; FillFields selects every
        /// field after a load, so until the user changes it this returns all columns.
        /// </summary>
        public string[] SelectedFields
        {
            get
            {
                List<String> l = new List<String>();
                foreach (Object o in _lstFields.SelectedItems) l.Add(o.ToString());
                return l.ToArray();
            }
        }
        /// <summary>
        /// Raw combo index: 0 Excel, 1 text, 2 Access, 3 MySQL, or -1 when nothing is selected.
        /// </summary>
        public int DatabaseType { get { return _cmbType.SelectedIndex; } }
        public string DatabaseFile { get { return _file; } }
        /// <summary>
        /// Computed on each read from the separator combo and the custom box, not stored.
        /// </summary>
        public string DatabaseSeparator { get { return ResolveSeparator(); } }
        public bool DatabaseHasHeader { get { return _chkHeader.Checked; } }
        public string DatabaseConnString { get { return _connString; } }
        public string DatabasePassword { get { return _txtPwd.Text; } }

        /// <summary>
        /// Row cap passed to the Access preview reader; the other loaders read every row.
        /// </summary>
        private const int PreviewRows = 200;
        private const string HintDefault = "提示：在字段列表中按住 Ctrl 可多选，选中的字段将用于标签变量绑定。";

        /// <summary>
        /// Settings source and target; LoadFromDoc reads from it and ApplyToDoc writes to it.
        /// </summary>
        private LabelDocument _doc;
        /// <summary>
        /// Rows bound to the grid and source of the field list; null until a load succeeds.
        /// </summary>
        private DataTable _table;
        private string _file;
        /// <summary>
        /// Kept between loads so a MySQL reload reuses it instead of prompting again.
        /// </summary>
        private string _connString = "";
        /// <summary>
        /// Full row count of the source, which can exceed _table's rows when only a preview was
        /// read; 0 means no count.
        /// </summary>
        private int _totalRows;

        private System.ComponentModel.IContainer components = null;
        private GroupBox grpType;
        private Label lblType;
        private ComboBox _cmbType;
        private Button btnOpen;
        private TextBox _txtFile;
        private GroupBox grpOption;
        private Label lblSep;
        private ComboBox _cmbSep;
        private TextBox _txtSepCustom;
        private CheckBox _chkHeader;
        private Label lblTip;
        private GroupBox grpSheet;
        private Label lblSheet;
        private ComboBox _cmbSheet;
        private Button btnRefresh;
        private ListBox _lstFields;
        private DataGridView _grid;
        private Panel pnlBottom;
        private Button btnDelete;
        private Button btnOK;
        private Button btnCancel;
        private Label lblHint;
        private GroupBox grpAccess;
        private Label lblPwd;
        private TextBox _txtPwd;
        private CheckBox _chkShowPwd;
        private Button btnTestPwd;
        private Label lblPwdTip;

        public DatabaseSetupForm() : this(new LabelDocument()) { }

        public DatabaseSetupForm(LabelDocument doc)
        {
            InitializeComponent();
            Icon = AppIcons.Logo;
            _doc = doc;
            this.Font = new Font("微软雅黑", 9f);

            // Skip runtime init during VS form designer mode
            if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime) return;

            // 仅运行时中文化（不影响设计器显示）
            grpAccess.Text = LangService.T("Access 数据库密码", "Access 資料庫密碼", "Access Database Password");
            // LangService.T takes simplified Chinese, traditional Chinese and English texts in
            // that order.
            lblPwd.Text = LangService.T("密码：", "密碼：", "Password: ");
            _chkShowPwd.Text = LangService.T("显示", "顯示", "Show");
            btnTestPwd.Text = LangService.T("测试连接", "測試連線", "Test");
            lblPwdTip.Text = LangService.T("仅 Access 类型有效，密码加密保存在模板中", "僅 Access 類型有效，密碼加密儲存在範本中", "Access only; password is stored encrypted in the template");

            // Settings are restored before the Access group is enabled, so its state reflects the
            // restored type; the group is usable only for type 2.
            if (_doc != null) LoadFromDoc();
            grpAccess.Enabled = (_cmbType.SelectedIndex == 2);
        }

        /// <summary>
        /// Restores the controls in an order the loaders depend on: password, type, file, header
        /// flag, separator and connection string are all set before LoadDatabase runs, because each
        /// loader reads them from the controls and fields. A stored type outside 0–3 skips
        /// everything and leaves the designer defaults.
        /// </summary>
        private void LoadFromDoc()
        {
            if (_doc.DatabaseType < 0 || _doc.DatabaseType > 3) return;
            _txtPwd.Text = _doc.DatabasePassword ?? "";
            // Setting the index raises _cmbType_SelectedIndexChanged, which only toggles the
            // Access group.
            _cmbType.SelectedIndex = _doc.DatabaseType;
            _file = _doc.DatabaseFile;
            _txtFile.Text = _file;
            _chkHeader.Checked = _doc.DatabaseHasHeader;
            // A null separator leaves the combo as it is; any string other than the four presets
            // goes to the custom box with index 4, e.g. "#" selects 自定义 and shows "#".
            if (_doc.DatabaseSeparator != null)
            {
                switch (_doc.DatabaseSeparator)
                {
                    case ",": _cmbSep.SelectedIndex = 0; break;
                    case ";": _cmbSep.SelectedIndex = 1; break;
                    case "\t": _cmbSep.SelectedIndex = 2; break;
                    case "|": _cmbSep.SelectedIndex = 3; break;
                    default: _cmbSep.SelectedIndex = 4; _txtSepCustom.Text = _doc.DatabaseSeparator; break;
                }
            }
            _connString = _doc.DatabaseConnString ?? "";
            // Reloads only when the saved path still exists on disk; otherwise the sheet and field
            // lists stay empty and RestoreLastSelection finds nothing to match.
            if (File.Exists(_file)) LoadDatabase();
            RestoreLastSelection();
        }

        /// <summary>
        /// Reapplies the saved sheet and field choice on top of what the load produced; saved names
        /// that are no longer present are ignored.
        /// </summary>
        private void RestoreLastSelection()
        {
            string tb = _doc.DatabaseTable;
            if (!string.IsNullOrEmpty(tb))
            {
                int idx = _cmbSheet.Items.IndexOf(tb);
                // Changing the index raises _cmbSheet_SelectedIndexChanged, which reloads that
                // sheet for Excel, Access and MySQL and reselects all fields, so the field step
                // below must come after this one.
                if (idx >= 0) _cmbSheet.SelectedIndex = idx;
            }
            string[] fs = _doc.DatabaseFields;
            if (fs != null && fs.Length > 0)
            {
                // Clears the select-all left by FillFields first, so only saved names stay
                // selected; e.g. saved {"Name"} with fields Name and Age selects only Name.
                for (int i = 0; i < _lstFields.Items.Count; i++) _lstFields.SetSelected(i, false);
                for (int i = 0; i < _lstFields.Items.Count; i++)
                {
                    if (Array.IndexOf(fs, _lstFields.Items[i].ToString()) >= 0) _lstFields.SetSelected(i, true);
                }
            }
        }

        /// <summary>
        /// Copies the current control state back into the document; called only from the OK
        /// handler, so Cancel leaves the document as it was.
        /// </summary>
        private void ApplyToDoc()
        {
            if (_doc == null) return;
            _doc.DatabaseType = DatabaseType;
            _doc.DatabaseFile = _file;
            _doc.DatabaseSeparator = DatabaseSeparator;
            _doc.DatabaseHasHeader = _chkHeader.Checked;
            _doc.DatabaseTable = _cmbSheet.Text;
            _doc.DatabaseFields = SelectedFields;
            _doc.DatabaseConnString = _connString;
            _doc.DatabasePassword = DatabasePassword;
        }

        // ---------------------------
        // 事件
        // ---------------------------

        private void RefreshFileFilter() { }

        /// <summary>
        /// Maps the separator combo index to a string: 0 comma, 1 semicolon, 2 tab, 3 vertical bar.
        /// Index 4, or no selection, uses the custom text and falls back to a comma when that box
        /// is empty.
        /// </summary>
        private string ResolveSeparator()
        {
            switch (_cmbSep.SelectedIndex)
            {
                case 0: return ",";
                case 1: return ";";
                case 2: return "\t";
                case 3: return "|";
                default: return _txtSepCustom.Text.Length > 0 ? _txtSepCustom.Text : ",";
            }
        }

        /// <summary>
        /// Out-of-range values are ignored; setting the index also toggles the Access group through
        /// the change handler.
        /// </summary>
        public void SelectType(int type)
        {
            if (type >= 0 && type < _cmbType.Items.Count)
            {
                _cmbType.SelectedIndex = type;
                RefreshFileFilter();
            }
        }

        /// <summary>
        /// Nonexistent paths are ignored without a message. The loader used is the one for the type
        /// currently selected, so the type must be set before this call.
        /// </summary>
        public void OpenFile(string path)
        {
            if (File.Exists(path))
            {
                _file = path;
                _txtFile.Text = path;
                LoadDatabase();
            }
        }

        public bool HasTable { get { return _cmbSheet.Items.Count > 0; } }
        public bool HasField(string name) { return _lstFields.Items.Contains(name); }
        /// <summary>
        /// Prefers the full count recorded by the loader and falls back to the table's rows when
        /// that count is 0.
        /// </summary>
        public int RowCount { get { return _totalRows > 0 ? _totalRows : (_table == null ? 0 : _table.Rows.Count); } }
        /// <summary>
        /// Appends every sheet name followed by a semicolon, e.g. "Sheet1;Sheet2;"; empty when
        /// nothing is loaded.
        /// </summary>
        public string TableInfo() { var sb = new StringBuilder(); if (_cmbSheet != null) foreach (object o in _cmbSheet.Items) sb.Append(o).Append(";"); return sb.ToString(); }
        public string FieldsInfo() { var sb = new StringBuilder(); if (_lstFields != null) foreach (object o in _lstFields.Items) sb.Append(o).Append(";"); return sb.ToString(); }

        /// <summary>
        /// The file filter follows the selected type; cancelling the dialog keeps the previous file
        /// and loaded data.
        /// </summary>
        private void OpenDatabase()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            switch (_cmbType.SelectedIndex)
            {
                case 0: ofd.Filter = "Excel 工作簿|*.xlsx;*.xlsm|所有文件|*.*"; break;
                case 1: ofd.Filter = "文本文件|*.txt;*.csv|所有文件|*.*"; break;
                case 2: ofd.Filter = "Access 数据库|*.mdb;*.accdb|所有文件|*.*"; break;
                default: ofd.Filter = "所有文件|*.*"; break;
            }
            if (ofd.ShowDialog() != DialogResult.OK) return;
            _file = ofd.FileName;
            _txtFile.Text = _file;
            LoadDatabase();
        }

        /// <summary>
        /// Resets all loaded state, then dispatches on the type. Any exception from a loader is
        /// shown in a message box and not propagated, leaving whatever state the loader had
        /// reached.
        /// </summary>
        private void LoadDatabase()
        {
            _grid.DataSource = null;
            _cmbSheet.Items.Clear();
            _lstFields.Items.Clear();
            _table = null;
            _totalRows = 0;
            try
            {
                UseWaitCursor = true;
                lblHint.Text = "正在读取数据库，请稍候…";
                // Lets the hint text and wait cursor paint before the blocking read starts.
                Application.DoEvents();

                switch (_cmbType.SelectedIndex)
                {
                    case 0: LoadExcel(_file); break;
                    case 1: LoadText(_file); break;
                    case 2: LoadAccess(_file); break;
                    // Any type other than 0–2, including no selection, goes to MySQL.
                    default: LoadMySql(); break;
                }
                _grid.DataSource = _table;
            }
            catch (Exception ex) { MessageBox.Show("读取失败：" + ex.Message, "数据库设置", MessageBoxButtons.OK, MessageBoxIcon.Error); }
            finally
            {
                UseWaitCursor = false;
                // On success the loaders set the hint through UpdateHint; this restores the
                // default text when nothing loaded.
                if (_table == null) lblHint.Text = HintDefault;
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Lists every named column of _table and selects all of them, so a fresh load binds every
        /// field until the user narrows the selection.
        /// </summary>
        private void FillFields()
        {
            _lstFields.Items.Clear();
            if (_table == null || _table.Columns.Count == 0) return;
            foreach (DataColumn col in _table.Columns)
                if (col.ColumnName != null && col.ColumnName.Length > 0) _lstFields.Items.Add(col.ColumnName);
            for (int i = 0; i < _lstFields.Items.Count; i++) _lstFields.SetSelected(i, true);
        }

        // Excel - 使用 System.IO.Packaging 读取 xlsx
        private void LoadExcel(string file)
        {
            // Only a name ending exactly in ".xls" is stopped here; ".xlsx" and ".xlsm" pass
            // because their extension is longer.
            if (file.ToLower().EndsWith(".xls"))
            {
                MessageBox.Show("老版 .xls 请先另存为 .xlsx 格式。", "提示");
                return;
            }

            _cmbSheet.Items.Clear();
            List<string> sheets = new List<string>();
            // Opens the package read-only with shared read access.
            using (Package pkg = Package.Open(file, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                XElement wb = LoadXml(pkg, "/xl/workbook.xml");
                if (wb != null)
                {
                    // Matches by local name, so sheet entries are found whatever namespace prefix
                    // they use; sheet order follows workbook.xml.
                    foreach (XElement el in wb.Descendants())
                        if (el.Name.LocalName == "sheet" && el.Attribute("name") != null)
                            sheets.Add(el.Attribute("name").Value);
                }
                if (sheets.Count == 0) throw new Exception("未找到工作表。");
                _cmbSheet.Items.AddRange(sheets.ToArray());
                // This raises _cmbSheet_SelectedIndexChanged, which for the Excel type also calls
                // LoadSheet.
                _cmbSheet.SelectedIndex = 0;
            }
            LoadSheet();
        }

        /// <summary>
        /// Reads the selected sheet in three steps. First it resolves the sheet's part path through
        /// workbook.xml and its relationships, then it loads the shared-string table. Finally it
        /// turns every row element into a list of strings and builds a string-typed DataTable from
        /// them.
        /// </summary>
        private void LoadSheet()
        {
            if (_cmbSheet.SelectedIndex < 0 || string.IsNullOrEmpty(_file)) return;
            using (Package pkg = Package.Open(_file, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // 1. 查询 workbook.xml 得到 sheetName -> rId
                string sheetName = _cmbSheet.Text;
                string sheetPart = null;
                XElement wb = LoadXml(pkg, "/xl/workbook.xml");
                XElement rels = LoadXml(pkg, "/xl/_rels/workbook.xml.rels");
                string rId = null;
                if (wb != null)
                {
                    foreach (XElement el in wb.Descendants())
                    {
                        if (el.Name.LocalName == "sheet" && el.Attribute("name") != null && el.Attribute("name").Value == sheetName)
                        {
                            // The sheet's relationship id lives in the officeDocument
                            // relationships namespace; the fallback loop accepts any attribute
                            // whose local name is id.
                            XAttribute idAttr = el.Attribute(XName.Get("id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships"));
                            if (idAttr == null)
                            {
                                foreach (XAttribute fa in el.Attributes())
                                    if (fa.Name.LocalName == "id") { idAttr = fa; break; }
                            }
                            if (idAttr != null) rId = idAttr.Value;
                            break;
                        }
                    }
                }
                if (rId != null && rels != null)
                {
                    foreach (XElement r in rels.Descendants())
                    {
                        if (r.Name.LocalName == "Relationship" && r.Attribute("Id") != null && r.Attribute("Id").Value == rId && r.Attribute("Target") != null)
                        {
                            sheetPart = r.Attribute("Target").Value;
                            break;
                        }
                    }
                }
                // When no target is resolved, the first worksheet part is assumed.
                if (sheetPart == null) sheetPart = "/xl/worksheets/sheet1.xml";
                // Relationship targets are usually relative to /xl/, e.g. "worksheets/sheet2.xml"
                // becomes "/xl/worksheets/sheet2.xml".
                if (!sheetPart.StartsWith("/")) sheetPart = "/xl/" + sheetPart;
                sheetPart = sheetPart.Replace("/xl//xl/", "/xl/").Replace("/xl/worksheets/../", "/");

                // 2. 共享字符串
                List<string> shared = new List<string>();
                XElement ss = LoadXml(pkg, "/xl/sharedStrings.xml");
                if (ss != null)
                {
                    foreach (XElement el in ss.Descendants())
                        if (el.Name.LocalName == "si") shared.Add(el.Value);
                }

                XElement sheetRoot = LoadXml(pkg, sheetPart);
                if (sheetRoot == null) throw new Exception("无法读取工作表: " + sheetPart);

                _table = new DataTable();
                int maxCol = 0;
                List<List<string>> rows = new List<List<string>>();
                foreach (XElement row in sheetRoot.Descendants())
                {
                    if (row.Name.LocalName != "row") continue;
                    List<string> cells = new List<string>();
                    foreach (XElement c in row.Elements())
                    {
                        if (c.Name.LocalName != "c") continue;
                        // A missing r attribute makes ColIndex return -1, so no padding happens
                        // and the cell takes the next position.
                        string r = c.Attribute("r") != null ? c.Attribute("r").Value : "";
                        int ci = ColIndex(r);
                        while (cells.Count < ci) cells.Add("");
                        string t = c.Attribute("t") != null ? c.Attribute("t").Value : "";
                        string val = "";
                        foreach (XElement cn in c.Elements())
                        {
                            if (cn.Name.LocalName == "v") val = cn.Value;
                            else if (cn.Name.LocalName == "is" && t == "inlineStr") val = cn.Value;
                        }
                        // Cells with t="s" store a shared-string index; an index that does not
                        // parse or is out of range leaves the raw value.
                        if (t == "s") { int idx; if (int.TryParse(val, out idx) && idx >= 0 && idx < shared.Count) val = shared[idx]; }
                        cells.Add(val);
                    }
                    // Rows may differ in length, so the widest row sets the column count.
                    if (cells.Count > maxCol) maxCol = cells.Count;
                    rows.Add(cells);
                }
                if (rows.Count == 0) throw new Exception("工作表为空。");

                bool header = _chkHeader.Checked;
                int start = header ? 1 : 0;
                if (header)
                {
                    List<string> hr = rows[0];
                    for (int c = 0; c < maxCol; c++)
                    {
                        // Blank header cells get generated names such as 列3; repeated header names
                        // make Columns.Add throw, which ends the load with an error message.
                        string h = c < hr.Count && hr[c].Length > 0 ? hr[c] : ("列" + (c + 1));
                        _table.Columns.Add(h, typeof(string));
                    }
                }
                else
                {
                    for (int c = 0; c < maxCol; c++) _table.Columns.Add("列" + (c + 1), typeof(string));
                }
                for (int r = start; r < rows.Count; r++)
                {
                    DataRow dr = _table.NewRow();
                    List<string> cells = rows[r];
                    for (int c = 0; c < maxCol; c++)
                        dr[c] = c < cells.Count ? cells[c] : "";
                    _table.Rows.Add(dr);
                }
            }
            // Excel loads every row, so the full count equals the table's row count.
            _totalRows = _table == null ? 0 : _table.Rows.Count;
            FillFields();
            UpdateHint();
        }

        /// <summary>
        /// Returns null for a missing part or any read or parse error, so callers treat an
        /// unreadable part the same as an absent one.
        /// </summary>
        private static XElement LoadXml(Package pkg, string partPath)
        {
            try
            {
                Uri uri = new Uri(partPath, UriKind.Relative);
                if (!pkg.PartExists(uri)) return null;
                using (Stream s = pkg.GetPart(uri).GetStream())
                    return XElement.Load(s);
            }
            catch { return null; }
        }

        /// <summary>
        /// Converts the leading letters of a cell reference to a zero-based column in base 26 with
        /// A=1. For "AB12" this gives 1*26+2=28, returned as 27. It stops at the first character
        /// that is not a capital letter, and a reference with no letters yields -1.
        /// </summary>
        private static int ColIndex(string cellRef)
        {
            int col = 0;
            foreach (char ch in cellRef)
            {
                if (ch >= 'A' && ch <= 'Z') col = col * 26 + (ch - 'A' + 1);
                else break;
            }
            return col - 1;
        }

        // Text
        private void LoadText(string file)
        {
            // The whole separator string is the split token, so a multi-character custom separator
            // such as "::" works.
            string sep = ResolveSeparator();
            _cmbSheet.Items.Clear();
            // A text source has one table, named after the file; setting the index raises the
            // sheet handler, which does nothing for type 1.
            _cmbSheet.Items.Add(Path.GetFileName(file));
            _cmbSheet.SelectedIndex = 0;

            _table = new DataTable();
            List<string[]> rows = new List<string[]>();
            // Decoded with Encoding.Default, the platform's default encoding.
            string[] lines = File.ReadAllLines(file, Encoding.Default);
            foreach (string line in lines)
            {
                // Blank or whitespace-only lines are skipped and never count as the header row.
                if (line.Trim().Length == 0) continue;
                rows.Add(line.Split(new string[] { sep }, StringSplitOptions.None));
            }
            if (rows.Count == 0) throw new Exception("文件为空。");
            int cols = 0;
            // The widest row sets the column count: rows "a,b" and "c,d,e" give three columns,
            // with the first row padded by an empty string.
            foreach (string[] r in rows) if (r.Length > cols) cols = r.Length;
            if (cols == 0) throw new Exception("无法解析列。");

            bool header = _chkHeader.Checked;
            int start = header ? 1 : 0;
            if (header)
            {
                for (int c = 0; c < cols; c++)
                {
                    // Header names are trimmed; blank ones fall back to 列n.
                    string h = c < rows[0].Length && rows[0][c].Trim().Length > 0 ? rows[0][c].Trim() : ("列" + (c + 1));
                    _table.Columns.Add(h, typeof(string));
                }
            }
            else
            {
                for (int c = 0; c < cols; c++) _table.Columns.Add("列" + (c + 1), typeof(string));
            }
            for (int r = start; r < rows.Count; r++)
            {
                DataRow dr = _table.NewRow();
                for (int c = 0; c < cols; c++) dr[c] = c < rows[r].Length ? rows[r][c] : "";
                _table.Rows.Add(dr);
            }
            _totalRows = _table == null ? 0 : _table.Rows.Count;
            FillFields();
            UpdateHint();
        }

        /// <summary>
        /// Table names and rows come from DatabaseReader using the current password text, so the
        /// password must be entered before loading.
        /// </summary>
        private void LoadAccess(string file)
        {
            _cmbSheet.Items.Clear();
            List<string> tables = DatabaseReader.ListAccessTables(file, _txtPwd.Text);
            if (tables.Count == 0) throw new Exception("未找到数据表。");
            foreach (string tn in tables) _cmbSheet.Items.Add(tn);
            _cmbSheet.SelectedIndex = 0;
            LoadAccessSheet(_cmbSheet.Text);
        }

        private void LoadAccessSheet(string table)
        {
            // Reads at most PreviewRows rows for the grid and counts the full table separately, so
            // the hint can show how many rows were left out.
            _table = DatabaseReader.ReadAccessPreview(_file, table, _txtPwd.Text, PreviewRows);
            _totalRows = DatabaseReader.CountAccessRows(_file, table, _txtPwd.Text);
            FillFields();
            UpdateHint();
        }

        /// <summary>
        /// Builds the status line: with 1000 total rows and 200 loaded it reads "共 1000 条记录，预览显示前
        /// 200 条。" followed by the default tip. When all rows are loaded, only the total is shown.
        /// </summary>
        private void UpdateHint()
        {
            if (_table == null || _totalRows <= 0)
            {
                lblHint.Text = HintDefault;
                return;
            }
            lblHint.Text = _table.Rows.Count < _totalRows
                ? string.Format("共 {0} 条记录，预览显示前 {1} 条。{2}", _totalRows, _table.Rows.Count, HintDefault)
                : string.Format("共 {0} 条记录。{1}", _totalRows, HintDefault);
        }

        // MySQL（运行时加载）
        private void LoadMySql()
        {
            // With no stored connection string it asks for one; cancelling returns with _table
            // still null, so LoadDatabase restores the default hint.
            if (string.IsNullOrEmpty(_connString))
            {
                using (MySqlConnForm f = new MySqlConnForm())
                {
                    if (f.ShowDialog(this) != DialogResult.OK) return;
                    _connString = f.ConnectionString;
                }
            }
            object conn = null;
            try
            {
                // MySql.Data.dll is loaded by reflection from the application folder, so nothing
                // needs it until MySQL is chosen.
                Assembly asm = Assembly.LoadFrom(Path.Combine(Application.StartupPath, "MySql.Data.dll"));
                Type connType = asm.GetType("MySql.Data.MySqlClient.MySqlConnection");
                conn = Activator.CreateInstance(connType, _connString);
                conn.GetType().InvokeMember("Open", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null, conn, null);
                _cmbSheet.Items.Clear();
                // GetSchema("Tables") returns one row per table, with its name in TABLE_NAME.
                DataTable sch = conn.GetType().InvokeMember("GetSchema", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null, conn, new object[] { "Tables" }) as DataTable;
                if (sch != null)
                {
                    foreach (DataRow r in sch.Rows)
                        _cmbSheet.Items.Add(r["TABLE_NAME"].ToString());
                }
                conn.GetType().InvokeMember("Close", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null, conn, null);
                if (_cmbSheet.Items.Count == 0) throw new Exception("未找到数据表。");
                // Raises the sheet handler, which calls LoadMySqlSheet for type 3 before the
                // explicit call below.
                _cmbSheet.SelectedIndex = 0;
                LoadMySqlSheet();
            }
            catch (Exception ex) { MessageBox.Show("MySQL 读取失败（需要 MySql.Data.dll）：" + ex.Message); }
            finally { if (conn != null) ((IDisposable)conn).Dispose(); }
        }

        /// <summary>
        /// Fills _table with every row of the selected table over a new connection. Errors are
        /// shown here and not rethrown, so callers' catch blocks never see them.
        /// </summary>
        private void LoadMySqlSheet()
        {
            object conn = null;
            try
            {
                Assembly asm = Assembly.LoadFrom(Path.Combine(Application.StartupPath, "MySql.Data.dll"));
                Type connType = asm.GetType("MySql.Data.MySqlClient.MySqlConnection");
                conn = Activator.CreateInstance(connType, _connString);
                conn.GetType().InvokeMember("Open", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null, conn, null);
                Type adType = asm.GetType("MySql.Data.MySqlClient.MySqlDataAdapter");
                // Wraps the table name in backticks and doubles any backtick inside it, e.g. a`b
                // becomes `a``b`.
                object ad = Activator.CreateInstance(adType, "SELECT * FROM `" + _cmbSheet.Text.Replace("`", "``") + "`", conn);
                _table = new DataTable();
                adType.InvokeMember("Fill", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null, ad, new object[] { _table });
                conn.GetType().InvokeMember("Close", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null, conn, null);
                _totalRows = _table == null ? 0 : _table.Rows.Count;
                FillFields();
                UpdateHint();
            }
            catch (Exception ex) { MessageBox.Show("读取表失败：" + ex.Message); }
            finally { if (conn != null) ((IDisposable)conn).Dispose(); }
        }

        /// <summary>
        /// Removes the data file from disk after confirmation and clears the path and both lists;
        /// _table and the document are not changed here.
        /// </summary>
        private void DeleteDatabase()
        {
            if (string.IsNullOrEmpty(_file) || !File.Exists(_file))
            {
                MessageBox.Show("没有可删除的数据库文件。");
                return;
            }
            if (MessageBox.Show("确定删除文件？\n" + _file, "删除数据库", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes) return;
            try
            {
                File.Delete(_file);
                _file = "";
                _txtFile.Text = "";
                _grid.DataSource = null;
                _cmbSheet.Items.Clear();
                _lstFields.Items.Clear();
            }
            catch (Exception ex) { MessageBox.Show("删除失败：" + ex.Message); }
        }

        private void _cmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshFileFilter();
            grpAccess.Enabled = (_cmbType.SelectedIndex == 2);
        }

        private void _chkShowPwd_CheckedChanged(object sender, EventArgs e)
        {
            // '\0' shows the password as plain text; '*' masks it again.
            _txtPwd.PasswordChar = _chkShowPwd.Checked ? '\0' : '*';
        }

        /// <summary>
        /// Needs an existing file; DatabaseReader's test result picks the message text and icon.
        /// </summary>
        private void _btnTestPwd_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_file) || !File.Exists(_file))
            {
                MessageBox.Show(this, LangService.T("请先选择 Access 数据库文件。", "請先選擇 Access 資料庫檔案。", "Please select an Access database file first."), LangService.T("测试连接", "測試連線", "Test Connection"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            bool ok = DatabaseReader.TestAccessConnection(_file, _txtPwd.Text);
            MessageBox.Show(this, ok ? LangService.T("连接成功，密码正确。", "連線成功，密碼正確。", "Connected successfully. Password is correct.") : LangService.T("连接失败，请检查数据库密码是否正确。", "連線失敗，請檢查資料庫密碼是否正確。", "Connection failed. Please check the database password."), LangService.T("测试连接", "測試連線", "Test Connection"), MessageBoxButtons.OK, ok ? MessageBoxIcon.Information : MessageBoxIcon.Error);
        }

        private void _btnOpen_Click(object sender, EventArgs e) { OpenDatabase(); }

        private void _cmbSep_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The custom text box is editable only for the 自定义 entry (index 4).
            _txtSepCustom.Enabled = _cmbSep.SelectedIndex == 4;
        }

        /// <summary>
        /// Reloads data when another sheet or table is chosen; text files (type 1) have a single
        /// table and are not reloaded here.
        /// </summary>
        private void _cmbSheet_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_cmbSheet.Items.Count == 0) return;
            UseWaitCursor = true;
            Application.DoEvents();
            try
            {
                if (_cmbType.SelectedIndex == 0)
                {
                    LoadSheet(); _grid.DataSource = _table;
                }
                else if (_cmbType.SelectedIndex == 2 && !string.IsNullOrEmpty(_file) && File.Exists(_file))
                {
                    LoadAccessSheet(_cmbSheet.Text); _grid.DataSource = _table;
                }
                else if (_cmbType.SelectedIndex == 3)
                {
                    LoadMySqlSheet(); _grid.DataSource = _table;
                }
            }
            catch (Exception ex) { MessageBox.Show(this, "载入数据失败：" + ex.Message, "数据库", MessageBoxButtons.OK, MessageBoxIcon.Error); }
            finally { UseWaitCursor = false; }
        }

        /// <summary>
        /// Reloads an existing file and otherwise opens the file picker; for MySQL with no file,
        /// that means the dialog is shown.
        /// </summary>
        private void _btnRefresh_Click(object sender, EventArgs e) { if (File.Exists(_file)) LoadDatabase(); else OpenDatabase(); }

        /// <summary>
        /// Width grows by 14 pixels per header character on a base of 60 and is clamped to 60–180:
        /// "姓名" gives 88, and a 9-character header gives 186, cut to 180.
        /// </summary>
        private void _grid_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            foreach (DataGridViewColumn c in _grid.Columns) 
            {
            int w = 60 + (c.HeaderText == null ? 0 : c.HeaderText.Length) * 14;
            c.Width = Math.Max(60, Math.Min(180, w));
        }
        }

        private void _btnDelete_Click(object sender, EventArgs e) { DeleteDatabase(); }

        /// <summary>
        /// The document is updated before DialogResult closes the dialog; btnOK also has
        /// DialogResult.OK set in the designer.
        /// </summary>
        private void _btnOK_Click(object sender, EventArgs e)
        {
            ApplyToDoc();
            DialogResult = DialogResult.OK;
        }

        private void _btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The item order in _cmbType and _cmbSep is relied on by index
        /// throughout the form, and _lstFields uses MultiExtended so Ctrl and Shift extend the
        /// field selection.
        /// </summary>
        private void InitializeComponent()
        {
            grpType = new GroupBox();
            lblType = new Label();
            _cmbType = new ComboBox();
            btnOpen = new Button();
            _txtFile = new TextBox();
            grpOption = new GroupBox();
            lblSep = new Label();
            _cmbSep = new ComboBox();
            _txtSepCustom = new TextBox();
            _chkHeader = new CheckBox();
            lblTip = new Label();
            grpSheet = new GroupBox();
            lblSheet = new Label();
            _cmbSheet = new ComboBox();
            btnRefresh = new Button();
            _lstFields = new ListBox();
            _grid = new DataGridView();
            pnlBottom = new Panel();
            btnDelete = new Button();
            btnOK = new Button();
            btnCancel = new Button();
            lblHint = new Label();
            grpAccess = new GroupBox();
            lblPwd = new Label();
            _txtPwd = new TextBox();
            _chkShowPwd = new CheckBox();
            btnTestPwd = new Button();
            lblPwdTip = new Label();
            grpType.SuspendLayout();
            grpOption.SuspendLayout();
            grpSheet.SuspendLayout();
            grpAccess.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_grid).BeginInit();
            pnlBottom.SuspendLayout();
            this.SuspendLayout();

            // grpType
            grpType.Controls.Add(lblType);
            grpType.Controls.Add(_cmbType);
            grpType.Controls.Add(btnOpen);
            grpType.Controls.Add(_txtFile);
            grpType.Location = new Point(7, 4);
            grpType.Margin = new Padding(3, 2, 3, 2);
            grpType.Name = "grpType";
            grpType.Padding = new Padding(3, 2, 3, 2);
            grpType.Size = new Size(535, 41);
            grpType.TabIndex = 0;
            grpType.TabStop = false;
            grpType.Text = "数据库类型";

            // lblType
            lblType.Location = new Point(10, 19);
            lblType.Name = "lblType";
            lblType.Size = new Size(51, 14);
            lblType.TabIndex = 0;
            lblType.Text = "类型";

            // _cmbType
            _cmbType.DropDownStyle = ComboBoxStyle.DropDownList;
            _cmbType.Items.AddRange(new object[] { "Excel", "文本", "Access(OleDb)", "MySQL" });
            _cmbType.Location = new Point(69, 17);
            _cmbType.Margin = new Padding(3, 2, 3, 2);
            _cmbType.Name = "_cmbType";
            _cmbType.Size = new Size(121, 20);
            _cmbType.TabIndex = 1;
            _cmbType.SelectedIndexChanged += new EventHandler(_cmbType_SelectedIndexChanged);

            // btnOpen
            btnOpen.Location = new Point(197, 16);
            btnOpen.Margin = new Padding(3, 2, 3, 2);
            btnOpen.Name = "btnOpen";
            btnOpen.Size = new Size(69, 20);
            btnOpen.TabIndex = 2;
            btnOpen.Text = "打开文件";
            btnOpen.UseVisualStyleBackColor = true;
            btnOpen.Click += new EventHandler(_btnOpen_Click);

            // _txtFile
            _txtFile.BackColor = Color.White;
            _txtFile.Location = new Point(273, 17);
            _txtFile.Margin = new Padding(3, 2, 3, 2);
            _txtFile.Name = "_txtFile";
            _txtFile.ReadOnly = true;
            _txtFile.Size = new Size(258, 21);
            _txtFile.TabIndex = 3;

            // grpOption
            grpOption.Controls.Add(lblSep);
            grpOption.Controls.Add(_cmbSep);
            grpOption.Controls.Add(_txtSepCustom);
            grpOption.Controls.Add(_chkHeader);
            grpOption.Controls.Add(lblTip);
            grpOption.Location = new Point(7, 49);
            grpOption.Margin = new Padding(3, 2, 3, 2);
            grpOption.Name = "grpOption";
            grpOption.Padding = new Padding(3, 2, 3, 2);
            grpOption.Size = new Size(535, 41);
            grpOption.TabIndex = 1;
            grpOption.TabStop = false;
            grpOption.Text = "选项";

            // lblSep
            lblSep.Location = new Point(10, 19);
            lblSep.Name = "lblSep";
            lblSep.Size = new Size(51, 14);
            lblSep.TabIndex = 0;
            lblSep.Text = "分隔符";

            // _cmbSep
            _cmbSep.DropDownStyle = ComboBoxStyle.DropDownList;
            _cmbSep.Items.AddRange(new object[] { "逗号", "分号", "Tab", "竖线", "自定义" });
            _cmbSep.Location = new Point(69, 17);
            _cmbSep.Margin = new Padding(3, 2, 3, 2);
            _cmbSep.Name = "_cmbSep";
            _cmbSep.Size = new Size(95, 20);
            _cmbSep.TabIndex = 1;
            _cmbSep.SelectedIndexChanged += new EventHandler(_cmbSep_SelectedIndexChanged);

            // _txtSepCustom
            _txtSepCustom.Enabled = false;
            _txtSepCustom.Location = new Point(171, 17);
            _txtSepCustom.Margin = new Padding(3, 2, 3, 2);
            _txtSepCustom.Name = "_txtSepCustom";
            _txtSepCustom.Size = new Size(52, 21);
            _txtSepCustom.TabIndex = 2;

            // _chkHeader
            _chkHeader.Checked = true;
            _chkHeader.CheckState = CheckState.Checked;
            _chkHeader.Location = new Point(240, 18);
            _chkHeader.Margin = new Padding(3, 2, 3, 2);
            _chkHeader.Name = "_chkHeader";
            _chkHeader.Size = new Size(103, 16);
            _chkHeader.TabIndex = 3;
            _chkHeader.Text = "首行是否列名";
            _chkHeader.UseVisualStyleBackColor = true;

            // lblTip
            lblTip.ForeColor = Color.Gray;
            lblTip.Location = new Point(360, 19);
            lblTip.Name = "lblTip";
            lblTip.Size = new Size(171, 14);
            lblTip.TabIndex = 4;
            lblTip.Text = "分隔符仅文本类型有效";

            // grpSheet
            grpSheet.Controls.Add(lblSheet);
            grpSheet.Controls.Add(_cmbSheet);
            grpSheet.Controls.Add(btnRefresh);
            grpSheet.Location = new Point(7, 95);
            grpSheet.Margin = new Padding(3, 2, 3, 2);
            grpSheet.Name = "grpSheet";
            grpSheet.Padding = new Padding(3, 2, 3, 2);
            grpSheet.Size = new Size(535, 41);
            grpSheet.TabIndex = 2;
            grpSheet.TabStop = false;
            grpSheet.Text = "工作表 / 字段";

            // lblSheet
            lblSheet.Location = new Point(10, 19);
            lblSheet.Name = "lblSheet";
            lblSheet.Size = new Size(51, 14);
            lblSheet.TabIndex = 0;
            lblSheet.Text = "工作表";

            // _cmbSheet
            _cmbSheet.DropDownStyle = ComboBoxStyle.DropDownList;
            _cmbSheet.Location = new Point(69, 17);
            _cmbSheet.Margin = new Padding(3, 2, 3, 2);
            _cmbSheet.Name = "_cmbSheet";
            _cmbSheet.Size = new Size(172, 20);
            _cmbSheet.TabIndex = 1;
            _cmbSheet.SelectedIndexChanged += new EventHandler(_cmbSheet_SelectedIndexChanged);

            // btnRefresh
            btnRefresh.Location = new Point(249, 16);
            btnRefresh.Margin = new Padding(3, 2, 3, 2);
            btnRefresh.Name = "btnRefresh";
            btnRefresh.Size = new Size(51, 20);
            btnRefresh.TabIndex = 2;
            btnRefresh.Text = "刷新";
            btnRefresh.UseVisualStyleBackColor = true;
            btnRefresh.Click += new EventHandler(_btnRefresh_Click);

            // grpAccess
            grpAccess.Controls.Add(lblPwd);
            grpAccess.Controls.Add(_txtPwd);
            grpAccess.Controls.Add(_chkShowPwd);
            grpAccess.Controls.Add(btnTestPwd);
            grpAccess.Controls.Add(lblPwdTip);
            grpAccess.Location = new Point(7, 141);
            grpAccess.Margin = new Padding(3, 2, 3, 2);
            grpAccess.Name = "grpAccess";
            grpAccess.Padding = new Padding(3, 2, 3, 2);
            grpAccess.Size = new Size(535, 41);
            grpAccess.TabIndex = 3;
            grpAccess.TabStop = false;
            grpAccess.Text = "Access 数据库密码";

            // lblPwd
            lblPwd.Location = new Point(10, 19);
            lblPwd.Name = "lblPwd";
            lblPwd.Size = new Size(51, 14);
            lblPwd.TabIndex = 0;
            lblPwd.Text = "密码";

            // _txtPwd
            _txtPwd.Location = new Point(69, 17);
            _txtPwd.Margin = new Padding(3, 2, 3, 2);
            _txtPwd.Name = "_txtPwd";
            _txtPwd.PasswordChar = '*';
            _txtPwd.Size = new Size(140, 20);
            _txtPwd.TabIndex = 1;

            // _chkShowPwd
            _chkShowPwd.Location = new Point(215, 18);
            _chkShowPwd.Name = "_chkShowPwd";
            _chkShowPwd.Size = new Size(72, 16);
            _chkShowPwd.TabIndex = 2;
            _chkShowPwd.Text = "显示";
            _chkShowPwd.UseVisualStyleBackColor = true;
            _chkShowPwd.CheckedChanged += new EventHandler(_chkShowPwd_CheckedChanged);

            // btnTestPwd
            btnTestPwd.Location = new Point(293, 16);
            btnTestPwd.Margin = new Padding(3, 2, 3, 2);
            btnTestPwd.Name = "btnTestPwd";
            btnTestPwd.Size = new Size(70, 20);
            btnTestPwd.TabIndex = 3;
            btnTestPwd.Text = "测试连接";
            btnTestPwd.UseVisualStyleBackColor = true;
            btnTestPwd.Click += new EventHandler(_btnTestPwd_Click);

            // lblPwdTip
            lblPwdTip.ForeColor = Color.Gray;
            lblPwdTip.Location = new Point(369, 19);
            lblPwdTip.Name = "lblPwdTip";
            lblPwdTip.Size = new Size(160, 14);
            lblPwdTip.TabIndex = 4;
            lblPwdTip.Text = "仅 Access 类型有效";

            // _lstFields
            _lstFields.FormattingEnabled = true;
            _lstFields.ItemHeight = 12;
            _lstFields.Location = new Point(7, 186);
            _lstFields.Margin = new Padding(3, 2, 3, 2);
            _lstFields.Name = "_lstFields";
            _lstFields.SelectionMode = SelectionMode.MultiExtended;
            _lstFields.Size = new Size(129, 100);
            _lstFields.TabIndex = 3;

            // _grid
            _grid.AllowUserToAddRows = false;
            _grid.AllowUserToDeleteRows = false;
            _grid.AllowUserToResizeRows = false;
            _grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            _grid.BackgroundColor = Color.White;
            _grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            _grid.Location = new Point(141, 186);
            _grid.Margin = new Padding(3, 2, 3, 2);
            _grid.Name = "_grid";
            _grid.ReadOnly = true;
            _grid.RowHeadersVisible = false;
            _grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _grid.Size = new Size(401, 99);
            _grid.TabIndex = 4;
            _grid.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(_grid_DataBindingComplete);

            // pnlBottom
            pnlBottom.Controls.Add(btnDelete);
            pnlBottom.Controls.Add(btnOK);
            pnlBottom.Controls.Add(btnCancel);
            pnlBottom.Location = new Point(7, 292);
            pnlBottom.Margin = new Padding(3, 2, 3, 2);
            pnlBottom.Name = "pnlBottom";
            pnlBottom.Size = new Size(535, 28);
            pnlBottom.TabIndex = 5;

            // btnDelete
            btnDelete.Location = new Point(0, 4);
            btnDelete.Margin = new Padding(3, 2, 3, 2);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new Size(86, 20);
            btnDelete.TabIndex = 0;
            btnDelete.Text = "删除数据库";
            btnDelete.UseVisualStyleBackColor = true;
            btnDelete.Click += new EventHandler(_btnDelete_Click);

            // btnOK
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(386, 4);
            btnOK.Margin = new Padding(3, 2, 3, 2);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(69, 20);
            btnOK.TabIndex = 1;
            btnOK.Text = "确定";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new EventHandler(_btnOK_Click);

            // btnCancel
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(463, 4);
            btnCancel.Margin = new Padding(3, 2, 3, 2);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(69, 20);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "取消";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new EventHandler(_btnCancel_Click);

            // lblHint
            lblHint.ForeColor = Color.Gray;
            lblHint.Location = new Point(7, 324);
            lblHint.Name = "lblHint";
            lblHint.Size = new Size(535, 14);
            lblHint.TabIndex = 6;
            lblHint.Text = HintDefault;

            // DatabaseSetupForm
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(549, 413);
            this.Controls.Add(grpType);
            this.Controls.Add(grpOption);
            this.Controls.Add(grpSheet);
            this.Controls.Add(grpAccess);
            this.Controls.Add(_lstFields);
            this.Controls.Add(_grid);
            this.Controls.Add(pnlBottom);
            this.Controls.Add(lblHint);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Margin = new Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DatabaseSetupForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "数据库设置";
            grpType.ResumeLayout(false);
            grpType.PerformLayout();
            grpOption.ResumeLayout(false);
            grpOption.PerformLayout();
            grpSheet.ResumeLayout(false);
            grpAccess.ResumeLayout(false);
            grpAccess.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_grid).EndInit();
            pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
