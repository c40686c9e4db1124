#!/usr/bin/env bash
# Runs a command against the Cosmos DB stand-in: installs it when needed, starts server.js on
# 127.0.0.1, exports the settings the tests and the example read, runs the command, stops the
# server and exits with the command's status.
set -u
here="$(cd "$(dirname "$0")" && pwd)"
port="${COSMOS_PORT:-8081}"
[ -d "$here/node_modules" ] || npm ci --prefix "$here" --no-audit --no-fund >&2 || exit 1
COSMOS_PORT="$port" node "$here/server.js" >&2 &
pid=$!
for _ in $(seq 1 100); do
  curl -sf "http://127.0.0.1:$port/msi/token" >/dev/null && break
  kill -0 "$pid" 2>/dev/null || { echo "cosmos stand-in did not start" >&2; exit 1; }
  sleep 0.2
done
export COSMOS_ENDPOINT="http://127.0.0.1:$port/"
export COSMOS_DATABASE="${COSMOS_DATABASE:-Zaldetor}"
export IDENTITY_ENDPOINT="http://127.0.0.1:$port/msi/token"
export IDENTITY_HEADER="stand-in"
export AZURE_COSMOS_USE_QUERY_PLAN_INTEROP_LINUX=true
export COSMOS_DISABLE_IMDS_ACCESS=true
"$@"
status=$?
kill "$pid" 2>/dev/null
wait "$pid" 2>/dev/null
exit $status
