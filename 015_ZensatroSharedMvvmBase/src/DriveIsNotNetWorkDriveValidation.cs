/*
 * Rejects string paths that ValidationUtility reports as lying on a network drive, and passes
 * EnabelAllowFile along with the path; any value that is not a string, null included, counts as
 * valid.
 */
using System.ComponentModel.DataAnnotations;

namespace Zensatro.Shared.MvvmBase
{
    /// <summary>
    /// ドライブがネットワーク壁面であるかをチェックする
    /// </summary>
    public class DriveIsNotNetworkDriveValidation : ValidationAttribute
    {
        /// <summary>
        /// ドライブがネットワーク壁面であるかをチェック
        /// FileShareについては無視する可能性あり
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override bool IsValid(object value)
        {
            var result = true;

            if (value is string path)
            {
                // EnabelAllowFile defaults to true, so the utility receives true unless the
                // attribute usage sets it to false.
                result = Zensatro.Shared.BelmeRel.ValidationUtility.ValidateFilePathIsNotNetworkDrive(path, EnabelAllowFile);
            }

            return result;
        }

        /// <summary>
        /// Fileシェアフォルダを有効にするかの設定
        /// True の場合はFileのシェアフォルダも検証の結果として処理される
        /// </summary>
        public bool EnabelAllowFile { get; set; } = true;

    }
}
