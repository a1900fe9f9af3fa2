#!/usr/bin/env bash
# Starts the program as on the handheld: builds when needed, keeps a working copy of data/ in
# run/CleanData (./run.sh --fresh makes it afresh) and points /Storage Card/CleanData at it,
# starts the exchange server stand-in, and runs GaikoMain.exe on a 240x320 screen under
# matchbox-window-manager (Xephyr inside the user's display, else Xvfb). Stops what it started
# when the program ends.
set -euo pipefail
cd "$(dirname "$0")"
top=$(pwd)
exe=bin/Debug/net48/GaikoMain.exe
server=stubs/ExchServer/bin/Debug/net48/ExchServer.exe
port=2001

if [ ! -f "$exe" ] || [ -n "$(find . -name '*.cs' -newer "$exe" -not -path './tests/*' | head -n 1)" ]; then
	dotnet build GaikoMain.csproj >/dev/null
	[ ! -d stubs/ExchServer ] || dotnet build stubs/ExchServer >/dev/null
fi

if [ "${1:-}" = "--fresh" ] || [ ! -d run/CleanData ]; then
	rm -rf run
	mkdir -p run/exch/Up run/exch/Down run/store
	cp -r data run/CleanData
fi
mkdir -p "/Storage Card"
ln -sfn "$top/run/CleanData" "/Storage Card/CleanData"
printf '127.0.0.1\r\n%s\r\n' "$port" > run/CleanData/exchhost.ini
printf '%s\r\n' "$top/run/exch" > run/CleanData/exchpath.ini

pids=()
trap 'kill "${pids[@]}" 2>/dev/null || true' EXIT
if [ -f "$server" ]; then
	mono "$server" "$port" run/store run/exch data &
	pids+=($!)
fi

display=:$(( (RANDOM % 400) + 100 ))
if [ -n "${DISPLAY:-}" ]; then
	Xephyr "$display" -screen 240x320 -ac >/dev/null 2>&1 &
else
	Xvfb "$display" -screen 0 240x320x24 >/dev/null 2>&1 &
fi
pids+=($!)
sleep 1
DISPLAY=$display matchbox-window-manager -use_titlebar no >/dev/null 2>&1 &
pids+=($!)
echo "GaikoMain runs on display $display"

export MONO_IOMAP=all LANG=ja_JP.UTF-8
cd run
DISPLAY=$display mono "$top/$exe"
