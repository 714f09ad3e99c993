#!/usr/bin/env bash
# Stand-in for the program's update server: serves latest-version.txt (the latest version number,
# which Tools > Check for updates reads) at http://127.0.0.1:8765/latest-version.txt. Edit that file
# to announce a newer version.
cd "$(dirname "$0")"
exec python3 -m http.server --bind 127.0.0.1 8765
