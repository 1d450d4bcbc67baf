#!/usr/bin/env bash
# Starts the backend stand-in on 127.0.0.1:5080, then the app's console start against it.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build stubs/ApiServer -v q -nologo </dev/null >/dev/null
dotnet run --no-build --project stubs/ApiServer -- --urls http://127.0.0.1:5080 </dev/null >/tmp/dratador-api.log 2>&1 &
API=$!
trap 'kill $API' EXIT
for i in $(seq 100); do (echo > /dev/tcp/127.0.0.1/5080) 2>/dev/null && break; sleep 0.2; done
dotnet run --project host -- --api http://127.0.0.1:5080 --data "${PHONE_DATA:-phone-data}"
