#!/usr/bin/python3
# Stands in for the data center's disk usage CGI: KBytes a collection takes (its WebDAV folder and
# Subversion repository, by du). WEBDAV_REPOSITORY_DISKUSAGE_CALC counts anew and keeps the figure;
# WEBDAV_REPOSITORY_DISKUSAGE_SUM answers the kept figure (counting when there is none).
import os, sys
sys.path.insert(0, os.path.join(os.path.dirname(os.path.abspath(__file__)), ".."))
from dclib import main, job, collection, folder, run, out


def handle(data):
    name = collection(data)
    cache = folder("cache", name + ".du")
    if job() == "WEBDAV_REPOSITORY_DISKUSAGE_CALC" or not os.path.exists(cache):
        paths = [p for p in (folder("dav", name), folder("svn", name)) if os.path.isdir(p)]
        if not paths:
            raise FileNotFoundError("リポジトリがありません: " + name)
        size = run("du", "-skc", *paths).decode().splitlines()[-1].split()[0]
        os.makedirs(os.path.dirname(cache), exist_ok=True)
        with open(cache, "w") as f:
            f.write(size)
    with open(cache) as f:
        size = f.read().strip()
    out("<p>%s KByte<BR>" % size)


main(handle)
