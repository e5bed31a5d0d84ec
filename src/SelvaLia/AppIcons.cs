/*
 * Supplies one shared application icon that is loaded on first access and then cached for the life
 * of the process. The loader tries an icon file next to the executable, then the icon associated
 * with the executable, and finally draws a 16x16 bitmap, so Logo never returns null.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace SelvaLia
{
    /// <summary>应用图标资源（程序目录优先，回退系统图标，避免出现空白）。</summary>
    internal static class AppIcons
    {
        private static Icon _logo;
        private static readonly object _lock = new object();
        public static Icon Logo
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the icon is loaded,
                // and the inner test keeps two threads that both saw null from loading it twice.
                if (_logo == null) lock (_lock) { if (_logo == null) _logo = LoadLogo(); }
                return _logo;
            }
        }

        private static Icon LoadLogo()
        {
            // 1. 优先程序目录的 logo16.ico
            try
            {
                string p = System.IO.Path.Combine(Application.StartupPath, "logo16.ico");
                // A missing file, or one that fails to load as an icon, falls through to the next
                // source.
                if (File.Exists(p)) return new Icon(p);
            }
            catch { }
            // 2. 退回 EXE 内嵌图标
            try
            {
                Icon ico = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
                if (ico != null) return ico;
            }
            catch { }
            // 3. 再退回程序绘制图标（绝不允许空白）
            using (Bitmap bmp = new Bitmap(16, 16))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    using (Pen pen = new Pen(Color.SteelBlue, 1)) g.DrawRectangle(pen, 0, 0, 15, 15);
                    using (SolidBrush brush = new SolidBrush(Color.Black))
                    {
                        int x = 2;
                        int[] w = { 1, 1, 2, 1, 1, 2, 1, 1, 2, 1 };
                        // Even-indexed widths are drawn as black bars 10 px tall from y=3, and odd
                        // ones are gaps; each step advances x by the width plus one. Traced: bars
                        // at x=2 (1 px), x=6 (2 px) and x=11 (1 px), then x reaches 16 and the
                        // x<14 bound ends the loop.
                        for (int i = 0; i < w.Length && x < 14; i++) { if (i % 2 == 0) g.FillRectangle(brush, x, 3, w[i], 10); x += w[i] + 1; }
                    }
                }
                // The icon wraps a separate HICON created from the bitmap, so it stays usable
                // after the bitmap is disposed.
                return Icon.FromHandle(bmp.GetHicon());
            }
        }
    }
}
