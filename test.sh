#!/bin/bash
set -o pipefail
# Compares Program.exe's whole output on a new EntLib.db in a scratch folder.
cd "$(dirname "$0")" && dotnet build -nologo -v q >/dev/null || exit 1
d=$(mktemp -d)
{ cat schema.sql; echo "INSERT INTO T_EntLib VALUES (1,'Ann','ann@x.org','2000-02-03'),(2,'Bob',NULL,NULL);"; } | sqlite3 $d/EntLib.db
(cd $d && LC_ALL=C mono "$OLDPWD/bin/Debug/net48/Program.exe" </dev/null) | diff - <(echo 'ID=1,Name:Ann,Birthday:01/01/0001 00:00:00,Email:ann@x.org
ID=2,Name:Bob,Birthday:01/01/0001 00:00:00,Email:') && echo "1 passed, 0 failed" || { echo "0 passed, 1 failed"; exit 1; }
