#!/usr/bin/env bash
# Builds and starts the program under Mono (under the current $DISPLAY, or Xvfb when there is none).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build src/RemoteAdminConnector.csproj -nologo -v q
run=(mono src/bin/Debug/net48/RemoteAdminConnector.exe "$@")
if [ -n "${DISPLAY:-}" ]; then "${run[@]}"; else xvfb-run -a "${run[@]}"; fi
