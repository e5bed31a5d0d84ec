/*
 * Checks the exact TSPL and ZPL text that TsplCommands builds: media headers for each media kind,
 * which commands each protocol provides, and how out-of-range values are clamped. A null result
 * means the protocol has no such command, as with calibration for standard ZPL or a test label for
 * ZplZmin.
 */
using Xunit;

namespace SelvaLia.Tests
{
    public class TsplCommandsTests
    {
        [Fact]
        public void MediaHeaderFollowsMediaKind()
        {
            // For gap media the gap argument 2 is written, and the last argument 3 does not appear
            // in the output.
            Assert.Equal("SIZE 60mm,40mm\r\nGAP 2mm,0mm\r\n", TsplCommands.TsplMediaHeader(PrinterMediaKind.Gap, 60, 40, 2, 3));
            // For black line media, the BLINE value here equals the height argument, 40.
            Assert.Equal("SIZE 60mm,40mm\r\nBLINE 40mm,0mm\r\n", TsplCommands.TsplMediaHeader(PrinterMediaKind.BlackLine, 60, 40, 2, 0));
            // Continuous media keeps the fractional width 60.5 and writes GAP 0,0 in place of a
            // gap.
            Assert.Equal("SIZE 60.5mm,40mm\r\nGAP 0,0\r\n", TsplCommands.TsplMediaHeader(PrinterMediaKind.Continuous, 60.5, 40, 2, 3));
        }

        [Fact]
        public void CommandsDependOnProtocol()
        {
            // For TSPL, auto calibration is preceded by the SIZE line, whereas ZplZmin sends a
            // bare "U".
            Assert.Equal("SIZE 60mm,40mm\r\nAUTODETECT\r\n",
                TsplCommands.CalibrateCmd(PrinterProtocol.Tspl, PrinterMediaKind.Gap, PrinterCalibKind.Auto, 60, 40, 2, 3));
            Assert.EndsWith("BLINEDETECT\r\n",
                TsplCommands.CalibrateCmd(PrinterProtocol.Tspl, PrinterMediaKind.Gap, PrinterCalibKind.BlineDetect, 60, 40, 2, 3));
            Assert.Equal("U\r\n", TsplCommands.CalibrateCmd(PrinterProtocol.ZplZmin, PrinterMediaKind.Gap, PrinterCalibKind.Auto, 60, 40, 2, 3));
            Assert.Null(TsplCommands.CalibrateCmd(PrinterProtocol.ZplStd, PrinterMediaKind.Gap, PrinterCalibKind.Auto, 60, 40, 2, 3));
            Assert.Equal("FORMFEED\r\n", TsplCommands.FeedCmd(PrinterProtocol.Tspl));
            Assert.Equal("FM\r\n", TsplCommands.FeedCmd(PrinterProtocol.ZplZmin));
            Assert.Null(TsplCommands.HomeCmd(PrinterProtocol.ZplStd));
            Assert.Null(TsplCommands.TestLabelCmd(PrinterProtocol.ZplZmin, 60, 40, 2));
            Assert.Contains("GAP 0,0\r\n", TsplCommands.TestLabelCmd(PrinterProtocol.Tspl, 60, 40, 0));
            // 标准 ZPL 的 ^MN 取字母：N 连续纸、Y 间隙（网孔）、M 黑标
            Assert.Equal("^XA^MNN^XZ\r\n", TsplCommands.ZplStdMedia(PrinterMediaKind.Continuous));
            Assert.Equal("^XA^MNY^XZ\r\n", TsplCommands.ZplStdMedia(PrinterMediaKind.Gap));
            Assert.Equal("^XA^MNM^XZ\r\n", TsplCommands.ZplStdMedia(PrinterMediaKind.BlackLine));
        }

        [Fact]
        public void ValuesAreClamped()
        {
            // Speed 20 is clamped to 12, density -3 to 0, backfeed 0 up to 1, the direction's
            // first argument 2 to 0, and a tear position of 150 to 10000.
            Assert.Equal("SPEED 12\r\n", TsplCommands.TsplSpeed(20));
            Assert.Equal("DENSITY 0\r\n", TsplCommands.TsplDensity(-3));
            Assert.Equal("BACKFEED 1\r\n", TsplCommands.BackfeedCmd(PrinterProtocol.Tspl, 0));
            Assert.Equal("DIRECTION 0,1\r\n", TsplCommands.TsplDirection(2, 1));
            Assert.Equal("^XA^ST10000^XZ\r\n", TsplCommands.ZplStdTearPosition(150));
        }
    }
}
