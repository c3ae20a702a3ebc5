#!/usr/bin/env python3
# Stand-in for the update server, for local runs and tests only: answers the check-update POST on
# 127.0.0.1, computing is_update and is_force_update from the client_version it is sent.
import argparse
import json
from http.server import BaseHTTPRequestHandler, HTTPServer

PATH = "/apis/school/apps/torbevik_edu_gen_4_windows/check_update/"


def parts(version):
    return [int(p) for p in version.split(".")]


def answer(args, body):
    client = body.get("client_version") or ""
    if not client:
        return {"result": {"result": False, "code": 400, "message": "client_version is missing"}, "data": None}
    is_update = parts(client) < parts(args.version)
    return {"result": {"result": True, "code": 200, "message": "OK"},
            "data": {"client_version": client, "server_version": args.version, "is_update": is_update,
                     "is_force_update": parts(client) < parts(args.min_version),
                     "link_download": args.link if is_update else ""}}


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        if self.path != PATH:
            self.send_error(404)
            return
        raw = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        payload = json.dumps(answer(self.server.args, json.loads(raw or b"{}"))).encode()
        self.send_response(200)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(payload)))
        self.end_headers()
        self.wfile.write(payload)


if __name__ == "__main__":
    parser = argparse.ArgumentParser()
    parser.add_argument("--port", type=int, default=8000)
    parser.add_argument("--version", required=True)
    parser.add_argument("--min-version", required=True)
    parser.add_argument("--link", required=True)
    args = parser.parse_args()
    server = HTTPServer(("127.0.0.1", args.port), Handler)
    server.args = args
    server.serve_forever()
