/*
 * Renders small SVG documents with SvgRenderer at 200×200, twice their 100×100 viewBox, and checks
 * colours at chosen pixels. Because the size is doubled, every pixel coordinate is twice the user
 * unit; for example, the circle centre (75,75) lands on pixel (150,150).
 */
using System;
using System.Drawing;
using System.Text;
using Xunit;

namespace SelvaLia.Tests
{
    public class SvgRenderTests
    {
        static Bitmap Draw(string body)
        {
            string svg = "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"100\" height=\"100\" viewBox=\"0 0 100 100\">" + body + "</svg>";
            return SvgRenderer.Render(Encoding.UTF8.GetBytes(svg), 200, 200);
        }

        [Fact]
        public void RendersShapesAtTheirPlace()
        {
            string svg = "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"100\" height=\"100\" viewBox=\"0 0 100 100\">" +
                "<rect x=\"0\" y=\"0\" width=\"50\" height=\"100\" fill=\"#ff0000\"/>" +
                "<circle cx=\"75\" cy=\"75\" r=\"20\" style=\"fill:blue\"/>" +
                "<rect width=\"20\" height=\"20\" fill=\"#00ff00\"/></svg>";   // 无 x/y/rx/ry：在原点，直角
            byte[] bytes = Encoding.UTF8.GetBytes(svg);
            Assert.True(SvgRenderer.IsSvg(bytes));

            using (Bitmap bmp = SvgRenderer.Render(bytes, 200, 200))
            {
                Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), bmp.GetPixel(40, 100).ToArgb());
                Assert.Equal(Color.FromArgb(0, 0, 255).ToArgb(), bmp.GetPixel(150, 150).ToArgb());
                Assert.Equal(Color.FromArgb(0, 255, 0).ToArgb(), bmp.GetPixel(1, 1).ToArgb());
                // Pixel (150,20) is user point (75,10), which lies outside every shape, so it must
                // stay close to white.
                Color blank = bmp.GetPixel(150, 20);
                Assert.True(blank.R > 200 && blank.G > 200 && blank.B > 200);
            }
        }

        [Fact]
        public void RadialGradientStartsAtItsCentreAndFocus()
        {
            string rest = "<stop offset=\"0\" stop-color=\"red\"/><stop offset=\"1\" stop-color=\"blue\"/></radialGradient></defs>" +
                "<rect width=\"100\" height=\"100\" fill=\"url(#g)\"/>";
            using (Bitmap bmp = Draw("<defs><radialGradient id=\"g\">" + rest))
            {
                Assert.True(bmp.GetPixel(100, 100).R > 200);   // offset 0 在中心
                // Pixel (100,4) is user point (50,2), 48 units from the centre, near the default
                // radius of half the box.
                Assert.True(bmp.GetPixel(100, 4).B > 200);     // offset 1 在边缘
            }
            // fx 0.2 in bounding-box units puts the focus at user x 20, which is pixel x 40.
            using (Bitmap bmp = Draw("<defs><radialGradient id=\"g\" fx=\"0.2\">" + rest))
                Assert.True(bmp.GetPixel(40, 100).R > 200);    // 焦点 (20,50) 为 offset 0 的颜色
        }

        [Fact]
        public void EmLengthsHslaAlphaDashesAndCentredTextKeepTheirValues()
        {
            using (Bitmap bmp = Draw("<rect width=\"2em\" height=\"1em\" fill=\"hsla(120,100%,50%,100%)\"/>" +
                "<line x1=\"0\" y1=\"50\" x2=\"100\" y2=\"50\" stroke=\"black\" stroke-width=\"4\" stroke-dasharray=\"10\"/>" +
                "<text x=\"50\" y=\"90\" font-size=\"20\" text-anchor=\"middle\">MMMM</text>"))
            {
                // With 1em at 16 user units, the rect is 64×32 pixels, so (60,20) lies inside it.
                Assert.Equal(Color.FromArgb(0, 255, 0).ToArgb(), bmp.GetPixel(60, 20).ToArgb());   // 32×16 的绿色矩形
                // Pixel x 10 is unit 5, inside the first dash; pixel x 30 is unit 15, inside the
                // first gap.
                Assert.True(bmp.GetPixel(10, 100).R < 100 && bmp.GetPixel(30, 100).R > 200);      // 虚线 10 长、间隔 10
                int l = 200, r = -1;
                // Rows 150 to 199 cover the text glyphs above the baseline at pixel 180 and stay
                // clear of the dashed line at pixel 100.
                for (int x = 0; x < 200; x++)
                    for (int y = 150; y < 200; y++)
                        if (bmp.GetPixel(x, y).R < 128) { l = Math.Min(l, x); r = x; }
                // The sum l + r comes to about 200 when the dark pixels span symmetrically around
                // pixel 100. The allowed range of 190 to 210 leaves room for glyph side bearings.
                Assert.InRange(l + r, 190, 210);   // 文本左右对称于 x = 50
            }
        }
    }
}
