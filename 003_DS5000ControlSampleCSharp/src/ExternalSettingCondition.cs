/*
 * Holds the external input's settings as mutable fields, each set to a default when the object is
 * created; the type, range, coupling and slope choices start as localized resource strings rather
 * than literal text.
 */
using DS5000ControlSampleCSharp.Properties;

namespace DS5000ControlSampleCSharp
{
    internal class ExternalSettingCondition
    {
        internal string ExternalType = Resources.RevSettingTab_005;
        internal string ExternalAnalogRange = Resources.CHSettingTab_008;
        internal string ExternalCupling = Resources.CHSettingTab_009;
        internal float ExternalPlusPerRevolution = 1;
        internal int ExternalDividingCount = 1;
        /// <summary>
        /// CCLD and hardware division both start switched off.
        /// </summary>
        internal bool ExternalCCLD = false;
        internal float ExternalDetectionLevel = 0.2f;
        internal float ExternalHysteresis = 0.5f;
        internal string ExternalSlope = Resources.RevSettingTab_010;
        internal bool HardwareDivide = false;
    }
}
