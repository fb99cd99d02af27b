#!/bin/bash
# Builds everything, then runs every test under Mono (forms under Xvfb) with the stand-ins of stubs/.
set -e
cd "$(dirname "$0")"
bash build.sh
source stubs/env.sh
export LD_PRELOAD="$ROOT/stubs/serialpty/libptyserial.so $ROOT/stubs/shellopen/libshellopen.so"
# A fresh user profile (the application's settings and data folder) and stand-in output per run.
# Mono keeps HKCU under HOME, so a fresh HOME keeps the user's registry out of the tests.
console=~/.nuget/packages/nunit.consolerunner/3.16.3/tools/nunit3-console.exe
export XDG_CONFIG_HOME="$(mktemp -d)"
export HANDED_DIR="$XDG_CONFIG_HOME/handed"
export HOME="$XDG_CONFIG_HOME/home"
mkdir -p "$HOME"
xvfb-run -a mono "$console" tests/bin/Debug/net48/Tests.dll --noresult "$@"
