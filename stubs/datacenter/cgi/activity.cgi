#!/usr/bin/python3
# Stands in for the data center's activity cache CGI: a list file per collection of the backup
# activities (the activity folders of its WebDAV folder) with their KBytes. Command refresh
# re-reads one activity, delete drops the list, list answers it (read anew when dropped).
import os, sys
sys.path.insert(0, os.path.join(os.path.dirname(os.path.abspath(__file__)), ".."))
from dclib import main, collection, folder, run, out, table


def size(path):
    return run("du", "-sk", path).decode().split()[0]


def handle(data):
    name, command, activity = collection(data), data.get("Command", ""), data.get("Activity", "")
    dav, cache = folder("dav", name), folder("cache", name + ".activity")
    if not os.path.isdir(dav):
        raise FileNotFoundError("リポジトリがありません: " + name)
    if command == "delete":
        if os.path.exists(cache):
            os.remove(cache)
        out("<p>完了</p>")
        return
    entries = {}
    if os.path.exists(cache):
        with open(cache) as f:
            entries = dict(line.rstrip("\n").split("\t") for line in f if "\t" in line)
    else:
        for d in os.listdir(dav):
            if d.isdigit() and os.path.isdir(os.path.join(dav, d)):
                entries[d] = size(os.path.join(dav, d))
    if command == "refresh":
        path = os.path.join(dav, os.path.basename(activity))
        entries.pop(activity, None)
        if activity and os.path.isdir(path):
            entries[activity] = size(path)
    elif command != "list":
        raise ValueError("不明なコマンド: " + command)
    os.makedirs(os.path.dirname(cache), exist_ok=True)
    with open(cache, "w") as f:
        f.writelines("%s\t%s\n" % e for e in sorted(entries.items()))
    if command == "list":
        table(["アクティビティ", "KByte"], [list(e) for e in sorted(entries.items())])
    else:
        out("<p>完了</p>")


main(handle)
