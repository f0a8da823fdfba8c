#!/usr/bin/env bash
# The customer portal on this machine: ./portal.sh start | stop | test
set -u
cd "$(dirname "$0")"
ROOT=$PWD
RUN=$ROOT/run
SQLSERVER=stubs/SqlServer/bin/Debug/net10.0/SqlServer
setting() { sed -n "s/.*key=\"$1\" value=\"\([^\"]*\)\".*/\1/p" src/Web.config; }

install() {
  local missing=""
  command -v mono >/dev/null && command -v mcs >/dev/null || missing+=" mono-devel"
  command -v fastcgi-mono-server4 >/dev/null || missing+=" mono-fastcgi-server4"
  command -v nginx >/dev/null || missing+=" nginx-light"
  command -v openssl >/dev/null || missing+=" openssl"
  /usr/bin/python3 -c "import aiosmtpd" 2>/dev/null || missing+=" python3-aiosmtpd"
  /usr/bin/python3 -c "import pyftpdlib" 2>/dev/null || missing+=" python3-pyftpdlib"
  if [ -n "$missing" ]; then
    echo "installing:$missing"
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null || exit 1
  fi
}

background() { # name command...
  local name=$1; shift
  nohup "$@" > "$RUN/$name.log" 2>&1 &
  echo $! > "$RUN/$name.pid"
}

start() {
  install
  dotnet build CustomerPortal_NewBS4.csproj -nologo -v q || exit 1
  dotnet build stubs/SqlServer -nologo -v q || exit 1
  mkdir -p "$RUN"/{nginx,ftp/POD,xdg,home,tmp} src/{PDF,POD,sendmis,sendpendingDelivery,sendpendingPOD}
  if [ ! -f "$RUN/cert.pem" ]; then
    openssl req -x509 -newkey rsa:2048 -nodes -keyout "$RUN/key.pem" -out "$RUN/cert.pem" -days 365 \
      -subj /CN=localhost -addext subjectAltName=DNS:localhost 2>/dev/null
    XDG_CONFIG_HOME=$RUN/xdg cert-sync --quiet --user "$RUN/cert.pem"
  fi
  background sqlserver "$SQLSERVER" 1433 "$RUN/portal.db" db
  background smtp /usr/bin/python3 stubs/smtp.py "$RUN/mail" "$RUN/cert.pem" "$RUN/key.pem"
  background ftp /usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 2121 -u "$(setting ftpusername)" -P "$(setting ftppassword)" -w -d "$RUN/ftp"
  HOME=$RUN/home XDG_CONFIG_HOME=$RUN/xdg TMPDIR=$RUN/tmp \
    background fastcgi fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:9000
  nginx -p "$ROOT" -c nginx.conf || exit 1
  for i in $(seq 1 180); do
    [ "$(curl -s -o /dev/null -w '%{http_code}' http://127.0.0.1:8080/Login.aspx)" = 200 ] && break
    sleep 1
  done
  echo "Portal: http://127.0.0.1:8080/Login.aspx  (sample login: demo / demo123)"
}

stop() {
  [ -f "$RUN/nginx.pid" ] && nginx -p "$ROOT" -c nginx.conf -s stop 2>/dev/null
  for f in "$RUN"/*.pid; do
    [ -f "$f" ] || continue
    kill "$(cat "$f")" 2>/dev/null
    rm -f "$f"
  done
  return 0
}

case "${1:-}" in
  start) stop; start ;;
  stop) stop ;;
  test)
    stop
    rm -rf "$RUN" src/{PDF,POD,sendmis,sendpendingDelivery,sendpendingPOD}
    start
    dotnet test tests/Portal.Tests 2>&1 | tee "$RUN/test.log"
    status=${PIPESTATUS[0]}
    stop
    passed=$(grep -o 'Passed: *[0-9]*' "$RUN/test.log" | tail -1 | grep -o '[0-9]*')
    failed=$(grep -o 'Failed: *[0-9]*' "$RUN/test.log" | tail -1 | grep -o '[0-9]*')
    echo "${passed:-0} passed, ${failed:-0} failed"
    exit $status ;;
  *) echo "usage: $0 start|stop|test"; exit 2 ;;
esac
