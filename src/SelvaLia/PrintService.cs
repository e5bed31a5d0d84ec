/*
 * Turns a label document into printed output by one of three routes: the Windows print system, a
 * raw device path, or a TCP socket. Every route renders whole pages through RenderSheet, which
 * moves the document's SerialCounter and DbIndex to each label in turn and then restores them.
 * Print and PrintWithOptions only work out the mode, target and record list before calling
 * PrintTo. PrintTo clamps the counts, runs PrintByDriver or builds a raw job and sends it through
 * PrinterService, reports the result, and on success writes advanced serial values back into the
 * document. The raw command set and TSPL media settings are read from printersetting.dat in the
 * application folder for each job.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace SelvaLia
{
    /// <summary>
    /// 标签打印：整张页面（列×行 个标签）按文档分辨率渲染。
    /// 驱动方式(0)经系统打印；设备路径(1)与网络(2)按 printersetting.dat 选定的指令集
    /// 组成位图作业（TSPL BITMAP / ZPL ^GFA）经 PrinterService 发送。
    /// 张数 = 不同的标签（流水号与数据库记录各前进一次），份数 = 每张重复的次数。
    /// </summary>
    public static class PrintService
    {
        /// <summary>
        /// pdf = true：经系统打印对话框选择打印机（可选 PDF 打印机），按驱动方式打印一张当前标签，流水号不前进。
        /// </summary>
        public static void Print(LabelDocument doc, bool pdf, IWin32Window owner)
        {
            // One label, one copy; in the pdf branch the copy count chosen in the dialog replaces
            // the 1.
            PrintOptions options = new PrintOptions();
            options.Quantity = 1;
            options.Copies = 1;
            if (!pdf)
            {
                PrintWithOptions(doc, options, owner, false, false);
                return;
            }
            string printer;
            using (PrintDialog dlg = new PrintDialog())
            {
                dlg.UseEXDialog = true;
                if (!string.IsNullOrEmpty(doc.PrinterName)) dlg.PrinterSettings.PrinterName = doc.PrinterName;
                // Cancelling prints nothing. The chosen printer goes out as mode 0 with advance =
                // false, so the document's serial values stay as they were.
                if (dlg.ShowDialog(owner) != DialogResult.OK) return;
                printer = dlg.PrinterSettings.PrinterName;
                options.Copies = Math.Max(1, (int)dlg.PrinterSettings.Copies);
            }
            PrintTo(doc, options, 0, printer, RecordsOf(doc), owner, false, false, false);
        }

        /// <summary>
        /// 按 options 打印（preview = 只显示打印预览；silent = 不弹任何提示框，供命令行使用）。
        /// options.PrinterName 非空时代替文档的打印机："NET:ip" 为网络，COM/LPT/\\ 开头为设备路径，其余为驱动打印机名。
        /// </summary>
        public static void PrintWithOptions(LabelDocument doc, PrintOptions options, IWin32Window owner, bool preview, bool silent)
        {
            int mode = doc.PrintMode;
            string target = mode == 0 ? doc.PrinterName : doc.PrinterPath;
            if (!string.IsNullOrEmpty(options.PrinterName))
            {
                target = options.PrinterName;
                // Matching uses a trimmed upper-case copy, so case doesn't matter. The original
                // string, NET: prefix included, is passed on, and PrintTo strips the prefix.
                // Example: net:<ip> becomes mode 2, COM3, LPT1 or a path starting with \\ become
                // mode 1, and anything else is a driver printer name.
                string t = target.Trim().ToUpper();
                if (t.StartsWith("NET:")) mode = 2;
                else if (t.StartsWith("COM") || t.StartsWith("LPT") || t.StartsWith("\\\\")) mode = 1;
                else mode = 0;
            }
            PrintTo(doc, options, mode, target, RecordsOf(doc), owner, preview, silent, true);
        }

        /// <summary>
        /// 渲染整张页面（文档分辨率，未设时 203 dpi）：从 doc.SerialCounter 起的 列×行 张标签。
        /// </summary>
        public static Bitmap RenderToBitmap(LabelDocument doc)
        {
            List<int> records = RecordsOf(doc);
            // At most one page of labels, fewer when the record list is shorter, with serials
            // numbered from the document's current SerialCounter.
            int count = Math.Max(1, doc.Columns) * Math.Max(1, doc.Rows);
            if (records != null) count = Math.Min(count, records.Count);
            return RenderSheet(doc, doc.SerialCounter, count, records, 0);
        }

        /// <summary>
        /// 本批次各张标签的数据库记录（1 起）：DbSelected 中的行（0 起），否则从 DbIndex 起到末条；未加载数据库时为 null。
        /// </summary>
        internal static List<int> RecordsOf(LabelDocument doc)
        {
            if (!doc.DbEnabled) return null;
            List<int> records = new List<int>();
            if (doc.DbSelected != null && doc.DbSelected.Count > 0)
            {
                foreach (int row in doc.DbSelected) records.Add(row + 1);
            }
            else
            {
                // DbIndex is used as a 1-based record number, and values below 1 start at record
                // 1. For example, DbIndex 3 on a 5-row table gives 3, 4, 5. The selected-rows
                // branch keeps the selection's own order.
                for (int i = Math.Max(1, doc.DbIndex); i <= doc.DbTable.Rows.Count; i++) records.Add(i);
            }
            return records;
        }

        /// <summary>
        /// 打印到指定通道。records 为各张标签的记录（null = 无数据库；有数据库时张数不超过记录数）。
        /// advance = 打印成功后把流水号的下一个起始值写回文档。返回是否已打印（预览：已显示）。
        /// </summary>
        internal static bool PrintTo(LabelDocument doc, PrintOptions options, int mode, string target, List<int> records,
            IWin32Window owner, bool preview, bool silent, bool advance)
        {
            // Quantity is capped by the record count, so an empty record list drops it to 0, and
            // the method returns false before anything is rendered or shown.
            int quantity = Math.Max(1, options.Quantity);
            int copies = Math.Max(1, options.Copies);
            if (records != null) quantity = Math.Min(quantity, records.Count);
            if (quantity < 1) return false;

            bool ok;
            string error = "";
            try
            {
                // A preview always goes through the driver path with a null printer, so
                // PrintDocument uses the system default printer whatever mode was requested.
                if (preview || mode == 0)
                    ok = PrintByDriver(doc, preview ? null : target, quantity, copies, records, owner, preview);
                else
                {
                    // The whole job is built in memory before sending; an empty target counts as a
                    // failure.
                    byte[] job = BuildRawJob(doc, UsesZpl(), quantity, copies, records);
                    if (string.IsNullOrEmpty(target)) ok = false;
                    else if (mode == 2)
                    {
                        string ip = target.Trim();
                        if (ip.StartsWith("NET:", StringComparison.OrdinalIgnoreCase)) ip = ip.Substring(4).Trim();
                        // The NET: prefix is removed so only the address reaches PrinterService,
                        // along with a 5000 timeout.
                        ok = PrinterService.SendBytestoPrinterByNet(ip, job, 5000);
                    }
                    else
                        ok = PrinterService.SendBytestoPrinterNoDriver(target, job, false);
                }
            }
            catch (Exception ex)
            {
                ok = false;
                error = ex.Message;
            }
            // A shown preview returns here, so it neither advances serials nor updates
            // LastQuantity and LastCopies.
            if (ok && preview) return true;
            if (!ok)
            {
                if (!silent)
                    MessageBox.Show(owner, LangService.T("打印失败，请检查打印机：", "列印失敗，請檢查印表機：", "Printing failed, check the printer: ") + (target ?? "") + "\r\n" + error,
                        LangService.T("打印", "列印", "Print"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (advance) AdvanceSerials(doc, quantity);
            // LastQuantity keeps the requested quantity, not the count after the record cap, while
            // LastCopies keeps the clamped copies.
            doc.LastQuantity = Math.Max(1, options.Quantity);
            doc.LastCopies = copies;
            if (!silent)
                MessageBox.Show(owner, LangService.T("打印完成", "列印完成", "Printing finished"),
                    LangService.T("打印", "列印", "Print"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            return true;
        }

        // 流水号写回：打印了 count 张后，各流水号数据项（及无数据项、数据来源为流水号的对象）保存下一个起始值，
        // 并重组对象的显示文本（LabelForm 以此判断模板已改）。
        private static void AdvanceSerials(LabelDocument doc, int count)
        {
            // Objects built from data items get their whole text rebuilt from all items, but only
            // when at least one item is a serial (Type 1). Other objects are advanced only when
            // their DataSource is 1. Each serial passes the printed count to
            // LabelDesignPanel.SerialAt and keeps its result as the new starting value.
            foreach (LabelObject o in doc.Objects)
            {
                if (o.DataItems != null && o.DataItems.Count > 0)
                {
                    bool serial = false;
                    StringBuilder sb = new StringBuilder();
                    foreach (LabelDataItem it in o.DataItems)
                    {
                        if (it == null) continue;
                        if (it.Type == 1)
                        {
                            it.Text = LabelDesignPanel.SerialAt(it.Text, it.SerialType, it.SerialChars, it.SerialStep, it.FixedLength, count);
                            serial = true;
                        }
                        sb.Append(it.Text ?? "");
                    }
                    if (!serial) continue;
                    if (o.ObjectType == ObjectType.Text) o.Text = sb.ToString();
                    else o.BarcodeData = sb.ToString();
                }
                else if (o.DataSource == 1)
                {
                    if (o.ObjectType == ObjectType.Text)
                        o.Text = LabelDesignPanel.SerialAt(o.Text, o.SerialType, o.SerialChars, o.SerialStep, o.FixedLength, count);
                    else
                        o.BarcodeData = LabelDesignPanel.SerialAt(o.BarcodeData, o.SerialType, o.SerialChars, o.SerialStep, o.FixedLength, count);
                }
            }
            // The new starting values now live in the objects themselves, so the counter offset
            // returns to 0 for the next job.
            doc.SerialCounter = 0;
        }

        // 指令集只保存在打印机设置文件 printersetting.dat 第 0 行（1 = ZPL）；两种 ZPL 体系用同一 ^GFA 作业。
        private static string[] ReadPrinterSettings()
        {
            try
            {
                string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "printersetting.dat");
                // If the file doesn't exist or can't be read, the result is an empty array, which
                // means TSPL and default media settings.
                if (File.Exists(file)) return File.ReadAllLines(file);
            }
            catch { }
            return new string[0];
        }

        private static bool UsesZpl()
        {
            string[] lines = ReadPrinterSettings();
            return lines.Length > 0 && lines[0].Trim() == "1";
        }

        // ===================== 页面渲染 =====================
        private static int Dpi(LabelDocument doc) { return doc.Dpi > 0 ? doc.Dpi : 203; }
        /// <summary>
        /// Converts millimetres to printer dots and never returns less than 1. Example: 50 mm at
        /// 203 dpi is 50 / 25.4 × 203 ≈ 399.6, rounded to 400 dots.
        /// </summary>
        private static int Dots(double mm, int dpi) { return Math.Max(1, (int)Math.Round(mm / 25.4 * dpi)); }

        /// <summary>
        /// 渲染一张页面：第 first 起的 count 张标签按 ArrangeType 放入各格（0/1 按行，2 按列）。
        /// 每格用该张的流水号序号（SerialCounter）与数据库记录（records[recordOffset + k]）经设计面板绘制。
        /// </summary>
        internal static Bitmap RenderSheet(LabelDocument doc, int first, int count, List<int> records, int recordOffset)
        {
            int dpi = Dpi(doc);
            int cols = Math.Max(1, doc.Columns), rows = Math.Max(1, doc.Rows);
            // Margins apply only along an axis with more than one cell, so a single column starts
            // at the left edge.
            double left = cols > 1 ? doc.LeftMargin : 0, top = rows > 1 ? doc.TopMargin : 0;
            Bitmap bmp = new Bitmap(Dots(doc.LabelWidth, dpi), Dots(doc.LabelHeight, dpi));
            bmp.SetResolution(dpi, dpi);
            // The panel draws from the document's current SerialCounter and DbIndex. Both are
            // moved per label and restored in finally, even if drawing throws.
            int keepCounter = doc.SerialCounter, keepIndex = doc.DbIndex;
            LabelDesignPanel panel = new LabelDesignPanel();
            try
            {
                panel.Document = doc;
                // The zoom is printer dpi over 96; at 203 dpi that is about 2.11.
                panel.SetZoom(dpi / 96f);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    for (int k = 0; k < count; k++)
                    {
                        // ArrangeType 2 fills column by column, others row by row. Example with 3
                        // columns, 2 rows and k = 3: by column c = 1, r = 1; by row c = 0, r = 1.
                        // The break stops at the page edge when count exceeds the cells.
                        int c = doc.ArrangeType == 2 ? k / rows : k % cols;
                        int r = doc.ArrangeType == 2 ? k % rows : k / cols;
                        if (c >= cols || r >= rows) break;
                        doc.SerialCounter = first + k;
                        // records is read at recordOffset + k, so it must hold at least
                        // recordOffset + count entries.
                        if (records != null) doc.DbIndex = records[recordOffset + k];
                        GraphicsState state = g.Save();
                        // Each cell is offset by whole cell sizes plus gaps and clipped to one
                        // cell, so a label's drawing stays inside its own cell.
                        g.TranslateTransform((float)((left + c * (doc.CellWidth + doc.GapX)) / 25.4 * dpi),
                            (float)((top + r * (doc.CellHeight + doc.GapY)) / 25.4 * dpi));
                        g.SetClip(new RectangleF(0, 0, (float)(doc.CellWidth / 25.4 * dpi), (float)(doc.CellHeight / 25.4 * dpi)));
                        panel.RenderPage(g);
                        g.Restore(state);
                    }
                }
            }
            finally
            {
                doc.SerialCounter = keepCounter;
                doc.DbIndex = keepIndex;
                panel.Document = null;
                panel.Dispose();
            }
            return bmp;
        }

        // 驱动打印 / 打印预览：每页一张页面、页面大小即标签纸大小，每页重复 copies 次。
        private static bool PrintByDriver(LabelDocument doc, string printer, int quantity, int copies, List<int> records,
            IWin32Window owner, bool preview)
        {
            int cells = Math.Max(1, doc.Columns) * Math.Max(1, doc.Rows);
            // Pages are rounded up. Example: 5 labels with 2 cells per page and 2 copies give 3
            // sheets and 6 pages, and the third sheet renders only 1 label.
            int sheets = (quantity + cells - 1) / cells;
            int sheet = 0, copy = 0;
            Bitmap current = null;
            using (PrintDocument pd = new PrintDocument())
            {
                pd.DocumentName = "SelvaLia";
                if (!string.IsNullOrEmpty(printer)) pd.PrinterSettings.PrinterName = printer;
                // PaperSize and the DrawImage rectangle are in hundredths of an inch; a 50 mm
                // label is 50 / 25.4 × 100 ≈ 197.
                pd.DefaultPageSettings.PaperSize = new PaperSize("Label",
                    (int)Math.Round(doc.LabelWidth / 25.4 * 100), (int)Math.Round(doc.LabelHeight / 25.4 * 100));
                pd.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
                // Resetting here makes every run of the document start again from the first sheet
                // and copy.
                pd.BeginPrint += (s, e) => { sheet = 0; copy = 0; };
                pd.PrintPage += (s, e) =>
                {
                    // A sheet is rendered only on its first copy and reused for the rest. The
                    // previous bitmap is disposed at that point, and the last one in finally.
                    if (copy == 0)
                    {
                        if (current != null) current.Dispose();
                        current = RenderSheet(doc, sheet * cells, Math.Min(cells, quantity - sheet * cells), records, sheet * cells);
                    }
                    e.Graphics.DrawImage(current, new RectangleF(0, 0, (float)(doc.LabelWidth / 25.4 * 100), (float)(doc.LabelHeight / 25.4 * 100)));
                    if (++copy >= copies) { copy = 0; sheet++; }
                    e.HasMorePages = sheet < sheets;
                };
                try
                {
                    if (preview)
                    {
                        using (PrintPreviewDialog dlg = new PrintPreviewDialog())
                        {
                            dlg.Document = pd;
                            dlg.ShowDialog(owner);
                        }
                        return true;
                    }
                    // Any exception from Print propagates to PrintTo's catch, which turns it into
                    // a failure message.
                    pd.Print();
                }
                finally
                {
                    if (current != null) current.Dispose();
                }
            }
            return true;
        }

        // ===================== 位图作业（TSPL / ZPL） =====================
        private static byte[] BuildRawJob(LabelDocument doc, bool zpl, int quantity, int copies, List<int> records)
        {
            // One page is rendered per group of Columns × Rows labels, and each page becomes its
            // own command block carrying the copy count.
            int cells = Math.Max(1, doc.Columns) * Math.Max(1, doc.Rows);
            MemoryStream ms = new MemoryStream();
            Encoding ascii = Encoding.ASCII;
            if (!zpl)
            {
                // 介质取打印机设置（第 10 行介质、16 行间隙、17 行黑标高度），无设置时为 2mm 间隙纸
                string[] lines = ReadPrinterSettings();
                PrinterMediaKind media = PrinterMediaKind.Gap;
                double gap = 2, black = 5;
                if (lines.Length >= 21)
                {
                    if (lines[10].Trim() == "1") media = PrinterMediaKind.BlackLine;
                    else if (lines[10].Trim() == "2") media = PrinterMediaKind.Continuous;
                    double.TryParse(lines[16], out gap);
                    double.TryParse(lines[17], out black);
                }
                string head = TsplCommands.TsplMediaHeader(media, doc.LabelWidth, doc.LabelHeight, gap, black);
                // ASCII writes one byte per character, so the string length equals the byte count.
                ms.Write(ascii.GetBytes(head), 0, head.Length);
            }
            for (int first = 0; first < quantity; first += cells)
            {
                int widthBytes, height;
                byte[] bits;
                using (Bitmap bmp = RenderSheet(doc, first, Math.Min(cells, quantity - first), records, first))
                    bits = ToMonoBits(bmp, out widthBytes, out height);
                string text;
                if (!zpl)
                {
                    // TSPL 位图：位 0 = 打印（黑），1 = 空白
                    for (int i = 0; i < bits.Length; i++) bits[i] = (byte)~bits[i];
                    // BITMAP takes the width in bytes and the height in dots, and the trailing 0
                    // is the overwrite mode.
                    text = TsplCommands.ClsCmd(PrinterProtocol.Tspl) + "BITMAP 0,0," + widthBytes + "," + height + ",0,";
                    ms.Write(ascii.GetBytes(text), 0, text.Length);
                    ms.Write(bits, 0, bits.Length);
                    // PRINT 1,n prints this one image n times.
                    text = "\r\nPRINT 1," + copies + "\r\n";
                }
                else
                {
                    // ZPL ^GFA：十六进制位图，位 1 = 黑
                    StringBuilder sb = new StringBuilder();
                    // ^PW is widthBytes × 8, the padded width, so a 399-dot image is declared 400
                    // wide. ^GFA takes the total byte count twice and the bytes per row, then two
                    // hex digits per byte.
                    sb.Append("^XA\r\n^PW").Append(widthBytes * 8).Append("\r\n^LL").Append(height).Append("\r\n");
                    sb.Append("^FO0,0^GFA,").Append(bits.Length).Append(',').Append(bits.Length).Append(',').Append(widthBytes).Append(',');
                    foreach (byte b in bits) sb.Append(b.ToString("X2"));
                    sb.Append("^FS\r\n^PQ").Append(copies).Append("\r\n^XZ\r\n");
                    text = sb.ToString();
                }
                ms.Write(ascii.GetBytes(text), 0, text.Length);
            }
            return ms.ToArray();
        }

        /// <summary>1 位位图（每行补齐到整字节，高位在左），位 1 = 黑（亮度低于一半）。</summary>
        private static byte[] ToMonoBits(Bitmap bmp, out int widthBytes, out int height)
        {
            int w = bmp.Width;
            height = bmp.Height;
            // Rows are padded to whole bytes: 400 dots need 50 bytes, 401 need 51.
            widthBytes = (w + 7) / 8;
            byte[] bits = new byte[widthBytes * height];
            // Locking as Format32bppArgb gives every pixel as one ARGB int whatever the bitmap's
            // own format. Rows are addressed through Stride because it can be wider than w × 4.
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, w, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            try
            {
                int[] row = new int[w];
                for (int y = 0; y < height; y++)
                {
                    Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), row, 0, w);
                    for (int x = 0; x < w; x++)
                    {
                        Color c = Color.FromArgb(row[x]);
                        // The weights sum to 1000, so 128000 is a brightness of 128 on a 0–255
                        // scale. Example: (127, 127, 127) gives 127000 and turns black, while
                        // (128, 128, 128) stays white. Pixels with alpha below 128 always stay
                        // white.
                        if (c.A >= 128 && c.R * 299 + c.G * 587 + c.B * 114 < 128000)
                            bits[y * widthBytes + x / 8] |= (byte)(0x80 >> (x % 8));
                    }
                }
            }
            finally
            {
                bmp.UnlockBits(data);
            }
            return bits;
        }
    }
}
