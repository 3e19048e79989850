#!/bin/bash
# Runs the libraries' example against the WMI stand-in (a copy of devices.txt, whose path it
# prints: add or remove lines there to see DeviceInserted/DeviceRemoved) and a socat echo device
# as the instrument on COM5.
set -e
cd "$(dirname "$0")"
table=$(mktemp --suffix=.txt)
cp devices.txt "$table"
export FENDAZO_WMI_DEVICES=$table
echo "Device table: $table"
socat pty,raw,echo=0,link=COM5 exec:cat &
socat_pid=$!
trap 'kill $socat_pid; rm -f "$table"' EXIT
dotnet build -v q -nologo FendaZo.Example >/dev/null
dotnet run --no-build --project FendaZo.Example
