/*
 * A record condition kept as a JSON file through Json.NET. Load reads and deserializes a file and
 * fills the JSON-ignored path and creation date from the file system; it returns null on any
 * failure. Save writes the whole object back indented to FilePath.
 */
using System;
using System.IO;
using Newtonsoft.Json;

namespace DS50RecordCondition
{
    /// <summary>
    /// 記録条件ファイル. The file is this object as JSON (enums as numbers); its name, path and
    /// creation date come from the file itself.
    /// </summary>
    public class RecordCondition : IRecordCondition
    {
        /// <summary>
        /// Number of input channels the constructor creates, numbered 1 to 48.
        /// </summary>
        private const int INPUT_CHANNEL_COUNT = 48;
        private const int REV_CHANNEL_COUNT = 4;

        /// <summary>
        /// Json.NET also runs this constructor before applying the file's values, so settings
        /// missing from a file keep the defaults set here.
        /// </summary>
        public RecordCondition()
        {
            InputChannels = new RecordConditionInputChannel[INPUT_CHANNEL_COUNT];
            for (int ch = 0; ch < INPUT_CHANNEL_COUNT; ch++)
            {
                InputChannels[ch] = new RecordConditionInputChannel { Number = ch + 1 };
            }
            RevChannels = new RecordConditionRevolutionChannel[REV_CHANNEL_COUNT];
            for (int ch = 0; ch < REV_CHANNEL_COUNT; ch++)
            {
                RevChannels[ch] = new RecordConditionRevolutionChannel { Number = ch + 1 };
            }
        }

        /// <summary>
        /// Kept out of the JSON; Load sets it from the path it read.
        /// </summary>
        [JsonIgnore]
        public string FilePath { get; internal set; }
        [JsonIgnore]
        public string FileName => Path.GetFileName(FilePath);
        [JsonIgnore]
        public string DateCreatedString { get; private set; } = string.Empty;
        /// <summary>
        /// 20000 Hz applies to a new condition and to a file without this setting.
        /// </summary>
        public double FrequencyRange { get; set; } = 20000;
        public VoltageRangeUnit VoltageRangeUnit { get; set; }
        public RecordConditionInputChannel[] InputChannels { get; set; }
        public RecordConditionRevolutionChannel[] RevChannels { get; set; }
        public bool IsStopBySettingTime { get; set; }
        public int RecordingTime { get; set; }

        /// <summary>
        /// 記録条件ファイルを読み込む. Returns null when the file cannot be read as a condition.
        /// </summary>
        public static RecordCondition Load(string filePath)
        {
            try
            {
                // A file whose text is JSON null deserializes to null, which is returned without
                // setting a path.
                RecordCondition condition = JsonConvert.DeserializeObject<RecordCondition>(File.ReadAllText(filePath));
                if (condition != null)
                {
                    condition.FilePath = filePath;
                    // The file system's creation time in local time, formatted as yyyy/MM/dd
                    // HH:mm:ss.
                    condition.DateCreatedString = File.GetCreationTime(filePath).ToString(RecordConditionConstants.DATETIME_DISP_FORMAT);
                }
                return condition;
            }
            catch (Exception)
            {
                // A missing file, a read error or text that is not a valid condition all end here
                // as null.
                return null;
            }
        }

        /// <summary>
        /// 記録条件ファイルに保存する
        /// </summary>
        public void Save()
        {
            // FilePath must be set; the file is overwritten whole, and exceptions reach the
            // caller, unlike in Load.
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(this, Formatting.Indented));
        }
    }
}
