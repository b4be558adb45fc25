namespace DS50RecordCondition
{
    /// <summary>
    /// カップリング種類 (the device takes 0:AC, 1:DC)
    /// </summary>
    public enum CouplingKind
    {
        AC,
        DC
    }

    /// <summary>
    /// 入力フィルタ種類 (the device takes 0:LOWPASS, 1:A, 2:NV)
    /// </summary>
    public enum FilterKind
    {
        LOWPASS,
        A,
        NV
    }

    /// <summary>
    /// 工学単位値の種類: EU per volt, or volt per EU.
    /// </summary>
    public enum EUType
    {
        EU_V,
        V_EU,
        /// <summary>
        /// The setter's name for EU per volt.
        /// </summary>
        Volt = EU_V
    }
}
