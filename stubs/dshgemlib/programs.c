/* Stand-in for the native GEM library dshgemlib.dll: remote commands, process programs and recipes. */
#include <stddef.h>
#include "dshgemlib.h"

/* Config lines of this module (one equipment config file):
     PP <ppid> <body...>           process program with an ASCII body (the rest of the line)
     FPP <ppid> <mdln> <softrev>   formatted process program
     CCODE <ccode> [<ppara>...]    one ASCII process command of the FPP defined last
     RCP <rcpid> <body...>         recipe, state 0, version 1
     RCPPARA <name> <value>        one ASCII parameter of the RCP defined last
     RCMD <rcmd> [<cpname>...]     remote command the other end performs, with the parameter names it takes
   The other end answers from these tables: it holds SPACE bytes for process program and recipe
   bodies, stores what S7F3/S7F23 send, deletes for S7F17 and renames for S15F5. RCPSECCODE of
   S15F17: bit 0 the generic section, bit 1 the body, bit 2 the parameter section. */

#define MAX_EQ 64
#define SPACE 65536

typedef struct { int n; void **p; } VEC;       /* entries start with their id (char *) */
typedef struct { TRCP_INFO i; int rev; } RCP;
typedef struct { char *rcmd; int n; char **names; } RCMD;
typedef int (*CB_INT)(int eqid, int end_status, int *v, void *upara);
typedef int (*CB_PTR)(int eqid, int end_status, void *info, void *upara);

enum { T_PP, T_FPP, T_RCP, T_RCMD };
static VEC tab[MAX_EQ][4];

/* ---------------------------------------------------------------- small helpers */

/* A copy of size elements of the format with a closing 0 byte; NULL for a list. */
static void *val_dup(int fmt, int size, const void *v)
{
    int n = fmt_size(fmt) * (size > 0 ? size : 0);
    char *p;
    if (fmt == F_L) return NULL;
    p = calloc(1, n + 1);
    if (v && n) memcpy(p, v, n);
    return p;
}

/* First free slot of a list of n pointers, -1 when all are taken. */
static int slot(void **list, int n)
{
    int i;
    for (i = 0; list && i < n; i++) if (!list[i]) return i;
    return -1;
}

static void *grow(void *a, int old, int n, size_t es)
{
    a = realloc(a, n * es);
    memset((char *)a + old * es, 0, (n - old) * es);
    return a;
}

static int vec_find(VEC *v, const char *id)
{
    int i;
    for (i = 0; id && i < v->n; i++) if (!strcmp(*(char **)v->p[i], id)) return i;
    return -1;
}

static void vec_add(VEC *v, void *x)
{
    v->p = grow(v->p, v->n, v->n + 1, sizeof(void *));
    v->p[v->n++] = x;
}

static VEC *table(int eqid, int which)
{
    return eq_get(eqid) && eqid < MAX_EQ ? &tab[eqid][which] : NULL;
}

/* Parameters (TRCP_PARA, TRCMD_PARA: same layout). A list value holds size pointers to parameters. */
static TRCP_PARA *para_new(const char *name, int fmt, int size, const void *val)
{
    TRCP_PARA *p = calloc(1, sizeof *p);
    p->rcpparnm = copy_str(name);
    p->par_fmt = fmt;
    p->par_size = fmt == F_L ? 0 : size;
    p->rcpparval = val_dup(fmt, size, val);
    return p;
}

static void para_free(TRCP_PARA *p)
{
    int i;
    if (!p) return;
    if (p->par_fmt == F_L && p->rcpparval)
        for (i = 0; i < p->par_size; i++) para_free(((TRCP_PARA **)p->rcpparval)[i]);
    free(p->rcpparnm);
    free(p->rcpparval);
    free(p);
}

static TRCP_PARA *para_dup(const TRCP_PARA *s)
{
    TRCP_PARA *p = para_new(s->rcpparnm, s->par_fmt, s->par_size, s->rcpparval);
    int i;
    if (s->par_fmt == F_L && s->rcpparval) {
        p->par_size = s->par_size;
        p->rcpparval = calloc(s->par_size + 1, sizeof(void *));
        for (i = 0; i < s->par_size; i++) ((TRCP_PARA **)p->rcpparval)[i] = para_dup(((TRCP_PARA **)s->rcpparval)[i]);
    }
    return p;
}

static void paras_free(int n, TRCP_PARA **list)
{
    int i;
    for (i = 0; list && i < n; i++) para_free(list[i]);
    free(list);
}

static int para_append(TRCP_PARA *list, const char *name, int fmt, int size, const void *val)
{
    if (!list || list->par_fmt != F_L) return -1;
    list->rcpparval = grow(list->rcpparval, list->par_size, list->par_size + 1, sizeof(void *));
    ((TRCP_PARA **)list->rcpparval)[list->par_size] = para_new(name, fmt, size, val);
    return list->par_size++;
}

static void errs_free(int n, TERR_INFO **list)
{
    int i;
    for (i = 0; list && i < n; i++) if (list[i]) { free(list[i]->errtext); free(list[i]); }
    free(list);
}

static void err_add(int *n, TERR_INFO ***list, int code, const char *text)
{
    TERR_INFO *e = calloc(1, sizeof *e);
    e->errcode = code;
    e->errtext = copy_str(text);
    *list = grow(*list, *n, *n + 1, sizeof(void *));
    (*list)[(*n)++] = e;
}

static int err_put(int n, TERR_INFO **list, int code, const char *text)
{
    int i = slot((void **)list, n);
    if (i < 0) return -1;
    list[i] = calloc(1, sizeof(TERR_INFO));
    list[i]->errcode = code;
    list[i]->errtext = copy_str(text ? text : "");
    return i;
}

static void strs_free(int n, char **list)
{
    int i;
    for (i = 0; list && i < n; i++) free(list[i]);
    free(list);
}

/* A parameter value for the log: "text" for ASCII, the first number otherwise, [n] for a list. */
static const char *vstr(char *out, int size, int fmt, int n, const void *v)
{
    if (fmt == F_L) snprintf(out, size, "[%d]", n);
    else if (!v || n <= 0) snprintf(out, size, "\"\"");
    else if (fmt == F_A || fmt == F_J) snprintf(out, size, "\"%.*s\"", n, (const char *)v);
    else if (fmt == F_F4) snprintf(out, size, "%g", *(const float *)v);
    else if (fmt == F_F8) snprintf(out, size, "%g", *(const double *)v);
    else snprintf(out, size, "%lld", value_int(fmt, v));
    return out;
}

/* ---------------------------------------------------------------- the structs */

static void pp_clear(TPP_INFO *i)
{
    free(i->ppid);
    free(i->name);
    free(i->ppbody);
    memset(i, 0, sizeof *i);
}

static void pp_copy(TPP_INFO *d, const TPP_INFO *s)
{
    *d = *s;
    d->ppid = val_dup(s->ppid_fmt ? s->ppid_fmt : F_A, s->ppid_fmt ? s->ppid_size : (int)strlen(s->ppid ? s->ppid : ""), s->ppid);
    d->name = copy_str(s->name ? s->name : d->ppid);
    d->ppbody = val_dup(s->ppbody_fmt, s->ppbody_size, s->ppbody);
    if (!d->ppbody) d->ppbody = calloc(1, 1);
}

static int pp_bytes(const TPP_INFO *i) { return fmt_size(i->ppbody_fmt) * i->ppbody_size; }

static void fpp_clear(TFPP_INFO *i)
{
    int k;
    TFPP_CCODE *c;
    for (k = 0; i->ccode_list && k < i->ccode_count; k++) {
        if (!(c = i->ccode_list[k])) continue;
        free(c->ccode);
        strs_free(c->ppara_count, (char **)c->ppara);
        free(c->ppara_fmt);
        free(c->ppara_size);
        free(c);
    }
    free(i->ccode_list);
    free(i->ppid);
    free(i->mdln);
    free(i->softrev);
    memset(i, 0, sizeof *i);
}

static TFPP_CCODE *ccode_new(int fmt, int size, const void *code, int ppara_count)
{
    TFPP_CCODE *c = calloc(1, sizeof *c);
    c->ccode_fmt = fmt;
    c->ccode_size = size;
    c->ccode = val_dup(fmt, size, code);
    c->ppara_count = ppara_count > 0 ? ppara_count : 0;
    c->ppara_fmt = calloc(c->ppara_count + 1, sizeof(int));
    c->ppara_size = calloc(c->ppara_count + 1, sizeof(int));
    c->ppara = calloc(c->ppara_count + 1, sizeof(void *));
    return c;
}

static int ppara_put(TFPP_CCODE *c, int fmt, int size, const void *val)
{
    int j = c ? slot(c->ppara, c->ppara_count) : -1;
    if (j < 0) return -1;
    c->ppara_fmt[j] = fmt;
    c->ppara_size[j] = size;
    c->ppara[j] = val_dup(fmt, size, val);
    if (!c->ppara[j]) c->ppara[j] = calloc(1, 1);
    return j;
}

static void fpp_copy(TFPP_INFO *d, const TFPP_INFO *s)
{
    int k, j;
    TFPP_CCODE *c;
    memset(d, 0, sizeof *d);
    d->ppid = copy_str(s->ppid);
    d->mdln = copy_str(s->mdln);
    d->softrev = copy_str(s->softrev);
    d->ccode_count = s->ccode_count;
    d->ccode_list = calloc(s->ccode_count + 1, sizeof(void *));
    for (k = 0; s->ccode_list && k < s->ccode_count; k++) {
        if (!(c = s->ccode_list[k])) continue;
        d->ccode_list[k] = ccode_new(c->ccode_fmt, c->ccode_size, c->ccode, c->ppara_count);
        for (j = 0; j < c->ppara_count; j++)
            if (c->ppara[j]) ppara_put(d->ccode_list[k], c->ppara_fmt[j], c->ppara_size[j], c->ppara[j]);
    }
}

static void rcp_clear(TRCP_INFO *i)
{
    free(i->rcpspec);
    free(i->name);
    free(i->rcpbody);
    paras_free(i->para_count, i->para_list);
    memset(i, 0, sizeof *i);
}

static void rcp_copy(TRCP_INFO *d, const TRCP_INFO *s)
{
    int k;
    *d = *s;
    d->rcpspec = copy_str(s->rcpspec);
    d->name = copy_str(s->name ? s->name : s->rcpspec);
    d->rcpbody = copy_str(s->rcpbody ? s->rcpbody : "");
    d->para_list = calloc(s->para_count + 1, sizeof(void *));
    for (k = 0; s->para_list && k < s->para_count; k++)
        if (s->para_list[k]) d->para_list[k] = para_dup(s->para_list[k]);
}

static void secnm_free(TRCP_SECNM *s)
{
    if (!s) return;
    free(s->rcpsecnm);
    paras_free(s->attr_count, s->attr_list);
    free(s);
}

static TRCP_SECNM *secnm_new(const char *name, int attr_count)
{
    TRCP_SECNM *s = calloc(1, sizeof *s);
    s->rcpsecnm = copy_str(name ? name : "");
    s->attr_count = attr_count > 0 ? attr_count : 0;
    s->attr_list = calloc(s->attr_count + 1, sizeof(void *));
    return s;
}

static int secnm_put(TRCP_SECNM *s, const char *attrid, int fmt, int size, const void *val)
{
    int j = s ? slot((void **)s->attr_list, s->attr_count) : -1;
    if (j >= 0) s->attr_list[j] = para_new(attrid, fmt, size, val);
    return j;
}

static void s15f18_clear(TRCP_S15F18_INFO *i)
{
    int k;
    free(i->rcpbody);
    secnm_free(i->m_secnm);
    for (k = 0; i->secnm_list && k < i->s_count; k++) secnm_free(i->secnm_list[k]);
    free(i->secnm_list);
    errs_free(i->err_count, i->err_list);
    memset(i, 0, sizeof *i);
}

static void rcmd_free(RCMD *c)
{
    free(c->rcmd);
    strs_free(c->n, c->names);
    free(c);
}

static void entry_free(int which, void *e)
{
    if (which == T_PP) pp_clear(e);
    else if (which == T_FPP) fpp_clear(e);
    else if (which == T_RCP) rcp_clear(e);
    else { rcmd_free(e); return; }
    free(e);
}

/* Puts e under its id: a new entry, or in place of the one it replaces. */
static void vec_put(VEC *v, int which, void *e)
{
    int i = vec_find(v, *(char **)e);
    if (i < 0) vec_add(v, e);
    else { entry_free(which, v->p[i]); v->p[i] = e; }
}

static void vec_drop(VEC *v, int which, int i)
{
    entry_free(which, v->p[i]);
    memmove(v->p + i, v->p + i + 1, (--v->n - i) * sizeof(void *));
}

static void ercmd_para_free(TERCMD_PARA *p)
{
    int k;
    if (!p) return;
    for (k = 0; k < p->cpx_count; k++) {
        if (p->cpval) free(p->cpval[k]);
        if (p->cpx_list) ercmd_para_free(p->cpx_list[k]);
    }
    free(p->cpval_fmt);
    free(p->cpval_size);
    free(p->cpval);
    free(p->cpx_list);
    free(p->cpname);
    free(p);
}

/* ---------------------------------------------------------------- config and reset */

static void *last(VEC *v) { return v->n ? v->p[v->n - 1] : NULL; }

/* Reads the next word of *p into w (255 bytes at most); 0 at the end of the line. */
static int word(const char **p, char *w)
{
    int k = 0;
    if (sscanf(*p, "%255s %n", w, &k) != 1) return 0;
    *p += k;
    return 1;
}

void programs_config(int eqid, const char *line)
{
    char key[256], a[256], b[256], c[256];
    const char *rest = line, *p;
    TPP_INFO *pp;
    TFPP_INFO *f;
    TFPP_CCODE *cc;
    RCP *r;
    RCMD *cmd;
    int count = 0;
    if (eqid < 0 || eqid >= MAX_EQ || !word(&rest, key) || !word(&rest, a)) return;
    if (!strcmp(key, "PP")) {
        pp = calloc(1, sizeof *pp);
        pp->ppid = copy_str(a);
        pp->name = copy_str(a);
        pp->ppid_fmt = pp->ppbody_fmt = F_A;
        pp->ppid_size = strlen(a);
        pp->ppbody = copy_str(rest);
        pp->ppbody_size = strlen(rest);
        vec_add(&tab[eqid][T_PP], pp);
    }
    else if (!strcmp(key, "FPP") && word(&rest, b) && word(&rest, c)) {
        f = calloc(1, sizeof *f);
        f->ppid = copy_str(a);
        f->mdln = copy_str(b);
        f->softrev = copy_str(c);
        vec_add(&tab[eqid][T_FPP], f);
    }
    else if (!strcmp(key, "CCODE") && (f = last(&tab[eqid][T_FPP]))) {
        for (p = rest; word(&p, b); ) count++;
        cc = ccode_new(F_A, strlen(a), a, count);
        while (word(&rest, b)) ppara_put(cc, F_A, strlen(b), b);
        f->ccode_list = grow(f->ccode_list, f->ccode_count, f->ccode_count + 1, sizeof(void *));
        f->ccode_list[f->ccode_count++] = cc;
    }
    else if (!strcmp(key, "RCP")) {
        r = calloc(1, sizeof *r);
        r->i.rcpspec = copy_str(a);
        r->i.name = copy_str(a);
        r->i.rcpbody = copy_str(rest);
        r->rev = 1;
        vec_add(&tab[eqid][T_RCP], r);
    }
    else if (!strcmp(key, "RCPPARA") && word(&rest, b) && (r = last(&tab[eqid][T_RCP]))) {
        r->i.para_list = grow(r->i.para_list, r->i.para_count, r->i.para_count + 1, sizeof(void *));
        r->i.para_list[r->i.para_count++] = para_new(a, F_A, strlen(b), b);
    }
    else if (!strcmp(key, "RCMD")) {
        cmd = calloc(1, sizeof *cmd);
        cmd->rcmd = copy_str(a);
        while (word(&rest, b)) {
            cmd->names = grow(cmd->names, cmd->n, cmd->n + 1, sizeof(char *));
            cmd->names[cmd->n++] = copy_str(b);
        }
        vec_add(&tab[eqid][T_RCMD], cmd);
    }
}

void programs_reset(int eqid)
{
    int t;
    if (eqid < 0 || eqid >= MAX_EQ) return;
    lock();
    for (t = T_PP; t <= T_RCMD; t++) {
        while (tab[eqid][t].n) vec_drop(&tab[eqid][t], t, tab[eqid][t].n - 1);
        free(tab[eqid][t].p);
        tab[eqid][t].p = NULL;
    }
    unlock();
}

/* Bytes left of SPACE after the process program and recipe bodies held. */
static int space_left(int eqid)
{
    int i, used = 0;
    for (i = 0; i < tab[eqid][T_PP].n; i++) used += pp_bytes(tab[eqid][T_PP].p[i]);
    for (i = 0; i < tab[eqid][T_RCP].n; i++) used += strlen(((RCP *)tab[eqid][T_RCP].p[i])->i.rcpbody);
    return SPACE - used;
}

/* ---------------------------------------------------------------- process program table */

static void pp_store(VEC *v, const TPP_INFO *info)
{
    TPP_INFO *pp = calloc(1, sizeof *pp);
    pp_copy(pp, info);
    vec_put(v, T_PP, pp);
}

API(int, GemAllocPpInfo, 12, (int eqid, const char *ppid, int *index))
{
    VEC *v = table(eqid, T_PP);
    TPP_INFO pp = { 0 };
    int i;
    if (!v || !ppid || !ppid[0]) return -1;
    lock();
    if ((i = vec_find(v, ppid)) < 0) {
        pp.ppid = (char *)ppid;
        pp.ppid_fmt = pp.ppbody_fmt = F_A;
        pp.ppid_size = strlen(ppid);
        pp_store(v, &pp);
        i = v->n - 1;
    }
    unlock();
    if (index) *index = i;
    return 0;
}

API(int, GemSetPpInfo, 8, (int eqid, TPP_INFO *info))
{
    VEC *v = table(eqid, T_PP);
    if (!v || !info || !info->ppid || !info->ppid[0]) return -1;
    lock();
    pp_store(v, info);
    unlock();
    return 0;
}

API(int, GemGetPpInfo, 12, (int eqid, const char *ppid, TPP_INFO *info))
{
    VEC *v = table(eqid, T_PP);
    int i;
    if (!v || !info) return -1;
    lock();
    if ((i = vec_find(v, ppid)) >= 0) pp_copy(info, v->p[i]);
    unlock();
    return i < 0 ? -1 : 0;
}

API(int, GemDelPpInfo, 8, (int eqid, const char *ppid))
{
    VEC *v = table(eqid, T_PP);
    int i;
    if (!v) return -1;
    lock();
    if ((i = vec_find(v, ppid)) >= 0) vec_drop(v, T_PP, i);
    unlock();
    return i < 0 ? -1 : 0;
}

API(int, GemGetPpCount, 4, (int eqid))
{
    VEC *v = table(eqid, T_PP);
    return v ? v->n : -1;
}

/* A malloc'd TTEXT_DLIST of the ids and names held; PrilavelFreeTTEXT_DLIST releases it. */
static int id_list(VEC *v, int name_off, TTEXT_DLIST **list)
{
    TTEXT_DLIST *l;
    int i;
    if (!v || !list) return -1;
    lock();
    l = calloc(1, sizeof *l);
    l->count = v->n;
    l->id_list = calloc(v->n + 1, sizeof(char *));
    l->name_list = calloc(v->n + 1, sizeof(char *));
    for (i = 0; i < v->n; i++) {
        l->id_list[i] = copy_str(*(char **)v->p[i]);
        l->name_list[i] = copy_str(*(char **)((char *)v->p[i] + name_off));
    }
    unlock();
    *list = l;
    return 0;
}

API(int, GemGetPpList, 8, (int eqid, TTEXT_DLIST **list))
{
    return id_list(table(eqid, T_PP), offsetof(TPP_INFO, name), list);
}

API(int, GemGetFppInfo, 12, (int eqid, const char *ppid, TFPP_INFO *info))
{
    VEC *v = table(eqid, T_FPP);
    int i;
    if (!v || !info) return -1;
    lock();
    if ((i = vec_find(v, ppid)) >= 0) fpp_copy(info, v->p[i]);
    unlock();
    return i < 0 ? -1 : 0;
}

/* ---------------------------------------------------------------- recipe table */

static void rcp_store(VEC *v, const TRCP_INFO *info)
{
    int i = vec_find(v, info->rcpspec);
    RCP *r = calloc(1, sizeof *r);
    rcp_copy(&r->i, info);
    r->rev = 1;
    if (i >= 0) r->rev = ((RCP *)v->p[i])->rev + 1;
    vec_put(v, T_RCP, r);
}

API(int, GemAllocRcpInfo, 12, (int eqid, const char *rcpid, int *index))
{
    VEC *v = table(eqid, T_RCP);
    TRCP_INFO r = { 0 };
    int i;
    if (!v || !rcpid || !rcpid[0]) return -1;
    lock();
    if ((i = vec_find(v, rcpid)) < 0) {
        r.rcpspec = (char *)rcpid;
        rcp_store(v, &r);
        i = v->n - 1;
    }
    unlock();
    if (index) *index = i;
    return 0;
}

API(int, GemSetRcpInfo, 8, (int eqid, TRCP_INFO *info))
{
    VEC *v = table(eqid, T_RCP);
    if (!v || !info || !info->rcpspec || !info->rcpspec[0]) return -1;
    lock();
    rcp_store(v, info);
    unlock();
    return 0;
}

API(int, GemGetRcpInfo, 12, (int eqid, const char *rcpid, TRCP_INFO *info))
{
    VEC *v = table(eqid, T_RCP);
    int i;
    if (!v || !info) return -1;
    lock();
    if ((i = vec_find(v, rcpid)) >= 0) rcp_copy(info, v->p[i]);
    unlock();
    return i < 0 ? -1 : 0;
}

API(int, GemDelRcpInfo, 8, (int eqid, const char *rcpid))
{
    VEC *v = table(eqid, T_RCP);
    int i;
    if (!v) return -1;
    lock();
    if ((i = vec_find(v, rcpid)) >= 0) vec_drop(v, T_RCP, i);
    unlock();
    return i < 0 ? -1 : 0;
}

API(int, GemGetRcpCount, 4, (int eqid))
{
    VEC *v = table(eqid, T_RCP);
    return v ? v->n : -1;
}

API(int, GemGetRcpList, 8, (int eqid, TTEXT_DLIST **list))
{
    return id_list(table(eqid, T_RCP), offsetof(TRCP_INFO, name), list);
}

/* -1: old id unknown, -2: new id already held. */
static int rcp_rename(VEC *v, const char *rcpid, const char *new_rcpid)
{
    int i = vec_find(v, rcpid);
    RCP *r;
    if (i < 0) return -1;
    if (!new_rcpid || !new_rcpid[0] || vec_find(v, new_rcpid) >= 0) return -2;
    r = v->p[i];
    if (r->i.name && !strcmp(r->i.name, r->i.rcpspec)) { free(r->i.name); r->i.name = copy_str(new_rcpid); }
    free(r->i.rcpspec);
    r->i.rcpspec = copy_str(new_rcpid);
    return 0;
}

API(int, GemRenameRcpId, 12, (int eqid, const char *rcpid, const char *new_rcpid))
{
    VEC *v = table(eqid, T_RCP);
    int rt;
    if (!v) return -1;
    lock();
    rt = rcp_rename(v, rcpid, new_rcpid);
    unlock();
    return rt;
}

/* ---------------------------------------------------------------- struct helpers */

API(void, PrilavelInitTRCMD_INFO, 12, (TRCMD_INFO *info, const char *rcmd, int cp_count))
{
    memset(info, 0, sizeof *info);
    info->rcmd = copy_str(rcmd ? rcmd : "");
    info->cp_count = cp_count > 0 ? cp_count : 0;
    info->list = calloc(info->cp_count + 1, sizeof(void *));
}

/* A list parameter starts empty; PrilavelAddTRCMD_PARA appends its items. */
API(int, PrilavelAddTRCMD_INFO, 20, (TRCMD_INFO *info, const char *cp_name, int fmt, int asize, const void *cp_val))
{
    int i = slot((void **)info->list, info->cp_count);
    if (i >= 0) info->list[i] = (TRCMD_PARA *)para_new(cp_name ? cp_name : "", fmt, asize, cp_val);
    return i;
}

API(int, PrilavelAddTRCMD_PARA, 20, (TRCMD_INFO *info, int order, int fmt, int asize, const void *cp_val))
{
    if (order < 0 || order >= info->cp_count) return -1;
    return para_append((TRCP_PARA *)info->list[order], NULL, fmt, asize, cp_val);
}

API(void, PrilavelFreeTRCMD_INFO, 4, (TRCMD_INFO *info))
{
    free(info->rcmd);
    paras_free(info->cp_count, (TRCP_PARA **)info->list);
    memset(info, 0, sizeof *info);
}

API(void, PrilavelFreeTRCMD_HERR_INFO, 4, (TRCMD_HERR_INFO *info))
{
    strs_free(info->err_count, info->cpname_list);
    free(info->cpack_list);
    memset(info, 0, sizeof *info);
}

API(void, PrilavelInitTERCMD_INFO, 16, (TERCMD_INFO *info, const char *objspec, const char *rcmd, int cp_count))
{
    memset(info, 0, sizeof *info);
    info->objspec = copy_str(objspec ? objspec : "");
    info->rcmd = copy_str(rcmd ? rcmd : "");
    info->cp_count = cp_count > 0 ? cp_count : 0;
    info->cp_list = calloc(info->cp_count + 1, sizeof(void *));
}

/* Sets value k of a parameter (a plain value list), growing its arrays. */
static void ercmd_val(TERCMD_PARA *p, int k, int fmt, int size, const void *val)
{
    if (k >= p->cpx_count) {
        p->cpval_fmt = grow(p->cpval_fmt, p->cpx_count, k + 1, sizeof(int));
        p->cpval_size = grow(p->cpval_size, p->cpx_count, k + 1, sizeof(int));
        p->cpval = grow(p->cpval, p->cpx_count, k + 1, sizeof(void *));
        p->cpx_count = k + 1;
    }
    free(p->cpval[k]);
    p->cpval_fmt[k] = fmt;
    p->cpval_size[k] = size;
    p->cpval[k] = val_dup(fmt, size, val);
}

static TERCMD_PARA *ercmd_para(const char *name, int fmt, int asize, const void *val)
{
    TERCMD_PARA *p = calloc(1, sizeof *p);
    p->cpname = copy_str(name ? name : "");
    if (fmt != F_L) ercmd_val(p, 0, fmt, asize, val);
    return p;
}

/* A list parameter (format 0) takes either values (PARA_VAL, by parameter and value index) or named
   sub-parameters (PARA_EXT, by their index in the parameter added last). */
API(int, PrilavelAddTERCMD_INFO_PARA, 20, (TERCMD_INFO *info, const char *cp_name, int fmt, int asize, const void *cp_val))
{
    int i = slot((void **)info->cp_list, info->cp_count);
    if (i >= 0) info->cp_list[i] = ercmd_para(cp_name, fmt, asize, cp_val);
    return i;
}

API(int, PrilavelAddTERCMD_PARA_VAL, 24, (TERCMD_INFO *info, int pindex, int vindex, int fmt, int asize, const void *cp_val))
{
    TERCMD_PARA *p = pindex >= 0 && pindex < info->cp_count ? info->cp_list[pindex] : NULL;
    if (!p || p->cpx_list || vindex < 0) return -1;
    ercmd_val(p, vindex, fmt, asize, cp_val);
    return 0;
}

API(int, PrilavelAddTERCMD_PARA_EXT, 24, (TERCMD_INFO *info, const char *cp_name, int pindex, int fmt, int asize, const void *cp_val))
{
    TERCMD_PARA *p = NULL;
    int i;
    for (i = 0; info->cp_list && i < info->cp_count; i++) if (info->cp_list[i]) p = info->cp_list[i];
    if (!p || p->cpval || pindex < 0) return -1;
    if (pindex >= p->cpx_count) {
        p->cpx_list = grow(p->cpx_list, p->cpx_count, pindex + 1, sizeof(void *));
        p->cpx_count = pindex + 1;
    }
    ercmd_para_free(p->cpx_list[pindex]);
    p->cpx_list[pindex] = ercmd_para(cp_name, fmt, asize, cp_val);
    return pindex;
}

API(void, PrilavelFreeTERCMD_INFO, 4, (TERCMD_INFO *info))
{
    int i;
    for (i = 0; info->cp_list && i < info->cp_count; i++) ercmd_para_free(info->cp_list[i]);
    free(info->cp_list);
    free(info->objspec);
    free(info->rcmd);
    memset(info, 0, sizeof *info);
}

API(int, PrilavelInitTERCMD_HERR_INFO, 12, (TERCMD_HERR_INFO *erinfo, int hcack, int err_count))
{
    memset(erinfo, 0, sizeof *erinfo);
    erinfo->hcack = hcack;
    erinfo->err_count = err_count > 0 ? err_count : 0;
    erinfo->cpname_list = calloc(erinfo->err_count + 1, sizeof(char *));
    erinfo->cepack_list = calloc(erinfo->err_count + 1, sizeof(int));
    return 0;
}

API(int, PrilavelPutTERCMD_HERR_PARA, 16, (TERCMD_HERR_INFO *erinfo, int order, const char *cpname, int cepack))
{
    if (order < 0 || order >= erinfo->err_count) return -1;
    free(erinfo->cpname_list[order]);
    erinfo->cpname_list[order] = copy_str(cpname ? cpname : "");
    erinfo->cepack_list[order] = cepack;
    return 0;
}

API(void, PrilavelFreeTERCMD_HERR_INFO, 4, (TERCMD_HERR_INFO *info))
{
    strs_free(info->err_count, info->cpname_list);
    free(info->cepack_list);
    memset(info, 0, sizeof *info);
}

API(void, PrilavelInitPpInfo, 28, (TPP_INFO *info, int ppid_fmt, int ppid_size, const void *ppid, int ppbody_fmt, int ppbody_size, const void *ppbody))
{
    memset(info, 0, sizeof *info);
    info->ppid_fmt = ppid_fmt;
    info->ppid_size = ppid_size;
    info->ppid = val_dup(ppid_fmt, ppid_size, ppid);
    info->name = copy_str(info->ppid);
    info->ppbody_fmt = ppbody_fmt;
    info->ppbody_size = ppbody_size;
    info->ppbody = val_dup(ppbody_fmt, ppbody_size, ppbody);
}

API(void, PrilavelInitPpInfoExt, 12, (TPP_INFO *info, const char *ppid, const char *ppbody))
{
    PrilavelInitPpInfo(info, F_A, ppid ? strlen(ppid) : 0, ppid, F_A, ppbody ? strlen(ppbody) : 0, ppbody);
}

API(void, PrilavelFreeTPP_INFO, 4, (TPP_INFO *info)) { pp_clear(info); }

API(void, PrilavelFreePpInqInfo, 4, (TPPINQ_INFO *info))
{
    free(info->ppid);
    memset(info, 0, sizeof *info);
}

API(void, PrilavelFreeTPPID_LIST, 4, (TPPID_LIST *list))
{
    strs_free(list->count, list->ppid_list);
    memset(list, 0, sizeof *list);
}

API(void, PrilavelInitTPP_PVS_LIST, 12, (TPP_PVS_LIST *list, const char *ppid, int err_count))
{
    memset(list, 0, sizeof *list);
    list->ppid = copy_str(ppid ? ppid : "");
    list->err_count = err_count > 0 ? err_count : 0;
    list->err_list = calloc(list->err_count + 1, sizeof(void *));
}

API(int, PrilavelAddTPP_PVS_LIST, 16, (TPP_PVS_LIST *list, int ackc7a, int seqnum, const char *errw7))
{
    int i = slot((void **)list->err_list, list->err_count);
    if (i < 0) return -1;
    list->err_list[i] = calloc(1, sizeof(TPP_PVS_INFO));
    list->err_list[i]->ackc7a = ackc7a;
    list->err_list[i]->seqnum = seqnum;
    list->err_list[i]->errw7 = copy_str(errw7 ? errw7 : "");
    return i;
}

API(void, PrilavelFreeTPP_PVS_LIST, 4, (TPP_PVS_LIST *list))
{
    int i;
    for (i = 0; list->err_list && i < list->err_count; i++)
        if (list->err_list[i]) { free(list->err_list[i]->errw7); free(list->err_list[i]); }
    free(list->err_list);
    free(list->ppid);
    memset(list, 0, sizeof *list);
}

API(void, PrilavelInitFppInfo, 20, (TFPP_INFO *info, const char *ppid, const char *mdln, const char *softrev, int ccode_count))
{
    memset(info, 0, sizeof *info);
    info->ppid = copy_str(ppid ? ppid : "");
    info->mdln = copy_str(mdln ? mdln : "");
    info->softrev = copy_str(softrev ? softrev : "");
    info->ccode_count = ccode_count > 0 ? ccode_count : 0;
    info->ccode_list = calloc(info->ccode_count + 1, sizeof(void *));
}

/* Returns the index of the process command put; its parameters go to it by that index. */
API(int, PrilavelPutFppCCode, 24, (TFPP_INFO *info, int ccode_fmt, int ccode_size, int max_ccode_size, const void *ccode, int ppara_count))
{
    int i = slot((void **)info->ccode_list, info->ccode_count);
    if (i < 0 || ccode_size < 0 || ccode_size > max_ccode_size) return -1;
    info->ccode_list[i] = ccode_new(ccode_fmt, ccode_size, ccode, ppara_count);
    return i;
}

API(int, PrilavelPutFppPParaInfo, 24, (TFPP_INFO *info, int index, int ppara_fmt, int ppara_size, int max_ppara_size, const void *ppara))
{
    if (index < 0 || index >= info->ccode_count || ppara_size < 0 || ppara_size > max_ppara_size) return -1;
    return ppara_put(info->ccode_list[index], ppara_fmt, ppara_size, ppara);
}

API(void, PrilavelFreeTFPP_INFO, 4, (TFPP_INFO *info)) { fpp_clear(info); }

API(void, PrilavelInitRcpInfo, 16, (TRCP_INFO *info, const char *rcpspec, const char *rcpbody, int para_count))
{
    memset(info, 0, sizeof *info);
    info->rcpspec = copy_str(rcpspec ? rcpspec : "");
    info->name = copy_str(info->rcpspec);
    info->rcpbody = copy_str(rcpbody ? rcpbody : "");
    info->para_count = para_count > 0 ? para_count : 0;
    info->para_list = calloc(info->para_count + 1, sizeof(void *));
}

API(int, PrilavelPutRcpPara, 20, (TRCP_INFO *info, const char *rcpparnm, int para_fmt, int para_size, const void *rcpparval))
{
    int i = slot((void **)info->para_list, info->para_count);
    if (i >= 0) info->para_list[i] = para_new(rcpparnm ? rcpparnm : "", para_fmt, para_size, rcpparval);
    return i;
}

API(void, PrilavelFreeTRCP_INFO, 4, (TRCP_INFO *info)) { rcp_clear(info); }

/* The process job gets its own copy of the recipe (freed with PrilavelFreeTRCP_INFO, then free). */
API(void, PrilavelPutPrjRcpInfo, 8, (TPRJ_INFO *info, TRCP_INFO *rcp_info))
{
    if (info->rcp_info) { rcp_clear(info->rcp_info); free(info->rcp_info); }
    info->rcp_info = calloc(1, sizeof(TRCP_INFO));
    rcp_copy(info->rcp_info, rcp_info);
}

API(void, PrilavelInitTRCP_ERR_INFO, 12, (TRCP_ERR_INFO *info, int rmack, int errcount))
{
    memset(info, 0, sizeof *info);
    info->rmack = rmack;
    info->err_count = errcount > 0 ? errcount : 0;
    info->err_list = calloc(info->err_count + 1, sizeof(void *));
}

API(int, PrilavelPutTRCP_ERR_INFO, 12, (TRCP_ERR_INFO *info, int errcode, const char *errtext))
{
    return err_put(info->err_count, info->err_list, errcode, errtext);
}

API(void, PrilavelFreeTRCP_ERR_INFO, 4, (TRCP_ERR_INFO *info))
{
    errs_free(info->err_count, info->err_list);
    memset(info, 0, sizeof *info);
}

API(void, PrilavelFreeTRCP_ACT_INFO, 4, (TRCP_ACT_INFO *info))
{
    free(info->rmnsspec);
    memset(info, 0, sizeof *info);
}

API(void, PrilavelFreeTRCP_RENAME_INFO, 4, (TRCP_RENAME_INFO *info))
{
    free(info->rmnsspec);
    free(info->rmnewns);
    memset(info, 0, sizeof *info);
}

API(void, PrilavelFreeTRCP_RETRIEVE_INFO, 4, (TRCP_RETRIEVE_INFO *info))
{
    free(info->rcpspec);
    memset(info, 0, sizeof *info);
}

API(void, PrilavelFreeTRCP_S15F8_INFO, 4, (TRCP_S15F8_INFO *info))
{
    errs_free(info->err_count, info->err_list);
    memset(info, 0, sizeof *info);
}

API(void, PrilavelFreeTRCP_S15F10_INFO, 4, (TRCP_S15F10_INFO *info))
{
    free(info->rcpver);
    errs_free(info->err_count, info->err_list);
    memset(info, 0, sizeof *info);
}

API(int, PrilavelInitTRCP_S15F18_INFO, 28, (TRCP_S15F18_INFO *info, int q_count, int r_count, const char *rcpbody, int s_count, int rmack, int err_count))
{
    memset(info, 0, sizeof *info);
    info->q_count = q_count;
    info->r_count = r_count;
    info->rcpbody = copy_str(rcpbody);
    info->s_count = s_count > 0 ? s_count : 0;
    info->secnm_list = calloc(info->s_count + 1, sizeof(void *));
    info->rmack = rmack;
    info->err_count = err_count > 0 ? err_count : 0;
    info->err_list = calloc(info->err_count + 1, sizeof(void *));
    return 0;
}

API(int, PrilavelPutTRCP_S15F18_M_SECNM_INFO, 12, (TRCP_S15F18_INFO *info, const char *rcpsecname, int attrcount))
{
    if (info->r_count <= 0) return -1;
    secnm_free(info->m_secnm);
    info->m_secnm = secnm_new(rcpsecname, attrcount);
    return 0;
}

API(int, PrilavelPutTRCP_M_SECNM_ATTR, 20, (TRCP_S15F18_INFO *info, const char *attrid, int fmt, int size, const void *val))
{
    return secnm_put(info->m_secnm, attrid, fmt, size, val);
}

API(int, PrilavelPutTRCP_S15F18_SECNM_INFO, 12, (TRCP_S15F18_INFO *info, const char *rcpsecname, int attrcount))
{
    int i = slot((void **)info->secnm_list, info->s_count);
    if (i >= 0) info->secnm_list[i] = secnm_new(rcpsecname, attrcount);
    return i;
}

API(int, PrilavelPutTRCP_SECNM_ATTR, 24, (TRCP_S15F18_INFO *info, int order, const char *attrid, int fmt, int size, const void *val))
{
    if (order < 0 || order >= info->s_count) return -1;
    return secnm_put(info->secnm_list[order], attrid, fmt, size, val);
}

API(int, PrilavelPutTRCP_S15F18_ERR, 12, (TRCP_S15F18_INFO *info, int errcode, const char *errtext))
{
    return err_put(info->err_count, info->err_list, errcode, errtext);
}

API(void, PrilavelFreeTRCP_S15F18_INFO, 4, (TRCP_S15F18_INFO *info)) { s15f18_clear(info); }

/* ---------------------------------------------------------------- SECS-II bodies */

static int sw_para(SW *w, const TRCP_PARA *p)
{
    int i, rc;
    if (p->par_fmt != F_L) return sw_item(w, p->par_fmt, p->rcpparval, p->par_size);
    rc = sw_list(w, p->rcpparval ? p->par_size : 0);
    for (i = 0; p->rcpparval && i < p->par_size; i++) rc |= sw_para(w, ((TRCP_PARA **)p->rcpparval)[i]);
    return rc;
}

/* <L n <L 2 <A name> value>...> */
static int sw_paras(SW *w, int n, TRCP_PARA **list)
{
    int i, k = 0, rc;
    for (i = 0; list && i < n; i++) if (list[i]) k++;
    rc = sw_list(w, k);
    for (i = 0; list && i < n; i++)
        if (list[i]) rc |= sw_list(w, 2) | sw_str(w, list[i]->rcpparnm) | sw_para(w, list[i]);
    return rc;
}

/* <L 2 <U1 ack> <L n <L 2 ERRCODE <A ERRTEXT>>...>> */
static int sw_ack_errs(SW *w, int ack, int n, TERR_INFO **list)
{
    int i, k = 0, rc;
    unsigned char a = (unsigned char)ack;
    for (i = 0; list && i < n; i++) if (list[i]) k++;
    rc = sw_list(w, 2) | sw_item(w, F_U1, &a, 1) | sw_list(w, k);
    for (i = 0; list && i < n; i++)
        if (list[i]) rc |= sw_list(w, 2) | sw_id(w, X_ERRCODE, list[i]->errcode) | sw_str(w, list[i]->errtext);
    return rc;
}

static int sw_secnm(SW *w, const TRCP_SECNM *s)
{
    return sw_list(w, 2) | sw_str(w, s ? s->rcpsecnm : "") | sw_paras(w, s ? s->attr_count : 0, s ? s->attr_list : NULL);
}

/* S15F18: <L 2 <L q generic-section <L s sections> <A body>> <ack and errors>>, q of 3 at most. */
static int sw_s15f18(SW *w, const TRCP_S15F18_INFO *i)
{
    int q = i->q_count < 0 ? 0 : i->q_count > 3 ? 3 : i->q_count, k, n = 0, rc;
    rc = sw_list(w, 2) | sw_list(w, q);
    if (q > 0) rc |= i->r_count > 0 && i->m_secnm ? sw_secnm(w, i->m_secnm) : sw_list(w, 0);
    if (q > 1) {
        for (k = 0; i->secnm_list && k < i->s_count; k++) if (i->secnm_list[k]) n++;
        rc |= sw_list(w, n);
        for (k = 0; i->secnm_list && k < i->s_count; k++) if (i->secnm_list[k]) rc |= sw_secnm(w, i->secnm_list[k]);
    }
    if (q > 2) rc |= sw_str(w, i->rcpbody);
    return rc | sw_ack_errs(w, i->rmack, i->err_count, i->err_list);
}

static int make(SW *w, int rc, DSHMSG *smsg, int s, int f)
{
    if (rc < 0) return -1;
    sw_msg(w, smsg, s, f, 0);
    return 0;
}

/* S2F50: <L 2 <B HCACK> <L n <L 2 <A CPNAME> <B CEPACK>>...>> (TERCMD_ERR_INFO has the same layout). */
API(int, PrilavelMakeS2F49ResponseH, 16, (TERCMD_HERR_INFO *erinfo, DSHMSG *smsg, unsigned char *buff, int buff_size))
{
    SW w;
    int i, rc;
    sw_init(&w, buff, buff_size);
    rc = sw_list(&w, 2) | sw_bin(&w, erinfo->hcack) | sw_list(&w, erinfo->err_count);
    for (i = 0; i < erinfo->err_count; i++)
        rc |= sw_list(&w, 2) | sw_str(&w, erinfo->cpname_list[i]) | sw_bin(&w, erinfo->cepack_list[i]);
    return make(&w, rc, smsg, 2, 50);
}

API(int, PrilavelMakeS2F49Response, 20, (TERCMD_INFO *info, TERCMD_ERR_INFO *erinfo, DSHMSG *smsg, unsigned char *buff, int buff_size))
{
    return PrilavelMakeS2F49ResponseH((TERCMD_HERR_INFO *)erinfo, smsg, buff, buff_size);
}

/* S15F4 and S15F6: <L 2 <U1 RMACK> <L n errors>>. */
API(int, PrilavelMakeS15F3ResponseExt, 16, (TRCP_ERR_INFO *erinfo, DSHMSG *smsg, unsigned char *buff, int buff_size))
{
    SW w;
    sw_init(&w, buff, buff_size);
    return make(&w, sw_ack_errs(&w, erinfo->rmack, erinfo->err_count, erinfo->err_list), smsg, 15, 4);
}

API(int, PrilavelMakeS15F3Response, 20, (TRCP_ACT_INFO *pinfo, TRCP_ERR_INFO *erinfo, DSHMSG *smsg, unsigned char *buff, int buff_size))
{
    return PrilavelMakeS15F3ResponseExt(erinfo, smsg, buff, buff_size);
}

API(int, PrilavelMakeS15F5ResponseExt, 16, (TRCP_ERR_INFO *erinfo, DSHMSG *smsg, unsigned char *buff, int buff_size))
{
    SW w;
    sw_init(&w, buff, buff_size);
    return make(&w, sw_ack_errs(&w, erinfo->rmack, erinfo->err_count, erinfo->err_list), smsg, 15, 6);
}

API(int, PrilavelMakeS15F5Response, 20, (TRCP_RENAME_INFO *pinfo, TRCP_ERR_INFO *erinfo, DSHMSG *smsg, unsigned char *buff, int buff_size))
{
    return PrilavelMakeS15F5ResponseExt(erinfo, smsg, buff, buff_size);
}

/* S15F14: <L 3 <A RCPSPEC> <L n parameters> <ack and errors>>; without the recipe, RCPSPEC is empty. */
API(int, PrilavelMakeS15F13Response, 20, (TRCP_INFO *pinfo, TRCP_ERR_INFO *erinfo, DSHMSG *smsg, unsigned char *buff, int buff_size))
{
    SW w;
    int rc;
    sw_init(&w, buff, buff_size);
    rc = sw_list(&w, 3) | sw_str(&w, pinfo ? pinfo->rcpspec : "")
        | sw_paras(&w, pinfo ? pinfo->para_count : 0, pinfo ? pinfo->para_list : NULL)
        | sw_ack_errs(&w, erinfo->rmack, erinfo->err_count, erinfo->err_list);
    return make(&w, rc, smsg, 15, 14);
}

API(int, PrilavelMakeS15F13ResponseExt, 16, (TRCP_ERR_INFO *erinfo, DSHMSG *smsg, unsigned char *buff, int buff_size))
{
    return PrilavelMakeS15F13Response(NULL, erinfo, smsg, buff, buff_size);
}

API(int, PrilavelMakeS15F17ResponseExt, 16, (TRCP_S15F18_INFO *erinfo, DSHMSG *smsg, unsigned char *buff, int buff_size))
{
    SW w;
    sw_init(&w, buff, buff_size);
    return make(&w, sw_s15f18(&w, erinfo), smsg, 15, 18);
}

/* The S15F18 reply for a recipe: the sections RCPSECCODE sect asks for (see the top). */
static void s15f18_fill(TRCP_S15F18_INFO *o, const TRCP_INFO *r, int sect)
{
    int i, state = r->state;
    PrilavelInitTRCP_S15F18_INFO(o, 3, sect & 1, sect & 2 ? r->rcpbody : NULL, sect & 4 ? 1 : 0, 0, 0);
    if (sect & 1) {
        o->m_secnm = secnm_new("Generic", 2);
        secnm_put(o->m_secnm, "RcpSpec", F_A, strlen(r->rcpspec), r->rcpspec);
        secnm_put(o->m_secnm, "State", F_I4, 1, &state);
    }
    if (sect & 4) {
        o->secnm_list[0] = secnm_new("Parameters", r->para_count);
        for (i = 0; r->para_list && i < r->para_count; i++)
            if (r->para_list[i]) o->secnm_list[0]->attr_list[i] = para_dup(r->para_list[i]);
    }
}

API(int, PrilavelMakeS15F17Response, 24, (TRCP_INFO *pinfo, TRCP_ERR_INFO *erinfo, int sect, DSHMSG *smsg, unsigned char *buff, int buff_size))
{
    TRCP_S15F18_INFO o;
    int rt;
    s15f18_fill(&o, pinfo, sect);
    o.rmack = erinfo->rmack;
    o.err_count = erinfo->err_count;
    o.err_list = erinfo->err_list;
    rt = PrilavelMakeS15F17ResponseExt(&o, smsg, buff, buff_size);
    o.err_count = 0;
    o.err_list = NULL;
    s15f18_clear(&o);
    return rt;
}

/* Reads one value: a list becomes a list parameter holding its items. */
static TRCP_PARA *sr_para(SR *r, char *name)
{
    int f, n, i;
    void *v;
    TRCP_PARA *p;
    if (sr_item(r, &f, &n, &v) < 0) { free(name); return NULL; }
    p = calloc(1, sizeof *p);
    p->rcpparnm = name;
    p->par_fmt = f;
    p->par_size = n;
    p->rcpparval = v;
    if (f == F_L) {
        p->rcpparval = calloc(n + 1, sizeof(void *));
        for (i = 0; i < n; i++)
            if (!(((TRCP_PARA **)p->rcpparval)[i] = sr_para(r, NULL))) { para_free(p); return NULL; }
    }
    return p;
}

/* <L n <L 2 <A name> value>...> into a list of n parameters. */
static int sr_paras(SR *r, int *count, TRCP_PARA ***list)
{
    int n = sr_list(r), i;
    if (n < 0) return -1;
    *count = n;
    *list = calloc(n + 1, sizeof(void *));
    for (i = 0; i < n; i++)
        if (sr_list(r) != 2 || !((*list)[i] = sr_para(r, sr_str(r)))) return -1;
    return 0;
}

/* S2F41: <L 2 <A RCMD> <L n <L 2 <A CPNAME> CPVAL>...>>. */
API(int, PrilavelDecodeS2F41, 8, (DSHMSG *smsg, TRCMD_INFO *info))
{
    SR r;
    memset(info, 0, sizeof *info);
    sr_init(&r, smsg);
    if (sr_list(&r) != 2 || !(info->rcmd = sr_str(&r))
        || sr_paras(&r, &info->cp_count, (TRCP_PARA ***)&info->list) < 0) {
        PrilavelFreeTRCMD_INFO(info);
        return -1;
    }
    return 0;
}

static int sr_peek(SR *r)
{
    int f = -1, pos = r->pos;
    sr_item(r, &f, NULL, NULL);
    r->pos = pos;
    return f;
}

/* CEPVAL: one value, a list of values, or a list of <L 2 <A CPNAME> CEPVAL> sub-parameters. */
static TERCMD_PARA *sr_ercmd_para(SR *r, char *name)
{
    TERCMD_PARA *p = calloc(1, sizeof *p);
    int f, n, j, k;
    void *v;
    p->cpname = name;
    if (sr_peek(r) != F_L) {
        if (sr_item(r, &f, &n, &v) < 0) goto fail;
        ercmd_val(p, 0, f, n, NULL);
        free(p->cpval[0]);
        p->cpval[0] = v;
        return p;
    }
    n = sr_list(r);
    if (n > 0 && sr_peek(r) == F_L) {
        p->cpx_list = calloc(n, sizeof(void *));
        for (p->cpx_count = 0; p->cpx_count < n; p->cpx_count++)
            if (sr_list(r) != 2 || !(p->cpx_list[p->cpx_count] = sr_ercmd_para(r, sr_str(r)))) goto fail;
        return p;
    }
    for (j = 0; j < n; j++) {
        if (sr_item(r, &f, &k, &v) < 0 || f == F_L) goto fail;
        ercmd_val(p, j, f, k, NULL);
        free(p->cpval[j]);
        p->cpval[j] = v;
    }
    return p;
fail:
    ercmd_para_free(p);
    return NULL;
}

/* S2F49: <L 4 <U4 DATAID> <A OBJSPEC> <A RCMD> <L n <L 2 <A CPNAME> CEPVAL>...>>. */
API(int, PrilavelDecodeS2F49, 8, (DSHMSG *smsg, TERCMD_INFO *info))
{
    SR r;
    int n;
    memset(info, 0, sizeof *info);
    sr_init(&r, smsg);
    if (sr_list(&r) != 4) return -1;
    sr_uint(&r);
    if (!(info->objspec = sr_str(&r)) || !(info->rcmd = sr_str(&r)) || (n = sr_list(&r)) < 0) goto fail;
    info->cp_list = calloc(n + 1, sizeof(void *));
    for (info->cp_count = 0; info->cp_count < n; info->cp_count++)
        if (sr_list(&r) != 2 || !(info->cp_list[info->cp_count] = sr_ercmd_para(&r, sr_str(&r)))) goto fail;
    return 0;
fail:
    PrilavelFreeTERCMD_INFO(info);
    return -1;
}

/* S7F1: <L 2 <A PPID> <U4 LENGTH>>. */
API(int, PrilavelDecodeS7F1, 8, (DSHMSG *smsg, TPPINQ_INFO *pinfo))
{
    SR r;
    memset(pinfo, 0, sizeof *pinfo);
    sr_init(&r, smsg);
    if (sr_list(&r) != 2 || !(pinfo->ppid = sr_str(&r))) { PrilavelFreePpInqInfo(pinfo); return -1; }
    pinfo->length = sr_uint(&r);
    return 0;
}

/* S7F3: <L 2 <A PPID> <A or B PPBODY>>. */
API(int, PrilavelDecodeS7F3, 8, (DSHMSG *smsg, TPP_INFO *info))
{
    SR r;
    void *v;
    memset(info, 0, sizeof *info);
    sr_init(&r, smsg);
    if (sr_list(&r) != 2 || sr_item(&r, &info->ppid_fmt, &info->ppid_size, &v) < 0 || info->ppid_fmt == F_L) return -1;
    info->ppid = v;
    info->name = copy_str(v);
    if (sr_item(&r, &info->ppbody_fmt, &info->ppbody_size, &v) < 0 || info->ppbody_fmt == F_L) { pp_clear(info); return -1; }
    info->ppbody = v;
    return 0;
}

/* S7F27: <L 2 <A PPID> <L n <L 3 <B ACKC7A> <U4 SEQNUM> <A ERRW7>>...>>. */
API(int, PrilavelDecodeS7F27, 8, (DSHMSG *smsg, TPP_PVS_LIST *list))
{
    SR r;
    int n, i, a;
    char *ppid;
    memset(list, 0, sizeof *list);
    sr_init(&r, smsg);
    if (sr_list(&r) != 2 || !(ppid = sr_str(&r))) return -1;
    if ((n = sr_list(&r)) < 0) { free(ppid); return -1; }
    PrilavelInitTPP_PVS_LIST(list, ppid, n);
    free(ppid);
    for (i = 0; i < n; i++) {
        if (sr_list(&r) != 3) { PrilavelFreeTPP_PVS_LIST(list); return -1; }
        a = sr_uint(&r);
        list->err_list[i] = calloc(1, sizeof(TPP_PVS_INFO));
        list->err_list[i]->ackc7a = a;
        list->err_list[i]->seqnum = sr_uint(&r);
        list->err_list[i]->errw7 = sr_str(&r);
    }
    return 0;
}

/* S15F3: <L 2 <A RMNSSPEC> <U1 RMNSCMD>>. */
API(int, PrilavelDecodeS15F3, 8, (DSHMSG *smsg, TRCP_ACT_INFO *info))
{
    SR r;
    memset(info, 0, sizeof *info);
    sr_init(&r, smsg);
    if (sr_list(&r) != 2 || !(info->rmnsspec = sr_str(&r))) return -1;
    info->rmnscmd = sr_uint(&r);
    return 0;
}

/* S15F5: <L 2 <A RMNSSPEC> <A RMNEWNS>>. */
API(int, PrilavelDecodeS15F5, 8, (DSHMSG *smsg, TRCP_RENAME_INFO *info))
{
    SR r;
    memset(info, 0, sizeof *info);
    sr_init(&r, smsg);
    if (sr_list(&r) != 2 || !(info->rmnsspec = sr_str(&r)) || !(info->rmnewns = sr_str(&r))) {
        PrilavelFreeTRCP_RENAME_INFO(info);
        return -1;
    }
    return 0;
}

/* S15F13: <L 5 <U4 DATAID> <BOOLEAN RCPUPDT> <A RCPSPEC> <L m <L 2 <A RCPPARNM> RCPPARVAL>...> <A RCPBODY>>. */
API(int, PrilavelDecodeS15F13, 12, (DSHMSG *smsg, TRCP_INFO *info, int *updt_flag))
{
    SR r;
    memset(info, 0, sizeof *info);
    sr_init(&r, smsg);
    if (sr_list(&r) != 5) return -1;
    sr_uint(&r);
    if (updt_flag) *updt_flag = sr_uint(&r);
    else sr_uint(&r);
    if (!(info->rcpspec = sr_str(&r)) || sr_paras(&r, &info->para_count, &info->para_list) < 0
        || !(info->rcpbody = sr_str(&r))) {
        rcp_clear(info);
        return -1;
    }
    info->name = copy_str(info->rcpspec);
    return 0;
}

/* S15F17: <L 2 <A RCPSPEC> <U1 RCPSECCODE>>. */
API(int, PrilavelDecodeS15F17, 8, (DSHMSG *smsg, TRCP_RETRIEVE_INFO *info))
{
    SR r;
    memset(info, 0, sizeof *info);
    sr_init(&r, smsg);
    if (sr_list(&r) != 2 || !(info->rcpspec = sr_str(&r))) return -1;
    info->seccode = sr_uint(&r);
    return 0;
}

/* ---------------------------------------------------------------- messages sent */

/* The answer goes through the callback when one is given, else it is left in the reply argument. */
static int answer_int(int eqid, int v, int *out, CB_INT cb, void *upara)
{
    if (out) *out = v;
    if (cb) cb(eqid, 0, &v, upara);
    return 0;
}

static int answer_ptr(int eqid, void *info, void *cb, void *upara)
{
    if (cb) ((CB_PTR)cb)(eqid, 0, info, upara);
    return 0;
}

static RCMD *rcmd_find(int eqid, const char *rcmd)
{
    VEC *v = table(eqid, T_RCMD);
    int i = v ? vec_find(v, rcmd) : -1;
    return i < 0 ? NULL : v->p[i];
}

static int rcmd_takes(RCMD *c, const char *name)
{
    int i;
    for (i = 0; c && name && i < c->n; i++) if (!strcmp(c->names[i], name)) return 1;
    return 0;
}

/* Names of the parameters for the log line, " A B C" (at most size bytes). */
static void names_add(char *out, int size, const char *name)
{
    int k = strlen(out);
    if (k < size - 2) snprintf(out + k, size - k, " %s", name ? name : "");
}

/* HCACK 1 for a command the other end doesn't hold; HCACK 3 with CPACK 1 for each parameter name
   it doesn't take; else HCACK 0. */
API(int, GemSendS2F41, 20, (int eqid, TRCMD_INFO *info, TRCMD_HERR_INFO *erinfo, void *callback, void *upara))
{
    TRCMD_HERR_INFO local;
    RCMD *c;
    TRCMD_PARA *p;
    char names[512] = "", v[64];
    int i, k = 0;
    if (!eq_get(eqid) || !info) return -1;
    if (!erinfo) erinfo = &local;
    memset(erinfo, 0, sizeof *erinfo);
    erinfo->cpname_list = calloc(info->cp_count + 1, sizeof(char *));
    erinfo->cpack_list = calloc(info->cp_count + 1, sizeof(int));
    lock();
    c = rcmd_find(eqid, info->rcmd);
    for (i = 0; i < info->cp_count; i++) {
        if (!(p = info->list[i])) continue;
        k++;
        names_add(names, sizeof names, p->cpname);
        snprintf(names + strlen(names), sizeof names - strlen(names), "=%s", vstr(v, sizeof v, p->cpval_fmt, p->cpval_size, p->cpval));
        if (c && !rcmd_takes(c, p->cpname)) {
            erinfo->cpname_list[erinfo->err_count] = copy_str(p->cpname);
            erinfo->cpack_list[erinfo->err_count++] = 1;
        }
    }
    unlock();
    erinfo->hcack = !c ? 1 : erinfo->err_count ? 3 : 0;
    comm_log(eqid, "send S2F41 RCMD \"%s\" %d params%s -> HCACK %d", info->rcmd ? info->rcmd : "", k, names, erinfo->hcack);
    return answer_ptr(eqid, erinfo, callback, upara);
}

/* As S2F41, with CEPACK 1 for each parameter or sub-parameter name the command doesn't take. */
API(int, GemSendS2F49, 20, (int eqid, TERCMD_INFO *info, TERCMD_HERR_INFO *erinfo, void *callback, void *upara))
{
    TERCMD_HERR_INFO local;
    RCMD *c;
    TERCMD_PARA *p, *q;
    char names[512] = "";
    int i, j, k = 0;
    if (!eq_get(eqid) || !info) return -1;
    if (!erinfo) erinfo = &local;
    memset(erinfo, 0, sizeof *erinfo);
    lock();
    c = rcmd_find(eqid, info->rcmd);
    for (i = 0; i < info->cp_count; i++) {
        if (!(p = info->cp_list[i])) continue;
        k++;
        names_add(names, sizeof names, p->cpname);
        for (j = -1; j < (p->cpx_list ? p->cpx_count : 0); j++) {
            q = j < 0 ? p : p->cpx_list[j];
            if (!c || !q || rcmd_takes(c, q->cpname)) continue;
            erinfo->cpname_list = grow(erinfo->cpname_list, erinfo->err_count, erinfo->err_count + 1, sizeof(char *));
            erinfo->cepack_list = grow(erinfo->cepack_list, erinfo->err_count, erinfo->err_count + 1, sizeof(int));
            erinfo->cpname_list[erinfo->err_count] = copy_str(q->cpname);
            erinfo->cepack_list[erinfo->err_count++] = 1;
        }
    }
    unlock();
    erinfo->hcack = !c ? 1 : erinfo->err_count ? 3 : 0;
    comm_log(eqid, "send S2F49 OBJSPEC \"%s\" RCMD \"%s\" %d params%s -> HCACK %d",
             info->objspec ? info->objspec : "", info->rcmd ? info->rcmd : "", k, names, erinfo->hcack);
    return answer_ptr(eqid, erinfo, callback, upara);
}

/* PPGNT 1 when the other end already holds the PPID, 2 when the length exceeds its space. */
API(int, GemSendS7F1, 24, (int eqid, const char *ppid, unsigned int length, int *ppgnt, CB_INT callback, void *upara))
{
    int g;
    if (!table(eqid, T_PP) || !ppid) return -1;
    lock();
    g = vec_find(&tab[eqid][T_PP], ppid) >= 0 ? 1 : (int)length > space_left(eqid) ? 2 : 0;
    unlock();
    comm_log(eqid, "send S7F1 PPID \"%s\" LENGTH %u -> PPGNT %d", ppid, length, g);
    return answer_int(eqid, g, ppgnt, callback, upara);
}

/* The other end stores the process program: ACKC7 1 without a PPID, 2 when it exceeds its space. */
static int send_s7f3(int eqid, const TPP_INFO *pp, int *ackc7, CB_INT callback, void *upara)
{
    int a, old = -1;
    lock();
    if (pp->ppid && (old = vec_find(&tab[eqid][T_PP], pp->ppid)) >= 0) old = pp_bytes(tab[eqid][T_PP].p[old]);
    a = !pp->ppid || !pp->ppid[0] ? 1 : pp_bytes(pp) > space_left(eqid) + (old > 0 ? old : 0) ? 2 : 0;
    if (a == 0) pp_store(&tab[eqid][T_PP], pp);
    unlock();
    comm_log(eqid, "send S7F3 PPID \"%s\" %d bytes -> ACKC7 %d", pp->ppid ? pp->ppid : "", pp_bytes(pp), a);
    return answer_int(eqid, a, ackc7, callback, upara);
}

API(int, GemSendS7F3, 20, (int eqid, const char *ppid, int *ackc7, CB_INT callback, void *upara))
{
    TPP_INFO pp;
    int rt;
    if (GemGetPpInfo(eqid, ppid, &pp) < 0) return -1;
    rt = send_s7f3(eqid, &pp, ackc7, callback, upara);
    pp_clear(&pp);
    return rt;
}

API(int, GemSendS7F3_Ext, 20, (int eqid, TPP_INFO *info, int *ackc7, CB_INT callback, void *upara))
{
    if (!table(eqid, T_PP) || !info) return -1;
    return send_s7f3(eqid, info, ackc7, callback, upara);
}

/* S7F6 holds the stored body of the PPID; for a PPID the other end doesn't hold it is empty. */
API(int, GemSendS7F5, 20, (int eqid, const char *ppid, TPP_INFO *ppinfo, void *callback, void *upara))
{
    TPP_INFO local;
    if (!table(eqid, T_PP) || !ppid) return -1;
    if (!ppinfo) ppinfo = &local;
    memset(ppinfo, 0, sizeof *ppinfo);
    if (GemGetPpInfo(eqid, ppid, ppinfo) < 0)
        comm_log(eqid, "send S7F5 PPID \"%s\" -> empty (PPID not held)", ppid);
    else comm_log(eqid, "send S7F5 PPID \"%s\" -> PPBODY %d bytes", ppid, pp_bytes(ppinfo));
    return answer_ptr(eqid, ppinfo, callback, upara);
}

/* The other end deletes the PPIDs (all of them for none): ACKC7 4 and nothing deleted when one
   isn't held. */
API(int, GemSendS7F17, 24, (int eqid, char **ppid, int count, int *ackc7, CB_INT callback, void *upara))
{
    VEC *v = table(eqid, T_PP);
    char names[512] = "";
    int i, a = 0;
    if (!v || count < 0 || (count && !ppid)) return -1;
    lock();
    for (i = 0; i < count; i++) {
        names_add(names, sizeof names, ppid[i]);
        if (vec_find(v, ppid[i]) < 0) a = 4;
    }
    for (i = 0; a == 0 && (count ? i < count : v->n > 0); i++) {
        vec_drop(v, T_PP, count ? vec_find(v, ppid[i]) : v->n - 1);
    }
    unlock();
    comm_log(eqid, "send S7F17 %d PPIDs%s -> ACKC7 %d", count, names, a);
    return answer_int(eqid, a, ackc7, callback, upara);
}

API(int, GemSendS7F19, 16, (int eqid, TPPID_LIST *list, void *callback, void *upara))
{
    VEC *v = table(eqid, T_PP);
    TPPID_LIST local;
    char names[512] = "";
    int i;
    if (!v) return -1;
    if (!list) list = &local;
    lock();
    list->count = v->n;
    list->ppid_list = calloc(v->n + 1, sizeof(char *));
    for (i = 0; i < v->n; i++) names_add(names, sizeof names, list->ppid_list[i] = copy_str(((TPP_INFO *)v->p[i])->ppid));
    unlock();
    comm_log(eqid, "send S7F19 -> %d PPIDs%s", list->count, names);
    return answer_ptr(eqid, list, callback, upara);
}

/* The other end stores the formatted process program: ACKC7 1 without a PPID. */
API(int, GemSendS7F23Ext, 20, (int eqid, TFPP_INFO *info, int *ackc7, CB_INT callback, void *upara))
{
    VEC *v = table(eqid, T_FPP);
    TFPP_INFO *f;
    int a;
    if (!v || !info) return -1;
    a = !info->ppid || !info->ppid[0] ? 1 : 0;
    if (a == 0) {
        f = calloc(1, sizeof *f);
        fpp_copy(f, info);
        lock();
        vec_put(v, T_FPP, f);
        unlock();
    }
    comm_log(eqid, "send S7F23 PPID \"%s\" MDLN \"%s\" SOFTREV \"%s\" %d commands -> ACKC7 %d", info->ppid ? info->ppid : "",
             info->mdln ? info->mdln : "", info->softrev ? info->softrev : "", info->ccode_count, a);
    return answer_int(eqid, a, ackc7, callback, upara);
}

API(int, GemSendS7F23, 20, (int eqid, const char *ppid, int *ackc7, CB_INT callback, void *upara))
{
    TFPP_INFO f;
    int rt;
    if (GemGetFppInfo(eqid, ppid, &f) < 0) return -1;
    rt = GemSendS7F23Ext(eqid, &f, ackc7, callback, upara);
    fpp_clear(&f);
    return rt;
}

/* S7F26 holds the stored formatted process program; empty for a PPID the other end doesn't hold. */
API(int, GemSendS7F25, 20, (int eqid, const char *ppid, TFPP_INFO *ppinfo, void *callback, void *upara))
{
    TFPP_INFO local;
    if (!table(eqid, T_FPP) || !ppid) return -1;
    if (!ppinfo) ppinfo = &local;
    memset(ppinfo, 0, sizeof *ppinfo);
    if (GemGetFppInfo(eqid, ppid, ppinfo) < 0) comm_log(eqid, "send S7F25 PPID \"%s\" -> empty (PPID not held)", ppid);
    else comm_log(eqid, "send S7F25 PPID \"%s\" -> %d commands", ppid, ppinfo->ccode_count);
    return answer_ptr(eqid, ppinfo, callback, upara);
}

API(int, GemSendS7F27, 16, (int eqid, TPP_PVS_LIST *list, CB_INT callback, void *upara))
{
    char errs[512] = "";
    int i, k;
    if (!eq_get(eqid) || !list) return -1;
    for (i = 0; list->err_list && i < list->err_count; i++)
        if (list->err_list[i] && (k = strlen(errs)) < (int)sizeof errs - 2)
            snprintf(errs + k, sizeof errs - k, " %d/%d \"%s\"", list->err_list[i]->ackc7a, list->err_list[i]->seqnum,
                     list->err_list[i]->errw7 ? list->err_list[i]->errw7 : "");
    comm_log(eqid, "send S7F27 PPID \"%s\" %d errors%s -> S7F28", list->ppid ? list->ppid : "", list->err_count, errs);
    return answer_int(eqid, 0, NULL, callback, upara);
}

API(int, GemSendS7F29, 20, (int eqid, unsigned int length, int *ppgnt, CB_INT callback, void *upara))
{
    int g;
    if (!table(eqid, T_PP)) return -1;
    lock();
    g = (int)length > space_left(eqid) ? 2 : 0;
    unlock();
    comm_log(eqid, "send S7F29 LENGTH %u -> PPGNT %d", length, g);
    return answer_int(eqid, g, ppgnt, callback, upara);
}

/* Recipe replies: RMACK 0, or RMACK 1 with one error (ERRCODE 1) naming what is refused. */
static void rm_reject(int *rmack, int *err_count, TERR_INFO ***err_list, const char *text, const char *id)
{
    char t[300];
    snprintf(t, sizeof t, "%s \"%s\"", text, id ? id : "");
    *rmack = 1;
    err_add(err_count, err_list, 1, t);
}

API(int, GemSendS15F3, 24, (int eqid, const char *rmnsspec, int rmnscmd, TRCP_ERR_INFO *erinfo, void *callback, void *upara))
{
    TRCP_ERR_INFO local;
    if (!eq_get(eqid)) return -1;
    if (!erinfo) erinfo = &local;
    memset(erinfo, 0, sizeof *erinfo);
    if (!rmnsspec || !rmnsspec[0]) rm_reject(&erinfo->rmack, &erinfo->err_count, &erinfo->err_list, "no RMNSSPEC", rmnsspec);
    comm_log(eqid, "send S15F3 RMNSSPEC \"%s\" RMNSCMD %d -> RMACK %d", rmnsspec ? rmnsspec : "", rmnscmd, erinfo->rmack);
    return answer_ptr(eqid, erinfo, callback, upara);
}

/* The other end renames the recipe RMNSSPEC to RMNEWNS. */
API(int, GemSendS15F5, 24, (int eqid, const char *rmnsspec, const char *rmnewns, TRCP_ERR_INFO *erinfo, void *callback, void *upara))
{
    TRCP_ERR_INFO local;
    VEC *v = table(eqid, T_RCP);
    int rt;
    if (!v) return -1;
    if (!erinfo) erinfo = &local;
    memset(erinfo, 0, sizeof *erinfo);
    lock();
    rt = rcp_rename(v, rmnsspec, rmnewns);
    unlock();
    if (rt < 0) rm_reject(&erinfo->rmack, &erinfo->err_count, &erinfo->err_list, rt == -1 ? "unknown RMNSSPEC" : "RMNEWNS refused",
                          rt == -1 ? rmnsspec : rmnewns);
    comm_log(eqid, "send S15F5 RMNSSPEC \"%s\" RMNEWNS \"%s\" -> RMACK %d", rmnsspec ? rmnsspec : "", rmnewns ? rmnewns : "", erinfo->rmack);
    return answer_ptr(eqid, erinfo, callback, upara);
}

/* RMSPACE: the bytes left of the other end's space. */
API(int, GemSendS15F7, 20, (int eqid, const char *objspec, TRCP_S15F8_INFO *erinfo, void *callback, void *upara))
{
    TRCP_S15F8_INFO local;
    if (!table(eqid, T_RCP)) return -1;
    if (!erinfo) erinfo = &local;
    memset(erinfo, 0, sizeof *erinfo);
    lock();
    erinfo->rmspace = space_left(eqid);
    unlock();
    if (!objspec || !objspec[0]) rm_reject(&erinfo->rmack, &erinfo->err_count, &erinfo->err_list, "no OBJSPEC", objspec);
    comm_log(eqid, "send S15F7 OBJSPEC \"%s\" -> RMACK %d RMSPACE %u", objspec ? objspec : "", erinfo->rmack, erinfo->rmspace);
    return answer_ptr(eqid, erinfo, callback, upara);
}

/* RCPSTAT is the recipe's state, RCPVERS the number of times it was stored. */
API(int, GemSendS15F9, 20, (int eqid, const char *rcpspec, TRCP_S15F10_INFO *erinfo, void *callback, void *upara))
{
    TRCP_S15F10_INFO local;
    VEC *v = table(eqid, T_RCP);
    RCP *r;
    char ver[16] = "";
    int i;
    if (!v) return -1;
    if (!erinfo) erinfo = &local;
    memset(erinfo, 0, sizeof *erinfo);
    lock();
    if ((i = vec_find(v, rcpspec)) >= 0) {
        r = v->p[i];
        erinfo->rcpstat = r->i.state;
        snprintf(ver, sizeof ver, "%d", r->rev);
    }
    unlock();
    erinfo->rcpver = copy_str(ver);
    if (i < 0) rm_reject(&erinfo->rmack, &erinfo->err_count, &erinfo->err_list, "unknown RCPSPEC", rcpspec);
    comm_log(eqid, "send S15F9 RCPSPEC \"%s\" -> RMACK %d RCPSTAT %d RCPVERS \"%s\"", rcpspec ? rcpspec : "", erinfo->rmack, erinfo->rcpstat, ver);
    return answer_ptr(eqid, erinfo, callback, upara);
}

API(int, GemSendS15F17, 24, (int eqid, const char *rcpspec, int rcpseccode, TRCP_S15F18_INFO *erinfo, void *callback, void *upara))
{
    TRCP_S15F18_INFO local;
    VEC *v = table(eqid, T_RCP);
    int i;
    if (!v) return -1;
    if (!erinfo) erinfo = &local;
    memset(erinfo, 0, sizeof *erinfo);
    lock();
    if ((i = vec_find(v, rcpspec)) >= 0) s15f18_fill(erinfo, v->p[i], rcpseccode);
    unlock();
    if (i < 0) {
        PrilavelInitTRCP_S15F18_INFO(erinfo, 3, 0, NULL, 0, 0, 0);
        rm_reject(&erinfo->rmack, &erinfo->err_count, &erinfo->err_list, "unknown RCPSPEC", rcpspec);
    }
    comm_log(eqid, "send S15F17 RCPSPEC \"%s\" RCPSECCODE %d -> RMACK %d %d sections", rcpspec ? rcpspec : "", rcpseccode,
             erinfo->rmack, (erinfo->r_count > 0) + erinfo->s_count);
    return answer_ptr(eqid, erinfo, callback, upara);
}
