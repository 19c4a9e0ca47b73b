#!/usr/bin/env bash
cd "$(dirname "$0")/.." || exit 1
dotnet build src || exit 1
export MONO_REGISTRY_PATH=$(mktemp -d)
exe=src/bin/Debug/net48/RegisterDotNetDll.exe
passed=0 failed=0
codebase() { grep -rqs CodeBase "$MONO_REGISTRY_PATH"; }
check() {
  if mono $exe "${@:3}" | grep -q "$1" && eval "$2"; then passed=$((passed + 1)); else echo "FAIL: $1"; failed=$((failed + 1)); fi
}
check "Sucessfully Registered" codebase $exe
check "Sucessfully Unrgistered" "! codebase" $exe -u
check "path was incorrect" true missing.dll
echo "$passed passed, $failed failed"
[ $failed = 0 ]
