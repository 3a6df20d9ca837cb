#!/usr/bin/python3
# Stand-in camera stream for runs and tests: not part of the program.
# Serves over RTSP (RTP over UDP or interleaved TCP) on 127.0.0.1 the H.264/AAC MPEG-TS that ffmpeg
# sends to udp://127.0.0.1:UDP_PORT, using Debian's GStreamer RTSP server.
# Usage: rtsp_server.py RTSP_PORT UDP_PORT NAME
import sys

import gi

gi.require_version("Gst", "1.0")
gi.require_version("GstRtspServer", "1.0")
from gi.repository import GLib, Gst, GstRtspServer  # noqa: E402

rtsp_port, udp_port, name = sys.argv[1], int(sys.argv[2]), sys.argv[3]
Gst.init(None)

server = GstRtspServer.RTSPServer()
server.set_address("127.0.0.1")
server.set_service(rtsp_port)
factory = GstRtspServer.RTSPMediaFactory()
factory.set_launch(
    f"( udpsrc address=127.0.0.1 port={udp_port} caps=video/mpegts,systemstream=true,packetsize=188 ! tsdemux name=d "
    "d. ! queue ! h264parse config-interval=-1 ! rtph264pay name=pay0 pt=96 "
    "d. ! queue ! aacparse ! rtpmp4gpay name=pay1 pt=97 )"
)
# One pipeline for all clients: the UDP port can be bound only once.
factory.set_shared(True)
server.get_mount_points().add_factory("/" + name, factory)
if server.attach(None) == 0:
    sys.exit(f"cannot listen on 127.0.0.1:{rtsp_port}")
print(f"rtsp://127.0.0.1:{rtsp_port}/{name}", flush=True)
GLib.MainLoop().run()
