/*
 * Settings of one revolution (external input) channel, stored inside a condition file.
 */
namespace DS50RecordCondition
{
    /// <summary>
    /// 記録条件の回転（外部入力）チャンネル設定
    /// </summary>
    public class RecordConditionRevolutionChannel
    {
        public int Number { get; set; }
        public CouplingKind Coupling { get; set; }
        public SlopeKind Slope { get; set; }
        public double DetectionLevel { get; set; }
        /// <summary>
        /// New channels start with one pulse per revolution and a dividing count of 1; other
        /// numbers start at 0.
        /// </summary>
        public double PulsePerRevolution { get; set; } = 1;
        public double Hysteresis { get; set; }
        public bool HardwereDivideOnOff { get; set; }
        public int DividingCount { get; set; } = 1;
        public bool CCLD { get; set; }
        /// <summary>
        /// 電圧レンジ
        /// </summary>
        public int VoltageRange { get; set; }
    }
}
