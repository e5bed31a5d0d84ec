using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace SvgViewer
{
    // ═══════════════════════════════════════════════════════════════════
    //  SVG shape/path rasteriser — GDI+ GraphicsPath
    //
    //  SvgPathParser  : parses the SVG 'd' path-data grammar and
    //                   appends primitives to a GraphicsPath.
    //
    //  Additional shape helpers (AddRoundRect, AddEllipse, AddArc,
    //  AddPoints) are also exposed here.
    // ═══════════════════════════════════════════════════════════════════

    internal static class SvgPathParser
    {
        // ── Entry point ───────────────────────────────────────────────

        /// <summary>
        /// Parses an SVG path 'd' string and returns a new GraphicsPath.
        /// </summary>
        public static GraphicsPath Parse(string d, FillMode fillMode)
        {
            var gp = new GraphicsPath();
            gp.FillMode = fillMode;
            if (string.IsNullOrEmpty(d)) return gp;

            var st = new PathState();
            int i = 0, n = d.Length;
            char cmd = ' ';

            while (i < n)
            {
                char c = d[i];

                // ── Skip delimiters ─────────────────────────────────
                if (c == ',' || char.IsWhiteSpace(c)) { i++; continue; }

                // ── Command character ───────────────────────────────
                if (IsCommand(c))
                {
                    cmd = c;
                    i++;

                    // Z closes the figure and takes no coordinates.
                    if (c == 'Z' || c == 'z')
                    {
                        if (st.FigureOpen)
                        {
                            // After closing, the current point returns to the subpath start, so
                            // relative commands that follow are measured from there.
                            gp.CloseFigure();
                            st.Cx = st.Sx;
                            st.Cy = st.Sy;
                        }
                        st.HasPrevCubic = false;
                        st.HasPrevQuad  = false;
                        // Coordinates that follow a Z without a new command letter are not drawn.
                        // With cmd at ' ', the loop skips them character by character.
                        cmd = ' ';          // consumed; force command re-read
                    }
                    continue;
                }

                // ── Number sequence ─────────────────────────────────
                int nArgs = ArgCount(cmd);
                // This is reached when no command is active: at the start of the string, or after
                // Z reset cmd to ' '. Stray characters are then skipped one at a time until a
                // command letter appears.
                if (nArgs <= 0) { i++; continue; }

                int savedI = i;
                float[] args = ReadNumbers(d, ref i, nArgs);
                // A short or malformed number run ends the whole parse here. Segments already
                // added stay in the path, and everything after the bad run is ignored.
                if (args == null) { i = savedI; break; }

                Execute(gp, st, cmd, args);

                // Implicit command repetition: M→L, m→l for subsequent pairs.
                if (cmd == 'M') cmd = 'L';
                else if (cmd == 'm') cmd = 'l';
            }

            return gp;
        }

        // ── Shape helpers ─────────────────────────────────────────────

        /// <summary>
        /// Appends a closed rounded rectangle to <paramref name="path"/>.
        /// Rx and Ry may differ; either may be zero (plain rectangle).
        /// </summary>
        public static void AddRoundRect(
            GraphicsPath path,
            float x, float y, float w, float h,
            float rx, float ry)
        {
            // Treat unspecified radii as equal; clamp to half-extents.
            if (rx <= 0 && ry <= 0) { path.AddRectangle(new RectangleF(x, y, w, h)); return; }
            // When only one radius is positive, it is used for both.
            if (rx > 0 && ry <= 0) ry = rx;
            if (ry > 0 && rx <= 0) rx = ry;
            // Radii are clamped to half the side length. For example, w = 10 with rx = 8 gives rx
            // = 5, so the opposite corners meet with no straight edge between them.
            rx = Math.Min(rx, w / 2f);
            ry = Math.Min(ry, h / 2f);

            // Reached when w or h is zero or negative: the clamp leaves a non-positive radius.
            if (rx <= 0 || ry <= 0) { path.AddRectangle(new RectangleF(x, y, w, h)); return; }

            // This is 4/3·(√2 − 1), the control-arm length for a quarter circle of radius 1 drawn
            // as one cubic.
            const float k = 0.5523f; // cubic Bézier 4-arc approximation factor

            path.StartFigure();
            // Top edge + top-right corner
            path.AddLine(x + rx, y, x + w - rx, y);
            path.AddBezier(x + w - rx, y,       x + w - rx + rx*k, y,
                           x + w,      y + ry - ry*k, x + w,      y + ry);
            // Right edge + bottom-right corner
            path.AddLine(x + w, y + ry, x + w, y + h - ry);
            path.AddBezier(x + w,      y + h - ry,
                           x + w,      y + h - ry + ry*k,
                           x + w - rx + rx*k, y + h,
                           x + w - rx, y + h);
            // Bottom edge + bottom-left corner
            path.AddLine(x + w - rx, y + h, x + rx, y + h);
            path.AddBezier(x + rx,        y + h,
                           x + rx - rx*k, y + h,
                           x,             y + h - ry + ry*k,
                           x,             y + h - ry);
            // Left edge + top-left corner
            path.AddLine(x, y + h - ry, x, y + ry);
            path.AddBezier(x,            y + ry,
                           x,            y + ry - ry*k,
                           x + rx - rx*k, y,
                           x + rx,        y);
            path.CloseFigure();
        }

        /// <summary>
        /// Appends a closed ellipse (circle when rx == ry) to <paramref name="path"/>.
        /// </summary>
        public static void AddEllipse(
            GraphicsPath path, float cx, float cy, float rx, float ry)
        {
            // A zero or negative radius adds nothing to the path.
            if (rx <= 0 || ry <= 0) return;
            const float k = 0.5523f;
            float lx = cx - rx, ty = cy - ry;
            float w  = rx * 2f, h  = ry * 2f;

            path.StartFigure();
            // 4 cubic Bézier arcs (top → right → bottom → left → top)
            path.AddBezier(cx,    ty,    cx+rx*k, ty,    lx+w,  cy-ry*k, lx+w,  cy    );
            path.AddBezier(lx+w,  cy,    lx+w,   cy+ry*k, cx+rx*k, ty+h, cx,   ty+h  );
            path.AddBezier(cx,    ty+h, cx-rx*k, ty+h,  lx,    cy+ry*k, lx,    cy    );
            path.AddBezier(lx,    cy,    lx,     cy-ry*k, cx-rx*k, ty,    cx,    ty   );
            path.CloseFigure();
        }

        /// <summary>
        /// Approximates an SVG arc segment ('A' command) with cubic
        /// Bézier curves and appends them to <paramref name="path"/>.
        /// Uses SVG 1.1 §F.6 endpoint→centre parameterisation with
        /// up to ceil(|Δθ|/90°) arcs.
        /// </summary>
        public static void AddArc(
            GraphicsPath path,
            float x1, float y1,   // start
            float rx, float ry,   // radii
            float angleDeg,       // x-axis rotation
            bool  largeArc,
            bool  sweep,
            float x2, float y2)   // end
        {
            // A zero radius degrades the arc to a straight line. Negative radii are used by
            // magnitude (see rxAbs).
            if (rx == 0 || ry == 0) { path.AddLine(x1, y1, x2, y2); return; }
            // Coincident endpoints draw nothing, not even a full ellipse.
            if (x1 == x2 && y1 == y2) return;

            double phi    = angleDeg * Math.PI / 180.0;
            double cosPhi = Math.Cos(phi), sinPhi = Math.Sin(phi);

            // Step 1: compute (x1', y1') in the rotated frame (SVG §F.6.5.1)
            double dx2 = (x1 - x2) / 2.0, dy2 = (y1 - y2) / 2.0;
            double x1p   =  cosPhi * dx2 + sinPhi * dy2;
            double y1p   = -sinPhi * dx2 + cosPhi * dy2;
            double rxAbs = Math.Abs(rx), ryAbs = Math.Abs(ry);

            // Scale up radii if endpoints are too far apart
            double lambda = (x1p * x1p) / (rxAbs * rxAbs)
                          + (y1p * y1p) / (ryAbs * ryAbs);
            // If no ellipse with the given radii reaches both endpoints, the radii are scaled by
            // √λ. For example, λ = 4 doubles both radii, which makes the chord exactly a diameter.
            if (lambda > 1.0) { double sq = Math.Sqrt(lambda); rxAbs *= sq; ryAbs *= sq; }

            // Step 2: compute centre (cx, cy)
            double rx2  = rxAbs*rxAbs, ry2 = ryAbs*ryAbs;
            double x1p2 = x1p*x1p,    y1p2 = y1p*y1p;
            double num  = rx2*ry2 - rx2*y1p2 - ry2*x1p2;
            double den  = rx2*y1p2 + ry2*x1p2;
            // A zero denominator means the centre sits at the chord midpoint. Max(0, …) keeps
            // rounding error after the radius scaling from turning the square root into NaN.
            double sq2  = den == 0 ? 0.0 : Math.Sqrt(Math.Max(0, num / den));
            // Of the two ellipses through both endpoints, this sign picks the centre that matches
            // the large-arc and sweep flags.
            if (largeArc == sweep) sq2 = -sq2;

            double cxp =  sq2 * (rxAbs * y1p / ryAbs);
            double cyp = -sq2 * (ryAbs * x1p / rxAbs);
            double cx  = cosPhi * cxp - sinPhi * cyp + (x1 + x2) / 2.0;
            double cy  = sinPhi * cxp + cosPhi * cyp + (y1 + y2) / 2.0;

            // Step 3: start angle θ₁ and sweep angle Δθ
            double u1 = (x1p - cxp) / rxAbs, v1 = (y1p - cyp) / ryAbs;
            // In the rotated, midpoint-centred frame the end point is the mirror of the start,
            // (−x1', −y1').
            double u2 = (-x1p - cxp) / rxAbs, v2 = (-y1p - cyp) / ryAbs;
            double theta1 = Angle(1, 0, u1, v1);
            double dTheta = Angle(u1, v1, u2, v2);

            // Angle() returns a value in (−π, π]. This adjusts it so the arc runs clockwise or
            // counter-clockwise as the sweep flag requests. For example, −90° with sweep set
            // becomes +270°.
            if (!sweep && dTheta > 0) dTheta -= 2 * Math.PI;
            else if (sweep && dTheta < 0) dTheta += 2 * Math.PI;

            // Step 4: split into ≤90° arcs, compute Bézier control points
            int    nArcs   = (int)Math.Ceiling(Math.Abs(dTheta) / (Math.PI / 2));
            if (nArcs < 1) nArcs = 1;
            double deltaTh = dTheta / nArcs;
            // For a 90° piece, α = 4/3·tan(22.5°) ≈ 0.5523, the same factor used as k in
            // AddRoundRect and AddEllipse.
            double alpha   = (4.0 / 3.0) * Math.Tan(deltaTh / 4.0);

            double th = theta1;
            // The first segment starts at the exact given start point rather than a recomputed
            // one, so it joins the previous segment without a rounding gap.
            float  px = x1, py = y1;

            for (int k = 1; k <= nArcs; k++)
            {
                // Each end angle is computed from θ₁ rather than accumulated, so rounding does not
                // drift over many pieces.
                double th2  = theta1 + deltaTh * k;
                double cosT1 = Math.Cos(th),  sinT1 = Math.Sin(th);
                double cosT2 = Math.Cos(th2), sinT2 = Math.Sin(th2);

                // End point of this segment on the rotated ellipse
                double e2x   = cx + rxAbs * cosT2 * cosPhi - ryAbs * sinT2 * sinPhi;
                double e2y   = cy + rxAbs * cosT2 * sinPhi + ryAbs * sinT2 * cosPhi;

                // First control point:  P1 + α·E'(θ1)
                double c1x = -rxAbs * sinT1 * cosPhi - ryAbs * cosT1 * sinPhi;
                double c1y = -rxAbs * sinT1 * sinPhi + ryAbs * cosT1 * cosPhi;

                // Second control point: P2 − α·E'(θ2)
                double c2x = -rxAbs * sinT2 * cosPhi - ryAbs * cosT2 * sinPhi;
                double c2y = -rxAbs * sinT2 * sinPhi + ryAbs * cosT2 * cosPhi;

                float bx1 = (float)(px   + alpha * c1x);
                float by1 = (float)(py   + alpha * c1y);
                float bx2 = (float)(e2x  - alpha * c2x);
                float by2 = (float)(e2y  - alpha * c2y);
                float ex  = (float)e2x;
                float ey  = (float)e2y;

                path.AddBezier(px, py, bx1, by1, bx2, by2, ex, ey);
                px = ex; py = ey; th = th2;
            }
        }

        /// <summary>
        /// Adds a polyline or polygon to <paramref name="path"/>.
        /// When <paramref name="close"/> is true the figure is closed.
        /// </summary>
        public static void AddPoints(
            GraphicsPath path, List<float> pts, bool close)
        {
            // A trailing odd value is ignored. For example, 5 values give 2 points. Fewer than 2
            // points adds nothing.
            int n = pts.Count / 2;
            if (n < 2) return;
            var arr = new PointF[n];
            for (int k = 0; k < n; k++)
                arr[k] = new PointF(pts[k * 2], pts[k * 2 + 1]);

            path.StartFigure();
            path.AddLines(arr);
            if (close) path.CloseFigure();
        }

        // ═══════════════════════════════════════════════════════════════
        //  Path execution
        // ═══════════════════════════════════════════════════════════════

        private static void Execute(
            GraphicsPath path, PathState st, char cmd, float[] a)
        {
            bool rel = char.IsLower(cmd);
            float nx, ny, x1, y1, x2, y2;

            switch (char.ToUpperInvariant(cmd))
            {
                case 'M':  // MoveTo
                    nx = a[0]; ny = a[1];
                    if (rel) { nx += st.Cx; ny += st.Cy; }
                    // Starting a new figure keeps a second subpath from being joined to the first
                    // by a line.
                    if (st.FigureOpen) path.StartFigure();
                    st.FigureOpen   = true;
                    st.Cx = st.Sx = nx;
                    st.Cy = st.Sy = ny;
                    st.HasPrevCubic = st.HasPrevQuad = false;
                    break;

                case 'L':  // LineTo
                    nx = a[0]; ny = a[1];
                    if (rel) { nx += st.Cx; ny += st.Cy; }
                    EnsureFigure(path, st);
                    path.AddLine(st.Cx, st.Cy, nx, ny);
                    st.Cx = nx; st.Cy = ny;
                    st.HasPrevCubic = st.HasPrevQuad = false;
                    break;

                case 'H':  // horizontal LineTo
                    nx = rel ? st.Cx + a[0] : a[0];
                    EnsureFigure(path, st);
                    path.AddLine(st.Cx, st.Cy, nx, st.Cy);
                    st.Cx = nx;
                    st.HasPrevCubic = st.HasPrevQuad = false;
                    break;

                case 'V':  // vertical LineTo
                    ny = rel ? st.Cy + a[0] : a[0];
                    EnsureFigure(path, st);
                    path.AddLine(st.Cx, st.Cy, st.Cx, ny);
                    st.Cy = ny;
                    st.HasPrevCubic = st.HasPrevQuad = false;
                    break;

                case 'C':  // CubicBezier
                    x1 = a[0]; y1 = a[1]; x2 = a[2]; y2 = a[3];
                    nx = a[4]; ny = a[5];
                    if (rel) { x1 += st.Cx; y1 += st.Cy;
                               x2 += st.Cx; y2 += st.Cy;
                               nx += st.Cx; ny += st.Cy; }
                    EnsureFigure(path, st);
                    path.AddBezier(st.Cx, st.Cy, x1, y1, x2, y2, nx, ny);
                    st.Px = x2; st.Py = y2;
                    st.HasPrevCubic = true; st.HasPrevQuad = false;
                    st.Cx = nx; st.Cy = ny;
                    break;

                case 'S':  // Smooth cubic: first CP = reflection of previous x2y2
                    x2 = a[0]; y2 = a[1]; nx = a[2]; ny = a[3];
                    if (rel) { x2 += st.Cx; y2 += st.Cy;
                               nx += st.Cx; ny += st.Cy; }
                    // The first control point mirrors the previous cubic's second control point
                    // through the current point. For example, current (10,10) and previous control
                    // (8,6) give (12,14). With no preceding C or S, the control point collapses
                    // onto the current point.
                    if (st.HasPrevCubic) { x1 = 2*st.Cx - st.Px; y1 = 2*st.Cy - st.Py; }
                    else { x1 = st.Cx; y1 = st.Cy; }
                    EnsureFigure(path, st);
                    path.AddBezier(st.Cx, st.Cy, x1, y1, x2, y2, nx, ny);
                    st.Px = x2; st.Py = y2;
                    st.HasPrevCubic = true; st.HasPrevQuad = false;
                    st.Cx = nx; st.Cy = ny;
                    break;

                case 'Q':  // QuadraticBezier → convert to CubicBezier
                    x1 = a[0]; y1 = a[1]; nx = a[2]; ny = a[3];
                    if (rel) { x1 += st.Cx; y1 += st.Cy;
                               nx += st.Cx; ny += st.Cy; }
                    EnsureFigure(path, st);
                    AddQuad(path, st.Cx, st.Cy, x1, y1, nx, ny);
                    // The quadratic control point is stored, not the cubic points made by AddQuad,
                    // so a following T reflects the right point.
                    st.Px = x1; st.Py = y1;
                    st.HasPrevQuad = true; st.HasPrevCubic = false;
                    st.Cx = nx; st.Cy = ny;
                    break;

                case 'T':  // Smooth quadratic
                    nx = a[0]; ny = a[1];
                    if (rel) { nx += st.Cx; ny += st.Cy; }
                    if (st.HasPrevQuad) { x1 = 2*st.Cx - st.Px; y1 = 2*st.Cy - st.Py; }
                    else { x1 = st.Cx; y1 = st.Cy; }
                    EnsureFigure(path, st);
                    AddQuad(path, st.Cx, st.Cy, x1, y1, nx, ny);
                    st.Px = x1; st.Py = y1;
                    st.HasPrevQuad = true; st.HasPrevCubic = false;
                    st.Cx = nx; st.Cy = ny;
                    break;

                case 'A':  // Arc
                {
                    float rx2 = a[0], ry2 = a[1], rot = a[2];
                    // Flags count as set when their magnitude exceeds 0.5. For example, 1 is set
                    // and 0 is not.
                    bool  la  = (Math.Abs(a[3]) > 0.5f);
                    bool  sw  = (Math.Abs(a[4]) > 0.5f);
                    nx = a[5]; ny = a[6];
                    if (rel) { nx += st.Cx; ny += st.Cy; }
                    EnsureFigure(path, st);
                    AddArc(path, st.Cx, st.Cy, rx2, ry2, rot, la, sw, nx, ny);
                    st.Cx = nx; st.Cy = ny;
                    st.HasPrevCubic = st.HasPrevQuad = false;
                    break;
                }

                // Unsupported commands — no-op
                case 'B': case 'N': case 'O': case 'P':
                case 'R': case 'U':
                    break;
            }
        }

        // ═══════════════════════════════════════════════════════════════
        //  Utility helpers
        // ═══════════════════════════════════════════════════════════════

        /// <summary>Opens a new figure at (Cx,Cy) if none is currently open.</summary>
        private static void EnsureFigure(GraphicsPath path, PathState st)
        {
            // A path that starts with a drawing command instead of M begins at the current point,
            // which is (0,0) on a fresh PathState.
            if (!st.FigureOpen)
            {
                path.StartFigure();
                st.FigureOpen = true;
                st.Sx = st.Cx; st.Sy = st.Cy;
            }
        }

        /// <summary>
        /// Converts a quadratic Bézier (x0,y0)→(qx,qy)→(x,y) to
        /// equivalent cubic control points and appends via AddBezier.
        /// CP1 = P0 + 2/3·(Q−P0), CP2 = P + 2/3·(Q−P)
        /// </summary>
        private static void AddQuad(
            GraphicsPath path,
            float x0, float y0,
            float qx, float qy,
            float x,  float y)
        {
            // Example: P0 = (0,0), Q = (3,3), P = (6,0) gives CP1 = (2,2) and CP2 = (4,2).
            const float t = 2f / 3f;
            float cx1 = x0 + t * (qx - x0), cy1 = y0 + t * (qy - y0);
            float cx2 = x  + t * (qx - x),  cy2 = y  + t * (qy - y);
            path.AddBezier(x0, y0, cx1, cy1, cx2, cy2, x, y);
        }

        /// <summary>Angle between vectors (ux,uy) and (vx,vy), signed per SVG conventions.</summary>
        private static double Angle(double ux, double uy, double vx, double vy)
        {
            double dot  = ux * vx + uy * vy;
            double len  = Math.Sqrt(ux*ux + uy*uy) * Math.Sqrt(vx*vx + vy*vy);
            // A zero-length vector gives angle 0 rather than dividing by zero.
            if (len == 0) return 0;
            // Clamping keeps rounding just past ±1 from making Acos return NaN.
            double c    = Math.Acos(Math.Max(-1.0, Math.Min(1.0, dot / len)));
            // The sign of the 2-D cross product gives the direction: negative means clockwise from
            // u to v.
            return (ux*vy - uy*vx < 0) ? -c : c;
        }

        // ── Command classification ─────────────────────────────────

        private static bool IsCommand(char c)
        {
            switch (c)
            {
                case 'M': case 'm': case 'Z': case 'z':
                case 'L': case 'l': case 'H': case 'h': case 'V': case 'v':
                case 'C': case 'c': case 'S': case 's':
                case 'Q': case 'q': case 'T': case 't':
                case 'A': case 'a':
                    return true;
                default: return false;
            }
        }

        /// <summary>
        /// Returns the number of float arguments consumed by each command
        /// type, used by <see cref="ReadNumbers"/> to pull exactly the
        /// right number of values before calling <see cref="Execute"/>.
        /// </summary>
        private static int ArgCount(char cmd)
        {
            switch (char.ToUpperInvariant(cmd))
            {
                case 'M': case 'L': case 'T':         return 2;
                case 'H': case 'V':                   return 1;
                case 'Q': case 'S':                   return 4;
                case 'C':                             return 6;
                case 'A':                             return 7;
                default:                              return 0;
            }
        }

        // ── Number reader ──────────────────────────────────────────

        /// <summary>
        /// Reads exactly <paramref name="count"/> comma/whitespace-delimited
        /// float values from <paramref name="s"/> starting at index
        /// <paramref name="i"/>.  Advances <paramref name="i"/> past the last
        /// consumed character.  Returns null if fewer than
        /// <paramref name="count"/> values are available.
        /// </summary>
        private static float[] ReadNumbers(string s, ref int i, int count)
        {
            var args    = new float[count];
            int got     = 0;
            int len     = s.Length;

            while (i < len && got < count)
            {
                char ch = s[i];
                if (ch == ',' || char.IsWhiteSpace(ch)) { i++; continue; }

                // Sign prefix
                int start = i;
                // A sign always begins a new number, so "10-5" reads as 10 and −5.
                if (ch == '+' || ch == '-') i++;

                bool seenDigit = false;

                // Integer or leading-dot mantissa
                while (i < len && char.IsDigit(s[i])) { i++; seenDigit = true; }

                // Decimal part: '.' [digit*]
                if (i < len && s[i] == '.')
                {
                    // A second '.' ends the number, so "0.5.5" reads as 0.5 and .5.
                    i++;
                    while (i < len && char.IsDigit(s[i])) { i++; seenDigit = true; }
                }

                // Must have at least one digit before exponent
                if (!seenDigit) break;

                // Exponent: [eE] [+-] digit+
                if (i < len && (s[i] == 'e' || s[i] == 'E'))
                {
                    int exp = i + 1;
                    if (exp < len && (s[exp] == '+' || s[exp] == '-')) exp++;
                    // The exponent is consumed only when digits follow. In "2e", the 'e' is left
                    // unread, and the next pass stops on it without a digit.
                    if (exp < len && char.IsDigit(s[exp]))
                    {
                        i = exp;
                        while (i < len && char.IsDigit(s[i])) i++;
                    }
                }

                string token = s.Substring(start, i - start);
                float  val;
                // The invariant culture keeps '.' as the decimal point whatever the machine's
                // locale.
                if (float.TryParse(token,
                    System.Globalization.NumberStyles.Float,
                    CultureInfo.InvariantCulture, out val))
                {
                    args[got++] = val;
                }
                else break;
            }

            // On a partial read, i has already moved forward. Parse restores it before stopping.
            return (got < count) ? null : args;
        }

        // ── PathState (mutable cursor) ─────────────────────────────

        private sealed class PathState
        {
            /// <summary>
            /// One instance serves all commands of a single Parse call. Px/Py are valid only while
            /// the matching HasPrev flag is set.
            /// </summary>
            public float Cx, Cy;   // current point
            public float Sx, Sy;   // subpath start (for Z)
            public float Px, Py;   // control point from last C/Q (for S/T)
            public bool  HasPrevCubic, HasPrevQuad;
            public bool  FigureOpen;
        }
    }
}
