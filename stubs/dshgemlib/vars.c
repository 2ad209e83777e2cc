/* Stand-in for the native GEM library dshgemlib.dll: status variables, equipment constants, data values, variables and their limits. */
/* Config lines, one variable each:
     SV|EC|DV vid FMT name value [min max [units]]
   FMT is L B BOOLEAN A J I1 I2 I4 I8 U1 U2 U4 U8 F4 F8; the value of an A or J variable is one
   word, of an L variable its member vids joined by commas (e.g. "DV 3003 L Pair 3001,3002"); min
   and max are kept for numbers only, and the value given here is an EC's default.
   Limits (GemSetVLimit, S2F45) hold per limit id an upper and a lower deadband: a value set above
   the upper one (from below) or below the lower one (from above) queues a limit event and
   signals the event handed in with GemSetupVLimitEventList. */
#include <time.h>
#include "dshgemlib.h"

int SetEvent(void *h);
int ResetEvent(void *h);

typedef struct {
    int id;
    void *upper, *lower;
    int above;
} LIM;

typedef struct {
    unsigned int vid;
    int kind;                   /* 'S', 'E' or 'D' */
    char *name, *units;
    int format, asize;          /* a list holds its asize member vids in val */
    void *val, *min, *max, *def;
    int nlim;
    LIM *lim;
    SYSTEMTIME ts;
} VAR;

typedef struct {
    int n;
    VAR *v;
    void *evt;
    int nev;
    TVLIMIT_EVENT_INFO *ev;
    void *last;                 /* value handed out by the last GemGetVLimitEventList */
} TAB;

static TAB tabs[64];

typedef int (*CB_LIST)(int eqid, int end_status, void *list, void *upara);

/* TV_VALUE_LIST.vv_list holds pointers to the entries, as the callers read it. */
#define VV(l) ((TV_VALUE **)(l)->vv_list)

static TAB *tab_get(int eqid)
{
    return eqid >= 0 && eqid < 64 && eq_get(eqid) ? &tabs[eqid] : NULL;
}

static VAR *var_find(int eqid, unsigned int vid, int kind)
{
    TAB *t = tab_get(eqid);
    int i;
    for (i = 0; t && i < t->n; i++)
        if (t->v[i].vid == vid && (!kind || t->v[i].kind == kind)) return &t->v[i];
    return NULL;
}

static int esize(int fmt) { return fmt == F_L ? (int)sizeof(unsigned int) : fmt_size(fmt); }

/* A malloc'd copy of n elements, with a closing 0 byte. */
static void *dup_val(int fmt, int n, const void *src)
{
    int len = esize(fmt) * (n > 0 ? n : 0);
    char *p = calloc(1, len + 1);
    if (src && len) memcpy(p, src, len);
    return p;
}

static char *dup_str(const char *s) { return strdup(s ? s : ""); }

static int numeric(int fmt)
{
    return fmt == F_F4 || fmt == F_F8 || (fmt >= F_I8 && fmt <= F_I4) || (fmt >= F_U8 && fmt <= F_U4);
}

static double num(int fmt, const void *v)
{
    switch (fmt) {
    case F_F4: return *(const float *)v;
    case F_F8: return *(const double *)v;
    case F_U8: return (double)*(const unsigned long long *)v;
    default: return (double)value_int(fmt, v);
    }
}

static int in_range(VAR *v, const void *val, int n)
{
    int i;
    double x;
    if (!numeric(v->format)) return 1;
    if (n > 0 && !val) return 0;
    for (i = 0; i < n; i++) {
        x = num(v->format, (const char *)val + i * esize(v->format));
        if ((v->min && x < num(v->format, v->min)) || (v->max && x > num(v->format, v->max))) return 0;
    }
    return 1;
}

static void stamp(VAR *v)
{
    time_t t = time(NULL);
    struct tm tm;
    localtime_r(&t, &tm);
    v->ts.wYear = tm.tm_year + 1900;
    v->ts.wMonth = tm.tm_mon + 1;
    v->ts.wDayOfWeek = tm.tm_wday;
    v->ts.wDay = tm.tm_mday;
    v->ts.wHour = tm.tm_hour;
    v->ts.wMinute = tm.tm_min;
    v->ts.wSecond = tm.tm_sec;
    v->ts.wMilliseconds = 0;
}

/* Ids of one kind (0: all), optionally only those with limits; returns the count. */
static int ids_of(TAB *t, int kind, int with_limits, unsigned int **out)
{
    int i, n = 0;
    *out = calloc(t->n + 1, sizeof(unsigned int));
    for (i = 0; i < t->n; i++)
        if ((!kind || t->v[i].kind == kind) && (!with_limits || t->v[i].nlim)) (*out)[n++] = t->v[i].vid;
    return n;
}

/* " 1001 1002 ..." for the communication log. */
static char *ids_text(char *out, int size, const unsigned int *ids, int n)
{
    int i, k = 0;
    out[0] = 0;
    for (i = 0; i < n && k < size - 12; i++) k += snprintf(out + k, size - k, " %u", ids[i]);
    return out;
}

/* One value as SML text for the communication log. */
static char *val_text(char *out, int size, int fmt, int n, const void *v)
{
    SW w;
    DSHMSG m;
    sw_init(&w, NULL, -1);
    sw_item(&w, fmt == F_L ? F_U4 : fmt, v, v ? n : 0);
    sw_msg(&w, &m, 0, 0, 0);
    sml(out, size, &m);
    free(w.buf);
    return out;
}

/* ---------------------------------------------------------------- tables */

static int fmt_code(const char *s)
{
    static const char names[] = "L B BOOLEAN A J I8 I1 I2 I4 F8 F4 U8 U1 U2 U4 ";
    static const int codes[] = { F_L, F_B, F_BOOL, F_A, F_J, F_I8, F_I1, F_I2, F_I4, F_F8, F_F4, F_U8, F_U1, F_U2, F_U4 };
    const char *p;
    int i, n = strlen(s);
    for (p = names, i = 0; *p; p = strchr(p, ' ') + 1, i++)
        if (!strncmp(p, s, n) && p[n] == ' ') return codes[i];
    return -1;
}

static void *parse_num(int fmt, const char *s)
{
    void *d = dup_val(fmt, 1, NULL);
    long long i = strtoll(s, NULL, 0);
    switch (fmt) {
    case F_F4: *(float *)d = (float)strtod(s, NULL); break;
    case F_F8: *(double *)d = strtod(s, NULL); break;
    case F_U8: *(unsigned long long *)d = strtoull(s, NULL, 0); break;
    case F_I8: *(long long *)d = i; break;
    case F_I4: case F_U4: *(int *)d = (int)i; break;
    case F_I2: case F_U2: *(short *)d = (short)i; break;
    default: *(unsigned char *)d = (unsigned char)i;
    }
    return d;
}

void vars_config(int eqid, const char *line)
{
    char kind[4], fmt[8], name[64], val[256], mn[32], mx[32], units[32] = "";
    unsigned int vid;
    const char *p;
    int n = sscanf(line, "%3s %u %7s %63s %255s %31s %31s %31s", kind, &vid, fmt, name, val, mn, mx, units);
    int f = n >= 5 ? fmt_code(fmt) : -1;
    TAB *t;
    VAR *v;
    if (f < 0 || eqid < 0 || eqid >= 64 || (strcmp(kind, "SV") && strcmp(kind, "EC") && strcmp(kind, "DV"))) return;
    t = &tabs[eqid];
    t->v = realloc(t->v, (t->n + 1) * sizeof(VAR));
    v = memset(&t->v[t->n++], 0, sizeof(VAR));
    v->vid = vid;
    v->kind = kind[0];
    v->name = strdup(name);
    v->units = strdup(units);
    v->format = f;
    if (f == F_L) {
        v->val = dup_val(f, 1, NULL);
        for (p = val; p; p = strchr(p, ',') ? strchr(p, ',') + 1 : NULL) {
            v->val = realloc(v->val, (v->asize + 1) * sizeof(unsigned int));
            ((unsigned int *)v->val)[v->asize++] = strtoul(p, NULL, 0);
        }
    }
    else if (f == F_A || f == F_J) {
        v->asize = strlen(val);
        v->val = dup_val(f, v->asize, val);
    }
    else {
        v->asize = 1;
        v->val = parse_num(f, val);
        if (numeric(f)) v->def = parse_num(f, val);
        if (numeric(f) && n >= 7) {
            v->min = parse_num(f, mn);
            v->max = parse_num(f, mx);
        }
    }
    stamp(v);
}

static void free_lims(VAR *v)
{
    int i;
    for (i = 0; i < v->nlim; i++) {
        free(v->lim[i].upper);
        free(v->lim[i].lower);
    }
    free(v->lim);
    v->lim = NULL;
    v->nlim = 0;
}

void vars_reset(int eqid)
{
    TAB *t;
    int i;
    if (eqid < 0 || eqid >= 64) return;
    t = &tabs[eqid];
    lock();
    for (i = 0; i < t->n; i++) {
        free_lims(&t->v[i]);
        free(t->v[i].name);
        free(t->v[i].units);
        free(t->v[i].val);
        free(t->v[i].min);
        free(t->v[i].max);
        free(t->v[i].def);
    }
    for (i = 0; i < t->nev; i++) free(t->ev[i].value);
    free(t->v);
    free(t->ev);
    free(t->last);
    memset(t, 0, sizeof *t);
    unlock();
}

/* Queues a limit event for each limit the variable's new value crossed. Called under lock. */
static void cross(TAB *t, VAR *v)
{
    int i, dir;
    double x;
    TVLIMIT_EVENT_INFO *e;
    if (!v->asize) return;
    x = num(v->format, v->val);
    for (i = 0; i < v->nlim; i++) {
        dir = !v->lim[i].above && x > num(v->format, v->lim[i].upper) ? 1
            : v->lim[i].above && x < num(v->format, v->lim[i].lower) ? -1 : 0;
        if (!dir) continue;
        v->lim[i].above = dir > 0;
        t->ev = realloc(t->ev, (t->nev + 1) * sizeof *t->ev);
        e = &t->ev[t->nev++];
        e->vid = v->vid;
        e->format = v->format;
        e->asize = v->asize;
        e->value = dup_val(v->format, v->asize, v->val);
        e->dir = dir;
        if (t->evt) SetEvent(t->evt);
    }
}

/* ---------------------------------------------------------------- ids, info, values */

static int count_of(int eqid, int kind)
{
    TAB *t = tab_get(eqid);
    int i, n = 0;
    if (!t) return -1;
    lock();
    for (i = 0; i < t->n; i++) if (!kind || t->v[i].kind == kind) n++;
    unlock();
    return n;
}

static int list_of(int eqid, int kind, TBIN_DLIST **out)
{
    TAB *t = tab_get(eqid);
    TBIN_DLIST *l;
    int i;
    if (!t || !out) return -1;
    lock();
    l = calloc(1, sizeof *l);
    l->id_list = calloc(t->n + 1, sizeof(unsigned int));
    l->name_list = calloc(t->n + 1, sizeof(char *));
    for (i = 0; i < t->n; i++)
        if (!kind || t->v[i].kind == kind) {
            l->id_list[l->count] = t->v[i].vid;
            l->name_list[l->count++] = strdup(t->v[i].name);
        }
    unlock();
    *out = l;
    return 0;
}

static int list_vid(int eqid, unsigned int vid, int kind, unsigned int *buf, int max)
{
    VAR *v;
    int n;
    lock();
    v = var_find(eqid, vid, kind);
    n = !v ? -1 : v->format != F_L ? 0 : v->asize < max ? v->asize : max;
    if (n > 0 && buf) memcpy(buf, v->val, n * sizeof(unsigned int));
    unlock();
    return n;
}

static int get_info(int eqid, unsigned int vid, int kind, TV_INFO *info)
{
    VAR *v;
    int i, one;
    lock();
    v = var_find(eqid, vid, kind);
    if (!v || !info) {
        unlock();
        return -1;
    }
    one = numeric(v->format) && v->asize == 1;
    memset(info, 0, sizeof *info);
    info->vid = vid;
    info->name = strdup(v->name);
    info->format = (unsigned char)v->format;
    info->asize = info->min_asize = info->max_asize = v->asize;
    info->val = dup_val(v->format, v->asize, v->val);
    if (one && v->min) info->min = dup_val(v->format, 1, v->min);
    if (one && v->max) info->max = dup_val(v->format, 1, v->max);
    if (one && v->def) info->nominal = dup_val(v->format, 1, v->def);
    if (v->format == F_L) info->nominal = dup_val(F_L, 1, &v->asize);   /* a list's member count */
    info->units = strdup(v->units);
    info->limitid_count = v->nlim;
    info->limitid_list = calloc(v->nlim + 1, sizeof(int));
    for (i = 0; i < v->nlim; i++) ((int *)info->limitid_list)[i] = v->lim[i].id;
    info->tstamp = v->ts;
    unlock();
    return 0;
}

static int set_val(int eqid, unsigned int vid, int kind, const void *val, int asize)
{
    VAR *v;
    lock();
    v = var_find(eqid, vid, kind);
    if (!v || v->format == F_L || asize < 0 || (asize && !val)) {
        unlock();
        return -1;
    }
    free(v->val);
    v->val = dup_val(v->format, asize, val);
    v->asize = asize;
    stamp(v);
    cross(tab_get(eqid), v);
    unlock();
    return 0;
}

/* 0 when the value fits the variable's min and max, -2 when not, -1 for an unknown id. */
static int check_val(int eqid, unsigned int vid, int kind, const void *val, int asize)
{
    VAR *v;
    int rt;
    lock();
    v = var_find(eqid, vid, kind);
    rt = !v || v->format == F_L ? -1 : in_range(v, val, asize) ? 0 : -2;
    unlock();
    return rt;
}

API(int, GemGetSvCount, 4, (int eqid)) { return count_of(eqid, 'S'); }
API(int, GemGetEcCount, 4, (int eqid)) { return count_of(eqid, 'E'); }
API(int, GemGetDvCount, 4, (int eqid)) { return count_of(eqid, 'D'); }
API(int, GemGetVCount, 4, (int eqid)) { return count_of(eqid, 0); }

API(int, GemGetSvList, 8, (int eqid, TBIN_DLIST **list)) { return list_of(eqid, 'S', list); }
API(int, GemGetEcList, 8, (int eqid, TBIN_DLIST **list)) { return list_of(eqid, 'E', list); }
API(int, GemGetDvList, 8, (int eqid, TBIN_DLIST **list)) { return list_of(eqid, 'D', list); }
API(int, GemGetVList, 8, (int eqid, TBIN_DLIST **list)) { return list_of(eqid, 0, list); }

API(int, GemGetSvListVid, 16, (int eqid, unsigned int vid, unsigned int *buf, int max)) { return list_vid(eqid, vid, 'S', buf, max); }
API(int, GemGetDvListVid, 16, (int eqid, unsigned int vid, unsigned int *buf, int max)) { return list_vid(eqid, vid, 'D', buf, max); }
API(int, GemGetVListVid, 16, (int eqid, unsigned int vid, unsigned int *buf, int max)) { return list_vid(eqid, vid, 0, buf, max); }

API(int, GemGetSvInfo, 12, (int eqid, unsigned int vid, TV_INFO *info)) { return get_info(eqid, vid, 'S', info); }
API(int, GemGetDvInfo, 12, (int eqid, unsigned int vid, TV_INFO *info)) { return get_info(eqid, vid, 'D', info); }
API(int, GemGetVInfo, 12, (int eqid, unsigned int vid, TV_INFO *info)) { return get_info(eqid, vid, 0, info); }

API(int, GemSetSvVal, 16, (int eqid, unsigned int vid, const void *val, int asize)) { return set_val(eqid, vid, 'S', val, asize); }
API(int, GemSetDvVal, 16, (int eqid, unsigned int vid, const void *val, int asize)) { return set_val(eqid, vid, 'D', val, asize); }
API(int, GemSetVVal, 16, (int eqid, unsigned int vid, const void *val, int asize)) { return set_val(eqid, vid, 0, val, asize); }

API(int, GemCheckSvVal, 16, (int eqid, unsigned int vid, const void *val, int asize)) { return check_val(eqid, vid, 'S', val, asize); }
API(int, GemCheckDvVal, 16, (int eqid, unsigned int vid, const void *val, int asize)) { return check_val(eqid, vid, 'D', val, asize); }
API(int, GemCheckVVal, 16, (int eqid, unsigned int vid, const void *val, int asize)) { return check_val(eqid, vid, 0, val, asize); }

API(void, PrilavelFreeTV_INFO, 4, (TV_INFO *info))
{
    if (!info) return;
    free(info->name);
    free(info->val);
    free(info->min);
    free(info->max);
    free(info->nominal);
    free(info->units);
    free(info->limitid_list);
    memset(info, 0, sizeof *info);
}

/* ---------------------------------------------------------------- value lists */

API(void, PrilavelInitTV_VALUE_LIST, 8, (TV_VALUE_LIST *list, int count))
{
    list->count = 0;
    list->vv_list = calloc(count > 0 ? count : 1, sizeof(TV_VALUE *));
}

API(int, PrilavelAddTV_VALUE_LIST, 20, (TV_VALUE_LIST *list, unsigned int vid, int fmt, int asize, const void *value))
{
    TV_VALUE *e;
    if (!list || asize < 0) return -1;
    e = calloc(1, sizeof *e);
    e->vid = vid;
    e->format = fmt;
    e->asize = asize;
    if (fmt != F_L) e->value = dup_val(fmt, asize, value);
    list->vv_list = realloc(list->vv_list, (list->count + 1) * sizeof(TV_VALUE *));
    VV(list)[list->count++] = e;
    return 0;
}

API(void, PrilavelFreeTV_VALUE_LIST, 4, (TV_VALUE_LIST *list))
{
    int i;
    if (!list) return;
    for (i = 0; i < list->count; i++) {
        if (VV(list)[i]->format == F_L && VV(list)[i]->value) PrilavelFreeTV_VALUE_LIST(VV(list)[i]->value);
        free(VV(list)[i]->value);
        free(VV(list)[i]);
    }
    free(list->vv_list);
    memset(list, 0, sizeof *list);
}

/* The stored value of a variable as a value list entry; a list holds its members' entries. */
static TV_VALUE *tv_new(int eqid, VAR *v, unsigned int vid, int depth)
{
    TV_VALUE *e = calloc(1, sizeof *e);
    TV_VALUE_LIST *l;
    unsigned int m;
    int i;
    e->vid = vid;
    e->format = v ? v->format : F_A;
    if (!v) return e;
    e->asize = v->asize;
    if (v->format != F_L) {
        e->value = dup_val(v->format, v->asize, v->val);
        return e;
    }
    l = e->value = calloc(1, sizeof *l);
    l->vv_list = calloc(v->asize + 1, sizeof(TV_VALUE *));
    for (i = 0; i < v->asize; i++) {
        m = ((unsigned int *)v->val)[i];
        VV(l)[l->count++] = tv_new(eqid, depth < 8 ? var_find(eqid, m, 0) : NULL, m, depth + 1);
    }
    return e;
}

API(void, PrilavelFreeTSV_NAME_LIST, 4, (TSV_NAME_LIST *list))
{
    int i;
    if (!list) return;
    for (i = 0; i < list->count; i++) {
        free(list->name_list[i]->name);
        free(list->name_list[i]->units);
        free(list->name_list[i]);
    }
    free(list->name_list);
    memset(list, 0, sizeof *list);
}

API(void, PrilavelFreeTEC_NAME_LIST, 4, (TEC_NAME_LIST *list))
{
    int i;
    TEC_NAME *e;
    if (!list) return;
    for (i = 0; i < list->count; i++) {
        e = list->name_list[i];
        free(e->name);
        free(e->units);
        free(e->ecmin);
        free(e->ecmax);
        free(e->ecdef);
        free(e);
    }
    free(list->name_list);
    memset(list, 0, sizeof *list);
}

/* ---------------------------------------------------------------- S1F11, S2F13, S2F15, S2F29 */

/* The asked ids, or with none asked every id of the kind (malloc'd); returns the count. */
static int asked(TAB *t, int kind, int with_limits, const unsigned int *ids, int count, unsigned int **out)
{
    if (count <= 0) return ids_of(t, kind, with_limits, out);
    *out = malloc(count * sizeof(unsigned int));
    memcpy(*out, ids, count * sizeof(unsigned int));
    return count;
}

/* S1F11 out; the other end answers S1F12 with the name and units of each SVID (empty ones for
   an SVID it doesn't know); no SVID asked means all. */
API(int, GemSendS1F11, 24, (int eqid, const unsigned int *ids, int count, TSV_NAME_LIST *list, CB_LIST cb, void *upara))
{
    TAB *t = tab_get(eqid);
    unsigned int *id;
    char text[512];
    int i, n;
    VAR *v;
    if (!t || !list || count < 0 || (count && !ids)) return -1;
    comm_log(eqid, "send S1F11 %d SVIDs%s", count, ids_text(text, sizeof text, ids, count));
    lock();
    n = asked(t, 'S', 0, ids, count, &id);
    list->count = n;
    list->name_list = calloc(n + 1, sizeof(TSV_NAME *));
    for (i = 0; i < n; i++) {
        v = var_find(eqid, id[i], 'S');
        list->name_list[i] = calloc(1, sizeof(TSV_NAME));
        list->name_list[i]->svid = id[i];
        list->name_list[i]->name = dup_str(v ? v->name : NULL);
        list->name_list[i]->units = dup_str(v ? v->units : NULL);
    }
    unlock();
    free(id);
    if (cb) cb(eqid, 0, list, upara);
    return 0;
}

/* S2F13 out; the other end answers S2F14 with the value of each ECID (an empty item for one it
   doesn't know); no ECID asked means all. */
API(int, GemSendS2F13, 24, (int eqid, const unsigned int *ids, int count, TV_VALUE_LIST *list, CB_LIST cb, void *upara))
{
    TAB *t = tab_get(eqid);
    unsigned int *id;
    char text[512];
    int i, n;
    if (!t || !list || count < 0 || (count && !ids)) return -1;
    comm_log(eqid, "send S2F13 %d ECIDs%s", count, ids_text(text, sizeof text, ids, count));
    lock();
    n = asked(t, 'E', 0, ids, count, &id);
    PrilavelInitTV_VALUE_LIST(list, n);
    for (i = 0; i < n; i++) VV(list)[list->count++] = tv_new(eqid, var_find(eqid, id[i], 'E'), id[i], 0);
    unlock();
    free(id);
    if (cb) cb(eqid, 0, list, upara);
    return 0;
}

/* S2F15 out; the other end takes the new values when every ECID is known (else EAC 1) and every
   value has the EC's format and fits its min and max (else EAC 3), and answers S2F16 EAC. */
API(int, GemSendS2F15, 20, (int eqid, TV_VALUE_LIST *list, int *eac, CB_LIST cb, void *upara))
{
    TAB *t = tab_get(eqid);
    char text[512], item[128];
    int i, k, ack = 0;
    TV_VALUE *e;
    VAR *v;
    if (!t || !list) return -1;
    lock();
    for (i = 0, k = 0, text[0] = 0; i < list->count; i++) {
        e = VV(list)[i];
        v = var_find(eqid, e->vid, 'E');
        if (!v) ack = ack ? ack : 1;
        else if (e->format != v->format || v->format == F_L || !in_range(v, e->value, e->asize)) ack = ack ? ack : 3;
        if (k < (int)sizeof text - 160)
            k += snprintf(text + k, sizeof text - k, " %u %s", e->vid, val_text(item, sizeof item, e->format, e->asize, e->value));
    }
    for (i = 0; !ack && i < list->count; i++) {
        e = VV(list)[i];
        v = var_find(eqid, e->vid, 'E');
        free(v->val);
        v->val = dup_val(v->format, e->asize, e->value);
        v->asize = e->asize;
        stamp(v);
        cross(t, v);
    }
    unlock();
    comm_log(eqid, "send S2F15 %d ECs%s EAC %d", list->count, text, ack);
    if (eac) *eac = ack;
    if (cb) cb(eqid, 0, &ack, upara);
    return 0;
}

/* S2F29 out; the other end answers S2F30 with name, format, min, max, default and units of each
   ECID (empty ones for an ECID it doesn't know); no ECID asked means all. */
API(int, GemSendS2F29, 24, (int eqid, const unsigned int *ids, int count, TEC_NAME_LIST *list, CB_LIST cb, void *upara))
{
    TAB *t = tab_get(eqid);
    unsigned int *id;
    char text[512];
    int i, n, one;
    TEC_NAME *e;
    VAR *v;
    if (!t || !list || count < 0 || (count && !ids)) return -1;
    comm_log(eqid, "send S2F29 %d ECIDs%s", count, ids_text(text, sizeof text, ids, count));
    lock();
    n = asked(t, 'E', 0, ids, count, &id);
    list->count = n;
    list->name_list = calloc(n + 1, sizeof(TEC_NAME *));
    for (i = 0; i < n; i++) {
        v = var_find(eqid, id[i], 'E');
        e = list->name_list[i] = calloc(1, sizeof(TEC_NAME));
        e->ecid = id[i];
        e->name = dup_str(v ? v->name : NULL);
        e->units = dup_str(v ? v->units : NULL);
        e->format = v ? v->format : F_A;
        e->asize = v ? v->asize : 0;
        one = v && numeric(v->format) && v->asize == 1;
        if (one && v->min) e->ecmin = dup_val(v->format, 1, v->min);
        if (one && v->max) e->ecmax = dup_val(v->format, 1, v->max);
        if (one && v->def) e->ecdef = dup_val(v->format, 1, v->def);
    }
    unlock();
    free(id);
    if (cb) cb(eqid, 0, list, upara);
    return 0;
}

/* ---------------------------------------------------------------- limit structs */

API(void, PrilavelInitTLIMIT_INFO, 20, (TLIMIT_INFO *info, unsigned int vid, int fmt, int asize, int count))
{
    info->vid = vid;
    info->format = fmt;
    info->asize = asize;
    info->limit_count = 0;
    info->limitid_list = calloc(count > 0 ? count : 1, sizeof(TLIMIT_ID_INFO *));
}

API(int, PrilavelPutTLIMIT_INFO, 16, (TLIMIT_INFO *info, int limit_id, const void *upper, const void *lower))
{
    TLIMIT_ID_INFO *d;
    if (!info) return -1;
    d = calloc(1, sizeof *d);
    d->limit_id = limit_id;
    if (upper) d->upperdb = dup_val(info->format, info->asize, upper);
    if (lower) d->lowerdb = dup_val(info->format, info->asize, lower);
    info->limitid_list = realloc(info->limitid_list, (info->limit_count + 1) * sizeof(TLIMIT_ID_INFO *));
    info->limitid_list[info->limit_count++] = d;
    return 0;
}

API(void, PrilavelFreeTLIMIT_INFO, 4, (TLIMIT_INFO *info))
{
    int i;
    if (!info) return;
    for (i = 0; i < info->limit_count; i++) {
        free(info->limitid_list[i]->upperdb);
        free(info->limitid_list[i]->lowerdb);
        free(info->limitid_list[i]);
    }
    free(info->limitid_list);
    memset(info, 0, sizeof *info);
}

API(void, PrilavelInitTLIMIT_LIST, 8, (TLIMIT_LIST *list, int count))
{
    list->vid_count = 0;
    list->limit_list = calloc(count > 0 ? count : 1, sizeof(TLIMIT_INFO *));
}

/* Appends a copy of info: the caller keeps and frees its own. */
API(int, PrilavelAddTLIMIT_LIST, 8, (TLIMIT_LIST *list, TLIMIT_INFO *info))
{
    TLIMIT_INFO *c;
    int i;
    if (!list || !info) return -1;
    c = calloc(1, sizeof *c);
    PrilavelInitTLIMIT_INFO(c, info->vid, info->format, info->asize, info->limit_count);
    for (i = 0; i < info->limit_count; i++)
        PrilavelPutTLIMIT_INFO(c, info->limitid_list[i]->limit_id, info->limitid_list[i]->upperdb, info->limitid_list[i]->lowerdb);
    list->limit_list = realloc(list->limit_list, (list->vid_count + 1) * sizeof(TLIMIT_INFO *));
    list->limit_list[list->vid_count++] = c;
    return 0;
}

API(void, PrilavelFreeTLIMIT_LIST, 4, (TLIMIT_LIST *list))
{
    int i;
    if (!list) return;
    for (i = 0; i < list->vid_count; i++) {
        PrilavelFreeTLIMIT_INFO(list->limit_list[i]);
        free(list->limit_list[i]);
    }
    free(list->limit_list);
    memset(list, 0, sizeof *list);
}

API(void, PrilavelInitTLIMIT_ERR_INFO, 16, (TLIMIT_ERR_INFO *info, unsigned int vid, int lvack, int lmt_count))
{
    info->vid = vid;
    info->lvack = lvack;
    info->lmt_count = 0;
    info->limit_id = calloc(lmt_count > 0 ? lmt_count : 1, sizeof(int));
    info->limitack = calloc(lmt_count > 0 ? lmt_count : 1, sizeof(int));
}

API(int, PrilavelPutTLIMIT_ERR_ID, 12, (TLIMIT_ERR_INFO *info, int limit_id, int limitack))
{
    if (!info) return -1;
    info->limit_id = realloc(info->limit_id, (info->lmt_count + 1) * sizeof(int));
    info->limitack = realloc(info->limitack, (info->lmt_count + 1) * sizeof(int));
    info->limit_id[info->lmt_count] = limit_id;
    info->limitack[info->lmt_count++] = limitack;
    return 0;
}

API(void, PrilavelInitTLIMIT_ERR_LIST, 12, (TLIMIT_ERR_LIST *list, int vlaack, int err_count))
{
    list->vlaack = vlaack;
    list->err_count = 0;
    list->limit_list = calloc(err_count > 0 ? err_count : 1, sizeof(TLIMIT_ERR_INFO *));
}

/* Appends errinfo: its arrays now belong to the list, which frees them. */
API(int, PrilavelPutTLIMIT_ERR_LIST, 8, (TLIMIT_ERR_LIST *list, TLIMIT_ERR_INFO *errinfo))
{
    if (!list || !errinfo) return -1;
    list->limit_list = realloc(list->limit_list, (list->err_count + 1) * sizeof(TLIMIT_ERR_INFO *));
    list->limit_list[list->err_count] = malloc(sizeof(TLIMIT_ERR_INFO));
    *list->limit_list[list->err_count++] = *errinfo;
    return 0;
}

API(void, PrilavelFreeTLIMIT_ERR_LIST, 4, (TLIMIT_ERR_LIST *list))
{
    int i;
    if (!list) return;
    for (i = 0; i < list->err_count; i++) {
        free(list->limit_list[i]->limit_id);
        free(list->limit_list[i]->limitack);
        free(list->limit_list[i]);
    }
    free(list->limit_list);
    memset(list, 0, sizeof *list);
}

API(void, PrilavelFreeTLIMIT_RSP_LIST, 4, (TLIMIT_RSP_LIST *list))
{
    int i, j;
    TLIMIT_RSP_INFO *r;
    if (!list) return;
    for (i = 0; i < list->vid_count; i++) {
        r = list->limit_list[i];
        for (j = 0; j < r->limit_count; j++) {
            free(r->limitid_list[j]->upperdb);
            free(r->limitid_list[j]->lowerdb);
            free(r->limitid_list[j]);
        }
        free(r->limitid_list);
        free(r->units);
        free(r->limit_min);
        free(r->limit_max);
        free(r);
    }
    free(list->limit_list);
    memset(list, 0, sizeof *list);
}

/* ---------------------------------------------------------------- limits */

/* LVACK of one variable's limit definitions (0 when they can be taken), with the LIMITACK of
   each limit in acks. */
static int check_limits(VAR *v, const TLIMIT_INFO *li, int *acks)
{
    int i, j, lvack = 0;
    double u, l;
    TLIMIT_ID_INFO *d;
    if (!v) return 1;
    if (!numeric(v->format)) return 2;
    for (i = 0; i < li->limit_count; i++) {
        d = li->limitid_list[i];
        acks[i] = 0;
        for (j = 0; j < i; j++) if (li->limitid_list[j]->limit_id == d->limit_id) acks[i] = 2;
        if (!acks[i] && (li->format != v->format || !d->upperdb || !d->lowerdb)) acks[i] = 6;
        else if (!acks[i]) {
            u = num(v->format, d->upperdb);
            l = num(v->format, d->lowerdb);
            acks[i] = v->max && u > num(v->format, v->max) ? 3 : v->min && l < num(v->format, v->min) ? 4 : u < l ? 5 : 0;
        }
        if (acks[i]) lvack = 4;
    }
    return lvack;
}

/* Takes checked definitions: each limit id replaces the one held, none deletes them all. */
static void put_limits(VAR *v, const TLIMIT_INFO *li)
{
    int i, k;
    TLIMIT_ID_INFO *d;
    if (!li->limit_count) free_lims(v);
    for (i = 0; i < li->limit_count; i++) {
        d = li->limitid_list[i];
        for (k = 0; k < v->nlim && v->lim[k].id != d->limit_id; k++);
        if (k == v->nlim) {
            v->lim = realloc(v->lim, ++v->nlim * sizeof(LIM));
            memset(&v->lim[k], 0, sizeof(LIM));
        }
        free(v->lim[k].upper);
        free(v->lim[k].lower);
        v->lim[k].id = d->limit_id;
        v->lim[k].upper = dup_val(v->format, 1, d->upperdb);
        v->lim[k].lower = dup_val(v->format, 1, d->lowerdb);
        v->lim[k].above = v->asize && num(v->format, v->val) > num(v->format, d->upperdb);
    }
}

/* 0, or minus the LVACK: -1 unknown id, -2 not a number, -4 a limit value error. */
API(int, GemSetVLimit, 12, (int eqid, unsigned int vid, TLIMIT_INFO *info))
{
    VAR *v;
    int rt, *acks;
    if (!info) return -1;
    acks = calloc(info->limit_count + 1, sizeof(int));
    lock();
    v = var_find(eqid, vid, 0);
    rt = -check_limits(v, info, acks);
    if (!rt) put_limits(v, info);
    unlock();
    free(acks);
    return rt;
}

API(int, GemSetMultiVLimit, 8, (int eqid, TLIMIT_LIST *list))
{
    int i, rt = 0;
    if (!tab_get(eqid) || !list) return -1;
    for (i = 0; i < list->vid_count && rt == 0; i++)
        rt = GemSetVLimit(eqid, list->limit_list[i]->vid, list->limit_list[i]);
    return rt;
}

/* The limits held for a variable. Called under lock. */
static void lim_info(VAR *v, TLIMIT_INFO *info)
{
    int i;
    PrilavelInitTLIMIT_INFO(info, v->vid, v->format, 1, v->nlim);
    for (i = 0; i < v->nlim; i++) PrilavelPutTLIMIT_INFO(info, v->lim[i].id, v->lim[i].upper, v->lim[i].lower);
}

API(int, GemGetVLimit, 12, (int eqid, unsigned int vid, TLIMIT_INFO *info))
{
    VAR *v;
    lock();
    v = var_find(eqid, vid, 0);
    if (v && info) lim_info(v, info);
    unlock();
    return v && info ? 0 : -1;
}

API(int, GemDelVLimit, 8, (int eqid, unsigned int vid))
{
    VAR *v;
    lock();
    v = var_find(eqid, vid, 0);
    if (v) free_lims(v);
    unlock();
    return v ? 0 : -1;
}

API(int, GemSetupVLimitEventList, 8, (int eqid, void *evt))
{
    TAB *t = tab_get(eqid);
    if (!t) return -1;
    lock();
    t->evt = evt;
    unlock();
    return 0;
}

/* Takes the oldest limit event into info (its value stays valid until the next call) and
   returns how many were queued, 0 when none; the event is reset once the queue is empty. */
API(int, GemGetVLimitEventList, 8, (int eqid, TVLIMIT_EVENT_INFO *info))
{
    TAB *t = tab_get(eqid);
    int n;
    if (!t || !info) return -1;
    lock();
    n = t->nev;
    if (n > 0) {
        *info = t->ev[0];
        memmove(t->ev, t->ev + 1, --t->nev * sizeof *t->ev);
        free(t->last);
        t->last = info->value;
    }
    if (!t->nev && t->evt) ResetEvent(t->evt);
    unlock();
    return n;
}

/* S2F45 out; the other end checks each VID's limits and takes them all when none is in error,
   answering S2F46 VLAACK 0, else VLAACK 1 with the LVACK (and LIMITACKs) of the VIDs in error. */
API(int, GemSendS2F45, 20, (int eqid, TLIMIT_LIST *list, TLIMIT_ERR_LIST *err, CB_LIST cb, void *upara))
{
    TAB *t = tab_get(eqid);
    TLIMIT_ERR_LIST own;
    TLIMIT_ERR_INFO ei;
    TLIMIT_INFO *li;
    char text[512];
    int i, j, k, lv, *acks;
    if (!t || !list) return -1;
    if (!err) err = &own;
    lock();
    PrilavelInitTLIMIT_ERR_LIST(err, 0, 0);
    for (i = 0, k = 0, text[0] = 0; i < list->vid_count; i++) {
        li = list->limit_list[i];
        acks = calloc(li->limit_count + 1, sizeof(int));
        lv = check_limits(var_find(eqid, li->vid, 0), li, acks);
        for (j = 0; j < i; j++) if (list->limit_list[j]->vid == li->vid) lv = 3;
        if (lv) {
            PrilavelInitTLIMIT_ERR_INFO(&ei, li->vid, lv, 0);
            for (j = 0; lv == 4 && j < li->limit_count; j++)
                if (acks[j]) PrilavelPutTLIMIT_ERR_ID(&ei, li->limitid_list[j]->limit_id, acks[j]);
            PrilavelPutTLIMIT_ERR_LIST(err, &ei);
            err->vlaack = 1;
        }
        free(acks);
        if (k < (int)sizeof text - 40) k += snprintf(text + k, sizeof text - k, " %u (%d limits)", li->vid, li->limit_count);
    }
    for (i = 0; !err->vlaack && i < list->vid_count; i++)
        put_limits(var_find(eqid, list->limit_list[i]->vid, 0), list->limit_list[i]);
    unlock();
    comm_log(eqid, "send S2F45 %d VIDs%s VLAACK %d", list->vid_count, text, err->vlaack);
    if (cb) cb(eqid, 0, err, upara);
    if (err == &own) PrilavelFreeTLIMIT_ERR_LIST(&own);
    return 0;
}

/* S2F47 out; the other end answers S2F48 with units, min, max and the limits of each VID (only
   the VID for one it doesn't know or that can't have limits); no VID asked means all with limits. */
API(int, GemSendS2F47, 24, (int eqid, const unsigned int *ids, int count, TLIMIT_RSP_LIST *list, CB_LIST cb, void *upara))
{
    TAB *t = tab_get(eqid);
    TLIMIT_RSP_INFO *r;
    TLIMIT_INFO li;
    unsigned int *id;
    char text[512];
    int i, n;
    VAR *v;
    if (!t || !list || count < 0 || (count && !ids)) return -1;
    comm_log(eqid, "send S2F47 %d VIDs%s", count, ids_text(text, sizeof text, ids, count));
    lock();
    n = asked(t, 0, 1, ids, count, &id);
    list->vid_count = n;
    list->limit_list = calloc(n + 1, sizeof(TLIMIT_RSP_INFO *));
    for (i = 0; i < n; i++) {
        v = var_find(eqid, id[i], 0);
        r = list->limit_list[i] = calloc(1, sizeof(TLIMIT_RSP_INFO));
        r->vid = id[i];
        if (!v || !numeric(v->format)) continue;
        r->units = dup_str(v->units);
        r->format = v->format;
        r->asize = 1;
        if (v->min) r->limit_min = dup_val(v->format, 1, v->min);
        if (v->max) r->limit_max = dup_val(v->format, 1, v->max);
        lim_info(v, &li);
        r->limit_count = li.limit_count;
        r->limitid_list = li.limitid_list;
    }
    unlock();
    free(id);
    if (cb) cb(eqid, 0, list, upara);
    return 0;
}

/* ---------------------------------------------------------------- S2F45/S2F46 bodies */

/* S2F45: L,2 DATAID L,m (L,2 VID L,n (L,3 LIMITID UPPERDB LOWERDB)) */
API(int, PrilavelDecodeS2F45, 8, (DSHMSG *smsg, TLIMIT_LIST *info))
{
    SR r;
    TLIMIT_INFO *li;
    TLIMIT_ID_INFO *d;
    int i, j, m, n, f, c;
    PrilavelInitTLIMIT_LIST(info, 0);
    sr_init(&r, smsg);
    if (sr_list(&r) != 2 || sr_item(&r, NULL, NULL, NULL) < 0 || (m = sr_list(&r)) < 0) goto fail;
    for (i = 0; i < m; i++) {
        if (sr_list(&r) != 2) goto fail;
        li = calloc(1, sizeof *li);
        info->limit_list = realloc(info->limit_list, (info->vid_count + 1) * sizeof(TLIMIT_INFO *));
        info->limit_list[info->vid_count++] = li;
        li->vid = sr_uint(&r);
        if ((n = sr_list(&r)) < 0) goto fail;
        li->limitid_list = calloc(n + 1, sizeof(TLIMIT_ID_INFO *));
        for (j = 0; j < n; j++) {
            if (sr_list(&r) != 3) goto fail;
            d = li->limitid_list[li->limit_count++] = calloc(1, sizeof *d);
            d->limit_id = sr_uint(&r);
            if (sr_item(&r, &f, &c, &d->upperdb) < 0 || sr_item(&r, &f, &c, &d->lowerdb) < 0) goto fail;
            li->format = f;
            li->asize = c;
        }
    }
    return 0;
fail:
    PrilavelFreeTLIMIT_LIST(info);
    return -1;
}

/* S2F46: L,2 VLAACK L,m (L,3 VID LVACK L,n (L,2 LIMITID LIMITACK)) */
API(int, PrilavelMakeS2F45ResponseExt, 16, (TLIMIT_ERR_LIST *erlist, DSHMSG *smsg, unsigned char *buff, int size))
{
    SW w;
    TLIMIT_ERR_INFO *e;
    int i, j, rt;
    sw_init(&w, buff, size);
    rt = sw_list(&w, 2) | sw_bin(&w, erlist->vlaack) | sw_list(&w, erlist->err_count);
    for (i = 0; i < erlist->err_count; i++) {
        e = erlist->limit_list[i];
        rt |= sw_list(&w, 3) | sw_id(&w, X_VID, e->vid) | sw_bin(&w, e->lvack) | sw_list(&w, e->lmt_count);
        for (j = 0; j < e->lmt_count; j++)
            rt |= sw_list(&w, 2) | sw_bin(&w, e->limit_id[j]) | sw_bin(&w, e->limitack[j]);
    }
    if (rt < 0) return -1;
    sw_msg(&w, smsg, 2, 46, 0);
    return 0;
}

API(int, PrilavelMakeS2F45Response, 20, (TLIMIT_LIST *info, TLIMIT_ERR_LIST *erlist, DSHMSG *smsg, unsigned char *buff, int size))
{
    return PrilavelMakeS2F45ResponseExt(erlist, smsg, buff, size);
}
