/*
 * Runs the PC-side link code end to end against a unit server process, over IPv6 loopback and
 * between two network namespaces. One test writes and reads long and byte data through the API
 * object and then fetches throughput samples. Another starts a bare listener whose reply is not a
 * command and expects the connect to fail. The third searches for the unit, connects, names it,
 * sets an input range, checks that range from a second connection, records samples into a ring
 * buffer and checks their values. The private Search helper retries hardware searches for that
 * third test.
 */
using System;
using System.Collections;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Brarolix;
using Xunit;
using Zensatro.DS5000Control;
using Zensatro.Shared.BelmeRel;

namespace DS5000.Tests
{
    // The PC side (013, 002 behind the licence check) against the unit's own server (006's model,
    // TCPServerAsync and CheckIPAddressServer in tests/UnitHost, with the DS5000Access.dll stand-in).
    [Collection(nameof(UnitProcess))]     // one unit host and one pair of namespaces at a time
    public class UnitLinkTests
    {
        private const MeasurementControlResult Success = MeasurementControlResult.Success;

        static UnitLinkTests()
        {
            // A static constructor runs once, before the first test of this class starts, so this
            // copy happens ahead of every test here.
            NativeStubs.CopyBeside(typeof(HardwareController), "Zensatro.Library.DigitalFilter.dll");
        }

        [Fact]
        public void UnitTakesLongWritesByteListsAndDS3000ReadsOverLoopback()
        {
            // Usings dispose in reverse order, so the API connection closes before the unit host
            // process ends.
            using (new UnitProcess(null))
            using (var api = new BrarolixApi())
            {
                Assert.True(api.ConnectDS5000("::1", 4242, 0, "test"));
                // a time-data write bigger than one read of the unit's socket
                int[] data = Enumerable.Range(1, 200000).ToArray();
                Assert.Equal(0, api.SoltaToWriteLong(new ushort[] { 19, 1, 5 }, data));
                int[] back = new int[3];
                Assert.Equal(0, api.SoltaToReadLong(new ushort[] { 19, 1, 5 }, back));
                // Reading three values from the same address returns the start of what was
                // written: 1, 2 and 3.
                Assert.Equal(new[] { 1, 2, 3 }, back);

                Assert.Equal(0, api.SoltaToOutpByte(0x300, new byte[] { 0x34, 0x12 }, 2));
                short[] port = new short[1];
                Assert.Equal(0, api.SoltaToInpShort(0x300, port, 1));
                // The bytes 0x34 then 0x12 come back as the short 0x1234, so the first byte
                // written is the low byte.
                Assert.Equal(0x1234, port[0]);

                Assert.Equal(0, api.BrarolixSet(new[] { 102 }));
                Assert.Equal(0, api.BrarolixGetThroughputDataDS3000(out int[] samples, out float[] scale, out uint[] position, 4096, 8));
                Assert.Equal(256 * 8, samples.Length);
                Assert.Equal(0, api.BrarolixReadInt32(new[] { 202 }, back));      // the unit still answers
                Assert.Equal(8, back[0]);
            }
        }

        [Fact]
        public void ReplyThatIsNoCommandDoesNotConnect()
        {
            Environment.SetEnvironmentVariable("ComSpec", "/bin/true");
            var listener = new TcpListener(IPAddress.IPv6Loopback, 0);
            listener.Start();
            Task.Run(() =>
            {
                // Only one connection is accepted. The finally block below stops the listener
                // whether or not this task got that far.
                using (Socket peer = listener.AcceptSocket())
                {
                    // The first Receive takes the client's opening send. The reply is an 8-byte
                    // length of 4 followed by 4 payload bytes, so it is well formed in length but
                    // is not a command.
                    peer.Receive(new byte[65536]);
                    peer.Send(BitConverter.GetBytes(4L).Concat(new byte[] { 1, 2, 3, 4 }).ToArray());
                    // Blocking on a second Receive keeps the socket open, so the client has to
                    // reject the reply itself rather than seeing the connection drop.
                    peer.Receive(new byte[65536]);
                }
            });
            try
            {
                using (var api = new BrarolixApi())
                    Assert.False(api.ConnectDS5000("::1", ((IPEndPoint)listener.LocalEndpoint).Port, 0, "test"));
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void PcFindsConnectsSetsAndMeasuresTheUnitBetweenNamespaces()
        {
            using (var net = new LinkNamespaces())
            using (new UnitProcess(net.Unit))
            {
                net.RunInPcNamespace(() =>
                {
                    // A link-local address needs the interface index as its zone. Here fe80::1 is
                    // the PC side, and fe80::2, used further down, is the unit.
                    string own = "fe80::1%" + net.PcInterfaceIndex;
                    using (var hc = new HardwareController())
                    {
                        // CheckIPAddressClient closes its sending socket before it listens: on a link this
                        // fast the unit's reply sometimes comes in between and is lost, so a search is retried.
                        MeasurementControlResult connected = MeasurementControlResult.DeviceNotFound;
                        // Combined with Search's own five tries, this allows up to 25 searches and
                        // five connect attempts.
                        for (int i = 0; i < 5 && connected != Success; i++)
                        {
                            Assert.Equal(Success, Search(hc, own));
                            // Until SetDSName is called below, a found unit reports an empty name.
                            Assert.Equal(string.Empty, hc.HardwareAccess.FrameInformations[0].DSName);
                            connected = hc.Connect(HardwareAccessKind.DS, own, 10, 1);
                        }
                        Assert.Equal(Success, connected);
                        DS50FrameInformation frame = hc.HardwareAccess.FrameInformations[0];
                        Assert.Equal(8, frame.InputChannelCount);
                        Assert.Equal(2, frame.ExternalChannelCount);
                        Assert.Equal(Success, hc.HardwareAccess.SetDSName(0, "Station A"));

                        var input = new HardwareInputSetting(8);
                        input.Channels[2].AnalogRange = 3;
                        Assert.Equal(Success, hc.SetInputCondition(input, false, false));
                        using (var reader = new BrarolixApi())
                        {
                            // Nine shorts are read. Channel 2's range of 3 appears at index 3, one
                            // past the channel number, after a leading 8.
                            short[] ranges = new short[9];
                            Assert.True(reader.ConnectDS5000("fe80::2%" + net.PcInterfaceIndex, 4242, 2, "test"));    // as a development tool beside the application
                            Assert.Equal(0, reader.SoltaToReadShort(new ushort[] { 2, 0, 20 }, ranges));
                            Assert.Equal(new short[] { 8, 0, 0, 3, 0, 0, 0, 0, 0 }, ranges);
                        }

                        var condition = new InputCondition { ChannelCount = 8, ChannelEnabled = new BitArray(8, true), TrigDataCount = 1, OverDataCount = 1 };
                        var ring = new MeasurementRingBuffer(condition, 65536);
                        using (var acquirer = new DataAcquirer())
                        {
                            acquirer.Initialize(hc, new[] { ring }, new[] { new ExternalChannelInformation[0] });
                            var fix = new Condition();
                            fix.CreateCh(8);
                            acquirer.SetFixCondition(fix);
                            Assert.Equal(Success, hc.StartThroughput());
                            acquirer.Start(51200);
                            // Polls every 100 ms for up to about 10 s, until the ring holds at
                            // least 256 samples.
                            for (int i = 0; i < 100 && ring.EndAddress < 256; i++)
                                Thread.Sleep(100);
                            acquirer.Stop();
                            Assert.Equal(Success, hc.StopThroughput());
                        }
                        // Samples come back channel by channel, 256 per channel, so sample k of
                        // channel n is at n*256+k.
                        int[] samples = new int[8 * 256];
                        float[] rev = null, opt = null; int[] trig = null; ulong[] over = null; uint[] sigout = null;
                        bool overrun = false;
                        Assert.Equal(256, ring.Read(ref samples, ref rev, ref trig, ref opt, ref over, ref sigout, 0, 256, ref overrun));
                        // A quarter of the way through channel 1's single cycle the value is 1<<22
                        // = 4194304. At the same index, channel 2 is halfway through the first of
                        // its two cycles and reads 0.
                        Assert.Equal(1 << 22, samples[64]);             // channel 1: one cycle per 256 samples
                        Assert.Equal(0, samples[256 + 64]);             // channel 2: two cycles

                        Assert.Equal(Success, hc.Disconnect());
                        // Searching again after the disconnect shows that the unit kept the name
                        // set earlier.
                        Assert.Equal(Success, Search(hc, own));
                        Assert.Equal("Station A", hc.HardwareAccess.FrameInformations[0].DSName);
                    }
                });
            }
        }

        /// <summary>
        /// Tries the search up to five times and returns the first Success, or else the fifth
        /// failure. The loop always runs at least once, so the initial DeviceNotFound is never
        /// returned unchanged.
        /// </summary>
        private static MeasurementControlResult Search(HardwareController hc, string own)
        {
            MeasurementControlResult result = MeasurementControlResult.DeviceNotFound;
            for (int i = 0; i < 5 && result != Success; i++)
                result = hc.SearchHardware(own, 10, 1);
            return result;
        }
    }
}
