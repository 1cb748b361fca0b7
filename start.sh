#!/usr/bin/env bash
# Builds and starts the whole site here, in the foreground:
#   fastcgi-mono-server4 serving web/ (MONO_IOMAP=all: the code builds paths with '\'),
#   nginx on 127.0.0.1:8080 (config from web-host/nginx.conf.template),
#   the SMTP stand-in (python3 smtpd DebuggingServer) on 127.0.0.1:25, which prints the mails,
#   the online-service (IM) stand-in stubs/ImService on 127.0.0.1:8090 (appSetting imservice).
# Ctrl-C stops them all. PORT and FASTCGI_PORT override 8080 and 9000.
set -euo pipefail
cd "$(dirname "$0")"
ROOT="$PWD/web"
PORT="${PORT:-8080}"
FASTCGI_PORT="${FASTCGI_PORT:-9000}"

dotnet build web/Jaldenia.csproj -nologo -v quiet

RUN="$(mktemp -d)"
sed -e "s|@RUN@|$RUN|g" -e "s|@LISTEN@|127.0.0.1:$PORT|g" -e "s|@ROOT@|$ROOT|g" \
    -e "s|@FASTCGI@|127.0.0.1:$FASTCGI_PORT|g" web-host/nginx.conf.template > "$RUN/nginx.conf"

pids=()
stop() {
    trap - INT TERM EXIT
    for pid in "${pids[@]}"; do kill "$pid" 2>/dev/null || true; done
    wait 2>/dev/null || true
    rm -rf "$RUN"
}
trap stop INT TERM EXIT

MONO_IOMAP=all fastcgi-mono-server4 --applications="/:$ROOT" --socket="tcp:127.0.0.1:$FASTCGI_PORT" &
pids+=($!)
nginx -p "$RUN" -c "$RUN/nginx.conf" &
pids+=($!)
python3 -W ignore::DeprecationWarning -m smtpd -n -c DebuggingServer 127.0.0.1:25 &
pids+=($!)
python3 stubs/ImService/im_service.py 8090 &
pids+=($!)

echo "Site: http://127.0.0.1:$PORT/  (new install: http://127.0.0.1:$PORT/step/step-1.aspx)  Ctrl-C stops it."
# stop everything as soon as one of them ends
wait -n
