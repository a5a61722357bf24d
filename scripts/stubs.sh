#!/usr/bin/env bash
# Starts / stops the stand-in programs in stubs/ that the tests and the example talk to.
#   bash scripts/stubs.sh start | stop
set -uo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
mkdir -p "$root/.data"
case "${1:-start}" in
start) ;;
stop)
    for pid in "$root"/.data/*.stub.pid; do
        [ -f "$pid" ] && kill "$(cat "$pid")" 2>/dev/null; rm -f "$pid"
    done ;;
esac
exit 0
