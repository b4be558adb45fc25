// Stand-in for Windows' InstallUtil.exe. Mono's installutil cannot play it: it passes no parameters to the
// installers (no Context), reads an absolute path as a switch and runs Install for /u.
// InstallUtil [/u] [/name=value ...] assembly ...: each public [RunInstaller(true)] Installer of the assembly gets a
// Context with the given parameters and assemblypath, as InstallUtil gives it; then Install and Commit (Rollback when
// Install fails), or with /u Uninstall.
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Reflection;

namespace InstallUtil
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var switches = args.Where(a => !File.Exists(a)).ToList();
            var uninstall = switches.RemoveAll(a => a == "/u" || a == "-u" || a.Equals("/uninstall", StringComparison.OrdinalIgnoreCase)) > 0;
            foreach (var path in args.Where(File.Exists).Select(Path.GetFullPath))
            {
                // Parsed here: Mono's InstallContext keeps the leading '/' in a name and lower-cases every value.
                var context = new InstallContext();
                foreach (var item in switches.Select(a => a.TrimStart('/', '-')).Concat(new[] { "assemblypath=" + path }))
                {
                    var i = item.IndexOf('=');
                    context.Parameters[i < 0 ? item : item.Substring(0, i)] = i < 0 ? "" : item.Substring(i + 1);
                }
                var installers = Assembly.LoadFrom(path).GetExportedTypes()
                    .Where(t => typeof(Installer).IsAssignableFrom(t)
                                && t.GetCustomAttributes(typeof(RunInstallerAttribute), false).Cast<RunInstallerAttribute>().Any(r => r.RunInstaller))
                    .Select(t => (Installer)Activator.CreateInstance(t)).ToList();
                var state = new Hashtable();
                try
                {
                    foreach (var installer in installers)
                    {
                        installer.Context = context;
                        if (uninstall)
                            installer.Uninstall(state);
                        else
                            installer.Install(state);
                    }
                    if (!uninstall)
                        installers.ForEach(i => i.Commit(state));
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                    if (!uninstall)
                        installers.ForEach(i => i.Rollback(state));
                    return 1;
                }
                Console.WriteLine((uninstall ? "Uninstalled: " : "Installed: ") + path);
            }
            return 0;
        }
    }
}
