#!/usr/bin/env bash
# Builds and starts the stand-in server (stubs/Server) on loopback, runs CMD with the environment
# that sends the library's HTTPS calls to it, stops the server and exits with CMD's status.
#   HTTPS_PROXY    the server's proxy port; it answers for every host the library calls
#   SSL_CERT_FILE  the authority the server signs its host certificates with
#   EMC_MONGO      the connection string of its MongoDB stand-in, for EMC_instanse.InitBox
# Usage: stubs/with-stubs.sh CMD [ARGS...]
set -u
here=$(cd "$(dirname "$0")" && pwd)
if ! out=$(dotnet build "$here/Server/Server.csproj" -nologo -o "$here/Server/bin/run" 2>&1); then
  echo "$out" >&2
  exit 1
fi
state=$(mktemp -d)
dotnet "$here/Server/bin/run/Server.dll" "$state" >"$state/server.log" 2>&1 &
pid=$!
for _ in $(seq 1 300); do
  [ -f "$state/ready" ] && break
  kill -0 "$pid" 2>/dev/null || break
  sleep 0.1
done
if [ ! -f "$state/ready" ]; then
  echo "with-stubs: the stand-in server did not start" >&2
  cat "$state/server.log" >&2
  kill "$pid" 2>/dev/null
  exit 1
fi
read -r proxy_port mongo_port <"$state/ready"
HTTPS_PROXY="http://127.0.0.1:$proxy_port" SSL_CERT_FILE="$state/ca.pem" \
  EMC_MONGO="mongodb://127.0.0.1:$mongo_port/EMC" "$@"
rc=$?
kill "$pid" 2>/dev/null
wait "$pid" 2>/dev/null
rm -rf "$state"
exit $rc
