#!/usr/bin/env bash
# Starts the API stand-in (stubs/DallaVikApi) on 127.0.0.1:${DALLAVIK_API_PORT:-5080}, then the app on the device
# stand-in (stubs/Device), which reads commands from standard input. Usage: ./start.sh [deep-link URI]
set -euo pipefail
cd "$(dirname "$0")"
port="${DALLAVIK_API_PORT:-5080}"
dotnet build stubs/DallaVikApi/DallaVikApi.csproj -v q -nologo >&2
dotnet build stubs/Device/Device.csproj -v q -nologo >&2
export DALLAVIK_DATA="${DALLAVIK_DATA:-$PWD/device-data}"
# The server keeps its members beside the device's data, so a member who quits and starts again is still known.
export DALLAVIK_API_DATA="${DALLAVIK_API_DATA:-$DALLAVIK_DATA/api-state}"
mkdir -p "$DALLAVIK_DATA"
dotnet stubs/DallaVikApi/bin/Debug/net10.0/DallaVikApi.dll --port "$port" >"${DALLAVIK_API_LOG:-$DALLAVIK_DATA/api.log}" 2>&1 &
api=$!; disown
trap 'kill $api 2>/dev/null' EXIT
for _ in $(seq 1 100); do
  (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break
  sleep 0.2
done
export DALLAVIK_API_ROOT="http://127.0.0.1:$port/"
dotnet stubs/Device/bin/Debug/net10.0/Device.dll "$@"
