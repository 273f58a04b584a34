#!/usr/bin/env python3
"""Stand-in for the releases server: answers every GET with the latest release as JSON.
Usage: releases.py PORT TAG URL"""
import http.server, json, sys

port, tag, url = int(sys.argv[1]), sys.argv[2], sys.argv[3]
body = json.dumps({"tag_name": tag, "html_url": url}).encode()

class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        self.send_response(200)
        self.end_headers()
        self.wfile.write(body)

http.server.HTTPServer(("127.0.0.1", port), Handler).serve_forever()
