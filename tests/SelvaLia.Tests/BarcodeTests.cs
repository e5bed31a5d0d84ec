/*
 * xUnit tests pin barcode output. One-dimensional encoders are checked against hand-derived module
 * strings, check digits and error messages. Two-dimensional matrices are rendered to bitmaps and
 * read back with the ZXing reader. Two dialog tests use the reflective Field helper to reach
 * private controls, checking preview image width and that bar width changes only when ApplyTo
 * runs.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZXing;
using ZXing.Common;

namespace SelvaLia.Tests
{
    public class BarcodeTests
    {
        // 模块图案由各码制规范手工推出
        [Theory]
        // EAN-13：12 位输入补校验位 2，95 模块
        [InlineData(Barcode1DType.Ean13, "690123456789", false, true,
            "10100010110100111011001100110110111101010001101010100111010100001000100100100011101001101100101")]
        // Code 128：起始 B、A B C 1 2 3、校验值 67、终止
        [InlineData(Barcode1DType.Code128Auto, "ABC123", false, true,
            "11010010000" + "10100011000" + "10001011000" + "10001000110" + "10011100110" + "11001110010" + "11001011100"
            + "10000101100" + "1100011101011")]
        // Code 39："A" 加模 43 校验字符 "A"；起始/终止符 '*' 不勾选也在条中
        [InlineData(Barcode1DType.Code39, "A", true, false, "100101101101" + "0" + "110101001011" + "0" + "110101001011" + "0" + "100101101101")]
        // 工业 25："1"：起始 宽宽窄，1 = 宽窄窄窄宽，终止 宽窄宽
        [InlineData(Barcode1DType.Industrial2of5, "1", false, true, "1110111010" + "11101010101110" + "111010111")]
        // 标准（矩阵）25："2"：起始 4-1-1-1-1-1，2 = 窄宽窄窄宽 + 窄空，终止 4-1-1-1-1
        [InlineData(Barcode1DType.Standard2of5, "2", false, true, "111101010" + "1000101110" + "11110101")]
        // Code 11："1-"，C 校验 = (10*1 + 1*2) % 11 = 1
        [InlineData(Barcode1DType.Code11, "1-", false, true,
            "1011001" + "0" + "1101011" + "0" + "101101" + "0" + "1101011" + "0" + "1011001")]
        public void Encode_GivesKnownModulePattern(Barcode1DType type, string data, bool check, bool startStop, string expected)
        {
            // In each module string, 1 is a bar module and 0 a space module; check and startStop
            // are passed to Encode in that order.
            Assert.Equal(expected, Barcode1D.Encode(type, data, check, startStop));
        }

        [Fact]
        public void Encode_MsiAppendsMod10CheckDigit()
        {
            // 1234567 的 Luhn 校验位为 4：4 = 0100 → 100 110 100 100，再接终止符 1001
            string s = Barcode1D.Encode(Barcode1DType.Msi, "1234567", false, false);
            Assert.EndsWith("100110100100" + "1001", s);
            // 3 + 8 * 12 + 4 = 103: a 3-module start, the 7 data digits plus the check digit at 12
            // modules each, and the 4-module stop.
            Assert.Equal(3 + 8 * 12 + 4, s.Length);
        }

        [Fact]
        public void Encode_EveryTypeEncodes_AndIsEanMarksGuardBarTypes()
        {
            // samples is indexed by enum value, so its order must follow the Barcode1DType
            // declaration, and every new type needs an entry here.
            string[] samples = { "ABC123", "CODE 39", "690123456789", "1234567", "03600029145", "0123456",
                "1234567890123", "A123456B", "CODE93", "123-45", "123456", "123456", "123456", "1234567" };
            foreach (Barcode1DType t in Enum.GetValues(typeof(Barcode1DType)))
            {
                string s = Barcode1D.Encode(t, samples[(int)t], false, true);
                // Every symbol must start and end with a bar and contain only 0 and 1.
                Assert.Matches("^1[01]*1$", s);
                // Exactly the EAN-13, EAN-8, UPC-A and UPC-E types must report IsEan true.
                bool ean = t == Barcode1DType.Ean13 || t == Barcode1DType.Ean8 || t == Barcode1DType.UpcA || t == Barcode1DType.UpcE;
                Assert.Equal(ean, Barcode1D.IsEan(t));
            }
            // UPC-A 是首位补 0 的 EAN-13，ITF-14 的 13 位输入补上 GTIN 校验位
            Assert.Equal(Barcode1D.Encode(Barcode1DType.Ean13, "003600029145", false, true),
                Barcode1D.Encode(Barcode1DType.UpcA, "03600029145", false, true));
            // For 1234567890123, the weighted digit sum with weights 3 and 1 from the right is
            // 109, so the GTIN check digit is (10 - 9) % 10 = 1, and both inputs must give the
            // same bars.
            Assert.Equal(Barcode1D.Encode(Barcode1DType.Itf14, "12345678901231", false, true),
                Barcode1D.Encode(Barcode1DType.Itf14, "1234567890123", false, true));
        }

        [Theory]
        [InlineData(Barcode1DType.Ean13, "6901234567891", "checksum")]
        [InlineData(Barcode1DType.UpcA, "123", "11 或 12 位")]
        [InlineData(Barcode1DType.Itf14, "12345", "13 或 14 位")]
        [InlineData(Barcode1DType.Code39, "abc", "Code39 数据仅支持")]
        [InlineData(Barcode1DType.Code11, "12A", "Code 11 仅支持数字")]
        [InlineData(Barcode1DType.Industrial2of5, "12A", "仅支持数字")]
        [InlineData(Barcode1DType.Msi, "", "不能为空")]
        public void Encode_RejectsInvalidDataWithMessage(Barcode1DType type, string data, string message)
        {
            // Only the message text is checked, so any exception type passes. The EAN-13 row ends
            // in 1 where the first theory row derives check digit 2.
            Exception ex = Assert.ThrowsAny<Exception>(() => Barcode1D.Encode(type, data, false, true));
            Assert.Contains(message, ex.Message);
        }

        private static Result Decode(BitMatrix m)
        {
            // 矩阵不含静区，读码前四周补白
            using (Bitmap b = Barcode2D.MatrixToBitmap(m, 4))
            using (Bitmap big = new Bitmap(b.Width + 80, b.Height + 80))
            {
                // The bitmap is drawn 40 pixels in from each edge of a white canvas 80 pixels
                // wider and taller, giving the reader a quiet zone on every side.
                using (Graphics g = Graphics.FromImage(big)) { g.Clear(Color.White); g.DrawImage(b, 40, 40); }
                BarcodeReader r = new BarcodeReader();
                // TryHarder makes the reader spend more effort, so a failed decode points at the
                // matrix rather than at a quick scan.
                r.Options.TryHarder = true;
                return r.Decode(big);
            }
        }

        [Fact]
        public void CreateMatrix_QrWithChineseDecodesBack_WithLevelAndVersion()
        {
            // Arguments 3 and 5 are expected to select level H and version 5; a version-5 symbol
            // is 17 + 4 * 5 = 37 modules wide.
            BitMatrix m = Barcode2D.CreateMatrix(Barcode2DType.QrCode, "中文标签ABC123", 3, 5, false, 0);
            Assert.Equal(37, m.Width);   // 版本 5
            Result r = Decode(m);
            Assert.Equal("中文标签ABC123", r.Text);
            Assert.Equal("H", r.ResultMetadata[ResultMetadataType.ERROR_CORRECTION_LEVEL]);
            // 200 letters forced into version 1 must be rejected with a message containing "too
            // big".
            Exception ex = Assert.ThrowsAny<Exception>(() => Barcode2D.CreateMatrix(Barcode2DType.QrCode, new string('A', 200), 0, 1, false, 0));
            Assert.Contains("too big", ex.Message);
        }

        [Theory]
        [InlineData(Barcode2DType.Pdf417, BarcodeFormat.PDF_417)]
        [InlineData(Barcode2DType.DataMatrix, BarcodeFormat.DATA_MATRIX)]
        [InlineData(Barcode2DType.Aztec, BarcodeFormat.AZTEC)]
        public void CreateMatrix_OtherTypesDecodeBack(Barcode2DType type, BarcodeFormat format)
        {
            // Apart from type and data, the arguments are fixed; only format and text are compared
            // after decoding.
            Result r = Decode(Barcode2D.CreateMatrix(type, "SelvaLia 2D 123", 1, 0, false, 0));
            Assert.Equal(format, r.BarcodeFormat);
            Assert.Equal("SelvaLia 2D 123", r.Text);
        }

        [Fact]
        public void CreateMatrix_DataMatrixFollowsShapeIndex()
        {
            // Shape index 0 must give a square symbol, and index 2 a symbol wider than it is tall.
            BitMatrix square = Barcode2D.CreateMatrix(Barcode2DType.DataMatrix, "AB12", 0, 0, false, 0);
            Assert.Equal(square.Width, square.Height);
            BitMatrix rect = Barcode2D.CreateMatrix(Barcode2DType.DataMatrix, "AB12", 0, 0, false, 2);
            Assert.True(rect.Width > rect.Height);
            // 12 = "32x32"，32 = "16x48"（行x列）
            Assert.Equal(32, Barcode2D.CreateMatrix(Barcode2DType.DataMatrix, "AB12", 0, 0, false, 12).Width);
            BitMatrix fixedRect = Barcode2D.CreateMatrix(Barcode2DType.DataMatrix, "AB12", 0, 0, false, 32);
            Assert.Equal(48, fixedRect.Width);
            Assert.Equal(16, fixedRect.Height);
            // 40 letters with shape index 3 must fail with a message containing "symbol".
            Exception ex = Assert.ThrowsAny<Exception>(() => Barcode2D.CreateMatrix(Barcode2DType.DataMatrix, new string('A', 40), 0, 0, false, 3));
            Assert.Contains("symbol", ex.Message);
        }

        private static T Field<T>(object o, string name)
        {
            // Reads a private instance field by name; a renamed field makes GetField return null,
            // so the test throws instead of passing.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        [Fact]
        public void BarcodePropertyForm_PreviewDrawsEachSymbology()
        {
            LabelObject o = new LabelObject();
            o.ObjectType = ObjectType.Barcode1D;
            o.Barcode1DType = Barcode1DType.Ean13;
            o.BarcodeData = "6901234567892";
            // The second constructor argument is false here and true in the QR case. EAN-13 has 95
            // modules, so the preview must be 570 pixels wide.
            using (BarcodePropertyForm f = new BarcodePropertyForm(o, false, new LabelDocument()))
            {
                // 0.3 mm 每模块 6 像素
                Assert.Equal(95 * 6, Field<PictureBox>(f, "_picPreview").Image.Width);
            }
            o.ObjectType = ObjectType.QrCode;
            o.Barcode2DType = Barcode2DType.QrCode;
            o.BarcodeData = "中文";
            using (BarcodePropertyForm f = new BarcodePropertyForm(o, true, new LabelDocument()))
            {
                Image img = Field<PictureBox>(f, "_picPreview").Image;
                // The QR preview must be exactly twice the matrix width, with the matrix built at
                // the object's own error-correction level.
                Assert.Equal(Barcode2D.CreateMatrix(Barcode2DType.QrCode, "中文", o.ErrorCorrectionLevel, 0, false, 0).Width * 2, img.Width);
            }
        }

        [Fact]
        public void BarSpaceAdjustForm_ChangesBarWidthOnlyInApplyTo()
        {
            LabelObject o = new LabelObject();
            o.ObjectType = ObjectType.Barcode1D;
            using (BarSpaceAdjustForm f = new BarSpaceAdjustForm(o))
            {
                // Setting the spinner alone must leave the default BarWidth of 0.3 unchanged; only
                // ApplyTo copies 0.45 into the object.
                Field<NumericUpDown>(f, "_udBarWidth").Value = 0.45m;
                Assert.Equal(0.3, o.BarWidth);
                f.ApplyTo(o);
            }
            Assert.Equal(0.45, o.BarWidth);
        }
    }
}
