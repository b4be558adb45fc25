/*
 * Returns ValidationUtility.ValidateFilePathIsWritable for string input, while null and non-string
 * values fail.
 */
using System.ComponentModel.DataAnnotations;
using Zensatro.Shared.BelmeRel;

namespace Zensatro.Shared.MvvmBase
{
    public class FilePathIsWritableValidation : ValidationAttribute
    {
        /// <summary>
        /// ファイルパスは書き込み可能か
        /// 
        /// 指定したファイルパスの場所が存在しない場合は False を返す
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override bool IsValid(object value)
        {
            // Starting at false means an unset path property is reported as an error, unlike the
            // drive checks, which start at true.
            var result = false;

            if (value is string path)
            {
                result = ValidationUtility.ValidateFilePathIsWritable(path);
            }

            return result;
        }
    }
}
