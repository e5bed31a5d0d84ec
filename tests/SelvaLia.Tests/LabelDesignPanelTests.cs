/*
 * Tests LabelDesignPanel as the label window uses it. The areas covered are rendering of every
 * object type, barcode sizing and decoding, mouse drag, resize and marquee selection, alignment,
 * rotation, z-order, copy and paste, read-only mode, text auto-sizing, and the content and serial
 * resolution used for printing. MousePanel subclasses the panel so tests can call its protected
 * mouse and key handlers with millimetre positions. Geometry is checked in the document's
 * millimetre coordinates, and drawing by counting dark pixels in RenderPage output on a white
 * bitmap. Most tests start from NewPanel: an empty document of the given label size at zoom 1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace SelvaLia.Tests
{
    public class LabelDesignPanelTests
    {
        // 模拟鼠标（LabelForm 里的用户操作）
        private class MousePanel : LabelDesignPanel
        {
            public void Down(float xMm, float yMm) { OnMouseDown(Args(xMm, yMm, 1)); }
            public void Drag(float xMm, float yMm) { OnMouseMove(Args(xMm, yMm, 0)); }
            public void Up(float xMm, float yMm) { OnMouseUp(Args(xMm, yMm, 1)); }
            /// <summary>
            /// Issues press, double-click and release in that order at the same point.
            /// </summary>
            public void DoubleClickAt(float xMm, float yMm) { Down(xMm, yMm); OnDoubleClick(EventArgs.Empty); Up(xMm, yMm); }
            public void Key(Keys k) { OnKeyDown(new KeyEventArgs(k)); }
            private MouseEventArgs Args(float xMm, float yMm, int clicks)
            {
                // Millimetres become client pixels through MmToPx plus the paper offset, rounded
                // to whole pixels. clicks is 1 for press and release and 0 for moves.
                return new MouseEventArgs(MouseButtons.Left, clicks, PaperOffsetX + (int)Math.Round(MmToPx(xMm)), PaperOffsetY + (int)Math.Round(MmToPx(yMm)), 0);
            }
        }

        private static MousePanel NewPanel(double w, double h)
        {
            MousePanel p = new MousePanel();
            LabelDocument doc = new LabelDocument();
            doc.LabelWidth = w;
            doc.LabelHeight = h;
            p.Document = doc;
            p.SetZoom(1f);
            return p;
        }

        private static LabelObject Add(LabelDesignPanel p, DesignTool tool, double x, double y)
        {
            // CreateTemplateObject gives the tool's default object. Image objects are auto-fitted
            // before they are added, so their size comes from the picture.
            LabelObject o = p.CreateTemplateObject(tool);
            o.X = x;
            o.Y = y;
            if (o.ObjectType == ObjectType.Image) p.AutoFitObject(o);
            p.AddObject(o);
            return o;
        }

        private static LabelObject Box(LabelDesignPanel p, double x, double y, double w, double h)
        {
            LabelObject o = Add(p, DesignTool.Rectangle, x, y);
            // Size is set after adding, so the box keeps exactly w by h.
            o.Width = w;
            o.Height = h;
            return o;
        }

        // 鼠标位置按整像素取，允许 0.3mm 误差
        private static void Near(double expected, double actual)
        {
            Assert.True(Math.Abs(expected - actual) < 0.3, expected + " != " + actual);
        }

        private static Bitmap Render(LabelDesignPanel p)
        {
            // The bitmap covers the whole paper, rounded up to whole pixels. The white background
            // means only drawn ink reads as dark.
            Bitmap bmp = new Bitmap((int)Math.Ceiling(p.MmToPx(p.Document.PaperWidth)), (int)Math.Ceiling(p.MmToPx(p.Document.PaperHeight)));
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                p.RenderPage(g);
            }
            return bmp;
        }

        private static int DarkPixels(Bitmap bmp, LabelDesignPanel p, double x, double y, double w, double h)
        {
            int n = 0;
            // The scanned rectangle is widened by 0.5 mm on each side and clamped to the bitmap.
            // For example, x 2 with w 10 scans from MmToPx(1.5) to MmToPx(12.5).
            int x0 = Math.Max(0, (int)p.MmToPx(x - 0.5)), y0 = Math.Max(0, (int)p.MmToPx(y - 0.5));
            int x1 = Math.Min(bmp.Width, (int)p.MmToPx(x + w + 0.5)), y1 = Math.Min(bmp.Height, (int)p.MmToPx(y + h + 0.5));
            for (int yy = y0; yy < y1; yy++)
                for (int xx = x0; xx < x1; xx++)
                    if (bmp.GetPixel(xx, yy).GetBrightness() < 0.5f) n++;
            return n;
        }

        [Fact]
        public void RenderPage_DrawsEveryObjectTypeWhereItLies_AndLeavesDisabledOut()
        {
            MousePanel p = NewPanel(110, 70);
            // A solid black 40×40 PNG gives the image object something to fill its box with.
            string png = Path.Combine(Path.GetTempPath(), "ldp_test_" + Guid.NewGuid().ToString("N") + ".png");
            using (Bitmap img = new Bitmap(40, 40))
            {
                using (Graphics g = Graphics.FromImage(img)) g.Clear(Color.Black);
                img.Save(png, ImageFormat.Png);
            }
            p.PendingImagePath = png;
            List<LabelObject> objs = new List<LabelObject>();
            objs.Add(Add(p, DesignTool.Text, 2, 2));
            objs.Add(Add(p, DesignTool.Barcode1D, 30, 2));
            objs.Add(Add(p, DesignTool.QrCode, 80, 2));
            objs.Add(Add(p, DesignTool.Line, 2, 25));
            objs.Add(Add(p, DesignTool.Slash, 40, 22));
            objs.Add(Add(p, DesignTool.Rectangle, 60, 22));
            LabelObject ellipse = Add(p, DesignTool.Rectangle, 80, 22);
            ellipse.ObjectType = ObjectType.Ellipse;
            objs.Add(ellipse);
            LabelObject table = Add(p, DesignTool.Table, 2, 40);
            table.TableCellTexts = new string[] { "A", null };
            objs.Add(table);
            objs.Add(Add(p, DesignTool.Image, 45, 40));
            LabelObject rfid = Add(p, DesignTool.Rfid, 65, 40);   // 只在画布上标记，不印出
            LabelObject rotated = Add(p, DesignTool.Text, 2, 58);
            rotated.Text = "ROTATED";
            p.SyncTextBounds(rotated);
            p.SelectObject(rotated, false);
            // The text is turned by 90° before it is moved, so its box is already swapped when
            // placed at 95,36.
            p.RotateSelected(90);
            rotated.X = 95;
            rotated.Y = 36;
            objs.Add(rotated);
            LabelObject svg = new LabelObject();
            svg.ObjectType = ObjectType.Image;
            svg.ImageData = System.Text.Encoding.UTF8.GetBytes("<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"40\" height=\"40\"><rect width=\"40\" height=\"40\" fill=\"black\"/></svg>");
            svg.X = 60;
            svg.Y = 56;
            p.SyncImageBounds(svg);
            p.AddObject(svg);
            objs.Add(svg);
            LabelObject hidden = Box(p, 45, 56, 12, 12);
            hidden.FillEnabled = true;
            hidden.FillColor = Color.Black;
            hidden.Enable = false;
            // Rendering happens after the PNG is deleted, so the image is drawn from what the
            // object had already loaded.
            File.Delete(png);

            using (Bitmap bmp = Render(p))
            {
                foreach (LabelObject o in objs)
                    Assert.True(DarkPixels(bmp, p, o.X, o.Y, o.Width, o.Height) > 10, o.ObjectType + " at " + o.X + "," + o.Y);
                // The lower half of the rotated box is checked on its own, so the text must run
                // along the whole turned box, not just its top.
                Assert.True(DarkPixels(bmp, p, rotated.X, rotated.Y + rotated.Height / 2, rotated.Width, rotated.Height / 2) > 10);
                // The 0.6 mm inset outweighs DarkPixels' 0.5 mm widening, so the scan stays 0.1 mm
                // inside the disabled box and must find none of its black fill.
                Assert.Equal(0, DarkPixels(bmp, p, hidden.X + 0.6, hidden.Y + 0.6, hidden.Width - 1.2, hidden.Height - 1.2));
                Assert.Equal(0, DarkPixels(bmp, p, rfid.X, rfid.Y, rfid.Width, rfid.Height));
            }
        }

        [Fact]
        public void BarcodeBoxFollowsItsBars_Code39Decodes_BlackBackReversesText()
        {
            MousePanel p = NewPanel(80, 40);
            // Zoom 4 gives each bar enough pixels for ZXing to decode the rendered image.
            p.SetZoom(4f);
            LabelObject bar = Add(p, DesignTool.Barcode1D, 5, 5);
            bar.Barcode1DType = Barcode1DType.Code39;
            bar.BarcodeData = "ABC-123";
            p.SyncTextBounds(bar);   // LabelForm 在属性窗口确定后调用
            // The box width equals the encoded module count times BarWidth, rounded to 2 decimals;
            // the QR check below applies the same rule to the matrix width.
            Assert.Equal(Math.Round(Barcode1D.Encode(Barcode1DType.Code39, "ABC-123", false, false).Length * bar.BarWidth, 2), bar.Width);
            LabelObject qr = Add(p, DesignTool.QrCode, 60, 5);
            qr.BarcodeData = new string('Q', 60);
            p.SyncTextBounds(qr);
            Assert.Equal(Math.Round(Barcode2D.CreateMatrix(qr.Barcode2DType, qr.BarcodeData, qr.ErrorCorrectionLevel, qr.QrVersion, false, qr.DataMatrixShape).Width * qr.BarWidth, 2), qr.Width);
            // Removing the QR code leaves the Code 39 symbol as the only code for the reader to
            // find.
            p.Document.Objects.Remove(qr);

            // 未勾选“起始/结束符”的 Code 39 照样能读；■ 使条码文字白字黑底
            using (Bitmap bmp = Render(p))
            {
                Assert.Equal("ABC-123", new ZXing.BarcodeReader().Decode(bmp).Text);
                // A 4 × 1 mm strip over the middle of the human-readable text, 1.5 mm above the
                // bottom, has few dark pixels for dark text on white and many once the back is
                // black.
                Assert.True(DarkPixels(bmp, p, bar.X + bar.Width / 2 - 2, bar.Y + bar.Height - 1.5, 4, 1) < 1000);
            }
            bar.FontBlackBack = true;
            using (Bitmap bmp = Render(p))
                Assert.True(DarkPixels(bmp, p, bar.X + bar.Width / 2 - 2, bar.Y + bar.Height - 1.5, 4, 1) > 1400);
        }

        [Fact]
        public void SaveImageExport_CloneAtOriginRendersIntoObjectSizedBitmap()
        {
            // LabelForm.SaveImageToPrinter：对象副本移到 (0,0)，位图按对象大小
            MousePanel p = NewPanel(60, 40);
            LabelObject o = Box(p, 30, 20, 10, 8);
            o.FillEnabled = true;
            o.FillColor = Color.Black;
            LabelDesignPanel clip = new LabelDesignPanel();
            clip.Document = new LabelDocument();
            LabelObject copy = o.Clone();
            copy.X = 0;
            copy.Y = 0;
            clip.Document.Objects.Add(copy);
            clip.SetZoom(1f);
            // At 96 pixels per inch a 10 × 8 mm box becomes 37 × 30 pixels, because the casts
            // truncate 37.8 and 30.2.
            using (Bitmap bmp = new Bitmap((int)(o.Width / 25.4 * 96), (int)(o.Height / 25.4 * 96)))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    clip.RenderPage(g);
                }
                Assert.True(bmp.GetPixel(bmp.Width / 2, bmp.Height / 2).GetBrightness() < 0.5f);
            }
            // Moving the clone to the origin leaves the original object where it was.
            Assert.Equal(30, o.X);
        }

        [Fact]
        public void Drag_MovesSelection_WithUndoProtocol_AndLockedStays()
        {
            MousePanel p = NewPanel(60, 40);
            LabelObject a = Box(p, 10, 10, 10, 5);
            LabelObject locked = Box(p, 40, 10, 10, 5);
            locked.Locked = true;
            List<bool> events = new List<bool>();
            // Each DocumentChanged records whether a gesture was still in progress.
            p.DocumentChanged += delegate { events.Add(p.IsInteracting); };

            p.SelectObject(a, false);
            p.SelectObject(locked, true);
            p.Down(15, 12);
            p.Drag(17, 13);
            // The press at (15,12) lies inside a. Moving to (20,15) is a 5 × 3 mm drag, which
            // takes a from (10,10) to (15,13).
            p.Drag(20, 15);
            Assert.True(p.IsInteracting);
            p.Up(20, 15);

            Assert.False(p.IsInteracting);
            Near(15, a.X);
            Near(13, a.Y);
            Assert.Equal(40, locked.X);
            // Changes during the drag are raised while IsInteracting is true, and exactly one
            // change, the last, comes after release.
            Assert.True(events.Count >= 2);
            Assert.True(events[0]);
            Assert.False(events[events.Count - 1]);
            Assert.Single(events.FindAll(e => !e));

            // 拖到纸外被挡在纸内
            p.SelectObject(a, false);
            p.Down(18, 14.5f);
            // Dragging far to the right is clamped, so a's right edge sits on the 60 mm label
            // edge.
            p.Drag(200, 14.5f);
            p.Up(200, 14.5f);
            Near(60, a.X + a.Width);
        }

        [Fact]
        public void ClickSelectsGroupAsWhole_ResizeHandle_ArrowNudge_AndDocumentSetterIsSilent()
        {
            MousePanel p = NewPanel(60, 40);
            LabelObject a = Box(p, 5, 5, 10, 5);
            LabelObject b = Box(p, 30, 5, 10, 5);
            Box(p, 5, 25, 10, 5);
            p.SelectObject(a, false);
            p.SelectObject(b, true);
            p.GroupSelected();
            Assert.NotNull(a.GroupId);
            Assert.Equal(a.GroupId, b.GroupId);

            p.ClearSelection();
            p.Down(6, 6);
            // A click on one member selects the whole group, and the clicked object a ends up
            // second in SelectedObjects.
            p.Up(6, 6);
            Assert.Equal(2, p.SelectedObjects.Count);
            Assert.Same(a, p.SelectedObjects[1]);

            p.UngroupSelected();
            Assert.Null(a.GroupId);
            Assert.Null(b.GroupId);

            // 右下手柄改尺寸
            p.SelectObject(a, false);
            // (15,10) is a's bottom-right corner (5+10, 5+5). Dragging it to (20,12) gives width
            // 15 and height 7.
            p.Down(15, 10);
            p.Drag(20, 12);
            p.Up(20, 12);
            Near(15, a.Width);
            Near(7, a.Height);

            p.Key(Keys.Right);
            // An arrow key nudges the selection by 0.1 mm.
            Assert.Equal(5.1, a.X, 2);

            // 空白处拖框选
            p.Down(1, 20);
            // The marquee from (1,20) to (20,35) fully encloses only the box at y 25.
            p.Drag(20, 35);
            p.Up(20, 35);
            Assert.Single(p.SelectedObjects);
            Assert.Equal(25, p.SelectedObjects[0].Y);

            int changed = 0;
            p.DocumentChanged += delegate { changed++; };
            // Replacing the document raises no DocumentChanged and empties the selection.
            p.Document = new LabelDocument();
            Assert.Equal(0, changed);
            Assert.Empty(p.SelectedObjects);
        }

        [Fact]
        public void AlignDistributePageCenter_GiveExpectedPositions()
        {
            MousePanel p = NewPanel(100, 50);
            LabelObject a = Box(p, 10, 5, 10, 10);
            LabelObject b = Box(p, 30, 20, 20, 6);
            LabelObject c = Box(p, 70, 12, 10, 4);
            p.SelectAll();

            p.AlignSelected(AlignAction.Left);
            Assert.Equal(new double[] { 10, 10, 10 }, new double[] { a.X, b.X, c.X });
            p.AlignSelected(AlignAction.Bottom);
            // The bottoms were 15, 26 and 16, so all move to the lowest, 26.
            Assert.Equal(new double[] { 26, 26, 26 }, new double[] { a.Y + a.Height, b.Y + b.Height, c.Y + c.Height });
            p.AlignSelected(AlignAction.VerticalCenter);
            // After that, a spans 16 to 26 and c spans 22 to 26. Both centres land on 21, which is
            // both the middle of the combined span and a's own centre.
            Assert.Equal(21, a.Y + a.Height / 2, 2);
            Assert.Equal(21, c.Y + c.Height / 2, 2);

            a.X = 0; b.X = 20; c.X = 90;
            // a is at 0 (width 10), b has width 20, and c is at 90 (width 10). Equal 30 mm gaps
            // and equal centre spacing both put b at 40, and the outer objects stay put.
            p.DistributeSelected(true);
            Assert.Equal(0, a.X);
            Assert.Equal(40, b.X);
            Assert.Equal(90, c.X);

            p.SelectObject(c, false);
            p.PageCenterSelected(true);
            p.PageCenterSelected(false);
            // Centring c (10 × 4) on a 100 × 50 label gives X 45 and Y 23.
            Assert.Equal(45, c.X, 2);
            Assert.Equal(23, c.Y, 2);
        }

        [Fact]
        public void RotateObjectAndPage_KeepBoxSemantics()
        {
            MousePanel p = NewPanel(60, 40);
            LabelObject o = Box(p, 10, 10, 20, 10);
            p.SelectObject(o, false);
            p.RotateSelected(90);
            Assert.Equal(90, o.Rotation);
            // Rotating about the centre (20,15) turns a 20 × 10 box into 10 × 20 at (15,5);
            // rotating back restores it.
            Assert.Equal(new double[] { 15, 5, 10, 20 }, new double[] { o.X, o.Y, o.Width, o.Height });
            p.RotateSelected(-90);
            Assert.Equal(0, o.Rotation);
            Assert.Equal(new double[] { 10, 10, 20, 10 }, new double[] { o.X, o.Y, o.Width, o.Height });

            // 未分组对象各绕自身中心转，同组对象绕组中心转
            LabelObject g1 = Box(p, 40, 0, 10, 4);
            LabelObject g2 = Box(p, 40, 6, 10, 4);
            p.SelectObject(g1, false);
            p.SelectObject(g2, true);
            p.GroupSelected();
            p.SelectObject(o, true);
            p.RotateSelected(90);
            Assert.Equal(new double[] { 15, 5, 10, 20 }, new double[] { o.X, o.Y, o.Width, o.Height });
            // The group spans 40 to 50 by 0 to 10, with centre (45,5). A clockwise turn moves g1's
            // centre from (45,2) to (48,5) and g2's from (45,8) to (42,5), giving boxes at x 46
            // and 40. Meanwhile o still turns about its own centre.
            Assert.Equal(new double[] { 46, 0, 4, 10 }, new double[] { g1.X, g1.Y, g1.Width, g1.Height });
            Assert.Equal(new double[] { 40, 0, 4, 10 }, new double[] { g2.X, g2.Y, g2.Width, g2.Height });
            p.RotateSelected(-90);
            p.Document.Objects.Remove(g1);
            p.Document.Objects.Remove(g2);

            Size before = p.Size;
            // Turning the page clockwise changes 60 × 40 into 40 × 60. o's new X is the old height
            // minus its bottom (40 − 20 = 20), its new Y is its old X (10), and its rotation
            // becomes 90.
            p.RotatePage(true);
            Assert.Equal(40, p.Document.LabelWidth);
            Assert.Equal(60, p.Document.LabelHeight);
            Assert.Equal(new double[] { 20, 10, 10, 20 }, new double[] { o.X, o.Y, o.Width, o.Height });
            Assert.Equal(90, o.Rotation);
            // The panel resizes itself for the taller, narrower page.
            Assert.True(p.Size.Height > before.Height && p.Size.Width < before.Width);
        }

        [Fact]
        public void ZOrder_CopyPaste_Delete()
        {
            MousePanel p = NewPanel(60, 40);
            LabelObject a = Box(p, 5, 5, 10, 5);
            LabelObject b = Box(p, 20, 5, 10, 5);
            LabelObject c = Box(p, 35, 5, 10, 5);
            LabelDesignPanel asForm = p;   // LabelForm 的字段类型

            p.SelectObject(a, false);
            asForm.BringToFront();
            // SortedObjects lists the drawing order, so index 2 is the frontmost of three.
            Assert.Same(a, p.Document.SortedObjects()[2]);
            asForm.SendToBack();
            Assert.Same(a, p.Document.SortedObjects()[0]);
            Assert.True(a.Layer >= 0);
            // 前移/后移每次越过绘制顺序上相邻的一个对象
            p.SelectObject(c, false);
            p.SendBackward();
            // Starting from a, b, c: c steps back past b, then back past a, then forward past a
            // again.
            Assert.Equal(new[] { a, c, b }, p.Document.SortedObjects());
            p.SendBackward();
            Assert.Equal(new[] { c, a, b }, p.Document.SortedObjects());
            p.BringForward();
            Assert.Equal(new[] { a, c, b }, p.Document.SortedObjects());

            p.ClearSelection();
            Assert.Empty(p.CopySelected());
            p.SelectObject(a, false);
            p.SelectObject(b, true);
            p.GroupSelected();
            List<LabelObject> copies = p.CopySelected();
            List<LabelObject> pasted = new List<LabelObject>();
            foreach (LabelObject o in copies) pasted.Add(o.Clone());
            p.PasteObjects(pasted);
            // Pasted clones are added and selected, offset 2 mm from the originals. Pasting the
            // same copies again offsets them 2 mm more.
            Assert.Equal(5, p.Document.Objects.Count);
            Assert.Equal(pasted, p.SelectedObjects);
            Assert.Equal(a.X + 2, pasted[0].X);
            List<LabelObject> again = new List<LabelObject>();
            foreach (LabelObject o in copies) again.Add(o.Clone());
            p.PasteObjects(again);
            Assert.Equal(a.X + 4, again[0].X);
            // Deletes the second paste, which leaves five objects.
            p.DeleteSelected();
            p.SelectObject(pasted[0], false);
            // Selecting one pasted member selects its group. The pasted pair share a new GroupId,
            // distinct from the originals', and are layered above c.
            Assert.Equal(pasted[0].GroupId, pasted[1].GroupId);
            Assert.NotEqual(a.GroupId, pasted[0].GroupId);
            Assert.True(pasted[0].Layer > c.Layer && pasted[1].Layer > c.Layer);

            // Deleting the first pasted pair leaves the original three objects.
            p.DeleteSelected();
            Assert.Equal(3, p.Document.Objects.Count);
            Assert.Empty(p.SelectedObjects);
        }

        [Fact]
        public void PlaceAndDoubleClick_RaiseOnce_ReadOnlyRefusesEditsButKeepsSelection()
        {
            MousePanel p = NewPanel(60, 40);
            LabelObject a = Box(p, 10, 10, 10, 5);
            List<PlaceObjectEventArgs> places = new List<PlaceObjectEventArgs>();
            int opens = 0;
            p.PlaceObjectRequested += (s, e) => places.Add(e);
            p.DoubleClick += delegate { opens++; };
            // Both handlers share one counter, so a count of 1 means the double-click was reported
            // once, whichever of the two events carried it.
            p.EditObjectRequested += delegate { opens++; };

            p.ActiveTool = DesignTool.Text;
            p.Down(30, 20);
            // Placing happens on release, not on press, and reports the tool and the millimetre
            // position.
            Assert.Empty(places);
            p.Up(30, 20);
            Assert.Single(places);
            Assert.Equal(DesignTool.Text, places[0].Tool);
            Near(30, places[0].Xmm);
            Near(20, places[0].Ymm);

            p.ActiveTool = DesignTool.Select;
            p.DoubleClickAt(12, 12);
            Assert.Equal(1, opens);
            Assert.False(p.IsInteracting);

            // In read-only mode selection still works. Moves, nudges, edits, deletes, alignment,
            // rotation, paste and placement change nothing and raise no events.
            p.ReadOnly = true;
            int changed = 0;
            p.DocumentChanged += delegate { changed++; };
            p.SelectAll();
            Assert.Single(p.SelectedObjects);
            p.Down(12, 12);
            p.Drag(20, 20);
            p.Up(20, 20);
            p.Key(Keys.Left);
            p.DoubleClickAt(12, 12);
            p.DeleteSelected();
            p.AlignSelected(AlignAction.Left);
            p.RotateSelected(90);
            p.PasteObjects(new List<LabelObject> { new LabelObject() });
            p.ActiveTool = DesignTool.Text;
            p.Down(30, 20);
            p.Up(30, 20);
            Assert.Equal(0, changed);
            Assert.Equal(1, opens);
            Assert.Single(places);
            Assert.Equal(10, a.X);
            Assert.Equal(0, a.Rotation);
            Assert.Single(p.Document.Objects);
            Assert.Single(p.SelectedObjects);
        }

        [Fact]
        public void SyncTextBounds_HugsNormalText_WrapsParagraph_SwapsWhenRotated()
        {
            MousePanel p = NewPanel(100, 60);
            LabelObject t = Add(p, DesignTool.Text, 5, 5);
            t.Text = "AB";
            p.SyncTextBounds(t);
            double w2 = t.Width, h1 = t.Height;
            t.Text = "ABABABAB";
            int changed = 0;
            p.DocumentChanged += delegate { changed++; };
            p.SyncTextBounds(t);
            Assert.True(changed > 0);
            // Four times the text gives more than three times the width, with the same height, and
            // raises DocumentChanged.
            Assert.True(t.Width > w2 * 3);
            Assert.Equal(h1, t.Height, 1);

            // With TextType 3 the set width is kept and the text wraps onto more lines, so the
            // height grows past 2.5 times.
            t.TextType = 3;
            t.Width = w2 * 1.5;
            p.SyncTextBounds(t);
            Assert.Equal(w2 * 1.5, t.Width, 2);
            Assert.True(t.Height > h1 * 2.5);

            t.TextType = 0;
            // A 90° rotation swaps the measured sides, so the height exceeds the width.
            t.Rotation = 90;
            p.SyncTextBounds(t);
            Assert.True(t.Height > t.Width);

            // 工具栏改条码字体：尺寸不动，但要通知（撤销/未保存）
            LabelObject bc = Add(p, DesignTool.Barcode1D, 5, 30);
            double bw = bc.Width, bh = bc.Height;
            changed = 0;
            bc.FontBold = true;
            // Changing the barcode font raises exactly one DocumentChanged and leaves the size as
            // it was.
            p.SyncTextBounds(bc);
            Assert.Equal(1, changed);
            Assert.Equal(new double[] { bw, bh }, new double[] { bc.Width, bc.Height });
        }

        [Fact]
        public void ResolveContent_ComposesItemsSerialDateAndDatabase()
        {
            LabelDocument doc = new LabelDocument();
            DataTable table = new DataTable();
            table.Columns.Add("Name");
            table.Rows.Add("first");
            table.Rows.Add("second");
            doc.DbTable = table;
            doc.DatabaseFields = new string[] { "Name" };
            doc.DbIndex = 2;
            doc.SerialCounter = 3;

            LabelObject o = new LabelObject();
            o.DataItems = new List<LabelDataItem>
            {
                new LabelDataItem { Type = 0, Text = "N:" },
                new LabelDataItem { Type = 1, Text = "A098", SerialStep = 1 },
                new LabelDataItem { Type = 3, DatabaseField = "Name", Text = "x" },
                new LabelDataItem { Type = 0, Text = "/{Name}/" },
                new LabelDataItem { Type = 2, DateTimeType = 1, DateTimeOffset = 1 },
                new LabelDataItem { Type = 2, DateTimeFormat = "yyyy" },
            };
            // DbIndex 2 selects the row "second". The serial item adds SerialCounter × SerialStep
            // = 3 to 098, giving A101. {Name} is replaced even inside the literal text. The offset
            // date is tomorrow as yyyyMMdd, and the formatted one is this year.
            string expected = "N:A101second/second/" + DateTime.Now.AddDays(1).ToString("yyyyMMdd") + DateTime.Now.ToString("yyyy");
            Assert.Equal(expected, LabelDesignPanel.ResolveContent(doc, o));

            // 无数据项：对象自身的数据来源字段
            LabelObject bc = new LabelObject();
            bc.ObjectType = ObjectType.Barcode1D;
            bc.DataSource = 1;
            bc.BarcodeData = "0099";
            bc.SerialStep = 2;
            // Without data items, DataSource 1 counts from BarcodeData: 99 + 3 × 2 = 105, padded
            // to the original four digits.
            Assert.Equal("0105", LabelDesignPanel.ResolveContent(doc, bc));
            bc.DataSource = 2;
            bc.DateTimeType = 19;   // 月(16进制)
            Assert.Equal(DateTime.Now.Month.ToString("X"), LabelDesignPanel.ResolveContent(doc, bc));
        }

        [Fact]
        public void SerialAt_CountsInEachSerialType()
        {
            // The increment is the fourth argument times the sixth. Decimal 999 + 1 grows to 1000
            // when the fifth argument is false, and wraps to 000 at the same width when it is
            // true.
            Assert.Equal("1000", LabelDesignPanel.SerialAt("999", 0, null, 1, false, 1));
            Assert.Equal("000", LabelDesignPanel.SerialAt("999", 0, null, 1, true, 1));
            // Letters carry like digits: AZ + 1 is BA.
            Assert.Equal("BA", LabelDesignPanel.SerialAt("AZ", 1, null, 1, true, 1));
            Assert.Equal("0Z", LabelDesignPanel.SerialAt("0y", 2, null, 1, false, 1));
            // Hexadecimal keeps the prefix: 0xF0 + 8 × 2 = 0x100.
            Assert.Equal("X-0100", LabelDesignPanel.SerialAt("X-00F0", 3, null, 8, false, 2));
            // A custom alphabet "abc" counts in base 3. "abc" is 0,1,2, and adding 1 gives 0,2,0,
            // which is "aca".
            Assert.Equal("aca", LabelDesignPanel.SerialAt("abc", 4, "abc", 1, false, 1));
            // A step of 0 leaves the value unchanged.
            Assert.Equal("S7", LabelDesignPanel.SerialAt("S7", 0, null, 5, false, 0));
        }
    }
}
