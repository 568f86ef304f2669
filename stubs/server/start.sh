#!/usr/bin/env bash
# Starts the server stand-in in the background on 127.0.0.1:${1:-8443}, waits until it answers,
# imports its certificate into Mono's trust store (cert-sync --user) and prints its process id.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
port="${1:-8443}"
state="${XDG_DATA_HOME:-$HOME/.local/share}/ConnectorServer"
mkdir -p "$state"
dotnet build "$here/Server.csproj" -nologo -v q >&2
dotnet "$here/bin/Debug/net10.0/ConnectorServer.dll" --Port "$port" --State "$state" >"$state.$port.log" 2>&1 &
pid=$!
for _ in $(seq 100); do
  curl -sk -o /dev/null "https://127.0.0.1:$port/" && break
  kill -0 $pid 2>/dev/null || { cat "$state.$port.log" >&2; exit 1; }
  sleep 0.2
done
cert-sync --quiet --user "$state/cert.pem" >&2
echo $pid
