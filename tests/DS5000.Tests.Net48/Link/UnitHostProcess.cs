/*
 * Sets up the unit side of the PC-unit link tests on Linux. LinkNamespaces builds two network
 * namespaces joined by a veth pair with fixed link-local addresses. UnitProcess runs the UnitHost
 * program under dotnet inside the unit's namespace and blocks until it prints "ready".
 * RunInPcNamespace runs test code on a thread moved into the PC's namespace. Tests nest the two
 * disposables so the host stops before its namespace is deleted, and every ip command fails the
 * test through an xunit assertion when it exits nonzero.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Xunit;

namespace DS5000.Tests
{
    // The unit's side of the PC-unit link tests (Link, Update): tests/UnitHost and the namespaces.

    /// <summary>tests/UnitHost, in a network namespace when one is named.</summary>
    internal sealed class UnitProcess : IDisposable
    {
        /// <summary>The host's output folder, its working directory.</summary>
        public static readonly string Folder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
            "..", "..", "..", "..", "UnitHost", "bin", new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.Name,
            "net10.0-windows"));

        private readonly Process _process;

        /// <summary>
        /// Runs once, before the first UnitProcess is built. It sets a variable of this test
        /// process's environment, so the value also reaches processes started afterwards, UnitHost
        /// included.
        /// </summary>
        static UnitProcess()
        {
            Environment.SetEnvironmentVariable("ComSpec", "/bin/true");     // the PC's "cmd /c net use" on connect
        }

        /// <summary>
        /// With netns null the host runs as "dotnet &lt;path&gt;" in the current namespace.
        /// Otherwise the command is "ip netns exec &lt;netns&gt; dotnet &lt;path&gt;", so the host
        /// sees only that namespace's links.
        /// </summary>
        public UnitProcess(string netns)
        {
            string host = Path.Combine(Folder, "UnitHost.dll");
            var info = new ProcessStartInfo(netns == null ? "dotnet" : "ip",
                (netns == null ? "" : "netns exec " + netns + " dotnet ") + "\"" + host + "\"")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true,
                WorkingDirectory = Folder,
            };
            _process = Process.Start(info);
            // Blocks until the host's first output line. Any other text, including null when the
            // host exits early, fails the assertion and throws from the constructor.
            Assert.Equal("ready", _process.StandardOutput.ReadLine());
        }

        public void Dispose()
        {
            // An empty line on stdin is the host's stop signal; it gets five seconds to close its
            // servers before it is killed.
            _process.StandardInput.WriteLine();
            if (!_process.WaitForExit(5000))
                _process.Kill();
        }
    }

    /// <summary>Two network namespaces joined by a veth pair, each end with one link-local address.</summary>
    internal sealed class LinkNamespaces : IDisposable
    {
        public string Unit { get; }
        public string Pc { get; }
        public int PcInterfaceIndex { get; }

        public LinkNamespaces()
        {
            // The names carry the process id modulo 100000, so runs in different processes use
            // different namespaces and interfaces; pid 1234567 gives ds5u34567, ds5p34567, vp34567
            // and vu34567.
            string id = (Process.GetCurrentProcess().Id % 100000).ToString();
            Unit = "ds5u" + id;
            Pc = "ds5p" + id;
            Ip("netns add " + Unit);
            Ip("netns add " + Pc);
            // One command creates both ends and puts each straight into its namespace: vp<id> on
            // the PC side, vu<id> on the unit side.
            Ip("link add vp" + id + " netns " + Pc + " type veth peer name vu" + id + " netns " + Unit);
            foreach (var (ns, link, address) in new[] { (Pc, "vp" + id, "fe80::1"), (Unit, "vu" + id, "fe80::2") })
            {
                // addrgenmode none stops the kernel from adding its own link-local address, so
                // each end carries only the address added next.
                Ip("-n " + ns + " link set " + link + " addrgenmode none");
                // nodad skips duplicate address detection, so the address is usable at once rather
                // than tentative.
                Ip("-n " + ns + " addr add " + address + "/64 dev " + link + " nodad");
                Ip("-n " + ns + " link set " + link + " up");
            }
            // With -o the output is one line that starts with the interface index before the first
            // colon. The PC side uses it as the zone in "fe80::1%<index>".
            PcInterfaceIndex = int.Parse(Ip("-n " + Pc + " -o link show vp" + id).Split(':')[0]);
            // the unit listens only on links that are up when it starts
            for (int i = 0; i < 50 && !Ip("-n " + Unit + " -o link show vu" + id).Contains("state UP"); i++)
                Thread.Sleep(100);
        }

        /// <summary>Runs the action on a thread that has entered the PC's namespace.</summary>
        public void RunInPcNamespace(Action action)
        {
            // Holds an exception from the worker thread so it can be raised again on the caller's
            // thread, where xunit reports it.
            Exception failure = null;
            // A fresh thread is used because setns moves only the calling thread into the
            // namespace. The thread ends after the action, so no test thread stays in the PC
            // namespace.
            var thread = new Thread(() =>
            {
                try
                {
                    // open with flags 0 opens the namespace file read-only. A nonzero setns result
                    // fails the assertion, which is caught below like any failure of the action.
                    Assert.Equal(0, setns(open("/run/netns/" + Pc, 0), 0x40000000));     // CLONE_NEWNET
                    action();
                }
                catch (Exception e)
                {
                    failure = e;
                }
            });
            thread.Start();
            thread.Join();
            // Wraps the failure rather than rethrowing it, keeping the worker's stack trace in the
            // inner exception.
            if (failure != null)
                throw new Exception(failure.Message, failure);
        }

        public void Dispose()
        {
            // The veth ends live inside these namespaces and are not deleted separately.
            Ip("netns del " + Pc);
            Ip("netns del " + Unit);
        }

        private static string Ip(string arguments)
        {
            // Only stdout is redirected. It is read to the end before WaitForExit, so a full pipe
            // cannot stall the child.
            var process = Process.Start(new ProcessStartInfo("ip", arguments) { UseShellExecute = false, RedirectStandardOutput = true });
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            // The failure message is the ip command line, naming the step that failed.
            Assert.True(process.ExitCode == 0, "ip " + arguments);
            return output;
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int setns(int fd, int nstype);

        [DllImport("libc", SetLastError = true)]
        private static extern int open(string path, int flags);
    }
}
