/*
 * Converts sample values and arrays between numeric forms: raw integer samples to physical units,
 * interleaved real/imaginary doubles to and from complex arrays, bytes to bit sequences, and float
 * bits to int and back. All members are static, and the array methods build new arrays rather than
 * changing their source. CalcTypeRange supplies the range and scale that BitValueToPhysicalValue
 * takes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Runtime.InteropServices;

namespace Zensatro.Shared.BelmeRel
{
    public static class ValueConverter
    {
        /// <summary>入力チャンネルの値域を返す</summary>
        /// <param name="signedType">符号型</param>
        /// <returns>入力チャンネルの値域</returns>
        public static (double digitalValueRange, double scaleValue) CalcTypeRange<T>(bool signedType)
        {
            // Bit width of T; for short, 16 bits give pow 32768 and range 1/32768, and an unsigned
            // type gets scale 32768 to move its zero to mid-range.
            var digit = Marshal.SizeOf<T>() * 8;
            var pow = Math.Pow(2, digit - 1);
            var range = 1 / pow;
            var scale = signedType ? 0 : pow;
            return (range, scale);
        }

        public static double BitValueToPhysicalValue<T>(T bitValue, double valueRange, double scaleValue,
            double ampRange, double euOffset, decimal euPerVoltValue, double euGain, bool doInfinityToMaxValue = true)
        {
            var value = Convert.ToDouble(bitValue);
            var valueType = bitValue.GetType();
            // Only integer samples are normalized; float or double samples, or a zero ampRange,
            // take the plain path with only unit gain and offset.
            var hasAmp = !ValueComparison.ValueEqual(ampRange, 0) && valueType != typeof(float) && valueType != typeof(double);
            // Example: short 16384, scale 0, range 1/32768, ampRange 10, euPerVolt 1, gain 1 and
            // offset 0 give 0.5 * 10 = 5.
            var result = hasAmp
                ? (value - scaleValue) * valueRange * ampRange * (double)euPerVoltValue * euGain + euOffset
                : value * (double)euPerVoltValue * euGain + euOffset;

            // Infinite results are clamped to double.MaxValue or double.MinValue, the most
            // negative double; NaN passes through unchanged.
            if (doInfinityToMaxValue && double.IsInfinity(result))
                result = double.IsPositiveInfinity(result) ? double.MaxValue : double.MinValue;
            return result;
        }

        public static ComplexArray ToComplexArray2(this double[] src)
        {
            var ret = new ComplexArray();

            // An odd trailing element is dropped, so [1,2,3,4,5] gives Real [1,3] and Img [2,4];
            // Complices stays unset.
            var count = src.Length / 2;
            ret.Real = new double[count];
            ret.Img = new double[count];

            for (var index = 0; index < count; index++)
            {
                var shift = index * 2;
                ret.Real[index] = src[shift];
                ret.Img[index] = src[shift + 1];
            }

            return ret;
        }

        public static Complex[] ToComplexArray(this double[] src)
        {
            var count = src.Length / 2;
            var ret = new Complex[count];
            for (var index = 0; index < count; index++)
            {
                var shift = index * 2;
                ret[index] = new Complex(src[shift], src[shift + 1]);
            }

            return ret;
        }

        public static double[] ToDoubleArray(this Complex[] src)
        {
            // Inverse of ToComplexArray: each value becomes its real part followed by its
            // imaginary part.
            return src.SelectMany(c => new[] { c.Real, c.Imaginary }).ToArray();
        }

        public static Complex[] ToComplexArray(double[] srcReal, double[] srcImag)
        {
            // Zip stops at the shorter array, so arrays of unequal length are truncated.
            return srcReal.Zip(srcImag, (re, im) => new Complex(re, im)).ToArray();
        }

        public static Complex[] ToComplexArray(this (double[] Real, double[] Imag) src)
        {
            return ToComplexArray(src.Real, src.Imag);
        }

        public static (double[] Real, double[] Imag) ToRealImagArray(this Complex[] src)
        {
            var real = src.Select(c => c.Real).ToArray();
            var imag = src.Select(c => c.Imaginary).ToArray();
            return (real, imag);
        }

        public static IEnumerable<byte> BitArrayToByteArray(this IEnumerable<byte> bitsArray)
        {
            return bitsArray.SelectMany(bits => BitDataToByteArray(bits));
        }

        private static IEnumerable<byte> BitDataToByteArray(byte bits)
        {
            // Each byte becomes eight 0/1 bytes, most significant bit first: 0x05 gives
            // 0,0,0,0,0,1,0,1.
            return Enumerable.Range(0, 8).Reverse().Select(s => (byte)((bits >> s) & 0x1));
        }

        public static (int digitLeft, int digitRight) GetBinaryDigit(int value)
        {
            // Scans down from bit 31 for the highest set bit: 5 stops at i = 2 and returns (2, 3),
            // while a negative value stops at 31 because its sign bit is set.
            var i = 32;
            int tmp;
            do
            {
                // Zero never leaves a nonzero result, so the loop stops at index 0 and zero
                // gives (0, 1).
                tmp = value >> --i;
            }
            while (tmp == 0 && i > 0);

            return (i, i + 1);
        }

        public static int GetBinalyPow(int digit)
        {
            // C# masks an int shift count to five bits, so digit 32 yields 1 and digit 31 yields
            // int.MinValue.
            return 1 << digit;
        }

        public static decimal RoundByString(this decimal value, int digit)
        {
            // The g format keeps digit significant digits, so 123.456 with digit 4 becomes 123.5;
            // a failed parse returns decimal.MinValue.
            var fmt = string.Format("g{0}", digit);
            return decimal.TryParse(value.ToString(fmt, System.Globalization.CultureInfo.InvariantCulture),
                System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture,
                out decimal result) ? result : System.Decimal.MinValue;
        }

        /// <summary>float値の4バイト表現をInt型に変換</summary>
        /// <param name="value">変換するfloat値</param>
        /// <returns>変換後のint値</returns>
        public static int FloatToIntRepresentation(float value)
        {
            // Copies the bits without numeric conversion, so 1.0f gives 0x3F800000.
            return BitConverter.ToInt32(BitConverter.GetBytes(value), 0);
        }

        /// <summary>Int値の4バイト表現をfloat型に変換</summary>
        /// <param name="value">変換するint値</param>
        /// <returns>変換後のfloat値</returns>
        public static float IntRepresentationToFloat(int value)
        {
            return BitConverter.ToSingle(BitConverter.GetBytes(value), 0);
        }

        /// <summary>
        /// Formats with the current culture, unlike the invariant culture used by RoundByString.
        /// </summary>
        public static string ToStringNanEmpty(this double value) => double.IsNaN(value) ? string.Empty : value.ToString();
    }
}
