#!/usr/bin/env bash
# Starts a program of bin/ under mono: ./start.sh <program>.exe <団体id>/<server>[,port][/…] [args…]
# The SQL Server stand-in (bin/SqlServer.exe, database data/multimarker.db) is started first
# when nothing answers on the server's port of this machine.
set -euo pipefail
cd "$(dirname "$0")"
[ $# -ge 1 ] || { echo "usage: ./start.sh <program>.exe <団体id>/<server> [args…]" >&2; exit 2; }
[ -f "bin/$1" ] || dotnet build Multimarker.sln -nologo -clp:ErrorsOnly
export MONO_IOMAP=all
server=$(cut -d/ -f2 <<<"${2:-}/")
host=${server%%,*}
port=1433
[[ "$server" == *,* ]] && port=${server#*,}
if [[ "$host" == 127.0.0.1 || "$host" == localhost || "$host" == "(local)" ]] && ! (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; then
  mkdir -p data
  nohup mono bin/SqlServer.exe --port "$port" --db data/multimarker.db >data/SqlServer.log 2>&1 &
  for _ in $(seq 50); do (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break; sleep 0.2; done
fi
# the parts are Japanese Windows programs: Japanese-era dates in their files (R01/05/01) parse only under ja-JP
run=(env LANG=ja_JP.UTF-8 LC_CTYPE=C.UTF-8)
if [ -z "${DISPLAY:-}" ]; then run+=(xvfb-run -a); fi
exec "${run[@]}" mono "bin/$1" "${@:2}"
