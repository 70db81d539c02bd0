#!/usr/bin/env python3
"""Stands in for the APOD web site (http://antwrp.gsfc.nasa.gov/apod/ and its search) and for
http://www.microsoft.com, which APOD asks to know that it is online. The program reaches it as its
HTTP proxy (http_proxy=http://127.0.0.1:PORT). Every answer is built from apod_archive.json beside
this file; pictures and thumbnails are drawn here, as PNG, at the archived sizes.

Start: python3 apod_site.py PORT (0 takes a free port); it prints the port it listens on."""
import datetime
import json
import os
import re
import struct
import sys
import zlib
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import unquote_plus, urlsplit

with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "apod_archive.json")) as archive:
    DAYS = {}
    for entry in json.load(archive):
        entry["day"] = datetime.date.fromisoformat(entry["date"])
        entry["long"] = "%d %s %d" % (entry["day"].year, entry["day"].strftime("%B"), entry["day"].day)
        DAYS[entry["day"].strftime("%y%m%d")] = entry
NEWEST = max(DAYS.values(), key=lambda entry: entry["day"])

PAGE = """<html>
<head><title>APOD: {long} - {title}</title></head>
<body>
<center>
<h1>Astronomy Picture of the Day</h1>
<p>{long}<br>
<a href="image/{yymm}/{yymmdd}.jpg"><IMG SRC="image/{yymm}/{yymmdd}.jpg" alt="{title}"></a>
</center>
<center>
<b> {title} </b> <br>
<b> Credit: </b> <a href="{link}">{credit}</a>
</center> <p>
<b> Explanation: </b> {explanation}
<p>
</body>
</html>
"""


def find(yymmdd):
    """The archived day; today's is the newest, as astropix.html is."""
    if yymmdd == datetime.date.today().strftime("%y%m%d"):
        return NEWEST
    return DAYS.get(yymmdd)


def page(entry):
    yymmdd = entry["day"].strftime("%y%m%d")
    link = "http://www.nasa.gov/" if entry["credit"] == "NASA" else "http://www.example.org/"
    return PAGE.format(yymm=yymmdd[:4], yymmdd=yymmdd, link=link, **entry)


def picture(entry, width, height):
    """A PNG of that size: from the day's colour at the top to its negative at the bottom."""
    crc = zlib.crc32(entry["date"].encode())
    top = [crc & 255, crc >> 8 & 255, crc >> 16 & 255]
    rows = b"".join(b"\0" + bytes(c + (255 - 2 * c) * y // max(height - 1, 1) for c in top) * width
                    for y in range(height))

    def chunk(kind, data):
        return struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data))
    return (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", width, height, 8, 2, 0, 0, 0))
            + chunk(b"IDAT", zlib.compress(rows)) + chunk(b"IEND", b""))


def search(words):
    lines = []
    for yymmdd, entry in sorted(DAYS.items(), key=lambda item: item[1]["day"]):
        text = (entry["title"] + " " + re.sub("<[^>]*>", "", entry["explanation"])).lower()
        if all(word in text for word in words):
            lines.append("<p><a href=http://antwrp.gsfc.nasa.gov/apod/ap%s.html>ap%s.html</a> APOD: %s - %s\n"
                         % (yymmdd, yymmdd, entry["long"], entry["title"]))
    return "<html><body>\n%s</body></html>\n" % ("".join(lines) or "Nothing found\n")


def category(name):
    lines = ['<p> <a href="ap%s.html">APOD: %s - %s</a><br>\n' % (entry["day"].strftime("%y%m%d"), entry["long"], entry["title"])
             for entry in sorted(DAYS.values(), key=lambda entry: entry["day"]) if name in entry["categories"]]
    if lines:
        return "<html><body>\n<h2>APOD: %s</h2>\nIndexed by the APOD editors\n%s</body></html>\n" % (name, "".join(lines))


def answer(host, path, query):
    """(content type, body) for a request, or None when the site has no such page."""
    if host == "www.microsoft.com":
        return "text/html", "<html><body>Microsoft</body></html>\n"
    if host != "antwrp.gsfc.nasa.gov":
        return None
    if path == "/cgi-bin/apod/apod_search":
        return "text/html", search(unquote_plus(query).lower().split())
    if path == "/apod/astropix.html":
        return "text/html", page(NEWEST)
    match = re.fullmatch(r"/apod/ap(\d{6})\.html", path)
    if match and find(match.group(1)):
        return "text/html", page(find(match.group(1)))
    match = re.fullmatch(r"/apod/(image/\d{4}/|calendar/S_)(\d{6})\.jpg", path)
    entry = match and find(match.group(2))
    if entry:
        scale = 8 if match.group(1) == "calendar/S_" else 1
        return "image/png", picture(entry, entry["size"][0] // scale, entry["size"][1] // scale)
    match = re.fullmatch(r"/apod/(\w+)\.html", path)
    body = match and category(match.group(1))
    return body and ("text/html", body)


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        found = answer(url.hostname or self.headers.get("Host", "").split(":")[0], url.path, url.query)
        content_type, body = found or ("text/html", "<html><body>404 Not Found</body></html>\n")
        body = body if isinstance(body, bytes) else body.encode()
        self.send_response(200 if found else 404)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
    print(server.server_address[1], flush=True)
    server.serve_forever()
