/*
 * Exercises the low-level printer transport against FakePrinter, a one-connection loopback
 * listener that records everything it receives. FakePrinter can answer once its reply function
 * accepts the bytes seen so far. The tests cover raw and text sends, request/response reads,
 * status queries turned into text, routing of NET: targets versus device paths, and temp files
 * used as device paths for writes and reads. Failure cases use a port whose listener was already
 * stopped, so connects are refused quickly.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace SelvaLia.Tests
{
    public class PrinterServiceTests
    {
        // 本机监听一个临时端口，扮演网络打印机：收下一次连接的全部字节，按 reply 的规则应答
        private sealed class FakePrinter : IDisposable
        {
            private readonly TcpListener _listener;
            private readonly Thread _thread;
            /// <summary>
            /// Written only by the accept thread and read through Wait after that thread has been
            /// joined.
            /// </summary>
            public readonly MemoryStream Received = new MemoryStream();
            /// <summary>
            /// Built from the port the OS chose, in the host:port form the send methods expect.
            /// </summary>
            public string Address { get { return "127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port; } }

            // reply: 收到的字节 → 要回的字节（null 表示不回，保持连接直到对方关闭）
            public FakePrinter(Func<byte[], byte[]> reply)
            {
                _listener = new TcpListener(IPAddress.Loopback, 0);
                _listener.Start();
                _thread = new Thread(() =>
                {
                    // Any socket error, including Stop while Accept is waiting, just ends the
                    // thread.
                    try
                    {
                        using (TcpClient c = _listener.AcceptTcpClient())
                        {
                            NetworkStream ns = c.GetStream();
                            byte[] buf = new byte[4096];
                            int n;
                            // After each chunk the reply function sees all bytes so far, so a
                            // command split across reads is still recognized. The first non-null
                            // reply is written and ends the session.
                            while ((n = ns.Read(buf, 0, buf.Length)) > 0)
                            {
                                Received.Write(buf, 0, n);
                                byte[] r = reply == null ? null : reply(Received.ToArray());
                                if (r != null) { ns.Write(r, 0, r.Length); break; }
                            }
                        }
                    }
                    catch { }
                });
                // A background thread cannot keep the test process alive if no client ever
                // connects.
                _thread.IsBackground = true;
                _thread.Start();
            }

            public byte[] Wait()
            {
                // Returns what arrived within five seconds even if the peer never closed.
                _thread.Join(5000);
                return Received.ToArray();
            }

            /// <summary>
            /// Stopping the listener also unblocks a pending accept.
            /// </summary>
            public void Dispose() { _listener.Stop(); }
        }

        [Fact]
        public void NetworkSend_DeliversBytesIntact()
        {
            // 网络打印机设置窗体的速度/浓度包含 0x80 以上的字节，必须原样到达
            byte[] packet = { 144, 232, 6, 252, 157, 123, 132, 0, 139, 0, 254, 253 };
            using (FakePrinter p = new FakePrinter(null))
            {
                // Byte-for-byte equality shows that the byte path applies no text encoding.
                Assert.True(PrinterService.SendBytestoPrinterByNet(p.Address, packet, 3000));
                Assert.Equal(packet, p.Wait());
            }
            using (FakePrinter p = new FakePrinter(null))
            {
                // The string path must arrive as its UTF-8 bytes.
                Assert.True(PrinterService.SendStringToPrinterByNet(p.Address, "FM\r\n", 3000));
                Assert.Equal("FM\r\n", Encoding.UTF8.GetString(p.Wait()));
            }
        }

        [Fact]
        public void NetworkRead_ReturnsPrinterReply()
        {
            // The fake answers only after a full CRLF-terminated command, so the reader must send
            // the whole command and then wait for the reply.
            using (FakePrinter p = new FakePrinter(got => Encoding.UTF8.GetString(got).EndsWith("\r\n") ? Encoding.UTF8.GetBytes("GAP 2.5 mm\r\n") : null))
            {
                string resp = PrinterService.ReadDataFromPrinterByNet(p.Address, "SENSORCHECK\r\n", 3000);
                Assert.Equal("GAP 2.5 mm\r\n", resp);
                Assert.Equal("SENSORCHECK\r\n", Encoding.UTF8.GetString(p.Wait()));
            }
        }

        [Fact]
        public void NetworkRead_SilentPrinterGivesEmptyText()
        {
            // 连接成功但无应答：RFID 校准把它当作“已连接”，传感器检测显示“（无返回）”
            using (FakePrinter p = new FakePrinter(got => null))
            {
                // A connected but silent printer gives empty text within the 500 ms timeout, not
                // an Error: string.
                Assert.Equal("", PrinterService.ReadDataFromPrinterByNet(p.Address, "PS\r\n", 500));
            }
            using (FakePrinter p = new FakePrinter(got => null))
            {
                int code = PrinterService.GetPrinterStatusByNet(p.Address, 500);
                // The silent case yields a nonzero code whose message differs from the refused
                // case below.
                Assert.NotEqual(0, code);
                Assert.Equal(LangService.T("打印机无响应", "印表機無回應", "No response from printer"), PrinterService.StatusCodeText(code));
            }
        }

        [Fact]
        public void NetworkRefused_GivesErrorAndFalse()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            string addr = "127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            // A refused connection gives text starting with Error: from reads and false from
            // sends, both directly and through the NET: route.
            Assert.StartsWith("Error:", PrinterService.ReadDataFromPrinterByNet(addr, "PS\r\n", 2000));
            Assert.False(PrinterService.SendBytestoPrinterByNet(addr, new byte[] { 1 }, 2000));
            Assert.False(PrinterService.SendToTarget("NET:" + addr, "CLS\r\n", "SelvaLia", 2000));
            // A refusal maps to its own message, separate from the one for a silent printer.
            int code = PrinterService.GetPrinterStatusByNet(addr, 2000);
            Assert.NotEqual(0, code);
            Assert.Equal(LangService.T("无法连接打印机", "無法連線印表機", "Cannot connect to printer"), PrinterService.StatusCodeText(code));
        }

        [Fact]
        public void NetworkStatus_DecodesStatusByte()
        {
            // <ESC>!? 查询，打印机回一个状态字节：0x04 缺纸，0x44 缺纸且机盖开启
            using (FakePrinter p = new FakePrinter(got => got.Length >= 3 ? new byte[] { 0x44 } : null))
            {
                int code = PrinterService.GetPrinterStatusByNet(p.Address, 3000);
                // The query is exactly these three bytes, and the reply handler waits until all
                // three arrive.
                Assert.Equal(new byte[] { 0x1B, 0x21, 0x3F }, p.Wait());
                // The reply byte is returned unchanged as the code, and StatusCodeText lists every
                // condition that is set.
                Assert.Equal(0x44, code);
                string text = PrinterService.StatusCodeText(code);
                Assert.Contains(LangService.T("缺纸", "缺紙", "Out of paper"), text);
                Assert.Contains(LangService.T("机盖开启", "機蓋開啟", "Cover open"), text);
            }
            using (FakePrinter p = new FakePrinter(got => got.Length >= 3 ? new byte[] { 0 } : null))
            {
                int code = PrinterService.GetPrinterStatusByNet(p.Address, 3000);
                // A zero byte decodes to 0, the same ready code the driver path passes directly.
                Assert.Equal(0, code);
            }
            // 驱动目标由高级设置窗体直接传 0
            Assert.Equal(LangService.T("就绪", "就緒", "Ready"), PrinterService.StatusCodeText(0));
        }

        [Fact]
        public void SendToTarget_RoutesNetPrefixAndDevicePaths()
        {
            // NET: 前缀不分大小写，其余去空白
            using (FakePrinter p = new FakePrinter(null))
            {
                // A lowercase prefix with a space after the colon must still route to the network.
                Assert.True(PrinterService.SendToTarget("net: " + p.Address, "#UM>SD12\r\n", "SelvaLia", 3000));
                Assert.Equal("#UM>SD12\r\n", Encoding.UTF8.GetString(p.Wait()));
            }
            // 驱动下拉框里的 USB 设备路径送到驱动发送时，改走设备写入
            string dev = Path.GetTempFileName();
            try
            {
                // A target without the NET: prefix is written as a device, so the file holds
                // exactly the sent text.
                Assert.True(PrinterService.SendToTarget(dev, "CLS\r\n", "SelvaLia", 3000));
                Assert.Equal("CLS\r\n", File.ReadAllText(dev));
            }
            finally { File.Delete(dev); }
        }

        [Fact]
        public void DevicePath_WriteAndReadBack()
        {
            string dev = Path.GetTempFileName();
            try
            {
                byte[] data = { 0x42, 0x4D, 0x00, 0xFF, 0x0D, 0x0A };
                // The file holds exactly these bytes, so nothing is added around the data.
                Assert.True(PrinterService.SendBytestoPrinterNoDriver(dev, data, false));
                Assert.Equal(data, File.ReadAllBytes(dev));

                File.WriteAllText(dev, "E2003412ABCD\r\n");
                // The second argument caps the read. 8 returns the first 8 characters, while 256
                // returns all 14.
                Assert.Equal("E2003412", PrinterService.ReadDataFromPrinterNoDriver(dev, 8, 2000));
                Assert.Equal("E2003412ABCD\r\n", PrinterService.ReadDataFromPrinterNoDriver(dev, 256, 2000));
            }
            finally { File.Delete(dev); }
            // After deletion the path no longer exists, so writes return false and reads return
            // Error: text.
            Assert.False(PrinterService.SendBytestoPrinterNoDriver(dev, new byte[] { 1 }, false));
            Assert.StartsWith("Error:", PrinterService.ReadDataFromPrinterNoDriver(dev, 256, 2000));
        }

        [Fact]
        public void BuildRFIDReadCmd_HfAndUhf()
        {
            // HF 与 RFID 窗体里现成的读卡指令一致
            Assert.Equal("HR0,1,0,3,0,1,1\r\n", PrinterService.BuildRFIDReadCmd(2, 0, 20, 3, 1));
            // UHF 与写指令 WD1,1,20,2,"…",0,0,0 对应
            Assert.Equal("RD1,1,20,2,0,0,0\r\n", PrinterService.BuildRFIDReadCmd(1, 1, 20, 2, 1));
        }
    }
}
