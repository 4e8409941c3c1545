#!/bin/sh
# Stand-in for the main program's installation: builds picdb.dll and pixin.exe into <folder>,
# writes the registry values the modules read (Mono's file registry: HKCU
# Software\VB and VBA Program Settings\PictureDB\picdb, HKLM SOFTWARE\mivenia) and creates the
# archive <folder>/archiv with one login (see picdb/setup.c).
#   stubs/install.sh <folder> <user> <password> [right ...]
set -e
[ $# -ge 3 ] || { echo "usage: $0 <folder> <user> <password> [right ...]" >&2; exit 2; }
mkdir -p "$1"
dir=$(cd "$1" && pwd)
make -s -C "$(dirname "$0")" OUT="$dir" all setup
shift
exec "$dir/picdb-setup" "$dir" "$@"
