/*
 * Checks NetworkCommand's binary form. GetBinary output fed to PutBinary on a new instance must
 * restore the id, the command name, and one argument, return value and buffer each. PutBinary
 * returns 0 on success and -1 for a short packet.
 */
using RenveLin;
using Xunit;

namespace DS5000.Tests
{
    public class NetworkCommandTests
    {
        [Fact]
        public void PacketSurvivesEncodingAndDecoding()
        {
            var sent = new NetworkCommand { ConnectID = 7, Command = "SoltaToWriteLong" };
            sent.ArgumentItemList.Add(new ArgumentItem { Argument = "12" });
            sent.ReturnItemList.Add(new ReturnItem { ReturnValue = "0" });
            sent.BufferItemList.Add(new BufferItem { Buffer = new byte[] { 1, 2, 3 } });

            sent.GetBinary(out byte[] bytes);
            var received = new NetworkCommand();

            Assert.Equal(0, received.PutBinary(bytes));
            Assert.Equal(7, received.ConnectID);
            Assert.Equal("SoltaToWriteLong", received.Command);
            Assert.Equal("12", received.ArgumentItemList[0].Argument);
            Assert.Equal("0", received.ReturnItemList[0].ReturnValue);
            Assert.Equal(new byte[] { 1, 2, 3 }, received.BufferItemList[0].Buffer);
        }

        [Fact]
        public void TruncatedPacketIsRefused()
        {
            new NetworkCommand { Command = "X" }.GetBinary(out byte[] bytes);
            // Dropping a single byte, the smallest possible truncation, must already make
            // PutBinary refuse the packet.
            System.Array.Resize(ref bytes, bytes.Length - 1);
            Assert.Equal(-1, new NetworkCommand().PutBinary(bytes));
        }
    }
}
