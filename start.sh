#!/usr/bin/env bash
# Builds the module and serves it on 127.0.0.1 (fastcgi-mono-server4 behind nginx);
# creates the database from the shipped schema and the stand-in menu seed when it is absent.
# ./start.sh stop ends what it started. PORT (8080) and FASTCGI_PORT (9000) may be set.
set -e
cd "$(dirname "$0")"
RUN=$PWD/.run
ROOT=$PWD/002_tsbUnfinishCauseTWeb/src
PORT=${PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-9000}
if [ "$1" = stop ]; then
    [ -f "$RUN/nginx.pid" ] && nginx -c "$RUN/nginx.conf" -s stop
    [ -f "$RUN/fastcgi.pid" ] && kill "$(cat "$RUN/fastcgi.pid")" && rm "$RUN/fastcgi.pid"
    exit 0
fi
dotnet build 002_tsbUnfinishCauseTWeb/tsbUnfinishCauseT.Web.csproj
mkdir -p "$RUN" "$ROOT/App_Data"
DB=$ROOT/App_Data/tsbUnfinishCause.db
[ -f "$DB" ] || cat 006_tsbUnfinishCauseTRepository/src/tsbUnfinishCause.sql stubs/sysMenu.sql | sqlite3 "$DB"
cat > "$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx.log;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:$PORT;
        root $ROOT;
        location / {
            fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
setsid fastcgi-mono-server4 /applications=/:"$ROOT" /socket=tcp:127.0.0.1:$FASTCGI_PORT > "$RUN/fastcgi.log" 2>&1 < /dev/null &
echo $! > "$RUN/fastcgi.pid"
nginx -c "$RUN/nginx.conf"
echo "List page: http://127.0.0.1:$PORT/FrmtsbUnfinishCauseT_tsbUnfinishCause/Default.aspx?MenuID=tsbUnfinishCauseT"
echo "Stop: ./start.sh stop"
