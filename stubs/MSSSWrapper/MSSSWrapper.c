/*
 * Stand-in for MSSSWrapper.DLL, the product's wrapper over the Windows Task Scheduler
 * (TaskEntry, TaskDelete as MSSSTaskClass calls them). Mapped by Mono's
 * <dllmap> in PRIDAZO.AlnoRo.Library.dll.config. Each task is a file <dir>/<job>.job, where
 * <dir> is $MSSS_TASK_DIR (default /var/tmp/MSSSTasks). Built with -DMSSS_TASK_RUNNER it is
 * MSSSTaskRunner, the scheduler's loop (the start script starts it): at each task's times it
 * runs the task's command under mono, e.g. mono "<InstallPath>MLWBackup.exe" 12, and logs each
 * start in <dir>/SchedLgU.txt as the Task Scheduler's log does.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <dirent.h>
#include <signal.h>
#include <unistd.h>
#include <sys/stat.h>

enum { ONCE, DAILY, WEEKLY, MONTHLYDATE };

typedef struct {
    int trig, year, month, day, hour, minute, interval, dow, whichweek, months;
    long lastrun;                 /* minute (time/60) of the last run */
    char user[256], command[4096];
} task_t;

static const char *task_dir(void)
{
    const char *d = getenv("MSSS_TASK_DIR");
    return (d && *d) ? d : "/var/tmp/MSSSTasks";
}

static void task_path(const char *job, char *path, size_t size)
{
    char name[256];
    size_t i;
    snprintf(name, sizeof name, "%s", job);
    for (i = 0; name[i]; i++)
        if (name[i] == '/' || name[i] == '\\') name[i] = '_';
    snprintf(path, size, "%s/%s.job", task_dir(), name);
}

static int task_write(const char *path, const task_t *t)
{
    char tmp[4200];
    FILE *f;
    snprintf(tmp, sizeof tmp, "%s.tmp", path);
    if (!(f = fopen(tmp, "w"))) return -1;
    fprintf(f, "%d %d %d %d %d %d %d %d %d %d %ld\n%s\n%s\n", t->trig, t->year, t->month, t->day,
            t->hour, t->minute, t->interval, t->dow, t->whichweek, t->months, t->lastrun,
            t->user, t->command);
    fclose(f);
    return rename(tmp, path) == 0 ? 0 : -1;
}

static int task_read(const char *path, task_t *t)
{
    FILE *f = fopen(path, "r");
    int ok;
    if (!f) return -1;
    memset(t, 0, sizeof *t);
    ok = fscanf(f, "%d %d %d %d %d %d %d %d %d %d %ld\n", &t->trig, &t->year, &t->month, &t->day,
                &t->hour, &t->minute, &t->interval, &t->dow, &t->whichweek, &t->months,
                &t->lastrun) == 11 && fgets(t->user, sizeof t->user, f) && fgets(t->command, sizeof t->command, f);
    fclose(f);
    if (!ok) return -1;
    t->user[strcspn(t->user, "\n")] = 0;
    t->command[strcspn(t->command, "\n")] = 0;
    return 0;
}

int TaskEntry(const char *job, const char *command, int trig, int year, int month, int day,
              int hour, int minute, int interval, unsigned short dow, unsigned short whichweek,
              unsigned short months, const char *user, const char *password)
{
    task_t t;
    char path[4096];
    (void)password;               /* the account's password is not kept */
    if (trig < ONCE || trig > MONTHLYDATE) return -1;
    memset(&t, 0, sizeof t);
    t.trig = trig; t.year = year; t.month = month; t.day = day; t.hour = hour; t.minute = minute;
    t.interval = interval; t.dow = dow; t.whichweek = whichweek; t.months = months;
    snprintf(t.user, sizeof t.user, "%s", user ? user : "");
    snprintf(t.command, sizeof t.command, "%s", command);
    mkdir(task_dir(), 0777);
    task_path(job, path, sizeof path);
    return task_write(path, &t);
}

int TaskDelete(const char *job)
{
    char path[4096];
    task_path(job, path, sizeof path);
    return unlink(path) == 0 ? 0 : -1;
}

#ifdef MSSS_TASK_RUNNER
/* Whether the task's trigger falls on the local minute now. */
static int task_due(const task_t *t, struct tm now)
{
    struct tm s = now;
    time_t start, today = mktime(&now);
    long days;
    int every = t->interval > 0 ? t->interval : 1;
    s.tm_year = t->year - 1900; s.tm_mon = t->month - 1; s.tm_mday = t->day;
    s.tm_hour = t->hour; s.tm_min = t->minute; s.tm_sec = 0; s.tm_isdst = -1;
    start = mktime(&s);
    if (now.tm_hour != t->hour || now.tm_min != t->minute || today < start)
        return 0;
    days = (long)((today - start + 43200) / 86400);
    switch (t->trig) {
    case ONCE:
        return days == 0;
    case DAILY:
        return days % every == 0;
    case WEEKLY:
        return (t->dow >> now.tm_wday & 1) && ((days + s.tm_wday) / 7) % every == 0;
    case MONTHLYDATE:
        return (t->months == 0 || (t->months >> now.tm_mon & 1)) && now.tm_mday == t->interval;
    }
    return 0;
}

int main(void)
{
    signal(SIGCHLD, SIG_IGN);
    for (;;) {
        DIR *d = opendir(task_dir());
        struct dirent *e;
        time_t clock = time(NULL);
        struct tm now = *localtime(&clock);
        while (d && (e = readdir(d))) {
            char path[4096];
            task_t t;
            FILE *log;
            size_t n = strlen(e->d_name);
            if (n < 5 || strcmp(e->d_name + n - 4, ".job") != 0) continue;
            snprintf(path, sizeof path, "%s/%s", task_dir(), e->d_name);
            if (task_read(path, &t) != 0 || t.lastrun == clock / 60 || !task_due(&t, now)) continue;
            t.lastrun = clock / 60;
            task_write(path, &t);
            snprintf(path, sizeof path, "%s/SchedLgU.txt", task_dir());
            if ((log = fopen(path, "a"))) {
                fprintf(log, "\"%s\" (%s) Started %04d/%02d/%02d %02d:%02d:%02d\n", e->d_name, t.command,
                        now.tm_year + 1900, now.tm_mon + 1, now.tm_mday, now.tm_hour, now.tm_min, now.tm_sec);
                fclose(log);
            }
            if (fork() == 0) {
                char line[4200];
                setsid();
                snprintf(line, sizeof line, "exec mono %s", t.command);
                execl("/bin/sh", "sh", "-c", line, (char *)NULL);
                _exit(127);
            }
        }
        if (d) closedir(d);
        sleep(2);
    }
}
#endif
