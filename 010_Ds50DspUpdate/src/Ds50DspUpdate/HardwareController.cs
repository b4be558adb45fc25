/*
 * Wraps one LanvarenAccess instance for the DSP update. Device counting and device information go
 * through static calls that need no open device. The other operations act on the device opened
 * with Open. Port reads and writes use the fixed offsets below.
 */
using System;
using Lanvaren;

namespace Ds50DspUpdate
{
    /// <summary>
    /// Hardware operations of the DSP update over one Lanvaren interface instance.
    /// </summary>
    internal class HardwareController : IDisposable
    {
        // Port offsets of the DSP control registers. The real register map is not in these
        // files; stubs/native/Lanvarenx64.c models the same offsets.
        /// <summary>DSPからの応答FIFO</summary>
        private const uint FIFO_PORT = 0x00;
        /// <summary>コマンドフラグ (1: 要求中、DSPが処理後に0へ戻す)</summary>
        private const uint COMMAND_FLAG_PORT = 0x04;
        /// <summary>ブートモード (1: フラッシュライタを起動)</summary>
        private const uint BOOT_MODE_PORT = 0x08;
        /// <summary>DSPリセット (0: リセット保持、1: 解除)</summary>
        private const uint DSP_RESET_PORT = 0x0C;
        /// <summary>リンクリセット</summary>
        private const uint LINK_RESET_PORT = 0x10;

        /// <summary>
        /// Owned by this controller: Open, Close and every port call go through it, and Dispose
        /// disposes it.
        /// </summary>
        private LanvarenAccess lanvarenAccess = new LanvarenAccess();

        /// <summary>
        /// Static call, usable before any device is opened.
        /// </summary>
        public int GetDeviceCount()
        {
            return LanvarenAccess.LanvarenGetDeviceCount();
        }

        /// <summary>
        /// Fills the caller's structure for the device at index and returns the library's result
        /// code.
        /// </summary>
        public ResultCodes GetDeviceInformation(int index, ref LanvarenApi.DeviceInformation deviceInformation)
        {
            return LanvarenAccess.GetDeviceInformation(index, ref deviceInformation);
        }

        public ResultCodes Open(string deviceName)
        {
            return this.lanvarenAccess.Open(deviceName);
        }

        public void Close()
        {
            this.lanvarenAccess.Close();
        }

        public void Dispose()
        {
            this.lanvarenAccess.Dispose();
        }

        public ResultCodes InitializeHardware()
        {
            return this.lanvarenAccess.InitializeFrontend(0);
        }

        public ResultCodes GetBrarolixFrontendInformation(ref LanvarenApi.BRAROLIX_FrontendInformation frontendInformation)
        {
            return this.lanvarenAccess.GetBrarolixFrontendInformation(ref frontendInformation);
        }

        /// <summary>
        /// リンクをリセットします。(リセットポートに1、0を順に書き込みます。)
        /// </summary>
        public void ResetJalnovoLink()
        {
            // Writing 1 then 0 pulses the link reset, leaving the port at 0 afterwards.
            this.lanvarenAccess.OutpByte(LINK_RESET_PORT, (byte)1);
            this.lanvarenAccess.OutpByte(LINK_RESET_PORT, (byte)0);
        }

        public void ByteWriteDspResetPort(byte value)
        {
            // The written value is passed through as is; per the port comment, 0 holds the DSP in
            // reset and 1 releases it.
            this.lanvarenAccess.OutpByte(DSP_RESET_PORT, value);
        }

        public void ByteWriteBootModePort(byte value)
        {
            // Per the port comment, 1 starts the flash writer.
            this.lanvarenAccess.OutpByte(BOOT_MODE_PORT, value);
        }

        public void ByteWriteCommandFlagPort(byte value)
        {
            // Per the port comment, writing 1 raises a request that the DSP clears after
            // processing; WaitByteCommandFlagPort waits for that.
            this.lanvarenAccess.OutpByte(COMMAND_FLAG_PORT, value);
        }

        /// <summary>
        /// DSPがコマンドフラグを0に戻すまで待ちます。
        /// </summary>
        /// <param name="timeOutCount">タイムアウト時間</param>
        /// <returns>時間内に戻らなければ FrontendCommandTimeout を返します。</returns>
        public ResultCodes WaitByteCommandFlagPort(int timeOutCount)
        {
            // Only the flag value 0 counts as done; the last argument is the code returned when
            // the count runs out.
            return this.lanvarenAccess.WaitByte(COMMAND_FLAG_PORT, 0x01, 0x00, timeOutCount, ResultCodes.FrontendCommandTimeout);
        }

        public byte ByteReadFifoPort()
        {
            // Reads one byte of the DSP's reply per call.
            return this.lanvarenAccess.InpByte(FIFO_PORT);
        }

        /// <summary>
        /// The send methods pass the buffer and count straight to LanvarenAccess and return its
        /// result code.
        /// </summary>
        public ResultCodes SendByte(byte[] datBuf, int timeOutCount)
        {
            return this.lanvarenAccess.SendByte(datBuf, timeOutCount);
        }

        public ResultCodes SendShort(short[] datBuf, int timeOutCount)
        {
            return this.lanvarenAccess.SendShort(datBuf, timeOutCount);
        }

        public ResultCodes SendLong(int[] datBuf, int timeOutCount)
        {
            return this.lanvarenAccess.SendLong(datBuf, timeOutCount);
        }
    }
}
