# Shared part of the data center's CGI stand-ins (cgi/*.cgi): the posted form, the folders of a
# collection and the HTML replies the client parsers of MSSSWebDavQueueClientClass read.
# DATACENTER_DIR holds dav/ (WebDAV folders), svn/ (repositories), dump/, cache/, mail/.
import base64
import html
import os
import subprocess
import sys
import urllib.parse

ROOT = os.environ.get("DATACENTER_DIR", "/tmp/mjsss3-datacenter")
DAV = os.path.join(ROOT, "dav")


def job():
    return os.environ.get("QUERY_STRING", "")


def form():
    size = int(os.environ.get("CONTENT_LENGTH") or 0)
    body = sys.stdin.buffer.read(size).decode("utf-8") if size else ""
    return {k: v[0] for k, v in urllib.parse.parse_qs(body, keep_blank_values=True).items()}


def sjis(value):
    """Fields sent as Shift_JIS bytes in Base64 without padding."""
    return base64.b64decode(value + "=" * (-len(value) % 4)).decode("shift_jis")


def collection(data):
    name = os.path.basename(data.get("TargetRepository", "").strip("/"))
    if not name:
        raise ValueError("TargetRepository がありません。")
    return name


def folder(kind, name):
    return os.path.join(DAV if kind == "dav" else os.path.join(ROOT, kind), name)


def run(*args, stdin=None, stdout=subprocess.PIPE):
    done = subprocess.run(args, stdin=stdin, stdout=stdout, stderr=subprocess.PIPE)
    if done.returncode != 0:
        raise RuntimeError(done.stderr.decode("utf-8", "replace").strip() or args[0])
    return done.stdout


def out(text):
    sys.stdout.write(text + "\n")
    sys.stdout.flush()


def table(header, rows):
    out("<table>")
    for row in [header] + rows:
        out("<tr><td>" + "</td><td>".join(html.escape(str(c)) for c in row) + "</td></tr>")
    out("</table>")


def main(handler):
    """Runs one job; a failed job ends without "</html>", the mark the client takes for a whole page."""
    sys.stdout.write("Content-Type: text/html; charset=utf-8\r\n\r\n<html><body>\n")
    try:
        handler(form())
    except Exception as e:
        out("<p>エラー: %s</p>" % html.escape(str(e)))
        return
    out("</body></html>")
