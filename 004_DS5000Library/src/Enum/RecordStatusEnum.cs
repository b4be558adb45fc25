/*
 * Stop is 0, so default(RecordStatusEnum) and any unassigned field of this type read as Stop.
 */
using System;

namespace DS5000Library.Enum
{
    public enum RecordStatusEnum
    {
        Stop = 0,
        Monitoring = 1,
        Recording = 2
    }
}
