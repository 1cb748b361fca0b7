#!/usr/bin/env bash
# Installs what is missing, builds the site, the stand-ins and the tests, then runs the tests once per
# database backend (access, mssql). Ends with a line "N passed, N failed"; exits 1 when a test failed.
# The tests run in the runner's own application domain (-noappdomain; Mono has been seen to hang while
# unloading a test domain), so the backend's settings go to bin/xunit.console.exe.config beside a copy of
# the runner. The runner is stopped once its summary is out, or after 20 min.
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
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48"
cp "$runner"/xunit.console.exe "$runner"/xunit.runner.*.dll tests/bin/
passed=0; failed=0
for db in access mssql; do
  rm -rf tests/bin/App_Data && mkdir -p tests/bin/App_Data
  cp web/App_Data/jaldenia.mdb tests/bin/App_Data/
  cp tests/$db.config tests/bin/xunit.console.exe.config
  echo "== $db"
  : > tests/bin/tests-$db.log   # no summary of an earlier run may be taken for this one's
  (cd tests/bin && MONO_IOMAP=all exec timeout -k 10 1200 mono xunit.console.exe Jaldenia.Tests.dll -noappdomain -parallel none) >tests/bin/tests-$db.log 2>&1 &
  pid=$!
  tail -n +1 -f --pid=$pid tests/bin/tests-$db.log &
  while kill -0 $pid 2>/dev/null && ! grep -qE "Total: [0-9]+" tests/bin/tests-$db.log; do sleep 2; done
  sleep 5; kill $pid 2>/dev/null || true; wait $pid || true; wait
  line=$(grep -E "Total: [0-9]+" tests/bin/tests-$db.log | tail -1)
  total=$(echo "$line" | sed -E 's/.*Total: ([0-9]+).*/\1/'); fail=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
  err=$(echo "$line" | sed -E 's/.*Errors: ([0-9]+).*/\1/'); skip=$(echo "$line" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
  [ -n "$line" ] || { total=0; fail=1; err=0; skip=0; }
  passed=$((passed + total - fail - skip)); failed=$((failed + fail + err))
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
