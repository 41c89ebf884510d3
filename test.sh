#!/usr/bin/env bash
# Builds Program.sln and runs every test assembly in it under mono; ends with 'N passed, N failed'.
set -u
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Program.sln -nologo -v q -clp:ErrorsOnly || { echo "build failed"; echo "0 passed, 1 failed"; exit 1; }
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
passed=0; failed=0
for proj in $(grep -o 'tests[\\/][^"]*\.Tests\.csproj' Program.sln | tr '\\' '/'); do
  name=$(basename "$proj" .csproj)
  out=$(xvfb-run -a mono "$runner" "$(dirname "$proj")/bin/Debug/net48/$name.dll" -noshadow 2>&1)
  echo "$out"
  line=$(echo "$out" | grep -E 'Total: [0-9]+' | tail -1)
  total=$(echo "$line" | sed -E 's/.*Total: ([0-9]+).*/\1/'); fail=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
  errs=$(echo "$line" | sed -E 's/.*Errors: ([0-9]+).*/\1/'); skip=$(echo "$line" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
  if [ -z "$line" ]; then failed=$((failed + 1)); continue; fi
  passed=$((passed + total - fail - skip)); failed=$((failed + fail + errs))
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
