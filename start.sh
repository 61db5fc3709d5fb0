#!/bin/bash
# Builds Valtavia and starts it on a Media folder outside the checkout (MEDIA, by default
# /tmp/valtavia/Media), made from the sample library in stubs/library the first time, with the
# OMDb stand-in in stubs/omdb answering on this machine for the API key "localkey".
set -e
here="$(cd "$(dirname "$0")" && pwd)"
media="${MEDIA:-/tmp/valtavia/Media}"
port="${OMDB_PORT:-8765}"
if [ -z "$DISPLAY" ]; then exec xvfb-run -a "$0" "$@"; fi
dotnet build "$here/src/Valtavia.csproj" -nologo -v q
mkdir -p "$media"
cp -rn "$here/stubs/library/." "$media"
python3 "$here/stubs/omdb/omdb.py" localkey "$port" &
trap 'kill $!' EXIT
cd "$media"
MONO_IOMAP=all PATH="$here/stubs:$PATH" OMDB_URL="http://127.0.0.1:$port/" PING_HOST=127.0.0.1 \
    mono "$here/src/bin/Debug/net48/Valtavia.exe"
