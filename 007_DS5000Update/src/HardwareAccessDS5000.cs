/*
 * Finds DS-5000 units reachable from one local adapter address, connects to them, and routes
 * update commands to the unit with a matching IP address. A dedicated BrarolixAccess instance only
 * does discovery, and Connect rebuilds SoltatoList with one opened BrarolixAccess per found unit.
 * Connect then initializes each frontend in parallel, checks the unit count, and gathers frontend
 * information, keeping the worst result code at every step. SoltatoList, DeviceCount, IsActive and
 * FrameInformations come from the base class and are shared by every method. The update methods
 * index FrameInformations and SoltatoList together, so Connect must have filled both in the same
 * order first.
 */
using Brarolix;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using static DS5000Update.DS5000UpdateConstants;

namespace DS5000Update
{
    /// <summary>
    /// DS5000制御クラス
    /// </summary>
    class HardwareAccessDS5000 : HardwareAccessBase
    {
        /// <summary>
        /// Used only for SearchDS5000 calls and never opened; Dispose releases it before the base
        /// class cleans up.
        /// </summary>
        private BrarolixAccess _brarolixAccessForGetInfo = new BrarolixAccess();
        /// <summary>
        /// Kept as text and parsed on each use. Invalid text makes SearchHardware return an empty
        /// list and ConnectTcp return DeviceNotFound.
        /// </summary>
        private string _ownIPAddress;

        public HardwareAccessDS5000(string ownIPAddress)
        {
            _ownIPAddress = ownIPAddress;
        }

        public override void Dispose()
        {
            _brarolixAccessForGetInfo.Dispose();

            base.Dispose();
        }

        /// <summary>
        /// デバイス情報取得
        /// </summary>
        public override void SearchHardware(out string modelName, out List<ServerInformation> serverInfoList)
        {
            modelName = "DS-5000";

            if (!IPAddress.TryParse(_ownIPAddress, out IPAddress adapterIPAddress))
            {
                serverInfoList = new List<ServerInformation>();
                return;
            }

            // Discovery runs three times and keeps the run that found the most units. Because the
            // comparison is strict, ties keep the earliest run: counts 2, 3, 3 select index 1. If
            // all three runs find nothing, index 0 with its empty list is used.
            List<List<ServerInformation>> serverInfoVersionEtcList = new List<List<ServerInformation>>();
            var maxCount = 0;
            var maxIndex = 0;
            for (int i = 0; i < 3; i++)
            {
                _brarolixAccessForGetInfo.SearchDS5000(adapterIPAddress, out List<ServerInformation> serverInfoList2);
                serverInfoVersionEtcList.Add(serverInfoList2);
                if (maxCount < serverInfoList2.Count)
                {
                    maxCount = serverInfoList2.Count;
                    maxIndex = i;
                }
            }

            serverInfoList = serverInfoVersionEtcList[maxIndex];
        }

        /// <summary>
        /// 接続
        /// </summary>
        public override MeasurementControlResult Connect()
        {
            MeasurementControlResult resultCode = MeasurementControlResult.Success;

            resultCode = ConnectTcp();

            if (resultCode == MeasurementControlResult.Success)
            {
                IsActive = true;

                if (DeviceCount > 0)
                {
                    // The same option value is passed to every unit.
                    uint option = 0x00001004;
                    MeasurementControlResult[] resultCodeList = new MeasurementControlResult[DeviceCount];
                    // Each task writes only its own array slot, so the results are collected
                    // without locking and reduced afterwards.
                    Parallel.For(0, DeviceCount, (deviceNo) =>
                    {
                        resultCodeList[deviceNo] = SoltatoList[deviceNo].InitializeFrontend((int)option);
                    });
                    // Keeps the smallest code, which is the worst one: results 0, -3 and -8 yield
                    // -8. A positive code such as None (1) never replaces Success.
                    for (int i = 0; i < DeviceCount; i++)
                    {
                        if (resultCode > resultCodeList[i])
                        {
                            resultCode = resultCodeList[i];
                        }
                    }
                    // For six or more units this returns FrontendNotActive, which replaces
                    // Success.
                    MeasurementControlResult resultCodeForUpdateList = UpdateSoltatoList();
                    if (resultCode > resultCodeForUpdateList)
                    {
                        resultCode = resultCodeForUpdateList;
                    }
                }
                else
                {
                    resultCode = MeasurementControlResult.DeviceNotFound;
                }
            }

            // Frontend information is gathered only when connecting, initialization and the
            // unit-count check all succeeded.
            if (resultCode == MeasurementControlResult.Success)
            {
                MeasurementControlResult resultCodeForFrontendInformation = MeasurementControlResult.Success;
                resultCodeForFrontendInformation = UpdateFrontendInformation();
                if (resultCode > resultCodeForFrontendInformation)
                {
                    resultCode = resultCodeForFrontendInformation;
                }
            }

            // IsActive is cleared on failure, but the units opened by ConnectTcp stay in
            // SoltatoList.
            if (resultCode != MeasurementControlResult.Success)
            {
                IsActive = false;
            }

            return resultCode;
        }

        /// <summary>
        /// Each call searches again and rebuilds SoltatoList from scratch. Units that fail Open are
        /// disposed immediately, so only opened units are kept.
        /// </summary>
        private MeasurementControlResult ConnectTcp()
        {
            if (!IPAddress.TryParse(_ownIPAddress, out IPAddress adapterIPAddress))
            {
                return MeasurementControlResult.DeviceNotFound;
            }

            MeasurementControlResult resultCode = MeasurementControlResult.Success;

            _brarolixAccessForGetInfo.SearchDS5000(adapterIPAddress, out List<ServerInformation> serverInfoList);
            int serverCount = serverInfoList.Count;

            CloseSoltatoList();
            for (int i = 0; i < serverCount; i++)
            {
                string ipAddress = serverInfoList[i].IPAddress.ToString();
                ISoltatoAccess soltatoAccess = new BrarolixAccess();
                if (soltatoAccess.Open(ipAddress) == MeasurementControlResult.Success)
                {
                    SoltatoList.Add(soltatoAccess);
                }
                else
                {
                    soltatoAccess.Dispose();
                }
            }

            // DeviceCount counts only the units that opened, which can be fewer than the units
            // discovery found.
            DeviceCount = SoltatoList.Count;

            if (DeviceCount <= 0)
            {
                resultCode = MeasurementControlResult.DeviceNotFound;
            }

            return resultCode;
        }

        private MeasurementControlResult UpdateSoltatoList()
        {
            MeasurementControlResult resultCode = MeasurementControlResult.Success;

            // One unit leaves everything unchanged, and two to five units just resync DeviceCount.
            // Six or more units are all closed, DeviceCount takes whatever count the list holds
            // after CloseSoltatoList, and FrontendNotActive (-1) is returned.
            if (DeviceCount > 1)
            {
                if (DeviceCount >= 6)
                {
                    CloseSoltatoList();
                    DeviceCount = SoltatoList.Count;
                    resultCode = MeasurementControlResult.FrontendNotActive;
                }
                else
                {
                    DeviceCount = SoltatoList.Count();
                }
            }

            return resultCode;
        }

        /// <summary>
        /// 切断
        /// </summary>
        public override MeasurementControlResult Disconnect()
        {
            MeasurementControlResult resultCode = MeasurementControlResult.Success;

            // When inactive, it reconnects first so that there are handles to finalize. The
            // ConnectTcp result is ignored, and Disconnect returns Success in every case.
            if (!IsActive)
            {
                ConnectTcp();
            }

            // Each unit is finalized before its connection is closed.
            for (int deviceNo = 0; deviceNo < DeviceCount; deviceNo++)
            {
                ISoltatoAccess soltatoAccess = SoltatoList[deviceNo];
                soltatoAccess.FinalizeFrontend(0);
                soltatoAccess.Close();
            }

            IsActive = false;

            return resultCode;
        }

        /// <summary>
        /// 全アップデート実行
        /// </summary>
        public override MeasurementControlResult AllUpdate(UpdateInformation updateInfo)
        {
            MeasurementControlResult resultCode = MeasurementControlResult.Success;

            // The target unit is chosen by matching IP address against FrameInformations at the
            // same index. This relies on FrameInformations being in the same order as SoltatoList.
            // Only the first match is updated, and the method returns Success even when no unit
            // matches.
            for (int deviceNo = 0; deviceNo < SoltatoList.Count; deviceNo++)
            {
                if (updateInfo.IPAddress == FrameInformations[deviceNo].DetailInfo.IPAddress)
                {
                    SoltatoList[deviceNo].AllUpdate(updateInfo);
                    break;
                }
            }

            return resultCode;
        }

        /// <summary>
        /// アップデート結果取得
        /// </summary>
        public override MeasurementControlResult GetUpdateResult(UpdateInformation updateInfo)
        {
            // Uses the same IP matching as AllUpdate. The unit call's return value is discarded,
            // and Success is returned.
            MeasurementControlResult resultCode = MeasurementControlResult.Success;

            for (int deviceNo = 0; deviceNo < SoltatoList.Count; deviceNo++)
            {
                if (updateInfo.IPAddress == FrameInformations[deviceNo].DetailInfo.IPAddress)
                {
                    SoltatoList[deviceNo].GetUpdateResult(updateInfo);
                    break;
                }
            }

            return resultCode;
        }

        /// <summary>
        /// DSPアップデート
        /// </summary>
        public override MeasurementControlResult DspUpdate(UpdateInformation updateInfo)
        {
            MeasurementControlResult resultCode = MeasurementControlResult.Success;

            // Same IP matching as AllUpdate. The unit's DspUpdate takes no argument, so updateInfo
            // only selects the target.
            for (int deviceNo = 0; deviceNo < SoltatoList.Count; deviceNo++)
            {
                if (updateInfo.IPAddress == FrameInformations[deviceNo].DetailInfo.IPAddress)
                {
                    SoltatoList[deviceNo].DspUpdate();
                    break;
                }
            }

            return resultCode;
        }

        /// <summary>
        /// アプリアップデート
        /// </summary>
        public override MeasurementControlResult ApplicationUpdate(UpdateInformation updateInfo)
        {
            MeasurementControlResult resultCode = MeasurementControlResult.Success;

            // Same IP matching as AllUpdate. updateInfo only selects the unit, and Success is
            // returned whether or not a unit matched.
            for (int deviceNo = 0; deviceNo < SoltatoList.Count; deviceNo++)
            {
                if (updateInfo.IPAddress == FrameInformations[deviceNo].DetailInfo.IPAddress)
                {
                    SoltatoList[deviceNo].ApplicationUpdate();
                    break;
                }
            }

            return resultCode;
        }
    }
}
