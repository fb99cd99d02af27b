# Stand-in for the Windows host environment the programs expect, sourced by build.sh, test.sh and
# the start scripts: backslash paths (MONO_IOMAP), TEMP and PROGRAMFILES, and a Mono registry that
# holds the Windows time-zone key new TripInfo() reads (a writable copy of stubs/registry).
ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
export MONO_IOMAP=all
export TEMP="${TEMP:-/tmp}"
export PROGRAMFILES="${PROGRAMFILES:-/opt/programfiles}"
export MONO_REGISTRY_PATH="${MONO_REGISTRY_PATH:-$HOME/.recorder-registry}"
mkdir -p "$MONO_REGISTRY_PATH"
cp -rn "$ROOT/stubs/registry/." "$MONO_REGISTRY_PATH/"
# Stand-ins for the desktop's opener and mail client (stubs/bin) come first on the PATH.
export PATH="$ROOT/stubs/bin:$PATH"
