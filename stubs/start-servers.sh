#!/usr/bin/env bash
# Builds and starts the local stand-in servers (stubs/servers: web services + licence server on http://127.0.0.1:5080,
# SMTP receiver on 127.0.0.1:2525, mails to $SMTP_STUB_DIR, default /tmp/smtp-stub) in the background, and waits
# (at most 60 s) until both answer. The process id is written to stubs/servers/bin/pid; its output to stubs/servers/bin/log.
set -u
cd "$(dirname "$0")/servers"
out=bin/app
if ! (exec 3<>/dev/tcp/127.0.0.1/5080) 2>/dev/null; then
  dotnet build Servers.csproj -nologo -clp:ErrorsOnly -v q -o "$out" \
    -p:ImportDirectoryBuildProps=false -p:ImportDirectoryBuildTargets=false >/dev/null || { echo "stub servers: build failed" >&2; exit 1; }
  nohup dotnet "$out/StubServers.dll" >bin/log 2>&1 &
  echo $! >bin/pid
fi
web_ok() { exec 3<>/dev/tcp/127.0.0.1/5080 && printf 'GET /ip HTTP/1.0\r\n\r\n' >&3 && read -r l <&3 && [[ $l == *" 200"* ]]; }
for _ in $(seq 60); do
  if (web_ok) 2>/dev/null && (exec 3<>/dev/tcp/127.0.0.1/2525) 2>/dev/null; then
    echo "stub servers: web http://127.0.0.1:5080, smtp 127.0.0.1:2525"; exit 0
  fi
  sleep 1
done
echo "stub servers: no answer after 60 s (see stubs/servers/bin/log)" >&2; exit 1
