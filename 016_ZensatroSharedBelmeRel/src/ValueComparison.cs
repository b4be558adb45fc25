/*
 * Compares floating-point and decimal values with a tolerance that scales with their size, and
 * offers small guards that replace invalid or default values. The tolerance is twice the type's
 * epsilon times the largest of 1 and both magnitudes. Near zero it therefore acts as an absolute
 * bound, and for large values as a relative one. Mixed float and double comparisons drop to float
 * precision.
 */
using System;
using System.Linq;

namespace Zensatro.Shared.BelmeRel
{
    public static class ValueComparison
    {
        /// <summary>
        /// These equal the machine epsilon of double and float, 2^-52 and 2^-23.
        /// </summary>
        private const double DoubleCalcEpsilon = 0.000_000_000_000_000_222_044_604_925_031_3d;
        private const float FloatCalcEpsilon = 0.000_000_119_209_29f;
        
        public static bool ValueEqual(this double self, double other)
        {
            var max = new[] { 1, Math.Abs(self), Math.Abs(other) }.Max();
            var error = Math.Abs(self - other);
            // Example: for 1000 and the next doubles around 1000.0000000000001, max is 1000 and
            // the limit about 4.4e-13, while the error is about 1.1e-13, so they count as equal.
            var limit = DoubleCalcEpsilon * max * 2;

            return error <= limit;
        }

        public static bool ValueEqual(this double self, float other)
        {
            return ValueEqual((float)self, other);
        }

        public static bool ValueEqual(this float self , float other)
        {
            var max = new[] {1F, Math.Abs(self), Math.Abs(other)}.Max();
            var error = Math.Abs(self - other);
            var limit = FloatCalcEpsilon * max * 2;

            return error <= limit;
        }

        public static bool ValueEqual(this float self, double other)
        {
            return ValueEqual(self, (float)other);
        }

        /// <summary>
        /// The smallest positive decimal step, 1e-28.
        /// </summary>
        private static readonly decimal DecimalCalcEpsilon = 0.000_000_000_000_000_000_000_000_000_1M;

        public static bool ValueEqual(this decimal self, decimal other)
        {
            try
            {
                // An OverflowException from the subtraction or multiplication, e.g. values near
                // decimal.MaxValue with opposite signs, yields false.
                var max = new[] { 1.0M, Math.Abs(self), Math.Abs(other) }.Max();
                var error = Math.Abs(self - other);
                var limit = DecimalCalcEpsilon * max * 2.0M;

                return error <= limit;
            }
            catch (OverflowException)
            {
                return false;
            }
        }

        public static decimal MultipleCirculating(this decimal a, decimal b)
        {
            try
            {
                // Snaps a product to the nearest integer when it lies within the tolerance, e.g.
                // 0.1M * 30M = 3.0M returns 3; otherwise the exact product is returned.
                var result = a * b;
                var round = Math.Round(result);
                var error = Math.Abs(result - round);
                var max = new[] { 1.0M, Math.Abs(a), Math.Abs(b), Math.Abs(result) }.Max();
                var limit = DecimalCalcEpsilon * max * 2.0M;

                return error <= limit ? round : result;
            }
            catch (OverflowException)
            {
                // All bits set with scale 0 is decimal.MaxValue, returned for any overflow
                // whatever the signs.
                return new decimal(-1, -1, -1, false, 0);
            }
        }

        public static bool IsSizeValue(double value)
        {
            bool ret = true;
            // Negatives, zero within tolerance and infinities are rejected; NaN passes these
            // tests, as every comparison with NaN is false.
            if (value < 0 || ValueEqual(0d, value) || double.IsInfinity(value))
            {
                ret = false;
            }
            return ret;
        }

        public static bool IsValue(double value)
        {
            bool ret = true;
            if (Double.IsNaN(value) || Double.IsInfinity(value))
            {
                ret = false;
            }
            return ret;
        }

        public static T CheckValue<T>(this T value, Func<T, bool> predicate, T defValue)
        {
            return (predicate(value)) ? value : defValue;
        }

        public static T IfDefault<T>(this T value, T defValue)
            where T: struct
        {
            var defT = default(T);
            // Example: 0 for an int or TimeSpan.Zero is replaced by defValue, while any
            // non-default value is kept.
            return (!value.Equals(defT)) ? value : defValue;
        }
    }
}
