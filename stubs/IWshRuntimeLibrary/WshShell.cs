// Stand-in for the Windows Script Host object model (COM library IWshRuntimeLibrary, wshom.ocx; no package):
// WshShell.CreateShortcut and IWshShortcut. Save writes the shortcut as a plain text file of "Name=value" lines
// instead of a binary .lnk. These are plain .NET objects, not COM objects.
using System.IO;

namespace IWshRuntimeLibrary
{
    public class WshShell
    {
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }
    }

    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        int WindowStyle { get; set; }
        string Description { get; set; }
        void Save();
    }

    internal class WshShortcut : IWshShortcut
    {
        private readonly string _pathLink;

        public WshShortcut(string pathLink)
        {
            _pathLink = pathLink;
        }

        public string TargetPath { get; set; }
        public string WorkingDirectory { get; set; }
        public int WindowStyle { get; set; }
        public string Description { get; set; }

        public void Save()
        {
            File.WriteAllLines(_pathLink, new[]
            {
                "TargetPath=" + TargetPath,
                "WorkingDirectory=" + WorkingDirectory,
                "WindowStyle=" + WindowStyle,
                "Description=" + Description,
            });
        }
    }
}
