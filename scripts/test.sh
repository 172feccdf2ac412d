#!/usr/bin/env bash
# Installs what is missing (Debian packages), builds AlnoLia and runs its tests under Xvfb.
set -euo pipefail
cd "$(dirname "$0")/.."
need=""
for p in mono-devel libgdiplus xvfb xauth python3 cups printer-driver-cups-pdf poppler-utils; do
    dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $need
fi
# A PDF printer as the default printer, for the print jobs' tests; it writes to the user's ~/PDF.
# cupsd keeps its socket in /run/cups, which a fresh machine lacks; without it cupsd exits at once.
mkdir -p /run/cups
pgrep -x cupsd >/dev/null || cupsd
for i in $(seq 1 40); do [ "$(lpstat -r 2>/dev/null)" = "scheduler is running" ] && break; sleep 0.5; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -v cups-pdf:/ -E -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
export ALNOLIA_PDF_DIR="$(getent passwd "$(id -un)" | cut -d: -f6)/PDF"
dotnet build tests/AlnoLia.Tests -c Release
# Mono reads HOME once per process: the tests get a fresh one, which they clear between tests.
home=$(mktemp -d)
HOME="$home" MONO_IOMAP=all xvfb-run -a -s "-screen 0 1280x1024x24" dotnet test tests/AlnoLia.Tests -c Release --no-build
