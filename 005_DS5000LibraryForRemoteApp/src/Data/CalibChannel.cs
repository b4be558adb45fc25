/*
 * Holds one calibration channel's settings as strings; numeric-looking fields such as EUValue and
 * OffsetDb are neither parsed nor checked.
 */
namespace DS5000LibraryForRemoteApp.Data
{
    public class CalibChannel
    {
        public string Name { get; set; }
        public string Unit { get; set; }
        public string EUType { get; set; }
        public string EUValue { get; set; }
        public string RefValue { get; set; }
        public string OffsetDb { get; set; }
        public string OffsetEu { get; set; }
    }
}
