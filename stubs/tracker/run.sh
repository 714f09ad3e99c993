#!/usr/bin/env bash
# Stand-in for a GH1x00 tracker on a USB serial port: serves tracker.py on a pseudo-terminal
# (socat), by default on /dev/ttyUSB7. Runs in the foreground until killed.
# Usage: stubs/tracker/run.sh [--port /dev/ttyUSBn] [tracker.py arguments, see tracker.py --help]
# The Mono program opens the port only with LD_PRELOAD=<stubs/ptyshim/libptyshim.so>.
here="$(cd "$(dirname "$0")" && pwd)"
port=/dev/ttyUSB7
if [ "$1" = "--port" ]; then port="$2"; shift 2; fi
args=""
[ $# -gt 0 ] && args="$(printf '%q ' "$@")"
TRACKER_ARGS="$args" exec socat PTY,link="$port",raw,echo=0 EXEC:"python3 $here/tracker.py"
