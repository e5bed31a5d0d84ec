/*
 * Sends raw bytes to label printers and reads their replies over four routes: a Windows print
 * queue through winspool RAW jobs, a device path or port opened as a file, a serial port, and a
 * TCP socket. Send methods catch every exception and report only true or false. Read methods turn
 * failures into text starting with "Error:", and status methods fold failures into the negative
 * codes StatusNoConnect and StatusNoReply. Device, serial and network reads share one timing rule:
 * wait up to the caller's timeout for the first byte, then stop once the printer stays quiet for
 * IdleGapMs. SendToTarget picks a route from the target string, and StatusCodeText turns any
 * status code into localized text.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Microsoft.Win32.SafeHandles;

namespace SelvaLia
{
    /// <summary>
    /// 打印机通信：驱动（系统打印队列 RAW 作业）/ 无驱动（设备路径、串口）/ 网络（TCP 9100）。
    /// 读取类方法从不返回 null：打印机无返回为 ""，失败为 "Error:" 开头的文字；发送类方法失败返回 false。
    /// </summary>
    public static class PrinterService
    {
        #region Win32 API
        /// <summary>
        /// Sequential layout with ANSI strings so it marshals as the level-1 document info that
        /// StartDocPrinter receives; pOutputFile is never set and stays null.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class DOCINFO
        {
            [MarshalAs(UnmanagedType.LPStr)] public string pDocName;
            [MarshalAs(UnmanagedType.LPStr)] public string pOutputFile;
            [MarshalAs(UnmanagedType.LPStr)] public string pDataType;
        }

        [DllImport("winspool.drv", EntryPoint = "OpenPrinter", SetLastError = true)]
        private static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);

        [DllImport("winspool.drv", EntryPoint = "ClosePrinter", SetLastError = true)]
        private static extern bool ClosePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", EntryPoint = "StartDocPrinter", SetLastError = true)]
        private static extern int StartDocPrinter(IntPtr hPrinter, int level, [In] DOCINFO di);

        [DllImport("winspool.drv", EntryPoint = "EndDocPrinter", SetLastError = true)]
        private static extern bool EndDocPrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", EntryPoint = "StartPagePrinter", SetLastError = true)]
        private static extern bool StartPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", EntryPoint = "EndPagePrinter", SetLastError = true)]
        private static extern bool EndPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", EntryPoint = "WritePrinter", SetLastError = true)]
        private static extern bool WritePrinter(IntPtr hPrinter, byte[] pBytes, int dwCount, out int dwWritten);

        /// <summary>
        /// Returns a SafeFileHandle so a failed open shows up as IsInvalid, and the handle is
        /// released with the FileStream that OpenDevice wraps around it.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern SafeFileHandle CreateFile(string name, uint access, uint share, IntPtr security, uint creation, uint flags, IntPtr template);
        #endregion

        // TSPL 状态查询 <ESC>!? ，打印机回一个状态字节
        private static readonly byte[] StatusQuery = { 0x1B, 0x21, 0x3F };
        // 状态码：0 就绪；1..255 为状态字节；负数为通信结果
        private const int StatusNoConnect = -1;
        /// <summary>
        /// Both codes are negative so they never collide with a real status byte, which status
        /// methods return as 0..255. NoConnect means the send or connect failed; NoReply means it
        /// went through but nothing came back in time.
        /// </summary>
        private const int StatusNoReply = -2;
        // 收到数据后，空闲这么久即认为打印机已回完
        private const int IdleGapMs = 300;

        // ===================== 驱动（系统打印队列） =====================
        public static List<string> GetPrinterDrivers()
        {
            // Returns an empty or partial list instead of throwing when enumerating installed
            // printers fails.
            List<string> list = new List<string>();
            try
            {
                foreach (string n in PrinterSettings.InstalledPrinters) list.Add(n);
            }
            catch { }
            return list;
        }

        /// <summary>驱动支持的最高分辨率；未知（含 null、设备路径等非打印机名）为 0。</summary>
        public static int GetPrinterMaxDpi(string printerName)
        {
            if (string.IsNullOrEmpty(printerName)) return 0;
            int max = 0;
            try
            {
                PrinterSettings ps = new PrinterSettings();
                ps.PrinterName = printerName;
                // A name that is not an installed printer, such as a device path, returns 0 before
                // any resolution is read.
                if (!ps.IsValid) return 0;
                // 预设档（高/中/低/草稿）的 X 为负数，只取实际 dpi
                foreach (PrinterResolution r in ps.PrinterResolutions)
                    if (r.X > max) max = r.X;
            }
            catch { return 0; }
            // Example: resolutions with X of 203 and 300 plus preset entries with negative X give
            // 300; a driver listing only presets gives 0.
            return max;
        }

        /// <summary>以 RAW 数据类型向打印队列发送一个作业；设备路径转给无驱动发送。flag 未用。</summary>
        public static bool SendBytesToPrinter(string printerName, byte[] data, string docName, bool flag)
        {
            // 驱动下拉框也列出 GetUSBPrinters 的设备路径；打印队列名不含 "/"
            if (printerName.StartsWith("/")) return SendBytestoPrinterNoDriver(printerName, data, false);
            // Starts as Zero so finally closes only a handle that OpenPrinter actually produced.
            IntPtr h = IntPtr.Zero;
            try
            {
                if (!OpenPrinter(printerName, out h, IntPtr.Zero)) return false;
                DOCINFO di = new DOCINFO();
                di.pDocName = docName;
                di.pDataType = "RAW";
                bool ok = false;
                // StartDocPrinter returns a job id, or 0 on failure; level 1 matches the DOCINFO
                // layout.
                if (StartDocPrinter(h, 1, di) != 0)
                {
                    if (StartPagePrinter(h))
                    {
                        int written;
                        // Success needs the call to succeed and every byte to be accepted, so a
                        // short write leaves ok false.
                        ok = WritePrinter(h, data, data.Length, out written) && written == data.Length;
                        // EndPagePrinter runs even after a failed write, and EndDocPrinter runs
                        // whenever the document started, so a half-written job is still closed.
                        // The final result needs both the write and EndDocPrinter to succeed.
                        EndPagePrinter(h);
                    }
                    // 作业在 EndDocPrinter 时交给队列
                    ok = EndDocPrinter(h) && ok;
                }
                return ok;
            }
            catch { return false; }
            finally
            {
                // Runs on every path, including the early return and caught exceptions.
                if (h != IntPtr.Zero) ClosePrinter(h);
            }
        }

        // ===================== 无驱动（设备路径） =====================
        /// <summary>USB 打印机的设备路径（/dev/usb/lp*），加上环境变量 SELVALIA_USB_PRINTERS 列出的路径（以路径分隔符分隔）。</summary>
        public static List<string> GetUSBPrinters()
        {
            List<string> list = new List<string>();
            try
            {
                // Only lp entries under /dev/usb are scanned; where that directory is missing, the
                // list comes only from the environment variable.
                if (Directory.Exists("/dev/usb"))
                    list.AddRange(Directory.GetFiles("/dev/usb", "lp*"));
                string extra = Environment.GetEnvironmentVariable("SELVALIA_USB_PRINTERS");
                // Entries are trimmed, blanks are skipped, and paths already in the list are
                // dropped. Example with ':' as separator: " /dev/usb/lp0 :/tmp/lp" adds only
                // /tmp/lp when lp0 was already found.
                if (!string.IsNullOrEmpty(extra))
                    foreach (string p in extra.Split(Path.PathSeparator))
                        if (p.Trim().Length > 0 && !list.Contains(p.Trim())) list.Add(p.Trim());
            }
            catch { }
            return list;
        }

        /// <summary>
        /// Writes the whole buffer in one call and flushes before the stream closes; flag is
        /// ignored. A missing device or any failure to open or write is caught and returns false.
        /// </summary>
        public static bool SendBytestoPrinterNoDriver(string devicePath, byte[] data, bool flag)
        {
            try
            {
                using (FileStream fs = OpenDevice(devicePath, FileAccess.Write))
                {
                    fs.Write(data, 0, data.Length);
                    fs.Flush();
                }
                return true;
            }
            catch { return false; }
        }

        /// <summary>从设备路径读回最多 maxBytes 字节，超时即返回已读到的内容。</summary>
        public static string ReadDataFromPrinterNoDriver(string devicePath, int maxBytes, int timeoutMs)
        {
            string error;
            byte[] data = ReadDevice(devicePath, maxBytes, timeoutMs, out error);
            // An error is reported only when nothing was read; bytes that arrived before a failure
            // are returned as text and the error is dropped.
            if (data.Length == 0 && error != null) return "Error:" + error;
            // Decoded as UTF-8, so a reply cut mid-character by maxBytes or the timeout ends in a
            // replacement character.
            return Encoding.UTF8.GetString(data);
        }

        /// <summary>向设备路径发状态查询并读回状态字节，读回限时 3 秒。</summary>
        public static int GetPrinterStatusNoDriver(string devicePath)
        {
            // The query uses its own open-write-close, and ReadDevice then opens the path again
            // for reading.
            if (!SendBytestoPrinterNoDriver(devicePath, StatusQuery, false)) return StatusNoConnect;
            string error;
            byte[] resp = ReadDevice(devicePath, 1, 3000, out error);
            // Empty with an error means the read side could not open or read, which counts as no
            // connection. Empty without an error means the 3-second wait ran out, or the device
            // signalled end of data, before any byte arrived.
            if (resp.Length == 0) return error != null ? StatusNoConnect : StatusNoReply;
            return resp[0];
        }

        /// <summary>
        /// Runs the blocking read on a worker thread, waits at most timeoutMs, then returns a copy
        /// of whatever had been collected by then.
        /// </summary>
        private static byte[] ReadDevice(string devicePath, int maxBytes, int timeoutMs, out string error)
        {
            byte[] buf = new byte[maxBytes];
            int got = 0;
            string err = null;
            // buf, got and err are shared with the worker thread, and every access to them is
            // under sync, so the caller never copies a half-updated count.
            object sync = new object();
            // 设备读取可能一直阻塞，放到后台线程里按超时等待
            Thread t = new Thread(() =>
            {
                try
                {
                    using (FileStream fs = OpenDevice(devicePath, FileAccess.Read))
                    {
                        byte[] chunk = new byte[maxBytes];
                        int n;
                        // Each Read asks only for the room still left, so got never passes
                        // maxBytes; the loop also ends when Read returns 0. Example: maxBytes 1
                        // stops after the first byte.
                        while (got < maxBytes && (n = fs.Read(chunk, 0, maxBytes - got)) > 0)
                        {
                            lock (sync)
                            {
                                Array.Copy(chunk, 0, buf, got, n);
                                got += n;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    lock (sync) err = ex.Message;
                }
            });
            // A background thread still blocked in Read after the timeout does not keep the
            // process alive.
            t.IsBackground = true;
            t.Start();
            // Returns when the worker finishes or after timeoutMs, whichever comes first; the
            // result below is a separate array, sized to got at that moment.
            t.Join(timeoutMs);
            lock (sync)
            {
                // Non-null only if the worker threw before this point.
                error = err;
                byte[] result = new byte[got];
                Array.Copy(buf, result, got);
                return result;
            }
        }

        // ===================== 串口 =====================
        // 停止位按 DCB 约定：0 = 1 位，2 = 2 位
        private static SerialPort OpenSerial(string port, int baud, int dataBits, int parity, int stopBits)
        {
            // parity is cast straight to the Parity enum, so 0..4 give None, Odd, Even, Mark and
            // Space; any stopBits other than 2 gives one stop bit.
            SerialPort sp = new SerialPort(port, baud, (Parity)parity, dataBits, stopBits == 2 ? StopBits.Two : StopBits.One);
            // Writes give up after 5 s; ReadTimeout is left to callers that read.
            sp.WriteTimeout = 5000;
            sp.Open();
            return sp;
        }

        public static bool SendBytesToSerial(string port, byte[] data, int baud, int dataBits, int parity, int stopBits)
        {
            try
            {
                // The port is opened for each call and closed by using right after the write, so
                // nothing stays open between sends.
                using (SerialPort sp = OpenSerial(port, baud, dataBits, parity, stopBits))
                    sp.Write(data, 0, data.Length);
                return true;
            }
            catch { return false; }
        }

        public static string ReadFromSerial(string port, string command, int baud, int dataBits, int parity, int stopBits, int timeoutMs)
        {
            try
            {
                using (SerialPort sp = OpenSerial(port, baud, dataBits, parity, stopBits))
                {
                    byte[] cmd = Encoding.UTF8.GetBytes(command);
                    sp.Write(cmd, 0, cmd.Length);
                    MemoryStream ms = new MemoryStream();
                    byte[] buf = new byte[512];
                    // 首个字节最多等 timeoutMs，之后空闲 IdleGapMs 即结束
                    sp.ReadTimeout = timeoutMs;
                    try
                    {
                        while (true)
                        {
                            // Read returns as soon as some bytes are available. After the first
                            // chunk the timeout drops to IdleGapMs, so reading ends 300 ms after
                            // the last byte. Example: timeoutMs 2000 and a reply in two bursts 100
                            // ms apart returns both bursts about 300 ms after the second.
                            int n = sp.Read(buf, 0, buf.Length);
                            ms.Write(buf, 0, n);
                            sp.ReadTimeout = IdleGapMs;
                        }
                    }
                    catch (TimeoutException) { }
                    // A TimeoutException is the normal end of a reply, so getting no bytes returns
                    // "" rather than an error; other exceptions fall to the outer catch.
                    return Encoding.UTF8.GetString(ms.ToArray());
                }
            }
            catch (Exception ex) { return "Error:" + ex.Message; }
        }

        // ===================== 网络（TCP 9100） =====================
        /// <summary>连接打印机；ip 可带 ":端口"（本机替身用），默认 9100。</summary>
        private static TcpClient Connect(string ip, int timeoutMs)
        {
            // Example: "printer:9101" connects to port 9101, while "printer" and "printer:abc" use
            // 9100.
            string host = ip.Trim();
            int port = 9100;
            int colon = host.LastIndexOf(':');
            // colon > 0 ignores a leading colon. TryParse sets port to 0 on failure, which is why
            // the else branch restores 9100.
            if (colon > 0 && int.TryParse(host.Substring(colon + 1), out port))
                host = host.Substring(0, colon);
            else
                port = 9100;
            TcpClient c = new TcpClient();
            IAsyncResult ar = c.BeginConnect(host, port, null, null);
            // BeginConnect with a timed wait limits the connect to timeoutMs. On timeout the
            // client is closed and a TimeoutException is thrown for callers to catch.
            if (!ar.AsyncWaitHandle.WaitOne(timeoutMs))
            {
                c.Close();
                throw new TimeoutException("connect " + ip + " timed out");
            }
            // EndConnect throws if the attempt completed but failed, for example when the
            // connection was refused.
            c.EndConnect(ar);
            // Only the send timeout is set; Exchange limits its reads with Poll instead.
            c.SendTimeout = timeoutMs;
            return c;
        }

        public static bool SendBytestoPrinterByNet(string ip, byte[] data, int timeoutMs)
        {
            try
            {
                using (TcpClient c = Connect(ip, timeoutMs))
                {
                    NetworkStream ns = c.GetStream();
                    // Write blocks for at most SendTimeout; disposing the client closes the
                    // connection right after the flush.
                    ns.Write(data, 0, data.Length);
                    ns.Flush();
                }
                return true;
            }
            catch { return false; }
        }

        public static bool SendStringToPrinterByNet(string ip, string text, int timeoutMs)
        {
            return SendBytestoPrinterByNet(ip, Encoding.UTF8.GetBytes(text), timeoutMs);
        }

        /// <summary>发指令并读回应答：首个字节最多等 timeoutMs，之后对方关闭或空闲 IdleGapMs 即结束。</summary>
        public static string ReadDataFromPrinterByNet(string ip, string command, int timeoutMs)
        {
            try
            {
                // Exceptions from Exchange, including the connect timeout, become "Error:" text;
                // an empty reply gives "".
                return Encoding.UTF8.GetString(Exchange(ip, Encoding.UTF8.GetBytes(command), timeoutMs));
            }
            catch (Exception ex) { return "Error:" + ex.Message; }
        }

        /// <summary>
        /// Sends the command once, then collects the reply until the peer closes the connection or
        /// stays quiet.
        /// </summary>
        private static byte[] Exchange(string ip, byte[] command, int timeoutMs)
        {
            using (TcpClient c = Connect(ip, timeoutMs))
            {
                Socket s = c.Client;
                s.Send(command);
                MemoryStream ms = new MemoryStream();
                byte[] buf = new byte[1024];
                int wait = timeoutMs;
                // Poll 的单位是微秒
                while (s.Poll(wait * 1000, SelectMode.SelectRead))
                {
                    int n = s.Receive(buf);
                    if (n == 0) break;
                    ms.Write(buf, 0, n);
                    wait = IdleGapMs;
                }
                return ms.ToArray();
            }
        }

        public static int GetPrinterStatusByNet(string ip, int timeoutMs)
        {
            byte[] resp;
            // Any connect or send exception becomes StatusNoConnect; an empty reply within the
            // time limits becomes StatusNoReply.
            try { resp = Exchange(ip, StatusQuery, timeoutMs); }
            catch { return StatusNoConnect; }
            if (resp.Length == 0) return StatusNoReply;
            return resp[0];
        }

        // ===================== 通用 =====================
        /// <summary>按目标字符串分发：NET:ip 走网络，COM/LPT/UNC 走设备路径，其余为驱动打印机名。</summary>
        public static bool SendToTarget(string target, string text, string docName, int timeoutMs)
        {
            // Text is always sent as UTF-8 bytes, whatever the route.
            byte[] data = Encoding.UTF8.GetBytes(text);
            // Only the NET: prefix ignores case. The remainder is trimmed and passed to Connect,
            // so "NET:printer:9101" also chooses a port.
            if (target.StartsWith("NET:", StringComparison.OrdinalIgnoreCase))
                return SendBytestoPrinterByNet(target.Substring(4).Trim(), data, timeoutMs);
            // The COM, LPT and \\ checks are case-sensitive. Any other name, including a path
            // starting with "/", goes to SendBytesToPrinter, which in turn forwards "/" paths to
            // the device route.
            if (target.StartsWith("COM") || target.StartsWith("LPT") || target.StartsWith(@"\\"))
                return SendBytestoPrinterNoDriver(target, data, false);
            return SendBytesToPrinter(target, data, docName, false);
        }

        /// <summary>状态码转文字：0 就绪，其余按 TSPL 状态字节各位列出。</summary>
        public static string StatusCodeText(int code)
        {
            // The special codes are checked first, so negative values never reach the bit loop.
            if (code == 0) return LangService.T("就绪", "就緒", "Ready");
            if (code == StatusNoConnect) return LangService.T("无法连接打印机", "無法連線印表機", "Cannot connect to printer");
            if (code == StatusNoReply) return LangService.T("打印机无响应", "印表機無回應", "No response from printer");
            // Row i names bit i of the status byte, lowest bit first; each row holds the three
            // language variants passed to LangService.T.
            string[][] bits =
            {
                new[] { "打印头开启", "列印頭開啟", "Head open" },
                new[] { "卡纸", "卡紙", "Paper jam" },
                new[] { "缺纸", "缺紙", "Out of paper" },
                new[] { "碳带用尽", "碳帶用盡", "Out of ribbon" },
                new[] { "暂停", "暫停", "Paused" },
                new[] { "打印中", "列印中", "Printing" },
                new[] { "机盖开启", "機蓋開啟", "Cover open" },
                new[] { "其他错误", "其他錯誤", "Other error" }
            };
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < bits.Length; i++)
            {
                // Example: code 6 sets bits 1 and 2, giving paper jam and out of paper joined by a
                // comma. Only bits 0..7 are read, so a code with none of them set gives an empty
                // string.
                if ((code & (1 << i)) == 0) continue;
                if (sb.Length > 0) sb.Append(", ");
                sb.Append(LangService.T(bits[i][0], bits[i][1], bits[i][2]));
            }
            return sb.ToString();
        }

        /// <summary>
        /// RFID 读指令（CRLF 结尾）。encoderType 2 = HF：HR{区},1,0,{步进},0,1,{停止}；
        /// 其余 = UHF：与写指令 WD{区},1,{功率},{步进},"数据",0,0,0 对应的 RD{区},1,{功率},{步进},0,0,0。
        /// </summary>
        public static string BuildRFIDReadCmd(int encoderType, int area, int power, int step, int stop)
        {
            // Example: HF with area 1, step 2, stop 3 gives HR1,1,0,2,0,1,3, and UHF with area 1,
            // power 20, step 2 gives RD1,1,20,2,0,0,0, each followed by CRLF. power is unused for
            // HF and stop is unused for UHF.
            if (encoderType == 2)
                return "HR" + area + ",1,0," + step + ",0,1," + stop + "\r\n";
            return "RD" + area + ",1," + power + "," + step + ",0,0,0\r\n";
        }

        // ===================== 内部 =====================
        /// <summary>打开设备路径。Windows 上 FileStream 不接受端口名，经 CreateFile 打开。</summary>
        private static FileStream OpenDevice(string path, FileAccess access)
        {
            // Only the Windows branch goes through CreateFile; elsewhere the path opens as an
            // existing file with read/write sharing.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                // 端口名（COM3、LPT1、USB001）前补 \\.\，UNC 与完整路径原样
                string p = path.IndexOfAny(new[] { '\\', '/', ':' }) < 0 ? @"\\.\" + path : path;
                // Picks the read or the write access right to match access, so the stream works
                // only in that direction.
                uint rights = access == FileAccess.Read ? 0x80000000u : 0x40000000u;
                // 3 = OPEN_EXISTING；共享读写
                SafeFileHandle h = CreateFile(p, rights, 3, IntPtr.Zero, 3, 0, IntPtr.Zero);
                // CreateFile is declared with SetLastError, and GetLastWin32Error is read straight
                // after it, so the code in the message belongs to this failure.
                if (h.IsInvalid) throw new IOException("cannot open " + path + " (" + Marshal.GetLastWin32Error() + ")");
                // The FileStream takes over the handle and closes it when disposed.
                return new FileStream(h, access);
            }
            return new FileStream(path, FileMode.Open, access, FileShare.ReadWrite);
        }
    }
}
