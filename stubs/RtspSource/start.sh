#!/usr/bin/env bash
# Stand-in camera stream for runs and tests: not part of the program.
# Starts on 127.0.0.1 an RTSP server (Debian's GStreamer RTSP server, rtsp_server.py) fed by ffmpeg
# with a lavfi testsrc picture and a sine tone, H.264/AAC; waits until ffprobe reads a video and an
# audio stream from it and prints its URL as the last line. Stop it with stop.sh.
# Usage: start.sh [RTSP_PORT (default 8554, 0 = a free port)] [NAME (default cam)]
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
port="${1:-8554}"
name="${2:-cam}"
PY=/usr/bin/python3

# Debian packages it runs on; installed here when missing and we are root (.ci/run installs them too).
if ! command -v ffmpeg >/dev/null || ! $PY -c 'import gi; gi.require_version("GstRtspServer", "1.0")' 2>/dev/null \
   || ! gst_ok=$($PY -c 'import gi; gi.require_version("Gst","1.0"); from gi.repository import Gst; Gst.init(None); print(all(Gst.ElementFactory.find(e) for e in ("tsdemux","h264parse","rtph264pay","aacparse","rtpmp4gpay","udpsrc")))' 2>/dev/null) \
   || [ "$gst_ok" != True ]; then
  if [ "$(id -u)" = 0 ]; then
    pkgs=(ffmpeg python3-gi gir1.2-gst-rtsp-server-1.0 gstreamer1.0-plugins-good gstreamer1.0-plugins-bad)
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${pkgs[@]}" >/dev/null 2>&1 \
      || { apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${pkgs[@]}" >/dev/null; }
  else
    echo "start.sh: needs ffmpeg python3-gi gir1.2-gst-rtsp-server-1.0 gstreamer1.0-plugins-good gstreamer1.0-plugins-bad" >&2
    exit 1
  fi
fi

free_port() { $PY -c "import socket,sys; s=socket.socket(socket.AF_INET, socket.SOCK_DGRAM if sys.argv[1]=='udp' else socket.SOCK_STREAM); s.bind(('127.0.0.1',0)); print(s.getsockname()[1])" "$1"; }
[ "$port" = 0 ] && port=$(free_port tcp)
udp_port=$(free_port udp)
url="rtsp://127.0.0.1:$port/$name"
dir="${TMPDIR:-/tmp}/rtsp-source-$port"
"$here/stop.sh" "$port" >/dev/null 2>&1 || true
mkdir -p "$dir"

setsid $PY "$here/rtsp_server.py" "$port" "$udp_port" "$name" >"$dir/server.log" 2>&1 < /dev/null &
echo $! >> "$dir/pids"
setsid ffmpeg -nostdin -hide_banner -loglevel error -re \
  -f lavfi -i "testsrc=size=640x480:rate=15" -f lavfi -i "sine=frequency=440:sample_rate=16000" \
  -c:v libx264 -preset ultrafast -tune zerolatency -pix_fmt yuv420p -g 15 -b:v 1M \
  -c:a aac -b:a 64k -ac 1 -f mpegts "udp://127.0.0.1:$udp_port?pkt_size=1316" >"$dir/ffmpeg.log" 2>&1 < /dev/null &
echo $! >> "$dir/pids"

for _ in $(seq 1 30); do
  streams=$(timeout 10 ffprobe -v error -rtsp_transport tcp -show_entries stream=codec_type -of csv=p=0 "$url" 2>/dev/null || true)
  if grep -q video <<<"$streams" && grep -q audio <<<"$streams"; then
    echo "$url"
    exit 0
  fi
  sleep 1
done
echo "start.sh: $url did not show a video and an audio stream" >&2
cat "$dir"/*.log >&2
"$here/stop.sh" "$port"
exit 1
