#!/bin/bash
# Starts the data center stand-in (apache2.conf beside this file) on 127.0.0.1 unless it runs.
# DAV user mlwuser / mlwpass. Data under $DATACENTER_DIR (default /tmp/mjsss3-datacenter).
set -euo pipefail
HERE="$(cd "$(dirname "$0")" && pwd)"
export DATACENTER_DIR="${DATACENTER_DIR:-/tmp/mjsss3-datacenter}"
export DATACENTER_PORT="${DATACENTER_PORT:-18080}"
export DATACENTER_USER="$(id -un)" DATACENTER_GROUP="$(id -gn)"
if [ "$(id -u)" = 0 ]; then export DATACENTER_USER=www-data DATACENTER_GROUP=www-data; fi
if [ -f "$DATACENTER_DIR/apache2.pid" ] && kill -0 "$(cat "$DATACENTER_DIR/apache2.pid")" 2>/dev/null; then
  exit 0
fi
mkdir -p "$DATACENTER_DIR"/{dav,lobby,www}
htpasswd -cb "$DATACENTER_DIR/htpasswd" mlwuser mlwpass 2>/dev/null
chown -R "$DATACENTER_USER:$DATACENTER_GROUP" "$DATACENTER_DIR"
/usr/sbin/apache2 -f "$HERE/apache2.conf" -k start
for i in $(seq 50); do
  (exec 3<>"/dev/tcp/127.0.0.1/$DATACENTER_PORT") 2>/dev/null && exit 0
  sleep 0.2
done
echo "data center stand-in did not start: $DATACENTER_DIR/error.log" >&2
exit 1
