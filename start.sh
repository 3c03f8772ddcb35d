#!/bin/bash
# Serves the clinic site on http://127.0.0.1:8080/ (nginx in front of fastcgi-mono-server4, PostgreSQL)
# until stopped. With FRESH=1 the database is made anew; else it is made only when absent.
set -e
cd "$(dirname "$0")"
site="$PWD/src"
missing=""
for p in mono-complete mono-fastcgi-server4 nginx-light postgresql libmono-microsoft-web-infrastructure1.0-cil; do
    dpkg -s $p > /dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
    apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q $missing
fi
# A server that was killed a moment ago can still hold its pid and lock files: try again until one answers.
for i in $(seq 30); do
    pg_isready -q && break
    pg_ctlcluster 15 main start || sleep 1
done
pg() { su postgres -c "psql -qtA -c \"$1\""; }
[ "$(pg "select 1 from pg_roles where rolname = 'clinic'")" = 1 ] || pg "create role clinic login password 'clinic'"
[ "$FRESH" = 1 ] && pg "drop database if exists clinic"
if [ "$(pg "select 1 from pg_database where datname = 'clinic'")" != 1 ]; then
    pg "create database clinic owner clinic"
    PGPASSWORD=clinic psql -q -h 127.0.0.1 -U clinic -d clinic -v ON_ERROR_STOP=1 -f src/App_Data/schema.sql
fi
dotnet build src/WebApp.csproj
mkdir -p /tmp/clinic
cat > /tmp/clinic/nginx.conf <<CONF
daemon off;
pid /tmp/clinic/nginx.pid;
error_log /tmp/clinic/error.log;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:8080;
        root $site;
        location / {
            fastcgi_pass 127.0.0.1:9000;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
trap 'kill $(jobs -p) 2> /dev/null' EXIT
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:9000 &
nginx -c /tmp/clinic/nginx.conf &
wait
