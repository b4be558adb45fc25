/*
 * Accepts null, empty text, or any value whose ToString text double.TryParse can read, and rejects
 * everything else. Parsing follows the current culture, so the accepted decimal separator depends
 * on the machine's settings.
 */
using System.ComponentModel.DataAnnotations;

namespace Zensatro.Shared.MvvmBase
{
    /// <summary>
    /// String型を Doubleにキャストする時のExceptionが起きうる値かどうかをチェックする
    /// Null、元のStringが空の時はTrue
    /// 
    /// ex)
    /// "" => true
    /// null => true
    /// "test" => false
    /// "1.234" => true
    /// 
    /// </summary>
    public class DoubleValidation : ValidationAttribute
    {
        public override bool IsValid(object value)
        {
            if (value == null || string.IsNullOrEmpty(value.ToString()))
            {
                return true;
            }

            // Example: a boxed 1.5 becomes "1.5" and parses, so the value passes; the parsed
            // number itself is discarded.
            var result = double.TryParse(value.ToString(), out double val);
            
            return result;
        }
    }
}
