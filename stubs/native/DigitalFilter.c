/*
 * Stand-in for Zensatro.Library.DigitalFilter.dll, the native filter library
 * that Zensatro.DS5000Control.DigitalFilterWrapper imports.
 * Plain: filtering passes the input through at the requested output length
 * (the tacho separation output follows its input), and the trigger-pulse filter
 * marks each sample where the input crosses the set level on the set slope
 * (level, slope and range are all a handle keeps). Only the entry points that
 * DataAcquirer reaches are exported.
 */
#include <stdint.h>
#include <stdlib.h>

#define TRIGGER_POSITIVE_DITECTION 1
#define TRIG_SLOPE_PLUS 0   /* TrigSlope.Plus; TrigSlope.Minus is 1 */

typedef struct {
    int32_t trig_slope;
    double trig_level;      /* percent of the amplitude range */
    double amp_range;
    int has_previous;
    double previous;        /* last input of the previous block */
} digital_filter;

void *Create(void)
{
    return calloc(1, sizeof(digital_filter));
}

void Delete(void *handle)
{
    free(handle);
}

void Reset(void *handle)
{
    ((digital_filter *)handle)->has_previous = 0;
}

void SetTachoDsextin(void *handle, double inSmpFreq, int32_t dexType)
{
    (void)handle;
    (void)inSmpFreq;
    (void)dexType;
}

void SetTriggerPulse(void *handle, double inSmpFreq, int32_t trigSlope, double trigLevel, double trigHyst, double ampRange)
{
    digital_filter *f = handle;
    (void)inSmpFreq;
    (void)trigHyst;
    f->trig_slope = trigSlope;
    f->trig_level = trigLevel;
    f->amp_range = ampRange;
}

static int min_len(int outDatLen, int datLen)
{
    return outDatLen < datLen ? outDatLen : datLen;
}

int DoFilterFloatFloat(void *handle, float *outDat, int outDatLen, const float *datBuf, int datLen, const float *optDat)
{
    int n = min_len(outDatLen, datLen);
    (void)handle;
    (void)optDat;
    for (int i = 0; i < n; i++)
        outDat[i] = datBuf[i];
    return n;
}

int DoFilterDoubleLong(void *handle, int32_t *outDat, int outDatLen, const double *datBuf, int datLen, const float *optDat)
{
    digital_filter *f = handle;
    double level = f->amp_range * f->trig_level / 100.0;
    int n = min_len(outDatLen, datLen);
    (void)optDat;
    for (int i = 0; i < n; i++) {
        double before = i > 0 ? datBuf[i - 1] : f->previous;
        int crossed = 0;
        if (i > 0 || f->has_previous) {
            if (f->trig_slope == TRIG_SLOPE_PLUS)
                crossed = before < level && datBuf[i] >= level;
            else
                crossed = before > level && datBuf[i] <= level;
        }
        outDat[i] = crossed ? TRIGGER_POSITIVE_DITECTION : 0;
    }
    if (n > 0) {
        f->previous = datBuf[n - 1];
        f->has_previous = 1;
    }
    return n;
}
