#!/usr/bin/env bash
# Starts / stops the stand-in programs in stubs/ that the tests and the example talk to.
#   bash scripts/stubs.sh start | stop
set -uo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
mkdir -p "$root/.data"
config="$root/tests/ERegistration.Tests/App.config"
case "${1:-start}" in
start)
    # stubs/SmsGateway: the H2H SMS gateway on the port of App.config's H2HSMSServiceURL; each message
    # is appended to .data/run/sms/messages.txt.
    port=$(grep -o 'H2HSMSServiceURL" value="http://127.0.0.1:[0-9]*' "$config" | grep -o '[0-9]*$')
    pidfile="$root/.data/SmsGateway.stub.pid"
    [ -f "$pidfile" ] && kill "$(cat "$pidfile")" 2>/dev/null
    dotnet build "$root/stubs/SmsGateway/SmsGateway.csproj" -nologo -v q >/dev/null 2>&1
    mono "$root/stubs/SmsGateway/bin/Debug/net48/SmsGateway.exe" "$port" "$root/.data/run/sms/messages.txt" \
        >"$root/.data/SmsGateway.stub.log" 2>&1 &
    echo $! >"$pidfile"
    # stubs/SmtpServer: the mail server (network host/port of App.config's mailSettings), writing each
    # message as a .eml file to the pickup folder.
    smtpport=$(grep -o '<network host="127.0.0.1" port="[0-9]*' "$config" | grep -o '[0-9]*$')
    pickup=$(grep -o 'pickupDirectoryLocation="[^"]*' "$config" | cut -d'"' -f2)
    pidfile="$root/.data/SmtpServer.stub.pid"
    [ -f "$pidfile" ] && kill "$(cat "$pidfile")" 2>/dev/null
    dotnet build "$root/stubs/SmtpServer/SmtpServer.csproj" -nologo -v q >/dev/null 2>&1
    mono "$root/stubs/SmtpServer/bin/Debug/net48/SmtpServer.exe" "$smtpport" "$pickup" >"$root/.data/SmtpServer.stub.log" 2>&1 &
    echo $! >"$pidfile"
    for p in "$port" "$smtpport"; do
        for i in $(seq 1 20); do
            (exec 3<>"/dev/tcp/127.0.0.1/$p") 2>/dev/null && break
            sleep 0.25
        done
    done ;;
stop)
    for pid in "$root"/.data/*.stub.pid; do
        [ -f "$pid" ] && kill "$(cat "$pid")" 2>/dev/null; rm -f "$pid"
    done ;;
esac
# stubs/CrmService: the CRM's two WCF services on the port of App.config's CRM endpoints, or ERDB_PORT + 1000
# when ERDB_PORT is set (scripts/test.sh points the endpoints there); it runs from a copy of its build.
if [ "${1:-start}" = start ]; then
    port=$(grep -o '127.0.0.1:[0-9]*/CrmService/' "$config" | head -1 | grep -o ':[0-9]*' | tr -d :)
    [ -n "${ERDB_PORT:-}" ] && port=$((ERDB_PORT + 1000))
    pidfile="$root/.data/CrmService.stub.pid"
    [ -f "$pidfile" ] && kill "$(cat "$pidfile")" 2>/dev/null
    dotnet build "$root/stubs/CrmService/CrmService.csproj" -nologo -v q >/dev/null 2>&1
    rm -rf "$root/.data/CrmService.bin" && cp -r "$root/stubs/CrmService/bin/Debug/net48" "$root/.data/CrmService.bin"
    mono "$root/.data/CrmService.bin/CrmService.exe" "$port" >"$root/.data/CrmService.stub.log" 2>&1 &
    echo $! >"$pidfile"
    for i in $(seq 1 40); do
        (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break
        sleep 0.25
    done
fi
exit 0
