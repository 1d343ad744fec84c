#!/usr/bin/env python3
"""Stand-in for VPTool's online update server (the program's update addresses point at it from sys.ini).

Serves a folder over HTTP on 127.0.0.1: version.json, {"version": "<a.b.c.d>"}, which
Control.DownloadJsonFromUrl reads into m_sCloudVersion, and the installer file that
Control.GetFileSizeUrl measures (HEAD) and Control.DownloadMsiFromUrl downloads.

    python3 update_server.py [--port 8080] [--dir www] [--version a.b.c.d]

--version answers version.json with that version instead of the folder's file.
--port 0 takes a free port. The first line printed names the address it listens on.
"""
import argparse
import functools
import io
import http.server
import json
import os

parser = argparse.ArgumentParser(description="stand-in update server on 127.0.0.1")
parser.add_argument("--port", type=int, default=8080)
parser.add_argument("--dir", default=os.path.join(os.path.dirname(os.path.abspath(__file__)), "www"))
parser.add_argument("--version", help="version to announce in version.json")
args = parser.parse_args()


class Handler(http.server.SimpleHTTPRequestHandler):
    def send_head(self):
        if args.version and self.path.split("?")[0] == "/version.json":
            body = json.dumps({"version": args.version}).encode()
            self.send_response(200)
            self.send_header("Content-Type", "application/json")
            self.send_header("Content-Length", str(len(body)))
            self.end_headers()
            return io.BytesIO(body)
        return super().send_head()


server = http.server.ThreadingHTTPServer(("127.0.0.1", args.port), functools.partial(Handler, directory=args.dir))
print("listening on http://127.0.0.1:%d/ serving %s" % (server.server_address[1], args.dir), flush=True)
server.serve_forever()
