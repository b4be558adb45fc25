/*
 * Maps failure codes to fixed messages: GetErrorMessage switches on a ReturnCode and returns the
 * matching constant.
 */
namespace DS5000LibraryForRemoteApp
{
    /// <summary>
    /// Zero means success and each failure is a distinct negative value; the numbers differ from
    /// ReturnInfoEnum, where -2 means insufficient capacity rather than a state change.
    /// </summary>
    public enum ReturnCode
    {
        Success = 0,
        StorageNotExit = -1,
        StateChanged = -2,
        InsufficientCapacityStorage = -3,
        UpdateSetting = -4,
        ErrorDialogDisplaying = -5
    }

    /// <summary>
    /// DO NOT change error message without review
    /// </summary>
    public static class ErrorDefine
    {
        /// <summary>
        /// Being const, these strings are copied into callers in other assemblies at compile time,
        /// so a change reaches them only after they are rebuilt.
        /// </summary>
        public const string STORAGE_NOT_EXIT = "Storage does not exist.";
        public const string STATE_CHANGED = "State has been changed in hardware. Update the display.";
        public const string INSUFFICIENT_CAPACITY_STORAGE = "Storage space is insufficient.";
        public const string UPDATE_SETTING = "Settings have been changed in hardware. Update the display.";
        public const string ERROR_DIALOG_DISPLAYING = "An error occurred. Check the status of DS-5000.";

        /// <summary>
        /// Success and any undefined value, e.g. (ReturnCode)-9, fall through the switch and return
        /// string.Empty, never null.
        /// </summary>
        public static string GetErrorMessage(ReturnCode errorCode)
        {
            string errorMessage = string.Empty;
            switch (errorCode)
            {
                case ReturnCode.StorageNotExit:
                    errorMessage = STORAGE_NOT_EXIT;
                    break;
                case ReturnCode.StateChanged:
                    errorMessage = STATE_CHANGED;
                    break;
                case ReturnCode.InsufficientCapacityStorage:
                    errorMessage = INSUFFICIENT_CAPACITY_STORAGE;
                    break;
                case ReturnCode.UpdateSetting:
                    errorMessage = UPDATE_SETTING;
                    break;
                case ReturnCode.ErrorDialogDisplaying:
                    errorMessage = ERROR_DIALOG_DISPLAYING;
                    break;
            }
            return errorMessage;
        }
    }
}
