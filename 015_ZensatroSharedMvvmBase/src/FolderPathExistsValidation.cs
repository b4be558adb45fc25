/*
 * Checks that a string names an existing directory by using Directory.Exists; null, non-string
 * values and paths that point to files all fail.
 */
using System.ComponentModel.DataAnnotations;
using System.IO;

namespace Zensatro.Shared.MvvmBase
{
    /// <summary>
    /// フォルダパスが存在することを判定する
    /// </summary>
    public class FolderPathExistsValidation : ValidationAttribute
    {
        /// <summary>
        /// フォルダパスが存在することを判定する
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override bool IsValid(object value)
        {
            var result = false;

            if (value is string folderpath)
            {
                // Directory.Exists returns false instead of throwing for empty, malformed or
                // inaccessible paths, so each of those fails here as well.
                if(Directory.Exists(folderpath))
                {
                    result = true;
                }
            }

            return result;
        }
    }
}
