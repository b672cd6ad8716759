#!/bin/bash
# Builds ZenvaLia, then starts it (./run.sh start) or runs all its tests (./run.sh test).
# Installs what a new Debian machine lacks (Mono, libgdiplus, Xvfb, openbox, gcc) on the way.
set -e
cd "$(dirname "$0")"

missing=""
for pkg in mono-devel libgdiplus xvfb xauth openbox gcc; do
    dpkg -s "$pkg" >/dev/null 2>&1 || missing="$missing $pkg"
done
if [ -n "$missing" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi

# Windows always has this key; Mono's registry for the user does not until it is made.
mkdir -p "$HOME/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/run"

# The code joins paths with backslashes; Explorer is the stand-in in stubs/explorer.
export MONO_IOMAP=all
export PATH="$PWD/stubs/explorer:$PATH"
XVFB=(xvfb-run -a -s "-screen 0 1366x768x24")

case "$1" in
    start)
        dotnet build src/ZenvaLia/ZenvaLia.csproj
        if [ -n "$DISPLAY" ]; then XVFB=(); fi
        exec "${XVFB[@]}" mono src/ZenvaLia/bin/Debug/net48/ZenvaLia.exe
        ;;
    test)
        # A window manager (openbox) lets the tests minimize and restore the window.
        exec "${XVFB[@]}" sh -c 'openbox & exec dotnet test tests/ZenvaLia.Tests/ZenvaLia.Tests.csproj'
        ;;
    *)
        echo "usage: $0 start|test" >&2
        exit 2
        ;;
esac
