/*
 * Turns SVG attribute and style text into drawing values: colours, lengths, plain numbers,
 * opacity, view boxes, dash patterns, GDI+ transform matrices, url references and style
 * declarations. Number scanning is centralised in ParseNumberList, which ParseNumber,
 * TryParseViewBox, ParseDashArray and transform arguments all go through, while TryParseColor
 * dispatches on the text's prefix to the hex, rgb, hsl or named-colour reader. Numeric text is
 * parsed with the invariant culture, so machine settings never change the decimal separator. The
 * methods keep no state besides that culture, so they can be called in any order. Most malformed
 * input yields false, null, zero or a default instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Xml;

namespace SvgViewer
{
    internal static class SvgValue
    {
        /// <summary>
        /// A false result also covers "none" and "currentColor", with color left Black, so callers
        /// must treat false as no usable colour and not use the Black value. Named colours fall
        /// through to System.Drawing's ColorConverter, and any exception it throws is swallowed.
        /// </summary>
        public static bool TryParseColor(string value, out Color color)
        {
            color = Color.Black;
            if (string.IsNullOrEmpty(value)) return false;
            string s = value.Trim();
            if (s.Length == 0) return false;
            if (s.Equals("none", StringComparison.OrdinalIgnoreCase) || s.Equals("currentColor", StringComparison.OrdinalIgnoreCase)) return false;
            if (s.Equals("transparent", StringComparison.OrdinalIgnoreCase)) { color = Color.Transparent; return true; }
            // The check for an empty string above makes s[0] valid here.
            if (s[0] == '#') return TryParseHex(s, out color);
            if (s.StartsWith("rgb(", StringComparison.OrdinalIgnoreCase) || s.StartsWith("rgba(", StringComparison.OrdinalIgnoreCase)) return TryParseRgb(s, out color);
            if (s.StartsWith("hsl(", StringComparison.OrdinalIgnoreCase) || s.StartsWith("hsla(", StringComparison.OrdinalIgnoreCase)) return TryParseHsl(s, out color);
            try
            {
                object o = new ColorConverter().ConvertFromString(s);
                if (o is Color) { color = (Color)o; return true; }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Lengths other than 3, 4, 6 or 8 digits after '#' are rejected.
        /// </summary>
        private static bool TryParseHex(string s, out Color color)
        {
            color = Color.Black;
            string h = s.Substring(1);
            int r = 0, g = 0, b = 0, a = 255; bool ok = false;
            if (h.Length == 3 || h.Length == 4)
            {
                r = Hex(h[0]); g = Hex(h[1]); b = Hex(h[2]);
                // Each short-form digit is doubled, so "#f80" gives r = 15*16+15 = 255, g = 8*16+8
                // = 136, b = 0; a bad digit gives -1*16-1 = -17, which the check below catches.
                r = r * 16 + r; g = g * 16 + g; b = b * 16 + b;
                if (h.Length == 4) { a = Hex(h[3]); a = a * 16 + a; }
                ok = r >= 0 && g >= 0 && b >= 0 && a >= 0;
            }
            else if (h.Length == 6 || h.Length == 8)
            {
                r = Hex(h[0]) * 16 + Hex(h[1]);
                g = Hex(h[2]) * 16 + Hex(h[3]);
                b = Hex(h[4]) * 16 + Hex(h[5]);
                // In the eight-digit form the last pair is alpha, so "#ff000080" is red with alpha
                // 128.
                if (h.Length == 8) a = Hex(h[6]) * 16 + Hex(h[7]);
                ok = r >= 0 && g >= 0 && b >= 0 && a >= 0;
                // A bad second digit's -1 can hide in a pair's sum, so every digit is checked.
                foreach (char ch in h) if (Hex(ch) < 0) ok = false;
            }
            if (!ok) return false;
            color = Color.FromArgb(a, r, g, b);
            return true;
        }

        /// <summary>
        /// Returning -1 for a non-hex character lets callers spot bad digits through negative sums.
        /// </summary>
        private static int Hex(char c)
        {
            if (c >= '0' && c <= '9') return c - '0';
            if (c >= 'a' && c <= 'f') return c - 'a' + 10;
            if (c >= 'A' && c <= 'F') return c - 'A' + 10;
            return -1;
        }

        /// <summary>
        /// Parts after the fourth are ignored.
        /// </summary>
        private static bool TryParseRgb(string s, out Color color)
        {
            color = Color.Black;
            string inner = InsideParens(s);
            if (inner == null) return false;
            // Splitting on commas, whitespace and '/' lets both "rgb(1,2,3)" and "rgb(1 2 3 /
            // 50%)" yield their channels.
            string[] parts = SplitValues(inner);
            if (parts.Length < 3) return false;
            int r = Channel(parts[0], 255), g = Channel(parts[1], 255), b = Channel(parts[2], 255);
            int a = 255;
            if (parts.Length > 3)
            {
                float alpha;
                // Alpha 0.5 gives Math.Round(127.5) = 128; an unreadable alpha becomes -1 and
                // rejects the colour.
                a = TryParseOpacity(parts[3], out alpha) ? (int)Math.Round(alpha * 255f) : -1;
            }
            if (r < 0 || g < 0 || b < 0 || a < 0) return false;
            color = Color.FromArgb(a, r, g, b);
            return true;
        }

        /// <summary>
        /// A percentage is scaled to max, so "50%" gives 50*255/100 = 127.5, rounded to 128.
        /// Out-of-range values are clamped, not rejected, and -1 signals text that is not a number.
        /// </summary>
        private static int Channel(string text, int max)
        {
            text = text.Trim();
            bool pct = text.EndsWith("%");
            if (pct) text = text.Substring(0, text.Length - 1);
            float v;
            if (!float.TryParse(text, NumberStyles.Float, Inv, out v)) return -1;
            if (pct) v = v * max / 100f;
            if (v < 0) v = 0;
            if (v > max) v = max;
            return (int)Math.Round(v);
        }

        private static bool TryParseHsl(string s, out Color color)
        {
            color = Color.Black;
            string inner = InsideParens(s);
            if (inner == null) return false;
            string[] parts = SplitValues(inner);
            if (parts.Length < 3) return false;
            float h, sat, lum, a = 1f;
            // The hue must be a plain number, so a hue with a unit suffix fails here.
            if (!float.TryParse(parts[0], NumberStyles.Float, Inv, out h)) return false;
            sat = Percent(parts[1]);
            lum = Percent(parts[2]);
            // Alpha is read as in rgba(): a number or a percentage, and a bad one rejects the colour.
            if (parts.Length > 3 && !TryParseOpacity(parts[3], out a)) return false;
            // The hue is wrapped into 0..360, e.g. -30 becomes (-30 + 360) % 360 = 330, and
            // saturation and lightness go from percent to 0..1 without clamping.
            color = HslToRgb((h % 360 + 360) % 360, sat / 100f, lum / 100f, a);
            return true;
        }

        /// <summary>
        /// With a '%' the number is returned as is; without one it is taken as a fraction and
        /// scaled, so "0.5" and "50%" both give 50. Unreadable text gives 0, since TryParse leaves
        /// its output at zero.
        /// </summary>
        private static float Percent(string text)
        {
            text = text.Trim();
            if (text.EndsWith("%"))
            {
                text = text.Substring(0, text.Length - 1);
                float p; float.TryParse(text, NumberStyles.Float, Inv, out p); return p;
            }
            float v; float.TryParse(text, NumberStyles.Float, Inv, out v); return v * 100f;
        }

        /// <summary>
        /// Uses chroma c, the second-largest component x and the offset m; for h = 120, s = 1, l =
        /// 0.5 this gives c = 1, x = 0, m = 0 and so pure green (0, 255, 0).
        /// </summary>
        private static Color HslToRgb(float h, float s, float l, float alpha)
        {
            float c = (1 - Math.Abs(2 * l - 1)) * s;
            float x = c * (1 - Math.Abs(h / 60f % 2 - 1));
            float m = l - c / 2f;
            float r1 = 0, g1 = 0, b1 = 0;
            if (h < 60) { r1 = c; g1 = x; }
            else if (h < 120) { r1 = x; g1 = c; }
            else if (h < 180) { g1 = c; b1 = x; }
            else if (h < 240) { g1 = x; b1 = c; }
            else if (h < 300) { r1 = x; b1 = c; }
            else { r1 = c; b1 = x; }
            // Saturation or lightness outside 0..1 can push a channel out of range, and
            // Color.FromArgb throws on values outside 0..255, hence the clamp.
            int r = Clamp255((int)Math.Round((r1 + m) * 255));
            int g = Clamp255((int)Math.Round((g1 + m) * 255));
            int b = Clamp255((int)Math.Round((b1 + m) * 255));
            int a = Clamp255((int)Math.Round(alpha * 255));
            return Color.FromArgb(a, r, g, b);
        }

        private static int Clamp255(int v)
        {
            if (v < 0) return 0;
            if (v > 255) return 255;
            return v;
        }

        /// <summary>
        /// Takes the text between the first '(' and the last ')', so "rgb(1,2,3" with no closing
        /// parenthesis gives null.
        /// </summary>
        private static string InsideParens(string s)
        {
            int a = s.IndexOf('(');
            int b = s.LastIndexOf(')');
            if (a < 0 || b <= a) return null;
            return s.Substring(a + 1, b - a - 1);
        }

        private static string[] SplitValues(string inner)
        {
            return inner.Split(new char[] { ',', ' ', '\t', '\n', '\r', '/' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Returns the first number found anywhere in the text, so "12px" gives 12 and text without
        /// digits gives the default.
        /// </summary>
        public static float ParseNumber(string value, float defaultValue)
        {
            if (string.IsNullOrEmpty(value)) return defaultValue;
            List<float> nums = ParseNumberList(value);
            if (nums.Count == 0) return defaultValue;
            return nums[0];
        }

        /// <summary>
        /// Converts to pixels at 96 per inch: "2pt" gives 2*96/72 ≈ 2.67, and "1.5em" with emSize
        /// 10 gives 15. A percentage uses percentBase, a missing or unknown unit counts as pixels,
        /// "rem" uses a fixed 16, and unreadable text gives 0, not a default.
        /// </summary>
        public static float ParseLength(string value, float percentBase, float emSize)
        {
            if (string.IsNullOrEmpty(value)) return 0;
            string s = value.Trim();
            if (s.EndsWith("%"))
            {
                float p;
                if (float.TryParse(s.Substring(0, s.Length - 1), NumberStyles.Float, Inv, out p)) return p * percentBase / 100f;
                return 0;
            }
            float v;
            string unit = null;
            int i = 0;
            // An e or E belongs to the number only when no letter follows, so "2em" keeps its unit.
            while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.' || s[i] == '+' || s[i] == '-' ||
                ((s[i] == 'e' || s[i] == 'E') && i + 1 < s.Length && !char.IsLetter(s[i + 1])))) i++;
            string num = s.Substring(0, i);
            // The unit is lowercased, so "PX" and "px" match the same case.
            if (i < s.Length) unit = s.Substring(i).Trim().ToLowerInvariant();
            // A bare unit such as "px" leaves num empty, which fails here and returns 0.
            if (!float.TryParse(num, NumberStyles.Float, Inv, out v)) return 0;
            switch (unit)
            {
                case "px": return v;
                case "pt": return v * 96f / 72f;
                case "pc": return v * 16f;
                case "in": return v * 96f;
                case "cm": return v * 96f / 2.54f;
                case "mm": return v * 96f / 25.4f;
                case "em": return v * emSize;
                case "ex": return v * emSize * 0.5f;
                case "rem": return v * 16f;
                default: return v;
            }
        }

        /// <summary>
        /// Shared by every parser so that '.' is always the decimal point.
        /// </summary>
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>
        /// Commas and whitespace separate numbers, and any other non-numeric character is skipped
        /// one at a time, so unit letters act as separators too. Numbers may run together as SVG
        /// path data allows: "1-2" yields 1 and -2, and ".5.5" yields 0.5 and 0.5.
        /// </summary>
        public static List<float> ParseNumberList(string value)
        {
            List<float> list = new List<float>();
            if (string.IsNullOrEmpty(value)) return list;
            string s = value;
            int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i];
                if (c == ',' || c == ' ' || c == '\t' || c == '\r' || c == '\n' || c == '\f') { i++; continue; }
                if (char.IsDigit(c) || c == '.' || c == '+' || c == '-')
                {
                    int start = i;
                    if (c == '+' || c == '-') i++;
                    bool any = false;
                    while (i < n && char.IsDigit(s[i])) { i++; any = true; }
                    if (i < n && s[i] == '.')
                    {
                        i++;
                        while (i < n && char.IsDigit(s[i])) { i++; any = true; }
                    }
                    // The exponent is taken only when digits follow it, so "2em" yields 2 and
                    // leaves "em" to be skipped.
                    if (i < n && (s[i] == 'e' || s[i] == 'E'))
                    {
                        int save = i + 1;
                        if (save < n && (s[save] == '+' || s[save] == '-')) save++;
                        if (save < n && char.IsDigit(s[save]))
                        {
                            i = save;
                            while (i < n && char.IsDigit(s[i])) i++;
                        }
                    }
                    // A sign or dot with no digits adds nothing, and the scan also steps past the
                    // character that follows it.
                    if (!any) { i++; continue; }
                    float f;
                    if (float.TryParse(s.Substring(start, i - start), NumberStyles.Float, Inv, out f)) list.Add(f);
                }
                else
                {
                    i++;
                }
            }
            return list;
        }

        /// <summary>
        /// A percentage is divided by 100 and the result clamped to 0..1, so "150%" gives 1 and
        /// "-0.2" gives 0. On failure opacity stays 1.
        /// </summary>
        public static bool TryParseOpacity(string value, out float opacity)
        {
            opacity = 1f;
            if (string.IsNullOrEmpty(value)) return false;
            string s = value.Trim();
            bool pct = s.EndsWith("%");
            if (pct) s = s.Substring(0, s.Length - 1);
            float v;
            if (!float.TryParse(s, NumberStyles.Float, Inv, out v)) return false;
            if (pct) v = v / 100f;
            if (v < 0) v = 0;
            if (v > 1) v = 1;
            opacity = v;
            return true;
        }

        /// <summary>
        /// Takes the first four numbers found and ignores any after them; fewer than four gives
        /// false with box null.
        /// </summary>
        public static bool TryParseViewBox(string value, out float[] box)
        {
            box = null;
            List<float> nums = ParseNumberList(value);
            if (nums.Count < 4) return false;
            box = new float[] { nums[0], nums[1], nums[2], nums[3] };
            return true;
        }

        /// <summary>
        /// Transform functions are prepended one by one, so the list applies to points from right
        /// to left as SVG requires: with "translate(10,0) scale(2)" the point (1,0) is scaled to
        /// (2,0) and then moved to (12,0). The caller owns and must dispose the returned Matrix.
        /// Null comes back only when no name with a closed parenthesis was found; an unknown name
        /// still counts, giving an identity matrix.
        /// </summary>
        public static Matrix ParseTransform(string value)
        {
            if (string.IsNullOrEmpty(value)) return null;
            string s = value;
            Matrix m = new Matrix();
            bool any = false;
            int i = 0, n = s.Length;
            while (i < n)
            {
                char ch = s[i];
                if (char.IsWhiteSpace(ch) || ch == ',') { i++; continue; }
                if (!char.IsLetter(ch)) { i++; continue; }
                int start = i;
                while (i < n && char.IsLetter(s[i])) i++;
                string name = s.Substring(start, i - start).ToLowerInvariant();
                while (i < n && char.IsWhiteSpace(s[i])) i++;
                // A name with no '(' after it is dropped and scanning goes on.
                if (i >= n || s[i] != '(') continue;
                int close = s.IndexOf(')', i);
                // An unclosed parenthesis ends parsing, keeping the transforms applied before it.
                if (close < 0) break;
                string body = s.Substring(i + 1, close - i - 1);
                i = close + 1;
                ApplyTransform(m, name, ParseNumberList(body));
                any = true;
            }
            if (!any) { m.Dispose(); return null; }
            return m;
        }

        /// <summary>
        /// Angles are in degrees. Missing arguments take defaults: translate's y is 0 and scale's y
        /// copies x. Matrix, rotate and skew with too few arguments leave m unchanged, and unknown
        /// names are ignored.
        /// </summary>
        private static void ApplyTransform(Matrix m, string name, List<float> a)
        {
            switch (name)
            {
                case "matrix":
                    if (a.Count >= 6)
                    {
                        Matrix t = new Matrix(a[0], a[1], a[2], a[3], a[4], a[5]);
                        try { m.Multiply(t, MatrixOrder.Prepend); }
                        finally { t.Dispose(); }
                    }
                    break;
                case "translate":
                    {
                        float tx = a.Count > 0 ? a[0] : 0, ty = a.Count > 1 ? a[1] : 0;
                        m.Translate(tx, ty, MatrixOrder.Prepend);
                    }
                    break;
                case "scale":
                    {
                        float sx = a.Count > 0 ? a[0] : 1, sy = a.Count > 1 ? a[1] : sx;
                        m.Scale(sx, sy, MatrixOrder.Prepend);
                    }
                    break;
                case "rotate":
                    if (a.Count >= 1)
                    {
                        if (a.Count >= 3)
                        {
                            // In prepend order the net effect is move the centre to the origin,
                            // rotate, then move back, so the rotation turns about (a[1], a[2]).
                            m.Translate(a[1], a[2], MatrixOrder.Prepend);
                            m.Rotate(a[0], MatrixOrder.Prepend);
                            m.Translate(-a[1], -a[2], MatrixOrder.Prepend);
                        }
                        else
                        {
                            m.Rotate(a[0], MatrixOrder.Prepend);
                        }
                    }
                    break;
                case "skewx":
                    if (a.Count >= 1) m.Shear((float)Math.Tan(a[0] * Math.PI / 180.0), 0f, MatrixOrder.Prepend);
                    break;
                case "skewy":
                    if (a.Count >= 1) m.Shear(0f, (float)Math.Tan(a[0] * Math.PI / 180.0), MatrixOrder.Prepend);
                    break;
            }
        }

        /// <summary>
        /// Empty text, "none" or text with no numbers gives null.
        /// </summary>
        public static float[] ParseDashArray(string value, float strokeWidth)
        {
            if (string.IsNullOrEmpty(value)) return null;
            if (value.Trim().Equals("none", StringComparison.OrdinalIgnoreCase)) return null;
            List<float> nums = ParseNumberList(value);
            if (nums.Count == 0) return null;
            float[] arr = new float[nums.Count];
            for (int i = 0; i < nums.Count; i++)
            {
                float f = nums[i];
                // Zero or negative entries become a tiny positive value, so every dash and gap
                // length is above zero.
                if (f <= 0f) f = 0.0001f;
                arr[i] = f;
            }
            // An odd list is repeated once, so "5,3,2" becomes "5,3,2,5,3,2" and dashes and gaps
            // keep alternating.
            if (arr.Length % 2 == 1)
            {
                float[] doubled = new float[arr.Length * 2];
                Array.Copy(arr, 0, doubled, 0, arr.Length);
                Array.Copy(arr, 0, doubled, arr.Length, arr.Length);
                arr = doubled;
            }
            return arr;
        }

        /// <summary>
        /// Looks up the attribute by its exact qualified name; a missing node, attribute collection
        /// or attribute gives null.
        /// </summary>
        public static string Attr(XmlNode node, string name)
        {
            if (node == null || node.Attributes == null) return null;
            XmlAttribute a = node.Attributes[name];
            if (a == null) return null;
            return a.Value;
        }

        /// <summary>
        /// Matches the local name case-insensitively whatever the prefix, so "xlink:href" and
        /// "href" both match "href"; the first match in attribute order wins.
        /// </summary>
        public static string AttrNs(XmlNode node, string localName)
        {
            if (node == null || node.Attributes == null) return null;
            foreach (XmlAttribute a in node.Attributes)
            {
                if (string.Equals(a.LocalName, localName, StringComparison.OrdinalIgnoreCase)) return a.Value;
            }
            return null;
        }

        /// <summary>
        /// "url(#grad1)" gives "grad1" and "url('#a')" gives "a". Only text up to the first ')' is
        /// read, and text not starting with "url(" gives null.
        /// </summary>
        public static string ReferenceId(string value)
        {
            if (string.IsNullOrEmpty(value)) return null;
            string s = value.Trim();
            if (!s.StartsWith("url(", StringComparison.OrdinalIgnoreCase)) return null;
            int a = s.IndexOf('(');
            int b = s.IndexOf(')', a + 1);
            if (a < 0 || b < 0) return null;
            string inner = s.Substring(a + 1, b - a - 1).Trim();
            inner = inner.Trim(new char[] { '"', '\'', ' ' });
            if (inner.StartsWith("#")) inner = inner.Substring(1);
            if (inner.Length == 0) return null;
            return inner;
        }

        /// <summary>
        /// Splits on ';' and then at the first ':', so a value that contains a colon stays whole.
        /// Names are lowercased while values keep their case. Pairs are appended in source order to
        /// the caller's list, so duplicates stay, the later ones after the earlier. Parts with no
        /// colon, an empty name or an empty value are skipped.
        /// </summary>
        public static void ParseStyleDeclarations(string style, List<KeyValuePair<string, string>> output)
        {
            if (string.IsNullOrEmpty(style)) return;
            string[] parts = style.Split(';');
            for (int i = 0; i < parts.Length; i++)
            {
                string p = parts[i];
                int idx = p.IndexOf(':');
                if (idx <= 0) continue;
                string name = p.Substring(0, idx).Trim().ToLowerInvariant();
                string val = p.Substring(idx + 1).Trim();
                if (name.Length == 0 || val.Length == 0) continue;
                output.Add(new KeyValuePair<string, string>(name, val));
            }
        }
    }
}
