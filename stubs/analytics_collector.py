#!/usr/bin/env python3
"""Stand-in for WordSlide's analytics collection server (not the real one).

Listens on 127.0.0.1 (port from the first argument, 8765 by default) and prints each event that
AnalyticsController POSTs, one line each. Point the game at it with
WORDSLIDE_ANALYTICS_URL=http://127.0.0.1:8765
"""
import json
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer


class Collector(BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        try:
            event = json.loads(body)
            print(f"{self.path} {event['event']} user={event['user_id']} "
                  f"time={event['time']} {json.dumps(event['parameters'])}", flush=True)
        except (ValueError, KeyError):
            print(f"{self.path} unreadable event: {body!r}", flush=True)
        self.send_response(204)
        self.end_headers()

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8765
    print(f"collecting on http://127.0.0.1:{port}", flush=True)
    HTTPServer(("127.0.0.1", port), Collector).serve_forever()
