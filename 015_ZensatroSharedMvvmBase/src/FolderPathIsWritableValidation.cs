/*
 * Passes a string folder path to ValidationUtility.ValidateFolderPathIsWritable and returns its
 * answer; null and non-string values fail because result starts as false.
 */
using System.ComponentModel.DataAnnotations;
using Zensatro.Shared.BelmeRel;

namespace Zensatro.Shared.MvvmBase
{
    /// <summary>
    /// フォルダ（ディレクトリ）に書き込み可能かどうかを判定する
    /// </summary>
    public class FolderPathIsWritableValidation : ValidationAttribute
    {
        /// <summary>
        /// フォルダに書き込み可能かどうかを判定する
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override bool IsValid(object value)
        {
            // This default differs from DriveIsWritableValidation, where a non-string value
            // passes.
            var result = false;

            if (value is string folderpath)
            {
                result = ValidationUtility.ValidateFolderPathIsWritable(folderpath);
            }

            return result;
        }
    }
}
