/*
 * Each test makes a fresh MainModel, gives it to CommandManager, and connects the unit's
 * SignalRClient and a plain HubConnection for the remote app to the shared relay. The test then
 * sets model state, calls a hub method from the remote app and awaits the reply the unit sends
 * back through the relay. Expect and ExpectError register the reply handler and return a task
 * bounded to 10 s, so they must be called before the request is sent. Some tests call the unit's
 * push methods directly and check what the remote app receives.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using DS5000LibraryForRemoteApp;
using DS5000LibraryForRemoteApp.Data;
using DS5000LibraryForRemoteApp.Enum;
using DS5000Main;
using Microsoft.AspNetCore.SignalR.Client;
using Xunit;
using static RenveLin.CommonDefine50;

namespace DS5000.Tests
{
    // The remote app (a plain SignalR client) talks to the unit's SignalRClient through the relay
    // server (019), started in-process at the address the unit connects to (localhost, 46999).
    // CommandManager is one instance per process: tests that give it a model share this collection.
    [Collection("CommandManager")]
    public class SignalRClientTests : IAsyncLifetime
    {
        /// <summary>
        /// Static, so the relay is started once when the class is first used, not once per test.
        /// </summary>
        private static readonly string HubUrl = StartRelay();

        private readonly MainModel _model = new MainModel();
        private SignalRClient _unit;
        private HubConnection _remoteApp;

        private static string StartRelay()
        {
            // The URL is the address the unit's SignalRClient connects to, so the unit and the
            // remote app meet on the same hub.
            string url = IPHelper.GetUrlHostWebSignalR();
            new Thread(() =>
            {
                // Another test run's relay may hold the port: the units then meet there.
                try { RelayServerSignalR.Program.Main(new[] { "--urls", url }); } catch (IOException) { }
            }) { IsBackground = true }.Start();
            return url + IPHelper.SignalRHubPath;
        }

        public async Task InitializeAsync()
        {
            _remoteApp = new HubConnectionBuilder().WithUrl(HubUrl).Build();
            // The model is registered before SignalRClient is built, so commands coming from the
            // relay act on this test's model.
            CommandManager.GetInstance().SetMainModel(_model);
            _unit = new SignalRClient(_model);
            // The unit is given 30 s because the relay may still be starting; the remote app
            // connects only after the unit has.
            await _unit.StartAsync().WaitAsync(TimeSpan.FromSeconds(30));
            await _remoteApp.StartAsync();
        }

        public async Task DisposeAsync()
        {
            await _remoteApp.DisposeAsync();
            await _unit.StopAsync();
        }

        /// <summary>
        /// A reply that does not arrive within 10 s makes the awaited task throw TimeoutException.
        /// </summary>
        private Task<T> Expect<T>(string reply)
        {
            var received = new TaskCompletionSource<T>();
            _remoteApp.On<T>(reply, value => received.TrySetResult(value));
            return received.Task.WaitAsync(TimeSpan.FromSeconds(10));
        }

        private Task<(int, string, string)> ExpectError()
        {
            var received = new TaskCompletionSource<(int, string, string)>();
            // An error reply carries a code, a title and detail text, collected into one tuple.
            _remoteApp.On<int, string, string>("ReceiveErrorCode", (code, title, info) => received.TrySetResult((code, title, info)));
            return received.Task.WaitAsync(TimeSpan.FromSeconds(10));
        }

        [Fact]
        public async Task StatusRequestGetsTheUnitsRecordingState()
        {
            // The Record state is reported as the number of RecordStatusEnum.Recording, sent as a
            // string.
            _model.RecordingState = RecordingState.Record;
            var status = Expect<string>("ReceiveRecordStatus");

            await _remoteApp.InvokeAsync("GetRecordStatus");

            Assert.Equal(((int)RecordStatusEnum.Recording).ToString(), await status);
        }

        [Fact]
        public async Task RecordingFileListRequestGetsTheFilesOfTheTargetStoragesRecordingFolder()
        {
            // USB1 is drive F:, so the folder is F:\DS5000Recording (a relative name here).
            const string folder = @"F:\DS5000Recording";
            Directory.CreateDirectory(folder);
            try
            {
                // The sizes show the grouping: the two REC_0001 pieces add up to 10 + 20 = 30, and
                // REC_0002 stays at 5.
                File.WriteAllBytes(Path.Combine(folder, "REC_0001_01.orf"), new byte[10]);
                File.WriteAllBytes(Path.Combine(folder, "REC_0001_02.orf"), new byte[20]);
                File.WriteAllBytes(Path.Combine(folder, "REC_0002_01.orf"), new byte[5]);
                // The .txt file has the wrong extension and must not appear in the list.
                File.WriteAllBytes(Path.Combine(folder, "REC_0003_01.txt"), new byte[5]);
                _model.RecordingTargetStorage = DS5000Main.CommonDefine.StorageType.USB1;
                var list = Expect<List<RecordingData>>("ReceiveGetRecordingDataList");

                await _remoteApp.InvokeAsync("GetRecordingDataList");

                // The pieces of one chained recording count as one file.
                Assert.Equal(new[] { ("REC_0001", 30L), ("REC_0002", 5L) },
                             (await list).Select(x => (x.Name, x.FileSizeByte)).OrderBy(x => x.Name));
            }
            finally
            {
                // The folder is removed in finally so a failed assert does not leave files behind.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public async Task StartRequestWithoutTheTargetStorageGetsTheAdaptersError()
        {
            // SD is the target but no SD is present, so the start is refused with StorageNotExit
            // and the state stays Stop.
            _model.RecordingTargetStorage = DS5000Main.CommonDefine.StorageType.SD;
            _model.IsExistSD = false;
            var error = ExpectError();

            await _remoteApp.InvokeAsync("StartRecording");

            Assert.Equal(((int)ReturnCode.StorageNotExit, "DS5000 Series", ErrorDefine.STORAGE_NOT_EXIT), await error);
            Assert.Equal(RecordingState.Stop, _model.RecordingState);
        }

        [Fact]
        public async Task StartRequestStartsMonitoringAndASecondStartGetsStateChanged()
        {
            _model.RecordingTargetStorage = DS5000Main.CommonDefine.StorageType.SD;
            _model.IsExistSD = true;
            // With SD present the first start answers ReceiveStartOK and moves to Monitoring; a
            // second start in that state answers StateChanged.
            var started = new TaskCompletionSource();
            _remoteApp.On("ReceiveStartOK", () => started.TrySetResult());

            await _remoteApp.InvokeAsync("StartRecording");
            await started.Task.WaitAsync(TimeSpan.FromSeconds(10));
            Assert.Equal(RecordingState.Monitoring, _model.RecordingState);

            var error = ExpectError();
            await _remoteApp.InvokeAsync("StartRecording");
            Assert.Equal(((int)ReturnCode.StateChanged, "DS5000 Series", ErrorDefine.STATE_CHANGED), await error);
        }

        [Fact]
        public async Task RequestsTheAdapterTakesInAnotherFormAreAnswered()
        {
            // Two inputs and two external channels are mounted and only external channel 1 has a
            // value, so the rev speeds come back as "0" and "12.5", and the inputs as CH1 and CH2
            // with ids 0 and 1.
            _model.MountedInputChannelCount = 2;
            _model.MountedExternalChannelCount = 2;
            _model.SetInstExtChValue(1, 12.5f);
            var revSpeeds = Expect<string[]>("ReceiveGetExtChRevSpeedValues");
            var frequency = Expect<string>("ReceiveRecordFrequencyRange");
            var fileFrequency = Expect<string>("ReceiveGetFileFrequencyRange");
            var channels = new TaskCompletionSource<(string[], int[])>();
            _remoteApp.On<string[], int[]>("ReceiveGetInputChannel", (names, ids) => channels.TrySetResult((names, ids)));

            await _remoteApp.InvokeAsync("GetExtChRevSpeedValues");
            await _remoteApp.InvokeAsync("GetInputChannel");
            await _remoteApp.InvokeAsync("GetRecordFrequencyRange");
            await _remoteApp.InvokeAsync("GetFileFrequencyRange", 0, string.Empty);

            Assert.Equal(new[] { "0", "12.5" }, await revSpeeds);
            var (names, ids) = await channels.Task.WaitAsync(TimeSpan.FromSeconds(10));
            Assert.Equal(new[] { "CH1", "CH2" }, names);
            Assert.Equal(new[] { 0, 1 }, ids);
            // Without arguments the recording frequency is the current condition's.
            Assert.Equal(await fileFrequency, await frequency);
            // NotEmpty makes sure the equality above is not two empty strings.
            Assert.NotEmpty(await frequency);
        }

        [Fact]
        public async Task TheUnitsPushesReachTheRemoteApp()
        {
            var status = Expect<string>("ReceiveUpdateStatusRecord");
            var update = Expect<string>("ReceiveMsgUpdateSetting");
            var dialog = new TaskCompletionSource<(string, string)>();
            _remoteApp.On<string, string>("ReceiveMsgShowDialog", (title, msg) => dialog.TrySetResult((title, msg)));

            // Progress is pushed out as the Recording code, UpdateMonitorTab sends
            // ErrorDefine.UPDATE_SETTING, and the message arrives as a dialog titled "DS5000
            // Series".
            _unit.UpdateStatusRecordFromDS5000(RecordStatusEnum.Progress);
            _unit.UpdateMonitorTab();
            _unit.ReceiveMsgFromDS5000("An error occurred while writing data to a file.");

            Assert.Equal(((int)RecordStatusEnum.Recording).ToString(), await status);
            Assert.Equal(ErrorDefine.UPDATE_SETTING, await update);
            Assert.Equal(("DS5000 Series", "An error occurred while writing data to a file."),
                         await dialog.Task.WaitAsync(TimeSpan.FromSeconds(10)));
        }
    }
}
