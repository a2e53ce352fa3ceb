#!/usr/bin/python3
# Stands in for the data center's mail CGI (sends a notice to a collection's users): no SMTP here,
# the message is appended to the spool file DATACENTER_DIR/mail/spool in mbox form.
import email.utils, os, sys, time
sys.path.insert(0, os.path.join(os.path.dirname(os.path.abspath(__file__)), ".."))
from dclib import main, collection, folder, sjis, out


def handle(data):
    name = collection(data)
    head = [("To", sjis(data["Address"])), ("Subject", sjis(data["Title"])),
            ("Date", email.utils.formatdate(localtime=True)), ("X-Collection", name),
            ("X-Version", sjis(data.get("Version", ""))), ("Content-Type", "text/plain; charset=utf-8")]
    body = [sjis(data["Message"]), sjis(data.get("ViewFile", "")), sjis(data.get("Footer", "")),
            "有効期間: %s" % data.get("Validity", "")]
    spool = folder("mail", "spool")
    os.makedirs(os.path.dirname(spool), exist_ok=True)
    with open(spool, "a", encoding="utf-8") as f:
        f.write("From datacenter %s\n" % time.asctime())
        f.write("".join("%s: %s\n" % h for h in head) + "\n" + "\n\n".join(body) + "\n\n")
    out("<p> --- Send Complete --- </p>")


main(handle)
