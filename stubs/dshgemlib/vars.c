/* Stand-in for the native GEM library dshgemlib.dll: status variables, equipment constants, data values, variables and their limits. */
#include "dshgemlib.h"

void vars_config(int eqid, const char *line)
{
}

void vars_reset(int eqid)
{
}
