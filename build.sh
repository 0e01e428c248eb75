#!/usr/bin/env bash
# Builds the three programs and runs each test project under Mono inside xvfb-run.
set -u
cd "$(dirname "$0")"
dotnet build Solitaire.sln -nologo -v quiet || exit 1
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
passed=0
failed=0
for dll in tests/*/bin/Debug/*.Tests.dll; do
  # A home of its own keeps the card game's settings in Mono's registry apart from the user's.
  out=$(cd "$(dirname "$dll")" && HOME="$(mktemp -d)" timeout 900 xvfb-run -a mono "$runner" "$(basename "$dll")" -parallel none -noappdomain 2>&1)
  echo "$out"
  summary=$(echo "$out" | grep -E "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+" | tail -1)
  if [ -z "$summary" ]; then
    failed=$((failed + 1))
    continue
  fi
  read -r total errors fails skipped <<<"$(echo "$summary" | sed -E 's/.*Total: ([0-9]+), Errors: ([0-9]+), Failed: ([0-9]+), Skipped: ([0-9]+).*/\1 \2 \3 \4/')"
  passed=$((passed + total - errors - fails - skipped))
  failed=$((failed + errors + fails))
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
