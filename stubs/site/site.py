#!/usr/bin/env python3
# Stand-in for the vendor's web site (sign-in and API) at www.vrclient.example,
# i.vrclient.example, i.brasato.example. It is NOT the real service: it only answers
# the few calls the client makes, from a small local data folder.
#
# The client reaches it as an HTTP proxy (http_proxy=http://127.0.0.1:8077), so the
# request line usually carries an absolute URL ("GET http://host/?c=..&a=.. HTTP/1.1");
# a plain path plus Host header works too. Listens on 127.0.0.1 only.
#
#   python3 stubs/site/site.py --port 8077 --data stubs/site/data
#
# Data folder:
#   accounts.json  {"accounts": [{"userid", "username", "password", "openid", "company", "pid"}, ...]}
#                  "password" is the PLAIN password; it is hashed here at load (lowercase hex
#                  MD5, the same thing getMD5 returns) and only the hash is kept and compared.
#                  endtime/groupid are not read from the file: every account starts expired
#                  (DEFAULT_ENDTIME) and not in group "6" (DEFAULT_GROUPID). Only
#                  POST /__test/account changes them, in memory, for the life of the process.
#   settings.json  {"isSelectCpu": false}   (missing file or key: false)
#   logo.jpg       served at /upload/TopLogo/logo.jpg
#   quanjing/<sid>/quanjing.json  a tour's record (title, k, version, intro, ...)
#   quanjing/<sid>/tour/          the tour's files, zipped on request as its archive
#   quanjing/<sid>/thumb.png      the tour's thumbnail
#
# Calls (parameters from the query string and/or an x-www-form-urlencoded body):
#   ?c=PcClientApi&a=getMD5&str=..              -> text: md5 hex of str
#   index.php c=clientApi&a=getlogininfo&user=&pass=&device=m
#                                               -> JSON {"status":1|0,"results":..,"info":..}
#   ?c=clientApi&a=isSelectCpu                  -> text: true | false
#   index.php c=app&a=get_quanjing&sid=..       -> JSON {"status":1,"results":{record + sid,
#                                                  thumbnail, archive URLs}} | status 0
#   GET /upload/TopLogo/logo.jpg                -> data/logo.jpg
#   GET /upload/quanjing/<sid>.zip              -> zip of data/quanjing/<sid>/tour/
#   GET /upload/quanjing/<sid>/thumb.png        -> data/quanjing/<sid>/thumb.png
#   POST /__test/account  JSON {"username", "endtime"?, "groupid"?}  (tests only)
#   GET /iclient/ptsName.txt                    -> data/ptsName.txt: stitch template names, ';'
#   ?c=V2Template&a=template&mac=&ext=pts|mp4|zip
#                                               -> the camera's template: data/templatesV2/<mac>.<ext>,
#                                                  else data/templatesV2/default.<ext>
#   ?c=V2Template&a=enCode  mac=&txt= (POST)    -> text: a token for this stitch config
#   ?c=V2Template&a=download&mac=&data=<token>  -> the config file for the token (NOT encrypted
#                                                  here: the config text itself); 404 if unknown
# Anything else: 404. One line per request goes to stderr: method, url, status.

import argparse
import hashlib
import io
import json
import os
import sys
import threading
import zipfile
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

DEFAULT_ENDTIME = 1483228800  # 2017-01-01 00:00:00 UTC: in the past, so "expired"
DEFAULT_GROUPID = "1"         # the client treats groupid "6" specially (AppConfig.UnPay)
AVATAR_URL = "http://www.vrclient.example/upload/TopLogo/logo.jpg"


def md5_hex(text):
    return hashlib.md5(text.encode("utf-8")).hexdigest()


class SiteData:
    """Accounts and settings loaded from the data folder; account changes live in memory."""

    def __init__(self, folder):
        self.folder = folder
        self.lock = threading.Lock()
        self.accounts = {}
        with open(os.path.join(folder, "accounts.json"), encoding="utf-8") as f:
            for a in json.load(f)["accounts"]:
                self.accounts[a["username"]] = {
                    "userid": str(a["userid"]),
                    "username": a["username"],
                    "password": md5_hex(a["password"]),
                    "openid": a.get("openid", ""),
                    "avatar": a.get("avatar", AVATAR_URL),
                    "company": a.get("company", ""),
                    "pid": str(a.get("pid", "0")),
                    "groupid": DEFAULT_GROUPID,
                    "endtime": DEFAULT_ENDTIME,
                }
        self.configs = {}  # V2Template token -> (mac, config text)
        self.settings = {}
        path = os.path.join(folder, "settings.json")
        if os.path.exists(path):
            with open(path, encoding="utf-8") as f:
                self.settings = json.load(f)


# ---- replies: each handler returns (status, content type, body bytes) ----

def text(body, status=200):
    return status, "text/html; charset=utf-8", body.encode("utf-8")


def as_json(obj, status=200):
    # ASCII-escaped like PHP's json_encode, so the client's decoding can't garble it
    return status, "application/json; charset=utf-8", json.dumps(obj).encode("ascii")


def not_found(what):
    return 404, "text/plain; charset=utf-8", ("404 Not Found: %s\n" % what).encode("utf-8")


# ---- API calls, routed by (c, a) ----

def api_get_md5(data, params):
    return text(md5_hex(params.get("str", "")))


def api_getlogininfo(data, params):
    user = params.get("user", "")
    pass_hash = params.get("pass", "").lower()
    with data.lock:
        acct = data.accounts.get(user)
        if acct is None or acct["password"] != pass_hash:
            return as_json({"status": 0, "results": [], "info": "用户名或密码错误"})
        return as_json({"status": 1, "results": dict(acct), "info": "登录成功"})


def api_is_select_cpu(data, params):
    return text("true" if data.settings.get("isSelectCpu") else "false")


def api_v2_template(data, params):
    mac, ext = params.get("mac", ""), params.get("ext", "")
    if ext not in ("pts", "mp4", "zip"):
        return not_found("ext=" + ext)
    folder = os.path.join(data.folder, "templatesV2")
    path = os.path.join(folder, os.path.basename(mac) + "." + ext)
    if not mac or not os.path.exists(path):
        path = os.path.join(folder, "default." + ext)
    with open(path, "rb") as f:
        return 200, "application/octet-stream", f.read()


def api_v2_encode(data, params):
    mac, txt = params.get("mac", ""), params.get("txt", "")
    if not mac or not txt:
        return text("")
    token = md5_hex(mac + "\n" + txt)
    with data.lock:
        data.configs[token] = (mac, txt)
    return text(token)


def api_v2_download(data, params):
    with data.lock:
        entry = data.configs.get(params.get("data", ""))
    if entry is None or entry[0] != params.get("mac", ""):
        return not_found("config " + params.get("data", ""))
    return 200, "application/octet-stream", entry[1].encode("utf-8")
QUANJING_URL = "http://i.brasato.example/upload/quanjing/"


def quanjing_dir(data, sid):
    """Folder of one tour in the data folder, or None for an unknown or malformed id."""
    path = os.path.join(data.folder, "quanjing", sid)
    return path if sid.isalnum() and os.path.isdir(path) else None


def api_get_quanjing(data, params):
    sid = params.get("sid", "")
    folder = quanjing_dir(data, sid)
    if folder is None:
        return as_json({"status": 0, "results": [], "info": "全景不存在"})
    with open(os.path.join(folder, "quanjing.json"), encoding="utf-8") as f:
        record = json.load(f)
    record.update({"sid": sid, "thumbnail": QUANJING_URL + sid + "/thumb.png",
                   "archive": QUANJING_URL + sid + ".zip"})
    return as_json({"status": 1, "results": record, "info": ""})


API = {
    ("PcClientApi", "getMD5"): api_get_md5,
    ("clientApi", "getlogininfo"): api_getlogininfo,
    ("clientApi", "isSelectCpu"): api_is_select_cpu,
    ("V2Template", "template"): api_v2_template,
    ("V2Template", "enCode"): api_v2_encode,
    ("V2Template", "download"): api_v2_download,
    ("app", "get_quanjing"): api_get_quanjing,
}


# ---- plain paths ----

def page_logo(data, method, body):
    if method != "GET":
        return not_found(method + " logo")
    with open(os.path.join(data.folder, "logo.jpg"), "rb") as f:
        return 200, "image/jpeg", f.read()


def page_test_account(data, method, body):
    """Tests only: set endtime and/or groupid of one account, in memory."""
    if method != "POST":
        return not_found(method + " /__test/account")
    try:
        req = json.loads(body.decode("utf-8"))
        user = req["username"]
    except (ValueError, KeyError, TypeError):
        return as_json({"error": "want JSON {\"username\":..,\"endtime\":..,\"groupid\":..}"}, 400)
    with data.lock:
        acct = data.accounts.get(user)
        if acct is None:
            return as_json({"error": "no such account: %s" % user}, 404)
        if "endtime" in req:
            try:
                endtime = int(req["endtime"])
            except (ValueError, TypeError):
                return as_json({"error": "endtime must be unix seconds"}, 400)
            if not 0 <= endtime <= 2**31 - 1:  # the client reads it with Convert.ToInt32
                return as_json({"error": "endtime out of Int32 range"}, 400)
            acct["endtime"] = endtime
        if "groupid" in req:
            acct["groupid"] = str(req["groupid"])
        return as_json(dict(acct))


def page_pts_names(data, method, body):
    with open(os.path.join(data.folder, "ptsName.txt"), "rb") as f:
        return 200, "text/plain; charset=utf-8", f.read()
def page_quanjing(data, method, path):
    """A tour's archive (its tour/ folder, zipped now) or its thumbnail."""
    name = path[len("/upload/quanjing/"):]
    if name.endswith(".zip") and quanjing_dir(data, name[:-4]):
        tour = os.path.join(quanjing_dir(data, name[:-4]), "tour")
        buf = io.BytesIO()
        with zipfile.ZipFile(buf, "w", zipfile.ZIP_DEFLATED) as z:
            for root, dirs, files in os.walk(tour):
                for n in sorted(files):
                    z.write(os.path.join(root, n), os.path.relpath(os.path.join(root, n), tour))
        return 200, "application/zip", buf.getvalue()
    if name.endswith("/thumb.png") and quanjing_dir(data, name[:-10]):
        with open(os.path.join(quanjing_dir(data, name[:-10]), "thumb.png"), "rb") as f:
            return 200, "image/png", f.read()
    return not_found(path)


PAGES = {
    "/iclient/ptsName.txt": page_pts_names,
    "/upload/TopLogo/logo.jpg": page_logo,
    "/__test/account": page_test_account,
}
API_PATHS = ("/", "/index.php")


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"  # so "Expect: 100-continue" from .NET/Mono POSTs is answered
    server_version = "SiteStub/1"

    def do_GET(self):
        self.handle_any()

    def do_POST(self):
        self.handle_any()

    def read_body(self):
        if self.headers.get("Transfer-Encoding", "").lower() == "chunked":
            chunks = []
            while True:
                size = int(self.rfile.readline().split(b";")[0].strip(), 16)
                if size == 0:
                    while self.rfile.readline().strip():  # trailers
                        pass
                    return b"".join(chunks)
                chunks.append(self.rfile.read(size))
                self.rfile.readline()
        return self.rfile.read(int(self.headers.get("Content-Length") or 0))

    def handle_any(self):
        parts = urlsplit(self.path)
        host = parts.netloc or self.headers.get("Host", "")
        self.full_url = self.path if parts.netloc else "http://%s%s" % (host, self.path)
        body = self.read_body()
        try:
            reply = self.route(self.command, parts.path or "/", parts.query, body)
        except Exception as e:  # keep serving; show what went wrong
            print("error: %r" % e, file=sys.stderr)
            reply = 500, "text/plain; charset=utf-8", b"500 stub error\n"
        status, ctype, payload = reply
        self.send_response(status)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(payload)))
        self.end_headers()
        self.wfile.write(payload)

    def route(self, method, path, query, body):
        data = self.server.data
        if path in PAGES:
            return PAGES[path](data, method, body)
        if path.startswith("/upload/quanjing/") and method == "GET":
            return page_quanjing(data, method, path)
        if path in API_PATHS:
            params = {k: v[0] for k, v in parse_qs(query, keep_blank_values=True).items()}
            ctype = self.headers.get("Content-Type", "")
            if method == "POST" and ctype.startswith("application/x-www-form-urlencoded"):
                form = parse_qs(body.decode("utf-8"), keep_blank_values=True)
                params.update({k: v[0] for k, v in form.items()})
            handler = API.get((params.get("c"), params.get("a")))
            if handler:
                return handler(data, params)
            return not_found("c=%s&a=%s" % (params.get("c"), params.get("a")))
        return not_found(path)

    def log_request(self, code="-", size="-"):
        url = getattr(self, "full_url", None) or getattr(self, "path", "-")
        print("%s %s %s" % (self.command or "-", url, code), file=sys.stderr, flush=True)


def main():
    here = os.path.dirname(os.path.abspath(__file__))
    ap = argparse.ArgumentParser(description="Stand-in for the vendor's web site (not the real service).")
    ap.add_argument("--port", type=int, default=8077)
    ap.add_argument("--data", default=os.path.join(here, "data"))
    args = ap.parse_args()

    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    server.daemon_threads = True
    server.data = SiteData(args.data)
    print("site stub on http://127.0.0.1:%d (data %s, accounts: %s)"
          % (args.port, os.path.abspath(args.data), ", ".join(server.data.accounts)),
          file=sys.stderr, flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass
    finally:
        server.server_close()


if __name__ == "__main__":
    main()
