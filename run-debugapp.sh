#!/bin/bash
# Starts DebugApp talking to the stand-in recorder: the stand-in plays the recorder of DATAFILE
# (default stubs/recorder/recorder_a5.json, checksum XOR 0xA5) on a pseudo-terminal reachable as ./com1 and /dev/ttyACM9.
# Usage: bash run-debugapp.sh [DATAFILE]
set -e
cd "$(dirname "$0")"
source stubs/env.sh
work="$TEMP/debugapp"
mkdir -p "$work"
bash stubs/recorder/start.sh "$(realpath "${1:-stubs/recorder/recorder_a5.json}")" "$work" com1 > /dev/null
trap 'bash "$ROOT/stubs/recorder/stop.sh" "$work"' EXIT
cd "$work"
LD_PRELOAD="$ROOT/stubs/serialpty/libptyserial.so" mono "$ROOT/001_DebugApp/bin/Debug/net48/DebugApp.exe"
