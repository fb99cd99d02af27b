#!/bin/bash
# Starts the Windows program (under Xvfb when there is no display) with the stand-in recorder of
# DATAFILE on its default port Com1 (and /dev/ttyACM9, which Find Device stores as port 9, so also
# Com9), the upload service stand-in and the stand-ins of stubs/bin.
# Usage: bash run-app.sh [TRIPFILE] ; RECORDER=DATAFILE picks another stand-in device.
set -e
cd "$(dirname "$0")"
source stubs/env.sh
work="$TEMP/recorder-app"
mkdir -p "$work"
bash stubs/recorder/start.sh "$(realpath "${RECORDER:-stubs/recorder/recorder.json}")" "$work" Com1 Com9 > /dev/null
# The upload service and download page stand-in (stubs/uploadserver) on 127.0.0.1:8085, keeping
# what is uploaded in $work/uploads; its account is the machine's network settings (Mono's
# HKLM\Software\ZalviTia\IMAT under MONO_REGISTRY_PATH) unless there are some, which the program's
# first run takes into the user's settings.
mono stubs/uploadserver/bin/Debug/net48/UploadServer.exe 8085 "$work/uploads" stubs/uploadserver/server.xml \
	> "$work/uploadserver.log" &
service=$!
trap 'kill $service; bash "$ROOT/stubs/recorder/stop.sh" "$work"' EXIT
imat="$MONO_REGISTRY_PATH/LocalMachine/software/zalvitia/imat"
[ -f "$imat/values.xml" ] || { mkdir -p "$imat"; cp stubs/uploadserver/imat-values.xml "$imat/values.xml"; }
# The program runs from a copy of its folder whose config points DefaultWebServiceUrl and
# DownloadPageUrl at the stand-in.
bin="$ROOT/003_NewCustomerApplication/bin/Debug/net48"
rm -rf "$work/app"
cp -r "$bin" "$work/app"
sed -e 's#<add key="DefaultWebServiceUrl" value="[^"]*" />#<add key="DefaultWebServiceUrl" value="127.0.0.1:8085" /><add key="DownloadPageUrl" value="http://127.0.0.1:8085/data_download.htm" />#' \
	"$bin/NewCustomerApplication.exe.config" > "$work/app/NewCustomerApplication.exe.config"
cd "$work"
export LD_PRELOAD="$ROOT/stubs/serialpty/libptyserial.so $ROOT/stubs/shellopen/libshellopen.so"
app="$work/app/NewCustomerApplication.exe"
if [ -n "$DISPLAY" ]; then mono "$app" "$@"; else xvfb-run -a -s "-screen 0 1280x1024x24" mono "$app" "$@"; fi
