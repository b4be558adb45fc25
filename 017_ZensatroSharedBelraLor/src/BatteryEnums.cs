namespace Zensatro.Shared.BelraLor
{
    /// <summary>
    /// Power source shown by JalnovoBatteryDisplay. The numbers are sent to the PC as they are
    /// (BRAROLIX_GetPowerSupplyAndBatteryStatus), where they read as Zensatro.DS5000Control.PowerSupply.
    /// </summary>
    public enum PowerSupply
    {
        AC = 0,
        DC = 1,
        Battery = 2,
    }

    /// <summary>
    /// Battery state shown by JalnovoBatteryDisplay and PowerView, set by DS5000StatusMonitor.
    /// The numbers are sent to the PC as they are, where they read as
    /// Zensatro.DS5000Control.BatteryStatus (named in the comments).
    /// </summary>
    public enum BatteryStatus
    {
        AcOperation = 0,    // Charged: on AC, battery charged
        Charging = 1,       // Charging
        DcOperation = 2,    // ChargeStop_CurrentShortage: on DC, no charge
        ChargeStop = 3,     // ChargeStop_AbnormalTemperature: over-temperature alarm
        NotCharging = 4,    // ChargeStop_Normal: stopped by a charge alarm
        NotInstall = 5,     // NoBattery
        NoUnit = 6,         // NoBatteryUnit
        Discharging = 7,    // DisCharging: running on the battery
        BatteryAlarm = 8,   // LowBattery
    }

    /// <summary>
    /// State of a battery alarm flag as the hardware reports it (1 = raised).
    /// </summary>
    public enum AlarmStatus
    {
        OFF = 0,
        ON = 1,
    }
}
