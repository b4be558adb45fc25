/*
 * FrequencyRange is 0, making it the value any unassigned field of this type holds.
 */
using System;

namespace DS5000Library.Enum
{
    public enum SamplingEnum
    {
        //対数条件使用周波数
        FrequencyRange = 0,
        //オーディオ周波数
        AudioSample = 1,
    }
}
