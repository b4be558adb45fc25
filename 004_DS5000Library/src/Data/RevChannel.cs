/*
 * Carries one Rev channel's ten settings, such as Slope, Hysteresis and DividingCount, all as
 * strings; numeric use needs parsing, and unset properties are null.
 */
namespace DS5000Library.Data
{
    public class RevChannel
    {
        public string Name { get; set; }
        public string PR { get; set; }
        public string Coupling { get; set; }
        public string Slope { get; set; }
        public string DetectionLevel { get; set; }
        public string Hysteresis { get; set; }
        public string DividingOnOff { get; set; }
        public string DividingCount { get; set; }
        public string CCLD { get; set; }
        public string VoltRange { get; set; }
    }
}
