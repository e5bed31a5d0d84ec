using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace SelvaLia
{
    /// <summary>
    /// 选择要打印的数据库记录：每行一个勾选框，确定后 SelectedRows 为勾选行的 0 起行号（升序）。
    /// 只读显示传入的表，不修改它。
    /// </summary>
    [System.ComponentModel.DesignerCategory("Form")]
    public class DatabaseSelectRecordForm : Form
    {
        private DataGridView _grid;
        private Button _btnAll, _btnNone, _btnOK, _btnCancel;
        private List<int> _selected = new List<int>();

        public List<int> SelectedRows { get { return _selected; } }

        public DatabaseSelectRecordForm(DataTable table)
        {
            BuildUi(table);
            Icon = AppIcons.Logo;
        }

        private void BuildUi(DataTable table)
        {
            Text = LangService.T("选择数据库记录", "選擇資料庫記錄", "Select Records");
            Font = new Font("微软雅黑", 9f);
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(640, 420);
            MinimizeBox = false;

            _grid = new DataGridView
            {
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                RowHeadersVisible = false,
                BackgroundColor = Color.White,
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            _grid.SetBounds(12, 12, 616, 356);
            // 非绑定表格：勾选列 + 表中各列的文本，行号存在 Tag 中
            _grid.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = LangService.T("打印", "列印", "Print"), Width = 50, SortMode = DataGridViewColumnSortMode.NotSortable });
            foreach (DataColumn col in table.Columns)
            {
                DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn { HeaderText = col.ColumnName, ReadOnly = true, SortMode = DataGridViewColumnSortMode.NotSortable };
                _grid.Columns.Add(c);
            }
            for (int r = 0; r < table.Rows.Count; r++)
            {
                object[] values = new object[table.Columns.Count + 1];
                values[0] = false;
                for (int c = 0; c < table.Columns.Count; c++) values[c + 1] = Convert.ToString(table.Rows[r][c]);
                int idx = _grid.Rows.Add(values);
                _grid.Rows[idx].Tag = r;
            }
            // 勾选立即提交，确定时读到的就是界面上的状态
            _grid.CurrentCellDirtyStateChanged += delegate
            {
                if (_grid.IsCurrentCellDirty) _grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };

            _btnAll = new Button { Text = LangService.T("全选", "全選", "Select All"), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            _btnAll.SetBounds(12, 380, 84, 28);
            _btnAll.Click += delegate { SetAll(true); };
            _btnNone = new Button { Text = LangService.T("全不选", "全不選", "Select None"), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            _btnNone.SetBounds(102, 380, 84, 28);
            _btnNone.Click += delegate { SetAll(false); };
            _btnOK = new Button { Text = LangService.T("确定", "確定", "OK"), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            _btnOK.SetBounds(454, 380, 84, 28);
            _btnOK.Click += delegate
            {
                _grid.EndEdit();
                _selected = new List<int>();
                foreach (DataGridViewRow row in _grid.Rows)
                    if (Equals(row.Cells[0].Value, true)) _selected.Add((int)row.Tag);
                _selected.Sort();
                DialogResult = DialogResult.OK;
            };
            _btnCancel = new Button { Text = LangService.T("取消", "取消", "Cancel"), DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            _btnCancel.SetBounds(544, 380, 84, 28);
            CancelButton = _btnCancel;

            Controls.Add(_grid);
            Controls.Add(_btnAll);
            Controls.Add(_btnNone);
            Controls.Add(_btnOK);
            Controls.Add(_btnCancel);
        }

        private void SetAll(bool value)
        {
            _grid.EndEdit();
            foreach (DataGridViewRow row in _grid.Rows) row.Cells[0].Value = value;
        }
    }
}
