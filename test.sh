#!/usr/bin/env bash
# Installs what the project needs (Debian packages; NuGet restores with the build), starts the
# local MariaDB with the schema in db/mysql, builds everything and runs the tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"
bash ./install.sh
bash db/start-mariadb.sh
bash stubs/ldap/start-slapd.sh
export MONO_IOMAP=all
dotnet test tests/Core.Tests
