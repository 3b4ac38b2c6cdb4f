#!/usr/bin/env bash
# Builds the program, copies the sample central share into a fresh working folder outside the
# tree, points the registry value AMCentralPath at it and starts the program with mono.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
dotnet build "$here/src/EnvironmentManager.csproj" -nologo -v q
dotnet build "$here/stubs/console/console.csproj" -nologo -v q
work=$(mktemp -d "${TMPDIR:-/tmp}/environment-manager.XXXXXX")
cp -r "$here/stubs/share" "$work/share"
for bin in "$work"/share/*/bin; do
    cp "$here/stubs/console/bin/Debug/net48/Automation Machine.exe" "$bin/"
done
key="$work/registry/LocalMachine/software/automation machine"
mkdir -p "$key"
printf '<values>\n<value name="AMCentralPath"\ntype="string">%s</value>\n</values>\n' "$work/share" > "$key/values.xml"
echo "Central share: $work/share"
export MONO_REGISTRY_PATH="$work/registry" MONO_IOMAP=all PATH="$here/stubs/bin:$PATH"
exec mono "$here/src/bin/Debug/net48/EnvironmentManager.exe"
