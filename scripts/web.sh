#!/usr/bin/env bash
# Starts the Check web site on 127.0.0.1:8080: PostgreSQL, fastcgi-mono-server4 (127.0.0.1:9000) behind nginx.
# With --background it returns once the site answers; without it, it stays in the foreground.
set -e
cd "$(dirname "$0")/.."
root=$PWD
data=$root/.data/web
mkdir -p "$data"

# PostgreSQL: the first cluster, started; the site's role and database made when missing.
[ -n "$(pg_lsclusters -h)" ] || pg_createcluster "$(ls /usr/lib/postgresql | sort -n | tail -1)" main
read -r ver name port status _ <<< "$(pg_lsclusters -h | head -1)"
[ "$status" = online ] || pg_ctlcluster "$ver" "$name" start
sql() { runuser -u postgres -- psql -p "$port" -tAc "$1"; }
[ "$(sql "select 1 from pg_roles where rolname='checksite'")" = 1 ] || sql "create role checksite login password 'checksite'"
[ "$(sql "select 1 from pg_database where datname='checksite'")" = 1 ] || sql "create database checksite owner checksite"

# Stop what an earlier run started, so a rebuilt site is loaded.
for p in fastcgi nginx; do
  pid=$(cat "$data/$p.pid" 2>/dev/null) || continue
  grep -qa "$p" "/proc/$pid/cmdline" 2>/dev/null && kill "$pid"
  rm -f "$data/$p.pid"
done
for i in $(seq 50); do
  (echo > /dev/tcp/127.0.0.1/9000) 2>/dev/null || (echo > /dev/tcp/127.0.0.1/8080) 2>/dev/null || break
  sleep 0.2
done

cat > "$data/nginx.conf" <<CONF
user root;
pid $data/nginx.pid;
error_log $data/nginx-error.log;
events {}
http {
  access_log off;
  client_max_body_size 100m;
  client_body_temp_path $data/body;
  fastcgi_temp_path $data/fastcgi;
  proxy_temp_path $data/proxy;
  scgi_temp_path $data/scgi;
  uwsgi_temp_path $data/uwsgi;
  server {
    listen 127.0.0.1:8080;
    root $root/src/Check;
    location / {
      fastcgi_pass 127.0.0.1:9000;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
nginx -c "$data/nginx.conf"

fastcgi-mono-server4 --applications=/:"$root/src/Check" --socket=tcp:127.0.0.1:9000 > "$data/fastcgi.log" 2>&1 &
echo $! > "$data/fastcgi.pid"

if [ "$1" = --background ]; then
  for i in $(seq 120); do
    code=$(curl -s -o /dev/null -w '%{http_code}' --max-time 30 http://127.0.0.1:8080/) || true
    [ "$code" = 200 ] && { echo "Check site: http://127.0.0.1:8080/"; exit 0; }
    sleep 1
  done
  echo "the site did not answer; see $data/fastcgi.log" >&2
  exit 1
fi
trap 'kill "$(cat "$data/fastcgi.pid")" "$(cat "$data/nginx.pid")" 2>/dev/null' EXIT
wait
