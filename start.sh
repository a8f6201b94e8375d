#!/usr/bin/env bash
# Builds the screen into web/bin, makes the SQLite database from db/ when it is missing, and starts
# fastcgi-mono-server4 behind nginx, both on 127.0.0.1: PORT (default 8080) for nginx,
# FASTCGI_PORT (default 9000) between them. Their logs and process ids go to RUN_DIR.
set -euo pipefail
cd "$(dirname "$0")"
PORT=${PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-9000}
RUN_DIR=${RUN_DIR:-/tmp/uid02173a}
mkdir -p web/App_Data "$RUN_DIR"
dotnet build src/UID02173A.csproj -o web/bin > "$RUN_DIR/build.log" || { cat "$RUN_DIR/build.log"; exit 1; }
[ -f web/App_Data/UID02173A.db ] || sqlite3 web/App_Data/UID02173A.db < db/UID02173A.sql
cat > "$RUN_DIR/nginx.conf" <<EOF
pid $RUN_DIR/nginx.pid;
error_log $RUN_DIR/nginx.log;
events {}
http {
  access_log off;
  server {
    listen 127.0.0.1:$PORT;
    root $PWD/web;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
    }
  }
}
EOF
nohup fastcgi-mono-server4 /applications=/:"$PWD/web" /socket=tcp:127.0.0.1:$FASTCGI_PORT > "$RUN_DIR/fastcgi.log" 2>&1 &
echo $! > "$RUN_DIR/fastcgi.pid"
nginx -c "$RUN_DIR/nginx.conf"
echo "Open http://127.0.0.1:$PORT/UID02173A.aspx?ZZLiveBlock=LB-ADMIN"
