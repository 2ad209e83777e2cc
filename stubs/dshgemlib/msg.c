/* Stand-in for the native GEM library dshgemlib.dll: SECS-II bodies, the receive queues and the
   transactions between two links set up back to back in one process. */
#include <pthread.h>
#include <time.h>
#include <errno.h>
#include "dshgemlib.h"

static pthread_mutex_t mtx = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t reply_cond = PTHREAD_COND_INITIALIZER;
static unsigned int next_trid = 1;

/* Events handed in by the library come from the kernel32 stand-in: the same code signals them. */
#include "../kernel32/kernel32.c"

void lock(void) { pthread_mutex_lock(&mtx); }
void unlock(void) { pthread_mutex_unlock(&mtx); }

/* ---------------------------------------------------------------- SECS-II items */

int fmt_size(int fmt)
{
    switch (fmt) {
    case F_L: return 0;
    case F_I2: case F_U2: return 2;
    case F_I4: case F_U4: case F_F4: return 4;
    case F_I8: case F_U8: case F_F8: return 8;
    default: return 1;
    }
}

void sw_init(SW *w, unsigned char *buf, int cap)
{
    w->buf = cap < 0 ? NULL : buf;
    w->len = 0;
    w->cap = cap;
}

static int sw_room(SW *w, int n)
{
    if (w->cap >= 0) return w->len + n <= w->cap ? 0 : -1;
    w->buf = realloc(w->buf, w->len + n);
    return 0;
}

/* Appends one item: count elements of the format (items for a list), data in host byte order. */
int sw_item(SW *w, int fmt, const void *data, int count)
{
    int es = fmt_size(fmt), n = fmt == F_L ? count : es * count, nlb, i;
    nlb = n > 0xffff ? 3 : n > 0xff ? 2 : 1;
    if (sw_room(w, 1 + nlb + (fmt == F_L ? 0 : n)) < 0) return -1;
    w->buf[w->len++] = (unsigned char)(fmt << 2 | nlb);
    for (i = nlb - 1; i >= 0; i--) w->buf[w->len++] = (unsigned char)(n >> (8 * i));
    if (fmt != F_L)
        for (i = 0; i < n; i++) w->buf[w->len++] = ((const unsigned char *)data)[i / es * es + es - 1 - i % es];
    return 0;
}

int sw_list(SW *w, int count) { return sw_item(w, F_L, NULL, count); }
int sw_str(SW *w, const char *s) { return sw_item(w, F_A, s ? s : "", s ? (int)strlen(s) : 0); }
/* An id item of kind x in the format set for that kind (U4 unless set). */
int sw_id(SW *w, int x, unsigned int v)
{
    int f = GemGetDataFormat(x);
    union { unsigned char c; unsigned short s; unsigned int i; unsigned long long l; float f4; double f8; } u;
    char text[16];
    switch (f) {
    case F_A: case F_J: snprintf(text, sizeof text, "%u", v); return sw_item(w, f, text, strlen(text));
    case F_F4: u.f4 = (float)v; break;
    case F_F8: u.f8 = v; break;
    case F_I8: case F_U8: u.l = v; break;
    case F_I4: case F_U4: u.i = v; break;
    case F_I2: case F_U2: u.s = (unsigned short)v; break;
    default: u.c = (unsigned char)v;
    }
    return sw_item(w, f, &u, 1);
}

int sw_bin(SW *w, int v) { unsigned char b = (unsigned char)v; return sw_item(w, F_B, &b, 1); }

/* A body written into the caller's buffer is copied into the message's own block: the caller's
   buffer may be a managed array, which may move once the call has returned. */
void sw_msg(SW *w, DSHMSG *m, int s, int f, int wbit)
{
    m->stream = s;
    m->function = f;
    m->wbit = wbit;
    m->length = w->len;
    if (w->cap < 0) m->buffer = w->buf;
    else {
        m->buffer = realloc(m->buffer, w->len > 0 ? w->len : 1);
        memcpy(m->buffer, w->buf, w->len);
    }
}

void sr_init(SR *r, const DSHMSG *m)
{
    r->p = m ? m->buffer : NULL;
    r->len = m && m->buffer ? m->length : 0;
    r->pos = 0;
}

/* Reads one item header and its data: count is the element count (items for a list); value, when
   asked for, gets a malloc'd copy in host byte order with a closing 0 byte. */
int sr_item(SR *r, int *fmt, int *count, void **value)
{
    int f, nlb, n = 0, es, i;
    unsigned char *v;
    if (r->pos >= r->len) return -1;
    f = r->p[r->pos] >> 2;
    nlb = r->p[r->pos++] & 3;
    if (r->pos + nlb > r->len) return -1;
    for (i = 0; i < nlb; i++) n = n << 8 | r->p[r->pos++];
    es = fmt_size(f);
    if (fmt) *fmt = f;
    if (count) *count = f == F_L ? n : n / es;
    if (f == F_L) { if (value) *value = NULL; return 0; }
    if (r->pos + n > r->len) return -1;
    if (value) {
        v = malloc(n + 1);
        for (i = 0; i < n; i++) v[i] = r->p[r->pos + i / es * es + es - 1 - i % es];
        v[n] = 0;
        *value = v;
    }
    r->pos += n;
    return 0;
}

int sr_list(SR *r)
{
    int f, n;
    if (sr_item(r, &f, &n, NULL) < 0 || f != F_L) return -1;
    return n;
}

char *sr_str(SR *r)
{
    int f, n;
    void *v;
    if (sr_item(r, &f, &n, &v) < 0 || f == F_L) return NULL;
    return v;
}

long long value_int(int fmt, const void *v)
{
    switch (fmt) {
    case F_I1: return *(const signed char *)v;
    case F_I2: return *(const short *)v;
    case F_U2: return *(const unsigned short *)v;
    case F_I4: return *(const int *)v;
    case F_U4: return *(const unsigned int *)v;
    case F_I8: case F_U8: return *(const long long *)v;
    case F_F4: return (long long)*(const float *)v;
    case F_F8: return (long long)*(const double *)v;
    default: return *(const unsigned char *)v;
    }
}

/* The first element of a numeric item (any format), 0 where there is none. */
unsigned int sr_uint(SR *r)
{
    int f, n;
    void *v;
    unsigned int x = 0;
    if (sr_item(r, &f, &n, &v) < 0 || f == F_L) return 0;
    if (n > 0) x = (unsigned int)value_int(f, v);
    free(v);
    return x;
}

static void sml_item(SR *r, char *out, int size)
{
    int f, n, i, k = strlen(out);
    void *v;
    if (k >= size - 40 || sr_item(r, &f, &n, &v) < 0) return;
    if (f == F_L) {
        snprintf(out + k, size - k, "<L%d", n);
        for (i = 0; i < n; i++) { strcat(out, " "); sml_item(r, out, size); }
        strcat(out, ">");
        return;
    }
    if (f == F_A || f == F_J) snprintf(out + k, size - k, "<A \"%.*s\">", size - k - 8, (char *)v);
    else {
        snprintf(out + k, size - k, "<%s", f == F_B ? "B" : f == F_BOOL ? "BOOLEAN" : f == F_F4 || f == F_F8 ? "F" : f >= F_U8 ? "U" : "I");
        for (i = 0; i < n && (int)strlen(out) < size - 40; i++) {
            k = strlen(out);
            if (f == F_F4) snprintf(out + k, size - k, " %g", ((float *)v)[i]);
            else if (f == F_F8) snprintf(out + k, size - k, " %g", ((double *)v)[i]);
            else snprintf(out + k, size - k, " %lld", value_int(f, (char *)v + i * fmt_size(f)));
        }
        strcat(out, ">");
    }
    free(v);
}

/* The body as SML text for the communication log. */
void sml(char *out, int size, const DSHMSG *m)
{
    SR r;
    out[0] = 0;
    sr_init(&r, m);
    while (r.pos < r.len && (int)strlen(out) < size - 40) sml_item(&r, out, size);
}

/* A malloc'd copy of s, NULL for NULL. */
char *copy_str(const char *s)
{
    return s ? strdup(s) : NULL;
}

/* Frees n strings and the list that holds them. */
void free_strs(char **l, int n)
{
    int i;
    for (i = 0; l && i < n; i++) free(l[i]);
    free(l);
}

/* ---------------------------------------------------------------- messages */

DSHMSG *msg_new(int s, int f, const unsigned char *body, int len)
{
    DSHMSG *m = calloc(1, sizeof(DSHMSG));
    m->stream = s;
    m->function = f;
    m->length = len;
    if (len > 0) {
        m->buffer = malloc(len);
        memcpy(m->buffer, body, len);
    }
    return m;
}

/* The message gets a block of len bytes of its own for the items put into it (buff, often a
   managed array, may move after the call); PrilavelFreeMsg releases it once it has been sent. */
API(void, PrilavelSetupMsgForSend, 24, (DSHMSG *m, int s, int f, int wbit, unsigned char *buff, int len))
{
    m->stream = s;
    m->function = f;
    m->wbit = wbit;
    m->length = 0;
    m->buffer = realloc(m->buffer, len > 0 ? len : 1);
}

/* The body of a message. */
API(unsigned char *, PrilavelGetVbPtr, 4, (DSHMSG *m))
{
    return m ? m->buffer : NULL;
}

API(void, PrilavelFreeMsg, 4, (DSHMSG *m))
{
    if (!m) return;
    free(m->buffer);
    m->buffer = NULL;
    m->length = 0;
}

API(void, PrilavelFreeMem, 4, (void *p))
{
    free(p);
}

static void log_msg(int eqid, const char *dir, unsigned int trid, const DSHMSG *m)
{
    char body[1024];
    sml(body, sizeof body, m);
    comm_log(eqid, "%s S%dF%d trid %u %s", dir, m->stream, m->function, trid, body);
}

API(void, GemInitSecsMsgReq, 12, (int eqid, int count, void *evt))
{
    EQ *eq = eq_get(eqid);
    if (!eq) return;
    eq->q_max = count;
    eq->q_event = evt;
}

API(int, GemRegSecsMsg, 20, (int eqid, int s, int f, int queue_flag, void *callback))
{
    EQ *eq = eq_get(eqid);
    if (!eq || s < 0 || s > 127 || f < 0 || f > 255) return -1;
    lock();
    eq->reg_sf = realloc(eq->reg_sf, (eq->reg_count + 1) * sizeof(int));
    eq->reg_sf[eq->reg_count++] = s * 256 + f;
    unlock();
    return 0;
}

static int registered(EQ *eq, int s, int f)
{
    int i;
    for (i = 0; i < eq->reg_count; i++) if (eq->reg_sf[i] == s * 256 + f) return 1;
    return 0;
}

API(int, GemCheckMsgQueueList, 4, (int eqid))
{
    EQ *eq = eq_get(eqid);
    QENTRY *e;
    int n = 0;
    if (!eq) return -1;
    lock();
    for (e = eq->queue; e; e = e->next) n++;
    unlock();
    return n;
}

/* Pending transactions: a primary delivered to a peer, waiting for its reply. */
typedef struct TRANS {
    unsigned int trid;
    int from, to;
    CB_MSG callback;
    void *upara;
    int waiting;
    DSHMSG *reply;
    struct TRANS *next;
} TRANS;
static TRANS *trans;

API(int, GemGetSecsMsgReq, 8, (int eqid, TMSG_QUEUE_INFO *info))
{
    EQ *eq = eq_get(eqid);
    QENTRY *e;
    if (!eq) return -1;
    lock();
    e = eq->queue;
    if (e) eq->queue = e->next;
    unlock();
    if (!e) return -1;
    info->trid = e->trid;
    info->smsg = e->msg;
    free(e);
    return 0;
}

int D_CheckTridBusy(unsigned int trid)
{
    TRANS *t;
    int busy = 0;
    lock();
    for (t = trans; t; t = t->next) if (t->trid == trid && !t->reply) busy = 1;
    unlock();
    return busy;
}

int D_CheckReady(int device)
{
    int i;
    for (i = 0; i < eq_max; i++)
        if (eqs[i].active && eqs[i].device == device) return eqs[i].state == ST_COMMUNICATING;
    return 0;
}

/* Puts a primary into the peer's receive queue when the peer has registered its stream and
   function; returns its transaction id, or 0 when no peer takes it. */
static unsigned int deliver(int eqid, const DSHMSG *m, CB_MSG callback, void *upara, TRANS **tp)
{
    EQ *eq = eq_get(eqid), *peer = eq ? eq_get(eq->peer) : NULL;
    QENTRY *e, **q;
    TRANS *t;
    unsigned int trid;
    int n = 0;
    if (!peer || !registered(peer, m->stream, m->function)) return 0;
    lock();
    for (q = &peer->queue; *q; q = &(*q)->next) n++;
    if (peer->q_max > 0 && n >= peer->q_max) { unlock(); return 0; }
    e = calloc(1, sizeof(QENTRY));
    e->trid = next_trid++;
    e->msg = msg_new(m->stream, m->function, m->buffer, m->length);
    e->msg->wbit = m->wbit;
    *q = e;
    if (m->wbit) {
        t = calloc(1, sizeof(TRANS));
        t->trid = e->trid;
        t->from = eqid;
        t->to = eq->peer;
        t->callback = callback;
        t->upara = upara;
        t->waiting = !callback;
        t->next = trans;
        trans = t;
        if (tp) *tp = t;
    }
    trid = e->trid;             /* e is the receiver's once unlocked */
    unlock();
    log_msg(eqid, "send", trid, m);
    log_msg(eq->peer, "recv", trid, m);
    if (peer->q_event) SetEvent(peer->q_event);
    return trid;
}

/* Sends a primary. The peer link answers through its receive queue; with no peer the other end
   answers SxF0 (transaction aborted). With a callback the reply comes through it, else into
   *rmsg before returning (10 s at most). */
API(int, GemSendPrimary, 20, (int eqid, DSHMSG *smsg, DSHMSG **rmsg, CB_MSG callback, void *upara))
{
    EQ *eq = eq_get(eqid);
    TRANS *t = NULL, **pp;
    DSHMSG *reply;
    struct timespec ts;
    unsigned int trid;
    int rt = 0;
    if (!eq || !smsg) return -1;
    smsg->wbit = 1;
    trid = deliver(eqid, smsg, callback, upara, &t);
    if (trid && callback) return 0;
    if (!trid) {
        log_msg(eqid, "send", 0, smsg);
        reply = msg_new(smsg->stream, 0, NULL, 0);
        log_msg(eqid, "recv", 0, reply);
        if (callback) {
            callback(eqid, 0, reply, upara);
            free(reply);
        }
        else if (rmsg) *rmsg = reply;
        return 0;
    }
    clock_gettime(CLOCK_REALTIME, &ts);
    ts.tv_sec += 10;
    lock();
    while (!t->reply && rt != ETIMEDOUT) rt = pthread_cond_timedwait(&reply_cond, &mtx, &ts);
    for (pp = &trans; *pp; pp = &(*pp)->next) if (*pp == t) { *pp = t->next; break; }
    unlock();
    reply = t->reply;
    free(t);
    if (!reply) return -1;
    if (rmsg) *rmsg = reply;
    else { PrilavelFreeMsg(reply); free(reply); }
    return 0;
}

/* Sends the reply to a received primary: it goes back to the link that sent the primary. The
   sent message is then handed to callback, which frees it. */
API(int, PrilavelResponseSxFy, 16, (int eqid, unsigned int trid, DSHMSG *rmsg, CB_RSP callback))
{
    TRANS *t, **pp;
    DSHMSG *copy;
    if (!eq_get(eqid) || !rmsg) return -1;
    log_msg(eqid, "send", trid, rmsg);
    lock();
    for (pp = &trans; *pp && (*pp)->trid != trid; pp = &(*pp)->next);
    t = *pp;
    if (t && !t->waiting) *pp = t->next;
    unlock();
    if (t) {
        copy = msg_new(rmsg->stream, rmsg->function, rmsg->buffer, rmsg->length);
        log_msg(t->from, "recv", trid, copy);
        if (t->waiting) {
            lock();
            t->reply = copy;
            pthread_cond_broadcast(&reply_cond);
            unlock();
        }
        else {
            if (t->callback) t->callback(t->from, 0, copy, t->upara);
            free(copy);
            free(t);
        }
    }
    if (callback) callback(eqid, rmsg);
    return 0;
}

/* Transactions of one link: primaries it sent that wait for their reply (send), and primaries it
   received that wait in its queue or for its reply (recv). */
static int busy_list(int eqid, int sent, unsigned int *list)
{
    TRANS *t;
    QENTRY *e;
    EQ *eq = eq_get(eqid);
    int n = 0;
    if (!eq) return -1;
    lock();
    for (t = trans; t; t = t->next)
        if (!t->reply && (sent ? t->from : t->to) == eqid) { if (list) list[n] = t->trid; n++; }
    if (!sent)
        for (e = eq->queue; e; e = e->next)
            if (!e->msg->wbit) { if (list) list[n] = e->trid; n++; }
    unlock();
    return n;
}

API(int, GemAnySendReqTransaction, 4, (int eqid)) { return busy_list(eqid, 1, NULL); }
API(int, GemAnyRecvReqTransaction, 4, (int eqid)) { return busy_list(eqid, 0, NULL); }
API(int, GemGetSendReqMgrTabInfo, 8, (int eqid, unsigned int *buff)) { return busy_list(eqid, 1, buff); }
API(int, GemGetRecvReqMgrTabInfo, 8, (int eqid, unsigned int *buff)) { return busy_list(eqid, 0, buff); }

/* Replies are handed on as they arrive and responses go out at once: neither waits in a queue. */
API(int, GemAnyRecvRspTransaction, 4, (int eqid)) { return eq_get(eqid) ? 0 : -1; }
API(int, GemAnySendRspTransaction, 4, (int eqid)) { return eq_get(eqid) ? 0 : -1; }

/* A link set up anew or ended drops its queue, its registrations and the transactions not
   waited for that it takes part in. */
void msg_reset(int eqid)
{
    EQ *eq = &eqs[eqid];
    TRANS **pp = &trans, *t;
    QENTRY *e;
    lock();
    while ((e = eq->queue)) {
        eq->queue = e->next;
        PrilavelFreeMsg(e->msg);
        free(e->msg);
        free(e);
    }
    free(eq->reg_sf);
    eq->reg_sf = NULL;
    eq->reg_count = 0;
    while ((t = *pp)) {
        if (!t->waiting && (t->from == eqid || t->to == eqid)) { *pp = t->next; free(t); }
        else pp = &t->next;
    }
    unlock();
}
