/*
 * Enumerations for how an SVG shape is painted and how its stroke ends and corners are drawn.
 */
namespace SvgViewer
{
    public enum SvgPaintType
    {
        None,
        Color,
        Gradient
    }

    public enum SvgLineCap
    {
        Butt,
        Round,
        Square
    }

    public enum SvgLineJoin
    {
        Miter,
        Round,
        Bevel
    }
}
