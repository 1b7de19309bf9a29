#!/usr/bin/env bash
# Starts the POS MariaDB (127.0.0.1:3307, datadir .data/mariadb) and loads src/POS/Schema/pos.sql the first time.
set -e
cd "$(dirname "$0")/.."
dir="$PWD/.data/mariadb"
sql="mariadb --protocol=tcp -h127.0.0.1 -P3307 -uroot --default-character-set=utf8mb4"
if [ ! -d "$dir/mysql" ]; then
  mkdir -p "$dir"
  mariadb-install-db --no-defaults --user=root --datadir="$dir" --auth-root-authentication-method=normal \
    --lower-case-table-names=1 >"$dir/install.log" 2>&1
fi
if ! $sql -e "select 1" >/dev/null 2>&1; then
  mariadbd --no-defaults --user=root --datadir="$dir" --socket="$dir/mysqld.sock" --pid-file="$dir/mysqld.pid" \
    --port=3307 --bind-address=127.0.0.1 --lower-case-table-names=1 --character-set-server=utf8mb4 \
    --log-error="$dir/error.log" >/dev/null 2>&1 &
  for i in $(seq 60); do $sql -e "select 1" >/dev/null 2>&1 && break; sleep 1; done
  $sql -e "select 1" >/dev/null || { echo "MariaDB did not start, see $dir/error.log" >&2; exit 1; }
fi
if [ -z "$($sql -N -e "show databases like 'pos'")" ]; then
  $sql -e "create database pos character set utf8mb4"
  $sql pos <src/POS/Schema/pos.sql || { $sql -e "drop database pos"; exit 1; }
fi
