/*
 * Checks a string with ValidationUtility.ValidateInvalidFileNameChar and hands over IsPathValidate
 * to choose how the text is examined; null and non-string values fail.
 */
using System.ComponentModel.DataAnnotations;
using Zensatro.Shared.BelmeRel;

namespace Zensatro.Shared.MvvmBase
{
    /// <summary>
    /// ファイル名として利用できない文字が含まれている場合に警告する
    /// </summary>
    public class InvalidFileNameCharValidation : ValidationAttribute
    {
        /// <summary>
        /// ファイル名として利用できない文字が含まれている場合に警告する
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override bool IsValid(object value)
        {
            var result = false;

            if (value is string filepath)
            {
                // IsPathValidate defaults to true; an attribute usage can set it to false through
                // a named argument, which changes what the utility is asked to check.
                result = ValidationUtility.ValidateInvalidFileNameChar(filepath, IsPathValidate);
            }

            return result;
        }

        /// <summary>
        /// パスに利用できない文字を検知するかどうかのフラグ
        /// True の場合、パスの文字列区切りで情報を分割し、
        /// 実データのみのチェックを行う
        /// -1を返すタイプのPathValidationでは利用できないフラグ
        /// </summary>
        public bool IsPathValidate { get; set; } = true;
    }
}
