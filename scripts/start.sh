#!/bin/sh
# Prepares the machine and the database, builds the program and starts it signed in as the user
# given as the first argument (admin when none). Under xvfb-run when there is no display.
set -e
cd "$(dirname "$0")/.."
scripts/setup.sh
dotnet build B2I.csproj
if [ -n "$DISPLAY" ]; then
    mono bin/Debug/net48/B2I.exe "$@"
else
    xvfb-run -a mono bin/Debug/net48/B2I.exe "$@"
fi
