#!/usr/bin/env bash
# Starts the sample web app: PostgreSQL with the sample's role and database (safe to run twice),
# the build into EasyMVCSample/bin, then fastcgi-mono-server4 behind nginx on 127.0.0.1.
# Settings: EASYMVC_PORT (the address's port, 8080), EASYMVC_FASTCGI_PORT (9000).
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
port=${EASYMVC_PORT:-8080}
fastcgiPort=${EASYMVC_FASTCGI_PORT:-9000}
run="$root/.run"
mkdir -p "$run/tmp"

# PostgreSQL, with the role and database named in EasyMVCSample/Web.config
PGVER=$(ls /usr/lib/postgresql | sort -V | tail -1)
pg_lsclusters -h | awk '{print $1" "$2}' | grep -qx "$PGVER main" || pg_createcluster "$PGVER" main
if ! pg_ctlcluster "$PGVER" main status >/dev/null 2>&1; then
    pg_ctlcluster "$PGVER" main start
    echo "$PGVER" > "$run/postgres.started"
fi
psql_admin() { su postgres -c "psql -v ON_ERROR_STOP=1 -tAc \"$1\""; }
[ "$(psql_admin "SELECT 1 FROM pg_roles WHERE rolname = 'easymvc'")" = 1 ] ||
    psql_admin "CREATE ROLE easymvc LOGIN PASSWORD 'easymvc'"
[ "$(psql_admin "SELECT 1 FROM pg_database WHERE datname = 'easymvc'")" = 1 ] ||
    psql_admin "CREATE DATABASE easymvc OWNER easymvc"

dotnet build "$root/EasyMVCSample/GalsaDex.EasyMVCSample.csproj" -nologo -v q

fastcgi-mono-server4 /applications=/:"$root/EasyMVCSample/" /socket=tcp:127.0.0.1:"$fastcgiPort" \
    > "$run/fastcgi.log" 2>&1 &
echo $! > "$run/fastcgi.pid"

cat > "$run/nginx.conf" <<CONF
user root;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events {}
http {
    access_log $run/nginx-access.log;
    client_body_temp_path $run/tmp/body;
    proxy_temp_path $run/tmp/proxy;
    fastcgi_temp_path $run/tmp/fastcgi;
    uwsgi_temp_path $run/tmp/uwsgi;
    scgi_temp_path $run/tmp/scgi;
    server {
        listen 127.0.0.1:$port;
        root $root/EasyMVCSample;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$fastcgiPort;
        }
    }
}
CONF
nginx -c "$run/nginx.conf"

# The first request compiles the views: wait for a page
for i in $(seq 1 120); do
    curl -sf -o /dev/null "http://127.0.0.1:$port/about.mvc" && break
    sleep 1
done
echo "EasyMVC sample: http://127.0.0.1:$port/user.mvc"
