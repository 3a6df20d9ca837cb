#!/usr/bin/env bash
# Stand-in camera stream for runs and tests: not part of the program.
# Stops what start.sh started (by the process ids it wrote down). Usage: stop.sh [RTSP_PORT (default: all)]
dirs=("${TMPDIR:-/tmp}"/rtsp-source-${1:-*})
for dir in "${dirs[@]}"; do
  [ -f "$dir/pids" ] || continue
  while read -r pid; do kill "$pid" 2>/dev/null || true; done < "$dir/pids"
  rm -rf "$dir"
done
