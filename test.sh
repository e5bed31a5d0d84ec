#!/usr/bin/env bash
# 构建全部项目并在 Mono + Xvfb 下运行 xunit 测试。
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build SelvaLia.sln -c Debug -nologo -v q
pkgs=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$pkgs/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
# runner 复制到测试输出目录再运行，使 Application.StartupPath 为程序文件所在目录（如 MySql.Data.dll）
bin=tests/SelvaLia.Tests/bin/Debug/net48
cp -u "$(dirname "$runner")"/* "$bin"/ && runner="$bin/xunit.console.exe"
log=$(mktemp)
rc=0
xvfb-run -a mono "$runner" tests/SelvaLia.Tests/bin/Debug/net48/SelvaLia.Tests.dll -parallel none "$@" 2>&1 | tee "$log" || rc=$?
# 汇总行：N passed, N failed
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$log" |
  awk '{t+=$1; e+=$2; f+=$3; s+=$4} END {if (NR) printf "tests: %d passed, %d failed, %d skipped\n", t-f-s, f+e, s}'
rm -f "$log"
exit $rc
