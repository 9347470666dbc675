#!/bin/bash
# Starts the program: builds if needed, starts the stand-in ProcessFlow server in the background,
# then the stand-in SCE host with the plug-in (under Xvfb when there is no display). The server
# stops when the host closes. Arguments go to SceHost, e.g. --project <file>.
set -e
cd "$(dirname "$0")"
dotnet build Enterprise.sln -c Release -nologo -v q
out=bin/Release/net48
mono stubs/ProcessFlowServer/$out/ProcessFlowServer.exe &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for i in $(seq 1 50); do (echo > /dev/tcp/127.0.0.1/8731) 2>/dev/null && break; sleep 0.2; done
export MONO_IOMAP=all
if [ -n "$DISPLAY" ]; then
  mono stubs/SceHost/$out/SceHost.exe "$@"
else
  xvfb-run -a mono stubs/SceHost/$out/SceHost.exe "$@"
fi
