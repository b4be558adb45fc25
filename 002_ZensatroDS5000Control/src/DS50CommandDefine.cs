/*
 * Names the sub-command numbers as one enum per command group, with the group number given in each
 * summary, so a call site takes the enum of the group it sends. The members are plain ints cast
 * into the command buffer, so renumbering a member changes what goes to the unit.
 */
namespace Zensatro.DS5000Control
{
    // Device command numbers that HardwareAccessDS5000 sends to a unit as the sub-command word of a
    // SoltaTo* command buffer { group, channel, sub-command, values... }. The unit's hardware
    // stand-in (stubs/native/DS5000Access.c) reads these numbers: change both together. Numbers
    // are unique within their group and stay clear of the literal sub-commands the access class
    // sends (ANALOG_SET 20-25, ANALOG_GET 90, MEMORY_SET 30, FFT_DATA_READ 3, SYSTEM_READ 70-73).

    /// <summary>フレーム番号(SoltatoListの添字)</summary>
    internal enum DS50FrameNo
    {
        /// <summary>
        /// Index 0 is the first entry of the frame list; only this one frame is named.
        /// </summary>
        Frame1 = 0,
    }

    /// <summary>MEMORY_SET(14)のサブコマンド</summary>
    internal enum DS50MemoryCommand
    {
        /// <summary>
        /// Numbered 1 to 10 without gaps, clear of MEMORY_SET's literal 30.
        /// </summary>
        NumberIndication = 1,
        MemoryAnalysisModeSetting = 2,
        MemoryAnalysisChannelOnOffSetting = 3,
        ResultTransferFormatSetting = 4,
        OutputRemoteControlDataInformation = 5,
        ADOverInformation = 6,
        MaximumTransferNumberSetting = 7,
        OutputWritingSampleDelay = 8,
        OutputWritingResultNumberClear = 9,
        RpmInformation = 10,
    }

    /// <summary>RpmInformationの値(フレームが送る回転情報の数)</summary>
    internal enum DS50FftMemoryRpmInfoFlagKind
    {
        /// <summary>
        /// The values 0 to 2 count the rotation values the frame sends, so Off means none and
        /// TwoRpm means two.
        /// </summary>
        Off = 0,
        OneRpm = 1,
        TwoRpm = 2,
    }

    /// <summary>SIGOUT_SET(90)のサブコマンド</summary>
    internal enum DS50SigoutSet
    {
        /// <summary>
        /// Runs 1 to 41 in one unbroken sequence; the next free number in this group is 42.
        /// </summary>
        SignalOutput = 1,
        CombinationOutputOnOffSetting = 2,
        AllChannelOutput = 3,
        Type = 4,
        SinFrequency = 5,
        GetSinFrequency = 6,
        AmpEU = 7,
        OffsetEU = 8,
        NormalizeDcOffsetValue = 9,
        PinkFilter = 10,
        TaperPeriodOnOffSetting = 11,
        TaperRisingPeriod = 12,
        TaperFallingPeriod = 13,
        BurstPeriodOnOffSetting = 14,
        BurstRepeatCount = 15,
        BurstTime = 16,
        BurstCycle = 17,
        BurstModeSetting = 18,
        OctaveNoiseOnOffSetting = 19,
        OctaveNoiseModeSetting = 20,
        OctaveBandNo = 21,
        ChannelSyncSetting = 22,
        RangeSync = 23,
        RecRecchannel = 24,
        RecMemoryCurrentAddress = 25,
        RecRepeatMode = 26,
        RecSampleFrequency = 27,
        RecVoltRange = 28,
        RecDachOnOff = 29,
        RecStartEvent = 30,
        RecStartAddress = 31,
        RecEndAddress = 32,
        RecChangePermissionNumber = 33,
        RelayForcible = 34,
        LowImpidanceSwitching = 35,
        MixInOnOffSetting = 36,
        ShortTimeStabilizeMode = 37,
        SynchroOnOffSetting = 38,
        Zoom = 39,
        ZoomFrequencySpan = 40,
        ZoomCenterFrequency = 41,
    }

    /// <summary>EXTERNAL(91)のサブコマンド</summary>
    internal enum DS50ExternalSet
    {
        /// <summary>
        /// Numbered 1 to 15 without gaps.
        /// </summary>
        ExternalMonitorCoupling = 1,
        ExternalMonitorSlope = 2,
        ExternalMonitorLevel = 3,
        NumberOfPulsesPerRevolution = 4,
        HysteresisSetting = 5,
        FrequencyDivisionOnOff = 6,
        FrequencyDivisionSetting = 7,
        AnalogRange = 8,
        ExternalCcldSet = 9,
        MonitorSource = 10,
        MonitorDividingRate = 11,
        ExternalTimingData = 12,
        ExternalTimingDataGet = 13,
        TachoInformationSetting = 14,
        ExtensionTachoInformationSetting = 15,
    }

    /// <summary>ANALOG_SET(2)のサブコマンド(全チャンネル版は20+番号)</summary>
    internal enum DS50AnalogSet
    {
        /// <summary>
        /// By the summary's rule the all-channel form adds 20, so AnalogCouple 1 is sent as 21 and
        /// AnalogAutozero 4 as 24, inside the 20-25 literal band.
        /// </summary>
        AnalogRange = 0,
        AnalogCouple = 1,
        AnalogSource = 2,
        AnalogFilter = 3,
        AnalogAutozero = 4,
        /// <summary>
        /// Jumps from 4 to 10, leaving 5 to 9 unused in this group.
        /// </summary>
        OffsetCancelExecution = 10,
    }

    /// <summary>ANALOG_GET(3)のサブコマンド</summary>
    internal enum DS50AnalogGet
    {
        /// <summary>
        /// The value 1 stays clear of ANALOG_GET's literal 90.
        /// </summary>
        PeakOver = 1,
    }

    /// <summary>FFT_DATA_READ(18)/FFT_DATA_WRITE(19)のサブコマンド</summary>
    internal enum DS50DataCommand
    {
        /// <summary>
        /// The value 3 is skipped because the access class already sends 3 as a literal
        /// FFT_DATA_READ sub-command.
        /// </summary>
        ResultThroughput = 1,
        SignalWriteStatus = 2,
        SignalInputThroughputDataRecord = 4,
    }

    /// <summary>FRAMELINK2(70)のサブコマンド</summary>
    internal enum DS50Framelink2Command
    {
        AdSampleStart = 1,
        AdCueAddress = 2,
        StartAddress = 3,
        FftResultAddress = 4,
        ThroughputSamplingAddress = 5,
    }

    /// <summary>SYSTEM_READ(8)のサブコマンド</summary>
    internal enum DS50SystemSet
    {
        /// <summary>
        /// The values 74 to 76 start just above SYSTEM_READ's literals 70 to 73.
        /// </summary>
        SyncTiming = 74,
        SyncCableMeasure = 75,
        PhasecorrectionValue = 76,
    }

    /// <summary>FREQRANGE_SET(10)/FFT_SET(13)のサブコマンド</summary>
    internal enum DS50FftSet
    {
        /// <summary>
        /// One enum serves both groups; the group word in the buffer decides which group a value is
        /// read under.
        /// </summary>
        FrequencyUpperLimit = 1,
        FrameLength = 2,
    }

    /// <summary>FREQRANGE_SET(10)のサブコマンド</summary>
    internal enum DS50FreqRangeSet
    {
        AudioOutputFrequency = 2,
    }

    /// <summary>EXTENSION(72)のサブコマンド</summary>
    internal enum DS50ExtensionSet
    {
        /// <summary>
        /// The only EXTENSION sub-command named here.
        /// </summary>
        OutputDataLightingSelection = 1,
    }
}
