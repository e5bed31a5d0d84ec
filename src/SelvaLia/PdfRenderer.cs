/*
 * Renders PDF pages to bitmaps and reports page counts and page sizes. It uses the native pdfium
 * library through P/Invoke when pdfium.dll is in the application's startup folder, and falls back
 * to simple text scans of the file otherwise. Whether pdfium is usable is probed once and cached
 * in two static flags, and every public method checks it first. With pdfium, each call opens the
 * document, reads or renders one page, then closes page and document, so no native handle outlives
 * a call. Without pdfium, or when a page cannot be opened, rendering returns a drawn placeholder
 * bitmap sized from the page dimensions.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace SelvaLia
{
    public static class PdfRenderer
    {
        [DllImport("pdfium.dll")]
        private static extern void FPDF_InitLibrary();

        [DllImport("pdfium.dll")]
        private static extern IntPtr FPDF_LoadDocument([MarshalAs(UnmanagedType.LPStr)] string file_path, [MarshalAs(UnmanagedType.LPStr)] string password);

        [DllImport("pdfium.dll")]
        private static extern int FPDF_GetPageCount(IntPtr document);

        [DllImport("pdfium.dll")]
        private static extern IntPtr FPDF_LoadPage(IntPtr document, int page_index);

        [DllImport("pdfium.dll")]
        private static extern double FPDF_GetPageWidth(IntPtr page);

        [DllImport("pdfium.dll")]
        private static extern double FPDF_GetPageHeight(IntPtr page);

        [DllImport("pdfium.dll")]
        private static extern IntPtr FPDFBitmap_Create(int width, int height, int alpha);

        [DllImport("pdfium.dll")]
        private static extern void FPDFBitmap_FillRect(IntPtr bitmap, int left, int top, int width, int height, int color);

        [DllImport("pdfium.dll")]
        private static extern IntPtr FPDFBitmap_GetBuffer(IntPtr bitmap);

        [DllImport("pdfium.dll")]
        private static extern void FPDF_RenderPageBitmap(IntPtr bitmap, IntPtr page, int start_x, int start_y, int size_x, int size_y, int rotate, int flags);

        [DllImport("pdfium.dll")]
        private static extern void FPDFBitmap_Destroy(IntPtr bitmap);

        [DllImport("pdfium.dll")]
        private static extern void FPDF_ClosePage(IntPtr page);

        [DllImport("pdfium.dll")]
        private static extern void FPDF_CloseDocument(IntPtr document);

        /// <summary>
        /// Cache for PdfiumAvailable: _triedLoad marks that the probe has run, and _pdfiumOk keeps
        /// its result for the rest of the process.
        /// </summary>
        private static bool _triedLoad;
        private static bool _pdfiumOk;

        private static bool PdfiumAvailable()
        {
            if (_triedLoad) return _pdfiumOk;
            _triedLoad = true;
            try
            {
                string dir = System.Windows.Forms.Application.StartupPath;
                string dll = Path.Combine(dir, "pdfium.dll");
                // The file check comes first, so a missing DLL is detected without attempting a
                // native call. FPDF_InitLibrary is the first call that makes the runtime load the
                // DLL, and a missing or wrong-architecture DLL then surfaces as
                // DllNotFoundException or BadImageFormatException.
                if (!File.Exists(dll)) { _pdfiumOk = false; return false; }
                FPDF_InitLibrary();
                _pdfiumOk = true;
            }
            catch (DllNotFoundException) { _pdfiumOk = false; }
            catch (BadImageFormatException) { _pdfiumOk = false; }
            catch { _pdfiumOk = false; }
            return _pdfiumOk;
        }

        /// <summary>
        /// True when pages are drawn by pdfium rather than as placeholders.
        /// </summary>
        public static bool IsFullRender { get { return PdfiumAvailable(); } }

        public static int GetPageCount(string file)
        {
            // An empty path or a missing file gives 0 pages.
            if (string.IsNullOrEmpty(file) || !File.Exists(file)) return 0;
            if (PdfiumAvailable())
            {
                try
                {
                    IntPtr doc = FPDF_LoadDocument(file, null);
                    // A document pdfium cannot open returns 0 here; the text scan is used only
                    // when pdfium itself is unavailable.
                    if (doc == IntPtr.Zero) return 0;
                    int c = FPDF_GetPageCount(doc);
                    FPDF_CloseDocument(doc);
                    return c;
                }
                catch { return 0; }
            }
            return ParsePageCount(file);
        }

        public static SizeF GetPageSize(string file, int page)
        {
            try
            {
                if (PdfiumAvailable())
                {
                    IntPtr doc = FPDF_LoadDocument(file, null);
                    // Sizes are in PDF points. A document or page that pdfium cannot open yields
                    // the fixed 595 x 842 fallback, while an exception from pdfium falls through
                    // to the MediaBox scan.
                    if (doc == IntPtr.Zero) return new SizeF(595f, 842f);
                    IntPtr p = FPDF_LoadPage(doc, page);
                    if (p == IntPtr.Zero) { FPDF_CloseDocument(doc); return new SizeF(595f, 842f); }
                    var w = (float)FPDF_GetPageWidth(p);
                    var h = (float)FPDF_GetPageHeight(p);
                    FPDF_ClosePage(p);
                    FPDF_CloseDocument(doc);
                    return new SizeF(w, h);
                }
            }
            catch { }
            return ParseMediaBox(file, page);
        }

        public static Bitmap RenderPage(string file, int page, int width, int height)
        {
            if (!PdfiumAvailable()) return RenderPlaceholder(file, page, width, height);
            IntPtr doc = IntPtr.Zero, p = IntPtr.Zero, bmp = IntPtr.Zero;
            Bitmap bitmap = null;
            try
            {
                doc = FPDF_LoadDocument(file, null);
                if (doc == IntPtr.Zero) return RenderPlaceholder(file, page, width, height);
                p = FPDF_LoadPage(doc, page);
                if (p == IntPtr.Zero) { FPDF_CloseDocument(doc); return RenderPlaceholder(file, page, width, height); }
                double w = FPDF_GetPageWidth(p);
                double h = FPDF_GetPageHeight(p);
                if (w <= 0 || h <= 0) { FPDF_ClosePage(p); FPDF_CloseDocument(doc); return RenderPlaceholder(file, page, width, height); }
                // With no requested size, points are converted at 96 pixels per 72 points, so a
                // 595 x 842 page becomes 793 x 1122 pixels.
                if (width <= 0 || height <= 0) { width = (int)(w / 72.0 * 96); height = (int)(h / 72.0 * 96); }
                bmp = FPDFBitmap_Create(width, height, 1);
                // The buffer is filled with opaque white first, so areas the page leaves empty
                // come out white in the copied bitmap.
                FPDFBitmap_FillRect(bmp, 0, 0, width, height, unchecked((int)0xFFFFFFFF));
                FPDF_RenderPageBitmap(bmp, p, 0, 0, width, height, 0, 0);
                IntPtr buf = FPDFBitmap_GetBuffer(bmp);
                bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                System.Drawing.Imaging.BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), System.Drawing.Imaging.ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                int stride = data.Stride;
                // pdfium's buffer is read as tightly packed rows of width * 4 bytes, while the
                // GDI+ bitmap may pad each row to data.Stride. Rows are therefore copied one at a
                // time through a managed buffer, byte for byte, with no channel reordering.
                int rowBytes = width * 4;
                var row = new byte[rowBytes];
                for (int r = 0; r < height; r++)
                {
                    Marshal.Copy(new IntPtr(buf.ToInt64() + r * (long)rowBytes), row, 0, rowBytes);
                    Marshal.Copy(row, 0, new IntPtr(data.Scan0.ToInt64() + r * (long)stride), rowBytes);
                }
                bitmap.UnlockBits(data);
                FPDFBitmap_Destroy(bmp);
                FPDF_ClosePage(p);
                FPDF_CloseDocument(doc);
                return bitmap;
            }
            catch
            {
                // A failure part-way releases what was already opened, in the same order.
                if (bitmap != null) bitmap.Dispose();
                if (bmp != IntPtr.Zero) FPDFBitmap_Destroy(bmp);
                if (p != IntPtr.Zero) FPDF_ClosePage(p);
                if (doc != IntPtr.Zero) FPDF_CloseDocument(doc);
                return RenderPlaceholder(file, page, width, height);
            }
        }

        private static int ParsePageCount(string file)
        {
            try
            {
                // Reads the first 2 MiB as ASCII and takes the first /Count entry whose text up to
                // the next '>' holds an integer. For example, '/Count 12 /Kids [3 0 R]>>' gives
                // 12.
                string head = ReadHead(file, 2 * 1024 * 1024);
                int best = 0;
                int i = 0;
                while (true)
                {
                    int idx = head.IndexOf("/Count", i, StringComparison.OrdinalIgnoreCase);
                    if (idx < 0) break;
                    int end = head.IndexOf('>', idx);
                    if (end < 0) break;
                    string seg = head.Substring(idx + 6, end - idx - 6);
                    int val = FirstInt(seg);
                    if (val >= 0) { best = val; break; }
                    i = end;
                }
                // If no /Count gives a positive number, pages are counted instead. A page is a
                // /Type occurrence followed within 30 characters by /Page but not /Pages, so
                // '/Type /Page' counts and '/Type /Pages' does not.
                if (best <= 0)
                {
                    int cnt = 0;
                    int k = 0;
                    while (true)
                    {
                        int idx = head.IndexOf("/Type", k, StringComparison.OrdinalIgnoreCase);
                        if (idx < 0) break;
                        string seg = head.Substring(idx, Math.Min(30, head.Length - idx));
                        if (seg.IndexOf("/Page", StringComparison.OrdinalIgnoreCase) >= 0 &&
                            seg.IndexOf("/Pages", StringComparison.OrdinalIgnoreCase) < 0) cnt++;
                        k = idx + 5;
                    }
                    best = cnt;
                }
                return best;
            }
            catch { return 0; }
        }

        private static SizeF ParseMediaBox(string file, int page)
        {
            try
            {
                // Reads up to 4 MiB and uses the first /MediaBox found. The last four tokens
                // before the next ']' are taken as x0 y0 x1 y1, so '/MediaBox [0 0 612 792]'
                // yields 612 x 792. Unparsable or non-positive boxes fall back to 595 x 842.
                string head = ReadHead(file, 4 * 1024 * 1024);
                int idx = head.IndexOf("/MediaBox", StringComparison.OrdinalIgnoreCase);
                if (idx < 0) return new SizeF(595f, 842f);
                int end = head.IndexOf(']', idx);
                if (end < 0) return new SizeF(595f, 842f);
                string seg = head.Substring(idx + 9, end - idx - 9);
                var parts = seg.Split(new[] { '[', ']', ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length >= 4)
                {
                    double x0, y0, x1, y1;
                    if (double.TryParse(parts[parts.Length - 4], out x0) && double.TryParse(parts[parts.Length - 3], out y0) &&
                        double.TryParse(parts[parts.Length - 2], out x1) && double.TryParse(parts[parts.Length - 1], out y1))
                    {
                        if (x1 > x0 && y1 > y0) return new SizeF((float)(x1 - x0), (float)(y1 - y0));
                    }
                }
            }
            catch { }
            return new SizeF(595f, 842f);
        }

        private static string ReadHead(string file, int maxBytes)
        {
            using (var fs = new FileStream(file, FileMode.Open, FileAccess.Read))
            {
                // The buffer is the smaller of the limit and the file length. ASCII decoding gives
                // one character per byte, so string indexes match byte offsets.
                var bytes = new byte[Math.Min(maxBytes, fs.Length)];
                fs.Read(bytes, 0, bytes.Length);
                return Encoding.ASCII.GetString(bytes);
            }
        }

        /// <summary>
        /// Returns the first run of digits as an int, or -1 when there is none; ' 12 0 R' gives 12.
        /// A run too long for int fails to parse, and the scan continues after it.
        /// </summary>
        private static int FirstInt(string s)
        {
            for (int i = 0; i < s.Length; i++)
            {
                if (char.IsDigit(s[i]))
                {
                    var sb = new StringBuilder();
                    while (i < s.Length && char.IsDigit(s[i])) { sb.Append(s[i]); i++; }
                    int v;
                    if (int.TryParse(sb.ToString(), out v)) return v;
                }
            }
            return -1;
        }

        private static Bitmap RenderPlaceholder(string file, int page, int width, int height)
        {
            // The size comes from GetPageSize, so with no requested size the placeholder keeps the
            // page's proportions through the same 96-per-72 conversion as RenderPage.
            var size = GetPageSize(file, page);
            if (width <= 0 || height <= 0)
            {
                width = (int)(size.Width / 72.0 * 96);
                height = (int)(size.Height / 72.0 * 96);
            }
            var bmp = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                using (var pen = new Pen(Color.Silver, 2f)) g.DrawRectangle(pen, 1, 1, width - 3, height - 3);
                using (var font = new Font("微软雅黑", 20f))
                {
                    // Page indexes are zero-based, so the label shows page + 1.
                    string label = "第 " + (page + 1) + " 页";
                    var sz = g.MeasureString(label, font);
                    g.DrawString(label, font, Brushes.Gray, (width - sz.Width) / 2f, (height - sz.Height) / 2f - 20f);
                }
                using (var tiny = new Font("微软雅黑", 10f))
                {
                    // pdfium 已加载时到这里是文件或页面打不开，不是缺少 DLL
                    string hint = PdfiumAvailable() ? "无法打开此 PDF 文件或页面，预览为占位页。" : "未找到 pdfium.dll，预览为占位页；打印时按原文件 RAW 直送。";
                    var sz = g.MeasureString(hint, tiny);
                    g.DrawString(hint, tiny, Brushes.DimGray, (width - sz.Width) / 2f, height / 2 + 20);
                }
            }
            return bmp;
        }

        public static Bitmap RenderPageFit(string file, int page, int maxW, int maxH, float zoom)
        {
            SizeF page_size = GetPageSize(file, page);
            float scale = zoom;
            if (maxW > 0 && maxH > 0)
            {
                // The fit scale is the smaller of the two axis ratios, so the whole page fits
                // inside maxW x maxH before zoom is applied. If either bound is not positive, zoom
                // alone scales points to pixels, so zoom 1 renders a 595 x 842 page at 595 x 842.
                // Each side is kept at least 1 pixel.
                float sx = maxW / page_size.Width;
                float sy = maxH / page_size.Height;
                scale = Math.Min(sx, sy) * zoom;
            }
            int w = Math.Max(1, (int)(page_size.Width * scale));
            int h = Math.Max(1, (int)(page_size.Height * scale));
            return RenderPage(file, page, w, h);
        }
    }
}
