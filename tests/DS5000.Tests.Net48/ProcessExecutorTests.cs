/*
 * Tests the command dispatch of ProcessExecutor.ProcessExecute. GETRDP returns the
 * fDenyTSConnections value under the Terminal Server key of HKLM, or -1 when the key is missing,
 * and SETRDP writes that value. An empty argument list or an unknown command returns 0. The key is
 * removed before and after the remote-desktop test, so each run starts from the missing-key case.
 */
using System;
using Microsoft.Win32;
using Xunit;

namespace DS5000.Tests
{
    // Mono keeps its own registry, so the tests create the remote-desktop key themselves.
    public class ProcessExecutorTests
    {
        const string Key = @"SYSTEM\CurrentControlSet\Control\Terminal Server";

        [Fact]
        public void RemoteDesktopSettingIsReadAndWritten()
        {
            Environment.SetEnvironmentVariable("ComSpec", "/bin/true");
            // The false argument means no exception when the key is already missing; the next
            // assertion needs it absent.
            Registry.LocalMachine.DeleteSubKeyTree(Key, false);
            Assert.Equal(-1, ProcessExecutor.ProcessExecutor.ProcessExecute(new[] { "GETRDP" }));

            using (var key = Registry.LocalMachine.CreateSubKey(Key))
                key.SetValue("fDenyTSConnections", 1);
            Assert.Equal(1, ProcessExecutor.ProcessExecutor.ProcessExecute(new[] { "GETRDP" }));

            // SETRDP returns 0 here, and the GETRDP after it reads back the 0 just written over
            // the 1.
            Assert.Equal(0, ProcessExecutor.ProcessExecutor.ProcessExecute(new[] { "SETRDP", "0" }));
            Assert.Equal(0, ProcessExecutor.ProcessExecutor.ProcessExecute(new[] { "GETRDP" }));
            Registry.LocalMachine.DeleteSubKeyTree(Key, false);
        }

        [Fact]
        public void NoArgumentOrUnknownCommandGivesZero()
        {
            Assert.Equal(0, ProcessExecutor.ProcessExecutor.ProcessExecute(new string[0]));
            Assert.Equal(0, ProcessExecutor.ProcessExecutor.ProcessExecute(new[] { "UNKNOWN" }));
        }
    }
}
