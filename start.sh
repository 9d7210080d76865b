#!/usr/bin/env bash
# Starts the site on loopback: nginx in front of fastcgi-mono-server4. Usage: bash start.sh [port]
# SITE_DIR serves another copy of src/. Builds when the site has no build yet, makes App_Data/site.db from
# App_Data/schema.sql when it is missing, and stops both processes when it is stopped.
set -eu
root=$(cd "$(dirname "$0")" && pwd)
port=${1:-8080}
site=$(cd "${SITE_DIR:-$root/src}" && pwd)
[ -f "$site/bin/BRARALOR.dll" ] || dotnet build "$root/src/BRARALOR.csproj" -nologo -v q
[ -f "$site/App_Data/site.db" ] || sqlite3 "$site/App_Data/site.db" < "$site/App_Data/schema.sql"

tmp=$(mktemp -d)
fport=$((port + 10000))
cat > "$tmp/nginx.conf" <<CONF
daemon off;
pid $tmp/nginx.pid;
error_log $tmp/error.log;
events {}
http {
  access_log off;
  client_max_body_size 50m;
  client_body_temp_path $tmp/body;
  fastcgi_temp_path $tmp/fastcgi;
  proxy_temp_path $tmp/proxy;
  uwsgi_temp_path $tmp/uwsgi;
  scgi_temp_path $tmp/scgi;
  server {
    listen 127.0.0.1:$port;
    root $site;
    location / {
      fastcgi_pass 127.0.0.1:$fport;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF

fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:$fport > "$tmp/mono.log" 2>&1 &
mono=$!
nginx -c "$tmp/nginx.conf" -p "$tmp" > /dev/null 2>&1 &
web=$!
trap 'kill $mono $web 2>/dev/null; wait 2>/dev/null; rm -rf "$tmp"' EXIT
trap 'exit 0' INT TERM
echo "Site: http://127.0.0.1:$port/"
wait
