#!/usr/bin/env bash
# Builds Program and serves it on 127.0.0.1:$PORT (default 8080): Apache with mod_mono in front of
# a mod-mono-server4 backend on the next port. Stopping this script stops both.
set -eu
cd "$(dirname "$0")"
export PORT=${PORT:-8080}
export BACKEND_PORT=$((PORT + 1))
export RUN_DIR=$(mktemp -d)
chmod 755 "$RUN_DIR"
dotnet build src/Program.csproj -nologo -v q
mod-mono-server4 --address 127.0.0.1 --port "$BACKEND_PORT" --applications "/:$PWD/src" --nonstop &
backend=$!
trap 'kill $backend ${apache:-} 2>/dev/null; wait; rm -rf "$RUN_DIR"' EXIT
trap 'exit 0' INT TERM
# Apache signals its whole process group when it stops, so it gets a group of its own.
setsid apache2 -f "$PWD/apache.conf" -DFOREGROUND &
apache=$!
wait $apache
