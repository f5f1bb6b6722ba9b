#!/usr/bin/env bash
# Builds the solution, starts the sample web app, runs the tests against it, and stops it.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
dotnet build "$root/GalsaDex.EasyMVC.slnx" -nologo
trap 'bash "$root/scripts/stop.sh"' EXIT
bash "$root/scripts/start.sh"
dotnet test "$root/GalsaDex.EasyMVC.slnx" --no-build -nologo
