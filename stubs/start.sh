#!/usr/bin/env bash
# Starts the CyneLia server stand-in on 127.0.0.1:${PORT:-8080} with a copy of its data,
# then TrackerConnector under Mono (with the Win32 stand-in beside the exe). Needs an X display.
set -euo pipefail
cd "$(dirname "$0")/.."
PORT=${PORT:-8080}
DATA=${DATA:-${TMPDIR:-/tmp}/cynelia-standin/data.xml}
dotnet build -v q -nologo TrackerConnector.slnx
mkdir -p "$(dirname "$DATA")"
[ -f "$DATA" ] || cp stubs/CyneLiaServer/data.xml "$DATA"
mono stubs/CyneLiaServer/bin/Debug/net48/CyneLiaServer.exe "$PORT" "$DATA" &
trap 'kill $!' EXIT
mono src/TrackerConnector/bin/Debug/net48/TrackerConnector.exe
