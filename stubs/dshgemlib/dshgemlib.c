/* Stand-in for the native GEM library dshgemlib.dll (the real one can't be had here): the
   library's start, its equipment links and the communication log. No HSMS link runs: the other
   end of each link is played here. */
#include <stdarg.h>
#include <time.h>
#include "dshgemlib.h"

EQ *eqs;
int eq_max;
static char log_file[1024];
static void *log_handle;
static int log_wm;

EQ *eq_get(int eqid)
{
    if (eqid < 0 || eqid >= eq_max || !eqs[eqid].active) return NULL;
    return &eqs[eqid];
}

/* One line to the communication log: time, eqid and what the arguments named. */
void comm_log(int eqid, const char *fmt, ...)
{
    FILE *f;
    va_list ap;
    time_t t = time(NULL);
    char ts[32];
    if (!log_file[0] || !(f = fopen(log_file, "a"))) return;
    strftime(ts, sizeof ts, "%Y/%m/%d %H:%M:%S", localtime(&t));
    fprintf(f, "%s EQ%d ", ts, eqid);
    va_start(ap, fmt);
    vfprintf(f, fmt, ap);
    va_end(ap);
    fputc('\n', f);
    fclose(f);
}

API(void, GemSetCommonLogFile, 12, (const char *log_dir, const char *logfile, int log_size))
{
    if (!logfile) log_file[0] = 0;
    else if (log_dir && log_dir[0]) snprintf(log_file, sizeof log_file, "%s/%s", log_dir, logfile);
    else snprintf(log_file, sizeof log_file, "%s", logfile);
}

API(void, GemSetLogHandle, 8, (void *handle, int wm))
{
    log_handle = handle;
    log_wm = wm;
}

API(int, GemSetupLibrary, 8, (int max_tab, const char *comm_file))
{
    if (max_tab <= 0) return -1;
    free(eqs);
    eqs = calloc(max_tab, sizeof(EQ));
    eq_max = max_tab;
    return 0;
}

API(int, GemTerminateLibrary, 0, (void))
{
    int i;
    for (i = 0; i < eq_max; i++) free(eqs[i].config);
    free(eqs);
    eqs = NULL;
    eq_max = 0;
    return 0;
}

/* Empties the tables, the queue and the settings of one link. */
static void eq_clear(int eqid)
{
    vars_reset(eqid);
    events_reset(eqid);
    programs_reset(eqid);
    material_reset(eqid);
    jobs_reset(eqid);
    msg_reset(eqid);
    free(eqs[eqid].config);
    memset(&eqs[eqid], 0, sizeof(EQ));
}

static int setup_error(char *err_str, int rt, const char *text, int eqid)
{
    if (err_str) snprintf(err_str, 256, text, eqid);
    return rt;
}

/* The config file holds lines "KEY value ...": DEVICE n gives the HSMS device number, PEER n the
   eqid of the link set up back to back with this one; other keys are read by the tables. */
API(int, GemSetupEquipment, 16, (int eqid, const char *sysconf, int restore_bkup, char *err_str))
{
    FILE *f;
    EQ *eq;
    char line[512];
    if (eqid < 0 || eqid >= eq_max) return setup_error(err_str, -1, "EQ-%d out of range", eqid);
    eq = &eqs[eqid];
    if (eq->active) return setup_error(err_str, -2, "EQ-%d already set up", eqid);
    if (!sysconf || !(f = fopen(sysconf, "r")))
        return setup_error(err_str, -3, "EQ-%d config file can't be opened", eqid);
    eq_clear(eqid);
    eq->peer = -1;
    eq->config = strdup(sysconf);
    while (fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        sscanf(line, "DEVICE %d", &eq->device);
        sscanf(line, "PEER %d", &eq->peer);
        vars_config(eqid, line);
        events_config(eqid, line);
        programs_config(eqid, line);
        material_config(eqid, line);
        jobs_config(eqid, line);
    }
    fclose(f);
    eq->active = 1;
    eq->s1f13_send = 1;
    eq->state = ST_COMM_DISABLED;
    return 0;
}

API(void, GemTerminateEquipment, 4, (int eqid))
{
    EQ *eq = eq_get(eqid);
    if (eq) eq_clear(eqid);
}

API(int, GemGetEqCommState, 4, (int eqid))
{
    EQ *eq = eq_get(eqid);
    return eq ? eq->state : -1;
}

/* S1F13 goes out and the other end answers S1F14 with COMMACK 0; with S1F13 send off, the other
   end's S1F13 comes in and is answered. */
API(int, GemEnable, 12, (int eqid, CB_DEFAULT callback, void *upara))
{
    EQ *eq = eq_get(eqid);
    if (!eq) return -1;
    comm_log(eqid, eq->s1f13_send ? "S1F13 enable" : "recv S1F13 enable");
    eq->state = ST_COMMUNICATING;
    if (callback) callback(eqid, 0, upara);
    return 0;
}

API(int, GemDisable, 16, (int eqid, unsigned int ceid, CB_DEFAULT callback, void *upara))
{
    EQ *eq = eq_get(eqid);
    if (!eq) return -1;
    comm_log(eqid, "disable CEID %u", ceid);
    eq->state = ST_COMM_DISABLED;
    if (callback) callback(eqid, 0, upara);
    return 0;
}
