/*
 * Runs as an installer custom action: on install it replaces the relay server folder under the IIS
 * web root with the contents of a bundled zip, then runs two batch scripts from the settings
 * folder, one after the other. Extraction happens first, then the activation script, then the
 * settings script. Every step catches and discards its exceptions, so a failed extraction or
 * launch never aborts the installation.
 */
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;


namespace InstDS5000MainCustomAction
{
    [RunInstaller(true)]
    public class CustomAction : Installer
    {
        public static string SettingFilePath = @"C:\Program Files\Zensatro DS-5000\DS5000Main\SettingRemoteDSFiles";
        public static string ActivateIisFile = "AutoCheckIIS.bat";
        public static string SettingIisFile = "SettingIIS.bat";
        public static string RelayServerSignalRZipFile = "RelayServerSignalR.zip";
        public static string RelayServerSignalRFilePath = @"C:\inetpub\RelayServerSignalR";
        public static string InetpubPath = @"C:\inetpub";

        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
            // The extraction runs before either script is launched.
            SetRelayServerFile();
            var isWait = true;
            ExecuteCommand(Path.Combine(SettingFilePath, ActivateIisFile), string.Empty, isWait);
            ExecuteCommand(Path.Combine(SettingFilePath, SettingIisFile), string.Empty, isWait);
        }

        private void ExecuteCommand(string fileName, string arg, bool isWait)
        {
            try
            {
                var process = new Process();
                process.StartInfo.FileName = fileName;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.Arguments = arg;
                process.StartInfo.Verb = "RunAs";
                // The RunAs verb is only honoured through shell execution, so UseShellExecute must
                // stay true.
                process.StartInfo.UseShellExecute = true;
                process.Start();

                // Waiting here keeps the settings script from starting until the activation script
                // has exited.
                if (isWait)
                {
                    process.WaitForExit();
                }
            }
            catch
            {
                // ignored
            }
        }

        private void SetRelayServerFile()
        {
            try
            {
                var filePath = Path.Combine(SettingFilePath, RelayServerSignalRZipFile);
                // ExtractToDirectory throws if a target file already exists, so the old folder is
                // removed first.
                if (Directory.Exists(RelayServerSignalRFilePath))
                {
                    Directory.Delete(RelayServerSignalRFilePath, true);
                }

                // The zip is extracted into the parent inetpub folder.
                ZipFile.ExtractToDirectory(filePath, InetpubPath);
            }
            catch
            {
                // ignored
            }
        }        
    }
}
