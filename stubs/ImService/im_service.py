#!/usr/bin/env python3
"""Stand-in for the online-service (IM) provider that office/services.aspx calls, which cannot be had here.

services.aspx requests <appSetting imservice>service/HttpService?function=importShop&...&shopName=...
and reads the answer as a list of "-quoted values, the 7th being the new shop's id (services_content.aspx
then edits the two script codes services.aspx appends after the 11 values). This answers importShop in
that form, giving each shop a new id; anything else gets 404.
Usage: python3 stubs/ImService/im_service.py [port]   (default 8090; 0 picks a free port). Prints its address.
"""
import itertools
import sys
from datetime import datetime
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

shop_ids = itertools.count(1001)


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        q = {k: v[0] for k, v in parse_qs(url.query).items()}
        if not url.path.endswith("/service/HttpService") or q.get("function") != "importShop":
            self.send_error(404)
            return
        # result, message, function, op, siteId, userId, shopId, shopState, userLoginId, date, expiry
        fields = ["1", "success", "importShop", q.get("op", ""), q.get("siteId", ""), q.get("userId", "0"),
                  str(next(shop_ids)), q.get("shopState", ""), q.get("userLoginId", ""),
                  datetime.now().strftime("%Y-%m-%d"), "2099-12-31"]
        body = ",".join('"%s"' % f.replace('"', "").replace(",", "") for f in fields).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/plain; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, format, *args):
        sys.stderr.write("im-service: %s\n" % (format % args))


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8090), Handler)
    print("im-service on http://127.0.0.1:%d/cimls/" % server.server_address[1], flush=True)
    server.serve_forever()
