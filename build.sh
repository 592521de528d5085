#!/usr/bin/env bash
# Builds every part of Back end (BackEnd.slnx) and runs the xunit tests under Mono inside Xvfb.
# Its last line is "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build BackEnd.slnx -nologo -v q -clp:ErrorsOnly || exit 1
# The registry stand-in (stubs/advapi32) beside NOAH3DataCollector.exe and the tests, where Mono finds it.
for dir in 006_NOAH3DataCollector/bin/Debug/net48 tests/bin/Debug/net48; do
    cc -shared -fPIC -O2 -o "$dir/libadvapi32.so" stubs/advapi32/advapi32.c || exit 1
done
packages=$(dotnet nuget locals global-packages --list | sed 's/^[^:]*: *//')
mkdir -p TestResults
xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/bin/Debug/net48/Tests.dll -noshadow -parallel none -xml TestResults/results.xml "$@"
rc=$?
python3 - <<'PY' || exit 1
import xml.etree.ElementTree as ET
a = ET.parse("TestResults/results.xml").getroot().find("assembly")
print(f"{a.get('passed')} passed, {int(a.get('failed')) + int(a.get('errors', 0))} failed")
PY
exit $rc
