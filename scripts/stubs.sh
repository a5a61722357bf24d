#!/usr/bin/env bash
# Starts / stops the stand-in programs in stubs/ that the tests and the example talk to, on the ports
# and folders of tests/ERegistration.Tests/App.config (with ERDB_PORT set, on ports and a mail folder of
# that developer's own, as scripts/test.sh points the built config there).
#   bash scripts/stubs.sh start | stop
set -uo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
mkdir -p "$root/.data"
config="$root/tests/ERegistration.Tests/App.config"

# start_stub NAME PORT ARGS…: builds stubs/NAME, runs it from a copy of its build, waits for its port.
start_stub() {
    local name=$1 port=$2; shift 2
    local pidfile="$root/.data/$name.stub.pid"
    [ -f "$pidfile" ] && kill "$(cat "$pidfile")" 2>/dev/null
    dotnet build "$root/stubs/$name/$name.csproj" -nologo -v q >/dev/null 2>&1
    rm -rf "$root/.data/$name.bin" && cp -r "$root/stubs/$name/bin/Debug/net48" "$root/.data/$name.bin"
    mono "$root/.data/$name.bin/$name.exe" "$port" "$@" >"$root/.data/$name.stub.log" 2>&1 &
    echo $! >"$pidfile"
    for i in $(seq 1 40); do
        (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break
        sleep 0.25
    done
}

case "${1:-start}" in
start)
    smsport=$(grep -o 'H2HSMSServiceURL" value="http://127.0.0.1:[0-9]*' "$config" | grep -o '[0-9]*$')
    smtpport=$(grep -o '<network host="127.0.0.1" port="[0-9]*' "$config" | grep -o '[0-9]*$')
    crmport=$(grep -o '127.0.0.1:[0-9]*/CrmService/' "$config" | head -1 | grep -o ':[0-9]*' | tr -d :)
    pickup=$(grep -o 'pickupDirectoryLocation="[^"]*' "$config" | cut -d'"' -f2)
    if [ -n "${ERDB_PORT:-}" ]; then
        smsport=$((ERDB_PORT + 1010)); smtpport=$((ERDB_PORT + 1020)); crmport=$((ERDB_PORT + 1000))
        pickup="$pickup-$ERDB_PORT"
    fi
    # The H2H SMS gateway: each message is appended to .data/run/sms/messages.txt.
    start_stub SmsGateway "$smsport" "$root/.data/run/sms/messages.txt"
    # The mail server: each message is written as a .eml file to the pickup folder.
    start_stub SmtpServer "$smtpport" "$pickup"
    # The CRM's two WCF services.
    start_stub CrmService "$crmport" ;;
stop)
    for pid in "$root"/.data/*.stub.pid; do
        [ -f "$pid" ] && kill "$(cat "$pid")" 2>/dev/null; rm -f "$pid"
    done ;;
esac
exit 0
