#!/usr/bin/env python3
"""Stands in for a Basecamp account's server: the XML API that the uploader uses (JOBS.md).
`python3 basecamp.py PORT` serves http://127.0.0.1:PORT/ with the account in basecamp.json beside it.
Uploads, new messages and attachments are kept in memory, and each write prints one line."""
import base64, json, os, re, sys
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

ACCOUNT = json.load(open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "basecamp.json")))
ITEM = {"categories": "category", "people": "person"}
UPLOADS = {}
ATTACHMENTS = {}  # message id: its attachments


def element(tag, value):
    e = ET.Element(tag)
    if isinstance(value, list):
        e.set("type", "array")
        e.extend(element(ITEM.get(tag, tag[:-1]), v) for v in value)
    elif isinstance(value, dict):
        e.extend(element(k, v) for k, v in value.items())
    else:
        if isinstance(value, int):
            e.set("type", "integer")
        e.text = str(value)
    return e


class Handler(BaseHTTPRequestHandler):
    def reply(self, status, body, *headers):
        self.send_response(status)
        for header in headers + (("Content-Length", str(len(body.encode()))),):
            self.send_header(*header)
        self.end_headers()
        self.wfile.write(body.encode())

    def do_GET(self):
        path, _, query = self.path.partition("?")
        m = re.fullmatch(r"/projects/(\d+)/(posts|categories|people)\.xml", path)
        project = self.project(m and m.group(1))
        if path == "/":
            self.reply(200, "Basecamp stand-in")
        elif self.refused():
            pass
        elif path == "/projects.xml":
            self.send_xml("projects", [{k: p[k] for k in ("id", "name", "company")} for p in ACCOUNT["projects"]])
        elif not project:
            self.reply(404, "Not found")
        elif m.group(2) == "posts":
            self.send_xml("posts", [dict(p, **{"attachments-count": len(ATTACHMENTS.get(p["id"], [])),
                                              "attachments": ATTACHMENTS.get(p["id"], [])}) for p in project["posts"]])
        else:
            self.send_xml(m.group(2), [c for c in project[m.group(2)] if query != "type=post" or c["type"] == "PostCategory"])

    def do_POST(self):
        m = re.fullmatch(r"/projects/(\d+)/posts\.xml", self.path)
        project = self.project(m and m.group(1))
        if self.refused():
            return
        body = self.rfile.read(int(self.headers["Content-Length"]))
        if self.path == "/upload":
            UPLOADS[str(len(UPLOADS) + 1)] = body
            print("upload %d: %d bytes" % (len(UPLOADS), len(body)), flush=True)
            return self.reply(201, '<?xml version="1.0" encoding="UTF-8"?><upload><id>%d</id></upload>' % len(UPLOADS))
        if not project:
            return self.reply(404, "Not found")
        request = ET.fromstring(body)
        post = {"id": max(p["id"] for q in ACCOUNT["projects"] for p in q["posts"]) + 1}
        post.update((k, request.findtext("post/" + k)) for k in ("title", "body", "category-id"))
        if self.attach(post, request, "new message %(id)d %(title)r in project " + str(project["id"]) + ", category %(category-id)s"):
            project["posts"].append(post)
            self.reply(201, "Created", ("Location", "http://%s/posts/%d.xml" % (self.headers["Host"], post["id"])))

    def do_PUT(self):
        if self.refused():
            return
        request = ET.fromstring(self.rfile.read(int(self.headers["Content-Length"])))
        posts = [(q, p) for q in ACCOUNT["projects"] for p in q["posts"] if self.path == "/posts/%d.xml" % p["id"]]
        if not posts:
            self.reply(404, "Not found")
        elif self.attach(posts[0][1], request, "message %(id)d in project " + str(posts[0][0]["id"])):
            self.reply(200, "OK")

    def send_xml(self, tag, items):
        self.reply(200, ET.tostring(element(tag, items), encoding="unicode"), ("Content-Type", "application/xml"))

    def refused(self):
        account = base64.b64encode(("%(user)s:%(password)s" % ACCOUNT).encode()).decode()
        if self.headers["Authorization"] != "Basic " + account:
            self.reply(401, "Unauthorized", ("WWW-Authenticate", 'Basic realm="Basecamp"'))
            return True

    def project(self, project_id):
        return next((p for p in ACCOUNT["projects"] if str(p["id"]) == project_id), None)

    def attach(self, post, request, what):
        files = request.findall("attachments/file")
        if any(f.findtext("file") not in UPLOADS for f in files):
            return self.reply(422, "Unknown upload")
        added = [{"original-filename": f.findtext("original-filename"), "content-type": f.findtext("content-type"),
                  "byte-size": len(UPLOADS[f.findtext("file")])} for f in files]
        ATTACHMENTS.setdefault(post["id"], []).extend(added)
        print(what % post + ": attached %s; notified %s" % (
            ", ".join("%s (%s, %d bytes)" % tuple(a.values()) for a in added),
            ", ".join(n.text for n in request.findall("notify"))), flush=True)
        return True


ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
