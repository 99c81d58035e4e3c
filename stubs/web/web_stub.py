#!/usr/bin/env python3
"""Stand-in for the weather service and the update server, on 127.0.0.1.

  /v2/city/lookup?location=TEXT&lang=zh|en   cities whose name holds TEXT
  /v7/weather/now?location=ID&lang=zh|en     that city's current weather
  /update.txt                                the latest version and its download address
The replies are compact JSON in the field order src/Weather.cs reads. Cities and their weather
come from cities.txt beside this file (id|Chinese name|English name|temp|text zh|text en|wind
dir zh|wind dir en|wind scale), read at each request.

usage: web_stub.py [--port 8765] [--version 1.1.0]
"""
import argparse, json, os, urllib.parse
from http.server import BaseHTTPRequestHandler, HTTPServer

CITIES = os.path.join(os.path.dirname(os.path.abspath(__file__)), 'cities.txt')


def cities():
    with open(CITIES, encoding='utf-8') as f:
        return [line.rstrip('\n').split('|') for line in f if line.strip() and not line.startswith('#')]


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urllib.parse.urlparse(self.path)
        q = {k: v[0] for k, v in urllib.parse.parse_qs(url.query).items()}
        en = q.get('lang') == 'en'
        if url.path == '/v2/city/lookup':
            text = q.get('location', '').strip().lower()
            found = [c for c in cities() if text and (text in c[1].lower() or text in c[2].lower())]
            body = {'code': '200', 'location': [{'name': c[2] if en else c[1], 'id': c[0], 'country': 'CN'} for c in found]} \
                if found else {'code': '404'}
        elif url.path == '/v7/weather/now':
            found = [c for c in cities() if c[0] == q.get('location')]
            body = {'code': '404'} if not found else {'code': '200', 'now': {
                'temp': found[0][3], 'text': found[0][5 if en else 4], 'windDir': found[0][7 if en else 6],
                'windScale': found[0][8], 'humidity': '40'}}
        elif url.path == '/update.txt':
            port = self.server.server_address[1]
            data = '%s\nhttp://127.0.0.1:%d/UsbMonitor-%s.zip\n' % (self.server.version, port, self.server.version)
            return self.reply(data.encode())
        else:
            return self.send_error(404)
        self.reply(json.dumps(body, ensure_ascii=False, separators=(',', ':')).encode())

    def log_message(self, *args):
        pass

    def reply(self, data):
        self.send_response(200)
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)


def main():
    ap = argparse.ArgumentParser()
    ap.add_argument('--port', type=int, default=8765)
    ap.add_argument('--version', default='1.1.0')
    args = ap.parse_args()
    server = HTTPServer(('127.0.0.1', args.port), Handler)
    server.version = args.version
    server.serve_forever()


if __name__ == '__main__':
    main()
