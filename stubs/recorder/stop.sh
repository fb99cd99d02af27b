#!/bin/sh
# Usage: stop.sh WORKDIR
# Stops the stand-in recorder device that start.sh started for WORKDIR and removes its links
# (those that still point to its pty).
[ $# -eq 1 ] || { sed -n 2p "$0" >&2; exit 2; }
f=$1/recorder.pid
[ -f "$f" ] || exit 0
read -r pid pty links <"$f"
kill "$pid" 2>/dev/null
i=0
while kill -0 "$pid" 2>/dev/null && [ $i -lt 30 ]; do i=$((i + 1)); sleep 0.1; done
for link in $links; do [ "$(readlink "$link")" = "$pty" ] && rm -f "$link"; done
rm -f "$f" "$1/.recorder-pty"
exit 0
