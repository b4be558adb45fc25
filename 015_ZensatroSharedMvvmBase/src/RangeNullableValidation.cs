/*
 * Range check for double or decimal values that reports null as an error. One constructor stores
 * double bounds directly; the other parses decimal bounds from strings, since decimal constants
 * cannot be passed as attribute arguments.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace Zensatro.Shared.MvvmBase
{
    public class RangeNullableValidation : ValidationAttribute
    {

        public RangeNullableValidation(double minimum, double maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        public RangeNullableValidation( Type type, string minimum, string maximum)
        {
            if(type == typeof(decimal))
            {
                // decimal.Parse throws FormatException on unreadable text, so a bad bound fails
                // when the attribute is created; for any type other than decimal, both bounds stay
                // null.
                Minimum = decimal.Parse(minimum);
                Maximum = decimal.Parse(maximum);
            }
        }

        public object Maximum { get; }

        public object Minimum { get; }


        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // Values that are neither double nor decimal keep this non-Success result and count as
            // invalid without a message.
            var result = new ValidationResult((string)null);
            if(value == null)
            {
                // Unlike RangeNullPermittedValidation, null is rejected here with the formatted
                // range message.
                result  = new ValidationResult(FormatErrorMessage(validationContext.DisplayName));
            }
            else if ( value is double  validDouble)
            {
                // Bounds are inclusive: with bounds 0 and 1, both 0 and 1 are accepted, but 1.01
                // is rejected.
                if(validDouble < (double)Minimum || (double)Maximum < validDouble)
                {
                    result = new ValidationResult(FormatErrorMessage(validationContext.DisplayName));
                }
                else
                {
                    result = ValidationResult.Success;
                }
            }
            else if( value is decimal validDecimal)
            {
                if (validDecimal < (decimal)Minimum || (decimal)Maximum < validDecimal)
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
            return string.Format(ErrorMessageString, name, Minimum, Maximum);
        }
    }
}
