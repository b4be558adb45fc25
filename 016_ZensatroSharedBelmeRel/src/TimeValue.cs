/*
 * Represents time as a decimal count of seconds held in one settable property, with arithmetic,
 * comparison, text formatting and parsing, and conversion to and from sample addresses at a given
 * sampling rate. Every operator and conversion builds a new value from SecondReal, so that decimal
 * is the only state. ToString splits the absolute value into days, hours, minutes and seconds with
 * DivRem and then picks a pattern. The address conversions all start from ToDecimalAddressValue
 * and differ only in how they round, while FromAddress and FromAddressToRightTime divide an
 * address by the rate.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace Zensatro.Shared.BelmeRel {
    public struct TimeValue : IComparable<TimeValue>, IEquatable<TimeValue> {

        private static readonly decimal MinutePerSecond = 60;
        private static readonly decimal HourPerSecond = 60 * MinutePerSecond;
        private static readonly decimal DayPerSecond = 24 * HourPerSecond;

        /// <summary>
        /// Digits after the decimal point used by the parameterless ToString and as the default for
        /// ToString(TimeFormat, ...).
        /// </summary>
        private const int DefaultDecimalPoint = 12;

        /// <summary>
        /// Zero seconds, equal to default(TimeValue); also the fallback from failed parsing and
        /// from Min or Max on an empty list.
        /// </summary>
        public static readonly TimeValue Empty = (TimeValue)decimal.Zero;
        /// <summary>
        /// Decimal arithmetic is checked, so adding a positive amount to MaxValue throws
        /// OverflowException rather than wrapping.
        /// </summary>
        public static readonly TimeValue MaxValue = (TimeValue)decimal.MaxValue;
        public static readonly TimeValue MinValue = (TimeValue)decimal.MinValue;

        public static readonly TimeValue SectionSelectMaxValue = (TimeValue)8639999.999999999999m;
        /// <summary>
        /// Negates the seconds of SectionSelectMaxValue, which is already set here because static
        /// field initializers run in textual order.
        /// </summary>
        public static readonly TimeValue SectionSelectMinValue = (TimeValue)(-SectionSelectMaxValue.SecondReal);

        /// <summary>
        /// 秒単位の時間
        /// </summary>
        public Decimal SecondReal { get; set; }


        public TimeValue(decimal second) {
            SecondReal = second;
        }

        /// <summary>
        /// 秒単位
        /// </summary>
        public static explicit operator TimeValue(decimal value) {
            return new TimeValue(value);
        }

        /// <summary>
        /// 秒単位
        /// </summary>
        public static explicit operator decimal(TimeValue time) {
            return time.SecondReal;
        }

        /// <summary>
        /// 秒単位 decimalへの変換を推奨
        /// </summary>
        public static explicit operator TimeValue(double value) {
            // The cast to decimal throws OverflowException for NaN, infinity or magnitudes beyond
            // decimal range, so this path can fail where the decimal cast cannot.
            return new TimeValue((decimal)value);
        }

        /// <summary>
        /// 秒単位
        /// </summary>
        public static explicit operator double(TimeValue time) {
            return (double)time.SecondReal;
        }

        public static TimeValue operator +(TimeValue a, TimeValue b) {
            return new TimeValue(a.SecondReal + b.SecondReal);
        }
        public static TimeValue operator +(TimeValue a, decimal b) {
            return new TimeValue(a.SecondReal + b);
        }
        public static TimeValue operator +(decimal a, TimeValue b) {
            return new TimeValue(a + b.SecondReal);
        }

        public static TimeValue operator -(TimeValue a, TimeValue b) {
            return new TimeValue(a.SecondReal - b.SecondReal);
        }
        public static TimeValue operator -(TimeValue a, decimal b) {
            return new TimeValue(a.SecondReal - b);
        }
        public static TimeValue operator -(decimal a, TimeValue b) {
            return new TimeValue(a - b.SecondReal);
        }

        public static TimeValue operator *(TimeValue a, TimeValue b) {
            // Multiplies raw seconds, so 2 s * 3 s gives a TimeValue of 6.
            return new TimeValue(a.SecondReal * b.SecondReal);
        }
        public static TimeValue operator *(TimeValue a, decimal b) {
            return new TimeValue(a.SecondReal * b);
        }
        public static TimeValue operator *(decimal a, TimeValue b) {
            return new TimeValue(a * b.SecondReal);
        }

        /// <exception cref="DivideByZeroException">0による除算を行った</exception>
        public static TimeValue operator /(TimeValue a, TimeValue b) {
            // Dividing two times gives a plain ratio wrapped as TimeValue: 3 s / 1.5 s gives 2.
            if (b.SecondReal == 0) throw new DivideByZeroException();
            return new TimeValue(a.SecondReal / b.SecondReal);
        }
        /// <exception cref="DivideByZeroException">0による除算を行った</exception>
        public static TimeValue operator /(TimeValue a, decimal b) {
            if (b == 0) throw new DivideByZeroException();
            return new TimeValue(a.SecondReal / b);
        }
        /// <exception cref="DivideByZeroException">0による除算を行った</exception>
        public static TimeValue operator /(long a, TimeValue b) {
            if (b.SecondReal == 0) throw new DivideByZeroException();
            // Divides a count by the seconds: 1 / 0.5 s gives 2.
            return new TimeValue((decimal)a / b.SecondReal);
        }

        /// <exception cref="DivideByZeroException">0による除算を行った</exception>
        public static decimal operator %(TimeValue a, TimeValue b) {
            if (b.SecondReal == 0) throw new DivideByZeroException();
            // Returns a bare decimal whose sign follows the dividend, so -7.5 s % 2 s gives -1.5.
            return a.SecondReal % b.SecondReal;
        }


        public static bool operator <(TimeValue a, TimeValue b) {
            return a.SecondReal < b.SecondReal;
        }
        public static bool operator >(TimeValue a, TimeValue b) {
            return a.SecondReal > b.SecondReal;
        }
        public static bool operator <=(TimeValue a, TimeValue b) {
            // Composed from < and ==, so the equal case goes through ValueComparison.ValueEqual
            // rather than plain decimal comparison.
            return a < b || a == b;
        }
        public static bool operator >=(TimeValue a, TimeValue b) {
            return a > b || a == b;
        }
        public static bool operator ==(TimeValue a, TimeValue b) {
            // Equals, CompareTo and GetHashCode use the decimal directly instead, so hashed and
            // sorted collections do not go through ValueEqual.
            return ValueComparison.ValueEqual(a.SecondReal, b.SecondReal);
        }
        public static bool operator !=(TimeValue a, TimeValue b) {
            return !(a == b);
        }

        /// <summary>
        /// 時刻表記の既定の文字列表現 "0:00:00.000000000000"
        /// </summary>
        public override string ToString() {
            // Clock format with 12 fraction digits: 5.25 s gives "0:00:05.250000000000", with the
            // decimal separator taken from the current culture.
            return this.ToString(TimeFormat.Clock, DefaultDecimalPoint);
        }

        /// <param name="decimalPoint">出力文字列の小数点下の桁数</param>
        public string ToString(int decimalPoint) {
            return this.ToString(TimeFormat.Clock, decimalPoint);
        }

        /// <param name="decimalPoint">出力文字列の小数点下の桁数</param>
        /// <param name="omission">時刻表記で使われる、時間・分の省略を適応させるか</param>
        public string ToString(TimeFormat format, int decimalPoint = DefaultDecimalPoint, bool omission = false) {

            var isMinus = false;
            // The sign is remembered and the splits work on the absolute value, so every field is
            // non-negative and the chosen pattern writes the minus sign once.
            var restValue = this.SecondReal;
            if (restValue < 0) {
                isMinus = true;
                restValue = -restValue;
            }
            // Peels off whole days, then hours, then minutes, each call leaving the remainder in
            // restValue; 90061.5 s gives day 1, hour 1, minute 1 and second 1.5.
            var day = DivRem(restValue, (decimal)3600 * 24, out restValue);
            var hour = DivRem(restValue, 3600, out restValue);
            var minute = DivRem(restValue, 60, out restValue);

            var second = restValue;

            #region 小数点以下表記
            // Computed in double and cast; for decimalPoint 0 it is 1, so the unit formats further
            // down truncate to whole units.
            var multiple = (decimal)Math.Pow(10, decimalPoint);
            string decimalPointDisplayString = string.Empty;
            if (decimalPoint > 0) {
                // Truncates toward zero instead of rounding, so 1.2399 s with 2 digits shows 1.23;
                // the zeros in the pattern then pad to exactly decimalPoint digits.
                second = Math.Truncate(second * multiple) / multiple;
                decimalPointDisplayString = "." + new string('0', decimalPoint);
            } else {
                second = Math.Truncate(second);
            }
            #endregion

            string displayString;
            string formatStr;
            if (format == TimeFormat.Clock) {
                // With at least one day the text is "d hh:mm:ss", so 90061.5 s with 1 digit gives
                // "1 01:01:01.5"; below one day the hour field is not padded.
                if (day > 0) {
                    if (isMinus) {
                        formatStr = "-{0:0} {1:00}:{2:00}:{3:00" + decimalPointDisplayString + "}";
                    } else {
                        formatStr = "{0:0} {1:00}:{2:00}:{3:00" + decimalPointDisplayString + "}";
                    }
                } else if (omission && hour == 0) {
                    if (minute > 0) {
                        if (isMinus) {
                            formatStr = "-{2:0}:{3:00" + decimalPointDisplayString + "}";
                        } else {
                            formatStr = "{2:0}:{3:00" + decimalPointDisplayString + "}";
                        }
                    } else {
                        if (isMinus) {
                            formatStr = "-{3:0" + decimalPointDisplayString + "}";
                        } else {
                            formatStr = "{3:0" + decimalPointDisplayString + "}";
                        }
                    }
                } else {
                    if (isMinus) {
                        formatStr = "-{1:0}:{2:00}:{3:00" + decimalPointDisplayString + "}";
                    } else {
                        formatStr = "{1:0}:{2:00}:{3:00" + decimalPointDisplayString + "}";
                    }
                }
                // Arguments are always passed as day, hour, minute, second, so each pattern picks
                // its fields by index.
                displayString = string.Format(formatStr, day, hour, minute, second);
            } else if (format == TimeFormat.HClock) {
                if (isMinus) {
                    formatStr = "-{0:0}:{1:00}:{2:00" + decimalPointDisplayString + "}";
                } else {
                    formatStr = "{0:0}:{1:00}:{2:00" + decimalPointDisplayString + "}";
                }
                // Folds days into the hour field, so HClock never shows a day part: 90061.5 s with
                // 1 digit gives "25:01:01.5".
                displayString = string.Format(formatStr, day * 24 + hour, minute, second);
            } else if (format == TimeFormat.Second) {
                // The unit formats scale the signed SecondReal and let decimal formatting supply
                // the sign; 1.2345678 s as Millisecond with 2 digits gives 1234.5678 * 100
                // truncated to 123456, shown as 1234.56.
                displayString = (Math.Truncate(this.SecondReal * multiple) / multiple).ToString("0" + decimalPointDisplayString);
            } else if (format == TimeFormat.Millisecond) {
                displayString = (Math.Truncate(this.SecondReal * 1E3m * multiple) / multiple).ToString("0" + decimalPointDisplayString);
            } else if (format == TimeFormat.Microsecond) {
                displayString = (Math.Truncate(this.SecondReal * 1E6m * multiple) / multiple).ToString("0" + decimalPointDisplayString);
            } else if (format == TimeFormat.Nanosecond) {
                displayString = (Math.Truncate(this.SecondReal * 1E9m * multiple) / multiple).ToString("0" + decimalPointDisplayString);
            } else {
                // Any other TimeFormat value yields an empty string rather than an exception.
                displayString = string.Empty;
            }

            return displayString;
        }

        /// <summary>
        /// a を b で除算し、余りを rem に代入する
        /// </summary>
        /// <returns>商</returns>
        private decimal DivRem(decimal a, decimal b, out decimal rem) {
            // ToString passes only non-negative a and positive b, so the quotient is whole: 3661.5
            // and 3600 give rem 61.5 and quotient 1.
            rem = (a % b);
            return (a - rem) / b;
        }

        public int CompareTo(TimeValue other) {
            // Orders by raw seconds; Min and Max below reach this through
            // Comparer<TimeValue>.Default.
            return this.SecondReal.CompareTo(other.SecondReal);
        }
        public bool Equals(TimeValue other) {
            // decimal.Equals ignores scale, so 1.0 s and 1.00 s are equal and share a hash code.
            return this.SecondReal.Equals(other.SecondReal);
        }
        public override bool Equals(object obj) {
            // A boxed value of any other type, a raw decimal included, is never equal.
            if (obj is TimeValue time) {
                return Equals(time);
            } else return false;
        }
        public override int GetHashCode() {
            return SecondReal.GetHashCode();
        }

        /// <summary>
        /// 時刻表記表現から時刻を解析する
        /// </summary>
        /// <exception cref="FormatException"><parameref name="str"/>形式が不正</exception>
        public static bool TryParseFromHClock(string str, out TimeValue timeValue) {
            // Accepts an optional minus, up to four hour digits, up to two minute and second
            // digits and a fraction only on the seconds; a null string makes Regex.IsMatch throw
            // ArgumentNullException.
            if (Regex.IsMatch(str, "^-{0,1}[0-9]{0,4}:[0-9]{0,2}:[0-9]{0,2}\\.[0-9]*$") ||
                Regex.IsMatch(str, "^-{0,1}[0-9]{0,4}:[0-9]{0,2}:[0-9]{0,2}$")) {

                var isMinus = 1m;
                // Matched text holds at least its two colons, so reading the first character is in
                // range.
                if (str.Substring(0, 1) == "-") {
                    isMinus = -1m;
                    str = str.Remove(0, 1);
                }

                // Empty fields become "0", so "::30" parses as 30 s and "-:05:" as -300 s.
                var splitStr =
                    str.Split(":")
                    .Select(x => string.IsNullOrWhiteSpace(x) ? "0" : x)
                    .ToArray();

                // The pattern allows exactly two colons, so three fields reach here. Only three
                // fields are accepted. "1:02:03.5" gives 3723.5 s.
                if (splitStr.Length == 3) {
                    // Fields are not range-checked, so "0:99:00" gives 5940 s; decimal.Parse reads
                    // the fraction using the current culture.
                    var second =
                        decimal.Parse(splitStr[0]) * 60.0m * 60.0m +
                        decimal.Parse(splitStr[1]) * 60.0m +
                        decimal.Parse(splitStr[2]);

                    timeValue = new TimeValue(second * isMinus);
                    return true;
                }
            }

            // On failure the out value is zero, the same as Empty.
            timeValue = TimeValue.Empty;
            return false;
        }

        /// <summary>
        /// 時刻表記表現から時刻を解析する
        /// </summary>
        /// <exception cref="FormatException"><parameref name="str"/>形式が不正</exception>
        public static TimeValue ParseFromHClock(string str) {
            // Failure returns Empty rather than throwing, so malformed text gives the same result
            // as a parsed zero.
            if (TryParseFromHClock(str, out var timeValue)) {
                return timeValue;
            } else {
                return TimeValue.Empty;
            }
        }

        public static TimeValue Min(params TimeValue[] values) {
            // A null or empty argument gives Empty rather than the InvalidOperationException that
            // Enumerable.Min raises on an empty sequence.
            if (values == null || values.Length == 0) {
                return TimeValue.Empty;
            }

            return values.Min();
        }
        public static TimeValue Max(params TimeValue[] values) {
            if (values == null || values.Length == 0) {
                return TimeValue.Empty;
            }

            return values.Max();
        }

        #region アドレスへの変換

        public long ToAddressValue(decimal samplesPerSec) {
            return ToAddressValue(samplesPerSec, CeilingOrFloor.Floor);
        }
        public long ToAddressValue(double samplesPerSec) {
            return ToAddressValue((decimal)samplesPerSec);
        }

        public long ToAddressValue(decimal samplesPerSec, CeilingOrFloor ceilingOrFloor) {
            var decimalAddressValue = this.ToDecimalAddressValue(samplesPerSec);

            // For a decimal address of 2.4, Floor gives 2 and Ceiling gives 3; a whole-number
            // address comes back unchanged either way.
            if (ceilingOrFloor == CeilingOrFloor.Floor) {
                return (long)Math.Floor(decimalAddressValue);
            } else {
                return (long)Math.Ceiling(decimalAddressValue);
            }
        }
        public long ToAddressValue(double samplesPerSec, CeilingOrFloor ceilingOrFloor) {
            return ToAddressValue((decimal)samplesPerSec, ceilingOrFloor);
        }

        /// <summary>
        /// 四捨五入した場合のアドレス
        /// </summary>
        public long ToRoundOffAddressValue(decimal samplesPerSec) {
            // Adds 0.5 and floors, so halves round toward positive infinity: 2.5 gives 3, 2.49
            // gives 2 and -2.5 gives -2.
            return (long)Math.Floor(this.ToDecimalAddressValue(samplesPerSec) + 0.5m);
        }
        public long ToRoundOffAddressValue(double samplesPerSec) {
            return this.ToRoundOffAddressValue((decimal)samplesPerSec);
        }

        /// <summary>
        /// 右側アドレス変換
        /// </summary>
        /// <param name="samplesPerSec">サンプリング周波数</param>
        public long ToRAddressValue(decimal samplesPerSec) {
            // Ceiling minus one puts an exact boundary in the preceding address: decimal addresses
            // 3.0 and 2.4 both give 2, and time zero gives -1.
            return (long)Math.Ceiling(this.ToDecimalAddressValue(samplesPerSec)) - 1L;
        }
        /// <summary>
        /// 右側アドレス変換
        /// </summary>
        /// <param name="samplesPerSec">サンプリング周波数</param>
        public long ToRAddressValue(double samplesPerSec) {
            return this.ToRAddressValue((decimal)samplesPerSec);
        }

        /// <summary>
        /// 右側アドレス変換(時刻の間にあるアドレスを時刻の右側にスナップする)
        /// </summary>
        /// <param name="samplesPerSec">サンプリング周波数</param>
        public long ToRightRoundAddressValue(decimal samplesPerSec) {
            var ans = (long)Math.Ceiling(this.ToDecimalAddressValue(samplesPerSec)) - 1L;

            // With a zero or negative rate no adjustment is made and the plain ceiling-minus-one
            // result stands.
            if (samplesPerSec > 0) {
                var nowRealSec = SecondReal;
                // Moves this value back by half a sample period, 1/(2*samplesPerSec), and
                // recomputes the address; this changes the struct's own storage, so it is put back
                // below.
                SecondReal -= (1 / (samplesPerSec * 2));
                var befAns = (long)Math.Ceiling(this.ToDecimalAddressValue(samplesPerSec)) - 1L;
                // The result drops by one only when the shifted seconds are not a multiple of
                // samplesPerSec and the shift changed the address.
                if (((SecondReal % samplesPerSec) != 0.0m) && (ans != befAns)) {
                    ans -= 1;
                }
                // Restores the original seconds, so the value is unchanged once the call returns.
                SecondReal = nowRealSec;
            }

            return ans;
        }
        /// <summary>
        /// 右側アドレス変換(時刻の間にあるアドレスを時刻の右側にスナップする)
        /// </summary>
        /// <param name="samplesPerSec">サンプリング周波数</param>
        public long ToRightRoundAddressValue(double samplesPerSec) {
            return this.ToRightRoundAddressValue((decimal)samplesPerSec);
        }


        /// <summary>
        /// 値の境界域を考慮したアドレス変換
        /// </summary>
        /// <param name="samplesPerSec">サンプリング周波数</param>
        /// <returns></returns>
        public long ToRoundAddressValue(decimal samplesPerSec) {
            // Floors after a 0.001 lift, so a decimal address of 2.9995 lands on 3 while 2.998
            // stays at 2.
            return (long)Math.Floor(this.GetCalibratedAddressValue(samplesPerSec));
        }
        /// <summary>
        /// 値の境界域を考慮したアドレス変換
        /// </summary>
        /// <param name="samplesPerSec">サンプリング周波数</param>
        /// <returns></returns>
        public long ToRoundAddressValue(double samplesPerSec) {
            return ToRoundAddressValue((decimal)samplesPerSec);
        }

        private decimal GetCalibratedAddressValue(decimal samplesPerSec) {
            // The offset is in address units, not seconds; at time zero it gives 0.001, which
            // still floors to 0.
            return this.ToDecimalAddressValue(samplesPerSec) + 1 * 1E-3m;
        }

        private decimal ToDecimalAddressValue(decimal samplesPerSec) {
            // Zero time returns address 0 without calling ValueComparison.MultipleCirculating,
            // whatever the rate.
            if (this.SecondReal == 0) return 0.0m;

            return ValueComparison.MultipleCirculating(this.SecondReal, samplesPerSec);
        }

        public static TimeValue FromAddress(decimal samplesPerSec, long address) {
            return (TimeValue)FromAddressToDecimalValue(samplesPerSec, address);
        }
        public static TimeValue FromAddress(double samplesPerSec, long address) {
            return FromAddress((decimal)samplesPerSec, address);
        }

        /// <param name="samplesPerSec">サンプリング周波数</param>
        /// <param name="address">目的のアドレス</param>
        /// <returns></returns>
        private static decimal FromAddressToDecimalValue(decimal samplesPerSec, long address) {
            // A zero rate or zero address gives 0 rather than dividing by zero; a negative rate is
            // not rejected.
            if (samplesPerSec == 0.0m || address == 0L) return 0.0m;

            // At 48000 samples per second, address 24000 gives 0.5 s.
            return (decimal)address / samplesPerSec;
        }

        /// <summary>
        /// アドレスを実数時間に変換する(右側に変換する,区間分析に用いる際はこちら推奨)
        /// </summary>
        /// <param name="samplesPerSec">サンプリング周波数</param>
        /// <param name="address">アドレス</param>
        public static TimeValue FromAddressToRightTime(decimal samplesPerSec, long address) {
            // Adds one so the time is the sample's right edge: at 48000 samples per second address
            // 23999 gives 0.5 s, and address -1 gives 0.
            return (TimeValue)FromAddressToDecimalValue(samplesPerSec, address + 1);
        }
        /// <summary>
        /// アドレスを実数時間に変換する(右側に変換する,区間分析に用いる際はこちら推奨)
        /// </summary>
        /// <param name="samplesPerSec">サンプリング周波数</param>
        /// <param name="address">アドレス</param>
        public static TimeValue FromAddressToRightTime(double samplesPerSec, long address) {
            return FromAddressToRightTime((decimal)samplesPerSec, address);
        }

        #endregion


        public string ToSecondString() {
            // "g" with the invariant culture writes a '.' separator and no fixed digit count,
            // which FromSecondString reads back.
            return this.SecondReal.ToString("g", CultureInfo.InvariantCulture);
        }
        public static TimeValue FromSecondString(string secondReal) {
            // NumberStyles.Float allows surrounding white space, a leading sign, a decimal point
            // and an exponent; null or unparsable text falls through to Empty.
            if (decimal.TryParse(secondReal, NumberStyles.Float, CultureInfo.InvariantCulture, out var decimVal)) {
                return new TimeValue(decimVal);
            }
            return TimeValue.Empty;
        }


    }
}
