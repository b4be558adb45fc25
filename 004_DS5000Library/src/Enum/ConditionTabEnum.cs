/*
 * Explicit values 0 to 2 fix each member's integer, so reordering the members does not change what
 * an int cast yields.
 */
using System;

namespace DS5000Library.Enum
{
    public enum ConditionTabEnum
    {
        //入力ch
        Input = 0,
        //校正ch
        Calib = 1,
        //回転ch
        Rev = 2
    }
}
