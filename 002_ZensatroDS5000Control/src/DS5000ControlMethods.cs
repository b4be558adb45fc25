/*
 * Static helpers for measurement settings. They convert between a sample frequency and a frequency
 * range using the factor 2.56, and turn those frequencies into table indices. They also scale raw
 * 32-bit integer samples to physical values, give channel counts per unit model, and pick which
 * control results call for a disconnect. Every lookup sets the ref flag found to true on a match
 * and never sets it to false, so the caller must reset it before each call. The last helpers scan
 * an array of MeasurementRingBuffer to find how far all of them can be read together.
 */
using System;

namespace Zensatro.DS5000Control
{
    /// <summary>
    /// 利用Methodクラス(制度情報等)
    /// </summary>
    internal class DS5000ControlMethods
    {
        public static double ToFrequencyRange(double sampleFreq)
        {
            // Zero or negative sample frequencies give a range of 0 rather than a negative one;
            // for example, 25600 gives 10000.
            double freqRange = 0;

            if (sampleFreq > 0.0)
            {
                freqRange = sampleFreq / 2.56;
            }

            return freqRange;
        }

        public static double ToSampleFrequency(double freqRange)
        {
            // There is no sign guard here: 10000 gives 25600, and negative input stays negative.
            return (freqRange * 2.56);
        }

        public static int ConvertFrequencyRangeToRangeNoDS(double value, ref bool found)
        {
            int result = 0;

            const double delta = 0.001;

            // u is the decimal exponent of value, v is its first five digits as an integer, and o1
            // shifts the index by 9 per decade. Example: 2000 gives u = 3, v = 20000 and o1 = 9,
            // so the result is 7 + 9 = 16. Example: 100000 gives u = 5, v = 10000 and o1 = -9, so
            // the result is 9 - 9 = 0. The delta of 0.001 stops a logarithm or product that lands
            // just under a whole number from flooring one step too low.
            int u = (int)Math.Floor(Math.Log10(value) + delta);
            int v = (int)Math.Floor(value * Math.Pow(10, 4 - u) + delta);
            int o1 = 9 * (4 - u);

            // Any v that is not a listed step leaves result at 0 and found unchanged, so a return
            // of 0 does not by itself mean a match.
            switch (v)
            {
                case 100000: result = 0 + o1; found = true; break;
                case 80000: result = 1 + o1; found = true; break;
                case 64000: result = 2 + o1; found = true; break;
                case 50000: result = 3 + o1; found = true; break;
                case 40000: result = 4 + o1; found = true; break;
                case 32000: result = 5 + o1; found = true; break;
                case 25000: result = 6 + o1; found = true; break;
                case 20000: result = 7 + o1; found = true; break;
                case 16000: result = 8 + o1; found = true; break;
                case 10000: result = 9 + o1; found = true; break;
                default: break;
            }

            return result;
        }

        public static int ConvertSampleFrequencyToFrequencyNoAudio(double value, ref bool found)
        {
            int result = 0;

            const double delta = 0.001;

            // The value is matched in hundredths so that fractional frequencies compare exactly:
            // 5512.5 becomes 551250 and gives 13, and 96000 becomes 9600000 and gives 0. The delta
            // absorbs products such as 551249.9999.
            switch ((int)Math.Floor(value * 100 + delta))
            {
                case 9600000: result = 0; found = true; break;
                case 8820000: result = 1; found = true; break;
                case 6400000: result = 2; found = true; break;
                case 4800000: result = 3; found = true; break;
                case 4410000: result = 4; found = true; break;
                case 3200000: result = 5; found = true; break;
                case 2400000: result = 6; found = true; break;
                case 2205000: result = 7; found = true; break;
                case 1600000: result = 8; found = true; break;
                case 1200000: result = 9; found = true; break;
                case 1102500: result = 10; found = true; break;
                case 800000: result = 11; found = true; break;
                case 600000: result = 12; found = true; break;
                case 551250: result = 13; found = true; break;
                case 400000: result = 14; found = true; break;
                default: break;
            }

            return result;
        }

        public static int ConvertFrequencyRangeToFrequcncyNoAudio(double value, ref bool found)
        {
            // The range is multiplied by 2.56 first, so 37500 maps through 96000 to index 0.
            return ConvertSampleFrequencyToFrequencyNoAudio(ToSampleFrequency(value), ref found);
        }

        public static double ConvertFrequencyNoAudioToPhaseCorrectionCoefficient(int value)
        {
            var result = 1.0;

            // Only indices 0, 3, 6, 9 and 12 give 0.75. The first row and every other value,
            // including 1, 4, 7, 10, 13 and out-of-range input, give 1.0.
            switch (value)
            {
                case 2: case 5: case 8: case 11: case 14: result = 1.000; break;
                case 0: case 3: case 6: case 9: case 12: result = 0.750; break;
                default: break;
            }

            return result;
        }

        public static double ConvertIntADDataToDoublePhysicalValue(int intValue,
            double voltageRange, double euperVolt, double offset, double gain, double invFactor)
        {
            // Dividing by 2147483648.0 maps the int range onto [-1, 1) before the factors apply.
            // For example, intValue 1073741824 with voltageRange 10, the other factors 1 and
            // offset 0 gives 5.0. The offset is added last, so it is not scaled.
            return (intValue / 2147483648.0/*OK:定数化ok*/) * voltageRange * euperVolt * gain * invFactor + offset;
        }

        public static int GetADOverInfoDividedCount(int channelCount, out int bitCount)
        {
            // Returns channelCount divided by 64, rounded up, and reports the divisor 64 through
            // bitCount. For example, 130 gives 2 with a remainder, so 3, and 0 gives 0.
            bitCount = 64 /*OK:定数化ok*/;
            int count = channelCount / bitCount;
            if (channelCount % bitCount > 0)
            {
                count++;
            }
            return count;
        }

        #region 機種固有処理 (ZENSATRO SPECIFIC)

        public static int GetInputChannelCount(int unitModel)
        {
            // A model not listed here has 0 input channels.
            int ret = 0;

            switch (unitModel)
            {
                case 866:
                case 870:
                case 1330:
                    ret = 2;
                    break;
                case 1315:
                    ret = 3;
                    break;
                case 868:
                case 1332:
                    ret = 4;
                    break;
                case 1318:
                    ret = 6;
                    break;
            }

            return ret;
        }

        public static int GetOutputChannelCount(int unitModel)
        {
            // A model not listed here has 0 output channels.
            int ret = 0;

            switch (unitModel)
            {
                case 881:
                case 883:
                case 1347:
                    ret = 1;
                    break;
                case 882:
                case 1349:
                    ret = 2;
                    break;
            }

            return ret;
        }

        public static bool NeedsDisconnect(MeasurementControlResult result)
        {
            // Only the five listed results return true; every other value returns false.
            var ret = false;

            switch (result)
            {
                case MeasurementControlResult.UnknownError:
                case MeasurementControlResult.HardwareAccessError:
                case MeasurementControlResult.ThroughputOverrun:
                case MeasurementControlResult.InvalidMultipleFrameConnection:
                case MeasurementControlResult.InvalidParameter:
                    ret = true;
                    break;
            }

            return ret;
        }
        #endregion



        /// <summary>
        /// 配列内のバッファから読み込める長さを取得する
        /// </summary>
        /// <remarks>
        /// 戻り値は、bufferSize未満である場合があります。
        /// </remarks>
        /// <param name="dataBufferArray">リングバッファの配列</param>
        /// <param name="startAddress">読込位置のアドレス</param>
        /// <param name="bufferSize">指定バッファのサイズ</param>
        /// <returns>読込可能長</returns>
        static public int GetReadableLength(
            MeasurementRingBuffer[] dataBufferArray, ulong startAddress,
            int bufferSize)
        {
            // The smallest end address over all buffers limits what every buffer can supply. The
            // result is therefore the distance from startAddress to that address, capped at
            // bufferSize. Example: end addresses 1000 and 1200, start 900 and bufferSize 512 give
            // 100.
            return (int)Math.Min(GetShortestEndAddress(dataBufferArray) - startAddress,
                (ulong)bufferSize);
        }

        /// <summary>
        /// 配列内のバッファの読込位置のアドレスで最も小さいアドレスを取得する
        /// </summary>
        /// <param name="dataBufferArray">リングバッファの配列</param>
        /// <returns>読込位置のアドレスで最も小さいアドレス</returns>
        static public ulong GetShortestEndAddress(
            MeasurementRingBuffer[] dataBufferArray)
        {
            // An empty array returns MaxValue, and GetReadableLength then returns bufferSize.
            ulong min = UInt64.MaxValue;
            foreach (MeasurementRingBuffer buffer in dataBufferArray)
            {
                min = Math.Min(min, buffer.EndAddress);
            }
            return min;
        }

        static public double ConverToFrequencyRange(double sampleFreq)
        {
            // Divides by a constant divisor with no check on the sign of the input.
            return sampleFreq / DS5000ControlConstants.SAMPLING_256;
        }

        static public double ConvertDecibelVrmsToVolts(int decibelVrms)
        {
            // 10^(dB * 0.05) equals 10^(dB / 20): 0 dB gives 1 and 20 dB gives 10, each multiplied
            // by CONST_SQRT2.
            return DS5000ControlConstants.CONST_SQRT2 * Math.Pow(10, decibelVrms * 0.05);
        }
    }
}
