#!/usr/bin/env bash
# Builds and starts the server stand-in (sign in at localhost:8443) and the program under Mono
# (under the current $DISPLAY, or Xvfb when there is none); the server stops with the program.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build src/RemoteAdminConnector.csproj -nologo -v q
server=$(stubs/server/start.sh 8443)
trap 'kill $server' EXIT
run=(mono src/bin/Debug/net48/RemoteAdminConnector.exe "$@")
if [ -n "${DISPLAY:-}" ]; then "${run[@]}"; else xvfb-run -a "${run[@]}"; fi
