#!/usr/bin/env python3
"""替身：代替一台 TSPL/ZPL 标签打印机（网络口 TCP 9100；可选再以伪终端充当 USB 设备节点）。

每次连接（设备节点上为每段以静默分隔的数据）收到的字节原样存为 <目录>/NNNN-tcp.bin 或 NNNN-dev.bin，
并像打印机一样应答程序会问的指令：
  <ESC>!?                    状态字节（--status，默认 0 = 就绪）
  SENSORCHECK / PS / GAPDETECT / ^XA^HZ^XZ   传感器检测窗体的预设查询，按收到的 SIZE/GAP/BLINE 与状态作答
  RDarea,... / HRarea,...    RFID 读：回该区标签数据；WDarea,1,p,s,"数据",... / HWarea,1,数据,... 写入标签
连接在静默 --idle 秒后关闭。

  python3 stubs/labelprinter.py --dir /tmp/selvalia-printer [--port 9100] [--pty /tmp/selvalia-lp0]
"""
import argparse
import os
import select
import socket
import termios
import threading
import tty

ESC_STATUS = b"\x1b!?"


class Printer:
    """打印机的状态：介质参数、状态字节、RFID 标签各区数据。"""

    def __init__(self, status, tag):
        self.lock = threading.Lock()
        self.status = status
        self.size = "?"
        self.gap = "?"
        self.bline = "0 mm,0 mm"
        self.tag = {}
        self.default_tag = tag

    def paper(self):
        return "EMPTY" if self.status & 0x04 else "OK"

    def command(self, line):
        """处理一行指令，返回应答字节（无应答为 None）。"""
        up = line.upper()
        with self.lock:
            if up.startswith("SIZE "):
                self.size = line[5:].strip()
            elif up.startswith("GAP "):
                self.gap = line[4:].strip()
            elif up.startswith("BLINE "):
                self.bline = line[6:].strip()
            elif up == "SENSORCHECK":
                return ("SIZE %s;GAP %s;BLINE %s;PAPER %s;STATUS %02X\r\n"
                        % (self.size, self.gap, self.bline, self.paper(), self.status)).encode()
            elif up == "PS":
                return ("PAPER %s\r\n" % self.paper()).encode()
            elif up == "GAPDETECT":
                return ("GAP %s\r\n" % self.gap).encode()
            elif up == "^XA^HZ^XZ":
                return ('<PRINTER><MEDIA SIZE="%s" GAP="%s" BLINE="%s"/><PAPER>%s</PAPER><STATUS>%02X</STATUS></PRINTER>\r\n'
                        % (self.size, self.gap, self.bline, self.paper(), self.status)).encode()
            elif up.startswith("WD") or up.startswith("HW"):
                # WD区,1,功率,步进,"数据",0,0,0 / HW区,1,数据,0,1,步进,停止
                f = line[2:].split(",")
                if len(f) > 4 and up.startswith("WD"):
                    self.tag[f[0]] = f[4].strip('"')
                elif len(f) > 2 and up.startswith("HW"):
                    self.tag[f[0]] = f[2]
            elif up.startswith("RD") or up.startswith("HR"):
                area = line[2:].split(",")[0]
                return (self.tag.get(area, self.default_tag) + "\r\n").encode()
        return None


class Session:
    """一次连接：记录全部字节，逐条应答。"""

    def __init__(self, printer, folder, kind):
        self.printer = printer
        self.buf = b""
        with Session.lock:
            Session.count += 1
            n = Session.count
        self.path = os.path.join(folder, "%04d-%s.bin" % (n, kind))
        self.out = open(self.path, "wb")

    def feed(self, data):
        self.out.write(data)
        self.out.flush()
        self.buf += data
        replies = b""
        while ESC_STATUS in self.buf:
            self.buf = self.buf.replace(ESC_STATUS, b"", 1)
            replies += bytes([self.printer.status])
        while b"\n" in self.buf:
            line, self.buf = self.buf.split(b"\n", 1)
            r = self.printer.command(line.rstrip(b"\r").decode("utf-8", "replace").strip())
            if r:
                replies += r
        return replies

    def close(self):
        self.out.close()
        print("recorded", self.path, os.path.getsize(self.path), "bytes", flush=True)


Session.count = 0
Session.lock = threading.Lock()


def serve_tcp(conn, printer, args):
    s = Session(printer, args.dir, "tcp")
    conn.settimeout(args.idle)
    try:
        while True:
            data = conn.recv(65536)
            if not data:
                break
            r = s.feed(data)
            if r:
                conn.sendall(r)
    except (socket.timeout, OSError):
        pass
    finally:
        conn.close()
        s.close()


def serve_pty(path, printer, args):
    """伪终端：从端读写，从端路径以符号链接放在 path，程序把它当设备节点打开。"""
    master, slave = os.openpty()
    tty.setraw(slave)
    # 读设备时静默 0.5 秒即返回 0（像设备读超时），读回不会一直阻塞
    attrs = termios.tcgetattr(slave)
    attrs[6][termios.VMIN] = 0
    attrs[6][termios.VTIME] = 5
    termios.tcsetattr(slave, termios.TCSANOW, attrs)
    if os.path.lexists(path):
        os.remove(path)
    os.symlink(os.ttyname(slave), path)
    print("device path", path, "->", os.ttyname(slave), flush=True)
    s = None
    while True:
        ready, _, _ = select.select([master], [], [], args.idle)
        if not ready:
            if s:
                s.close()
                s = None
            continue
        data = os.read(master, 65536)
        if s is None:
            s = Session(printer, args.dir, "dev")
        r = s.feed(data)
        if r:
            os.write(master, r)


def main():
    ap = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    ap.add_argument("--dir", required=True, help="folder for the recorded bytes")
    ap.add_argument("--host", default="127.0.0.1")
    ap.add_argument("--port", type=int, default=9100)
    ap.add_argument("--pty", help="also serve a pseudo-terminal linked at this path")
    ap.add_argument("--idle", type=float, default=1.0, help="seconds of silence before closing")
    ap.add_argument("--status", type=lambda v: int(v, 0), default=0, help="status byte for <ESC>!?")
    ap.add_argument("--tag", default="E2801170000002000000AB12", help="tag data before any RFID write")
    args = ap.parse_args()
    os.makedirs(args.dir, exist_ok=True)
    printer = Printer(args.status, args.tag)
    if args.pty:
        threading.Thread(target=serve_pty, args=(args.pty, printer, args), daemon=True).start()
    srv = socket.socket()
    srv.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    srv.bind((args.host, args.port))
    srv.listen(8)
    print("listening on %s:%d, recording to %s" % (args.host, args.port, args.dir), flush=True)
    while True:
        conn, _ = srv.accept()
        threading.Thread(target=serve_tcp, args=(conn, printer, args), daemon=True).start()


if __name__ == "__main__":
    main()
