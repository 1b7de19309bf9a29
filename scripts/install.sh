#!/usr/bin/env bash
# Installs the Debian packages the project needs, when any is missing (fonts-wqy-microhei gives the POS screens their Chinese glyphs), and the zh_CN.UTF-8 locale the POS runs in.
set -e
pkgs="mono-complete mono-fastcgi-server4 libmono-microsoft-web-infrastructure1.0-cil nginx-light postgresql mariadb-server xvfb xauth curl locales fonts-wqy-microhei"
missing=""
for p in $pkgs; do dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"; done
if [ -n "$missing" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
fi
locale -a | grep -qix zh_CN.utf8 || localedef -i zh_CN -f UTF-8 zh_CN.UTF-8
