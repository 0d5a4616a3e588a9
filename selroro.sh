#!/usr/bin/env bash
# Starts what SelroRo needs on this machine and then the service (start) or the tests (test):
# a private PostgreSQL cluster, the SQL Server stand-in (stubs/SqlServer) and the Teltevik
# stand-in (stubs/Teltevik). Ctrl-C, or the end of the tests, stops them all again.
#
#   ./selroro.sh start    the service under mono-service, in the foreground
#   ./selroro.sh test     the tests (dotnet test), against a fresh database
set -euo pipefail
cd "$(dirname "$0")"
root=$PWD
mode=${1:-start}
case "$mode" in start|test) ;; *) echo "usage: $0 start|test" >&2; exit 2 ;; esac

if ! ls /usr/lib/postgresql/*/bin/postgres >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql
fi

PG_PORT=15432 SQL_PORT=14330 TELTEVIK_PORT=18080
TELTEVIK_TOKEN=selroro-token TELTEVIK_PROTOCOL=1
run=${TMPDIR:-/tmp}/selroro-$mode
pgbin=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -n 1)
pids=()
service=

stop_all() {
    trap - EXIT INT TERM
    # The service first, so that its OnStop still reaches the database.
    if [ -n "$service" ]; then kill "$service" 2>/dev/null || true; wait "$service" 2>/dev/null || true; fi
    for pid in "${pids[@]}"; do kill "$pid" 2>/dev/null || true; done
    for pid in "${pids[@]}"; do wait "$pid" 2>/dev/null || true; done
    as_postgres "$pgbin/pg_ctl" -D "$run/pg" -m fast stop >/dev/null 2>&1 || true
}
trap stop_all EXIT
trap 'exit 130' INT TERM

as_postgres() {
    if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi
}

wait_for_port() {
    for _ in $(seq 1 120); do
        (echo >"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0
        sleep 0.5
    done
    echo "nothing listens on port $1" >&2
    return 1
}

dotnet build SelroRo.csproj -v q -nologo -clp:NoSummary
dotnet build stubs/SqlServer -v q -nologo -clp:NoSummary
dotnet build stubs/Teltevik -v q -nologo -clp:NoSummary

if [ "$mode" = test ]; then rm -rf "$run"; fi
mkdir -p "$run/eventlog" "$run/teltevik"
if [ ! -d "$run/pg" ]; then
    mkdir -p "$run/pg"
    [ "$(id -u)" = 0 ] && chown postgres "$run" "$run/pg"
    as_postgres "$pgbin/initdb" -D "$run/pg" -U postgres -A trust -E UTF8 --locale=C.UTF-8 >/dev/null
    fresh=1
fi
as_postgres "$pgbin/pg_ctl" -D "$run/pg" -l "$run/pg/server.log" -w \
    -o "-p $PG_PORT -k $run/pg -c listen_addresses=127.0.0.1" start >/dev/null
if [ "${fresh:-0}" = 1 ]; then as_postgres "$pgbin/createdb" -h 127.0.0.1 -p "$PG_PORT" -U postgres selroro; fi

setsid dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll --port "$SQL_PORT" \
    --pg "Host=127.0.0.1;Port=$PG_PORT;Username=postgres;Database=selroro" \
    --load db/schema.sql --load db/data.sql >"$run/sqlserver.log" 2>&1 &
pids+=($!)
setsid dotnet stubs/Teltevik/bin/Debug/net10.0/Teltevik.dll --port "$TELTEVIK_PORT" --token "$TELTEVIK_TOKEN" \
    --protocol "$TELTEVIK_PROTOCOL" --dir "$run/teltevik" >"$run/teltevik.log" 2>&1 &
pids+=($!)
wait_for_port "$SQL_PORT" || { cat "$run/sqlserver.log" >&2; exit 1; }
wait_for_port "$TELTEVIK_PORT" || { cat "$run/teltevik.log" >&2; exit 1; }

export MONO_IOMAP=all MONO_EVENTLOG_TYPE="local:$run/eventlog" LANG=da_DK.UTF-8
export SELRORO_RUN="$run" SELRORO_TELTEVIK_DIR="$run/teltevik"
if [ "$mode" = test ]; then
    dotnet test tests/SelroRo.Tests "${@:2}"
else
    echo "SelroRo runs; event log in $run/eventlog, stand-in logs in $run. Ctrl-C stops it all."
    cd bin/Debug/net48
    setsid mono-service --no-daemon -l:"$run/selroro.lock" -d:"$root/bin/Debug/net48" SelroRo.exe &
    service=$!
    wait "$service"
fi
