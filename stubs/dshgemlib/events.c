/* Stand-in for the native GEM library dshgemlib.dll: collection events, reports, alarms, trace, spooling and terminal services. */
#include "dshgemlib.h"

void events_config(int eqid, const char *line)
{
}

void events_reset(int eqid)
{
}
