#!/usr/bin/env python3
"""Stand-in for the OMDb web service, for this machine only: answers title, id and episode
look-ups from catalogue.json beside it, and serves poster.png for every poster URL it gives.

Usage: python3 omdb.py KEY [PORT]. It accepts the one API key KEY, listens on 127.0.0.1
(PORT 0 or none takes a free port) and prints its address on the first line.
"""
import json, os, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

HERE = os.path.dirname(os.path.abspath(__file__))
with open(os.path.join(HERE, "catalogue.json"), encoding="utf-8") as f:
    CATALOGUE = json.load(f)
KEY = sys.argv[1]
NOT_FOUND = {"Response": "False", "Error": "Movie not found!"}


def find(query):
    """The record, or episode of a show, that the query names; None when there is none."""
    title, imdb_id = query.get("t", "").lower(), query.get("i", "")
    record = next((r for r in CATALOGUE if (imdb_id and r["imdbID"] == imdb_id) or (not imdb_id and r["Title"].lower() == title)), None)
    if record is None:
        return None
    show = {k: v for k, v in record.items() if k != "Episodes"}
    if "Season" not in query and "Episode" not in query:
        return show
    try:
        season, episode = int(query["Season"]), int(query["Episode"])
        found = record.get("Episodes", {})[str(season)][episode - 1] if episode > 0 else None
    except (KeyError, ValueError, IndexError):
        return None
    return found and dict(show, **found, Season=str(season), Episode=str(episode), seriesID=record["imdbID"], Type="episode")


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        if url.path.startswith("/poster/"):
            with open(os.path.join(HERE, "poster.png"), "rb") as f:
                return self.answer(200, f.read(), "image/png")
        query = {k: v[0] for k, v in parse_qs(url.query).items()}
        if query.get("apikey") != KEY:
            return self.answer(401, {"Response": "False", "Error": "Invalid API key!"})
        record = find(query)
        if record is None:
            return self.answer(200, NOT_FOUND)
        base = "http://%s:%d" % self.server.server_address[:2]
        if record["Poster"].startswith("/"):
            record["Poster"] = base + record["Poster"]
        self.answer(200, dict(record, Response="True"))

    def answer(self, status, body, kind="application/json; charset=utf-8"):
        data = body if isinstance(body, bytes) else json.dumps(body).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[2]) if len(sys.argv) > 2 else 0), Handler)
    print("http://127.0.0.1:%d/" % server.server_address[1], flush=True)
    server.serve_forever()
