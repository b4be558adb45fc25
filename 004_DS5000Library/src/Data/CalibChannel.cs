/*
 * Holds one Calib channel's name, unit, EU and offset fields as auto-implemented strings; unset
 * fields stay null, with no parsing or validation here.
 */
namespace DS5000Library.Data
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
