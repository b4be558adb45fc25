/*
 * Implements ISoltatoAccess for one unit by turning each call into a BrarolixApi command. Set
 * builds an int buffer of the command plus its values, and ToResult maps the unit's code to
 * Success or FrontendUnknownError. Open remembers the unit's address. GetFrameInformation reports
 * that address, and GetUpdateResult uses it to reconnect after the unit restarts.
 */
using System.Collections.Generic;
using System.Net;
using Brarolix;
using RenveLin;
using USBTools;
using static DS5000Update.DS5000UpdateConstants;
using static RenveLin.CommonDefine50;

namespace DS5000Update
{
    /// <summary>
    /// ISoltatoAccess over 013's BrarolixApi: one unit on TCP port 4242 (Brarolix_ConnectPort.txt may
    /// name another), which registers this program as its updater.
    /// </summary>
    internal class BrarolixAccess : ISoltatoAccess
    {
        /// <summary>
        /// The unit's ConnectAppType.Update.
        /// </summary>
        private const int ConnectAppTypeUpdate = 1;
        /// <summary>
        /// Name under which the connection registers; it is sent with ConnectAppTypeUpdate on each
        /// Open.
        /// </summary>
        private const string ConnectAppName = "DS5000Update";

        private readonly BrarolixApi _brarolixApi = new BrarolixApi();
        private string _ipAddress;

        public void SearchDS5000(IPAddress ownIPAddress, out List<ServerInformation> serverInfoList)
        {
            _brarolixApi.SearchDS5000(ownIPAddress, out serverInfoList);
        }

        public MeasurementControlResult Open(string deviceName)
        {
            // Stored before connecting, so the address is kept even when the connect fails and can
            // be used again later.
            _ipAddress = deviceName;
            // DEFAULT_PORT_NUM comes from the statically imported constants; a failed connect is
            // reported as NotActive.
            return _brarolixApi.ConnectDS5000(deviceName, DEFAULT_PORT_NUM, ConnectAppTypeUpdate, ConnectAppName)
                ? MeasurementControlResult.Success
                : MeasurementControlResult.NotActive;
        }

        public void Close()
        {
            _brarolixApi.DisconnectDS5000();
        }

        public void Dispose()
        {
            _brarolixApi.Dispose();
        }

        public MeasurementControlResult InitializeFrontend(int option)
        {
            return Set(BrarolixCommand.BRAROLIX_ConnectHardware, option);
        }

        public MeasurementControlResult FinalizeFrontend(int option)
        {
            return Set(BrarolixCommand.BRAROLIX_DisconnectHardware, option);
        }

        public MeasurementControlResult GetFrameInformation(out HardwareInfo frameInformation)
        {
            frameInformation = new HardwareInfo();
            frameInformation.DetailInfo.IPAddress = _ipAddress;
            // One-element buffer reused by the three count reads; each value is copied out before
            // the next read overwrites it.
            var count = new int[1];
            var results = new List<int>();

            results.Add(_brarolixApi.BrarolixReadInt32(new[] { (int)BrarolixCommand.BRAROLIX_GetMountedInputChannelCount }, count));
            frameInformation.InputChannelCount = count[0];
            results.Add(_brarolixApi.BrarolixReadInt32(new[] { (int)BrarolixCommand.BRAROLIX_GetMountedExternalChannelCount }, count));
            frameInformation.ExternalChannelCount = count[0];
            results.Add(_brarolixApi.BrarolixReadInt32(new[] { (int)BrarolixCommand.BRAROLIX_GetMountedSignalOutputChannelCount }, count));
            frameInformation.OutputChannelCount = count[0];

            string version = string.Empty;
            results.Add(_brarolixApi.BrarolixReadString(new[] { (int)BrarolixCommand.BRAROLIX_GetDS5000AppVersion }, ref version));
            frameInformation.ApplicationVersion = version;
            // Reset so that a failed DSP version read cannot leave the application version in
            // place.
            version = string.Empty;
            results.Add(_brarolixApi.BrarolixReadString(new[] { (int)BrarolixCommand.BRAROLIX_GetDspVersion }, ref version));
            frameInformation.DspVersion = version;

            // All five reads run even after one fails; the first code that is not Jalnovo50Success
            // goes to ToResult.
            return ToResult(results.Find(x => x != Jalnovo50Success));
        }

        public MeasurementControlResult DspUpdate()
        {
            return Set(BrarolixCommand.BRAROLIX_DspUpdate);
        }

        public MeasurementControlResult ApplicationUpdate()
        {
            return Set(BrarolixCommand.BRAROLIX_ApplicationUpdate);
        }

        public MeasurementControlResult AllUpdate(UpdateInformation updateInfo)
        {
            // Sends the single all-update command with no values.
            return Set(BrarolixCommand.BRAROLIX_AllUpdate);
        }

        /// <summary>
        /// The unit answers Success once, after it has restarted from an update that succeeded; the
        /// parts asked for are then marked done in updateInfo. A unit that restarted is opened again.
        /// </summary>
        public MeasurementControlResult GetUpdateResult(UpdateInformation updateInfo)
        {
            // Open runs only when the connection is gone, for example after the unit restarted,
            // and it reuses the stored address.
            if (!_brarolixApi.IsConnectedDS5000() && Open(_ipAddress) != MeasurementControlResult.Success)
            {
                return MeasurementControlResult.NotActive;
            }

            MeasurementControlResult resultCode = Set(BrarolixCommand.BRAROLIX_GetUpdateResult);
            if (resultCode == MeasurementControlResult.Success)
            {
                // A part counts as succeeded exactly when it was enabled: with DSP enabled and
                // application not, IsDspSuccessed becomes true and IsApplicationSuccessd false.
                updateInfo.IsApplicationSuccessd = updateInfo.IsApplicationEnabledUpdate;
                updateInfo.IsDspSuccessed = updateInfo.IsDspEnabledUpdate;
            }
            return resultCode;
        }

        private MeasurementControlResult Set(BrarolixCommand command, params int[] values)
        {
            // Command first, then values: Set(BRAROLIX_ConnectHardware, 3) sends [ConnectHardware,
            // 3], and a command without values sends a one-element buffer.
            var cmdBuf = new int[values.Length + 1];
            cmdBuf[0] = (int)command;
            values.CopyTo(cmdBuf, 1);
            return ToResult(_brarolixApi.BrarolixSet(cmdBuf));
        }

        /// <summary>
        /// The unit's codes (CommonDefine50.ResultCodes50) other than success all mean the command
        /// failed there or did not reach it.
        /// </summary>
        private static MeasurementControlResult ToResult(int code)
        {
            return code == Jalnovo50Success ? MeasurementControlResult.Success : MeasurementControlResult.FrontendUnknownError;
        }
    }
}
