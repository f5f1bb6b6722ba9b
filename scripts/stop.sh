#!/usr/bin/env bash
# Stops what scripts/start.sh started, by PID: nginx, fastcgi-mono-server4, and PostgreSQL if
# the start started it.
root=$(cd "$(dirname "$0")/.." && pwd)
run="$root/.run"
for pidFile in "$run/nginx.pid" "$run/fastcgi.pid"; do
    [ -f "$pidFile" ] && kill -TERM "$(cat "$pidFile")" 2>/dev/null
    rm -f "$pidFile"
done
if [ -f "$run/postgres.started" ]; then
    PGVER=$(cat "$run/postgres.started")
    kill -TERM "$(head -1 "/var/lib/postgresql/$PGVER/main/postmaster.pid")" 2>/dev/null
    rm -f "$run/postgres.started"
fi
exit 0
