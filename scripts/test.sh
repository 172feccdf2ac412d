#!/usr/bin/env bash
# Installs what is missing (Debian packages), builds AlnoLia and runs its tests under Xvfb.
set -euo pipefail
cd "$(dirname "$0")/.."
need=""
for p in mono-devel libgdiplus xvfb xauth python3; do
    dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $need
fi
dotnet build tests/AlnoLia.Tests -c Release
# Mono reads HOME once per process: the tests get a fresh one, which they clear between tests.
home=$(mktemp -d)
HOME="$home" MONO_IOMAP=all xvfb-run -a -s "-screen 0 1280x1024x24" dotnet test tests/AlnoLia.Tests -c Release --no-build
