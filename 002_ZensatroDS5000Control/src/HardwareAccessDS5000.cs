/*
 * Controls a chain of measurement frames, each reached through its own BrarolixAccess connection,
 * by packing settings into ushort command buffers and sending them to the frame that owns a
 * channel. Connect searches the network, opens the frames, initialises them, sorts them into
 * cable-chain order, reads each frame's information, checks hardware and DSP versions, and for
 * linked frames measures cable delays and writes channel offsets. SoltatoList, DeviceCount,
 * _ds50FrameInformations and IsActive are shared by nearly every method: index i in both lists
 * must name the same frame, and DeviceCount must equal the list length. Global channel numbers are
 * mapped to a frame and a frame-local channel by subtracting each frame's count in turn. The
 * protected SoltaTo wrappers refuse unforced calls while IsActive is false and lower IsActive on
 * any failed call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Brarolix;
using RenveLin;

namespace Zensatro.DS5000Control
{
    /// <summary>
    /// Drives one or more frames through one BrarolixAccess connection each. After Connect,
    /// SoltatoList, FrameInformations and every per-device index follow the cable chain, starting
    /// with the frame that reported status 1. Global input, external and output channel numbers run
    /// across frames in that same order.
    /// </summary>
    class HardwareAccessDS5000 : IDisposable
    {
        /// <summary>
        /// Sets the length of the frameNoList built in IdentifyConnectionOrder, so chain positions
        /// are stored for at most this many frames whatever _maxFrameCount allows.
        /// </summary>
        protected const Int32 FRAMEINFORMAIONLENGTH_MAX = 5;
        protected const Int32 UNITINFORMATIONLENGTH_MAX = 11;

        /// <summary>
        /// Goes into the second slot of a command buffer when a command targets the whole frame;
        /// channel-specific commands put the frame-local channel number in that slot instead.
        /// </summary>
        protected const Int32 SYSTEM_NUMBER = 0;
        /// <summary>
        /// Each of these values goes into the first slot of a command buffer and selects the
        /// command group; the meaning of the remaining slots depends on that group.
        /// </summary>
        protected const Int32 ANALOG_SET = 2;
        protected const Int32 ANALOG_GET = 3;
        protected const Int32 SYSTEM_READ = 8;
        protected const Int32 FREQRANGE_SET = 10;
        protected const Int32 FFT_SET = 13;
        protected const Int32 MEMORY_SET = 14;
        protected const Int32 FFT_DATA_READ = 18;
        protected const Int32 FFT_DATA_WRITE = 19;
        protected const Int32 FRAMELINK2 = 70;
        protected const Int32 EXTENSION = 72;
        protected const Int32 SIGOUT_SET = 90;
        protected const Int32 EXTERNAL = 91;
        protected const Int32 HARDWARE_STATUS = 200;

        #region TEDS
        /// <summary>
        /// A TEDS query reads one status word followed by TEDS_DATALENGTH - 1 data words, 13 Int32
        /// values or 52 bytes in all, which covers byte offset 37, the highest offset the decoders
        /// below read.
        /// </summary>
        protected const int TEDS_DATALENGTH = 13;

        /// <summary>
        /// Type IDs accepted by GetTedsInformation; the three ACC09 values share TranslateAcc09,
        /// which uses a different sensitivity step and scale for 24 than for 0 and 1.
        /// </summary>
        protected const int TEDS_TYPEID_ACC09_0 = 0;
        protected const int TEDS_TYPEID_ACC09_1 = 1;
        protected const int TEDS_TYPEID_ACC09_24 = 24;
        protected const int TEDS_TYPEID_MIC09 = 12;
        protected const int TEDS_TYPEID_ACC10 = 25;
        protected const int TEDS_TYPEID_MIC10 = 27;

        protected const int TEDS_BEGINNING_ROMID = 4;
        /// <summary>
        /// IsTeds09 starts its all-255 test at this byte offset.
        /// </summary>
        protected const int TEDS_BEGINNING_ONETIMEROM = 12;
        protected const int TEDS_BEGINNING_EEPROM = 21;
        protected const int TEDS_BEGINNING_TEDSDATA10 = 21;
        /// <summary>
        /// FindTypeID09 reads the type ID from this byte offset and the byte after it.
        /// </summary>
        protected const int TEDS_BEGINNING_TEDSDATA09 = 29;
        #endregion

        #region プロパティ

        /// <summary>
        /// These totals are set by UpdateFrontendInformation as sums over the per-frame information
        /// after external and output counts have been trimmed, and they keep their last values
        /// until the next Connect.
        /// </summary>
        public Int32 FrameCount { get; private set; }
        public Int32 InputChannelCount { get; private set; }
        public Int32 ExternalChannelCount { get; private set; }
        public Int32 OutputChannelCount { get; private set; }
        /// <summary>
        /// Returns a new array on every call, with entries in SoltatoList order after Connect.
        /// </summary>
        public DS50FrameInformation[] FrameInformations
        {
            // The array is new on each call but its entries are the stored objects, so setting a
            // property on an element, as PhaseCorrectionValueSetting does, changes the stored
            // information.
            get { return _ds50FrameInformations.ToArray(); }
        }
        /// <summary>
        /// Raised by Connect and lowered by a failed Connect, by Disconnect and by any failing call
        /// made through the SoltaTo wrappers; unforced wrapper calls return FrontendNotReady while
        /// it is false.
        /// </summary>
        public bool IsActive { get; protected set; }
        /// <summary>
        /// Scales the delay correction written by PhaseCorrectionValueSetting; SetFftFreqRangeFlag
        /// sets it to 1 or 0.8 and SetFftFreqAudioSampleFlag derives it from the audio frequency
        /// setting.
        /// </summary>
        public double PhaseCorrectionFrequencyCoefficient { get; private set; } = 0.8;
        /// <summary>
        /// Holds the external channel total before LimitExternalChannelCount trims it;
        /// UpdateFrontendInformation overwrites whatever a caller has set here.
        /// </summary>
        public Int32 MountedExternalChannelCount { get; set; }

        /// <summary>
        /// One open connection per frame; most methods index it with a frame number below
        /// DeviceCount, so DeviceCount has to be updated whenever entries are added or removed.
        /// </summary>
        protected List<BrarolixAccess> SoltatoList { get; set; } = new List<BrarolixAccess>();
        /// <summary>
        /// Loop bound for almost every per-frame operation; set from SoltatoList.Count after
        /// ConnectTcp and UpdateSoltatoList.
        /// </summary>
        protected Int32 DeviceCount { get; set; } = 0;
        #endregion

        /// <summary>
        /// Local address handed to each network search; if it does not parse as an IP address,
        /// SearchHardware returns an empty list and ConnectTcp reports DeviceNotFound.
        /// </summary>
        private string _ownIPAddress;

        /// <summary>
        /// Per-frame information in the same order as SoltatoList after Connect; channel routing,
        /// GetHeadChannel and the throughput read all index it by frame number.
        /// </summary>
        List<DS50FrameInformation> _ds50FrameInformations = new List<DS50FrameInformation>();
        /// <summary>
        /// Connection object that this class uses only for network searches; Dispose releases it.
        /// </summary>
        BrarolixAccess _brarolixAccessForGetInfo = new BrarolixAccess();
        /// <summary>
        /// Cap on the external channel total summed over all frames, applied by
        /// LimitExternalChannelCount; the default is replaced by the constructor argument.
        /// </summary>
        Int32 _maxExChCount = 10;
        /// <summary>
        /// Caps how many found frames ConnectTcp opens and how many entries SearchHardware()
        /// creates.
        /// </summary>
        Int32 _maxFrameCount;

        bool _disposedValue = false;

        /// <summary>
        /// Only stores its arguments; nothing is searched or opened until SearchHardware or Connect
        /// runs.
        /// </summary>
        public HardwareAccessDS5000(string ownIPAddress, Int32 maxExChCount, Int32 maxFrameCount)
        {
            _ownIPAddress = ownIPAddress;
            _maxExChCount = maxExChCount;
            _maxFrameCount = maxFrameCount;
        }

        #region IDisposable Support

        protected virtual void Dispose(bool disposing)
        {
            // Teardown runs only from Dispose, not from the finalizer; _disposedValue makes any
            // later call do nothing.
            if (!_disposedValue && disposing)
            {
                // Disconnect runs first so that frames are finalised and closed before their
                // connection objects are disposed; when IsActive is false it reopens the frames
                // through ConnectTcp in order to do so.
                Disconnect();
                _brarolixAccessForGetInfo.Dispose();
                
                if(SoltatoList != null)
                {
                    // Connections left in SoltatoList by Disconnect are disposed here; null
                    // entries are skipped.
                    foreach (var item in SoltatoList)
                    {
                        item?.Dispose();
                    }
                }

                _disposedValue = true;
            }
        }

        ~HardwareAccessDS5000()
        {
            Dispose(false);
        }
        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose the finalizer has nothing left to do, so it is suppressed.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region DS5000ハードウェアへのアクセス

        public void SearchHardware(out string modelName, out List<ServerInformation> serverInfoList)
        {
            // The model name is fixed and is returned even when the address check fails.
            modelName = "DS-5000";
            if(!IPAddress.TryParse(_ownIPAddress, out IPAddress ownIPAddress))
            {
                serverInfoList = new List<ServerInformation>();
                return;
            }
            List<List<ServerInformation>> serverInfoLists = new List<List<ServerInformation>>();
            int maxCnt = 0;
            int maxIndex = 0;
            // The search runs three times and the largest result wins; on a tie the earliest
            // search is kept, and if all three are empty the first, empty list is returned.
            // Example: counts 2, 3, 3 return the second list.
            for (int i = 0, cnt = 3; i < cnt; i++)
            {
                _brarolixAccessForGetInfo.SearchDS5000(ownIPAddress, out var network);
                serverInfoLists.Add(network);

                if (maxCnt < network.Count)
                {
                    maxCnt = network.Count;
                    maxIndex = i;
                }
            }
            serverInfoList = serverInfoLists[maxIndex];
        }

        /// <summary>
        /// ハードウェアへの接続
        /// </summary>
        /// <returns></returns>
        public MeasurementControlResult Connect()
        {
            // Steps run in a fixed order: ConnectTcp opens frames, InitializeFrontend runs on
            // every frame, UpdateSoltatoList sorts them into chain order,
            // UpdateFrontendInformation reads frame data in that order, then the hardware and DSP
            // checks, phase correction and channel offsets follow. Result codes are merged by
            // keeping the one with the lower numeric value, and any final result other than
            // Success lowers IsActive again.
            MeasurementControlResult[] resultCodeList;

            UInt32 option;

            MeasurementControlResult result = MeasurementControlResult.Success;
            //接続
            result = ConnectTcp();
            //使える機器を探しながら接続
            if (result == MeasurementControlResult.Success)
            {
                // IsActive is raised before initialisation so that the unforced reads in
                // CheckHardwareConnection and IdentifyConnectionOrder are not refused with
                // FrontendNotReady.
                IsActive = true;
                if (DeviceCount > 0)
                {
                    //初期化
                    option = 4100;
                    resultCodeList = new MeasurementControlResult[DeviceCount];
                    //初期化が同時にできるかどうか試す//DSPの初期化が遅い模様
                    Parallel.For(0, DeviceCount, (deviceNo) =>
                    {
                        resultCodeList[deviceNo] = SoltatoList[deviceNo].InitializeFrontend((int)option);
                    });

                    for (int i = 0; i < DeviceCount; i++)
                    {
                        if(result > resultCodeList[i])
                        {
                            result = resultCodeList[i];
                        }
                    }

                    // On failure this closes all connections and sets DeviceCount to 0, so no
                    // frame stays open after a refused chain.
                    MeasurementControlResult tempRes = UpdateSoltatoList();
                    if (result > tempRes)
                        result = tempRes;
                }
                else
                {
                    result = MeasurementControlResult.DeviceNotFound;
                }
            }

            if (result == MeasurementControlResult.Success)
            {
                MeasurementControlResult res;
                // Frame information is read after the reorder so that FrameInformations[i]
                // describes SoltatoList[i]; its result is merged only after the checks below,
                // keeping whichever code is lower.
                res = UpdateFrontendInformation();

                //対応ハードウェア判定
                if (DeviceCount > 1)
                {
                    for (int i = 0; i < DeviceCount; i++)
                    {
                        if (FrameInformations[i]?.MaxFrequencyRange > 40000)
                        {
                            result = MeasurementControlResult.UnsupportedHardware;
                            break;
                        }
                    }
                }

                //対応DSP判定
                for (int i = 0; i < DeviceCount; i++)
                {
                    // The last four characters of DspVersion are parsed as a number. The version
                    // is refused if they are not numeric or if the number lies from
                    // DSP_VERSION_RIGHT4_FIRST up to, but not including, DSP_VERSION_RIGHT4;
                    // numbers outside that range pass.
                    string ver = FrameInformations[i].DspVersion;
                    int len = ver.Length;
                    if (!Int32.TryParse(ver.Substring(len - 4), out int verNo) ||
                        (verNo < DS5000ControlConstants.DSP_VERSION_RIGHT4 && verNo >= DS5000ControlConstants.DSP_VERSION_RIGHT4_FIRST))
                    {
                        result = MeasurementControlResult.UnsupportedDSP;
                        break;
                    }
                }

                if (result > res)
                    result = res;

                if (DeviceCount > 1)
                {
                    // Cable delays are measured only now, when the frames are in chain order,
                    // because PhaseCorrectionValueSetting pairs frame d with frame d+1.
                    res = PhaseCorrectionValueSetting(true);
                    if (result > res)
                        result = res;

                    // 各装置の入力chオフセット設定
                    int calCnt = 0;
                    // For each frame, command 302 receives its chain index, 303 the number of
                    // input channels on the frames before it, and 304 the global index of its last
                    // input channel, which is why startNo begins at -1. Example with frames of 8
                    // and 4 inputs: frame 0 gets 0, 0 and 7, and frame 1 gets 1, 8 and 11.
                    int startNo = -1;
                    for (int deviceNo = 0; deviceNo < DeviceCount; deviceNo++)
                    {
                        startNo += FrameInformations[deviceNo].InputChannelCount;
                        BrarolixAccess soltato = SoltatoList[deviceNo];

                        int[] setVal1 = new int[] { 302, deviceNo };
                        res = soltato.BraroLixSet(setVal1);
                        if (result > res)
                            result = res;

                        int[] setVal2 = new int[] { 303, calCnt };
                        res = soltato.BraroLixSet(setVal2);
                        if (result > res)
                            result = res;

                        int[] setVal3 = new int[] { 304, startNo };
                        res = soltato.BraroLixSet(setVal3);
                        if (result > res)
                            result = res;

                        calCnt += FrameInformations[deviceNo].InputChannelCount;
                    }
                }
            }

            if (result != MeasurementControlResult.Success)
            {
                IsActive = false;
            }

            return result;
        }

        /// <summary>
        /// TCP接続
        /// </summary>
        /// <returns></returns>
        MeasurementControlResult ConnectTcp()
        {
            // This searches once and opens at most _maxFrameCount frames, in the order the search
            // returned them. Existing connections are closed first, so a repeated call replaces
            // SoltatoList rather than adding to it. A frame that fails to open is disposed and left
            // out, so DeviceCount can be smaller than the number found.
            if(!IPAddress.TryParse(_ownIPAddress, out IPAddress ownIPAddress))
            {
                return MeasurementControlResult.DeviceNotFound;
            }

            MeasurementControlResult result = MeasurementControlResult.Success;
            // Only one search runs here, unlike the three tries in SearchHardware, so a frame
            // missed by this search is not opened.
            _brarolixAccessForGetInfo.SearchDS5000(ownIPAddress, out var serverInfoList);

            int cnt = serverInfoList.Count;
            if (cnt > _maxFrameCount)
                cnt = _maxFrameCount;

            //すでに接続済みの場合
            CloseSoltatoList();

            //接続
            for (int i = 0; i < cnt; i++)
            {
                // This local variable hides the System.Net.IPAddress type name inside the loop; it
                // holds the frame address as text for Open.
                string IPAddress = serverInfoList[i].IPAddress.ToString();

                var brarolixAccess = new BrarolixAccess();
                if(brarolixAccess.Open(IPAddress) == MeasurementControlResult.Success)
                {
                    SoltatoList.Add(brarolixAccess);
                }
                else
                {
                    brarolixAccess.Dispose();
                }
            }


            // Counts only frames that opened, so a frame that failed to open has no index at all.
            DeviceCount = SoltatoList.Count; //見つかった数

            if (DeviceCount <= 0)
            {
                result = MeasurementControlResult.DeviceNotFound;
            }
            return result;
        }

        /// <summary>
        /// Tcp接続したハードウェアの情報更新、つなげ順変更
        /// </summary>
        /// <returns></returns>
        MeasurementControlResult UpdateSoltatoList()
        {
            // This only runs for two or more frames; a single frame keeps its place and returns
            // Success. On success SoltatoList is rebuilt so that index i holds the frame found at
            // position i of the cable chain. On any failure the sync setting is cleared on every
            // frame, all connections are closed and DeviceCount becomes 0.
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (DeviceCount > 1)
            {
                //IPがたくさんあるケース
                if (DeviceCount > _maxFrameCount)
                {
                    CloseSoltatoList();
                    DeviceCount = SoltatoList.Count;
                    result = MeasurementControlResult.FrontendNotActive;
                }
                else
                {
                    //ハードの本数正しいかのチェック
                    int firstIndex, tailIndex;
                    // CheckHardwareConnection finds the head and tail frames; the order search
                    // runs only if each end was found exactly once and every other frame reported
                    // a middle position.
                    CheckHardwareConnection(ref result, out firstIndex, out tailIndex);

                    int[] frameNoList = null;
                    if (result == MeasurementControlResult.Success)
                    {
                        //逆さ差しか順番逆さ判定
                        IdentifyConnectionOrder(firstIndex, tailIndex, ref result, out frameNoList);
                        // A position still at -1 means no frame answered for it, so the chain is
                        // refused rather than reordered with a gap; only the first DeviceCount
                        // slots are checked because the array can be longer.
                        if (result == MeasurementControlResult.Success && frameNoList.Take(DeviceCount).Contains(-1))
                            result = MeasurementControlResult.InvalidMultipleFrameConnection;
                    }

                    if (result == MeasurementControlResult.Success)
                    {
                        //装置のsyncカード設定//複数でもリフレッシュ用の単体処理の場合
                        for(int deviceNo = 0; deviceNo < DeviceCount; deviceNo++)
                        {
                            // Every frame gets 1 as its first sync value; the second is 0 only for
                            // the head frame, found by its index before reordering in
                            // frameNoList[0]. Example: with the head at index 2 of three, frame 2
                            // gets 1 and 0, frames 0 and 1 get 1 and 1.
                            Int16 syncStatus1 = 1;

                            Int16 syncStatus2 = 1;
                            if (frameNoList[0] == deviceNo)
                                syncStatus2 = 0;

                            SetDevSyncStatus(deviceNo, syncStatus1, syncStatus2);
                        }

                        // The new order is copied out first and the list refilled afterwards,
                        // because reordering in place would overwrite entries not yet read.
                        // frameNoList must hold each index 0..Count-1 exactly once here. Otherwise
                        // the list gains duplicates; a slot left at -1 was refused above.
                        List<BrarolixAccess> onod50List = new List<BrarolixAccess>();
                        for (int i = 0; i < SoltatoList.Count; i++)
                        {
                            onod50List.Add(SoltatoList[frameNoList[i]]);
                        }
                        SoltatoList.Clear();
                        for (int i = 0; i < onod50List.Count; i++)
                        {
                            SoltatoList.Add(onod50List[i]);
                        }
                    }
                    else
                    {
                        // Sync settings are cleared on every frame before closing; these calls are
                        // forced, so they are sent even after an earlier failure lowered IsActive.
                        for (int deviceNo = 0; deviceNo < DeviceCount; deviceNo++)
                        {
                            SetDevSyncStatus(deviceNo, 0, 0);
                        }
                        CloseSoltatoList();
                    }
                    // DeviceCount follows the list again: unchanged after a reorder, 0 after
                    // CloseSoltatoList.
                    DeviceCount = SoltatoList.Count();
                }
            }

            return result;
        }

        /// <summary>
        /// ハードウェアの本数と本数が正しくつなげてあるか
        /// </summary>
        /// <param name="firstIndex"></param>
        /// <param name="tailIndex"></param>
        void CheckHardwareConnection(ref MeasurementControlResult ret, out int firstIndex, out int tailIndex)
        {
            //配列
            firstIndex = -1;
            tailIndex = -1;
            // Each frame reports its place on the sync cable: 1 for the head, 2 for the tail and 3
            // for a frame between them. A second head or tail, or any other value, marks the chain
            // invalid, and so does a chain lacking either end. Example: three frames reporting 3,
            // 2, 1 give firstIndex 2 and tailIndex 1.
            bool isConnected = true;
            //接続確認
            for (int deviceNo = 0; deviceNo < DeviceCount; deviceNo++)
            {
                Int16 ConnectStatus = 0;
                // The read is unforced, so it is refused while IsActive is false; a refused read
                // or a missing connection leaves ConnectStatus at 0, which counts as invalid.
                var res = GetDevCheckSyncCableConnection1(deviceNo, ref ConnectStatus);
                if (ConnectStatus == 1)
                {
                    if (firstIndex >= 0)
                        isConnected = false;
                    else
                        firstIndex = deviceNo;
                }
                else if (ConnectStatus == 2)
                {
                    if (tailIndex >= 0)
                        isConnected = false;
                    else
                        tailIndex = deviceNo;
                }
                else if (ConnectStatus != 3)
                {
                    isConnected = false;
                }
                // A failing read stops the loop; if both ends had not yet been seen, the check
                // below then replaces that failure with InvalidMultipleFrameConnection.
                if (ret > res)
                {
                    ret = res;
                    if (ret != MeasurementControlResult.Success)
                        break;
                }
                if (!isConnected)
                    break;
            }
            if (firstIndex < 0 || tailIndex < 0)
                isConnected = false;

            if (!isConnected)
            {
                ret = MeasurementControlResult.InvalidMultipleFrameConnection;
                return;
            }
        }
        /// <summary>
        /// ハードウェアのつなげっぷり確認
        /// </summary>
        /// <param name="firstIndex"></param>
        /// <param name="tailIndex"></param>
        void IdentifyConnectionOrder(int firstIndex, int tailIndex, ref MeasurementControlResult ret, out int[] frameNoList)
        {
            // Array.Resize on a null reference allocates a fresh array of
            // FRAMEINFORMAIONLENGTH_MAX slots, which are all set to -1 next.
            frameNoList = null;
            Array.Resize(ref frameNoList, FRAMEINFORMAIONLENGTH_MAX);
            for (int i = 0; i < FRAMEINFORMAIONLENGTH_MAX; i++)
                frameNoList[i] = -1;

            // Position 0 holds the head and position DeviceCount - 1 the tail, both from
            // CheckHardwareConnection; with exactly two frames the loop below does not run and
            // these two entries are the whole order.
            frameNoList[0] = firstIndex;
            frameNoList[DeviceCount - 1] = tailIndex;
            int firstIndex1;
            firstIndex1 = -1;

            // Only the DeviceCount - 2 middle positions are searched. Each step flags the frame at
            // the last known position with 1 and all others with 0, then reads every frame except
            // the head and the flagged one; the first that reads 1 takes the next position.
            // Example with three frames, head 2 and tail 0: the list starts 2, -1, 0; step 0 flags
            // frame 2, frame 1 reads 1, giving 2, 1, 0.
            for (int cnt = 0; cnt < DeviceCount - 2; cnt++)
            {
                for (int deviceNo = 0; deviceNo < DeviceCount; deviceNo++)
                {
                    Int16 connectStatus = 0;
                    if (deviceNo == frameNoList[cnt])
                    {
                        // firstIndex1 remembers the flagged frame so the read loop below skips it;
                        // when frameNoList[cnt] is still -1, no frame is flagged in this step.
                        firstIndex1 = deviceNo;
                        connectStatus = 1;
                    }
                    MeasurementControlResult result = SetDevCheckSyncCableConnection2(deviceNo, connectStatus);
                    if (ret > result)
                        ret = result;
                }
                for (int deviceNo = 0; deviceNo < DeviceCount; deviceNo++)
                {
                    if (firstIndex == deviceNo || firstIndex1 == deviceNo)
                        continue;
                    Int16 connectStatus = 0;
                    MeasurementControlResult result = GetDevCheckSyncCableConnection2(deviceNo, ref connectStatus);
                    if (ret > result)
                        ret = result;

                    // The first frame reading 1 wins and the scan stops; if none reads 1 the
                    // position stays -1, which UpdateSoltatoList refuses.
                    if (connectStatus == 1)
                    {
                        frameNoList[cnt + 1] = deviceNo;
                        break;
                    }
                }
            }
            // Every frame's flag is reset to 0 at the end, even when an earlier step failed.
            for (int deviceNo = 0; deviceNo < DeviceCount; deviceNo++)
            {
                MeasurementControlResult result = SetDevCheckSyncCableConnection2(deviceNo, 0);
                if (ret > result)
                    ret = result;
            }
        }

        /// <summary>
        /// When isNeedDelayTimeMeasurement is true, each adjacent link from frame d to frame d+1 is
        /// measured. Each frame then stores the sum of the link classes from itself to the chain
        /// end. When it is false, the stored TotalCableParameter is reused. Either way a delay
        /// correction scaled by PhaseCorrectionFrequencyCoefficient is written to every frame, so
        /// call this again after that coefficient changes. dat is sized from SoltatoList and the
        /// loops run on DeviceCount, so the two must agree.
        /// </summary>
        public MeasurementControlResult PhaseCorrectionValueSetting(bool isNeedDelayTimeMeasurement)
        {
            MeasurementControlResult ret = MeasurementControlResult.Success;
            if (isNeedDelayTimeMeasurement)
            {
                // dat has one entry per link between neighbouring frames, so it is one shorter
                // than the frame count.
                int[] dat = new int[SoltatoList.Count() - 1];
                for (int deviceNo = 0; deviceNo < DeviceCount - 1; deviceNo++)
                {
                    //配線長再計測
                    dat[deviceNo] = 0;

                    // All frames are switched to mode 0 first so that only the current pair takes
                    // part; frame d is then set to mode 1 and its neighbour d+1 to mode 2 before
                    // the reading is taken from frame d.
                    for (int i = 0; i < DeviceCount; i++)
                        SetDevDelayTimeMeasurementMode(i, 0);//計測モードOFF

                        float value = 0;
                    SetDevDelayTimeMeasurementMode(deviceNo, 1);//計測モードON
                    SetDevDelayTimeMeasurementMode(deviceNo + 1, 2);//計測モードON
                    ReadDevDelayTimeMeasurement(deviceNo, ref value);//計測開始
                    // The reading is bucketed: from 4 up to below 9 gives 1, from 9 to 16
                    // inclusive gives 2, and anything else, including a reading of 0, gives 1.
                    // Example: 12.5 gives 2 and 20 gives 1.
                    if (value >= 4 && value < 9)
                        dat[deviceNo] = 1;//配線長短い
                    else if (value >= 9 && value <= 16)
                        dat[deviceNo] = 2;//配線長標準
                    else
                        dat[deviceNo] = 1;//配線長範囲外#余裕あるので短めに
                }
                for (int i = 0; i < DeviceCount; i++)
                    SetDevDelayTimeMeasurementMode(i, 0);//計測モードOFF

                //r値算出
                for (int deviceNo = 0; deviceNo < DeviceCount; deviceNo++)
                {
                    FrameInformations[deviceNo].TotalCableParameter = 0;
                    if (deviceNo == DeviceCount - 1)
                    {
                        FrameInformations[deviceNo].TotalCableParameter = 0;
                    }
                    else
                    {
                        for (int i = deviceNo; i < dat.Count(); i++)
                        {
                            FrameInformations[deviceNo].TotalCableParameter += dat[i];
                        }
                    }
                }
            }

            //位相調整値設定
            if (ret == MeasurementControlResult.Success)
            {
                // The correction is TotalCableParameter times 1.05 times the coefficient, rounded
                // half away from zero, and the last frame gets 0. Example at coefficient 0.8: a
                // total of 3 gives 2.52 and writes 3; a total of 1 gives 0.84 and writes 1.
                for (int deviceNo = 0; deviceNo < DeviceCount; deviceNo++)
                {
                    Int16 value = 0;
                    if (deviceNo == DeviceCount - 1)
                    {
                        value = 0;
                    }
                    else
                    {
                        //代入
                        value = (Int16)Math.Round((FrameInformations[deviceNo].TotalCableParameter * 1.05) * PhaseCorrectionFrequencyCoefficient, MidpointRounding.AwayFromZero);
                    }
                    SetDevDelayCorrectionValue(deviceNo, value);
                }
            }

            return ret;
        }

        /// <summary>
        /// ハードウェアの切断
        /// </summary>
        /// <returns></returns>
        public MeasurementControlResult Disconnect()
        {
            var result = 0;
            
            // When the instance is not active the frames are reopened through ConnectTcp so that
            // they can be finalised; that call first closes any connections still held in
            // SoltatoList.
            if(!IsActive)
            {
                ConnectTcp();
            }

            //他機のサンプル動作が終わらないと終了処理タイムアウトが出る場合があるため
            if (DeviceCount >= 2)
            {
                ExecuteLinkADSampleStart(0);//ADサンプル開始
            }

            // Frames are finalised in parallel, and each task touches only its own SoltatoList
            // entry. The closed connections stay in SoltatoList afterwards.
            Parallel.For(0, DeviceCount, (deviceNo) =>
            {
                // Sync settings are cleared only when two or more frames are linked; the call is
                // forced because IsActive may already be false here.
                if (DeviceCount >= 2)
                {
                    SetDevSyncStatus(deviceNo, 0, 0);//複数装置用SYNCカード設定
                }
                BrarolixAccess soltato = SoltatoList[deviceNo];
                soltato.FinalizeFrontend(0);//装置終了
                soltato.Close();
            });

            // IsActive is lowered here whatever the per-frame steps returned.
            IsActive = false;

            return (MeasurementControlResult)result;
        }

        protected void LimitExternalChannelCount(List<DS50FrameInformation> frameInformations)
        {
            // extstack is the running total before trimming. A frame that pushes it over the cap
            // loses the overflow, and every later frame gets 0. Example with cap 10 and frames of
            // 8, 8 and 4: the first keeps 8, the second is cut to 2 because the total hits 16, and
            // the third gets 0.
            int extstack = 0;
            for (int i = 0; i < frameInformations.Count; i++)
            {
                //上限を超えている場合
                if (extstack > _maxExChCount)
                {
                    frameInformations[i].ExternalChannelCount = 0;
                }
                else
                {
                    extstack += frameInformations[i].ExternalChannelCount;

                    if (extstack > _maxExChCount)
                    {
                        var spillover = extstack - _maxExChCount;
                        frameInformations[i].ExternalChannelCount -= spillover;
                    }
                }
            }
        }

        public MeasurementControlResult InitializeThroughputSetting()
        {
            // The steps run in this order on every frame, and each step's code is merged into ret
            // with bitwise OR.
            MeasurementControlResult ret = MeasurementControlResult.Success;

            ret |= SetFftMemoryModeFlag(2);
            ret |= SetDS5000ThroughputFormat(1);
            ret |= SetFftMemoryThroughputFormatFlag(0);
            ret |= SetFftMemoryRemoteInfoOnOff(0);
            ret |= SetFftMemoryADOverInfoOnOff(0);
            ret |= SetFftMemoryMaxTransferNumValue(4096);

            // The RPM flag follows each frame's external channel count after trimming: 4 or more
            // gives TwoRpm, 2 or 3 gives OneRpm, fewer gives Off. Example: a frame cut from 8 to 2
            // external channels gets OneRpm.
            DS50FrameInformation[] frameInformations = FrameInformations;
            for (int deviceNo = 0; deviceNo < frameInformations.Length; deviceNo++)
            {
                if (frameInformations[deviceNo].ExternalChannelCount >= 4)
                    ret |= SetFftMemoryRpmInfoFlag(deviceNo, (int)DS50FftMemoryRpmInfoFlagKind.TwoRpm);
                else if (frameInformations[deviceNo].ExternalChannelCount >= 2)
                    ret |= SetFftMemoryRpmInfoFlag(deviceNo, (int)DS50FftMemoryRpmInfoFlagKind.OneRpm);
                else
                    ret |= SetFftMemoryRpmInfoFlag(deviceNo, (int)DS50FftMemoryRpmInfoFlagKind.Off);
            }

            return ret;
        }

        public MeasurementControlResult SetFftMemoryRpmInfoFlag(int deviceNo, int newVal)
        {
            MeasurementControlResult ret = MeasurementControlResult.Success;
            // deviceNo indexes SoltatoList directly, so it must be below DeviceCount.
            ushort[] cmdBuf = new ushort[] { MEMORY_SET, SYSTEM_NUMBER, (ushort)DS50MemoryCommand.RpmInformation, (ushort)newVal };

            BrarolixAccess soltato = SoltatoList[deviceNo];
            MeasurementControlResult ret1 = SoltaToSet(soltato, cmdBuf);
            if (ret > ret1)
                ret = ret1;

            return ret;
        }

        public MeasurementControlResult ExecuteFftMemorySamplePointerCue()
        {
            MeasurementControlResult ret = MeasurementControlResult.Success;

            // With linked frames, sampling is reset on all of them, the three AD pointers and the
            // throughput start pointer are read from the Frame1 frame and written to every frame,
            // and sampling is then started from the last frame to the first.
            if (DeviceCount >= 2)
            {
                ExecuteLinkADSampleStart(0);//ADサンプル開始

                uint valLinkMasterADDataPointer1 = 0;
                uint valLinkMasterADDataPointer2 = 0;
                uint valLinkMasterADDataPointer3 = 0;
                //AD0ポインタ値取得
                GetLinkMasterADDataPointerValue(ref valLinkMasterADDataPointer1, ref valLinkMasterADDataPointer2, ref valLinkMasterADDataPointer3);
                //複数台リンク用AD0ポインタ設定
                SetLinkADDataPointerValue(valLinkMasterADDataPointer1, valLinkMasterADDataPointer2, valLinkMasterADDataPointer3);

                uint linkMasterStart = 0;
                //転送スタートポインタ値取得
                GetLinkMasterThroughputStartPointerValue(ref linkMasterStart);
                //複数台リンク用スタートポインタ値設定
                SetLinkThroughputStartPointerValue(linkMasterStart);

                ExecuteLinkADSampleStart(1);//ADサンプル開始
            }
            else
            {
                //計測指示
                ushort[] cmdBuf = { MEMORY_SET, SYSTEM_NUMBER, (ushort)DS50MemoryCommand.OutputWritingResultNumberClear };
                // A single frame skips the pointer copy and only clears its result counter.
                for (int i = 0; i < DeviceCount; i++)
                {
                    BrarolixAccess soltato = SoltatoList[i];
                    MeasurementControlResult ret1 = SoltaToSet(soltato, cmdBuf);
                    if (ret > ret1)
                        ret = ret1;
                }
            }

            // Every frame then gets command 102 through BraroLixSet directly, which neither checks
            // nor lowers IsActive.
            for (int deviceNo = 0; deviceNo < DeviceCount; deviceNo++)
            {
                BrarolixAccess soltato = SoltatoList[deviceNo];
                int[] cmdBuf = new int[] { 102 };
                MeasurementControlResult ret1 = soltato.BraroLixSet(cmdBuf);
                if (ret > ret1)
                    ret = ret1;
            }
            return ret;
        }

        MeasurementControlResult SetDS5000ThroughputFormat(int newVal)
        {
            // The same buffer goes to every frame through SoltaToSetAllDevice.
            ushort[] datBuf = new ushort[] { MEMORY_SET, 0, 30, (ushort)newVal };
            return SoltaToSetAllDevice(datBuf);
        }

        public MeasurementControlResult SetFftMemoryOnOff(int newVal)
        {
            // Turning memory on first switches remote information off; turning it off sends
            // command 103 to each frame after the main command. Any other newVal sends only the
            // main command.
            if (newVal == 1)
            {
                SetFftMemoryRemoteInfoOnOff(0);
            }
            MeasurementControlResult ret = MeasurementControlResult.Success;
            ushort[] cmdBuf = new ushort[] { MEMORY_SET, SYSTEM_NUMBER, (ushort)DS50MemoryCommand.NumberIndication, (ushort)newVal };

            for (int k = 0; k < DeviceCount; k++)
            {
                BrarolixAccess soltato = SoltatoList[k];
                MeasurementControlResult ret1 = SoltaToSet(soltato, cmdBuf);
                if (ret > ret1)
                    ret = ret1;
            }
            if (newVal == 0)
            {
                for (int deviceNo = 0; deviceNo < DeviceCount; deviceNo++)
                {
                    BrarolixAccess soltato = SoltatoList[deviceNo];
                    int[] cmdBuf2 = new int[] { 103 };
                    MeasurementControlResult ret1 = soltato.BraroLixSet(cmdBuf2);
                    if (ret > ret1)
                        ret = ret1;
                }
            }

            return ret;
        }

        #region Zoom

        /// <summary>
        /// Zoom中心周波数取得
        /// </summary>
        /// <param name="frequencySpan">周波数幅</param>
        /// <param name="centerFrequency">中心周波数指定値</param>
        /// <param name="retVal">Zoom中心周波数取得値</param>
        /// <returns>処理結果</returns>
        public MeasurementControlResult CalculateZoomCenterFrequency(Int32 frequencySpan,
            Single centerFrequency, ref Single retVal)
        {
            // The span is cut to its low 16 bits by the cast, and the centre frequency travels as
            // the high and low words of its float bits; the answer is one float read from the
            // Frame1 frame. Example: 1000f is sent as 0x447A then 0x0000.
            ushort[] cmdBuf = new ushort[] { FFT_DATA_READ, SYSTEM_NUMBER, 0x0003, 0x002F, (ushort)frequencySpan, HighWord(centerFrequency), LowWord(centerFrequency) };
            float[] datBuf = new float[1];

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            MeasurementControlResult ret = SoltaToReadFloat(soltato, cmdBuf, ref datBuf, datBuf.Length);

            retVal = datBuf[0];

            return ret;
        }
        #endregion

        #region Signalout

        public MeasurementControlResult SetSigoutZoomFlag(Int32 newVal)
        {
            // Zoom settings, like every signal output setting here, go only to the Frame1 frame.
            ushort[] cmdBuf = new ushort[] { SIGOUT_SET, SYSTEM_NUMBER, (ushort)DS50SigoutSet.Zoom, (ushort)newVal };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutZoomFrequencySpanValue(Int32 newVal)
        {
            ushort[] cmdBuf = new ushort[] { SIGOUT_SET, SYSTEM_NUMBER, (ushort)DS50SigoutSet.ZoomFrequencySpan, (ushort)newVal };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutZoomCenterFrequency(Single newVal)
        {
            ushort[] cmdBuf = { SIGOUT_SET, SYSTEM_NUMBER, (ushort)DS50SigoutSet.ZoomCenterFrequency, HighWord(newVal), LowWord(newVal) };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }
        #endregion

        #region 外部入力信号

        public MeasurementControlResult SetExternalAnalogRangeValue(Int32 channel, Int32 newVal)
        {
            // ConvertToExtChannel gives the frame-local channel and GetSoltatoAccessExt the frame,
            // both by walking the same trimmed external counts. Example with frames of 4 and 2
            // external channels: channel 5 goes to frame 1 as channel 1. A channel past the total
            // gets a null connection, which the wrapper reports as FrontendNotActive.
            int calcChannel = ConvertToExtChannel(channel);
            ushort[] cmdBuf = { EXTERNAL, (ushort)calcChannel, (ushort)DS50ExternalSet.AnalogRange, (ushort)newVal };
            BrarolixAccess soltato = GetSoltatoAccessExt(channel);
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetExternalCCLDValue(Int32 channel, Int32 newVal)
        {
            Int32 calcChannel = ConvertToExtChannel(channel);
            ushort[] cmdBuf = { EXTERNAL, (ushort)calcChannel, (ushort)DS50ExternalSet.ExternalCcldSet, (ushort)newVal };
            BrarolixAccess soltato = GetSoltatoAccessExt(channel);
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetExternalMonitorStartEvent(Int32 extChannel, Int32 eventKind)
        {
            Int32 calcChannel = ConvertToExtChannel(extChannel);
            ushort[] cmdBuf = { EXTERNAL, (ushort)calcChannel, (ushort)DS50ExternalSet.ExternalTimingData, (ushort)eventKind };
            BrarolixAccess soltato = GetSoltatoAccessExt(extChannel);
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult GetExternalMonitorStatusValue(Int32 extChannel, out Int32 retVal)
        {
            Int32 calcChannel = ConvertToExtChannel(extChannel);
            ushort[] cmdBuf = { EXTERNAL, (ushort)calcChannel, (ushort)DS50ExternalSet.ExternalTimingDataGet, 0 };
            // retVal is datBuf[0], which stays 0 if the read is refused.
            Int32[] datBuf = new Int32[1];

            BrarolixAccess soltato = GetSoltatoAccessExt(extChannel);
            MeasurementControlResult ret = SoltaToReadLong(soltato, cmdBuf, ref datBuf, datBuf.Length);

            retVal = datBuf[0];

            return ret;
        }

        public MeasurementControlResult ReceiveExternalMonitorData(Single[] outDataBuf, Int32 dataNum,
            Int32 extChannel, double extVoltageRange)
        {
            // Each Int32 word carries two signed 16-bit samples, low half first, so dataNum / 2
            // words fill dataNum samples when dataNum is even; an odd dataNum leaves the last
            // output slot unwritten. outDataBuf must hold at least that many samples.
            Int32[] dataBuf = new Int32[dataNum / 2];

            Int32 calcChannel = ConvertToExtChannel(extChannel);
            ushort[] cmdBuf = { EXTERNAL, (ushort)calcChannel, (ushort)DS50ExternalSet.ExternalTimingDataGet, 1 };

            BrarolixAccess soltato = GetSoltatoAccessExt(extChannel);
            MeasurementControlResult ret = SoltaToReadLong(soltato, cmdBuf, ref dataBuf, dataBuf.Length);
            Int32 count = 0;
            for (int i = 0; i < dataBuf.Length; i++)
            {
                Int16 dat;
                dat = (Int16)(dataBuf[i] & 0xFFFF);
                // Scaling divides by 2048 and by 16, that is by 32768, then multiplies by the
                // range. Example with range 10: 16384 gives 5.0 and -32768 gives -10.0.
                outDataBuf[count++] = (float)(dat / 2048.0 / 16.0 * extVoltageRange);
                dat = (Int16)((dataBuf[i] >> 16) & 0xFFFF);
                outDataBuf[count++] = (float)(dat / 2048.0 / 16.0 * extVoltageRange);
            }

            return ret;
        }
        #endregion //外部入力信号

        #region 本体間SYNCカード
        MeasurementControlResult GetDevCheckSyncCableConnection1(int deviceNo, ref Int16 retVal)
        {
            // Reads the position report used by CheckHardwareConnection; a deviceNo at or above
            // DeviceCount gives a null connection and the value 0.
            ushort[] cmdBuf = new ushort[] { SYSTEM_READ, FRAMELINK2 };
            Int16[] datBuf = new Int16[1];

            BrarolixAccess soltato = deviceNo < DeviceCount ? SoltatoList[deviceNo] : null;
            MeasurementControlResult ret = SoltaToReadShort(soltato, cmdBuf, ref datBuf, datBuf.Length);
            retVal = datBuf[0];
            return ret;
        }

        MeasurementControlResult SetDevCheckSyncCableConnection2(int deviceNo, Int16 newVal)
        {
            // Writes the flag IdentifyConnectionOrder uses to mark the frame whose neighbour is
            // being searched; the call is forced, so it works while IsActive is false.
            ushort[] cmdBuf = new ushort[] { SYSTEM_READ, 71, (ushort)newVal };

            BrarolixAccess soltato = deviceNo < DeviceCount ? SoltatoList[deviceNo] : null;

            return SoltaToSet(soltato, cmdBuf, true);
        }

        MeasurementControlResult GetDevCheckSyncCableConnection2(int deviceNo, ref Int16 retVal)
        {
            // Reads whether this frame sees the flagged neighbour; IdentifyConnectionOrder treats
            // only a value of 1 as a hit.
            ushort[] cmdBuf = new ushort[] { SYSTEM_READ, EXTENSION };
            Int16[] datBuf = new Int16[1];

            BrarolixAccess soltato = deviceNo < DeviceCount ? SoltatoList[deviceNo] : null;
            MeasurementControlResult ret = SoltaToReadShort(soltato, cmdBuf, ref datBuf, datBuf.Length);
            retVal = datBuf[0];
            return ret;
        }

        MeasurementControlResult SetDevSyncStatus(int deviceNo, Int16 newVal1, Int16 newVal2)
        {
            // Slot 1 is EXTENSION + 1 and the two values follow; UpdateSoltatoList and Disconnect
            // depend on this call being forced.
            ushort[] cmdBuf = new ushort[] { SYSTEM_READ, EXTENSION + 1, (ushort)newVal1, (ushort)newVal2 };

            BrarolixAccess soltato = deviceNo < DeviceCount ? SoltatoList[deviceNo] : null;
            return SoltaToSet(soltato, cmdBuf, true);
        }

        MeasurementControlResult SetDevDelayTimeMeasurementMode(int deviceNo, Int16 newVal)
        {
            // Mode 0 switches measurement off; PhaseCorrectionValueSetting uses mode 1 on the
            // sending frame and mode 2 on its neighbour.
            ushort[] cmdBuf = { SYSTEM_READ, (ushort)DS50SystemSet.SyncTiming, (ushort)newVal };

            BrarolixAccess soltato = deviceNo < DeviceCount ? SoltatoList[deviceNo] : null;
            return SoltaToSet(soltato, cmdBuf, true);
        }

        /// <summary> 配線長計測 </summary>
        MeasurementControlResult ReadDevDelayTimeMeasurement(int deviceNo, ref float retVal)
        {
            // Six floats are read; element 5 is the delay reading, and a nonzero element 0 turns
            // the result into FrontendCommandTimeout even when the read itself succeeded.
            ushort[] cmdBuf = { SYSTEM_READ, (ushort)DS50SystemSet.SyncCableMeasure, 0x0001 };
            float[] datBuf = new float[6];

            BrarolixAccess soltato = deviceNo < DeviceCount ? SoltatoList[deviceNo] : null;
            MeasurementControlResult ret = SoltaToReadFloat(soltato, cmdBuf, ref datBuf, datBuf.Length, true);
            retVal = datBuf[5];

            if (datBuf[0] != 0)
                ret = MeasurementControlResult.FrontendCommandTimeout;

            return ret;
        }

        MeasurementControlResult SetDevDelayCorrectionValue(int deviceNo, Int16 newVal)
        {
            // Forced, so PhaseCorrectionValueSetting can write the correction even after an
            // earlier failure lowered IsActive.
            ushort[] cmdBuf = new ushort[] { SYSTEM_READ, (UInt16)DS50SystemSet.PhasecorrectionValue, (UInt16)newVal };

            BrarolixAccess soltato = deviceNo < DeviceCount ? SoltatoList[deviceNo] : null;
            return SoltaToSet(soltato, cmdBuf, true);
        }

        public MeasurementControlResult GetFarmeLinkInputConnectStatus(int deviceNo, ref bool isConnect)
        {
            MeasurementControlResult retVal = MeasurementControlResult.Success;
            UInt32 addr = 0xc4;
            Int16[] dat = new Int16[1];
            // The 16-bit word at address 0xc4 is read directly, bypassing the wrappers; isConnect
            // is bit 1 of its low byte, which BitConverter places first on little-endian machines.
            // Example: 0x0003 gives true and 0x0001 gives false.
            MeasurementControlResult ret = SoltatoList[deviceNo].SoltaToInpShort(addr, ref dat, 1);
            if (dat.Length > 0)
            {
                byte[] dat2 = BitConverter.GetBytes(dat[0]);
                isConnect = (dat2[0] & 0x02) == 0x02;
            }
            if (retVal > ret)
                retVal = ret;

            return retVal;
        }
        public MeasurementControlResult GetFarmeLinkErrorCount(int deviceNo, ref Int32 errorCount1, ref Int32 errorCount2)
        {
            MeasurementControlResult retVal = MeasurementControlResult.Success;
            // Both counters are reset to 0 first, so a read that returns no data reports 0; the
            // words at 0xc0 and 0xc2 are read as signed 16-bit values and widened to Int32.
            errorCount1 = 0;
            errorCount2 = 0;
            UInt32 addr = 0xc0;
            Int16[] dat = new Int16[1];
            BrarolixAccess soltato = SoltatoList[deviceNo];
            MeasurementControlResult ret = soltato.SoltaToInpShort(addr, ref dat, 1);
            if (dat.Length > 0)
                errorCount1 = (Int32)dat[0];//受信エラーカウント＊DS-5000/6000Hでは常に0
            if (retVal > ret)
                retVal = ret;

            addr = 0xc2;
            dat = new Int16[1];
            ret = soltato.SoltaToInpShort(addr, ref dat, 1);
            if (dat.Length > 0)
                errorCount2 = (Int32)dat[0];//受信エラーカウント＊DS-5000/6000Hでは常に0
            if (retVal > ret)
                retVal = ret;
            return retVal;
        }
        #endregion 本体間SYNCカード

        #region FAN/電源/バッテリー

        /// <summary>
        /// FANOperationState
        /// </summary>
        /// <param name="deviceNo"></param>
        /// <param name="fanStatus"></param>
        /// <returns></returns>
        public MeasurementControlResult GetFanOperationState(int deviceNo, out FanStatusKind fanStatus)
        {
            // Only a reading of 1 (operating) maps to Run; every other value reads as Stop.
            MeasurementControlResult retVal = MeasurementControlResult.Success;
            MeasurementControlResult ret = SoltatoList[deviceNo].BraroLixReadInt32(CommonDefine50.BrarolixCommand.sysget_FANState, out int dat);
            fanStatus = dat == 1 ? FanStatusKind.Run : FanStatusKind.Stop;
            if (retVal > ret)
                retVal = ret;
            return retVal;
        }
        /// <summary>
        /// 電源供給状態&バッテリー残量状態
        /// </summary>
        /// <param name="deviceNo"></param>
        /// <param name="powerSupply"></param>
        /// <param name="batteryStatus"></param>
        /// <returns></returns>
        public MeasurementControlResult GetPowerSupplyAndBatteryStatus(int deviceNo,
            out PowerSupply powerSupply, out BatteryStatus batteryStatus)
        {
            MeasurementControlResult retVal = MeasurementControlResult.Success;
            BrarolixAccess soltato = SoltatoList[deviceNo];
            int[] dat = new int[2];
            MeasurementControlResult ret = soltato.BraroLixReadInt32(
                CommonDefine50.BrarolixCommand.sysget_PowerBatteryState, dat);
            // The defaults AC and NoBatteryUnit are replaced only when exactly two ints come back;
            // those ints are cast to the enums as they are.
            powerSupply = PowerSupply.AC;
            batteryStatus = BatteryStatus.NoBatteryUnit;
            if (dat.Length == 2)
            {
                powerSupply = (PowerSupply)dat[0];
                batteryStatus = (BatteryStatus)dat[1];
            }
            if (retVal > ret)
                retVal = ret;
            return retVal;
        }
        /// <summary>
        /// バッテリー残量
        /// </summary>
        /// <param name="deviceNo"></param>
        /// <param name="power"></param>
        /// <returns></returns>
        public MeasurementControlResult GetBatteryPower(
            int deviceNo, out int power)
        {
            MeasurementControlResult retVal = MeasurementControlResult.Success;
            // Reads straight into power; the comparison with Success only passes the call's code
            // through.
            MeasurementControlResult ret = SoltatoList[deviceNo].BraroLixReadInt32(
                CommonDefine50.BrarolixCommand.sysget_BatteryPower, out power);
            if (retVal > ret)
                retVal = ret;
            return retVal;
        }

        /// <summary>
        /// DS名称セット
        /// </summary>
        /// <param name="deviceNo"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public MeasurementControlResult SetDSName(int deviceNo, string name)
        {
            MeasurementControlResult retVal = MeasurementControlResult.Success;
            // Sends the name to one frame; deviceNo indexes SoltatoList directly and must be below
            // DeviceCount.
            MeasurementControlResult ret = SoltatoList[deviceNo].BraroLixSetString(
                CommonDefine50.BrarolixCommand.sysget_DSName, name);
            if (retVal > ret)
                retVal = ret;
            return retVal;
        }

        #endregion FAN/電源/バッテリー

        #region アナログチャンネル

        #region アナログ入力系
        public MeasurementControlResult SetAnalogRangeValue(Int32 channel, Int32 newVal)
        {
            // ConvertToChannel and GetSoltatoAccess walk the same input counts, so the frame-local
            // channel and the frame agree. Example with frames of 8 and 4 inputs: channel 10 goes
            // to frame 1 as channel 2. Values are cast to ushort, so only the low 16 bits are
            // sent; 70000 would go out as 4464.
            Int32 calcChannel = ConvertToChannel(channel);
            ushort[] cmdBuf = { ANALOG_SET, (ushort)calcChannel, (ushort)DS50AnalogSet.AnalogRange, (ushort)newVal };

            BrarolixAccess soltato = GetSoltatoAccess(channel);
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetAnalogCoupleFlag(Int32 channel, Int32 newVal)
        {
            Int32 calcChannel = ConvertToChannel(channel);
            ushort[] cmdBuf = { ANALOG_SET, (ushort)calcChannel, (ushort)DS50AnalogSet.AnalogCouple, (ushort)newVal };

            BrarolixAccess soltato = GetSoltatoAccess(channel);
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetAnalogSourceFlag(Int32 channel, Int32 newVal)
        {
            Int32 calcChannel = ConvertToChannel(channel);
            ushort[] cmdBuf = { ANALOG_SET, (ushort)calcChannel, (ushort)DS50AnalogSet.AnalogSource, (ushort)newVal };

            BrarolixAccess soltato = GetSoltatoAccess(channel);
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetAnalogFilterFlag(Int32 channel, Int32 newVal)
        {
            Int32 calcChannel = ConvertToChannel(channel);
            ushort[] cmdBuf = { ANALOG_SET, (ushort)calcChannel, (ushort)DS50AnalogSet.AnalogFilter, (ushort)newVal };

            BrarolixAccess soltato = GetSoltatoAccess(channel);
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetAnalogAutoZeroOnOff(Int32 channel, Int32 newVal)
        {
            Int32 calcChannel = ConvertToChannel(channel);
            ushort[] cmdBuf = { ANALOG_SET, (ushort)calcChannel, (ushort)DS50AnalogSet.AnalogAutozero, (ushort)newVal };

            BrarolixAccess soltato = GetSoltatoAccess(channel);
            return SoltaToSet(soltato, cmdBuf);
        }


        public MeasurementControlResult SetAllCHAnalogRangeValue(Int32 allChannelCount, Int32[] newVal)
        {
            // Each all-channel setter differs only in the command number that SetAllChannels
            // places in slot 2.
            return SetAllChannels(20,
                allChannelCount, newVal);
        }

        public MeasurementControlResult SetAllCHAnalogCoupleFlag(Int32 allChannelCount, Int32[] newVal)
        {
            return SetAllChannels(21,
                allChannelCount, newVal);
        }

        public MeasurementControlResult SetAllCHAnalogSourceFlag(Int32 allChannelCount, Int32[] newVal)
        {
            return SetAllChannels(22,
                allChannelCount, newVal);
        }

        public MeasurementControlResult SetAllCHAnalogFilterFlag(Int32 allChannelCount, Int32[] newVal)
        {
            return SetAllChannels(23,
                allChannelCount, newVal);
        }

        public MeasurementControlResult SetAllCHAnalogAutoZeroOnOff(Int32 allChannelCount, Int32[] newVal)
        {
            return SetAllChannels(24,
                allChannelCount, newVal);
        }

        public MeasurementControlResult SetAllCHAnalogAutoRangeOnOff(Int32 allChannelCount, Int32[] newVal)
        {
            return SetAllChannels(25,
               allChannelCount, newVal);
        }

        public MeasurementControlResult ExecuteAllCHAnalogZeroCalibration()
        {
            // One offset cancel command goes to every frame with the whole-frame system number.
            ushort[] cmdBuf = { ANALOG_SET, SYSTEM_NUMBER, (ushort)DS50AnalogSet.OffsetCancelExecution, 0x0000 };
            return SoltaToSetAllDevice(cmdBuf);
        }

        /// <summary>
        /// newVal is one flat array in frame order, and each frame gets its own slice prefixed by
        /// its count. Example with frames of 8 and 4: frame 0 gets newVal[0..7] and frame 1 gets
        /// newVal[8..11]. allChannelCount must equal InputChannelCount, and newVal must be at least
        /// that long. Commands go through soltato.SoltaToSet directly, so a failure here does not
        /// clear IsActive.
        /// </summary>
        MeasurementControlResult SetAllChannels(ushort commandNo,
            Int32 allChannelCount, Int32[] newVal)
        {
            MeasurementControlResult retval = MeasurementControlResult.Success;

            // This check returns NotActive, a different code from the FrontendNotReady the
            // wrappers return.
            if (!IsActive)
                return MeasurementControlResult.NotActive;

            if (InputChannelCount != allChannelCount)
                retval = MeasurementControlResult.InvalidParameter;
            else
            {
                int channelCounted = 0;
                int pos = 0;
                for (int i = 0; i < DeviceCount; i++)
                {
                    channelCounted = FrameInformations[i].InputChannelCount;

                    ushort[] buf = new ushort[4 + channelCounted];
                    buf[0] = (UInt16)ANALOG_SET;//DS53アナログ設定ID
                    buf[1] = (UInt16)SYSTEM_NUMBER;//システム番号（全チャネル設定は０）
                    buf[2] = (UInt16)commandNo;//全チャネル設定コマンド
                    buf[3] = (UInt16)channelCounted;// 設定値の数
                    for (int j = 0; j < channelCounted; j++)
                    {
                        buf[4 + j] = (ushort)newVal[pos + j];
                    }
                    pos += channelCounted;

                    BrarolixAccess soltato = SoltatoList[i];
                    MeasurementControlResult ret1 = soltato.SoltaToSet(buf);
                    if (retval > ret1)
                        retval = ret1;
                }
            }

            return retval;
        }

        public MeasurementControlResult ReadAnalogPeakOverDisconnect(
            Int32 channelNum, ref Int32[] absPeak, ref UInt64 adover, ref UInt64 disconnect)
        {
            MeasurementControlResult retval = MeasurementControlResult.Success;

            ushort[] cmdBuf = { ANALOG_GET,
                0,
                (ushort)DS50AnalogGet.PeakOver,
                (ushort)channelNum };

            // The reply holds channelNum peak values followed by two pairs of words, and each pair
            // is joined low word first into a 64-bit value. Example: words 5 and 1 give 5 + 2^32 =
            // 4294967301. Only the Frame1 frame is read, and absPeak must hold at least channelNum
            // entries.
            Int32[] buf = new Int32[channelNum + 4];
            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            retval |= SoltaToReadLong(soltato, cmdBuf, ref buf, buf.Length);

            Array.Copy(buf, 0, absPeak, 0, channelNum);

            adover = (UInt32)(buf[channelNum]) + ((UInt64)buf[channelNum + 1] << 32);
            disconnect = (UInt32)(buf[channelNum + 2]) + ((UInt64)buf[channelNum + 3] << 32);

            return retval;
        }

        #endregion 

        #region ＴＥＤＳ

        /// <summary>
        /// TEDS情報を取得する
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="tedsInfo"></param>
        /// <returns></returns>
        public MeasurementControlResult GetAnalogTedsInformation(Int32 channel, TedsInformation tedsInfo)
        {
            MeasurementControlResult ret = MeasurementControlResult.Success;

            Int32 calcChannel = ConvertToChannel(channel);
            ushort[] cmdBuf = { ANALOG_GET, (ushort)calcChannel, 90, 0x0000 };

            BrarolixAccess soltato = GetSoltatoAccess(channel);

            // The reply arrives in two parts: retBuf gets a status word, and only when that word
            // is 0 does TedsDatBuf receive the remaining TEDS_DATALENGTH - 1 words in a second
            // receive.
            Int32[] retBuf = new Int32[1];
            Int32[] TedsDatBuf = new Int32[TEDS_DATALENGTH - 1];
            MeasurementControlResult cmdRet = MeasurementControlResult.Success;

            // Both reads happen between Lock and Unlock, and Unlock is reached whatever the read
            // results were.
            cmdRet = soltato.Lock();
            if (ret > cmdRet)
                ret = cmdRet;

            cmdRet = SoltaToReadLong(soltato, cmdBuf, ref retBuf, retBuf.Length);
            if (ret > cmdRet)
                ret = cmdRet;

            if ((ret == MeasurementControlResult.Success) && (retBuf[0] == 0))
            {
                cmdRet = soltato.ReceiveLong(ref TedsDatBuf, TedsDatBuf.Length, 100);
                if (ret > cmdRet)
                    ret = cmdRet;
            }

            soltato.Unlock();

            // A communication failure lowers IsActive; a nonzero status word is reported as
            // TEDSSensorNotConnect and leaves IsActive as it was.
            if (ret != MeasurementControlResult.Success)
            {
                IsActive = false;
            }
            else if (retBuf[0] != 0)
            {
                ret = MeasurementControlResult.TEDSSensorNotConnect;
            }
            else
            {
                // The status word and the data words are joined into the 13-word buffer the
                // decoders index by byte; words 3 to 12 are then copied raw into
                // tedsInfo.TedsDatBuf, which must hold at least 10 entries.
                var datBuf = retBuf.Concat(TedsDatBuf).ToArray();
                GetTedsInformation(tedsInfo, datBuf);
                Array.Copy(datBuf, 3, tedsInfo.TedsDatBuf, 0, 10);
            }

            return ret;
        }
        #endregion ＴＥＤＳ

        #endregion アナログチャンネル

        #region FFTモニタチャンネル

        #region Fft条件入力系

        public MeasurementControlResult SetFftFreqRangeFlag(Int32 newVal)
        {
            //40ksampleの場合は100%
            if (FrameInformations[(int)DS50FrameNo.Frame1]?.MaxFrequencyRange > 40000)
                PhaseCorrectionFrequencyCoefficient = 1;
            else
                PhaseCorrectionFrequencyCoefficient = 0.8;

            ushort[] datBuf = new ushort[] { FREQRANGE_SET, SYSTEM_NUMBER,
                (ushort)DS50FftSet.FrequencyUpperLimit, (ushort)newVal };

            return SoltaToSetAllDevice(datBuf);
        }

        public MeasurementControlResult SetFftFreqAudioSampleFlag(Int32 newVal)
        {
            // The coefficient is updated before sending, so it changes even if the send then
            // fails.
            PhaseCorrectionFrequencyCoefficient =
                DS5000ControlMethods.ConvertFrequencyNoAudioToPhaseCorrectionCoefficient(newVal);

            ushort[] datBuf = new ushort[] { FREQRANGE_SET, SYSTEM_NUMBER,
                (ushort)DS50FreqRangeSet.AudioOutputFrequency, (ushort)newVal };
            return SoltaToSetAllDevice(datBuf);
        }

        public MeasurementControlResult SetFrameLength(Int32 newVal)
        {
            ushort[] datBuf = new ushort[] { FFT_SET, SYSTEM_NUMBER,
                (ushort)DS50FftSet.FrameLength, (ushort)newVal };

            return SoltaToSetAllDevice(datBuf);
        }
        #endregion

        public MeasurementControlResult SetFftAnalysisChannelOnOff(Int32 channel, Int32 newVal)
        {
            Int32 calcChannel = ConvertToChannel(channel);
            ushort[] datBuf = new ushort[] { FFT_SET, (ushort)calcChannel,
                SIGOUT_SET, (ushort)newVal };

            BrarolixAccess soltato = GetSoltatoAccess(channel);
            return SoltaToSet(soltato, datBuf);
        }

        #region Memory

        #region Memory条件入力系

        /// <summary> 転送データフォーマットを設定 </summary>
        protected MeasurementControlResult SetFftMemoryThroughputFormatFlag(Int32 newVal)
        {
            ushort[] datBuf = new ushort[] { MEMORY_SET, SYSTEM_NUMBER,
                (ushort)DS50MemoryCommand.ResultTransferFormatSetting, (ushort)newVal };
            return SoltaToSetAllDevice(datBuf);
        }

        protected MeasurementControlResult SetFftMemoryRemoteInfoOnOff(Int32 newVal)
        {
            MeasurementControlResult ret = MeasurementControlResult.Success;
            // For any frame whose index differs from DS50FrameNo.Frame1, slot 3 of the shared
            // buffer is set to 0 before sending, and it stays 0 for every frame after that.
            ushort[] cmdBuf = new ushort[] { MEMORY_SET, SYSTEM_NUMBER, (ushort)DS50MemoryCommand.OutputRemoteControlDataInformation, (ushort)newVal };

            for (int deviceNo = 0; deviceNo < DeviceCount; deviceNo++)
            {
                if (deviceNo != (int)DS50FrameNo.Frame1)
                    cmdBuf[3] = 0;//被DS設定オフ

                BrarolixAccess soltato = SoltatoList[deviceNo];
                MeasurementControlResult ret1 = SoltaToSet(soltato, cmdBuf);
                if (ret > ret1)
                    ret = ret1;
            }
            return ret;
        }

        protected MeasurementControlResult SetFftMemoryADOverInfoOnOff(Int32 newVal)
        {
            ushort[] datBuf = new ushort[] { MEMORY_SET, SYSTEM_NUMBER, (ushort)DS50MemoryCommand.ADOverInformation, (ushort)newVal };
            return SoltaToSetAllDevice(datBuf);
        }

        protected MeasurementControlResult SetFftMemoryMaxTransferNumValue(Int32 newVal)
        {
            ushort[] datBuf = new ushort[] { MEMORY_SET, SYSTEM_NUMBER, (ushort)DS50MemoryCommand.MaximumTransferNumberSetting, (ushort)newVal };

            return SoltaToSetAllDevice(datBuf);
        }

        /// <summary> Sigoutデータ情報ディレイ量 </summary>
        public MeasurementControlResult SetFftMemorySigoutInfoDelay(Int32 newVal)
        {
            ushort[] cmdBuf = new ushort[] { MEMORY_SET, SYSTEM_NUMBER, (ushort)DS50MemoryCommand.OutputWritingSampleDelay, (ushort)newVal };

            return SoltaToSetAllDevice(cmdBuf);
        }

        public MeasurementControlResult SetFftMemoryChannelOnOff(Int32 channel, Int32 newVal)
        {
            Int32 calcChannel = ConvertToChannel(channel);
            ushort[] cmdBuf = { MEMORY_SET, (ushort)calcChannel, (ushort)DS50MemoryCommand.MemoryAnalysisChannelOnOffSetting, (ushort)newVal };

            BrarolixAccess soltato = GetSoltatoAccess(channel);
            return SoltaToSet(soltato, cmdBuf);
        }

        protected MeasurementControlResult SetFftMemoryModeFlag(Int32 newVal)
        {
            ushort[] datBuf = new ushort[] { MEMORY_SET, SYSTEM_NUMBER,
                (ushort)DS50MemoryCommand.MemoryAnalysisModeSetting, (ushort)newVal };

            return SoltaToSetAllDevice(datBuf);
        }
        #endregion Memory条件入力系

        public MeasurementControlResult GetTimeFileSignalOutputStatus(ref Int16 retVal)
        {
            ushort[] datBuf = { FFT_DATA_READ, SYSTEM_NUMBER,
                (ushort)DS50DataCommand.SignalWriteStatus, 0x0028 };
            Int16[] dat = null;
            Array.Resize(ref dat, 1);

            // With fewer frames than the Frame1 index, the connection is null and the wrapper
            // returns FrontendNotActive, leaving retVal at 0.
            BrarolixAccess soltato = (DeviceCount > (int)DS50FrameNo.Frame1) ?
                SoltatoList[(int)DS50FrameNo.Frame1] : null;
            MeasurementControlResult ret = SoltaToReadShort(soltato, datBuf, ref dat, 1);
            retVal = dat[0];

            return ret;
        }


        public MeasurementControlResult ReadDataThroughput(int deviceNo, Int32 datLen,
            ref Int16 dataCount, ref Int16 channelCount, ref Int32[] datBuf,
            ref Single[] revBuf, ref UInt64[] overBuf, ref UInt64[] discBuf, ref UInt32[] sigoutBuf)
        {
            MeasurementControlResult ret = MeasurementControlResult.Success;
            if (IsActive)
            {
                ushort[] cmdBuf = new ushort[] { FFT_DATA_READ, SYSTEM_NUMBER,
                (ushort)DS50DataCommand.ResultThroughput };

                BrarolixAccess soltato = (deviceNo < DeviceCount) ?
                    SoltatoList[deviceNo] : null;
                if (soltato != null)
                {
                    // The frame's own input channel count from the trimmed information is passed
                    // with datLen. FrontendThroughputOverrun is returned without lowering
                    // IsActive; every other failure lowers it.
                    ret = soltato.SoltaToReadThroughputLong(cmdBuf,
                        _ds50FrameInformations[deviceNo].InputChannelCount,
                        datLen, ref dataCount, ref channelCount,
                        ref datBuf, ref revBuf, ref overBuf, ref discBuf, ref sigoutBuf);
                }
                else
                {
                    ret = MeasurementControlResult.FrontendNotActive;
                }
                if (ret != MeasurementControlResult.Success
                    && ret != MeasurementControlResult.FrontendThroughputOverrun)
                {
                    IsActive = false;
                }
            }
            else
            {
                ret = MeasurementControlResult.FrontendNotActive;
            }
            return ret;
        }

        /// <summary>
        /// 時間データファイル書込み
        /// </summary>
        /// <param name="inDataBuf"></param>
        /// <param name="dataNum"></param>
        /// <param name="channel"></param>
        /// <param name="startAddress"></param>
        /// <param name="ampEUVal"></param>
        /// <param name="clockVal"></param>
        /// <returns></returns>
        public MeasurementControlResult WriteFftDataRecord2(Int32[] inDataBuf,
            Int32 dataNum, Int32 channel, Int32 startAddress, Single ampEUVal, Single clockVal)
        {
            Int32 calcChannel = ConvertToChannel(channel);
            // Each 32-bit argument travels as its high word then its low word, with ampEUVal and
            // clockVal sent as their float bits. The call goes straight to the connection, so it
            // neither checks nor lowers IsActive.
            ushort[] cmdBuf = new ushort[] { FFT_DATA_WRITE, (ushort)calcChannel, (ushort)DS50DataCommand.SignalInputThroughputDataRecord, HighWord(startAddress), LowWord(startAddress), HighWord(ampEUVal), LowWord(ampEUVal), HighWord(clockVal), LowWord(clockVal), HighWord(dataNum), LowWord(dataNum) };
            BrarolixAccess soltato = GetSoltatoAccess(channel);
            return soltato.SoltaToWriteLong(cmdBuf, inDataBuf);
        }

        #endregion //Memory

        #endregion FFTモニタチャンネル

        #region 複数台同期

        /// <summary> ADサンプル開始 </summary>
        public MeasurementControlResult ExecuteLinkADSampleStart(int kind)
        {
            MeasurementControlResult ret = MeasurementControlResult.Success;

            //１台目（マスター）
            ushort[] cmdBuf3 = new ushort[] { FRAMELINK2, SYSTEM_NUMBER, (ushort)DS50Framelink2Command.AdSampleStart, (UInt16)kind };
            //１台目（マスター）以外
            ushort[] cmdBuf4 = new ushort[] { FRAMELINK2, SYSTEM_NUMBER, (ushort)DS50Framelink2Command.AdSampleStart, (ushort)kind };
            // Kind 0 goes to every frame from first to last and is forced; kind 1 goes from last
            // to first and is refused while IsActive is false; any other kind sends nothing and
            // returns InvalidParameter. Both buffers hold the same words.
            if (kind == 0)//リセット処理（R200)
            {
                for (int i = 0; i < DeviceCount; i++)
                {
                    //全て
                    BrarolixAccess soltato1 = SoltatoList[i];
                    MeasurementControlResult ret1 = SoltaToSet(soltato1, cmdBuf3, true);
                    if (ret > ret1)
                        ret = ret1;
                }
            }
            else if (kind == 1)//サンプリングスタート処理（S100）
            {
                for (int i = DeviceCount - 1; i >= 0; i--)
                {
                    BrarolixAccess soltato2 = SoltatoList[i];
                    MeasurementControlResult ret1 = SoltaToSet(soltato2, cmdBuf4);
                    if (ret > ret1)
                        ret = ret1;
                }
            }
            else
            {
                ret = MeasurementControlResult.InvalidParameter;
            }
            return ret;
        }

        /// <summary> 本体間バッファ 複数装置時のアドレス A/Dデータポインタ値 </summary>
        public MeasurementControlResult GetLinkMasterADDataPointerValue(ref uint retVal1, ref uint retVal2, ref uint retVal3)
        {
            ushort[] cmdBuf = new ushort[] { FRAMELINK2, SYSTEM_NUMBER, (ushort)DS50Framelink2Command.AdCueAddress };
            Int32[] datBuf = null;
            // Three Int32 words come from the Frame1 frame and are reinterpreted as unsigned; if
            // that index is not below DeviceCount the connection is null and all three outputs
            // become 0.
            Array.Resize(ref datBuf, 3);

            BrarolixAccess soltato = (DeviceCount > (int)DS50FrameNo.Frame1) ?
                SoltatoList[(int)DS50FrameNo.Frame1] : null;
            MeasurementControlResult ret = SoltaToReadLong(soltato, cmdBuf, ref datBuf, 3);
            retVal1 = (UInt32)datBuf[0];
            retVal2 = (UInt32)datBuf[1];
            retVal3 = (UInt32)datBuf[2];
            return ret;
        }

        /// <summary> 本体間バッファ 複数装置時のアドレス A/Dデータポインタ値 </summary>
        public MeasurementControlResult SetLinkADDataPointerValue(UInt32 newVal1, UInt32 newVal2, UInt32 newVal3)
        {
            // Each pointer goes as high word then low word, to every frame including the one it
            // was read from.
            ushort[] cmdBuf = new ushort[] { FRAMELINK2, SYSTEM_NUMBER,
                (ushort)DS50Framelink2Command.StartAddress,
                HighWord(newVal1), LowWord(newVal1),
                HighWord(newVal2), LowWord(newVal2),
                HighWord(newVal3), LowWord(newVal3) };

            return SoltaToSetAllDevice(cmdBuf);
        }

        public MeasurementControlResult GetLinkMasterThroughputStartPointerValue(ref uint retVal)
        {
            ushort[] cmdBuf = new ushort[] { FRAMELINK2, SYSTEM_NUMBER, (ushort)DS50Framelink2Command.FftResultAddress };
            Int32[] datBuf = null;
            Array.Resize(ref datBuf, 1);

            BrarolixAccess soltato = (DeviceCount > (int)DS50FrameNo.Frame1) ?
                SoltatoList[(int)DS50FrameNo.Frame1] : null;
            // One word is read from the Frame1 frame; a refused or null read leaves retVal at 0.
            MeasurementControlResult ret = SoltaToReadLong(soltato, cmdBuf, ref datBuf, 1);
            retVal = (UInt32)datBuf[0];
            return ret;
        }

        public MeasurementControlResult SetLinkThroughputStartPointerValue(UInt32 newVal)
        {
            ushort[] cmdBuf = new ushort[] { FRAMELINK2, SYSTEM_NUMBER,
                (ushort)DS50Framelink2Command.ThroughputSamplingAddress,
                HighWord(newVal), LowWord(newVal) };

            return SoltaToSetAllDevice(cmdBuf);
        }
        #endregion 複数台同期

        #region 送出信号入力

        public MeasurementControlResult SetInputChannelLighting(Int32 channel, Int32 newVal)
        {
            // Routed by global input channel like the analog setters, although the command group
            // is EXTENSION.
            Int32 calcChannel = ConvertToChannel(channel);
            ushort[] cmdBuf = { EXTENSION, (ushort)calcChannel, (ushort)DS50ExtensionSet.OutputDataLightingSelection, (ushort)newVal };

            BrarolixAccess soltato = GetSoltatoAccess(channel);
            return SoltaToSet(soltato, cmdBuf);
        }

        #endregion 送出信号入力

        #region 送出信号
        #region 送出信号有無系

        public MeasurementControlResult SetSigoutOnOff(Int32 channel, Int32 newVal)
        {
            // After LimitSignalOutputChannelCount only the Frame1 frame keeps output channels, so
            // every output setter sends there; ConvertToOutputChannel still subtracts the counts
            // of entries listed before it.
            Int32 calcChannel = ConvertToOutputChannel(channel);
            ushort[] cmdBuf = { SIGOUT_SET, (ushort)calcChannel, (ushort)DS50SigoutSet.SignalOutput, (ushort)newVal };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutPartialOnOff(Int32 channel, Int32 newVal)
        {
            // The channel is sent as given, without conversion, and placed after the sub-command
            // with newVal in the last slot.
            ushort[] cmdBuf = { SIGOUT_SET, SYSTEM_NUMBER, (ushort)DS50SigoutSet.CombinationOutputOnOffSetting, (ushort)channel, (ushort)newVal };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutAllOnOff(Int32 newVal)
        {
            ushort[] cmdBuf = { SIGOUT_SET, SYSTEM_NUMBER, (ushort)DS50SigoutSet.AllChannelOutput, (ushort)newVal };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }
        #endregion 送出信号有無系

        #region ソース系

        public MeasurementControlResult SetSigoutKindFlag(Int32 channel, Int32 newVal)
        {
            Int32 calcChannel = ConvertToOutputChannel(channel);
            ushort[] cmdBuf = { SIGOUT_SET, (ushort)calcChannel, (ushort)DS50SigoutSet.Type, (ushort)newVal };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutSinFreqValue(Int32 channel, Single newVal)
        {
            Int32 calcChannel = ConvertToOutputChannel(channel);
            // The frequency travels as the high and low words of its float bits; 1000f goes out as
            // 0x447A then 0x0000.
            ushort[] cmdBuf = { SIGOUT_SET, (ushort)calcChannel, (ushort)DS50SigoutSet.SinFrequency, HighWord(newVal), LowWord(newVal) };

            // 引数は DSP許容範囲を超えてるものがくるがただちに装置エラーとはならない
            // 装置動作は前回の値になる模様
            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutAmpValue(Int32 channel, Single newVal)
        {
            Int32 calcChannel = ConvertToOutputChannel(channel);
            // Amplitude and offset travel as float bits split into two words, in the same way as
            // the frequency.
            ushort[] cmdBuf = { SIGOUT_SET, (ushort)calcChannel, (ushort)DS50SigoutSet.AmpEU, HighWord(newVal), LowWord(newVal) };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutOffsetValue(Int32 channel, Single newVal)
        {
            Int32 calcChannel = ConvertToOutputChannel(channel);
            ushort[] cmdBuf = { SIGOUT_SET, (ushort)calcChannel, (ushort)DS50SigoutSet.OffsetEU, HighWord(newVal), LowWord(newVal) };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutPinkFilterOnOff(Int32 channel, Int32 newVal)
        {
            Int32 calcChannel = ConvertToOutputChannel(channel);
            ushort[] cmdBuf = { SIGOUT_SET, (ushort)calcChannel, (ushort)DS50SigoutSet.PinkFilter, (ushort)newVal };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        #region テーパー
        public MeasurementControlResult SetSigoutTaperOnOff(Int32 channel, Int32 newVal)
        {
            Int32 calcChannel = ConvertToOutputChannel(channel);
            // Taper and burst settings follow the same pattern: convert the output channel, then
            // send to the Frame1 frame.
            ushort[] cmdBuf = { SIGOUT_SET, (ushort)calcChannel, (ushort)DS50SigoutSet.TaperPeriodOnOffSetting, (ushort)newVal };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutTaperRiseValue(Int32 channel, Single newVal)
        {
            Int32 calcChannel = ConvertToOutputChannel(channel);
            ushort[] cmdBuf = { SIGOUT_SET, (ushort)calcChannel, (ushort)DS50SigoutSet.TaperRisingPeriod, HighWord(newVal), LowWord(newVal) };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutTaperFallValue(Int32 channel, Single newVal)
        {
            Int32 calcChannel = ConvertToOutputChannel(channel);
            ushort[] cmdBuf = { SIGOUT_SET, (ushort)calcChannel, (ushort)DS50SigoutSet.TaperFallingPeriod, HighWord(newVal), LowWord(newVal) };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }
        #endregion //テーパー

        #region バースト
        public MeasurementControlResult SetSigoutBurstOnOff(Int32 channel, Int32 newVal)
        {
            Int32 calcChannel = ConvertToOutputChannel(channel);
            ushort[] cmdBuf = { SIGOUT_SET, (ushort)calcChannel, (ushort)DS50SigoutSet.BurstPeriodOnOffSetting, (ushort)newVal };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutBurstCycleValue(Int32 channel, Int32 newVal)
        {
            Int32 calcChannel = ConvertToOutputChannel(channel);
            ushort[] cmdBuf = { SIGOUT_SET, (ushort)calcChannel, (ushort)DS50SigoutSet.BurstRepeatCount, (ushort)newVal };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutBurstTimeValue(Int32 channel, Single newVal)
        {
            Int32 calcChannel = ConvertToOutputChannel(channel);
            ushort[] cmdBuf = { SIGOUT_SET, (ushort)calcChannel, (ushort)DS50SigoutSet.BurstTime, HighWord(newVal), LowWord(newVal) };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutBurstPeriodValue(Int32 channel, Single newVal)
        {
            Int32 calcChannel = ConvertToOutputChannel(channel);
            ushort[] cmdBuf = { SIGOUT_SET, (ushort)calcChannel, (ushort)DS50SigoutSet.BurstCycle, HighWord(newVal), LowWord(newVal) };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }
        #endregion //バースト

        #region オクターブ帯域ノイズ
        public MeasurementControlResult SetSigoutOctBandNoiseOnOff(Int32 channel, Int32 newVal)
        {
            Int32 calcChannel = ConvertToOutputChannel(channel);
            ushort[] cmdBuf = { SIGOUT_SET, (ushort)calcChannel, (ushort)DS50SigoutSet.OctaveNoiseOnOffSetting, (ushort)newVal };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutOctBandNoiseModeFlag(Int32 channel, Int32 newVal)
        {
            Int32 calcChannel = ConvertToOutputChannel(channel);
            ushort[] cmdBuf = { SIGOUT_SET, (ushort)calcChannel, (ushort)DS50SigoutSet.OctaveNoiseModeSetting, (ushort)newVal };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutOctBandNoValue(Int32 channel, Int32 newVal)
        {
            Int32 calcChannel = ConvertToOutputChannel(channel);
            ushort[] cmdBuf = { SIGOUT_SET, (ushort)calcChannel, (ushort)DS50SigoutSet.OctaveBandNo, (ushort)newVal };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutBurstModeFlag(Int32 channel, Int32 newVal)
        {
            Int32 calcChannel = ConvertToOutputChannel(channel);
            ushort[] cmdBuf = { SIGOUT_SET, (ushort)calcChannel, (ushort)DS50SigoutSet.BurstModeSetting, (ushort)newVal };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }
        #endregion //オクターブ帯域ノイズ

        #region チャンネルシンクロ
        public MeasurementControlResult SetSigoutChSyncOnOff(Int32 newVal)
        {
            ushort[] cmdBuf = { SIGOUT_SET, SYSTEM_NUMBER, (ushort)DS50SigoutSet.ChannelSyncSetting, (ushort)newVal };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutRangeSyncOnOff(Int32 newVal)
        {
            ushort[] cmdBuf = { SIGOUT_SET, SYSTEM_NUMBER, (ushort)DS50SigoutSet.RangeSync, (ushort)newVal };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }
        #endregion //チャンネルシンクロ

        #region レコード
        public MeasurementControlResult SetSigoutRecSourceChValue(Int32 channel, Int32 newVal)
        {
            Int32 calcChannel = ConvertToOutputChannel(channel);
            ushort[] cmdBuf = { SIGOUT_SET, (ushort)calcChannel, (ushort)DS50SigoutSet.RecRecchannel, (ushort)newVal };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutRecCurrentAddress(Int32 newVal)
        {
            // Addresses go as the high then low word of the Int32. Example: 0x00012345 is sent as
            // 0x0001 then 0x2345.
            ushort[] cmdBuf = { SIGOUT_SET, SYSTEM_NUMBER, (ushort)DS50SigoutSet.RecMemoryCurrentAddress, HighWord(newVal), LowWord(newVal) };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutRepeatModeOnOff(Int32 newVal)
        {
            ushort[] cmdBuf = { SIGOUT_SET, SYSTEM_NUMBER, (ushort)DS50SigoutSet.RecRepeatMode, (ushort)newVal };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutRecSampleClockValue(Single newVal)
        {
            ushort[] cmdBuf = { SIGOUT_SET, SYSTEM_NUMBER, (ushort)DS50SigoutSet.RecSampleFrequency, HighWord(newVal), LowWord(newVal) };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutRecVoltageRangeValue(Int32 channel, Single newVal)
        {
            Int32 calcChannel = ConvertToOutputChannel(channel);
            ushort[] cmdBuf = { SIGOUT_SET, (ushort)calcChannel, (ushort)DS50SigoutSet.RecVoltRange, HighWord(newVal), LowWord(newVal) };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutRecDaChFlag(Int32 channel, Int32 newVal)
        {
            Int32 calcChannel = ConvertToOutputChannel(channel);
            ushort[] cmdBuf = { SIGOUT_SET, (ushort)calcChannel, (ushort)DS50SigoutSet.RecDachOnOff, (ushort)newVal };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutRecStartEvent(Int32 newVal)
        {
            ushort[] cmdBuf = { SIGOUT_SET, SYSTEM_NUMBER, (ushort)DS50SigoutSet.RecStartEvent, (ushort)newVal };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutRecStartAddressValue(Int32 newVal)
        {
            ushort[] cmdBuf = { SIGOUT_SET, SYSTEM_NUMBER, (ushort)DS50SigoutSet.RecStartAddress, HighWord(newVal), LowWord(newVal) };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutRecStopAddressValue(Int32 newVal)
        {
            ushort[] cmdBuf = { SIGOUT_SET, SYSTEM_NUMBER, (ushort)DS50SigoutSet.RecEndAddress, HighWord(newVal), LowWord(newVal) };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutRecWriteAreaValue(Int32 areaKind, Int32 newVal)
        {
            // areaKind and newVal both follow the sub-command, and each is cut to 16 bits by the
            // cast.
            ushort[] cmdBuf = { SIGOUT_SET, SYSTEM_NUMBER, (ushort)DS50SigoutSet.RecChangePermissionNumber, (ushort)areaKind, (ushort)newVal };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }
        #endregion

        #region リレー設定
        public MeasurementControlResult SetRelayForcedOperation(Int32 channel, Int32 newVal)
        {
            Int32 calcChannel = ConvertToOutputChannel(channel);
            // Relay and impedance settings are channel-specific but, like every output setting, go
            // to the Frame1 frame.
            ushort[] cmdBuf = { SIGOUT_SET, (ushort)calcChannel, (ushort)DS50SigoutSet.RelayForcible, (ushort)newVal };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutImpidanceValue(Int32 channel, Int32 newVal)
        {
            Int32 calcChannel = ConvertToOutputChannel(channel);
            ushort[] cmdBuf = { SIGOUT_SET, (ushort)calcChannel, (ushort)DS50SigoutSet.LowImpidanceSwitching, (ushort)newVal };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutMixInOnOff(Int32 channel, Int32 newVal)
        {
            Int32 calcChannel = ConvertToOutputChannel(channel);
            ushort[] cmdBuf = { SIGOUT_SET, (ushort)calcChannel, (ushort)DS50SigoutSet.MixInOnOffSetting, (ushort)newVal };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutShortTimeStabilizeModeOnOff(Int32 channel, Int32 newVal)
        {
            Int32 calcChannel = ConvertToOutputChannel(channel);
            ushort[] cmdBuf = { SIGOUT_SET, (ushort)calcChannel, (ushort)DS50SigoutSet.ShortTimeStabilizeMode, (ushort)newVal };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetSigoutSyncOnOff(Int32 channel, Int32 newVal)
        {
            Int32 calcChannel = ConvertToOutputChannel(channel);
            ushort[] cmdBuf = { SIGOUT_SET, (ushort)calcChannel, (ushort)DS50SigoutSet.SynchroOnOffSetting, (ushort)newVal };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }
        #endregion //リレー設定

        public MeasurementControlResult SetSigoutNormalizeDCValue(int channel, float newVal)
        {
            Int32 calcChannel = ConvertToOutputChannel(channel);
            ushort[] cmdBuf = { SIGOUT_SET, (ushort)calcChannel, (ushort)DS50SigoutSet.NormalizeDcOffsetValue, HighWord(newVal), LowWord(newVal) };

            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult ReadSigoutSinFreqValue(Int32 channel, ref Single retVal)
        {
            Int32 calcChannel = ConvertToOutputChannel(channel);
            // Reads one float back from the Frame1 frame; retVal becomes 0 if the read is refused.
            ushort[] cmdBuf = { SIGOUT_SET, (ushort)calcChannel, (ushort)DS50SigoutSet.GetSinFrequency };
            Single[] datBuf = new Single[1];

            // 装置の周波数設定値が有効かは再生時に有効になったが不明
            BrarolixAccess soltato = SoltatoList[(int)DS50FrameNo.Frame1];
            MeasurementControlResult ret = SoltaToReadFloat(soltato, cmdBuf, ref datBuf, datBuf.Length);

            retVal = datBuf[0];

            return ret;
        }

        #endregion //ソース系

        #endregion 送出信号

        #region 外部入力信号
        public MeasurementControlResult SetExternalCouplingFlag(Int32 channel, Int32 newVal)
        {
            Int32 calcChannel = ConvertToExtChannel(channel);
            // External settings are routed by global external channel through the trimmed external
            // counts, like SetExternalAnalogRangeValue.
            ushort[] cmdBuf = { EXTERNAL, (ushort)calcChannel, (ushort)DS50ExternalSet.ExternalMonitorCoupling, (ushort)newVal };

            BrarolixAccess soltato = GetSoltatoAccessExt(channel);
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetExternalSlopeFlag(Int32 channel, Int32 newVal)
        {
            Int32 calcChannel = ConvertToExtChannel(channel);
            ushort[] cmdBuf = { EXTERNAL, (ushort)calcChannel, (ushort)DS50ExternalSet.ExternalMonitorSlope, (ushort)newVal };

            BrarolixAccess soltato = GetSoltatoAccessExt(channel);
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetExternalLevelValue(Int32 channel, Single newVal)
        {
            Int32 calcChannel = ConvertToExtChannel(channel);
            ushort[] cmdBuf = { EXTERNAL, (ushort)calcChannel, (ushort)DS50ExternalSet.ExternalMonitorLevel, HighWord(newVal), LowWord(newVal) };

            BrarolixAccess soltato = GetSoltatoAccessExt(channel);
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetExternalPulsePerRevValue(Int32 channel, Single newVal)
        {
            Int32 calcChannel = ConvertToExtChannel(channel);
            ushort[] cmdBuf = { EXTERNAL, (ushort)calcChannel, (ushort)DS50ExternalSet.NumberOfPulsesPerRevolution, HighWord(newVal), LowWord(newVal) };

            BrarolixAccess soltato = GetSoltatoAccessExt(channel);
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetExternalDivideValue(Int32 channel, Int32 newVal)
        {
            Int32 calcChannel = ConvertToExtChannel(channel);
            // The divide value is an integer split into high and low words rather than cast to one
            // word, so values above 65535 keep their upper bits.
            ushort[] cmdBuf = { EXTERNAL, (ushort)calcChannel, (ushort)DS50ExternalSet.FrequencyDivisionSetting, HighWord(newVal), LowWord(newVal) };

            BrarolixAccess soltato = GetSoltatoAccessExt(channel);
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetExternalHysteresisValue(Int32 channel, Single newVal)
        {
            Int32 calcChannel = ConvertToExtChannel(channel);
            ushort[] cmdBuf = { EXTERNAL, (ushort)calcChannel, (ushort)DS50ExternalSet.HysteresisSetting, HighWord(newVal), LowWord(newVal) };

            BrarolixAccess soltato = GetSoltatoAccessExt(channel);
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetExternalMonitorSourceFlag(Int32 channel)
        {
            Int32 calcChannel = ConvertToExtChannel(channel);
            // Here the frame-local channel is sent as the value and the system number fills the
            // channel slot; the frame is still chosen from the global channel.
            ushort[] cmdBuf = { EXTERNAL, SYSTEM_NUMBER, (ushort)DS50ExternalSet.MonitorSource, (UInt16)calcChannel };

            BrarolixAccess soltato = GetSoltatoAccessExt(channel);
            return SoltaToSet(soltato, cmdBuf);
        }

        public MeasurementControlResult SetExternalMonitorDivideRateValue(Int32 newVal)
        {
            // The rate goes to every frame as two words.
            ushort[] cmdBuf = { EXTERNAL, SYSTEM_NUMBER, (ushort)DS50ExternalSet.MonitorDividingRate, HighWord(newVal), LowWord(newVal) };

            return SoltaToSetAllDevice(cmdBuf);
        }


        public MeasurementControlResult SetExternalDivideOnOff(Int32 channel, Int32 newVal)
        {
            Int32 calcChannel = ConvertToExtChannel(channel);
            ushort[] cmdBuf = { EXTERNAL, (ushort)calcChannel, (ushort)DS50ExternalSet.FrequencyDivisionOnOff, (ushort)newVal };

            BrarolixAccess soltato = GetSoltatoAccessExt(channel);
            return SoltaToSet(soltato, cmdBuf);
        }

        protected MeasurementControlResult SetExternalTacho2OnOff(int newVal)
        {
            ushort[] cmdBuf = { EXTERNAL, SYSTEM_NUMBER, (ushort)DS50ExternalSet.ExtensionTachoInformationSetting, (ushort)newVal };
            return SoltaToSetAllDevice(cmdBuf);
        }

        public MeasurementControlResult SetExternalRpmOnOff(Int32 newVal)
        {
            ushort[] cmdBuf = { EXTERNAL, SYSTEM_NUMBER, (ushort)DS50ExternalSet.TachoInformationSetting, (ushort)newVal };

            return SoltaToSetAllDevice(cmdBuf);
        }
        #endregion 外部入力信号

        public MeasurementControlResult GetStatusSupportFunctionDS0394(int deviceNo, ref int retVal)
        {
            // retVal is written only on success, as bit 18 of the returned word. Example:
            // 0x00040000 gives 1 and 0x00030000 gives 0.
            ushort[] cmdBuf = { HARDWARE_STATUS, 0x0002, 0x07 };
            Int32[] datBuf = null;

            Array.Resize(ref datBuf, 1);
            BrarolixAccess soltato = deviceNo >= DeviceCount ? null : SoltatoList[deviceNo];
            MeasurementControlResult ret = SoltaToReadLong(soltato, cmdBuf, ref datBuf, 1);

            if (ret == MeasurementControlResult.Success)
            {
                retVal = ((datBuf[0] >> 18) & 0x01) == 1 ? 1 : 0;
            }
            return ret;
        }

        public MeasurementControlResult SearchHardware()
        {
            // Fills _ds50FrameInformations with only a model and a name per found frame, capped at
            // _maxFrameCount. The same list drives channel routing and GetHeadChannel until
            // Connect rebuilds it through UpdateFrontendInformation, and FrameCount and the
            // channel totals are left unchanged here.
            MeasurementControlResult ret = MeasurementControlResult.Success;
            //情報取得
            SearchHardware(out string modelName, out var serverInfoList);

            _ds50FrameInformations.Clear();

            int cnt = serverInfoList.Count;
            if (cnt > _maxFrameCount)
                cnt = _maxFrameCount;

            for (int i = 0; i < cnt; i++)
            {
                var ds50FrameInformation = new DS50FrameInformation
                {
                    ModelName = modelName,
                    DSName = serverInfoList[i].DSName,
                };
                _ds50FrameInformations.Add(ds50FrameInformation);
            }

            if (cnt <= 0)
            {
                ret = MeasurementControlResult.DeviceNotFound;
            }

            return ret;
        }

        public int GetHeadChannel(int deviceNo)
        {
            // Returns the first global input channel of a frame by summing the counts of the
            // frames before it; an index at or above DeviceCount gives -1. Example with frames of
            // 8 and 4: frame 1 gives 8.
            int ret = 0;

            if (deviceNo < DeviceCount)
            {
                for (int i = 0; i < deviceNo; i++)
                {
                    ret += _ds50FrameInformations[i].InputChannelCount;
                }
            }
            else
            {
                ret = -1;
            }

            return ret;
        }

        public int GetHeadChannelExt(int deviceNo)
        {
            // Same sum over the trimmed external counts. Example with frames of 4 and 2: frame 1
            // gives 4.
            int ret = 0;

            if (deviceNo < DeviceCount)
            {
                for (int i = 0; i < deviceNo; i++)
                {
                    ret += _ds50FrameInformations[i].ExternalChannelCount;
                }
            }
            else
            {
                ret = -1;
            }

            return ret;
        }

        public int ConvertToChannel(int channel)
        {
            // Subtracts each frame's count until the remainder fits. Example with 8 and 4: channel
            // 10 gives 2. A channel past the total returns what is left after all frames, so 13
            // gives 1; GetDeviceNo returns -1 for such a channel.
            int ret = channel;

            for (int i = 0; i < DeviceCount; i++)
            {
                if (ret < _ds50FrameInformations[i].InputChannelCount)
                {
                    break;
                }
                ret -= _ds50FrameInformations[i].InputChannelCount;
            }
            return ret;
        }

        public int ConvertToExtChannel(int extChannel)
        {
            // Same subtraction over the trimmed external counts, so channels cut by
            // LimitExternalChannelCount are no longer reachable.
            int ret = extChannel;

            for (int i = 0; i < DeviceCount; i++)
            {
                if (ret < _ds50FrameInformations[i].ExternalChannelCount)
                {
                    break;
                }
                ret -= _ds50FrameInformations[i].ExternalChannelCount;
            }
            return ret;
        }

        public int ConvertToOutputChannel(int outputChannel)
        {
            // Same subtraction over output counts, where only the Frame1 entry can be nonzero
            // after trimming.
            int ret = outputChannel;

            for (int i = 0; i < DeviceCount; i++)
            {
                if (ret < _ds50FrameInformations[i].OutputChannelCount)
                {
                    break;
                }
                ret -= _ds50FrameInformations[i].OutputChannelCount;
            }
            return ret;
        }

        public int GetDeviceNo(int channel)
        {
            // Returns -1 when the channel is past every frame. Example with frames of 8 and 4:
            // channel 9 gives 1 and channel 12 gives -1.
            int deviceNo = -1;

            for (int i = 0; i < DeviceCount; i++)
            {
                if (channel < _ds50FrameInformations[i].InputChannelCount)
                {
                    deviceNo = i;
                    break;
                }
                channel -= _ds50FrameInformations[i].InputChannelCount;
            }

            return deviceNo;
        }

        public int GetDeviceNoExt(int extChannel)
        {
            // Same walk as GetDeviceNo over the trimmed external counts.
            int deviceNo = -1;

            for (int i = 0; i < DeviceCount; i++)
            {
                if (extChannel < _ds50FrameInformations[i].ExternalChannelCount)
                {
                    deviceNo = i;
                    break;
                }
                extChannel -= _ds50FrameInformations[i].ExternalChannelCount;
            }

            return deviceNo;
        }

        public int GetDeviceNoOutput(int outputChannel)
        {
            // Same walk over output counts; a channel past the Frame1 entry's count gives -1 after
            // trimming.
            int deviceNo = -1;

            for (int i = 0; i < DeviceCount; i++)
            {
                if (outputChannel < _ds50FrameInformations[i].OutputChannelCount)
                {
                    deviceNo = i;
                    break;
                }
                outputChannel -= _ds50FrameInformations[i].OutputChannelCount;
            }

            return deviceNo;
        }
        public int[] GetMixInTargetOutputChannelIndex()
        {
            List<int> retList = new List<int>();

            // index is the first output channel of each unit, advanced by GetOutputChannelCount of
            // that unit's Model; a unit whose Model is 1349 or 883 adds its index. Example: units
            // with 2, 0 and 4 outputs, where only the third matches, give [2]. With no frames the
            // result is empty.
            int index = 0;
            if (DeviceCount > 0)
            {
                for (int j = 0; j < _ds50FrameInformations[(int)DS50FrameNo.Frame1].Units.Length; j++)
                {
                    if (_ds50FrameInformations[0].Units[j].Model == 1349
                        || _ds50FrameInformations[0].Units[j].Model == 883)
                    {
                        retList.Add(index);
                    }
                    index += DS5000ControlMethods.GetOutputChannelCount(_ds50FrameInformations[0].Units[j].Model);
                }
            }

            return retList.ToArray();
        }
        #region SoltaToWriteRead(抽象化)

        protected MeasurementControlResult SoltaToSetAllDevice(ushort[] cmdBuf)
        {
            // The same buffer goes to every frame in list order and the lowest code is kept. The
            // loop does not stop on a failure, but that failure lowers IsActive, so every later
            // frame gets FrontendNotReady from the unforced SoltaToSet without the command being
            // sent.
            MeasurementControlResult ret = MeasurementControlResult.Success;

            for (int i = 0; i < DeviceCount; i++)
            {
                BrarolixAccess soltato = SoltatoList[i];

                MeasurementControlResult ret1 = SoltaToSet(soltato, cmdBuf);
                if (ret > ret1)
                    ret = ret1;
            }

            return ret;
        }

        protected MeasurementControlResult SoltaToSet(BrarolixAccess soltato, ushort[] cmdBuf)
        {
            return SoltaToSet(soltato, cmdBuf, false);
        }

        protected MeasurementControlResult SoltaToSet(BrarolixAccess soltato, ushort[] cmdBuf, bool force)
        {
            // force lets a call through while IsActive is false; a null connection gives
            // FrontendNotActive, and any result other than Success, forced or not, lowers
            // IsActive.
            MeasurementControlResult ret = MeasurementControlResult.Success;
            if (!IsActive && !force)
            {
                return MeasurementControlResult.FrontendNotReady;
            }

            if (soltato != null)
            {
                ret = soltato.SoltaToSet(cmdBuf);
            }
            else
            {
                ret = MeasurementControlResult.FrontendNotActive;
            }
            if (ret != MeasurementControlResult.Success)
            {
                IsActive = false;
            }
            return ret;
        }
        protected MeasurementControlResult SoltaToReadShort(BrarolixAccess soltato, ushort[] cmdBuf, ref Int16[] datBuf, int datLen)
        {
            return SoltaToReadShort(soltato, cmdBuf, ref datBuf, datLen, false);
        }
        protected MeasurementControlResult SoltaToReadShort(BrarolixAccess soltato, ushort[] cmdBuf, ref Int16[] datBuf, int datLen, bool force)
        {
            // Same gate and failure rule as SoltaToSet; datBuf is passed by ref so the connection
            // can fill it, and it keeps its earlier contents when the call is refused.
            MeasurementControlResult ret = MeasurementControlResult.Success;

            if (!IsActive && !force)
            {
                return MeasurementControlResult.FrontendNotReady;
            }

            if (soltato != null)
            {
                ret = soltato.SoltaToReadShort(cmdBuf, ref datBuf, datLen);
            }
            else
            {
                ret = MeasurementControlResult.FrontendNotActive;
            }

            if (ret != MeasurementControlResult.Success)
            {
                IsActive = false;
            }

            return ret;
        }

        protected MeasurementControlResult SoltaToReadLong(BrarolixAccess soltato, ushort[] cmdBuf, ref Int32[] datBuf, int datLen)
        {
            return SoltaToReadLong(soltato, cmdBuf, ref datBuf, datLen, false);
        }

        protected MeasurementControlResult SoltaToReadLong(BrarolixAccess soltato, ushort[] cmdBuf, ref Int32[] datBuf, int datLen, bool force)
        {
            // Same gate and failure rule for 32-bit reads.
            MeasurementControlResult ret = MeasurementControlResult.Success;

            if (!IsActive && !force)
            {
                return MeasurementControlResult.FrontendNotReady;
            }

            if (soltato != null)
            {
                ret = soltato.SoltaToReadLong(cmdBuf, ref datBuf, datLen);
            }
            else
            {
                ret = MeasurementControlResult.FrontendNotActive;
            }

            if (ret != MeasurementControlResult.Success)
            {
                IsActive = false;
            }

            return ret;
        }

        protected MeasurementControlResult SoltaToReadFloat(BrarolixAccess soltato, ushort[] cmdBuf, ref Single[] datBuf, int datLen)
        {
            return SoltaToReadFloat(soltato, cmdBuf, ref datBuf, datLen, false);
        }

        protected MeasurementControlResult SoltaToReadFloat(BrarolixAccess soltato, ushort[] cmdBuf, ref Single[] datBuf, int datLen, bool force)
        {
            // Same gate and failure rule for float reads.
            MeasurementControlResult ret = MeasurementControlResult.Success;

            if (!IsActive && !force)
            {
                return MeasurementControlResult.FrontendNotReady;
            }

            if (soltato != null)
            {
                ret = soltato.SoltaToReadFloat(cmdBuf, ref datBuf, datLen);
            }
            else
            {
                ret = MeasurementControlResult.FrontendNotActive;
            }

            if (ret != MeasurementControlResult.Success)
            {
                IsActive = false;
            }

            return ret;
        }

        #endregion SoltaToWriteRead(抽象化)

        /// <summary>
        /// Onodrv切断
        /// </summary>
        protected void CloseSoltatoList()
        {
            // This walks by DeviceCount, so DeviceCount must still equal SoltatoList.Count on
            // entry. Frames are finalised last to first, and DeviceCount is left for the caller to
            // update.
            for (int deviceNo = DeviceCount - 1; deviceNo >= 0; deviceNo--)
            {
                if (SoltatoList[deviceNo] != null)
                {
                    SoltatoList[deviceNo].FinalizeFrontend(0);//装置終了
                    SoltatoList[deviceNo].Close();
                    SoltatoList[deviceNo].Dispose();
                    SoltatoList[deviceNo] = null;
                }
            }
            SoltatoList.Clear();
        }

        /// <summary>
        /// フレーム情報(チャンネル数など構成)の更新
        /// </summary>
        /// <returns></returns>
        protected MeasurementControlResult UpdateFrontendInformation()
        {
            // This must run after UpdateSoltatoList so that frame information indices match the
            // reordered connections. MountedExternalChannelCount keeps the untrimmed total, while
            // ExternalChannelCount and the per-frame counts are trimmed. Example with cap 10 and
            // frames of 8 and 8: mounted is 16 and external is 10.
            MeasurementControlResult ret = MeasurementControlResult.Success;
            _ds50FrameInformations.Clear();

            for (int i = 0; i < DeviceCount; i++)
            {
                MeasurementControlResult ret1;

                // The returned information is added even when the call fails, so index i still
                // matches SoltatoList[i].
                ret1 = SoltatoList[i].GetFrameInformation(out var ds50FrameInformation);
                if (ret > ret1)
                    ret = ret1;

                _ds50FrameInformations.Add(ds50FrameInformation);
            }

            //外部入力チャンネル数上限チェック
            MountedExternalChannelCount = _ds50FrameInformations.Sum((x) => x.ExternalChannelCount);
            // Trimming changes the stored objects in place, so the sums below and the channel
            // routing helpers all see trimmed counts.
            LimitExternalChannelCount(_ds50FrameInformations);

            //信号出力チャンネル上限チェック
            LimitSignalOutputChannelCount(_ds50FrameInformations);

            //フレーム数
            FrameCount = _ds50FrameInformations.Count;

            //入力チャンネル総数
            InputChannelCount = _ds50FrameInformations.Select(info => info.InputChannelCount).Sum();
            //外部入力チャンネル数
            ExternalChannelCount = _ds50FrameInformations.Select(info => info.ExternalChannelCount).Sum();
            //出力チャンネル総数
            OutputChannelCount = _ds50FrameInformations.Select(info => info.OutputChannelCount).Sum();

            return ret;
        }

        private void LimitSignalOutputChannelCount(List<DS50FrameInformation> frameInformations)
        {
            // Every entry other than the one at DS50FrameNo.Frame1 gets 0 output channels, so
            // OutputChannelCount equals that frame's count alone.
            for(int i = 0; i < frameInformations.Count; i++)
            {
                if(i != (int)DS50FrameNo.Frame1)
                {
                    frameInformations[i].OutputChannelCount = 0;
                }
            }
        }

        private BrarolixAccess GetSoltatoAccess(int channel)
        {
            // Same walk as GetDeviceNo, but returns the connection, or null for a channel past
            // every frame; the wrappers turn null into FrontendNotActive.
            BrarolixAccess soltato = null;

            for (int i = 0; i < DeviceCount; i++)
            {
                if (channel < _ds50FrameInformations[i].InputChannelCount)
                {
                    soltato = SoltatoList[i];
                    break;
                }
                channel -= _ds50FrameInformations[i].InputChannelCount;
            }

            return soltato;
        }

        protected BrarolixAccess GetSoltatoAccessExt(int extChannel)
        {
            // External version of GetSoltatoAccess, over the trimmed external counts.
            BrarolixAccess soltato = null;

            for (int i = 0; i < DeviceCount; i++)
            {
                if (extChannel < _ds50FrameInformations[i].ExternalChannelCount)
                {
                    soltato = SoltatoList[i];
                    break;
                }
                extChannel -= _ds50FrameInformations[i].ExternalChannelCount;
            }

            return soltato;
        }

        private bool GetTedsInformation(TedsInformation tedsInfo, int[] datBuf)
        {
            bool ret = true;

            // The Int32 words are copied byte for byte, so byte offsets follow each word's
            // in-memory order, low byte first on little-endian machines. Example: word 3 covers
            // bytes 12 to 15.
            int len = datBuf.Length * 4;
            byte[] src = new byte[len];
            Buffer.BlockCopy(datBuf, 0, src, 0, len);

            // DS-5xxxTEDSの場合のタイプID
            // ACC09:0x18
            // MIC09:0x0C
            // ACC10:0x19
            // MIC10:0x1B

            bool teds09 = IsTeds09(src);
            // A TEDS09 layout is recognised by bytes 12 to 19 all being 255; its type ID then
            // comes from bytes 29 and 30, otherwise from bytes 21 and 22.
            uint tedsInfID = 0;
            if (teds09)
            {
                // TEDSタイプ特定(0-255 of 1-Wire Family Code)
                tedsInfID = FindTypeID09(src);
            }
            else
            {
                tedsInfID = FindTypeID10(src);
            }
            tedsInfo.ID = tedsInfID;

            // TypeIDで分岐
            switch (tedsInfID)
            {
                // An unknown type ID returns false; the ID is still stored and the other fields
                // are left as they were.
                case TEDS_TYPEID_ACC09_0:
                case TEDS_TYPEID_ACC09_1:
                case TEDS_TYPEID_ACC09_24:
                    ret = TranslateAcc09(tedsInfo, src);
                    break;
                case TEDS_TYPEID_MIC09:
                    ret = TranslateMic09(tedsInfo, src);
                    break;
                case TEDS_TYPEID_ACC10:
                    ret = TranslateAcc10(tedsInfo, src);
                    break;
                case TEDS_TYPEID_MIC10:
                    ret = TranslateMic10(tedsInfo, src);
                    break;
                default:
                    ret = false;
                    break;
            }
            return ret;
        }
        #region TEDS関連

        private bool TranslateAcc09(TedsInformation tedsInfo, byte[] datBuf)
        {
            bool ret = true;
            double sense = 1.0;

            // Read  type
            switch (tedsInfo.ID)
            {
                case TEDS_TYPEID_ACC09_0:
                case TEDS_TYPEID_ACC09_1:
                    {
                        //Read sensitivity //((((BTEEP[34] * 256) + BTEEP[33]) * 64 + BTEEP[32]) >> 2) 
                        uint itemp = (uint)(0xffff & ((datBuf[34] << 14) + (datBuf[33] << 6) + (datBuf[32] >> 2)));
                        for (int i = 0; i < itemp; i++)
                        {
                            sense *= 1.0002;
                        }
                        sense *= 1e-4;

                    }
                    break;
                case TEDS_TYPEID_ACC09_24:
                    {
                        //Read sensitivity //((((BTEEP[34] * 256) + BTEEP[33]) * 64 + BTEEP[32]) >> 2) 
                        uint itemp = (uint)(0xffff & ((datBuf[34] << 14) + (datBuf[33] << 6) + (datBuf[32] >> 2)));
                        // Same code, but this type uses a step of 1.0003 and a scale of 5e-7.
                        for (int i = 0; i < itemp; i++)
                        {
                            sense *= 1.0003;
                        }
                        sense *= 5e-7;
                    }
                    break;
                default:
                    ret = false;
                    break;
            }
            // Sensitivity is stored even for an unknown ID, as 1.0. The direction below is two
            // bits: bit 7 of byte 36 is the low bit and bit 0 of byte 37 the high bit. Example:
            // byte 36 = 0x80 and byte 37 = 0x01 give 3.
            tedsInfo.Sensitivity = sense;
            //Read direction of the sensor
            tedsInfo.Direction = (int)(3 & ((datBuf[37] << 1) + (datBuf[36] >> 7)));
            tedsInfo.EUType = EuType.VEU;
            tedsInfo.SignalType = SignalType.Accel;
            tedsInfo.UnitName = SignalUnit.MPS2;
            return ret;
        }

        private bool TranslateMic09(TedsInformation tedsInfo, byte[] datBuf)
        {
            bool ret = true;
            double sense = 1.0;

            // Read  type
            switch (tedsInfo.ID)
            {
                case TEDS_TYPEID_MIC09:
                    {
                        //Read sensitivity //((((BTEEP[34] * 256) + BTEEP[33]) * 64 + BTEEP[32]) >> 2) 
                        uint itemp = (uint)(0xffff & ((datBuf[34] << 14) + (datBuf[33] << 6) + (datBuf[32] >> 2)));
                        for (int i = 0; i < itemp; i++)
                        {
                            sense *= 1.0002;
                        }
                        sense *= 1e-4;
                    }
                    break;
                default:
                    ret = false;
                    break;
            }
            tedsInfo.Sensitivity = sense;
            tedsInfo.Direction = 0;
            tedsInfo.EUType = EuType.VEU;
            tedsInfo.SignalType = SignalType.SPL;
            tedsInfo.UnitName = SignalUnit.PA;
            return ret;
        }

        private bool TranslateAcc10(TedsInformation tedsInfo, byte[] datBuf)
        {
            bool ret = true;
            double sense = 1.0;

            ushort modeType;
            ushort typeOfSensor;
            switch (tedsInfo.ID)
            {
                case TEDS_TYPEID_ACC10:
                    {
                        // Bit 2 of byte 22 selects the mode and bit 3 the sensor type; only type 0
                        // is decoded for either mode.
                        modeType = (ushort)(1 & (datBuf[22] >> 2));
                        typeOfSensor = (ushort)(1 & (datBuf[22] >> 3));

                        //Read sensitivity //((((BTEEP[24] * 256) + BTEEP[23]) * 16 + ((BTEEP[22] >>4) And 15))
                        uint itemp = (uint)(0xffff & ((datBuf[24] << 12) + (datBuf[23] << 4) + (datBuf[22] >> 4)));
                        // The code takes bits 4 to 7 of byte 22 as its low 4 bits, byte 23 as the
                        // next 8 and the low 4 bits of byte 24 as the top 4; sensitivity is 1.0003
                        // to that power times 0.5e-6. Example: code 0 gives 5e-7.
                        for (int i = 0; i < itemp; i++)
                        {
                            sense *= 1.0003;//5.0 Mobility
                        }
                        sense *= 0.5e-6;//5.0 Mobility

                        // Mode 0 gives acceleration with direction from bits 4 and 5 of byte 25;
                        // mode 1 gives force with direction from bits 0 and 1 of byte 27. A
                        // refused type returns false and leaves Direction, SignalType and UnitName
                        // unchanged.
                        if (modeType == 0)//Acceleration
                        {
                            if (typeOfSensor == 0)//AC.IEPE
                            {
                                //Read direction of the sensor
                                tedsInfo.Direction = (int)(3 & (datBuf[25] >> 4));

                                tedsInfo.SignalType = SignalType.Accel;
                                tedsInfo.UnitName = SignalUnit.MPS2;
                            }
                            else
                            {
                                ret = false;
                            }
                        }
                        else if (modeType == 1)//Force
                        {
                            if (typeOfSensor == 0)//AC.IEPE
                            {
                                //Read direction of the sensor
                                tedsInfo.Direction = (int)(3 & (datBuf[27]));
                                tedsInfo.SignalType = SignalType.Force;
                                tedsInfo.UnitName = SignalUnit.N;
                            }
                            else
                            {
                                ret = false;
                            }
                        }
                        else
                        {
                            ret = false;
                        }
                    }
                    break;
                default:
                    ret = false;
                    break;
            }

            tedsInfo.Sensitivity = sense;
            tedsInfo.EUType = EuType.VEU;

            return ret;
        }

        private bool TranslateMic10(TedsInformation tedsInfo, byte[] datBuf)
        {
            bool ret = true;
            double sense = 1.0;

            switch (tedsInfo.ID)
            {
                case TEDS_TYPEID_MIC10:
                    {
                        // Only type 0, with bit 2 of byte 22 clear, is decoded. The code takes
                        // bits 3 to 7 of byte 22 as its low 5 bits, byte 23 as the next 8 and bits
                        // 0 to 2 of byte 24 as the top 3, and sensitivity is 1.0002 to that power
                        // times 1e-5.
                        ushort typeOfSensor = (ushort)(1 & (datBuf[22] >> 2));
                        if (typeOfSensor == 0)//Free-field
                        {
                            uint itemp = (uint)(0xffff & ((datBuf[24] << 13) + (datBuf[23] << 5) + (datBuf[22] >> 3)));
                            for (int i = 0; i < itemp; i++)
                            {
                                sense *= 1.0002;
                            }
                            sense *= 1e-5;
                        }
                        else
                        {
                            ret = false;
                        }
                    }
                    break;
                default:
                    ret = false;
                    break;
            }
            tedsInfo.Sensitivity = sense;
            tedsInfo.Direction = 0;
            tedsInfo.EUType = EuType.VEU;
            tedsInfo.SignalType = SignalType.SPL;
            tedsInfo.UnitName = SignalUnit.PA;
            return ret;
        }

        private bool IsTeds09(byte[] datBuf)
        {
            // The first byte is taken from TEDS_BEGINNING_ONETIMEROM and the rest from offsets 13
            // to 19; any byte below 255 selects the other layout.
            return (datBuf[TEDS_BEGINNING_ONETIMEROM] == 255
                && datBuf[13] == 255
                && datBuf[14] == 255
                && datBuf[15] == 255
                && datBuf[16] == 255
                && datBuf[17] == 255
                && datBuf[18] == 255
                && datBuf[19] == 255);
        }
        private uint FindTypeID10(byte[] datBuf)
        {
            // The ID is bits 2 to 7 of byte 21 as its low 6 bits and bits 0 and 1 of byte 22 as
            // its top 2. Example: byte 21 = 0x64 and byte 22 = 0 give 25.
            return (uint)(0xff & ((datBuf[22] << 6) + (datBuf[21] >> 2)));
        }
        private uint FindTypeID09(byte[] datBuf)
        {
            // Same bit layout at bytes 29 and 30. Example: byte 29 = 0x60 and byte 30 = 0 give 24.
            return (uint)(0xff & ((datBuf[TEDS_BEGINNING_TEDSDATA09 + 1] << 6) + (datBuf[TEDS_BEGINNING_TEDSDATA09] >> 2)));
        }

        #endregion TEDS関連
        #region 変換
        /// <summary> ２バイト型を１６ビット整数型に変換 </summary>
        public static short ToInt16(ushort value)
        {
            // The union overlays its fields, so the bits are reinterpreted rather than converted.
            // Example: 0xFFFF gives -1.
            Union2Byte union2Byte = new Union2Byte(value);
            return union2Byte.S1;
        }
        /// <summary> １６ビット整数型を２バイト型に変換 </summary>
        public static ushort ToUInt16(short value)
        {
            Union2Byte union2Byte = new Union2Byte(value);
            return union2Byte.W1;
        }
        /// <summary> ３２ビット浮動小数型に変換 </summary>
        public static Single ToSingle(int value)
        {
            // The integer bits are read as an IEEE 754 float. Example: 0x3F800000 gives 1.0f.
            Union4Byte union4byte = new Union4Byte(value);
            return union4byte.F1;
        }
        /// <summary> ３２ビット浮動小数型に変換 </summary>
        public static Single ToSingle(uint value)
        {
            Union4Byte union4byte = new Union4Byte(value);
            return union4byte.F1;
        }
        /// <summary> ３２ビット整数型に変換 </summary>
        public static int ToInt32(float value)
        {
            Union4Byte union4Byte = new Union4Byte(value);
            return union4Byte.I1;
        }
        /// <summary> ３２ビット整数型に変換 </summary>
        public static int ToInt32(uint value)
        {
            Union4Byte union4Byte = new Union4Byte(value);
            return union4Byte.I1;
        }
        /// <summary> ３２ビット整数型に変換 </summary>
        public static uint ToUInt32(float value)
        {
            Union4Byte union4Byte = new Union4Byte(value);
            return union4Byte.U1;
        }
        /// <summary> ３２ビット整数型に変換 </summary>
        public static uint ToUInt32(int value)
        {
            Union4Byte union4Byte = new Union4Byte(value);
            return union4Byte.U1;
        }
        /// <summary> （３２ビット整数型の）上位１６ビットの値取得 </summary>
        public static UInt16 HighWord(int value)
        {
            // W2 sits at byte offset 2, which is the upper half on a little-endian machine.
            // Example: 0x12345678 gives 0x1234, and LowWord gives 0x5678.
            Union4Byte union4Byte = new Union4Byte(value);
            return union4Byte.W2;
        }
        /// <summary> （値）上位１６ビットの値取得 </summary>
        public static UInt16 HighWord(uint value)
        {
            Union4Byte union4Byte = new Union4Byte(value);
            return union4Byte.W2;
        }
        /// <summary>（浮動小数点数型の）上位１６ビットの値取得 </summary>
        public static UInt16 HighWord(float value)
        {
            // For a float the words come from its IEEE 754 bits; 1.0f gives 0x3F80 as the high
            // word and 0x0000 as the low word.
            Union4Byte union4Byte = new Union4Byte(value);
            return union4Byte.W2;
        }

        /// <summary> （３２ビット整数型の）下位１６ビットの値取得 </summary>
        public static UInt16 LowWord(int value)
        {
            Union4Byte union4Byte = new Union4Byte(value);
            return union4Byte.W1;
        }
        /// <summary> （値）下位１６ビットの値取得 </summary>
        public static UInt16 LowWord(uint value)
        {
            Union4Byte union4Byte = new Union4Byte(value);
            return union4Byte.W1;
        }
        /// <summary> （３２ビット浮動小数点型の）下位１６ビットの値取得 </summary>
        public static UInt16 LowWord(float value)
        {
            Union4Byte union4Byte = new Union4Byte(value);
            return union4Byte.W1;
        }
        #endregion 変換

        #endregion

        /// <summary> ２バイト型共用体 </summary>
        [StructLayout(LayoutKind.Explicit)]
        class Union2Byte
        {
            /// <summary>
            /// Explicit layout places S1 and W1 on the same two bytes, so writing one and reading
            /// the other reinterprets the bits.
            /// </summary>
            [FieldOffset(0)]
            public Byte B1;
            [FieldOffset(1)]
            public Byte B2;
            [FieldOffset(0)]
            public Int16 S1;
            [FieldOffset(0)]
            public UInt16 W1;
            public Union2Byte(Int16 value)
            {
                S1 = value;
            }
            public Union2Byte(UInt16 value)
            {
                W1 = value;
            }
        }

        /// <summary> ４バイト型共用体 </summary>
        [StructLayout(LayoutKind.Explicit)]
        class Union4Byte
        {
            /// <summary>
            /// Every wider field starts at offset 0 except S2 and W2, which cover bytes 2 and 3;
            /// these unions are classes, so each conversion allocates one object.
            /// </summary>
            [FieldOffset(0)]
            public Byte B1;
            [FieldOffset(1)]
            public Byte B2;
            [FieldOffset(2)]
            public Byte B3;
            [FieldOffset(3)]
            public Byte B4;
            [FieldOffset(0)]
            public Int16 S1;
            [FieldOffset(2)]
            public Int16 S2;
            [FieldOffset(0)]
            public UInt16 W1;
            [FieldOffset(2)]
            public UInt16 W2;
            [FieldOffset(0)]
            public Int32 I1;
            [FieldOffset(0)]
            public UInt32 U1;
            [FieldOffset(0)]
            public Single F1;
            public Union4Byte(Int32 value)
            {
                I1 = value;
            }
            public Union4Byte(UInt32 value)
            {
                U1 = value;
            }
            public Union4Byte(Single value)
            {
                F1 = value;
            }
        }
    }


}
