#!/bin/bash
# Starts the flash programmer against the instrument stand-in: a socat pty pair in the program's
# output folder, the program on COM5, stubs/FlashLoader on DEV5 writing the image it receives to
# flashed.bin there. Usage: start.sh [ApplicationMode]   (Update when left out)
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
gcc -shared -fPIC -o "$root/stubs/modemlines/libmodemlines.so" "$root/stubs/modemlines/modemlines.c" -ldl
dotnet build -v q -nologo "$root/FendaZo.AlphaFlashProgrammer" >/dev/null
dotnet build -v q -nologo "$root/stubs/FlashLoader" >/dev/null
cd "$root/FendaZo.AlphaFlashProgrammer/bin/Debug/net48"
socat pty,raw,echo=0,link=COM5 pty,raw,echo=0,link=DEV5 &
socat_pid=$!
sleep 0.5
dotnet "$root/stubs/FlashLoader/bin/Debug/net10.0/FlashLoader.dll" DEV5 flashed.bin &
loader_pid=$!
trap 'kill $loader_pid $socat_pid' EXIT
MONO_IOMAP=all LD_PRELOAD="$root/stubs/modemlines/libmodemlines.so" mono FendaZo.AlphaFlashProgrammer.exe COM5 "$@"
