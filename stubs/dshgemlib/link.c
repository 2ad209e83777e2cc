/* Stand-in for the native GEM library dshgemlib.dll: link settings, library settings and the
   backup checks. A backup folder holds one file per category (EC.bak, SV.bak, …, PRJ.bak), one
   record a line, and the previous generation beside it as <name>.old. */
#include <sys/stat.h>
#include <time.h>
#include "dshgemlib.h"

#define RESERVED_MAX 16

static int data_format[X_COUNT];
static int debug_flag, log_mode, log_life, mdln_len_free;
static unsigned int reserved[64][3][RESERVED_MAX];

API(int, GemSetS1F13_SEND, 8, (int eqid, int x))
{
    EQ *eq = eq_get(eqid);
    if (!eq) return -1;
    eq->s1f13_send = x;
    return 0;
}

API(int, GemGetS1F13_SEND, 4, (int eqid))
{
    EQ *eq = eq_get(eqid);
    return eq ? eq->s1f13_send : -1;
}

API(int, GemGetHSMS_DEVICE, 4, (int eqid))
{
    EQ *eq = eq_get(eqid);
    return eq ? eq->device : -1;
}

/* Ends an enable that hasn't reached COMMUNICATING yet; one that has has nothing to cancel. */
API(int, GemCancelEnable, 4, (int eqid))
{
    EQ *eq = eq_get(eqid);
    if (!eq || eq->state == ST_COMMUNICATING) return -1;
    eq->state = ST_COMM_DISABLED;
    return 0;
}

static int set_reserved(int eqid, int kind, int index, unsigned int id)
{
    if (!eq_get(eqid) || eqid >= 64 || index < 0 || index >= RESERVED_MAX) return -1;
    reserved[eqid][kind][index] = id;
    return 0;
}

API(int, GemSetReservedCeid, 12, (int eqid, int index, unsigned int ceid)) { return set_reserved(eqid, 0, index, ceid); }
API(int, GemSetReservedEcid, 12, (int eqid, int index, unsigned int ecid)) { return set_reserved(eqid, 1, index, ecid); }
API(int, GemSetReservedSvid, 12, (int eqid, int index, unsigned int svid)) { return set_reserved(eqid, 2, index, svid); }

/* The SECS format used for one kind of data item (x), e.g. the ids or the texts. */
API(int, GemSetDataFormat, 8, (int x, int format))
{
    static const char valid[] = {F_B, F_BOOL, F_A, F_J, F_I8, F_I1, F_I2, F_I4, F_F8, F_F4, F_U8, F_U1, F_U2, F_U4, 0};
    if (x < 0 || x >= X_COUNT || !memchr(valid, format, sizeof valid - 1)) return -1;
    data_format[x] = format;
    return 0;
}

API(int, GemGetDataFormat, 4, (int x))
{
    if (x < 0 || x >= X_COUNT) return -1;
    return data_format[x] ? data_format[x] : F_U4;
}

API(void, GemSetDebug, 4, (int flag)) { debug_flag = flag; }
API(void, GemSetLogMode, 8, (int mode, int life)) { log_mode = mode; log_life = life; }
API(int, GemSetMdlnLenFree, 4, (int f)) { mdln_len_free = f; return 0; }

API(void, PrilavelGetSerialNo, 4, (char *buff))
{
    strcpy(buff, "DSHGEMLIB-STANDIN");
}

/* ---------------------------------------------------------------- backups */

API(int, PrilavelFreeTBACKUP_INFO, 4, (TBACKUP_INFO *info))
{
    free(info->fname);
    free(info->fname_old);
    free(info->time_stamp);
    memset(info, 0, sizeof *info);
    return 0;
}

static int check_backup(const char *dir, const char *name, TBACKUP_INFO *info)
{
    char path[1024], old[1100], ts[32], line[1024];
    struct stat st;
    FILE *f;
    memset(info, 0, sizeof *info);
    if (!dir) return -1;
    snprintf(path, sizeof path, "%s/%s.bak", dir, name);
    if (stat(path, &st) < 0 || !(f = fopen(path, "r"))) return -1;
    while (fgets(line, sizeof line, f)) if (line[0] != '\n') info->rec_count++;
    fclose(f);
    strftime(ts, sizeof ts, "%Y/%m/%d %H:%M:%S", localtime(&st.st_mtime));
    snprintf(old, sizeof old, "%s.old", path);
    info->fname = strdup(path);
    info->fname_old = strdup(stat(old, &st) == 0 ? old : "");
    info->time_stamp = strdup(ts);
    info->file_index = info->fname_old[0] ? 2 : 1;
    return 0;
}

#define CK_BKUP(fn, name) \
    API(int, fn, 12, (const char *dir, int up_flag, TBACKUP_INFO *info)) { return check_backup(dir, name, info); }
CK_BKUP(PrilavelCkBkupEcInfo, "EC")
CK_BKUP(PrilavelCkBkupSvInfo, "SV")
CK_BKUP(PrilavelCkBkupDvInfo, "DV")
CK_BKUP(PrilavelCkBkupRpInfo, "RP")
CK_BKUP(PrilavelCkBkupCeInfo, "CE")
CK_BKUP(PrilavelCkBkupPpInfo, "PP")
CK_BKUP(PrilavelCkBkupFppInfo, "FPP")
CK_BKUP(PrilavelCkBkupRcpInfo, "RCP")
CK_BKUP(PrilavelCkBkupCarInfo, "CAR")
CK_BKUP(PrilavelCkBkupSubstInfo, "SUBST")
CK_BKUP(PrilavelCkBkupCjInfo, "CJ")
CK_BKUP(PrilavelCkBkupPrjInfo, "PRJ")
