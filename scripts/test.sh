#!/usr/bin/env bash
# On a clean checkout: installs what is missing, starts PostgreSQL and the stand-ins, builds and
# runs the tests.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
source "$root/scripts/services.sh"
dotnet test "$root/002_OxygenApi/tests/OxygenApi.Tests/OxygenApi.Tests.csproj"
