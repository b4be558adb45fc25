/*
 * Returns ValidationUtility.ValidateInvalidPathChar for string paths; null and non-string values
 * fail because result starts as false. The utility alone defines which characters count as
 * forbidden.
 */
using System.ComponentModel.DataAnnotations;
using Zensatro.Shared.BelmeRel;

namespace Zensatro.Shared.MvvmBase
{
    /// <summary>
    /// アプリケーション内部で使用できない文字が含まれているかどうか
    /// </summary>
    public class InvalidPathCharValidation : ValidationAttribute
    {
        /// <summary>
        /// アプリケーション内部で使用できない文字が含まれているかどうか
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override bool IsValid(object value)
        {
            var result = false;
            if(value is string path)
            {
                result = ValidationUtility.ValidateInvalidPathChar(path);
            }

            return result;

        }
    }
}
