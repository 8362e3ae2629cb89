#!/usr/bin/env bash
# ./run.sh test   - installs what is missing, builds everything and runs the tests under Mono and Xvfb.
# ./run.sh start  - builds, starts the stand-in server (stubs/Server) and the example host with the tool window.
set -euo pipefail
cd "$(dirname "$0")"

install() {
    local need=()
    command -v mono >/dev/null || need+=(mono-complete)
    command -v xvfb-run >/dev/null || need+=(xvfb xauth)
    if [ ${#need[@]} -gt 0 ]; then
        apt-get update -qq
        DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
    fi
}

on_display() {
    if [ -n "${DISPLAY:-}" ]; then "$@"; else xvfb-run -a -s "-screen 0 1280x1024x24 -noreset" "$@"; fi
}

case "${1:-test}" in
test)
    install
    dotnet build tests/Tests.csproj -nologo -v q
    log=$(mktemp)
    set +e
    xvfb-run -a -s "-screen 0 1280x1024x24 -noreset" dotnet test tests/Tests.csproj --no-build -nologo 2>&1 | tee "$log"
    rc=${PIPESTATUS[0]}
    set -e
    summary=$(grep -E 'Failed: +[0-9]+, Passed: +[0-9]+' "$log" | tail -n 1)
    failed=$(sed -E 's/.*Failed: +([0-9]+).*/\1/' <<<"$summary")
    passed=$(sed -E 's/.*Passed: +([0-9]+).*/\1/' <<<"$summary")
    echo "${passed:-0} passed, ${failed:-0} failed"
    exit "$rc"
    ;;
start)
    install
    dotnet build stubs/Server/Server.csproj -nologo -v q
    dotnet build example/Example.csproj -nologo -v q
    mono stubs/Server/bin/Debug/net48/Server.exe 5080 </dev/null &
    server=$!
    trap 'kill $server 2>/dev/null' EXIT
    on_display mono example/bin/Debug/net48/Example.exe
    ;;
*)
    echo "usage: $0 test|start" >&2
    exit 2
    ;;
esac
