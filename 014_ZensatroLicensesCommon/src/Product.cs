/*
 * Numbers product families, with ONODEFAULT at 65471 as in Feature.
 */
namespace Zensatro.Licenses.Common
{
    /// <summary>
    /// 製品情報列挙型
    /// </summary>
    public enum Product
    {
        ExAngle = 1,
        GearNoise = 2,
        ONODEFAULT = ushort.MaxValue - 64,
    }
}
