#!/usr/bin/env bash
# Installs what WordSlide needs on this Debian machine to build its content and run under Xvfb.
# Safe to run again: it only installs what is missing.
set -euo pipefail

PACKAGES="xvfb libsdl2-2.0-0 libopenal-dev libfreeimage-dev ffmpeg fonts-dejavu-core"
missing=""
for p in $PACKAGES; do
    dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends $missing
fi

# MGCB 3.8.3 runs ffprobe and ffmpeg under these names when it builds sound.
for tool in ffmpeg ffprobe; do
    [ -e "/usr/local/bin/mgcb-$tool" ] || ln -s "/usr/bin/$tool" "/usr/local/bin/mgcb-$tool"
done

cd "$(dirname "$0")/.."
dotnet tool restore
