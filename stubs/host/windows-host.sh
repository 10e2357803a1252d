#!/usr/bin/env bash
# STAND-IN FOR: the Windows host state that the installer reads from the registry, here the
# .NET 8 shared-framework entries that a .NET 8 Hosting Bundle / runtime install leaves in
#   HKLM\SOFTWARE\dotnet\Setup\InstalledVersions\x64\sharedfx\Microsoft.NETCore.App
#   HKLM\SOFTWARE\dotnet\Setup\InstalledVersions\x64\sharedfx\Microsoft.AspNetCore.App
# each holding one DWORD value named by the installed version (e.g. "8.0.11" = 1).
#
# How Mono keeps Registry.LocalMachine on Linux (found by writing a key from C# and reading the files):
#   - store root: $MONO_REGISTRY_PATH if set, else /etc/mono/registry (writable by root only);
#     LocalMachine is the folder <root>/LocalMachine.
#   - every key is a folder; Mono LOWER-CASES key names on disk and lower-cases the names it looks
#     up, so a folder with capitals is never found (value names keep their case).
#   - a key's values are in <key folder>/values.xml, e.g.
#       <values>
#       <value name="8.0.11"
#       type="int">1</value>
#       </values>
#     type="int" is a DWORD (RegistryValueKind.DWord), type="string" a REG_SZ.
#
# Usage: windows-host.sh [--version 8.0.11] [--remove]
#   --version V   version written for both frameworks (default $DOTNET8_VERSION or 8.0.11)
#   --remove      delete both keys (a host without .NET 8)
set -euo pipefail

version="${DOTNET8_VERSION:-8.0.11}"
remove=0
while [ $# -gt 0 ]; do
    case "$1" in
        --version) version="$2"; shift 2 ;;
        --remove) remove=1; shift ;;
        -h|--help) sed -n '2,22p' "$0"; exit 0 ;;
        *) echo "unknown argument: $1" >&2; exit 2 ;;
    esac
done

store="${MONO_REGISTRY_PATH:-/etc/mono/registry}"
sharedfx="$store/LocalMachine/software/dotnet/setup/installedversions/x64/sharedfx"

for fx in microsoft.netcore.app microsoft.aspnetcore.app; do
    key="$sharedfx/$fx"
    if [ "$remove" = 1 ]; then
        rm -rf "$key"
        echo "removed  HKLM\\SOFTWARE\\dotnet\\Setup\\InstalledVersions\\x64\\sharedfx\\$fx"
    else
        mkdir -p "$key"
        printf '<values>\n<value name="%s"\ntype="int">1</value>\n</values>\n' "$version" > "$key/values.xml"
        echo "written  HKLM\\SOFTWARE\\dotnet\\Setup\\InstalledVersions\\x64\\sharedfx\\$fx  \"$version\"=1 ($key)"
    fi
done
