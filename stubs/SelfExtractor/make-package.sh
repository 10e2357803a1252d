#!/usr/bin/env bash
# STAND-IN FOR: the maker's build of its self-extracting update packages. Makes a package from a
# folder: the SelfExtractor exe + the folder's contents as a zip (see Program.cs for the layout).
# Started (by the installer, or `mono out.exe`), the package unpacks into a folder HRAPI beside itself.
#
# Usage: make-package.sh <folder> <output.exe>
#   e.g. make-package.sh ./publish "$HOME/.hrapi-stubs/packages/19004/2.0.0.0.exe"
# The update server (stubs/UpdateServer/update_server.py) offers DIR/<appNumber>/<version>.exe:
# 19004 = the API (the folder should hold CalneniaHR.API.dll/.exe of that file version),
# 19005 = the installer. Builds the extractor with `dotnet build` if its output is missing.
# Needs: dotnet (build), mono (run).
set -euo pipefail

if [ $# -ne 2 ]; then
    echo "usage: $0 <folder> <output.exe>" >&2
    exit 2
fi
here="$(cd "$(dirname "$0")" && pwd)"
extractor="$here/bin/Debug/net48/SelfExtractor.exe"
if [ ! -f "$extractor" ]; then
    dotnet build "$here/SelfExtractor.csproj" -c Debug -nologo -v q >&2
fi
mkdir -p "$(dirname "$2")"
mono "$extractor" --pack "$1" "$2"
