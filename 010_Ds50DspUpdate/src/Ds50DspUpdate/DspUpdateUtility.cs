using Lanvaren;

namespace Ds50DspUpdate
{
    /// <summary>
    /// Types shared by the controller and the windows of the DSP update.
    /// </summary>
    public static class DspUpdateUtility
    {
        /// <summary>
        /// Outcome of a sequence; its number becomes the exit code. AutoUpdateWindow.UpdateDisplay
        /// relies on this order: the two success reasons first, then the failures from
        /// HardwareModelUnknown through NeedForcesUpdate.
        /// </summary>
        public enum CompletedReasons
        {
            /// <summary>完了</summary>
            CompletedSuccessful = 0,
            /// <summary>更新不要</summary>
            NoNeedUpdate,
            /// <summary>ハードウェアの機種が不明</summary>
            HardwareModelUnknown,
            /// <summary>インターフェースが見つからない</summary>
            DeviceNotFound,
            /// <summary>ハードウェアが接続されていない</summary>
            NotConnectedHardware,
            /// <summary>リンクが確立されていない</summary>
            LinkNotEstablished,
            /// <summary>更新失敗</summary>
            UpdateFailed,
            /// <summary>強制更新が必要</summary>
            NeedForcesUpdate,
        }

        /// <summary>
        /// Firmware set to write, chosen from the detected front-end model.
        /// </summary>
        public enum UpdateFiles
        {
            Ds2000,
            Ds3000,
            Ds5000,
        }

        /// <summary>
        /// What is known about the target device. DeviceName stays null until a device was found.
        /// </summary>
        public struct TargetInformation
        {
            public string DeviceName;
            internal LanvarenApi.InterfaceModels InterfaceModel;
            internal LanvarenApi.DeviceStatuses DeviceStatus;
            public string DspVersion;
            internal LanvarenApi.FrontendModels HardwareModel;
            public int InputChannelCount;
            public int SignalOutputChannelCount;
        }

        /// <summary>
        /// Progress of the running sequence, read by the windows on each timer tick.
        /// </summary>
        public struct ProcessState
        {
            public string Situation;
            public long TotalByte;
            public long CurrentByte;
        }
    }
}
