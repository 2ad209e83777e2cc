/* Stand-in for the native GEM library dshgemlib.dll: collection events, reports, alarms, trace, spooling and terminal services. */
/* Config lines (names without blanks):
     RP rpid name vid...                                 report and its variables
     CE ceid name enabled rpid...                        collection event (enabled 1/0), linked reports
     AL alid name alcd enabled ceid_on ceid_off text     alarm; the text is the rest of the line
     TR trid dsper totsmp repgsz svid...                 trace definition
     SPOOL stream func...                                stream spooled, with its functions
     TERM tid                                            terminal that displays texts
   The values of variables are held by vars.c: they are read through GemGetVInfo. */
#include <stdarg.h>
#include "dshgemlib.h"

int GemGetVInfo(int eqid, unsigned int vid, TV_INFO *info) __asm__("_GemGetVInfo@12");
void PrilavelFreeTV_INFO(TV_INFO *info) __asm__("_PrilavelFreeTV_INFO@4");

#define MAXEQ 64

typedef int (*CB_ACK)(int eqid, int end_status, int *ack, void *upara);
typedef int (*CB_ID)(int eqid, int end_status, unsigned int id, void *upara);
typedef int (*CB_PTR)(int eqid, int end_status, void *info, void *upara);

/* A report (ids: its VIDs) or a collection event (on: enabled, ids: its linked RPTIDs). */
typedef struct { unsigned int id; char *name; int on; int count; unsigned int *ids; } ENTRY;
typedef struct { unsigned int id; char *name; int alcd, aled, set; unsigned int ce_on, ce_off; char *text; } ALARM;
typedef struct { char *trid, *dsper; int totsmp, repgsz, count; unsigned int *svids; } TRACE;

typedef struct {
    int rp_count, ce_count, al_count, tr_count, sp_count, term_count, online, dataid;
    ENTRY *rp, *ce;
    ALARM *al;
    TRACE *tr;
    TSTRE_INFO *sp;
    int *term;
} TABLES;
static TABLES tab[MAXEQ];

static TABLES *tables(int eqid)
{
    return eqid < MAXEQ && eq_get(eqid) ? &tab[eqid] : NULL;
}

static char *sdup(const char *s)
{
    return strdup(s ? s : "");
}

static void *memdup(const void *p, int n)
{
    void *d = malloc(n > 0 ? n : 1);
    if (n > 0) memcpy(d, p, n);
    return d;
}

/* Appends to a log text of 1024 bytes. */
static void cat(char *buf, const char *fmt, ...)
{
    va_list ap;
    int k = strlen(buf);
    va_start(ap, fmt);
    vsnprintf(buf + k, 1024 - k, fmt, ap);
    va_end(ap);
}

static void cat_ids(char *buf, const char *label, const unsigned int *ids, int n)
{
    int i;
    cat(buf, " %s", label);
    for (i = 0; i < n; i++) cat(buf, " %u", ids[i]);
}

/* The numbers after the key of a config line. */
static int read_ids(const char *p, unsigned int **ids)
{
    char *end;
    int n = 0;
    *ids = NULL;
    for (;;) {
        unsigned long v = strtoul(p, &end, 10);
        if (end == p) return n;
        *ids = realloc(*ids, (n + 1) * sizeof(unsigned int));
        (*ids)[n++] = (unsigned int)v;
        p = end;
    }
}

static const char *key(const char *line, const char *k)
{
    int n = strlen(k);
    return strncmp(line, k, n) == 0 && line[n] == ' ' ? line + n + 1 : NULL;
}

/* ---------------------------------------------------------------- tables */

static ENTRY *entry(ENTRY *list, int n, unsigned int id)
{
    int i;
    for (i = 0; i < n; i++) if (list[i].id == id) return &list[i];
    return NULL;
}

static ENTRY *entry_add(ENTRY **list, int *n, unsigned int id)
{
    ENTRY *e = entry(*list, *n, id);
    if (e) return e;
    *list = realloc(*list, (*n + 1) * sizeof(ENTRY));
    e = &(*list)[(*n)++];
    memset(e, 0, sizeof *e);
    e->id = id;
    e->on = 1;
    return e;
}

static void entry_set(ENTRY *e, int count, const unsigned int *ids)
{
    free(e->ids);
    e->count = count;
    e->ids = memdup(ids, count * sizeof(unsigned int));
}

/* Defines report rpid with count VIDs; with none the report is deleted, and its links too. */
static void rp_define(TABLES *t, unsigned int rpid, int count, const unsigned int *vids)
{
    ENTRY *e = entry(t->rp, t->rp_count, rpid);
    int i, j, k;
    if (count > 0) {
        e = entry_add(&t->rp, &t->rp_count, rpid);
        if (!e->name) e->name = sdup("");
        entry_set(e, count, vids);
        return;
    }
    if (!e) return;
    free(e->name);
    free(e->ids);
    *e = t->rp[--t->rp_count];
    for (i = 0; i < t->ce_count; i++) {
        for (j = k = 0; j < t->ce[i].count; j++)
            if (t->ce[i].ids[j] != rpid) t->ce[i].ids[k++] = t->ce[i].ids[j];
        t->ce[i].count = k;
    }
}

/* A copy of the VIDs of report rpid (none when it is unknown). */
static unsigned int *report_vids(int eqid, unsigned int rpid, int *n)
{
    TABLES *t = tables(eqid);
    ENTRY *e;
    unsigned int *ids;
    lock();
    e = t ? entry(t->rp, t->rp_count, rpid) : NULL;
    *n = e ? e->count : 0;
    ids = memdup(e ? e->ids : NULL, *n * sizeof(unsigned int));
    unlock();
    return ids;
}

static ALARM *al_find(TABLES *t, unsigned int alid)
{
    int i;
    for (i = 0; t && i < t->al_count; i++) if (t->al[i].id == alid) return &t->al[i];
    return NULL;
}

static TRACE *trace(TABLES *t, const char *trid)
{
    int i;
    for (i = 0; t && trid && i < t->tr_count; i++) if (strcmp(t->tr[i].trid, trid) == 0) return &t->tr[i];
    return NULL;
}

static void trace_free(TRACE *r)
{
    free(r->trid);
    free(r->dsper);
    free(r->svids);
}

static void spool_clear(TABLES *t)
{
    int i;
    for (i = 0; i < t->sp_count; i++) free(t->sp[i].func_list);
    free(t->sp);
    t->sp = NULL;
    t->sp_count = 0;
}

void events_config(int eqid, const char *line)
{
    TABLES *t = eqid >= 0 && eqid < MAXEQ ? &tab[eqid] : NULL;
    const char *p;
    char name[64], dsper[16];
    unsigned int id, *ids, on_ce, off_ce;
    int n, k = 0, on, alcd, totsmp, repgsz;
    ENTRY *e;
    if (!t) return;
    if ((p = key(line, "RP")) && sscanf(p, "%u %63s%n", &id, name, &k) == 2) {
        n = read_ids(p + k, &ids);
        e = entry_add(&t->rp, &t->rp_count, id);
        free(e->name);
        e->name = sdup(name);
        entry_set(e, n, ids);
        free(ids);
    }
    else if ((p = key(line, "CE")) && sscanf(p, "%u %63s %d%n", &id, name, &on, &k) == 3) {
        n = read_ids(p + k, &ids);
        e = entry_add(&t->ce, &t->ce_count, id);
        free(e->name);
        e->name = sdup(name);
        e->on = on;
        entry_set(e, n, ids);
        free(ids);
    }
    else if ((p = key(line, "AL")) && sscanf(p, "%u %63s %d %d %u %u %n", &id, name, &alcd, &on, &on_ce, &off_ce, &k) == 6) {
        t->al = realloc(t->al, (t->al_count + 1) * sizeof(ALARM));
        t->al[t->al_count++] = (ALARM){ id, sdup(name), alcd, on, 0, on_ce, off_ce, sdup(p + k) };
    }
    else if ((p = key(line, "TR")) && sscanf(p, "%63s %15s %d %d%n", name, dsper, &totsmp, &repgsz, &k) == 4) {
        n = read_ids(p + k, &ids);
        t->tr = realloc(t->tr, (t->tr_count + 1) * sizeof(TRACE));
        t->tr[t->tr_count++] = (TRACE){ sdup(name), sdup(dsper), totsmp, repgsz, n, ids };
    }
    else if ((p = key(line, "SPOOL")) && sscanf(p, "%d%n", &on, &k) == 1) {
        n = read_ids(p + k, &ids);
        t->sp = realloc(t->sp, (t->sp_count + 1) * sizeof(TSTRE_INFO));
        t->sp[t->sp_count++] = (TSTRE_INFO){ on, n, (int *)ids };
    }
    else if ((p = key(line, "TERM")) && sscanf(p, "%d", &on) == 1) {
        t->term = realloc(t->term, (t->term_count + 1) * sizeof(int));
        t->term[t->term_count++] = on;
    }
}

void events_reset(int eqid)
{
    TABLES *t = eqid >= 0 && eqid < MAXEQ ? &tab[eqid] : NULL;
    int i;
    if (!t) return;
    lock();
    for (i = 0; i < t->rp_count; i++) { free(t->rp[i].name); free(t->rp[i].ids); }
    for (i = 0; i < t->ce_count; i++) { free(t->ce[i].name); free(t->ce[i].ids); }
    for (i = 0; i < t->al_count; i++) { free(t->al[i].name); free(t->al[i].text); }
    for (i = 0; i < t->tr_count; i++) trace_free(&t->tr[i]);
    spool_clear(t);
    free(t->rp);
    free(t->ce);
    free(t->al);
    free(t->tr);
    free(t->term);
    memset(t, 0, sizeof *t);
    unlock();
}

/* The other end's answer: the ack goes into the reply argument and, when a callback is passed,
   to it. */
static int answer(int eqid, int *ackp, int ack, CB_ACK cb, void *upara)
{
    if (ackp) *ackp = ack;
    if (cb) cb(eqid, 0, &ack, upara);
    return 0;
}

static TBIN_DLIST *dlist(int n)
{
    TBIN_DLIST *l = calloc(1, sizeof *l);
    l->count = n;
    l->id_list = calloc(n + 1, sizeof(unsigned int));
    l->name_list = calloc(n + 1, sizeof(char *));
    return l;
}

static int entries_list(int eqid, int ce, TBIN_DLIST **list)
{
    TABLES *t = tables(eqid);
    ENTRY *e;
    int i, n;
    if (!t || !list) return -1;
    lock();
    e = ce ? t->ce : t->rp;
    n = ce ? t->ce_count : t->rp_count;
    *list = dlist(n);
    for (i = 0; i < n; i++) {
        (*list)->id_list[i] = e[i].id;
        (*list)->name_list[i] = sdup(e[i].name);
    }
    unlock();
    return 0;
}

API(void, PrilavelFreeTBIN_DLIST, 4, (TBIN_DLIST *list))
{
    int i;
    if (!list) return;
    for (i = 0; list->name_list && i < list->count; i++) free(list->name_list[i]);
    free(list->id_list);
    free(list->name_list);
    free(list);
}

API(void, PrilavelFreeTTEXT_DLIST, 4, (TTEXT_DLIST *list))
{
    int i;
    if (!list) return;
    for (i = 0; i < list->count; i++) {
        if (list->id_list) free(list->id_list[i]);
        if (list->name_list) free(list->name_list[i]);
    }
    free(list->id_list);
    free(list->name_list);
    free(list);
}

/* ---------------------------------------------------------------- values of variables */

/* The current value of variable vid (a list: its members, whose vids vars.c holds in val); an
   empty list when vars.c doesn't hold it. */
static TV_CONTENT *v_content(int eqid, unsigned int vid)
{
    TV_CONTENT *v = calloc(1, sizeof *v);
    TV_INFO info;
    int i, n;
    v->vid = vid;
    memset(&info, 0, sizeof info);
    if (GemGetVInfo(eqid, vid, &info) < 0) return v;
    v->format = info.format;
    v->asize = info.val ? info.asize : 0;
    n = v->format == F_L ? (v->asize + 1) * (int)sizeof(void *) : v->asize * fmt_size(v->format) + 1;
    v->dptr = calloc(1, n);
    if (v->format != F_L) memcpy(v->dptr, info.val, n - 1);
    for (i = 0; v->format == F_L && i < v->asize; i++)
        ((TV_CONTENT **)v->dptr)[i] = v_content(eqid, ((unsigned int *)info.val)[i]);
    PrilavelFreeTV_INFO(&info);
    return v;
}

static void v_free(TV_CONTENT *v)
{
    int i;
    if (!v) return;
    for (i = 0; v->format == F_L && v->dptr && i < v->asize; i++) v_free(((TV_CONTENT **)v->dptr)[i]);
    free(v->dptr);
    free(v);
}

static int sw_v(SW *w, const TV_CONTENT *v)
{
    int i;
    if (v->format != F_L) return sw_item(w, v->format, v->dptr, v->asize);
    if (sw_list(w, v->asize) < 0) return -1;
    for (i = 0; i < v->asize; i++) if (sw_v(w, ((TV_CONTENT **)v->dptr)[i]) < 0) return -1;
    return 0;
}

static TV_CONTENT *sr_v(SR *r, unsigned int vid)
{
    TV_CONTENT *v = calloc(1, sizeof *v);
    int i;
    v->vid = vid;
    if (sr_item(r, &v->format, &v->asize, &v->dptr) < 0) { free(v); return NULL; }
    if (v->format != F_L) return v;
    v->dptr = calloc(v->asize + 1, sizeof(TV_CONTENT *));
    for (i = 0; i < v->asize; i++)
        if (!(((TV_CONTENT **)v->dptr)[i] = sr_v(r, 0))) { v_free(v); return NULL; }
    return v;
}

/* Report rpid with its VIDs and their values; an unknown report has none. */
static void rp_content(int eqid, unsigned int rpid, TRP_CONTENT *c)
{
    int i, n;
    unsigned int *vids = report_vids(eqid, rpid, &n);
    c->rpid = rpid;
    c->v_count = n;
    c->v_list = calloc(n + 1, sizeof(TV_CONTENT *));
    for (i = 0; i < n; i++) c->v_list[i] = v_content(eqid, vids[i]);
    free(vids);
}

static int sw_rp(SW *w, const TRP_CONTENT *c)
{
    int i;
    if (sw_list(w, 2) < 0 || sw_id(w, X_RPID, c->rpid) < 0 || sw_list(w, c->v_count) < 0) return -1;
    for (i = 0; i < c->v_count; i++) if (sw_v(w, c->v_list[i]) < 0) return -1;
    return 0;
}

/* One log line: head, the body written in w as SML, tail; the body is freed. */
static void log_body(int eqid, const char *head, SW *w, const char *tail)
{
    DSHMSG m;
    char text[1024];
    m.length = w->len;
    m.buffer = w->buf;
    sml(text, sizeof text, &m);
    comm_log(eqid, "%s %s%s", head, text, tail);
    free(w->buf);
}

API(void, PrilavelFreeTRP_CONTENT, 4, (TRP_CONTENT *info))
{
    int i;
    if (!info) return;
    for (i = 0; info->v_list && i < info->v_count; i++) v_free(info->v_list[i]);
    free(info->v_list);
    memset(info, 0, sizeof *info);
}

API(void, PrilavelFreeTCE_CONTENT, 4, (TCE_CONTENT *info))
{
    int i;
    if (!info) return;
    for (i = 0; info->rp_list && i < info->rp_count; i++) {
        PrilavelFreeTRP_CONTENT(info->rp_list[i]);
        free(info->rp_list[i]);
    }
    free(info->rp_list);
    memset(info, 0, sizeof *info);
}

/* ---------------------------------------------------------------- reports */

API(int, GemGetRpCount, 4, (int eqid))
{
    TABLES *t = tables(eqid);
    return t ? t->rp_count : -1;
}

API(int, GemGetRpList, 8, (int eqid, TBIN_DLIST **list))
{
    return entries_list(eqid, 0, list);
}

/* The names of the VIDs come from vars.c ("" where it doesn't hold them). */
API(int, GemGetRpInfo, 12, (int eqid, unsigned int rpid, TRP_INFO *info))
{
    TABLES *t = tables(eqid);
    ENTRY *e;
    TV_INFO v;
    int i;
    if (!t || !info) return -1;
    lock();
    e = entry(t->rp, t->rp_count, rpid);
    if (e) {
        info->rpid = rpid;
        info->name = sdup(e->name);
        info->v_count = e->count;
        info->vid = memdup(e->ids, e->count * sizeof(unsigned int));
    }
    unlock();
    if (!e) return -1;
    info->vname = calloc(info->v_count + 1, sizeof(char *));
    for (i = 0; i < info->v_count; i++) {
        memset(&v, 0, sizeof v);
        if (GemGetVInfo(eqid, info->vid[i], &v) >= 0) {
            info->vname[i] = sdup(v.name);
            PrilavelFreeTV_INFO(&v);
        }
        else info->vname[i] = sdup("");
    }
    return 0;
}

API(void, PrilavelFreeTRP_INFO, 4, (TRP_INFO *info))
{
    int i;
    if (!info) return;
    for (i = 0; info->vname && i < info->v_count; i++) free(info->vname[i]);
    free(info->name);
    free(info->vid);
    free(info->vname);
    memset(info, 0, sizeof *info);
}

API(int, GemSetRpVLink, 8, (int eqid, TRP_LIST *list))
{
    TABLES *t = tables(eqid);
    int i;
    if (!t || !list) return -1;
    lock();
    for (i = 0; i < list->count; i++)
        if (list->rp_list[i]) rp_define(t, list->rp_list[i]->rpid, list->rp_list[i]->count, list->rp_list[i]->vid_list);
    unlock();
    return 0;
}

API(void, PrilavelInitTRP_LIST, 8, (TRP_LIST *list, int count))
{
    list->count = count > 0 ? count : 0;
    list->rp_list = calloc(list->count + 1, sizeof(TRP_DEFINE *));
}

API(int, PrilavelInitTRP_LINK, 16, (TRP_LIST *list, int rp_order, unsigned int rpid, int rp_count))
{
    TRP_DEFINE *d;
    if (rp_order < 0 || rp_order >= list->count || list->rp_list[rp_order]) return -1;
    d = list->rp_list[rp_order] = calloc(1, sizeof(TRP_DEFINE));
    d->rpid = rpid;
    d->vid_list = calloc(rp_count > 0 ? rp_count : 1, sizeof(unsigned int));
    return 0;
}

API(int, PrilavelAddTRP_LINK, 12, (TRP_LIST *list, int rp_order, unsigned int vid))
{
    TRP_DEFINE *d;
    if (rp_order < 0 || rp_order >= list->count || !(d = list->rp_list[rp_order])) return -1;
    d->vid_list = realloc(d->vid_list, (d->count + 1) * sizeof(unsigned int));
    d->vid_list[d->count++] = vid;
    return 0;
}

API(void, PrilavelFreeTRP_LIST, 4, (TRP_LIST *list))
{
    int i;
    for (i = 0; list->rp_list && i < list->count; i++) {
        if (list->rp_list[i]) free(list->rp_list[i]->vid_list);
        free(list->rp_list[i]);
    }
    free(list->rp_list);
    memset(list, 0, sizeof *list);
}

/* DRACK 3 when a report to define is defined already (none is then changed); a report with no
   VIDs is deleted, an empty list deletes all reports. */
API(int, GemSendS2F33, 20, (int eqid, TRP_LIST *list, int *drack, CB_ACK cb, void *upara))
{
    TABLES *t = tables(eqid);
    char buf[1024];
    int i, ack = 0;
    TRP_DEFINE *d;
    if (!t || !list) return -1;
    snprintf(buf, sizeof buf, "send S2F33 %d reports", list->count);
    lock();
    for (i = 0; i < list->count; i++)
        if ((d = list->rp_list[i])) {
            cat(buf, " RPTID %u", d->rpid);
            cat_ids(buf, "VID", d->vid_list, d->count);
            if (d->count > 0 && entry(t->rp, t->rp_count, d->rpid)) ack = 3;
        }
    if (!ack && list->count == 0) while (t->rp_count) rp_define(t, t->rp[0].id, 0, NULL);
    for (i = 0; !ack && i < list->count; i++)
        if ((d = list->rp_list[i])) rp_define(t, d->rpid, d->count, d->vid_list);
    unlock();
    comm_log(eqid, "%s -> DRACK %d", buf, ack);
    return answer(eqid, drack, ack, cb, upara);
}

API(int, GemSendS6F19, 20, (int eqid, unsigned int rpid, TRP_CONTENT *info, CB_PTR cb, void *upara))
{
    TRP_CONTENT local;
    char head[64];
    SW w;
    int i;
    if (!tables(eqid)) return -1;
    if (!info) info = &local;
    rp_content(eqid, rpid, info);
    sw_init(&w, NULL, -1);
    sw_list(&w, info->v_count);
    for (i = 0; i < info->v_count; i++) sw_v(&w, info->v_list[i]);
    snprintf(head, sizeof head, "send S6F19 RPTID %u -> S6F20", rpid);
    log_body(eqid, head, &w, "");
    if (cb) cb(eqid, 0, info, upara);
    if (info == &local) PrilavelFreeTRP_CONTENT(&local);
    return 0;
}

/* ---------------------------------------------------------------- collection events */

API(int, GemGetCeCount, 4, (int eqid))
{
    TABLES *t = tables(eqid);
    return t ? t->ce_count : -1;
}

API(int, GemGetCeList, 8, (int eqid, TBIN_DLIST **list))
{
    return entries_list(eqid, 1, list);
}

API(int, GemGetCeInfo, 12, (int eqid, unsigned int ceid, TCE_INFO *info))
{
    TABLES *t = tables(eqid);
    ENTRY *e, *r;
    int i;
    if (!t || !info) return -1;
    lock();
    e = entry(t->ce, t->ce_count, ceid);
    if (e) {
        info->name = sdup(e->name);
        info->ceed = e->on;
        info->rp_count = e->count;
        info->rpid = memdup(e->ids, e->count * sizeof(int));
        info->rpname = calloc(e->count + 1, sizeof(char *));
        for (i = 0; i < e->count; i++)
            info->rpname[i] = sdup((r = entry(t->rp, t->rp_count, e->ids[i])) ? r->name : "");
    }
    unlock();
    return e ? 0 : -1;
}

API(void, PrilavelFreeTCE_INFO, 4, (TCE_INFO *info))
{
    int i;
    if (!info) return;
    for (i = 0; info->rpname && i < info->rp_count; i++) free(info->rpname[i]);
    free(info->name);
    free(info->rpid);
    free(info->rpname);
    memset(info, 0, sizeof *info);
}

API(int, GemGetCeEnabled, 8, (int eqid, unsigned int ceid))
{
    TABLES *t = tables(eqid);
    ENTRY *e = t ? entry(t->ce, t->ce_count, ceid) : NULL;
    return e ? e->on : -1;
}

API(int, GemSetCeEnabled, 12, (int eqid, unsigned int ceid, int on_off))
{
    TABLES *t = tables(eqid);
    ENTRY *e = t ? entry(t->ce, t->ce_count, ceid) : NULL;
    if (!e) return -1;
    e->on = on_off != 0;
    return 0;
}

/* LRACK of a link list: 4 for an unknown CEID, 5 for an unknown RPTID, 3 for an event linked
   already (unless relink); 0 when the links can be made. */
static int ce_link_check(TABLES *t, const TCE_LIST *list, int relink)
{
    int i, j;
    ENTRY *e;
    TCE_LINK *l;
    for (i = 0; i < list->count; i++) {
        if (!(l = list->ce_list[i])) continue;
        if (!(e = entry(t->ce, t->ce_count, l->ceid))) return 4;
        for (j = 0; j < l->count; j++) if (!entry(t->rp, t->rp_count, l->rpid_list[j])) return 5;
        if (!relink && e->count > 0 && l->count > 0) return 3;
    }
    return 0;
}

static void ce_link(TABLES *t, const TCE_LIST *list)
{
    int i;
    for (i = 0; i < list->count; i++)
        if (list->ce_list[i])
            entry_set(entry(t->ce, t->ce_count, list->ce_list[i]->ceid), list->ce_list[i]->count, list->ce_list[i]->rpid_list);
}

API(int, GemSetCeRpLink, 8, (int eqid, TCE_LIST *list))
{
    TABLES *t = tables(eqid);
    int rc;
    if (!t || !list) return -1;
    lock();
    if (!(rc = ce_link_check(t, list, 1))) ce_link(t, list);
    unlock();
    return -rc;
}

API(void, PrilavelInitTCE_LIST, 8, (TCE_LIST *list, int count))
{
    list->count = count > 0 ? count : 0;
    list->ce_list = calloc(list->count + 1, sizeof(TCE_LINK *));
}

API(int, PrilavelInitTCE_LINK, 16, (TCE_LIST *list, int ce_order, unsigned int ceid, int rp_count))
{
    TCE_LINK *l;
    if (ce_order < 0 || ce_order >= list->count || list->ce_list[ce_order]) return -1;
    l = list->ce_list[ce_order] = calloc(1, sizeof(TCE_LINK));
    l->ceid = ceid;
    l->rpid_list = calloc(rp_count > 0 ? rp_count : 1, sizeof(unsigned int));
    return 0;
}

API(int, PrilavelAddTCE_LINK, 12, (TCE_LIST *list, int ce_order, unsigned int rpid))
{
    TCE_LINK *l;
    if (ce_order < 0 || ce_order >= list->count || !(l = list->ce_list[ce_order])) return -1;
    l->rpid_list = realloc(l->rpid_list, (l->count + 1) * sizeof(unsigned int));
    l->rpid_list[l->count++] = rpid;
    return 0;
}

API(void, PrilavelFreeTCE_LIST, 4, (TCE_LIST *list))
{
    int i;
    for (i = 0; list->ce_list && i < list->count; i++) {
        if (list->ce_list[i]) free(list->ce_list[i]->rpid_list);
        free(list->ce_list[i]);
    }
    free(list->ce_list);
    memset(list, 0, sizeof *list);
}

API(int, GemSendS2F35, 20, (int eqid, TCE_LIST *list, int *lrack, CB_ACK cb, void *upara))
{
    TABLES *t = tables(eqid);
    char buf[1024];
    int i, ack;
    if (!t || !list) return -1;
    snprintf(buf, sizeof buf, "send S2F35 %d events", list->count);
    for (i = 0; i < list->count; i++)
        if (list->ce_list[i]) {
            cat(buf, " CEID %u", list->ce_list[i]->ceid);
            cat_ids(buf, "RPTID", list->ce_list[i]->rpid_list, list->ce_list[i]->count);
        }
    lock();
    if (!(ack = ce_link_check(t, list, 0))) ce_link(t, list);
    unlock();
    comm_log(eqid, "%s -> LRACK %d", buf, ack);
    return answer(eqid, lrack, ack, cb, upara);
}

/* An empty list enables or disables all events; ERACK 1 when a CEID is unknown. */
API(int, GemSendS2F37, 28, (int eqid, unsigned int *list, int count, int ceed, int *erack, CB_ACK cb, void *upara))
{
    TABLES *t = tables(eqid);
    char buf[1024];
    int i, ack = 0;
    if (!t || count < 0) return -1;
    snprintf(buf, sizeof buf, "send S2F37 CEED %d", ceed);
    cat_ids(buf, "CEID", list, count);
    lock();
    for (i = 0; i < count; i++) if (!entry(t->ce, t->ce_count, list[i])) ack = 1;
    for (i = 0; !ack && i < (count ? count : t->ce_count); i++)
        (count ? entry(t->ce, t->ce_count, list[i]) : &t->ce[i])->on = ceed != 0;
    unlock();
    comm_log(eqid, "%s -> ERACK %d", buf, ack);
    return answer(eqid, erack, ack, cb, upara);
}

/* S6F11 of event ceid: its linked reports with the current values of their variables. */
API(int, PrilavelEncodeS6F11, 24, (int eqid, unsigned int ceid, int dataid, DSHMSG *smsg, unsigned char *buff, int buflen))
{
    TABLES *t = tables(eqid);
    ENTRY *e;
    TRP_CONTENT c;
    SW w;
    unsigned int *rps = NULL;
    int i, n = 0, rt = 0;
    if (!t || !smsg) return -1;
    lock();
    if ((e = entry(t->ce, t->ce_count, ceid))) rps = memdup(e->ids, (n = e->count) * sizeof(unsigned int));
    unlock();
    if (!e) return -1;
    sw_init(&w, buff, buflen);
    if (sw_list(&w, 3) < 0 || sw_id(&w, X_DATAID, dataid) < 0 || sw_id(&w, X_CEID, ceid) < 0 || sw_list(&w, n) < 0) rt = -1;
    for (i = 0; !rt && i < n; i++) {
        rp_content(eqid, rps[i], &c);
        rt = sw_rp(&w, &c);
        PrilavelFreeTRP_CONTENT(&c);
    }
    free(rps);
    sw_msg(&w, smsg, 6, 11, 1);
    return rt;
}

/* The VIDs of each report come from the tables of eqid (0 where it doesn't hold them). */
API(int, PrilavelDecodeS6F11, 12, (int eqid, DSHMSG *smsg, TCE_CONTENT *info))
{
    SR r;
    TRP_CONTENT *c;
    unsigned int *vids;
    int i, j, n, m, k;
    memset(info, 0, sizeof *info);
    sr_init(&r, smsg);
    if (sr_list(&r) != 3) return -1;
    sr_uint(&r);
    info->ceid = sr_uint(&r);
    if ((n = sr_list(&r)) < 0) return -1;
    info->rp_list = calloc(n + 1, sizeof(TRP_CONTENT *));
    for (i = 0; i < n; i++) {
        c = info->rp_list[i] = calloc(1, sizeof(TRP_CONTENT));
        info->rp_count = i + 1;
        if (sr_list(&r) != 2) break;
        c->rpid = sr_uint(&r);
        if ((m = sr_list(&r)) < 0) break;
        vids = report_vids(eqid, c->rpid, &k);
        c->v_list = calloc(m + 1, sizeof(TV_CONTENT *));
        for (j = 0; j < m && (c->v_list[j] = sr_v(&r, j < k ? vids[j] : 0)); j++) c->v_count = j + 1;
        free(vids);
        if (j < m) break;
    }
    if (i == n) return 0;
    PrilavelFreeTCE_CONTENT(info);
    return -1;
}

/* S6F11 goes out and the other end answers S6F12 with ACKC6 0. */
API(int, GemNotifyEvent, 16, (int eqid, unsigned int ceid, CB_ID cb, void *upara))
{
    TABLES *t = tables(eqid);
    DSHMSG m;
    SW w;
    char head[64];
    if (!t || PrilavelEncodeS6F11(eqid, ceid, t->dataid, &m, NULL, -1) < 0) return -1;
    snprintf(head, sizeof head, "send S6F11 CEID %u DATAID %d", ceid, t->dataid++);
    w.buf = m.buffer;
    w.len = m.length;
    log_body(eqid, head, &w, " -> ACKC6 0");
    if (cb) cb(eqid, 0, ceid, upara);
    return 0;
}

/* ---------------------------------------------------------------- alarms */

API(int, GemGetAlCount, 4, (int eqid))
{
    TABLES *t = tables(eqid);
    return t ? t->al_count : -1;
}

API(int, GemGetAlList, 8, (int eqid, TBIN_DLIST **list))
{
    TABLES *t = tables(eqid);
    int i;
    if (!t || !list) return -1;
    lock();
    *list = dlist(t->al_count);
    for (i = 0; i < t->al_count; i++) {
        (*list)->id_list[i] = t->al[i].id;
        (*list)->name_list[i] = sdup(t->al[i].name);
    }
    unlock();
    return 0;
}

API(int, GemGetAlInfo, 12, (int eqid, unsigned int alid, TAL_INFO *info))
{
    TABLES *t = tables(eqid);
    ALARM *a;
    ENTRY *e;
    if (!info) return -1;
    lock();
    if ((a = al_find(t, alid))) {
        info->name = sdup(a->name);
        info->alcd = a->alcd;
        info->altx = sdup(a->text);
        info->aled = a->aled;
        info->ceid_on = a->ce_on;
        info->ceon_name = sdup((e = entry(t->ce, t->ce_count, a->ce_on)) ? e->name : "");
        info->ceid_off = a->ce_off;
        info->ceoff_name = sdup((e = entry(t->ce, t->ce_count, a->ce_off)) ? e->name : "");
    }
    unlock();
    return a ? 0 : -1;
}

API(void, PrilavelFreeTAL_INFO, 4, (TAL_INFO *info))
{
    if (!info) return;
    free(info->name);
    free(info->altx);
    free(info->ceon_name);
    free(info->ceoff_name);
    memset(info, 0, sizeof *info);
}

API(int, GemGetAlEnabled, 8, (int eqid, unsigned int alid))
{
    ALARM *a = al_find(tables(eqid), alid);
    return a ? a->aled : -1;
}

API(int, GemSetAlEnabled, 12, (int eqid, unsigned int alid, int on_off))
{
    ALARM *a = al_find(tables(eqid), alid);
    if (!a) return -1;
    a->aled = on_off != 0;
    return 0;
}

/* S5F1 goes out (ALCD with bit 8 set while the alarm is set) and the other end answers S5F2
   with ACKC5 0. */
API(int, GemNotifyAlarm, 20, (int eqid, unsigned int alid, int on_off, CB_ID cb, void *upara))
{
    ALARM *a = al_find(tables(eqid), alid);
    if (!a) return -1;
    a->set = on_off != 0;
    comm_log(eqid, "send S5F1 ALID %u ALCD %d %s \"%s\" -> ACKC5 0", alid, a->alcd | (a->set ? 0x80 : 0),
             a->set ? "set" : "clear", a->text);
    if (cb) cb(eqid, 0, alid, upara);
    return 0;
}

/* ALED 0 disables, any other value enables; ACKC5 1 for an unknown ALID. */
API(int, GemSendS5F3, 28, (int eqid, unsigned int alid, int aled, int all_flag, int *ackc5, CB_ACK cb, void *upara))
{
    TABLES *t = tables(eqid);
    ALARM *a = al_find(t, alid);
    int i, ack = 0;
    if (!t) return -1;
    if (all_flag) for (i = 0; i < t->al_count; i++) t->al[i].aled = aled != 0;
    else if (a) a->aled = aled != 0;
    else ack = 1;
    if (all_flag) comm_log(eqid, "send S5F3 ALED %d all alarms -> ACKC5 %d", aled, ack);
    else comm_log(eqid, "send S5F3 ALED %d ALID %u -> ACKC5 %d", aled, alid, ack);
    return answer(eqid, ackc5, ack, cb, upara);
}

API(void, PrilavelFreeTAL_S5F1_INFO, 4, (TAL_S5F1_INFO *info))
{
    if (!info) return;
    free(info->altx);
    memset(info, 0, sizeof *info);
}

API(void, PrilavelFreeTAL_S5F6_LIST, 4, (TAL_S5F6_LIST *list))
{
    int i;
    if (!list) return;
    for (i = 0; list->al_list && i < list->count; i++) {
        PrilavelFreeTAL_S5F1_INFO(list->al_list[i]);
        free(list->al_list[i]);
    }
    free(list->al_list);
    memset(list, 0, sizeof *list);
}

/* S5F6 lists the asked alarms (all with an empty list); an unknown ALID comes back with ALCD 0
   and an empty text. */
API(int, GemSendS5F5, 24, (int eqid, unsigned int *al_list, int count, TAL_S5F6_LIST *list, CB_PTR cb, void *upara))
{
    TABLES *t = tables(eqid);
    TAL_S5F6_LIST local;
    TAL_S5F1_INFO *s;
    ALARM *a;
    char buf[1024] = "send S5F5";
    int i, n;
    if (!t || count < 0) return -1;
    if (!list) list = &local;
    cat_ids(buf, "ALID", al_list, count);
    lock();
    n = count ? count : t->al_count;
    list->count = n;
    list->al_list = calloc(n + 1, sizeof(TAL_S5F1_INFO *));
    for (i = 0; i < n; i++) {
        a = count ? al_find(t, al_list[i]) : &t->al[i];
        s = list->al_list[i] = calloc(1, sizeof(TAL_S5F1_INFO));
        s->alid = count ? al_list[i] : a->id;
        s->alcd = a ? a->alcd | (a->set ? 0x80 : 0) : 0;
        s->altx = sdup(a ? a->text : "");
        s->on_off = a && a->set;
    }
    unlock();
    comm_log(eqid, "%s -> S5F6 %d alarms", buf, n);
    if (cb) cb(eqid, 0, list, upara);
    if (list == &local) PrilavelFreeTAL_S5F6_LIST(&local);
    return 0;
}


/* S5F1: L3 <B ALCD> <U4 ALID> <A ALTX>. */
API(int, PrilavelDecodeS5F1, 8, (DSHMSG *smsg, TAL_S5F1_INFO *info))
{
    SR r;
    memset(info, 0, sizeof *info);
    sr_init(&r, smsg);
    if (sr_list(&r) != 3) return -1;
    info->alcd = sr_uint(&r);
    info->alid = sr_uint(&r);
    if (!(info->altx = sr_str(&r))) return -1;
    info->on_off = (info->alcd & 0x80) != 0;
    return 0;
}

/* ---------------------------------------------------------------- trace */

/* DSPER hhmmss or hhmmsscc in hundredths of a second; -1 when it is neither. */
static int dsper_bin(const char *d)
{
    int n = d ? strlen(d) : 0, i, v[4] = { 0, 0, 0, 0 };
    if (n != 6 && n != 8) return -1;
    for (i = 0; i < n; i++) {
        if (d[i] < '0' || d[i] > '9') return -1;
        v[i / 2] = v[i / 2] * 10 + d[i] - '0';
    }
    return ((v[0] * 60 + v[1]) * 60 + v[2]) * 100 + v[3];
}

API(int, PrilavelInitTTRACE_INFO, 24, (TTRACE_INFO *info, const char *trid, const char *dsper, int totsmp, int repgsz, int svid_count))
{
    memset(info, 0, sizeof *info);
    if (svid_count < 0) return -1;
    info->trid = sdup(trid);
    info->dsper = sdup(dsper);
    info->totsmp = totsmp;
    info->repgsz = repgsz;
    info->svid_count = svid_count;
    info->svid_list = calloc(svid_count + 1, sizeof(unsigned int));
    return 0;
}

API(int, PrilavelPutTTRACE_INFO, 12, (TTRACE_INFO *info, int order, unsigned int svid))
{
    if (order < 0 || order >= info->svid_count) return -1;
    info->svid_list[order] = svid;
    return 0;
}

API(void, PrilavelFreeTTRACE_INFO, 4, (TTRACE_INFO *info))
{
    if (!info) return;
    free(info->trid);
    free(info->dsper);
    free(info->svid_list);
    memset(info, 0, sizeof *info);
}

API(int, GemGetTrInfo, 12, (int eqid, const char *trid, TTRACE_INFO *info))
{
    TRACE *r;
    int rt = -1;
    lock();
    if ((r = trace(tables(eqid), trid)) && PrilavelInitTTRACE_INFO(info, r->trid, r->dsper, r->totsmp, r->repgsz, r->count) == 0) {
        memcpy(info->svid_list, r->svids, r->count * sizeof(unsigned int));
        rt = 0;
    }
    unlock();
    return rt;
}

/* TIAACK 3 for a bad DSPER, 5 for a REPGSZ below 1; TOTSMP 0 deletes the trace. */
API(int, GemSendS2F23, 20, (int eqid, TTRACE_INFO *info, int *tiaack, CB_ACK cb, void *upara))
{
    TABLES *t = tables(eqid);
    TRACE *r;
    char buf[1024];
    int ack = 0;
    if (!t || !info) return -1;
    snprintf(buf, sizeof buf, "send S2F23 TRID \"%s\" DSPER \"%s\" TOTSMP %d REPGSZ %d", info->trid ? info->trid : "",
             info->dsper ? info->dsper : "", info->totsmp, info->repgsz);
    cat_ids(buf, "SVID", info->svid_list, info->svid_count);
    if (info->totsmp != 0 && dsper_bin(info->dsper) < 0) ack = 3;
    else if (info->totsmp != 0 && info->repgsz < 1) ack = 5;
    lock();
    if (!ack && (r = trace(t, info->trid))) {
        trace_free(r);
        *r = t->tr[--t->tr_count];
    }
    if (!ack && info->totsmp != 0) {
        t->tr = realloc(t->tr, (t->tr_count + 1) * sizeof(TRACE));
        t->tr[t->tr_count++] = (TRACE){ sdup(info->trid), sdup(info->dsper), info->totsmp, info->repgsz, info->svid_count,
                                        memdup(info->svid_list, info->svid_count * sizeof(unsigned int)) };
    }
    unlock();
    comm_log(eqid, "%s -> TIAACK %d", buf, ack);
    return answer(eqid, tiaack, ack, cb, upara);
}

API(void, PrilavelFreeTTRACE_DATA, 4, (TTRACE_DATA *info))
{
    int i;
    if (!info) return;
    for (i = 0; info->sv_list && i < info->count; i++) {
        if (info->sv_list[i]) free(info->sv_list[i]->sv);
        free(info->sv_list[i]);
    }
    free(info->trid);
    free(info->stime);
    free(info->sv_list);
    memset(info, 0, sizeof *info);
}

/* S6F1: L4 <TRID> <SMPLN> <STIME> <L n SV...>; a numeric TRID is given as its digits. */
API(int, PrilavelDecodeS6F1, 8, (DSHMSG *smsg, TTRACE_DATA *info))
{
    SR r;
    char num[16];
    int f, n, i;
    void *v;
    memset(info, 0, sizeof *info);
    sr_init(&r, smsg);
    if (sr_list(&r) != 4 || sr_item(&r, &f, &n, &v) < 0 || f == F_L) return -1;
    if (f != F_A && f != F_J) {
        snprintf(num, sizeof num, "%lld", n > 0 ? value_int(f, v) : 0);
        free(v);
        v = sdup(num);
    }
    info->trid = v;
    info->smpln = sr_uint(&r);
    info->stime = sr_str(&r);
    if (!info->stime || (n = sr_list(&r)) < 0) n = -1;
    info->sv_list = calloc(n + 1, sizeof(TTRACE_SV *));
    for (i = 0; i < n; i++) {
        info->sv_list[i] = calloc(1, sizeof(TTRACE_SV));
        info->count = i + 1;
        if (sr_item(&r, &info->sv_list[i]->format, &info->sv_list[i]->asize, &info->sv_list[i]->sv) < 0 ||
            info->sv_list[i]->format == F_L) break;
    }
    if (n >= 0 && i == n) return 0;
    PrilavelFreeTTRACE_DATA(info);
    return -1;
}

/* ---------------------------------------------------------------- spooling */

API(void, PrilavelInitTSTRE_INFO, 12, (TSTRE_INFO *info, int stream, int f_count))
{
    info->stream = stream;
    info->f_count = 0;
    info->func_list = calloc(f_count > 0 ? f_count : 1, sizeof(int));
}

API(int, PrilavelPutTSTRE_INFO, 8, (TSTRE_INFO *info, int f_code))
{
    info->func_list = realloc(info->func_list, (info->f_count + 1) * sizeof(int));
    info->func_list[info->f_count++] = f_code;
    return 0;
}

API(void, PrilavelFreeTSTRE_INFO, 4, (TSTRE_INFO *info))
{
    free(info->func_list);
    memset(info, 0, sizeof *info);
}

API(void, PrilavelInitTSPOOL_INFO, 8, (TSPOOL_INFO *info, int s_count))
{
    info->s_count = 0;
    info->stre_list = calloc(s_count > 0 ? s_count : 1, sizeof(TSTRE_INFO *));
}

/* The stream entry is copied. */
API(int, PrilavelPutTSPOOL_INFO, 8, (TSPOOL_INFO *info, TSTRE_INFO *sinfo))
{
    TSTRE_INFO *s = malloc(sizeof *s);
    *s = *sinfo;
    s->func_list = memdup(sinfo->func_list, sinfo->f_count * sizeof(int));
    info->stre_list = realloc(info->stre_list, (info->s_count + 1) * sizeof(TSTRE_INFO *));
    info->stre_list[info->s_count++] = s;
    return 0;
}

API(void, PrilavelFreeTSPOOL_INFO, 4, (TSPOOL_INFO *info))
{
    int i;
    for (i = 0; info->stre_list && i < info->s_count; i++) {
        PrilavelFreeTSTRE_INFO(info->stre_list[i]);
        free(info->stre_list[i]);
    }
    free(info->stre_list);
    memset(info, 0, sizeof *info);
}

API(void, PrilavelInitTSTRE_ERR_INFO, 16, (TSTRE_ERR_INFO *info, int strack, int stream, int f_count))
{
    info->strack = strack;
    info->stream = stream;
    info->f_count = 0;
    info->func_list = calloc(f_count > 0 ? f_count : 1, sizeof(int));
    info->func_err = calloc(f_count > 0 ? f_count : 1, sizeof(int));
}

API(int, PrilavelPutTSTRE_ERR_INFO, 12, (TSTRE_ERR_INFO *info, int f_code, int func_err))
{
    info->func_list = realloc(info->func_list, (info->f_count + 1) * sizeof(int));
    info->func_err = realloc(info->func_err, (info->f_count + 1) * sizeof(int));
    info->func_list[info->f_count] = f_code;
    info->func_err[info->f_count++] = func_err;
    return 0;
}

API(void, PrilavelFreeTSTRE_ERR_INFO, 4, (TSTRE_ERR_INFO *info))
{
    free(info->func_list);
    free(info->func_err);
    memset(info, 0, sizeof *info);
}

API(void, PrilavelInitTSPOOL_ERR_INFO, 12, (TSPOOL_ERR_INFO *info, int rsack, int err_count))
{
    info->rsack = rsack;
    info->err_count = 0;
    info->stre_list = calloc(err_count > 0 ? err_count : 1, sizeof(TSTRE_ERR_INFO *));
}

/* The stream entry is copied. */
API(int, PrilavelPutTSPOOL_ERR_INFO, 8, (TSPOOL_ERR_INFO *info, TSTRE_ERR_INFO *errinfo))
{
    TSTRE_ERR_INFO *s = malloc(sizeof *s);
    *s = *errinfo;
    s->func_list = memdup(errinfo->func_list, errinfo->f_count * sizeof(int));
    s->func_err = memdup(errinfo->func_err, errinfo->f_count * sizeof(int));
    info->stre_list = realloc(info->stre_list, (info->err_count + 1) * sizeof(TSTRE_ERR_INFO *));
    info->stre_list[info->err_count++] = s;
    return 0;
}

API(void, PrilavelFreeTSPOOL_ERR_INFO, 4, (TSPOOL_ERR_INFO *info))
{
    int i;
    for (i = 0; info->stre_list && i < info->err_count; i++) {
        PrilavelFreeTSTRE_ERR_INFO(info->stre_list[i]);
        free(info->stre_list[i]);
    }
    free(info->stre_list);
    memset(info, 0, sizeof *info);
}

/* S2F43: L n <L2 <U1 STRID> <L m <U1 FCNID>>>. */
API(int, PrilavelDecodeS2F43, 8, (DSHMSG *smsg, TSPOOL_INFO *info))
{
    SR r;
    TSTRE_INFO s;
    int n, m, i, j;
    memset(info, 0, sizeof *info);
    sr_init(&r, smsg);
    if ((n = sr_list(&r)) < 0) return -1;
    PrilavelInitTSPOOL_INFO(info, n);
    for (i = 0; i < n; i++) {
        if (sr_list(&r) != 2) break;
        PrilavelInitTSTRE_INFO(&s, sr_uint(&r), 0);
        if ((m = sr_list(&r)) < 0) m = 0;
        for (j = 0; j < m; j++) PrilavelPutTSTRE_INFO(&s, sr_uint(&r));
        PrilavelPutTSPOOL_INFO(info, &s);
        PrilavelFreeTSTRE_INFO(&s);
    }
    if (i == n) return 0;
    PrilavelFreeTSPOOL_INFO(info);
    return -1;
}

/* S2F44: L2 <B RSACK> <L n <L3 <U1 STRID> <B STRACK> <L m <U1 FCNID>>>>, in the caller's
   buffer. */
static int make_s2f44(TSPOOL_ERR_INFO *erinfo, DSHMSG *smsg, unsigned char *buff, int size)
{
    SW w;
    TSTRE_ERR_INFO *s;
    unsigned char v;
    int i, j;
    sw_init(&w, buff, size);
    if (sw_list(&w, 2) < 0 || sw_bin(&w, erinfo->rsack) < 0 || sw_list(&w, erinfo->err_count) < 0) return -1;
    for (i = 0; i < erinfo->err_count; i++) {
        s = erinfo->stre_list[i];
        v = (unsigned char)s->stream;
        if (sw_list(&w, 3) < 0 || sw_item(&w, F_U1, &v, 1) < 0 || sw_bin(&w, s->strack) < 0 || sw_list(&w, s->f_count) < 0)
            return -1;
        for (j = 0; j < s->f_count; j++) {
            v = (unsigned char)s->func_list[j];
            if (sw_item(&w, F_U1, &v, 1) < 0) return -1;
        }
    }
    sw_msg(&w, smsg, 2, 44, 0);
    return 0;
}

API(int, PrilavelMakeS2F43Response, 20, (TSPOOL_INFO *info, TSPOOL_ERR_INFO *erinfo, DSHMSG *smsg, unsigned char *buff, int buff_size))
{
    return make_s2f44(erinfo, smsg, buff, buff_size);
}

API(int, PrilavelMakeS2F43ResponseExt, 16, (TSPOOL_ERR_INFO *erinfo, DSHMSG *smsg, unsigned char *buff, int buff_size))
{
    return make_s2f44(erinfo, smsg, buff, buff_size);
}

/* RSACK 1 when a stream is refused: STRACK 1 for stream 1 (never spooled), 4 for reply
   functions (even numbers); then nothing changes. Otherwise the list replaces the spooled
   streams (an empty list ends spooling). */
API(int, GemSendS2F43, 20, (int eqid, TSPOOL_INFO *info, TSPOOL_ERR_INFO *erinfo, CB_PTR cb, void *upara))
{
    TABLES *t = tables(eqid);
    TSPOOL_ERR_INFO local;
    TSTRE_INFO *s;
    TSTRE_ERR_INFO e;
    char buf[1024];
    int i, j;
    if (!t || !info) return -1;
    if (!erinfo) erinfo = &local;
    snprintf(buf, sizeof buf, "send S2F43 %d streams", info->s_count);
    PrilavelInitTSPOOL_ERR_INFO(erinfo, 0, 0);
    for (i = 0; i < info->s_count; i++) {
        s = info->stre_list[i];
        cat(buf, " S%d F", s->stream);
        PrilavelInitTSTRE_ERR_INFO(&e, s->stream == 1 ? 1 : 0, s->stream, 0);
        for (j = 0; j < s->f_count; j++) {
            cat(buf, "%s%d", j ? "," : "", s->func_list[j]);
            if (s->stream != 1 && s->func_list[j] % 2 == 0) {
                e.strack = 4;
                PrilavelPutTSTRE_ERR_INFO(&e, s->func_list[j], 4);
            }
        }
        if (e.strack) PrilavelPutTSPOOL_ERR_INFO(erinfo, &e);
        PrilavelFreeTSTRE_ERR_INFO(&e);
    }
    erinfo->rsack = erinfo->err_count > 0;
    if (!erinfo->rsack) {
        lock();
        spool_clear(t);
        t->sp = calloc(info->s_count + 1, sizeof(TSTRE_INFO));
        for (i = 0; i < info->s_count; i++) {
            s = info->stre_list[i];
            t->sp[i] = (TSTRE_INFO){ s->stream, s->f_count, memdup(s->func_list, s->f_count * sizeof(int)) };
        }
        t->sp_count = info->s_count;
        unlock();
    }
    comm_log(eqid, "%s -> RSACK %d, %d streams refused", buf, erinfo->rsack, erinfo->err_count);
    if (cb) cb(eqid, 0, erinfo, upara);
    if (erinfo == &local) PrilavelFreeTSPOOL_ERR_INFO(&local);
    return 0;
}

/* RSDA 2 (no spooled data) while no stream is spooled. */
API(int, GemSendS6F23, 20, (int eqid, int rsdc, int *rsda, CB_ACK cb, void *upara))
{
    TABLES *t = tables(eqid);
    int ack;
    if (!t) return -1;
    ack = t->sp_count > 0 ? 0 : 2;
    comm_log(eqid, "send S6F23 RSDC %d -> RSDA %d", rsdc, ack);
    return answer(eqid, rsda, ack, cb, upara);
}

/* ---------------------------------------------------------------- online, clock */

/* ONLACK 2 when the link is online already. */
API(int, GemSendS1F17, 16, (int eqid, int *onlack, CB_ACK cb, void *upara))
{
    TABLES *t = tables(eqid);
    int ack;
    if (!t) return -1;
    ack = t->online ? 2 : 0;
    t->online = 1;
    comm_log(eqid, "send S1F17 -> ONLACK %d", ack);
    return answer(eqid, onlack, ack, cb, upara);
}

/* TIACK 1 unless TIME has 12, 14 or 16 digits. */
API(int, GemSendS2F31, 20, (int eqid, const char *datime, int *tiack, CB_ACK cb, void *upara))
{
    int n = datime ? strlen(datime) : 0, ack = n != 12 && n != 14 && n != 16;
    if (!tables(eqid)) return -1;
    if (!ack && (int)strspn(datime, "0123456789") != n) ack = 1;
    comm_log(eqid, "send S2F31 TIME \"%s\" -> TIACK %d", datime ? datime : "", ack);
    return answer(eqid, tiack, ack, cb, upara);
}

/* ---------------------------------------------------------------- terminal services */

API(void, PrilavelInitTTERMTEXT_INFO, 12, (TTERMTEXT_INFO *info, int tid, int count))
{
    info->tid = tid;
    info->count = 0;
    info->text_list = calloc(count > 0 ? count : 1, sizeof(char *));
}

API(int, PrilavelAddTTERMTEXT_INFO, 8, (TTERMTEXT_INFO *info, const char *text))
{
    info->text_list = realloc(info->text_list, (info->count + 1) * sizeof(char *));
    info->text_list[info->count++] = sdup(text);
    return 0;
}

API(void, PrilavelFreeTTERMTEXT_INFO, 4, (TTERMTEXT_INFO *info))
{
    int i;
    for (i = 0; info->text_list && i < info->count; i++) free(info->text_list[i]);
    free(info->text_list);
    memset(info, 0, sizeof *info);
}

/* ACKC10 2 (terminal not available) for a TID the tables don't hold. */
static int terminal_ack(int eqid, int tid)
{
    TABLES *t = tables(eqid);
    int i;
    for (i = 0; i < t->term_count; i++) if (t->term[i] == tid) return 0;
    return 2;
}

API(int, GemSendS10F3, 24, (int eqid, int tid, const char *text, int *ackc10, CB_ACK cb, void *upara))
{
    int ack;
    if (!tables(eqid)) return -1;
    ack = terminal_ack(eqid, tid);
    comm_log(eqid, "send S10F3 TID %d \"%s\" -> ACKC10 %d", tid, text ? text : "", ack);
    return answer(eqid, ackc10, ack, cb, upara);
}

API(int, GemSendS10F5, 20, (int eqid, TTERMTEXT_INFO *info, int *ackc10, CB_ACK cb, void *upara))
{
    char buf[1024];
    int i, ack;
    if (!tables(eqid) || !info) return -1;
    ack = terminal_ack(eqid, info->tid);
    snprintf(buf, sizeof buf, "send S10F5 TID %d %d lines", info->tid, info->count);
    for (i = 0; i < info->count; i++) cat(buf, " \"%s\"", info->text_list[i]);
    comm_log(eqid, "%s -> ACKC10 %d", buf, ack);
    return answer(eqid, ackc10, ack, cb, upara);
}

/* ---------------------------------------------------------------- process job pause events */

API(int, PrilavelPutPrjPauseCeid, 8, (TPRJ_INFO *info, int ceid))
{
    info->pause_ceid_list = realloc(info->pause_ceid_list, (info->ceid_count + 1) * sizeof(unsigned int));
    info->pause_ceid_list[info->ceid_count++] = ceid;
    return 0;
}
