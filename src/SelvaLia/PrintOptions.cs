namespace SelvaLia
{
    /// <summary>
    /// 一次打印的参数：Quantity 为不同的标签张数（序列号/数据库记录各前进一次），
    /// Copies 为每张标签的重复份数，PrinterName 为空时使用文档自身的打印机。
    /// </summary>
    public class PrintOptions
    {
        public int Quantity { get; set; }
        public int Copies { get; set; }
        public string PrinterName { get; set; }
    }
}
