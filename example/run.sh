#!/usr/bin/env bash
# Starts the example: installs what is needed, starts the local MariaDB with the schema and the
# local directory, builds
# the example and runs it under Mono.
set -euo pipefail
cd "$(dirname "$0")/.."
bash ./install.sh
bash db/start-mariadb.sh
bash stubs/ldap/start-slapd.sh
dotnet build example -o example/bin/run
cd example/bin/run
MONO_IOMAP=all mono Example.exe
