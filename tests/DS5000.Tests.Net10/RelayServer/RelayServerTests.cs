/*
 * Starts the relay server once per test run, in-process on a free loopback port. It then checks
 * that calls from one SignalR client acting as the remote app reach a second client acting as the
 * unit, and that the unit's reply comes back. Handlers are registered before any call is made, and
 * each wait is bounded to 10 s.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using DS5000LibraryForRemoteApp;
using DS5000LibraryForRemoteApp.Data;
using Microsoft.AspNetCore.SignalR.Client;
using Xunit;

namespace DS5000.Tests
{
    public class RelayServerTests
    {
        // The relay server (019) started once, on a free loopback port, through its own Program.Main.
        private static readonly string HubUrl = StartServer();

        private static string StartServer()
        {
            // Port 0 lets the OS pick a free port; the listener is stopped straight away so the
            // server can bind the same port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var url = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/";
            listener.Stop();
            // Main blocks while the server runs, so it gets its own background thread, which does
            // not keep the test process alive.
            new Thread(() => RelayServerSignalR.Program.Main(new[] { "--urls", url })) { IsBackground = true }.Start();
            // The hub path is appended because clients connect to the hub, not to the site root.
            return url + IPHelper.SignalRHubPath;
        }

        /// <summary>
        /// Retries StartAsync every 100 ms while the server is still starting; after 200 tries
        /// (about 20 s) the filter no longer matches and the HttpRequestException is thrown.
        /// </summary>
        private static async Task<HubConnection> Connect()
        {
            var connection = new HubConnectionBuilder().WithUrl(HubUrl).Build();
            for (int i = 0; ; i++)
            {
                try { await connection.StartAsync(); return connection; }
                catch (HttpRequestException) when (i < 200) { await Task.Delay(100); }
            }
        }

        [Fact]
        public async Task RemoteAppRequestsReachTheUnitAndTheUnitsReplyReachesTheRemoteApp()
        {
            await using var remoteApp = await Connect();
            await using var unit = await Connect();
            var statusRequest = new TaskCompletionSource<bool>();
            var voltRangeRequest = new TaskCompletionSource<bool>();
            var reply = new TaskCompletionSource<List<RecordingData>>();
            // TrySetResult ignores any later calls, so a repeated message cannot throw inside the
            // handler.
            unit.On("SendGetRecordStatus", () => statusRequest.TrySetResult(true));
            unit.On("SendGetVoltRange", () => voltRangeRequest.TrySetResult(true));
            remoteApp.On<List<RecordingData>>("ReceiveGetRecordingDataList", datas => reply.TrySetResult(datas));

            // The remote app's GetRecordStatus and GetVolgateRange arrive at the unit as
            // SendGetRecordStatus and SendGetVoltRange.
            await remoteApp.InvokeAsync("GetRecordStatus");
            await remoteApp.InvokeAsync("GetVolgateRange");
            await statusRequest.Task.WaitAsync(TimeSpan.FromSeconds(10));
            await voltRangeRequest.Task.WaitAsync(TimeSpan.FromSeconds(10));

            // FileSizeByte of 5,000,000,000 is above the int range, so it checks that a 64-bit
            // size survives the round trip; 3723 s is 1:02:03, matching Length.
            var sent = new RecordingData { Name = "REC0001", Length = "01:02:03", Date = "2024/01/02 03:04:05",
                                           Comment = "c", FileSizeByte = 5_000_000_000, RecordingSecond = 3723 };
            await unit.InvokeAsync("ReceiveGetRecordingDataList", new List<RecordingData> { sent });
            var got = Assert.Single(await reply.Task.WaitAsync(TimeSpan.FromSeconds(10)));
            // The fields are compared as tuples because only the field values are expected to
            // match.
            Assert.Equal((sent.Name, sent.Length, sent.Date, sent.Comment, sent.FileSizeByte, sent.RecordingSecond),
                         (got.Name, got.Length, got.Date, got.Comment, got.FileSizeByte, got.RecordingSecond));
        }
    }
}
