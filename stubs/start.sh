#!/usr/bin/env bash
# The program's start here: builds, runs the operator server stand-in on this machine, then the
# launcher (Android's part) pointed at it. The server's lines are prefixed with "server|".
set -euo pipefail
cd "$(dirname "$0")/.."
PORT="${PORT:-5080}"
dotnet build LordeTia.sln -nologo -v q >/dev/null
dotnet stubs/OperatorApi/bin/Debug/net10.0/OperatorApi.dll --urls "http://127.0.0.1:$PORT" \
    > >(sed -u 's/^/server| /') 2>&1 &
SERVER=$!
trap 'kill $SERVER 2>/dev/null' EXIT
until (exec 3<>/dev/tcp/127.0.0.1/$PORT) 2>/dev/null; do sleep 0.2; done
LORDETIA_BASE_URL="http://127.0.0.1:$PORT/" dotnet stubs/Launcher/bin/Debug/net10.0/Launcher.dll
