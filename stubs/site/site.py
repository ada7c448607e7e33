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
#   ?c=liveApi&a=getLiveInfo&user=&pass=       -> JSON {"status":1,"results":{room_name, stream_id,
#                                                  stream_address, qrcode}} | {"status":0,
#                                                  "error_code","info","error_url"} (no live check yet)
#   ?c=liveApi&a=register&user=&pass=[&confirm=1]
#                                               -> the live check page; its link (confirm=1) opens
#                                                  the account's live room, in memory
#   any request to the camera's addresses 192.168.16.1 (its MAC pages) and 192.168.16.2-5 (its
#                                                  lenses' SD cards) -> passed on, with its full URL,
#                                                  to the camera stand-in at --camera HOST:PORT
#                                                  (502 without one)
#   POST /__test/account  JSON {"username", "endtime"?, "groupid"?}  (tests only)
#   POST /__test/camera   JSON {"address": "HOST:PORT"}  (tests only: sets --camera)
# Projects and panorama uploads (kept in memory; uploaded files go to a temp folder):
#   c=clientApi&a=getpanolist&user=&pass=       -> {"result":"ok","data":[{id,title,addtime,cnt_scene}],"msg"}
#   c=clientApi&a=creatpano&user=&pass=&title=  -> {"result":"ok"|"fail","msg"}
#   c=clientApi&a=getosskey&quanjingid=&filename=&user=&pass=
#                                               -> {accessid,policy,signature,dir,callback}: a signed
#                                                  policy for one object key, dir = that key
#   POST multipart/form-data to any path         -> the OSS PostObject stand-in: checks the
#                  signature, policy and key, stores "file", runs the callback (adds the scene to
#                  the project) and answers its JSON {"result":null,"message"} ("result" is set
#                  only on failure)
#   c=Index&a=jump&target=company&user=&pass=  -> page: the projects, with upload:// and design links,
#                                                  and the tours, with downqj://<sid> links
#   c=member&a=design&quanjingid=              -> page: the project and its uploaded scenes
#   GET /iclient/ptsName.txt                    -> the names of data/templates/*.pts (not *_HDR), ';'
#   GET /iclient/pts/<name>.pts?mac=             -> data/templates/<mac>/<name>.pts, else
#                                                  data/templates/<name>.pts
#   ?c=V2Template&a=template&mac=&ext=pts|mp4|zip
#                                               -> the camera's template: data/templatesV2/<mac>.<ext>,
#                                                  else data/templatesV2/default.<ext>
#   ?c=V2Template&a=enCode  mac=&txt= (POST)    -> text: a token for this stitch config
#   ?c=V2Template&a=download&mac=&data=<token>  -> the config file for the token (NOT encrypted
#                                                  here: the config text itself); 404 if unknown
# Anything else: 404. One line per request goes to stderr: method, url, status.

import argparse
import base64
import hashlib
import http.client
import hmac
import html
import io
import json
import os
import re
import sys
import tempfile
import threading
import time
import zipfile
from html import escape
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, unquote, urlencode, urlsplit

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
        self.projects = {}  # id -> {"id", "title", "addtime", "user", "scenes": [object keys]}
        self.oss_dir = tempfile.mkdtemp(prefix="site-oss-")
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


# ---- live (V2LiveWebAPI): an account gets a live room once it has passed the live check ----

LIVE_ROOMS = {}  # username -> room, for the life of the process


def live_account(data, params):
    acct = data.accounts.get(params.get("user", ""))
    return acct if acct and acct["password"] == params.get("pass", "").lower() else None


def api_live_info(data, params):
    with data.lock:
        acct = live_account(data, params)
        room = acct and LIVE_ROOMS.get(acct["username"])
    if acct is None:
        return as_json({"status": 0, "error_code": "LOGIN_ERROR", "info": "用户名或密码错误", "error_url": ""})
    if room is None:
        who = urlencode({"user": params["user"], "pass": params["pass"]})
        return as_json({"status": 0, "error_code": "NOT_REGISTER", "info": "未进行直播认证", "error_url": "&" + who})
    return as_json({"status": 1, "results": room, "info": ""})


def api_live_register(data, params):
    with data.lock:
        acct = live_account(data, params)
        if acct is None:
            return text("<html><body><p>用户名或密码错误</p></body></html>", 403)
        name = acct["username"]
        if params.get("confirm") == "1" and name not in LIVE_ROOMS:
            sid = md5_hex("live:" + name)[:16]
            LIVE_ROOMS[name] = {"room_name": (acct["company"] or name) + "的直播间", "stream_id": sid,
                                "stream_address": "rtmp://live.brasato.example/live/" + sid,
                                "qrcode": "http://i.brasato.example/live/" + sid}
        room = LIVE_ROOMS.get(name)
    if room:
        return text("<html><body><p>%s 已通过直播认证：%s</p></body></html>" % (escape(name), escape(room["room_name"])))
    link = "?c=liveApi&a=register&confirm=1&" + urlencode({"user": params["user"], "pass": params["pass"]})
    return text("<html><body><p>直播认证：%s</p><a href=\"%s\">确认认证</a></body></html>" % (escape(name), escape(link)))


# ---- the camera (stubs/camera), reached at its own address through this proxy ----

CAMERA_HOSTS = ["192.168.16.%d" % n for n in range(1, 6)]


def forward_camera(data, method, parts, body):
    if not data.camera:
        return 502, "text/plain; charset=utf-8", b"502 no camera\n"
    host, _, port = data.camera.partition(":")
    conn = http.client.HTTPConnection(host, int(port), timeout=5)
    try:
        conn.request(method, parts.geturl(), body or None)
        reply = conn.getresponse()
        return reply.status, reply.getheader("Content-Type", "text/plain"), reply.read()
    except OSError as e:
        return 502, "text/plain; charset=utf-8", ("502 camera: %s\n" % e).encode("utf-8")
    finally:
        conn.close()


def page_test_camera(data, method, body):
    """Tests only: where the camera stand-in listens."""
    if method != "POST":
        return not_found(method + " /__test/camera")
    data.camera = json.loads(body.decode("utf-8")).get("address")
    return as_json({"camera": data.camera})


API = {
    ("PcClientApi", "getMD5"): api_get_md5,
    ("clientApi", "getlogininfo"): api_getlogininfo,
    ("clientApi", "isSelectCpu"): api_is_select_cpu,
    ("V2Template", "template"): api_v2_template,
    ("V2Template", "enCode"): api_v2_encode,
    ("V2Template", "download"): api_v2_download,
    ("app", "get_quanjing"): api_get_quanjing,
    ("liveApi", "getLiveInfo"): api_live_info,
    ("liveApi", "register"): api_live_register,
}


# ---- projects and panorama uploads ----

OSS_ACCESS_ID = "stub-oss-access-id"
OSS_SECRET = os.urandom(16)  # signs the upload policies this process hands out
DESIGN_URL = "http://i.panotour.example/index.php?c=member&a=design&extend=show&quanjingid="


def page(title, body):
    return text("<html><head><title>%s</title></head><body><h3>%s</h3>%s</body></html>"
                % (html.escape(title), html.escape(title), body))


def account_of(data, params):
    acct = data.accounts.get(params.get("user", ""))
    if acct is not None and acct["password"] == params.get("pass", "").lower():
        return acct
    return None


def user_projects(data, acct):
    return [p for p in data.projects.values() if p["user"] == acct["username"]]


def api_get_panolist(data, params):
    with data.lock:
        acct = account_of(data, params)
        if acct is None:
            return as_json({"result": "fail", "msg": "用户名或密码错误"})
        rows = [{"id": p["id"], "title": p["title"], "addtime": p["addtime"],
                 "cnt_scene": str(len(p["scenes"]))} for p in user_projects(data, acct)]
        return as_json({"result": "ok", "data": rows, "msg": ""})


def api_creat_pano(data, params):
    title = params.get("title", "").strip()
    with data.lock:
        acct = account_of(data, params)
        if acct is None:
            return as_json({"result": "fail", "msg": "用户名或密码错误"})
        if not title:
            return as_json({"result": "fail", "msg": "项目名不能为空"})
        pid = str(max([int(i) for i in data.projects] + [0]) + 1)
        data.projects[pid] = {"id": pid, "title": title, "addtime": str(int(time.time())),
                              "user": acct["username"], "scenes": []}
        return as_json({"result": "ok", "msg": "", "id": pid})


def oss_sign(policy):
    return base64.b64encode(hmac.new(OSS_SECRET, policy.encode("ascii"), hashlib.sha1).digest()).decode("ascii")


def api_get_oss_key(data, params):
    name = os.path.basename(params.get("filename", "").replace("\\", "/"))
    with data.lock:
        acct = account_of(data, params)
        project = data.projects.get(params.get("quanjingid", ""))
        if acct is None or project is None or project["user"] != acct["username"] or not name:
            return as_json({"result": "fail", "msg": "无权上传到该项目"})
    key = "pano/%s/%s" % (project["id"], name)
    expiration = time.strftime("%Y-%m-%dT%H:%M:%SZ", time.gmtime(time.time() + 1800))
    policy = base64.b64encode(json.dumps({"expiration": expiration, "conditions": [["eq", "$key", key]]})
                              .encode("ascii")).decode("ascii")
    callback = base64.b64encode(json.dumps({"callbackBody": "quanjingid=%s&key=%s" % (project["id"], key)})
                                .encode("ascii")).decode("ascii")
    return as_json({"accessid": OSS_ACCESS_ID, "policy": policy, "signature": oss_sign(policy),
                    "dir": key, "callback": callback})


def parse_multipart(ctype, body):
    boundary = ctype.split("boundary=", 1)[1].strip().strip('"').encode("ascii")
    fields = {}
    for part in body.split(b"--" + boundary):
        head, sep, value = part.partition(b"\r\n\r\n")
        m = re.search(rb'name="([^"]*)"', head)
        if sep and m:
            fields[m.group(1).decode("utf-8")] = value[:-2] if value.endswith(b"\r\n") else value
    return fields


def oss_post(data, fields):
    """The OSS PostObject stand-in: stores the file under the signed key, then runs the callback."""
    def fail(msg):
        return as_json({"result": "error", "message": msg})
    f = {k: v.decode("utf-8", "replace") for k, v in fields.items() if k != "file"}
    policy = f.get("policy", "")
    if f.get("OSSAccessKeyId") != OSS_ACCESS_ID or not hmac.compare_digest(f.get("signature", ""), oss_sign(policy)):
        return fail("签名无效")
    conditions = json.loads(base64.b64decode(policy))
    if time.strftime("%Y-%m-%dT%H:%M:%SZ", time.gmtime()) > conditions["expiration"]:
        return fail("上传凭证已过期")
    if ["eq", "$key", f.get("key")] not in conditions["conditions"]:
        return fail("key 与凭证不符")
    if not fields.get("file"):
        return fail("没有文件")
    path = os.path.join(data.oss_dir, *f["key"].split("/"))
    os.makedirs(os.path.dirname(path), exist_ok=True)
    with open(path, "wb") as out:
        out.write(fields["file"])
    body = parse_qs(json.loads(base64.b64decode(f.get("callback", "")))["callbackBody"])
    with data.lock:
        project = data.projects.get(body["quanjingid"][0])
        if project is None:
            return fail("项目不存在")
        if body["key"][0] not in project["scenes"]:
            project["scenes"].append(body["key"][0])
    return as_json({"result": None, "message": "上传成功", "key": f["key"]})


def page_jump(data, params):
    if params.get("target") != "company":
        return not_found("target=%s" % params.get("target"))
    with data.lock:
        acct = account_of(data, params)
        if acct is None:
            return page("请登录", "<p>用户名或密码错误</p>")
        items = "".join('<li>%s（%d 个场景） <a href="upload://%s">上传全景</a> <a href="%s%s" target="_blank">设计</a></li>'
                        % (html.escape(p["title"]), len(p["scenes"]), p["id"], DESIGN_URL, p["id"])
                        for p in user_projects(data, acct))
    tours = "".join('<li>%s <a href="downqj://%s">下载全景</a></li>' % (html.escape(sid), sid)
                    for sid in sorted(os.listdir(os.path.join(data.folder, "quanjing"))))
    return page("%s 的项目" % acct["username"], "<ul>%s</ul><h3>全景</h3><ul>%s</ul>"
                % (items or "<li>还没有项目</li>", tours))


def page_design(data, params):
    with data.lock:
        project = data.projects.get(params.get("quanjingid", ""))
        if project is None:
            return page("设计", "<p>项目不存在</p>")
        items = "".join("<li>%s</li>" % html.escape(k.rsplit("/", 1)[-1]) for k in project["scenes"])
    return page("设计：%s" % project["title"], "<ul>%s</ul>" % (items or "<li>还没有场景</li>"))


API.update({
    ("clientApi", "getpanolist"): api_get_panolist,
    ("clientApi", "creatpano"): api_creat_pano,
    ("clientApi", "getosskey"): api_get_oss_key,
    ("Index", "jump"): page_jump,
    ("member", "design"): page_design,
})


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
    names = sorted(n[:-4] for n in os.listdir(os.path.join(data.folder, "templates"))
                   if n.endswith(".pts") and not n.endswith("_HDR.pts"))
    return 200, "text/plain; charset=utf-8", ";".join(names).encode("utf-8")


def page_pts(data, path, params):
    """One stitch template by name; a camera's own (templates/<mac>/<name>.pts) comes first."""
    name = os.path.basename(unquote(path[len("/iclient/pts/"):]))
    folder = os.path.join(data.folder, "templates")
    for f in (os.path.join(folder, os.path.basename(params.get("mac", "")), name), os.path.join(folder, name)):
        if name.endswith(".pts") and os.path.isfile(f):
            with open(f, "rb") as pts:
                return 200, "text/plain; charset=utf-8", pts.read()
    return not_found(path)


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
    "/__test/camera": page_test_camera,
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
            if parts.hostname in CAMERA_HOSTS:
                reply = forward_camera(self.server.data, self.command, parts, body)
            else:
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
        ctype = self.headers.get("Content-Type", "")
        if method == "POST" and ctype.startswith("multipart/form-data"):
            return oss_post(data, parse_multipart(ctype, body))
        if path in PAGES:
            return PAGES[path](data, method, body)
        if path.startswith("/iclient/pts/") and method == "GET":
            return page_pts(data, path, {k: v[0] for k, v in parse_qs(query).items()})
        if path.startswith("/upload/quanjing/") and method == "GET":
            return page_quanjing(data, method, path)
        if path in API_PATHS:
            params = {k: v[0] for k, v in parse_qs(query, keep_blank_values=True).items()}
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
    ap.add_argument("--camera", help="HOST:PORT of the camera stand-in (stubs/camera)")
    args = ap.parse_args()

    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    server.daemon_threads = True
    server.data = SiteData(args.data)
    server.data.camera = args.camera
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
