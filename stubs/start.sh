#!/usr/bin/env bash
# Starts GalleTo (Galleto/galleto.exe) on Mono with the stand-ins of stubs/: Radicale as the
# CalDAV/CardDAV server, the licence server (always refuses), the update server, and the Outlook store
# stand-in registered in Mono's registry. Every address the program names points at 127.0.0.1.
# The run keeps its data in GALLETO_RUN_DIR (default ~/.galleto-run), the program's database, logs and
# licence file in its config folder (Mono's application data folder). Without an X display the
# program runs under xvfb-run.
set -euo pipefail
cd "$(dirname "$0")/.."
run="${GALLETO_RUN_DIR:-$HOME/.galleto-run}"
mkdir -p "$run"
export MONO_REGISTRY_PATH="${MONO_REGISTRY_PATH:-$run/registry}"
export GALLETO_OUTLOOK_STORE="${GALLETO_OUTLOOK_STORE:-$run/outlook}"
export XDG_CONFIG_HOME="$run/config"
export GALLETO_CAM_SECRET="${GALLETO_CAM_SECRET:-local-secret}"
export GALLETO_CAM_LOGIN="${GALLETO_CAM_LOGIN:-galleto}"
export GALLETO_CAM_HOST="http://127.0.0.1:${LICENCE_PORT:-8081}/"
export GALLETO_UPDATE_URL="http://127.0.0.1:${UPDATE_PORT:-8082}/updates/"
export GALLETO_CONNECTIVITY_URL="http://127.0.0.1:${UPDATE_PORT:-8082}/"

dotnet build Galleto/Galleto.csproj -nologo -v q
stubs/outlook/register.sh x64

pids=()
trap 'kill "${pids[@]}" 2> /dev/null || true' EXIT
RADICALE_STORAGE="$run/radicale" stubs/radicale/radicale.sh & pids+=($!)
python3 stubs/licence-server/licence_server.py --port "${LICENCE_PORT:-8081}" --secret "$GALLETO_CAM_SECRET" & pids+=($!)
python3 stubs/update-server/update_server.py --port "${UPDATE_PORT:-8082}" & pids+=($!)
sleep 2

exe=Galleto/bin/Debug/net48/galleto.exe
if [ -n "${DISPLAY:-}" ]; then
    mono "$exe"
else
    xvfb-run -a mono "$exe"
fi
