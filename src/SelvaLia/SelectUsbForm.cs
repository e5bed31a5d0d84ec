/*
 * A modal picker lists the device paths it is given and returns the chosen one through Selected.
 * OK, Enter and a double-click on a selected item all run Accept, which sets DialogResult to OK
 * and closes the dialog. Cancel and Escape close it with Cancel, leaving Selected null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SelvaLia
{
    /// <summary>
    /// 从 USB 打印机设备路径中选一个（PDF 无驱动打印用）；确定后 Selected 为所选路径。
    /// </summary>
    [System.ComponentModel.DesignerCategory("Form")]
    public class SelectUsbForm : Form
    {
        private ListBox _lstDevices;
        private Button _btnOk, _btnCancel;

        /// <summary>
        /// Set only in Accept, so it stays null after Cancel.
        /// </summary>
        public string Selected { get; private set; }

        public SelectUsbForm(List<string> devices)
        {
            Icon = AppIcons.Logo;
            Text = LangService.T("选择 USB 打印机", "選擇 USB 印表機", "Select USB Printer");
            Font = new Font("Microsoft YaHei UI", 9f);
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 260);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;

            Label lbl = new Label();
            lbl.Text = LangService.T("设备路径：", "裝置路徑：", "Device path: ");
            lbl.SetBounds(12, 10, 396, 20);

            _lstDevices = new ListBox();
            _lstDevices.SetBounds(12, 32, 396, 178);
            foreach (string d in devices) _lstDevices.Items.Add(d);
            // The first path is preselected so OK works at once; with an empty list nothing is
            // selected.
            if (_lstDevices.Items.Count > 0) _lstDevices.SelectedIndex = 0;
            // A double-click with nothing selected is ignored, whereas OK still accepts and leaves
            // Selected null.
            _lstDevices.DoubleClick += delegate { if (_lstDevices.SelectedItem != null) Accept(); };

            _btnOk = new Button();
            _btnOk.Text = LangService.T("确定", "確定", "OK");
            _btnOk.SetBounds(232, 220, 84, 28);
            _btnOk.Click += delegate { Accept(); };

            _btnCancel = new Button();
            _btnCancel.Text = LangService.T("取消", "取消", "Cancel");
            _btnCancel.SetBounds(324, 220, 84, 28);
            // A DialogResult on the button closes the modal form without a click handler.
            _btnCancel.DialogResult = DialogResult.Cancel;

            AcceptButton = _btnOk;
            CancelButton = _btnCancel;
            Controls.Add(lbl);
            Controls.Add(_lstDevices);
            Controls.Add(_btnOk);
            Controls.Add(_btnCancel);
        }

        private void Accept()
        {
            // 未选中时 Selected 为 null，调用方视同取消
            Selected = _lstDevices.SelectedItem as string;
            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.OK;
        }
    }
}
