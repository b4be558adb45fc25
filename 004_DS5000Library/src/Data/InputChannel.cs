/*
 * Carries one input channel's settings, including Enabled and VoltRange, as strings, so flags and
 * numbers stay unparsed and unset ones stay null.
 */
namespace DS5000Library.Data
{
    public class InputChannel
    {
        public string Name { get; set; }
        public string Enabled { get; set; }
        public string CCLD { get; set; }
        public string Coupling { get; set; }
        public string VoltRange { get; set; }
        public string SenserNumber { get; set; }
        public string SenserDirection { get; set; }
        public string Comment { get; set; }
    }
}
