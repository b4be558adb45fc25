/*
 * Holds one input channel's settings as plain strings, so flags such as Enabled and CCLD carry
 * whatever text was assigned.
 */
namespace DS5000LibraryForRemoteApp.Data
{
    public class InputChannel
    {
        public string Name { get;set; }
        public string Enabled { get;set; }
        public string CCLD { get; set; }
        public string Coupling { get; set; }
        public string VoltRange { get; set; }
        public string SenserNumber { get; set; }
        public string SenserDirection { get; set; }
        public string Comment { get; set; }
    }
}
