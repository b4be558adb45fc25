using System;
using System.Diagnostics;
using System.IO;
using Xunit;
using Reasons = Ds50DspUpdate.DspUpdateUtility.CompletedReasons;

namespace DS5000.Tests
{
    // Runs DspUpdate.exe as the README starts it (xvfb-run, MONO_IOMAP=all) from a folder of its
    // own, with the firmware the test makes in DS5000\ beside it. The Lanvarenx64 stand-in takes its
    // device from the environment and logs every port write and send to a file.
    public class DspUpdateTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "dspupdate-" + Guid.NewGuid().ToString("N"));
        string Log => Path.Combine(dir, "send.log");

        public DspUpdateTests()
        {
            Directory.CreateDirectory(Path.Combine(dir, "DS5000"));
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string name in Directory.GetFiles(bin, "System.*.dll"))
                File.Copy(name, Path.Combine(dir, Path.GetFileName(name)));
            File.Copy(Path.Combine(bin, "DspUpdate.exe"), Path.Combine(dir, "DspUpdate.exe"));
            File.Copy(Path.Combine(bin, "Lanvarenx64"), Path.Combine(dir, "Lanvarenx64"));
            WriteFirmware("1.0.10");
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        void WriteFirmware(string stampedVersion)
        {
            string folder = Path.Combine(dir, "DS5000");
            File.WriteAllText(Path.Combine(folder, "Update5000.Ini"), ";\r\n;\r\n;\r\nVersion=1.0.10\r\n");
            File.WriteAllBytes(Path.Combine(folder, "DS5k_FlashWrBootAIS.bin"), new byte[] { 1, 2, 3, 4 });
            File.WriteAllText(Path.Combine(folder, "DS5k_FlashWrBoot.a0"), "11 22 33 44\r\n");
            // Lower case and separators that are no hex digits are read past.
            File.WriteAllText(Path.Combine(folder, "DS5k_FlashWrProgram.a0"), "a1,b2;\r\nc3 d4\r\n");
            File.WriteAllBytes(Path.Combine(folder, "DS5k_MainBootAIS.bin"), new byte[] { 5, 6, 7, 8 });
            // The stand-in's firmware reports the version stamped in what was flashed.
            string stamp = "";
            foreach (char c in ("Version=" + stampedVersion).PadRight(16, '\0'))
                stamp += ((int)c).ToString("X2") + " ";
            File.WriteAllText(Path.Combine(folder, "DS5k_MainProgram.a0"), stamp);
            File.WriteAllBytes(Path.Combine(folder, "DS5k_SubBootAIS.bin"), new byte[] { 9, 10, 11, 12 });
            File.WriteAllText(Path.Combine(folder, "DS5k_SubProgram.a0"), "0D 0E 0F 10\r\n");
        }

        int Run(string deviceVersion, string deviceCount = "1")
        {
            var start = new ProcessStartInfo("xvfb-run", "-a -s \"-screen 0 640x480x24\" mono DspUpdate.exe")
            {
                UseShellExecute = false,
                WorkingDirectory = dir,
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            start.EnvironmentVariables["LANVAREN_DSP_VERSION"] = deviceVersion;
            start.EnvironmentVariables["LANVAREN_DEVICE_COUNT"] = deviceCount;
            start.EnvironmentVariables["LANVAREN_SEND_LOG"] = Log;
            File.WriteAllText(Log, "");
            using (Process process = Process.Start(start))
            {
                Assert.True(process.WaitForExit(60000), "DspUpdate did not close");
                return process.ExitCode;
            }
        }

        [Fact]
        public void NoUpdateWhenTheDeviceHasTheIniVersion()
        {
            Assert.Equal((int)Reasons.NoNeedUpdate, Run("1.0.10"));
            Assert.Equal("", File.ReadAllText(Log));
        }

        [Fact]
        public void NewerIniVersionWritesTheFirmwareInOrder()
        {
            // 10 > 9: the third parts are compared as numbers.
            Assert.Equal((int)Reasons.CompletedSuccessful, Run("1.0.9"));
            Assert.Equal(new[] {
                "out 10 01", "out 10 00", "out 0C 00",
                "long 00000201 00000403", "long 00002211 00004433",
                "out 08 01", "out 04 01", "out 0C 01",
                "long D4C3B2A1",
                "long 08070605", "long 73726556 3D6E6F69 2E302E31 00003031", "out 04 01",
                "long 0C0B0A09", "long 100F0E0D", "out 04 01" }, File.ReadAllLines(Log));

            // Flashed firmware that reports another version: the read-back differs, the update failed.
            WriteFirmware("1.0.8");
            Assert.Equal((int)Reasons.UpdateFailed, Run("1.0.9"));
        }

        [Fact]
        public void NoDeviceGivesDeviceNotFound()
        {
            Assert.Equal((int)Reasons.DeviceNotFound, Run("1.0.9", "0"));
            Assert.Equal("", File.ReadAllText(Log));
        }
    }
}
