/* Stand-in for the native GEM library dshgemlib.dll: carriers, ports, substrates and objects. */
/* Equipment config lines read here (one table per eqid):
     CARCAPACITY n           default carrier capacity (25 when not given)
     CARRIER carid [n]       a carrier, with its capacity
     SUBST substid [lotid]   a substrate
     PORT ptn                a load port known to the other end (S3F25, S3F27)
     PORTGROUP name          a port group known to the other end (S3F23)
     OBJ objid               an object known to the other end (S14F11)
   The other end answers S3F17/S3F23/S3F25/S3F27/S14F11 at once: accepted for ids these tables
   hold, else CAACK 3 / OBJACK 1 with ERRCODE 3 (unknown object instance); CAACK 1 for a carrier
   action it doesn't know, CAACK 3 for an access mode other than 0 or 1. */
#include <stdarg.h>
#include <stddef.h>
#include <stdint.h>
#include "dshgemlib.h"

#define MAXEQ 64
#define ERR_UNKNOWN 3

typedef struct {
    int capacity;
    int car_count, subst_count, port_count, group_count, obj_count;
    TCAR_INFO **cars;
    TSUBST_INFO **substs;
    int *ports;
    char **groups, **objs;
} TAB;
static TAB tab[MAXEQ];

typedef int (*CB_REPLY)(int eqid, int end_status, void *erinfo, void *upara);

/* Name tables: the names one after the other, each ending with its 0 byte (tcc leaves a table of
   pointers unrelocated in a shared library on some targets). */
static const char ca_actions[] = "Bind\0CancelBind\0CancelCarrier\0CancelCarrierAtPort\0"
    "CancelCarrierNotification\0CancelCarrierOut\0CarrierIn\0CarrierNotification\0CarrierOut\0"
    "CarrierReCreate\0CarrierRelease\0ProceedWithCarrier\0";
static const char ca_attrs[] = "ObjType\0ObjID\0Capacity\0CarrierAccessingStatus\0CarrierIDStatus\0"
    "ContentMap\0LocationID\0SlotMap\0SlotMapStatus\0SubstrateCount\0Usage\0";
/* kind of each carrier action attribute: s text, i number, c content map, m slot map */
static const char ca_kind[] = "ssiiicsmiis";
static const char cj_attrs[] = "ObjID\0CarrierInputSpec\0CurrentPRJob\0DataCollectionPlan\0MtrlOutByStatus\0"
    "MtrlOutSpec\0PauseEvent\0ProcessingCtrlSpec\0ProcessingOrderMgmt\0PRJobStatusList\0StartMethod\0State\0";

/* ---------------------------------------------------------------- helpers */

static const char *str(const char *s) { return s ? s : ""; }

static int name_index(const char *names, const char *s)
{
    int i;
    for (i = 0; s && *names; i++, names += strlen(names) + 1) if (!strcmp(names, s)) return i;
    return -1;
}

static const char *name_at(const char *names, int i)
{
    for (; i > 0 && *names; i--) names += strlen(names) + 1;
    return i == 0 && *names ? names : NULL;
}

static int cakind(int i) { return i >= 0 && i < (int)sizeof ca_kind - 1 ? ca_kind[i] : 0; }

/* Appends item to a malloc'd pointer list of *count entries; returns the new list. */
static void *append(void *list, int *count, void *item)
{
    void **l = realloc(list, (*count + 1) * sizeof(void *));
    l[(*count)++] = item;
    return l;
}

/* Index of the entry whose first member (its id string) is id, else -1. */
static int find(void *list, int n, const char *id)
{
    int i;
    for (i = 0; id && i < n; i++) if (!strcmp(str(*(char **)((void **)list)[i]), id)) return i;
    return -1;
}

static int find_str(char **list, int n, const char *s)
{
    int i;
    for (i = 0; s && i < n; i++) if (!strcmp(list[i], s)) return i;
    return -1;
}

static TAB *tab_get(int eqid) { return eqid < MAXEQ && eq_get(eqid) ? &tab[eqid] : NULL; }

/* The table of a link that can send: set up and communicating. */
static TAB *sending(int eqid)
{
    EQ *eq = eq_get(eqid);
    return eq && eq->state == ST_COMMUNICATING ? tab_get(eqid) : NULL;
}

/* The reply of the other end goes to the callback, or stays in the caller's reply struct. */
static int answer(int eqid, void *er, int local, CB_REPLY cb, void *upara, void (*freef)(void *))
{
    if (cb) cb(eqid, 0, er, upara);
    else if (local) freef(er);
    return 0;
}

static TERR_INFO *err_new(int code, const char *text)
{
    TERR_INFO *e = calloc(1, sizeof *e);
    e->errcode = code;
    e->errtext = copy_str(text);
    return e;
}

static void err_free(TERR_INFO *e)
{
    if (e) free(e->errtext);
    free(e);
}

static void errs_free(TERR_INFO **l, int n)
{
    int i;
    for (i = 0; l && i < n; i++) err_free(l[i]);
    free(l);
}

/* Puts an error at order, or at the first empty place when order < 0. */
static int err_put(TERR_INFO **l, int n, int order, int code, const char *text)
{
    if (!l) return -1;
    if (order < 0) for (order = 0; order < n && l[order]; order++);
    if (order >= n) return -1;
    err_free(l[order]);
    l[order] = err_new(code, text);
    return 0;
}

/* Appends to the text of a log line. */
static void cat(char *out, int size, const char *fmt, ...)
{
    va_list ap;
    int k = strlen(out);
    va_start(ap, fmt);
    if (k < size - 1) vsnprintf(out + k, size - k, fmt, ap);
    va_end(ap);
}

/* name="text" or name=number for each parameter of a port or port group action */
static void params_text(char *out, int size, TPORT_PARA **l, int n)
{
    int i;
    for (i = 0; i < n; i++)
        if (l[i]->pval_fmt == F_A || l[i]->pval_fmt == F_J) cat(out, size, " %s=\"%s\"", l[i]->paramname, str(l[i]->paramval));
        else if (l[i]->pval_fmt == F_L || l[i]->pval_size < 1) cat(out, size, " %s", l[i]->paramname);
        else cat(out, size, " %s=%lld", l[i]->paramname, value_int(l[i]->pval_fmt, l[i]->paramval));
}

static int sw_u1(SW *w, int v) { unsigned char b = (unsigned char)v; return sw_item(w, F_U1, &b, 1); }

/* L,n {L,2 ERRCODE ERRTEXT}, skipping empty places */
static int w_errs(SW *w, TERR_INFO **l, int n)
{
    int i, k = 0;
    for (i = 0; i < n; i++) if (l[i]) k++;
    if (sw_list(w, k)) return -1;
    for (i = 0; i < n; i++)
        if (l[i] && (sw_list(w, 2) || sw_id(w, X_ERRCODE, l[i]->errcode) || sw_str(w, l[i]->errtext))) return -1;
    return 0;
}

/* Closes a reply written into the caller's buffer. */
static int made(SW *w, DSHMSG *m, int s, int f, int rc)
{
    if (rc) return -1;
    sw_msg(w, m, s, f, 0);
    return 0;
}

static void sr_skip(SR *r)
{
    int f, n, i;
    if (sr_item(r, &f, &n, NULL) == 0 && f == F_L) for (i = 0; i < n; i++) sr_skip(r);
}

/* One item of any format: its format, element count and a malloc'd copy (none for a list). */
static void r_value(SR *r, int *fmt, int *size, void **val)
{
    int i;
    *val = NULL;
    *fmt = *size = 0;
    if (sr_item(r, fmt, size, val) == 0 && *fmt == F_L) {
        for (i = 0; i < *size; i++) sr_skip(r);
        *size = 0;
    }
}

static void *copy_value(int fmt, int size, const void *val)
{
    int n = fmt == F_L || size < 0 ? 0 : size * fmt_size(fmt);
    char *v = calloc(1, n + 1);
    if (val) memcpy(v, val, n);
    return v;
}

/* ---------------------------------------------------------------- tables */

static void slot_free(TSLOT_INFO *s)
{
    if (!s) return;
    free(s->mid);
    free(s->substid);
    free(s->substloc);
    memset(s, 0, sizeof *s);
}

API(void, PrilavelFreeTSLOT_INFO, 4, (TSLOT_INFO *sinfo))
{
    slot_free(sinfo);
}

API(void, PrilavelFreeTCAR_INFO, 4, (TCAR_INFO *info))
{
    int i;
    if (!info) return;
    free(info->carid);
    free(info->usage);
    free(info->location);
    for (i = 0; i < info->slot_count; i++) { slot_free(info->slot_list[i]); free(info->slot_list[i]); }
    free(info->slot_list);
    memset(info, 0, sizeof *info);
}

API(void, PrilavelInitCarInfo, 32, (TCAR_INFO *info, const char *carid, const char *usage, int map_status,
                                   int id_status, int acc_status, const char *location, int slot_count))
{
    memset(info, 0, sizeof *info);
    info->carid = copy_str(carid);
    info->usage = copy_str(usage);
    info->map_status = map_status;
    info->id_status = id_status;
    info->acc_status = acc_status;
    info->location = copy_str(location);
    info->slot_list = calloc(slot_count > 0 ? slot_count : 1, sizeof(TSLOT_INFO *));
}

API(void, PrilavelInitCarSlotInfo, 20, (TSLOT_INFO *sinfo, int slotid, const char *mid, const char *substid,
                                       const char *substloc))
{
    sinfo->slotid = slotid;
    sinfo->mid = copy_str(mid);
    sinfo->substid = copy_str(substid);
    sinfo->substloc = copy_str(substloc);
}

/* Adds a copy of the slot; the caller keeps and frees its own. */
API(int, PrilavelPutCarSlotInfo, 8, (TCAR_INFO *info, TSLOT_INFO *sinfo))
{
    TSLOT_INFO *s;
    if (!info || !sinfo) return -1;
    s = calloc(1, sizeof *s);
    PrilavelInitCarSlotInfo(s, sinfo->slotid, sinfo->mid, sinfo->substid, sinfo->substloc);
    info->slot_list = append(info->slot_list, &info->slot_count, s);
    return info->slot_count - 1;
}

static void car_copy(TCAR_INFO *d, const TCAR_INFO *s)
{
    int i;
    *d = *s;
    d->carid = copy_str(s->carid);
    d->usage = copy_str(s->usage);
    d->location = copy_str(s->location);
    d->slot_count = 0;
    d->slot_list = NULL;
    for (i = 0; i < s->slot_count; i++) if (s->slot_list[i]) PrilavelPutCarSlotInfo(d, s->slot_list[i]);
}

static int default_capacity(int eqid)
{
    return tab[eqid].capacity > 0 ? tab[eqid].capacity : 25;
}

/* Stores a copy of the carrier record, in place of the one with its id or as a new one. */
static void car_put(int eqid, const TCAR_INFO *info)
{
    TAB *t = &tab[eqid];
    TCAR_INFO *c;
    int i = find(t->cars, t->car_count, info->carid), cap = i >= 0 ? t->cars[i]->capacity : 0;
    if (i < 0) t->cars = append(t->cars, &t->car_count, c = calloc(1, sizeof *c));
    else PrilavelFreeTCAR_INFO(c = t->cars[i]);
    car_copy(c, info);
    if (c->capacity <= 0) c->capacity = cap > 0 ? cap : default_capacity(eqid);
}

static void subst_free(TSUBST_INFO *s);

static void remove_at(void **list, int *count, int i)
{
    memmove(list + i, list + i + 1, (*count - i - 1) * sizeof(void *));
    (*count)--;
}

/* Allocates an empty record for a new id (carriers and substrates): its index, or < 0. */
static int alloc_rec(int eqid, int subst, const char *id, int *index)
{
    TAB *t;
    int rt = -1;
    lock();
    if ((t = tab_get(eqid)) && id && *id) {
        if (find(subst ? (void *)t->substs : t->cars, subst ? t->subst_count : t->car_count, id) >= 0) rt = -2;
        else if (subst) {
            TSUBST_INFO *s = calloc(1, sizeof *s);
            s->substid = copy_str(id);
            t->substs = append(t->substs, &t->subst_count, s);
            rt = t->subst_count - 1;
        }
        else {
            TCAR_INFO c;
            memset(&c, 0, sizeof c);
            c.carid = (char *)id;
            car_put(eqid, &c);
            rt = t->car_count - 1;
        }
    }
    unlock();
    if (rt >= 0 && index) *index = rt;
    return rt;
}

static int del_rec(int eqid, int subst, const char *id)
{
    TAB *t;
    int i, rt = -1;
    lock();
    if ((t = tab_get(eqid)) && subst && (i = find(t->substs, t->subst_count, id)) >= 0) {
        subst_free(t->substs[i]);
        remove_at((void **)t->substs, &t->subst_count, i);
        rt = 0;
    }
    else if (t && !subst && (i = find(t->cars, t->car_count, id)) >= 0) {
        PrilavelFreeTCAR_INFO(t->cars[i]);
        free(t->cars[i]);
        remove_at((void **)t->cars, &t->car_count, i);
        rt = 0;
    }
    unlock();
    return rt;
}

/* The ids of the carriers or substrates as a TTEXT_DLIST (name = id), freed by the caller. */
static int id_list(int eqid, int subst, TTEXT_DLIST **out)
{
    TAB *t;
    TTEXT_DLIST *d;
    void **l;
    int i;
    lock();
    if (!(t = tab_get(eqid)) || !out) { unlock(); return -1; }
    l = subst ? (void **)t->substs : (void **)t->cars;
    d = calloc(1, sizeof *d);
    d->count = subst ? t->subst_count : t->car_count;
    d->id_list = calloc(d->count + 1, sizeof(char *));
    d->name_list = calloc(d->count + 1, sizeof(char *));
    for (i = 0; i < d->count; i++) {
        d->id_list[i] = copy_str(*(char **)l[i]);
        d->name_list[i] = copy_str(*(char **)l[i]);
    }
    unlock();
    *out = d;
    return 0;
}

static int count_of(int eqid, int subst)
{
    TAB *t = tab_get(eqid);
    return !t ? -1 : subst ? t->subst_count : t->car_count;
}

/* Sets one field of a stored carrier: the int v, or the string s when is_str. */
static int car_field(int eqid, const char *carid, size_t off, int v, const char *s, int is_str)
{
    TAB *t;
    int i, rt = -1;
    char *p;
    lock();
    if ((t = tab_get(eqid)) && (i = find(t->cars, t->car_count, carid)) >= 0) {
        p = (char *)t->cars[i] + off;
        if (is_str) { free(*(char **)p); *(char **)p = copy_str(s); }
        else *(int *)p = v;
        rt = 0;
    }
    unlock();
    return rt;
}

API(int, GemGetCarCount, 4, (int eqid)) { return count_of(eqid, 0); }

API(int, GemAllocCarInfo, 12, (int eqid, const char *carid, int *index)) { return alloc_rec(eqid, 0, carid, index); }

API(int, GemSetCarInfo, 8, (int eqid, TCAR_INFO *cinfo))
{
    if (!tab_get(eqid) || !cinfo || !cinfo->carid || !*cinfo->carid) return -1;
    lock();
    car_put(eqid, cinfo);
    unlock();
    return 0;
}

API(int, GemGetCarInfo, 12, (int eqid, const char *carid, TCAR_INFO *cinfo))
{
    TAB *t;
    int i;
    lock();
    if (!(t = tab_get(eqid)) || (i = find(t->cars, t->car_count, carid)) < 0) { unlock(); return -1; }
    car_copy(cinfo, t->cars[i]);
    unlock();
    return 0;
}

API(int, GemDelCarInfo, 8, (int eqid, const char *carid)) { return del_rec(eqid, 0, carid); }

API(int, GemGetCarList, 8, (int eqid, TTEXT_DLIST **list)) { return id_list(eqid, 0, list); }

API(int, GemSetCarState, 12, (int eqid, const char *carid, int state))
{
    return car_field(eqid, carid, offsetof(TCAR_INFO, state), state, NULL, 0);
}

API(int, GemSetCarIdStatus, 12, (int eqid, const char *carid, int state))
{
    return car_field(eqid, carid, offsetof(TCAR_INFO, id_status), state, NULL, 0);
}

API(int, GemSetCarMapStatus, 12, (int eqid, const char *carid, int map_status))
{
    return car_field(eqid, carid, offsetof(TCAR_INFO, map_status), map_status, NULL, 0);
}

API(int, GemSetCarAccessStatus, 12, (int eqid, const char *carid, int acc_status))
{
    return car_field(eqid, carid, offsetof(TCAR_INFO, acc_status), acc_status, NULL, 0);
}

API(int, GemSetCarLocation, 12, (int eqid, const char *carid, const char *location))
{
    return car_field(eqid, carid, offsetof(TCAR_INFO, location), 0, location, 1);
}

API(int, GemSetCarUsage, 12, (int eqid, const char *carid, const char *usage))
{
    return car_field(eqid, carid, offsetof(TCAR_INFO, usage), 0, usage, 1);
}

API(int, GemSetCarCapacity, 12, (int eqid, const char *carid, int count))
{
    return count <= 0 ? -1 : car_field(eqid, carid, offsetof(TCAR_INFO, capacity), count, NULL, 0);
}

/* Also answers for an eqid not set up yet: a Carrier object sizes its slots with it first. */
API(int, GemGetDefaultCarCapacity, 4, (int eqid))
{
    return eqid < 0 || eqid >= MAXEQ ? -1 : default_capacity(eqid);
}

/* ---- substrates */

static void hist_free(TSUBST_LOC_HIST *h)
{
    if (!h) return;
    free_strs(h->subst_locID, h->hist_count);
    free_strs(h->TimeIn, h->hist_count);
    free_strs(h->TimeOut, h->hist_count);
    memset(h, 0, sizeof *h);
}

API(void, PrilavelInitSubstLocHist, 8, (TSUBST_LOC_HIST *info, int count))
{
    memset(info, 0, sizeof *info);
}

API(int, PrilavelAddSubstLocHist, 16, (TSUBST_LOC_HIST *info, const char *loc, const char *time_in,
                                      const char *time_out))
{
    int n;
    if (!info) return -1;
    n = info->hist_count;
    info->subst_locID = append(info->subst_locID, &n, copy_str(loc));
    n = info->hist_count;
    info->TimeIn = append(info->TimeIn, &n, copy_str(time_in));
    n = info->hist_count;
    info->TimeOut = append(info->TimeOut, &n, copy_str(time_out));
    return info->hist_count++;
}

/* The 8 text fields of TSUBST_INFO follow each other from substid to subst_pos_in_batch. */
static void subst_copy(TSUBST_INFO *d, const TSUBST_INFO *s)
{
    char **f;
    int i;
    *d = *s;
    for (f = &d->substid; f <= &d->subst_pos_in_batch; f++) *f = copy_str(*f);
    d->hist = NULL;
    if (!s->hist) return;
    d->hist = calloc(1, sizeof *d->hist);
    for (i = 0; i < s->hist->hist_count; i++)
        PrilavelAddSubstLocHist(d->hist, s->hist->subst_locID[i], s->hist->TimeIn[i], s->hist->TimeOut[i]);
}

static void subst_free(TSUBST_INFO *s)
{
    char **f;
    for (f = &s->substid; f <= &s->subst_pos_in_batch; f++) free(*f);
    hist_free(s->hist);
    free(s->hist);
    memset(s, 0, sizeof *s);
}

API(void, PrilavelFreeTSUBST_INFO, 4, (TSUBST_INFO *info))
{
    if (info) subst_free(info);
}

API(void, PrilavelInitSubstInfo, 64, (TSUBST_INFO *info, const char *substid, const char *acquiredID,
        const char *lotID, const char *subst_locID, const char *subst_source, const char *subst_destination,
        const char *batch_locID, const char *subst_pos_in_batch, int substIDstatus, int material_status,
        int subst_proc_state, int subst_state, int subst_loc_state, int subst_usage, int subst_type))
{
    TSUBST_INFO s;
    memset(&s, 0, sizeof s);
    s.substid = (char *)substid;
    s.acquiredID = (char *)acquiredID;
    s.lotID = (char *)lotID;
    s.subst_locID = (char *)subst_locID;
    s.subst_source = (char *)subst_source;
    s.subst_destination = (char *)subst_destination;
    s.batch_locID = (char *)batch_locID;
    s.subst_pos_in_batch = (char *)subst_pos_in_batch;
    s.substIDstatus = substIDstatus;
    s.material_status = material_status;
    s.subst_proc_state = subst_proc_state;
    s.subst_state = subst_state;
    s.subst_loc_state = subst_loc_state;
    s.subst_usage = subst_usage;
    s.subst_type = subst_type;
    subst_copy(info, &s);
}

API(int, GemGetSubstCount, 4, (int eqid)) { return count_of(eqid, 1); }

API(int, GemAllocSubstInfo, 12, (int eqid, const char *substid, int *index)) { return alloc_rec(eqid, 1, substid, index); }

/* Stores a copy of the record, in place of the one with its id or as a new one. */
API(int, GemSetSubstInfo, 8, (int eqid, TSUBST_INFO *pinfo))
{
    TAB *t;
    TSUBST_INFO *s;
    int i;
    if (!pinfo || !pinfo->substid || !*pinfo->substid) return -1;
    lock();
    if (!(t = tab_get(eqid))) { unlock(); return -1; }
    if ((i = find(t->substs, t->subst_count, pinfo->substid)) < 0)
        t->substs = append(t->substs, &t->subst_count, s = calloc(1, sizeof *s));
    else subst_free(s = t->substs[i]);
    subst_copy(s, pinfo);
    unlock();
    return 0;
}

API(int, GemGetSubstInfo, 12, (int eqid, const char *substid, TSUBST_INFO *pinfo))
{
    TAB *t;
    int i;
    lock();
    if (!(t = tab_get(eqid)) || (i = find(t->substs, t->subst_count, substid)) < 0) { unlock(); return -1; }
    subst_copy(pinfo, t->substs[i]);
    unlock();
    return 0;
}

API(int, GemDelSubstInfo, 8, (int eqid, const char *substid)) { return del_rec(eqid, 1, substid); }

API(int, GemGetSubstList, 8, (int eqid, TTEXT_DLIST **list)) { return id_list(eqid, 1, list); }

/* The substrate takes over the lists of hist; the caller's struct is left empty. */
API(int, GemSetSubstLocHistory, 12, (int eqid, const char *substid, TSUBST_LOC_HIST *hist))
{
    TAB *t;
    TSUBST_INFO *s;
    int i;
    lock();
    if (!hist || !(t = tab_get(eqid)) || (i = find(t->substs, t->subst_count, substid)) < 0) { unlock(); return -1; }
    s = t->substs[i];
    hist_free(s->hist);
    free(s->hist);
    s->hist = malloc(sizeof *s->hist);
    *s->hist = *hist;
    memset(hist, 0, sizeof *hist);
    unlock();
    return 0;
}

void material_config(int eqid, const char *line)
{
    TAB *t;
    TCAR_INFO c;
    TSUBST_INFO s;
    char a[256], b[256];
    int n = 0, k;
    if (eqid < 0 || eqid >= MAXEQ) return;
    t = &tab[eqid];
    memset(&c, 0, sizeof c);
    memset(&s, 0, sizeof s);
    if (sscanf(line, "CARCAPACITY %d", &n) == 1) t->capacity = n;
    else if ((k = sscanf(line, "CARRIER %255s %d", a, &n)) >= 1) {
        c.carid = a;
        c.capacity = k == 2 ? n : 0;
        car_put(eqid, &c);
    }
    else if ((k = sscanf(line, "SUBST %255s %255s", a, b)) >= 1) {
        s.substid = a;
        s.lotID = k == 2 ? b : NULL;
        t->substs = append(t->substs, &t->subst_count, calloc(1, sizeof s));
        subst_copy(t->substs[t->subst_count - 1], &s);
    }
    else if (sscanf(line, "PORTGROUP %255s", a) == 1) t->groups = append(t->groups, &t->group_count, copy_str(a));
    else if (sscanf(line, "PORT %d", &n) == 1) {
        t->ports = realloc(t->ports, (t->port_count + 1) * sizeof(int));
        t->ports[t->port_count++] = n;
    }
    else if (sscanf(line, "OBJ %255s", a) == 1) t->objs = append(t->objs, &t->obj_count, copy_str(a));
}

void material_reset(int eqid)
{
    TAB *t;
    int i;
    if (eqid < 0 || eqid >= MAXEQ) return;
    t = &tab[eqid];
    for (i = 0; i < t->car_count; i++) { PrilavelFreeTCAR_INFO(t->cars[i]); free(t->cars[i]); }
    for (i = 0; i < t->subst_count; i++) { subst_free(t->substs[i]); free(t->substs[i]); }
    free(t->cars);
    free(t->substs);
    free(t->ports);
    free_strs(t->groups, t->group_count);
    free_strs(t->objs, t->obj_count);
    memset(t, 0, sizeof *t);
}

/* ---------------------------------------------------------------- carrier action (S3F17) */

API(const char *, PrilavelGetCaActionName, 4, (int index)) { return name_at(ca_actions, index); }
API(int, PrilavelGetCaActionIndex, 4, (const char *ca_action)) { return name_index(ca_actions, ca_action); }
API(const char *, PrilavelGetCaAttrName, 4, (int index)) { return name_at(ca_attrs, index); }
API(int, PrilavelGetCaAttrIdIndex, 4, (const char *attrid)) { return name_index(ca_attrs, attrid); }

static void cact_para_free(TCACT_PARA *p)
{
    TCACT_CONTENT *c;
    if (!p) return;
    switch (cakind(p->attr_index)) {
    case 's': free(p->cattrdata); break;
    case 'c':
        if ((c = p->cattrdata)) { free_strs(c->lotid, c->count); free_strs(c->substid, c->count); free(c); }
        break;
    case 'm':
        if (p->cattrdata) free(((TCACT_SLOT_INFO *)p->cattrdata)->slot_list);
        free(p->cattrdata);
        break;
    }
    free(p);
}

API(void, PrilavelFreeTCACT_INFO, 4, (TCACT_INFO *info))
{
    int i;
    if (!info) return;
    free(info->caction);
    free(info->carspec);
    for (i = 0; i < info->cp_count; i++) cact_para_free(info->cp_list[i]);
    free(info->cp_list);
    memset(info, 0, sizeof *info);
}

API(void, PrilavelInitTCACT_INFO, 20, (TCACT_INFO *info, int action_x, const char *carid, int ptn, int attr_count))
{
    memset(info, 0, sizeof *info);
    info->action_index = action_x;
    info->caction = copy_str(name_at(ca_actions, action_x));
    info->carspec = copy_str(carid);
    info->ptn = ptn;
}

/* Takes over the data of attrdata, which the next PrilavelMakeTCACT_PARA replaces. */
API(int, PrilavelAddTCACT_INFO, 8, (TCACT_INFO *info, TCACT_PARA *attrdata))
{
    TCACT_PARA *p;
    if (!info || !attrdata) return -1;
    p = malloc(sizeof *p);
    *p = *attrdata;
    info->cp_list = append(info->cp_list, &info->cp_count, p);
    return 0;
}

/* attrdata is the text, the number, or the entry count of a content map or slot map. */
API(void, PrilavelMakeTCACT_PARA, 12, (TCACT_PARA *info, int attr_x, void *attrdata))
{
    int n = (int)(intptr_t)attrdata;
    TCACT_CONTENT *c;
    TCACT_SLOT_INFO *s;
    info->attr_index = attr_x;
    info->cattrdata = NULL;
    switch (cakind(attr_x)) {
    case 's': info->cattrdata = strdup(str(attrdata)); break;
    case 'i': info->cattrdata = (void *)(intptr_t)n; break;
    case 'c':
        info->cattrdata = c = calloc(1, sizeof *c);
        c->count = n > 0 ? n : 0;
        c->lotid = calloc(c->count + 1, sizeof(char *));
        c->substid = calloc(c->count + 1, sizeof(char *));
        break;
    case 'm':
        info->cattrdata = s = calloc(1, sizeof *s);
        s->count = n > 0 ? n : 0;
        s->slot_list = calloc(s->count + 1, sizeof(int));
        break;
    }
}

API(int, PrilavelPutTCACT_CONTENT, 16, (TCACT_PARA *info, int order, const char *lotid, const char *substid))
{
    TCACT_CONTENT *c = info && cakind(info->attr_index) == 'c' ? info->cattrdata : NULL;
    if (!c || order < 0 || order >= c->count) return -1;
    free(c->lotid[order]);
    free(c->substid[order]);
    c->lotid[order] = copy_str(lotid);
    c->substid[order] = copy_str(substid);
    return 0;
}

API(int, PrilavelPutTCACT_SLOT_INFO, 12, (TCACT_PARA *info, int order, int mapdata))
{
    TCACT_SLOT_INFO *s = info && cakind(info->attr_index) == 'm' ? info->cattrdata : NULL;
    if (!s || order < 0 || order >= s->count) return -1;
    s->slot_list[order] = mapdata;
    return 0;
}

API(void, PrilavelInitTCACT_ERR_INFO, 12, (TCACT_ERR_INFO *errinfo, int caack, int errcount))
{
    memset(errinfo, 0, sizeof *errinfo);
    errinfo->caack = caack;
    errinfo->err_count = errcount > 0 ? errcount : 0;
    errinfo->err_list = calloc(errinfo->err_count + 1, sizeof(TERR_INFO *));
}

API(void, PrilavelPutTCACT_ERR_INFO, 16, (TCACT_ERR_INFO *errinfo, int order, int errcode, const char *errtext))
{
    if (order >= 0) err_put(errinfo->err_list, errinfo->err_count, order, errcode, errtext);
}

API(void, PrilavelFreeTCACT_ERR_INFO, 4, (TCACT_ERR_INFO *info))
{
    if (!info) return;
    errs_free(info->err_list, info->err_count);
    memset(info, 0, sizeof *info);
}

/* A rejecting reply of the other end: CAACK 3 and one error naming what it doesn't hold. */
static void cact_reject(TCACT_ERR_INFO *er, const char *what, const char *id)
{
    char text[300];
    snprintf(text, sizeof text, "unknown %s %s", what, str(id));
    PrilavelInitTCACT_ERR_INFO(er, 3, 1);
    err_put(er->err_list, 1, 0, ERR_UNKNOWN, text);
}

/* Bind and CarrierNotification name a carrier the other end doesn't hold yet. */
API(int, GemSendS3F17, 20, (int eqid, TCACT_INFO *info, TCACT_ERR_INFO *erinfo, CB_REPLY callback, void *upara))
{
    TCACT_ERR_INFO tmp, *er = erinfo ? erinfo : &tmp;
    TAB *t = sending(eqid);
    char text[1024] = "";
    int known, i, k;
    if (!t || !info) return -1;
    for (i = 0; i < info->cp_count; i++) {
        k = cakind(info->cp_list[i]->attr_index);
        cat(text, sizeof text, " %s", str(name_at(ca_attrs, info->cp_list[i]->attr_index)));
        if (k == 's') cat(text, sizeof text, "=\"%s\"", str(info->cp_list[i]->cattrdata));
        if (k == 'i') cat(text, sizeof text, "=%d", (int)(intptr_t)info->cp_list[i]->cattrdata);
        if (k == 'c' || k == 'm') cat(text, sizeof text, "[%d]", *(int *)info->cp_list[i]->cattrdata);
    }
    comm_log(eqid, "send S3F17 CARRIERACTION \"%s\" CARRIERSPEC \"%s\" PTN %d %d attrs:%s",
             str(info->caction), str(info->carspec), info->ptn, info->cp_count, text);
    lock();
    known = find(t->cars, t->car_count, info->carspec) >= 0;
    unlock();
    if (!name_at(ca_actions, info->action_index)) PrilavelInitTCACT_ERR_INFO(er, 1, 0);
    else if (!known && info->action_index != 0 && info->action_index != 7) cact_reject(er, "carrier", info->carspec);
    else PrilavelInitTCACT_ERR_INFO(er, 0, 0);
    return answer(eqid, er, er == &tmp, callback, upara, (void (*)(void *))PrilavelFreeTCACT_ERR_INFO);
}

/* S3F17: L,5 DATAID CARRIERACTION CARRIERSPEC PTN L,n {L,2 CATTRID CATTRDATA} */
API(int, PrilavelDecodeS3F17, 8, (DSHMSG *smsg, TCACT_INFO *info))
{
    SR r;
    TCACT_PARA *p;
    TCACT_CONTENT *c;
    TCACT_SLOT_INFO *s;
    char *id;
    int n, i, j;
    memset(info, 0, sizeof *info);
    sr_init(&r, smsg);
    if (sr_list(&r) != 5) return -1;
    sr_uint(&r);
    info->caction = sr_str(&r);
    info->action_index = name_index(ca_actions, info->caction);
    info->carspec = sr_str(&r);
    info->ptn = sr_uint(&r);
    n = sr_list(&r);
    for (i = 0; i < n; i++) {
        if (sr_list(&r) != 2 || !(id = sr_str(&r))) { PrilavelFreeTCACT_INFO(info); return -1; }
        p = calloc(1, sizeof *p);
        p->attr_index = name_index(ca_attrs, id);
        free(id);
        switch (cakind(p->attr_index)) {
        case 's': p->cattrdata = sr_str(&r); break;
        case 'i': p->cattrdata = (void *)(intptr_t)sr_uint(&r); break;
        case 'c':
            p->cattrdata = c = calloc(1, sizeof *c);
            if ((c->count = sr_list(&r)) < 0) c->count = 0;
            c->lotid = calloc(c->count + 1, sizeof(char *));
            c->substid = calloc(c->count + 1, sizeof(char *));
            for (j = 0; j < c->count && sr_list(&r) == 2; j++) {
                c->lotid[j] = sr_str(&r);
                c->substid[j] = sr_str(&r);
            }
            break;
        case 'm':
            p->cattrdata = s = calloc(1, sizeof *s);
            s->count = sr_list(&r);
            if (s->count < 0) s->count = 0;
            s->slot_list = calloc(s->count + 1, sizeof(int));
            for (j = 0; j < s->count; j++) s->slot_list[j] = sr_uint(&r);
            break;
        default: sr_skip(&r);
        }
        info->cp_list = append(info->cp_list, &info->cp_count, p);
    }
    return n < 0 ? (PrilavelFreeTCACT_INFO(info), -1) : 0;
}

/* S3F18, S3F24, S3F26: L,2 CAACK L,n {L,2 ERRCODE ERRTEXT} */
static int make_caack(TCACT_ERR_INFO *er, DSHMSG *smsg, unsigned char *buff, int size, int f)
{
    SW w;
    sw_init(&w, buff, size);
    return made(&w, smsg, 3, f, sw_list(&w, 2) || sw_u1(&w, er->caack) || w_errs(&w, er->err_list, er->err_count));
}

API(int, PrilavelMakeS3F17Response, 20, (TCACT_INFO *info, TCACT_ERR_INFO *erinfo, DSHMSG *smsg,
                                        unsigned char *buff, int buff_size))
{
    return make_caack(erinfo, smsg, buff, buff_size, 18);
}

API(int, PrilavelMakeS3F17ResponseExt, 16, (TCACT_ERR_INFO *erinfo, DSHMSG *smsg, unsigned char *buff, int buff_size))
{
    return make_caack(erinfo, smsg, buff, buff_size, 18);
}

/* ---------------------------------------------------------------- ports (S3F23, S3F25, S3F27) */

/* TPORT_PARA and TPORTG_PARA have one layout; the port and port group lists share these. */
static int param_add(TPORT_PARA ***list, int *count, const char *name, int fmt, int asize, const void *pval)
{
    TPORT_PARA *p;
    if (!name) return -1;
    p = calloc(1, sizeof *p);
    p->paramname = copy_str(name);
    p->pval_fmt = fmt;
    p->pval_size = asize;
    p->paramval = copy_value(fmt, asize, pval);
    *list = append(*list, count, p);
    return 0;
}

static void params_free(TPORT_PARA **list, int count)
{
    int i;
    for (i = 0; i < count; i++) {
        free(list[i]->paramname);
        free(list[i]->paramval);
        free(list[i]);
    }
    free(list);
}

/* L,n {L,2 PARAMNAME PARAMVAL} */
static int r_params(SR *r, TPORT_PARA ***list, int *count)
{
    int n = sr_list(r), i, fmt, size;
    char *name;
    void *val;
    for (i = 0; i < n; i++) {
        if (sr_list(r) != 2 || !(name = sr_str(r))) return -1;
        r_value(r, &fmt, &size, &val);
        param_add(list, count, name, fmt, size, val);
        free(name);
        free(val);
    }
    return n < 0 ? -1 : 0;
}

API(void, PrilavelInitTPORT_INFO, 16, (TPORT_INFO *info, const char *paction, int ptn, int para_count))
{
    memset(info, 0, sizeof *info);
    info->portaction = copy_str(paction);
    info->ptn = ptn;
}

API(int, PrilavelAddTPORT_INFO, 20, (TPORT_INFO *info, const char *pname, int fmt, int asize, const void *pval))
{
    return param_add(&info->pn_list, &info->pn_count, pname, fmt, asize, pval);
}

API(void, PrilavelFreeTPORT_INFO, 4, (TPORT_INFO *info))
{
    if (!info) return;
    free(info->portaction);
    params_free(info->pn_list, info->pn_count);
    memset(info, 0, sizeof *info);
}

API(void, PrilavelInitTPORTG_INFO, 16, (TPORTG_INFO *info, const char *paction, const char *group_name, int para_count))
{
    memset(info, 0, sizeof *info);
    info->portgrpaction = copy_str(paction);
    info->portgrpname = copy_str(group_name);
}

API(int, PrilavelAddTPORTG_INFO, 20, (TPORTG_INFO *info, const char *pname, int fmt, int asize, const void *pval))
{
    return param_add((TPORT_PARA ***)&info->pn_list, &info->pn_count, pname, fmt, asize, pval);
}

API(void, PrilavelFreeTPORTG_INFO, 4, (TPORTG_INFO *info))
{
    if (!info) return;
    free(info->portgrpaction);
    free(info->portgrpname);
    params_free((TPORT_PARA **)info->pn_list, info->pn_count);
    memset(info, 0, sizeof *info);
}

static int port_known(TAB *t, int ptn)
{
    int i, known = 0;
    lock();
    for (i = 0; i < t->port_count; i++) if (t->ports[i] == ptn) known = 1;
    unlock();
    return known;
}

API(int, GemSendS3F23, 20, (int eqid, TPORTG_INFO *info, TCACT_ERR_INFO *erinfo, CB_REPLY callback, void *upara))
{
    TCACT_ERR_INFO tmp, *er = erinfo ? erinfo : &tmp;
    TAB *t = sending(eqid);
    char text[1024] = "";
    int known;
    if (!t || !info) return -1;
    params_text(text, sizeof text, (TPORT_PARA **)info->pn_list, info->pn_count);
    comm_log(eqid, "send S3F23 PGRPACTION \"%s\" PORTGRPNAME \"%s\" %d params:%s",
             str(info->portgrpaction), str(info->portgrpname), info->pn_count, text);
    lock();
    known = find_str(t->groups, t->group_count, info->portgrpname) >= 0;
    unlock();
    if (known) PrilavelInitTCACT_ERR_INFO(er, 0, 0);
    else cact_reject(er, "port group", info->portgrpname);
    return answer(eqid, er, er == &tmp, callback, upara, (void (*)(void *))PrilavelFreeTCACT_ERR_INFO);
}

API(int, GemSendS3F25, 20, (int eqid, TPORT_INFO *info, TCACT_ERR_INFO *erinfo, CB_REPLY callback, void *upara))
{
    TCACT_ERR_INFO tmp, *er = erinfo ? erinfo : &tmp;
    TAB *t = sending(eqid);
    char ptn[16], text[1024] = "";
    if (!t || !info) return -1;
    params_text(text, sizeof text, info->pn_list, info->pn_count);
    comm_log(eqid, "send S3F25 PORTACTION \"%s\" PTN %d %d params:%s", str(info->portaction), info->ptn,
             info->pn_count, text);
    snprintf(ptn, sizeof ptn, "%d", info->ptn);
    if (port_known(t, info->ptn)) PrilavelInitTCACT_ERR_INFO(er, 0, 0);
    else cact_reject(er, "port", ptn);
    return answer(eqid, er, er == &tmp, callback, upara, (void (*)(void *))PrilavelFreeTCACT_ERR_INFO);
}

/* S3F23: L,3 PGRPACTION PORTGRPNAME L,n {L,2 PARAMNAME PARAMVAL} */
API(int, PrilavelDecodeS3F23, 8, (DSHMSG *smsg, TPORTG_INFO *info))
{
    SR r;
    memset(info, 0, sizeof *info);
    sr_init(&r, smsg);
    if (sr_list(&r) != 3) return -1;
    info->portgrpaction = sr_str(&r);
    info->portgrpname = sr_str(&r);
    if (r_params(&r, (TPORT_PARA ***)&info->pn_list, &info->pn_count) == 0) return 0;
    PrilavelFreeTPORTG_INFO(info);
    return -1;
}

/* S3F25: L,3 PORTACTION PTN L,n {L,2 PARAMNAME PARAMVAL} */
API(int, PrilavelDecodeS3F25, 8, (DSHMSG *smsg, TPORT_INFO *info))
{
    SR r;
    memset(info, 0, sizeof *info);
    sr_init(&r, smsg);
    if (sr_list(&r) != 3) return -1;
    info->portaction = sr_str(&r);
    info->ptn = sr_uint(&r);
    if (r_params(&r, &info->pn_list, &info->pn_count) == 0) return 0;
    PrilavelFreeTPORT_INFO(info);
    return -1;
}

API(int, PrilavelMakeS3F23Response, 20, (TPORTG_INFO *info, TCACT_ERR_INFO *erinfo, DSHMSG *smsg,
                                        unsigned char *buff, int buff_size))
{
    return make_caack(erinfo, smsg, buff, buff_size, 24);
}

API(int, PrilavelMakeS3F23ResponseExt, 16, (TCACT_ERR_INFO *erinfo, DSHMSG *smsg, unsigned char *buff, int buff_size))
{
    return make_caack(erinfo, smsg, buff, buff_size, 24);
}

API(int, PrilavelMakeS3F25Response, 20, (TPORT_INFO *info, TCACT_ERR_INFO *erinfo, DSHMSG *smsg,
                                        unsigned char *buff, int buff_size))
{
    return make_caack(erinfo, smsg, buff, buff_size, 26);
}

API(int, PrilavelMakeS3F25ResponseExt, 16, (TCACT_ERR_INFO *erinfo, DSHMSG *smsg, unsigned char *buff, int buff_size))
{
    return make_caack(erinfo, smsg, buff, buff_size, 26);
}

API(void, PrilavelInitTACCESS_INFO, 12, (TACCESS_INFO *info, int accessmode, int port_count))
{
    memset(info, 0, sizeof *info);
    info->accessmode = accessmode;
    info->port_list = calloc(port_count > 0 ? port_count : 1, sizeof(int));
}

/* A PTN is a U1 of 1 to 255. */
API(int, PrilavelAddTACCESS_INFO, 8, (TACCESS_INFO *info, int ptn))
{
    if (!info || ptn < 1 || ptn > 255) return -1;
    info->port_list = realloc(info->port_list, (info->port_count + 1) * sizeof(int));
    info->port_list[info->port_count++] = ptn;
    return 0;
}

API(void, PrilavelFreeTACCESS_INFO, 4, (TACCESS_INFO *info))
{
    if (!info) return;
    free(info->port_list);
    memset(info, 0, sizeof *info);
}

API(int, PrilavelInitTACCESS_ERR_INFO_Ext, 12, (TACCESS_ERR_INFO *errinfo, int caack, int errcount))
{
    memset(errinfo, 0, sizeof *errinfo);
    errinfo->caack = caack;
    errinfo->err_count = errcount > 0 ? errcount : 0;
    errinfo->err_list = calloc(errinfo->err_count + 1, sizeof(TACCESS_ERR_PORT *));
    return 0;
}

API(int, PrilavelInitTACCESS_ERR_INFO, 16, (TACCESS_ERR_INFO *errinfo, TACCESS_INFO *info, int caack, int errcount))
{
    return PrilavelInitTACCESS_ERR_INFO_Ext(errinfo, caack, errcount);
}

/* Puts a port error at order, or at the first empty place when order < 0. */
static int access_err_put(TACCESS_ERR_INFO *er, int order, int port, int errcode, const char *errtext)
{
    TACCESS_ERR_PORT *e;
    if (order < 0) for (order = 0; order < er->err_count && er->err_list[order]; order++);
    if (order >= er->err_count) return -1;
    if (!(e = er->err_list[order])) er->err_list[order] = e = calloc(1, sizeof *e);
    free(e->errtext);
    e->port = port;
    e->errcode = errcode;
    e->errtext = copy_str(errtext);
    return 0;
}

/* order indexes the ports of info: the error is of that port. */
API(int, PrilavelPutTACCESS_ERR_INFO, 20, (TACCESS_ERR_INFO *errinfo, TACCESS_INFO *info, int order, int errcode,
                                          const char *errtext))
{
    if (!info || order < 0 || order >= info->port_count) return -1;
    return access_err_put(errinfo, order, info->port_list[order], errcode, errtext);
}

API(int, PrilavelPutTACCESS_ERR_INFO_Ext, 16, (TACCESS_ERR_INFO *errinfo, int port, int errcode, const char *errtext))
{
    return access_err_put(errinfo, -1, port, errcode, errtext);
}

API(void, PrilavelFreeTACCESS_ERR_INFO, 4, (TACCESS_ERR_INFO *info))
{
    int i;
    if (!info) return;
    for (i = 0; i < info->err_count; i++) {
        if (info->err_list[i]) free(info->err_list[i]->errtext);
        free(info->err_list[i]);
    }
    free(info->err_list);
    memset(info, 0, sizeof *info);
}

/* ACCESSMODE 0 (manual) or 1 (auto); an error for each port the other end doesn't hold. */
API(int, GemSendS3F27, 20, (int eqid, TACCESS_INFO *info, TACCESS_ERR_INFO *erinfo, CB_REPLY callback, void *upara))
{
    TACCESS_ERR_INFO tmp, *er = erinfo ? erinfo : &tmp;
    char text[1024] = "";
    TAB *t = sending(eqid);
    int i, bad = 0;
    if (!t || !info) return -1;
    for (i = 0; i < info->port_count; i++) cat(text, sizeof text, " %d", info->port_list[i]);
    comm_log(eqid, "send S3F27 ACCESSMODE %d %d ports:%s", info->accessmode, info->port_count, text);
    for (i = 0; i < info->port_count; i++) bad += !port_known(t, info->port_list[i]);
    PrilavelInitTACCESS_ERR_INFO_Ext(er, bad || info->accessmode < 0 || info->accessmode > 1 ? 3 : 0, bad);
    for (i = 0; i < info->port_count; i++)
        if (!port_known(t, info->port_list[i])) {
            snprintf(text, sizeof text, "unknown port %d", info->port_list[i]);
            access_err_put(er, -1, info->port_list[i], ERR_UNKNOWN, text);
        }
    return answer(eqid, er, er == &tmp, callback, upara, (void (*)(void *))PrilavelFreeTACCESS_ERR_INFO);
}

/* S3F27: L,2 ACCESSMODE L,n PTN */
API(int, PrilavelDecodeS3F27, 8, (DSHMSG *smsg, TACCESS_INFO *info))
{
    SR r;
    int n, i;
    memset(info, 0, sizeof *info);
    sr_init(&r, smsg);
    if (sr_list(&r) != 2) return -1;
    PrilavelInitTACCESS_INFO(info, sr_uint(&r), 0);
    if ((n = sr_list(&r)) < 0) { PrilavelFreeTACCESS_INFO(info); return -1; }
    for (i = 0; i < n; i++) {
        info->port_list = realloc(info->port_list, (i + 1) * sizeof(int));
        info->port_list[info->port_count++] = sr_uint(&r);
    }
    return 0;
}

/* S3F28: L,2 CAACK L,n {L,3 PTN ERRCODE ERRTEXT} */
static int make_s3f28(TACCESS_ERR_INFO *er, DSHMSG *smsg, unsigned char *buff, int size)
{
    SW w;
    TACCESS_ERR_PORT *e;
    int i, k = 0, rc;
    sw_init(&w, buff, size);
    for (i = 0; i < er->err_count; i++) k += er->err_list[i] != NULL;
    rc = sw_list(&w, 2) || sw_u1(&w, er->caack) || sw_list(&w, k);
    for (i = 0; !rc && i < er->err_count; i++)
        if ((e = er->err_list[i]))
            rc = sw_list(&w, 3) || sw_u1(&w, e->port) || sw_id(&w, X_ERRCODE, e->errcode) || sw_str(&w, e->errtext);
    return made(&w, smsg, 3, 28, rc);
}

API(int, PrilavelMakeS3F27Response, 20, (TACCESS_INFO *info, TACCESS_ERR_INFO *erinfo, DSHMSG *smsg,
                                        unsigned char *buff, int buff_size))
{
    return make_s3f28(erinfo, smsg, buff, buff_size);
}

API(int, PrilavelMakeS3F27ResponseExt, 16, (TACCESS_ERR_INFO *erinfo, DSHMSG *smsg, unsigned char *buff, int buff_size))
{
    return make_s3f28(erinfo, smsg, buff, buff_size);
}

/* ---------------------------------------------------------------- objects (S14) */

/* Control job attribute data by attrid_index: 0 and 3 text; 1 and 2 a text list (TCJ_TEXT_INFO);
   4 material out by status and 5 material out spec (TVOID_LIST of TMTRL_OUT_STAT / TMTRL_OUT_SPEC);
   6 pause events (TPAUSE_EVENT); 7 processing control specs (TVOID_LIST of TCTRL_SPEC); 8, 10 and
   11 a number held in the pointer; 9 PRJob states (TPRJ_STATE_LIST). On the wire:
     text A; text list L,n A; carrier slots L,2 <A CARRIERID> <L,n U1 SLOTID>;
     4: L,n {L,2 <carrier slots> <U1 status>}   5: L,n {L,2 <source slots> <destination slots>}
     6: L,n U4 CEID   7: L,n {L,3 <A PRJOBID> <L,c {L,2 A name, value}> <L,o {L,2 U1 status, value}>}
     8, 11: U1   10: BOOLEAN   9: L,n {L,2 <A PRJOBID> <U1 state>} */

static void cjdata_free(int idx, void *d)
{
    TVOID_LIST *l = d;
    TMTRL_OUT_STAT *st;
    TMTRL_OUT_SPEC *sp;
    TCTRL_SPEC *c;
    int i, j;
    if (!d || idx < 0 || idx == 8 || idx > 9) return;
    switch (idx) {
    case 1: case 2: free_strs(((TCJ_TEXT_INFO *)d)->text_list, ((TCJ_TEXT_INFO *)d)->text_count); break;
    case 6: free(((TPAUSE_EVENT *)d)->ceid_list); break;
    case 9: free_strs(((TPRJ_STATE_LIST *)d)->prj_list, ((TPRJ_STATE_LIST *)d)->prj_count);
        free(((TPRJ_STATE_LIST *)d)->state_list);
        break;
    case 4: case 5: case 7:
        for (i = 0; i < l->count; i++) {
            if (!l->void_list[i]) continue;
            if (idx == 4) { st = l->void_list[i]; free(st->carid); free(st->slotid_list); }
            if (idx == 5) {
                sp = l->void_list[i];
                free(sp->src_carid);
                free(sp->src_slotid_list);
                free(sp->dst_carid);
                free(sp->dst_slotid_list);
            }
            if (idx == 7) {
                c = l->void_list[i];
                free(c->prjobid);
                for (j = 0; j < c->ctrl_rule_count; j++) {
                    if (c->ctrl_rule_list[j]) { free(c->ctrl_rule_list[j]->name); free(c->ctrl_rule_list[j]->value); }
                    free(c->ctrl_rule_list[j]);
                }
                for (j = 0; j < c->out_rule_count; j++) {
                    if (c->out_rule_list[j]) free(c->out_rule_list[j]->value);
                    free(c->out_rule_list[j]);
                }
                free(c->ctrl_rule_list);
                free(c->out_rule_list);
            }
            free(l->void_list[i]);
        }
        free(l->void_list);
        break;
    }
    free(d);
}

static void attrs_free(TOBJ_ATTR_INFO **l, int n)
{
    int i;
    for (i = 0; l && i < n; i++) {
        if (!l[i]) continue;
        free(l[i]->attrid);
        cjdata_free(l[i]->attrid_index, l[i]->attrdata);
        free(l[i]);
    }
    free(l);
}

static int w_slots(SW *w, const char *carid, int n, const int *slots)
{
    int i;
    if (sw_list(w, 2) || sw_str(w, carid) || sw_list(w, n)) return -1;
    for (i = 0; i < n; i++) if (sw_u1(w, slots[i])) return -1;
    return 0;
}

static int w_value(SW *w, int fmt, int asize, const void *val)
{
    return fmt == F_L || !val ? sw_list(w, 0) : sw_item(w, fmt, val, asize);
}

static int w_cjdata(SW *w, int idx, void *d)
{
    TVOID_LIST *l = d;
    TCJ_TEXT_INFO *t = d;
    TPAUSE_EVENT *pe = d;
    TPRJ_STATE_LIST *ps = d;
    TMTRL_OUT_STAT *st;
    TMTRL_OUT_SPEC *sp;
    TCTRL_SPEC *c;
    int i, j, n = (int)(intptr_t)d;
    switch (idx) {
    case 0: case 3: return sw_str(w, d);
    case 8: case 11: return sw_u1(w, n);
    case 10: { unsigned char b = n != 0; return sw_item(w, F_BOOL, &b, 1); }
    }
    if (!d) return sw_list(w, 0);
    switch (idx) {
    case 1: case 2:
        if (sw_list(w, t->text_count)) return -1;
        for (i = 0; i < t->text_count; i++) if (sw_str(w, t->text_list[i])) return -1;
        return 0;
    case 6:
        if (sw_list(w, pe->ce_count)) return -1;
        for (i = 0; i < pe->ce_count; i++) if (sw_id(w, X_CEID, pe->ceid_list[i])) return -1;
        return 0;
    case 9:
        if (sw_list(w, ps->prj_count)) return -1;
        for (i = 0; i < ps->prj_count; i++)
            if (sw_list(w, 2) || sw_str(w, ps->prj_list[i]) || sw_u1(w, ps->state_list[i])) return -1;
        return 0;
    case 4: case 5: case 7:
        if (sw_list(w, l->count)) return -1;
        for (i = 0; i < l->count; i++) {
            if (idx == 4 && (st = l->void_list[i]) &&
                (sw_list(w, 2) || w_slots(w, st->carid, st->slot_count, st->slotid_list) || sw_u1(w, st->mtrl_status)))
                return -1;
            if (idx == 5 && (sp = l->void_list[i]) &&
                (sw_list(w, 2) || w_slots(w, sp->src_carid, sp->src_slot_count, sp->src_slotid_list) ||
                 w_slots(w, sp->dst_carid, sp->dst_slot_count, sp->dst_slotid_list)))
                return -1;
            if (idx == 7 && (c = l->void_list[i])) {
                if (sw_list(w, 3) || sw_str(w, c->prjobid) || sw_list(w, c->ctrl_rule_count)) return -1;
                for (j = 0; j < c->ctrl_rule_count; j++)
                    if (sw_list(w, 2) || sw_str(w, c->ctrl_rule_list[j]->name) ||
                        w_value(w, c->ctrl_rule_list[j]->fmt, c->ctrl_rule_list[j]->asize, c->ctrl_rule_list[j]->value))
                        return -1;
                if (sw_list(w, c->out_rule_count)) return -1;
                for (j = 0; j < c->out_rule_count; j++)
                    if (sw_list(w, 2) || sw_u1(w, c->out_rule_list[j]->status) ||
                        w_value(w, c->out_rule_list[j]->fmt, c->out_rule_list[j]->asize, c->out_rule_list[j]->value))
                        return -1;
            }
        }
        return 0;
    }
    return sw_list(w, 0);
}

/* L,n {L,2 ATTRID ATTRDATA} */
static int w_attrs(SW *w, TOBJ_ATTR_INFO **l, int n)
{
    int i;
    if (sw_list(w, n)) return -1;
    for (i = 0; i < n; i++)
        if (sw_list(w, 2) || sw_str(w, l[i]->attrid ? l[i]->attrid : name_at(cj_attrs, l[i]->attrid_index)) ||
            w_cjdata(w, l[i]->attrid_index, l[i]->attrdata))
            return -1;
    return 0;
}

/* L,2 <A CARRIERID> <L,n U1 SLOTID>: the slot count, the carrier id and a malloc'd slot list. */
static int r_slots(SR *r, char **carid, int **slots)
{
    int n, i;
    *carid = NULL;
    *slots = NULL;
    if (sr_list(r) != 2) return 0;
    *carid = sr_str(r);
    if ((n = sr_list(r)) < 0) n = 0;
    *slots = calloc(n + 1, sizeof(int));
    for (i = 0; i < n; i++) (*slots)[i] = sr_uint(r);
    return n;
}

static void *r_cjdata(SR *r, int idx)
{
    TVOID_LIST *l;
    TCJ_TEXT_INFO *t;
    TPAUSE_EVENT *pe;
    TPRJ_STATE_LIST *ps;
    TMTRL_OUT_STAT *st;
    TMTRL_OUT_SPEC *sp;
    TCTRL_SPEC *c;
    int i, j, n;
    switch (idx) {
    case 0: case 3: return sr_str(r);
    case 8: case 10: case 11: return (void *)(intptr_t)sr_uint(r);
    case 1: case 2: case 4: case 5: case 6: case 7: case 9: break;
    default: sr_skip(r); return NULL;
    }
    if ((n = sr_list(r)) < 0) return NULL;
    switch (idx) {
    case 1: case 2:
        t = calloc(1, sizeof *t);
        t->text_list = calloc(n + 1, sizeof(char *));
        for (t->text_count = 0; t->text_count < n; t->text_count++) t->text_list[t->text_count] = sr_str(r);
        return t;
    case 6:
        pe = calloc(1, sizeof *pe);
        pe->ceid_list = calloc(n + 1, sizeof(int));
        for (pe->ce_count = 0; pe->ce_count < n; pe->ce_count++) pe->ceid_list[pe->ce_count] = sr_uint(r);
        return pe;
    case 9:
        ps = calloc(1, sizeof *ps);
        ps->prj_list = calloc(n + 1, sizeof(char *));
        ps->state_list = calloc(n + 1, sizeof(int));
        for (ps->prj_count = 0; ps->prj_count < n && sr_list(r) == 2; ps->prj_count++) {
            ps->prj_list[ps->prj_count] = sr_str(r);
            ps->state_list[ps->prj_count] = sr_uint(r);
        }
        return ps;
    }
    l = calloc(1, sizeof *l);
    l->void_list = calloc(n + 1, sizeof(void *));
    for (l->count = 0; l->count < n && sr_list(r) >= 2; l->count++) {
        if (idx == 4) {
            l->void_list[l->count] = st = calloc(1, sizeof *st);
            st->slot_count = r_slots(r, &st->carid, &st->slotid_list);
            st->mtrl_status = sr_uint(r);
        }
        if (idx == 5) {
            l->void_list[l->count] = sp = calloc(1, sizeof *sp);
            sp->src_slot_count = r_slots(r, &sp->src_carid, &sp->src_slotid_list);
            sp->dst_slot_count = r_slots(r, &sp->dst_carid, &sp->dst_slotid_list);
        }
        if (idx == 7) {
            l->void_list[l->count] = c = calloc(1, sizeof *c);
            c->prjobid = sr_str(r);
            if ((j = sr_list(r)) < 0) j = 0;
            c->ctrl_rule_list = calloc(j + 1, sizeof(TCTRL_RULE *));
            for (i = 0; i < j && sr_list(r) == 2; i++) {
                c->ctrl_rule_list[i] = calloc(1, sizeof(TCTRL_RULE));
                c->ctrl_rule_list[i]->name = sr_str(r);
                r_value(r, &c->ctrl_rule_list[i]->fmt, &c->ctrl_rule_list[i]->asize, &c->ctrl_rule_list[i]->value);
                c->ctrl_rule_count++;
            }
            if ((j = sr_list(r)) < 0) j = 0;
            c->out_rule_list = calloc(j + 1, sizeof(TOUT_RULE *));
            for (i = 0; i < j && sr_list(r) == 2; i++) {
                c->out_rule_list[i] = calloc(1, sizeof(TOUT_RULE));
                c->out_rule_list[i]->status = sr_uint(r);
                r_value(r, &c->out_rule_list[i]->fmt, &c->out_rule_list[i]->asize, &c->out_rule_list[i]->value);
                c->out_rule_count++;
            }
        }
    }
    return l;
}

static int r_attrs(SR *r, TOBJ_ATTR_INFO ***list, int *count)
{
    TOBJ_ATTR_INFO *a;
    int n = sr_list(r), i;
    char *id;
    for (i = 0; i < n; i++) {
        if (sr_list(r) != 2 || !(id = sr_str(r))) return -1;
        a = calloc(1, sizeof *a);
        a->attrid = id;
        a->attrid_index = name_index(cj_attrs, id);
        a->attrdata = r_cjdata(r, a->attrid_index);
        *list = append(*list, count, a);
    }
    return n < 0 ? -1 : 0;
}

API(void, PrilavelFreeTOBJ_INFO, 4, (TOBJ_INFO *info))
{
    if (!info) return;
    free(info->objid);
    free(info->objspec);
    free(info->objtype);
    attrs_free(info->attr_list, info->attr_count);
    memset(info, 0, sizeof *info);
}

/* The object id is the ObjID attribute. */
static int decode_obj(DSHMSG *smsg, TOBJ_INFO *info, int items)
{
    SR r;
    int i;
    memset(info, 0, sizeof *info);
    sr_init(&r, smsg);
    if (sr_list(&r) != items) return -1;
    info->objspec = sr_str(&r);
    if (items == 3) info->objtype = sr_str(&r);
    if (r_attrs(&r, &info->attr_list, &info->attr_count) < 0) { PrilavelFreeTOBJ_INFO(info); return -1; }
    for (i = 0; i < info->attr_count; i++)
        if (info->attr_list[i]->attrid_index == 0 && !info->objid) info->objid = copy_str(info->attr_list[i]->attrdata);
    return 0;
}

/* S14F9: L,3 OBJSPEC OBJTYPE L,a {L,2 ATTRID ATTRDATA} */
API(int, PrilavelDecodeS14F9, 8, (DSHMSG *smsg, TOBJ_INFO *info)) { return decode_obj(smsg, info, 3); }

/* S14F11: L,2 OBJSPEC L,a {L,2 ATTRID ATTRDATA} */
API(int, PrilavelDecodeS14F11, 8, (DSHMSG *smsg, TOBJ_INFO *info)) { return decode_obj(smsg, info, 2); }

API(void, PrilavelInitTOBJ_ERR_INFO, 12, (TOBJ_ERR_INFO *obj_errinfo, int objack, int errcount))
{
    memset(obj_errinfo, 0, sizeof *obj_errinfo);
    obj_errinfo->objack = objack;
    obj_errinfo->err_count = errcount > 0 ? errcount : 0;
    obj_errinfo->err_list = calloc(obj_errinfo->err_count + 1, sizeof(TERR_INFO *));
}

API(int, PrilavelPutTOBJ_ERR_INFO, 12, (TOBJ_ERR_INFO *errinfo, int errcode, const char *errtext))
{
    return err_put(errinfo->err_list, errinfo->err_count, -1, errcode, errtext);
}

API(void, PrilavelFreeTOBJ_ERR_INFO, 4, (TOBJ_ERR_INFO *info))
{
    if (!info) return;
    errs_free(info->err_list, info->err_count);
    memset(info, 0, sizeof *info);
}

API(void, PrilavelFreeTOBJ_S14_ERR_INFO, 4, (TOBJ_S14_ERR_INFO *info))
{
    if (!info) return;
    attrs_free(info->attr_list, info->attr_count);
    errs_free(info->err_list, info->err_count);
    memset(info, 0, sizeof *info);
}

/* S14F10: L,3 OBJSPEC L,b {L,2 ATTRID ATTRDATA} L,2 OBJACK L,p {L,2 ERRCODE ERRTEXT} */
API(int, PrilavelMakeS14F9Response, 20, (TOBJ_INFO *pinfo, TOBJ_ERR_INFO *erinfo, DSHMSG *smsg,
                                        unsigned char *buff, int buff_size))
{
    SW w;
    sw_init(&w, buff, buff_size);
    return made(&w, smsg, 14, 10, sw_list(&w, 3) || sw_str(&w, pinfo->objspec) ||
                w_attrs(&w, pinfo->attr_list, pinfo->attr_count) || sw_list(&w, 2) ||
                sw_u1(&w, erinfo->objack) || w_errs(&w, erinfo->err_list, erinfo->err_count));
}

/* S14F12: L,2 L,b {L,2 ATTRID ATTRDATA} L,2 OBJACK L,p {L,2 ERRCODE ERRTEXT} */
API(int, PrilavelMakeS14F11Response, 20, (TOBJ_INFO *pinfo, TOBJ_ERR_INFO *erinfo, DSHMSG *smsg,
                                         unsigned char *buff, int buff_size))
{
    SW w;
    sw_init(&w, buff, buff_size);
    return made(&w, smsg, 14, 12, sw_list(&w, 2) || w_attrs(&w, pinfo->attr_list, pinfo->attr_count) ||
                sw_list(&w, 2) || sw_u1(&w, erinfo->objack) || w_errs(&w, erinfo->err_list, erinfo->err_count));
}

/* The other end sends back the attributes asked for an object it holds (OBJ), else OBJACK 1. */
API(int, GemSendS14F11, 20, (int eqid, TOBJ_INFO *info, TOBJ_S14_ERR_INFO *erinfo, CB_REPLY callback, void *upara))
{
    TOBJ_S14_ERR_INFO tmp, *er = erinfo ? erinfo : &tmp;
    char text[1024] = "";
    SW w;
    SR r;
    DSHMSG m;
    TAB *t = sending(eqid);
    int known;
    if (!t || !info) return -1;
    for (known = 0; known < info->attr_count; known++)
        cat(text, sizeof text, " %s", str(info->attr_list[known]->attrid ? info->attr_list[known]->attrid :
                                          name_at(cj_attrs, info->attr_list[known]->attrid_index)));
    comm_log(eqid, "send S14F11 OBJSPEC \"%s\" OBJID \"%s\" %d attrs:%s", str(info->objspec), str(info->objid),
             info->attr_count, text);
    memset(er, 0, sizeof *er);
    lock();
    known = find_str(t->objs, t->obj_count, info->objid) >= 0;
    unlock();
    if (known) {
        sw_init(&w, NULL, -1);
        w_attrs(&w, info->attr_list, info->attr_count);
        sw_msg(&w, &m, 14, 12, 0);
        sr_init(&r, &m);
        r_attrs(&r, &er->attr_list, &er->attr_count);
        free(w.buf);
    }
    else {
        snprintf(text, sizeof text, "unknown object %s", str(info->objid));
        er->objack = 1;
        er->err_list = append(er->err_list, &er->err_count, err_new(ERR_UNKNOWN, text));
    }
    return answer(eqid, er, er == &tmp, callback, upara, (void (*)(void *))PrilavelFreeTOBJ_S14_ERR_INFO);
}
