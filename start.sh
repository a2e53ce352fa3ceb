#!/bin/bash
# Starts the programs with what they need. Build first: dotnet build PRIDAZO.slnx
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
mono bin/MSSSSleep.exe "${1:-2}"
bash stubs/datacenter/start.sh
mono-service -l:/tmp/MSSSWebDavService.lock -d:"$PWD/bin" bin/MSSSWebDavService.exe
