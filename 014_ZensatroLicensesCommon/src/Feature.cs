/*
 * Assigns numeric IDs to features: the EX Angle group uses 1 to 4, the Gear Noise group counts up
 * from GN1100 at 1000, and ONODEFAULT sits apart at 65535 - 64 = 65471.
 */
namespace Zensatro.Licenses.Common
{
    /// <summary>
    /// 機能情報列挙型
    /// </summary>
    public enum Feature
    {
        // EX Angle
        EX4100 = 1,
        EX0428 = 2,
        EX0436 = 3,
        EX0483 = 4,

        // Gear Noise
        GN1100 = 1000,
        GN0100 = GN1100 + 1,
        GN0110 = GN1100 + 2,
        GN0120 = GN1100 + 3,
        GN0130 = GN1100 + 4,
        GN0140 = GN1100 + 5,
        GN0150 = GN1100 + 6,
        GN0160 = GN1100 + 7,
        GN0170 = GN1100 + 8,
        GN0180 = GN1100 + 9,
        GN0190 = GN1100 + 10,
        GN0200 = GN1100 + 11,
        GN0210 = GN1100 + 12,
        /// <summary>
        /// GN0220 is 1000 + 15 = 1015, after GN0011 (1013) and GN0012 (1014), so declaration order
        /// does not follow value order; a new member needs an offset no other member uses, because
        /// C# accepts two members with the same value without complaint.
        /// </summary>
        GN0220 = GN1100 + 15,
        GN0011 = GN1100 + 13,
        GN0012 = GN1100 + 14,
        GN0230 = GN1100 + 16,
        GN0240 = GN1100 + 17,
        ONODEFAULT = ushort.MaxValue - 64,
    }
}
