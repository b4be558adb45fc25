/*
 * Holds English message texts as constants. The first two share their names with ReturnInfoEnum's
 * negative members, and UPDATE_SETTING has no enum counterpart.
 */
namespace DS5000Library
{
    public static class ErrorDefine
    {
        public const string STORAGE_NOT_EXIT = "Storage does not exist.";
        public const string INSUFFICIENT_CAPACITY_STORAGE = "Storage space is insufficient.";
        public const string UPDATE_SETTING = "Settings have been changed in hardware. Update the display.";

    }
}
