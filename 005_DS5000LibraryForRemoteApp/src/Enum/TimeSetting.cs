/*
 * Declares small enums for tabs, record state, return info, sampling mode and level display, each
 * with explicit numbers; ReturnInfoEnum uses negative values for failures.
 */
namespace DS5000LibraryForRemoteApp.Enum
{
    public enum ConditionTabEnum
    {
        Input = 0,
        Calib = 1,
        Rev = 2
    }

    public enum RecordStatusEnum
    {
        Stop = 0,
        Monitoring = 1,
        Recording = 2,
        // The unit's names for the same states (MainView, DS5000CommandDummy)
        Standby = Stop,
        Pause = Monitoring,
        Progress = Recording,
        STOP = Stop,
        START = Monitoring,
        RECORD = Recording
    }

    public enum ReturnInfoEnum
    {
        OK = 0,
        STORAGE_NOT_EXIT = -1,
        INSUFFICIENT_CAPACITY_STORAGE = -2
    }

    public enum FileTabEnum
    {
        Record = 0,
        Condition = 1
    }

    public enum SamplingEnum
    {
        FrequencyRange = 0,
        AudioSample = 1
    }

    public enum LevelDisplayTypeEnum
    {
        Lin = 0,
        Log = 1
    }
}
