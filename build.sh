#!/usr/bin/env bash
# Installs what this machine lacks (Mono, GDI+, Xvfb, gcc, fonts, Python for the LCD stand-in) and
# builds the program, its stand-ins and the tests. Build properties pass through, e.g.
#   bash build.sh -p:Brand=2 -p:Test=true
set -euo pipefail
cd "$(dirname "$0")"
missing=$(for p in mono-complete libgdiplus xvfb xauth gcc fonts-dejavu-core fonts-agave fonts-droid-fallback; do dpkg -s $p >/dev/null 2>&1 || echo $p; done)
command -v python3 >/dev/null || missing="$missing python3"
if [ -n "$(echo $missing)" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
fi
dotnet build tests/UsbMonitor.Tests -nologo -v q "$@"
