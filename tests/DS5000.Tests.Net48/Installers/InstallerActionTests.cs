/*
 * Tests the installer actions under Mono. InstallUtil runs in a child process whose PATH starts
 * with the scripts in stubs/windows, so the netsh commands it runs can be read back from cmd.log.
 * CustomAction.Install is called in-process after its static folder paths are pointed at a
 * temporary folder, and the IIS scripts record their calls in IIS.log. Each test makes its own
 * GUID-named folder and deletes it at the end.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using InstDS5000MainCustomAction;
using Xunit;

namespace DS5000.Tests
{
    // 008 runs under the InstallUtil stand-in in a child process (its own folder, HOME and PATH with the cmd.exe
    // stand-in); 012 is called in-process with its folders pointed at a temporary folder.
    public class InstallerActionTests
    {
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// A GUID-named folder, so the tests never share files.
        /// </summary>
        static string Temp()
        {
            var dir = Path.Combine(Path.GetTempPath(), "ds5000-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Walks up from the output folder until it finds stubs/windows; the trailing '/' is
        /// trimmed so GetDirectoryName drops a whole folder level each time.
        /// </summary>
        static string WindowsStubs()
        {
            var dir = Bin;
            while (!Directory.Exists(Path.Combine(dir, "stubs", "windows")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return Path.Combine(dir, "stubs", "windows");
        }

        static void InstallUtil(string work, params string[] args)
        {
            // Arguments are joined with spaces, so callers quote any path that could contain
            // spaces.
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "InstallUtil.exe") + "\" " + string.Join(" ", args))
            {
                WorkingDirectory = work,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            // ':' is the Unix PATH separator; the stub folder comes first so its cmd is found
            // before any other.
            info.EnvironmentVariables["PATH"] = WindowsStubs() + ":" + Environment.GetEnvironmentVariable("PATH");
            // HOME points into the work folder and XDG_CONFIG_HOME is removed, so application data
            // goes under work/home/.config, where the test looks for it.
            info.EnvironmentVariables["HOME"] = Path.Combine(work, "home");
            info.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
            using (var process = Process.Start(info))
            {
                // stderr is read asynchronously while stdout is read to the end, so neither pipe
                // fills up and stalls the child; the stderr text becomes the failure message.
                var error = process.StandardError.ReadToEndAsync();
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, error.Result);
            }
        }

        [Fact]
        public void UpdateInstallerCommitAddsRulesAndShortcutAndUninstallRemovesThem()
        {
            var work = Temp();
            // CommonPrograms is empty on Mono, so the Start-menu group lands in the working folder; the app-data
            // folder "group\name" is one name here.
            var appData = Path.Combine(work, "home", ".config", @"Zensatro O-Solution\DS-5000 Update");
            Directory.CreateDirectory(appData);
            var dll = "\"" + Path.Combine(Bin, "DS5000UpdateInstaller.dll") + "\"";
            var link = Path.Combine(work, "Zensatro O-Solution", "DS-5000 Update.lnk");

            InstallUtil(work, dll);
            Assert.Contains("TargetPath=" + Path.Combine(Bin, "DS5000Update.exe"), File.ReadAllLines(link));
            var commands = File.ReadAllLines(Path.Combine(work, "cmd.log"));
            // Index 3 is the verb after "netsh advfirewall firewall": each of the two programs
            // gets one delete and then two adds.
            Assert.Equal(new[] { "delete", "add", "add", "delete", "add", "add" },
                         commands.Select(c => c.Split(' ')[3]));
            // Each rule name is added twice and tied to its own executable.
            Assert.Equal(2, commands.Count(c => c.Contains("add rule name=\"O-Solution\"") && c.Contains("o-solution.exe")));
            Assert.Equal(2, commands.Count(c => c.Contains("add rule name=\"DS5000Update\"") && c.Contains("DS5000Update.exe")));

            // Uninstall removes the shortcut folder and the app-data folder and appends exactly
            // two deletes after the six install commands.
            InstallUtil(work, "/u", dll);
            Assert.False(Directory.Exists(Path.GetDirectoryName(link)));
            Assert.False(Directory.Exists(appData));
            Assert.Equal(new[] { "netsh advfirewall firewall delete rule name=\"O-Solution\"",
                                 "netsh advfirewall firewall delete rule name=\"DS5000Update\"" },
                         File.ReadAllLines(Path.Combine(work, "cmd.log")).Skip(6));
            Directory.Delete(work, true);
        }

        static string PrepareCustomAction()
        {
            var work = Temp();
            // These statics are set before Install is called, so the action works entirely inside
            // the temporary folder.
            CustomAction.SettingFilePath = Path.Combine(work, "SettingRemoteDSFiles");
            CustomAction.InetpubPath = Path.Combine(work, "inetpub");
            CustomAction.RelayServerSignalRFilePath = Path.Combine(CustomAction.InetpubPath, "RelayServerSignalR");
            Directory.CreateDirectory(CustomAction.SettingFilePath);
            Directory.CreateDirectory(CustomAction.RelayServerSignalRFilePath);
            // An old file is left in the site folder so the first test can show the folder is
            // replaced, not merged.
            File.WriteAllText(Path.Combine(CustomAction.RelayServerSignalRFilePath, "old.dll"), "old");
            // The two scripts from stubs/windows are copied into the settings folder; when run,
            // they log their names to IIS.log.
            foreach (var script in new[] { CustomAction.ActivateIisFile, CustomAction.SettingIisFile })
                File.Copy(Path.Combine(WindowsStubs(), script), Path.Combine(CustomAction.SettingFilePath, script));
            return work;
        }

        /// <summary>
        /// Lines are trimmed so stray whitespace written by the scripts does not affect the
        /// comparison.
        /// </summary>
        static string[] ScriptCalls() =>
            File.ReadAllLines(Path.Combine(CustomAction.SettingFilePath, "IIS.log")).Select(l => l.Trim()).ToArray();

        [Fact]
        public void MainCustomActionReplacesSiteFromZipAndRunsBothScriptsInOrder()
        {
            var work = PrepareCustomAction();
            var published = Path.Combine(work, "publish", "RelayServerSignalR");
            Directory.CreateDirectory(published);
            File.WriteAllText(Path.Combine(published, "RelayServerSignalR.dll"), "new");
            // The zip is made from the publish folder without its base folder, so its entries sit
            // under RelayServerSignalR/.
            ZipFile.CreateFromDirectory(Path.GetDirectoryName(published),
                                        Path.Combine(CustomAction.SettingFilePath, CustomAction.RelayServerSignalRZipFile));

            new CustomAction().Install(new Hashtable());

            // Only the zipped dll remains, so old.dll was removed.
            Assert.Equal(new[] { "RelayServerSignalR.dll" },
                         Directory.GetFiles(CustomAction.RelayServerSignalRFilePath).Select(Path.GetFileName));
            // AutoCheckIIS.bat must run before SettingIIS.bat.
            Assert.Equal(new[] { "AutoCheckIIS.bat", "SettingIIS.bat" }, ScriptCalls());
            Directory.Delete(work, true);
        }

        [Fact]
        public void MainCustomActionWithoutZipStillRunsBothScripts()
        {
            var work = PrepareCustomAction();

            // With no zip present, Install still runs both scripts in the same order.
            new CustomAction().Install(new Hashtable());

            Assert.Equal(new[] { "AutoCheckIIS.bat", "SettingIIS.bat" }, ScriptCalls());
            Directory.Delete(work, true);
        }
    }
}
