#!/bin/sh
# Builds, then runs the tests in a network namespace of their own (nothing leaves the machine and
# this computer's IP comes out as 127.0.0.1), with an X display from xvfb-run.
set -e
cd "$(dirname "$0")/.."
dotnet build tests/DalneTo.Tests.csproj
export MONO_IOMAP=all LC_ALL=C.UTF-8
exec unshare -n sh -c "ip link set lo up &&
    xvfb-run -a -s '-screen 0 800x600x24 -noreset' dotnet test tests/DalneTo.Tests.csproj --no-build --logger 'console;verbosity=normal'"
