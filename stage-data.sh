#!/bin/sh
# Lays the program's data folder out in TARGET as the program reads it (shared/DESIGN.md):
# the files of data/ as they are, each plain language file Data/Languages/NAME.xml
# written as the XOR-42 file NAME.lng that the program's Localizer reads, and each SQL script
# Data/**/FILE.sql run into the SQLite database FILE that the OleDb stand-in opens.
# Used by the start command and by the tests' set-up.
set -e
[ -n "$1" ] || { echo "usage: $0 TARGET" >&2; exit 2; }
src="$(cd "$(dirname "$0")" && pwd)/data"
mkdir -p "$1"
cp -R "$src/." "$1/"
for f in "$1"/Data/Languages/*.xml; do
	perl -0777 -pe '$_ ^= chr(42) x length' < "$f" > "${f%.xml}.lng"
	rm "$f"
done
find "$1/Data" -name '*.sql' | while read -r f; do
	rm -f "${f%.sql}"
	sqlite3 -bail "${f%.sql}" < "$f"
	rm "$f"
done
