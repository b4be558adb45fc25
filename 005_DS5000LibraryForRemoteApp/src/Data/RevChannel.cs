/*
 * Holds one Rev channel's settings, including slope, detection level, hysteresis and dividing
 * options, as strings stored exactly as assigned.
 */
namespace DS5000LibraryForRemoteApp.Data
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
