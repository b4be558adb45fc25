/*
 * Settings of one input channel, stored inside a condition file. Its initializers give a new
 * channel its state: enabled, unit "V", and engineering value, gain and 0 dB reference of 1 with
 * offset 0.
 */
namespace DS50RecordCondition
{
    /// <summary>
    /// 記録条件の入力チャンネル設定
    /// </summary>
    public class RecordConditionInputChannel
    {
        public int Number { get; set; }
        public bool Enabled { get; set; } = true;
        /// <summary>
        /// マイク感度、方向、測定点情報
        /// </summary>
        public int SenserNumber { get; set; }
        public string SenserDirection { get; set; } = string.Empty;
        public string Comment { get; set; } = string.Empty;
        public bool CCLD { get; set; }
        public CouplingKind Coupling { get; set; }
        /// <summary>
        /// 電圧レンジ
        /// </summary>
        public int VoltageRange { get; set; }
        public FilterKind Filter { get; set; }
        /// <summary>
        /// 工学単位名
        /// </summary>
        public string Unit { get; set; } = "V";
        public EUType EUType { get; set; }
        /// <summary>
        /// Json.NET keeps these defaults for a channel whose file entry lacks the setting.
        /// </summary>
        public double EUValue { get; set; } = 1;
        public double EUGain { get; set; } = 1;
        public double ZeroDecibelReferenceValue { get; set; } = 1;
        public double EUOffset { get; set; }
    }
}
