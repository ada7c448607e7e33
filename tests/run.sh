#!/usr/bin/env bash
# Builds and runs the tests under Mono. The program keeps its data under $HOME/Brasato, so the
# tests get a fresh home of their own (packages still come from the usual NuGet folder). Without
# a DISPLAY it starts Xvfb on :99.
set -e
top=$(cd "$(dirname "$0")/.." && pwd)
export NUGET_PACKAGES="${NUGET_PACKAGES:-$HOME/.nuget/packages}" DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1
export HOME=/tmp/brasato-tests-home
rm -rf "$HOME" && mkdir -p "$HOME"
if [ -z "${DISPLAY:-}" ]; then
  Xvfb :99 -screen 0 1280x800x24 >/dev/null 2>&1 & xvfb=$!
  trap 'kill $xvfb 2>/dev/null || true' EXIT
  export DISPLAY=:99
  sleep 1
fi
MONO_IOMAP=all timeout 1800 dotnet test "$top/tests/Brasato.Tests" "$@"
