#!/usr/bin/env bash
# Starts WordSlide. With no DISPLAY it starts Xvfb with a portrait 480x800 phone-sized screen;
# with no sound card it uses OpenAL Soft's null output.
set -e
cd "$(dirname "$0")"
dotnet build -v q -nologo WordSlide.csproj >/dev/null
if [ -z "$DISPLAY" ]; then
    export DISPLAY=:${WORDSLIDE_DISPLAY_NUMBER:-77}
    Xvfb "$DISPLAY" -screen 0 480x800x24 >/dev/null 2>&1 &
    trap 'kill $!' EXIT
    sleep 1
    kill -0 $! 2>/dev/null || { echo "Xvfb could not start on $DISPLAY (still in use?)" >&2; exit 1; }
fi
[ -e /dev/snd ] || export ALSOFT_DRIVERS=null
dotnet bin/Debug/net10.0/WordSlide.dll
