#!/usr/bin/env bash
# Builds every program, stand-in and test project, then runs every test under Mono.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all

# Native stand-ins (C, built with gcc).
for mk in stubs/*/Makefile; do
    [ -e "$mk" ] && make -s -C "$(dirname "$mk")"
done

# Programs, .NET stand-ins and test projects.
dotnet build 001_ConfigUpdateTool -c Release -v q -nologo
dotnet build 002_NXTether/NXTether.csproj -c Release -v q -nologo
tests=()
for p in tests/*/*.csproj; do
    [ -e "$p" ] || continue
    dotnet build "$p" -c Release -v q -nologo
    name=$(basename "$p" .csproj)
    tests+=("$(dirname "$p")/bin/Release/net48/$name.dll")
done

runner=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
mono "$runner" "${tests[@]}" -noshadow -xml TestResults.xml
python3 - <<'PY'
import xml.etree.ElementTree as ET
r = ET.parse("TestResults.xml").getroot()
p = sum(int(a.get("passed", 0)) for a in r.iter("assembly"))
f = sum(int(a.get("failed", 0)) for a in r.iter("assembly"))
s = sum(int(a.get("skipped", 0)) for a in r.iter("assembly"))
print(f"{p} passed, {f} failed, {s} skipped")
PY
