/* Stand-in for the native GEM library dshgemlib.dll: control jobs and process jobs. */
#include "dshgemlib.h"

void jobs_config(int eqid, const char *line)
{
}

void jobs_reset(int eqid)
{
}
