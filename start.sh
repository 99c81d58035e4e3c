#!/usr/bin/env bash
# Builds, then starts the program here with its stand-ins: the LCD emulator (run/lcd.png and
# run/lcd.log; LCD_ID=USB24INCH for device index 0, LCD=none for no device), the weather and
# update service on 127.0.0.1 (WEB_PORT, default 8765; UPDATE_VERSION, default 1.1.0) and the
# sensor readings file run/sensors.txt, under Xvfb when there is no display. Arguments go to the
# program, e.g. -auto; BUILD_ARGS to the build, e.g. BUILD_ARGS="-p:Test=true".
set -euo pipefail
cd "$(dirname "$0")"
bash build.sh ${BUILD_ARGS:-} >/dev/null
run=$PWD/run
mkdir -p "$run/serial"
export MONO_IOMAP=all SERIAL_BY_ID_DIR="$run/serial" TASKS_DIR="$run/tasks" SENSORS_FILE="$run/sensors.txt"
[ -f "$SENSORS_FILE" ] || cp stubs/sensors/sensors.txt "$SENSORS_FILE"
# Links left by an emulator that was killed point nowhere; other copies' links stay.
find "$run/serial" -xtype l -delete
trap 'kill $(jobs -p) 2>/dev/null' EXIT
web=http://127.0.0.1:${WEB_PORT:-8765}
export WEATHER_SEARCH_URL="$web/v2/city/lookup?location=" WEATHER_NOW_URL="$web/v7/weather/now?location=" USBMONITOR_UPDATE_URL="$web/update.txt"
python3 stubs/web/web_stub.py --port "${WEB_PORT:-8765}" --version "${UPDATE_VERSION:-1.1.0}" &
if [ "${LCD:-}" != none ]; then
  python3 stubs/lcd/lcd_emulator.py "$run/serial" --id "${LCD_ID:-USB35INCH}" --png "$run/lcd.png" --log "$run/lcd.log" &
  sleep 1
fi
cd src/bin/Debug/net48
export LD_PRELOAD=$PWD/libptyshim.so
if [ -n "${DISPLAY:-}" ]; then mono UsbMonitor.exe "$@"; else xvfb-run -a mono UsbMonitor.exe "$@"; fi
