#!/usr/bin/env python3
# Stand-in for the four-lens camera's control side (what V2CameraInitialize and V2PanoLive talk
# to). It is NOT the camera: it keeps a little state and answers; it films nothing.
#
#   python3 stubs/camera/link.py --port 8114 [--mac 00:1A:2B:3C:4D:5E] [--lens 1111] [--busy]
#
# One loopback port serves both sides; a connection whose first line is an HTTP request gets a
# MAC page, any other is the control link.
# Control link (the client's Config.ini [Camera] "7979=127.0.0.1:<port>" points the camera's
# control port here): one command per line, "OK [value]" or "ERR reason" back.
#   START_SESSION        opens this connection's session; ERR busy while another one holds it
#                        (always with --busy: another device is on the camera's Wi-Fi)
#   LENS_STATUS          "OK 1 1 1 1": each lens linked (1) or not (0), from --lens
#   SET_RESOLUTION v, GET_PWM, SET_PWM on|off, STOP_SESSION   (need the session)
# MAC pages (192.168.16.1:8091 and :8090, passed on by the site stand-in, see site.py --camera):
#   GET /cgi-bin/GetMac.cgi        -> text "AccessPoint <mac>"      (new hardware)
#   GET /goform/http_getwaninfo    -> JSON {"wan_mac": "<mac>"}    (old hardware)
# SD cards of the four lenses (http://192.168.16.2-5/SD/..., passed on by the site as well), from
# the folder --sd: <sd>/<2..5>/ is the card of lens 192.168.16.<2..5>.
#   GET /SD/<folder>/              -> its entries, one '<a href="name">' per line (folders "name/")
#   GET /SD/<file>                 -> the file
import argparse
import json
import os
import re
import socketserver
import threading
from html import escape
from urllib.parse import quote, unquote, urlsplit


class Camera:
    def __init__(self, mac, lens, busy, sd):
        self.mac, self.lens, self.busy, self.sd = mac, lens, busy, sd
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

    def card(self, host, path):
        root = os.path.realpath(os.path.join(self.sd or "", (host or "").rpartition(".")[2]))
        local = os.path.realpath(os.path.join(root, unquote(path[len("/SD/"):])))
        if not self.sd or not os.path.isdir(root) or not (local + "/").startswith(root + "/"):
            return "404 Not Found", "text/plain", "not found\n"
        if os.path.isfile(local):
            with open(local, "rb") as f:
                return "200 OK", "application/octet-stream", f.read()
        if not os.path.isdir(local) or not path.endswith("/"):
            return "404 Not Found", "text/plain", "not found\n"
        names = [n + "/" if os.path.isdir(os.path.join(local, n)) else n for n in sorted(os.listdir(local))]
        return "200 OK", "text/html", "<html><body>\n%s</body></html>\n" % "".join(
            '<a href="%s">%s</a><br>\n' % (quote(n), escape(n)) for n in names)

    def page(self, path, host=None):
        if path.startswith("/SD/"):
            return self.card(host, path)
        if path == "/cgi-bin/GetMac.cgi":
            return "200 OK", "text/plain", "AccessPoint %s" % self.mac
        if path == "/goform/http_getwaninfo":
            return "200 OK", "application/json", json.dumps({"wan_mac": self.mac})
        return "404 Not Found", "text/plain", "not found\n"


class Handler(socketserver.StreamRequestHandler):
    def handle(self):
        camera = self.server.camera
        first = self.rfile.readline().decode("utf-8", "replace")
        request = re.match(r"(GET|HEAD) (\S+) HTTP/", first)
        if request:
            target, host = urlsplit(request.group(2)), None
            line = self.rfile.readline().strip()
            while line:  # headers
                if line.lower().startswith(b"host:"):
                    host = line[5:].decode("ascii", "replace").strip().partition(":")[0]
                line = self.rfile.readline().strip()
            status, ctype, body = camera.page(target.path, target.hostname or host)
            print("page: %s -> %s" % (request.group(2), status), flush=True)
            body = body if isinstance(body, bytes) else body.encode("utf-8")
            self.wfile.write(("HTTP/1.1 %s\r\nContent-Type: %s\r\nContent-Length: %d\r\nConnection: close\r\n\r\n"
                              % (status, ctype, len(body))).encode("ascii") + body)
            return
        try:
            line = first
            while line:
                reply = camera.command(self, line)
                print("link: %s -> %s" % (line.strip(), reply), flush=True)
                self.wfile.write((reply + "\n").encode("utf-8"))
                line = self.rfile.readline().decode("utf-8", "replace")
        except OSError:
            pass
        finally:
            camera.release(self)


def main():
    ap = argparse.ArgumentParser(description="Stand-in for the camera's control link and MAC pages.")
    ap.add_argument("--port", type=int, default=8114)
    ap.add_argument("--mac", default="00:1A:2B:3C:4D:5E")
    ap.add_argument("--lens", default="1111", help="link state of lenses 1-4, e.g. 1101")
    ap.add_argument("--busy", action="store_true", help="another device holds the session")
    ap.add_argument("--sd", help="folder of the lenses' SD cards: <sd>/<2..5>/AMBA/..., BAK/...")
    args = ap.parse_args()
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    server = socketserver.ThreadingTCPServer(("127.0.0.1", args.port), Handler)
    server.daemon_threads = True
    server.camera = Camera(args.mac, list(args.lens), args.busy, args.sd)
    print("camera stand-in on 127.0.0.1:%d, mac %s" % (args.port, args.mac), flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
