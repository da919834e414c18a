#!/usr/bin/env bash
# The start: builds, starts the DallaVik API stand-in (unless one already listens on its port) and then the app on
# the device stand-in. Device commands are read from standard input; arguments go to the device (a deep-link URI).
set -e
cd "$(dirname "$0")"
dotnet build stubs/DallaVikApi/DallaVikApi.csproj -nologo -v q >&2
dotnet build stubs/Device/Device.csproj -nologo -v q >&2
PORT=5080  # config.json points the app at this port
if ! (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null; then
  dotnet stubs/DallaVikApi/bin/Debug/net10.0/DallaVikApi.dll --port "$PORT" > "${TMPDIR:-/tmp}/dallavik-api.log" 2>&1 &
  API_PID=$!
  trap 'kill $API_PID 2>/dev/null' EXIT
  for _ in $(seq 1 100); do (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null && break; sleep 0.2; done
fi
dotnet stubs/Device/bin/Debug/net10.0/Device.dll "$@"
