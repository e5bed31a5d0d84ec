/*
 * Draws the toolbar icons at runtime with GDI+. Each public method makes a new 16×16 bitmap with
 * NewBmp, draws strokes in two colours and returns it, so the caller owns the bitmap and must
 * dispose it. Black is used for the main marks and dark grey for guide lines and page outlines.
 * AlignRight and AlignBottom are mirrored copies of AlignLeft and AlignTop; the source bitmap is
 * disposed once the copy exists. The rotate and distribute icons share the ring-arrow and
 * double-arrow helpers, which take their centre and length in the same 16-pixel coordinate space.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SelvaLia.Services
{
    // Word 风格工具条图标:所有图标均由 GDI(Graphics/Pen/Brush) 实时绘制,
    // 不依赖任何 PNG 资源文件。当前为 16×16 单色简笔图标。
    internal static class ToolbarIcons
    {
        /// <summary>
        /// Width and height in pixels of every icon; all drawing coordinates below assume this
        /// 0..16 space.
        /// </summary>
        private const int S = 16;
        /// <summary>
        /// Line colours the main marks, and Ref (a dark grey) colours the guides and outlines, so
        /// the moving parts stand out.
        /// </summary>
        static readonly Color Line = Color.Black;
        static readonly Color Ref = Color.FromArgb(70, 70, 70);

        /// <summary>
        /// Sets the resolution to 96 DPI so every icon carries the same DPI, whatever the screen's
        /// DPI is.
        /// </summary>
        static Bitmap NewBmp()
        {
            var bmp = new Bitmap(S, S);
            bmp.SetResolution(96, 96);
            return bmp;
        }

        // 旋转环(旋转图标):弧 + 末端箭头,clockwise=true 顺时针
        static void DrawRingArrow(Graphics g, bool clockwise, float cx, float cy, float r, Color c)
        {
            // GDI+ measures angles clockwise from the positive x-axis, with y pointing down.
            // Clockwise runs 0°→270° and counter-clockwise runs 180°→-90°, so both arcs end at the
            // top of the circle.
            float startA = clockwise ? 0f : 180f;
            float sweep = clockwise ? 270f : -270f;
            using (var pen = new Pen(c, 1.6f))
            {
                pen.StartCap = LineCap.Round; pen.EndCap = LineCap.Round;
                g.DrawArc(pen, cx - r, cy - r, r * 2, r * 2, startA, sweep);
            }
            // 末端箭头指向弧的运动切线方向
            float angEnd = startA + sweep;
            double rad = angEnd * Math.PI / 180.0;
            float tipX = cx + r * (float)Math.Cos(rad), tipY = cy + r * (float)Math.Sin(rad);
            // Adding ±90° to the end angle gives the direction of travel along the arc. Clockwise
            // gives 360°, pointing right (1,0); counter-clockwise gives -180°, pointing left.
            float tAng = angEnd + (clockwise ? 90f : -90f);
            double tr = tAng * Math.PI / 180.0;
            float tx = (float)Math.Cos(tr), ty = (float)Math.Sin(tr);
            // The arrow tip p1 sits 3.4px ahead along the tangent. The normal (nx,ny) is the
            // tangent turned 90°, and the base corners p2 and p3 sit 2.5px either side of the arc
            // end. Clockwise example: p1 ≈ (11.4, 2.8), p2 ≈ (8, 5.3), p3 ≈ (8, 0.3).
            var p1 = new PointF(tipX + tx * 3.4f, tipY + ty * 3.4f);
            float nx = -ty, ny = tx;
            var p2 = new PointF(tipX + nx * 2.5f, tipY + ny * 2.5f);
            var p3 = new PointF(tipX - nx * 2.5f, tipY - ny * 2.5f);
            using (var br = new SolidBrush(c))
                g.FillPolygon(br, new PointF[] { p1, p2, p3 });
        }

        /// <summary>
        /// Draws a horizontal shaft from x1 to x2 at height y. Each end gets two short strokes
        /// running 3px inward and 2.5px up and down, which form an open chevron head.
        /// </summary>
        static void DrawDoubleArrowH(Graphics g, float x1, float x2, float y, Color c)
        {
            using (var pen = new Pen(c, 1.2f))
            {
                pen.StartCap = LineCap.Round; pen.EndCap = LineCap.Round;
                g.DrawLine(pen, x1, y, x2, y);
                g.DrawLine(pen, x1, y, x1 + 3, y - 2.5f);
                g.DrawLine(pen, x1, y, x1 + 3, y + 2.5f);
                g.DrawLine(pen, x2, y, x2 - 3, y - 2.5f);
                g.DrawLine(pen, x2, y, x2 - 3, y + 2.5f);
            }
        }
        /// <summary>
        /// Vertical twin of DrawDoubleArrowH: the shaft runs from y1 to y2 at column x, and the
        /// heads open 3px inward.
        /// </summary>
        static void DrawDoubleArrowV(Graphics g, float y1, float y2, float x, Color c)
        {
            using (var pen = new Pen(c, 1.2f))
            {
                pen.StartCap = LineCap.Round; pen.EndCap = LineCap.Round;
                g.DrawLine(pen, x, y1, x, y2);
                g.DrawLine(pen, x, y1, x - 2.5f, y1 + 3);
                g.DrawLine(pen, x, y1, x + 2.5f, y1 + 3);
                g.DrawLine(pen, x, y2, x - 2.5f, y2 - 3);
                g.DrawLine(pen, x, y2, x + 2.5f, y2 - 3);
            }
        }

        /// <summary>
        /// Clones the source before flipping, so the caller can dispose the original and keep the
        /// mirrored copy.
        /// </summary>
        static Bitmap FlipX(Bitmap src)
        {
            Bitmap clone = (Bitmap)src.Clone();
            clone.RotateFlip(RotateFlipType.RotateNoneFlipX);
            return clone;
        }
        static Bitmap FlipY(Bitmap src)
        {
            Bitmap clone = (Bitmap)src.Clone();
            // Rotating 180° and then flipping on X cancels the horizontal flip, which leaves a
            // pure vertical flip.
            clone.RotateFlip(RotateFlipType.Rotate180FlipX);
            return clone;
        }
        // ---------- 对象 / 页面旋转 ----------
        public static Bitmap RotateObject(bool clockwise)
        {
            var bmp = NewBmp();
            using (var g = Graphics.FromImage(bmp))
            {
                // Anti-aliasing smooths the curved arc. The straight-line icons below leave it off
                // and stay pixel-sharp.
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // The 4×4 square spans 6..10 on both axes, so it is centred on (8,8) inside the
                // ring of radius 5.2.
                using (var b = new SolidBrush(Line)) g.FillRectangle(b, 6f, 6f, 4f, 4f); // 选中小块
                DrawRingArrow(g, clockwise, 8f, 8f, 5.2f, Line);
            }
            return bmp;
        }
        public static Bitmap RotatePage(bool clockwise)
        {
            var bmp = NewBmp();
            using (var g = Graphics.FromImage(bmp))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // The page outline spans 5.3..10.7 by 4.3..11.7, which is centred on (8,8). The
                // ring uses the larger radius 6.1 so it circles outside the page.
                using (var pen = new Pen(Ref, 1.4f)) g.DrawRectangle(pen, 5.3f, 4.3f, 5.4f, 7.4f); // 页面外框
                DrawRingArrow(g, clockwise, 8f, 8f, 6.1f, Line); // 外部箭头
            }
            return bmp;
        }

        // ---------- 对齐 ----------
        public static Bitmap AlignLeft()
        {
            var bmp = NewBmp();
            using (var g = Graphics.FromImage(bmp))
            {
                // Lines drawn on .5 coordinates with a 1px pen fill exactly one pixel row. The 2px
                // guide at x 3.5 covers columns 2.5..4.5, and the text bars start at 5.5, just to
                // its right.
                using (var pen = new Pen(Ref, 2f)) g.DrawLine(pen, 3.5f, 2f, 3.5f, 14f); // 左边参考线
                using (var pen = new Pen(Line, 1f))
                { g.DrawLine(pen, 5.5f, 4.5f, 12.5f, 4.5f); g.DrawLine(pen, 5.5f, 7.5f, 14.5f, 7.5f); g.DrawLine(pen, 5.5f, 10.5f, 9.5f, 10.5f); g.DrawLine(pen, 5.5f, 13.5f, 13.5f, 13.5f); }
            }
            return bmp;
        }
        public static Bitmap AlignRight()
        {
            // The using block disposes the temporary left-aligned bitmap after FlipX has returned
            // its independent clone.
            using (Bitmap left = AlignLeft()) return FlipX(left);
        }
        public static Bitmap AlignHCenter()
        {
            var bmp = NewBmp();
            using (var g = Graphics.FromImage(bmp))
            {
                // Each bar is centred on the x=8 guide. For example, 2.5..13.5 and 6.5..9.5 both
                // have a midpoint of 8.
                using (var pen = new Pen(Ref, 2f)) g.DrawLine(pen, 8f, 2f, 8f, 14f); // 中间参考线
                using (var pen = new Pen(Line, 1f))
                { g.DrawLine(pen, 2.5f, 4.5f, 13.5f, 4.5f); g.DrawLine(pen, 5.5f, 7.5f, 10.5f, 7.5f); g.DrawLine(pen, 4.5f, 10.5f, 11.5f, 10.5f); g.DrawLine(pen, 6.5f, 13.5f, 9.5f, 13.5f); }
            }
            return bmp;
        }

        public static Bitmap AlignTop()
        {
            var bmp = NewBmp();
            using (var g = Graphics.FromImage(bmp))
            {
                // The bars hang down from the guide at y 3.5 and start at 5.5, which leaves a
                // pixel gap; their lengths differ like uneven objects.
                using (var pen = new Pen(Ref, 2f)) g.DrawLine(pen, 2f, 3.5f, 14f, 3.5f); // 顶部参考线
                using (var pen = new Pen(Line, 1f))
                { g.DrawLine(pen, 5.5f, 5.5f, 5.5f, 12.5f); g.DrawLine(pen, 8.5f, 5.5f, 8.5f, 14.5f); g.DrawLine(pen, 11.5f, 5.5f, 11.5f, 9.5f); }
            }
            return bmp;
        }
        public static Bitmap AlignBottom()
        {
            // The vertical flip turns the top-aligned bars into bars rising from a bottom guide.
            using (Bitmap top = AlignTop()) return FlipY(top);
        }
        public static Bitmap AlignVCenter()
        {
            var bmp = NewBmp();
            using (var g = Graphics.FromImage(bmp))
            {
                // The bars 2.5..13.5, 5.5..10.5 and 4.5..11.5 all have a midpoint of y=8, on the
                // centre guide.
                using (var pen = new Pen(Ref, 2f)) g.DrawLine(pen, 2f, 8f, 14f, 8f); // 中线
                using (var pen = new Pen(Line, 1f))
                { g.DrawLine(pen, 4.5f, 2.5f, 4.5f, 13.5f); g.DrawLine(pen, 8.5f, 5.5f, 8.5f, 10.5f); g.DrawLine(pen, 11.5f, 4.5f, 11.5f, 11.5f); }
            }
            return bmp;
        }

        // ---------- 分布 / 页面居中 ----------
        public static Bitmap DistributeH()
        {
            var bmp = NewBmp();
            using (var g = Graphics.FromImage(bmp))
            {
                // The three bars sit 6px apart (2.5, 8.5, 14.5) to show even spacing. The grey
                // double arrow below them spans 2..14.
                using (var pen = new Pen(Line, 1f))
                { g.DrawLine(pen, 2.5f, 3.5f, 2.5f, 10.5f); g.DrawLine(pen, 8.5f, 3.5f, 8.5f, 10.5f); g.DrawLine(pen, 14.5f, 3.5f, 14.5f, 10.5f); }
                DrawDoubleArrowH(g, 2f, 14f, 13.5f, Ref);
            }
            return bmp;
        }
        public static Bitmap DistributeV()
        {
            var bmp = NewBmp();
            using (var g = Graphics.FromImage(bmp))
            {
                // The three bars sit at rows 2.5, 8.5 and 14.5, 6px apart. The grey vertical
                // double arrow runs in column 13.5.
                using (var pen = new Pen(Line, 1f))
                { g.DrawLine(pen, 3.5f, 2.5f, 10.5f, 2.5f); g.DrawLine(pen, 3.5f, 8.5f, 10.5f, 8.5f); g.DrawLine(pen, 3.5f, 14.5f, 10.5f, 14.5f); }
                DrawDoubleArrowV(g, 2f, 14f, 13.5f, Ref);
            }
            return bmp;
        }
        public static Bitmap PageCenterH()
        {
            var bmp = NewBmp();
            using (var g = Graphics.FromImage(bmp))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // The tall page outline covers x 4..12, and its centre line is at x=8.
                using (var pen = new Pen(Ref, 1.4f)) g.DrawRectangle(pen, 4f, 2f, 8f, 12f);
                using (var pen = new Pen(Line, 1.4f)) g.DrawLine(pen, 8f, 3f, 8f, 13f);
                using (var b = new SolidBrush(Line))
                {
                    // Each triangle has its base on a page edge (x=4 or x=12) and its point 2px
                    // inward, so both point at the centre line.
                    g.FillPolygon(b, new PointF[] { new PointF(6f, 8f), new PointF(4f, 7f), new PointF(4f, 9f) });
                    g.FillPolygon(b, new PointF[] { new PointF(10f, 8f), new PointF(12f, 7f), new PointF(12f, 9f) });
                }
            }
            return bmp;
        }
        public static Bitmap PageCenterV()
        {
            var bmp = NewBmp();
            using (var g = Graphics.FromImage(bmp))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // The wide page outline covers y 4..12, and the triangles below point from the top
                // and bottom edges toward the y=8 centre line.
                using (var pen = new Pen(Ref, 1.4f)) g.DrawRectangle(pen, 2f, 4f, 12f, 8f);
                using (var pen = new Pen(Line, 1.4f)) g.DrawLine(pen, 3f, 8f, 13f, 8f);
                using (var b = new SolidBrush(Line))
                {
                    g.FillPolygon(b, new PointF[] { new PointF(8f, 6f), new PointF(7f, 4f), new PointF(9f, 4f) });
                    g.FillPolygon(b, new PointF[] { new PointF(8f, 10f), new PointF(7f, 12f), new PointF(9f, 12f) });
                }
            }
            return bmp;
        }
    }
}
