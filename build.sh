#!/usr/bin/env bash
# ./build.sh                          build the stand-ins in stubs/ (gcc) and the solution
# ./build.sh test                     build, then run every test under Mono inside xvfb-run
# ./build.sh example Name [args...]   build, then run examples/NameExample under Mono
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all

build() {
  mkdir -p stubs/bin
  for c in stubs/*.c; do
    [ -e "$c" ] || continue
    gcc -shared -fPIC -O2 -Wall -o "stubs/bin/lib$(basename "$c" .c).so" "$c"
  done
  dotnet build Libraries.slnx -c Release -nologo -v q </dev/null
}

case "${1:-build}" in
  build)
    build ;;
  test)
    build
    xunit=$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
    rm -f test-results.xml
    set +e
    xvfb-run -a mono "$xunit" tests/bin/Release/net48/Tests.dll -nologo -noshadow -xml test-results.xml
    rc=$?
    set -e
    if [ -f test-results.xml ]; then
      tot() { grep -o "<assembly [^>]*" test-results.xml | grep -o " $1=\"[0-9]*\"" | grep -o "[0-9]*" | awk '{s+=$1} END {print s+0}'; }
      echo "xunit: $(tot passed) passed, $(( $(tot failed) + $(tot errors) )) failed, $(tot skipped) skipped"
    else
      echo "xunit: 0 passed, 0 failed, 0 skipped"
      [ "$rc" -ne 0 ] || rc=1
    fi
    exit $rc ;;
  example)
    name=${2:?usage: ./build.sh example Name [args...]}
    shift 2
    build >&2
    exe=examples/${name}Example/bin/Release/net48/${name}Example.exe
    if [ -n "${DISPLAY:-}" ]; then exec mono "$exe" "$@"; else exec xvfb-run -a mono "$exe" "$@"; fi ;;
  *)
    echo "usage: ./build.sh [test | example Name [args...]]" >&2; exit 2 ;;
esac
