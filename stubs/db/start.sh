#!/bin/sh
# Stand-in for the accounting system's MS SQL server: starts Debian's PostgreSQL on 127.0.0.1 as
# its own user, and (re)creates the database przesunvat with its login, schema and demo data.
set -e
cd "$(dirname "$0")"
VER=$(ls /usr/lib/postgresql | sort -n | tail -1)
pg_lsclusters -h | grep -q "^$VER *main" || pg_createcluster "$VER" main
# A server still stopping (or a stale pid file) passes a status check: start until it answers.
for i in $(seq 30); do
    pg_isready -q -h 127.0.0.1 && break
    pg_ctlcluster "$VER" main start 2>/dev/null || sleep 1
done
pg_isready -h 127.0.0.1 || { tail -5 "/var/log/postgresql/postgresql-$VER-main.log"; exit 1; }
sql() { PGOPTIONS=--client-min-messages=warning runuser -u postgres -- psql -q -v ON_ERROR_STOP=1 "$@"; }
sql -c "DROP DATABASE IF EXISTS przesunvat WITH (FORCE)"
sql -c "DROP ROLE IF EXISTS przesunvat"
sql -c "CREATE ROLE przesunvat LOGIN PASSWORD 'przesunvat'"
sql -c "CREATE DATABASE przesunvat OWNER przesunvat"
sql -c "ALTER DATABASE przesunvat SET datestyle = 'ISO, DMY'"
sql -d przesunvat -c "SET ROLE przesunvat" -f schema.sql -f demo.sql
