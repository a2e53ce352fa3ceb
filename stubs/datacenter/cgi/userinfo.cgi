#!/usr/bin/python3
# Stands in for the data center's user-info CGIs: a file per collection with one line per client
# (serial code and the status it reports). WAVE_USERINFO writes a client's line (Command delete
# drops it); WAVE_USERLIST answers "serial:last update" rows.
import os, sys
sys.path.insert(0, os.path.join(os.path.dirname(os.path.abspath(__file__)), ".."))
from dclib import main, job, collection, folder, sjis, table

FIELDS = ["SerialCode", "UserName", "Version", "LastResult", "LastDateTime",
          "MaxCapacity", "UsedSize", "TrialFlag", "TrialBegin", "TrialEnd"]


def handle(data):
    path = folder("userinfo", collection(data))
    users = {}
    if os.path.exists(path):
        with open(path, encoding="utf-8") as f:
            users = {l.split("\t")[0]: l.rstrip("\n").split("\t") for l in f if l.strip()}
    if job() == "WAVE_USERLIST":
        rows = [["%s:%s" % (u[0], "".join(c for c in u[4] if c.isdigit()))] for u in users.values()]
        table(["ユーザーIDと更新日時"], rows)
        return
    if job() != "WAVE_USERINFO":
        raise ValueError("不明な処理: " + job())
    user = [sjis(data.get(k, "")).replace("\t", " ").replace("\n", " ") for k in FIELDS]
    if not user[0]:
        raise ValueError("SerialCode がありません。")
    users.pop(user[0], None)
    if data.get("Command") != "delete":
        users[user[0]] = user
    os.makedirs(os.path.dirname(path), exist_ok=True)
    with open(path, "w", encoding="utf-8") as f:
        f.writelines("\t".join(u) + "\n" for u in users.values())
    table(FIELDS[:2], [u[:2] for u in users.values()])


main(handle)
