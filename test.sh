#!/usr/bin/env bash
# Builds, loads db/schema.sql into a fresh database (starting PostgreSQL when it is down), serves the
# site on 127.0.0.1:8090 and runs the tests against it.
set -e
cd "$(dirname "$0")"
pg_ctlcluster 15 main status > /dev/null || pg_ctlcluster 15 main start
su postgres -c "psql -q -v ON_ERROR_STOP=1" <<'SQL'
drop database if exists tsb with (force);
drop role if exists tsb;
create role tsb login password 'tsb';
create database tsb owner tsb;
SQL
PGPASSWORD=tsb psql -q -h 127.0.0.1 -U tsb -d tsb -v ON_ERROR_STOP=1 -f db/schema.sql
dotnet build tests -nologo -v q
PORT=8090 ./start.sh > /tmp/tsbReports-test-site.log 2>&1 &
site=$!
trap 'kill $site' EXIT
for i in $(seq 60); do
    curl -sf -o /dev/null http://127.0.0.1:8090/tsbReportsF/Web/FrmReport07/Default.aspx && break
    sleep 2
done
dotnet test tests --no-build
