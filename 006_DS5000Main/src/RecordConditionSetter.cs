/*
 * Turns a recording condition into a series of device commands and sends each one through the
 * CommandManager instance. Execute fixes the order: throughput setup, per-channel input settings,
 * calibration values, external (revolution) channels, the frequency range and then the recording
 * settings. Each step returns an integer status, and the statuses are OR-ed together. Most setters
 * build a ushort buffer that SoltaToSet joins into one comma-separated argument. Others go through
 * the BraroLixSet, BraroLixSetString and BraroLixSetFloat commands. Float and int values are split
 * into two 16-bit words through the explicit-layout union classes, and static helpers work out the
 * highest frequency range a channel count allows.
 */
using DS50RecordCondition;
using System;
using System.Runtime.InteropServices;

namespace DS5000Main {
    /// <summary>
    /// Keeps no per-call state besides the command manager, so one instance can run Execute
    /// repeatedly; every call resends the full setting sequence.
    /// </summary>
    public class RecordConditionSetter {
#nullable disable
        /// <summary>
        /// Every command in this class goes through this one instance from GetInstance; a nonzero
        /// return from ExecuteCommand is treated as failure.
        /// </summary>
        private readonly CommandManager _commandManager = CommandManager.GetInstance();

        public RecordConditionSetter() { }
        /// <summary>
        /// inputChCount and extChCount must not exceed the lengths of condition.InputChannels and
        /// condition.RevChannels, since each loop indexes them directly. Returns true only when
        /// every command returned 0, because OR-ing keeps any nonzero bit. An unmapped
        /// FrequencyRange throws ArgumentException after the earlier settings have already been
        /// sent.
        /// </summary>
        public bool Execute(IRecordCondition condition, int inputChCount, int extChCount) {

            int result = InitializeThroughputSetting(extChCount);

            result |= SetInputSetting(condition, inputChCount);

            result |= SetCalibrationSetting(condition, inputChCount);

            result |= SetRevolutionSetting(condition, extChCount);

            // 周波数レンジ範囲とスルーレートを演算する
            bool isAudioSample;
            // Looks the range up in the audio sample-rate table first and the decimal range table
            // second; isAudioSample says which table matched and picks the command below.
            int freqRangeNoDS = GetFrequencyRangeNumberForDS(condition.FrequencyRange, out isAudioSample);
            if (isAudioSample) {
                result |= SetFftFreqAudioSampleFlag(freqRangeNoDS);
            } else {
                result |= SetFftFreqRangeFlag(freqRangeNoDS);
            }

            // 注：周波数レンジ設定後でないと設定値が上書きされてしまう
            result |= SetRecordingSetting(condition);

            // Example: statuses 0, 0, 2 and 0 OR to 2, so the result is false.
            return (result == 0);
        }

        /// <summary>
        /// The RPM info flag steps with the external channel count: 0 or 1 channels give 0, 2 or 3
        /// give 1, and 4 or more give 2. For example, extChCount 3 sends flag 1.
        /// </summary>
        private int InitializeThroughputSetting(int extChCount) {
            int result = SetFftMemoryModeFlag(2);
            result |= SetDS5000ThroughputFormat(1);
            result |= SetFftMemoryThroughputFormatFlag(0);
            result |= SetFftMemoryRemoteInfoOnOff(0);
            result |= SetFftMemoryADOverInfoOnOff(0);
            result |= SetFftMemoryMaxTransferNumValue(4096);
            if (extChCount >= 4) {
                result |= SetFftMemoryRpmInfoFlag(2);
            } else if (extChCount >= 2) {
                result |= SetFftMemoryRpmInfoFlag(1);
            } else {
                result |= SetFftMemoryRpmInfoFlag(0);
            }
            return result;
        }

        /// <summary>
        /// Sends per-channel on/off flags and the sensor strings one channel at a time. It gathers
        /// the analog settings into arrays and sends each array in one all-channel command, with
        /// zero calibration issued after all five. With inputChCount 0, every array is empty and
        /// each all-channel command carries a count of 0.
        /// </summary>
        private int SetInputSetting(IRecordCondition condition, int inputChCount) {

            int result = 0;

            int[] newCoupling = new int[inputChCount];
            int[] newRange = new int[inputChCount];
            int[] newFilter = new int[inputChCount];
            int[] newCCLD = new int[inputChCount];
            int[] newAutoZero = new int[inputChCount];
            for (int ch = 0; ch < inputChCount; ch++) {
                // The same flag switches the channel in both analysis (group 13) and memory (group
                // 14).
                int flag = (condition.InputChannels[ch].Enabled) ? 1 : 0;
                result |= SetFftAnalysisChannelOnOff(ch, flag);
                result |= SetFftMemoryChannelOnOff(ch, flag);

                // マイク感度、方向、測定点情報
                result |= _commandManager.ExecuteCommand("BraroLixSet", new string[] { string.Format("{0},{1},{2}", 600, ch, condition.InputChannels[ch].SenserNumber) });
                result |= BraroLixSetString(601, ch, condition.InputChannels[ch].SenserDirection);
                result |= BraroLixSetString(602, ch, condition.InputChannels[ch].Comment);

                // Source flag is 4 when CCLD is on and 0 otherwise; the array goes out through
                // command 22.
                newCCLD[ch] = ((condition.InputChannels[ch].CCLD) ? 4 : 0);     /*4:CCLD*/
                newCoupling[ch] = (int)(condition.InputChannels[ch].Coupling);  /* 0:AC,  1;DC         */
                newRange[ch] = condition.InputChannels[ch].VoltageRange;        /* 0: 10V 1: 1V 2: 0.32V */
                newFilter[ch] = (int)(condition.InputChannels[ch].Filter);      /* 0;LOWPASS 1:A 2:NV */
                // Auto-zero is switched on for every channel regardless of the condition.
                newAutoZero[ch] = 1;
            }
            result |= SetAllCHAnalogAutoZeroOnOff(newAutoZero);
            result |= SetAllCHAnalogCoupleFlag(newCoupling);
            result |= SetAllCHAnalogSourceFlag(newCCLD);
            result |= SetAllCHAnalogFilterFlag(newFilter);
            result |= SetAllCHAnalogRangeValue(newRange);
            result |= ExecuteAllCHAnalogZeroCalibration();

            return result;
        }

        /// <summary>
        /// Writes the unit string at 603 and three floats at 0x25C to 0x25E (604 to 606). The EU
        /// value sent is first converted by GetEUPerVoltValue.
        /// </summary>
        private int SetCalibrationSetting(IRecordCondition condition, int inputChCount) {
            int result = 0;
            for (int ch = 0; ch < inputChCount; ch++) {
                RecordConditionInputChannel inputCh = condition.InputChannels[ch];
                result |= BraroLixSetString(603, ch, inputCh.Unit);

                double convertedEuVal = GetEUPerVoltValue(inputCh.EUType, inputCh.EUValue, inputCh.EUGain);
                result |= BraroLixSetFloat(0x25C, ch, (float)convertedEuVal);
                result |= BraroLixSetFloat(0x25D, ch, (float)inputCh.ZeroDecibelReferenceValue);
                result |= BraroLixSetFloat(0x25E, ch, (float)inputCh.EUOffset);
            }

            return result;
        }

        /// <summary>
        /// Sends nine group-91 commands per external channel. The level, pulse-per-revolution,
        /// hysteresis and dividing count are each split into high and low 16-bit words.
        /// </summary>
        private int SetRevolutionSetting(IRecordCondition condition, int extChCount) {
            int result = 0;
            for (int ch = 0; ch < extChCount; ch++) {
                RecordConditionRevolutionChannel revCh = condition.RevChannels[ch];
                result |= SetExternalCouplingFlag(ch, (int)revCh.Coupling);
                result |= SetExternalSlopeFlag(ch, (int)revCh.Slope);
                result |= SetExternalLevelValue(ch, (float)(revCh.DetectionLevel));
                result |= SetExternalPulsePerRevValue(ch, (float)revCh.PulsePerRevolution);
                result |= SetExternalHysteresisValue(ch, (float)revCh.Hysteresis);

                int hardwereDivideOnOff = (revCh.HardwereDivideOnOff) ? 1 : 0;
                result |= SetExternalDivideOnOff(ch, hardwereDivideOnOff);
                result |= SetExternalDivideValue(ch, revCh.DividingCount);

                int ccld = (revCh.CCLD) ? 1 : 0;
                result |= SetExternalCCLDValue(ch, ccld);
                result |= SetExternalAnalogRangeValue(ch, revCh.VoltageRange);
            }
            return result;
        }

        /// <summary>
        /// The flag and RecordingTime become the second field of BraroLixSet strings 608 and 609,
        /// formatted by string.Format with the current culture.
        /// </summary>
        private int SetRecordingSetting(IRecordCondition condition) {
            int result = 0;
            int flag = (condition.IsStopBySettingTime) ? 1 : 0;
            result = _commandManager.ExecuteCommand("BraroLixSet", new string[] { string.Format("{0},{1}", 608, flag) });
            result |= _commandManager.ExecuteCommand("BraroLixSet", new string[] { string.Format("{0},{1}", 609, condition.RecordingTime) });
            return result;
        }

        private int SetAllCHAnalogRangeValue(int[] newVal) {
            return SetAllChannels(20, newVal);
        }

        private int SetAllCHAnalogCoupleFlag(int[] newVal) {
            return SetAllChannels(21, newVal);
        }

        private int SetAllCHAnalogSourceFlag(int[] newVal) {
            return SetAllChannels(22, newVal);
        }

        private int SetAllCHAnalogFilterFlag(int[] newVal) {
            return SetAllChannels(23, newVal);
        }

        private int SetAllCHAnalogAutoZeroOnOff(int[] newVal) {
            return SetAllChannels(24, newVal);
        }

        /// <summary>
        /// Uses the same layout as SetAllChannels with a channel count of 0, so no per-channel
        /// values follow.
        /// </summary>
        private int ExecuteAllCHAnalogZeroCalibration() {
            ushort[] cmdBuf = { 2, 0, 99, 0 };
            return SoltaToSet(cmdBuf);
        }


        /// <summary>
        /// 周波数レンジの設定
        /// </summary>
        /// <param name="newVal">設定値</param>
        /// <returns>処理結果</returns>

        private int SetFftFreqRangeFlag(int newVal) {

            // Buffer layout is group, channel, item, value; here that is group 10, channel 0, item
            // 2.
            ushort[] cmdBuf = { 10, 0, 2, (ushort)newVal };
            return SoltaToSet(cmdBuf);
        }

        /// <summary>
        /// 周波数レンジ設定（オーディオサンプリング周波数の時の設定）
        /// </summary>
        /// <param name="newVal">周波数レンジに対応した数値(コマンド仕様書落とし込み前提)</param>
        private int SetFftFreqAudioSampleFlag(int newVal) {

            // Same group and channel as SetFftFreqRangeFlag, but item 8, which Execute chooses
            // when the range matched the audio sample-rate table.
            ushort[] cmdBuf = { 10, 0, 8, (ushort)newVal };
            return SoltaToSet(cmdBuf);
        }

        private int SetFftAnalysisChannelOnOff(int channel, int newVal) {

            ushort[] cmdBuf = { 13, (ushort)channel, 90, (ushort)newVal };
            return SoltaToSet(cmdBuf);
        }

        private int SetFftMemoryThroughputFormatFlag(int newVal) {

            ushort[] cmdBuf = { 14, 0, 24, (ushort)newVal };
            return SoltaToSet(cmdBuf);
        }

        private int SetFftMemoryRpmInfoFlag(int newVal) {
            ushort[] cmdBuf = { 14, 0, 25, (ushort)newVal };
            return SoltaToSet(cmdBuf);
        }

        private int SetFftMemoryRemoteInfoOnOff(int newVal) {
            ushort[] cmdBuf = { 14, 0, 27, (ushort)newVal };
            return SoltaToSet(cmdBuf);
        }

        private int SetFftMemoryADOverInfoOnOff(int newVal) {
            ushort[] cmdBuf = { 14, 0, 28, (ushort)newVal };
            return SoltaToSet(cmdBuf);
        }

        private int SetFftMemoryMaxTransferNumValue(int newVal) {
            ushort[] cmdBuf = { 14, 0, 29, (ushort)newVal };
            return SoltaToSet(cmdBuf);
        }

        private int SetDS5000ThroughputFormat(int newVal) {
            ushort[] cmdBuf = { 14, 0, 30, (ushort)newVal };
            return SoltaToSet(cmdBuf);
        }

        private int SetFftMemoryChannelOnOff(int channel, int newVal) {

            ushort[] cmdBuf = { 14, (ushort)channel, 90, (ushort)newVal };
            return SoltaToSet(cmdBuf);
        }

        private int SetFftMemoryModeFlag(int newVal) {
            ushort[] cmdBuf = { 14, 0, 96, (ushort)newVal };
            return SoltaToSet(cmdBuf);
        }

        // ---Revolution Setting----

        private int SetExternalCouplingFlag(int channel, int newVal) {

            ushort[] cmdBuf = { 91, (ushort)channel, 0, (ushort)newVal };

            return SoltaToSet(cmdBuf);
        }

        private int SetExternalSlopeFlag(int channel, int newVal) {

            ushort[] cmdBuf = { 91, (ushort)channel, 1, (ushort)newVal };

            return SoltaToSet(cmdBuf);
        }

        private int SetExternalLevelValue(int channel, float newVal) {
            // The float's raw IEEE bits are sent, high word first. For example, 1.0f (0x3F800000)
            // gives 16256 then 0.
            ushort[] cmdBuf = { 91, (ushort)channel, 2, HighWord(newVal), LowWord(newVal) };

            return SoltaToSet(cmdBuf);
        }

        private int SetExternalPulsePerRevValue(int channel, float newVal) {
            ushort[] cmdBuf = { 91, (ushort)channel, 3, HighWord(newVal), LowWord(newVal) };

            return SoltaToSet(cmdBuf);
        }

        private int SetExternalDivideValue(int channel, int newVal) {
            // The integer's bits are split the same way. For example, 70000 gives high word 1 and
            // low word 4464.
            ushort[] cmdBuf = { 91, (ushort)channel, 4, HighWord(newVal), LowWord(newVal) };
            return SoltaToSet(cmdBuf);
        }

        private int SetExternalAnalogRangeValue(int channel, int newVal) {
            ushort[] cmdBuf = { 91, (ushort)channel, 5, (ushort)newVal };
            return SoltaToSet(cmdBuf);
        }

        private int SetExternalCCLDValue(int channel, int newVal) {
            ushort[] cmdBuf = { 91, (ushort)channel, 6, (ushort)newVal };
            return SoltaToSet(cmdBuf);
        }

        private int SetExternalHysteresisValue(int channel, float newVal) {
            ushort[] cmdBuf = { 91, (ushort)channel, 9, HighWord(newVal), LowWord(newVal) };
            return SoltaToSet(cmdBuf);
        }

        private int SetExternalDivideOnOff(int channel, int newVal) {
            ushort[] cmdBuf = { 91, (ushort)channel, 90, (ushort)newVal };
            return SoltaToSet(cmdBuf);
        }


        /// <summary>
        /// Joins the buffer without spaces. For example, { 10, 0, 2, 5 } becomes "10,0,2,5", which
        /// is passed as the single argument of the SoltaToSet command.
        /// </summary>
        private int SoltaToSet(ushort[] cmdBuf) {
            string arg = cmdBuf[0].ToString();
            for (int i = 1; i < cmdBuf.Length; i++) {
                arg += ("," + cmdBuf[i].ToString());
            }

            return _commandManager.ExecuteCommand("SoltaToSet", new string[] { arg });
        }

        /// <summary>
        /// Builds 2, 0, commandNo, count, then one value per channel. For example, range values {
        /// 0, 1, 2 } for command 20 give "2,0,20,3,0,1,2". Each int is cast to ushort, so in the
        /// default unchecked context a negative value such as -1 is sent as 65535.
        /// </summary>
        private int SetAllChannels(ushort commandNo, int[] newVal) {
            int chMax = newVal.Length;
            ushort[] cmdBuf = new ushort[4 + chMax];
            cmdBuf[0] = 2; cmdBuf[1] = 0;
            cmdBuf[2] = commandNo;
            cmdBuf[3] = (ushort)chMax;
            for (int ch = 0; ch < chMax; ch++) {
                cmdBuf[4 + ch] = (ushort)newVal[ch];
            }
            return SoltaToSet(cmdBuf);
        }

        private int BraroLixSetString(int commandNo, int channelIndex, string newVal) {
            return _commandManager.ExecuteCommand("BraroLixSetString", new string[] { string.Format("{0},{1}", commandNo, channelIndex), newVal });
        }

        private int BraroLixSetFloat(int commandNo, int channelIndex, float newVal) {
            // float.ToString() uses the current culture's number format, so the decimal separator
            // depends on the machine's culture settings.
            return _commandManager.ExecuteCommand("BraroLixSetFloat", new string[] { string.Format("{0},{1}", commandNo, channelIndex), newVal.ToString() });
        }

        /// <summary>
        /// For Volt the EU value is used as is; for any other type its reciprocal is used. Either
        /// is then multiplied by the gain. For example, a non-Volt value of 2 with gain 10 gives
        /// 0.5 * 10 = 5. A non-Volt value of 0 gives double infinity.
        /// </summary>
        private double GetEUPerVoltValue(EUType type, double euval, double eugain) {
            return (((type == EUType.Volt) ? euval : (1 / euval)) * eugain);
        }

        // Data Conversion Funcs
        // short
        public static short ToInt16(ushort value) {
            // Reinterprets the 16 bits rather than converting the number, so 65535 comes back as
            // -1.
            Union2Byte u = new Union2Byte(value);
            return u.S1;
        }
        public static ushort ToUInt16(short value) {
            Union2Byte u = new Union2Byte(value);
            return u.W1;
        }
        // long
        public static float ToSingle(int value) {
            // Bit reinterpretation, not numeric conversion. For example, ToInt32(1.0f) returns
            // 1065353216, and ToSingle(1065353216) returns 1.0f.
            Union4Byte u = new Union4Byte(value);
            return u.F1;
        }
        public static float ToSingle(uint value) {
            Union4Byte u = new Union4Byte(value);
            return u.F1;
        }
        public static int ToInt32(float value) {
            Union4Byte u = new Union4Byte(value);
            return u.I1;
        }
        public static int ToInt32(uint value) {
            Union4Byte u = new Union4Byte(value);
            return u.I1;
        }
        public static uint ToUInt32(float value) {
            Union4Byte u = new Union4Byte(value);
            return u.U1;
        }
        public static uint ToUInt32(int value) {
            Union4Byte u = new Union4Byte(value);
            return u.U1;
        }
        // high-low
        public static ushort HighWord(int value) {
            // W2 sits at byte offset 2, which on a little-endian machine holds the upper 16 bits
            // of the value.
            Union4Byte u = new Union4Byte(value);
            return u.W2;
        }
        public static ushort HighWord(uint value) {
            Union4Byte u = new Union4Byte(value);
            return u.W2;
        }
        public static ushort HighWord(float value) {
            Union4Byte u = new Union4Byte(value);
            return u.W2;
        }
        public static ushort LowWord(int value) {
            // W1 sits at byte offset 0, which on a little-endian machine holds the lower 16 bits.
            Union4Byte u = new Union4Byte(value);
            return u.W1;
        }
        public static ushort LowWord(uint value) {
            Union4Byte u = new Union4Byte(value);
            return u.W1;
        }
        public static ushort LowWord(float value) {
            Union4Byte u = new Union4Byte(value);
            return u.W1;
        }

        /// <summary>
        /// Throws ArgumentException when the value is in neither table. When both could match, the
        /// audio table wins because it is checked first.
        /// </summary>
        private int GetFrequencyRangeNumberForDS(double newVal, out bool isAudioSample) {
            bool found = false;
            int result = ConvertFrequencyRangeToFrequcncyNoAudio(newVal, ref found);
            isAudioSample = found;
            if (!found) {
                result = ConvertFrequencyRangeToRangeNoDS(newVal, ref found);
                if (!found) {
                    throw new System.ArgumentException();
                }
            }
            return result;
        }

        /// <summary>
        /// Matches the sample rate scaled by 100 against fixed values and returns indices 0 to 14.
        /// found is only ever set to true, so the caller must start it at false; on no match the
        /// method returns 0. The epsilon lets a product such as 9599999.9999 still floor to
        /// 9600000.
        /// </summary>
        private int ConvertSampleFrequencyToFrequencyNoAudio(double value, ref bool found) {
            int result = 0;
            double epsilon = 0.001;
            int valueNumber = (int)Math.Floor(value * 100 + epsilon);
            switch (valueNumber) {
                case 9600000:
                    result = 0;
                    found = true;
                    break;
                case 8820000:
                    result = 1;
                    found = true;
                    break;
                case 6400000:
                    result = 2;
                    found = true;
                    break;
                case 4800000:
                    result = 3;
                    found = true;
                    break;
                case 4410000:
                    result = 4;
                    found = true;
                    break;
                case 3200000:
                    result = 5;
                    found = true;
                    break;
                case 2400000:
                    result = 6;
                    found = true;
                    break;
                case 2205000:
                    result = 7;
                    found = true;
                    break;
                case 1600000:
                    result = 8;
                    found = true;
                    break;
                case 1200000:
                    result = 9;
                    found = true;
                    break;
                case 1102500:
                    result = 10;
                    found = true;
                    break;
                case 800000:
                    result = 11;
                    found = true;
                    break;
                case 600000:
                    result = 12;
                    found = true;
                    break;
                case 551250:
                    result = 13;
                    found = true;
                    break;
                case 400000:
                    result = 14;
                    found = true;
                    break;
            }
            return result;
        }

        /// <summary>
        /// A frequency range maps to a sample rate by the factor 2.56. For example, 37500 becomes
        /// 96000, which scales to 9600000 and gives index 0.
        /// </summary>
        private int ConvertFrequencyRangeToFrequcncyNoAudio(double value, ref bool found) {

            double sampleFreq = ToSampleFrequency(value);
            return ConvertSampleFrequencyToFrequencyNoAudio(sampleFreq, ref found);
        }

        /// <summary>
        /// Normalises the value to five significant digits and picks its position in a ten-step
        /// table. Each decade is offset by 9 indices. For example, 20000 gives digit 4, valueNumber
        /// 20000 and result 7; 2000 gives digit 3, valueNumber 20000 and result 7 + 9 = 16; 100000
        /// gives digit 5, valueNumber 10000 and result 9 - 9 = 0.
        /// </summary>
        private int ConvertFrequencyRangeToRangeNoDS(double value, ref bool found) {
            int result = 0;
            // 変換元設定は浮動小数点だが、DSの設定は整数
            double epsilon = 0.001;
            // The epsilon keeps an exact power of ten from flooring one digit short when Log10
            // lands just below a whole number.
            int digit = (int)Math.Floor(Math.Log10(value) + epsilon);
            int valueNumber = (int)Math.Floor(value * Math.Pow(10, 4 - digit) + epsilon);
            int delta = 9 * (4 - digit);
            switch (valueNumber) {
                case 100000:
                    result = 0 + delta;
                    found = true;
                    break;
                case 80000:
                    result = 1 + delta;
                    found = true;
                    break;
                case 64000:
                    result = 2 + delta;
                    found = true;
                    break;
                case 50000:
                    result = 3 + delta;
                    found = true;
                    break;
                case 40000:
                    result = 4 + delta;
                    found = true;
                    break;
                case 32000:
                    result = 5 + delta;
                    found = true;
                    break;
                case 25000:
                    result = 6 + delta;
                    found = true;
                    break;
                case 20000:
                    result = 7 + delta;
                    found = true;
                    break;
                case 16000:
                    result = 8 + delta;
                    found = true;
                    break;
                case 10000:
                    result = 9 + delta;
                    found = true;
                    break;
            }
            return result;

        }

        private double ToSampleFrequency(double freqRange) {
            return freqRange * 2.56;
        }

        /// <summary>
        /// Clamps the requested range to the allowed maximum and reports whether clamping happened.
        /// For example, a request of 50000 against a maximum of 40000 gives 40000 and true.
        /// </summary>
        public static bool NeedsFrequencyRangeChange(IRecordCondition condition , int inputChCount, int extChCount, float hardMaxFreqRange, out double configurableFrequencyRange)
        {
            double maxConfigurableFreqRange = GetConfigurableMaxFrequencyRange(condition, inputChCount, extChCount, hardMaxFreqRange);
            configurableFrequencyRange = Math.Min(condition.FrequencyRange, maxConfigurableFreqRange);
            return (condition.FrequencyRange > maxConfigurableFreqRange); 
        }

        public static double GetConfigurableMaxFrequencyRange(IRecordCondition condition, int inputChCount, int extChCount, float hardMaxFreqRange)
        {
            double result;
            // A hardware maximum above 40000 allows 100000 whatever the channel count.
            if(hardMaxFreqRange > 40000)
            {
                result = 100000;
            }
            else
            {
                int chCount = 0;
                // 入力・外部入力が混在する場合でも、入力を基準に考える
                for (int ch = 0; ch < inputChCount; ch++)
                {
                    if (condition.InputChannels[ch].Enabled == true)
                    {
                        chCount++;
                    }
                }
                // Each pair of external channels counts as one input channel, using integer
                // division, so 3 external channels add 1. For example, 16 enabled inputs plus 5
                // external channels count as 18, which still allows 40000.
                chCount += extChCount / 2;

                if (chCount <= 18)
                {
                    result = 40000;
                }
                else if (chCount <= 40)
                {
                    result = 25000;
                }else
                {
                    result = 20000;
                }
            }
            return result;
        }

        /// <summary>
        /// Explicit layout overlaps the fields: the constructor writes one view, and the other
        /// fields read the same two bytes.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        internal class Union2Byte {
            [FieldOffset(0)]
            public byte B1;
            [FieldOffset(1)]
            public byte B2;
            [FieldOffset(0)]
            public short S1;
            [FieldOffset(0)]
            public ushort W1;

            public Union2Byte(short value) {
                S1 = value;
            }
            public Union2Byte(ushort value) {
                W1 = value;
            }
        }

        /// <summary>
        /// The byte, short, ushort, int, uint and float fields all overlay the same four bytes, so
        /// each converter writes one view and reads another. Being a class, each use allocates a
        /// new object.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        internal class Union4Byte {
            [FieldOffset(0)]
            public byte B1;
            [FieldOffset(1)]
            public byte B2;
            [FieldOffset(2)]
            public byte B3;
            [FieldOffset(3)]
            public byte B4;
            [FieldOffset(0)]
            public short S1;
            [FieldOffset(2)]
            public short S2;
            [FieldOffset(0)]
            public ushort W1;
            [FieldOffset(2)]
            public ushort W2;
            [FieldOffset(0)]
            public int I1;
            [FieldOffset(0)]
            public uint U1;
            [FieldOffset(0)]
            public float F1;

            public Union4Byte(int value) {
                I1 = value;
            }
            public Union4Byte(uint value) {
                U1 = value;
            }
            public Union4Byte(float value) {
                F1 = value;
            }
        }
    }
}
