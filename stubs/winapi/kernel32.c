/*
 * Stand-in for kernel32.dll as the library calls it: GetDriveType (MLWChildLibrary04Class,
 * drive kinds of the backup tree), GetPrivateProfileString (MLWPridazoEnvironmentClass,
 * the partner product's PRIDAZOServerInfo.ini) and CloseHandle (MLWImpersonation, the tokens of advapi32.c).
 * Part of libwinapi.so, mapped by <dllmap> in PRIDAZO.AlnoRo.Library.dll.config.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <stdint.h>
#include <limits.h>
#include <mntent.h>
#include <sys/vfs.h>

enum { DRIVE_UNKNOWN, DRIVE_NO_ROOT_DIR, DRIVE_REMOVABLE, DRIVE_FIXED, DRIVE_REMOTE, DRIVE_CDROM, DRIVE_RAMDISK };

/* A Windows path as this machine spells it: '\' becomes '/'. */
static void unix_path(const char *in, char *out, size_t size)
{
    size_t i;
    for (i = 0; in[i] && i + 1 < size; i++)
        out[i] = in[i] == '\\' ? '/' : in[i];
    out[i] = 0;
}

static int listed(const char *type, const char *const *list)
{
    for (; *list; list++)
        if (strcmp(type, *list) == 0 || (strncmp(type, "fuse.", 5) == 0 && strcmp(type + 5, *list) == 0))
            return 1;
    return 0;
}

/* The kind of the file system that holds the path: its type in /proc/mounts (the longest
 * mount point above the path), statfs for its size, /sys for a removable device. */
int GetDriveType(const char *root)
{
    static const char *const remote[] = { "nfs", "nfs4", "cifs", "smb3", "smbfs", "ncpfs", "afs", "ceph",
                                          "glusterfs", "9p", "sshfs", "davfs", "lustre", 0 };
    static const char *const cdrom[] = { "iso9660", "udf", 0 };
    static const char *const ram[] = { "tmpfs", "ramfs", "devtmpfs", 0 };
    char path[PATH_MAX], real[PATH_MAX], type[64] = "", dev[PATH_MAX] = "", sys[PATH_MAX + 64];
    size_t best = 0, len;
    struct statfs st;
    struct mntent *m;
    FILE *f;
    int removable = 0;

    unix_path(root && *root ? root : ".", path, sizeof path);
    if (statfs(path, &st) != 0 || !realpath(path, real))
        return DRIVE_NO_ROOT_DIR;
    if (!(f = setmntent("/proc/mounts", "r")))
        return DRIVE_UNKNOWN;
    while ((m = getmntent(f))) {
        len = strlen(m->mnt_dir);
        if (len >= best && strncmp(real, m->mnt_dir, len) == 0
            && (real[len] == '/' || real[len] == 0 || len == 1)) {
            best = len;
            snprintf(type, sizeof type, "%s", m->mnt_type);
            snprintf(dev, sizeof dev, "%s", m->mnt_fsname);
        }
    }
    endmntent(f);
    if (listed(type, remote)) return DRIVE_REMOTE;
    if (listed(type, cdrom)) return DRIVE_CDROM;
    if (listed(type, ram)) return DRIVE_RAMDISK;
    if (st.f_blocks == 0) return DRIVE_UNKNOWN;        /* proc, sysfs, cgroup: no storage */
    if (strncmp(dev, "/dev/", 5) == 0 && realpath(dev, real)) {
        /* a disk has .../removable; a partition's disk is the folder above it */
        snprintf(sys, sizeof sys, "/sys/class/block/%s/removable", strrchr(real, '/') + 1);
        if (!(f = fopen(sys, "r"))) {
            snprintf(sys, sizeof sys, "/sys/class/block/%s/../removable", strrchr(real, '/') + 1);
            f = fopen(sys, "r");
        }
        if (f) {
            removable = fgetc(f) == '1';
            fclose(f);
        }
        if (removable) return DRIVE_REMOVABLE;
    }
    return DRIVE_FIXED;
}

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

static unsigned copy_out(const char *value, char *ret, unsigned size)
{
    size_t n = strlen(value);
    if (!ret || size == 0) return 0;
    if (n > size - 1) n = size - 1;
    memcpy(ret, value, n);
    ret[n] = 0;
    return (unsigned)n;
}

/* The value of key in [section] of the INI file (names case-insensitive, blanks and a pair of
 * quotes around the value dropped), else the default; returns the characters copied. */
unsigned GetPrivateProfileString(const char *section, const char *key, const char *def,
                                 char *ret, unsigned size, const char *file)
{
    char path[PATH_MAX], line[4096], deflt[4096], *p, *eq, *v;
    int in_section = 0;
    FILE *f;

    snprintf(deflt, sizeof deflt, "%s", def ? def : "");
    if (!section || !key || !file)
        return copy_out(trim(deflt), ret, size);
    unix_path(file, path, sizeof path);
    if (!(f = fopen(path, "r")))
        return copy_out(trim(deflt), ret, size);
    while (fgets(line, sizeof line, f)) {
        p = trim(line);
        if (*p == '[') {
            if ((eq = strchr(p, ']'))) *eq = 0;
            in_section = strcasecmp(trim(p + 1), section) == 0;
        } else if (in_section && *p != ';' && (eq = strchr(p, '='))) {
            *eq = 0;
            if (strcasecmp(trim(p), key) == 0) {
                v = trim(eq + 1);
                if (strlen(v) >= 2 && (*v == '"' || *v == '\'') && v[strlen(v) - 1] == *v) {
                    v[strlen(v) - 1] = 0;
                    v++;
                }
                fclose(f);
                return copy_out(v, ret, size);
            }
        }
    }
    fclose(f);
    return copy_out(trim(deflt), ret, size);
}

/* The handles the library closes are advapi32.c's tokens, which are user ids: nothing to free. */
int CloseHandle(intptr_t handle)
{
    (void)handle;
    return 1;
}
