/* Stand-in for the native GEM library dshgemlib.dll: control jobs and process jobs.
   Config lines (equipment config file):
     PRJ <prjobid> <state> <mf> [<id> ...]   process job; ids are carrier ids (mf 13) or
                                             material ids (mf 14)
     CJ <ctljobid> <state>                   control job with its ObjID attribute
     PRJSPACE <n>                            process jobs the equipment can hold (default 100)
   The other end answers S16 requests from these tables: a job id they hold is accepted, an
   unknown one (or an empty list) gets ACKA false and an error (ERRCODE 3 unknown object
   instance, 13 insufficient parameters). */
#include <stdint.h>
#include "dshgemlib.h"

#define PUSH(arr, count, val) ((arr) = realloc((arr), ((count) + 1) * sizeof *(arr)), (arr)[(count)++] = (val))

static struct {
    int cj_count, prj_count, space;
    TOBJ_INFO **cj;
    TPRJ_INFO **prj;
} tab[64];

/* Names of the control job attributes by index (char arrays: a table of pointers would need
   relocations that tcc leaves out of a shared library on some targets). */
static const char cj_attr[12][20] = { "ObjID", "CarrierInputSpec", "CurrentPRJob", "DataCollectionPlan",
    "MtrlOutByStatus", "MtrlOutSpec", "PauseEvent", "ProcessingCtrlSpec", "ProcessingOrderMgmt",
    "PRJobStatusList", "StartMethod", "State" };

/* ---------------------------------------------------------------- copies */

static void *dupmem(const void *p, int n)
{
    char *q;
    if (!p || n < 0) return NULL;
    q = malloc(n + 1);
    memcpy(q, p, n);
    q[n] = 0;
    return q;
}

static void *dupval(int fmt, int size, const void *v) { return dupmem(v, fmt_size(fmt) * size); }
static int *ints(const int *p, int n) { return dupmem(p, n * sizeof(int)); }

static char **strs(char **l, int n)
{
    char **c = n > 0 ? malloc(n * sizeof(char *)) : NULL;
    int i;
    for (i = 0; i < n; i++) c[i] = copy_str(l[i]);
    return c;
}

static TERR_INFO *err_new(int code, const char *text)
{
    TERR_INFO *e = malloc(sizeof *e);
    e->errcode = code;
    e->errtext = copy_str(text);
    return e;
}

static void free_errs(TERR_INFO **l, int n)
{
    int i;
    for (i = 0; i < n && l; i++) { free(l[i]->errtext); free(l[i]); }
    free(l);
}

/* ---------------------------------------------------------------- control job attributes */

API(void, PrilavelInitCjTextInfo, 8, (TCJ_TEXT_INFO *info, int text_count))
{
    memset(info, 0, sizeof *info);
}

API(int, PrilavelPutCjTextInfo, 8, (TCJ_TEXT_INFO *info, const char *text))
{
    PUSH(info->text_list, info->text_count, copy_str(text ? text : ""));
    return 0;
}

API(void, PrilavelFreeTCJ_TEXT_INFO, 4, (TCJ_TEXT_INFO *info))
{
    free_strs(info->text_list, info->text_count);
    memset(info, 0, sizeof *info);
}

API(void, PrilavelInitCjVoidList, 8, (TVOID_LIST *info, int void_count))
{
    memset(info, 0, sizeof *info);
}

API(void, PrilavelInitCjMtrlOutByStatus, 16, (TMTRL_OUT_STAT *info, int mtrl_status, const char *carid, int slot_count))
{
    memset(info, 0, sizeof *info);
    info->mtrl_status = mtrl_status;
    info->carid = copy_str(carid);
}

API(int, PrilavelPutCjMtrlOutByStatus, 8, (TMTRL_OUT_STAT *info, int slotid))
{
    PUSH(info->slotid_list, info->slot_count, slotid);
    return 0;
}

API(void, PrilavelFreeTMTRL_OUT_STAT, 4, (TMTRL_OUT_STAT *info))
{
    free(info->carid);
    free(info->slotid_list);
    memset(info, 0, sizeof *info);
}

static void *stat_copy(const void *p)
{
    const TMTRL_OUT_STAT *s = p;
    TMTRL_OUT_STAT *c = dupmem(s, sizeof *s);
    c->carid = copy_str(s->carid);
    c->slotid_list = ints(s->slotid_list, s->slot_count);
    return c;
}

API(void, PrilavelInitCjMtrlOutSpec, 20, (TMTRL_OUT_SPEC *info, const char *src_carid, int src_slot_count, const char *dst_carid, int dst_slot_count))
{
    memset(info, 0, sizeof *info);
    info->src_carid = copy_str(src_carid);
    info->dst_carid = copy_str(dst_carid);
}

API(int, PrilavelPutCjMtrlOutSpecSrc, 8, (TMTRL_OUT_SPEC *info, int src_slotid))
{
    PUSH(info->src_slotid_list, info->src_slot_count, src_slotid);
    return 0;
}

API(int, PrilavelPutCjMtrlOutSpecDst, 8, (TMTRL_OUT_SPEC *info, int dst_slotid))
{
    PUSH(info->dst_slotid_list, info->dst_slot_count, dst_slotid);
    return 0;
}

API(void, PrilavelFreeTMTRL_OUT_SPEC, 4, (TMTRL_OUT_SPEC *info))
{
    free(info->src_carid);
    free(info->src_slotid_list);
    free(info->dst_carid);
    free(info->dst_slotid_list);
    memset(info, 0, sizeof *info);
}

static void *spec_copy(const void *p)
{
    const TMTRL_OUT_SPEC *s = p;
    TMTRL_OUT_SPEC *c = dupmem(s, sizeof *s);
    c->src_carid = copy_str(s->src_carid);
    c->src_slotid_list = ints(s->src_slotid_list, s->src_slot_count);
    c->dst_carid = copy_str(s->dst_carid);
    c->dst_slotid_list = ints(s->dst_slotid_list, s->dst_slot_count);
    return c;
}

API(void, PrilavelInitCjProcessCtrlSpec, 16, (TCTRL_SPEC *info, const char *prjobid, int ctrl_rule_count, int out_rule_count))
{
    memset(info, 0, sizeof *info);
    info->prjobid = copy_str(prjobid);
}

API(int, PrilavelPutCjCtrlRuleInfo, 20, (TCTRL_SPEC *info, const char *name, int fmt, int asize, const void *value))
{
    TCTRL_RULE *r = malloc(sizeof *r);
    r->name = copy_str(name);
    r->fmt = fmt;
    r->asize = asize;
    r->value = dupval(fmt, asize, value);
    PUSH(info->ctrl_rule_list, info->ctrl_rule_count, r);
    return 0;
}

API(int, PrilavelPutCjOutRuleInfo, 20, (TCTRL_SPEC *info, int status, int fmt, int asize, const void *value))
{
    TOUT_RULE *r = malloc(sizeof *r);
    r->status = status;
    r->fmt = fmt;
    r->asize = asize;
    r->value = dupval(fmt, asize, value);
    PUSH(info->out_rule_list, info->out_rule_count, r);
    return 0;
}

API(void, PrilavelFreeTCTRL_SPEC, 4, (TCTRL_SPEC *info))
{
    int i;
    for (i = 0; i < info->ctrl_rule_count; i++) {
        free(info->ctrl_rule_list[i]->name);
        free(info->ctrl_rule_list[i]->value);
        free(info->ctrl_rule_list[i]);
    }
    for (i = 0; i < info->out_rule_count; i++) {
        free(info->out_rule_list[i]->value);
        free(info->out_rule_list[i]);
    }
    free(info->prjobid);
    free(info->ctrl_rule_list);
    free(info->out_rule_list);
    memset(info, 0, sizeof *info);
}

static void *ctrl_copy(const void *p)
{
    const TCTRL_SPEC *s = p;
    TCTRL_SPEC *c = calloc(1, sizeof *c);
    int i;
    c->prjobid = copy_str(s->prjobid);
    for (i = 0; i < s->ctrl_rule_count; i++)
        PrilavelPutCjCtrlRuleInfo(c, s->ctrl_rule_list[i]->name, s->ctrl_rule_list[i]->fmt, s->ctrl_rule_list[i]->asize, s->ctrl_rule_list[i]->value);
    for (i = 0; i < s->out_rule_count; i++)
        PrilavelPutCjOutRuleInfo(c, s->out_rule_list[i]->status, s->out_rule_list[i]->fmt, s->out_rule_list[i]->asize, s->out_rule_list[i]->value);
    return c;
}

API(int, PrilavelPutCjVoidList_TMTRL_OUT_STAT, 8, (TVOID_LIST *info, TMTRL_OUT_STAT *minfo))
{
    PUSH(info->void_list, info->count, stat_copy(minfo));
    return 0;
}

API(int, PrilavelPutCjVoidList_TMTRL_OUT_SPEC, 8, (TVOID_LIST *info, TMTRL_OUT_SPEC *minfo))
{
    PUSH(info->void_list, info->count, spec_copy(minfo));
    return 0;
}

API(int, PrilavelPutCjVoidList_TCTRL_SPEC, 8, (TVOID_LIST *info, TCTRL_SPEC *minfo))
{
    PUSH(info->void_list, info->count, ctrl_copy(minfo));
    return 0;
}

/* Frees each element of a void list with its struct's Free, then the list. */
static void free_void_list(TVOID_LIST *info, void (*free_elem)(void *))
{
    int i;
    for (i = 0; i < info->count; i++) { free_elem(info->void_list[i]); free(info->void_list[i]); }
    free(info->void_list);
    memset(info, 0, sizeof *info);
}

API(void, PrilavelFreeMtrlOutByStatus, 4, (TVOID_LIST *info))
{
    free_void_list(info, (void (*)(void *))PrilavelFreeTMTRL_OUT_STAT);
}

API(void, PrilavelFreeMtrlOutSpec, 4, (TVOID_LIST *info))
{
    free_void_list(info, (void (*)(void *))PrilavelFreeTMTRL_OUT_SPEC);
}

API(void, PrilavelFreeProcessingCtrlSpec, 4, (TVOID_LIST *info))
{
    free_void_list(info, (void (*)(void *))PrilavelFreeTCTRL_SPEC);
}

API(void, PrilavelInitCjPauseEvent, 8, (TPAUSE_EVENT *info, int ce_count))
{
    memset(info, 0, sizeof *info);
}

API(int, PrilavelPutCjPauseEvent, 8, (TPAUSE_EVENT *info, int ceid))
{
    PUSH(info->ceid_list, info->ce_count, ceid);
    return 0;
}

API(void, PrilavelFreeTPAUSE_EVENT, 4, (TPAUSE_EVENT *info))
{
    free(info->ceid_list);
    memset(info, 0, sizeof *info);
}

API(void, PrilavelInitCjPRJobStatusList, 8, (TPRJ_STATE_LIST *info, int prj_count))
{
    memset(info, 0, sizeof *info);
}

API(int, PrilavelPutCjPRJobStatus, 12, (TPRJ_STATE_LIST *info, const char *prjid, int state))
{
    PUSH(info->state_list, info->prj_count, state);
    info->prj_list = realloc(info->prj_list, info->prj_count * sizeof(char *));
    info->prj_list[info->prj_count - 1] = copy_str(prjid);
    return 0;
}

API(void, PrilavelFreeTPRJ_STATE_LIST, 4, (TPRJ_STATE_LIST *list))
{
    free_strs(list->prj_list, list->prj_count);
    free(list->state_list);
    memset(list, 0, sizeof *list);
}

API(const char *, PrilavelGetCjObjAttrIdByIndex, 4, (int index))
{
    return index >= 0 && index < 12 ? cj_attr[index] : NULL;
}

API(int, PrilavelGetCjObjAttrIdIndex, 4, (const char *attrid))
{
    int i;
    for (i = 0; attrid && i < 12; i++) if (!strcmp(cj_attr[i], attrid)) return i;
    return -1;
}

/* The attribute data by index: 0 and 3 a string; 8, 10 and 11 the number in the pointer;
   1 and 2 a TCJ_TEXT_INFO; 4, 5 and 7 a TVOID_LIST of TMTRL_OUT_STAT, TMTRL_OUT_SPEC or
   TCTRL_SPEC; 6 a TPAUSE_EVENT; 9 a TPRJ_STATE_LIST. Returns a copy owned by the caller. */
static void *attr_copy(int index, void *d)
{
    TCJ_TEXT_INFO *t;
    TVOID_LIST *v;
    TPAUSE_EVENT *p;
    TPRJ_STATE_LIST *s;
    int i;
    switch (index) {
    case 0: case 3: return copy_str(d);
    case 8: case 10: case 11: return (void *)(intptr_t)(int)(intptr_t)d;
    case 1: case 2:
        t = dupmem(d, sizeof *t);
        t->text_list = strs(t->text_list, t->text_count);
        return t;
    case 4: case 5: case 7:
        v = dupmem(d, sizeof *v);
        v->void_list = v->count > 0 ? malloc(v->count * sizeof(void *)) : NULL;
        for (i = 0; i < v->count; i++)
            v->void_list[i] = (index == 4 ? stat_copy : index == 5 ? spec_copy : ctrl_copy)(((TVOID_LIST *)d)->void_list[i]);
        return v;
    case 6:
        p = dupmem(d, sizeof *p);
        p->ceid_list = ints(p->ceid_list, p->ce_count);
        return p;
    default:
        s = dupmem(d, sizeof *s);
        s->prj_list = strs(s->prj_list, s->prj_count);
        s->state_list = ints(s->state_list, s->prj_count);
        return s;
    }
}

static void attr_free(int index, void *d)
{
    switch (index) {
    case 8: case 10: case 11: return;
    case 1: case 2: PrilavelFreeTCJ_TEXT_INFO(d); break;
    case 4: PrilavelFreeMtrlOutByStatus(d); break;
    case 5: PrilavelFreeMtrlOutSpec(d); break;
    case 6: PrilavelFreeTPAUSE_EVENT(d); break;
    case 7: PrilavelFreeProcessingCtrlSpec(d); break;
    case 9: PrilavelFreeTPRJ_STATE_LIST(d); break;
    }
    free(d);
}

API(void, PrilavelInitCjInfo, 20, (TOBJ_INFO *info, const char *objid, const char *objspec, const char *objtype, int attr_count))
{
    memset(info, 0, sizeof *info);
    info->objid = copy_str(objid);
    info->objspec = copy_str(objspec);
    info->objtype = copy_str(objtype);
}

API(int, PrilavelPutCjAttrInfo, 12, (TOBJ_INFO *info, int attr_index, void *attr_info))
{
    TOBJ_ATTR_INFO *a;
    if (attr_index < 0 || attr_index >= 12) return -1;
    if (!attr_info && attr_index != 0 && attr_index != 3 && attr_index != 8 && attr_index < 10) return -1;
    a = malloc(sizeof *a);
    a->attrid_index = attr_index;
    a->attrid = copy_str(cj_attr[attr_index]);
    a->attrdata = attr_copy(attr_index, attr_info);
    PUSH(info->attr_list, info->attr_count, a);
    return 0;
}

static void cj_copy(TOBJ_INFO *d, const TOBJ_INFO *s)
{
    int i;
    PrilavelInitCjInfo(d, s->objid, s->objspec, s->objtype, 0);
    d->state = s->state;
    for (i = 0; i < s->attr_count; i++) PrilavelPutCjAttrInfo(d, s->attr_list[i]->attrid_index, s->attr_list[i]->attrdata);
}

static void cj_free(TOBJ_INFO *o)
{
    int i;
    for (i = 0; i < o->attr_count; i++) {
        attr_free(o->attr_list[i]->attrid_index, o->attr_list[i]->attrdata);
        free(o->attr_list[i]->attrid);
        free(o->attr_list[i]);
    }
    free(o->attr_list);
    free(o->objid);
    free(o->objspec);
    free(o->objtype);
    free(o);
}

/* ---------------------------------------------------------------- process job structs */

static TCAR_INFO *car_copy(const TCAR_INFO *s)
{
    TCAR_INFO *c = dupmem(s, sizeof *s);
    TSLOT_INFO *t;
    int i;
    c->carid = copy_str(s->carid);
    c->usage = copy_str(s->usage);
    c->location = copy_str(s->location);
    c->slot_list = NULL;
    c->slot_count = 0;
    for (i = 0; i < s->slot_count; i++) {
        if (!(t = s->slot_list[i])) continue;
        PUSH(c->slot_list, c->slot_count, dupmem(t, sizeof *t));
        c->slot_list[c->slot_count - 1]->mid = copy_str(t->mid);
        c->slot_list[c->slot_count - 1]->substid = copy_str(t->substid);
        c->slot_list[c->slot_count - 1]->substloc = copy_str(t->substloc);
    }
    return c;
}

static void car_free(TCAR_INFO *c)
{
    int i;
    for (i = 0; i < c->slot_count; i++) {
        free(c->slot_list[i]->mid);
        free(c->slot_list[i]->substid);
        free(c->slot_list[i]->substloc);
        free(c->slot_list[i]);
    }
    free(c->slot_list);
    free(c->carid);
    free(c->usage);
    free(c->location);
    free(c);
}

static TRCP_INFO *rcp_copy(const TRCP_INFO *s)
{
    TRCP_INFO *c = calloc(1, sizeof *c);
    TRCP_PARA *p;
    int i;
    if (!s) { c->rcpspec = copy_str(""); return c; }
    c->rcpspec = copy_str(s->rcpspec);
    c->name = copy_str(s->name);
    c->state = s->state;
    c->rcpbody = copy_str(s->rcpbody);
    for (i = 0; i < s->para_count; i++) {
        if (!s->para_list[i]) continue;
        p = dupmem(s->para_list[i], sizeof *p);
        p->rcpparnm = copy_str(p->rcpparnm);
        p->rcpparval = dupval(p->par_fmt, p->par_size, p->rcpparval);
        PUSH(c->para_list, c->para_count, p);
    }
    return c;
}

static void rcp_free(TRCP_INFO *r)
{
    int i;
    if (!r) return;
    for (i = 0; i < r->para_count; i++) {
        if (!r->para_list[i]) continue;
        free(r->para_list[i]->rcpparnm);
        free(r->para_list[i]->rcpparval);
        free(r->para_list[i]);
    }
    free(r->para_list);
    free(r->rcpspec);
    free(r->name);
    free(r->rcpbody);
    free(r);
}

API(void, PrilavelInitPrjInfo, 32, (TPRJ_INFO *info, const char *prjobid, int mf, int cj_index, int m_count, int prrecipemethod, int prprocessstart, int ceid_count))
{
    memset(info, 0, sizeof *info);
    info->prjobid = copy_str(prjobid);
    info->mf = mf;
    info->cj_index = cj_index;
    info->prrecipemethod = prrecipemethod;
    info->prprocessstart = prprocessstart;
    if (ceid_count > 0) info->pause_ceid_list = calloc(ceid_count, sizeof(unsigned int));
}

API(int, PrilavelPutPrjCarInfo, 8, (TPRJ_INFO *info, TCAR_INFO *cinfo))
{
    if (!cinfo) return -1;
    PUSH(info->car_list, info->car_count, car_copy(cinfo));
    return 0;
}

API(int, PrilavelPutPrjMid, 8, (TPRJ_INFO *info, const char *mid))
{
    if (!mid) return -1;
    PUSH(info->mid_list, info->mid_count, copy_str(mid));
    return 0;
}

API(void, PrilavelFreeTPRJ_INFO, 4, (TPRJ_INFO *info))
{
    int i;
    for (i = 0; i < info->car_count; i++) car_free(info->car_list[i]);
    free(info->car_list);
    free_strs(info->mid_list, info->mid_count);
    rcp_free(info->rcp_info);
    free(info->prjobid);
    free(info->pause_ceid_list);
    memset(info, 0, sizeof *info);
}

static void prj_copy(TPRJ_INFO *d, const TPRJ_INFO *s)
{
    int i;
    *d = *s;
    d->prjobid = copy_str(s->prjobid);
    d->car_list = NULL;
    d->car_count = 0;
    for (i = 0; i < s->car_count; i++) PUSH(d->car_list, d->car_count, car_copy(s->car_list[i]));
    d->mid_list = strs(s->mid_list, s->mid_count);
    d->rcp_info = rcp_copy(s->rcp_info);
    d->pause_ceid_list = (unsigned int *)ints((int *)s->pause_ceid_list, s->ceid_count);
}

API(void, PrilavelInitTPRJ_LIST, 8, (TPRJ_LIST *list, int prj_count))
{
    memset(list, 0, sizeof *list);
}

API(int, PrilavelAddTPRJ_LIST, 8, (TPRJ_LIST *list, TPRJ_INFO *prj_info))
{
    TPRJ_INFO *p = malloc(sizeof *p);
    prj_copy(p, prj_info);
    PUSH(list->prj_list, list->prj_count, p);
    return 0;
}

API(void, PrilavelFreeTPRJ_LIST, 4, (TPRJ_LIST *list))
{
    int i;
    for (i = 0; i < list->prj_count; i++) { PrilavelFreeTPRJ_INFO(list->prj_list[i]); free(list->prj_list[i]); }
    free(list->prj_list);
    memset(list, 0, sizeof *list);
}

API(void, PrilavelInitTPRJ_DEQ_INFO, 8, (TPRJ_DEQ_INFO *info, int prj_count))
{
    memset(info, 0, sizeof *info);
}

API(int, PrilavelAddTPRJ_DEQ_INFO, 8, (TPRJ_DEQ_INFO *info, const char *prjid))
{
    if (!prjid) return -1;
    PUSH(info->prj_list, info->prj_count, copy_str(prjid));
    return 0;
}

API(void, PrilavelFreeTPRJ_DEQ_INFO, 4, (TPRJ_DEQ_INFO *info))
{
    free_strs(info->prj_list, info->prj_count);
    memset(info, 0, sizeof *info);
}

API(void, PrilavelInitTPRJ_CMD_INFO, 16, (TPRJ_CMD_INFO *info, const char *prjobid, const char *cmd, int cp_count))
{
    memset(info, 0, sizeof *info);
    info->prjobid = copy_str(prjobid);
    info->cmd = copy_str(cmd);
}

static TCMD_PARA *para_new(const char *cpname, int fmt, int size, const void *cpval)
{
    TCMD_PARA *p = malloc(sizeof *p);
    p->cpname = copy_str(cpname);
    p->cpval_fmt = fmt;
    p->cpval_size = size;
    p->cpval = dupval(fmt, size, cpval);
    return p;
}

static void para_free(TCMD_PARA *p)
{
    if (!p) return;
    free(p->cpname);
    free(p->cpval);
    free(p);
}

API(int, PrilavelAddTPRJ_CMD_INFO, 20, (TPRJ_CMD_INFO *info, const char *cpname, int cpval_fmt, int cpval_size, const void *cpval))
{
    if (!cpname) return -1;
    PUSH(info->cp_list, info->cp_count, para_new(cpname, cpval_fmt, cpval_size, cpval));
    return 0;
}

API(void, PrilavelFreeTPRJ_CMD_INFO, 4, (TPRJ_CMD_INFO *info))
{
    int i;
    for (i = 0; i < info->cp_count; i++) para_free(info->cp_list[i]);
    free(info->cp_list);
    free(info->prjobid);
    free(info->cmd);
    memset(info, 0, sizeof *info);
}

API(void, PrilavelInitTPRJ_CMD_ERR_INFO, 16, (TPRJ_CMD_ERR_INFO *errinfo, const char *prjobid, int acka, int errcount))
{
    memset(errinfo, 0, sizeof *errinfo);
    errinfo->prjobid = copy_str(prjobid);
    errinfo->acka = acka;
}

API(int, PrilavelPutTPRJ_CMD_ERR_INFO, 12, (TPRJ_CMD_ERR_INFO *errinfo, int errcode, const char *errtext))
{
    PUSH(errinfo->err_list, errinfo->err_count, err_new(errcode, errtext));
    return 0;
}

API(void, PrilavelFreeTPRJ_CMD_ERR_INFO, 4, (TPRJ_CMD_ERR_INFO *info))
{
    free_errs(info->err_list, info->err_count);
    free(info->prjobid);
    memset(info, 0, sizeof *info);
}

API(void, PrilavelInitTPRJ_ERR_INFO, 16, (TPRJ_ERR_INFO *errinfo, int prj_count, int acka, int errcount))
{
    memset(errinfo, 0, sizeof *errinfo);
    errinfo->acka = acka;
}

API(int, PrilavelPutTPRJ_ERR_PRJID, 8, (TPRJ_ERR_INFO *errinfo, const char *prjid))
{
    PUSH(errinfo->prj_list, errinfo->prj_count, copy_str(prjid ? prjid : ""));
    return 0;
}

API(int, PrilavelPutTPRJ_ERR_INFO, 12, (TPRJ_ERR_INFO *errinfo, int errcode, const char *errtext))
{
    PUSH(errinfo->err_list, errinfo->err_count, err_new(errcode, errtext));
    return 0;
}

API(void, PrilavelFreeTPRJ_ERR_INFO, 4, (TPRJ_ERR_INFO *info))
{
    free_strs(info->prj_list, info->prj_count);
    free_errs(info->err_list, info->err_count);
    memset(info, 0, sizeof *info);
}

API(void, PrilavelInitTCJ_CMD_INFO, 12, (TCJ_CMD_INFO *info, const char *ctljobid, int cmd))
{
    memset(info, 0, sizeof *info);
    info->ctljobid = copy_str(ctljobid);
    info->cmd = cmd;
}

API(int, PrilavelAddTCJ_CMD_INFO, 20, (TCJ_CMD_INFO *info, const char *cpname, int cpval_fmt, int cpval_size, const void *cpval))
{
    if (!cpname) return -1;
    para_free(info->cp_info);
    info->cp_info = para_new(cpname, cpval_fmt, cpval_size, cpval);
    return 0;
}

API(void, PrilavelFreeTCJ_CMD_INFO, 4, (TCJ_CMD_INFO *info))
{
    para_free(info->cp_info);
    free(info->ctljobid);
    memset(info, 0, sizeof *info);
}

API(void, PrilavelInitTCJ_CMD_ERR_INFO, 20, (TCJ_CMD_ERR_INFO *errinfo, int acka, int err_flag, int errcode, const char *errtext))
{
    errinfo->acka = acka;
    errinfo->err_info = err_flag ? err_new(errcode, errtext) : NULL;
}

API(void, PrilavelFreeTCJ_CMD_ERR_INFO, 4, (TCJ_CMD_ERR_INFO *info))
{
    if (info->err_info) free(info->err_info->errtext);
    free(info->err_info);
    memset(info, 0, sizeof *info);
}

/* ---------------------------------------------------------------- tables */

static int cj_find(int eqid, const char *id)
{
    int i;
    for (i = 0; id && i < tab[eqid].cj_count; i++) if (!strcmp(tab[eqid].cj[i]->objid, id)) return i;
    return -1;
}

static int prj_find(int eqid, const char *id)
{
    int i;
    for (i = 0; id && i < tab[eqid].prj_count; i++) if (!strcmp(tab[eqid].prj[i]->prjobid, id)) return i;
    return -1;
}

static int prj_held(int eqid, const char *id)
{
    int i;
    lock();
    i = prj_find(eqid, id);
    unlock();
    return i >= 0;
}

void jobs_config(int eqid, const char *line)
{
    char id[256], rest[512], *tok;
    int state = 0, mf = 13, n = 0;
    TPRJ_INFO *p;
    TOBJ_INFO *o;
    TCAR_INFO car;
    rest[0] = 0;
    if (eqid < 0 || eqid >= 64) return;
    sscanf(line, "PRJSPACE %d", &tab[eqid].space);
    if (!strncmp(line, "CJ ", 3) && sscanf(line, "CJ %255s %d", id, &state) >= 1 && cj_find(eqid, id) < 0) {
        o = malloc(sizeof *o);
        PrilavelInitCjInfo(o, id, NULL, "ControlJob", 1);
        o->state = state;
        PrilavelPutCjAttrInfo(o, 0, id);
        PUSH(tab[eqid].cj, tab[eqid].cj_count, o);
    }
    if (!strncmp(line, "PRJ ", 4) && sscanf(line, "PRJ %255s %d %d %n", id, &state, &mf, &n) >= 1 && prj_find(eqid, id) < 0) {
        p = malloc(sizeof *p);
        PrilavelInitPrjInfo(p, id, mf, 0, 0, 0, 0, 0);
        p->state = state;
        p->rcp_info = rcp_copy(NULL);
        for (tok = n ? strtok(strcpy(rest, line + n), " ") : NULL; tok; tok = strtok(NULL, " ")) {
            memset(&car, 0, sizeof car);
            car.carid = tok;
            if (mf == 14) PrilavelPutPrjMid(p, tok);
            else PrilavelPutPrjCarInfo(p, &car);
        }
        PUSH(tab[eqid].prj, tab[eqid].prj_count, p);
    }
}

void jobs_reset(int eqid)
{
    int i;
    if (eqid < 0 || eqid >= 64) return;
    lock();
    for (i = 0; i < tab[eqid].cj_count; i++) cj_free(tab[eqid].cj[i]);
    for (i = 0; i < tab[eqid].prj_count; i++) { PrilavelFreeTPRJ_INFO(tab[eqid].prj[i]); free(tab[eqid].prj[i]); }
    free(tab[eqid].cj);
    free(tab[eqid].prj);
    memset(&tab[eqid], 0, sizeof tab[eqid]);
    tab[eqid].space = 100;
    unlock();
}

API(int, GemAllocCjInfo, 12, (int eqid, const char *cjid, int *index))
{
    TOBJ_INFO *o;
    int rt = -1;
    if (!eq_get(eqid) || !cjid || !cjid[0]) return -1;
    lock();
    if (cj_find(eqid, cjid) < 0) {
        o = malloc(sizeof *o);
        PrilavelInitCjInfo(o, cjid, NULL, "ControlJob", 0);
        PUSH(tab[eqid].cj, tab[eqid].cj_count, o);
        rt = tab[eqid].cj_count - 1;
        if (index) *index = rt;
    }
    unlock();
    return rt;
}

/* Stores a copy of the control job (a new one, or over the one of that id, keeping its state). */
API(int, GemSetCjInfo, 8, (int eqid, TOBJ_INFO *pinfo))
{
    TOBJ_INFO *o;
    int i;
    if (!eq_get(eqid) || !pinfo || !pinfo->objid || !pinfo->objid[0]) return -1;
    o = malloc(sizeof *o);
    cj_copy(o, pinfo);
    lock();
    if ((i = cj_find(eqid, o->objid)) < 0) PUSH(tab[eqid].cj, tab[eqid].cj_count, o);
    else {
        o->state = tab[eqid].cj[i]->state;
        cj_free(tab[eqid].cj[i]);
        tab[eqid].cj[i] = o;
    }
    unlock();
    return 0;
}

API(int, GemGetCjInfo, 12, (int eqid, const char *cjid, TOBJ_INFO *pinfo))
{
    int i;
    if (!eq_get(eqid)) return -1;
    lock();
    if ((i = cj_find(eqid, cjid)) >= 0) cj_copy(pinfo, tab[eqid].cj[i]);
    unlock();
    return i < 0 ? -1 : 0;
}

API(int, GemDelCjInfo, 8, (int eqid, const char *cjid))
{
    int i;
    if (!eq_get(eqid)) return -1;
    lock();
    if ((i = cj_find(eqid, cjid)) >= 0) {
        cj_free(tab[eqid].cj[i]);
        memmove(&tab[eqid].cj[i], &tab[eqid].cj[i + 1], (--tab[eqid].cj_count - i) * sizeof(void *));
    }
    unlock();
    return i < 0 ? -1 : 0;
}

API(int, GemGetCjCount, 4, (int eqid))
{
    return eq_get(eqid) ? tab[eqid].cj_count : -1;
}

/* A TTEXT_DLIST of the ids (the name of each is its id), freed with PrilavelFreeTTEXT_DLIST. */
static int id_list(int eqid, void **list, int cj)
{
    TTEXT_DLIST *l;
    int i;
    if (!eq_get(eqid) || !list) return -1;
    l = calloc(1, sizeof *l);
    lock();
    for (i = 0; i < (cj ? tab[eqid].cj_count : tab[eqid].prj_count); i++) {
        PUSH(l->name_list, l->count, copy_str(cj ? tab[eqid].cj[i]->objid : tab[eqid].prj[i]->prjobid));
        l->id_list = realloc(l->id_list, l->count * sizeof(char *));
        l->id_list[i] = copy_str(l->name_list[i]);
    }
    unlock();
    *list = l;
    return 0;
}

API(int, GemGetCjList, 8, (int eqid, void **list))
{
    return id_list(eqid, list, 1);
}

API(int, GemAllocPrjInfo, 12, (int eqid, const char *prjid, int *index))
{
    TPRJ_INFO *p;
    int rt = -1;
    if (!eq_get(eqid) || !prjid || !prjid[0]) return -1;
    lock();
    if (prj_find(eqid, prjid) < 0) {
        p = malloc(sizeof *p);
        PrilavelInitPrjInfo(p, prjid, 13, 0, 0, 0, 0, 0);
        p->rcp_info = rcp_copy(NULL);
        PUSH(tab[eqid].prj, tab[eqid].prj_count, p);
        rt = tab[eqid].prj_count - 1;
        if (index) *index = rt;
    }
    unlock();
    return rt;
}

API(int, GemSetPrjInfo, 8, (int eqid, TPRJ_INFO *pinfo))
{
    TPRJ_INFO *p;
    int i;
    if (!eq_get(eqid) || !pinfo || !pinfo->prjobid || !pinfo->prjobid[0]) return -1;
    p = malloc(sizeof *p);
    prj_copy(p, pinfo);
    lock();
    if ((i = prj_find(eqid, p->prjobid)) < 0) PUSH(tab[eqid].prj, tab[eqid].prj_count, p);
    else {
        p->state = tab[eqid].prj[i]->state;
        PrilavelFreeTPRJ_INFO(tab[eqid].prj[i]);
        free(tab[eqid].prj[i]);
        tab[eqid].prj[i] = p;
    }
    unlock();
    return 0;
}

API(int, GemGetPrjInfo, 12, (int eqid, const char *prjid, TPRJ_INFO *pinfo))
{
    int i;
    if (!eq_get(eqid)) return -1;
    lock();
    if ((i = prj_find(eqid, prjid)) >= 0) prj_copy(pinfo, tab[eqid].prj[i]);
    unlock();
    return i < 0 ? -1 : 0;
}

API(int, GemGetPrjIdIndex, 12, (int eqid, const char *prjid, int *index))
{
    int i;
    if (!eq_get(eqid)) return -1;
    lock();
    i = prj_find(eqid, prjid);
    unlock();
    if (i >= 0 && index) *index = i;
    return i;
}

API(int, GemDelPrjInfo, 8, (int eqid, const char *prjid))
{
    int i;
    if (!eq_get(eqid)) return -1;
    lock();
    if ((i = prj_find(eqid, prjid)) >= 0) {
        PrilavelFreeTPRJ_INFO(tab[eqid].prj[i]);
        free(tab[eqid].prj[i]);
        memmove(&tab[eqid].prj[i], &tab[eqid].prj[i + 1], (--tab[eqid].prj_count - i) * sizeof(void *));
    }
    unlock();
    return i < 0 ? -1 : 0;
}

API(int, GemGetPrjCount, 4, (int eqid))
{
    return eq_get(eqid) ? tab[eqid].prj_count : -1;
}

API(int, GemGetPrjList, 8, (int eqid, void **list))
{
    return id_list(eqid, list, 0);
}

/* ---------------------------------------------------------------- S16 messages sent */

/* Appends the quoted ids to a log line. */
static void log_ids(char *buf, int size, char **ids, int n)
{
    int i, k;
    for (i = 0; i < n && (k = strlen(buf)) < size - 40; i++) snprintf(buf + k, size - k, " \"%s\"", ids[i] ? ids[i] : "");
}

/* The other end's answer for a list of process job ids: the ids it holds are listed (all of
   them when all is set), each unknown one gets an error, and ACKA is true when all are held. */
static void answer_prj_ids(int eqid, char **ids, int n, int all, TPRJ_ERR_INFO *e)
{
    char text[300];
    int i;
    PrilavelInitTPRJ_ERR_INFO(e, n, 1, 0);
    if (n == 0) PrilavelPutTPRJ_ERR_INFO(e, 13, "no PRJOBID given");
    for (i = 0; i < n; i++) {
        if (all || prj_held(eqid, ids[i])) PrilavelPutTPRJ_ERR_PRJID(e, ids[i]);
        if (!prj_held(eqid, ids[i])) {
            snprintf(text, sizeof text, "unknown PRJOBID %s", ids[i] ? ids[i] : "");
            PrilavelPutTPRJ_ERR_INFO(e, 3, text);
        }
    }
    e->acka = e->err_count == 0;
}

typedef int (*CB_REPLY)(int eqid, int end_status, void *reply, void *upara);

static int replied(int eqid, void *reply, CB_REPLY callback, void *upara)
{
    if (callback) callback(eqid, 0, reply, upara);
    return 0;
}

API(int, GemSendS16F5, 20, (int eqid, TPRJ_CMD_INFO *info, TPRJ_CMD_ERR_INFO *erinfo, CB_REPLY callback, void *upara))
{
    char text[300];
    if (!eq_get(eqid) || !info || !erinfo) return -1;
    comm_log(eqid, "send S16F5 PRJOBID \"%s\" PRCMDNAME \"%s\" %d params", info->prjobid ? info->prjobid : "",
             info->cmd ? info->cmd : "", info->cp_count);
    PrilavelInitTPRJ_CMD_ERR_INFO(erinfo, info->prjobid, prj_held(eqid, info->prjobid), 0);
    if (!erinfo->acka) {
        snprintf(text, sizeof text, "unknown PRJOBID %s", info->prjobid ? info->prjobid : "");
        PrilavelPutTPRJ_CMD_ERR_INFO(erinfo, 3, text);
    }
    return replied(eqid, erinfo, callback, upara);
}

static void log_prj(char *buf, int size, const TPRJ_INFO *p)
{
    int i, k = strlen(buf);
    snprintf(buf + k, size - k, " PRJOBID \"%s\" MF %d", p->prjobid ? p->prjobid : "", p->mf);
    if (p->mf == 14) log_ids(buf, size, p->mid_list, p->mid_count);
    for (i = 0; p->mf != 14 && i < p->car_count; i++) log_ids(buf, size, &p->car_list[i]->carid, 1);
}

API(int, GemSendS16F11, 20, (int eqid, TPRJ_INFO *info, TPRJ_ERR_INFO *erinfo, CB_REPLY callback, void *upara))
{
    char line[1024] = "send S16F11";
    if (!eq_get(eqid) || !info || !erinfo) return -1;
    log_prj(line, sizeof line, info);
    comm_log(eqid, "%s", line);
    answer_prj_ids(eqid, &info->prjobid, 1, 1, erinfo);
    return replied(eqid, erinfo, callback, upara);
}

API(int, GemSendS16F15, 20, (int eqid, TPRJ_LIST *list, TPRJ_ERR_INFO *erinfo, CB_REPLY callback, void *upara))
{
    char line[1024], **ids;
    int i;
    if (!eq_get(eqid) || !list || !erinfo) return -1;
    snprintf(line, sizeof line, "send S16F15 %d jobs", list->prj_count);
    ids = malloc((list->prj_count + 1) * sizeof(char *));
    for (i = 0; i < list->prj_count; i++) {
        log_prj(line, sizeof line, list->prj_list[i]);
        ids[i] = list->prj_list[i]->prjobid;
    }
    comm_log(eqid, "%s", line);
    answer_prj_ids(eqid, ids, list->prj_count, 0, erinfo);
    free(ids);
    return replied(eqid, erinfo, callback, upara);
}

API(int, GemSendS16F17, 20, (int eqid, TPRJ_DEQ_INFO *info, TPRJ_ERR_INFO *erinfo, CB_REPLY callback, void *upara))
{
    char line[1024];
    if (!eq_get(eqid) || !info || !erinfo) return -1;
    snprintf(line, sizeof line, "send S16F17 %d PRJOBID", info->prj_count);
    log_ids(line, sizeof line, info->prj_list, info->prj_count);
    comm_log(eqid, "%s", line);
    answer_prj_ids(eqid, info->prj_list, info->prj_count, 0, erinfo);
    return replied(eqid, erinfo, callback, upara);
}

/* The answer S16F20 lists every process job held, with its state. */
API(int, GemSendS16F19, 16, (int eqid, TPRJ_STATE_LIST *list, CB_REPLY callback, void *upara))
{
    int i;
    if (!eq_get(eqid) || !list) return -1;
    comm_log(eqid, "send S16F19");
    PrilavelInitCjPRJobStatusList(list, 0);
    lock();
    for (i = 0; i < tab[eqid].prj_count; i++) PrilavelPutCjPRJobStatus(list, tab[eqid].prj[i]->prjobid, tab[eqid].prj[i]->state);
    unlock();
    return replied(eqid, list, callback, upara);
}

/* The answer S16F22 gives the room left for process jobs. */
API(int, GemSendS16F21, 16, (int eqid, int *prjobspace, CB_REPLY callback, void *upara))
{
    if (!eq_get(eqid) || !prjobspace) return -1;
    comm_log(eqid, "send S16F21");
    *prjobspace = tab[eqid].space > tab[eqid].prj_count ? tab[eqid].space - tab[eqid].prj_count : 0;
    return replied(eqid, prjobspace, callback, upara);
}

API(int, GemSendS16F27, 20, (int eqid, TCJ_CMD_INFO *info, TCJ_CMD_ERR_INFO *erinfo, CB_REPLY callback, void *upara))
{
    char text[300];
    int i;
    if (!eq_get(eqid) || !info || !erinfo) return -1;
    comm_log(eqid, "send S16F27 CTLJOBID \"%s\" CTLJOBCMD %d%s%s%s", info->ctljobid ? info->ctljobid : "", info->cmd,
             info->cp_info ? " CPNAME \"" : "", info->cp_info ? info->cp_info->cpname : "", info->cp_info ? "\"" : "");
    lock();
    i = cj_find(eqid, info->ctljobid);
    unlock();
    snprintf(text, sizeof text, "unknown CTLJOBID %s", info->ctljobid ? info->ctljobid : "");
    PrilavelInitTCJ_CMD_ERR_INFO(erinfo, i >= 0, i < 0, 3, text);
    return replied(eqid, erinfo, callback, upara);
}

/* ---------------------------------------------------------------- S16 bodies */

API(int, PrilavelDecodeS16F5, 8, (DSHMSG *smsg, TPRJ_CMD_INFO *info))
{
    SR r;
    TCMD_PARA *p;
    int n, i;
    memset(info, 0, sizeof *info);
    sr_init(&r, smsg);
    if (sr_list(&r) != 4) return -1;
    sr_uint(&r);
    info->prjobid = sr_str(&r);
    info->cmd = sr_str(&r);
    n = sr_list(&r);
    for (i = 0; i < n; i++) {
        p = calloc(1, sizeof *p);
        PUSH(info->cp_list, info->cp_count, p);
        if (sr_list(&r) != 2 || !(p->cpname = sr_str(&r)) || sr_item(&r, &p->cpval_fmt, &p->cpval_size, &p->cpval) < 0) n = -1;
    }
    if (n < 0 || !info->prjobid || !info->cmd) { PrilavelFreeTPRJ_CMD_INFO(info); return -1; }
    return 0;
}

/* One process job as S16F11 (with DATAID first) and S16F15 lay it out: PRJOBID, MF, the
   carriers (CARRIERID and SLOTIDs) or material ids, the recipe (PRRECIPEMETHOD, RCPSPEC,
   RCPPARNM/RCPPARVAL), PRPROCESSSTART and the PRPAUSEEVENT CEIDs. */
static int read_prj(SR *r, TPRJ_INFO *p, int dataid)
{
    TCAR_INFO *c;
    TSLOT_INFO *s;
    TRCP_PARA *a;
    int n, i, j, k;
    memset(p, 0, sizeof *p);
    if (sr_list(r) != 6 + dataid) return -1;
    if (dataid) sr_uint(r);
    p->prjobid = sr_str(r);
    p->mf = sr_uint(r);
    if ((n = sr_list(r)) < 0) return -1;
    for (i = 0; i < n; i++) {
        if (p->mf == 14) { PUSH(p->mid_list, p->mid_count, sr_str(r)); continue; }
        c = calloc(1, sizeof *c);
        PUSH(p->car_list, p->car_count, c);
        if (sr_list(r) != 2 || !(c->carid = sr_str(r)) || (k = sr_list(r)) < 0) return -1;
        for (j = 0; j < k; j++) {
            s = calloc(1, sizeof *s);
            s->slotid = sr_uint(r);
            PUSH(c->slot_list, c->slot_count, s);
        }
    }
    p->rcp_info = calloc(1, sizeof(TRCP_INFO));
    if (sr_list(r) != 3) return -1;
    p->prrecipemethod = sr_uint(r);
    p->rcp_info->rcpspec = sr_str(r);
    if ((n = sr_list(r)) < 0) return -1;
    for (i = 0; i < n; i++) {
        a = calloc(1, sizeof *a);
        PUSH(p->rcp_info->para_list, p->rcp_info->para_count, a);
        if (sr_list(r) != 2 || !(a->rcpparnm = sr_str(r)) || sr_item(r, &a->par_fmt, &a->par_size, &a->rcpparval) < 0) return -1;
    }
    p->prprocessstart = sr_uint(r);
    if ((n = sr_list(r)) < 0) return -1;
    for (i = 0; i < n; i++) PUSH(p->pause_ceid_list, p->ceid_count, sr_uint(r));
    return p->prjobid && p->rcp_info->rcpspec ? 0 : -1;
}

API(int, PrilavelDecodeS16F11, 8, (DSHMSG *smsg, TPRJ_INFO *info))
{
    SR r;
    sr_init(&r, smsg);
    if (read_prj(&r, info, 1) == 0) return 0;
    PrilavelFreeTPRJ_INFO(info);
    return -1;
}

API(int, PrilavelDecodeS16F15, 8, (DSHMSG *smsg, TPRJ_LIST *tlist))
{
    SR r;
    TPRJ_INFO *p;
    int n, i, rt = 0;
    memset(tlist, 0, sizeof *tlist);
    sr_init(&r, smsg);
    if (sr_list(&r) != 2) return -1;
    sr_uint(&r);
    n = sr_list(&r);
    for (i = 0; i < n && rt == 0; i++) {
        p = malloc(sizeof *p);
        PUSH(tlist->prj_list, tlist->prj_count, p);
        rt = read_prj(&r, p, 0);
    }
    if (n >= 0 && rt == 0) return 0;
    PrilavelFreeTPRJ_LIST(tlist);
    return -1;
}

API(int, PrilavelDecodeS16F17, 8, (DSHMSG *smsg, TPRJ_DEQ_INFO *info))
{
    SR r;
    char *id;
    int n, i;
    memset(info, 0, sizeof *info);
    sr_init(&r, smsg);
    n = sr_list(&r);
    for (i = 0; i < n; i++) {
        if (!(id = sr_str(&r))) { PrilavelFreeTPRJ_DEQ_INFO(info); return -1; }
        PUSH(info->prj_list, info->prj_count, id);
    }
    return n < 0 ? -1 : 0;
}

API(int, PrilavelDecodeS16F27, 8, (DSHMSG *smsg, TCJ_CMD_INFO *info))
{
    SR r;
    TCMD_PARA *p;
    int n;
    memset(info, 0, sizeof *info);
    sr_init(&r, smsg);
    if (sr_list(&r) != 3 || !(info->ctljobid = sr_str(&r))) { PrilavelFreeTCJ_CMD_INFO(info); return -1; }
    info->cmd = sr_uint(&r);
    if ((n = sr_list(&r)) == 2) {
        p = info->cp_info = calloc(1, sizeof *p);
        if (!(p->cpname = sr_str(&r)) || sr_item(&r, &p->cpval_fmt, &p->cpval_size, &p->cpval) < 0) n = -1;
    }
    if (n != 0 && n != 2) { PrilavelFreeTCJ_CMD_INFO(info); return -1; }
    return 0;
}

/* <L,2 <BOOLEAN ACKA> <L,n <L,2 <U2 ERRCODE> <A ERRTEXT>>>> */
static int write_ack(SW *w, int acka, TERR_INFO **errs, int n)
{
    unsigned char a = acka != 0;
    unsigned short code;
    int i, rc = sw_list(w, 2);
    rc |= sw_item(w, F_BOOL, &a, 1);
    rc |= sw_list(w, n);
    for (i = 0; i < n; i++) {
        code = (unsigned short)errs[i]->errcode;
        rc |= sw_list(w, 2);
        rc |= sw_item(w, F_U2, &code, 1);
        rc |= sw_str(w, errs[i]->errtext);
    }
    return rc;
}

static int made(SW *w, int rc, DSHMSG *smsg, int function)
{
    if (rc < 0) return -1;
    sw_msg(w, smsg, 16, function, 0);
    return w->len;
}

/* S16F6: <L,2 <A PRJOBID> ack> */
API(int, PrilavelMakeS16F5ResponseExt, 16, (TPRJ_CMD_ERR_INFO *erinfo, DSHMSG *smsg, unsigned char *buff, int buff_size))
{
    SW w;
    int rc;
    sw_init(&w, buff, buff_size);
    rc = sw_list(&w, 2);
    rc |= sw_str(&w, erinfo->prjobid);
    rc |= write_ack(&w, erinfo->acka, erinfo->err_list, erinfo->err_count);
    return made(&w, rc, smsg, 6);
}

API(int, PrilavelMakeS16F5Response, 20, (TPRJ_CMD_INFO *info, TPRJ_CMD_ERR_INFO *erinfo, DSHMSG *smsg, unsigned char *buff, int buff_size))
{
    return PrilavelMakeS16F5ResponseExt(erinfo, smsg, buff, buff_size);
}

/* S16F12: <L,2 <A PRJOBID> ack>; S16F16 and S16F18: <L,2 <L,m <A PRJOBID>> ack> */
static int make_prj_ack(TPRJ_ERR_INFO *e, DSHMSG *smsg, unsigned char *buff, int buff_size, int function)
{
    SW w;
    int i, rc;
    sw_init(&w, buff, buff_size);
    rc = sw_list(&w, 2);
    if (function == 12) rc |= sw_str(&w, e->prj_count > 0 ? e->prj_list[0] : "");
    else rc |= sw_list(&w, e->prj_count);
    for (i = 0; function != 12 && i < e->prj_count; i++) rc |= sw_str(&w, e->prj_list[i]);
    rc |= write_ack(&w, e->acka, e->err_list, e->err_count);
    return made(&w, rc, smsg, function);
}
API(int, PrilavelMakeS16F11ResponseExt, 16, (TPRJ_ERR_INFO *erinfo, DSHMSG *smsg, unsigned char *buff, int buff_size))
{
    return make_prj_ack(erinfo, smsg, buff, buff_size, 12);
}

API(int, PrilavelMakeS16F11Response, 20, (TPRJ_INFO *pinfo, TPRJ_ERR_INFO *erinfo, DSHMSG *smsg, unsigned char *buff, int buff_size))
{
    return make_prj_ack(erinfo, smsg, buff, buff_size, 12);
}

API(int, PrilavelMakeS16F15ResponseExt, 16, (TPRJ_ERR_INFO *erinfo, DSHMSG *smsg, unsigned char *buff, int buff_size))
{
    return make_prj_ack(erinfo, smsg, buff, buff_size, 16);
}

API(int, PrilavelMakeS16F15Response, 20, (TPRJ_LIST *pinfo, TPRJ_ERR_INFO *erinfo, DSHMSG *smsg, unsigned char *buff, int buff_size))
{
    return make_prj_ack(erinfo, smsg, buff, buff_size, 16);
}

/* TPRJ_DEQ_ERR_INFO and TPRJ_ERR_INFO have the same layout. */
API(int, PrilavelMakeS16F17ResponseExt, 16, (TPRJ_DEQ_ERR_INFO *erinfo, DSHMSG *smsg, unsigned char *buff, int buff_size))
{
    return make_prj_ack((TPRJ_ERR_INFO *)erinfo, smsg, buff, buff_size, 18);
}

API(int, PrilavelMakeS16F17ResponseExt2, 16, (TPRJ_ERR_INFO *erinfo, DSHMSG *smsg, unsigned char *buff, int buff_size))
{
    return make_prj_ack(erinfo, smsg, buff, buff_size, 18);
}

API(int, PrilavelMakeS16F17Response, 20, (TPRJ_DEQ_INFO *info, TPRJ_DEQ_ERR_INFO *erinfo, DSHMSG *smsg, unsigned char *buff, int buff_size))
{
    return make_prj_ack((TPRJ_ERR_INFO *)erinfo, smsg, buff, buff_size, 18);
}

/* S16F28: <L,2 <BOOLEAN ACKA> <L,2 <U2 ERRCODE> <A ERRTEXT>> or <L,0>> */
API(int, PrilavelMakeS16F27ResponseExt, 16, (TCJ_CMD_ERR_INFO *erinfo, DSHMSG *smsg, unsigned char *buff, int buff_size))
{
    SW w;
    unsigned char acka = erinfo->acka != 0;
    unsigned short code = erinfo->err_info ? (unsigned short)erinfo->err_info->errcode : 0;
    int rc;
    sw_init(&w, buff, buff_size);
    rc = sw_list(&w, 2);
    rc |= sw_item(&w, F_BOOL, &acka, 1);
    rc |= sw_list(&w, erinfo->err_info ? 2 : 0);
    if (erinfo->err_info) {
        rc |= sw_item(&w, F_U2, &code, 1);
        rc |= sw_str(&w, erinfo->err_info->errtext);
    }
    return made(&w, rc, smsg, 28);
}

API(int, PrilavelMakeS16F27Response, 20, (TCJ_CMD_INFO *info, TCJ_CMD_ERR_INFO *erinfo, DSHMSG *smsg, unsigned char *buff, int buff_size))
{
    return PrilavelMakeS16F27ResponseExt(erinfo, smsg, buff, buff_size);
}
