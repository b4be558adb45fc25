/*
 * Checks a path before the program writes to it: length limits, characters allowed in names and
 * paths, the kind of drive, read-only flags on the file and folder, and whether the path is UNC or
 * on a network drive. ValidateFolderPathIsWritable combines the read-only check with a real test
 * that creates and deletes a file. The network-drive check is skipped entirely when a file named
 * by ArrowNetWorkPathSecretFileName exists in the executable's folder. The checks return a bool,
 * but some underlying .NET calls can still throw on malformed paths.
 */
using System;
using System.IO;
using System.Linq;

namespace Zensatro.Shared.BelmeRel
{
    public static class ValidationUtility
    {
        public const int LimitDataFilePath = 250;
        /// <summary>
        /// These leave 20 and 25 characters below the data file limit, i.e. 230 and 225.
        /// </summary>
        public const int LimitProjectFilePath = LimitDataFilePath - 20;
        public const int LimitProjectFolderPath = LimitDataFilePath - 25;
        public const string ArrowNetWorkPathSecretFileName = @"ArrowNetworkDrivePath.txt";

        /// <summary>
        /// A folder listed here counts as writable even when its directory carries the read-only
        /// attribute.
        /// </summary>
        private static Environment.SpecialFolder[] WriteOkFolders { get; } =
        {
            Environment.SpecialFolder.Desktop,
            Environment.SpecialFolder.MyDocuments,
            Environment.SpecialFolder.MyMusic,
            Environment.SpecialFolder.MyVideos,
            Environment.SpecialFolder.DesktopDirectory,
            Environment.SpecialFolder.MyPictures,
            Environment.SpecialFolder.CommonDocuments,
            Environment.SpecialFolder.CommonMusic,
            Environment.SpecialFolder.CommonPictures,
            Environment.SpecialFolder.CommonVideos,
        };

        /// <summary>
        /// Drives of any other kind, such as CD-ROM or RAM disks, fail ValidateDriveIsWritable.
        /// </summary>
        private static DriveType[] AllowDriveType { get; } =
        {
            DriveType.Fixed,
            DriveType.Network,
            DriveType.Removable,
        };

        /// <summary>
        /// Windows' rules on every platform, as the paths name Windows drives.
        /// </summary>
        private static char[] InvalidFileNameChars { get; } =
            "\"<>|:*?\\/".Concat(Enumerable.Range(0, 32).Select(x => (char)x)).ToArray();
        private static char[] InvalidPathChars { get; } =
            "\"<>|".Concat(Enumerable.Range(0, 32).Select(x => (char)x)).ToArray();

        /// <summary>
        /// True when no file name character is invalid; with isPathValidate the drive ("C:") and the
        /// separators are allowed and each folder or file name is checked.
        /// </summary>
        public static bool ValidateInvalidFileNameChar(string path, bool isPathValidate)
        {
            if (!isPathValidate)
            {
                return path.IndexOfAny(InvalidFileNameChars) < 0;
            }
            // Example: "C:\Data\a.txt" becomes "\Data\a.txt" and splits into "", "Data" and
            // "a.txt"; without this the drive colon would be rejected, while a colon anywhere else
            // still fails.
            var body = (path.Length >= 2 && path[1] == ':' && char.IsLetter(path[0])) ? path.Substring(2) : path;
            return body.Split('\\', '/').All(x => x.IndexOfAny(InvalidFileNameChars) < 0);
        }

        /// <summary>
        /// True when the path holds no character invalid in a path.
        /// </summary>
        public static bool ValidateInvalidPathChar(string path)
        {
            return path.IndexOfAny(InvalidPathChars) < 0;
        }

        public static bool ValidateDriveIsWritable(string path)
        {
            var driveInfos = DriveInfo.GetDrives();
            var driveName = System.IO.Path.GetPathRoot(path);
            // The root must equal a drive name exactly, e.g. "C:\"; a path whose root matches no
            // drive, such as a relative path with an empty root, counts as writable.
            var driveInfo = driveInfos.FirstOrDefault(x => x.Name == driveName);
            return driveInfo == null || AllowDriveType.Any(x => x == driveInfo.DriveType);
        }

        public static bool ValidateFilePathIsWritable(string filePath)
        {
            var fileExists = File.Exists(filePath);
            var folderPath = System.IO.Path.GetDirectoryName(filePath);
            // A file that does not exist is never treated as read-only.
            var fileReadonly = fileExists && File.GetAttributes(filePath).HasFlag(FileAttributes.ReadOnly);
            var folderIsWritable = FolderIsWritable(folderPath);

            return !fileReadonly && folderIsWritable;
        }

        private static bool FolderIsWritable(string folderPath)
        {
            var info = new DirectoryInfo(folderPath);
            var readonlyAttr = info.Attributes.HasFlag(FileAttributes.ReadOnly);
            // Exact string equality with the special folder path, so a trailing separator or a
            // difference in case sends a listed folder to the attribute check.
            return WriteOkFolders.Select(sf => Environment.GetFolderPath(sf)).Contains(folderPath) || !readonlyAttr;
        }

        public static bool ValidateFolderPathIsWritable(string folderPath)
        {
            // A folder that does not exist is treated as writable.
            if (!Directory.Exists(folderPath))
            {
                return true;
            }
            if (!FolderIsWritable(folderPath))
            {
                return false;
            }

            // A unique name keeps the probe from overwriting an existing file; creating and then
            // deleting it proves both rights, and any failure returns false.
            var path = PathUtility.MakeUniqueFilePath(System.IO.Path.Combine(folderPath, @"Jalnovo.jalnovo"));
            try
            {
                using (var f = new FileStream(path, FileMode.Create)) { };
                File.Delete(path);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool ValidateFilePathIsNotUriPath(string path)
        {
            // new Uri throws UriFormatException for a relative path, so an absolute one is
            // expected; UNC paths such as \\server\share give false.
            var uri = new Uri(path);

            var result = !uri.IsUnc;
            return result;
        }

        public static bool ValidateFilePathIsNotNetworkDrive(string path, bool enabelAllowFile = true)
        {
            var allowFilePath = System.IO.Path.Combine(PathUtility.GetExeDirectory(), ArrowNetWorkPathSecretFileName);
            // With enabelAllowFile false, the file beside the executable is ignored and the check
            // always runs.
            if (enabelAllowFile && File.Exists(allowFilePath))
            {
                return true;
            }

            try
            {
                if (!ValidateFilePathIsNotUriPath(path))
                {
                    return false;
                }
                var result = false;
                var root = System.IO.Path.GetPathRoot(path);                // "C:\"
                // A relative path has an empty root, so the result stays false.
                if (root.Length > 0)
                {
                    char driveLetter = root[0];                                  // 'C'
                    var di = new DriveInfo(root);                       // "C:\" を指定している
                    result = di.DriveType != DriveType.Network;                 // ネットワークドライブでないかどうか判定
                }
                return result;
            }
            catch
            {
                // Any failure, such as a malformed path or an invalid drive, answers false.
                return false;
            }
        }
    }
}
