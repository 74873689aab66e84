#!/usr/bin/env bash
# Installs what is missing, starts PostgreSQL and the stand-ins, then the program on
# http://127.0.0.1:5000.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
source "$root/scripts/services.sh"
cd "$root/002_OxygenApi/src"
exec dotnet run --urls http://127.0.0.1:5000
