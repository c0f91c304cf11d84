#!/bin/bash
# Start command for trying M2M Utility with the stand-ins, not part of the program:
#   bash stubs/start.sh FIRMWARE_OR_ID [BAUD]
# Builds the program and the pty shim, starts stubs/device.py with the firmware text or Modbus id
# and baud rate given on /dev/ttyUSB0 (making it needs root), puts a copy of stubs/utility.sh at
# every path the program starts, runs the program from its build folder and ends the device when
# the program closes.
set -e
cd "$(dirname "$0")/.."
dotnet build src -nologo -v q
gcc -shared -fPIC -o stubs/ptyshim.so stubs/ptyshim.c -ldl
out=src/bin/Debug/net48
grep -o '"[A-Za-z0-9]*\\\\[^"]*\.exe"' src/clsDeviceInfo.cs | tr -d '"' | sed 's/\\\\/\//' | sort -u |
while read -r path; do
    mkdir -p "$out/$(dirname "$path")"
    cp stubs/utility.sh "$out/$path"
done
python3 stubs/device.py "$@" &
device=$!
trap 'kill $device 2>/dev/null' EXIT
sleep 1
cd "$out"
LD_PRELOAD="$OLDPWD/stubs/ptyshim.so" mono M2M_Utility.exe
