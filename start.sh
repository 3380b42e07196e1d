#!/usr/bin/env bash
# Starts Peak on 127.0.0.1:${PEAK_PORT:-8080}: PostgreSQL (the role and the database made when
# missing), the build, then the site under fastcgi-mono-server4 behind nginx.
#   ./start.sh                 serves until Ctrl-C
#   ./start.sh --background    serves in the background once the site answers
#   ./start.sh --fresh ...     drops the database first (PEAK_DATABASE, default peak)
#   ./start.sh stop            stops a site started in the background on that port
set -euo pipefail
cd "$(dirname "$0")"
root=$(pwd)
port=${PEAK_PORT:-8080}
fcgi_port=$((port + 1000))
export PEAK_DATABASE=${PEAK_DATABASE:-peak}
run=$root/run/$port

stop() {
    for name in nginx fastcgi; do
        if [ -f "$run/$name.pid" ]; then
            pid=$(cat "$run/$name.pid" 2>/dev/null) || continue
            kill "$pid" 2>/dev/null || true
            for _ in $(seq 1 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
            kill -9 "$pid" 2>/dev/null || true
            rm -f "$run/$name.pid"
        fi
    done
}
if [ "${1:-}" = stop ]; then stop; exit 0; fi

background=0 fresh=0
for arg in "$@"; do
    case "$arg" in --background) background=1 ;; --fresh) fresh=1 ;; esac
done

pg_ctlcluster 15 main start 2>/dev/null || true
sql() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -qtAc "$1"; }
[ "$(sql "select 1 from pg_roles where rolname = 'peak'")" = 1 ] || sql "create role peak login password 'peak'"
if [ $fresh = 1 ]; then sql "drop database if exists \"$PEAK_DATABASE\""; fi
[ "$(sql "select 1 from pg_database where datname = '$PEAK_DATABASE'")" = 1 ] || sql "create database \"$PEAK_DATABASE\" owner peak"

dotnet build Peak.Web/Peak.Web.csproj -nologo -v q
cp /usr/share/javascript/jquery/jquery.min.js Peak.Web/Scripts/jquery.js

stop
mkdir -p "$run/tmp"
cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx-master.pid;
error_log $run/nginx-error.log;
events {}
http {
    access_log off;
    client_body_temp_path $run/tmp;
    fastcgi_temp_path $run/tmp;
    proxy_temp_path $run/tmp;
    uwsgi_temp_path $run/tmp;
    scgi_temp_path $run/tmp;
    server {
        listen 127.0.0.1:$port;
        root $root/Peak.Web;
        location / {
            fastcgi_pass 127.0.0.1:$fcgi_port;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
fastcgi-mono-server4 /applications=/:"$root/Peak.Web/" /socket=tcp:127.0.0.1:$fcgi_port > "$run/fastcgi.log" 2>&1 &
echo $! > "$run/fastcgi.pid"
nginx -c "$run/nginx.conf" &
echo $! > "$run/nginx.pid"

for _ in $(seq 1 120); do
    if curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$port/Account/Login" | grep -q 200; then break; fi
    sleep 1
done
echo "Peak: http://127.0.0.1:$port/ (database $PEAK_DATABASE)"
if [ $background = 1 ]; then exit 0; fi
trap 'stop; exit 0' INT TERM
wait
