/*
 * Stand-in for shell32.dll SHGetFileInfo as 014 MLWChildLibrary04Class.GetFileInfo calls it
 * (the file list's type names). Part of libwinapi.so, mapped by <dllmap>. The type name is this
 * machine's: the MIME type of the extension in shared-mime-info's globs2 (a folder is
 * inode/directory, an unknown extension application/octet-stream) and that type's comment in
 * the language of $LANG (else the default one). No icon is made (hIcon stays 0). The result is
 * nonzero on success and is a malloc block, because the caller frees it with
 * Marshal.FreeHGlobal (014 ReleaseShellObject).
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <stdint.h>
#include <limits.h>
#include <sys/stat.h>

#define MIME_DIR "/usr/share/mime"

typedef struct {
    intptr_t hIcon, iIcon;            /* both IntPtr in 014's SHFILEINFO */
    uint32_t dwAttributes;
    char szDisplayName[260];
    char szTypeName[80];
} SHFILEINFO;

enum { SHGFI_DISPLAYNAME = 0x200, SHGFI_TYPENAME = 0x400, SHGFI_USEFILEATTRIBUTES = 0x10 };
enum { FILE_ATTRIBUTE_DIRECTORY = 0x10 };

/* Copies at most size-1 bytes without cutting a UTF-8 character. */
static void copy_utf8(char *out, size_t size, const char *in, size_t n)
{
    if (n > size - 1) {
        n = size - 1;
        while (n > 0 && ((unsigned char)in[n] & 0xC0) == 0x80) n--;
    }
    memcpy(out, in, n);
    out[n] = 0;
}

static void mime_type(const char *name, int folder, char *mime, size_t size)
{
    char line[1024], *type, *glob, *end;
    const char *ext = strrchr(name, '.');
    FILE *f;

    snprintf(mime, size, "%s", folder ? "inode/directory" : "application/octet-stream");
    if (folder || !ext || strchr(ext, '/') || !(f = fopen(MIME_DIR "/globs2", "r")))
        return;
    while (fgets(line, sizeof line, f)) {          /* weight:type:glob[:flags], heaviest first */
        if (line[0] == '#' || !(type = strchr(line, ':')) || !(glob = strchr(++type, ':')))
            continue;
        *glob++ = 0;
        if ((end = strpbrk(glob, ":\n"))) *end = 0;
        if (glob[0] == '*' && strcasecmp(glob + 1, ext) == 0) {
            snprintf(mime, size, "%s", type);
            break;
        }
    }
    fclose(f);
}

/* The <comment> of the type in the language of $LANG, else the one without xml:lang. */
static void type_name(const char *mime, char *out, size_t size)
{
    char path[PATH_MAX], line[1024], lang[16] = "", want[48], *s, *e;
    const char *env = getenv("LANG");
    FILE *f;
    int found = 0;

    if (env) sscanf(env, "%15[a-zA-Z]", lang);
    snprintf(want, sizeof want, "<comment xml:lang=\"%s\">", lang);
    snprintf(path, sizeof path, MIME_DIR "/%s.xml", mime);
    out[0] = 0;
    if (!(f = fopen(path, "r"))) return;
    while (fgets(line, sizeof line, f)) {
        if (*lang && (s = strstr(line, want)))
            s += strlen(want), found = 2;
        else if (!found && (s = strstr(line, "<comment>")))
            s += strlen("<comment>"), found = 1;
        else
            continue;
        if ((e = strstr(s, "</comment>")))
            copy_utf8(out, size, s, (size_t)(e - s));
        if (found == 2) break;
    }
    fclose(f);
}

void *SHGetFileInfo(const char *path, uint32_t attributes, SHFILEINFO *info, unsigned size, unsigned flags)
{
    char upath[PATH_MAX], mime[256];
    const char *name;
    struct stat st;
    size_t i;
    int folder;

    if (!path || !info || size < sizeof(SHFILEINFO))
        return 0;
    for (i = 0; path[i] && i + 1 < sizeof upath; i++)
        upath[i] = path[i] == '\\' ? '/' : path[i];
    upath[i] = 0;
    if (flags & SHGFI_USEFILEATTRIBUTES)
        folder = (attributes & FILE_ATTRIBUTE_DIRECTORY) != 0;
    else if (stat(upath, &st) == 0)
        folder = S_ISDIR(st.st_mode);
    else
        return 0;
    name = strrchr(upath, '/') ? strrchr(upath, '/') + 1 : upath;
    if (flags & SHGFI_DISPLAYNAME)
        copy_utf8(info->szDisplayName, sizeof info->szDisplayName, name, strlen(name));
    if (flags & SHGFI_TYPENAME) {
        mime_type(name, folder, mime, sizeof mime);
        type_name(mime, info->szTypeName, sizeof info->szTypeName);
    }
    return malloc(1);
}
