#!/usr/bin/env bash
# Starts ModemTools with the simulated modem (modem_sim.py) on COM1 of its working folder.
# Usage: bash stubs/sim/run-modemtools.sh [modem_sim.py options, default --net stubs/sim/modem_net.txt]
set -euo pipefail
root="$(cd "$(dirname "$0")/../.." && pwd)"
bin="$root/ModemTools/bin/Debug"
[ -f "$root/stubs/pty/bin/libptyioctl.so" ] || { mkdir -p "$root/stubs/pty/bin"; gcc -shared -fPIC -O2 -o "$root/stubs/pty/bin/libptyioctl.so" "$root/stubs/pty/ptyioctl.c" -ldl; }
[ $# -gt 0 ] || set -- --net "$root/stubs/sim/modem_net.txt"
python3 -u "$root/stubs/sim/modem_sim.py" --link "$bin/COM1" "$@" &
sim=$!
trap 'kill $sim' EXIT
while [ ! -e "$bin/COM1" ]; do sleep 0.1; done
cd "$bin" && MONO_IOMAP=all LANG=ru_RU.UTF-8 LD_PRELOAD="$root/stubs/pty/bin/libptyioctl.so" mono ModemTools.exe
