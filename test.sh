#!/usr/bin/env bash
# Builds every part and runs the tests under mono (windows under Xvfb when there is no display).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Multimarker.sln -nologo -clp:ErrorsOnly
export MONO_IOMAP=all
run=()
if [ -z "${DISPLAY:-}" ]; then run=(xvfb-run -a); fi
"${run[@]}" mono bin/xunit.console.exe bin/Multimarker.Tests.dll -noappdomain -parallel none "$@"
