#!/usr/bin/env bash
# Starts the project's private MariaDB on 127.0.0.1 (port from tests/ERegistration.Tests/App.config)
# and loads GalteTec.Client.Cytebex.ERegistration.DataAccess/Database/*.sql into a fresh ERegistration database (and, where present, the CRM
# stand-in's database from stubs/CrmService/*.sql into ERegistrationCrm).
#   bash scripts/db.sh start | stop
set -euo pipefail
shopt -s nullglob
root=$(cd "$(dirname "$0")/.." && pwd)
config="$root/tests/ERegistration.Tests/App.config"
port=${ERDB_PORT:-$(grep -o 'Port=[0-9]*' "$config" | head -1 | cut -d= -f2)}
data="$root/.data/mariadb"
sock="$data/mysqld.sock"
client=(mariadb --protocol=socket --socket="$sock" -uroot)

case "${1:-start}" in
stop)
    [ -f "$data/mysqld.pid" ] && kill "$(cat "$data/mysqld.pid")" 2>/dev/null || true
    exit 0 ;;
esac

if ! "${client[@]}" -e 'select 1' >/dev/null 2>&1; then
    if [ ! -d "$data/db/mysql" ]; then
        mkdir -p "$data/db"
        mariadb-install-db --user=root --datadir="$data/db" --auth-root-authentication-method=normal \
            --lower-case-table-names=1 >"$data/install.log" 2>&1
    fi
    mariadbd --user=root --datadir="$data/db" --socket="$sock" --pid-file="$data/mysqld.pid" \
        --port="$port" --bind-address=127.0.0.1 --lower-case-table-names=1 --sql-mode=MSSQL \
        --log-error="$data/error.log" >/dev/null 2>&1 &
    for i in $(seq 1 60); do
        "${client[@]}" -e 'select 1' >/dev/null 2>&1 && break
        sleep 0.5
    done
fi

load() {
    local db=$1; shift
    "${client[@]}" -e "DROP DATABASE IF EXISTS $db; CREATE DATABASE $db CHARACTER SET utf8mb4;"
    for f in "$@"; do
        "${client[@]}" "$db" < "$f" || { echo "failed loading $f" >&2; exit 1; }
    done
}
"${client[@]}" -e "CREATE USER IF NOT EXISTS 'ereg'@'127.0.0.1' IDENTIFIED BY 'ereg'; GRANT ALL ON *.* TO 'ereg'@'127.0.0.1';"
load ERegistration "$root"/GalteTec.Client.Cytebex.ERegistration.DataAccess/Database/*.sql
crm=("$root"/stubs/CrmService/*.sql)
[ ${#crm[@]} -gt 0 ] && load ERegistrationCrm "${crm[@]}"
echo "MariaDB on 127.0.0.1:$port, databases loaded"
