#!/usr/bin/env bash
# 替身搭建：启动标签打印机替身（stubs/labelprinter.py，代替网络/USB 标签打印机），
# 并让它也能经设备路径（伪终端 /tmp/selvalia-lp0）和 CUPS 原始队列 SelvaLiaLabel（代替驱动打印机）到达。
# 用法：stubs/printer-setup.sh [记录目录]（默认 /tmp/selvalia-printer）；端口取 SELVALIA_PRINTER_PORT，默认 9100。
set -euo pipefail
dir=${1:-/tmp/selvalia-printer}
port=${SELVALIA_PRINTER_PORT:-9100}
dev=/tmp/selvalia-lp0
mkdir -p "$dir"
nohup python3 "$(dirname "$0")/labelprinter.py" --dir "$dir" --port "$port" --pty "$dev" > "$dir.log" 2>&1 &
echo $! > "$dir.pid"
for _ in $(seq 50); do [ -e "$dev" ] && break; sleep 0.1; done
# 原始队列：作业字节不经过滤器，原样送到替身；设为默认打印机
pgrep -x cupsd > /dev/null || cupsd
lpadmin -p SelvaLiaLabel -E -v "socket://127.0.0.1:$port"
lpadmin -d SelvaLiaLabel
echo "stand-in pid $(cat "$dir.pid"), log $dir.log; for GetUSBPrinters: export SELVALIA_USB_PRINTERS=$dev"
