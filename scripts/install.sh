#!/usr/bin/env bash
# Installs the Debian packages the project needs, when any is missing.
set -e
pkgs="mono-complete mono-fastcgi-server4 libmono-microsoft-web-infrastructure1.0-cil nginx-light postgresql mariadb-server xvfb xauth curl"
missing=""
for p in $pkgs; do dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"; done
if [ -n "$missing" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
fi
