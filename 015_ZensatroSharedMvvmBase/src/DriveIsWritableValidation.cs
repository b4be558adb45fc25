/*
 * Passes string paths to ValidationUtility.ValidateDriveIsWritable and returns its verdict; null
 * and non-string values count as valid because result starts as true.
 */
using System.ComponentModel.DataAnnotations;
using Zensatro.Shared.BelmeRel;

namespace Zensatro.Shared.MvvmBase
{
    /// <summary>
    /// ドライブがWrite可能かをチェックする。
    /// 
    /// ReadOnlyの場合は Write不可で判定
    /// 
    /// </summary>
    public class DriveIsWritableValidation : ValidationAttribute
    {
        /// <summary>
        /// ドライブが書き込み可能かをチェック
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override bool IsValid(object value)
        {
            var result = true;

            if (value is string path)
            {
                // The read-only rule in the class summary is decided inside the utility; this
                // method only forwards its result.
                result = ValidationUtility.ValidateDriveIsWritable(path);
            }

            return result;
        }
    }
}
