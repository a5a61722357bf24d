#!/usr/bin/env bash
# Starts what the example needs (the project's MariaDB with its schema, the stand-ins in stubs/),
# builds and runs the example program, then stops the stand-ins.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
cd "$root"
export MONO_IOMAP=all
command -v mono >/dev/null && command -v mariadbd >/dev/null || {
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete mariadb-server >/dev/null
}
bash scripts/db.sh start
rm -rf .data/run /tmp/ereg-mail
mkdir -p .data/run/temp .data/run/nurseforms .data/run/log /tmp/ereg-mail
cp -r config .data/run/config
bash scripts/stubs.sh start
trap 'bash scripts/stubs.sh stop' EXIT
dotnet build example/ERegistration.Example.csproj -nologo -v q | grep -E "error|Build succeeded" | sort -u
mono example/bin/Debug/net48/ERegistration.Example.exe
