using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using DS5000Update;
using Xunit;

namespace DS5000.Tests
{
    // 007's model against the unit's own server (tests/UnitHost over the DS5000Access.dll stand-in),
    // found by the discovery between the two namespaces the test makes.
    [Collection(nameof(UnitProcess))]
    public class UpdateUnitTests
    {
        [Fact]
        public void ModelListsTheFramesTheUnitReports()
        {
            using (var net = new LinkNamespaces())
            using (new UnitProcess(net.Unit))
            {
                net.RunInPcNamespace(() =>
                {
                    MultiFrameMainModel model = ListUnits(net);
                    try
                    {
                        DataGridSettings row = Assert.Single(model.HardwareInfoItems);
                        Assert.StartsWith("fe80::2%", row.IPAddress);
                        Assert.Equal(DS5000Update.Properties.DS5000Update.UI_DSCF20_01_007, row.Status);     // online
                        Assert.Equal(0, model.SelectedIndex);
                        Assert.Equal(new[] { "8", "2", "0" }, new[] { model.InputChannelCount, model.ExternalChannelCount, model.OutputChannelCount });
                        // the unit's application version is its program's (DS5000Main) version
                        string unitVersion = AssemblyName.GetAssemblyName(Path.Combine(UnitProcess.Folder, "DS5000Main.dll")).Version.ToString();
                        Assert.Equal(new[] { row.IPAddress, unitVersion, "1.00.2109" }, model.DetailInfoItems.Select(x => x.Value));
                    }
                    finally
                    {
                        model.Close();
                    }
                });
            }
        }

        [Fact]
        public void UpdateSendsTheCommandsAndShowsTheUnitsResult()
        {
            // the file the unit's updater leaves and the unit answers 109 from
            string resultFile = Path.Combine(UnitProcess.Folder, "UpdateResult.ini");
            File.Delete(resultFile);
            using (var net = new LinkNamespaces())
            using (new UnitProcess(net.Unit))
            {
                net.RunInPcNamespace(() =>
                {
                    MultiFrameMainModel model = ListUnits(net);
                    try
                    {
                        // what UPDATE sends for the selected frame with the DSP chosen, then waits for
                        var items = new[] { new UpdateInformation { IPAddress = model.IPAddress, IsDspEnabledUpdate = true } };
                        model.SendUpdate(items);
                        var window = new UpdateModel(null);

                        File.WriteAllText(resultFile, "False");
                        window.ShowUpdateResult(items, model.WaitUpdateResult(items, TimeSpan.Zero, CancellationToken.None));
                        Assert.Equal("アップデートに失敗しました", window.UpdateStatus);
                        Assert.False(items[0].IsDspSuccessed);

                        File.WriteAllText(resultFile, "True");
                        window.ShowUpdateResult(items, model.WaitUpdateResult(items, TimeSpan.FromSeconds(10), CancellationToken.None));
                        Assert.Equal("アップデートに成功しました", window.UpdateStatus);
                        Assert.True(items[0].IsDspSuccessed);
                        Assert.False(File.Exists(resultFile));      // the unit took it
                    }
                    finally
                    {
                        model.Close();
                    }
                });
            }
        }

        private static MultiFrameMainModel ListUnits(LinkNamespaces net)
        {
            var model = new MultiFrameMainModel(null, "fe80::1%" + net.PcInterfaceIndex, null, null);
            // 013's search sometimes loses the unit's reply on a link this fast (see UnitLinkTests):
            // listed again, as a user would press it again
            for (int i = 0; i < 5 && string.IsNullOrEmpty(model.DspVersion); i++)
                model.UpdateInformation();
            return model;
        }
    }
}
