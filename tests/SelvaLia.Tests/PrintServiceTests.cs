/*
 * Follows a LabelDocument through PrintWithOptions to the bytes a printer receives. Each test
 * builds a 40×30 mm label whose one text object is made of data items, prints it to a loopback
 * listener or a file path, and parses the TSPL or ZPL job. Rendered bitmaps are compared with
 * bitmaps from other runs rather than with stored images, so a result is proven identical to a
 * label printed with the expected values. The tests also pin what printing writes back to the
 * document (advanced serials, rebuilt Text, LastQuantity and LastCopies), and that none of it
 * changes when sending fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace SelvaLia.Tests
{
    public class PrintServiceTests
    {
        // 40×30 mm at 203 dpi: 320×240 dots, 40 bytes a row
        private const int Wb = 40, H = 240;

        /// <summary>
        /// The object's DataSource is the first item's Type and its Text is the items' texts joined
        /// in order, so at least one item must be passed.
        /// </summary>
        private static LabelDocument NewDoc(params LabelDataItem[] items)
        {
            LabelDocument doc = new LabelDocument();
            doc.LabelWidth = 40; doc.LabelHeight = 30;
            LabelObject o = new LabelObject();
            o.ObjectType = ObjectType.Text;
            o.X = 2; o.Y = 2; o.Width = 30; o.Height = 10; o.FontSize = 20;
            o.DataItems = new List<LabelDataItem>(items);
            o.DataSource = items[0].Type;
            o.Text = string.Concat(items.Select(i => i.Text));
            doc.Objects.Add(o);
            return doc;
        }

        /// <summary>
        /// FixedLength keeps the start's width, which is why 001 advances to 004 rather than 4.
        /// </summary>
        private static LabelDataItem Serial(string start)
        {
            return new LabelDataItem { Type = 1, Text = start, SerialStep = 1, FixedLength = true };
        }

        // 文档设为网络打印到本机临时端口（byOption：文档为驱动打印，由 /P:"NET:ip" 指定），按命令行的方式静默打印，返回打印机收到的作业
        private static byte[] PrintToListener(LabelDocument doc, int quantity, int copies, bool byOption = false)
        {
            // The OS assigns a free port. The accept thread then collects everything sent on the
            // one connection until the client closes.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            MemoryStream received = new MemoryStream();
            Thread t = new Thread(() =>
            {
                try { using (TcpClient c = listener.AcceptTcpClient()) c.GetStream().CopyTo(received); }
                catch { }
            });
            t.Start();
            try
            {
                string address = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
                // With byOption, the document names no printer, so the only route to the listener
                // is the NET: name in the options.
                doc.PrintMode = byOption ? 0 : 2;
                doc.PrinterPath = byOption ? "" : address;
                PrintOptions options = new PrintOptions { Quantity = quantity, Copies = copies, PrinterName = byOption ? "NET:" + address : null };
                PrintService.PrintWithOptions(doc, options, null, false, true);
                // The join is bounded, so a send that never connects still returns whatever bytes
                // arrived.
                t.Join(10000);
            }
            finally { listener.Stop(); }
            return received.ToArray();
        }

        // TSPL 作业中的各个 BITMAP：检查宽高，返回位图数据
        private static List<byte[]> Bitmaps(byte[] job)
        {
            string text = Encoding.ASCII.GetString(job);
            List<byte[]> list = new List<byte[]>();
            // Every bitmap must start at 0,0 with Wb bytes a row, H rows and mode 0. Any other
            // size means the label was rasterized at a different scale.
            string head = "BITMAP 0,0," + Wb + "," + H + ",0,";
            for (int i = text.IndexOf("BITMAP "); i >= 0; i = text.IndexOf("BITMAP ", i + 1))
            {
                Assert.Equal(head, text.Substring(i, head.Length));
                // Data is sliced from the raw bytes, not the decoded string. The search then skips
                // past the 9600 data bytes (40 × 240), so a "BITMAP " sequence inside pixel data
                // is never taken for a header.
                list.Add(job.Skip(i + head.Length).Take(Wb * H).ToArray());
                i += head.Length + Wb * H;
            }
            return list;
        }

        /// <summary>
        /// Prints one label with one copy and requires exactly one bitmap in the job.
        /// </summary>
        private static byte[] OnlyBitmap(LabelDocument doc, bool byOption = false)
        {
            List<byte[]> maps = Bitmaps(PrintToListener(doc, 1, 1, byOption));
            Assert.Single(maps);
            return maps[0];
        }

        [Fact]
        public void Tspl_ThreeLabelsTwoCopies_AdvancesSerialInDocument()
        {
            LabelDocument doc = NewDoc(new LabelDataItem { Type = 0, Text = "N" }, Serial("001"));
            // A quantity of 3 with 2 copies gives three bitmaps, each followed by PRINT 1,2. Each
            // label is rendered once and its copies are left to the printer.
            byte[] job = PrintToListener(doc, 3, 2);
            string text = Encoding.ASCII.GetString(job);

            Assert.StartsWith("SIZE 40mm,30mm\r\nGAP 2mm,0mm\r\nCLS\r\n", text);
            List<byte[]> maps = Bitmaps(job);
            // Comparing bitmaps between runs is what the later check on the third label relies on.
            // Printing a fresh document that starts at 003 must match it byte for byte, so the
            // serial advances between labels and not before the first.
            Assert.Equal(3, maps.Count);
            Assert.Equal(3, text.Split(new[] { "\r\nPRINT 1,2\r\n" }, StringSplitOptions.None).Length - 1);
            // Different serials must give different pixels. Any byte other than 0xFF shows that
            // dots were drawn.
            Assert.NotEqual(maps[0], maps[1]);
            Assert.Contains(maps[0], b => b != 0xFF);

            // 文档保存下一个起始值，并重组了显示文本
            Assert.Equal("004", doc.Objects[0].DataItems[1].Text);
            Assert.Equal("N004", doc.Objects[0].Text);
            // LastQuantity and LastCopies record the request that just printed.
            Assert.Equal(3, doc.LastQuantity);
            Assert.Equal(2, doc.LastCopies);

            // 第三张就是流水号 003 的标签
            Assert.Equal(maps[2], OnlyBitmap(NewDoc(new LabelDataItem { Type = 0, Text = "N" }, Serial("003"))));
        }

        [Fact]
        public void RenderToBitmap_TwoByTwoSheet_PutsLabelsInCellsByArrangement()
        {
            // 254 dpi = 10 px/mm; cells 46×26 mm at (2,3), (52,3), (2,31), (52,31)
            Func<int, Bitmap> render = arrange =>
            {
                LabelDocument doc = NewDoc(Serial("1"));
                // At 254 dpi one millimetre is 10 px, so the sheet renders as 1000×600 and every
                // mm value below scales by 10.
                doc.LabelWidth = 100; doc.LabelHeight = 60; doc.Dpi = 254;
                doc.Columns = 2; doc.Rows = 2; doc.ArrangeType = arrange;
                doc.LeftMargin = 2; doc.RightMargin = 2; doc.TopMargin = 3; doc.BottomMargin = 3;
                doc.GapX = 4; doc.GapY = 2;
                LabelObject box = new LabelObject();
                box.ObjectType = ObjectType.Rectangle;
                // The filled 10×8 mm box covers px 300–400 by 150–230 in each cell. Offset
                // (350,190) falls inside it. Offset x 470 lies past the 460 px cell width, in the
                // gap or right margin, which must stay white.
                box.X = 30; box.Y = 15; box.Width = 10; box.Height = 8;
                box.FillEnabled = true; box.FillColorArgb = Color.Black.ToArgb();
                doc.Objects.Add(box);
                return PrintService.RenderToBitmap(doc);
            };
            // Samples every second pixel of a 460×260 px cell. The origin is x = 20 + c·500 (2 mm
            // margin, then a 46 mm cell and 4 mm gap per column) and y = 30 + r·280 (3 mm, then a
            // 26 mm cell and 2 mm gap per row).
            Func<Bitmap, int, int, byte[]> cell = (bmp, c, r) =>
            {
                List<byte> px = new List<byte>();
                for (int y = 0; y < 260; y += 2)
                    for (int x = 0; x < 460; x += 2)
                        px.Add(bmp.GetPixel(20 + c * 500 + x, 30 + r * 280 + y).R);
                return px.ToArray();
            };
            using (Bitmap rows = render(0))
            using (Bitmap cols = render(2))
            {
                Assert.Equal(new Size(1000, 600), rows.Size);
                for (int c = 0; c < 2; c++)
                    for (int r = 0; r < 2; r++)
                    {
                        Assert.Equal(0, rows.GetPixel(20 + c * 500 + 350, 30 + r * 280 + 190).R);
                        Assert.Equal(255, rows.GetPixel(20 + c * 500 + 470, 30 + r * 280 + 190).R);
                    }
                // (10,10) lies in the top-left margin, outside every cell.
                Assert.Equal(255, rows.GetPixel(10, 10).R);
                // 按行：第 2 张在右上；按列：第 2 张在左下
                Assert.NotEqual(cell(rows, 1, 0), cell(rows, 0, 1));
                Assert.Equal(cell(rows, 1, 0), cell(cols, 0, 1));
                Assert.Equal(cell(rows, 0, 1), cell(cols, 1, 0));
            }
        }

        [Fact]
        public void Database_PrintsRowsOfDbSelected()
        {
            Func<LabelDocument> make = () =>
            {
                LabelDocument doc = NewDoc(new LabelDataItem { Type = 3, Text = "x", DatabaseField = "Name" });
                doc.DbTable = new DataTable();
                doc.DbTable.Columns.Add("Name");
                foreach (string n in new[] { "Ann", "Bob", "Cid" }) doc.DbTable.Rows.Add(n);
                doc.DatabaseFields = new[] { "Name" };
                // The two bases differ: a DbSelected entry of 1 prints the same row as DbIndex 2,
                // as the comparisons below show.
                doc.DbIndex = 1;
                return doc;
            };
            LabelDocument selected = make();
            selected.DbSelected = new List<int> { 1, 2 };
            // The selection overrides the quantity: 5 is requested but only the two selected rows
            // print.
            List<byte[]> maps = Bitmaps(PrintToListener(selected, 5, 1));
            Assert.Equal(2, maps.Count);

            LabelDocument second = make();
            second.DbIndex = 2;
            byte[] first = OnlyBitmap(make());
            Assert.Equal(maps[0], OnlyBitmap(second));
            Assert.NotEqual(first, maps[0]);
            Assert.NotEqual(maps[0], maps[1]);
        }

        [Fact]
        public void Variables_SetOnItems_ReachPrintedLabel()
        {
            LabelDocument doc = NewDoc(new LabelDataItem { Type = 0, Text = "AAA", SharedName = "Name" });
            byte[] before = OnlyBitmap(doc);
            // as /V:Name::ZZZ does: only the item changes, o.Text keeps AAA
            doc.Objects[0].DataItems[0].Text = "ZZZ";
            // The output must equal a document holding ZZZ from the start, which proves rendering
            // reads the items and not the stale o.Text.
            byte[] after = OnlyBitmap(doc, true);
            Assert.NotEqual(before, after);
            Assert.Equal(OnlyBitmap(NewDoc(new LabelDataItem { Type = 0, Text = "ZZZ" })), after);
        }

        [Fact]
        public void FailedSend_KeepsSerial()
        {
            // Starting and stopping a listener yields a port that refuses connections.
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            LabelDocument doc = NewDoc(Serial("001"));
            doc.PrintMode = 2;
            doc.PrinterPath = "127.0.0.1:" + port;
            // Nothing is delivered, so the serial stays at 001 and LastQuantity stays at 0.
            // Write-back happens only after a successful send.
            PrintService.PrintWithOptions(doc, new PrintOptions { Quantity = 2, Copies = 1 }, null, false, true);
            Assert.Equal("001", doc.Objects[0].DataItems[0].Text);
            Assert.Equal(0, doc.LastQuantity);
        }

        [Fact]
        public void Zpl_WhenSettingsChooseIt_ToDevicePath()
        {
            // This settings content beside the binaries switches the job to ZPL. Deleting the file
            // in the finally returns later tests to TSPL.
            string settings = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "printersetting.dat");
            string device = Path.GetTempFileName();
            File.WriteAllText(settings, "1\r\n1\r\n");
            try
            {
                LabelDocument doc = NewDoc(Serial("7"));
                doc.PrintMode = 1;
                // Mode 1 writes straight to PrinterPath, so the temp file receives the job
                // unchanged.
                doc.PrinterPath = device;
                PrintService.PrintWithOptions(doc, new PrintOptions { Quantity = 1, Copies = 3 }, null, false, true);
                string job = File.ReadAllText(device);
                // A 320×240 dot label is 9600 bytes at 40 bytes a row. The copy count appears
                // once, as ^PQ3.
                Assert.StartsWith("^XA\r\n^PW320\r\n^LL240\r\n^FO0,0^GFA,9600,9600,40,", job);
                Assert.EndsWith("^FS\r\n^PQ3\r\n^XZ\r\n", job);
                // ASCII hex uses two characters per byte, so the data between ",40," and the
                // trailer is 19200 characters.
                Assert.Equal(9600 * 2, job.Length - job.IndexOf(",40,") - 4 - "^FS\r\n^PQ3\r\n^XZ\r\n".Length);
                Assert.Equal("8", doc.Objects[0].DataItems[0].Text);
            }
            finally
            {
                File.Delete(settings);
                File.Delete(device);
            }
        }
    }
}
