#!/usr/bin/env bash
# Installs what is missing and starts what the program talks to: PostgreSQL (database, user and
# password "oxygen"), the MongoDB stand-in (stubs/mongod) and the web-service stand-ins (stubs/http).
# Sourced by scripts/test.sh and scripts/start.sh; it exports the settings that point the program
# at the stand-ins.
set -euo pipefail
root=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
logs="$root/.run"
mkdir -p "$logs"

if ! command -v pg_ctlcluster >/dev/null 2>&1; then
  apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql
fi
if [ -z "$(pg_lsclusters -h 2>/dev/null)" ]; then
  pg_createcluster "$(ls /usr/lib/postgresql | sort -n | tail -1)" main
fi
cluster=$(pg_lsclusters -h | head -1 | awk '{print $1" "$2}')
pg_ctlcluster $cluster start 2>/dev/null || true
for i in $(seq 1 30); do pg_isready -h 127.0.0.1 -p 5432 -q && break; sleep 1; done
su postgres -c "psql -tAc \"SELECT 1 FROM pg_roles WHERE rolname='oxygen'\"" | grep -q 1 \
  || su postgres -c "psql -c \"CREATE ROLE oxygen LOGIN PASSWORD 'oxygen'\""
su postgres -c "psql -tAc \"SELECT 1 FROM pg_database WHERE datname='oxygen'\"" | grep -q 1 \
  || su postgres -c "psql -c \"CREATE DATABASE oxygen OWNER oxygen\""

# Each stand-in: npm packages installed once, started unless it already answers on its port.
start_stub() { # name port
  local dir="$root/stubs/$1"
  [ -f "$dir/package.json" ] && [ ! -d "$dir/node_modules" ] && npm ci --prefix "$dir" --no-audit --no-fund
  if ! (exec 3<>"/dev/tcp/127.0.0.1/$2") 2>/dev/null; then
    nohup node "$dir/server.js" >"$logs/$1.log" 2>&1 &
    for i in $(seq 1 30); do (exec 3<>"/dev/tcp/127.0.0.1/$2") 2>/dev/null && break; sleep 0.5; done
  fi
}
[ -f "$root/stubs/mongod/server.js" ] && start_stub mongod 27017
[ -f "$root/stubs/http/server.js" ] && start_stub http 5080

stub=http://127.0.0.1:5080
export Urls__Instagram="$stub/instagram/"
export Urls__Parser="$stub/parser/"
export Urls__Google="$stub/google/"
export Urls__GoogleAccounts="$stub/google/"
export Urls__GoogleOAuth="$stub/google/"
export Urls__Telegram="$stub/telegram"
export Urls__Stripe="$stub/stripe"
export ApiInstagramlocaldev="$stub/accounts/"
