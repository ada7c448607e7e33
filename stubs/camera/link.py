#!/usr/bin/env python3
# Stand-in for the four-lens camera's control side (what V2CameraInitialize and V2PanoLive talk
# to). It is NOT the camera: it keeps a little state and answers; it records nothing.
#
#   python3 stubs/camera/link.py --port 8114 [--http-port 8124] [--mac 00:1A:2B:3C:4D:5E]
#                                [--lens 1111] [--busy]
#
# Control link (TCP on --port; the client's Config.ini [Camera] "7979=127.0.0.1:<port>" points
# the camera's control port there): one command per line, "OK [value]" or "ERR reason" back.
#   START_SESSION        opens this connection's session; ERR busy while another one holds it
#                        (or always with --busy: another device is on the camera's Wi-Fi)
#   LENS_STATUS          "OK 1 1 1 1": each lens linked (1) or not (0), from --lens
#   SET_RESOLUTION v, GET_PWM, SET_PWM v, STOP_SESSION   (need the session)
# MAC pages (HTTP on --http-port, reached through http_proxy for 192.168.16.1):
#   GET /cgi-bin/GetMac.cgi        -> text "AccessPoint <mac>"      (new hardware, :8091)
#   GET /goform/http_getwaninfo    -> JSON {"wan_mac": "<mac>"}    (old hardware, :8090)
import argparse
import json
import socketserver
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit


class Camera:
    def __init__(self, mac, lens, busy):
        self.mac, self.lens, self.busy = mac, lens, busy
        self.lock = threading.Lock()
        self.holder = None  # connection holding the session
        self.resolution, self.pwm = "", "on"

    def command(self, conn, line):
        cmd, _, arg = line.strip().partition(" ")
        with self.lock:
            if cmd == "START_SESSION":
                if self.busy or self.holder not in (None, conn):
                    return "ERR busy"
                self.holder = conn
                return "OK"
            if cmd == "LENS_STATUS":
                return "OK " + " ".join(self.lens)
            if self.holder is not conn:
                return "ERR no session"
            if cmd == "SET_RESOLUTION" and arg:
                self.resolution = arg
                return "OK"
            if cmd == "GET_PWM":
                return "OK " + self.pwm
            if cmd == "SET_PWM" and arg in ("on", "off"):
                self.pwm = arg
                return "OK"
            if cmd == "STOP_SESSION":
                self.holder = None
                return "OK"
            return "ERR bad command"

    def release(self, conn):
        with self.lock:
            if self.holder is conn:
                self.holder = None


class LinkHandler(socketserver.StreamRequestHandler):
    def handle(self):
        camera = self.server.camera
        try:
            for raw in self.rfile:
                reply = camera.command(self, raw.decode("utf-8"))
                print("link: %s -> %s" % (raw.decode("utf-8").strip(), reply), flush=True)
                self.wfile.write((reply + "\n").encode("utf-8"))
        finally:
            camera.release(self)


class MacPages(BaseHTTPRequestHandler):
    def do_GET(self):
        mac = self.server.camera.mac
        path = urlsplit(self.path).path
        if path == "/cgi-bin/GetMac.cgi":
            body, ctype = "AccessPoint %s\n" % mac, "text/plain"
        elif path == "/goform/http_getwaninfo":
            body, ctype = json.dumps({"wan_mac": mac}), "application/json"
        else:
            body, ctype = "not found", "text/plain"
        self.send_response(200 if body != "not found" else 404)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(body.encode())))
        self.end_headers()
        self.wfile.write(body.encode())


def main():
    ap = argparse.ArgumentParser(description="Stand-in for the camera's control link and MAC pages.")
    ap.add_argument("--port", type=int, default=8114)
    ap.add_argument("--http-port", type=int, default=0)
    ap.add_argument("--mac", default="00:1A:2B:3C:4D:5E")
    ap.add_argument("--lens", default="1111", help="link state of lenses 1-4, e.g. 1101")
    ap.add_argument("--busy", action="store_true", help="another device holds the session")
    args = ap.parse_args()
    camera = Camera(args.mac, list(args.lens), args.busy)
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    link = socketserver.ThreadingTCPServer(("127.0.0.1", args.port), LinkHandler)
    link.daemon_threads = True
    link.camera = camera
    if args.http_port:
        pages = ThreadingHTTPServer(("127.0.0.1", args.http_port), MacPages)
        pages.camera = camera
        threading.Thread(target=pages.serve_forever, daemon=True).start()
    print("camera link on 127.0.0.1:%d, mac %s" % (args.port, args.mac), flush=True)
    link.serve_forever()


if __name__ == "__main__":
    main()
