#!/usr/bin/env python3
"""Stand-in for the public price ticker, which can't be reached here: python3 stubs/ticker.py PORT DATAFILE.
An HTTP proxy on 127.0.0.1 (PORT 0: a free one, printed): GET /v1/ticker/<id>/ of any host
answers [DATAFILE's entry whose "id" is <id>], else 404. DATAFILE is read on every request."""
import json, re, sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlsplit


class Ticker(BaseHTTPRequestHandler):
    def do_GET(self):
        match = re.fullmatch(r"/v1/ticker/([^/]+)/?", urlsplit(self.path).path)
        with open(sys.argv[2]) as data:
            coins = [coin for coin in json.load(data) if match and coin.get("id") == match.group(1)]
        status, body = (200, coins[:1]) if coins else (404, {"error": "id not found"})
        payload = json.dumps(body).encode()
        self.send_response(status)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(payload)))
        self.end_headers()
        self.wfile.write(payload)


server = HTTPServer(("127.0.0.1", int(sys.argv[1])), Ticker)
print(server.server_address[1], flush=True)
server.serve_forever()
