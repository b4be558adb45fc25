/*
 * Three indicator value kinds, Normal through Over, numbered zero to two.
 */
namespace DS5000Main
{
    /// <summary>
    /// インジケータ値の種別
    /// </summary>
    public enum IndicatorValueType
    {
        Normal = 0,
        Alert = 1,
        Over = 2,
    }
}
