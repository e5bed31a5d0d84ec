/*
 * Builds the text of label-printer commands for three protocols: TSPL, ZPL with the ZMIN command
 * set, and standard ZPL. Each method returns ready-to-send text ending in CRLF. When the chosen
 * protocol has no such command it returns null, so callers must check for null before sending.
 * Decimal values are written with the invariant culture, so the decimal separator is always a dot
 * whatever the system locale. Numeric arguments are clamped where the code defines a range; the
 * offsets pass through unchanged.
 */
using System.Globalization;
using System.Text;

namespace SelvaLia
{
    // ================== 多指令集支持(TSPL / ZPL / ZMin) ==================
    // 统一抽象:命令行生成 + 物料类型 + 校准动作。
    public static class TsplCommands
    {
        /// <summary>
        /// Only Tspl and ZplZmin have their own names; every other value, ZplStd included, gets the
        /// default standard-ZPL label.
        /// </summary>
        public static string ProtocolDisplayName(PrinterProtocol p)
        {
            switch (p)
            {
                case PrinterProtocol.Tspl:   return "TSPL";
                case PrinterProtocol.ZplZmin: return "ZPL (ZMIN)";
                default:                     return "ZPL (标准)";
            }
        }

        // ---------- TSPL 原生指令(标签头 / 组件参数) ----------
        public static string TsplSize(double wmm, double hmm) => "SIZE " + wmm.ToString("0.##", CultureInfo.InvariantCulture) + "mm," + hmm.ToString("0.##", CultureInfo.InvariantCulture) + "mm\r\n";
        /// <summary>
        /// The "0.##" format keeps at most two decimals and drops trailing zeros. For example,
        /// TsplSize(40, 30) gives "SIZE 40mm,30mm" and a gap of 2.5 gives "GAP 2.5mm,0mm".
        /// </summary>
        public static string TsplGap(double gapMm, double offsetMm) => "GAP " + gapMm.ToString("0.##", CultureInfo.InvariantCulture) + "mm," + offsetMm.ToString("0.##", CultureInfo.InvariantCulture) + "mm\r\n";
        public static string TsplBline(double heightMm, double offsetMm) => "BLINE " + heightMm.ToString("0.##", CultureInfo.InvariantCulture) + "mm," + offsetMm.ToString("0.##", CultureInfo.InvariantCulture) + "mm\r\n";
        /// <summary>
        /// Speed is clamped to 1..12, so 0 sends "SPEED 1" and 20 sends "SPEED 12".
        /// </summary>
        public static string TsplSpeed(int speed) { if (speed < 1) speed = 1; if (speed > 12) speed = 12; return "SPEED " + speed + "\r\n"; }
        /// <summary>
        /// Density is clamped to 0..15, so -3 sends "DENSITY 0".
        /// </summary>
        public static string TsplDensity(int density) { if (density < 0) density = 0; if (density > 15) density = 15; return "DENSITY " + density + "\r\n"; }
        /// <summary>
        /// Only exactly 1 sets a flag; any other value, such as 2 or -1, is written as 0.
        /// </summary>
        public static string TsplDirection(int reverse, int mirror) { return "DIRECTION " + (reverse == 1 ? 1 : 0) + "," + (mirror == 1 ? 1 : 0) + "\r\n"; }
        /// <summary>
        /// Offsets are written as given, in dots, with no clamping, so negative values are passed
        /// through.
        /// </summary>
        public static string TsplOffset(int offsetDot) => "OFFSET " + offsetDot + "\r\n";
        public static string TsplShift(int shiftDot) => "SHIFT " + shiftDot + "\r\n";

        /// <summary>
        /// Always starts with SIZE, then one media line. Gap writes the gap height with offset 0.
        /// BlackLine uses blackHeightMm, or falls back to the label height when that is 0 or less.
        /// Any other kind gets the literal "GAP 0,0".
        /// </summary>
        public static string TsplMediaHeader(PrinterMediaKind media, double wmm, double hmm, double gapMm, double blackHeightMm)
        {
            var sb = new StringBuilder();
            sb.Append(TsplSize(wmm, hmm));
            if (media == PrinterMediaKind.Gap) sb.Append(TsplGap(gapMm, 0));
            else if (media == PrinterMediaKind.BlackLine) sb.Append(TsplBline(blackHeightMm > 0 ? blackHeightMm : hmm, 0));
            else sb.Append("GAP 0,0\r\n"); // 连续纸:间隙为0,偏移为0
            return sb.ToString();
        }

        // ---------- 校准动作 ----------
        // 方法含义对照(TSPL 指令):
        //   - Auto:        AUTODETECT
        //   - GapDetect:   GAPDETECT
        //   - 其他:        BLINEDETECT(查找黑线)
        public static string CalibrateCmd(PrinterProtocol p, PrinterMediaKind media, PrinterCalibKind kind, double wmm, double hmm, double gapMm, double blackHeightMm)
        {
            // For TSPL, kind alone picks the branch: Auto sends only SIZE before AUTODETECT;
            // GapDetect builds a gap header; every other kind builds a black-line header.
            if (p == PrinterProtocol.Tspl)
            {
                var sb = new StringBuilder();
                if (kind == PrinterCalibKind.Auto)
                {
                    sb.Append(TsplSize(wmm, hmm));
                    sb.Append("AUTODETECT\r\n");
                }
                else if (kind == PrinterCalibKind.GapDetect)
                {
                    sb.Append(TsplMediaHeader(PrinterMediaKind.Gap, wmm, hmm, gapMm, blackHeightMm));
                    sb.Append("GAPDETECT\r\n");
                }
                else
                {
                    sb.Append(TsplMediaHeader(PrinterMediaKind.BlackLine, wmm, hmm, gapMm, blackHeightMm));
                    sb.Append("BLINEDETECT\r\n");
                }
                return sb.ToString();
            }
            else if (p == PrinterProtocol.ZplZmin)
            {
                // ZMIN calibration is a single "U" line; standard ZPL falls through to null.
                return "U\r\n";
            }
            return null; // 标准 ZPL 不支持动态校正
        }

        // 单张标签走纸
        public static string FeedCmd(PrinterProtocol p)
        {
            // Standard ZPL has no feed command here, so it returns null.
            if (p == PrinterProtocol.Tspl) return "FORMFEED\r\n";
            if (p == PrinterProtocol.ZplZmin) return "FM\r\n";
            return null;
        }

        // 返回标签原点(复位)
        public static string HomeCmd(PrinterProtocol p)
        {
            if (p == PrinterProtocol.Tspl) return "HOME\r\n";
            return null;
        }

        // 退回指定长度
        public static string BackfeedCmd(PrinterProtocol p, int lengthDot)
        {
            // Length is clamped to 1..9999 dots: 0 becomes "BACKFEED 1" and 12000 becomes
            // "BACKFEED 9999".
            if (p == PrinterProtocol.Tspl) return "BACKFEED " + Math_Clamp(lengthDot, 1, 9999) + "\r\n";
            return null;
        }

        // 自检打印
        public static string SelfTestCmd(PrinterProtocol p)
        {
            if (p == PrinterProtocol.Tspl) return "SELFTEST\r\n";
            if (p == PrinterProtocol.ZplZmin) return "MD\r\n";
            return null;
        }

        // 蜂鸣(仅TSPL)
        public static string BeepCmd(PrinterProtocol p)
        {
            // The beep uses fixed arguments; only TSPL has one.
            if (p == PrinterProtocol.Tspl) return "SOUND 2,1000\r\n";
            return null;
        }

        // 清除打印缓冲
        public static string ClsCmd(PrinterProtocol p)
        {
            if (p == PrinterProtocol.Tspl) return "CLS\r\n";
            return null;
        }

        // 打印机初始化(ZMIN ^@)
        public static string InitCmd(PrinterProtocol p)
        {
            // The init command exists only for ZMIN; TSPL and standard ZPL get null.
            if (p == PrinterProtocol.ZplZmin) return "^@\r\n";
            return null;
        }

        // 用当前参数打印一张测试标签 用TSPL 原生指令/ZPL 标准指令
        public static string TestLabelCmd(PrinterProtocol p, double wmm, double hmm, double gapMm)
        {
            if (p == PrinterProtocol.Tspl)
            {
                var sb = new StringBuilder();
                sb.Append(TsplSize(wmm, hmm));
                // A gap of 0 or less is sent as continuous media ("GAP 0,0"). CLS then clears the
                // buffer before the text and barcode are placed, and PRINT 1,1 prints them.
                sb.Append(gapMm > 0 ? TsplGap(gapMm, 0) : "GAP 0,0\r\n");
                sb.Append("CLS\r\n");
                sb.Append("TEXT 30,40,\"3\",0,1,1,\"SelvaLia TEST 12345\"\r\n");
                sb.Append("BARCODE 30,100,\"128\",70,1,0,2,2,\"12345678\"\r\n");
                sb.Append("PRINT 1,1\r\n");
                return sb.ToString();
            }
            // Standard ZPL sends a single ^XA…^XZ format containing one text field. ZMIN has no
            // test label here and gets null.
            if (p == PrinterProtocol.ZplStd)
            {
                return "^XA\r\n^FO40,40^A0N,60,60^FDTest Label 12345^FS\r\n^XZ\r\n";
            }
            return null;
        }

        // ---------- 标准 ZPL 原生指令(速度 / 浓度 / 介质) ----------
        public static string ZplStdSpeed(int speed) { if (speed < 1) speed = 1; if (speed > 12) speed = 12; return "^XA^PR" + speed + "^XZ\r\n"; }
        /// <summary>
        /// Each standard-ZPL setting is wrapped in its own ^XA…^XZ pair, so it can be sent on its
        /// own. Density is clamped to 0..30.
        /// </summary>
        public static string ZplStdDensity(int density) { if (density < 0) density = 0; if (density > 30) density = 30; return "^XA^MD" + density + "^XZ\r\n"; }
        public static string ZplStdMedia(PrinterMediaKind media)
        {
            // ^MN takes a letter: Continuous maps to N (continuous), BlackLine to M (mark sensing),
            // and Gap or any other kind to Y (web sensing).
            string v = media == PrinterMediaKind.Continuous ? "N" : (media == PrinterMediaKind.BlackLine ? "M" : "Y");
            return "^XA^MN" + v + "^XZ\r\n";
        }
        /// <summary>
        /// Left and top offsets are written in dots as given, without clamping.
        /// </summary>
        public static string ZplStdLeftOffset(int dot) => "^XA^LS" + dot + "^XZ\r\n";
        public static string ZplStdTopOffset(int dot) => "^XA^LT" + dot + "^XZ\r\n";
        /// <summary>
        /// The percentage is clamped to 0..100 and then multiplied by 100, so 50 gives "^ST5000"
        /// and 150 gives "^ST10000".
        /// </summary>
        public static string ZplStdTearPosition(int labelPercent) { if (labelPercent < 0) labelPercent = 0; if (labelPercent > 100) labelPercent = 100; return "^XA^ST" + (labelPercent * 100) + "^XZ\r\n"; }

        /// <summary>
        /// Both bounds are inclusive, and the min test runs first, so if min were greater than max,
        /// min would win.
        /// </summary>
        private static int Math_Clamp(int v, int min, int max) { if (v < min) return min; if (v > max) return max; return v; }
    }
}
