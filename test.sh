#!/usr/bin/env bash
# Installs what is missing, builds, starts the stand-ins, runs the tests and stops the stand-ins.
set -e
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! /usr/bin/python3 -c "import pyftpdlib" 2>/dev/null; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete xvfb python3-pyftpdlib >/dev/null
fi
dotnet build tests -nologo -v q
. stubs/start.sh
trap 'kill $(jobs -p)' EXIT
http_proxy=http://127.0.0.1:8123 xvfb-run -a dotnet test tests --no-build
