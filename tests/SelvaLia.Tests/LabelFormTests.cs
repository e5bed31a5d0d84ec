/*
 * Drives LabelForm and its property dialogs end to end through public methods and private
 * handlers. It covers placing objects with each design tool, saving and reopening, undo and redo
 * depth, clipboard and zoom keys, and toolbar font changes. It also covers the label setup and
 * bar-width dialogs and the data tab of the text and barcode property forms. Each test shows the
 * form, answers the dialogs it opens through Ui.OnDialog or DialogsDuring, then asserts on
 * panel.Document or on the edited LabelObject. Positions are given in millimetres and become panel
 * pixels by adding PaperOffsetX or PaperOffsetY to MmToPx of the value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace SelvaLia.Tests
{
    public class LabelFormTests
    {
        [Fact]
        public void PlacingTextAndBarcodeSaveReopenAndUndoKeepsPrinterSettings()
        {
            // A GUID in the file name keeps parallel or repeated runs from overwriting each
            // other's file; the file is deleted after the form is disposed.
            string path = Path.Combine(Path.GetTempPath(), "selvalia-form-" + Guid.NewGuid().ToString("N") + ".spn");
            var doc = new LabelDocument { PrintMode = 2, PrinterPath = "127.0.0.1", Dpi = 300 };
            using (var form = new LabelForm(doc))
            {
                form.Show();
                LabelDesignPanel panel = form.DesignPanel;

                form.SetActiveTool(DesignTool.Text);
                Ui.OnDialog<TextPropertyForm>(null, DialogResult.OK);
                // A point 5 mm right and 5 mm down from the paper's corner, so the object lands
                // inside the label rather than on the surrounding canvas.
                Ui.Click(panel, panel.PaperOffsetX + (int)panel.MmToPx(5), panel.PaperOffsetY + (int)panel.MmToPx(5));
                Assert.Single(panel.Document.Objects);
                Assert.Equal(ObjectType.Text, panel.Document.Objects[0].ObjectType);

                form.SetActiveTool(DesignTool.Barcode1D);
                Ui.OnDialog<BarcodePropertyForm>(null, DialogResult.OK);
                Ui.Click(panel, panel.PaperOffsetX + (int)panel.MmToPx(5), panel.PaperOffsetY + (int)panel.MmToPx(20));
                Assert.Equal(2, panel.Document.Objects.Count);
                // After an object is placed the panel is expected to fall back to the Select tool
                // rather than keep the creation tool armed.
                Assert.Equal(DesignTool.Select, panel.ActiveTool);

                // SaveDocument writes to CurrentFile, and the test reloads that path from disk to
                // confirm the barcode was stored in second place.
                form.CurrentFile = path;
                form.SaveDocument();
                LabelDocument back = LabelDocument.Load(path);
                Assert.Equal(ObjectType.Barcode1D, back.Objects[1].ObjectType);

                // Undo removes the barcode but must leave document-level settings alone, so print
                // mode, printer path and Dpi still hold the values set at construction.
                form.Undo();
                Assert.Single(panel.Document.Objects);
                Assert.Equal(2, panel.Document.PrintMode);
                Assert.Equal("127.0.0.1", panel.Document.PrinterPath);
                Assert.Equal(300, panel.Document.Dpi);
                form.Redo();
                Assert.Equal(2, panel.Document.Objects.Count);
            }
            File.Delete(path);
        }

        /// <summary>
        /// Selects the tool and clicks at the given millimetre position on the paper; any dialog
        /// the tool opens must already be answered by the caller.
        /// </summary>
        private static void PlaceAt(LabelForm form, DesignTool tool, float xMm, float yMm)
        {
            LabelDesignPanel panel = form.DesignPanel;
            form.SetActiveTool(tool);
            Ui.Click(panel, panel.PaperOffsetX + (int)panel.MmToPx(xMm), panel.PaperOffsetY + (int)panel.MmToPx(yMm));
        }

        /// <summary>运行 act，期间出现的每个模态窗口都以“取消”关闭并记下；act 返回时计时器停止。</summary>
        private static List<Form> DialogsDuring(Action act)
        {
            // Forms already closed by this helper; a form stays modal and visible for a moment
            // after its DialogResult is set, and this list keeps it from being counted twice.
            var seen = new List<Form>();
            // A Windows Forms timer ticks on the UI thread, and ShowDialog keeps pumping messages,
            // so Tick still fires while a modal dialog blocks act.
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // Application.OpenForms is copied first because closing a form while enumerating
                // the live collection would change it mid-loop.
                foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
                {
                    if (!f.Modal || !f.Visible || seen.Contains(f)) continue;
                    seen.Add(f);
                    // Setting DialogResult on a modal form ends its ShowDialog, which lets act
                    // continue.
                    f.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
            try { act(); }
            finally { timer.Stop(); timer.Dispose(); }
            // An empty list means act opened no modal window at all.
            return seen;
        }

        [Fact]
        public void EachCreateToolOpensItsDialogAndPlacesItsObject_ImageWithoutDialog()
        {
            // A 40×20 PNG on disk that the Image tool later embeds without asking for a file.
            string png = Path.Combine(Path.GetTempPath(), "selvalia-img-" + Guid.NewGuid().ToString("N") + ".png");
            using (var bmp = new Bitmap(40, 20)) bmp.Save(png, ImageFormat.Png);
            using (var form = new LabelForm(new LabelDocument()))
            {
                form.Show();
                LabelDesignPanel panel = form.DesignPanel;

                // QrCode uses BarcodePropertyForm, and Line, Slash and Rectangle all use
                // LinePropertyForm, so each Ui.OnDialog sits just before the placement that opens
                // it.
                Ui.OnDialog<BarcodePropertyForm>(null, DialogResult.OK);
                PlaceAt(form, DesignTool.QrCode, 2, 2);
                Ui.OnDialog<LinePropertyForm>(null, DialogResult.OK);
                PlaceAt(form, DesignTool.Line, 2, 20);
                Ui.OnDialog<LinePropertyForm>(null, DialogResult.OK);
                PlaceAt(form, DesignTool.Slash, 20, 20);
                Ui.OnDialog<LinePropertyForm>(null, DialogResult.OK);
                PlaceAt(form, DesignTool.Rectangle, 40, 2);
                Ui.OnDialog<ObjectPropertyForm>(null, DialogResult.OK);
                PlaceAt(form, DesignTool.Table, 2, 25);
                // RFID 窗口底部两条停靠栏（通信目标、确定/取消）都看得见，确定键不被遮住；
                // 通信目标为设备路径时，读卡先把读卡指令写到设备
                bool buttonsShown = false;
                // device is an ordinary temporary file, so reading it back shows exactly what the
                // read button wrote to the target path.
                string device = Path.GetTempFileName();
                Ui.OnDialog(f => { f.DialogResult = DialogResult.OK; return true; });   // 选 RFID 工具时的提示框
                Ui.OnDialog<RFIDPropertyForm>(f =>
                {
                    buttonsShown = Ui.Field<Control>(f, "gTarget").Bottom <= Ui.Field<Control>(f, "bottom").Top;
                    Ui.Field<TextBox>(f, "_txtTarget").Text = device;
                    // The read button is pressed while the dialog is open, after the target text
                    // box points at the temporary file.
                    Ui.Call(f, "_btnHFRead_Click", f, EventArgs.Empty);
                }, DialogResult.OK);
                PlaceAt(form, DesignTool.Rfid, 40, 25);
                Assert.True(buttonsShown);
                // The whole command text, including the trailing CRLF, must be the only content of
                // the file.
                Assert.Equal("HR0,1,0,0,0,1,1\r\n", File.ReadAllText(device));
                File.Delete(device);

                panel.PendingImagePath = png;
                // The image tool takes its file from PendingImagePath, so placing it must open no
                // dialog.
                List<Form> dialogs = DialogsDuring(() => PlaceAt(form, DesignTool.Image, 30, 10));
                Assert.Empty(dialogs);

                var types = new List<ObjectType>();
                foreach (LabelObject o in panel.Document.Objects) types.Add(o.ObjectType);
                // Objects appear in the order they were placed, one per tool, with the image last.
                Assert.Equal(new[] { ObjectType.QrCode, ObjectType.Line, ObjectType.Slash, ObjectType.Rectangle,
                    ObjectType.Table, ObjectType.Rfid, ObjectType.Image }, types.ToArray());
                // Index 6 is the image, whose bytes must have been read from the PNG.
                Assert.NotNull(panel.Document.Objects[6].ImageData);
                Assert.Equal(DesignTool.Select, panel.ActiveTool);
            }
            File.Delete(png);
        }

        [Fact]
        public void DoubleClickOrPropertiesMenuOpensExactlyOneDialog()
        {
            var doc = new LabelDocument();
            doc.Objects.Add(new LabelObject { ObjectType = ObjectType.Text, X = 5, Y = 5, Width = 20, Height = 6 });
            using (var form = new LabelForm(doc))
            {
                form.Show();
                LabelDesignPanel panel = form.DesignPanel;
                // 10 mm by 7 mm lies inside the text object spanning 5 to 25 mm across and 5 to 11
                // mm down, so the click selects it.
                int x = panel.PaperOffsetX + (int)panel.MmToPx(10), y = panel.PaperOffsetY + (int)panel.MmToPx(7);
                Ui.Click(panel, x, y);
                // Both the double-click and the Properties menu must open exactly one dialog, the
                // text one; a second window would show up as a second entry.
                List<Form> dialogs = DialogsDuring(() => Ui.Call(panel, "OnDoubleClick", EventArgs.Empty));
                Assert.Single(dialogs);
                Assert.IsType<TextPropertyForm>(dialogs[0]);
                dialogs = DialogsDuring(() => Ui.Call(form, "_mProp_Click", form, EventArgs.Empty));
                Assert.Single(dialogs);
                Assert.IsType<TextPropertyForm>(dialogs[0]);
            }
        }

        [Fact]
        public void TableAndImageProperties_OkKeepsAnEmptyCell_Rotate90TurnsTheCanvas()
        {
            byte[] png;
            using (var bmp = new Bitmap(120, 40))
            using (var ms = new MemoryStream())
            {
                // A solid red fill lets the rotation check sample any interior pixel.
                using (Graphics g = Graphics.FromImage(bmp)) g.Clear(Color.Red);
                bmp.Save(ms, ImageFormat.Png);
                png = ms.ToArray();
            }
            // A one-column table whose middle cell is empty; OK must keep the empty string in
            // place rather than dropping it or shifting "c" up.
            var table = new LabelObject { ObjectType = ObjectType.Table, Width = 20, Height = 15, TableRows = 3, TableCols = 1, TableCellTexts = new[] { "a", "", "c" } };
            var image = new LabelObject { ObjectType = ObjectType.Image, X = 30, Width = 30, Height = 10, ImageData = png };
            var doc = new LabelDocument();
            doc.Objects.Add(table);
            doc.Objects.Add(image);
            using (var form = new LabelForm(doc))
            {
                form.Show();
                Ui.OnDialog<ObjectPropertyForm>(f => Ui.Call(f, "_btnOk_Click", f, EventArgs.Empty), DialogResult.OK);
                // The second argument is false in both calls, and each call is expected to return
                // true once its dialog is confirmed.
                Assert.True(form.OpenPropertyFor(table, false));
                Ui.OnDialog<ImagePropertyForm>(f =>
                {
                    Ui.Field<ComboBox>(f, "_cboResize").SelectedIndex = 7;   // 旋转90°
                    Ui.Call(f, "_btnApply_Click", f, EventArgs.Empty);
                    Ui.Call(f, "_btnOk_Click", f, EventArgs.Empty);
                }, DialogResult.OK);
                Assert.True(form.OpenPropertyFor(image, false));
            }
            // The three cells, including the empty middle one, must be unchanged after OK.
            Assert.Equal(new[] { "a", "", "c" }, table.TableCellTexts);
            using (var ms = new MemoryStream(image.ImageData))
            using (var bmp = new Bitmap(ms))
            {
                // A 120×40 image turned by 90 degrees becomes 40×120.
                Assert.Equal(new Size(40, 120), bmp.Size);
                // The pixel at (20, 110) exists only in the turned shape, and it must still be
                // red.
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(20, 110).ToArgb());
            }
        }

        [Fact]
        public void ObjectPropertyForm_QrVersionFontAndClearedImageSurviveOk()
        {
            // 程序只为表格打开此窗体；其余类型的页直接打开，像用户一样按确定
            foreach (int v in new[] { 1, 15, 40 })
            {
                var qr = new LabelObject { ObjectType = ObjectType.QrCode, QrVersion = v };
                using (var f = new ObjectPropertyForm(qr))
                {
                    // Versions 1, 15 and 40 cover both ends and the middle of the range; the combo
                    // shows the version as text and OK must write the same number back.
                    Assert.Equal(v.ToString(), Ui.Field<ComboBox>(f, "_cboQrVersion").SelectedItem);
                    Ui.Call(f, "_btnOk_Click", f, EventArgs.Empty);
                }
                Assert.Equal(v, qr.QrVersion);
            }
            // If OK took the font from a short list, this name would be replaced; the assert
            // requires it to survive unchanged.
            string font = FontFamily.Families[FontFamily.Families.Length - 1].Name;   // 不在前 30 个字体中
            var text = new LabelObject { ObjectType = ObjectType.Text, FontName = font };
            using (var f = new ObjectPropertyForm(text)) Ui.Call(f, "_btnOk_Click", f, EventArgs.Empty);
            Assert.Equal(font, text.FontName);

            string png = Path.GetTempFileName();
            using (var bmp = new Bitmap(4, 4)) bmp.Save(png, ImageFormat.Png);
            // ImageFilePath still names an existing file after the clear, so the second OK below
            // shows whether the form rebuilds ImageData from that path.
            var image = new LabelObject { ObjectType = ObjectType.Image, ImageFilePath = png, ImageData = File.ReadAllBytes(png) };
            using (var f = new ObjectPropertyForm(image))
            {
                Ui.Call(f, "_btnClearImage_Click", f, EventArgs.Empty);
                Ui.Call(f, "_btnOk_Click", f, EventArgs.Empty);
            }
            // Reopening and confirming without touching anything must not bring the cleared image
            // back.
            using (var f = new ObjectPropertyForm(image)) Ui.Call(f, "_btnOk_Click", f, EventArgs.Empty);
            Assert.Null(image.ImageData);
            File.Delete(png);
        }

        [Fact]
        public void WindowKeysCutCopyPasteSelectAllUndoRedo_DeleteAndZoom()
        {
            var doc = new LabelDocument();
            doc.Objects.Add(new LabelObject { ObjectType = ObjectType.Text, X = 5, Y = 5, Width = 20, Height = 6 });
            using (var form = new LabelForm(doc))
            {
                form.Show();
                LabelDesignPanel panel = form.DesignPanel;
                // Sends Ctrl plus the given key straight to the form's key handler, as the
                // keyboard would.
                Action<Keys> key = k => Ui.Call(form, "OnKeyDown", new KeyEventArgs(Keys.Control | k));

                // Ctrl+A selects the single object, Ctrl+C copies it, and Ctrl+V pastes a second
                // one.
                key(Keys.A);
                Assert.Single(panel.SelectedObjects);
                key(Keys.C);
                key(Keys.V);
                Assert.Equal(2, panel.Document.Objects.Count);
                // The paste must create a new object, not add the same reference twice.
                Assert.NotSame(panel.Document.Objects[0], panel.Document.Objects[1]);
                key(Keys.Z);
                Assert.Single(panel.Document.Objects);
                key(Keys.Y);
                Assert.Equal(2, panel.Document.Objects.Count);

                key(Keys.A);
                // Cutting both objects empties the label; the paste that follows must bring both
                // back from the cut.
                key(Keys.X);
                Assert.Empty(panel.Document.Objects);
                key(Keys.V);
                Assert.Equal(2, panel.Document.Objects.Count);
                form.DeleteSelected();   // 编辑→删除
                Assert.Empty(panel.Document.Objects);

                float z = panel.Zoom;
                form.ZoomIn();
                // Zoom steps by a factor of 1.25 each way, so for example 1.0 goes to 1.25 and
                // back to 1.0, compared to 3 decimals.
                Assert.Equal(z * 1.25f, panel.Zoom, 3);
                form.ZoomOut();
                Assert.Equal(z, panel.Zoom, 3);
            }
        }

        [Fact]
        public void ToolbarFontSetsTextAndBarcodes_StyleOnlyOn2D_LeavesShapes()
        {
            var doc = new LabelDocument();
            doc.Objects.Add(new LabelObject { ObjectType = ObjectType.Text, X = 2, Y = 2, Width = 20, Height = 6 });
            doc.Objects.Add(new LabelObject { ObjectType = ObjectType.Barcode1D, X = 2, Y = 10, Width = 30, Height = 10 });
            doc.Objects.Add(new LabelObject { ObjectType = ObjectType.QrCode, X = 35, Y = 2, Width = 15, Height = 15 });
            doc.Objects.Add(new LabelObject { ObjectType = ObjectType.Line, X = 2, Y = 30, Width = 30, Height = 0 });
            using (var form = new LabelForm(doc))
            {
                form.Show();
                LabelDesignPanel panel = form.DesignPanel;
                // The QR size is recorded before the change, because the toolbar size must not
                // touch 2D codes.
                float qrSize = doc.Objects[2].FontSize;
                panel.SelectAll();
                // Size 20 and bold are set on the toolbar controls first, then only the bold click
                // handler is run for the whole selection.
                Ui.Field<ToolStripComboBox>(form, "_cmbSize").Text = "20";
                Ui.Field<ToolStripButton>(form, "_btnBold").Checked = true;
                Ui.Call(form, "_btnBold_Click", form, EventArgs.Empty);

                LabelObject text = panel.Document.Objects[0], bar = panel.Document.Objects[1], qr = panel.Document.Objects[2], line = panel.Document.Objects[3];
                Assert.Equal(20f, text.FontSize);
                Assert.True(text.FontBold);
                Assert.Equal(20f, bar.FontSize);
                Assert.True(bar.FontBold);
                // The QR code takes the bold style but keeps its earlier size; this is the
                // style-only rule for 2D codes.
                Assert.True(qr.FontBold);
                Assert.Equal(qrSize, qr.FontSize);
                // Lines have no font, so bold must stay off.
                Assert.False(line.FontBold);
            }
        }

        [Fact]
        public void LabelSetupAndBarSpaceDialogsChangeTheDocument_UndoRestores()
        {
            var doc = new LabelDocument();
            doc.Objects.Add(new LabelObject { ObjectType = ObjectType.Barcode1D, X = 2, Y = 10, Width = 30, Height = 10, BarWidth = 0.3 });
            using (var form = new LabelForm(doc))
            {
                form.Show();
                LabelDesignPanel panel = form.DesignPanel;
                // The starting width is kept both to build the new value of width + 20 and to
                // check that the last undo returns to it.
                double width = doc.LabelWidth;

                Ui.OnDialog<LabelSetupForm>(f =>
                {
                    Ui.Field<ComboBox>(f, "_cboMode").SelectedIndex = 2;
                    Ui.Field<TextBox>(f, "_txtPath").Text = "127.0.0.1";
                    Ui.Field<NumericUpDown>(f, "_udPageW").Value = (decimal)(width + 20);
                }, DialogResult.OK);
                // The dialog sets print mode index 2, the printer path and a page width 20 mm
                // wider, and OK must apply all three to the document.
                form.OpenLabelSetup();
                Assert.Equal(width + 20, panel.Document.LabelWidth);
                Assert.Equal(2, panel.Document.PrintMode);
                Assert.Equal("127.0.0.1", panel.Document.PrinterPath);

                panel.SelectAll();
                // The bar-space dialog changes every selected barcode; here that is the single
                // barcode, from 0.3 to 0.5 mm.
                Ui.OnDialog<BarSpaceAdjustForm>(f => Ui.Field<NumericUpDown>(f, "_udBarWidth").Value = 0.5m, DialogResult.OK);
                form.OpenBarSpaceAdjust();
                Assert.Equal(0.5, panel.Document.Objects[0].BarWidth);
                // The expected width is the encoded module count times 0.5, so a code of N modules
                // must be N × 0.5 mm wide after the change.
                Assert.Equal(Barcode1D.Encode(Barcode1DType.Code128Auto, doc.Objects[0].BarcodeData, false, false).Length * 0.5, panel.Document.Objects[0].Width, 2);   // 外框随条宽

                // 属性窗口改为更长的数据：此后每步撤销，外框仍随条
                string shortData = LabelDesignPanel.ResolveContent(panel.Document, panel.Document.Objects[0]);
                // The new content is typed and OK pressed inside the dialog while it is shown,
                // then OpenObjectProperty opens it for the selected barcode.
                Ui.OnDialog<BarcodePropertyForm>(f =>
                {
                    Ui.Field<TextBox>(f, "_txtSubContent").Text = "1234567890ABCDEF";
                    Ui.Call(f, "_btnOk_Click", f, EventArgs.Empty);
                }, DialogResult.OK);
                form.OpenObjectProperty();
                // The first two undo steps still show the long data, and the third shows
                // shortData. At every step Width must equal the modules of the data shown times
                // 0.5. The undo in the third pass reverses the bar-space change.
                foreach (string data in new[] { "1234567890ABCDEF", "1234567890ABCDEF", shortData })
                {
                    LabelObject bar = panel.Document.Objects[0];
                    Assert.Equal(data, LabelDesignPanel.ResolveContent(panel.Document, bar));
                    Assert.Equal(Barcode1D.Encode(Barcode1DType.Code128Auto, data, false, false).Length * 0.5, bar.Width, 2);
                    form.Undo();
                }
                // That third undo restored the original bar width of 0.3.
                Assert.Equal(0.3, panel.Document.Objects[0].BarWidth);
                form.Undo();
                // One more undo reverses the label setup, and the page width returns to where it
                // started.
                Assert.Equal(width, panel.Document.LabelWidth);
            }
        }

        [Fact]
        public void LabelSetupOkKeepsThePage_FailedSaveKeepsTheWindowOpenAndUnsaved()
        {
            var doc = new LabelDocument();
            doc.Objects.Add(new LabelObject { ObjectType = ObjectType.Line, X = 2, Y = 2, Width = 20, Height = 1 });
            using (var form = new LabelForm(doc))
            {
                form.Show();
                LabelDesignPanel panel = form.DesignPanel;
                // 未改动确定两次，页面仍是 60×40；改标签宽后按 标签+边距+间距×(列数−1) 重算
                for (int i = 0; i < 2; i++)
                {
                    Ui.OnDialog<LabelSetupForm>(null, DialogResult.OK);
                    form.OpenLabelSetup();
                }
                // Two OKs with nothing changed must leave the default 60×40 page as it was, not
                // grow or shrink it.
                Assert.Equal(60, panel.Document.LabelWidth);
                Assert.Equal(40, panel.Document.LabelHeight);
                Assert.True(Ui.Field<bool>(form, "_dirty"));   // 确定即未保存，关闭时询问
                Ui.OnDialog<LabelSetupForm>(f => Ui.Field<NumericUpDown>(f, "_udLabelW").Value = 50m, DialogResult.OK);
                form.OpenLabelSetup();
                // A 50 mm label gives a 54 mm page; the extra 4 mm comes from the margin and
                // spacing terms of the formula.
                Assert.Equal(54, panel.Document.LabelWidth);

                // 关闭时选“是”保存到不存在的目录：报错后仍未保存，关闭取消
                form.SelectAll();
                // The label is emptied, and the dirty flag set by the setup dialogs must still
                // make Close ask about saving.
                form.DeleteSelected();
                // The folder in this path is never created, so the save started from the close
                // prompt must fail.
                form.CurrentFile = Path.Combine(Path.GetTempPath(), "selvalia-missing-" + Guid.NewGuid().ToString("N"), "a.spn");
                var seen = new List<Form>();
                // The first dialog, the save prompt, is answered Yes and the second, the error
                // message, OK; a window already answered is passed over.
                Ui.OnDialog(f =>
                {
                    if (seen.Contains(f)) return false;
                    seen.Add(f);
                    f.DialogResult = seen.Count == 1 ? DialogResult.Yes : DialogResult.OK;
                    return seen.Count == 2;
                });
                // Close must end with exactly two dialogs, the window still open and the document
                // still marked unsaved.
                form.Close();
                Assert.Equal(2, seen.Count);
                Assert.False(form.IsDisposed);
                Assert.True(Ui.Field<bool>(form, "_dirty"));
            }
        }

        [Fact]
        public void DataTab_StepBoxTakesClicks_TypedDateFormatReachesTheDataRow()
        {
            var doc = new LabelDocument();
            LabelObject text = new LabelObject { ObjectType = ObjectType.Text }, bar = new LabelObject { ObjectType = ObjectType.Barcode1D };
            // The text and barcode forms share the same data tab, so both go through identical
            // steps and must give identical results.
            foreach (Form f in new Form[] { new TextPropertyForm(text, doc), new BarcodePropertyForm(bar, false, doc) })
                using (f)
                {
                    f.Show();
                    Ui.Field<TabControl>(f, "tabs").SelectedTab = Ui.Field<TabPage>(f, "tabData");
                    ComboBox source = Ui.Field<ComboBox>(f, "_cboSource");
                    source.SelectedIndex = 1;   // 流水号：步进框不被提示遮住
                    NumericUpDown step = Ui.Field<NumericUpDown>(f, "_udSerialStep");
                    // GetChildAtPoint returns the topmost child at a point 5 px inside the box's
                    // left edge at half its height, so it is the step box only if nothing covers
                    // it.
                    Assert.Same(step, step.Parent.GetChildAtPoint(new Point(step.Left + 5, step.Top + step.Height / 2)));
                    source.SelectedIndex = 2;   // 日期/时间：键入的格式写回数据行
                    ComboBox format = Ui.Field<ComboBox>(f, "_cboDateTimeType");
                    format.Text = "yyyy-MM-dd HH:mm";
                    // Assigning Text from code does not raise TextUpdate, which Windows Forms
                    // raises for user edits, so the typing handler is triggered separately.
                    Ui.Call(format, "OnTextUpdate", EventArgs.Empty);
                    Ui.Call(f, "_btnOk_Click", f, EventArgs.Empty);
                }
            foreach (LabelObject o in new[] { text, bar })
            {
                Assert.Equal("yyyy-MM-dd HH:mm", o.DataItems[0].DateTimeFormat);
                // The resolved content must follow the typed format, with four year digits,
                // two-digit fields and a single space before the time.
                Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d$", LabelDesignPanel.ResolveContent(doc, o));
            }
        }

        [Fact]
        public void DataTab_SharedNameBringsTheSourcesTypeAndOptions_NotAPrefixTypedOnTheWay()
        {
            foreach (string srcText in new[] { "001", "X" })   // 内容不同；内容相同而类型、选项不同
            {
                var doc = new LabelDocument();
                // The source object holds the shared item S: type 1, step 5, and text "001" in one
                // pass or "X" in the other.
                doc.Objects.Add(new LabelObject { DataItems = new List<LabelDataItem> { new LabelDataItem { Type = 1, SharedName = "S", SerialStep = 5, Text = srcText } } });
                LabelObject text = new LabelObject { ObjectType = ObjectType.Text }, bar = new LabelObject { ObjectType = ObjectType.Barcode1D };
                // Three rows, X, Y and Z, give each form a first row to link to S and two more
                // rows to type names into.
                foreach (LabelObject o in new[] { text, bar })
                    o.DataItems = new List<LabelDataItem> { new LabelDataItem { Text = "X" }, new LabelDataItem { Text = "Y" }, new LabelDataItem { Text = "Z" } };
                foreach (Form f in new Form[] { new TextPropertyForm(text, doc), new BarcodePropertyForm(bar, false, doc) })
                    using (f)
                    {
                        f.Show();
                        ComboBox shared = Ui.Field<ComboBox>(f, "_cboShared");
                        DataGridView grid = Ui.Field<DataGridView>(f, "_gridData");
                        // Picking S on the first row must copy the source's type, step and text;
                        // fixed length is ticked afterwards and must also stick.
                        shared.SelectedIndex = shared.Items.IndexOf("S");      // 第 1 行从下拉选 S，再勾固定长度
                        Ui.Field<CheckBox>(f, "_chkFixedLen").Checked = true;
                        foreach (int row in new[] { 1, 2 })                    // 第 2 行键入 T；第 3 行键入 TN，途经 T
                        {
                            grid.CurrentCell = grid.Rows[row].Cells[1];
                            // On the third row the text passes through "T" before "TN", and the
                            // name must end as TN.
                            foreach (string typed in row == 1 ? new[] { "T" } : new[] { "T", "TN" }) shared.Text = typed;
                            // Validated fires only when focus leaves a control, so it is raised by
                            // hand to commit the typed name.
                            Ui.Call(shared, "OnValidated", EventArgs.Empty);
                        }
                        Ui.Call(f, "_btnOk_Click", f, EventArgs.Empty);
                    }
                foreach (LabelObject o in new[] { text, bar })
                {
                    LabelDataItem a = o.DataItems[0], c = o.DataItems[2];
                    // Row 1 must carry the source's values plus fixed length, even in the "X"
                    // pass, where only the type and options differ from the row's own text.
                    Assert.Equal(new object[] { 1, 5, true, srcText }, new object[] { a.Type, a.SerialStep, a.FixedLength, a.Text });
                    // Row 3 keeps its own text Z and takes only the final name; a lookup on the
                    // prefix "T" typed on the way must leave no trace.
                    Assert.Equal(new[] { "Z", "TN" }, new[] { c.Text, c.SharedName });
                }
            }
        }

        [Fact]
        public void DataTab_CancelLeavesTheObjectsRows_AnUninstalledFontIsKeptOnOk()
        {
            LabelObject text = new LabelObject { ObjectType = ObjectType.Text, FontName = "NoSuchFont" }, bar = new LabelObject { ObjectType = ObjectType.Barcode1D };
            foreach (LabelObject o in new[] { text, bar }) o.DataItems = new List<LabelDataItem> { new LabelDataItem { Text = "A" } };
            // Both forms take a null document; they are shown, edited and disposed without OK.
            foreach (Form f in new Form[] { new TextPropertyForm(text, null), new BarcodePropertyForm(bar, false, null) })
                using (f)
                {
                    f.Show();
                    Ui.Field<TextBox>(f, "_txtSubContent").Text = "B";
                    Ui.Field<ComboBox>(f, "_cboSource").SelectedIndex = 1;
                }   // 取消：关闭而不应用
            // Without OK, the content change to B and the source change to index 1 must not reach
            // the object, so text and type stay "A" and 0.
            foreach (LabelObject o in new[] { text, bar })
                Assert.Equal(new object[] { "A", 0 }, new object[] { o.DataItems[0].Text, o.DataItems[0].Type });
            // A font that is not installed must be kept as written when OK is pressed, not
            // replaced by a default.
            using (var f = new TextPropertyForm(text, null))
                Ui.Call(f, "_btnOk_Click", f, EventArgs.Empty);
            Assert.Equal("NoSuchFont", text.FontName);
        }

        [Fact]
        public void UndoPastDepthLimitKeepsTheNewestSteps()
        {
            var doc = new LabelDocument();
            doc.Objects.Add(new LabelObject { ObjectType = ObjectType.Barcode1D, X = 2, Y = 10, Width = 30, Height = 10, BarWidth = 0.1 });
            using (var form = new LabelForm(doc))
            {
                form.Show();
                LabelDesignPanel panel = form.DesignPanel;
                panel.SelectAll();
                // 35 步（超过 30 层）：第 n 步把条宽设为 0.1 + n/100
                for (int n = 1; n <= 35; n++)
                {
                    // Step n sets 0.1 + n/100, so step 5 gives 0.15 and step 35 gives 0.45.
                    decimal w = 0.1m + n / 100m;
                    Ui.OnDialog<BarSpaceAdjustForm>(f => Ui.Field<NumericUpDown>(f, "_udBarWidth").Value = w, DialogResult.OK);
                    form.OpenBarSpaceAdjust();
                }
                Assert.True(Ui.Field<bool>(form, "_dirty"));
                form.Undo();
                // One undo from step 35 returns to step 34, which is 0.44.
                Assert.Equal(0.44, panel.Document.Objects[0].BarWidth, 3);
                for (int n = 0; n < 40; n++) form.Undo();
                // Only 30 steps are kept, so 40 undo calls stop at the state after step 5, 0.15;
                // the extra calls leave it there.
                Assert.Equal(0.15, panel.Document.Objects[0].BarWidth, 3);   // 最早只能回到第 5 步之后
            }
        }
    }
}
