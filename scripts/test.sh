#!/bin/sh
# Prepares the machine and the databases, then builds the program and runs the tests.
set -e
cd "$(dirname "$0")/.."
scripts/setup.sh
xvfb-run -a dotnet test tests/B2I.Tests.csproj
