/*
 * Collects command-name strings as public static fields of one static class, so code can refer to
 * a field instead of retyping the text. Every SEND_ field holds a value that starts with Send, and
 * every RECEIVE_ field holds one that starts with Receive. The rest of each value is usually the
 * field name in PascalCase, with the exceptions noted below. Most SEND_ entries have a RECEIVE_
 * entry with a matching name, while some sends and receives stand alone. No two fields hold the
 * same string.
 */
namespace DS5000Library
{
    /// <summary>
    /// Entries are grouped by topic rather than sorted, with SEND_ blocks followed by their
    /// RECEIVE_ block. When tracing a message, search by string value, since several field names
    /// differ from their values.
    /// </summary>
    public static class CommandName
    {
        /// <summary>
        /// These five SEND_GET_RECORD_ fields match the five RECEIVE_RECORD_ fields further down,
        /// whose names and values leave out the word Get.
        /// </summary>
        public static string SEND_GET_RECORD_STATUS = "SendGetRecordStatus";
        public static string SEND_GET_RECORD_FILE_COUNT = "SendGetRecordFileCount";
        public static string SEND_GET_RECORD_FREQUENCY_RANGE = "SendGetRecordFrequencyRange";
        /// <summary>
        /// SEND_GET_RECORD_TIME (SendGetRecordTime), SEND_GET_RECORDING_TIME (SendGetRecordingTime)
        /// and SEND_GET_FILE_RECORDING_TIME hold three different strings, so pick by exact value.
        /// </summary>
        public static string SEND_GET_RECORD_TIME = "SendGetRecordTime";
        public static string SEND_GET_RECORD_FILE_NAME = "SendGetRecordFileName";
        public static string SEND_GET_INPUT_CH_COUNT = "SendGetInputChCount";
        public static string SEND_GET_INPUT_CH_LEVELS = "SendGetInputChLevels";
        public static string SEND_GET_INPUT_CH_RANGE_VALUES = "SendGetInputChRangeValues";
        public static string SEND_GET_INPUT_CH_ENABLED = "SendGetInputChEnabled";
        /// <summary>
        /// SEND_GET_EXT_CH_COUNT and SEND_GET_INPUT_EXT_CH_COUNT are separate entries with distinct
        /// values and should not be treated as one.
        /// </summary>
        public static string SEND_GET_EXT_CH_COUNT = "SendGetExtChCount";
        public static string SEND_GET_EXT_CH_REV_SPEED_VALUES = "SendGetExtChRevSpeedValues";
        public static string SEND_GET_OVER_RANGE_CHS = "SendGetOverRangeChs";
        /// <summary>
        /// The All part of this name is mixed case while the value reads AllChs, so refer to the
        /// field by its exact spelling.
        /// </summary>
        public static string SEND_GET_OVER_RANGE_All_CHS = "SendGetOverRangeAllChs";
        public static string SEND_GET_INPUT_CH_HOLD_LEVELS = "SendGetInputChHoldLevels";
        public static string SEND_GET_INPUT_EXT_CH_COUNT = "SendGetInputExtChCount";
        public static string SEND_GET_MARKER_COUNT = "SendGetMarkerCount";
        /// <summary>
        /// SEND_SET_MARKER has no RECEIVE_ entry of its own; only the marker count query has one,
        /// RECEIVE_GET_MARKER_COUNT.
        /// </summary>
        public static string SEND_SET_MARKER = "SendSetMarker";
        /// <summary>
        /// The three recording control sends match by name RECEIVE_START_OK, RECEIVE_STOP_OK and
        /// RECEIVE_RECORDING_OK at the end of the class, not any RECEIVE_ field in this block.
        /// </summary>
        public static string SEND_START_RECORDING = "SendStartRecording";
        public static string SEND_STOP_RECORDING = "SendStopRecording";
        public static string SEND_RECORDING = "SendRecording";
        /// <summary>
        /// Unlike the other receive names, these five drop Get from both name and value:
        /// SEND_GET_RECORD_STATUS holds SendGetRecordStatus, but this field holds
        /// ReceiveRecordStatus.
        /// </summary>
        public static string RECEIVE_RECORD_STATUS = "ReceiveRecordStatus";
        public static string RECEIVE_RECORD_FILE_COUNT = "ReceiveRecordFileCount";
        public static string RECEIVE_RECORD_FREQUENCY_RANGE = "ReceiveRecordFrequencyRange";
        public static string RECEIVE_RECORD_TIME = "ReceiveRecordTime";
        public static string RECEIVE_RECORD_FILE_NAME = "ReceiveRecordFileName";
        public static string RECEIVE_GET_MARKER_COUNT = "ReceiveGetMarkerCount";
        public static string RECEIVE_GET_INPUT_CH_COUNT = "ReceiveGetInputChCount";
        public static string RECEIVE_GET_INPUT_CH_LEVELS = "ReceiveGetInputChLevels";
        public static string RECEIVE_GET_INPUT_CH_RANGE_VALUES = "ReceiveGetInputChRangeValues";
        public static string RECEIVE_GET_INPUT_CH_ENABLED = "ReceiveGetInputChEnabled";
        public static string RECEIVE_GET_EXT_CH_COUNT = "ReceiveGetExtChCount";
        public static string RECEIVE_GET_EXT_CH_REV_SPEED_VALUES = "ReceiveGetExtChRevSpeedValues";
        public static string RECEIVE_GET_OVER_RANGE_CHS = "ReceiveGetOverRangeChs";
        /// <summary>
        /// The field name ends in All_CH, singular, but its value ends in AllChs, the same ending
        /// as SEND_GET_OVER_RANGE_All_CHS, so string matching sees the plural form.
        /// </summary>
        public static string RECEIVE_GET_OVER_RANGE_All_CH = "ReceiveGetOverRangeAllChs";
        public static string RECEIVE_GET_INPUT_CH_HOLD_LEVELS = "ReceiveGetInputChHoldLevels";
        public static string RECEIVE_GET_INPUT_EXT_CH_COUNT = "ReceiveGetInputExtChCount";
        public static string SEND_GET_INPUT_CHANNEL = "SendGetInputChannel";
        /// <summary>
        /// This field and SEND_REGISTER_VOLGATE_RANGE spell VOLGATE in the name but Volt in the
        /// value. A text search for VoltRange finds the values, not these names.
        /// </summary>
        public static string SEND_GET_VOLGATE_RANGE = "SendGetVoltRange";
        public static string SEND_REGISTER_VOLGATE_RANGE = "SendRegisterVoltRange";
        public static string SEND_GET_SETTING_INPUT_CHANNEL = "SendGetSettingInputChannel";
        public static string SEND_GET_SAMPLING_TYPE = "SendGetSamplingType";
        /// <summary>
        /// SEND_SET_SAMPLING has no RECEIVE_ entry; only the GET sampling queries below have one.
        /// </summary>
        public static string SEND_SET_SAMPLING = "SendSetSampling";
        /// <summary>
        /// Plural and singular pairs differ only by a final s in both name and value (Ranges and
        /// Range, Samples and Sample), so a one-letter slip selects the other entry.
        /// </summary>
        public static string SEND_GET_SAMPLING_FREQUENCY_RANGES = "SendGetSamplingFrequencyRanges";
        public static string SEND_GET_SAMPLING_FREQUENCY_RANGE = "SendGetSamplingFrequencyRange";
        public static string SEND_GET_SAMPLING_AUDIO_SAMPLES = "SendGetSamplingAudioSamples";
        public static string SEND_GET_SAMPLING_AUDIO_SAMPLE = "SendGetSamplingAudioSample";
        public static string SEND_GET_STOP_RECORDING_ONOFF = "SendGetStopRecordingOnOff";
        /// <summary>
        /// Only the GET halves of the on/off and recording-time pairs have RECEIVE_ entries.
        /// SEND_SET_STOP_RECORDING_ONOFF and SEND_SET_RECORDING_TIME stand alone.
        /// </summary>
        public static string SEND_SET_STOP_RECORDING_ONOFF = "SendSetStopRecordingOnOff";
        public static string SEND_GET_RECORDING_TIME = "SendGetRecordingTime";
        public static string SEND_SET_RECORDING_TIME = "SendSetRecordingTime";
        /// <summary>
        /// The SETTING variants repeat the earlier input and over-range names with Setting inserted
        /// after Get. This gives separate strings, such as SendGetSettingInputChLevels beside
        /// SendGetInputChLevels.
        /// </summary>
        public static string SEND_GET_SETTING_INPUT_EXT_CH_COUNT = "SendGetSettingInputExtChCount";
        public static string SEND_GET_SETTING_INPUT_CH_LEVELS = "SendGetSettingInputChLevels";
        public static string SEND_GET_SETTING_INPUT_CH_RANGE_VALUES = "SendGetSettingInputChRangeValues";
        public static string SEND_GET_SETTING_INPUT_CH_ENABLED = "SendGetSettingInputChEnabled";
        public static string SEND_GET_SETTING_EXT_CH_REV_SPEED_VALUES = "SendGetSettingExtChRevSpeedValues";
        public static string SEND_GET_SETTING_OVER_RANGE_CHS = "SendGetSettingOverRangeChs";
        public static string SEND_GET_SETTING_OVER_RANGE_All_CHS = "SendGetSettingOverRangeAllChs";
        public static string RECEIVE_GET_INPUT_CHANNEL = "ReceiveGetInputChannel";
        public static string RECEIVE_GET_VOLGATE_RANGE = "ReceiveGetVoltRange";
        public static string RECEIVE_GET_SETTING_INPUT_CHANNEL = "ReceiveGetSettingInputChannel";
        public static string RECEIVE_GET_SAMPLING_TYPE = "ReceiveGetSamplingType";
        public static string RECEIVE_GET_SAMPLING_FREQUENCY_RANGES = "ReceiveGetSamplingFrequencyRanges";
        public static string RECEIVE_GET_SAMPLING_FREQUENCY_RANGE = "ReceiveGetSamplingFrequencyRange";
        public static string RECEIVE_GET_SAMPLING_AUDIO_SAMPLES = "ReceiveGetSamplingAudioSamples";
        public static string RECEIVE_GET_SAMPLING_AUDIO_SAMPLE = "ReceiveGetSamplingAudioSample";
        public static string RECEIVE_GET_STOP_RECORDING_ONOFF = "ReceiveGetStopRecordingOnOff";
        public static string RECEIVE_GET_RECORDING_TIME = "ReceiveGetRecordingTime";
        public static string RECEIVE_GET_SETTING_INPUT_EXT_CH_COUNT = "ReceiveGetSettingInputExtChCount";
        public static string RECEIVE_GET_SETTING_INPUT_CH_LEVELS = "ReceiveGetSettingInputChLevels";
        public static string RECEIVE_GET_SETTING_INPUT_CH_RANGE_VALUES = "ReceiveGetSettingInputChRangeValues";
        public static string RECEIVE_GET_SETTING_INPUT_CH_ENABLED = "ReceiveGetSettingInputChEnabled";
        public static string RECEIVE_GET_SETTING_EXT_CH_REV_SPEED_VALUES = "ReceiveGetSettingExtChRevSpeedValues";
        public static string RECEIVE_GET_SETTING_OVER_RANGE_CHS = "ReceiveGetSettingOverRangeChs";
        /// <summary>
        /// As with RECEIVE_GET_OVER_RANGE_All_CH, the name ends in CH but the value ends in AllChs.
        /// </summary>
        public static string RECEIVE_GET_SETTING_OVER_RANGE_All_CH = "ReceiveGetSettingOverRangeAllChs";
        /// <summary>
        /// Each SEND_GET_ in this group has a RECEIVE_GET_ entry with the same suffix below, while
        /// SEND_LOAD_SELECTED_CONDITION has none.
        /// </summary>
        public static string SEND_GET_RECORDABLE_TIME = "SendGetRecordableTime";
        public static string SEND_GET_FILE_COUNT = "SendGetFileCount";
        public static string SEND_GET_RECORDING_DATA_LIST = "SendGetRecordingDataList";
        public static string SEND_GET_CURRENT_CONDITION = "SendGetCurrentCondition";
        public static string SEND_GET_CONDITION_DATA_LIST = "SendGetConditionDataList";
        public static string SEND_LOAD_SELECTED_CONDITION = "SendLoadSelectedCondition";
        public static string SEND_GET_INPUT_CH_LIST = "SendGetInputChList";
        public static string SEND_GET_CALIB_CH_LIST = "SendGetCalibChList";
        public static string SEND_GET_REV_CH_LIST = "SendGetRevChList";
        /// <summary>
        /// FREQ in the name becomes Frequency in the value, SendGetFileFrequencyRange, and the
        /// RECEIVE_ partner does the same.
        /// </summary>
        public static string SEND_GET_FILE_FREQ_RANGE = "SendGetFileFrequencyRange";
        public static string SEND_GET_FILE_STOP_RECORDING_ONOFF = "SendGetFileStopRecordingOnOff";
        public static string SEND_GET_FILE_RECORDING_TIME = "SendGetFileRecordingTime";
        public static string RECEIVE_GET_RECORDABLE_TIME = "ReceiveGetRecordableTime";
        public static string RECEIVE_GET_FILE_COUNT = "ReceiveGetFileCount";
        public static string RECEIVE_GET_RECORDING_DATA_LIST = "ReceiveGetRecordingDataList";
        public static string RECEIVE_GET_CURRENT_CONDITION = "ReceiveGetCurrentCondition";
        public static string RECEIVE_GET_CONDITION_DATA_LIST = "ReceiveGetConditionDataList";
        public static string RECEIVE_GET_INPUT_CH_LIST = "ReceiveGetInputChList";
        public static string RECEIVE_GET_CALIB_CH_LIST = "ReceiveGetCalibChList";
        public static string RECEIVE_GET_REV_CH_LIST = "ReceiveGetRevChList";
        public static string RECEIVE_GET_FILE_FREQ_RANGE = "ReceiveGetFileFrequencyRange";
        public static string RECEIVE_GET_FILE_STOP_RECORDING_ONOFF = "ReceiveGetFileStopRecordingOnOff";
        public static string RECEIVE_GET_FILE_RECORDING_TIME = "ReceiveGetFileRecordingTime";
        /// <summary>
        /// From here to the end, no RECEIVE_ entry has a SEND_ field with the same suffix. The last
        /// three match the recording control sends by name only.
        /// </summary>
        public static string RECEIVE_ENABLE_CONTROL_LOAD_CONDITION = "ReceiveEnableControlLoadCondition";
        public static string RECEIVE_MSG_SHOW_DIALOG = "ReceiveMsgShowDialog";
        public static string RECEIVE_MSG_UPDATE_SETTING = "ReceiveMsgUpdateSetting";
        public static string RECEIVE_ERROR_CODE = "ReceiveErrorCode";
        public static string RECEIVE_UPDATE_STATUS_RECORD = "ReceiveUpdateStatusRecord";
        public static string RECEIVE_START_OK = "ReceiveStartOK";
        public static string RECEIVE_STOP_OK = "ReceiveStopOK";
        public static string RECEIVE_RECORDING_OK = "ReceiveRecordingOK";

    }
}
