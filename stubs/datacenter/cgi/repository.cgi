#!/usr/bin/python3
# Stands in for the data center's repository administration CGI: creates (with the data center's empty
# /ExpandList), deletes and recreates a collection's WebDAV folder and Subversion repository (svnadmin).
# Job = query string.
import os, shutil, sys
sys.path.insert(0, os.path.join(os.path.dirname(os.path.abspath(__file__)), ".."))
from dclib import main, job, collection, folder, run, out


def create_svn(name):
    os.makedirs(os.path.dirname(folder("svn", name)), exist_ok=True)
    run("svnadmin", "create", folder("svn", name))


def handle(data):
    name, kind = collection(data), job()
    dav, svn = folder("dav", name), folder("svn", name)
    if kind == "WEBDAV_REPOSITORY_CREATE_WITH_INIT":
        if os.path.exists(dav) or os.path.exists(svn):
            raise FileExistsError("既に存在します: " + name)
        os.makedirs(dav)
        open(os.path.join(dav, "ExpandList"), "w").close()
        create_svn(name)
    elif kind in ("WEBDAV_REPOSITORY_DELETE", "WEBDAV_REPOSITORY_RECREATE"):
        shutil.rmtree(dav)
        if kind == "WEBDAV_REPOSITORY_RECREATE":
            os.makedirs(dav)
    elif kind in ("SUBVERSION_REPOSITORY_DELETE", "SUBVERSION_REPOSITORY_RECREATE"):
        shutil.rmtree(svn)
        if kind == "SUBVERSION_REPOSITORY_RECREATE":
            create_svn(name)
    else:
        raise ValueError("不明な処理: " + kind)
    out("<p>完了</p>")


main(handle)
