#!/usr/bin/env bash
# The test command: installs what is missing, builds, starts the databases and the web site, runs every test.
set -e
cd "$(dirname "$0")/.."
bash scripts/install.sh
dotnet build Check.slnx -nologo -v q
bash scripts/web.sh --background
bash scripts/pos-db.sh
export LANG=zh_CN.UTF-8
xvfb-run -a dotnet test Check.slnx --no-build -nologo
