#!/usr/bin/env bash
# Starts the code site's stand-in on the sample feed, then the phone's shell with the site as its
# HTTP proxy; the shell reads touches from standard input. PORT picks the site's port (8765).
set -e
cd "$(dirname "$0")"
port=${PORT:-8765}
dotnet build stubs/CodeSite -nologo -v q >&2 && dotnet build stubs/PhoneHost -nologo -v q >&2
dotnet stubs/CodeSite/bin/Debug/net10.0/CodeSite.dll stubs/CodeSite/feed.xml "$port" >&2 &
trap "kill $!" EXIT
until (echo > "/dev/tcp/127.0.0.1/$port") 2>/dev/null; do sleep 0.2; done
HTTP_PROXY=http://127.0.0.1:$port dotnet stubs/PhoneHost/bin/Debug/net10.0/PhoneHost.dll
