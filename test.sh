#!/usr/bin/env bash
# Builds and runs all the tests. The web tests drive a site that this script starts on a test
# database made afresh (PEAK_DATABASE=peak_test, port PEAK_PORT=8090) and stops after.
set -euo pipefail
cd "$(dirname "$0")"
export PEAK_PORT=${PEAK_PORT:-8090} PEAK_DATABASE=${PEAK_DATABASE:-peak_test}
export PEAK_URL=http://127.0.0.1:$PEAK_PORT
dotnet build Peak.slnx -nologo -v q
trap './start.sh stop' EXIT
./start.sh --background --fresh
# A second start must keep what the first made, and seed nothing again.
./start.sh --background
dotnet test Peak.slnx --no-build
