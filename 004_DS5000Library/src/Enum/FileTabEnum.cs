/*
 * Only 0 and 1 are defined; casting any other int gives a value equal to neither member.
 */
using System;

namespace DS5000Library.Enum
{
    public enum FileTabEnum
    {
        //Recordデータ
        Record = 0,
        //Conditionデータ
        Condition = 1
    }
}
