#!/usr/bin/env bash
# Builds the application, creates its database when missing, and serves it on 127.0.0.1:PORT
# (8080 unless PORT is set) through fastcgi-mono-server4 and nginx, with a local SMTP server
# (aiosmtpd, 127.0.0.1:2525) that prints the mail it receives to .run/smtp.log.
# Ctrl-C (or the end of this script) stops everything it started.
set -euo pipefail
cd "$(dirname "$0")"
PORT="${PORT:-8080}"
FASTCGI_PORT="${FASTCGI_PORT:-9000}"
ROOT="$PWD/mvcmodeling/src"
RUN="$PWD/.run"

dotnet build mvcmodeling/mvcmodeling.csproj -nologo -v q
mkdir -p "$RUN" "$ROOT/App_Data/Uploads"
[ -f "$ROOT/App_Data/Work.db" ] || sqlite3 "$ROOT/App_Data/Work.db" < "$ROOT/App_Data/WorkModel.sql"

cat > "$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
  access_log $RUN/nginx-access.log;
  client_body_temp_path $RUN/body; fastcgi_temp_path $RUN/fastcgi;
  proxy_temp_path $RUN/proxy; uwsgi_temp_path $RUN/uwsgi; scgi_temp_path $RUN/scgi;
  client_max_body_size 10m;
  server {
    listen 127.0.0.1:$PORT;
    location / {
      root $ROOT;
      fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF

pids=()
trap 'kill "${pids[@]}" 2>/dev/null; nginx -c "$RUN/nginx.conf" -s stop 2>/dev/null; wait' EXIT INT TERM
/usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:2525 > "$RUN/smtp.log" 2>&1 & pids+=($!)
fastcgi-mono-server4 /applications=/:"$ROOT" /socket=tcp:127.0.0.1:$FASTCGI_PORT > "$RUN/fastcgi.log" 2>&1 & pids+=($!)
nginx -c "$RUN/nginx.conf"
echo "Serving http://127.0.0.1:$PORT/ (Ctrl-C stops it)"
wait "${pids[@]}"
