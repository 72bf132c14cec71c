#!/usr/bin/env bash
# Starts the stand-in for Active Directory: Debian's OpenLDAP slapd on 127.0.0.1 (port
# CORE_LDAP_PORT, 3899) with a fresh data folder, the schema in ad.schema (the Active Directory
# attributes and classes JalvoTro.DAL.ActiveDirectory uses) and the entries in seed.ldif: the
# domain dc=mibera,dc=local and the OU ou=Mibera in it. The layer binds as the rootdn
# cn=admin,dc=mibera,dc=local (password admin-ldap-password). The server keeps running; stop it
# with: kill "$(cat /tmp/core-slapd-PORT.pid)".
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
port=${CORE_LDAP_PORT:-3899}

old=$(cat /tmp/core-slapd-$port.pid 2>/dev/null || true)
if [ -n "$old" ] && kill -0 "$old" 2>/dev/null; then
  kill "$old"
  while kill -0 "$old" 2>/dev/null; do sleep 0.2; done
fi

data=$(mktemp -d /tmp/core-slapd.XXXXXX)
mkdir "$data/db"
sed -e "s|@HERE@|$here|g" -e "s|@DATA@|$data|g" "$here/slapd.conf.in" > "$data/slapd.conf"
slapadd -q -f "$data/slapd.conf" -l "$here/seed.ldif"
slapd -f "$data/slapd.conf" -h "ldap://127.0.0.1:$port/"

for _ in $(seq 1 50); do
  [ -f "$data/slapd.pid" ] && ldapsearch -x -H "ldap://127.0.0.1:$port/" -b "dc=mibera,dc=local" -s base >/dev/null 2>&1 && break
  sleep 0.2
done
cp "$data/slapd.pid" /tmp/core-slapd-$port.pid
echo "slapd ready on 127.0.0.1:$port (data: $data)"
