#!/usr/bin/env bash
# Builds FennoLin and starts it under Mono, with all it needs on this machine: Debian's packages,
# restic as backup/lorvarix, the stand-ins from stubs/ (the updater beside FennoLin.exe, the account
# server on localhost), the registry key that Windows always has, and Xvfb where no display is set.
# With --tests it builds the tests instead and runs them (they start their own account server).
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
state=${FENNOLIN_STATE:-$HOME/.fennolin}
port=8765

need=()
for pkg in mono-complete libgdiplus xvfb xauth restic curl; do
  dpkg -s "$pkg" >/dev/null 2>&1 || need+=("$pkg")
done
if [ ${#need[@]} -gt 0 ]; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends "${need[@]}"
fi

if [ "${1:-}" = --tests ]; then
  dotnet build "$root/tests/FennoLin.Tests.csproj" -c Release
  out="$root/tests/bin/Release/net48"
else
  dotnet build "$root/src/FennoLin.csproj" -c Release
  out="$root/src/bin/Release/net48"
fi
mkdir -p "$out/backup"
ln -sf "$(command -v restic)" "$out/backup/lorvarix"
cp "$root/stubs/DewAutoUpdate.sh" "$out/DewAutoUpdate.exe"
mkdir -p "$HOME/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/run"

if [ -z "${DISPLAY:-}" ]; then
  Xvfb :99 -screen 0 1440x900x24 >/dev/null 2>&1 &
  export DISPLAY=:99
  sleep 1
  echo "Xvfb on DISPLAY=:99"
fi

cd "$out"
if [ "${1:-}" = --tests ]; then
  exec mono xunit.console.exe FennoLin.Tests.dll -noappdomain -parallel none
fi

mkdir -p "$state"
[ -f "$state/accounts.json" ] || cp "$root/stubs/accounts.json" "$state/accounts.json"
if ! curl -s "http://localhost:$port/" >/dev/null; then
  python3 "$root/stubs/account_server.py" --port "$port" --accounts "$state/accounts.json" \
    --repos "$state/repos" >>"$state/account_server.log" 2>&1 &
  for _ in $(seq 50); do curl -s "http://localhost:$port/" >/dev/null && break; sleep 0.1; done
  echo "account server on localhost:$port, log in $state/account_server.log"
fi
exec mono FennoLin.exe "$@"
