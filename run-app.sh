#!/bin/bash
# Starts the Windows program (under Xvfb when there is no display) with the stand-in recorder of
# DATAFILE on its default port Com1 (and /dev/ttyACM9), and the stand-ins of stubs/bin.
# Usage: bash run-app.sh [TRIPFILE] ; RECORDER=DATAFILE picks another stand-in device.
set -e
cd "$(dirname "$0")"
source stubs/env.sh
work="$TEMP/recorder-app"
mkdir -p "$work"
bash stubs/recorder/start.sh "$(realpath "${RECORDER:-stubs/recorder/recorder.json}")" "$work" Com1 > /dev/null
trap 'bash "$ROOT/stubs/recorder/stop.sh" "$work"' EXIT
cd "$work"
export LD_PRELOAD="$ROOT/stubs/serialpty/libptyserial.so"
app="$ROOT/003_NewCustomerApplication/bin/Debug/net48/NewCustomerApplication.exe"
if [ -n "$DISPLAY" ]; then mono "$app" "$@"; else xvfb-run -a -s "-screen 0 1280x1024x24" mono "$app" "$@"; fi
