/*
 * Detects and rasterizes SVG and gzip-compressed SVGZ data through the SvgViewer parser and
 * renderer. Byte input is checked for the gzip signature and inflated in memory. It is then parsed
 * into an SvgDocument, drawn at a requested or intrinsic size, and composited onto an opaque white
 * canvas. Public methods catch every exception and report failure as false, null or Size.Empty
 * instead of throwing.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Text;
using SvgViewer;

namespace SelvaLia
{
    /// <summary>
    /// 将 SVG / SVGZ 渲染为 Bitmap，底层委托给 SvgViewer 的解析与渲染。
    /// </summary>
    public static class SvgRenderer
    {
        /// <summary>判断字节流是否为 SVG 或 GZIP 压缩的 SVG(SVGZ)</summary>
        public static bool IsSvg(byte[] data)
        {
            // Null or empty input is never SVG, and any decoding or decompression exception also
            // yields false.
            if (data == null || data.Length == 0) return false;
            try
            {
                // Compressed input is judged by its inflated content, so an SVGZ is recognized
                // only if it decompresses and the text inside looks like SVG.
                if (IsGzip(data))
                {
                    byte[] u = Decompress(data);
                    return u != null && LooksLikeSvg(u);
                }
                return LooksLikeSvg(data);
            }
            catch { return false; }
        }

        /// <summary>将 SVG/SVGZ 字节流渲染为 Bitmap</summary>
        public static Bitmap Render(byte[] svgBytes, int targetWidth, int targetHeight)
        {
            if (svgBytes == null || svgBytes.Length == 0) return null;
            try
            {
                // The result is a new bitmap that the caller must dispose. Null means empty input,
                // a decompression or parse failure, or a document with no elements.
                byte[] raw = IsGzip(svgBytes) ? Decompress(svgBytes) : svgBytes;
                if (raw == null || raw.Length == 0) return null;
                using (var ms = new MemoryStream(raw, writable: false))
                {
                    SvgDocument doc = SvgParser.ParseStream(ms);
                    return RenderDocument(doc, targetWidth, targetHeight);
                }
            }
            catch { return null; }
        }

        /// <summary>将 SVG 文本渲染为 Bitmap</summary>
        public static Bitmap Render(string svg, int targetWidth, int targetHeight)
        {
            if (string.IsNullOrEmpty(svg)) return null;
            try
            {
                SvgDocument doc = SvgParser.ParseText(svg);
                return RenderDocument(doc, targetWidth, targetHeight);
            }
            catch { return null; }
        }

        private static Bitmap RenderDocument(SvgDocument doc, int targetWidth, int targetHeight)
        {
            if (doc == null || doc.Root == null || doc.ElementCount <= 0) return null;
            var cb = doc.ContentBox;
            // 目标尺寸 > 0 时强制输出该尺寸；否则输出文件原始 ViewBox/宽高尺寸
            int w = targetWidth  > 0 ? targetWidth  : (int)Math.Round(cb.Width);
            int h = targetHeight > 0 ? targetHeight : (int)Math.Round(cb.Height);
            // A side that rounds below 1, such as a content box 0.3 units wide, falls back to 200
            // pixels.
            if (w < 1) w = 200;
            if (h < 1) h = 200;
            // The renderer's own bitmap is disposed when this block ends; the caller receives only
            // the separate canvas.
            using (Bitmap raw = SvgViewer.SvgRenderer.RenderToBitmap(doc, w, h))
            {
                if (raw == null) return null;
                // 在白底画布上保证背景不透明
                var canvas = new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                using (Graphics g = Graphics.FromImage(canvas))
                {
                    g.Clear(Color.White);
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    g.DrawImage(raw, 0, 0, w, h);
                }
                return canvas;
            }
        }

        /// <summary>读取 SVG 自身的视图尺寸（宽 x 高），无法确定返回 Empty</summary>
        public static Size GetSvgSize(byte[] svgBytes)
        {
            if (svgBytes == null || svgBytes.Length == 0) return Size.Empty;
            try
            {
                byte[] raw = IsGzip(svgBytes) ? Decompress(svgBytes) : svgBytes;
                using (var ms = new MemoryStream(raw, writable: false))
                {
                    SvgDocument doc = SvgParser.ParseStream(ms);
                    if (doc == null) return Size.Empty;
                    var cb = doc.ContentBox;
                    // ContentBox falls back to 300 x 150 when there is neither a usable viewBox
                    // nor a positive width and height. A parsed document with no size information
                    // therefore reports 300 x 150 here.
                    if (cb.Width <= 0 || cb.Height <= 0) return Size.Empty;
                    return new Size((int)Math.Round(cb.Width), (int)Math.Round(cb.Height));
                }
            }
            catch { return Size.Empty; }
        }

        // ----------- 工具方法 -----------

        private static bool IsGzip(byte[] data)
        {
            // Checks for the two-byte gzip header signature 1F 8B.
            return data != null && data.Length >= 2 && data[0] == 0x1F && data[1] == 0x8B;
        }

        /// <summary>解压后 SVG 的上限；更大的 SVGZ 视为损坏</summary>
        private const int MaxSvgBytes = 64 * 1024 * 1024;

        private static byte[] Decompress(byte[] data)
        {
            using (var ms = new MemoryStream(data, writable: false))
            using (var gz = new GZipStream(ms, CompressionMode.Decompress))
            using (var outMs = new MemoryStream())
            {
                // The whole decompressed stream is held in memory, up to MaxSvgBytes; past that it
                // throws, which the callers treat as a failed decompression.
                var buf = new byte[8192];
                int n;
                while ((n = gz.Read(buf, 0, buf.Length)) > 0)
                {
                    outMs.Write(buf, 0, n);
                    if (outMs.Length > MaxSvgBytes) throw new InvalidDataException("SVGZ 解压后过大。");
                }
                return outMs.ToArray();
            }
        }

        private static bool LooksLikeSvg(byte[] data)
        {
            // Leading whitespace is skipped only for the prefix tests. The later tests search the
            // whole text, so any occurrence of '<svg' or the SVG namespace URI accepts the data,
            // even inside another XML document.
            string text = Decode(data);
            if (string.IsNullOrEmpty(text)) return false;
            string t = text.TrimStart(' ', '\r', '\n', '\t');
            if (t.StartsWith("<svg", StringComparison.OrdinalIgnoreCase)) return true;
            if (t.StartsWith("<?xml", StringComparison.OrdinalIgnoreCase) &&
                text.IndexOf("xmlns", StringComparison.OrdinalIgnoreCase) >= 0 &&
                text.IndexOf("<svg", StringComparison.OrdinalIgnoreCase) >= 0) return true;
            if (text.IndexOf("<svg", StringComparison.OrdinalIgnoreCase) >= 0) return true;
            if (text.IndexOf("http://www.w3.org/2000/svg", StringComparison.OrdinalIgnoreCase) >= 0) return true;
            return false;
        }

        private static string Decode(byte[] data)
        {
            try
            {
                // A byte-order mark selects UTF-16 little-endian, UTF-16 big-endian or UTF-8 and
                // is stripped; without one, UTF-8 is assumed.
                if (data.Length >= 2 && data[0] == 0xFF && data[1] == 0xFE)
                    return Encoding.Unicode.GetString(data, 2, data.Length - 2);
                if (data.Length >= 2 && data[0] == 0xFE && data[1] == 0xFF)
                    return Encoding.BigEndianUnicode.GetString(data, 2, data.Length - 2);
                if (data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF)
                    return Encoding.UTF8.GetString(data, 3, data.Length - 3);
                return Encoding.UTF8.GetString(data);
            }
            catch { return null; }
        }
    }
}
