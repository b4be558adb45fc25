/*
 * Tests RecordConditionList against a folder tree of its own: the condition-list folder, the
 * current-condition folder and a "usb" folder that plays removable storage. Each test writes .d5r
 * JSON files with WriteCondition and builds a list with NewList. It then checks that switching,
 * importing, deleting and editing reach the disk, by loading a second RecordConditionList from the
 * same folders. xUnit makes a new instance for every test, so each test gets its own GUID-named
 * root, and Dispose deletes it.
 */
using System;
using System.IO;
using System.Linq;
using DS50RecordCondition;
using Xunit;

namespace DS5000.Tests
{
    public class RecordConditionListTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" form is 32 hex digits with no hyphens, so concurrent tests and runs
        /// never share a root.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "RecCond" + Guid.NewGuid().ToString("N"));
        private readonly string _listDir;
        private readonly string _currentDir;
        private readonly string _usbDir;

        public RecordConditionListTests()
        {
            // CreateDirectory returns the DirectoryInfo, so the full path is kept without a second
            // lookup; the folder names are the ones in RecordConditionConstants.
            _listDir = Directory.CreateDirectory(Path.Combine(_root, RecordConditionConstants.RECORD_CONDITION_LIST_DIRECTORY_NAME)).FullName;
            _currentDir = Directory.CreateDirectory(Path.Combine(_root, RecordConditionConstants.CURRENT_RECORD_CONDITION_DIRECTORY_NAME)).FullName;
            _usbDir = Directory.CreateDirectory(Path.Combine(_root, "usb")).FullName;
        }

        /// <summary>
        /// The recursive delete also removes files the list itself wrote, such as imported copies
        /// and the saved current condition.
        /// </summary>
        public void Dispose() => Directory.Delete(_root, true);

        /// <summary>
        /// Writes a minimal condition with one input channel and one rev channel, and returns its
        /// full path so the path can go straight to ImportCondition; the callers pass whole
        /// numbers, so frequencyRange prints without a decimal separator.
        /// </summary>
        private static string WriteCondition(string dir, string name, double frequencyRange)
        {
            string path = Path.Combine(dir, name + ".d5r");
            // Enum fields are written as numbers: VoltageRangeUnit 2, EUType 1 and Slope 1 are
            // read back in the first test as VoltageRangeUnit.Db, EUType.V_EU and SlopeKind.MINUS.
            File.WriteAllText(path, "{ \"FrequencyRange\": " + frequencyRange + ", \"VoltageRangeUnit\": 2, \"RecordingTime\": 90,"
                + " \"InputChannels\": [ { \"Number\": 1, \"Enabled\": false, \"EUType\": 1, \"EUValue\": 0.5, \"Comment\": \"front\" } ],"
                + " \"RevChannels\": [ { \"Number\": 1, \"Slope\": 1, \"PulsePerRevolution\": 2 } ] }");
            return path;
        }

        /// <summary>
        /// Loads the current condition before the list folder, the same order the restart tests
        /// use; the loaded flag is not needed here and is discarded.
        /// </summary>
        private RecordConditionList NewList()
        {
            var list = new RecordConditionList();
            list.LoadCurrentCondition(_currentDir, out bool _);
            list.LoadConditions(_listDir);
            return list;
        }

        [Fact]
        public void SwitchedConditionIsCurrentAgainAfterRestart()
        {
            WriteCondition(_listDir, "A", 20000);
            WriteCondition(_listDir, "B", 5000);
            var list = NewList();
            // The files come back ordered by file name, A before B.
            Assert.Equal(new[] { "A.d5r", "B.d5r" }, list.ConditionFiles.Select(c => c.FileName));

            Assert.True(list.SwitchCurrentCondition("B.d5r"));
            Assert.Equal("B", list.CurrentConditionDisplayFileName);

            // A fresh instance that reads only the current-condition folder stands in for a
            // restart, so the check shows that switching wrote B there.
            var restarted = new RecordConditionList();
            restarted.LoadCurrentCondition(_currentDir, out bool loaded);
            Assert.True(loaded);
            Assert.Equal("B", restarted.CurrentConditionDisplayFileName);
            // Every value is traced from B's JSON: FrequencyRange 5000, unit 2, RecordingTime 90,
            // and a channel that is disabled, with EU type 1, 0.5 and comment "front".
            IRecordCondition current = restarted.CurrentCondition;
            Assert.Equal(5000, current.FrequencyRange);
            Assert.Equal(VoltageRangeUnit.Db, current.VoltageRangeUnit);
            Assert.Equal(90, current.RecordingTime);
            Assert.False(current.InputChannels[0].Enabled);
            Assert.Equal(EUType.V_EU, current.InputChannels[0].EUType);
            Assert.Equal(0.5, current.InputChannels[0].EUValue);
            Assert.Equal("front", current.InputChannels[0].Comment);
            Assert.Equal(SlopeKind.MINUS, current.RevChannels[0].Slope);
            Assert.Equal(2, current.RevChannels[0].PulsePerRevolution);
        }

        [Fact]
        public void UnknownOrUnreadableFilesAreRefused()
        {
            WriteCondition(_listDir, "A", 20000);
            // The unreadable file in the list folder is skipped on load, which is why only A is
            // counted below.
            File.WriteAllText(Path.Combine(_listDir, "Broken.d5r"), "{ not json");
            File.WriteAllText(Path.Combine(_usbDir, "Broken.d5r"), "{ not json");
            var list = NewList();

            Assert.Single(list.ConditionFiles);
            // B never existed: lookup gives null and switch, delete and import give false, with no
            // exception.
            Assert.Null(list.GetRecordConditionInList("B.d5r"));
            Assert.False(list.SwitchCurrentCondition("B.d5r"));
            Assert.False(list.DeleteCondition("B.d5r"));
            // The refused import leaves the list at the single entry A.
            Assert.False(list.ImportCondition(Path.Combine(_usbDir, "Broken.d5r")));
            Assert.Single(list.ConditionFiles);
        }

        [Fact]
        public void ImportAddsAndDeleteRemovesFiles()
        {
            WriteCondition(_listDir, "A", 20000);
            WriteCondition(_listDir, "B", 20000);
            var list = NewList();

            // Import copies the file into the list folder, which is checked below, and adds it
            // with its own frequency of 10000.
            Assert.True(list.ImportCondition(WriteCondition(_usbDir, "C", 10000)));
            Assert.Equal(10000, list.GetRecordConditionInList("C.d5r").FrequencyRange);
            Assert.True(File.Exists(Path.Combine(_listDir, "C.d5r")));

            Assert.True(list.DeleteCondition("A.d5r"));
            Assert.False(File.Exists(Path.Combine(_listDir, "A.d5r")));
            // Deleting A removes both its file and its entry, leaving B and C in name order.
            Assert.Equal(new[] { "B.d5r", "C.d5r" }, list.ConditionFiles.Select(c => c.FileName));
        }

        [Fact]
        public void ListKeepsAtMostTheMaximumAndRefusesImportBeyondIt()
        {
            // The usb folder gets max + 2 files named U00, U01, …; LoadConditions keeps only max
            // of them.
            int max = RecordConditionConstants.MAX_RECORD_CONDITION_FILE_COUNT_DS50;
            for (int i = 0; i < max + 2; i++)
            {
                WriteCondition(_usbDir, "U" + i.ToString("00"), 20000);
            }
            var usb = new RecordConditionList();
            usb.LoadConditions(_usbDir);
            Assert.Equal(max, usb.ConditionFiles.Count);

            var list = NewList();
            foreach (IRecordCondition condition in usb.ConditionFiles)
            {
                Assert.True(list.ImportCondition(condition.FilePath));
            }
            // The list already holds max conditions, so this import is refused and neither the
            // folder nor the list grows.
            Assert.False(list.ImportCondition(Path.Combine(_usbDir, "U11.d5r")));
            Assert.Equal(max, Directory.GetFiles(_listDir).Length);
            Assert.Equal(max, list.ConditionFiles.Count);
        }

        [Fact]
        public void SettingsOfCurrentConditionAreSavedAndReadBack()
        {
            WriteCondition(_listDir, "A", 20000);
            var list = NewList();
            // The setters below act on the current condition, so A is made current first.
            list.SwitchCurrentCondition("A.d5r");

            list.SetFrequencyRangeOfCurrentCondition(2000);
            // Index 0 is the first input channel, whose VoltageRange is checked as 30 below.
            list.SetVoltageRangeOfCurrentCondition(0, 30);
            list.SetIsStopByRecordingTimeOfCurrentCondition(true);
            list.SetRecordingTimeOfCurrentCondition(600);

            // NewList reads everything back from disk, so the asserts prove that each setter saved
            // at once.
            IRecordCondition saved = NewList().CurrentCondition;
            Assert.Equal(2000, saved.FrequencyRange);
            Assert.Equal(30, saved.InputChannels[0].VoltageRange);
            Assert.True(saved.IsStopBySettingTime);
            Assert.Equal(600, saved.RecordingTime);
            // A's entry in the list keeps 20000: the edits change only the current condition, not
            // the listed file.
            Assert.Equal(20000, list.GetRecordConditionInList("A.d5r").FrequencyRange);
        }

        [Fact]
        public void WithoutCurrentFileTheDefaultIsUsedAndKeptOnceChanged()
        {
            // The current-condition folder is empty, so nothing loads and the default condition,
            // with 48 input and 4 rev channels, is used.
            var list = new RecordConditionList();
            list.LoadCurrentCondition(_currentDir, out bool loaded);
            Assert.False(loaded);
            Assert.Equal(48, list.CurrentCondition.InputChannels.Length);
            Assert.Equal(4, list.CurrentCondition.RevChannels.Length);

            // One change is enough to write the default out; after that a restart loads it with
            // the same display name.
            list.SetRecordingTimeOfCurrentCondition(120);

            var restarted = new RecordConditionList();
            restarted.LoadCurrentCondition(_currentDir, out loaded);
            Assert.True(loaded);
            Assert.Equal(120, restarted.CurrentCondition.RecordingTime);
            Assert.Equal(list.CurrentConditionDisplayFileName, restarted.CurrentConditionDisplayFileName);
        }
    }
}
