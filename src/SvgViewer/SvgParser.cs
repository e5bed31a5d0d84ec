/*
 * Turns SVG markup, from a file, a gzip-compressed file, a string or a stream, into an SvgDocument
 * tree of groups, shapes and text. Every entry point loads an XmlDocument and hands it to
 * ParseDocument. ParseDocument sizes the canvas and then makes a full Preload pass that fills the
 * document's class rules, gradients, clip paths and id-keyed definitions. Only then does it walk
 * the tree a second time with ParseElement, so `use` references and `url(#id)` paints can find
 * their targets wherever they appear. Styles cascade by cloning the parent SvgStyle and applying
 * presentation attributes, class rules and inline `style` declarations in that order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml;

namespace SvgViewer
{
    /// <summary>
    /// Parses SVG markup into an SvgDocument.  Supports nested grouping, inherited styles,
    /// CSS class selectors, gradients, clip paths and <c>use</c> references.
    /// </summary>
    public static class SvgParser
    {
        /// <summary>
        /// Attribute names read directly off each element in CreateStyle and turned into
        /// declarations, ahead of class rules and the inline style. An attribute not in this list
        /// is never treated as a style property.
        /// </summary>
        private static readonly string[] PresentationAttributes =
        {
            "color", "fill", "fill-rule", "fill-opacity", "stroke", "stroke-width",
            "stroke-opacity", "stroke-linecap", "stroke-linejoin", "stroke-dasharray",
            "stroke-dashoffset", "stroke-miterlimit", "opacity", "display", "visibility",
            "font-family", "font-size", "font-weight", "font-style", "text-anchor", "clip-path"
        };

        /// <summary>
        /// The subset of declarations applied in CreateStyle's first pass, so font-size and color
        /// are settled before any length or currentColor in the second pass depends on them.
        /// </summary>
        private static readonly string[] FontAttributes =
        {
            "color", "font-family", "font-size", "font-weight", "font-style"
        };

        /// <summary>Parses an <c>.svg</c> or gzip-compressed <c>.svgz</c> file.</summary>
        public static SvgDocument ParseFile(string path)
        {
            SvgDocument doc;
            // FileShare.ReadWrite lets the file be opened even while another handle has it open
            // for writing.
            using (FileStream source = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                Stream input = source;
                GZipStream gzip = null;
                // The first two bytes are the gzip header signature (0x1f 0x8b). A file shorter
                // than two bytes gives read < 2 and is parsed as plain text.
                byte[] magic = new byte[2];
                int read = source.Read(magic, 0, 2);
                // The stream is rewound so that both the decompressor and the XML reader start at
                // byte zero, not after the peeked header.
                source.Position = 0;
                if (read == 2 && magic[0] == 0x1f && magic[1] == 0x8b)
                {
                    gzip = new GZipStream(source, CompressionMode.Decompress);
                    input = gzip;
                }
                try
                {
                    doc = ParseStream(input);
                }
                finally
                {
                    // The GZipStream is disposed even when parsing throws. The using block then
                    // closes the underlying FileStream.
                    if (gzip != null) gzip.Dispose();
                }
            }
            // SourcePath is set only here, so documents from ParseText or ParseStream leave it
            // unset.
            doc.SourcePath = path;
            return doc;
        }

        /// <summary>Parses SVG markup text.</summary>
        public static SvgDocument ParseText(string text)
        {
            XmlDocument xml = new XmlDocument();
            // DTDs are skipped and no resolver is set on the document or the reader, so DOCTYPE
            // declarations and external entities are never fetched or expanded. Comments and
            // processing instructions are left out of the node tree.
            xml.XmlResolver = null;
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            settings.IgnoreComments = true;
            settings.IgnoreProcessingInstructions = true;
            using (StringReader reader = new StringReader(text))
            using (XmlReader xr = XmlReader.Create(reader, settings))
            {
                // Malformed XML makes Load throw an XmlException, which reaches the caller
                // unwrapped rather than as an SvgParseException.
                xml.Load(xr);
            }
            return ParseDocument(xml);
        }

        /// <summary>Parses SVG markup from the provided stream.</summary>
        public static SvgDocument ParseStream(Stream stream)
        {
            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            settings.IgnoreComments = true;
            settings.IgnoreProcessingInstructions = true;
            // The reader does not close the caller's stream here. ParseFile owns and disposes the
            // stream it passes in.
            using (XmlReader xr = XmlReader.Create(stream, settings))
            {
                xml.Load(xr);
            }
            return ParseDocument(xml);
        }

        private static SvgDocument ParseDocument(XmlDocument xml)
        {
            XmlNode root = FindSvgRoot(xml);
            // FindSvgRoot returns a non-svg document element as a fallback, so this exception is
            // thrown only when the document has no element at all.
            if (root == null) throw new SvgParseException("不是有效的 SVG 文件：未找到 <svg> 根元素。");

            SvgDocument doc = new SvgDocument();

            float viewBoxHeight;
            float[] view;
            if (SvgValue.TryParseViewBox(SvgValue.Attr(root, "viewBox"), out view))
            {
                doc.HasViewBox = true;
                doc.ViewBox = new RectangleF(view[0], view[1], view[2], view[3]);
            }

            // Without a viewBox, the canvas defaults to 300 by 150. With viewBox "0 0 24 24" and
            // no width or height, both sizes become 24.
            float percentBase = doc.HasViewBox ? doc.ViewBox.Width : 300;
            viewBoxHeight = doc.HasViewBox ? doc.ViewBox.Height : 150;
            doc.Width = ParseSize(SvgValue.Attr(root, "width"), percentBase, percentBase);
            doc.Height = ParseSize(SvgValue.Attr(root, "height"), viewBoxHeight, viewBoxHeight);
            // A zero-width viewBox gives a percentBase of 0, so ParseSize falls back to 0 and this
            // line then substitutes 300. Height follows the same rule with 150.
            if (doc.Width <= 0) doc.Width = (percentBase > 0) ? percentBase : 300;
            if (doc.Height <= 0) doc.Height = (viewBoxHeight > 0) ? viewBoxHeight : 150;
            // With no viewBox, user units map one-to-one onto the parsed size. For example, width
            // 300 and height 150 give the ViewBox 0,0,300,150.
            if (!doc.HasViewBox) doc.ViewBox = new RectangleF(0, 0, doc.Width, doc.Height);

            // Preload must finish before ParseChildren, because ParseElement looks up Defs and
            // Gradients and CreateStyle looks up ClassRules, all of which Preload fills.
            Preload(root, doc);
            // Runs after every gradient is loaded, so an href can point to a gradient defined
            // later in the file.
            ResolveGradientLinks(doc);

            SvgStyle rootStyle = new SvgStyle();
            SvgGroup rootGroup = new SvgGroup();
            rootGroup.Style = rootStyle;
            // The root group has no transform of its own. Canvas scaling from ViewBox to Width and
            // Height is left to whatever consumes the document.
            rootGroup.Transform = null;
            ParseChildren(root, rootGroup, rootStyle, doc);
            doc.Root = rootGroup;
            return doc;
        }

        private static XmlNode FindSvgRoot(XmlDocument xml)
        {
            XmlNode first = xml.DocumentElement;
            // The local-name test ignores case here. The XPath fallback below compares
            // local-name() to lowercase 'svg' exactly.
            if (first != null && string.Equals(first.LocalName, "svg", StringComparison.OrdinalIgnoreCase)) return first;
            if (xml.DocumentElement == null) return null;
            XmlNodeList list = xml.DocumentElement.SelectNodes("//*[local-name()='svg']");
            if (list != null && list.Count > 0) return list[0];
            // When no svg element exists, the document element is still returned, and
            // ParseDocument parses it as if it were the svg root.
            return first;
        }

        private static float ParseSize(string value, float percentBase, float fallback)
        {
            if (string.IsNullOrEmpty(value)) return fallback;
            // An exact "100%" returns the base directly. Any other value, including other
            // percentages, goes through ParseLength with 16 as the last argument.
            if (value.Trim().Equals("100%", StringComparison.Ordinal)) return percentBase;
            float v = SvgValue.ParseLength(value, percentBase, 16);
            // Zero, negative or unparseable results fall back. ParseDocument then replaces a
            // non-positive fallback with 300 or 150.
            return v > 0 ? v : fallback;
        }

        /// <summary>
        /// Recursive pre-order walk over the whole tree, the root included. It registers stylesheet
        /// rules, gradients, clip paths, and any graphical element that has an id. Elements inside
        /// defs or symbol are reached too, although ParseElement later skips those containers when
        /// rendering.
        /// </summary>
        private static void Preload(XmlNode node, SvgDocument doc)
        {
            if (node.NodeType != XmlNodeType.Element) return;
            string tag = node.LocalName.ToLowerInvariant();
            string id = SvgValue.Attr(node, "id");
            if (tag == "style")
            {
                // Rules are merged into the shared ClassRules dictionary as each style element is
                // met. An element preloaded earlier in document order was styled before these
                // rules existed.
                ParseStyleSheet(node.InnerText, doc.ClassRules);
            }
            else if (tag == "lineargradient" || tag == "radialgradient")
            {
                // A later gradient with the same id replaces an earlier one.
                if (!string.IsNullOrEmpty(id)) doc.Gradients[id] = ParseGradient(node);
            }
            else if (tag == "clippath")
            {
                // A later clipPath with the same id replaces an earlier one.
                if (!string.IsNullOrEmpty(id)) doc.Clips[id] = ParseClip(node);
            }
            else if (!string.IsNullOrEmpty(id) && !doc.Defs.ContainsKey(id) && IsGraphical(tag))
            {
                SvgElement el = ParseElement(node, new SvgStyle(), doc);
                if (el != null) doc.Defs[id] = el;
            }
            // Children are visited even after the element itself was stored, so nested gradients,
            // clips and ids inside a registered group are found too.
            foreach (XmlNode child in node.ChildNodes) Preload(child, doc);
        }

        private static bool IsGraphical(string name)
        {
            switch (name)
            {
                case "g": case "svg": case "symbol": case "path": case "rect": case "circle":
                case "ellipse": case "line": case "polyline": case "polygon": case "text": case "use":
                    return true;
                default: return false;
            }
        }

        /// <summary>
        /// Reads a linearGradient or radialGradient element into an SvgGradient, including its
        /// geometry, transform, href and stops. The defaults are x2 = 1 with the other linear
        /// coordinates 0, so the gradient runs horizontally across the box, and 0.5 for cx, cy and
        /// r.
        /// </summary>
        private static SvgGradient ParseGradient(XmlNode node)
        {
            SvgGradient g = new SvgGradient();
            g.IsRadial = string.Equals(node.LocalName, "radialGradient", StringComparison.OrdinalIgnoreCase);
            string units = SvgValue.Attr(node, "gradientUnits");
            // Any value containing "userSpaceOnUse" anywhere, in any case, selects user space.
            // Anything else, including an absent attribute, means objectBoundingBox.
            g.UserSpaceOnUse = !string.IsNullOrEmpty(units) && units.IndexOf("userSpaceOnUse", StringComparison.OrdinalIgnoreCase) >= 0;
            // Coordinates are parsed with 1 as the percentage base, the unit box used for
            // objectBoundingBox gradients. The same base is used when the units are
            // userSpaceOnUse.
            float percentBase = 1;

            if (!g.IsRadial)
            {
                g.X1 = Len(SvgValue.Attr(node, "x1"), percentBase, 0);
                g.Y1 = Len(SvgValue.Attr(node, "y1"), percentBase, 0);
                g.X2 = Len(SvgValue.Attr(node, "x2"), percentBase, 1);
                g.Y2 = Len(SvgValue.Attr(node, "y2"), percentBase, 0);
            }
            else
            {
                g.Cx = Len(SvgValue.Attr(node, "cx"), percentBase, 0.5f);
                g.Cy = Len(SvgValue.Attr(node, "cy"), percentBase, 0.5f);
                g.R = Len(SvgValue.Attr(node, "r"), percentBase, 0.5f);
                string fx = SvgValue.Attr(node, "fx");
                string fy = SvgValue.Attr(node, "fy");
                // HasFocus records whether a focal point was given. Without one, Fx and Fy equal
                // Cx and Cy.
                g.HasFocus = !string.IsNullOrEmpty(fx) || !string.IsNullOrEmpty(fy);
                g.Fx = Len(fx, percentBase, g.Cx);
                g.Fy = Len(fy, percentBase, g.Cy);
            }
            g.Transform = SvgValue.ParseTransform(SvgValue.Attr(node, "gradientTransform"));
            // The href is read through AttrNs, unlike other attributes. It is followed only in
            // ResolveGradientLinks.
            g.Href = SvgValue.ReferenceId(SvgValue.AttrNs(node, "href"));

            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType != XmlNodeType.Element) continue;
                if (!string.Equals(child.LocalName, "stop", StringComparison.OrdinalIgnoreCase)) continue;

                SvgGradientStop stop = new SvgGradientStop();
                float offset;
                // The offset uses the opacity parser. A missing or unparseable offset becomes 0.
                if (SvgValue.TryParseOpacity(SvgValue.Attr(child, "offset"), out offset)) stop.Offset = offset;
                else stop.Offset = 0;
                Color c;
                // An unparseable or missing stop-color gives opaque black.
                if (!SvgValue.TryParseColor(SvgValue.Attr(child, "stop-color"), out c)) c = Color.Black;
                float opacity = 1;
                SvgValue.TryParseOpacity(SvgValue.Attr(child, "stop-opacity"), out opacity);

                List<KeyValuePair<string, string>> decls = new List<KeyValuePair<string, string>>();
                // Declarations in the stop's inline style are applied after the attributes, so
                // they override them.
                SvgValue.ParseStyleDeclarations(SvgValue.Attr(child, "style"), decls);
                foreach (KeyValuePair<string, string> d in decls)
                {
                    if (d.Key == "stop-color")
                    {
                        SvgValue.TryParseColor(d.Value, out c);
                    }
                    else if (d.Key == "stop-opacity")
                    {
                        SvgValue.TryParseOpacity(d.Value, out opacity);
                    }
                    else if (d.Key == "offset")
                    {
                        float o;
                        if (SvgValue.TryParseOpacity(d.Value, out o)) stop.Offset = o;
                    }
                }
                // Stop opacity becomes the alpha channel. For example, stop-opacity 0.5 gives
                // 127.5, which Math.Round turns into 128 (round half to even), combined with the
                // stop's RGB.
                stop.Color = Color.FromArgb((int)Math.Round(opacity * 255), c);
                g.Stops.Add(stop);
            }
            // Stops are stored in document order and then passed to SortStops before the gradient
            // is returned.
            g.SortStops();
            return g;
        }

        private static void ResolveGradientLinks(SvgDocument doc)
        {
            // Only a gradient with no stops of its own is filled from its href target. It then
            // takes the target's stops, its kind and all its geometry, so its own coordinates are
            // replaced. Its gradientTransform is kept. Only one level of href is followed. If the
            // target is itself a stopless linked gradient, whether it already has stops depends on
            // dictionary order.
            foreach (KeyValuePair<string, SvgGradient> pair in new List<KeyValuePair<string, SvgGradient>>(doc.Gradients))
            {
                SvgGradient g = pair.Value;
                if (g.Stops.Count == 0 && !string.IsNullOrEmpty(g.Href) && doc.Gradients.ContainsKey(g.Href))
                {
                    SvgGradient parent = doc.Gradients[g.Href];
                    // Stop objects are shared with the referenced gradient, not copied.
                    g.Stops.AddRange(parent.Stops);
                    g.IsRadial = parent.IsRadial;
                    g.UserSpaceOnUse = parent.UserSpaceOnUse;
                    g.X1 = parent.X1; g.Y1 = parent.Y1; g.X2 = parent.X2; g.Y2 = parent.Y2;
                    g.Cx = parent.Cx; g.Cy = parent.Cy; g.R = parent.R; g.Fx = parent.Fx; g.Fy = parent.Fy;
                    g.HasFocus = parent.HasFocus;
                }
            }
        }

        /// <summary>
        /// Merges every element child of a clipPath into one GraphicsPath. Each child is built with
        /// a fresh style and a null document, so percentages resolve against the 300 by 150
        /// defaults in BuildShapePath. Children that are not basic shapes, such as g or use,
        /// produce no path and are left out.
        /// </summary>
        private static SvgClip ParseClip(XmlNode node)
        {
            GraphicsPath all = new GraphicsPath();
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType != XmlNodeType.Element) continue;
                SvgStyle st = new SvgStyle();
                GraphicsPath p = BuildShapePath(child, st, null);
                // connect = false keeps each child shape as its own figure rather than joining it
                // to the previous one.
                if (p != null) all.AddPath(p, false);
            }
            SvgClip c = new SvgClip();
            c.Path = all;
            // Only the clipPath element's own transform is kept. A transform attribute on its
            // children is not read.
            c.Transform = SvgValue.ParseTransform(SvgValue.Attr(node, "transform"));
            return c;
        }

        /// <summary>
        /// Extracts simple class rules from a CSS stylesheet into rules, keyed by class name
        /// without the dot. Each later rule for the same class replaces the earlier list rather
        /// than merging with it.
        /// </summary>
        private static void ParseStyleSheet(string css, Dictionary<string, List<KeyValuePair<string, string>>> rules)
        {
            if (string.IsNullOrEmpty(css)) return;
            // strip comments
            StringBuilder sb = new StringBuilder();
            int i = 0;
            while (i < css.Length)
            {
                if (i + 1 < css.Length && css[i] == '/' && css[i + 1] == '*')
                {
                    int end = css.IndexOf("*/", i + 2);
                    i = (end < 0) ? css.Length : end + 1;
                }
                else sb.Append(css[i]);
                i++;
            }
            css = sb.ToString();
            int pos = 0;
            while (pos < css.Length)
            {
                int open = css.IndexOf('{', pos);
                if (open < 0) break;
                int close = css.IndexOf('}', open + 1);
                if (close < 0) break;
                // The selector is the text from the end of the previous block up to '{'. Nested
                // braces, as in @media blocks, are not tracked.
                string selector = css.Substring(pos, open - pos);
                string body = css.Substring(open + 1, close - open - 1);
                pos = close + 1;
                selector = selector.Trim();
                // An at-rule header, such as @font-face, is skipped together with the body up to
                // its first closing brace.
                if (selector.Length == 0 || selector.StartsWith("@")) continue;
                List<KeyValuePair<string, string>> decls = new List<KeyValuePair<string, string>>();
                SvgValue.ParseStyleDeclarations(body, decls);
                if (decls.Count == 0) continue;
                string[] selectors = selector.Split(',');
                // Reusing i is harmless here, because the comment-stripping loop that used it has
                // finished.
                for (i = 0; i < selectors.Length; i++)
                {
                    string s = selectors[i].Trim();
                    // Only selectors beginning with '.' are kept. Descendant, child, sibling and
                    // pseudo-class forms are rejected. For example, ".a, .b" registers both a and
                    // b with the same declaration list.
                    if (!s.StartsWith(".")) continue;
                    string name = s.Substring(1).Trim();
                    if (name.Length == 0 || name.IndexOf(' ') >= 0 || name.IndexOf(':') >= 0 || name.IndexOf('>') >= 0 || name.IndexOf('+') >= 0) continue;
                    rules[name] = decls;
                }
            }
        }

        /// <summary>
        /// Parses each child against the given inherited style and appends the non-null results, so
        /// comments, text nodes and skipped elements leave no entry.
        /// </summary>
        private static void ParseChildren(XmlNode node, SvgGroup parent, SvgStyle parentStyle, SvgDocument doc)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                SvgElement el = ParseElement(child, parentStyle, doc);
                if (el != null) parent.Children.Add(el);
            }
        }

        /// <summary>
        /// Builds one render-tree element for a node, or returns null when the node is not
        /// rendered. The non-rendering container tags are rejected before any style is computed.
        /// Each element that is built increments doc.ElementCount, including those built during
        /// Preload.
        /// </summary>
        private static SvgElement ParseElement(XmlNode node, SvgStyle parentStyle, SvgDocument doc)
        {
            if (node == null || node.NodeType != XmlNodeType.Element) return null;
            string tag = node.LocalName.ToLowerInvariant();
            switch (tag)
            {
                case "defs": case "clippath": case "lineargradient": case "radialgradient":
                case "pattern": case "marker": case "symbol": case "mask": case "style":
                case "script": case "metadata": case "title": case "desc": case "foreignobject":
                    return null;
            }

            SvgStyle style = CreateStyle(node, parentStyle, doc);
            // display:none, from an attribute, a class or an inline style, drops the element and
            // its whole subtree.
            if (!style.Display) return null;

            switch (tag)
            {
                // a and switch are flattened to plain groups. All children of a switch are kept,
                // not just the first match.
                case "g": case "a": case "switch":
                {
                    SvgGroup group = new SvgGroup();
                    SetCommon(group, node, style, doc);
                    ParseChildren(node, group, style, doc);
                    doc.ElementCount++;
                    return group;
                }
                case "svg":
                {
                    SvgGroup group = new SvgGroup();
                    SetCommon(group, node, style, doc);
                    float pw = doc.ContentBox.Width, ph = doc.ContentBox.Height;
                    float x = Len(SvgValue.Attr(node, "x"), pw, 0);
                    float y = Len(SvgValue.Attr(node, "y"), ph, 0);
                    // The x and y offset is composed with the element's own transform. Appending
                    // that transform after the translation means the offset is applied first. For
                    // example, x=10, y=5 with transform scale(2) maps (0,0) to (10,5) and then to
                    // (20,10). The replaced matrix is disposed.
                    if (x != 0 || y != 0)
                    {
                        Matrix tr = new Matrix();
                        tr.Translate(x, y, MatrixOrder.Append);
                        if (group.Transform != null) { tr.Multiply(group.Transform, MatrixOrder.Append); group.Transform.Dispose(); }
                        group.Transform = tr;
                    }
                    ParseChildren(node, group, style, doc);
                    doc.ElementCount++;
                    return group;
                }
                case "use":
                {
                    string href = SvgValue.ReferenceId(SvgValue.AttrNs(node, "href"));
                    // A use whose target is missing from Defs, or that has no href, produces
                    // nothing.
                    if (string.IsNullOrEmpty(href) || !doc.Defs.ContainsKey(href)) return null;
                    SvgGroup group = new SvgGroup();
                    SetCommon(group, node, style, doc);
                    float pw = doc.ContentBox.Width, ph = doc.ContentBox.Height;
                    float x = Len(SvgValue.Attr(node, "x"), pw, 0);
                    float y = Len(SvgValue.Attr(node, "y"), ph, 0);
                    if (x != 0 || y != 0)
                    {
                        Matrix tr = new Matrix();
                        tr.Translate(x, y, MatrixOrder.Append);
                        if (group.Transform != null) { tr.Multiply(group.Transform, MatrixOrder.Append); group.Transform.Dispose(); }
                        group.Transform = tr;
                    }
                    // The definition is deep-cloned so that each use owns its own matrices and
                    // paths. Its unset fill, stroke and stroke width take their values from this
                    // use's style.
                    group.Children.Add(CloneWithInheritance(doc.Defs[href], style));
                    doc.ElementCount++;
                    return group;
                }
                case "text":
                case "tspan":
                {
                    SvgTextElement text = new SvgTextElement();
                    SetCommon(text, node, style, doc);
                    // All descendant text, including tspan content, is joined into one string.
                    // Nested tspans are not parsed as separate elements, and their positions are
                    // not used.
                    text.Text = CollectText(node);
                    float pw = doc.ContentBox.Width, ph = doc.ContentBox.Height;
                    // x and y are read as single lengths against the content box width and height.
                    // They default to 0.
                    text.X = Len(SvgValue.Attr(node, "x"), pw, 0);
                    text.Y = Len(SvgValue.Attr(node, "y"), ph, 0);
                    doc.ElementCount++;
                    return text;
                }
                default:
                {
                    // Any other tag, including unknown ones, is tried as a basic shape. When
                    // BuildShapePath returns null, the element is dropped along with any children.
                    SvgShape shape = new SvgShape();
                    SetCommon(shape, node, style, doc);
                    shape.Path = BuildShapePath(node, style, doc);
                    if (shape.Path == null) return null;
                    doc.ElementCount++;
                    return shape;
                }
            }
        }

        private static void SetCommon(SvgElement e, XmlNode node, SvgStyle style, SvgDocument doc)
        {
            e.Id = SvgValue.Attr(node, "id");
            e.Style = style;
            e.Transform = SvgValue.ParseTransform(SvgValue.Attr(node, "transform"));
            // The clip reference comes only from the clip-path attribute. A clip-path in a class
            // or inline style is not read here.
            e.ClipPathId = SvgValue.ReferenceId(SvgValue.Attr(node, "clip-path"));
        }

        /// <summary>
        /// Builds the geometry for path, rect, circle, ellipse, line, polyline and polygon, using
        /// the element's fill rule. It returns null for other tags and for degenerate rects,
        /// circles, ellipses and point lists. With doc null, as for clip children, percentages
        /// resolve against 300 by 150.
        /// </summary>
        private static GraphicsPath BuildShapePath(XmlNode node, SvgStyle style, SvgDocument doc)
        {
            string tag = node.LocalName.ToLowerInvariant();
            float pw = (doc != null) ? doc.ContentBox.Width : 300;
            float ph = (doc != null) ? doc.ContentBox.Height : 150;
            // A missing coordinate, size or radius is 0, as in SVG.
            float defaultValue = 0;
            // Circle radii in percent use the normalized diagonal, sqrt((w² + h²) / 2). For 300 by
            // 150 that is sqrt(56250), about 237.2.
            float diagonal = (float)Math.Sqrt((pw * pw + ph * ph) / 2);

            switch (tag)
            {
                case "path":
                    return SvgPathParser.Parse(SvgValue.Attr(node, "d"), style.FillRule);
                case "rect":
                {
                    float x = Len(SvgValue.Attr(node, "x"), pw, defaultValue);
                    float y = Len(SvgValue.Attr(node, "y"), ph, defaultValue);
                    float w = Len(SvgValue.Attr(node, "width"), pw, defaultValue);
                    float h = Len(SvgValue.Attr(node, "height"), ph, defaultValue);
                    // A rect with zero or negative width or height produces no element. rx and ry
                    // are passed as given, and AddRoundRect handles a missing corner radius.
                    if (w <= 0 || h <= 0) return null;
                    float rx = Len(SvgValue.Attr(node, "rx"), pw, defaultValue);
                    float ry = Len(SvgValue.Attr(node, "ry"), ph, defaultValue);
                    GraphicsPath rect = new GraphicsPath();
                    rect.FillMode = style.FillRule;
                    SvgPathParser.AddRoundRect(rect, x, y, w, h, rx, ry);
                    return rect;
                }
                case "circle":
                {
                    float cx = Len(SvgValue.Attr(node, "cx"), pw, defaultValue);
                    float cy = Len(SvgValue.Attr(node, "cy"), ph, defaultValue);
                    float r = Len(SvgValue.Attr(node, "r"), diagonal, defaultValue);
                    if (r <= 0) return null;
                    GraphicsPath circle = new GraphicsPath();
                    circle.FillMode = style.FillRule;
                    SvgPathParser.AddEllipse(circle, cx, cy, r, r);
                    return circle;
                }
                case "ellipse":
                {
                    float cx = Len(SvgValue.Attr(node, "cx"), pw, defaultValue);
                    float cy = Len(SvgValue.Attr(node, "cy"), ph, defaultValue);
                    float rx = Len(SvgValue.Attr(node, "rx"), pw, defaultValue);
                    float ry = Len(SvgValue.Attr(node, "ry"), ph, defaultValue);
                    if (rx <= 0 || ry <= 0) return null;
                    GraphicsPath ellipse = new GraphicsPath();
                    ellipse.FillMode = style.FillRule;
                    SvgPathParser.AddEllipse(ellipse, cx, cy, rx, ry);
                    return ellipse;
                }
                case "line":
                {
                    float x1 = Len(SvgValue.Attr(node, "x1"), pw, defaultValue);
                    float y1 = Len(SvgValue.Attr(node, "y1"), ph, defaultValue);
                    float x2 = Len(SvgValue.Attr(node, "x2"), pw, defaultValue);
                    float y2 = Len(SvgValue.Attr(node, "y2"), ph, defaultValue);
                    // A line is always produced, even when both endpoints are equal or every
                    // coordinate is missing.
                    GraphicsPath line = new GraphicsPath();
                    line.FillMode = style.FillRule;
                    line.StartFigure();
                    line.AddLine(x1, y1, x2, y2);
                    return line;
                }
                case "polyline": case "polygon":
                {
                    List<float> pts = SvgValue.ParseNumberList(SvgValue.Attr(node, "points"));
                    // At least four numbers, that is two points, are required. The boolean closes
                    // the figure only for polygon.
                    if (pts.Count < 4) return null;
                    GraphicsPath poly = new GraphicsPath();
                    poly.FillMode = style.FillRule;
                    SvgPathParser.AddPoints(poly, pts, tag == "polygon");
                    return poly;
                }
            }
            return null;
        }

        /// <summary>
        /// Concatenates the character data of a text element's descendants in document order, with
        /// no whitespace normalization.
        /// </summary>
        private static string CollectText(XmlNode node)
        {
            StringBuilder sb = new StringBuilder();
            CollectText(node, sb);
            return sb.ToString();
        }

        private static void CollectText(XmlNode node, StringBuilder sb)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Text || child.NodeType == XmlNodeType.CDATA)
                {
                    sb.Append(child.Value);
                }
                else if (child.NodeType == XmlNodeType.Element)
                {
                    string tag = child.LocalName.ToLowerInvariant();
                    // Title, desc and metadata are skipped, so their text is not rendered as
                    // content.
                    if (tag == "title" || tag == "desc" || tag == "metadata") continue;
                    CollectText(child, sb);
                }
            }
        }

        /// <summary>
        /// Recursively deep-copies a preloaded definition for one use instance. Each clone gets a
        /// style merged with the given parent style, and children are merged against the clone's
        /// style. Element types other than group, shape and text return null and are omitted from
        /// the cloned group.
        /// </summary>
        private static SvgElement CloneWithInheritance(SvgElement source, SvgStyle parent)
        {
            if (source == null) return null;
            SvgGroup g = source as SvgGroup;
            if (g != null)
            {
                SvgGroup clone = new SvgGroup();
                clone.Id = g.Id;
                clone.Style = MergeInherited(g.Style, parent);
                if (g.Transform != null) clone.Transform = g.Transform.Clone();
                clone.ClipPathId = g.ClipPathId;
                for (int i = 0; i < g.Children.Count; i++)
                {
                    SvgElement child = CloneWithInheritance(g.Children[i], clone.Style);
                    if (child != null) clone.Children.Add(child);
                }
                return clone;
            }
            SvgShape s = source as SvgShape;
            if (s != null)
            {
                SvgShape clone = new SvgShape();
                clone.Id = s.Id;
                clone.Style = MergeInherited(s.Style, parent);
                if (s.Transform != null) clone.Transform = s.Transform.Clone();
                clone.ClipPathId = s.ClipPathId;
                // The path is cloned so that transforms applied to one instance cannot alter the
                // stored definition.
                if (s.Path != null) clone.Path = (GraphicsPath)s.Path.Clone();
                return clone;
            }
            SvgTextElement t = source as SvgTextElement;
            if (t != null)
            {
                SvgTextElement clone = new SvgTextElement();
                clone.Id = t.Id;
                clone.Style = MergeInherited(t.Style, parent);
                if (t.Transform != null) clone.Transform = t.Transform.Clone();
                clone.ClipPathId = t.ClipPathId;
                clone.Text = t.Text;
                clone.X = t.X;
                clone.Y = t.Y;
                return clone;
            }
            return null;
        }

        /// <summary>
        /// Copies style and carries over only fill, stroke and stroke width from parent. Stroke
        /// width carries over only when it was not set explicitly and is still 1. All other
        /// properties keep the values computed when the definition was preloaded.
        /// </summary>
        private static SvgStyle MergeInherited(SvgStyle style, SvgStyle parent)
        {
            SvgStyle result = style.Clone();
            if (parent == null) return result;
            if (!result.FillSet) result.Fill = parent.Fill;
            if (!result.StrokeSet) result.Stroke = parent.Stroke;
            if (!result.StrokeWidthSet && result.StrokeWidth == 1) result.StrokeWidth = parent.StrokeWidth;
            return result;
        }

        private static SvgStyle CreateStyle(XmlNode node, SvgStyle parentStyle, SvgDocument doc)
        {
            // Starting from a clone inherits every property from the parent. The Set flags are
            // cleared so that they record only what this element declares itself.
            SvgStyle st = parentStyle.Clone();
            st.FillSet = false;
            st.StrokeSet = false;
            st.StrokeWidthSet = false;

            List<KeyValuePair<string, string>> decls = new List<KeyValuePair<string, string>>();
            int i;
            for (i = 0; i < PresentationAttributes.Length; i++)
            {
                string value = SvgValue.Attr(node, PresentationAttributes[i]);
                // Present attributes are listed first, so class rules and then the inline style,
                // both appended later, override them when applied in order.
                if (!string.IsNullOrEmpty(value)) decls.Add(new KeyValuePair<string, string>(PresentationAttributes[i], value));
            }
            string cls = SvgValue.Attr(node, "class");
            if (!string.IsNullOrEmpty(cls) && doc != null)
            {
                // Class names are matched in the order written in the class attribute. A later
                // class's declarations override an earlier one's.
                string[] classes = cls.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                for (i = 0; i < classes.Length; i++)
                {
                    List<KeyValuePair<string, string>> rule;
                    if (doc.ClassRules.TryGetValue(classes[i], out rule)) decls.AddRange(rule);
                }
            }
            SvgValue.ParseStyleDeclarations(SvgValue.Attr(node, "style"), decls);

            // Apply font related properties first, then paint and geometry.
            for (i = 0; i < decls.Count; i++)
            {
                string key = decls[i].Key;
                // The first pass settles color and font-size, so an inline `fill:currentColor;
                // color:red` still fills red, and em-based lengths in the second pass use this
                // element's own font size.
                if (Array.IndexOf(FontAttributes, key) >= 0) ApplyDeclaration(st, key, decls[i].Value, doc);
            }
            for (i = 0; i < decls.Count; i++)
            {
                string key = decls[i].Key;
                if (Array.IndexOf(FontAttributes, key) < 0) ApplyDeclaration(st, key, decls[i].Value, doc);
            }
            return st;
        }

        /// <summary>
        /// Applies one property to st. Unrecognized names, including clip-path, and empty values
        /// are ignored, and invalid values generally leave the inherited value in place.
        /// </summary>
        private static void ApplyDeclaration(SvgStyle st, string name, string value, SvgDocument doc)
        {
            if (string.IsNullOrEmpty(value)) return;
            string v = value.Trim();
            switch (name)
            {
                case "color":
                {
                    Color c;
                    if (SvgValue.TryParseColor(v, out c)) st.CurrentColor = c;
                    break;
                }
                case "fill":
                {
                    SvgPaint paint = ParsePaint(v, st.CurrentColor, doc);
                    // An unparseable paint leaves the inherited fill with FillSet still false, so
                    // MergeInherited may later replace it.
                    if (paint != null) { st.Fill = paint; st.FillSet = true; }
                    break;
                }
                case "stroke":
                {
                    SvgPaint paint = ParsePaint(v, st.CurrentColor, doc);
                    if (paint != null) { st.Stroke = paint; st.StrokeSet = true; }
                    break;
                }
                case "fill-rule":
                    // Only "evenodd" selects alternate filling. Any other value, including invalid
                    // ones, selects nonzero (Winding).
                    st.FillRule = v.Equals("evenodd", StringComparison.OrdinalIgnoreCase) ? FillMode.Alternate : FillMode.Winding;
                    break;
                case "fill-opacity":
                {
                    float opacity;
                    if (SvgValue.TryParseOpacity(v, out opacity)) st.FillOpacity = opacity;
                    break;
                }
                case "stroke-opacity":
                {
                    float opacity;
                    if (SvgValue.TryParseOpacity(v, out opacity)) st.StrokeOpacity = opacity;
                    break;
                }
                case "stroke-width":
                {
                    // StrokeWidthSet is set even if the value does not parse, and the width is
                    // whatever ParseLength returns.
                    st.StrokeWidth = SvgValue.ParseLength(v, st.FontSize, st.FontSize);
                    st.StrokeWidthSet = true;
                    break;
                }
                case "stroke-linecap":
                    st.Cap = v.Equals("round", StringComparison.OrdinalIgnoreCase) ? SvgLineCap.Round :
                        (v.Equals("square", StringComparison.OrdinalIgnoreCase) ? SvgLineCap.Square : SvgLineCap.Butt);
                    break;
                case "stroke-linejoin":
                    st.Join = v.Equals("round", StringComparison.OrdinalIgnoreCase) ? SvgLineJoin.Round :
                        (v.Equals("bevel", StringComparison.OrdinalIgnoreCase) ? SvgLineJoin.Bevel : SvgLineJoin.Miter);
                    break;
                case "stroke-miterlimit":
                {
                    float limit = SvgValue.ParseNumber(v, st.MiterLimit);
                    if (limit > 0) st.MiterLimit = limit;
                    break;
                }
                case "stroke-dasharray":
                    // Parsed with the stroke width current at this point, so a stroke-width that
                    // comes later in the declaration list is not seen.
                    st.DashArray = SvgValue.ParseDashArray(v, st.StrokeWidth);
                    break;
                case "stroke-dashoffset":
                    st.DashOffset = SvgValue.ParseLength(v, st.FontSize, st.FontSize);
                    break;
                case "opacity":
                {
                    float opacity;
                    if (SvgValue.TryParseOpacity(v, out opacity)) st.Opacity = opacity;
                    break;
                }
                case "display":
                    st.Display = !v.Equals("none", StringComparison.OrdinalIgnoreCase);
                    break;
                case "visibility":
                    st.Visible = !(v.Equals("hidden", StringComparison.OrdinalIgnoreCase) ||
                                   v.Equals("collapse", StringComparison.OrdinalIgnoreCase));
                    break;
                case "font-family":
                    st.FontFamily = ParseFontFamily(v);
                    break;
                case "font-size":
                {
                    float size = SvgValue.ParseLength(v, st.FontSize, st.FontSize);
                    if (size > 0) st.FontSize = size;
                    break;
                }
                case "font-weight":
                    st.Bold = v.Equals("bold", StringComparison.OrdinalIgnoreCase) || v.Equals("bolder", StringComparison.OrdinalIgnoreCase);
                    // Numeric weights of 600 or more also count as bold. For example, "700" is
                    // bold, while "normal" parses to the fallback 0 and is not bold.
                    if (!st.Bold)
                    {
                        if (SvgValue.ParseNumber(v, 0) >= 600) st.Bold = true;
                    }
                    break;
                case "font-style":
                    st.Italic = v.Equals("italic", StringComparison.OrdinalIgnoreCase) || v.Equals("oblique", StringComparison.OrdinalIgnoreCase);
                    break;
                case "text-anchor":
                    st.TextAnchor = v.Equals("middle", StringComparison.OrdinalIgnoreCase) ? StringAlignment.Center :
                        (v.Equals("end", StringComparison.OrdinalIgnoreCase) ? StringAlignment.Far : StringAlignment.Near);
                    break;
            }
        }

        /// <summary>
        /// Resolves a fill or stroke value. "none" and currentColor come first. Then an id
        /// reference to a known gradient is tried, then a plain color. null means the value is
        /// ignored. A url to an unknown id falls through to color parsing.
        /// </summary>
        private static SvgPaint ParsePaint(string value, Color currentColor, SvgDocument doc)
        {
            string v = value.Trim();
            if (v.Equals("none", StringComparison.OrdinalIgnoreCase)) return SvgPaint.None;
            // currentColor takes the color in effect when this declaration is applied, not a later
            // value.
            if (v.Equals("currentColor", StringComparison.OrdinalIgnoreCase)) return new SvgPaint(currentColor);
            string id = SvgValue.ReferenceId(v);
            if (id != null && doc != null && doc.Gradients.ContainsKey(id)) return new SvgPaint(doc.Gradients[id]);
            Color c;
            if (SvgValue.TryParseColor(v, out c)) return new SvgPaint(c);
            return null;
        }

        private static string ParseFontFamily(string value)
        {
            // Only the first non-empty family in the list is used. Later fallbacks are ignored
            // even if that font is not installed.
            string[] parts = value.Split(',');
            int i;
            for (i = 0; i < parts.Length; i++)
            {
                string f = parts[i].Trim().Trim('"', '\'');
                if (f.Length == 0) continue;
                // Generic family keywords are replaced with fixed font names. An empty list gets
                // the same default as sans-serif.
                if (f.Equals("serif", StringComparison.OrdinalIgnoreCase)) return "Times New Roman";
                if (f.Equals("sans-serif", StringComparison.OrdinalIgnoreCase)) return "Microsoft YaHei";
                if (f.Equals("monospace", StringComparison.OrdinalIgnoreCase)) return "Consolas";
                return f;
            }
            return "Microsoft YaHei";
        }

        /// <summary>
        /// A missing attribute gives defaultValue. Otherwise the text goes to ParseLength against
        /// percentBase with 16 as the last argument. No range check is applied, so negative lengths
        /// pass through to the caller.
        /// </summary>
        private static float Len(string value, float percentBase, float defaultValue)
        {
            if (string.IsNullOrEmpty(value)) return defaultValue;
            return SvgValue.ParseLength(value, percentBase, 16);
        }
    }
}
