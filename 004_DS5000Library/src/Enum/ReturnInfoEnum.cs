/*
 * OK is 0 and both storage failures are negative, so among these members a value below zero marks
 * a failure.
 */
using System;

namespace DS5000Library.Enum
{
    public enum ReturnInfoEnum
    {
        OK = 0,
        STORAGE_NOT_EXIT = -1,
        INSUFFICIENT_CAPACITY_STORAGE = -2,
    }
}
