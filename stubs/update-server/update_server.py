#!/usr/bin/env python3
"""Stand-in for the program's update server, the folder that Galleto.Updater's UpdateHelper reads.

GET <folder url>/<release file> answers the release XML that UpdateHelper.CheckForUpdate deserializes:
<ReleaseInfo><Version/><Revision/><Setupx86FileName/><Setupx64FileName/><VersionDetailList><VersionDetail/>..
announcing the version given here. Any other GET <folder url>/<name> serves the file <name> from --folder (the
setups the release names), else 404.

    python3 update_server.py [--port N] [--version V.R] [--file NAME] [--folder DIR] [--detail TEXT]...

--port (else GALLETO_UPDATE_PORT, else 8082; 0 takes a free port) on 127.0.0.1, printed as "listening on <url>".
--version (else GALLETO_UPDATE_VERSION, else 5.3, the program's own version): the version and revision announced.
--file (else GALLETO_UPDATE_FILE, else release.xml): the name the program asks the release XML under.
--folder: the folder whose files are served; --detail: a line of the release notes (repeatable).
"""
import argparse, os, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape


def release_xml(version, revision, details):
    lines = "".join("<VersionDetail>%s</VersionDetail>" % escape(d) for d in details)
    return ('<?xml version="1.0" encoding="utf-8"?><ReleaseInfo><Version>%d</Version><Revision>%d</Revision>'
            '<Setupx86FileName>GalleToSetup_%d.%d_x86.exe</Setupx86FileName>'
            '<Setupx64FileName>GalleToSetup_%d.%d_x64.exe</Setupx64FileName>'
            '<VersionDetailList>%s</VersionDetailList></ReleaseInfo>'
            % (version, revision, version, revision, version, revision, lines))


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        name = self.path.split("?")[0].rstrip("/").rsplit("/", 1)[-1]
        config = self.server.config
        if name == config.file:
            return self.answer(200, "application/xml", release_xml(*config.announced, config.detail).encode("utf-8"))
        path = os.path.join(config.folder, name) if config.folder and name not in ("", ".", "..") else None
        if path and os.path.isfile(path):
            with open(path, "rb") as served:
                return self.answer(200, "application/octet-stream", served.read())
        self.answer(404, "text/plain", b"not found")

    def answer(self, status, content_type, payload):
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(payload)))
        self.end_headers()
        self.wfile.write(payload)


def main():
    parser = argparse.ArgumentParser(description="Update server stand-in serving the release XML")
    parser.add_argument("--port", type=int, default=int(os.environ.get("GALLETO_UPDATE_PORT", "8082")))
    parser.add_argument("--version", default=os.environ.get("GALLETO_UPDATE_VERSION", "5.3"))
    parser.add_argument("--file", default=os.environ.get("GALLETO_UPDATE_FILE", "release.xml"))
    parser.add_argument("--folder")
    parser.add_argument("--detail", action="append")
    config = parser.parse_args()
    try:
        version, _, revision = config.version.partition(".")
        config.announced = (int(version), int(revision or 0))
    except ValueError:
        parser.error("--version must read VERSION.REVISION, e.g. 5.4")
    config.detail = config.detail or ["Version %d.%d" % config.announced]
    server = ThreadingHTTPServer(("127.0.0.1", config.port), Handler)
    server.config = config
    print("listening on http://127.0.0.1:%d/" % server.server_address[1], flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
