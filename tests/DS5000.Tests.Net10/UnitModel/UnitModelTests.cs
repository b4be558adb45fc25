/*
 * Runs the unit program's logic without screens. Settings go from a MainModel into
 * ConditionFileAccess and JSON, then back into a fresh model. An unreadable file falls back to
 * defaults. Battery readings land on the model. Commands are sent by function name and numeric ID
 * through the process-wide CommandManager, which is pointed at a new MainModel before each test.
 * Results are read back from both the model and read commands.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using DS5000Main;
using RenveLin;
using Xunit;

namespace DS5000.Tests
{
    /// <summary>
    /// The unit program (006) without its screens: the settings file, the battery, and the command
    /// path CommandManager -> CommandProcessor -> DS5000AccessAccessor -> DS5000Access.dll stand-in.
    /// </summary>
    public class UnitSettingsTests
    {
        [Fact]
        public void SettingsFileKeepsTheUnitSettingsAcrossARestart()
        {
            // A GUID name keeps parallel runs from sharing a settings file.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".d5c");
            // the SSID follows the MAC address; the password cannot be derived from it
            CommonDefine.CreateUniqueSsidAndPassFromMacAddress("00155D010203", out string ssid, out string password);
            CommonDefine.CreateUniqueSsidAndPassFromMacAddress("00155D010203", out string sameSsid, out string otherPassword);
            // The two calls share the SSID but give different 8-character passwords, so the
            // password changes on every call.
            Assert.Equal((8, ssid, 8), (password.Length, sameSsid, otherPassword.Length));
            Assert.NotEqual(password, otherPassword);
            try
            {
                // Every value differs from the Condition defaults, so a round trip that fell back
                // to defaults would fail the checks.
                var model = new MainModel
                {
                    WirelessPassword = password,
                    MountedInputChannelCount = 8, DSName = "Unit-A", PhoneChannel = 5, PhoneVolume = 12, BackLightOff = true,
                    BackLightOffMin = 7, RecordingTargetStorage = CommonDefine.StorageType.USB2,
                    LevelMonitorDisplayType = CommonDefine.LevelMonitorDisplayType.Log,
                };
                var file = new ConditionFileAccess();
                // The model is copied into the Condition before Serialize writes it as indented
                // JSON.
                model.UpdateConditionByModel(file.Condition);
                file.Serialize(path);

                var restored = new ConditionFileAccess();
                // Deserialize replaces the Condition object entirely.
                restored.Deserialize(path);
                // The reading side gets the same channel count as the writing side.
                var next = new MainModel { MountedInputChannelCount = 8 };
                next.UpdateModelByCondition(restored.Condition);

                Assert.Equal(("Unit-A", 5, 12, true, 7), (next.DSName, next.PhoneChannel, next.PhoneVolume, next.BackLightOff, next.BackLightOffMin));
                Assert.Equal(CommonDefine.StorageType.USB2, next.RecordingTargetStorage);
                Assert.Equal(CommonDefine.LevelMonitorDisplayType.Log, next.LevelMonitorDisplayType);
                Assert.Equal(password, next.WirelessPassword);
            }
            finally
            {
                // The file is deleted even when an assertion fails.
                File.Delete(path);
            }
        }

        [Fact]
        public void UnreadableSettingsFileGivesTheDefaults()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".d5c");
            try
            {
                // This text is not valid JSON, so Deserialize catches the parser's exception.
                File.WriteAllText(path, "not a settings file");
                var file = new ConditionFileAccess();
                // Setting 9 first shows that the Condition was replaced by a new one with its
                // default of 1, not just left as it was.
                file.Condition.PhoneOutVolume = 9;
                file.Deserialize(path);
                Assert.Equal(1, file.Condition.PhoneOutVolume);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void BatteryReadingsReachTheModel()
        {
            // .NET Core has only a few encodings built in. Code-page encodings need this provider
            // registered before use.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);   // as DS5000MainController does
            var model = new MainModel();
            using var battery = new BatteryAccess();

            Assert.True(battery.GetBatteryInfo(model, CancellationToken.None, out int power));
            Assert.Equal((80, true, true, 25.0), (power, model.ExistBattery, model.IsChargeBattery, model.BatteryTemp));
        }
    }

    /// <summary>CommandManager is one instance per process: tests that use it share this collection.</summary>
    [Collection("CommandManager")]
    public class UnitCommandTests
    {
        /// <summary>
        /// The manager is shared by every test in the class, and so is the model it points at.
        /// </summary>
        private static readonly CommandManager Manager = CommandManager.GetInstance();

        private static MainModel NewModel()
        {
            var model = new MainModel { MountedInputChannelCount = 8 };
            // Pointing the manager at a new model keeps earlier tests' changes out of this one.
            Manager.SetMainModel(model);
            return model;
        }

        private static string Read(string function, int id)
        {
            // The ID and "1" are sent as arguments, and only the first returned string is used.
            Manager.ExecuteCommand(function, new[] { id.ToString(), "1" }, out string[] result);
            return result[0];
        }

        [Fact]
        public void PhoneAndNameCommandsReachTheModel()
        {
            var model = NewModel();

            // the numbers that PhoneOutView and the PC library (002: sysget_DSName) send
            Assert.Equal(0, Manager.ExecuteCommand("BraroLixSet", "307,3"));
            // ID 307 sets the phone channel, and 308 sets the volume.
            Assert.Equal(0, Manager.ExecuteCommand("BraroLixSet", "308,12"));
            Assert.Equal((3, 12, false), (model.PhoneChannel, model.PhoneVolume, model.PhoneMute));
            // ID 319 with 1 sets mute but leaves the volume at 12.
            Manager.ExecuteCommand("BraroLixSet", "319,1");
            Assert.Equal((12, true), (model.PhoneVolume, model.PhoneMute));

            Manager.ExecuteCommand("BraroLixSetString", ((int)CommonDefine50.BrarolixCommand.sysget_DSName).ToString(), "Unit-B");
            // The name set through the string command is on the model and is also returned by read
            // ID 301.
            Assert.Equal(("Unit-B", "Unit-B"), (model.DSName, Read("BraroLixReadString", 301)));
        }

        [Fact]
        public void MonitorRecordAndStopDriveTheUnit()
        {
            var model = NewModel();

            // ID 400 moves the unit into Monitor, which read ID 500 reports as 1.
            Assert.Equal(0, Manager.ExecuteCommand("BraroLixSet", "400"));
            Assert.Equal((CommonDefine50.RecordingState.Monitor, "1"), (model.RecordingState, Read("BraroLixReadInt32", 500)));
            Assert.Equal(0, Manager.ExecuteCommand("BraroLixSet", "401"));
            Assert.Equal((CommonDefine50.RecordingState.Record, "2"), (model.RecordingState, Read("BraroLixReadInt32", 500)));
            // While recording, read ID 504 gives a path under the recording folder.
            Assert.StartsWith(@"Z:\DS5000Recording\", Read("BraroLixReadString", 504));

            // The stop command is built from the named constants, not literal numbers, and it
            // brings read ID 500 back to 0.
            Assert.Equal(0, Manager.ExecuteCommand(CommonDefine.DLL_FUNCTION_BRAROLIXSET, ((int)CommonDefine.BraroLixSetID.MeasuringStop).ToString()));
            Assert.Equal("0", Read("BraroLixReadInt32", 500));
        }

        [Fact]
        public void ThroughputAnswersSamplesPerChannel()
        {
            NewModel();
            var command = new NetworkCommand { Command = "BraroLixGetThroughputData" };
            // The arguments are 256 samples, 8 channels and address 0.
            foreach (string argument in new[] { "256", "8", "0" })     // as the PC sends: samples, channels, address
            {
                command.ArgumentItemList.Add(new ArgumentItem { Argument = argument });
            }

            // The throughput request is sent between set commands 102 and 103.
            Manager.ExecuteCommand("BraroLixSet", "102");
            Manager.ExecuteCommand(command);
            Manager.ExecuteCommand("BraroLixSet", "103");

            Assert.Equal("0", command.ReturnItemList[0].ReturnValue);
            int count = int.Parse(command.ReturnItemList[1].ReturnValue);
            Assert.True(count > 0);
            byte[] samples = command.BufferItemList[0].Buffer;
            // Each returned sample holds one 4-byte int for each of the 8 channels.
            Assert.Equal(count * 8 * sizeof(int), samples.Length);
            // A sample row is 8 × 4 = 32 bytes, so offset 512 is sample 16. The first two channels
            // there must hold different values.
            Assert.NotEqual(BitConverter.ToInt32(samples, 64 * 8), BitConverter.ToInt32(samples, 64 * 8 + 4));
        }
    }
}
