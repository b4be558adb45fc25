/*
 * Range check that lets null pass and compares int or double values against bounds parsed from
 * strings in the constructor. The constructor boxes Minimum and Maximum as the requested type, and
 * the unboxing casts in IsValid need the value's type to match that type. FormatErrorMessage fills
 * the error text with the display name and both bounds.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zensatro.Shared.MvvmBase
{
    /// <summary>
    /// Nullが入る可能性がある値
    /// </summary>
    public class RangeNullPermittedValidation : ValidationAttribute
    {

        public RangeNullPermittedValidation(Type type, string min, string max)
        {
            if(type == typeof(Int32))
            {
                // Both strings must parse, or neither bound is set; for example, (typeof(int),
                // "0", "100") stores boxed ints 0 and 100.
                if(Int32.TryParse(min,out var _min ) && Int32.TryParse(max,out var _max))
                {
                    Minimum = _min;
                    Maximum = _max;
                }
            }
            else if(type == typeof(Double))
            {
                if(Double.TryParse(min,out var _min) && Double.TryParse(max,out var _max))
                {
                    Minimum = _min;
                    Maximum = _max;
                }
            }
        }

        /// <summary>
        /// 最大値
        /// </summary>
        public object Maximum { get; }

        /// <summary>
        /// 最小値
        /// </summary>
        public object Minimum { get; }


        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // A ValidationResult with a null message is not Success, so any value that is neither
            // null, double nor int is reported as invalid without a message.
            var result = new ValidationResult(null);
            if(value == null)
            {
                result = ValidationResult.Success;
            }
            else if ( value is double  validDouble)
            {
                // Bounds are inclusive: with 0 and 100, 100 passes and 100.5 fails.
                if(validDouble < (double)Minimum || (double)Maximum < validDouble)
                {
                    result = new ValidationResult(FormatErrorMessage(validationContext.DisplayName));
                }
                else
                {
                    result = ValidationResult.Success;
                }
            }
            else if( value is int  validInt)
            {
                if (validInt < (int)Minimum || (int)Maximum < validInt)
                {
                    result = new ValidationResult(FormatErrorMessage(validationContext.DisplayName));
                }
                else
                {
                    result = ValidationResult.Success;
                }
            }

            return result;
        }

        public override string FormatErrorMessage(string name)
        {
            // Placeholders {0}, {1} and {2} receive the display name, Minimum and Maximum, so "{0}
            // must be {1}-{2}" becomes "Age must be 0-100".
            return string.Format(ErrorMessageString, name, Minimum, Maximum);
        }
    }
}
