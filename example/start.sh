#!/usr/bin/env bash
# Builds the server stand-in and the example, starts the server on a free loopback port and runs the example through it.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build stubs/GameServer/GameServer.csproj -c Release -v q --nologo >/dev/null
dotnet build example/Example.csproj -c Release -v q --nologo >/dev/null
log=$(mktemp)
dotnet stubs/GameServer/bin/Release/net10.0/GameServer.dll 0 >"$log" &
server=$!
trap 'kill $server 2>/dev/null || true; rm -f "$log"' EXIT
for _ in $(seq 100); do grep -q "^listening on" "$log" && break; sleep 0.1; done
port=$(sed -n 's/^listening on //p' "$log")
[ -n "$port" ] || { echo "the server stand-in did not start" >&2; exit 1; }
echo "server stand-in listening on 127.0.0.1:$port"
http_proxy=http://127.0.0.1:$port dotnet example/bin/Release/net10.0/Example.dll
echo "server got:"
sed '1d; s/^/  /' "$log"
