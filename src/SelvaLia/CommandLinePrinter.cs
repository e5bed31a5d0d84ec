/*
 * Handles a launch where args[0] is a label file; the switches after it decide whether the file
 * opens in the main window, is printed silently, or is rendered to a preview image. Run parses the
 * switches, loads the document and substitutes /V: values into data items whose shared name
 * matches. It then resolves quantity and copies against values saved in the document and calls
 * either GeneratePreview or PrintService.PrintWithOptions. HasPrintCommand uses the same /P prefix
 * test that Run uses to decide whether anything is printed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;

namespace SelvaLia
{
    internal static class CommandLinePrinter
    {
        /// <summary>
        /// 检查命令行参数是否包含打印指令
        /// </summary>
        public static bool HasPrintCommand(string[] args)
        {
            if (args == null || args.Length < 1) return false;
            // Starts at 1 because args[0] is the file path; the prefix test is case-sensitive
            // apart from the two listed spellings.
            for (int i = 1; i < args.Length; i++)
            {
                if (args[i].StartsWith("/P") || args[i].StartsWith("/p"))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 运行命令行打印任务
        /// 返回true表示已处理命令行（打印、生成预览或以主窗口打开文件）。
        /// </summary>
        public static bool Run(string[] args)
        {
            if (args == null || args.Length < 1) return false;
            string path = args[0];
            string printerName = null;
            string docParams = "";
            int cmdQty = 0;
            int cmdCopies = 0;
            bool isPreview = false;
            bool hasCmd = false;

            // 解析参数 (跳过第一个参数: 文件路径)
            for (int i = 1; i < args.Length; i++)
            {
                string arg = args[i];
                // A bare /P keeps the default printer, while /P:Name or /P:"Name" sets printerName
                // with the quotes trimmed. Every /P switch sets hasCmd, and the else-if order
                // means any switch starting with /P is never tested as another switch.
                if (arg.StartsWith("/P") || arg.StartsWith("/p"))
                {
                    int idx = arg.IndexOf(':');
                    if (idx != -1)
                    {
                        printerName = arg.Substring(idx + 1);
                        printerName = printerName.Trim('"');
                    }
                    hasCmd = true;
                }
                else if (arg.StartsWith("/V:") || arg.StartsWith("/v:"))
                {
                    // "/V:" alone has length 3 and is ignored, so docParams stays empty.
                    if (arg.Length >= 4)
                        docParams = arg.Substring(3);
                }
                else if (arg.StartsWith("/N") || arg.StartsWith("/n"))
                {
                    // One separator character after /N is skipped whatever it is: "/N:12" gives
                    // 12, while "/N5" is too short and ignored. Text that does not parse leaves
                    // cmdQty at 0.
                    if (arg.Length >= 4)
                    {
                        int n;
                        if (int.TryParse(arg.Substring(3), out n)) cmdQty = n;
                    }
                }
                else if (arg.StartsWith("/C") || arg.StartsWith("/c"))
                {
                    if (arg.Length >= 4)
                    {
                        int n;
                        if (int.TryParse(arg.Substring(3), out n)) cmdCopies = n;
                    }
                }
                else if (arg.StartsWith("/I") || arg.StartsWith("/i"))
                {
                    // Preview only takes effect when a /P switch is also present; without one the
                    // file opens in the main window.
                    isPreview = true;
                }
            }

            // 无打印指令，以主窗口打开该文件
            if (!hasCmd)
            {
                // Returns true so Main does not start a second, empty main window.
                Application.Run(new MainForm(path));
                return true;
            }

            // 加载文档
            LabelDocument doc = LabelDocument.Load(path);
            if (doc == null)
            {
                MessageBox.Show("无法加载标签文件：" + path, "命令行打印",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                // True is returned even on failure, so the caller does not fall back to the main
                // window.
                return true;
            }

            // 替换参数
            if (!string.IsNullOrEmpty(docParams))
            {
                ApplyVariables(doc, docParams);
            }

            // 设置打印数量
            //   命令行 /N /C 没有显式给出(=0)时回落到文件/上次保存的数量/份数，
            //   给出了就完全以命令行为准。
            PrintOptions options = new PrintOptions();
            // Example: with no /N and a saved LastQuantity of 3, the quantity is 3; with neither
            // given, it is 1. Zero or negative command-line values also fall back.
            options.Quantity = cmdQty > 0 ? cmdQty : (doc.LastQuantity > 0 ? doc.LastQuantity : 1);
            options.Copies   = cmdCopies > 0 ? cmdCopies : (doc.LastCopies > 0 ? doc.LastCopies : 1);
            if (!string.IsNullOrEmpty(printerName))
                options.PrinterName = printerName;

            // 执行输出。预览指令只在程序目录生成 LabelPreview.jpg 供外部读取，不启动主窗体。
            if (isPreview)
            {
                // The preview ignores the resolved quantity, copies and printer.
                GeneratePreview(doc);
            }
            else
            {
                // 命令行打印静默执行：不弹"打印完成"MessageBox（外部调用无人点击会阻塞）。
                PrintService.PrintWithOptions(doc, options, null, false, true);
            }
            return true;
        }

        /// <summary>
        /// 应用 /V: 参数的变量替换
        /// 格式: Name::Value||Name::Value
        /// </summary>
        private static void ApplyVariables(LabelDocument doc, string docParams)
        {
            // 解析参数字符串
            Dictionary<string, string> vars = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // Example: "Lot::A1||Qty::20" yields Lot=A1 and Qty=20; empty segments between
            // separators are dropped.
            string[] segments = docParams.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string seg in segments)
            {
                int idx = seg.IndexOf("::");
                // idx > 0 requires a name before the first "::". Everything after it is kept
                // verbatim as the value, even if empty or containing more "::". A repeated name
                // keeps its last value.
                if (idx > 0)
                {
                    string name = seg.Substring(0, idx).Trim();
                    string value = seg.Substring(idx + 2);
                    if (!string.IsNullOrEmpty(name))
                        vars[name] = value;
                }
            }

            if (vars.Count == 0) return;

            // 遍历所有对象，替换匹配的变量
            foreach (LabelObject obj in doc.Objects)
            {
                if (obj.DataItems == null) continue;
                foreach (LabelDataItem data in obj.DataItems)
                {
                    // Names match ignoring case, and the matched item's Text is overwritten; items
                    // with no shared name are left untouched.
                    if (data != null && !string.IsNullOrEmpty(data.SharedName) && vars.ContainsKey(data.SharedName))
                    {
                        data.Text = vars[data.SharedName];
                    }
                }
            }
        }

        /// <summary>
        /// 生成预览图片 (LabelPreview.jpg)
        /// </summary>
        private static void GeneratePreview(LabelDocument doc)
        {
            try
            {
                // 预览时重置流水号计数器
                doc.SerialCounter = 0;
                using (Bitmap bmp = PrintService.RenderToBitmap(doc))
                {
                    string outPath = Path.Combine(Application.StartupPath, "LabelPreview.jpg");
                    // The fixed output name is overwritten on each run. A failure, such as an
                    // unwritable program directory, is reported in a message box, which waits for
                    // a click.
                    bmp.Save(outPath, ImageFormat.Jpeg);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("生成预览图片失败：" + ex.Message, "命令行预览",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
