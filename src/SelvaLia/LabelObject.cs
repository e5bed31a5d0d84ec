/*
 * Holds every setting for one item placed on a label: position and size in millimetres, text
 * styling, one- and two-dimensional barcode options, data-source settings, line and fill styling,
 * image, table and RFID parameters. Nearly all members are plain properties over private fields
 * with no validation, so whatever a caller assigns, such as an out-of-range integer code or a
 * negative size, is stored as given. The three Color properties and ResizeMode are the only
 * computed properties: the colours convert to and from int ARGB fields that hold the persisted
 * value, and ResizeMode falls back to Stretch until it is assigned. The constructor supplies a
 * fresh id and defaults, Clone builds a detached copy with a new id, and TypeName gives a display
 * name for each ObjectType.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

#endregion

namespace SelvaLia
{
	/// <summary>
	/// 复杂排版项 - 保存单个排版项目信息
	/// </summary>
	[Serializable]
	public class LabelObject
	{
		#region 通用属性

		/// <summary>
		/// 排版项ID
		/// </summary>
		string _id;
		/// <summary>
		/// The constructor fills this with Guid.NewGuid().ToString("N"), a 32-character hex string
		/// without hyphens, and Clone replaces it with another new GUID, so a copy never shares its
		/// source's id. The setter itself accepts any string, including null or a value already
		/// used by another object.
		/// </summary>
		public string Id { get { return _id; } set { _id = value; } }

		/// <summary>
		/// 排版项名称
		/// </summary>
		string _objectName;
		public string ObjectName { get { return _objectName; } set { _objectName = value; } }

		/// <summary>
		/// 对象类型
		/// </summary>
		ObjectType _objectType;
		/// <summary>
		/// The constructor does not set this, so a new object keeps the enum's zero value until the
		/// caller assigns a type; TypeName switches on this value.
		/// </summary>
		public ObjectType ObjectType { get { return _objectType; } set { _objectType = value; } }

		/// <summary>
		/// X坐标（毫米），相对于标签左边
		/// </summary>
		double _x;
		/// <summary>
		/// Together with Y, Width and Height this gives the item's box in millimetres from the
		/// label's top-left corner; a new object starts at (0, 0) with a size of 20 by 10.
		/// </summary>
		public double X { get { return _x; } set { _x = value; } }

		/// <summary>
		/// Y坐标（毫米），相对于标签上边
		/// </summary>
		double _y;
		public double Y { get { return _y; } set { _y = value; } }

		/// <summary>
		/// 宽度（毫米）
		/// </summary>
		double _width;
		public double Width { get { return _width; } set { _width = value; } }

		/// <summary>
		/// 高度（毫米）
		/// </summary>
		double _height;
		public double Height { get { return _height; } set { _height = value; } }

		/// <summary>
		/// 是否启用
		/// </summary>
		bool _enable;
		public bool Enable { get { return _enable; } set { _enable = value; } }

		/// <summary>
		/// 图层
		/// </summary>
		int _layer;
		/// <summary>
		/// Clone copies the layer unchanged, so a duplicated item sits on the same layer as its
		/// source.
		/// </summary>
		public int Layer { get { return _layer; } set { _layer = value; } }

		/// <summary>
		/// 分组ID（空字符串/null表示未分组）
		/// </summary>
		string _groupId;
		/// <summary>
		/// The constructor sets null, and Clone copies the value as is, so a copy of a grouped item
		/// joins the same group rather than starting ungrouped.
		/// </summary>
		public string GroupId { get { return _groupId; } set { _groupId = value; } }

		/// <summary>
		/// 旋转角度（度）
		/// </summary>
		int _rotation;
		/// <summary>
		/// Stored as an int, so only whole degrees can be held; the setter neither wraps nor limits
		/// the value, so 450 stays 450 and -90 stays -90.
		/// </summary>
		public int Rotation { get { return _rotation; } set { _rotation = value; } }

		#endregion

		#region 文本属性

		/// <summary>
		/// 文本内容（文字类型）
		/// </summary>
		string _text;
		public string Text { get { return _text; } set { _text = value; } }

		/// <summary>
		/// 字体名称
		/// </summary>
		string _fontName;
		public string FontName { get { return _fontName; } set { _fontName = value; } }

		/// <summary>
		/// 字体大小（点）
		/// </summary>
		float _fontSize;
		public float FontSize { get { return _fontSize; } set { _fontSize = value; } }

		/// <summary>
		/// 字符横向放大倍数
		/// </summary>
		float _charHZoom;
		/// <summary>
		/// Defaults to 1, which leaves character width unscaled; the value is a float multiplier,
		/// so 1.5 widens each character by half.
		/// </summary>
		public float CharHZoom { get { return _charHZoom; } set { _charHZoom = value; } }

		/// <summary>
		/// 是否粗体
		/// </summary>
		bool _fontBold;
		public bool FontBold { get { return _fontBold; } set { _fontBold = value; } }

		/// <summary>
		/// 是否斜体
		/// </summary>
		bool _fontItalic;
		public bool FontItalic { get { return _fontItalic; } set { _fontItalic = value; } }

		/// <summary>
		/// 是否下划线
		/// </summary>
		bool _fontUnderline;
		public bool FontUnderline { get { return _fontUnderline; } set { _fontUnderline = value; } }

		/// <summary>
		/// 是否黑底白字
		/// </summary>
		bool _fontBlackBack;
		public bool FontBlackBack { get { return _fontBlackBack; } set { _fontBlackBack = value; } }

		/// <summary>
		/// 水平对齐方式
		/// </summary>
		TextAlign _textAlign;
		public TextAlign TextAlign { get { return _textAlign; } set { _textAlign = value; } }

		/// <summary>
		/// 垂直对齐方式
		/// </summary>
		TextVAlign _textVAlign;
		public TextVAlign TextVAlign { get { return _textVAlign; } set { _textVAlign = value; } }

		/// <summary>
		/// 文字颜色（ARGB）
		/// </summary>
		int _textColorArgb;
		/// <summary>
		/// This int holds the text colour as packed ARGB and is the value serializers write. The
		/// default, Color.Black.ToArgb(), is opaque black, 0xFF000000, which reads as -16777216 as
		/// a signed int.
		/// </summary>
		public int TextColorArgb { get { return _textColorArgb; } set { _textColorArgb = value; } }
		/// <summary>
		/// TextColor is excluded from XML and only wraps TextColorArgb. A colour read back through
		/// it is built by Color.FromArgb and is no longer a named colour, so compare with ToArgb()
		/// rather than ==: after setting Color.Black, TextColor.ToArgb() still equals
		/// Color.Black.ToArgb(), but TextColor == Color.Black is false.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public Color TextColor { get { return Color.FromArgb(TextColorArgb); } set { TextColorArgb = value.ToArgb(); } }

		/// <summary>
		/// 文字行距（倍数）
		/// </summary>
		float _lineSpacing;
		public float LineSpacing { get { return _lineSpacing; } set { _lineSpacing = value; } }

		/// <summary>
		/// 文字模板
		/// </summary>
		string _textTemplate;
		public string TextTemplate { get { return _textTemplate; } set { _textTemplate = value; } }

		/// <summary>
		/// 是否启用模板
		/// </summary>
		bool _useTextTemplate;
		/// <summary>
		/// Neither TextTemplate nor this flag is set by the constructor, so a new object starts
		/// with a null template and the flag false.
		/// </summary>
		public bool UseTextTemplate { get { return _useTextTemplate; } set { _useTextTemplate = value; } }

		/// <summary>
		/// 文本形态
		/// </summary>
		int _textType;
		public int TextType { get { return _textType; } set { _textType = value; } }

		/// <summary>
		/// 弧形半径
		/// </summary>
		double _textRoundRadius;
		public double TextRoundRadius { get { return _textRoundRadius; } set { _textRoundRadius = value; } }

		/// <summary>
		/// 弧度
		/// </summary>
		double _textArc;
		public double TextArc { get { return _textArc; } set { _textArc = value; } }

		/// <summary>
		/// 带字框（轮廓线）
		/// </summary>
		bool _textOutline;
		public bool TextOutline { get { return _textOutline; } set { _textOutline = value; } }

		#endregion

		#region 条码属性

		Barcode1DType _barcode1DType;
		/// <summary>
		/// Both barcode kinds are stored on every object whatever its ObjectType; the constructor
		/// picks Code128Auto for one-dimensional codes and QrCode for two-dimensional ones, and
		/// Clone copies both.
		/// </summary>
		public Barcode1DType Barcode1DType { get { return _barcode1DType; } set { _barcode1DType = value; } }

		Barcode2DType _barcode2DType;
		public Barcode2DType Barcode2DType { get { return _barcode2DType; } set { _barcode2DType = value; } }

		/// <summary>
		/// 条码数据
		/// </summary>
		string _barcodeData;
		/// <summary>
		/// The constructor presets "12345678", so a freshly created barcode item carries that data
		/// until the caller replaces it.
		/// </summary>
		public string BarcodeData { get { return _barcodeData; } set { _barcodeData = value; } }

		/// <summary>
		/// 一维条码高度（毫米）
		/// </summary>
		double _barcodeHeight;
		/// <summary>
		/// Defaults to 15 mm; BarWidth below defaults to 0.3 mm per bar.
		/// </summary>
		public double BarcodeHeight { get { return _barcodeHeight; } set { _barcodeHeight = value; } }

		/// <summary>
		/// 一维条码显示可识读字符
		/// </summary>
		bool _showText;
		public bool ShowText { get { return _showText; } set { _showText = value; } }

		/// <summary>
		/// 一维条码条宽（毫米）
		/// </summary>
		double _barWidth;
		public double BarWidth { get { return _barWidth; } set { _barWidth = value; } }

		/// <summary>
		/// 二维条码容错级别
		/// </summary>
		int _errorCorrectionLevel;
		/// <summary>
		/// Stored as a raw int with no range check; the constructor sets 1.
		/// </summary>
		public int ErrorCorrectionLevel { get { return _errorCorrectionLevel; } set { _errorCorrectionLevel = value; } }

		/// <summary>
		/// 二维条码版本，0=自动
		/// </summary>
		int _qrVersion;
		public int QrVersion { get { return _qrVersion; } set { _qrVersion = value; } }

		/// <summary>
		/// DataMatrix形状
		/// </summary>
		int _dataMatrixShape;
		public int DataMatrixShape { get { return _dataMatrixShape; } set { _dataMatrixShape = value; } }

		/// <summary>
		/// Code39 码加校验位
		/// </summary>
		bool _code39CheckNum;
		public bool Code39CheckNum { get { return _code39CheckNum; } set { _code39CheckNum = value; } }

		/// <summary>
		/// Code39 码加起始符和终止符
		/// </summary>
		bool _code39StartChar;
		public bool Code39StartChar { get { return _code39StartChar; } set { _code39StartChar = value; } }

		/// <summary>
		/// 二维码锁定宽高比
		/// </summary>
		bool _keepRatio;
		public bool KeepRatio { get { return _keepRatio; } set { _keepRatio = value; } }

		/// <summary>
		/// EAN码护线加长
		/// </summary>
		bool _eanGuardBar;
		public bool EanGuardBar { get { return _eanGuardBar; } set { _eanGuardBar = value; } }

		/// <summary>
		/// EAN/UPC 保护条高（mm）
		/// </summary>
		double _eanGuardHeight;
		/// <summary>
		/// The constructor turns EanGuardBar on and sets this height to 1 mm.
		/// </summary>
		public double EanGuardHeight { get { return _eanGuardHeight; } set { _eanGuardHeight = value; } }

		/// <summary>
		/// 可识读字符放置位置
		/// </summary>
		int _barcodeTextPos;
		public int BarcodeTextPos { get { return _barcodeTextPos; } set { _barcodeTextPos = value; } }

		/// <summary>
		/// 可识读字符对齐方式
		/// </summary>
		int _barcodeTextAlign;
		/// <summary>
		/// Both text-placement codes are raw ints; the constructor sets position 0 and alignment 1,
		/// and the offset below starts at 0 mm.
		/// </summary>
		public int BarcodeTextAlign { get { return _barcodeTextAlign; } set { _barcodeTextAlign = value; } }

		/// <summary>
		/// 条码可读字符上下偏移量（mm）
		/// </summary>
		double _barcodeTextOffset;
		public double BarcodeTextOffset { get { return _barcodeTextOffset; } set { _barcodeTextOffset = value; } }

		#endregion

		#region 数据来源

		int _dataSource;
		/// <summary>
		/// A raw int code that the constructor does not set, so it starts at 0.
		/// </summary>
		public int DataSource { get { return _dataSource; } set { _dataSource = value; } }

		List<LabelDataItem> _dataItems;
		/// <summary>
		/// Starts null because the constructor never creates the list. Clone keeps null as null and
		/// otherwise builds a new list of item.Clone() copies, skipping null entries, so a source
		/// list [a, null, b] yields a two-item copy.
		/// </summary>
		public List<LabelDataItem> DataItems { get { return _dataItems; } set { _dataItems = value; } }

		/// <summary>
		/// 序列号类型
		/// </summary>
		int _serialType;
		public int SerialType { get { return _serialType; } set { _serialType = value; } }

		/// <summary>
		/// 序列号步进
		/// </summary>
		int _serialStep;
		/// <summary>
		/// The constructor sets a step of 1 and SerialType 0; SerialChars and FixedLength are left
		/// at null and false.
		/// </summary>
		public int SerialStep { get { return _serialStep; } set { _serialStep = value; } }

		/// <summary>
		/// 自定义序列号字符内容
		/// </summary>
		string _serialChars;
		public string SerialChars { get { return _serialChars; } set { _serialChars = value; } }

		/// <summary>
		/// 定长
		/// </summary>
		bool _fixedLength;
		public bool FixedLength { get { return _fixedLength; } set { _fixedLength = value; } }

		/// <summary>
		/// 日期时间来源
		/// </summary>
		int _dateTimeType;
		public int DateTimeType { get { return _dateTimeType; } set { _dateTimeType = value; } }

		/// <summary>
		/// 日期时间格式
		/// </summary>
		string _dateTimeFormat;
		/// <summary>
		/// DateTimeFormat starts null and DateTimeOffset 0, while the constructor sets DateTimeType
		/// to 1.
		/// </summary>
		public string DateTimeFormat { get { return _dateTimeFormat; } set { _dateTimeFormat = value; } }

		/// <summary>
		/// 日期时间偏移量
		/// </summary>
		int _dateTimeOffset;
		public int DateTimeOffset { get { return _dateTimeOffset; } set { _dateTimeOffset = value; } }

		/// <summary>
		/// 数据库字段名
		/// </summary>
		string _databaseField;
		public string DatabaseField { get { return _databaseField; } set { _databaseField = value; } }

		#endregion

		#region 打印机属性

		string _printerName;
		/// <summary>
		/// Not set by the constructor, so it starts null.
		/// </summary>
		public string PrinterName { get { return _printerName; } set { _printerName = value; } }

		bool _locked;
		public bool Locked { get { return _locked; } set { _locked = value; } }

		bool _transparent;
		public bool Transparent { get { return _transparent; } set { _transparent = value; } }

		int _transparentColorArgb;
		/// <summary>
		/// Unlike the other colours this one has no Color wrapper and no constructor default, so it
		/// starts at 0.
		/// </summary>
		public int TransparentColorArgb { get { return _transparentColorArgb; } set { _transparentColorArgb = value; } }

		#endregion

		#region 线形属性

		double _lineWidth;
		/// <summary>
		/// The constructor sets a width of 0.5, black line colour and DashStyle 0.
		/// </summary>
		public double LineWidth { get { return _lineWidth; } set { _lineWidth = value; } }

		int _lineColorArgb;
		public int LineColorArgb { get { return _lineColorArgb; } set { _lineColorArgb = value; } }
		/// <summary>
		/// Same wrapper as TextColor: excluded from XML, converts through LineColorArgb, and a
		/// named colour does not survive the round trip, so compare with ToArgb().
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public Color LineColor { get { return Color.FromArgb(LineColorArgb); } set { LineColorArgb = value.ToArgb(); } }

		int _dashStyle;
		public int DashStyle { get { return _dashStyle; } set { _dashStyle = value; } }

		#endregion

		#region 矩形/椭圆属性

		bool _fillEnabled;
		public bool FillEnabled { get { return _fillEnabled; } set { _fillEnabled = value; } }

		int _fillColorArgb;
		/// <summary>
		/// The fill colour is preset to light grey while FillEnabled starts false, so the two are
		/// set independently.
		/// </summary>
		public int FillColorArgb { get { return _fillColorArgb; } set { _fillColorArgb = value; } }
		/// <summary>
		/// Same wrapper as TextColor, backed by FillColorArgb and excluded from XML.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public Color FillColor { get { return Color.FromArgb(FillColorArgb); } set { FillColorArgb = value.ToArgb(); } }

		double _cornerRadius;
		public double CornerRadius { get { return _cornerRadius; } set { _cornerRadius = value; } }

		#endregion

		#region 图片属性

		string _imageFilePath;
		/// <summary>
		/// Only the path is excluded from XML; ImageData carries the picture bytes, so XML output
		/// keeps the image content but not the source path. Binary serialization, which
		/// [Serializable] allows, ignores XmlIgnore and still writes _imageFilePath.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public string ImageFilePath { get { return _imageFilePath; } set { _imageFilePath = value; } }

		byte[] _imageData;
		/// <summary>
		/// Null until assigned, while the constructor sets ImageFilePath to an empty string. Clone
		/// copies the bytes into a new array, so changing one object's bytes does not affect the
		/// other.
		/// </summary>
		public byte[] ImageData { get { return _imageData; } set { _imageData = value; } }

		bool _stretch;
		/// <summary>
		/// Stretch and ResizeMode are coupled: assigning ResizeMode rewrites Stretch, while
		/// assigning Stretch changes what ResizeMode reports only as long as ResizeMode has never
		/// been given a value of 0 or above.
		/// </summary>
		public bool Stretch { get { return _stretch; } set { _stretch = value; } }

		/// <summary>
		/// 图片缩放模式，兼顾 Stretch 兼容性
		/// </summary>
		int _resizeMode = -1; // -1=兼容旧 Stretch 逻辑
		/// <summary>
		/// The backing field uses -1 to mean no explicit mode has been chosen.
		/// </summary>
		public int ResizeMode
		{
			// A stored value of 0 or more wins; otherwise the mode is derived from Stretch, giving
			// 1 when Stretch is true and 2 when it is false.
			get { return _resizeMode >= 0 ? _resizeMode : (Stretch ? 1 : 2); }
			// Stores the value and sets Stretch to true only for 1 or 5, so assigning 3 makes
			// Stretch false. Assigning a negative number brings back the derived value, but
			// because that assignment has already forced Stretch false, the getter then reports 2.
			set { _resizeMode = value; Stretch = (value == 1 || value == 5); }
		}

		#endregion

		#region 表格属性

		int _tableRows;
		/// <summary>
		/// The constructor sets a 3-row by 4-column table with a 9-point font.
		/// </summary>
		public int TableRows { get { return _tableRows; } set { _tableRows = value; } }

		int _tableCols;
		public int TableCols { get { return _tableCols; } set { _tableCols = value; } }

		float _tableFontSize;
		public float TableFontSize { get { return _tableFontSize; } set { _tableFontSize = value; } }

		/// <summary>
		/// 表格单元格文本
		/// </summary>
		string[] _tableCellTexts;
		/// <summary>
		/// Starts null, since the constructor creates no cell array, so nothing here ties its
		/// length to TableRows * TableCols (12 for the defaults). Clone copies the array, and
		/// because strings are immutable the copy is fully independent.
		/// </summary>
		public string[] TableCellTexts { get { return _tableCellTexts; } set { _tableCellTexts = value; } }

		#endregion

		#region RFID属性

		int _rfidEncodertype;
		/// <summary>
		/// The constructor presets only the first five RFID settings (encoder type 1, empty data
		/// block, data type 0, text encoding 1, error count 3); every later RFID member keeps its
		/// CLR default of false, 0 or null.
		/// </summary>
		public int RFIDEncodertype { get { return _rfidEncodertype; } set { _rfidEncodertype = value; } }

		string _rfidDatablock;
		public string RFIDDatablock { get { return _rfidDatablock; } set { _rfidDatablock = value; } }

		int _rfidDatatype;
		public int RFIDDatatype { get { return _rfidDatatype; } set { _rfidDatatype = value; } }

		int _rfidTextencoding;
		public int RFIDTextencoding { get { return _rfidTextencoding; } set { _rfidTextencoding = value; } }

		int _rfidErrortimes;
		public int RFIDerrortimes { get { return _rfidErrortimes; } set { _rfidErrortimes = value; } }

		/// <summary>
		/// 仅读取UID/ID码
		/// </summary>
		bool _readIdOnly;
		public bool ReadIDOnly { get { return _readIdOnly; } set { _readIdOnly = value; } }

		/// <summary>
		/// 读取ID模式
		/// </summary>
		int _rfidReadidmode;
		public int RFIDreadidmode { get { return _rfidReadidmode; } set { _rfidReadidmode = value; } }

		/// <summary>
		/// 读取超时
		/// </summary>
		int _rfidTimeout;
		public int RFIDtimeout { get { return _rfidTimeout; } set { _rfidTimeout = value; } }

		/// <summary>
		/// 保存文件
		/// </summary>
		string _rfidSavefile;
		public string RFIDsavefile { get { return _rfidSavefile; } set { _rfidSavefile = value; } }

		/// <summary>
		/// POST地址URL
		/// </summary>
		string _rfidPosturl;
		public string RFIDposturl { get { return _rfidPosturl; } set { _rfidPosturl = value; } }

		/// <summary>
		/// RFID模拟
		/// </summary>
		bool _rfidSimulation;
		public bool RFIDsimulation { get { return _rfidSimulation; } set { _rfidSimulation = value; } }

		/// <summary>
		/// 模拟模式
		/// </summary>
		int _rfidSimmode;
		public int RFIDsimmode { get { return _rfidSimmode; } set { _rfidSimmode = value; } }

		/// <summary>
		/// TID写入
		/// </summary>
		bool _rfidTidControl;
		public bool RFIDtidcontrol { get { return _rfidTidControl; } set { _rfidTidControl = value; } }

		/// <summary>
		/// EPC写入
		/// </summary>
		bool _rfidEpcControl;
		public bool RFIDepccontrol { get { return _rfidEpcControl; } set { _rfidEpcControl = value; } }

		/// <summary>
		/// User0写入
		/// </summary>
		bool _rfidUser0Control;
		public bool RFIDuser0control { get { return _rfidUser0Control; } set { _rfidUser0Control = value; } }

		/// <summary>
		/// 安全控制
		/// </summary>
		bool _rfidSecurityControl;
		public bool RFIDsecuritycontrol { get { return _rfidSecurityControl; } set { _rfidSecurityControl = value; } }

		/// <summary>
		/// 新访问密码
		/// </summary>
		string _rfidAccessNewPwd;
		/// <summary>
		/// The password members in this region are plain strings with no length or format check;
		/// they are not marked XmlIgnore, so they are serialized with the rest, and Clone copies
		/// them.
		/// </summary>
		public string RFIDaccessnewpwd { get { return _rfidAccessNewPwd; } set { _rfidAccessNewPwd = value; } }

		/// <summary>
		/// 旧访问密码
		/// </summary>
		string _rfidAccessOldPwd;
		public string RFIDaccessoldpwd { get { return _rfidAccessOldPwd; } set { _rfidAccessOldPwd = value; } }

		/// <summary>
		/// 销毁密码控制
		/// </summary>
		bool _rfidKillPwdControl;
		public bool RFIDkillpwdcontrol { get { return _rfidKillPwdControl; } set { _rfidKillPwdControl = value; } }

		/// <summary>
		/// 销毁密码
		/// </summary>
		string _rfidKillPwd;
		public string RFIDkillpwd { get { return _rfidKillPwd; } set { _rfidKillPwd = value; } }

		/// <summary>
		/// GJB读访问密码
		/// </summary>
		string _rfidGjbReadPwd;
		public string RFIDgjbreadpwd { get { return _rfidGjbReadPwd; } set { _rfidGjbReadPwd = value; } }

		/// <summary>
		/// GJB复位读访问密码
		/// </summary>
		bool _rfidGjbResetReadPwd;
		public bool RFIDgjbresetreadpwd { get { return _rfidGjbResetReadPwd; } set { _rfidGjbResetReadPwd = value; } }

		/// <summary>
		/// GJB新写访问密码
		/// </summary>
		string _rfidGjbNewWritePwd;
		public string RFIDgjbnewwritepwd { get { return _rfidGjbNewWritePwd; } set { _rfidGjbNewWritePwd = value; } }

		/// <summary>
		/// GJB旧写访问密码
		/// </summary>
		string _rfidGjbOldWritePwd;
		public string RFIDgjboldwritepwd { get { return _rfidGjbOldWritePwd; } set { _rfidGjbOldWritePwd = value; } }

		/// <summary>
		/// GJB EPC编码
		/// </summary>
		int _rfidGjbEpcEncode;
		public int RFIDgjbepcencode { get { return _rfidGjbEpcEncode; } set { _rfidGjbEpcEncode = value; } }

		/// <summary>
		/// GJB User编码
		/// </summary>
		int _rfidGjbUserEncode;
		public int RFIDgjbuserencode { get { return _rfidGjbUserEncode; } set { _rfidGjbUserEncode = value; } }

		/// <summary>
		/// ISO15693控制区域
		/// </summary>
		bool _controlarea15693;
		public bool Controlarea15693 { get { return _controlarea15693; } set { _controlarea15693 = value; } }

		/// <summary>
		/// ISO15693控制区域值
		/// </summary>
		string _controlvalue15693;
		public string Controlvalue15693 { get { return _controlvalue15693; } set { _controlvalue15693 = value; } }

		/// <summary>
		/// 起始块
		/// </summary>
		int _hfStartBlock;
		public int HFstartblock { get { return _hfStartBlock; } set { _hfStartBlock = value; } }

		/// <summary>
		/// 模块功率
		/// </summary>
		int _hfModulePower;
		public int HFmodulepower { get { return _hfModulePower; } set { _hfModulePower = value; } }

		/// <summary>
		/// 标签上锁
		/// </summary>
		bool _hfLockLabel;
		public bool HFlocklabel { get { return _hfLockLabel; } set { _hfLockLabel = value; } }

		/// <summary>
		/// 标签类型
		/// </summary>
		int _hfLabelType;
		public int HFlabeltype { get { return _hfLabelType; } set { _hfLabelType = value; } }

		/// <summary>
		/// 读后验证标签数据
		/// </summary>
		bool _hfReadVerifyLabel;
		public bool HFreadverifylabel { get { return _hfReadVerifyLabel; } set { _hfReadVerifyLabel = value; } }

		/// <summary>
		/// 是否使用数据库字段为访问密码
		/// </summary>
		bool _accessPwdFromDatabase;
		/// <summary>
		/// Each lowercase "fromdatabase" flag pairs with the field-name string that follows it; all
		/// of them start false or null.
		/// </summary>
		public bool accesspwdfromdatabase { get { return _accessPwdFromDatabase; } set { _accessPwdFromDatabase = value; } }

		/// <summary>
		/// 访问密码字段名
		/// </summary>
		string _accessPwdField;
		public string accesspwdfield { get { return _accessPwdField; } set { _accessPwdField = value; } }

		/// <summary>
		/// 是否使用数据库字段为旧密码
		/// </summary>
		bool _oldPwdFromDatabase;
		public bool oldpwdfromdatabase { get { return _oldPwdFromDatabase; } set { _oldPwdFromDatabase = value; } }

		/// <summary>
		/// 旧密码字段名
		/// </summary>
		string _oldPwdField;
		public string oldpwdfield { get { return _oldPwdField; } set { _oldPwdField = value; } }

		/// <summary>
		/// 是否使用数据库字段为销毁密码
		/// </summary>
		bool _killPwdFromDatabase;
		public bool killpwdfromdatabase { get { return _killPwdFromDatabase; } set { _killPwdFromDatabase = value; } }

		/// <summary>
		/// 销毁密码字段名
		/// </summary>
		string _killPwdField;
		public string killpwdfield { get { return _killPwdField; } set { _killPwdField = value; } }

		/// <summary>
		/// 数据长度(双字)
		/// </summary>
		int _datalengthdoublewords;
		/// <summary>
		/// A raw int left at 0 by the constructor.
		/// </summary>
		public int Datalengthdoublewords { get { return _datalengthdoublewords; } set { _datalengthdoublewords = value; } }

		/// <summary>
		/// 14443A加密
		/// </summary>
		bool _encrypt14443A;
		public bool Encrypt14443A { get { return _encrypt14443A; } set { _encrypt14443A = value; } }

		/// <summary>
		/// 扇区
		/// </summary>
		int _sector14443A;
		public int Sector14443A { get { return _sector14443A; } set { _sector14443A = value; } }

		/// <summary>
		/// KEYAB密码
		/// </summary>
		string _keyAB14443A;
		/// <summary>
		/// A string with no format check; the 14443A key strings below are likewise null until
		/// assigned.
		/// </summary>
		public string KEYAB14443A { get { return _keyAB14443A; } set { _keyAB14443A = value; } }

		/// <summary>
		/// 加密控制
		/// </summary>
		bool _encrypt14443AControl;
		public bool Encrypt14443AControl { get { return _encrypt14443AControl; } set { _encrypt14443AControl = value; } }

		/// <summary>
		/// 加密控制字
		/// </summary>
		string _encrypt14443AControlvalue;
		public string Encrypt14443AControlvalue { get { return _encrypt14443AControlvalue; } set { _encrypt14443AControlvalue = value; } }

		/// <summary>
		/// KEYA新密码
		/// </summary>
		string _keyAnewpwd;
		public string KEYAnewpwd { get { return _keyAnewpwd; } set { _keyAnewpwd = value; } }

		/// <summary>
		/// KEYA旧密码
		/// </summary>
		string _keyAoldpwd;
		public string KEYAoldpwd { get { return _keyAoldpwd; } set { _keyAoldpwd = value; } }

		/// <summary>
		/// KEYB新密码
		/// </summary>
		string _keyBnewpwd;
		public string KEYBnewpwd { get { return _keyBnewpwd; } set { _keyBnewpwd = value; } }

		/// <summary>
		/// KEYB旧密码
		/// </summary>
		string _keyBoldpwd;
		public string KEYBoldpwd { get { return _keyBoldpwd; } set { _keyBoldpwd = value; } }

		#endregion

		/// <summary>
		/// Assigns defaults through the property setters. Members not listed here, such as
		/// ObjectType, DataSource, FontBlackBack, KeepRatio, DataItems, TableCellTexts and most
		/// RFID settings, keep their CLR defaults.
		/// </summary>
		public LabelObject()
		{
			// A new GUID on every construction, so two objects created in a row always get
			// different ids.
			Id = Guid.NewGuid().ToString("N");
			ObjectName = "";
			X = 0;
			Y = 0;
			Width = 20;
			Height = 10;
			Enable = true;
			Layer = 0;
			GroupId = null;
			Rotation = 0;

			// Text and font defaults give a visible sample string in the named font at 12 points
			// with 1.2 line spacing.
			Text = "文字";
			FontName = "宋体";
			FontSize = 12;
			CharHZoom = 1;
			FontBold = false;
			FontItalic = false;
			FontUnderline = false;
			TextAlign = TextAlign.Left;
			TextVAlign = TextVAlign.Top;
			TextColorArgb = Color.Black.ToArgb();
			LineSpacing = 1.2f;

			Barcode1DType = Barcode1DType.Code128Auto;
			Barcode2DType = Barcode2DType.QrCode;
			BarcodeData = "12345678";
			BarcodeHeight = 15;
			ShowText = true;
			BarWidth = 0.3;
			ErrorCorrectionLevel = 1;
			QrVersion = 0;
			Code39CheckNum = false;
			Code39StartChar = false;
			EanGuardBar = true;
			EanGuardHeight = 1;
			BarcodeTextPos = 0;
			BarcodeTextAlign = 1;
			BarcodeTextOffset = 0;

			LineWidth = 0.5;
			LineColorArgb = Color.Black.ToArgb();
			DashStyle = 0;

			FillEnabled = false;
			FillColorArgb = Color.LightGray.ToArgb();
			CornerRadius = 0;

			ImageFilePath = "";
			Stretch = false;
			// Writes the field directly rather than through ResizeMode, so the -1 sentinel is
			// stored without the setter rewriting Stretch.
			_resizeMode = -1; // 未使用新模式
			TableRows = 3;
			TableCols = 4;
			TableFontSize = 9;

			SerialStep = 1;
			SerialType = 0;
			DateTimeType = 1;

			RFIDEncodertype = 1;
			RFIDDatablock = "";
			RFIDDatatype = 0;
			RFIDTextencoding = 1;
			RFIDerrortimes = 3;
		}

		/// <summary>
		/// Maps ObjectType to a Chinese display name. Barcode2DType is not consulted, so a QrCode
		/// object reports 二维码 whatever its two-dimensional type, and any ObjectType value not
		/// listed returns an empty string rather than throwing.
		/// </summary>
		public string TypeName()
		{
			switch (ObjectType)
			{
				case ObjectType.Text: return "文字";
				case ObjectType.Barcode1D: return "一维条码";
				case ObjectType.QrCode: return "二维码";
				case ObjectType.Line: return "直线";
				case ObjectType.Slash: return "斜线";
				case ObjectType.Rectangle: return "矩形";
				case ObjectType.Ellipse: return "圆形";
				case ObjectType.Table: return "表格";
				case ObjectType.Image: return "图片";
				case ObjectType.Rfid: return "RFID";
				default: return "";
			}
		}

		/// <summary>
		/// 克隆自身（生成新的ID）
		/// </summary>
		public LabelObject Clone()
		{
			// Starting from a constructed object means any member not assigned below would keep
			// its constructor default instead of the source's value, so each new property needs
			// its own line here.
			LabelObject c = new LabelObject();
			// Replaces the id the constructor generated with a fresh one, so the copy is always
			// distinct from its source.
			c.Id = Guid.NewGuid().ToString("N");
			c.ObjectName = this.ObjectName;
			c.ObjectType = this.ObjectType;
			c.X = this.X;
			c.Y = this.Y;
			c.Width = this.Width;
			c.Height = this.Height;
			c.Enable = this.Enable;
			c.Layer = this.Layer;
			c.GroupId = this.GroupId;
			c.Rotation = this.Rotation;
			c.Text = this.Text;
			c.FontName = this.FontName;
			c.FontSize = this.FontSize;
			c.CharHZoom = this.CharHZoom;
			c.FontBold = this.FontBold;
			c.FontItalic = this.FontItalic;
			c.FontUnderline = this.FontUnderline;
			c.FontBlackBack = this.FontBlackBack;
			c.TextAlign = this.TextAlign;
			c.TextVAlign = this.TextVAlign;
			c.TextColorArgb = this.TextColorArgb;
			c.LineSpacing = this.LineSpacing;
			c.Barcode1DType = this.Barcode1DType;
			c.Barcode2DType = this.Barcode2DType;
			c.BarcodeData = this.BarcodeData;
			c.BarcodeHeight = this.BarcodeHeight;
			c.ShowText = this.ShowText;
			c.BarWidth = this.BarWidth;
			c.ErrorCorrectionLevel = this.ErrorCorrectionLevel;
			c.QrVersion = this.QrVersion;
			c.DataMatrixShape = this.DataMatrixShape;
			c.Code39CheckNum = this.Code39CheckNum;
			c.Code39StartChar = this.Code39StartChar;
			c.KeepRatio = this.KeepRatio;
			c.EanGuardBar = this.EanGuardBar;
			c.EanGuardHeight = this.EanGuardHeight;
			c.BarcodeTextPos = this.BarcodeTextPos;
			c.BarcodeTextAlign = this.BarcodeTextAlign;
			c.BarcodeTextOffset = this.BarcodeTextOffset;
			c.DataSource = this.DataSource;
			// DataItems is deep-copied through LabelDataItem.Clone, so editing an item in the copy
			// leaves the source's items untouched.
			if (this.DataItems != null)
			{
				c.DataItems = new List<LabelDataItem>();
				foreach (LabelDataItem item in this.DataItems)
				{
					if (item != null)
						c.DataItems.Add(item.Clone());
				}
			}
			c.SerialType = this.SerialType;
			c.SerialStep = this.SerialStep;
			c.SerialChars = this.SerialChars;
			c.FixedLength = this.FixedLength;
			c.DateTimeType = this.DateTimeType;
			c.DateTimeOffset = this.DateTimeOffset;
			c.DateTimeFormat = this.DateTimeFormat;
			c.DatabaseField = this.DatabaseField;
			c.PrinterName = this.PrinterName;
			c.Locked = this.Locked;
			c.Transparent = this.Transparent;
			c.TransparentColorArgb = this.TransparentColorArgb;
			c.TextTemplate = this.TextTemplate;
			c.UseTextTemplate = this.UseTextTemplate;
			c.TextType = this.TextType;
			c.TextRoundRadius = this.TextRoundRadius;
			c.TextArc = this.TextArc;
			c.TextOutline = this.TextOutline;
			c.LineWidth = this.LineWidth;
			c.LineColorArgb = this.LineColorArgb;
			c.DashStyle = this.DashStyle;
			c.FillEnabled = this.FillEnabled;
			c.FillColorArgb = this.FillColorArgb;
			c.CornerRadius = this.CornerRadius;
			c.ImageFilePath = this.ImageFilePath;
			if (this.ImageData != null)
			{
				// Array.Clone on a byte array copies every byte into a new array.
				c.ImageData = (byte[])this.ImageData.Clone();
			}
			// Order matters: the ResizeMode assignment below runs after this one and overwrites
			// Stretch, so the clone's Stretch ends up true only for mode 1 or 5.
			c.Stretch = this.Stretch;
			// Reading this.ResizeMode turns a source still on the -1 fallback into an explicit
			// mode on the clone; for example, a source with Stretch true gives the clone a stored
			// mode of 1, which later Stretch changes no longer alter.
			c.ResizeMode = this.ResizeMode;
			c.TableRows = this.TableRows;
			c.TableCols = this.TableCols;
			c.TableFontSize = this.TableFontSize;
			if (this.TableCellTexts != null)
			{
				// The array is new, and its string elements are immutable, so later edits to
				// either table's cells do not affect the other.
				c.TableCellTexts = (string[])this.TableCellTexts.Clone();
			}
			c.RFIDEncodertype = this.RFIDEncodertype;
			c.RFIDDatablock = this.RFIDDatablock;
			c.RFIDDatatype = this.RFIDDatatype;
			c.RFIDTextencoding = this.RFIDTextencoding;
			c.RFIDerrortimes = this.RFIDerrortimes;
			c.ReadIDOnly = this.ReadIDOnly;
			c.RFIDreadidmode = this.RFIDreadidmode;
			c.RFIDtimeout = this.RFIDtimeout;
			c.RFIDsavefile = this.RFIDsavefile;
			c.RFIDposturl = this.RFIDposturl;
			c.RFIDsimulation = this.RFIDsimulation;
			c.RFIDsimmode = this.RFIDsimmode;
			c.RFIDtidcontrol = this.RFIDtidcontrol;
			c.RFIDepccontrol = this.RFIDepccontrol;
			c.RFIDuser0control = this.RFIDuser0control;
			c.RFIDsecuritycontrol = this.RFIDsecuritycontrol;
			// RFID access and kill passwords are copied as plain strings along with the other
			// settings.
			c.RFIDaccessnewpwd = this.RFIDaccessnewpwd;
			c.RFIDaccessoldpwd = this.RFIDaccessoldpwd;
			c.RFIDkillpwdcontrol = this.RFIDkillpwdcontrol;
			c.RFIDkillpwd = this.RFIDkillpwd;
			c.RFIDgjbreadpwd = this.RFIDgjbreadpwd;
			c.RFIDgjbresetreadpwd = this.RFIDgjbresetreadpwd;
			c.RFIDgjbnewwritepwd = this.RFIDgjbnewwritepwd;
			c.RFIDgjboldwritepwd = this.RFIDgjboldwritepwd;
			c.RFIDgjbepcencode = this.RFIDgjbepcencode;
			c.RFIDgjbuserencode = this.RFIDgjbuserencode;
			c.Controlarea15693 = this.Controlarea15693;
			c.Controlvalue15693 = this.Controlvalue15693;
			c.HFstartblock = this.HFstartblock;
			c.HFmodulepower = this.HFmodulepower;
			c.HFlocklabel = this.HFlocklabel;
			c.HFlabeltype = this.HFlabeltype;
			c.HFreadverifylabel = this.HFreadverifylabel;
			c.accesspwdfromdatabase = this.accesspwdfromdatabase;
			c.accesspwdfield = this.accesspwdfield;
			c.oldpwdfromdatabase = this.oldpwdfromdatabase;
			c.oldpwdfield = this.oldpwdfield;
			c.killpwdfromdatabase = this.killpwdfromdatabase;
			c.killpwdfield = this.killpwdfield;
			c.Datalengthdoublewords = this.Datalengthdoublewords;
			c.Encrypt14443A = this.Encrypt14443A;
			c.Sector14443A = this.Sector14443A;
			c.KEYAB14443A = this.KEYAB14443A;
			c.Encrypt14443AControl = this.Encrypt14443AControl;
			c.Encrypt14443AControlvalue = this.Encrypt14443AControlvalue;
			c.KEYAnewpwd = this.KEYAnewpwd;
			c.KEYAoldpwd = this.KEYAoldpwd;
			c.KEYBnewpwd = this.KEYBnewpwd;
			c.KEYBoldpwd = this.KEYBoldpwd;
			// The copy shares no list or array with the source; every other member is a value
			// type, an enum or a string.
			return c;
		}
	}
}
