"""Stands in for the Twitter REST API (v1 statuses/user_timeline.json), the short-link hosts and
twitpic.com, reached as an HTTP proxy. Serves the statuses in timelines.json and the pictures in
twitpic/, on 127.0.0.1:8123."""
import json, os
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

HERE = os.path.dirname(os.path.abspath(__file__))
with open(os.path.join(HERE, "timelines.json")) as f:
    STATUSES = json.load(f)
LINKS = {u["url"]: u["expanded_url"] for s in STATUSES for u in s["entities"]["urls"]}


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def do_GET(self):
        url = urlsplit(self.path)
        query = parse_qs(url.query)
        if url.netloc == "api.twitter.com" and url.path == "/1/statuses/user_timeline.json":
            name = query.get("screen_name", [""])[0].lower()
            since = int(query.get("since_id", ["0"])[0])
            found = [s for s in STATUSES if s["user"]["screen_name"].lower() == name]
            if not found:
                return self.answer(404, b'{"error":"Not found"}', "application/json")
            found = sorted((s for s in found if s["id"] > since), key=lambda s: -s["id"])
            return self.answer(200, json.dumps(found).encode(), "application/json")
        if self.path in LINKS:
            return self.answer(301, location=LINKS[self.path])
        picture = os.path.join(HERE, "twitpic", os.path.basename(url.path) + ".png")
        if url.netloc == "twitpic.com" and url.path.startswith("/show/full/") and os.path.isfile(picture):
            with open(picture, "rb") as f:
                return self.answer(200, f.read(), "image/png")
        if self.path in LINKS.values():
            return self.answer(200, b"<html></html>", "text/html")
        self.answer(404, b"not found")

    def answer(self, code, body=b"", kind="text/plain", location=None):
        self.send_response(code)
        if location:
            self.send_header("Location", location)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


ThreadingHTTPServer(("127.0.0.1", 8123), Handler).serve_forever()
