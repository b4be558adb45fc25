/*
 * Holds one input channel's settings as mutable fields with defaults: the channel starts enabled
 * with CCLD off, and its range, coupling and filter start as localized resource strings.
 */
using DS5000ControlSampleCSharp.Properties;

namespace DS5000ControlSampleCSharp
{
    internal class InputSettingCondition
    {
        internal bool InputChEnabled = true;                                    //チャンネルレ有効SW
        internal string InputAnalogRange = Resources.CHSettingTab_007;          //入力レンジ
        internal string InputCoupling = Resources.CHSettingTab_010;             //カップリング
        internal string AnalogFilter = Resources.CHSettingTab_011;              //入力フィルタ
        internal bool InputCCLD = false;                                        //CCLDON/OFF
    }
}
