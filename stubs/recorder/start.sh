#!/bin/sh
# Usage: start.sh DATAFILE WORKDIR [LINKNAME...]
# Starts the stand-in recorder device (recorder.py DATAFILE) in the background behind a
# pseudo-terminal made by socat. The port is reachable as $RECORDER_DEV (default /dev/ttyACM9,
# listed by Mono's SerialPort.GetPortNames and sorted before /dev/ttyS0; set it empty for none)
# and as WORKDIR/LINKNAME for each LINKNAME (default: com1, DebugApp's port; the application
# opens "Com<N>" for its ComPort setting N). Mono needs the preload shim to open a pty:
#   LD_PRELOAD=.../stubs/serialpty/libptyserial.so
# Optional environment: RECORDER_STATE=FILE (the stand-in dumps its state there as JSON),
# RECORDER_DEBUG=1 (frames logged to WORKDIR/recorder.log).
# Prints the PID; WORKDIR/recorder.pid holds it, the pty and the links, for stop.sh WORKDIR.
set -e
[ $# -ge 2 ] || { sed -n 2p "$0" >&2; exit 2; }
here=$(cd "$(dirname "$0")" && pwd)
data=$(cd "$(dirname "$1")" && pwd)/$(basename "$1")
workdir=$(cd "$2" && pwd)
shift 2
[ $# -gt 0 ] || set -- com1
dev=${RECORDER_DEV-/dev/ttyACM9}
pty=$workdir/.recorder-pty
[ -e "$workdir/recorder.pid" ] && "$here/stop.sh" "$workdir"
rm -f "$pty"
cmd="python3 $here/recorder.py $data"
[ -n "$RECORDER_STATE" ] && cmd="$cmd --state $RECORDER_STATE"
setsid socat PTY,link="$pty",raw,echo=0 EXEC:"$cmd" \
	</dev/null >"$workdir/recorder.log" 2>&1 &
pid=$!
i=0
while [ ! -e "$pty" ]; do
	i=$((i + 1))
	[ $i -le 50 ] && kill -0 $pid 2>/dev/null || { echo "stand-in did not start" >&2; cat "$workdir/recorder.log" >&2; exit 1; }
	sleep 0.1
done
real=$(readlink -f "$pty")
links=
for name in ${dev:+"$dev"} "$@"; do
	case $name in /*) link=$name ;; *) link=$workdir/$name ;; esac
	ln -sfn "$real" "$link"
	links="$links $link"
done
echo "$pid $real$links" >"$workdir/recorder.pid"
echo "$pid"
