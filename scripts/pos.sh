#!/usr/bin/env bash
# Starts MariaDB and the POS screen NAME (frmCheckInputList by default) on the current DISPLAY.
set -e
cd "$(dirname "$0")/.."
bash scripts/pos-db.sh
exe=src/POS/bin/Debug/POS.exe
[ -f "$exe" ] || dotnet build src/POS/POS.csproj -nologo -v q
LANG=zh_CN.UTF-8 exec mono "$exe" "${1:-frmCheckInputList}"
