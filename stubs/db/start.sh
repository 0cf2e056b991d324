#!/bin/sh
# Stand-in for the accounting system's MS SQL server: starts Debian's PostgreSQL on 127.0.0.1 as
# its own user, and (re)creates the database przesunvat with its login, schema and demo data.
set -e
cd "$(dirname "$0")"
VER=$(ls /usr/lib/postgresql | sort -n | tail -1)
pg_lsclusters -h | grep -q "^$VER *main" || pg_createcluster "$VER" main
pg_ctlcluster "$VER" main status >/dev/null 2>&1 || pg_ctlcluster "$VER" main start
sql() { PGOPTIONS=--client-min-messages=warning runuser -u postgres -- psql -q -v ON_ERROR_STOP=1 "$@"; }
sql -c "DROP DATABASE IF EXISTS przesunvat WITH (FORCE)"
sql -c "DROP ROLE IF EXISTS przesunvat"
sql -c "CREATE ROLE przesunvat LOGIN PASSWORD 'przesunvat'"
sql -c "CREATE DATABASE przesunvat OWNER przesunvat"
sql -c "ALTER DATABASE przesunvat SET datestyle = 'ISO, DMY'"
sql -d przesunvat -c "SET ROLE przesunvat" -f schema.sql -f demo.sql
