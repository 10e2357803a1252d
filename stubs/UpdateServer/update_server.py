#!/usr/bin/env python3
"""STAND-IN FOR: the maker's update service (the installer's HRAPI_UPDATE_ENDPOINT), which answers
`GET {endpoint}updatefile/{param}/{version}/{appNumber}` with an UpdateFile JSON and serves the
update packages it points to.

Small HTTPS server on 127.0.0.1, Python 3 standard library only.

    update_server.py --port 8443 --packages DIR --cert cert.pem --key key.pem

Package folder layout: DIR/<appNumber>/<version>.exe, e.g. DIR/19004/2.0.0.0.exe (19004 = the API,
19005 = the installer).

    GET .../updatefile/<param>/<version>/<appNumber>
        -> {"Status": 1, "Version": "2.0.0.0", "FileUrl": "https://127.0.0.1:PORT/files/19004/2.0.0.0.exe",
            "Length": <bytes>, ...} when DIR/<appNumber> holds a version newer than <version>
            (compared numerically part by part; the newest one is offered),
           else {"Status": 0, ...} (also when the folder is missing). <param> is ignored.
    GET .../files/<appNumber>/<file>  -> the file's bytes; 404 for anything else.

Only the tail of the path is matched, so an endpoint with a prefix (https://127.0.0.1:8443/es/)
works too.
"""
import argparse
import json
import os
import re
import ssl
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import unquote, urlsplit

NAME = re.compile(r"^(?!\.+$)[0-9A-Za-z._-]+$")  # a plain file or folder name: no separators, not "." or ".."


def version_key(text):
    """'2.0.0.0' -> (2, 0, 0, 0); None when the text is not a dotted number."""
    parts = text.strip().split(".")
    if not parts or not all(p.isdigit() for p in parts):
        return None
    key = [int(p) for p in parts]
    while len(key) < 4:
        key.append(0)
    return tuple(key)


def newest_package(folder):
    """(version, path) of the newest <version>.exe in folder, or None."""
    best = None
    if os.path.isdir(folder):
        for name in os.listdir(folder):
            path = os.path.join(folder, name)
            if not name.lower().endswith(".exe") or not os.path.isfile(path):
                continue
            key = version_key(name[:-4])
            if key is not None and (best is None or key > best[0]):
                best = (key, name[:-4], path)
    return None if best is None else (best[1], best[2])


class Handler(BaseHTTPRequestHandler):
    packages = "."
    port = 8443

    def do_GET(self):
        parts = [unquote(p) for p in urlsplit(self.path).path.split("/")]
        if parts and parts[-1] == "":
            parts.pop()  # trailing slash; inner empty parts stay (an empty version is "unknown")
        if len(parts) >= 4 and parts[-4].lower() == "updatefile":
            self.update_file(parts[-2], parts[-1])
        elif len(parts) >= 3 and parts[-3].lower() == "files":
            self.send_package(parts[-2], parts[-1])
        else:
            self.send_error(404)

    def update_file(self, version, app_number):
        answer = {"Serial": None, "Dkey": None, "FileUrl": None, "Length": 0,
                  "Version": version, "Status": 0, "ResponseDescription": "No newer version."}
        asked = version_key(version)
        found = newest_package(os.path.join(self.packages, app_number)) if NAME.match(app_number) else None
        if found is not None and (asked is None or version_key(found[0]) > asked):
            answer.update(
                Version=found[0],
                FileUrl="https://127.0.0.1:%d/files/%s/%s.exe" % (self.port, app_number, found[0]),
                Length=os.path.getsize(found[1]),
                Status=1,
                ResponseDescription="Update available.")
        self.send_bytes(json.dumps(answer).encode("utf-8"), "application/json; charset=utf-8")

    def send_package(self, app_number, name):
        path = os.path.join(self.packages, app_number, name)
        if not (NAME.match(app_number) and NAME.match(name) and os.path.isfile(path)):
            self.send_error(404)
            return
        with open(path, "rb") as f:
            self.send_bytes(f.read(), "application/octet-stream")

    def send_bytes(self, body, content_type):
        self.send_response(200)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


def main():
    parser = argparse.ArgumentParser(description="Stand-in for the maker's update service.")
    parser.add_argument("--port", type=int, default=8443)
    parser.add_argument("--packages", required=True, help="folder holding <appNumber>/<version>.exe")
    parser.add_argument("--cert", required=True, help="certificate (PEM)")
    parser.add_argument("--key", required=True, help="private key (PEM)")
    args = parser.parse_args()

    Handler.packages = os.path.abspath(args.packages)
    Handler.port = args.port
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(args.cert, args.key)
    # Handshake on first read, i.e. in the request's own thread, so a stuck client blocks no one.
    server.socket = context.wrap_socket(server.socket, server_side=True, do_handshake_on_connect=False)
    print("update server on https://127.0.0.1:%d/ serving %s" % (args.port, Handler.packages), flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass
    finally:
        server.server_close()
    return 0


if __name__ == "__main__":
    sys.exit(main())
