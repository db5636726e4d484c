#!/usr/bin/env python3
"""Stand-in for the game site (client.games.example), a server this machine cannot reach.

Serves http://client.games.example/resource/<rid> on 127.0.0.1; the program reaches it through
http_proxy=http://127.0.0.1:PORT, so the request line carries the full URL. The page's script calls
client_api.runGame(<gid>, <gametype>, '<name>', '<resource URL>'), the form Config.getGameResUrl and
Config.getGameInfo read. The games come from CATALOGUE, one a line: rid,gid,gametype,name,resource URL.
An unknown rid gets 404.

Usage: gamesite.py CATALOGUE [PORT]   (default port 8080)
"""
import html
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlsplit


def load(path):
    games = {}
    with open(path, encoding="utf-8") as f:
        for line in f:
            if line.strip():
                rid, gid, gametype, name, url = [part.strip() for part in line.split(",", 4)]
                games[rid] = (gid, gametype, name, url)
    return games


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        path = urlsplit(self.path).path
        game = self.server.games.get(path[len("/resource/"):]) if path.startswith("/resource/") else None
        if game is None:
            self.send_error(404)
            return
        gid, gametype, name, url = game
        body = ("<html><head><meta charset=\"utf-8\"><title>%s</title></head><body>\n"
                "<script>\nclient_api.runGame(%s, %s, '%s', '%s');\n</script>\n</body></html>\n"
                % (html.escape(name), gid, gametype, name, url)).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/html; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    server = HTTPServer(("127.0.0.1", int(sys.argv[2]) if len(sys.argv) > 2 else 8080), Handler)
    server.games = load(sys.argv[1])
    print("game site stand-in on http://127.0.0.1:%d/ with %d games" % (server.server_port, len(server.games)))
    sys.stdout.flush()
    server.serve_forever()
