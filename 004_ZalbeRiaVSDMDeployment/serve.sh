#!/bin/bash
# Serves the ClickOnce deployment site (site/) with fastcgi-mono-server4 behind nginx on 127.0.0.1.
# Usage: ./serve.sh start|stop|status   (PORT, FCGI_PORT, RUN_DIR may be set in the environment)
set -e
HERE="$(cd "$(dirname "$0")" && pwd)"
SITE="$HERE/site"
PORT="${PORT:-8082}"
FCGI_PORT="${FCGI_PORT:-9082}"
# The site is an application under /clickonce (the handler reads the application name after the application path).
VPATH=/clickonce
RUN_DIR="${RUN_DIR:-/tmp/vsdm-deployment}"

running() { [ -f "$1" ] && kill -0 "$(cat "$1" 2>/dev/null)" 2>/dev/null; }

start() {
  mkdir -p "$RUN_DIR" "$SITE/App_Data/ClickOnce"
  if [ ! -f "$SITE/bin/ZalbeRia.VSDM.Deployment.dll" ]; then
    (cd "$HERE/.." && dotnet build 004_ZalbeRiaVSDMDeployment/ZalbeRia.VSDM.Deployment.csproj -v q -nologo)
  fi
  if ! running "$RUN_DIR/fastcgi.pid"; then
    setsid nohup fastcgi-mono-server4 /applications=$VPATH:"$SITE" /socket=tcp:127.0.0.1:$FCGI_PORT \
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
  client_max_body_size 64m;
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
  # The first request compiles the site: wait until the handler answers (an unknown application gives an empty file).
  for i in $(seq 1 90); do
    if curl -sf "http://127.0.0.1:$PORT$VPATH/_/_.application" >/dev/null 2>&1; then
      echo "ClickOnce deployment server on http://127.0.0.1:$PORT$VPATH/"; return 0
    fi
    sleep 1
  done
  echo "ClickOnce deployment server did not answer; see $RUN_DIR/*.log" >&2; return 1
}

stop() {
  if running "$RUN_DIR/nginx.pid"; then
    nginx -c "$RUN_DIR/nginx.conf" -p "$RUN_DIR" -s stop 2>/dev/null
    for i in $(seq 1 20); do running "$RUN_DIR/nginx.pid" || break; sleep 0.5; done
  fi
  if running "$RUN_DIR/fastcgi.pid"; then
    pid="$(cat "$RUN_DIR/fastcgi.pid")"; kill "$pid"
    for i in $(seq 1 20); do kill -0 "$pid" 2>/dev/null || break; sleep 0.5; done
    kill -0 "$pid" 2>/dev/null && kill -9 "$pid"
  fi
  rm -f "$RUN_DIR/fastcgi.pid"
  echo "ClickOnce deployment server stopped"
}

case "$1" in
  start) start ;;
  stop) stop ;;
  status) running "$RUN_DIR/nginx.pid" && running "$RUN_DIR/fastcgi.pid" && echo running || { echo stopped; exit 1; } ;;
  *) echo "usage: $0 start|stop|status" >&2; exit 2 ;;
esac
