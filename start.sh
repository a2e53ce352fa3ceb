#!/bin/bash
# Starts the programs with what they need. Build first: dotnet build PRIDAZO.slnx
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all

# Install folder (what the installer would make) under $MJSSSS3_STATE, with the built programs and
# Preset/FCSetting.xml; Mono's registry HKLM\SOFTWARE\PRIDAZO\MJSSSS3 points at it.
STATE="${MJSSSS3_STATE:-/tmp/mjssss3}"
INSTALL="$STATE/install"
export MONO_REGISTRY_PATH="$STATE/registry"
REGKEY="$MONO_REGISTRY_PATH/LocalMachine/software/pridazo/mjssss3"
mkdir -p "$INSTALL"/{DataBase,Preset,Log,Temp,Cache,Manual} "$REGKEY"
find bin -maxdepth 1 -type f \( -name '*.exe' -o -name '*.dll' -o -name '*.config' -o -name '*.so' \) \
  ! -name 'xunit*' ! -name 'PRIDAZO.Tests*' ! -name 'TaskManagerClient.config' -exec cp {} "$INSTALL"/ \;
cp -n stubs/install/Preset/FCSetting.xml "$INSTALL/Preset/"
# The connection settings the installer leaves in place (kept once they exist): the registration site
# from the preset, and plain HTTP (the data-center stand-in has no TLS)
cp -n stubs/install/Preset/FCSetting.xml "$INSTALL/DataBase/"
cp -n stubs/install/DataBase/NetworkSetting.xml "$INSTALL/DataBase/"
[ -f "$REGKEY/values.xml" ] || cat > "$REGKEY/values.xml" <<XML
<values>
<value name="InstallPath" type="string">$INSTALL/</value>
<value name="Version" type="string">3.0.0</value>
</values>
XML

# The partner product (MLWPridazoEnvironmentClass.CheckEnvironment): its server folder with PRIDAZOServerInfo.ini (an ACELINK NAVI
# install), registered as its installer does (HKLM\SOFTWARE\PRIDAZO\MJSNC\MJSOFFE1); HKCU's Internet
# Settings key (MLWChildLibrary04Class and MLWDialogLibrary61Class read the proxy there).
PARTNERDB_DIR="$STATE/mjsnc-server"
mkdir -p "$PARTNERDB_DIR/ENV1"
printf '[SERVER]\r\nAceLinkType=2\r\nObjectType=0\r\n' >"$PARTNERDB_DIR/ENV1/PRIDAZOServerInfo.ini"
mkdir -p "$MONO_REGISTRY_PATH/LocalMachine/software/pridazo/mjsnc/mjsoffe1" \
  "$HOME/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/internet settings"
cat > "$MONO_REGISTRY_PATH/LocalMachine/software/pridazo/mjsnc/mjsoffe1/values.xml" <<XML
<values>
<value name="EnvKey" type="string">ENV1</value>
<value name="ServerPath" type="string">$PARTNERDB_DIR</value>
</values>
XML

mono bin/MSSSSleep.exe "${1:-2}"
bash stubs/datacenter/start.sh
# Services run from the install folder with their lock files there (the ServiceController stand-in finds them so)
for SERVICE in MSSSWebDavService MSSSTaskManagerService; do
  mono-service -l:"$INSTALL/$SERVICE.lock" -d:"$INSTALL" "$INSTALL/$SERVICE.exe"
done
# Task Scheduler stand-in: the loop that starts due tasks ($MSSS_TASK_DIR, default /var/tmp/MSSSTasks)
if ! { [ -f "$STATE/MSSSTaskRunner.pid" ] && kill -0 "$(cat "$STATE/MSSSTaskRunner.pid")" 2>/dev/null; }; then
  nohup bin/MSSSTaskRunner >>"$INSTALL/Log/MSSSTaskRunner.log" 2>&1 &
  echo $! > "$STATE/MSSSTaskRunner.pid"
fi

# The client window, from the install folder (it reads MLWSSSClient.exe.config there); under Xvfb without a display.
cd "$INSTALL"
if [ -n "${DISPLAY:-}" ]; then exec mono MLWSSSClient.exe; fi
exec xvfb-run -a -s "-screen 0 1280x1024x24" mono MLWSSSClient.exe
