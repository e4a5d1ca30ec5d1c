#!/usr/bin/env bash
# Starts AdminTools from its output folder with the stand-ins: COM1 there is a pseudo-terminal
# (socat) that the comm channel `comport` opens, the pty ioctl library preloaded, the IEC
# stand-in's meter file named, in the culture the program is written for.
# Usage: bash stubs/sim/run-admintools.sh [meter file, default stubs/IecProt/iecmeter.txt]
set -euo pipefail
root="$(cd "$(dirname "$0")/../.." && pwd)"
bin="$root/AdminTools/bin/Debug"
[ -f "$root/stubs/pty/bin/libptyioctl.so" ] || { mkdir -p "$root/stubs/pty/bin"; gcc -shared -fPIC -O2 -o "$root/stubs/pty/bin/libptyioctl.so" "$root/stubs/pty/ptyioctl.c" -ldl; }
rm -f "$bin/COM1"
socat pty,raw,echo=0,link="$bin/COM1" pty,raw,echo=0 &
link=$!
trap 'kill $link' EXIT
while [ ! -e "$bin/COM1" ]; do sleep 0.1; done
cd "$bin" && MONO_IOMAP=all LANG=ru_RU.UTF-8 IECMETER="${1:-$root/stubs/IecProt/iecmeter.txt}" \
	LD_PRELOAD="$root/stubs/pty/bin/libptyioctl.so" mono AdminTools.exe
