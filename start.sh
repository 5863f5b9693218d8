#!/bin/bash
# Serves the site: fastcgi-mono-server4 behind nginx on 127.0.0.1:$PORT. Stopping this script stops both.
cd "$(dirname "$0")"
root=$(pwd) PORT=${PORT:-8080} FCGI_PORT=${FCGI_PORT:-9000}
[ -f App_Data/MarketWatch.db ] || sqlite3 App_Data/MarketWatch.db < App_Data/MarketWatch.sql
run=$(mktemp -d)
cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
  access_log off;
  server {
    listen 127.0.0.1:$PORT;
    root $root;
    location / {
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
fastcgi-mono-server4 /applications=/:"$root" /socket=tcp:127.0.0.1:$FCGI_PORT & fcgi=$!
nginx -e "$run/error.log" -p "$run" -c "$run/nginx.conf" & web=$!
trap exit INT TERM
trap 'kill $fcgi $web 2>/dev/null; wait; rm -rf "$run"' EXIT
wait
