#!/usr/bin/env bash
# Builds the program, the stand-ins and the tests, starts the server stand-in on port 8444 and
# runs the tests under Mono (under the current $DISPLAY, or Xvfb when there is none).
# Results: tests/bin/results.xml.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/RemoteAdminConnector.Tests.csproj -nologo -v q
server=$(stubs/server/start.sh 8444)
trap 'kill $server' EXIT
export RAC_SERVER=localhost:8444
# The tests' own user settings and traces, apart from the user's.
export XDG_DATA_HOME="$(mktemp -d)"
packages="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')"
# One test thread: Mono's forms answer posts only on the thread that made the first control.
run=(mono "$packages/xunit.runner.console/2.9.3/tools/net452/xunit.console.exe"
     tests/bin/Debug/net48/RemoteAdminConnector.Tests.dll
     -noshadow -parallel collections -maxthreads 1 -parallelalgorithm aggressive -xml tests/bin/results.xml)
if [ -n "${DISPLAY:-}" ]; then "${run[@]}"; else xvfb-run -a "${run[@]}"; fi
