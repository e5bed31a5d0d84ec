using System;
using System.Text;
using ZXing.OneD;

namespace SelvaLia
{
    // 一维条码编码：返回模块串，每个字符一个模块，'1' 为黑，其余为白，不含静区。
    public static class Barcode1D
    {
        // Code 39 的 43 个数据字符，下标即校验用的字符值
        private const string Code39Chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";

        // Code 11：0-9 与 '-' 的条空宽窄（条空条空条，'1' 为宽）
        private static readonly string[] Code11Table = { "00001", "10001", "01001", "11000", "00101", "10100", "01100", "00011", "10010", "10000", "00100" };
        // 2 of 5 的数字宽窄表（5 个元素中 2 个宽）
        private static readonly string[] TwoOf5Table = { "00110", "10001", "01001", "11000", "00101", "10100", "01100", "00011", "10010", "01010" };

        public static bool IsEan(Barcode1DType type)
        {
            return type == Barcode1DType.Ean13 || type == Barcode1DType.Ean8 || type == Barcode1DType.UpcA || type == Barcode1DType.UpcE;
        }

        // code39StartStop 只决定可读文字两端是否显示 '*'：Code 39 的条总带起始/终止符
        public static string Encode(Barcode1DType type, string data, bool code39CheckDigit, bool code39StartStop)
        {
            bool[] modules;
            switch (type)
            {
                case Barcode1DType.Code128Auto:
                    modules = new Code128Writer().encode(data);
                    break;
                case Barcode1DType.Code39:
                    return EncodeCode39(data, code39CheckDigit);
                case Barcode1DType.Ean13:
                    modules = new EAN13Writer().encode(data);
                    break;
                case Barcode1DType.Ean8:
                    modules = new EAN8Writer().encode(data);
                    break;
                case Barcode1DType.UpcA:
                    // UPC-A 即首位为 0 的 EAN-13
                    if (data.Length != 11 && data.Length != 12)
                        throw new ArgumentException(LangService.T("UPC-A 需要 11 或 12 位数字", "UPC-A 需要 11 或 12 位數字", "UPC-A needs 11 or 12 digits"));
                    modules = new EAN13Writer().encode("0" + data);
                    break;
                case Barcode1DType.UpcE:
                    modules = new UPCEWriter().encode(data);
                    break;
                case Barcode1DType.Itf14:
                    // 13 位时补上 GTIN 校验位
                    if (data.Length == 13) data = OneDimensionalCodeWriter.CalculateChecksumDigitModulo10(data);
                    if (data.Length != 14)
                        throw new ArgumentException(LangService.T("ITF-14 需要 13 或 14 位数字", "ITF-14 需要 13 或 14 位數字", "ITF-14 needs 13 or 14 digits"));
                    modules = new ITFWriter().encode(data);
                    break;
                case Barcode1DType.Codabar:
                    modules = new CodaBarWriter().encode(data);
                    break;
                case Barcode1DType.Code93:
                    modules = new Code93Writer().encode(data);
                    break;
                case Barcode1DType.Code11:
                    return EncodeCode11(data);
                case Barcode1DType.Interleaved2of5:
                    modules = new ITFWriter().encode(data);
                    break;
                case Barcode1DType.Industrial2of5:
                    return EncodeIndustrial2of5(data);
                case Barcode1DType.Standard2of5:
                    return EncodeStandard2of5(data);
                case Barcode1DType.Msi:
                    // MSI (Mod10)：ZXing 不加校验位，这里补上
                    CheckDigits(data, "MSI");
                    modules = new MSIWriter().encode(data + MsiCheckDigit(data));
                    break;
                default:
                    throw new ArgumentException(LangService.T("不支持的条码类型：", "不支援的條碼類型：", "Unsupported barcode type: ") + type);
            }
            StringBuilder sb = new StringBuilder(modules.Length);
            foreach (bool b in modules) sb.Append(b ? '1' : '0');
            return sb.ToString();
        }

        private static string EncodeCode39(string data, bool checkDigit)
        {
            int sum = 0;
            foreach (char c in data)
            {
                int v = Code39Chars.IndexOf(c);
                if (v < 0)
                    throw new ArgumentException(LangService.T("Code39 数据仅支持 A-Z 0-9 - . $ / + % 空格，不支持：", "Code39 資料僅支援 A-Z 0-9 - . $ / + % 空格，不支援：", "Code39 data supports only A-Z 0-9 - . $ / + % and space, not: ") + c);
                sum += v;
            }
            if (checkDigit) data += Code39Chars[sum % 43];
            // ZXing 总是加起始/终止符 '*'
            StringBuilder sb = new StringBuilder();
            foreach (bool b in new Code39Writer().encode(data)) sb.Append(b ? '1' : '0');
            return sb.ToString();
        }

        private static string EncodeCode11(string data)
        {
            const string chars = "0123456789-";
            foreach (char c in data)
                if (chars.IndexOf(c) < 0)
                    throw new ArgumentException(LangService.T("Code 11 仅支持数字和 '-'，不支持：", "Code 11 僅支援數字和 '-'，不支援：", "Code 11 supports only digits and '-', not: ") + c);
            // 校验位 C（权重 1..10 循环），数据 10 位及以上再加 K（权重 1..9 循环）
            data += chars[Code11Check(data, 10)];
            if (data.Length > 10) data += chars[Code11Check(data, 9)];
            StringBuilder sb = new StringBuilder();
            AppendWidths(sb, "00110", 2, true);
            foreach (char c in data)
            {
                sb.Append('0');
                AppendWidths(sb, Code11Table[chars.IndexOf(c)], 2, true);
            }
            sb.Append('0');
            AppendWidths(sb, "00110", 2, true);
            return sb.ToString();
        }

        private static int Code11Check(string data, int maxWeight)
        {
            int sum = 0;
            for (int i = data.Length - 1, w = 1; i >= 0; i--, w = w % maxWeight + 1)
                sum += (data[i] == '-' ? 10 : data[i] - '0') * w;
            return sum % 11;
        }

        // 工业 25：每个数字 5 个条（宽条 3 模块），空均为窄
        private static string EncodeIndustrial2of5(string data)
        {
            CheckDigits(data, "Industrial 2 of 5");
            StringBuilder sb = new StringBuilder();
            sb.Append("1110111010");
            foreach (char c in data)
                foreach (char e in TwoOf5Table[c - '0'])
                    sb.Append(e == '1' ? "1110" : "10");
            sb.Append("111010111");
            return sb.ToString();
        }

        // 标准（矩阵）25：每个数字 3 条 2 空（宽 3 模块），后跟一个窄空
        private static string EncodeStandard2of5(string data)
        {
            CheckDigits(data, "Standard 2 of 5");
            StringBuilder sb = new StringBuilder();
            sb.Append("111101010");
            foreach (char c in data)
            {
                AppendWidths(sb, TwoOf5Table[c - '0'], 3, true);
                sb.Append('0');
            }
            sb.Append("11110101");
            return sb.ToString();
        }

        // 宽窄串（'1' 宽）转模块，条空交替
        private static void AppendWidths(StringBuilder sb, string pattern, int wide, bool black)
        {
            foreach (char e in pattern)
            {
                sb.Append(black ? '1' : '0', e == '1' ? wide : 1);
                black = !black;
            }
        }

        private static void CheckDigits(string data, string name)
        {
            if (data.Length == 0)
                throw new ArgumentException(name + LangService.T(" 内容不能为空", " 內容不能為空", " data must not be empty"));
            foreach (char c in data)
                if (c < '0' || c > '9')
                    throw new ArgumentException(name + LangService.T(" 仅支持数字，不支持：", " 僅支援數字，不支援：", " supports only digits, not: ") + c);
        }

        // MSI 模 10（Luhn）：自右起奇数位乘 2
        private static char MsiCheckDigit(string data)
        {
            int sum = 0;
            for (int i = data.Length - 1, k = 0; i >= 0; i--, k++)
            {
                int d = data[i] - '0';
                if (k % 2 == 0) { d *= 2; if (d > 9) d -= 9; }
                sum += d;
            }
            return (char)('0' + (10 - sum % 10) % 10);
        }
    }
}
