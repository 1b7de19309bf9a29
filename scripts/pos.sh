#!/usr/bin/env bash
# Starts MariaDB and the POS screen NAME (frmCheckInputList by default) on the current DISPLAY; builds the POS first
# (incremental: only what changed).
set -e
cd "$(dirname "$0")/.."
bash scripts/pos-db.sh
dotnet build src/POS/POS.csproj -nologo -v q >/dev/null
LANG=zh_CN.UTF-8 exec mono src/POS/bin/Debug/POS.exe "${1:-frmCheckInputList}"
