#!/usr/bin/env bash
# STAND-IN FOR: starting the installer on a Windows server. Starts HR.API.Installer.exe under Mono
# with the stand-ins it needs from stubs/ (one command):
#   1. dotnet build HRAPIInstaller.sln (skip with HRAPI_BUILD=0)
#   2. host/windows-host.sh         .NET 8 registry keys (HRAPI_DOTNET8=0 removes them instead)
#   3. UpdateServer/make-cert.sh    self-signed certificate for 127.0.0.1, trusted by Mono
#   4. UpdateServer/update_server.py in the background on 127.0.0.1, log in
#      $HRAPI_STUBS_HOME/update-server.log (stopped when the installer exits)
#   5. SqlServer/SqlServer.exe (the SQL Server stand-in) in the background on 127.0.0.1, handing on to
#      the PostgreSQL at $HRAPI_PG_HOST:$HRAPI_PG_PORT, log in $HRAPI_STUBS_HOME/sql-server.log
#      (stopped when the installer exits); the Server to type is 127.0.0.1,$HRAPI_SQLSERVER_PORT
#   6. mono HR.API.Installer.exe from its output folder, under `xvfb-run -a` when $DISPLAY is empty
# Arguments are passed on to the installer.
#
# Overridable from the environment (defaults shown):
#   HRAPI_STUBS_HOME=$HOME/.hrapi-stubs
#   HRAPI_UPDATE_PORT=8443
#   HRAPI_SQLSERVER_PORT=1433  HRAPI_PG_HOST=127.0.0.1  HRAPI_PG_PORT=5432
#   HRAPI_PACKAGES=$HRAPI_STUBS_HOME/packages         (DIR/<appNumber>/<version>.exe; created if missing)
#   HRAPI_CERT_DIR=$HRAPI_STUBS_HOME/cert
#   HRAPI_INSTALLER_DIR=<repo>/HRAPIInstaller/bin/Debug/net48
#   HRAPI_BUILD=1  HRAPI_DOTNET8=1  DOTNET8_VERSION=8.0.11
#   IIS_APPHOST_CONFIG=$HRAPI_STUBS_HOME/applicationHost.config   (kept if set)
#   HRAPI_UPDATE_ENDPOINT=https://127.0.0.1:$HRAPI_UPDATE_PORT/    (kept if set)
#   MONO_IOMAP=all
# Needs: dotnet, mono, PostgreSQL running, python3, openssl, cert-sync, xvfb-run (when there is no display).
set -euo pipefail

stubs="$(cd "$(dirname "$0")" && pwd)"
root="$(dirname "$stubs")"

HRAPI_STUBS_HOME="${HRAPI_STUBS_HOME:-$HOME/.hrapi-stubs}"
HRAPI_UPDATE_PORT="${HRAPI_UPDATE_PORT:-8443}"
HRAPI_SQLSERVER_PORT="${HRAPI_SQLSERVER_PORT:-1433}"
HRAPI_PG_HOST="${HRAPI_PG_HOST:-127.0.0.1}"
HRAPI_PG_PORT="${HRAPI_PG_PORT:-5432}"
HRAPI_PACKAGES="${HRAPI_PACKAGES:-$HRAPI_STUBS_HOME/packages}"
HRAPI_CERT_DIR="${HRAPI_CERT_DIR:-$HRAPI_STUBS_HOME/cert}"
HRAPI_INSTALLER_DIR="${HRAPI_INSTALLER_DIR:-$root/HRAPIInstaller/bin/Debug/net48}"
HRAPI_BUILD="${HRAPI_BUILD:-1}"
HRAPI_DOTNET8="${HRAPI_DOTNET8:-1}"
export IIS_APPHOST_CONFIG="${IIS_APPHOST_CONFIG:-$HRAPI_STUBS_HOME/applicationHost.config}"
export HRAPI_UPDATE_ENDPOINT="${HRAPI_UPDATE_ENDPOINT:-https://127.0.0.1:$HRAPI_UPDATE_PORT/}"
export MONO_IOMAP="${MONO_IOMAP:-all}"

if [ "$HRAPI_BUILD" = 1 ]; then
    dotnet build "$root/HRAPIInstaller.sln" -nologo -v q
fi

if [ "$HRAPI_DOTNET8" = 1 ]; then
    "$stubs/host/windows-host.sh"
else
    "$stubs/host/windows-host.sh" --remove
fi

"$stubs/UpdateServer/make-cert.sh" "$HRAPI_CERT_DIR"

mkdir -p "$HRAPI_PACKAGES" "$HRAPI_STUBS_HOME" "$(dirname "$IIS_APPHOST_CONFIG")"
servers=()
trap 'kill "${servers[@]}" 2>/dev/null || true; wait 2>/dev/null || true' EXIT
# Starts a stand-in server in the background; it prints its "... server on" line once it listens.
start_server() { # $1 = log file, then the command
    local log=$1; shift
    : > "$log"
    "$@" > "$log" 2>&1 &
    servers+=($!)
    for _ in $(seq 100); do
        grep -q "server on" "$log" && break
        kill -0 "$!" 2>/dev/null || { cat "$log" >&2; echo "$* did not start" >&2; exit 1; }
        sleep 0.1
    done
    grep -q "server on" "$log" || { echo "$* did not start in time" >&2; exit 1; }
    echo "$(head -1 "$log") (log $log)"
}
start_server "$HRAPI_STUBS_HOME/update-server.log" python3 "$stubs/UpdateServer/update_server.py" --port "$HRAPI_UPDATE_PORT" \
    --packages "$HRAPI_PACKAGES" --cert "$HRAPI_CERT_DIR/cert.pem" --key "$HRAPI_CERT_DIR/key.pem"
start_server "$HRAPI_STUBS_HOME/sql-server.log" mono "$stubs/SqlServer/bin/Debug/net48/SqlServer.exe" --port "$HRAPI_SQLSERVER_PORT" \
    --pg-host "$HRAPI_PG_HOST" --pg-port "$HRAPI_PG_PORT"
echo "SQL Server products: type Server 127.0.0.1,$HRAPI_SQLSERVER_PORT"

echo "IIS_APPHOST_CONFIG=$IIS_APPHOST_CONFIG"
echo "HRAPI_UPDATE_ENDPOINT=$HRAPI_UPDATE_ENDPOINT"
cd "$HRAPI_INSTALLER_DIR"
status=0
if [ -n "${DISPLAY:-}" ]; then
    mono HR.API.Installer.exe "$@" || status=$?
else
    xvfb-run -a mono HR.API.Installer.exe "$@" || status=$?
fi
exit "$status"
