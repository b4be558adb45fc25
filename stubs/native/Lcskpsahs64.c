/*
 * Stand-in for Lcskpsahs64.dll, the licence dongle (HASP) library that
 * Zensatro.Licenses.Common.LcskpsahsWrapper imports.
 * There is no dongle here: every login and every validity check refuses with a
 * non-zero HASP status, so the product's licence check stays in force.
 * Only the entry points that DS5000Controller reaches are exported.
 */
#include <stdint.h>
#include <stdlib.h>

/* HASP status "no licence key attached". */
#define HASP_HASP_NOT_FOUND 7

void *CreateLcskpsahs64(void)
{
    return malloc(1);
}

void Delete(void *handle)
{
    free(handle);
}

int32_t LoginScope(void *handle, uint64_t id)
{
    (void)handle;
    (void)id;
    return HASP_HASP_NOT_FOUND;
}

int32_t IsValid(void *handle)
{
    (void)handle;
    return HASP_HASP_NOT_FOUND;
}

int32_t Logout(void *handle)
{
    (void)handle;
    return HASP_HASP_NOT_FOUND;
}
