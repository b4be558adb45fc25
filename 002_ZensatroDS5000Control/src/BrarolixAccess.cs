/*
 * Wraps one BrarolixApi object for a unit: Open connects it on the fixed port, the read and write
 * calls go through it, Close disconnects and Dispose releases it. Each call passes its command
 * buffer straight through and casts the returned int to MeasurementControlResult unchanged, so any
 * code the unit returns passes through, including values the enum does not name. The read calls
 * receive into a fresh buffer sized by datLen and then copy it into the caller's ref array. CopyTo
 * may replace that array with a longer one. GetFrameInformation combines five reads and keeps the
 * lowest result code.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Brarolix;
using RenveLin;

namespace Zensatro.DS5000Control
{
    /// <summary>
    /// HardwareAccessDS5000から1台のDS5000(013のBrarolixApi)へのアクセス。
    /// Each call returns the unit's result code as a MeasurementControlResult (0 is Success, the
    /// negative codes are the same numbers on both sides).
    /// </summary>
    internal class BrarolixAccess : IDisposable
    {
        private const int PORT_NUMBER = CommonDefine50.DEFAULT_PORT_NUM;
        /// <summary>接続アプリケーション種別(ユニット側 ConnectAppType.Application)</summary>
        private const int CONNECT_APP_TYPE = 0;
        private const string APP_NAME = "Zensatro.DS5000Control";

        /// <summary>
        /// One API object is created with this instance and used by every call below.
        /// </summary>
        private BrarolixApi _brarolixApi = new BrarolixApi();

        public void Dispose()
        {
            _brarolixApi.Dispose();
        }

        /// <summary>
        /// Searches from the given PC address and returns the found units through the out list,
        /// with no result code.
        /// </summary>
        public void SearchDS5000(IPAddress ownIPAddress, out List<ServerInformation> serverInfoList)
        {
            _brarolixApi.SearchDS5000(ownIPAddress, out serverInfoList);
        }

        public MeasurementControlResult Open(string ipAddress)
        {
            // A false connect maps to DeviceNotFound whatever the cause, so a failed connection
            // reads the same as an absent unit.
            return _brarolixApi.ConnectDS5000(ipAddress, PORT_NUMBER, CONNECT_APP_TYPE, APP_NAME) ?
                MeasurementControlResult.Success : MeasurementControlResult.DeviceNotFound;
        }

        public void Close()
        {
            _brarolixApi.DisconnectDS5000();
        }

        public MeasurementControlResult InitializeFrontend(int option)
        {
            // Sends a two-word buffer: the command number, then the option word; FinalizeFrontend
            // builds the same shape with the disconnect command.
            return BraroLixSet(new int[] { (int)CommonDefine50.BrarolixCommand.BRAROLIX_ConnectHardware, option });
        }

        public MeasurementControlResult FinalizeFrontend(int option)
        {
            return BraroLixSet(new int[] { (int)CommonDefine50.BrarolixCommand.BRAROLIX_DisconnectHardware, option });
        }

        /// <summary>
        /// フレームの構成(チャンネル数、最大周波数レンジ、DSPバージョン)を読む
        /// </summary>
        public MeasurementControlResult GetFrameInformation(out DS50FrameInformation frameInformation)
        {
            MeasurementControlResult ret = MeasurementControlResult.Success;
            frameInformation = new DS50FrameInformation();

            // Every read runs even after an earlier one fails. With Success as 0 and failures
            // negative, results 0, -2, 0, -5, 0 leave ret at -5.
            ret = Lower(ret, BraroLixReadInt32(CommonDefine50.BrarolixCommand.BRAROLIX_GetMountedInputChannelCount, out int inputChannelCount));
            ret = Lower(ret, BraroLixReadInt32(CommonDefine50.BrarolixCommand.BRAROLIX_GetMountedExternalChannelCount, out int externalChannelCount));
            ret = Lower(ret, BraroLixReadInt32(CommonDefine50.BrarolixCommand.BRAROLIX_GetMountedSignalOutputChannelCount, out int outputChannelCount));
            ret = Lower(ret, BraroLixReadInt32(CommonDefine50.BrarolixCommand.BRAROLIX_GetMaxFrequencyRange, out int maxFrequencyRange));
            string dspVersion = string.Empty;
            ret = Lower(ret, (MeasurementControlResult)_brarolixApi.BrarolixReadString(new int[] { (int)CommonDefine50.BrarolixCommand.BRAROLIX_GetDspVersion }, ref dspVersion));

            // The counts are stored even when a read failed, so the caller must check the returned
            // code before trusting them.
            frameInformation.InputChannelCount = inputChannelCount;
            frameInformation.ExternalChannelCount = externalChannelCount;
            frameInformation.OutputChannelCount = outputChannelCount;
            frameInformation.MaxFrequencyRange = maxFrequencyRange;
            // If the ref string comes back null, DspVersion still becomes empty rather than null.
            frameInformation.DspVersion = dspVersion ?? string.Empty;

            return ret;
        }

        public MeasurementControlResult BraroLixSet(int[] cmdBuf)
        {
            return (MeasurementControlResult)_brarolixApi.BrarolixSet(cmdBuf);
        }

        public MeasurementControlResult BraroLixSetString(CommonDefine50.BrarolixCommand command, string newVal)
        {
            return (MeasurementControlResult)_brarolixApi.BrarolixSetString(new int[] { (int)command }, newVal);
        }

        public MeasurementControlResult BraroLixReadInt32(CommonDefine50.BrarolixCommand command, out int value)
        {
            int[] datBuf = new int[1];
            MeasurementControlResult ret = BraroLixReadInt32(command, datBuf);
            // Holds whatever the API left in the one-element buffer, 0 if it wrote nothing, and is
            // set even when ret is a failure.
            value = datBuf[0];
            return ret;
        }

        public MeasurementControlResult BraroLixReadInt32(CommonDefine50.BrarolixCommand command, int[] datBuf)
        {
            // Only the command number goes in the command buffer; the caller's datBuf receives the
            // values directly, without the CopyTo step the Solta reads use.
            return (MeasurementControlResult)_brarolixApi.BrarolixReadInt32(new int[] { (int)command }, datBuf);
        }

        public MeasurementControlResult SoltaToSet(ushort[] cmdBuf)
        {
            return (MeasurementControlResult)_brarolixApi.SoltaToSet(cmdBuf);
        }

        public MeasurementControlResult SoltaToReadShort(ushort[] cmdBuf, ref short[] datBuf, int datLen)
        {
            // datLen, not the caller's array, sets how many values are received; for example,
            // datLen 8 with a 4-long datBuf leaves datBuf replaced by an 8-long copy.
            short[] buf = new short[datLen];
            MeasurementControlResult ret = (MeasurementControlResult)_brarolixApi.SoltaToReadShort(cmdBuf, buf);
            // Copied whatever the result, so on failure datBuf holds whatever the API left in buf.
            CopyTo(buf, ref datBuf);
            return ret;
        }

        public MeasurementControlResult SoltaToReadLong(ushort[] cmdBuf, ref int[] datBuf, int datLen)
        {
            int[] buf = new int[datLen];
            MeasurementControlResult ret = (MeasurementControlResult)_brarolixApi.SoltaToReadLong(cmdBuf, buf);
            CopyTo(buf, ref datBuf);
            return ret;
        }

        public MeasurementControlResult SoltaToReadFloat(ushort[] cmdBuf, ref float[] datBuf, int datLen)
        {
            float[] buf = new float[datLen];
            MeasurementControlResult ret = (MeasurementControlResult)_brarolixApi.SoltaToReadFloat(cmdBuf, buf);
            CopyTo(buf, ref datBuf);
            return ret;
        }

        public MeasurementControlResult SoltaToInpShort(uint portOffset, ref short[] datBuf, int datLen)
        {
            short[] buf = new short[datLen];
            // Here the port offset and datLen go to the API itself instead of a command buffer.
            MeasurementControlResult ret = (MeasurementControlResult)_brarolixApi.SoltaToInpShort(portOffset, buf, datLen);
            CopyTo(buf, ref datBuf);
            return ret;
        }

        public MeasurementControlResult SoltaToWriteLong(ushort[] cmdBuf, int[] datBuf)
        {
            return (MeasurementControlResult)_brarolixApi.SoltaToWriteLong(cmdBuf, datBuf);
        }

        /// <summary>
        /// Reads one throughput block of at most datLen samples: the enabled input channels one
        /// after another (datLen × channels Int32), the external channel data, the A/D-over,
        /// disconnect and signal-output words. dataCount is the number of samples per channel.
        /// The command itself is fixed by BrarolixGetThroughputData, so cmdBuf is not sent.
        /// </summary>
        public MeasurementControlResult SoltaToReadThroughputLong(ushort[] cmdBuf, int inputChannelCount, int datLen,
            ref short dataCount, ref short channelCount, ref int[] datBuf, ref float[] revBuf,
            ref ulong[] overBuf, ref ulong[] discBuf, ref uint[] sigoutBuf)
        {
            int ret = _brarolixApi.BrarolixGetThroughputData(out int[] adData, out float[] extData, out ulong[] overData,
                out ulong[] discData, out uint[] sigoutData, out int readLength, out int readChannel, datLen, inputChannelCount);

            // The counts are stored before the result check, so they are set even when the read
            // fails.
            dataCount = (short)readLength;
            channelCount = (short)readChannel;
            // The five buffers are copied only on 0 (Success); on failure the caller's arrays keep
            // their previous contents, unlike the plain reads above.
            if (ret == 0)
            {
                CopyTo(adData, ref datBuf);
                CopyTo(extData, ref revBuf);
                CopyTo(overData, ref overBuf);
                CopyTo(discData, ref discBuf);
                CopyTo(sigoutData, ref sigoutBuf);
            }
            return (MeasurementControlResult)ret;
        }

        public MeasurementControlResult Lock()
        {
            return (MeasurementControlResult)_brarolixApi.SoltaToLock();
        }

        public MeasurementControlResult Unlock()
        {
            return (MeasurementControlResult)_brarolixApi.SoltaToUnLock();
        }

        public MeasurementControlResult ReceiveLong(ref int[] datBuf, int datLen, int timeOutCount)
        {
            int[] buf = new int[datLen];
            // timeOutCount goes to the API unchanged; the buffer is copied whatever the result, as
            // with the Solta reads.
            int ret = _brarolixApi.SoltaToReceiveLong(buf, timeOutCount);
            CopyTo(buf, ref datBuf);
            return (MeasurementControlResult)ret;
        }

        /// <summary>
        /// Copies the received values into the caller's buffer, growing it when it is too short.
        /// </summary>
        private static void CopyTo<T>(T[] source, ref T[] destination)
        {
            // A null source leaves the caller's array untouched, null included.
            if (source == null)
            {
                return;
            }
            // The array only grows: a 10-long destination receiving 4 values keeps its old values
            // at indices 4 to 9.
            if (destination == null || destination.Length < source.Length)
            {
                // Array.Resize on null makes a new array and on a short one a longer copy, so the
                // caller's reference changes.
                Array.Resize(ref destination, source.Length);
            }
            Array.Copy(source, destination, source.Length);
        }

        private static MeasurementControlResult Lower(MeasurementControlResult current, MeasurementControlResult result)
        {
            // Keeps the smaller code: with Success 0 and failures negative, a failure outlasts
            // later successes, and of two failures the more negative one wins.
            return result < current ? result : current;
        }
    }
}
