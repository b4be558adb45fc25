namespace DS50RecordCondition
{
    /// <summary>
    /// 記録条件の定数
    /// </summary>
    public static class RecordConditionConstants
    {
        /// <summary>
        /// 現在の記録条件フォルダ名 (holds the one current condition file)
        /// </summary>
        public const string CURRENT_RECORD_CONDITION_DIRECTORY_NAME = "CurrentRecordCondition";
        /// <summary>
        /// 記録条件リストフォルダ名
        /// </summary>
        public const string RECORD_CONDITION_LIST_DIRECTORY_NAME = "RecordConditionList";
        /// <summary>
        /// 現在の記録条件フォルダの共有名
        /// </summary>
        public const string CURRENT_RECORD_CONDITION_SHARE_NAME = "CurrentRecordCondition";
        /// <summary>
        /// 記録条件リストフォルダの共有名
        /// </summary>
        public const string RECORD_CONDITION_LIST_SHARE_NAME = "RecordConditionList";
        /// <summary>
        /// 日時の表示書式 (sorts as text in time order)
        /// </summary>
        public const string DATETIME_DISP_FORMAT = "yyyy/MM/dd HH:mm:ss";
        /// <summary>
        /// DS-5000に登録できる記録条件ファイル数
        /// </summary>
        public const int MAX_RECORD_CONDITION_FILE_COUNT_DS50 = 10;
    }
}
