using System.Drawing;
using System.Text;
using Xunit;

namespace SelvaLia.Tests
{
    public class SvgRenderTests
    {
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
                Color blank = bmp.GetPixel(150, 20);
                Assert.True(blank.R > 200 && blank.G > 200 && blank.B > 200);
            }
        }
    }
}
