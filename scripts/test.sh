#!/usr/bin/env bash
# Installs what is missing (Mono, MariaDB), starts the private MariaDB with the schema, builds the
# solution and runs the xunit tests under Mono. Ends with a line "N passed, N failed".
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
cd "$root"
export MONO_IOMAP=all

need=()
command -v mono >/dev/null || need+=(mono-complete)
command -v mariadbd >/dev/null || need+=(mariadb-server)
if [ ${#need[@]} -gt 0 ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi

bash scripts/db.sh start
# The folders that App.config names, laid out fresh: the shipped configuration folder, temp, logs, mail.
mail=/tmp/ereg-mail${ERDB_PORT:+-$ERDB_PORT}
rm -rf .data/run "$mail"
mkdir -p .data/run/temp .data/run/nurseforms .data/run/log "$mail"
cp -r config .data/run/config && mkdir -p .data/run/config/Log
bash scripts/stubs.sh start
dotnet build ERegistration.sln -nologo -v q 2>&1 | grep -E "error|Warn.*error|Build succeeded|FAILED" | sort -u
[ "${PIPESTATUS[0]}" -eq 0 ] || { echo "0 passed, 1 failed"; exit 1; }

runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
bin=tests/ERegistration.Tests/bin/Debug/net48
# A developer's own MariaDB, stand-ins and mail folder (ERDB_PORT, as scripts/stubs.sh) for this run only,
# on a fresh copy of App.config.
cp tests/ERegistration.Tests/App.config "$bin/ERegistration.Tests.dll.config"
[ -n "${ERDB_PORT:-}" ] && sed -i -e "s/Port=[0-9]*/Port=$ERDB_PORT/" -e "s#127.0.0.1:[0-9]*/CrmService/#127.0.0.1:$((ERDB_PORT + 1000))/CrmService/#" \
    -e "s#http://127.0.0.1:[0-9]*/sms/#http://127.0.0.1:$((ERDB_PORT + 1010))/sms/#" \
    -e "s#<network host=\"127.0.0.1\" port=\"[0-9]*#<network host=\"127.0.0.1\" port=\"$((ERDB_PORT + 1020))#" \
    -e "s#pickupDirectoryLocation=\"\([^\"]*\)\"#pickupDirectoryLocation=\"\1-$ERDB_PORT\"#" "$bin/ERegistration.Tests.dll.config"
set +e
mono "$runner" "$bin/ERegistration.Tests.dll" -noshadow -parallel none | tee .data/xunit.log
code=${PIPESTATUS[0]}
set -e
bash scripts/stubs.sh stop
line=$(grep -E "Total: [0-9]+" .data/xunit.log | tail -1)
total=$(echo "$line" | sed -E 's/.*Total: ([0-9]+).*/\1/')
failed=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
errors=$(echo "$line" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
skipped=$(echo "$line" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
total=${total:-0}; failed=$(( ${failed:-0} + ${errors:-0} )); skipped=${skipped:-0}
echo "$(( total - failed - skipped )) passed, $failed failed, $skipped skipped"
[ "$code" -eq 0 ] && [ "$failed" -eq 0 ] && [ "$total" -gt 0 ]
