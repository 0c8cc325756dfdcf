#!/usr/bin/env bash
# Stands in for the System.Threading.Tasks.Extensions package DLL in an output folder under Mono:
# Mono's mscorlib has its own ValueTask, and a second copy from the package breaks EF Core's async
# calls (type initializer of DbConnectionExtensions). The replacement has the package's name,
# version and public key and forwards the ValueTask types to mscorlib. Usage: build.sh OUTDIR
set -e
dll="$1/System.Threading.Tasks.Extensions.dll"
[ -f "$dll" ] && command -v mcs >/dev/null || exit 0
[ "$(stat -c %s "$dll")" -lt 10000 ] && exit 0   # already the forwarder
tmp=$(mktemp -d)
sn -q -e "$dll" "$tmp/key.pub" >/dev/null
mcs -nologo -target:library -delaysign+ -keyfile:"$tmp/key.pub" -out:"$tmp/fwd.dll" "$(dirname "$0")/Forwarder.cs"
cp "$tmp/fwd.dll" "$dll"
rm -rf "$tmp"
