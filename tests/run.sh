#!/usr/bin/env bash
cd "$(dirname "$0")/.." || exit 1
dotnet build src || exit 1
export MONO_REGISTRY_PATH=$(mktemp -d)
exe=src/bin/Debug/net48/RegisterDotNetDll.exe
failed=0
codebase() { grep -rqs CodeBase "$MONO_REGISTRY_PATH"; }
check() {
  mono $exe "${@:3}" | grep -q "$1" && eval "$2" || { echo "FAIL: $1"; failed=1; }
}
check "Sucessfully Registered" codebase $exe
check "Sucessfully Unrgistered" "! codebase" $exe -u
check "not Registered" true README.md
check "not Unregistered" true README.md -u
check "path was incorrect" true missing.dll
[ $failed = 0 ] && echo passed
