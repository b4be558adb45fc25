/*
 * Defines the string identifiers for requests and replies, grouped by area: live input and record
 * state, recording commands, input and recording setup, file and condition lists, and notices.
 * Most request fields start with SEND_ and have a RECEIVE_ twin whose value swaps the Send prefix
 * for Receive. The fields are static but neither const nor readonly, so every use reads the
 * current value at run time.
 */
using System;

namespace DS5000LibraryForRemoteApp
{
    /// <summary>
    /// Being static, the class cannot be instantiated; its members are reached only as
    /// CommandName.FIELD.
    /// </summary>
    static public class CommandName
    {
        //Input 
        public static String SEND_GET_RECORD_STATUS = "SendGetRecordStatus";
        /// <summary>
        /// SendGetRecordFileCount is a separate value from SendGetFileCount in the File - Record
        /// group, though the names are close.
        /// </summary>
        public static String SEND_GET_RECORD_FILE_COUNT = "SendGetRecordFileCount";
        public static String SEND_GET_RECORD_FREQUENCY_RANGE = "SendGetRecordFrequencyRange";
        /// <summary>
        /// Distinct from SEND_GET_RECORDING_TIME (SendGetRecordingTime) in the recording setup
        /// group; the two values differ only by "ing".
        /// </summary>
        public static String SEND_GET_RECORD_TIME = "SendGetRecordTime";
        public static String SEND_GET_RECORD_FILE_NAME = "SendGetRecordFileName";
        public static String SEND_GET_INPUT_CH_COUNT = "SendGetInputChCount";
        public static String SEND_GET_INPUT_CH_LEVELS = "SendGetInputChLevels";
        public static String SEND_GET_INPUT_CH_RANGE_VALUES = "SendGetInputChRangeValues";
        public static String SEND_GET_INPUT_CH_ENABLED = "SendGetInputChEnabled";
        public static String SEND_GET_EXT_CH_COUNT = "SendGetExtChCount";
        public static String SEND_GET_EXT_CH_REV_SPEED_VALUES = "SendGetExtChRevSpeedValues";
        public static String SEND_GET_OVER_RANGE_CHS = "SendGetOverRangeChs";
        /// <summary>
        /// The field keeps a lower-case All, while the value uses PascalCase AllChs.
        /// </summary>
        public static String SEND_GET_OVER_RANGE_All_CHS = "SendGetOverRangeAllChs";
        public static String SEND_GET_INPUT_CH_HOLD_LEVELS = "SendGetInputChHoldLevels";
        /// <summary>
        /// Has a settings twin, SEND_GET_SETTING_INPUT_EXT_CH_COUNT, with a different value, so the
        /// two are not interchangeable.
        /// </summary>
        public static String SEND_GET_INPUT_EXT_CH_COUNT = "SendGetInputExtChCount";

        public static String SEND_GET_MARKER_COUNT = "SendGetMarkerCount";
        /// <summary>
        /// No Receive name for setting a marker is defined in this class; only the marker count has
        /// one, RECEIVE_GET_MARKER_COUNT.
        /// </summary>
        public static String SEND_SET_MARKER = "SendSetMarker";

        // Command Execution
        public static String SEND_START_RECORDING = "SendStartRecording";
        public static String SEND_STOP_RECORDING = "SendStopRecording";
        public static String SEND_RECORDING = "SendRecording";

        //Receive
        public static String RECEIVE_RECORD_STATUS = "ReceiveRecordStatus";
        public static String RECEIVE_RECORD_FILE_COUNT = "ReceiveRecordFileCount";
        public static String RECEIVE_RECORD_FREQUENCY_RANGE = "ReceiveRecordFrequencyRange";
        public static String RECEIVE_RECORD_TIME = "ReceiveRecordTime";
        public static String RECEIVE_RECORD_FILE_NAME = "ReceiveRecordFileName";
        public static String RECEIVE_GET_MARKER_COUNT = "ReceiveGetMarkerCount";
        public static String RECEIVE_GET_INPUT_CH_COUNT = "ReceiveGetInputChCount";
        public static String RECEIVE_GET_INPUT_CH_LEVELS = "ReceiveGetInputChLevels";
        public static String RECEIVE_GET_INPUT_CH_RANGE_VALUES = "ReceiveGetInputChRangeValues";
        public static String RECEIVE_GET_INPUT_CH_ENABLED = "ReceiveGetInputChEnabled";
        public static String RECEIVE_GET_EXT_CH_COUNT = "ReceiveGetExtChCount";
        public static String RECEIVE_GET_EXT_CH_REV_SPEED_VALUES = "ReceiveGetExtChRevSpeedValues";
        public static String RECEIVE_GET_OVER_RANGE_CHS = "ReceiveGetOverRangeChs";
        /// <summary>
        /// The field ends in singular CH, but the value ends in AllChs, matching
        /// SEND_GET_OVER_RANGE_All_CHS apart from the prefix.
        /// </summary>
        public static String RECEIVE_GET_OVER_RANGE_All_CH = "ReceiveGetOverRangeAllChs";
        public static String RECEIVE_GET_INPUT_CH_HOLD_LEVELS = "ReceiveGetInputChHoldLevels";
        public static String RECEIVE_GET_INPUT_EXT_CH_COUNT = "ReceiveGetInputExtChCount";

        // Setup / Input Channel
        public static String SEND_GET_INPUT_CHANNEL = "SendGetInputChannel";
        /// <summary>
        /// The field name says VOLGATE but the value says Volt, so a text search for one will not
        /// find the other.
        /// </summary>
        public static String SEND_GET_VOLGATE_RANGE = "SendGetVoltRange";
        /// <summary>
        /// Register and the Set commands below have no Receive name in this class.
        /// </summary>
        public static String SEND_REGISTER_VOLGATE_RANGE = "SendRegisterVoltRange";
        public static String SEND_GET_SETTING_INPUT_CHANNEL = "SendGetSettingInputChannel";

        // Setup / Recording Setup
        public static String SEND_GET_SAMPLING_TYPE = "SendGetSamplingType";
        public static String SEND_SET_SAMPLING = "SendSetSampling";
        public static String SEND_GET_SAMPLING_FREQUENCY_RANGES = "SendGetSamplingFrequencyRanges";
        public static String SEND_GET_SAMPLING_FREQUENCY_RANGE = "SendGetSamplingFrequencyRange";
        public static String SEND_GET_SAMPLING_AUDIO_SAMPLES = "SendGetSamplingAudioSamples";
        public static String SEND_GET_SAMPLING_AUDIO_SAMPLE = "SendGetSamplingAudioSample";
        /// <summary>
        /// Get/Set pairs share a suffix; only the Get side has a RECEIVE_ value,
        /// RECEIVE_GET_STOP_RECORDING_ONOFF.
        /// </summary>
        public static String SEND_GET_STOP_RECORDING_ONOFF = "SendGetStopRecordingOnOff";
        public static String SEND_SET_STOP_RECORDING_ONOFF = "SendSetStopRecordingOnOff";
        public static String SEND_GET_RECORDING_TIME = "SendGetRecordingTime";
        public static String SEND_SET_RECORDING_TIME = "SendSetRecordingTime";

        // Setup / Extend Channel
        public static String SEND_GET_SETTING_INPUT_EXT_CH_COUNT = "SendGetSettingInputExtChCount";
        public static String SEND_GET_SETTING_INPUT_CH_LEVELS = "SendGetSettingInputChLevels";
        public static String SEND_GET_SETTING_INPUT_CH_RANGE_VALUES = "SendGetSettingInputChRangeValues";
        public static String SEND_GET_SETTING_INPUT_CH_ENABLED = "SendGetSettingInputChEnabled";
        public static String SEND_GET_SETTING_EXT_CH_REV_SPEED_VALUES = "SendGetSettingExtChRevSpeedValues";
        public static String SEND_GET_SETTING_OVER_RANGE_CHS = "SendGetSettingOverRangeChs";
        public static String SEND_GET_SETTING_OVER_RANGE_All_CHS = "SendGetSettingOverRangeAllChs";

        // Receive / Input Channel
        public static String RECEIVE_GET_INPUT_CHANNEL = "ReceiveGetInputChannel";
        public static String RECEIVE_GET_VOLGATE_RANGE = "ReceiveGetVoltRange";
        public static String RECEIVE_GET_SETTING_INPUT_CHANNEL = "ReceiveGetSettingInputChannel";

        // Receive / Recording Setup
        public static String RECEIVE_GET_SAMPLING_TYPE = "ReceiveGetSamplingType";
        public static String RECEIVE_GET_SAMPLING_FREQUENCY_RANGES = "ReceiveGetSamplingFrequencyRanges";
        public static String RECEIVE_GET_SAMPLING_FREQUENCY_RANGE = "ReceiveGetSamplingFrequencyRange";
        public static String RECEIVE_GET_SAMPLING_AUDIO_SAMPLES = "ReceiveGetSamplingAudioSamples";
        public static String RECEIVE_GET_SAMPLING_AUDIO_SAMPLE = "ReceiveGetSamplingAudioSample";
        public static String RECEIVE_GET_STOP_RECORDING_ONOFF = "ReceiveGetStopRecordingOnOff";
        public static String RECEIVE_GET_RECORDING_TIME = "ReceiveGetRecordingTime";

        // Recieve / Extend Channel
        public static String RECEIVE_GET_SETTING_INPUT_EXT_CH_COUNT = "ReceiveGetSettingInputExtChCount";
        public static String RECEIVE_GET_SETTING_INPUT_CH_LEVELS = "ReceiveGetSettingInputChLevels";
        public static String RECEIVE_GET_SETTING_INPUT_CH_RANGE_VALUES = "ReceiveGetSettingInputChRangeValues";
        public static String RECEIVE_GET_SETTING_INPUT_CH_ENABLED = "ReceiveGetSettingInputChEnabled";
        public static String RECEIVE_GET_SETTING_EXT_CH_REV_SPEED_VALUES = "ReceiveGetSettingExtChRevSpeedValues";
        public static String RECEIVE_GET_SETTING_OVER_RANGE_CHS = "ReceiveGetSettingOverRangeChs";
        /// <summary>
        /// Same singular-field, plural-value pattern as RECEIVE_GET_OVER_RANGE_All_CH.
        /// </summary>
        public static String RECEIVE_GET_SETTING_OVER_RANGE_All_CH = "ReceiveGetSettingOverRangeAllChs";

        // File - Record
        public static String SEND_GET_RECORDABLE_TIME = "SendGetRecordableTime";
        public static String SEND_GET_FILE_COUNT = "SendGetFileCount";
        public static String SEND_GET_RECORDING_DATA_LIST = "SendGetRecordingDataList";

        // File - Condition
        public static String SEND_GET_CURRENT_CONDITION = "SendGetCurrentCondition";
        public static String SEND_GET_CONDITION_DATA_LIST = "SendGetConditionDataList";
        /// <summary>
        /// Load is the only request in the condition group without a RECEIVE_ name.
        /// </summary>
        public static String SEND_LOAD_SELECTED_CONDITION = "SendLoadSelectedCondition";
        public static String SEND_GET_INPUT_CH_LIST = "SendGetInputChList";
        public static String SEND_GET_CALIB_CH_LIST = "SendGetCalibChList";
        public static String SEND_GET_REV_CH_LIST = "SendGetRevChList";
        /// <summary>
        /// The field abbreviates FREQ but the value spells out FrequencyRange.
        /// </summary>
        public static String SEND_GET_FILE_FREQ_RANGE = "SendGetFileFrequencyRange";
        public static String SEND_GET_FILE_STOP_RECORDING_ONOFF = "SendGetFileStopRecordingOnOff";
        public static String SEND_GET_FILE_RECORDING_TIME = "SendGetFileRecordingTime";

        // File - Record
        public static String RECEIVE_GET_RECORDABLE_TIME = "ReceiveGetRecordableTime";
        public static String RECEIVE_GET_FILE_COUNT = "ReceiveGetFileCount";
        public static String RECEIVE_GET_RECORDING_DATA_LIST = "ReceiveGetRecordingDataList";

        // File - Condition
        public static String RECEIVE_GET_CURRENT_CONDITION = "ReceiveGetCurrentCondition";
        public static String RECEIVE_GET_CONDITION_DATA_LIST = "ReceiveGetConditionDataList";
        public static String RECEIVE_GET_INPUT_CH_LIST = "ReceiveGetInputChList";
        public static String RECEIVE_GET_CALIB_CH_LIST = "ReceiveGetCalibChList";
        public static String RECEIVE_GET_REV_CH_LIST = "ReceiveGetRevChList";
        public static String RECEIVE_GET_FILE_FREQ_RANGE = "ReceiveGetFileFrequencyRange";
        public static String RECEIVE_GET_FILE_STOP_RECORDING_ONOFF = "ReceiveGetFileStopRecordingOnOff";
        public static String RECEIVE_GET_FILE_RECORDING_TIME = "ReceiveGetFileRecordingTime";

        // view only
        public static String RECEIVE_ENABLE_CONTROL_LOAD_CONDITION = "ReceiveEnableControlLoadCondition";

        public static String RECEIVE_MSG_SHOW_DIALOG = "ReceiveMsgShowDialog";
        public static String RECEIVE_MSG_UPDATE_SETTING = "ReceiveMsgUpdateSetting";

        //error code
        public static String RECEIVE_ERROR_CODE = "ReceiveErrorCode";
        public static String RECEIVE_UPDATE_STATUS_RECORD = "ReceiveUpdateStatusRecord";

        // return recording command
        public static String RECEIVE_START_OK = "ReceiveStartOK";
        public static String RECEIVE_STOP_OK = "ReceiveStopOK";
        public static String RECEIVE_RECORDING_OK = "ReceiveRecordingOK";
    }
}
