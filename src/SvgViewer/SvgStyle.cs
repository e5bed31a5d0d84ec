/*
 * Defines the in-memory model that SVG parsing produces and rendering consumes: paints, gradients,
 * clip paths, a per-element style, the element tree and the document. Elements form a tree under
 * SvgDocument.Root, and each carries its own SvgStyle, an optional transform and a clip-path id.
 * Gradients, clips, definitions and class rules live in document dictionaries keyed by id or class
 * name. Apart from sorting stops, cloning styles and computing the content box, the types only
 * hold data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace SvgViewer
{
    // ============================================================
    // Paint (color / gradient)
    // ============================================================
    public sealed class SvgPaint
    {
        /// <summary>
        /// Type decides which of Color or Gradient is meaningful; the other field stays at its
        /// default.
        /// </summary>
        public SvgPaintType Type;
        public Color Color;
        public SvgGradient Gradient;

        public SvgPaint() { Type = SvgPaintType.None; }
        public SvgPaint(Color color) { Type = SvgPaintType.Color; Color = color; }
        public SvgPaint(SvgGradient gradient) { Type = SvgPaintType.Gradient; Gradient = gradient; }

        /// <summary>
        /// Black and None are single shared instances, so changing a field on one changes it for
        /// every style that refers to it.
        /// </summary>
        private static readonly SvgPaint _black = new SvgPaint(Color.Black);
        public static SvgPaint Black => _black;

        private static readonly SvgPaint _none = new SvgPaint();
        public static SvgPaint None => _none;

        public bool IsNone => Type == SvgPaintType.None;
    }

    // ============================================================
    // Gradient / ClipPath
    // ============================================================
    public sealed class SvgGradientStop
    {
        public float Offset; // 0..1
        public Color Color;
    }

    public sealed class SvgGradient
    {
        public bool IsRadial;
        public bool UserSpaceOnUse;                 // gradientUnits="userSpaceOnUse"
        /// <summary>
        /// By default a linear gradient runs from the left edge to the right edge, and a radial one
        /// is centred with a radius of half the box. These values are in bounding-box units unless
        /// UserSpaceOnUse is set.
        /// </summary>
        public float X1 = 0, Y1 = 0, X2 = 1, Y2 = 0; // linear
        public float Cx = 0.5f, Cy = 0.5f, R = 0.5f; // radial
        public float Fx = 0.5f, Fy = 0.5f;
        public bool HasFocus;
        public readonly List<SvgGradientStop> Stops = new List<SvgGradientStop>();
        public Matrix Transform;         // gradientTransform
        public string Href;              // attribute-inherit reference

        public void SortStops()
        {
            // OrderBy is stable (List.Sort is not), so stops with equal offsets keep their order.
            List<SvgGradientStop> sorted = Stops.OrderBy(s => s.Offset).ToList();
            Stops.Clear();
            Stops.AddRange(sorted);
        }
    }

    public sealed class SvgClip
    {
        public GraphicsPath Path;
        public Matrix Transform;
    }

    // ============================================================
    // Style (one per element)
    // ============================================================
    public sealed class SvgStyle
    {
        public SvgPaint Fill = SvgPaint.Black;
        public SvgPaint Stroke = SvgPaint.None;
        public float StrokeWidth = 1f;
        public float FillOpacity = 1f;
        public float StrokeOpacity = 1f;
        public float Opacity = 1f;
        public FillMode FillRule = FillMode.Winding;
        public SvgLineCap Cap = SvgLineCap.Butt;
        public SvgLineJoin Join = SvgLineJoin.Miter;
        public float MiterLimit = 4f;
        public float[] DashArray;
        public float DashOffset;
        public float FontSize = 16f;
        public string FontFamily = "Microsoft YaHei";
        public bool Bold;
        public bool Italic;
        public StringAlignment TextAnchor = StringAlignment.Near;
        public bool Display = true;
        public bool Visible = true;
        public bool FillSet;
        public bool StrokeSet;
        public bool StrokeWidthSet;
        public Color CurrentColor = Color.Black;

        public SvgStyle Clone()
        {
            // MemberwiseClone copies fields shallowly, so Fill, Stroke and DashArray still refer
            // to the same objects after cloning. A derived style must replace them rather than
            // edit them in place.
            return (SvgStyle)MemberwiseClone();
        }
    }

    // ============================================================
    // Scene graph nodes
    // ============================================================
    public abstract class SvgElement
    {
        public string Id;
        public SvgStyle Style;
        public Matrix Transform;
        public string ClipPathId;
        /// <summary>
        /// An element with no style counts as visible; otherwise Display and Visible must both be
        /// true.
        /// </summary>
        public bool IsVisible => Style == null || (Style.Display && Style.Visible);
    }

    public sealed class SvgShape : SvgElement
    {
        public GraphicsPath Path;
    }

    public sealed class SvgTextElement : SvgElement
    {
        public string Text;
        public float X;
        public float Y;
    }

    public sealed class SvgGroup : SvgElement
    {
        public readonly List<SvgElement> Children = new List<SvgElement>();
    }

    // ============================================================
    // Document
    // ============================================================
    public sealed class SvgDocument
    {
        public string SourcePath;
        public bool HasViewBox;
        public RectangleF ViewBox;          // x,y,w,h
        public float Width = 300f;
        public float Height = 150f;
        public RectangleF ContentBox
        {
            get
            {
                // A viewBox wins only when both its sides are positive. Otherwise Width and Height
                // are used from the origin, each replaced by 300 or 150 when not positive. For
                // example, viewBox 0 0 24 24 with width 48 gives 24 x 24.
                if (HasViewBox && ViewBox.Width > 0f && ViewBox.Height > 0f) return ViewBox;
                return new RectangleF(0, 0, Width > 0 ? Width : 300f, Height > 0 ? Height : 150f);
            }
        }
        public SvgGroup Root;
        public readonly Dictionary<string, SvgElement> Defs = new Dictionary<string, SvgElement>();
        public readonly Dictionary<string, SvgGradient> Gradients = new Dictionary<string, SvgGradient>();
        public readonly Dictionary<string, SvgClip> Clips = new Dictionary<string, SvgClip>();
        public readonly Dictionary<string, List<KeyValuePair<string, string>>> ClassRules = new Dictionary<string, List<KeyValuePair<string, string>>>();
        /// <summary>
        /// Number of parsed elements; SvgRenderer treats zero as nothing to draw.
        /// </summary>
        public int ElementCount;
    }
}
