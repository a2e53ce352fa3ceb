#!/usr/bin/python3
# Stands in for the data center's mail CGI (sends a notice to a collection's users): no SMTP here,
# the message is appended to the spool file DC_ROOT/mail/spool in mbox form.
import email.message, email.utils, os, sys, time
sys.path.insert(0, os.path.join(os.path.dirname(os.path.abspath(__file__)), ".."))
from dclib import main, collection, folder, sjis, out


def handle(data):
    name = collection(data)
    msg = email.message.EmailMessage()
    msg["To"] = sjis(data["Address"])
    msg["Subject"] = sjis(data["Title"])
    msg["Date"] = email.utils.formatdate(localtime=True)
    msg["X-Collection"] = name
    msg["X-Version"] = sjis(data.get("Version", ""))
    body = [sjis(data["Message"]), sjis(data.get("ViewFile", "")), sjis(data.get("Footer", ""))]
    msg.set_content("\n\n".join(body) + "\n有効期間: %s\n" % data.get("Validity", ""), cte="8bit")
    spool = folder("mail", "spool")
    os.makedirs(os.path.dirname(spool), exist_ok=True)
    with open(spool, "a", encoding="utf-8") as f:
        f.write("From datacenter %s\n%s\n" % (time.asctime(), msg.as_string()))
    out("<p> --- Send Complete --- </p>")


main(handle)
