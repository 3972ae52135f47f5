#!/usr/bin/env bash
# Runs the back end as IIS would: fastcgi-mono-server4 (Mono's ASP.NET) hosts src/ on 127.0.0.1:9000,
# nginx serves it on http://127.0.0.1:8080/.
#   host/service.sh start   starts both and waits until the service answers
#   host/service.sh stop    stops both by their PIDs
#   host/service.sh test    builds, starts, runs the tests, stops
#   host/service.sh database   makes PostgreSQL's role and database lanvetia anew, with src/schema.sql
set -eu
here=$(cd "$(dirname "$0")" && pwd)
run=$here/run
case "${1:-}" in
start)
    mkdir -p "$run"
    MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$here/../src" /socket=tcp:127.0.0.1:9000 >"$run/mono.log" 2>&1 &
    echo $! >"$run/mono.pid"
    nginx -p "$here/" -c nginx.conf
    for _ in $(seq 120); do
        [ "$(curl -s http://127.0.0.1:8080/jawdahapi/settings/apicheck)" = 1 ] && exit 0
        sleep 1
    done
    echo "the service did not answer; see $run/mono.log" >&2
    exit 1
    ;;
stop)
    for pid in "$run/nginx.pid" "$run/mono.pid"; do
        [ -f "$pid" ] && kill "$(cat "$pid")" 2>/dev/null || true
        rm -f "$pid"
    done
    ;;
database)
    su postgres -c "psql -v ON_ERROR_STOP=1 -c 'DROP DATABASE IF EXISTS lanvetia' -c 'DROP ROLE IF EXISTS lanvetia' \
        -c \"CREATE ROLE lanvetia LOGIN PASSWORD 'lanvetia'\" -c 'CREATE DATABASE lanvetia OWNER lanvetia'"
    PGPASSWORD=lanvetia psql -h 127.0.0.1 -U lanvetia -d lanvetia -v ON_ERROR_STOP=1 -q -f "$here/../src/schema.sql"
    ;;
test)
    dotnet build "$here/../src"
    trap '"$0" stop' EXIT
    "$0" start
    dotnet test "$here/../tests"
    ;;
*)
    echo "usage: $0 start|stop|test|database" >&2
    exit 2
    ;;
esac
