#!/bin/bash
# Builds the program, then runs it as a user does on vrpath files made here; stops at the first mismatch.
set -e
cd "$(dirname "$0")/.."
dotnet build src/DesktopManager
d=$(mktemp -d)
mkdir "$d/x"
f="$d/x\\openvr\\openvrpaths.vrpath"
bin="$PWD/src/DesktopManager/bin/Debug/net10.0"
udcap="$bin/udcap\\\\"
n=0
run() { XDG_DATA_HOME="$d/x" dotnet "$bin/DesktopManager.dll"; }
fail() { echo "FAIL $1: $(cat "$f")"; echo "$n passed, 1 failed"; exit 1; }

# a. the udcap folder goes first, other udcap folders go, the other driver stays; a second run writes nothing
echo '{"external_drivers":["/old/udcap\\","/older/udcap","/opt/other"]}' > "$f"
run
[ "$(cat "$f")" = "$(printf '{\n  "external_drivers": [\n    "%s",\n    "/opt/other"\n  ]\n}' "$udcap")" ] || fail a
cp "$f" "$d/a"
run
cmp "$f" "$d/a" || fail a-again
n=$((n + 1))

# b. external_drivers is created, the other key stays
echo '{"version":1}' > "$f"
run
[ "$(cat "$f")" = "$(printf '{\n  "version": 1,\n  "external_drivers": [\n    "%s"\n  ]\n}' "$udcap")" ] || fail b
n=$((n + 1))

# c. no vrpath file: none is made
rm "$f"
run
[ ! -e "$f" ] || fail c
n=$((n + 1))
echo "$n passed, 0 failed"
