#!/usr/bin/env bash
# Installs what is missing, builds the site, the stand-ins and the tests, then runs the tests once per
# database backend (access, mssql). Ends with a line "N passed, N failed"; exits 1 when a test failed.
# The runner is stopped after 20 min: it has been seen to hang while unloading after its summary.
set -e
cd "$(dirname "$0")/.."
root=$(pwd)
need=""
for p in mono-complete mono-fastcgi-server4 nginx-light libgdiplus; do
  dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi
dotnet build tests/Jaldenia.Tests.csproj -nologo -v q
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
passed=0; failed=0
for db in access mssql; do
  rm -rf tests/bin/App_Data && mkdir -p tests/bin/App_Data
  cp web/App_Data/jaldenia.mdb tests/bin/App_Data/
  cp tests/$db.config tests/bin/Jaldenia.Tests.dll.config
  echo "== $db"
  (cd tests/bin && MONO_IOMAP=all timeout -k 10 1200 mono "$runner" Jaldenia.Tests.dll -noshadow -parallel none) 2>&1 | tee tests/bin/tests-$db.log || true
  line=$(grep -E "Total: [0-9]+" tests/bin/tests-$db.log | tail -1)
  total=$(echo "$line" | sed -E 's/.*Total: ([0-9]+).*/\1/'); fail=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
  err=$(echo "$line" | sed -E 's/.*Errors: ([0-9]+).*/\1/'); skip=$(echo "$line" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
  [ -n "$line" ] || { total=0; fail=1; err=0; skip=0; }
  passed=$((passed + total - fail - skip)); failed=$((failed + fail + err))
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
