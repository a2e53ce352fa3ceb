#!/usr/bin/python3
# Stands in for the data center's Subversion dump CGI: svnadmin dump of a revision range into the
# collection's dump folder (file dumpN or dumpN-M), the list of those files, svnadmin load of one
# back into the repository, and their deletion (all of them when no range is given).
import os, sys
sys.path.insert(0, os.path.join(os.path.dirname(os.path.abspath(__file__)), ".."))
from dclib import main, job, collection, folder, run, out, table


def dump_file(name, data):
    start, end = data.get("StartRevision", ""), data.get("EndRevision", "")
    if not start.isdigit() or not (end == "" or end.isdigit()):
        raise ValueError("リビジョンが正しくありません。")
    return os.path.join(folder("dump", name), "dump" + start + ("" if end in ("", start) else "-" + end))


def handle(data):
    name, kind = collection(data), job()
    dumps, svn = folder("dump", name), folder("svn", name)
    if not os.path.isdir(svn):
        raise FileNotFoundError("リポジトリがありません: " + name)
    if kind == "DUMP_LIST_SUBVERSION":
        files = sorted(os.listdir(dumps)) if os.path.isdir(dumps) else []
        table(["ファイル名", "サイズ"], [[f, os.path.getsize(os.path.join(dumps, f))] for f in files])
        return
    if kind == "SUBVERSION_REPOSITORY_DUMPOUT":
        target = dump_file(name, data)
        os.makedirs(dumps, exist_ok=True)
        rng = data["StartRevision"] + ":" + (data.get("EndRevision") or data["StartRevision"])
        args = ["svnadmin", "dump", "-q", "-r", rng] + ([data["Option"]] if data.get("Option") else [])
        with open(target + ".tmp", "wb") as f:
            run(*args, svn, stdout=f)
        os.replace(target + ".tmp", target)
    elif kind == "SUBVERSION_REPOSITORY_DUMPLOAD":
        with open(dump_file(name, data), "rb") as f:
            run("svnadmin", "load", "-q", svn, stdin=f)
    elif kind == "SUBVERSION_REPOSITORY_DUMPDELETE":
        if data.get("StartRevision"):
            os.remove(dump_file(name, data))
        elif os.path.isdir(dumps):
            for f in os.listdir(dumps):
                os.remove(os.path.join(dumps, f))
    else:
        raise ValueError("不明な処理: " + kind)
    out("<p>完了</p>")


main(handle)
