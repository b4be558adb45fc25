using System.ComponentModel;

namespace DS50RecordCondition
{
    /// <summary>
    /// スロープ種類
    /// </summary>
    public enum SlopeKind
    {
        /// <summary>
        /// プラス
        /// </summary>
        [Description("+")]
        Plus,
        /// <summary>
        /// マイナス
        /// </summary>
        [Description("-")]
        MINUS
    }

    /// <summary>
    /// 条件フィルタの単位種類
    /// </summary>
    public enum VoltageRangeUnit
    {
        /// <summary>
        /// The Description text is the label shown to the user, so changing it changes the display;
        /// the enum name itself is never shown.
        /// </summary>
        [Description("V")]
        V,
        [Description("V")] Volt = V,
        [Description("Vrms")]
        Vrms,
        /// <summary>
        /// Member is Db but its label keeps the full "dBVrms" form.
        /// </summary>
        [Description("dBVrms")]
        Db
    }
}
