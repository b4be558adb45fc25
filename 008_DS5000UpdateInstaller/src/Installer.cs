/*
 * Custom actions for a setup package run by the .NET installer framework. On commit, the code
 * opens a hidden command shell and sends it netsh commands that replace the inbound firewall rules
 * for two programs at fixed Program Files paths. It waits for that shell to exit, then adds a
 * Start Menu shortcut for all users to DS5000Update.exe beside this assembly. On uninstall, it
 * deletes the same named rules and the shortcut, removes the Start Menu group if no files remain
 * in it, and deletes a per-user application data folder.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using IWshRuntimeLibrary;

namespace DS5000UpdateInstaller
{
    /// <summary>
    /// RunInstaller(true) is the attribute the installer framework looks for when it scans this
    /// assembly for installer classes to run.
    /// </summary>
    [RunInstaller(true)]
    public class Installer : System.Configuration.Install.Installer
    {
        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
        }

        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);

            // UseShellExecute must be false for stdin redirection, which lets the commands below
            // be typed into a single cmd session.
            Process process = new Process
            {
                StartInfo =
                {
                    FileName = "cmd.exe",
                    CreateNoWindow = true,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    UseShellExecute = false
                }
            };
            process.Start();

            // Deleting by name first removes every rule with that name, so a repeated install does
            // not stack duplicate rules.
            process.StandardInput.WriteLine(
                "netsh advfirewall firewall delete rule name=\"O-Solution\"");
            process.StandardInput.Flush();
            // Both protocols need their own rule; they share a name, so the single delete above
            // and the one in Uninstall clear both.
            process.StandardInput.WriteLine(
                "netsh advfirewall firewall add rule name=\"O-Solution\" dir=in program=\"C:\\program files\\zensatro o-solution\\o-solution\\o-solution.exe\" action=allow protocol=udp localport=any remoteport=any profile=private,public localip=any remoteip=any");
            process.StandardInput.Flush();
            process.StandardInput.WriteLine(
                "netsh advfirewall firewall add rule name=\"O-Solution\" dir=in program=\"C:\\program files\\zensatro o-solution\\o-solution\\o-solution.exe\" action=allow protocol=tcp localport=any remoteport=any profile=private,public localip=any remoteip=any");
            process.StandardInput.Flush();

            process.StandardInput.WriteLine(
                "netsh advfirewall firewall delete rule name=\"DS5000Update\"");
            process.StandardInput.Flush();
            process.StandardInput.WriteLine(
                "netsh advfirewall firewall add rule name=\"DS5000Update\" dir=in program=\"C:\\program files\\zensatro o-solution\\DS-5000Update\\DS5000Update.exe\" action=allow protocol=udp localport=any remoteport=any profile=private,public localip=any remoteip=any");
            process.StandardInput.Flush();
            process.StandardInput.WriteLine(
                "netsh advfirewall firewall add rule name=\"DS5000Update\" dir=in program=\"C:\\program files\\zensatro o-solution\\DS-5000Update\\DS5000Update.exe\" action=allow protocol=tcp localport=any remoteport=any profile=private,public localip=any remoteip=any");
            process.StandardInput.Flush();

            // Closing stdin signals end of input to cmd, which then exits; without it WaitForExit
            // would not return.
            process.StandardInput.Close();

            process.WaitForExit();

            // shor inst

            {
                // The assemblypath parameter holds this installer assembly's path, so the target
                // exe is expected in the same folder.
                string folder = Path.GetDirectoryName(Context.Parameters["assemblypath"]);
                string exename = "DS5000Update.exe";
                string file = Path.Combine(folder, exename);
                string group = "Zensatro O-Solution";
                string name = "DS-5000 Update";

                // CommonPrograms is the all-users Start Menu programs folder, so every account on
                // the machine sees the shortcut.
                var commonStartMenuPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonPrograms), group);

                if (!Directory.Exists(commonStartMenuPath))
                {
                    Directory.CreateDirectory(commonStartMenuPath);
                }

                string shortcutfile = name + ".lnk";
                string shortcutPath =
                    Path.Combine(commonStartMenuPath, shortcutfile);

                WshShell shell = new WshShell();
                // The shortcut is only written by Save, which overwrites an existing link at the
                // same path on reinstall.
                var shortcut = (IWshShortcut) shell.CreateShortcut(shortcutPath);
                shortcut.TargetPath = file;
                shortcut.WorkingDirectory = folder;

                // In Windows Script Host, window style 1 opens the target in a normal window.
                shortcut.WindowStyle = 1;
                shortcut.Description = name;
                shortcut.Save();

                // Releasing the COM wrappers right away frees the Windows Script Host objects
                // instead of waiting for garbage collection (where they are COM objects).
                if (Marshal.IsComObject(shell))
                {
                    Marshal.FinalReleaseComObject(shortcut);
                    Marshal.FinalReleaseComObject(shell);
                }

                Thread.Sleep(1000);
            }
        }

        public override void Rollback(IDictionary savedState)
        {
            base.Rollback(savedState);
        }

        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);

            // The same shell technique as Commit, sending only the two delete commands.
            Process process = new Process
            {
                StartInfo =
                {
                    FileName = "cmd.exe",
                    CreateNoWindow = true,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    UseShellExecute = false
                }
            };
            process.Start();

            process.StandardInput.WriteLine(
                "netsh advfirewall firewall delete rule name=\"O-Solution\"");
            process.StandardInput.Flush();

            process.StandardInput.WriteLine(
                "netsh advfirewall firewall delete rule name=\"DS5000Update\"");
            process.StandardInput.Flush();

            process.StandardInput.Close();

            process.WaitForExit();

            {
                var group = "Zensatro O-Solution";
                var name = "DS-5000 Update";

                // Group and name must match the strings used in Commit, or the shortcut and folder
                // are not found.
                var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonPrograms), group);

                var link = Path.Combine(dir, name + ".lnk");
                if (File.Exists(link))
                {
                    File.Delete(link);
                }

                // Only files are counted, recursively; a group folder holding just empty
                // subfolders counts as zero and the recursive delete removes the whole tree.
                if (Directory.Exists(dir) && Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Length.Equals(0))
                {
                    Directory.Delete(dir, true);
                }

                // ApplicationData resolves for the account running the uninstall, so other users'
                // copies of this folder stay in place.
                var appdata = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                // Gives a relative path of the group folder with the product name as a subfolder
                // inside it.
                var dir2 = $@"{group}\{name}";

                var dir3 = Path.Combine(appdata, dir2);

                if (Directory.Exists(dir3))
                {
                    Directory.Delete(dir3, true);
                }
            }
        }
    }
}
