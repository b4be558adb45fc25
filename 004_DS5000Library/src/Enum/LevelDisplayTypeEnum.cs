/*
 * Lin is 0, so an unassigned field of this type reads as Lin.
 */
using System;

namespace DS5000Library.Enum
{
    public enum LevelDisplayTypeEnum
    {
        Lin = 0,
        Log = 1,
    }
}
