using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelvaLia
{
    /// <summary>
    /// 条码间距调整：修改一维条码的模块宽（BarWidth，mm）。对象只在 ApplyTo 中修改，
    /// 调用方在打开窗口前已取撤销快照。
    /// </summary>
    [System.ComponentModel.DesignerCategory("Form")]
    public class BarSpaceAdjustForm : Form
    {
        private NumericUpDown _udBarWidth;
        private Button _btnOk, _btnCancel;

        public BarSpaceAdjustForm(LabelObject obj)
        {
            Text = LangService.T("条码间距调整", "條碼間距調整", "Bar Spacing");
            Font = new Font("Microsoft YaHei UI", 9f);
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Icon = AppIcons.Logo;

            var lblBarWidth = new Label
            {
                Text = LangService.T("条宽(模块宽mm)：", "條寬(模組寬mm)：", "Bar width (module, mm): "),
                TextAlign = ContentAlignment.MiddleRight
            };
            lblBarWidth.SetBounds(12, 20, 150, 22);
            _udBarWidth = new NumericUpDown { DecimalPlaces = 2, Increment = 0.01m, Minimum = 0.05m, Maximum = 5m };
            // 非正的宽度按 0.3 显示，与条码属性窗口一致
            _udBarWidth.Value = Math.Min(_udBarWidth.Maximum, Math.Max(_udBarWidth.Minimum, (decimal)(obj.BarWidth > 0 ? obj.BarWidth : 0.3)));
            _udBarWidth.SetBounds(168, 20, 100, 22);

            _btnOk = new Button { Text = LangService.T("确定", "確定", "OK"), DialogResult = DialogResult.OK };
            _btnOk.SetBounds(110, 68, 84, 28);
            _btnCancel = new Button { Text = LangService.T("取消", "取消", "Cancel"), DialogResult = DialogResult.Cancel };
            _btnCancel.SetBounds(204, 68, 84, 28);
            AcceptButton = _btnOk;
            CancelButton = _btnCancel;

            Controls.Add(lblBarWidth);
            Controls.Add(_udBarWidth);
            Controls.Add(_btnOk);
            Controls.Add(_btnCancel);
        }

        public void ApplyTo(LabelObject obj)
        {
            obj.BarWidth = (double)_udBarWidth.Value;
        }
    }
}
