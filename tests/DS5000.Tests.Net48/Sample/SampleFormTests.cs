/*
 * Tests the sample Windows Forms form end to end, one process per scenario. The test emits
 * SampleDriver.exe once and starts it with a scenario name. The driver shows a new form and calls
 * the private static scenario method of that name by reflection. A scenario asserts on controls
 * found by name and on the sample's resource strings, and any failure becomes exit code 1 with the
 * exception on stderr, which RunSample puts into its assertion message. The export test checks the
 * CSV files the scenario process leaves in the output folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using Xunit;
using Zensatro.DS5000Control;
using SampleForm = DS5000ControlSampleCSharp.DS5000ControlSampleCSharp;

namespace DS5000.Tests
{
    // Each scenario runs the sample form in its own process, "xvfb-run -a mono SampleDriver.exe
    // <scenario>", from this output folder: the form gets an X display, and Application.StartupPath,
    // where EXPORT writes, is this folder. SampleDriver.exe is emitted here and calls SampleDriver.RunScenario.
    public class SampleFormTests
    {
        /// <summary>
        /// The test output folder. The driver is saved here, each run uses it as its working
        /// directory, and the export files are looked for here.
        /// </summary>
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Lazy, so the driver is emitted and saved at most once per test process, on the first
        /// scenario that runs.
        /// </summary>
        static readonly Lazy<string> Driver = new Lazy<string>(EmitDriver);
        /// <summary>
        /// Expected header and item texts come from the sample assembly's own resources rather than
        /// from literals.
        /// </summary>
        static readonly ResourceManager Res = new ResourceManager("DS5000ControlSampleCSharp.Properties.Resources", typeof(SampleForm).Assembly);

        static string EmitDriver()
        {
            // Save access with Bin as the directory writes the executable beside this test
            // assembly, which holds SampleDriver and must be loadable by the driver.
            var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("SampleDriver"), AssemblyBuilderAccess.Save, Bin);
            var type = assembly.DefineDynamicModule("SampleDriver", "SampleDriver.exe").DefineType("SampleDriver", TypeAttributes.Public);
            var main = type.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(void), new[] { typeof(string[]) });
            // STAThread gives the driver's main thread the single-threaded apartment that Windows
            // Forms expects.
            main.SetCustomAttribute(new CustomAttributeBuilder(typeof(STAThreadAttribute).GetConstructor(Type.EmptyTypes), new object[0]));
            var il = main.GetILGenerator();
            // Main's body only passes its args array on to SampleDriver.RunScenario and returns.
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Call, typeof(SampleDriver).GetMethod(nameof(SampleDriver.RunScenario)));
            il.Emit(OpCodes.Ret);
            type.CreateType();
            // The entry point is set after CreateType and before Save. WindowApplication marks the
            // executable as a GUI program.
            assembly.SetEntryPoint(main, PEFileKinds.WindowApplication);
            assembly.Save("SampleDriver.exe");
            return Path.Combine(Bin, "SampleDriver.exe");
        }

        static void RunSample(string scenario)
        {
            // With -a, xvfb-run picks a free display number, so runs started at the same time do
            // not collide.
            var start = new ProcessStartInfo("xvfb-run", "-a mono \"" + Driver.Value + "\" " + scenario)
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = Bin,
            };
            using (var process = Process.Start(start))
            {
                // Stdout is read asynchronously while stderr is read to its end, so neither pipe
                // can fill up and block the driver.
                var output = process.StandardOutput.ReadToEndAsync();
                string error = process.StandardError.ReadToEnd();
                // The two-minute limit catches a scenario that hangs. On a nonzero exit, the
                // message carries stderr, where the driver writes the exception, followed by
                // stdout.
                Assert.True(process.WaitForExit(120000), scenario + " did not end");
                Assert.True(process.ExitCode == 0, error + output.Result);
            }
        }

        /// <summary>
        /// Searches child controls recursively. Single throws when the name matches no control or
        /// several.
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        static string[] Headers(DataGridView grid) => grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToArray();

        /// <summary>
        /// Meant for combo-box columns only; the cast throws for any other column type.
        /// </summary>
        static object[] Items(DataGridView grid, int column) => ((DataGridViewComboBoxColumn)grid.Columns[column]).Items.Cast<object>().ToArray();

        [Fact]
        public void FormOpensWithGridsAndListsFromTheResources() => RunSample(nameof(FormOpens));

        static void FormOpens(SampleForm form)
        {
            var chGrid = Find<DataGridView>(form, "CHSettingGrid");
            // The first column has an empty header, followed by five headers from the resources.
            Assert.Equal(new[] { "", Res.GetString("CHSettingTab_001"), Res.GetString("CHSettingTab_002"), Res.GetString("CHSettingTab_003"), Res.GetString("CHSettingTab_004"), Res.GetString("CHSettingTab_005") }, Headers(chGrid));
            Assert.Equal(new object[] { Res.GetString("CHSettingTab_006"), Res.GetString("CHSettingTab_007"), Res.GetString("CHSettingTab_008") }, Items(chGrid, 2));
            // The drawing code takes the range in dB from each range text minus its last six characters.
            Assert.Equal(new[] { -30f, 0f, 30f }, Items(chGrid, 2).Select(t => float.Parse(((string)t).Remove(((string)t).Length - 6))));

            // The cell handlers dispatch on the header text, so the headers of a grid differ.
            var revGrid = Find<DataGridView>(form, "RevolutionCHSettingGrid");
            // Passes only with eleven different header texts; a repeated header lowers the
            // distinct count.
            Assert.Equal(11, Headers(revGrid).Distinct().Count());
            Assert.Equal(new object[] { Res.GetString("RevSettingTab_005"), Res.GetString("RevSettingTab_006") }, Items(revGrid, 1));
            // Column index 10 is the eleventh column.
            Assert.Equal(new object[] { Res.GetString("RevSettingTab_010"), Res.GetString("RevSettingTab_011") }, Items(revGrid, 10));

            var external = Find<ComboBox>(form, "ExternalEnabledChComboBox");
            Assert.Equal(new object[] { "0", "2", "4", "6", "8", "10" }, external.Items.Cast<object>().ToArray());
            // The external-channel list starts on its largest entry, "10".
            Assert.Equal("10", external.SelectedItem);
            Assert.True(Find<Button>(form, "ConnectButton").Enabled);
            Assert.False(Find<Button>(form, "StartButton").Enabled);
        }

        [Fact]
        public void ConnectWithTheRefusingLicenceLeavesTheFormDisconnected() => RunSample(nameof(ConnectRefused));

        /// <summary>
        /// Expects the form to look after the click as it did before: Connect still enabled, no
        /// channel rows or channels, and "-" as hardware kind.
        /// </summary>
        static void ConnectRefused(SampleForm form)
        {
            var connect = Find<Button>(form, "ConnectButton");
            // PerformClick does nothing on a button that cannot be selected, so this guards
            // against a click that never happens.
            Assert.True(connect.CanSelect);
            connect.PerformClick();

            Assert.True(connect.Enabled);
            Assert.False(Find<Button>(form, "DisConnectButton").Enabled);
            Assert.False(Find<Button>(form, "StartButton").Enabled);
            Assert.Equal(0, Find<DataGridView>(form, "CHSettingGrid").Rows.Count);
            Assert.Empty(Find<ComboBox>(form, "ChComboBox").Items);
            Assert.Equal("-", Find<System.Windows.Forms.Label>(form, "HardwareKind").Text);
        }

        [Fact]
        public void ExportWritesTheBuffersToNumberedCsvFiles()
        {
            // Two EXPORT clicks in a row are expected to give these two names, the second with
            // "_(1)" because the first file already exists.
            string first = Path.Combine(Bin, "C#_SAMPLE.csv");
            string second = Path.Combine(Bin, "C#_SAMPLE_(1).csv");
            // Leftovers from an earlier run are removed first so they cannot shift the numbering.
            File.Delete(first);
            File.Delete(second);
            try
            {
                RunSample(nameof(ExportTwice));

                // Each file should have a header line and one line per sample. The disabled CH2
                // gives an empty field, and every line ends with a comma. The numbers are built by
                // concatenation, so they follow the current culture's default number text.
                string[] expected = { "CH1,CH2,Ext1,", 1.5 + ",," + 100f + ",", -2.25 + ",," + 200f + "," };
                // The files are read as Shift-JIS, the encoding the comparison expects them in.
                Encoding shiftJis = Encoding.GetEncoding("shift-jis");
                Assert.Equal(expected, File.ReadAllLines(first, shiftJis));
                Assert.Equal(expected, File.ReadAllLines(second, shiftJis));
            }
            finally
            {
                // Runs even when the scenario or a comparison fails, so no export file is left in
                // the output folder.
                File.Delete(first);
                File.Delete(second);
            }
        }

        static void ExportTwice(SampleForm form)
        {
            // Buffers as a recording leaves them: CH2 disabled (null), Ext1 a speed channel.
            Find<ComboBox>(form, "ChComboBox").Items.AddRange(new object[] { "CH1", "CH2", "Ext1" });
            // _datBuf gets CH1 with the samples 1.5 and -2.25, and null for CH2. _revBuf holds
            // Ext1's two values, the same count as CH1.
            typeof(SampleForm).GetField("_datBuf", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, new[] { new[] { 1.5, -2.25 }, null });
            typeof(SampleForm).GetField("_revBuf", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, new[] { new[] { 100f, 200f } });
            var export = Find<Button>(form, "ExportButton");
            // Forced on because the button is disabled without a recording. Both clicks must take
            // effect to write both files.
            export.Enabled = true;
            export.PerformClick();
            export.PerformClick();
        }
    }

    /// <summary>
    /// Public, so the call that the emitted Main makes from its own assembly can bind to
    /// RunScenario.
    /// </summary>
    public static class SampleDriver
    {
        // In the driver process: shows a new form, runs the scenario of SampleFormTests on it, then
        // ends the process (closing the form asks for confirmation). An exception gives exit code 1.
        public static void RunScenario(string[] args)
        {
            try
            {
                var form = new SampleForm();
                form.Show();
                Application.DoEvents();
                // args[0] is the scenario name, looked up as a non-public static method of
                // SampleFormTests. An assertion failure inside it arrives wrapped in a
                // TargetInvocationException, which is caught below.
                typeof(SampleFormTests).GetMethod(args[0], BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { form });
                // The controller's acquisition thread would hold the exit for seconds.
                ((DS5000Controller)typeof(SampleForm).GetField("_measurementController", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Dispose();
            }
            catch (Exception e)
            {
                // The exception text, inner exceptions included, goes to stderr, which RunSample
                // reads into its assertion message.
                Console.Error.WriteLine(e);
                Environment.Exit(1);
            }
            // Environment.Exit ends the process at once, so the shown form is never closed through
            // its own close path.
            Environment.Exit(0);
        }
    }
}
