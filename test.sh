#!/usr/bin/env bash
# 构建全部项目并在 Mono + Xvfb 下运行 xunit 测试。
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build SelvaLia.sln -c Debug -nologo -v q
pkgs=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$pkgs/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
xvfb-run -a mono "$runner" tests/SelvaLia.Tests/bin/Debug/net48/SelvaLia.Tests.dll -parallel none "$@"
