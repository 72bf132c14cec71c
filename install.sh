#!/usr/bin/env bash
# Installs the Debian packages the build, the tests and the example need (as root), if missing.
set -euo pipefail
packages="mono-devel mariadb-server slapd ldap-utils"
missing=""
for p in $packages; do
  dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi
