#!/bin/bash
# Serves the Candle repository site (site/) with fastcgi-mono-server4 behind nginx on 127.0.0.1.
# Usage: ./serve.sh start|stop|status   (PORT, FCGI_PORT, RUN_DIR may be set in the environment)
set -e
HERE="$(cd "$(dirname "$0")" && pwd)"
SITE="$HERE/site"
PORT="${PORT:-8081}"
FCGI_PORT="${FCGI_PORT:-9081}"
RUN_DIR="${RUN_DIR:-/tmp/candle-repository}"

running() { [ -f "$1" ] && kill -0 "$(cat "$1")" 2>/dev/null; }

start() {
  mkdir -p "$RUN_DIR"
  if [ ! -f "$SITE/bin/Candle.Repository.dll" ]; then
    (cd "$HERE/.." && dotnet build 001_CandleRepository/Candle.Repository.csproj -v q -nologo)
  fi
  if ! running "$RUN_DIR/fastcgi.pid"; then
    setsid nohup fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$FCGI_PORT \
      /logfile="$RUN_DIR/fastcgi.log" /loglevels=Standard >"$RUN_DIR/fastcgi.out" 2>&1 </dev/null &
    echo $! >"$RUN_DIR/fastcgi.pid"
  fi
  if ! running "$RUN_DIR/nginx.pid"; then
    mkdir -p "$RUN_DIR/tmp"
    cat >"$RUN_DIR/nginx.conf" <<CONF
$( [ "$(id -u)" = 0 ] && echo "user root;" )
worker_processes 1;
pid $RUN_DIR/nginx.pid;
error_log $RUN_DIR/nginx-error.log;
events { worker_connections 64; }
http {
  access_log $RUN_DIR/nginx-access.log;
  client_body_temp_path $RUN_DIR/tmp/body;
  fastcgi_temp_path $RUN_DIR/tmp/fastcgi;
  proxy_temp_path $RUN_DIR/tmp/proxy;
  uwsgi_temp_path $RUN_DIR/tmp/uwsgi;
  scgi_temp_path $RUN_DIR/tmp/scgi;
  client_max_body_size 100m;
  server {
    listen 127.0.0.1:$PORT;
    root $SITE;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_read_timeout 300;
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
    }
  }
}
CONF
    nginx -c "$RUN_DIR/nginx.conf" -p "$RUN_DIR"
  fi
  # The first request compiles the site: wait until a service answers.
  for i in $(seq 1 90); do
    if curl -sf "http://127.0.0.1:$PORT/RepositoryFileService.asmx/GetVersion" >/dev/null 2>&1; then
      echo "Candle repository on http://127.0.0.1:$PORT/"; return 0
    fi
    sleep 1
  done
  echo "Candle repository did not answer; see $RUN_DIR/*.log" >&2; return 1
}

stop() {
  if running "$RUN_DIR/nginx.pid"; then nginx -c "$RUN_DIR/nginx.conf" -p "$RUN_DIR" -s stop; fi
  if running "$RUN_DIR/fastcgi.pid"; then
    pid="$(cat "$RUN_DIR/fastcgi.pid")"; kill "$pid"
    for i in $(seq 1 20); do kill -0 "$pid" 2>/dev/null || break; sleep 0.5; done
    kill -0 "$pid" 2>/dev/null && kill -9 "$pid"
  fi
  rm -f "$RUN_DIR/fastcgi.pid"
  echo "Candle repository stopped"
}

case "$1" in
  start) start ;;
  stop) stop ;;
  status) running "$RUN_DIR/nginx.pid" && running "$RUN_DIR/fastcgi.pid" && echo running || { echo stopped; exit 1; } ;;
  *) echo "usage: $0 start|stop|status" >&2; exit 2 ;;
esac
