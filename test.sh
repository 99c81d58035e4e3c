#!/usr/bin/env bash
# Installs what is missing, builds, and runs the tests under Xvfb with Mono.
set -euo pipefail
cd "$(dirname "$0")"
bash build.sh
# A temp folder of its own, so a copy of the program running here holds no lock the tests see.
export MONO_IOMAP=all LD_PRELOAD=$PWD/src/bin/Debug/net48/libptyshim.so TMPDIR=$(mktemp -d)
timeout 1200 xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" \
  tests/UsbMonitor.Tests/bin/Debug/net48/UsbMonitor.Tests.exe -noshadow
