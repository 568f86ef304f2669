#!/usr/bin/env bash
# Builds the program, the stand-ins and the tests, then runs the tests under Mono
# (under the current $DISPLAY, or Xvfb when there is none). Results: tests/bin/results.xml.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/RemoteAdminConnector.Tests.csproj -nologo -v q
# The tests' own user settings and traces, apart from the user's.
export XDG_DATA_HOME="$(mktemp -d)"
packages="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')"
run=(mono "$packages/xunit.runner.console/2.9.3/tools/net452/xunit.console.exe"
     tests/bin/Debug/net48/RemoteAdminConnector.Tests.dll -parallel none -xml tests/bin/results.xml)
if [ -n "${DISPLAY:-}" ]; then "${run[@]}"; else xvfb-run -a "${run[@]}"; fi
