#!/usr/bin/env bash
# Builds every unit and runs all tests: under Xvfb, with the pseudo-terminal ioctl stand-in
# (stubs/pty) preloaded so that Mono's SerialPort opens the simulators' ports; each run with a
# home of its own, so that the programs' settings (Mono's registry) start empty.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Meters.slnx
mkdir -p stubs/pty/bin
gcc -shared -fPIC -O2 -o stubs/pty/bin/libptyioctl.so stubs/pty/ptyioctl.c -ldl
export MONO_IOMAP=all LANG=ru_RU.UTF-8
run() {
	timeout 1200 xvfb-run -a env HOME="$(mktemp -d)" LD_PRELOAD="$PWD/stubs/pty/bin/libptyioctl.so" mono \
		"${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
		"$@" -parallel none | tee -a "$out"
}
out=$(mktemp)
run tests/*/bin/Debug/*.Tests.dll
awk '/Total:/ { gsub(",", ""); for (i = 1; i < NF; i++) { if ($i == "Total:") t += $(i + 1); if ($i == "Failed:" || $i == "Errors:") f += $(i + 1) } } END { print (t - f) " passed, " f " failed" }' "$out"
