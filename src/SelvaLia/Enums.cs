namespace SelvaLia
{
    /// <summary>标签对象类型（按名称写入 .spn，Text 必须为 0）。</summary>
    public enum ObjectType
    {
        Text,
        Barcode1D,
        QrCode,
        Line,
        Slash,
        Rectangle,
        Ellipse,
        Table,
        Image,
        Rfid
    }

    /// <summary>设计工具（工具栏顺序）。</summary>
    public enum DesignTool
    {
        Select,
        Barcode1D,
        QrCode,
        Text,
        Line,
        Slash,
        Rectangle,
        Table,
        Image,
        Rfid
    }

    /// <summary>水平对齐（与属性窗体下拉框索引一致）。</summary>
    public enum TextAlign
    {
        Left = 0,
        Center = 1,
        Right = 2
    }

    /// <summary>垂直对齐（与属性窗体下拉框索引一致）。</summary>
    public enum TextVAlign
    {
        Top = 0,
        Middle = 1,
        Bottom = 2
    }

    /// <summary>一维条码类型（与下拉框索引一致，名称写入 .spn）。</summary>
    public enum Barcode1DType
    {
        Code128Auto,
        Code39,
        Ean13,
        Ean8,
        UpcA,
        UpcE,
        Itf14,
        Codabar,
        Code93,
        Code11,
        Interleaved2of5,
        Industrial2of5,
        Standard2of5,
        Msi
    }

    /// <summary>二维码类型（与下拉框索引一致，名称写入 .spn）。</summary>
    public enum Barcode2DType
    {
        QrCode = 0,
        Pdf417 = 1,
        DataMatrix = 2,
        Aztec = 3
    }

    /// <summary>打印机指令集。</summary>
    public enum PrinterProtocol
    {
        Tspl,
        ZplZmin,
        ZplStd
    }

    /// <summary>纸张类型。</summary>
    public enum PrinterMediaKind
    {
        Gap,
        BlackLine,
        Continuous
    }

    /// <summary>校准方式。</summary>
    public enum PrinterCalibKind
    {
        Auto,
        GapDetect,
        BlineDetect
    }

    /// <summary>对齐方式（工具栏六个对齐按钮的顺序）。</summary>
    public enum AlignAction
    {
        Left,
        HorizontalCenter,
        Right,
        Top,
        VerticalCenter,
        Bottom
    }
}
