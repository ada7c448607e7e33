#!/usr/bin/env bash
# Builds and starts Brasato under Mono, with its stand-ins (see README): the site stand-in on
# 127.0.0.1:8077, reached through http_proxy, and stubs/bin (cmd.exe, dxdiag, ...) on PATH.
# Without a DISPLAY it starts Xvfb on :99. Arguments go on to Brasato.exe.
set -e
top=$(cd "$(dirname "$0")" && pwd)
dotnet build "$top/src/Brasato.csproj" -nologo -v q
python3 "$top/stubs/site/site.py" --port 8077 --data "$top/stubs/site/data" &
site=$!
trap 'kill $site ${xvfb:-} 2>/dev/null' EXIT
if [ -z "${DISPLAY:-}" ]; then
  Xvfb :99 -screen 0 1280x800x24 & xvfb=$!
  export DISPLAY=:99
fi
export http_proxy=http://127.0.0.1:8077 no_proxy=127.0.0.1,localhost
export PATH="$top/stubs/bin:$PATH" MONO_IOMAP=all
cd "$top/src/bin/Debug/net48"
mono Brasato.exe "$@"
