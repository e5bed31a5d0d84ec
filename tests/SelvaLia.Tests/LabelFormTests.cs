using System;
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
            string path = Path.Combine(Path.GetTempPath(), "selvalia-form-" + Guid.NewGuid().ToString("N") + ".spn");
            var doc = new LabelDocument { PrintMode = 2, PrinterPath = "127.0.0.1", Dpi = 300 };
            using (var form = new LabelForm(doc))
            {
                form.Show();
                LabelDesignPanel panel = form.DesignPanel;

                form.SetActiveTool(DesignTool.Text);
                Ui.OnDialog<TextPropertyForm>(null, DialogResult.OK);
                Ui.Click(panel, panel.PaperOffsetX + (int)panel.MmToPx(5), panel.PaperOffsetY + (int)panel.MmToPx(5));
                Assert.Single(panel.Document.Objects);
                Assert.Equal(ObjectType.Text, panel.Document.Objects[0].ObjectType);

                form.SetActiveTool(DesignTool.Barcode1D);
                Ui.OnDialog<BarcodePropertyForm>(null, DialogResult.OK);
                Ui.Click(panel, panel.PaperOffsetX + (int)panel.MmToPx(5), panel.PaperOffsetY + (int)panel.MmToPx(20));
                Assert.Equal(2, panel.Document.Objects.Count);
                Assert.Equal(DesignTool.Select, panel.ActiveTool);

                form.CurrentFile = path;
                form.SaveDocument();
                LabelDocument back = LabelDocument.Load(path);
                Assert.Equal(ObjectType.Barcode1D, back.Objects[1].ObjectType);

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
    }
}
