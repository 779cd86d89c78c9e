#!/usr/bin/env bash
# Starts the installer as its users do, with the stand-ins from stubs/ (see README.md):
# the web stand-in on 127.0.0.1 at the port that the settings name, http_proxy pointing at it,
# and the Windows API stand-in reading the registry sample.
set -e
here=$(cd "$(dirname "$0")" && pwd)
dotnet build "$here/OnlineInstaller.sln" -v q -nologo >/dev/null
port=$(grep -o '127\.0\.0\.1:[0-9]*' "$here/src/Resources/settings.xml" | head -n 1 | cut -d: -f2)
run=${INSTALLER_RUN_DIR:-/tmp/online-installer}
mkdir -p "$run/www/files"
# The downloads that the settings link to: the stand-in installers.
for name in VideoConverterSetup ZipArchiverSetup YandexToolbarSetup; do
  cp "$here/stubs/SetupStandIn/bin/Debug/net48/SetupStandIn.exe" "$run/www/files/$name.exe"
done
mono "$here/stubs/WebStandIn/bin/Debug/net48/WebStandIn.exe" "$port" "${GEO_TABLE:-$here/stubs/geo.txt}" "$run/www" &
web=$!
trap 'kill $web' EXIT
sleep 1
cd "$run"
WINAPI_REGISTRY="$here/stubs/registry.txt" http_proxy="http://127.0.0.1:$port" MONO_IOMAP=all \
  mono "$here/src/bin/Debug/net48/OnlineInstaller.exe"
