using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows;

using Microsoft.Win32;

using DS5000Main;

namespace DS5000Configuration
{
    /// <summary>
    /// Controller of the configuration mode. What the unit program does the same way is done by
    /// the calls of DS5000MainController.
    /// </summary>
    public class DS5000ConfigurationController
    {
        private const string DDrive = @"D:\";
        private const string UpdateFolderPath = @"D:\DS5000Update";

        private MainView _mainView;
        private bool _isExistOSRegistry;
        private bool _isEndRequestForDS5000Base;

        /// <summary>
        /// Reads the start as DS5000Main does (started by DS5000Base with "Base", on the unit when
        /// the registry says PlatformCode 0) and shows MainView; page 3 (tools) only in the
        /// software development mode.
        /// </summary>
        public DS5000ConfigurationController()
        {
            string[] args = Environment.GetCommandLineArgs();
            _isEndRequestForDS5000Base = args.Length > 1 && args[1] == CommonDefine.DS5000BaseStartUpCommandlineArg;

            RegistryKey key = Registry.LocalMachine.OpenSubKey(CommonDefine.RegistryKey);
            _isExistOSRegistry = key != null && (string)key.GetValue("PlatformCode") == "0";

            string developmentKeyDrive = _isExistOSRegistry ? CommonDefine.SdCardDrive : DDrive;
            _mainView = new MainView(this, File.Exists(Path.Combine(developmentKeyDrive, CommonDefine.DevelopmentKeyFileName)));
            _mainView.Show();
        }

        /// <summary>
        /// Ends the program: the other windows (date and time, other application) close with MainView.
        /// </summary>
        public void Close()
        {
            Application.Current.Shutdown();
        }

        public void ShutdownDS5000()
        {
            if (DS5000Methods.OpenMessageDialog("Shut down the DS5000?"))
            {
                WriteModeFile(CommonDefine.ShutdownModeFileName, (int)CommonDefine.ShutdownMode.Shutdown);
                EndRequest();
            }
        }

        /// <summary>
        /// Back to the main mode (DS5000Main) at the next start.
        /// </summary>
        public void SwitchApplication()
        {
            WriteModeFile(CommonDefine.BootModeFileName, (int)CommonDefine.BootmodeType.Application);
            EndRequest();
        }

        /// <summary>
        /// Installs D:\DS5000Update\DS5000MainInstall.msi at the next start and comes back here.
        /// </summary>
        public void SwitchUpdateMode()
        {
            File.Delete(GetOutputFilePath(CommonDefine.UpdateResultFileName));
            WriteModeFile(CommonDefine.BootModeFileName, (int)CommonDefine.BootmodeType.UpdateMainFromConfig);
            EndRequest();
        }

        public void InitializeDS5000()
        {
            if (DS5000Methods.OpenMessageDialog("Initialize the DS5000?\r\nAll files in D: and E: are deleted."))
            {
                Execute(() => { DeleteFiles(DDrive); DeleteFiles(CommonDefine.InternalDrive); }, "Initialized.");
            }
        }

        public void ExportDDrieToSDCard()
        {
            ExportToSDCard(DDrive, "DDrive");
        }

        public void ExportEDrieToSDCard()
        {
            ExportToSDCard(CommonDefine.InternalDrive, "EDrive");
        }

        public void DeleteDDriveFiles()
        {
            DeleteDriveFiles(DDrive);
        }

        public void DeleteEDriveFiles()
        {
            DeleteDriveFiles(CommonDefine.InternalDrive);
        }

        /// <summary>
        /// Creates the folder that the update copies the installer into (page 2).
        /// </summary>
        public void EnableUpdateFolder()
        {
            Execute(() => Directory.CreateDirectory(UpdateFolderPath), "The update folder is enabled.");
        }

        public void ShowSystemInfo()
        {
            DS5000Methods.OpenMessageDialog(DS5000MainController.GetSystemInfo(), CommonDefine.MessageDialogType.OK);
        }

        public void OpenDiskManagement()
        {
            DS5000MainController.OpenDiskManagement();
        }

        public void OpenControlPanel()
        {
            DS5000MainController.OpenControlPanel();
        }

        public void OpenCommandPrompt()
        {
            DS5000MainController.OpenCommandPrompt();
        }

        public void OpenExplorer()
        {
            DS5000MainController.OpenExplorer();
        }

        public void OpenTaskManager()
        {
            DS5000MainController.OpenTaskManager();
        }

        /// <summary>
        /// Starts DS5000Main (firmware mode) from where its assembly lies.
        /// </summary>
        public void DS5000MainProcessStart()
        {
            Process.Start(Path.ChangeExtension(typeof(DS5000MainController).Assembly.Location, ".exe"));
        }

        public static bool RemoveReadOnlyAttribute(string filepath)
        {
            return DS5000MainController.RemoveReadOnlyAttribute(filepath);
        }

        public static int SetRemoteDesktopSetting(int value)
        {
            return DS5000MainController.SetRemoteDesktopSetting(value);
        }

        public static int GetRemoteDesktopSetting()
        {
            return DS5000MainController.GetRemoteDesktopSetting();
        }

        /// <summary>
        /// ProcessExecutor's arguments for the date and time: "DateTimeSetting", the date, the time
        /// (it parses them as two arguments), written so that any culture parses them.
        /// </summary>
        public static string GetDateTimeSettingArgument(DateTime dateTime)
        {
            return "DateTimeSetting " + dateTime.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Copies every file under the source folder into the target folder, keeping the folders;
        /// files already there are overwritten. Hidden and system entries are left out.
        /// </summary>
        public static void ExportFiles(string sourceDirectoryPath, string targetDirectoryPath)
        {
            foreach (string sourceFilePath in Directory.GetFiles(sourceDirectoryPath, "*", new EnumerationOptions { RecurseSubdirectories = true }))
            {
                string targetFilePath = Path.Combine(targetDirectoryPath, Path.GetRelativePath(sourceDirectoryPath, sourceFilePath));
                Directory.CreateDirectory(Path.GetDirectoryName(targetFilePath));
                if (File.Exists(targetFilePath))
                {
                    RemoveReadOnlyAttribute(targetFilePath);
                }
                File.Copy(sourceFilePath, targetFilePath, true);
            }
        }

        /// <summary>
        /// Deletes the files and folders in the folder, read-only ones too; the folder itself stays.
        /// Hidden and system entries (a drive's System Volume Information, $Recycle.Bin) are left.
        /// </summary>
        public static void DeleteFiles(string directoryPath)
        {
            foreach (string filePath in Directory.GetFiles(directoryPath, "*", new EnumerationOptions { RecurseSubdirectories = true }))
            {
                RemoveReadOnlyAttribute(filePath);
                File.Delete(filePath);
            }
            foreach (string subDirectoryPath in Directory.GetDirectories(directoryPath, "*", new EnumerationOptions()))
            {
                Directory.Delete(subDirectoryPath, true);
            }
        }

        private void ExportToSDCard(string drive, string folderName)
        {
            if (DS5000Methods.OpenMessageDialog(string.Format("Export {0} to the SD card?", drive)))
            {
                Execute(() => ExportFiles(drive, Path.Combine(CommonDefine.SdCardDrive, folderName)), "Exported.");
            }
        }

        private void DeleteDriveFiles(string drive)
        {
            if (DS5000Methods.OpenMessageDialog(string.Format("Delete all files in {0}?", drive)))
            {
                Execute(() => DeleteFiles(drive), "Deleted.");
            }
        }

        private static void Execute(Action job, string completedMessage)
        {
            try
            {
                job();
            }
            catch (Exception exception)
            {
                DS5000Methods.OpenMessageDialog(exception.Message, CommonDefine.MessageDialogType.Error);
                return;
            }
            DS5000Methods.OpenMessageDialog(completedMessage, CommonDefine.MessageDialogType.OK);
        }

        /// <summary>
        /// End request: started by DS5000Base, the end request file asks it to end this program and
        /// restart or shut down (as DS5000Main asks); otherwise the program ends.
        /// </summary>
        private void EndRequest()
        {
            Process[] processes = Process.GetProcessesByName("DS5000Base");
            if (_isEndRequestForDS5000Base && processes.Length != 0)
            {
                File.Create(GetOutputFilePath(CommonDefine.EndRequest)).Close();
                processes[0].PriorityClass = ProcessPriorityClass.AboveNormal;
            }
            else
            {
                _mainView.Close();
            }
        }

        private void WriteModeFile(string fileName, int mode)
        {
            File.WriteAllText(GetOutputFilePath(fileName), mode.ToString());
        }

        /// <summary>
        /// The files shared with DS5000Base lie in D:\DS5000 on the unit, else in the DS5000Base
        /// folder beside this program's folder (as DS5000Main keeps BootMode.ini).
        /// </summary>
        private string GetOutputFilePath(string fileName)
        {
            string directoryPath = _isExistOSRegistry ? CommonDefine.OutputFilePath : Path.Combine(AppContext.BaseDirectory, "..", "DS5000Base");
            Directory.CreateDirectory(directoryPath);
            return Path.Combine(directoryPath, fileName);
        }
    }
}
