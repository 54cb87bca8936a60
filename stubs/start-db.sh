#!/usr/bin/env bash
# Stand-in for the Oracle server (not the real thing): starts Debian's PostgreSQL 15 on loopback,
# run by the postgres user, and, when the database is new or db/schema.sql has changed since it
# was loaded, creates the database "kyc" with its SYSADM and CURR schemas (SYSADM first on the
# search path) and loads db/schema.sql. Safe to run again while the server is up.
set -euo pipefail
top=$(cd "$(dirname "$0")/.." && pwd)
schema="$top/db/schema.sql"
export PGHOST=localhost PGPORT=5432

pg_lsclusters -h | grep -q '^15 main ' || pg_createcluster 15 main >/dev/null
pg_ctlcluster 15 main status >/dev/null 2>&1 || pg_ctlcluster 15 main start
as_postgres() { runuser -u postgres -- psql -X -q -v ON_ERROR_STOP=1 -h /var/run/postgresql "$@"; }

stamp=$(md5sum "$schema" | cut -d' ' -f1)
loaded=$(as_postgres -d postgres -tAc "SELECT shobj_description(oid, 'pg_database') FROM pg_database WHERE datname = 'kyc'")
[ "$loaded" = "$stamp" ] && exit 0

as_postgres -d postgres <<SQL
SET client_min_messages = warning;
DROP DATABASE IF EXISTS kyc WITH (FORCE);
DO \$\$ BEGIN
  IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'sysadm') THEN
    CREATE ROLE sysadm LOGIN PASSWORD 'sysadm';
  END IF;
END \$\$;
CREATE DATABASE kyc OWNER sysadm;
ALTER DATABASE kyc SET search_path = sysadm, curr;
ALTER DATABASE kyc SET datestyle = 'ISO, DMY';
SQL
as_postgres -d kyc -c "CREATE SCHEMA sysadm AUTHORIZATION sysadm; CREATE SCHEMA curr AUTHORIZATION sysadm;"
PGPASSWORD=sysadm psql -X -q -v ON_ERROR_STOP=1 -U sysadm -d kyc -f "$schema"
as_postgres -d postgres -c "COMMENT ON DATABASE kyc IS '$stamp'"
echo "database kyc loaded from db/schema.sql"
