#!/usr/bin/env bash
# Builds and starts Brasato under Mono, with its stand-ins (see README): the site stand-in on
# 127.0.0.1:8077, reached through http_proxy, the camera stand-in on 127.0.0.1:8078 (Config.ini
# points the camera's control port at it; the site passes its pages and its lenses' SD cards, the
# sample in stubs/camera/sd, on) and stubs/bin (cmd.exe, dxdiag, ...) on PATH.
# Without a DISPLAY it starts Xvfb on :99. Arguments go on to Brasato.exe.
set -e
top=$(cd "$(dirname "$0")" && pwd)
dotnet build "$top/src/Brasato.csproj" -nologo -v q
python3 "$top/stubs/site/site.py" --port 8077 --data "$top/stubs/site/data" --camera 127.0.0.1:8078 &
site=$!
python3 "$top/stubs/camera/link.py" --port 8078 --sd "$top/stubs/camera/sd" &
camera=$!
trap 'kill $site $camera ${xvfb:-} 2>/dev/null' EXIT
if [ -z "${DISPLAY:-}" ]; then
  Xvfb :99 -screen 0 1280x800x24 & xvfb=$!
  export DISPLAY=:99
fi
export http_proxy=http://127.0.0.1:8077 no_proxy=127.0.0.1,localhost
export PATH="$top/stubs/bin:$PATH" MONO_IOMAP=all
cd "$top/src/bin/Debug/net48"
grep -qs '^\[Camera\]' Config.ini || printf '[Camera]\r\n7979=127.0.0.1:8078\r\n7878=127.0.0.1:8078\r\n' >> Config.ini
mono Brasato.exe "$@"
