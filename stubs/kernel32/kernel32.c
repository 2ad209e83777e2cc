/* Stand-in for the Win32 event calls of kernel32.dll that ObdeLia's PrilavelLimit event monitor
   and the dshgemlib stand-in use: manual- or auto-reset events on pthreads. A closed event is
   marked, not freed: dshgemlib may still hold a limit monitor's event after the monitor closed
   it, and a call on a closed handle then fails, as Win32's do. */
#include <pthread.h>
#include <stdlib.h>
#include <time.h>
#include <errno.h>

#define WAIT_OBJECT_0 0
#define WAIT_TIMEOUT 0x102
#define WAIT_FAILED 0xFFFFFFFF

typedef struct {
    pthread_mutex_t lock;
    pthread_cond_t cond;
    int manual;
    int state;
    int closed;
} EVENT;

void *CreateEvent(int security, int manual, int state, void *name)
{
    EVENT *e = calloc(1, sizeof(EVENT));
    pthread_mutex_init(&e->lock, NULL);
    pthread_cond_init(&e->cond, NULL);
    e->manual = manual;
    e->state = state;
    return e;
}

int SetEvent(void *h)
{
    EVENT *e = h;
    pthread_mutex_lock(&e->lock);
    if (e->closed) return pthread_mutex_unlock(&e->lock), 0;
    e->state = 1;
    pthread_cond_broadcast(&e->cond);
    pthread_mutex_unlock(&e->lock);
    return 1;
}

int ResetEvent(void *h)
{
    EVENT *e = h;
    pthread_mutex_lock(&e->lock);
    if (e->closed) return pthread_mutex_unlock(&e->lock), 0;
    e->state = 0;
    pthread_mutex_unlock(&e->lock);
    return 1;
}

unsigned int WaitForSingleObject(void *h, unsigned long long ms)
{
    EVENT *e = h;
    struct timespec t;
    int rt = 0;
    clock_gettime(CLOCK_REALTIME, &t);
    t.tv_sec += ms / 1000;
    t.tv_nsec += (ms % 1000) * 1000000;
    if (t.tv_nsec >= 1000000000) { t.tv_sec++; t.tv_nsec -= 1000000000; }
    pthread_mutex_lock(&e->lock);
    while (!e->state && !e->closed && rt != ETIMEDOUT) rt = pthread_cond_timedwait(&e->cond, &e->lock, &t);
    rt = e->closed ? WAIT_FAILED : e->state ? WAIT_OBJECT_0 : WAIT_TIMEOUT;
    if (e->state && !e->manual) e->state = 0;
    pthread_mutex_unlock(&e->lock);
    return rt;
}

int CloseHandle(void *h)
{
    EVENT *e = h;
    int rt;
    pthread_mutex_lock(&e->lock);
    rt = !e->closed;
    e->closed = 1;
    pthread_cond_broadcast(&e->cond);
    pthread_mutex_unlock(&e->lock);
    return rt;
}
