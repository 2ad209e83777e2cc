/* Stand-in for the native GEM library dshgemlib.dll: remote commands, process programs and recipes. */
#include "dshgemlib.h"

void programs_config(int eqid, const char *line)
{
}

void programs_reset(int eqid)
{
}
