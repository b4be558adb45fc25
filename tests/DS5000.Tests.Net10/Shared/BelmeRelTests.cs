/*
 * Checks the shared helper library: decimal-based time values and their text and sample-address
 * forms, a JSON converter, date-string helpers, temporary block files, an analysis ring buffer, a
 * channel-transposing buffer, numeric and path helpers, enum display names and a property copier.
 * Each test instance owns a fresh temporary directory, which the field initializer creates and
 * Dispose deletes recursively. Tests that create files put them under that directory. Several
 * tests check afterwards that the classes under test removed their own files.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Xunit;
using Zensatro.Shared.BelmeRel;

namespace DS5000.Tests
{
    /// <summary>
    /// xUnit builds a new instance for every test and disposes it afterwards, so no two tests share
    /// a directory.
    /// </summary>
    public class BelmeRelTests : IDisposable
    {
        /// <summary>
        /// CreateTempSubdirectory makes a new, uniquely named folder under the system temp path
        /// whose name starts with "belmerel".
        /// </summary>
        private readonly string _dir = Directory.CreateTempSubdirectory("belmerel").FullName;

        /// <summary>
        /// Recursive delete also removes the _os5000_tmp subfolder that the block-file classes
        /// create. It would fail on a read-only file, which is why the path test clears that
        /// attribute again.
        /// </summary>
        public void Dispose() => Directory.Delete(_dir, true);

        [Fact]
        public void TimeValueFormatsParsesAndComputes()
        {
            // 3725.5 s = 3600 + 120 + 5.5, so the Clock form with one decimal reads 1 hour, 02
            // minutes, 05.5 seconds.
            var t = new TimeValue(3725.5m);
            Assert.Equal("1:02:05.5", t.ToString(TimeFormat.Clock, 1));
            // 65.25 s is 1 minute 5.25 s. With the third argument true, the expected text has no
            // hour field and pads the fraction to three digits.
            Assert.Equal("1:05.250", new TimeValue(65.25m).ToString(TimeFormat.Clock, 3, true));
            // 86400 s is exactly one day, and the expected text gives the day count in front of
            // the time.
            Assert.Equal("1 00:00:00", new TimeValue(86400m).ToString(0));
            // -90000 s is -25 h. HClock keeps counting hours past 24 instead of starting a day
            // field, and it carries the sign.
            Assert.Equal("-25:00:00", new TimeValue(-90000m).ToString(TimeFormat.HClock, 0));
            Assert.Equal("1500.0", new TimeValue(1.5m).ToString(TimeFormat.Millisecond, 1));
            // 59.999 with two decimals expects 59.99, not 60.00, so the digits past the requested
            // precision are cut off rather than rounded.
            Assert.Equal("59.99", new TimeValue(59.999m).ToString(TimeFormat.Second, 2));

            Assert.True(TimeValue.TryParseFromHClock("1:02:05.5", out var parsed));
            Assert.Equal(3725.5m, parsed.SecondReal);
            // Empty hour and minute fields count as zero, and the leading minus applies to the
            // whole value: -5 s.
            Assert.Equal(-5m, TimeValue.ParseFromHClock("-::5").SecondReal);
            // Parsing needs exactly three colon-separated fields and only numeric text. Two
            // fields, four fields or a stray letter all fail.
            Assert.False(TimeValue.TryParseFromHClock("1:02", out _));
            Assert.False(TimeValue.TryParseFromHClock("1:02:03:04", out _));
            Assert.False(TimeValue.TryParseFromHClock("1:02:03x5", out _));

            // TimeValue minus a plain decimal: 3725.5 - 3721.5 = 4 seconds.
            Assert.Equal(4m, (decimal)(t - 3721.5m));
            // A long divided by a TimeValue gives a TimeValue: 1000 / 2 = 500.
            Assert.Equal(500m, (1000L / new TimeValue(2m)).SecondReal);
            // Dividing by a decimal zero throws, as decimal division does.
            Assert.Throws<DivideByZeroException>(() => t / 0m);
            // Because the value is decimal, 0.1 + 0.2 equals 0.3 exactly, which would not hold for
            // doubles.
            Assert.True(new TimeValue(0.3m) == new TimeValue(0.1m) + 0.2m);
            Assert.Equal(new TimeValue(1m), TimeValue.Min(new TimeValue(2m), new TimeValue(1m)));
            // The second-string form must round-trip without losing the .5 fraction.
            Assert.Equal(t, TimeValue.FromSecondString(t.ToSecondString()));
        }

        [Fact]
        public void TimeValueConvertsSampleAddresses()
        {
            // At 1000 samples/s, 0.0129 s is address 12.9. The default drops it to 12, and Ceiling
            // raises it to 13.
            Assert.Equal(12L, new TimeValue(0.0129m).ToAddressValue(1000m));
            Assert.Equal(13L, new TimeValue(0.0129m).ToAddressValue(1000m, CeilingOrFloor.Ceiling));
            // 0.0125 s is 12.5, which rounds up to 13. Banker's rounding would give 12.
            Assert.Equal(13L, new TimeValue(0.0125m).ToRoundOffAddressValue(1000m));
            // 0.010 s at 1000/s is address 10, but the R form expects 9, one below the exact
            // address.
            Assert.Equal(9L, new TimeValue(0.010m).ToRAddressValue(1000m));
            // 0.0099995 s is 9.9995, which rounds to 10.
            Assert.Equal(10L, new TimeValue(0.0099995m).ToRoundAddressValue(1000m));
            // This is the inverse of the R form: address 9 at 1000/s maps back to (9 + 1) / 1000 =
            // 0.010 s.
            Assert.Equal(0.010m, TimeValue.FromAddressToRightTime(1000m, 9).SecondReal);
            // 12 / 1000 = 0.012 s.
            Assert.Equal(0.012m, TimeValue.FromAddress(1000m, 12).SecondReal);
            // A zero sampling rate yields zero seconds instead of throwing.
            Assert.Equal(0m, TimeValue.FromAddress(0m, 12).SecondReal);
        }

        private class Holder
        {
            /// <summary>
            /// The attribute makes Json.NET route this property through the converter under test.
            /// </summary>
            [JsonConverter(typeof(JsonTimespanToTimeValueConverter))]
            public TimeValue Time { get; set; }
        }

        [Fact]
        public void JsonConverterReadsTimeSpanOrOwnForm()
        {
            // TimeSpan text "00:01:30" is read as 90 seconds.
            Assert.Equal(90m, JsonConvert.DeserializeObject<Holder>("{\"Time\":\"00:01:30\"}").Time.SecondReal);
            var json = JsonConvert.SerializeObject(new Holder { Time = new TimeValue(2.5m) });
            // Whatever form the converter writes must read back to the same 2.5 s.
            Assert.Equal(2.5m, JsonConvert.DeserializeObject<Holder>(json).Time.SecondReal);
            // ThrowsAny also passes for subclasses of JsonException, such as the reader or
            // serialization exceptions Json.NET throws.
            Assert.ThrowsAny<JsonException>(() => JsonConvert.DeserializeObject<Holder>("{\"Time\":\"later\"}"));
        }

        [Fact]
        public void DateStringsParseAndPrint()
        {
            // The ".5" fraction becomes 500 ms. One-digit month, day and hour are accepted.
            Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5, 500), DateTimeUtility.ParseAnnoDomini("2024/1/2 3:04:05.5"));
            // Surrounding spaces and one-digit minute and second fields are accepted.
            Assert.Equal(new DateTime(2024, 12, 31, 23, 0, 0), DateTimeUtility.ParseAnnoDomini(" 2024/12/31 23:0:0 "));
            // A day-first, dot-separated date is rejected.
            Assert.False(DateTimeUtility.TryParseAnnoDomini("31.12.2024", out _));

            var date = new DateTime(2024, 1, 2, 3, 4, 5);
            var text = date.ToStringAbbreviatedMonth();
            // The expected text is weekday, month abbreviation, two-digit day, time and year. It
            // must parse back to the same DateTime.
            Assert.Equal("Tue Jan 02 03:04:05 2024", text);
            Assert.Equal(date, DateTimeUtility.ParseAbbreviatedMonth(text));
            // default(DateTime) prints as an empty string rather than year 0001.
            Assert.Equal(string.Empty, default(DateTime).ToStringIfDefaultEmpty("yyyy"));
            Assert.Equal("2024", date.ToStringIfDefaultEmpty("yyyy"));
        }

        [Fact]
        public void BlockDataFileReadsBackFramesWrittenFromNonZeroStart()
        {
            string path;
            using (var file = new BlockDataFile<float>())
            {
                // Three values per block. The test name and the frame numbers used below show
                // frames starting at 100 rather than 0.
                file.Create(_dir, 3, 100);
                path = file.FilePath;
                // The file goes into an _os5000_tmp subfolder of the given directory, with a
                // blkdat_ name prefix.
                Assert.StartsWith(Path.Combine(_dir, "_os5000_tmp", "blkdat_"), path);
                // Frame 101 is written before frame 100, so writes are placed by frame number, not
                // by call order.
                file.WriteBlockData(101, new float[] { 4, 5, 6 });
                file.WriteBlockData(100, new float[] { 1, 2, 3 });
                // The append lands at frame 102, the one after the highest frame written. The
                // range read below confirms this.
                file.AppendBlockData(new float[] { 7, 8, 9 });

                Assert.Equal(new float[] { 4, 5, 6 }, file.ReadFrameData(101));
                // Frame 103 was never written, so a single-frame read gives null.
                Assert.Null(file.ReadFrameData(103));
                var frames = file.ReadFrameData(99, 102).ToArray();
                // Frame 99 lies before the start and comes back as an empty array rather than
                // null. The range 99 to 102 includes both ends, giving four entries.
                Assert.Equal(new[] { new float[0], new float[] { 1, 2, 3 }, new float[] { 4, 5, 6 }, new float[] { 7, 8, 9 } }, frames);
            }
            // Disposing removes the backing file.
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void AnalysisBlockDataKeepsOneSlotPerEnabledChannel()
        {
            // Channel 1 is disabled, leaving channels 0 and 2.
            var enabled = new BitArray(new[] { true, false, true });
            using (var fourier = new AnalysisBlockData())
            {
                fourier.Create(_dir, enabled, 2, AnalysisBlockData.DataKind.FOURIER, 1, false);
                for (int block = 0; block < 2; block++)
                {
                    // Each channel's real data is {block, channel}, so a read shows which block
                    // and channel it came from.
                    var re = Enumerable.Range(0, 3).Select(ch => new double[] { block, ch }).ToArray();
                    var im = Enumerable.Range(0, 3).Select(ch => new double[] { -block, -ch }).ToArray();
                    fourier.Write(re, im, block);
                }
                fourier.Close();
                double[] real = null, imag = null;
                // The result {1, 2} is block 1, channel 2. Swapped arguments would have asked for
                // disabled channel 1, or a block that was never written. The argument order is
                // therefore block, then channel.
                fourier.Read(ref real, ref imag, 1, 2);
                Assert.Equal(new double[] { 1, 2 }, real);
                Assert.Equal(new double[] { -1, -2 }, imag);
                // Block 5 was never written. The read still refills the arrays, at their length of
                // 2, with zeros.
                fourier.Read(ref real, ref imag, 5, 0);
                Assert.Equal(new double[] { 0, 0 }, real);
            }
            // Close and Dispose together leave no file in the temporary folder.
            Assert.Empty(Directory.GetFiles(Path.Combine(_dir, "_os5000_tmp")));

            using (var power = new AnalysisBlockData())
            {
                power.Create(_dir, enabled, 2, AnalysisBlockData.DataKind.POWER, 2, true);
                // The disabled channel's slot may be null for the power kind.
                power.Write(new[] { new double[] { 1, 1 }, null, new double[] { 3, 3 } }, 0);
                double[] data = null;
                power.Read(ref data, 0, 2);
                Assert.Equal(new double[] { 3, 3 }, data);
            }
        }

        [Fact]
        public void AnalysisRingBufferDelaysBaseChannelAndFindsTrigger()
        {
            // Two enabled channels. The comments below use a delay of 4 and a capacity of 16
            // samples.
            var buffer = new AnalysisRingBuffer(2, 0, 0, new BitArray(new[] { true, true }), 16, 0, 4, false);
            // Clear sets the address of the first sample to 1000, and the written addresses follow
            // from it.
            buffer.Clear(1000);
            for (int chunk = 0; chunk < 4; chunk++)
            {
                var real = new[] { new double[4], new double[4] };
                var trig = new int[4];
                var addr = new ulong[4];
                for (int i = 0; i < 4; i++)
                {
                    int n = chunk * 4 + i;
                    real[0][i] = n;
                    real[1][i] = 100 + n;
                    // The address equals 1000 plus the running sample number n, and channel 0
                    // holds n itself.
                    addr[i] = 1000UL + (ulong)n;
                }
                // The one trigger mark is at chunk 1, index 2: n = 6, address 1006.
                if (chunk == 1) trig[2] = 1;
                buffer.Write(real, null, null, trig, null, addr, 4, 4);
                if (chunk == 2)
                {
                    Assert.Equal(1000UL, buffer.StartAddress);
                    // After 12 samples, the 4 held back leave 8 readable: 1000 through 1007, with
                    // the end at 1008.
                    Assert.Equal(1008UL, buffer.EndAddress);
                }
            }
            // 16 written, 4 held back by the delay: 12 readable.
            Assert.Equal(1012UL, buffer.EndAddress);

            var outReal = new[] { new double[3], new double[3] };
            double[][] outImag = null;
            float[] rev = null;
            int[] trigOut = null;
            ulong[][] over = null;
            var addrOut = new ulong[3];
            bool overrun = false;
            // Three samples from address 1002.
            Assert.Equal(3, buffer.Read(ref outReal, ref outImag, ref rev, ref trigOut, ref over, ref addrOut, 1002, 3, ref overrun));
            Assert.Equal(new double[] { 2, 3, 4 }, outReal[0]);
            // At the same addresses, channel 0 returns samples 2 to 4 but channel 1 returns
            // samples 6 to 8. The base channel lags the others by the delay of 4.
            Assert.Equal(new double[] { 106, 107, 108 }, outReal[1]);
            Assert.Equal(new ulong[] { 1002, 1003, 1004 }, addrOut);

            int posLen = 0;
            ulong trigAddress = 0;
            // The trigger is found at 1006. posLen 7 counts addresses 1000 through 1006 inclusive.
            Assert.Equal(10, buffer.SearchTrigger(ref posLen, ref trigAddress, 1000, 10, ref overrun));
            Assert.Equal(7, posLen);
            Assert.Equal(1006UL, trigAddress);
            posLen = 0;
            // posLen 12 counts addresses 1000 through 1011 inclusive.
            buffer.SearchAddress(ref posLen, 1011, 1000, 12, ref overrun);
            Assert.Equal(12, posLen);
            Assert.False(overrun);

            // full: the 4 slots ahead of the end hold the next base data, so 12 stay readable
            for (int chunk = 4; chunk < 6; chunk++)
                buffer.Write(new[] { new double[4], new double[4] }, null, null, new int[4], null, new ulong[4], 4, 4);
            // Twenty-four samples minus the 4-sample delay put the end at 1020. A 16-slot buffer
            // with 4 slots held back keeps 12, so the start moves to 1020 - 12 = 1008.
            Assert.Equal(1008UL, buffer.StartAddress);
            Assert.Equal(3, buffer.Read(ref outReal, ref outImag, ref rev, ref trigOut, ref over, ref addrOut, 1008, 3, ref overrun));
            // The first pass is still there: address 1008 gives base sample 8, and channel 1 gives
            // sample 12, 4 later.
            Assert.Equal(new double[] { 8, 9, 10 }, outReal[0]);
            Assert.Equal(new double[] { 112, 113, 114 }, outReal[1]);
            // Address 1007 is now below the start, so nothing is read and overrun is raised.
            Assert.Equal(0, buffer.Read(ref outReal, ref outImag, ref rev, ref trigOut, ref over, ref addrOut, 1007, 3, ref overrun));
            Assert.True(overrun);
        }

        [Fact]
        public void TransposeBufferInterleavesChannels()
        {
            // Two channels of three samples each.
            using (var buffer = new TransposeBuffer<int>(2, 3))
            {
                // The span overload and the array-plus-count overload must store the same way.
                buffer.StoreData(0, new ReadOnlySpan<int>(new[] { 1, 2, 3 }));
                buffer.StoreData(1, new[] { 4, 5, 6 }, 3);
                // The transposed output interleaves by sample: channel 0, channel 1, then the next
                // sample.
                Assert.Equal(new[] { 1, 4, 2, 5, 3, 6 }, buffer.GetAllTransposedData().ToArray());

                var target = new int[5];
                // Channel 1 from offset 1 has only 2 samples left. The count returned is 2, and
                // the rest of the 5-slot target stays zero.
                Assert.Equal(2, buffer.GetData(1, 1, target));
                Assert.Equal(new[] { 5, 6, 0, 0, 0 }, target);
                // The copy also stops at the target's length, here 1.
                Assert.Equal(1, buffer.GetData(0, 0, new int[1]));

                // 4 is longer than the current 3 samples, so the call refuses. 2 shortens the
                // buffer, and only {1, 2} remain on channel 0.
                Assert.False(buffer.ReduceLength(4));
                Assert.True(buffer.ReduceLength(2));
                Assert.Equal(new[] { 1, 2 }, buffer.EnumerateData(0, 0).ToArray());
            }
        }

        [Fact]
        public void NumericHelpersCompareConvertAndName()
        {
            // The tolerance must absorb both double rounding (0.1 + 0.2) and float-to-double
            // widening (0.1f), yet still tell 1.0 from 1.0001.
            Assert.True((0.1 + 0.2).ValueEqual(0.3));
            Assert.False(1.0.ValueEqual(1.0001));
            Assert.True(0.1f.ValueEqual(0.1));
            Assert.Equal(1m, 0.1m.MultipleCirculating(10m));
            Assert.False(ValueComparison.IsSizeValue(0));
            Assert.Equal(5, 0.IfDefault(5));

            // For unsigned 16-bit data, the expected scale is 32768, half the type's range, and
            // the range is its reciprocal.
            var (range, scale) = ValueConverter.CalcTypeRange<ushort>(false);
            Assert.Equal(1.0 / 32768, range);
            Assert.Equal(32768, scale);
            // 49152 lies 16384 above the midpoint of 32768, which is half of full scale.
            Assert.Equal(11.0, ValueConverter.BitValueToPhysicalValue((ushort)49152, range, scale, 10, 1, 2m, 1));
            Assert.Equal(5.0, ValueConverter.BitValueToPhysicalValue(2.0f, range, scale, 10, 1, 2m, 1));
            // double.MaxValue passes through unchanged.
            Assert.Equal(double.MaxValue, ValueConverter.BitValueToPhysicalValue(double.MaxValue, range, scale, 0, 0, 2m, 2));
            // 5 is binary 101: its top bit is index 2 and it has three digits. Zero still counts
            // as one digit.
            Assert.Equal((2, 3), ValueConverter.GetBinaryDigit(5));
            Assert.Equal((0, 1), ValueConverter.GetBinaryDigit(0));
            // Four significant digits: 123.456 becomes 123.5.
            Assert.Equal(123.5m, 123.456m.RoundByString(4));
            // One byte becomes eight 0/1 bytes, most significant bit first: 5 is 00000101.
            Assert.Equal(new byte[] { 0, 0, 0, 0, 0, 1, 0, 1 }, new byte[] { 5 }.BitArrayToByteArray().ToArray());
            Assert.Equal(1.0f, ValueConverter.IntRepresentationToFloat(ValueConverter.FloatToIntRepresentation(1.0f)));
            var c = new double[] { 1, 2, 3, 4 }.ToComplexArray();
            Assert.Equal(new double[] { 1, 2, 3, 4 }, c.ToDoubleArray());
            // On an odd-length input the second values of each pair, 2 and 4, become the imaginary
            // parts, and the trailing 5 is left out.
            Assert.Equal(new double[] { 2, 4 }, new double[] { 1, 2, 3, 4, 5 }.ToComplexArray2().Img);

            // The direction code gives the sign and axis: -2 is minus Y. A zero direction gives
            // only the number, node 0 gives only the direction, and code 4 gives an empty string.
            Assert.Equal("-12Y", DofUtility.DofInformationToString(12, -2));
            Assert.Equal("12", DofUtility.DofInformationToString(12, 0));
            Assert.Equal("+Z", DofUtility.DofInformationToString(0, 3));
            Assert.Equal(string.Empty, DofUtility.DofInformationToString(5, 4));
            // Parsing ignores case and trailing NUL characters: "-y" gives -2 and "+X" gives 1.
            Assert.Equal(-2, DofUtility.DofDirectionToInt("-y\0\0"));
            Assert.Equal(1, DofUtility.DofDirectionToInt("+X"));
        }

        [Fact]
        public void PathChecksJudgeNamesAndWritableFolders()
        {
            // With true, the whole path is checked, so separators and the drive colon pass. With
            // false, the text is checked as a bare file name, so they fail.
            Assert.True(ValidationUtility.ValidateInvalidFileNameChar(@"C:\data\a.csv", true));
            Assert.False(ValidationUtility.ValidateInvalidFileNameChar(@"C:\da*ta\a.csv", true));
            Assert.False(ValidationUtility.ValidateInvalidFileNameChar(@"C:\a.csv", false));
            Assert.True(ValidationUtility.ValidateInvalidFileNameChar("a.csv", false));
            Assert.False(ValidationUtility.ValidateInvalidPathChar(@"C:\a|b"));
            Assert.True(ValidationUtility.ValidateInvalidPathChar(@"C:\a\b"));

            var existing = Path.Combine(_dir, "Jalnovo.jalnovo");
            File.WriteAllText(existing, "keep");
            // The existing name gets "(1)" before the extension.
            Assert.Equal(Path.Combine(_dir, "Jalnovo(1).jalnovo"), PathUtility.MakeUniqueFilePath(existing));
            Assert.True(ValidationUtility.ValidateFolderPathIsWritable(_dir));
            // The writability probe must leave no file behind in the folder.
            Assert.Equal(new[] { existing }, Directory.GetFiles(_dir));
            // A folder that does not exist yet still counts as writable.
            Assert.True(ValidationUtility.ValidateFolderPathIsWritable(Path.Combine(_dir, "new")));
            Assert.True(ValidationUtility.ValidateFilePathIsWritable(existing));
            File.SetAttributes(existing, FileAttributes.ReadOnly);
            Assert.False(ValidationUtility.ValidateFilePathIsWritable(existing));
            // The read-only attribute is cleared again so that Dispose can delete the directory.
            File.SetAttributes(existing, FileAttributes.Normal);
            // A file: URI is accepted, and a UNC share path is rejected.
            Assert.True(ValidationUtility.ValidateFilePathIsNotUriPath("file:///C:/data/a.csv"));
            Assert.False(ValidationUtility.ValidateFilePathIsNotUriPath(@"\\server\share\a.csv"));
            // A bare relative name with no drive fails this check.
            Assert.False(ValidationUtility.ValidateFilePathIsNotNetworkDrive("a.csv"));
        }

        /// <summary>
        /// The resource lookup reads this static property by its name.
        /// </summary>
        private static class Texts
        {
            public static string Delta => "Delta text";
        }

        /// <summary>
        /// Each member tests a different source for its display text.
        /// </summary>
        private enum Kind
        {
            [EnumDisplayName("Alpha")] A,
            [Description("Bravo")] B,
            C,
            [EnumDisplayName(Resource = nameof(Texts.Delta), ResourceType = typeof(Texts))] D,
        }

        [Fact]
        public void EnumDisplayNameFallsBackToDescriptionThenMemberName()
        {
            // The expected order is: the attribute's own text, then Description, then the bare
            // member name, then the resource property named in the attribute.
            Assert.Equal(new[] { "Alpha", "Bravo", "C", "Delta text" },
                new[] { Kind.A, Kind.B, Kind.C, Kind.D }.Select(k => EnumDisplayNameAttribute.GetDisplayName(k)));
        }

        private class Settings
        {
            /// <summary>
            /// The test covers an array, a string, a property marked for skipping and a get-only
            /// property.
            /// </summary>
            public int[] Data { get; set; }
            public string Name { get; set; }
            [NotReflection] public int Skipped { get; set; }
            public int Fixed => 1;
        }

        [Fact]
        public void AttributeCopyClonesAndSkipsMarkedProperties()
        {
            var source = new Settings { Data = new[] { 1, 2 }, Name = "n", Skipped = 5 };
            var dest = new Settings();
            // The second type argument names the attribute whose properties are skipped.
            TypeUtility.AttributeCopy<Settings, NotReflectionAttribute>(source, dest);
            Assert.Equal(source.Data, dest.Data);
            // The array is copied into a new instance with equal contents, not shared.
            Assert.NotSame(source.Data, dest.Data);
            Assert.Equal("n", dest.Name);
            // The marked property keeps its default of 0 rather than the source's 5.
            Assert.Equal(0, dest.Skipped);
        }
    }
}
