#!/usr/bin/env bash
# Installs what is missing (Mono, Xvfb, PostgreSQL), starts PostgreSQL with the sample database,
# builds every project and runs all tests.
set -euo pipefail
cd "$(dirname "$0")"

need=()
command -v mono >/dev/null || need+=(mono-complete)
[ -e /usr/lib/libgdiplus.so.0 ] || need+=(libgdiplus)
command -v xvfb-run >/dev/null || need+=(xvfb xauth)
[ -x /usr/lib/postgresql/15/bin/postgres ] && [ -d /etc/postgresql/15/main ] || need+=(postgresql)
if [ ${#need[@]} -gt 0 ]; then
	apt-get update -qq
	DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi

# PostgreSQL on localhost with the sample database of Ventes (setting: BACKEND_DB).
# Asks the server itself: a server killed before this run leaves a pid file that "status" may take as running.
pg_isready -q || pg_ctlcluster 15 main start
su postgres -c "psql -qtAc \"select 1 from pg_roles where rolname='backend'\"" | grep -q 1 ||
	su postgres -c "psql -qc \"create role backend login password 'backend'\""
su postgres -c "dropdb --if-exists backend && createdb -O backend backend"
for f in Ventes/sql/*.sql; do
	PGPASSWORD=backend psql -q -v ON_ERROR_STOP=1 -h localhost -U backend -d backend -f "$f"
done

dotnet build Backend.slnx -nologo -v q
xvfb-run -a dotnet test Backend.slnx --no-build -nologo
