namespace DS50RecordCondition
{
    /// <summary>
    /// 記録条件 (one condition file)
    /// </summary>
    public interface IRecordCondition
    {
        string FileName { get; }
        string FilePath { get; }
        string DateCreatedString { get; }
        /// <summary>
        /// 周波数レンジ[Hz]
        /// </summary>
        double FrequencyRange { get; }
        VoltageRangeUnit VoltageRangeUnit { get; }
        RecordConditionInputChannel[] InputChannels { get; }
        RecordConditionRevolutionChannel[] RevChannels { get; }
        /// <summary>
        /// 時間指定で停止有無
        /// </summary>
        bool IsStopBySettingTime { get; }
        /// <summary>
        /// 記録時間[秒]
        /// </summary>
        int RecordingTime { get; }
    }
}
