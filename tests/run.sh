#!/bin/sh
# Builds, then runs the tests in a network namespace of their own (nothing leaves the machine and
# this computer's IP comes out as 127.0.0.1), with the teacher database from db/start.sh and an X
# display from xvfb-run.
set -e
cd "$(dirname "$0")/.."
dotnet build tests/DalneTo.Tests.csproj
data=$(mktemp -d)
export MONO_IOMAP=all LC_ALL=C.UTF-8
exec unshare -n sh -c "ip link set lo up && db/start.sh $data/db >/dev/null || exit 1
    xvfb-run -a -s '-screen 0 800x600x24 -noreset' dotnet test tests/DalneTo.Tests.csproj --no-build --logger 'console;verbosity=normal'
    rc=\$?
    mariadb-admin --socket=$data/db/mariadb.sock shutdown
    rm -rf $data
    exit \$rc"
