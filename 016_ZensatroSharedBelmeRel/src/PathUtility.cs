using System;
using System.IO;

namespace Zensatro.Shared.BelmeRel
{
    public static class PathUtility
    {
        /// <summary>
        /// Returns filePath when no such file exists, else the first free "name(n).ext" beside it.
        /// </summary>
        public static string MakeUniqueFilePath(string filePath)
        {
            var folder = Path.GetDirectoryName(filePath) ?? string.Empty;
            var name = Path.GetFileNameWithoutExtension(filePath);
            var extension = Path.GetExtension(filePath);
            var path = filePath;
            for (int i = 1; File.Exists(path) || Directory.Exists(path); i++)
            {
                path = Path.Combine(folder, $"{name}({i}){extension}");
            }
            return path;
        }

        /// <summary>
        /// The folder of the running program.
        /// </summary>
        public static string GetExeDirectory()
        {
            return AppContext.BaseDirectory;
        }
    }
}
