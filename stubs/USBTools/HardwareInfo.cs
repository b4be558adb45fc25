// Stand-in for the maker's USBTools device library (not served): only HardwareInfo, the frame
// information that 007's ISoltatoAccess.GetFrameInformation fills in, with the members 007 uses.
namespace USBTools
{
    /// <summary>
    /// One frame as its driver reports it.
    /// </summary>
    public class HardwareInfo
    {
        public int InputChannelCount { get; set; }
        public int ExternalChannelCount { get; set; }
        public int OutputChannelCount { get; set; }
        public string ApplicationVersion { get; set; }
        public string DspVersion { get; set; }
        public HardwareDetailInfo DetailInfo { get; set; } = new HardwareDetailInfo();
    }

    /// <summary>
    /// Where the frame is reached.
    /// </summary>
    public class HardwareDetailInfo
    {
        public string IPAddress { get; set; }
    }
}
