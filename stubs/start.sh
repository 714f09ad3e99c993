#!/usr/bin/env bash
# Starts GH1x00Configurator under Mono: builds the program, the pty shim and the user32 stand-in
# (stubs/user32, which Mono loads as libuser32.so from the program's folder in place of
# user32.dll), starts the device stand-ins whose scripts exist (stubs/tracker/run.sh,
# stubs/modem/run.sh) and the update server stand-in (stubs/update-server/run.sh), then runs the
# program, inside Xvfb when there is no display. The stand-ins are stopped when the program (and any
# copy it restarted) ends. Usage: bash stubs/start.sh
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
out="$root/src/GH1x00Configurator/bin/Debug/net48"

dotnet build "$root/src/GH1x00Configurator/GH1x00Configurator.csproj" -nologo -v quiet
gcc -shared -fPIC -o "$out/libptyshim.so" "$root/stubs/ptyshim/ptyshim.c" -ldl
gcc -shared -fPIC -o "$out/libuser32.so" "$root/stubs/user32/user32.c"
export PTYSHIM="$out/libptyshim.so"

groups=()
stop_standins() {
    for group in "${groups[@]}"; do
        kill -- "-$group" 2>/dev/null || true
    done
}
trap stop_standins EXIT
for device in tracker:/dev/ttyUSB7 modem:/dev/ttyUSB8; do
    script="$root/stubs/${device%%:*}/run.sh"
    port="${device#*:}"
    if [ -f "$script" ]; then
        setsid bash "$script" &
        groups+=("$!")
        for _ in $(seq 50); do
            [ -e "$port" ] && break
            sleep 0.1
        done
    fi
done
setsid bash "$root/stubs/update-server/run.sh" 2>/dev/null &
groups+=("$!")

# The program restarts itself after a language change: the stand-ins (and Xvfb) stay until no
# copy of it runs.
run=(env LD_PRELOAD="$PTYSHIM" MONO_IOMAP=all bash -c 'mono "$0"; while pgrep -f "mono $0" >/dev/null; do sleep 1; done' "$out/GH1x00Configurator.exe")
if [ -n "${DISPLAY:-}" ]; then
    "${run[@]}"
else
    xvfb-run -a "${run[@]}"
fi
