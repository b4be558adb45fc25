/*
 * Hands string paths to ValidationUtility.ValidateFilePathIsNotUriPath and returns its answer;
 * null and non-string values pass because result starts as true.
 */
using System.ComponentModel.DataAnnotations;

namespace Zensatro.Shared.MvvmBase
{
    /// <summary>
    /// ドライブがUriPathであるかをチェックする
    /// </summary>
    public class DriveIsNotUriPathValidation : ValidationAttribute
    {
        /// <summary>
        /// ドライブがUriPathであるか
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override bool IsValid(object value)
        {
            var result = true;

            // Only strings are inspected; a path held in any other type is never checked.
            if (value is string path)
            {
                result = Zensatro.Shared.BelmeRel.ValidationUtility.ValidateFilePathIsNotUriPath(path);
            }

            return result;
        }
    }
}
