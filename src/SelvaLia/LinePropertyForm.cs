/*
 * Edits the position, stroke and shape settings of one LabelObject in a modal dialog. The
 * constructor builds the controls, copies the object's values into them through LoadValues, and
 * enables or disables the shape controls through RefreshShapeUI, which also reruns whenever the
 * shape combo changes. Picked colors wait in two ARGB fields until the OK click calls ApplyTo,
 * which writes the controls back onto the same object. Line and slash objects take a length from
 * the line group, while rectangles and ellipses take size, radius, fill and shape kind from the
 * rectangle group.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
/// <summary>
/// 模块：<b>线条形状属性对话框</b> —— 线/矩形/椭圆属性。
/// </summary>
namespace SelvaLia
{
    [System.ComponentModel.DesignerCategory("Form")]
    public class LinePropertyForm : Form
    {
        /// <summary>
        /// The object being edited; LoadValues reads it, RefreshShapeUI tests its type, and the OK
        /// click writes back into it in place.
        /// </summary>
        private readonly LabelObject _obj;
        private GroupBox grpPos;
        private Label lblPosX;
        private NumericUpDown _udX;
        private Label lblPosY;
        private NumericUpDown _udY;

        private GroupBox grpLine;
        private Label lblLineWidth;
        private NumericUpDown _udLineWidth;
        private Label lblLineLen;
        private NumericUpDown _udLineLen;
        private Label lblLineStyle;
        private ComboBox _cboLineStyle;
        private Label lblLineColor;
        private Button _btnColor;
        /// <summary>
        /// Line color picked so far; it reaches the object only in ApplyTo, so closing without OK
        /// leaves the object's color as it was.
        /// </summary>
        private int _colorArgb = Color.Black.ToArgb();

        private GroupBox grpRect;
        private Label lblShapeType;
        private ComboBox _cboShape;
        private Label lblShapeW;
        private NumericUpDown _udW;
        private Label lblShapeH;
        private NumericUpDown _udH;
        private Label lblShapeRadius;
        private NumericUpDown _udRadius;
        private CheckBox _chkFill;
        private Button _btnFillColor;
        private int _fillArgb = Color.White.ToArgb();

        private GroupBox grpOpt;
        private CheckBox _chkLocked;
        private CheckBox _chkNoPrint;

        private Panel bottom;
        private Button btnCancel;
        private Button btnOk;

        /// <summary>
        /// Edits a new default LabelObject; since _obj is private, a caller gets the result by
        /// passing its own object to ApplyTo.
        /// </summary>
        public LinePropertyForm() : this(new LabelObject()) { }

        public LinePropertyForm(LabelObject obj)
        {
            // Controls must exist before LoadValues assigns to them, so InitializeComponent runs
            // first.
            InitializeComponent();
            this.Icon = AppIcons.Logo;
            _obj = obj;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            this.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            LoadValues();
            FormFitHelper.FitToScreen(this);
        }

        private void _cboShape_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshShapeUI();
        }

        private void _btnColor_Click(object sender, EventArgs e)
        {
            using (ColorDialog dlg = new ColorDialog())
            {
                dlg.Color = Color.FromArgb(_colorArgb);
                // Only an OK in the color dialog replaces the stored color; otherwise the previous
                // value stays.
                if (dlg.ShowDialog(this) == DialogResult.OK) _colorArgb = dlg.Color.ToArgb();
            }
        }

        private void _btnFillColor_Click(object sender, EventArgs e)
        {
            using (ColorDialog dlg = new ColorDialog())
            {
                dlg.Color = Color.FromArgb(_fillArgb);
                if (dlg.ShowDialog(this) == DialogResult.OK) _fillArgb = dlg.Color.ToArgb();
            }
        }

        private void _btnOk_Click(object sender, EventArgs e)
        {
            // btnOk also carries DialogResult.OK, so the dialog closes after this handler has
            // written the values into _obj.
            ApplyTo(_obj);
        }

        private void RefreshShapeUI()
        {
            // Mode comes from the edited object's type, not from the combo, so a line or slash
            // keeps every shape control disabled whatever is picked.
            bool rectMode = (_obj.ObjectType == ObjectType.Rectangle ||
                             _obj.ObjectType == ObjectType.Ellipse);
            // Radius is editable only for index 1, the rounded rectangle; picking the ellipse (2)
            // disables it again.
            bool roundRect = rectMode && _cboShape.SelectedIndex == 1;
            _udRadius.Enabled = roundRect;
            _chkFill.Enabled = rectMode;
            _btnFillColor.Enabled = rectMode;
            _udW.Enabled = rectMode;
            _udH.Enabled = rectMode;
        }

        private void LoadValues()
        {
            bool isLine = _obj.ObjectType == ObjectType.Line ||
                          _obj.ObjectType == ObjectType.Slash;
            bool isRect = _obj.ObjectType == ObjectType.Rectangle ||
                          _obj.ObjectType == ObjectType.Ellipse;

            // Each Value assignment must lie within that control's Minimum and Maximum, or
            // NumericUpDown throws ArgumentOutOfRangeException.
            _udX.Value = (decimal)_obj.X;
            _udY.Value = (decimal)_obj.Y;

            _udLineWidth.Value = (decimal)_obj.LineWidth;
            // Only lines and slashes keep their length in Width; other shapes show 0, and a
            // negative width is clamped to 0.
            _udLineLen.Value = (decimal)Math.Max(0, isLine ? _obj.Width : 0);
            // Clamped to the five line-style items: a stored 7 shows as index 4, and -1 as index
            // 0.
            _cboLineStyle.SelectedIndex = Math.Min(4, Math.Max(0, _obj.DashStyle));
            _colorArgb = _obj.LineColorArgb;

            // Ellipse maps to 2; otherwise a positive CornerRadius such as 2.5 picks the rounded
            // item (1), and 0 picks the plain one (0).
            _cboShape.SelectedIndex = _obj.ObjectType == ObjectType.Ellipse ? 2 :
                                      (_obj.CornerRadius > 0 ? 1 : 0);
            _chkFill.Checked = _obj.FillEnabled;
            _fillArgb = _obj.FillColorArgb;
            _udW.Value = (decimal)_obj.Width;
            _udH.Value = (decimal)_obj.Height;
            _udRadius.Value = (decimal)_obj.CornerRadius;

            _chkLocked.Checked = _obj.Locked;
            // The no-print box is the inverse of Enable; ApplyTo negates it back.
            _chkNoPrint.Checked = !_obj.Enable;
            RefreshShapeUI();
        }

        /// <summary>
        /// Type tests here use o's own type, which may differ from the type of _obj that drove the
        /// enabled state of the controls.
        /// </summary>
        public void ApplyTo(LabelObject o)
        {
            o.X = (double)_udX.Value;
            o.Y = (double)_udY.Value;

            o.LineWidth = (double)_udLineWidth.Value;
            o.DashStyle = _cboLineStyle.SelectedIndex;
            o.LineColorArgb = _colorArgb;
            if (o.ObjectType == ObjectType.Line || o.ObjectType == ObjectType.Slash)
            {
                o.Width = (double)_udLineLen.Value;
            }
            else
            {
                // The shape kind can change the object's type: 0 turns an ellipse into a plain
                // rectangle, 1 forces a rectangle with the entered radius, and 2 forces an
                // ellipse.
                switch (_cboShape.SelectedIndex)
                {
                    case 0:
                        if (o.ObjectType == ObjectType.Ellipse) o.ObjectType = ObjectType.Rectangle;
                        break;
                    case 1:
                        o.ObjectType = ObjectType.Rectangle;
                        o.CornerRadius = (double)_udRadius.Value;
                        break;
                    case 2:
                        o.ObjectType = ObjectType.Ellipse;
                        break;
                }
                // The radius survives only in rounded mode; for example, a rounded rectangle
                // switched to ellipse ends with CornerRadius 0.
                if (_cboShape.SelectedIndex != 1) o.CornerRadius = 0;
                o.Width = (double)_udW.Value;
                o.Height = (double)_udH.Value;
                o.FillEnabled = _chkFill.Checked;
                o.FillColorArgb = _fillArgb;
            }

            o.Locked = _chkLocked.Checked;
            o.Enable = !_chkNoPrint.Checked;
        }
        
        #region 窗体设计器生成的代码

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) 
            {
                // Releases the components registered in the designer container before the base
                // form cleans up its own resources.
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// 设计器支持所需的方法 - 不要侦听
        /// 使用代码编辑器. 请勿修改此方法的内容.
        /// </summary>
        private void InitializeComponent() {
		this.grpPos = (new GroupBox());
		this.lblPosX = (new Label());
		this._udX = (new NumericUpDown());
		this.lblPosY = (new Label());
		this._udY = (new NumericUpDown());
		this.grpLine = (new GroupBox());
		this.lblLineWidth = (new Label());
		this._udLineWidth = (new NumericUpDown());
		this.lblLineLen = (new Label());
		this._udLineLen = (new NumericUpDown());
		this.lblLineStyle = (new Label());
		this._cboLineStyle = (new ComboBox());
		this.lblLineColor = (new Label());
		this._btnColor = (new Button());
		this.grpRect = (new GroupBox());
		this.lblShapeType = (new Label());
		this._cboShape = (new ComboBox());
		this.lblShapeW = (new Label());
		this._udW = (new NumericUpDown());
		this.lblShapeH = (new Label());
		this._udH = (new NumericUpDown());
		this.lblShapeRadius = (new Label());
		this._udRadius = (new NumericUpDown());
		this._chkFill = (new CheckBox());
		this._btnFillColor = (new Button());
		this.grpOpt = (new GroupBox());
		this._chkLocked = (new CheckBox());
		this._chkNoPrint = (new CheckBox());
		this.bottom = (new Panel());
		this.btnCancel = (new Button());
		this.btnOk = (new Button());
		this.grpPos.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this._udX)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this._udY)).BeginInit();
		this.grpLine.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this._udLineWidth)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this._udLineLen)).BeginInit();
		this.grpRect.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this._udW)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this._udH)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this._udRadius)).BeginInit();
		this.grpOpt.SuspendLayout();
		this.SuspendLayout();
		// grpPos
		this.grpPos.Controls.Add(this.lblPosX);
		this.grpPos.Controls.Add(this._udX);
		this.grpPos.Controls.Add(this.lblPosY);
		this.grpPos.Controls.Add(this._udY);
		this.grpPos.Location = new System.Drawing.Point(10, 10);
		this.grpPos.Name = "grpPos";
		this.grpPos.Size = new System.Drawing.Size(330, 70);
		this.grpPos.TabIndex = 0;
		this.grpPos.TabStop = false;
		this.grpPos.Text = "位置";
		// lblPosX
		this.lblPosX.Location = new System.Drawing.Point(15, 28);
		this.lblPosX.Name = "lblPosX";
		this.lblPosX.Size = new System.Drawing.Size(80, 20);
		this.lblPosX.TabIndex = 0;
		this.lblPosX.Text = "起点X(mm)：";
		this.lblPosX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// _udX
		this._udX.DecimalPlaces = 1;
		this._udX.Increment = new decimal(new int[] {
1,
0,
0,
65536});
		this._udX.Location = new System.Drawing.Point(105, 26);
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
		this._udX.Size = new System.Drawing.Size(70, 21);
		this._udX.TabIndex = 1;
		// lblPosY
		this.lblPosY.Location = new System.Drawing.Point(185, 28);
		this.lblPosY.Name = "lblPosY";
		this.lblPosY.Size = new System.Drawing.Size(80, 20);
		this.lblPosY.TabIndex = 2;
		this.lblPosY.Text = "起点Y(mm)：";
		this.lblPosY.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// _udY
		this._udY.DecimalPlaces = 1;
		this._udY.Increment = new decimal(new int[] {
1,
0,
0,
65536});
		this._udY.Location = new System.Drawing.Point(265, 26);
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
		this._udY.Size = new System.Drawing.Size(70, 21);
		this._udY.TabIndex = 3;
		// grpLine
		this.grpLine.Controls.Add(this.lblLineWidth);
		this.grpLine.Controls.Add(this._udLineWidth);
		this.grpLine.Controls.Add(this.lblLineLen);
		this.grpLine.Controls.Add(this._udLineLen);
		this.grpLine.Controls.Add(this.lblLineStyle);
		this.grpLine.Controls.Add(this._cboLineStyle);
		this.grpLine.Controls.Add(this.lblLineColor);
		this.grpLine.Controls.Add(this._btnColor);
		this.grpLine.Location = new System.Drawing.Point(10, 94);
		this.grpLine.Name = "grpLine";
		this.grpLine.Size = new System.Drawing.Size(330, 150);
		this.grpLine.TabIndex = 1;
		this.grpLine.TabStop = false;
		this.grpLine.Text = "线条";
		// lblLineWidth
		this.lblLineWidth.Location = new System.Drawing.Point(15, 28);
		this.lblLineWidth.Name = "lblLineWidth";
		this.lblLineWidth.Size = new System.Drawing.Size(80, 20);
		this.lblLineWidth.TabIndex = 0;
		this.lblLineWidth.Text = "线宽(mm)：";
		this.lblLineWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// _udLineWidth
		this._udLineWidth.DecimalPlaces = 1;
		this._udLineWidth.Increment = new decimal(new int[] {
1,
0,
0,
65536});
		this._udLineWidth.Location = new System.Drawing.Point(105, 26);
		this._udLineWidth.Name = "_udLineWidth";
		this._udLineWidth.Size = new System.Drawing.Size(70, 21);
		this._udLineWidth.TabIndex = 1;
		// lblLineLen
		this.lblLineLen.Location = new System.Drawing.Point(185, 28);
		this.lblLineLen.Name = "lblLineLen";
		this.lblLineLen.Size = new System.Drawing.Size(80, 20);
		this.lblLineLen.TabIndex = 2;
		this.lblLineLen.Text = "线长(mm)：";
		this.lblLineLen.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// _udLineLen
		this._udLineLen.DecimalPlaces = 1;
		this._udLineLen.Increment = new decimal(new int[] {
1,
0,
0,
65536});
		this._udLineLen.Location = new System.Drawing.Point(265, 26);
		this._udLineLen.Maximum = new decimal(new int[] {
1000,
0,
0,
0});
		this._udLineLen.Name = "_udLineLen";
		this._udLineLen.Size = new System.Drawing.Size(70, 21);
		this._udLineLen.TabIndex = 3;
		// lblLineStyle
		this.lblLineStyle.Location = new System.Drawing.Point(15, 66);
		this.lblLineStyle.Name = "lblLineStyle";
		this.lblLineStyle.Size = new System.Drawing.Size(80, 20);
		this.lblLineStyle.TabIndex = 4;
		this.lblLineStyle.Text = "线型：";
		this.lblLineStyle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// _cboLineStyle
		this._cboLineStyle.DropDownStyle = ComboBoxStyle.DropDownList;
		this._cboLineStyle.Items.AddRange(new object[] {
"实线",
"虚线",
"点线",
"点划线",
"双点划线"});
		this._cboLineStyle.Location = new System.Drawing.Point(105, 64);
		this._cboLineStyle.Name = "_cboLineStyle";
		this._cboLineStyle.Size = new System.Drawing.Size(200, 20);
		this._cboLineStyle.TabIndex = 5;
		// lblLineColor
		this.lblLineColor.Location = new System.Drawing.Point(15, 104);
		this.lblLineColor.Name = "lblLineColor";
		this.lblLineColor.Size = new System.Drawing.Size(80, 20);
		this.lblLineColor.TabIndex = 6;
		this.lblLineColor.Text = "颜色：";
		this.lblLineColor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// _btnColor
		this._btnColor.Location = new System.Drawing.Point(105, 100);
		this._btnColor.Name = "_btnColor";
		this._btnColor.Size = new System.Drawing.Size(120, 26);
		this._btnColor.TabIndex = 7;
		this._btnColor.Text = "选择颜色...";
		this._btnColor.UseVisualStyleBackColor = true;
		this._btnColor.Click += new System.EventHandler(this._btnColor_Click);
		// grpRect
		this.grpRect.Controls.Add(this.lblShapeType);
		this.grpRect.Controls.Add(this._cboShape);
		this.grpRect.Controls.Add(this.lblShapeW);
		this.grpRect.Controls.Add(this._udW);
		this.grpRect.Controls.Add(this.lblShapeH);
		this.grpRect.Controls.Add(this._udH);
		this.grpRect.Controls.Add(this.lblShapeRadius);
		this.grpRect.Controls.Add(this._udRadius);
		this.grpRect.Controls.Add(this._chkFill);
		this.grpRect.Controls.Add(this._btnFillColor);
		this.grpRect.Location = new System.Drawing.Point(10, 258);
		this.grpRect.Name = "grpRect";
		this.grpRect.Size = new System.Drawing.Size(330, 170);
		this.grpRect.TabIndex = 2;
		this.grpRect.TabStop = false;
		this.grpRect.Text = "矩形";
		// lblShapeType
		this.lblShapeType.Location = new System.Drawing.Point(15, 28);
		this.lblShapeType.Name = "lblShapeType";
		this.lblShapeType.Size = new System.Drawing.Size(80, 20);
		this.lblShapeType.TabIndex = 0;
		this.lblShapeType.Text = "类型：";
		this.lblShapeType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// _cboShape
		this._cboShape.DropDownStyle = ComboBoxStyle.DropDownList;
		this._cboShape.Items.AddRange(new object[] {
"矩形",
"圆角矩形",
"椭圆"});
		this._cboShape.Location = new System.Drawing.Point(105, 26);
		this._cboShape.Name = "_cboShape";
		this._cboShape.Size = new System.Drawing.Size(200, 20);
		this._cboShape.TabIndex = 1;
		this._cboShape.SelectedIndexChanged += new System.EventHandler(this._cboShape_SelectedIndexChanged);
		// lblShapeW
		this.lblShapeW.Location = new System.Drawing.Point(15, 66);
		this.lblShapeW.Name = "lblShapeW";
		this.lblShapeW.Size = new System.Drawing.Size(80, 20);
		this.lblShapeW.TabIndex = 2;
		this.lblShapeW.Text = "宽(mm)：";
		this.lblShapeW.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// _udW
		this._udW.DecimalPlaces = 1;
		this._udW.Increment = new decimal(new int[] {
1,
0,
0,
65536});
		this._udW.Location = new System.Drawing.Point(105, 64);
		this._udW.Maximum = new decimal(new int[] {
1000,
0,
0,
0});
		this._udW.Minimum = new decimal(new int[] {
1000,
0,
0,
-2147483648});
		this._udW.Name = "_udW";
		this._udW.Size = new System.Drawing.Size(70, 21);
		this._udW.TabIndex = 3;
		// lblShapeH
		this.lblShapeH.Location = new System.Drawing.Point(185, 66);
		this.lblShapeH.Name = "lblShapeH";
		this.lblShapeH.Size = new System.Drawing.Size(80, 20);
		this.lblShapeH.TabIndex = 4;
		this.lblShapeH.Text = "高(mm)：";
		this.lblShapeH.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// _udH
		this._udH.DecimalPlaces = 1;
		this._udH.Increment = new decimal(new int[] {
1,
0,
0,
65536});
		this._udH.Location = new System.Drawing.Point(265, 64);
		this._udH.Maximum = new decimal(new int[] {
1000,
0,
0,
0});
		this._udH.Minimum = new decimal(new int[] {
1000,
0,
0,
-2147483648});
		this._udH.Name = "_udH";
		this._udH.Size = new System.Drawing.Size(70, 21);
		this._udH.TabIndex = 5;
		// lblShapeRadius
		this.lblShapeRadius.Location = new System.Drawing.Point(15, 104);
		this.lblShapeRadius.Name = "lblShapeRadius";
		this.lblShapeRadius.Size = new System.Drawing.Size(80, 20);
		this.lblShapeRadius.TabIndex = 6;
		this.lblShapeRadius.Text = "圆角半径(mm)：";
		this.lblShapeRadius.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// _udRadius
		this._udRadius.DecimalPlaces = 1;
		this._udRadius.Increment = new decimal(new int[] {
1,
0,
0,
65536});
		this._udRadius.Location = new System.Drawing.Point(105, 102);
		this._udRadius.Name = "_udRadius";
		this._udRadius.Size = new System.Drawing.Size(70, 21);
		this._udRadius.TabIndex = 7;
		// _chkFill
		this._chkFill.Location = new System.Drawing.Point(230, 102);
		this._chkFill.Name = "_chkFill";
		this._chkFill.Size = new System.Drawing.Size(70, 24);
		this._chkFill.TabIndex = 8;
		this._chkFill.Text = "填充";
		this._chkFill.UseVisualStyleBackColor = true;
		// _btnFillColor
		this._btnFillColor.Location = new System.Drawing.Point(105, 134);
		this._btnFillColor.Name = "_btnFillColor";
		this._btnFillColor.Size = new System.Drawing.Size(80, 26);
		this._btnFillColor.TabIndex = 9;
		this._btnFillColor.Text = "填充色";
		this._btnFillColor.UseVisualStyleBackColor = true;
		this._btnFillColor.Click += new System.EventHandler(this._btnFillColor_Click);
		// grpOpt
		this.grpOpt.Controls.Add(this._chkLocked);
		this.grpOpt.Controls.Add(this._chkNoPrint);
		this.grpOpt.Location = new System.Drawing.Point(10, 442);
		this.grpOpt.Name = "grpOpt";
		this.grpOpt.Size = new System.Drawing.Size(330, 62);
		this.grpOpt.TabIndex = 3;
		this.grpOpt.TabStop = false;
		this.grpOpt.Text = "选项";
		// _chkLocked
		this._chkLocked.Location = new System.Drawing.Point(15, 26);
		this._chkLocked.Name = "_chkLocked";
		this._chkLocked.Size = new System.Drawing.Size(100, 24);
		this._chkLocked.TabIndex = 0;
		this._chkLocked.Text = "禁止拖动";
		this._chkLocked.UseVisualStyleBackColor = true;
		// _chkNoPrint
		this._chkNoPrint.Location = new System.Drawing.Point(125, 26);
		this._chkNoPrint.Name = "_chkNoPrint";
		this._chkNoPrint.Size = new System.Drawing.Size(100, 24);
		this._chkNoPrint.TabIndex = 1;
		this._chkNoPrint.Text = "禁止打印";
		this._chkNoPrint.UseVisualStyleBackColor = true;
		// btnCancel
		this.btnCancel.DialogResult = DialogResult.Cancel;
		this.btnCancel.Location = new System.Drawing.Point(130, 8);
		this.btnCancel.Name = "btnCancel";
		this.btnCancel.Size = new System.Drawing.Size(100, 30);
		this.btnCancel.TabIndex = 4;
		this.btnCancel.Text = "取消";
		this.btnCancel.UseVisualStyleBackColor = true;
		// btnOk
		this.btnOk.DialogResult = DialogResult.OK;
		this.btnOk.Location = new System.Drawing.Point(240, 8);
		this.btnOk.Name = "btnOk";
		this.btnOk.Size = new System.Drawing.Size(100, 30);
		this.btnOk.TabIndex = 5;
		this.btnOk.Text = "确定";
		this.btnOk.UseVisualStyleBackColor = true;
		this.btnOk.Click += new System.EventHandler(this._btnOk_Click);
		// bottom
		this.bottom.Controls.Add(this.btnOk);
		this.bottom.Controls.Add(this.btnCancel);
		this.bottom.Dock = DockStyle.Bottom;
		this.bottom.Location = new System.Drawing.Point(0, 540);
		this.bottom.Name = "bottom";
		this.bottom.Size = new System.Drawing.Size(353, 46);
		this.bottom.TabIndex = 20;
		// LinePropertyForm
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(353, 586);
		this.Controls.Add(this.bottom);
		this.Controls.Add(this.grpOpt);
		this.Controls.Add(this.grpRect);
		this.Controls.Add(this.grpLine);
		this.Controls.Add(this.grpPos);
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "LinePropertyForm";
		this.Text = "线条属性";
		this.grpPos.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this._udX)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this._udY)).EndInit();
		this.grpLine.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this._udLineWidth)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this._udLineLen)).EndInit();
		this.grpRect.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this._udW)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this._udH)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this._udRadius)).EndInit();
		this.grpOpt.ResumeLayout(false);
		this.ResumeLayout(false);
	}

        
        #endregion
    }
}
