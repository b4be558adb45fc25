/*
 * Holds two external channel type settings and a per-data channel count of 2.
 */
namespace Zensatro.DS5000Control
{
    internal struct ExternalChannelInformation
    {
        public const int CHCOUNT_IN_SINGLE_DATA = 2;

        public ExternalChannelType External1 { get; set; }
        public ExternalChannelType External2 { get; set; }
    }
}
