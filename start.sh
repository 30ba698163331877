#!/usr/bin/env bash
# Starts the program: the example host loads App.dll, opens the drawing given and reads commands from
# standard input. Needs a display: xvfb-run -a ./start.sh [drawing.dxf]
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
dotnet build "$here/App.sln" -nologo -v q -clp:ErrorsOnly >&2
exec mono "$here/example/Host/bin/Debug/net48/Host.exe" "$here/bin/Debug/net48/App.dll" "$@"
