/*
 * Draws a parsed SVG element tree with GDI+. Render turns on high-quality modes and fits the
 * document's content box into the target size, keeping its aspect ratio and centring it. It then
 * walks the tree through DrawElement. Each element saves the graphics state, adds its own
 * transform and clip, multiplies its opacity into the inherited value, draws, and restores the
 * state. Shapes and text get their GDI+ brushes and pens from CreateBrush, CreateGradientBrush and
 * CreatePen, which fold opacity into the colour alpha through ApplyOpacity. RenderToBitmap runs
 * the same path onto a new transparent bitmap. Failures while clipping, drawing text or building
 * brushes are swallowed, so the affected part is skipped or falls back rather than throwing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace SvgViewer
{
    /// <summary>使用 System.Drawing 渲染解析后的 SVG 对象树。</summary>
    public static class SvgRenderer
    {
        /// <summary>按文档视图框等比缩放、居中渲染到指定尺寸的图形目标。</summary>
        public static void Render(Graphics g, SvgDocument doc, Int32 width, Int32 height)
        {
            // A null document or root, or a non-positive size, draws nothing and leaves the
            // Graphics settings untouched.
            if (doc == null || doc.Root == null || width <= 0 || height <= 0) return;

            g.SmoothingMode = SmoothingMode.HighQuality;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

            RectangleF cb = doc.ContentBox;
            Single scale;
            // Scale fits the whole content box. A 100x50 box drawn into 200x200 gives min(2, 4) =
            // 2. An empty or degenerate box falls back to scale 1.
            if (cb.Width > 0 && cb.Height > 0)
            {
                scale = Math.Min(width / cb.Width, height / cb.Height);
            }
            else
            {
                scale = 1f;
            }

            // Centres the scaled box. In the example above, dx = (200 - 200) / 2 = 0 and dy = (200
            // - 100) / 2 = 50.
            Single dx = (width - cb.Width * scale) / 2f;
            Single dy = (height - cb.Height * scale) / 2f;

            // Each call prepends, so a point is first shifted by minus the content-box origin,
            // then scaled, then offset by dx and dy. Reordering these calls would misplace the
            // drawing.
            g.TranslateTransform(dx, dy);
            g.ScaleTransform(scale, scale);
            g.TranslateTransform(-cb.X, -cb.Y);

            // The root starts at full opacity; every descendant multiplies into this value.
            DrawElement(g, doc.Root, 1f, doc);
        }

        /// <summary>创建一个指定尺寸的 <see cref="Bitmap"/>（ARGB 32bpp），并按 SVG 比例渲染。</summary>
        public static Bitmap RenderToBitmap(SvgDocument doc, Int32 width, Int32 height)
        {
            // The caller owns the returned bitmap and must dispose it.
            Bitmap bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // Clearing to transparent keeps the margins left by centring at alpha 0.
                g.Clear(Color.Transparent);
                Render(g, doc, width, height);
            }
            return bmp;
        }

        private static void DrawElement(Graphics g, SvgElement e, Single parentOpacity, SvgDocument doc)
        {
            // A missing style or an invisible element skips the element together with its whole
            // subtree.
            if (e == null || e.Style == null || !e.IsVisible) return;

            // Saving here and restoring at the end keeps this element's transform and clip from
            // leaking into its siblings.
            GraphicsState state = g.Save();

            if (e.Transform != null)
            {
                // Prepend applies the element's transform in its own local coordinates, before the
                // transform inherited from its ancestors.
                g.MultiplyTransform(e.Transform, MatrixOrder.Prepend);
            }
            // A clip id that is not in doc.Clips is ignored, and the element draws unclipped.
            if (!String.IsNullOrEmpty(e.ClipPathId) && doc.Clips.ContainsKey(e.ClipPathId))
            {
                ApplyClip(g, doc.Clips[e.ClipPathId]);
            }

            // Opacity compounds down the tree: a 0.5 shape inside a 0.5 group draws at 0.25.
            Single opacity = parentOpacity * e.Style.Opacity;

            // Element types other than group, shape or text draw nothing, though their state is
            // still saved and restored.
            if (e is SvgGroup)
            {
                SvgGroup grp = (SvgGroup)e;
                for (Int32 i = 0; i < grp.Children.Count; i++)
                {
                    DrawElement(g, grp.Children[i], opacity, doc);
                }
            }
            else if (e is SvgShape)
            {
                DrawShape(g, (SvgShape)e, opacity);
            }
            else if (e is SvgTextElement)
            {
                DrawText(g, (SvgTextElement)e, opacity);
            }

            g.Restore(state);
        }

        private static void ApplyClip(Graphics g, SvgClip clip)
        {
            if (clip == null || clip.Path == null) return;
            // An error here is swallowed, leaving whatever clip the ancestors already set.
            try
            {
                // GraphicsPath.Transform changes a path in place. Working on a clone keeps the
                // stored clip path unchanged for other elements that reference it.
                using (GraphicsPath cp = (GraphicsPath)clip.Path.Clone())
                {
                    if (clip.Transform != null)
                    {
                        cp.Transform(clip.Transform);
                    }
                    // Intersect narrows any clip inherited from ancestors instead of replacing it.
                    g.SetClip(cp, CombineMode.Intersect);
                }
            }
            catch { }
        }

        private static void DrawShape(Graphics g, SvgShape shape, Single opacity)
        {
            // The path belongs to the shape and is not disposed here.
            GraphicsPath path = shape.Path;
            if (path == null) return;

            SvgStyle st = shape.Style;
            RectangleF bounds;
            // Bounds are only used for bounding-box gradients. If measuring fails, empty bounds
            // are used instead.
            try { bounds = path.GetBounds(); }
            catch { bounds = RectangleF.Empty; }

            // 填充
            if (!st.Fill.IsNone)
            {
                // Fill alpha is the inherited opacity times fill-opacity. A null brush, for
                // example at zero opacity, skips the fill.
                using (Brush brush = CreateBrush(st.Fill, bounds, opacity * st.FillOpacity))
                {
                    if (brush != null) g.FillPath(brush, path);
                }
            }

            // 描边
            if (!st.Stroke.IsNone && st.StrokeWidth > 0f)
            {
                // CreatePen applies stroke-opacity itself, so only the inherited opacity is passed
                // in.
                using (Pen pen = CreatePen(st, bounds, opacity))
                {
                    if (pen != null) g.DrawPath(pen, path);
                }
            }
        }

        private static void DrawText(Graphics g, SvgTextElement text, Single opacity)
        {
            SvgStyle st = text.Style;
            // Empty text draws nothing and allocates no font.
            if (String.IsNullOrEmpty(text.Text)) return;

            FontStyle fs = FontStyle.Regular;
            if (st.Bold) fs |= FontStyle.Bold;
            if (st.Italic) fs |= FontStyle.Italic;

            FontFamily family = null;
            Font font = null;
            try
            {
                // 字体：优先使用指定族名，若无法创建则回退到 Microsoft YaHei。
                try
                {
                    // The FontFamily constructor throws for an unknown family name. If the
                    // fallback also fails, the outer catch skips the text.
                    family = new FontFamily(st.FontFamily);
                }
                catch
                {
                    family = new FontFamily("Microsoft YaHei");
                }
                // GraphicsUnit.Pixel puts the font size in the same user units as the coordinates
                // under the current transform.
                font = new Font(family, st.FontSize, fs, GraphicsUnit.Pixel);
                // Converts design units to user units. For example, a cell ascent of 1800 on a
                // 2000 em at size 20 gives 18.
                Single ascent = st.FontSize * family.GetCellAscent(fs) / family.GetEmHeight(fs);
                Single descent = st.FontSize * family.GetCellDescent(fs) / family.GetEmHeight(fs);

                // 根据对齐方式计算起始绘制坐标（SVG 的 x/y 是基线位置）
                Single drawX = text.X;
                // SVG y is the baseline, but DrawString takes the top-left corner, so the origin
                // is moved up by the ascent.
                Single drawY = text.Y - ascent;
                Single textWidth;
                // A start anchor (Near) skips measuring. For a width of 60 at x = 100, middle
                // draws from 70 and end from 40.
                if (st.TextAnchor != StringAlignment.Near)
                {
                    textWidth = MeasureTextWidth(g, text.Text, font);
                    if (st.TextAnchor == StringAlignment.Center)
                        drawX -= (textWidth / 2f);
                    else
                        drawX -= textWidth;
                }

                // 填充：使用 GenericTypographic + NoClip 绘制文本
                if (!st.Fill.IsNone)
                {
                    // The gradient box for text is a font-size square at the draw origin, not the
                    // measured text extent.
                    using (Brush brush = CreateBrush(st.Fill,
                            new RectangleF(drawX, drawY, st.FontSize, st.FontSize), opacity * st.FillOpacity))
                    {
                        if (brush != null)
                        {
                            // GenericTypographic drops the default padding, so drawing matches the
                            // width measured for anchoring. NoClip lets glyphs extend past the
                            // layout box.
                            StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
                            try
                            {
                                sf.FormatFlags |= StringFormatFlags.NoClip;
                                g.DrawString(text.Text, font, brush, drawX, drawY, sf);
                            }
                            finally { if (sf != null) sf.Dispose(); }
                        }
                    }
                }

                // 描边：通过轮廓路径绘制
                if (!st.Stroke.IsNone && st.StrokeWidth > 0f)
                {
                    // The stroke outlines a glyph path built from the same family, style, size and
                    // origin, so it lines up with the fill.
                    using (GraphicsPath tp = new GraphicsPath())
                    {
                        StringFormat sf2 = new StringFormat(StringFormat.GenericTypographic);
                        try { tp.AddString(text.Text, family, (Int32)fs, st.FontSize, new PointF(drawX, drawY), sf2); }
                        finally { if (sf2 != null) sf2.Dispose(); }
                        using (Pen pen = CreatePen(st,
                                new RectangleF(drawX, drawY, st.FontSize, st.FontSize + descent), opacity))
                        {
                            if (pen != null) g.DrawPath(pen, tp);
                        }
                    }
                }
            }
            catch { }
            finally
            {
                // Runs even after a swallowed failure, so the font and the fallback family are
                // always released.
                if (font != null) font.Dispose();
                if (family != null) family.Dispose();
            }
        }

        /// <summary>
        /// The width is in world units, like the text's x, whatever the current transform. A
        /// failure returns 0, leaving the text at its x.
        /// </summary>
        private static Single MeasureTextWidth(Graphics g, String text, Font font)
        {
            try
            {
                using (StringFormat sf = new StringFormat(StringFormat.GenericTypographic))
                {
                    // 测量宽度已是当前坐标系（与文本 x 相同）的单位
                    return g.MeasureString(text, font, new PointF(0f, 0f), sf).Width;
                }
            }
            catch { return 0f; }
        }

        private static Brush CreateBrush(SvgPaint paint, RectangleF bounds, Single opacity)
        {
            // A none paint or a non-positive opacity returns null, which every caller treats as
            // "draw nothing".
            if (paint == null || paint.IsNone) return null;
            if (opacity <= 0f) return null;
            try
            {
                // Paint types other than colour and gradient, and any exception, fall through to
                // the fallback below.
                switch (paint.Type)
                {
                    case SvgPaintType.Color:
                        return new SolidBrush(ApplyOpacity(paint.Color, opacity));
                    case SvgPaintType.Gradient:
                        return CreateGradientBrush(paint.Gradient, bounds, opacity);
                    default:
                        break;
                }
            }
            catch { }

            // The fallback uses the first gradient stop's colour if there is one, otherwise black,
            // with opacity applied in both cases.
            if (paint.Gradient != null && paint.Gradient.Stops.Count > 0)
            {
                return new SolidBrush(ApplyOpacity(paint.Gradient.Stops[0].Color, opacity));
            }
            return new SolidBrush(ApplyOpacity(Color.Black, opacity));
        }

        private static Brush CreateGradientBrush(SvgGradient g, RectangleF bounds, Single opacity)
        {
            // With zero stops the brush is black. With one stop it is a solid brush of that stop's
            // colour.
            if (g == null || g.Stops.Count == 0)
            {
                return new SolidBrush(ApplyOpacity(Color.Black, opacity));
            }
            if (g.Stops.Count == 1)
            {
                return new SolidBrush(ApplyOpacity(g.Stops[0].Color, opacity));
            }

            Int32 n = g.Stops.Count;
            Color[] colors = new Color[n];
            Single[] offs = new Single[n];
            for (Int32 i = 0; i < n; i++)
            {
                colors[i] = ApplyOpacity(g.Stops[i].Color, opacity);
                offs[i] = g.Stops[i].Offset;
            }
            // ColorBlend positions must start at 0, end at 1 and never decrease. For example,
            // offsets 0, 0.7, 0.5, 0.9 become 0, 0.7, 0.7, 1.
            if (offs[0] > 0f) offs[0] = 0f;
            if (offs[n - 1] < 1f) offs[n - 1] = 1f;
            for (Int32 i = 1; i < n; i++)
            {
                if (offs[i] < offs[i - 1]) offs[i] = offs[i - 1];
            }

            ColorBlend blend = new ColorBlend(n);
            blend.Colors = colors;
            blend.Positions = offs;

            if (!g.IsRadial)
            {
                PointF p1, p2;
                // With user-space units the coordinates are absolute. Otherwise they are fractions
                // of the shape bounds: x1 = 0.5 on bounds at x 10, width 40, gives 30.
                if (g.UserSpaceOnUse)
                {
                    p1 = new PointF(g.X1, g.Y1);
                    p2 = new PointF(g.X2, g.Y2);
                }
                else
                {
                    p1 = new PointF(bounds.X + g.X1 * bounds.Width, bounds.Y + g.Y1 * bounds.Height);
                    p2 = new PointF(bounds.X + g.X2 * bounds.Width, bounds.Y + g.Y2 * bounds.Height);
                }
                // A zero-length gradient has no direction, so it paints with the last stop's
                // colour, as SVG specifies.
                if (Math.Abs(p1.X - p2.X) < 0.0001f && Math.Abs(p1.Y - p2.Y) < 0.0001f)
                {
                    return new SolidBrush(colors[n - 1]);
                }
                // The two end colours are replaced by the full blend on the next line.
                LinearGradientBrush lb = new LinearGradientBrush(p1, p2, colors[0], colors[n - 1]);
                lb.InterpolationColors = blend;
                if (g.Transform != null)
                {
                    // Append applies the gradient transform after the endpoints have been placed.
                    lb.MultiplyTransform(g.Transform, MatrixOrder.Append);
                }
                return lb;
            }
            else
            {
                Single cx, cy, r;
                Single fx = 0f, fy = 0f;
                if (g.UserSpaceOnUse)
                {
                    cx = g.Cx; cy = g.Cy; r = g.R;
                    if (g.HasFocus && r > 0f)
                    {
                        // The focus is stored as an offset from the centre, measured in radii.
                        fx = (g.Fx - g.Cx) / r;
                        fy = (g.Fy - g.Cy) / r;
                    }
                }
                else
                {
                    cx = bounds.X + g.Cx * bounds.Width;
                    cy = bounds.Y + g.Cy * bounds.Height;
                    // In bounding-box units the radius uses the mean of width and height, so the
                    // gradient stays circular. For example, r 0.5 on 40x20 bounds gives 15.
                    r = g.R * (bounds.Width + bounds.Height) / 2f;
                    if (g.HasFocus && g.R > 0f)
                    {
                        // Each axis scales by its share of that mean. On 40x20 bounds the x factor
                        // is 40 / 60 * 2 ≈ 1.33.
                        fx = ((g.Fx - g.Cx) / g.R) * (bounds.Width / (bounds.Width + bounds.Height) * 2f);
                        fy = ((g.Fy - g.Cy) / g.R) * (bounds.Height / (bounds.Width + bounds.Height) * 2f);
                    }
                }
                // A zero or negative radius paints with the last stop's colour.
                if (r <= 0f) return new SolidBrush(colors[n - 1]);

                using (GraphicsPath gp = new GraphicsPath())
                {
                    gp.AddEllipse(cx - r, cy - r, r * 2f, r * 2f);
                    PathGradientBrush pb = new PathGradientBrush(gp);
                    // Blend position 0 is the rim and 1 the centre, the reverse of SVG offsets, so
                    // the stops are reversed and each offset becomes 1 - offset.
                    Array.Reverse(colors);
                    Array.Reverse(offs);
                    for (Int32 i = 0; i < n; i++) offs[i] = 1f - offs[i];
                    // After the reversal, colors[n - 1] holds SVG's first stop, the centre, and
                    // colors[0] holds the last stop, the rim.
                    pb.CenterColor = colors[n - 1];
                    pb.SurroundColors = new Color[] { colors[0] };
                    pb.InterpolationColors = blend;
                    if (g.HasFocus)
                    {
                        // The focus moves the centre point. It is clamped to -1..1 of the radius on
                        // each axis.
                        pb.CenterPoint = new PointF(cx + ClampF(fx, -1f, 1f) * r, cy + ClampF(fy, -1f, 1f) * r);
                    }
                    if (g.Transform != null)
                    {
                        pb.MultiplyTransform(g.Transform, MatrixOrder.Append);
                    }
                    return pb;
                }
            }
        }

        private static Single ClampF(Single v, Single min, Single max)
        {
            if (v < min) return min;
            if (v > max) return max;
            return v;
        }

        private static Pen CreatePen(SvgStyle st, RectangleF bounds, Single opacity)
        {
            // Stroke alpha is the inherited opacity times stroke-opacity. A null brush means no
            // stroke.
            Brush sb = CreateBrush(st.Stroke, bounds, opacity * st.StrokeOpacity);
            if (sb == null) return null;
            Pen pen = null;
            try
            {
                Single w = st.StrokeWidth;
                if (w <= 0f) w = 0.0001f;
                pen = new Pen(sb, w);

                // SVG butt and any unknown cap fall back to Flat.
                switch (st.Cap)
                {
                    case SvgLineCap.Round:
                        pen.StartCap = LineCap.Round; pen.EndCap = LineCap.Round; break;
                    case SvgLineCap.Square:
                        pen.StartCap = LineCap.Square; pen.EndCap = LineCap.Square; break;
                    default:
                        pen.StartCap = LineCap.Flat; pen.EndCap = LineCap.Flat; break;
                }
                switch (st.Join)
                {
                    case SvgLineJoin.Round:
                        pen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round; break;
                    case SvgLineJoin.Bevel:
                        pen.LineJoin = System.Drawing.Drawing2D.LineJoin.Bevel; break;
                    default:
                        // Miter is the default join, and only this case uses the SVG miter limit.
                        pen.LineJoin = System.Drawing.Drawing2D.LineJoin.Miter;
                        pen.MiterLimit = st.MiterLimit; break;
                }
                if (st.DashArray != null && st.DashArray.Length > 0)
                {
                    pen.DashStyle = DashStyle.Custom;
                    // GDI+ scales dash lengths by the pen width, so they are divided by it to keep
                    // SVG user units: 4,2 at width 2 is set as 2,1.
                    Single[] dash = new Single[st.DashArray.Length];
                    for (Int32 i = 0; i < dash.Length; i++) dash[i] = st.DashArray[i] / w;
                    pen.DashPattern = dash;
                    pen.DashOffset = st.DashOffset;
                }
            }
            catch
            {
                // Any failure while configuring the pen disposes it and returns null, so the
                // stroke is skipped.
                if (pen != null) { pen.Dispose(); pen = null; }
            }
            finally
            {
                // The stroke brush is disposed on every path, whether or not a pen was returned.
                sb.Dispose();
            }
            return pen;
        }

        private static Color ApplyOpacity(Color color, Single opacity)
        {
            // Scales the existing alpha. An A of 200 at 0.5 becomes 100; opacity of 1 or more
            // keeps the colour unchanged, and 0 or less gives Transparent.
            if (opacity >= 1f) return color;
            if (opacity <= 0f) return Color.Transparent;
            Int32 a = (Int32)Math.Round(color.A * opacity);
            if (a < 0) a = 0;
            if (a > 255) a = 255;
            return Color.FromArgb(a, color.R, color.G, color.B);
        }
    }
}
