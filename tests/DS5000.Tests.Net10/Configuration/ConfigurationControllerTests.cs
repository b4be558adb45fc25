/*
 * Runs DS5000ConfigurationController's static file jobs against real folders under a fresh temp
 * directory. xUnit makes a new instance for each test, so each test gets its own directory, which
 * Dispose deletes. MakeFile builds the fixtures and can mark them read-only, so the tests can
 * check that deleting and overwriting get past that attribute. The culture test swaps
 * CurrentCulture and restores it in finally so later tests keep their own culture.
 */
using System;
using System.Globalization;
using System.IO;
using DS5000Configuration;
using Xunit;

namespace DS5000.Tests
{
    // The configuration controller's file jobs on folders the test makes, and the date/time
    // argument that ProcessExecutor parses (date and time as two arguments, DateTime.Parse).
    public class ConfigurationControllerTests : IDisposable
    {
        readonly string _root = Directory.CreateTempSubdirectory("ds5000config").FullName;

        public void Dispose()
        {
            // Deletes recursively. xUnit calls Dispose after each test, including one that failed.
            Directory.Delete(_root, true);
        }

        string MakeFile(string relativePath, string text, bool readOnly = false)
        {
            string path = Path.Combine(_root, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            if (readOnly)
                File.SetAttributes(path, FileAttributes.ReadOnly);
            return path;
        }

        [Fact]
        public void ClearingADriveDeletesFilesAndFoldersButKeepsTheDriveAndItsHiddenEntries()
        {
            MakeFile(@"drive/DS5000/BootMode.ini", "1", readOnly: true);
            MakeFile(@"drive/root.txt", "x", readOnly: true);
            MakeFile(@"drive/DS5000Update/sub/a.msi", "y");
            // The assertion below expects this dot-named entry to be the only one left, so
            // DeleteFiles must skip it as hidden.
            string hidden = MakeFile(@"drive/.System Volume Information", "z");

            DS5000ConfigurationController.DeleteFiles(Path.Combine(_root, "drive"));

            // Exactly one entry is left. The read-only files and the nested DS5000Update tree are
            // gone, and the drive folder itself still exists.
            Assert.Equal(new[] { hidden }, Directory.GetFileSystemEntries(Path.Combine(_root, "drive")));
        }

        [Fact]
        public void ExportCopiesTheTreeIntoTheTargetAndOverwritesEarlierExports()
        {
            MakeFile(@"drive/DS5000/DS5000Condition.d5c", "new");
            MakeFile(@"drive/DS5000Recording/rec.orf", "data", readOnly: true);
            // This is a read-only earlier export, which ExportFiles has to overwrite with "new".
            MakeFile(@"sd/DDrive/DS5000/DS5000Condition.d5c", "old", readOnly: true);

            DS5000ConfigurationController.ExportFiles(Path.Combine(_root, "drive"), Path.Combine(_root, "sd", "DDrive"));

            Assert.Equal("new", File.ReadAllText(Path.Combine(_root, @"sd/DDrive/DS5000/DS5000Condition.d5c")));
            Assert.Equal("data", File.ReadAllText(Path.Combine(_root, @"sd/DDrive/DS5000Recording/rec.orf")));
            // The export copies rather than moves, so the source recording stays in place.
            Assert.True(File.Exists(Path.Combine(_root, @"drive/DS5000Recording/rec.orf")));
        }

        [Fact]
        public void RemoveReadOnlyAttributeClearsItAndTellsWhetherItWasSet()
        {
            string path = MakeFile("DS5000MainInstall.msi", "m", readOnly: true);

            Assert.True(DS5000ConfigurationController.RemoveReadOnlyAttribute(path));
            Assert.False(File.GetAttributes(path).HasFlag(FileAttributes.ReadOnly));
            // The second call returns false because the attribute is already clear.
            Assert.False(DS5000ConfigurationController.RemoveReadOnlyAttribute(path));
        }

        [Theory]
        [InlineData("en-US")]
        [InlineData("ja-JP")]
        [InlineData("ko-KR")]
        public void DateTimeSettingGivesDateAndTimeThatProcessExecutorParsesBack(string cultureName)
        {
            var previous = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo(cultureName);
            try
            {
                // Day 29 cannot be a month number, so a day/month swap between formatting and
                // parsing fails. Hour 15 checks that the afternoon survives the round trip.
                var dateTime = new DateTime(2024, 2, 29, 15, 4, 0);
                string[] args = DS5000ConfigurationController.GetDateTimeSettingArgument(dateTime).Split(' ');

                // Splitting on spaces gives three parts only if neither the date text nor the time
                // text contains a space in any of the three cultures.
                Assert.Equal(3, args.Length);
                Assert.Equal("DateTimeSetting", args[0]);
                Assert.Equal(dateTime.Date, DateTime.Parse(args[1]).Date);
                Assert.Equal(dateTime.TimeOfDay, DateTime.Parse(args[2]).TimeOfDay);
            }
            finally
            {
                CultureInfo.CurrentCulture = previous;
            }
        }
    }
}
