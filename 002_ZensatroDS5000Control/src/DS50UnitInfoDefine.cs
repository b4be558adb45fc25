/*
 * Plain data containers describing a DS5000 frame, its units and TEDS sensor data, with no logic
 * or validation of their own. DS50FrameInformation holds frame-wide counts and versions plus an
 * array of DS50UnitInformation entries, while TedsInformation stands apart from both.
 */
namespace Zensatro.DS5000Control
{
    public class DS50FrameInformation
    {
        public string                   ModelName               { get; set; }
        public string                   DSName                  { get; set; }
        public float                    MaxFrequencyRange       { get; set; }
        public int                      InputChannelCount       { get; set; }
        public int                      ExternalChannelCount    { get; set; }
        public int                      OutputChannelCount      { get; set; }
        public int                      MixInChannelCount       { get; set; }
        public string                   ApplicationVersion      { get; set; }
        public string                   DspVersion              { get; set; }
        public int                      TotalCableParameter     { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null until assigned, and nothing ties its length to the
        /// channel counts above.
        /// </summary>
        public DS50UnitInformation[]    Units                   { get; set; }
    }

    public class TedsInformation
    {
        public
         uint ID { get; set; }
        public SignalType SignalType { get; set; }
        public int Direction { get; set; }
        public double Sensitivity { get; set; }
        public EuType EUType { get; set; }
        public SignalUnit UnitName { get; set; }
        /// <summary>
        /// Unlike the other members this is a public field, and each instance starts with its own
        /// ten-element zeroed array that callers may replace with one of any length.
        /// </summary>
        public int[] TedsDatBuf = new int[10];
    }

    public class DS50UnitInformation
    {
        public string                   ModelName               { get; set; }
        public int                      Model                   { get; set; }
        public string                   HardVersion             { get; set; }
        public int                      InputChannelCount       { get; set; }
    }
}
