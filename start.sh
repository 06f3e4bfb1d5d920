#!/usr/bin/env bash
# Builds the site and serves it on 127.0.0.1:${PORT:-8080}: nginx in front of fastcgi-mono-server4.
set -e
cd "$(dirname "$0")"
port=${PORT:-8080}
root=$PWD/src
run=/tmp/tsbReports-$port
mkdir -p "$run"
dotnet build src -nologo -v q
cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
    access_log off;
    client_body_temp_path $run;
    fastcgi_temp_path $run;
    proxy_temp_path $run;
    uwsgi_temp_path $run;
    scgi_temp_path $run;
    server {
        listen 127.0.0.1:$port;
        root $root;
        index Default.aspx;
        location / {
            fastcgi_pass 127.0.0.1:$((port + 1000));
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
trap 'kill $(jobs -p) 2>/dev/null' EXIT INT TERM
fastcgi-mono-server4 /applications=/:"$root"/ /socket=tcp:127.0.0.1:$((port + 1000)) > "$run/mono.log" 2>&1 &
nginx -c "$run/nginx.conf" &
for page in src/tsbReports*/Web/Frm*/Default.aspx; do echo "http://127.0.0.1:$port/${page#src/}"; done
wait
