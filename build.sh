#!/usr/bin/env bash
# Builds every part that has a project file, then runs all tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
for project in */*.csproj examples/*/*.csproj; do
  if [ -f "$project" ]; then dotnet build "$project" -nologo -v q; fi
done
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
MONO_IOMAP=all xvfb-run -a mono "$runner" tests/bin/Release/net48/Tests.dll -noshadow -parallel none
