#!/usr/bin/env python3
# Stand-in for the live streamer BRASATO_STREAMER.exe, the outside program that stitches the
# camera's four lens streams with its template and pushes the panorama live. It is NOT the real
# streamer: it renders and pushes nothing. The build installs it as Plugins/Stitch/BRASATO_STREAMER.exe
# beside Brasato.exe (AppConfig.PHTH_CALLED_STITCH_EXE), where V2PanoLive starts it:
#
#   BRASATO_STREAMER.exe <template .zip>      (working folder: the one holding the files below;
#                                              \\ in the path is taken as /)
#
# It reads config.dat (the encoded lens/template config; it must be there and not empty) and
# setting.ini ([network] address, [encoder] res/fps/bitrate, [Video_Save] save_path/save_enabled),
# then opens its window "CombinePicture" the way the win32 stand-in (stubs/win32) finds it: a file
# $HOME/.win32stub/windows/<hwnd> ("class\ntitle\npid\n"), hwnd being the loopback UDP port where
# posted messages ("msg wparam lparam") arrive. Messages:
#   0x0801 start pushing: opens a recording live_<time>.txt in save_path (when save_enabled is
#          true) with one line per second while pushing
#   0x0802 stop pushing
#   0x0010 WM_CLOSE: stops and exits
# One line per event goes to stdout.
import configparser
import os
import socket
import sys
import time

WM_CLOSE, START, STOP = 0x0010, 0x0801, 0x0802


def fail(msg):
    print("streamer: " + msg, flush=True)
    sys.exit(1)


def main():
    template = sys.argv[1].replace("\\", "/") if len(sys.argv) > 1 else ""
    if not os.path.isfile(template):
        fail("template archive not found: %s" % template)
    if not os.path.isfile("config.dat") or os.path.getsize("config.dat") == 0:
        fail("config.dat missing or empty")
    ini = configparser.ConfigParser(interpolation=None)
    ini.read("setting.ini", encoding="utf-8")
    address = ini.get("network", "address", fallback="")
    encoder = dict(ini["encoder"]) if ini.has_section("encoder") else {}
    save_path = ini.get("Video_Save", "save_path", fallback="")
    save = ini.get("Video_Save", "save_enabled", fallback="false") == "true" and save_path
    if save:
        os.makedirs(save, exist_ok=True)

    sock = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
    sock.bind(("127.0.0.1", 0))
    sock.settimeout(1.0)
    folder = os.path.join(os.environ.get("HOME", "/tmp"), ".win32stub", "windows")
    os.makedirs(folder, exist_ok=True)
    window = os.path.join(folder, str(sock.getsockname()[1]))
    with open(window, "w") as f:
        f.write("CombinePicture\nCombinePicture\n%d\n" % os.getpid())
    print("streamer: window %s, template %s, address %s, encoder %s"
          % (sock.getsockname()[1], template, address, encoder), flush=True)

    record = None
    try:
        while True:
            try:
                msg = int(sock.recv(64).split()[0])
            except socket.timeout:
                msg = None
            if msg == START and record is None:
                print("streamer: push to %s" % address, flush=True)
                record = open(os.path.join(save, time.strftime("live_%Y%m%d_%H%M%S.txt")), "w") if save else False
            if record and msg is None:
                record.write("%s %s %s\n" % (time.strftime("%H:%M:%S"), address, encoder.get("res", "")))
                record.flush()
            if msg in (STOP, WM_CLOSE) and record is not None:
                print("streamer: stop", flush=True)
                if record:
                    record.close()
                record = None
            if msg == WM_CLOSE:
                print("streamer: close", flush=True)
                break
    finally:
        os.remove(window)


if __name__ == "__main__":
    main()
