/*
 * Base for the update back ends. Derived classes fill SoltatoList and DeviceCount, and the helpers
 * here read each frame's information and close every driver. FrameInformations[i] belongs to
 * SoltatoList[i] because both lists are filled in the same order.
 */
using System;
using System.Collections.Generic;
using Brarolix;
using USBTools;
using static DS5000Update.DS5000UpdateConstants;

namespace DS5000Update
{
    /// <summary>
    /// 計測器制御の基底クラス: SoltatoList holds one driver per opened frame and FrameInformations
    /// the information of the frame at the same index.
    /// </summary>
    abstract class HardwareAccessBase : IDisposable
    {
        public bool IsActive { get; protected set; }

        public List<HardwareInfo> FrameInformations { get; } = new List<HardwareInfo>();

        protected List<ISoltatoAccess> SoltatoList { get; } = new List<ISoltatoAccess>();

        protected int DeviceCount { get; set; }

        public abstract void SearchHardware(out string modelName, out List<ServerInformation> serverInfoList);

        public abstract MeasurementControlResult Connect();

        public abstract MeasurementControlResult Disconnect();

        public abstract MeasurementControlResult AllUpdate(UpdateInformation updateInfo);

        public abstract MeasurementControlResult GetUpdateResult(UpdateInformation updateInfo);

        public abstract MeasurementControlResult DspUpdate(UpdateInformation updateInfo);

        public abstract MeasurementControlResult ApplicationUpdate(UpdateInformation updateInfo);

        /// <summary>
        /// フレーム情報の更新: reads every opened frame in SoltatoList order; the worst result wins.
        /// </summary>
        protected MeasurementControlResult UpdateFrontendInformation()
        {
            MeasurementControlResult resultCode = MeasurementControlResult.Success;
            // Cleared first, so a second call does not append after stale entries and the indices
            // stay aligned with SoltatoList.
            FrameInformations.Clear();
            // DeviceCount bounds the loop, not SoltatoList.Count, so it must not exceed the list's
            // length.
            for (int deviceNo = 0; deviceNo < DeviceCount; deviceNo++)
            {
                MeasurementControlResult result = SoltatoList[deviceNo].GetFrameInformation(out HardwareInfo frameInformation);
                // Keeps the lowest enum value seen; a frame whose read fails still adds its
                // information.
                if (resultCode > result)
                {
                    resultCode = result;
                }
                FrameInformations.Add(frameInformation);
            }
            return resultCode;
        }

        /// <summary>
        /// 全接続を閉じる
        /// </summary>
        protected void CloseSoltatoList()
        {
            foreach (ISoltatoAccess soltatoAccess in SoltatoList)
            {
                // Each driver is closed, then disposed; the list is emptied afterwards so no
                // driver is used again.
                soltatoAccess.Close();
                soltatoAccess.Dispose();
            }
            SoltatoList.Clear();
        }

        public virtual void Dispose()
        {
            CloseSoltatoList();
        }
    }
}
