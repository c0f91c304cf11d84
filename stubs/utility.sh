#!/bin/sh
# Stand-in for the device utilities that M2M Utility starts (RTU\RTU_Utility.exe,
# GTP541MRMV\RMV_Utility.exe and the others in clsDeviceInfo), not part of the program:
# the start command puts a copy at each of their paths. It prints the path it was started as
# and its arguments, and ends.
echo "utility stand-in started as: $0 $*"
