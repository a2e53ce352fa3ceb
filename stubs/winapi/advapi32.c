/*
 * Stand-in for advapi32.dll as MLWImpersonation (the schedule account check of MLWDialogControl31Class) calls
 * it: LogonUser, DuplicateToken, GetTokenInformation. Part of libwinapi.so, mapped by <dllmap>.
 * LogonUser checks the account and password through this machine's PAM (service "mlwlogon",
 * which PAM serves by its "other" rules unless /etc/pam.d/mlwlogon exists). A token is the
 * account's user id, which is what Mono's WindowsIdentity(IntPtr) takes on Linux (its name and
 * groups, Administrator = group root, come from it).
 */
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <stdint.h>
#include <unistd.h>
#include <pwd.h>
#include <security/pam_appl.h>

enum { TokenElevationType = 18, TokenElevationTypeDefault = 1 };

static int answer(int n, const struct pam_message **msg, struct pam_response **resp, void *password)
{
    struct pam_response *r = calloc(n, sizeof *r);
    int i;
    if (!r) return PAM_BUF_ERR;
    for (i = 0; i < n; i++)
        if (msg[i]->msg_style == PAM_PROMPT_ECHO_OFF || msg[i]->msg_style == PAM_PROMPT_ECHO_ON)
            r[i].resp = strdup(password);
    *resp = r;
    return PAM_SUCCESS;
}

/* Only local accounts exist here: no domain, ".", or this machine's name. */
static int local_domain(const char *domain)
{
    char host[256] = "";
    gethostname(host, sizeof host - 1);
    return !domain || !*domain || strcmp(domain, ".") == 0 || strcasecmp(domain, host) == 0;
}

int LogonUser(const char *user, const char *domain, const char *password, int type, int provider, intptr_t *token)
{
    struct pam_conv conv = { answer, (void *)password };
    pam_handle_t *pamh;
    struct passwd *pw;
    int rc;

    (void)type; (void)provider;
    if (!user || !password || !token || !local_domain(domain) || !(pw = getpwnam(user)))
        return 0;
    if (pam_start("mlwlogon", user, &conv, &pamh) != PAM_SUCCESS)
        return 0;
    rc = pam_authenticate(pamh, PAM_SILENT);
    if (rc == PAM_SUCCESS)
        rc = pam_acct_mgmt(pamh, PAM_SILENT);
    pam_end(pamh, rc);
    if (rc != PAM_SUCCESS)
        return 0;
    *token = (intptr_t)pw->pw_uid;
    return 1;
}

/* A copy of a token is the same user id. */
int DuplicateToken(intptr_t existing, int level, intptr_t *duplicate)
{
    (void)level;
    if (!duplicate) return 0;
    *duplicate = existing;
    return 1;
}

/* Linux has no UAC: every token is a default (unfiltered) one, with no linked token. */
int GetTokenInformation(intptr_t token, int cls, void *info, unsigned length, unsigned *returned)
{
    (void)token;
    if (cls != TokenElevationType || !returned) return 0;
    *returned = sizeof(int32_t);
    if (!info || length < sizeof(int32_t)) return 0;
    *(int32_t *)info = TokenElevationTypeDefault;
    return 1;
}
