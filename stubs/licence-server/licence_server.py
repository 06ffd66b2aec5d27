#!/usr/bin/env python3
"""Stand-in for the licence server (CAM) that Galleto.License.CAM calls; it always refuses.

Every CAM method (POST .../signup_service/<method>, an XML request <XRequest><Data>..</Data><Fingerprint>..</Fingerprint>)
is answered with a well-formed refusal: <XResponse><Data> with Valid false, a Code and a Message that is one of the
program's language keys, and the Fingerprint Galleto.License.CAM verifies, UPPER(SHA1(secret + "-" + SHA1(<Data>..</Data>))).
A request whose own fingerprint does not match is answered 400. No key, setting or date makes a check pass.

    python3 licence_server.py [--port N] [--secret PHRASE] [--code N]

--port (else GALLETO_CAM_PORT, else 8081; 0 takes a free port) on 127.0.0.1, printed as "listening on <url>".
--secret (else GALLETO_CAM_SECRET): the secret phrase that the program signs its CAM requests with.
--code: the refusal Code to answer with (36 is the program's "reached maximum endpoints").
"""
import argparse, datetime, hashlib, os, re, sys
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

# refusal per method: (Code, Message as a key of the program's LanguageHelper)
KEY_REFUSAL = (1, "InvalidLicenseKey")
TRIAL_REFUSAL = (2, "TrialExpired")
REFUSALS = {"get_free_license": TRIAL_REFUSAL, "signup_free": TRIAL_REFUSAL}


def sha1(text):
    return hashlib.sha1(text.encode("utf-8")).hexdigest()


def fingerprint(data_xml, secret):
    normalized = re.sub(r"[ \t\r\n]+", " ", data_xml).strip(" ").replace("> <", "><")
    return sha1(secret + "-" + sha1(normalized)).upper()


def data_text(xml):
    start, end = xml.find("<Data>"), xml.find("</Data>")
    if start < 0 or end < 0:
        raise ValueError("no <Data> element")
    return xml[start:end + len("</Data>")]


def refusal(method, request_root, secret, code_override):
    code, message = REFUSALS.get(method, KEY_REFUSAL)
    if code_override is not None:
        code = code_override
    fields = [("Checkcode", datetime.datetime.now(datetime.timezone.utc).strftime("%Y-%m-%dT%H:%M:%SZ")),
              ("Code", str(code)), ("Message", message)]
    if method != "get_free_license":  # its response has no Valid: an empty LicenseKey refuses it
        fields += [("Valid", "false"), ("UserInfoExists", "false")]
    data = "<Data>" + "".join("<%s>%s</%s>" % (n, v, n) for n, v in fields) + "</Data>"
    root = re.sub(r"Request$", "", request_root) + "Response"
    return '<?xml version="1.0" encoding="UTF-8"?><%s>%s<Fingerprint>%s</Fingerprint></%s>' % (
        root, data, fingerprint(data, secret), root)


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        match = re.search(r"/signup_service/(\w+)$", self.path)
        if not match:
            return self.answer(404, "text/plain", "no such CAM method")
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0)).decode("utf-8")
        try:
            root = ET.fromstring(body.encode("utf-8"))
            signed = root.findtext("Fingerprint")
            if signed != fingerprint(data_text(body), self.server.secret):
                return self.answer(400, "text/plain", "fingerprint does not match")
        except (ET.ParseError, ValueError) as error:
            return self.answer(400, "text/plain", "malformed request: %s" % error)
        self.answer(200, "application/xml", refusal(match.group(1), root.tag, self.server.secret, self.server.code))

    def answer(self, status, content_type, text):
        payload = text.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", content_type + "; charset=utf-8")
        self.send_header("Content-Length", str(len(payload)))
        self.end_headers()
        self.wfile.write(payload)


def main():
    parser = argparse.ArgumentParser(description="Licence server (CAM) stand-in that always refuses")
    parser.add_argument("--port", type=int, default=int(os.environ.get("GALLETO_CAM_PORT", "8081")))
    parser.add_argument("--secret", default=os.environ.get("GALLETO_CAM_SECRET"))
    parser.add_argument("--code", type=int)
    args = parser.parse_args()
    if not args.secret:
        parser.error("a secret phrase is needed (--secret or GALLETO_CAM_SECRET)")
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    server.secret, server.code = args.secret, args.code
    print("listening on http://127.0.0.1:%d/" % server.server_address[1], flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
