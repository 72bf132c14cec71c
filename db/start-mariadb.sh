#!/usr/bin/env bash
# Starts MariaDB on 127.0.0.1 with a fresh data folder, creates the database "core" and its user,
# and loads db/mysql/*.sql in name order. Port: CORE_DB_PORT (3306). The server keeps running;
# stop it with: kill "$(cat /tmp/core-mariadb-PORT.pid)".
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
port=${CORE_DB_PORT:-3306}

old=$(cat /tmp/core-mariadb-$port.pid 2>/dev/null || true)
if [ -n "$old" ] && kill -0 "$old" 2>/dev/null; then
  kill "$old"
  while kill -0 "$old" 2>/dev/null; do sleep 0.2; done
fi

data=$(mktemp -d /tmp/core-mariadb.XXXXXX)
chown mysql:mysql "$data"
mariadb-install-db --user=mysql --datadir="$data" >/dev/null
mariadbd --user=mysql --datadir="$data" --tmpdir="$data" --socket="$data/sock" --port="$port" --bind-address=127.0.0.1 \
  --pid-file=/tmp/core-mariadb-$port.pid >"$data/server.log" 2>&1 &

for _ in $(seq 1 100); do
  mariadb -S "$data/sock" -u root -e 'select 1' >/dev/null 2>&1 && break
  sleep 0.3
done

mariadb -S "$data/sock" -u root -e "CREATE DATABASE core; CREATE USER 'core'@'127.0.0.1' IDENTIFIED BY 'core-db-password'; GRANT ALL ON core.* TO 'core'@'127.0.0.1'; GRANT SELECT ON mysql.proc TO 'core'@'127.0.0.1';"
for f in "$here"/mysql/*.sql; do
  mariadb -S "$data/sock" -u root core < "$f"
done
echo "MariaDB ready on 127.0.0.1:$port (data: $data)"
