using System;
using System.Collections.Generic;
using System.Drawing;
using ZXing;
using ZXing.Aztec;
using ZXing.Common;
using ZXing.Datamatrix;
using ZXing.Datamatrix.Encoder;
using ZXing.PDF417;
using ZXing.QrCode;
using ZXing.QrCode.Internal;

namespace SelvaLia
{
    // 二维条码编码：返回每模块一点、不含静区的 BitMatrix。
    public static class Barcode2D
    {
        // DataMatrix 固定尺寸（行x列），对应形状下拉框第 3 项起
        private static readonly string[] DmSizes = {
            "10x10", "12x12", "14x14", "16x16", "18x18", "20x20", "22x22", "24x24", "26x26", "32x32",
            "36x36", "40x40", "44x44", "48x48", "52x52", "64x64", "72x72", "80x80", "88x88", "96x96",
            "104x104", "120x120", "132x132", "144x144",
            "8x18", "8x32", "12x26", "12x36", "16x36", "16x48"
        };

        // flag：调用方恒传 false，未使用
        public static BitMatrix CreateMatrix(Barcode2DType type, string data, int ecLevel, int qrVersion, bool flag, int dataMatrixShape)
        {
            Dictionary<EncodeHintType, object> hints = new Dictionary<EncodeHintType, object>();
            hints[EncodeHintType.MARGIN] = 0;
            // 中文按 GB2312 编码
            hints[EncodeHintType.CHARACTER_SET] = "GB2312";
            switch (type)
            {
                case Barcode2DType.QrCode:
                    ErrorCorrectionLevel[] levels = { ErrorCorrectionLevel.L, ErrorCorrectionLevel.M, ErrorCorrectionLevel.Q, ErrorCorrectionLevel.H };
                    hints[EncodeHintType.ERROR_CORRECTION] = levels[ecLevel];
                    if (qrVersion > 0) hints[EncodeHintType.QR_VERSION] = qrVersion;
                    return new QRCodeWriter().encode(data, BarcodeFormat.QR_CODE, 0, 0, hints);
                case Barcode2DType.Pdf417:
                    return new PDF417Writer().encode(data, BarcodeFormat.PDF_417, 0, 0, hints);
                case Barcode2DType.DataMatrix:
                    // 0、1 自动方形，2 自动矩形，其后为固定尺寸
                    if (dataMatrixShape <= 1)
                        hints[EncodeHintType.DATA_MATRIX_SHAPE] = SymbolShapeHint.FORCE_SQUARE;
                    else if (dataMatrixShape == 2)
                        hints[EncodeHintType.DATA_MATRIX_SHAPE] = SymbolShapeHint.FORCE_RECTANGLE;
                    else
                    {
                        string[] rc = DmSizes[dataMatrixShape - 3].Split('x');
                        Dimension size = new Dimension(int.Parse(rc[1]), int.Parse(rc[0]));
                        hints[EncodeHintType.MIN_SIZE] = size;
                        hints[EncodeHintType.MAX_SIZE] = size;
                    }
                    return new DataMatrixWriter().encode(data, BarcodeFormat.DATA_MATRIX, 0, 0, hints);
                case Barcode2DType.Aztec:
                    return new AztecWriter().encode(data, BarcodeFormat.AZTEC, 0, 0, hints);
                default:
                    throw new ArgumentException(LangService.T("不支持的二维码类型：", "不支援的二維碼類型：", "Unsupported 2D code type: ") + type);
            }
        }

        public static Bitmap MatrixToBitmap(BitMatrix matrix, int modulePx)
        {
            Bitmap bmp = new Bitmap(matrix.Width * modulePx, matrix.Height * modulePx);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                for (int y = 0; y < matrix.Height; y++)
                    for (int x = 0; x < matrix.Width; x++)
                        if (matrix[x, y]) g.FillRectangle(Brushes.Black, x * modulePx, y * modulePx, modulePx, modulePx);
            }
            return bmp;
        }
    }
}
