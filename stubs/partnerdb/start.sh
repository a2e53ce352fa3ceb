#!/bin/bash
# Starts the partner product's database stand-in (036 reads it over ODBC) unless it runs: the
# PostgreSQL cluster "mjsnc" on 127.0.0.1:$PARTNERDB_PORT (default 2638, the ASA engine's port)
# holding mjscommon.sql, Debian's psqlODBC registered with unixODBC under the driver name the
# code asks for, "Adaptive Server Anywhere 7.0", and the system DSN <host name><EnvKey> that 036
# derives (Environment.MachineName + EnvKey). It also makes the partner product's server folder
# $PARTNERDB_DIR (default /tmp/mjsnc-server): <EnvKey>/PRIDAZOServerInfo.ini (an ACELINK NAVI
# install), sample files for the standard databases (MJSDEFAULT.DB, DATA/MJSCOMMON.DB) and for
# each seeded row (DATA/<DBFolder>/...), and the empty special folders DATA/KSM, MOS, ETX. Run as root.
set -euo pipefail
HERE="$(cd "$(dirname "$0")" && pwd)"
PORT="${PARTNERDB_PORT:-2638}"
SERVER="${PARTNERDB_DIR:-/tmp/mjsnc-server}"
ENVKEY="${PARTNERDB_ENVKEY:-ENV1}"
VERSION="$(ls /usr/lib/postgresql | sort -V | tail -1)"
DRIVER="Adaptive Server Anywhere 7.0"

if ! pg_lsclusters -h | awk '{print $2}' | grep -qx mjsnc; then
  pg_createcluster "$VERSION" mjsnc -p "$PORT" --start-conf=manual >/dev/null
  echo "listen_addresses = '127.0.0.1'" >"/etc/postgresql/$VERSION/mjsnc/conf.d/listen.conf"
fi
pg_ctlcluster "$VERSION" mjsnc status >/dev/null 2>&1 || pg_ctlcluster "$VERSION" mjsnc start
runuser -u postgres -- psql -X -q -v ON_ERROR_STOP=1 -p "$PORT" -f - <"$HERE/mjscommon.sql" >/dev/null

odbcinst -q -d -n "$DRIVER" >/dev/null 2>&1 || odbcinst -i -d -r >/dev/null <<INI
[$DRIVER]
Description=PostgreSQL ODBC driver (Unicode), standing in for the ASA 7.0 driver
Driver=psqlodbcw.so
Setup=libodbcpsqlS.so
INI
DSN="$(hostname)$ENVKEY"
odbcinst -q -s -l -n "$DSN" >/dev/null 2>&1 || odbcinst -i -s -l -r >/dev/null <<INI
[$DSN]
Driver=$DRIVER
Description=partner product database (stand-in)
Servername=127.0.0.1
Port=$PORT
Database=mjscommon
INI

mkdir -p "$SERVER/$ENVKEY/DATA"/{KSM,MOS,ETX}
for FILE in MJSDEFAULT.DB DATA/MJSCOMMON.DB; do
  [ -f "$SERVER/$ENVKEY/$FILE" ] || echo "sample database file $FILE" >"$SERVER/$ENVKEY/$FILE"
done
printf '[SERVER]\r\nAceLinkType=2\r\nObjectType=0\r\n' >"$SERVER/$ENVKEY/PRIDAZOServerInfo.ini"
runuser -u postgres -- psql -X -At -F ' ' -p "$PORT" -d mjscommon -c \
  "SELECT m.DBFolder, m.DBFolder || 'DT' || to_char(s.DTCD, 'FM00000000') || to_char(s.DBCD, 'FM00000000') || '.DB'
   FROM SDT_DCTL s JOIN MENU_SYSINFO m ON m.SysCD = s.SysCD AND m.OptCD = s.OptCD" |
while read -r FOLDER FILE; do
  mkdir -p "$SERVER/$ENVKEY/DATA/$FOLDER"
  [ -f "$SERVER/$ENVKEY/DATA/$FOLDER/$FILE" ] || echo "sample database file $FILE" >"$SERVER/$ENVKEY/DATA/$FOLDER/$FILE"
done
