#!/usr/bin/env bash
# Stand-in for the user's CalDAV/CardDAV server: starts Radicale (Debian package radicale, a real
# CalDAV/CardDAV server) on 127.0.0.1 for runs and tests of the DAV client (Galleto.Dav.Client).
# It serves one htpasswd user (plain encryption) and keeps its collections, config and users file
# in a storage folder outside the repo. Settings (environment):
#   RADICALE_PORT      port to listen on (default 5232)
#   RADICALE_USER      user name (default galleto)
#   RADICALE_PASSWORD  password (default galleto)
#   RADICALE_STORAGE   storage folder; when given it is kept and Radicale replaces this shell
#                      (the caller's process id is Radicale's); when empty a temporary folder is
#                      made and removed when the server stops.
# Server root: http://127.0.0.1:$RADICALE_PORT/  (the user's collections are under /$RADICALE_USER/)
set -euo pipefail

port="${RADICALE_PORT:-5232}"
user="${RADICALE_USER:-galleto}"
password="${RADICALE_PASSWORD:-galleto}"
storage="${RADICALE_STORAGE:-}"
temporary=0
if [ -z "$storage" ]; then
    storage="$(mktemp -d "${TMPDIR:-/tmp}/galleto-radicale.XXXXXX")"
    temporary=1
fi
mkdir -p "$storage"

printf '%s:%s\n' "$user" "$password" > "$storage/users"
cat > "$storage/config" <<CONF
[server]
hosts = 127.0.0.1:$port
[auth]
type = htpasswd
htpasswd_filename = $storage/users
htpasswd_encryption = plain
delay = 0
[rights]
type = owner_only
[storage]
filesystem_folder = $storage/collections
[web]
type = none
CONF

if command -v radicale > /dev/null; then
    server=(radicale)
else
    server=(/usr/bin/python3 -m radicale)
fi

echo "Radicale on http://127.0.0.1:$port/ user $user, storage $storage" >&2
if [ "$temporary" = 0 ]; then
    exec "${server[@]}" --config "$storage/config"
fi
"${server[@]}" --config "$storage/config" &
pid=$!
trap 'kill "$pid" 2> /dev/null; wait "$pid" 2> /dev/null; rm -rf "$storage"' EXIT
trap 'exit 0' TERM INT HUP
wait "$pid"
