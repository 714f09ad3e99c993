#!/usr/bin/env bash
# Serves the GSM modem stand-in (modem.py, which stands in for a GSM modem) on a pseudo-terminal
# at /dev/ttyUSB8, or at $MODEM_PORT. Arguments go to modem.py (python3 modem.py --help lists
# them: --pin-state ready|pin|puk, --inbox FILE, --sent FILE, ...). Runs until it is stopped.
here=$(cd "$(dirname "$0")" && pwd)
exec socat PTY,link="${MODEM_PORT:-/dev/ttyUSB8}",raw,echo=0 EXEC:"python3 $here/modem.py${*:+ $*}"
