/* Stand-in for the native GEM library dshgemlib.dll: carriers, ports, substrates and objects. */
#include "dshgemlib.h"

void material_config(int eqid, const char *line)
{
}

void material_reset(int eqid)
{
}
