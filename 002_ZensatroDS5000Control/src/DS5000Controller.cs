/*
 * Provides the public control API for a networked signal-analyzer unit made of one or more linked
 * frames: connecting, configuring input, external and signal-output channels, and streaming
 * measured samples. Setters only edit local caches: `_hardwareSetting` holds channel settings that
 * `SetHardwareInputCondition` and `SetHardwareExternalCondition` push to the hardware, and
 * `_condition` holds measurement control that `UpdateCondition` copies into `_fixCondition`. Once
 * connected, `HardwareController` streams continuously through `DataAcquirer` into one
 * `MeasurementRingBuffer` per frame. `DoStart` marks a start address, and `GetData` reads from it
 * under `_getDataLock`, optionally waits for a trigger, converts to volts and flattens all
 * channels into shared arrays. A 500 ms timer polls hardware status, and connecting and starting
 * both require one of several license sources.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Timers;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections;

namespace Zensatro.DS5000Control
{
   //ai This is the main facade class providing the public API for controlling 
    //ai a DS5000 series digital signal analyzer hardware unit
   public class DS5000Controller {
       /// <summary>
       /// Descending table of frequency-range values, from 40000 down to 1.
       /// </summary>
       public static double[] FreqRangeTable40k = { 40000, 20000, 10000, 8000, 5000, 4000, 2500, 2000,
                                                    1600, 1000, 800, 500, 400, 320, 250, 200, 160, 100, 80, 64, 50,
                                                    40, 32, 25, 20, 16, 10, 8, 6.4, 5, 4, 3.2, 2.5, 2, 1.6, 1 };
       /// <summary>
       /// Descending table of frequency-range values, from 100000 down to 1; it includes steps such
       /// as 50000 and 25000 that the 40k table lacks.
       /// </summary>
       public static double[] FreqRangeTable100k = { 100000, 50000, 25000, 20000, 10000, 5000, 4000, 2500, 2000,
                                                    1000, 800, 500, 400, 250, 200, 160, 100, 80, 50,
                                                    40, 32, 25, 20, 16, 10, 8, 6.4, 5, 4, 3.2, 2.5, 2, 1.6, 1 };
       /// <summary>
       /// Descending table that interleaves two halving sequences: 37500, 18750, 9375, 4687.5,
       /// 2343.75 and 25000, 12500, 6250, 3125, 1562.5.
       /// </summary>
       public static double[] FreqRangeTableAudio = { 37500, 25000, 18750, 12500, 9375, 6250, 4687.5, 3125, 2343.75, 1562.5 };

       /// <summary>
       /// Native entry point that the constructor calls once; a positive return value grants the
       /// license in IsLisence. If the library cannot be loaded, the call throws and the
       /// constructor falls back to 0.
       /// </summary>
       [DllImport("DS5000ControlDefine.dll", CharSet = CharSet.Unicode)]
       private static extern int Get();

       /// <summary>
       /// Editable measurement control written by the SetTrig*, SetMeasurement*, SetDataLength and
       /// SetSigout* methods; it has no effect on a running read until UpdateCondition copies it.
       /// </summary>
       private Condition _condition = new Condition();
       /// <summary>
       /// Snapshot of _condition taken by UpdateCondition. DoStart, GetData, StopProssess and
       /// DataAcquirer read this copy, so edits to _condition during a measurement do not disturb
       /// it.
       /// </summary>
       private Condition _fixCondition = new Condition();
     //ai Manages the processing of measurement data flooding from hardwere
     //ai according to measurement control
       private DataAcquirer _dataAcquirer = new DataAcquirer();
      //ai Manages hardware access
       private HardwareController _hardwareController = new HardwareController();
       private HardwareSetting _hardwareSetting = new HardwareSetting();
       /// <summary>
       /// Holds MeasState, which gates every setting change, and CurrentTime, which GetData
       /// updates.
       /// </summary>
       private ControlStatus _controlStatus = new ControlStatus();
       /// <summary>
       /// One ring buffer per connected frame. All of them share one sample-address space, so reads
       /// start from the shortest end address and are cut to the smallest count any frame delivers.
       /// </summary>
       private MeasurementRingBuffer[] _measurementRingBuffer;
       /// <summary>
       /// Errors raised outside a caller's own request (status polling, frame gaps); GetRecentError
       /// drains this list.
       /// </summary>
       private readonly List<MeasurementControlResult> _recentErrors = new List<MeasurementControlResult>();
       /// <summary>
       /// Serializes the timer tick with Dispose and DisconnectHardware. The tick itself calls
       /// DisconnectHardware while holding this lock, which works because Monitor locks are
       /// reentrant.
       /// </summary>
       private readonly object _timerLock = new object(); 
       /// <summary>
       /// Serializes GetData and GeMonitorData, since both use _dataCountArray, _overrunStateArray
       /// and _revBuf.
       /// </summary>
       private readonly object _getDataLock = new object();
       /// <summary>
       /// Created on connect with one slot per frame and refreshed in place by GetHardwareStatus on
       /// each timer tick.
       /// </summary>
       private HardwareStatus _hardwareStatus;
       private System.Timers.Timer _timer;

       /// <summary>
       /// Ring-buffer address of the next sample GetData will read. DoStart sets it to the current
       /// shortest end address, DoTriggerDitect moves it to the trigger point, and each read
       /// advances it.
       /// </summary>
       private ulong _startAddress;
       /// <summary>
       /// Number of samples delivered since DoStart; GetData compares it with the measurement
       /// length to stop automatically.
       /// </summary>
       private ulong _readAddress;
       /// <summary>
       /// Latched once DoTriggerDitect finds a trigger; after that, GetData stops searching and
       /// reads continuously.
       /// </summary>
       private bool _triggerDitected;
       /// <summary>
       /// Set whenever any frame reports an overrun on read. GetRecentError reports it once and
       /// clears it.
       /// </summary>
       private bool _overrunOccurred;
       /// <summary>
       /// Samples per channel that GetData returns in each call, taken from DataBufferSize.
       /// </summary>
       private int _bufferSize;
       /// <summary>
       /// Frame count passed to the hardware search. SetConnectFrameCount allows 1 or 2, while
       /// ConnectHardware sets 5 if frame5.txt exists.
       /// </summary>
       private int _connectFrameCount = 1;
       /// <summary>
       /// Per-frame sample count returned by the last Read, filled in parallel and then reduced to
       /// a minimum.
       /// </summary>
       private int[] _dataCountArray;
       /// <summary>
       /// Per-frame overrun flag that Read sets by reference.
       /// </summary>
       private bool[] _overrunStateArray;
       /// <summary>
       /// Per-frame raw read buffers, one per data stream, each sized as bufferSize times that
       /// frame's channel count for the stream.
       /// </summary>
       private int[][] _datBuf;
       private float[][] _revBuf;
       private int[][] _trigBuf;
       private float[][] _optBuf;
       private ulong[][] _overBuf;
       private uint[][] _sigoutBuf;
       /// <summary>
       /// Flat output arrays that GetData hands to the caller by reference. Each call overwrites
       /// them, so a caller that needs older data must copy it.
       /// </summary>
       private double[] _chAllData;
       private float[] _revAllData;
       /// <summary>
       /// Three independent license handles, each logged into its own scope; IsLisence accepts any
       /// one of them as valid.
       /// </summary>
       private Licenses.Common.LcskpsahsWrapper _lcskpsahsWrapperType1;
       private Licenses.Common.LcskpsahsWrapper _lcskpsahsWrapperType2;
       private Licenses.Common.LcskpsahsWrapper _lcskpsahsWrapperType3;
       /// <summary>
       /// Value returned by the native Get call; a value above 0 grants the license by itself.
       /// </summary>
       private int _slcsk;
       /// <summary>
       /// Enables appending one line per public call to a daily log file. It is decided once at
       /// construction.
       /// </summary>
       private bool _outputLogOnOff;


        //ai Initializes a new instance of the DS5000Controller class.
       public DS5000Controller() {

            // Evaluated first so the constructor's own call can already be logged.
            SetOutputLogOnOff();

            //ai ライセンスを初期化する
            _lcskpsahsWrapperType1 = new Licenses.Common.LcskpsahsWrapper();
            _lcskpsahsWrapperType2 = new Licenses.Common.LcskpsahsWrapper();
            _lcskpsahsWrapperType3 = new Licenses.Common.LcskpsahsWrapper();
            // Each handle logs into a different numeric scope; IsLisence later asks each one
            // separately whether it is valid.
            _lcskpsahsWrapperType1.LoginScope(2000);
            _lcskpsahsWrapperType2.LoginScope(2001);
            _lcskpsahsWrapperType3.LoginScope(2002);

            //ai 2025/03/18 SLCSKのライセンス対応。対応するdllがない時は標準品で動作するようにする。
            _slcsk = 0;
            // Any exception from the native call, such as the library being absent, leaves _slcsk
            // at 0, so only the three wrappers can then grant the license.
            try {
                _slcsk = Get();

            } catch(Exception) {
                _slcsk = 0;
            }


            if (_outputLogOnOff) {
                // Logs the class name as the command name, with no arguments.
                OutputLog(nameof(DS5000Controller).ToString());
            }
       }

        //ai Releases all resources used by the current instance of the DS5000Controller class.
       public void Dispose() {

            // Taking the lock lets a tick that is already running finish before the timer is torn
            // down. A tick queued earlier sees _timer as null and returns.
            lock (_timerLock) {
                if (_timer != null) {
                    _timer.Elapsed -= Timer_Elapsed;
                    _timer?.Dispose();
                    _timer = null;
                }
            }

            // The acquirer is disposed before the hardware is disconnected, so nothing is still
            // reading from the connection when it closes.
            if (_dataAcquirer != null) {
                _dataAcquirer.Dispose();
            }
            if (_hardwareController != null) {
                _hardwareController.Disconnect();
                _hardwareController.Dispose();
            }

            // Each handle is logged out before it is disposed. Afterwards the fields are null, and
            // IsLisence dereferences them, so the instance is not meant to be used after this.
            _lcskpsahsWrapperType1.Logout();
            _lcskpsahsWrapperType2.Logout();
            _lcskpsahsWrapperType3.Logout();
            _lcskpsahsWrapperType1.Dispose();
            _lcskpsahsWrapperType2.Dispose();
            _lcskpsahsWrapperType3.Dispose();
            _lcskpsahsWrapperType1 = null;
            _lcskpsahsWrapperType2 = null;
            _lcskpsahsWrapperType3 = null;

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
       }

        //ai Specifies the number of hardware units to connect 
        //ai when executing the ConnectHardware method next time.
        public MeasurementControlResult SetConnectFrameCount(int frameCount) {
            // Sets only the frame count used by the next ConnectHardware; an existing connection
            // is not affected.
            MeasurementControlResult r;

            // Only 1 or 2 are accepted. For example, 3 returns InvalidArgument and keeps the
            // previous value.
            if(1 <= frameCount && frameCount <= 2) {
                _connectFrameCount = frameCount;
                r = MeasurementControlResult.Success;
            }
            else {
                r = MeasurementControlResult.InvalidArgument;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ret : r.ToString());
            }
            return r;
        }

        //ai Establishes communication with the DS5000 series digital signal analyzer hardware unit.
        //ai Set the maximum number of channels to be used for measurement in the maxExChCount argument. 
        //ai Channels exceeding the maximum number of channels should be ignored.
        public MeasurementControlResult ConnectHardware(int maxExChCount = 10) {
            // Stays None if no network interface is found, and the method then returns None
            // without initializing anything.
            MeasurementControlResult result = MeasurementControlResult.None;

            //ai ライセンス判定
            if (!IsLisence()) {
                return MeasurementControlResult.LicenseError;
            }

            // The argument must be even and between 0 and 10: 4 passes, while 3 or 12 fail.
            // GetExternalChannelInformation likewise treats external channels as pairs.
            if (maxExChCount < 0 || maxExChCount > 10 || maxExChCount % 2 != 0) {
                return MeasurementControlResult.InvalidArgument;
            }

            //ai 2025/03/18 SLSK対応 5連結デバッグターゲット対応（デバッグ用コード）
            string path = Path.Combine(Directory.GetCurrentDirectory(), "frame5.txt");
            // The file only has to exist in the current directory; its contents are not read. It
            // overrides any value set through SetConnectFrameCount, and the override stays in
            // effect for later connects.
            if (File.Exists(path)) {
                _connectFrameCount = 5;
            }

            // Tries each local network interface in list order, searching first and connecting
            // only if the search succeeds. The loop stops on Success or on one of the three listed
            // errors; any other failure moves on to the next interface.
            var networkInfomationList = NetworkInfomation.GetNetworkInfomationList();
            if (networkInfomationList.Count > 0) {
                for (int i = 0; i < networkInfomationList.Count; i++) {
                    result = _hardwareController.SearchHardware(networkInfomationList[i].IpAddress, maxExChCount, _connectFrameCount);
                    if(result == MeasurementControlResult.Success) {
                        result = result | _hardwareController.Connect(HardwareAccessKind.DS, networkInfomationList[i].IpAddress, maxExChCount, _connectFrameCount);
                        if (result == MeasurementControlResult.Success ||
                            result == MeasurementControlResult.UnsupportedHardware ||
                            result == MeasurementControlResult.UnsupportedDSP ||
                            result == MeasurementControlResult.InvalidMultipleFrameConnection) {
                            break;
                        }
                    }
                }
            }
            // All condition and setting caches are rebuilt from defaults on every successful
            // connect, so settings made before a reconnect are lost.
            if (result == MeasurementControlResult.Success) {
                _condition = new Condition();
                _fixCondition = new Condition();
                _hardwareSetting = new HardwareSetting();

                var hardwareInformation = _hardwareController.GetHardwareInformation();
                if (hardwareInformation != null) {
                    // The status object needs one slot per frame; the timer polls into it.
                    _hardwareStatus = new HardwareStatus(hardwareInformation.Frames.Length);

                    // The ring buffers must exist before DataAcquirer.Initialize and
                    // UpdateDataBuffer, since both size their work per frame from this array.
                    _measurementRingBuffer = CreateRingBuffer(hardwareInformation);
                    _dataAcquirer.Initialize(_hardwareController, _measurementRingBuffer, GetExternalChannelInformation(hardwareInformation));

                    // Sizes the scratch and output arrays from the default DataBufferSize of the
                    // fresh condition.
                    UpdateDataBuffer(_condition.CommonCondition.DataBufferSize);
                }
                // Applies an initial frequency range of 20000, with the second argument set to
                // true (SetFrequencyRange passes false).
                _hardwareController?.SetFrequencyRange(20000, true);
                _hardwareController.PhaseCorrectionValueSetting(true);

                // The channel condition list gets one entry per input channel, summed across all
                // frames.
                _condition.CreateCh(GetExistInputChCount());

                // Pushes a default input setting sized to that channel list. The third argument,
                // which SetHardwareInputCondition calls resetTrigger, is true here.
                _hardwareSetting.InputSetting = new HardwareInputSetting(_condition.ChannelConditionList.Count);
                _hardwareController.SetInputCondition(_hardwareSetting.InputSetting, false, true);

                // The external setting always covers 10 channels, whatever maxExChCount was.
                _hardwareSetting.ExternalSetting = new HardwareExternalSetting(10);
                _hardwareController.SetExternalCondition(_hardwareSetting.ExternalSetting);
                // The signal-output list is sized from the hardware's output channel count;
                // SetSigoutOnOff returns SettingChangeDisabledState when this count is 0.
                _condition.CreateSigOutCh(_hardwareController.HardwareAccess.OutputChannelCount);
                // Copies the fresh _condition into _fixCondition so GetData and DataAcquirer have
                // a valid snapshot before the first DoStart.
                UpdateCondition();

                // Streaming starts right away and continues after this; DoStart only marks where
                // delivery begins, and StartThroughput clears the ring buffers first.
                ClearADOverAndDisconnection();

                StartThroughput();

                // The timer is created once and reused across reconnects, with an interval of 500
                // ms. Each tick stops it while working and restarts it afterwards.
                if (_timer == null) {
                    _timer = new System.Timers.Timer();
                    _timer.Elapsed += Timer_Elapsed;
                    _timer.Interval = 500;
                }
                _timer.Start();
            }
            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, maxExChCount.ToString(), ret : result.ToString());
            }
            return result;
        }

        //ai Disconnects communication between DS5000 and PC.
       public MeasurementControlResult DisconnectHardware() {
            MeasurementControlResult result = MeasurementControlResult.Success;

            // Returns HardwareAccessError when nothing is connected. Inside the lock, the timer is
            // stopped first, then streaming, then the connection, so a tick cannot poll a
            // connection that is closing.
            if (IsConnected() == true) {
                lock (_timerLock) {
                    _timer.Stop();
                    StopThroughput();
                    result = _hardwareController.Disconnect();
                    }
            }
            else {
                result = MeasurementControlResult.HardwareAccessError;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ret : result.ToString());
            }
            return result;
        }

        //ai Starts processing for signal analysis with the current measurement control.
       public MeasurementControlResult DoStart() {
            // The state is set to Start before the license is checked; without a license,
            // StopProssess reverts it to Stop. The connection is not checked here.
            _controlStatus.MeasState = MeasState.Start;

            ClearADOverAndDisconnection();
            // Because the ring buffers fill continuously, starting at the current shortest end
            // address means only samples that arrive after this call are delivered.
            _startAddress = DS5000ControlMethods.GetShortestEndAddress(_measurementRingBuffer);
            _triggerDitected = false;
            _readAddress = 0;
            _overrunOccurred = false;

            // In Auto mode, each enabled output channel i sets bit i: channels 0 and 2 enabled
            // give mask 5 (binary 101). The list comes from _fixCondition, so enabling a channel
            // needs UpdateCondition before DoStart.
            if (_fixCondition.CommonCondition.SigOutAutoOnOff == SignalOutOutput.Auto) {
                int sigout = 0;
                for (int outputChIdx = 0; outputChIdx < _fixCondition.SigOutConditionList.Count; outputChIdx++) {
                    if (_fixCondition.SigOutConditionList[outputChIdx].Enabled == OnOff.On) {
                        sigout = sigout | 1 << outputChIdx;
                    }
                }
                _hardwareController.HardwareAccess.SetSigoutPartialOnOff(sigout, 1);
            }

            MeasurementControlResult result;
            if (IsLisence()) {
                result = MeasurementControlResult.Success;
            } else {
                StopProssess();                
                result = MeasurementControlResult.LicenseError;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ret : result.ToString());
            }
            return result;
        }

        //ai Stops the current processing.
       public MeasurementControlResult DoStop() {
            MeasurementControlResult result;

            // Always returns Success, even if no measurement was running. The hardware keeps
            // streaming; only the state and Auto signal output change.
            StopProssess();

            result = MeasurementControlResult.Success;

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ret:result.ToString());
            }
            return result;
        }

        //ai Sets the local cache input condition to the hardware.
        //ai Call this after changing the condition with the methods of SetInputXXX.
       public MeasurementControlResult SetHardwareInputCondition() {
            MeasurementControlResult result = MeasurementControlResult.Success;

            // Allowed only while stopped and connected; otherwise returns
            // SettingChangeDisabledState and nothing is sent.
            if (_controlStatus.MeasState == MeasState.Stop && IsConnected() == true) {
                bool resetTeds = false;
                bool resetTrigger = false;

                // Streaming is stopped before the new setting is applied and restarted afterwards.
                // StartThroughput also clears every ring buffer, so any unread data is discarded.
                StopThroughput();

                // Asked before SetInputCondition is applied. When it reports true, the ring
                // buffers are rebuilt, and UpdateDataBuffer resizes the scratch arrays along with
                // them.
                bool isChange = _hardwareController.ExistsRingbufferAffectedChange(_hardwareSetting.InputSetting);

                result = result | _hardwareController.SetInputCondition(_hardwareSetting.InputSetting, resetTeds, resetTrigger);

                if (isChange == true) {
                    RecreateRingBuffer();
                }

                // Mirrors Enabled and AnalogRange back into _condition. GetData scales samples
                // using the range in _fixCondition, so the new range takes effect only after
                // UpdateCondition.
                for (int i = 0; i < _hardwareSetting.InputSetting.Channels.Length; i++) {
                    _condition.ChannelConditionList[i].Enabled = Convert.ToBoolean(_hardwareSetting.InputSetting.Channels[i].Enabled);
                    _condition.ChannelConditionList[i].AnalogRange = _hardwareSetting.InputSetting.Channels[i].AnalogRange;
                }

                ClearADOverAndDisconnection();

                StartThroughput();
            }
            else {
                result = MeasurementControlResult.SettingChangeDisabledState;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ret : result.ToString());
            }
            return result;
        }
        /// <summary>
        /// Edits only the cached setting; the hardware is unchanged until
        /// SetHardwareInputCondition. Casting the enum to int and checking its bounds rejects
        /// values outside the defined range.
        /// </summary>
        public MeasurementControlResult SetInputEnabled(int ch, OnOff onoff) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (_hardwareSetting.InputSetting != null && IsConnected() == true) {
                if (ch >= 0 && ch < _hardwareSetting.InputSetting.Channels.Length && ((int)onoff) >= (int)OnOff.Off && ((int)onoff) <= (int)OnOff.On) {
                    _hardwareSetting.InputSetting.Channels[ch].Enabled = onoff;
                }
                else {
                    result = MeasurementControlResult.InvalidArgument;
                }
            }
            else {
                result = MeasurementControlResult.HardwareAccessError;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ch.ToString(), onoff.ToString(), ret : result.ToString());
            }
            return result;

        }
        /// <summary>
        /// Cached edit only; any value outside the Ac to Dc range of the enum is rejected.
        /// </summary>
        public MeasurementControlResult SetInputCoupling(int ch, CouplingKind coupling) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (_hardwareSetting.InputSetting != null && IsConnected() == true) {
                if (ch >= 0 && ch < _hardwareSetting.InputSetting.Channels.Length && ((int)coupling) >= (int)CouplingKind.Ac && ((int)coupling) <= (int)CouplingKind.Dc) {
                    _hardwareSetting.InputSetting.Channels[ch].Coupling = coupling;
                }
                else {
                    result = MeasurementControlResult.InvalidArgument;
                }
            }
            else {
                result = MeasurementControlResult.HardwareAccessError;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ch.ToString(), coupling.ToString(), ret : result.ToString());
            }

            return result;

        }
        /// <summary>
        /// Cached edit only. ReadTedsInformation also forces this flag On for the channel it reads.
        /// </summary>
        public MeasurementControlResult SetInputCCLD(int ch, OnOff onoff) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (_hardwareSetting.InputSetting != null && IsConnected() == true) {
                if (ch >= 0 && ch < _hardwareSetting.InputSetting.Channels.Length && ((int)onoff) >= (int)OnOff.Off && ((int)onoff) <= (int)OnOff.On) {
                    _hardwareSetting.InputSetting.Channels[ch].CCLD = onoff;
                }
                else {
                    result = MeasurementControlResult.InvalidArgument;
                }
            }
            else {
                result = MeasurementControlResult.HardwareAccessError;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ch.ToString(), onoff.ToString(), ret : result.ToString());
            }

            return result;

        }
        /// <summary>
        /// On the 100kHz system, the call is refused with UnsupportedHardware before the channel
        /// and filter are validated.
        /// </summary>
        public MeasurementControlResult SetInputAnalogFilter(int ch, AnalogFilterKind filter) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (_hardwareSetting.InputSetting != null && IsConnected() == true) {
                if(this.GetHardwareSystemKind() == HardwareSystemKind.System100kHz) {
                    result = MeasurementControlResult.UnsupportedHardware;
                }
                else if(ch >= 0 && ch < _hardwareSetting.InputSetting.Channels.Length && ( AnalogFilterKind.Flat <= filter && filter <= AnalogFilterKind.CWeight )) {
                    _hardwareSetting.InputSetting.Channels[ch].AnalogFilter = filter;
                }
                else {
                    result = MeasurementControlResult.InvalidArgument;
                }
            }
            else {
                result = MeasurementControlResult.HardwareAccessError;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ch.ToString(), filter.ToString(), ret : result.ToString());
            }

            return result;

        }
        /// <summary>
        /// Only -30, 0 and 30 are accepted. GetData passes this value to ConvertDecibelVrmsToVolts
        /// to scale raw samples.
        /// </summary>
        public MeasurementControlResult SetInputAnalogRange(int ch, int analogRange) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (_hardwareSetting.InputSetting != null && IsConnected() == true) {
                if (ch >= 0 && ch < _hardwareSetting.InputSetting.Channels.Length && (analogRange == -30 || analogRange == 0 || analogRange == 30)) {
                    _hardwareSetting.InputSetting.Channels[ch].AnalogRange = analogRange;
                }
                else {
                    result = MeasurementControlResult.InvalidArgument;
                }
            }
            else {
                result = MeasurementControlResult.HardwareAccessError;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ch.ToString(), analogRange.ToString(), ret : result.ToString());
            }

            return result;
        }

        //ai Sets the locally cached external condition to the hardware. 
        //ai Call this after changing the condition with the functions of SetExternalXXX.
        public MeasurementControlResult SetHardwareExternalCondition() {
            MeasurementControlResult result = MeasurementControlResult.Success;

            // Allowed only while stopped and connected. If the channel count or constitution
            // differs from what the hardware reports, streaming is stopped, the ring buffers are
            // rebuilt (the number of revolution channels per frame depends on the types), and
            // streaming restarts. Otherwise the setting is applied without interrupting streaming.
            if (_controlStatus.MeasState == MeasState.Stop && IsConnected() == true) {
                HardwareExternalSetting currentExSetting = _hardwareController.GetExternalCondition();
                if (IsConnected() == true &&
                    (HardwareExternalSetting.IsCHCountDifferent(currentExSetting, _hardwareSetting.ExternalSetting) ||
                     HardwareExternalSetting.IsCHConstitutionDifferent(currentExSetting, _hardwareSetting.ExternalSetting))) {
                    StopThroughput();
                    result = _hardwareController.SetExternalCondition(_hardwareSetting.ExternalSetting);
                    RecreateRingBuffer();

                    StartThroughput();
                }
                else {
                    result = _hardwareController.SetExternalCondition(_hardwareSetting.ExternalSetting);
                }

            }
            else {
                result = MeasurementControlResult.SettingChangeDisabledState;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ret : result.ToString());
            }
            return result;
        }
        /// <summary>
        /// The channel bound is the external channel count summed over all frames. Any type other
        /// than Revolution or Trigger would make CreateRingBuffer throw, and this range check keeps
        /// such values out.
        /// </summary>
        public MeasurementControlResult SetExternalType(int ch, ExternalChannelType type) {
            MeasurementControlResult result = MeasurementControlResult.Success;
            if (_hardwareSetting.ExternalSetting != null && IsConnected() == true) {
                if (ch >= 0 && ch < this.GetExistExternalChCount() && ((int)type) >= (int)ExternalChannelType.Revolution  && ((int)type) <= (int)ExternalChannelType.Trigger) {
                    _hardwareSetting.ExternalSetting.Channels[ch].Type = type;
                }
                else {
                    result = MeasurementControlResult.InvalidArgument;
                }
            }
            else {
                result = MeasurementControlResult.HardwareAccessError;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ch.ToString(), type.ToString(), ret : result.ToString());
            }

            return result;

        }
        /// <summary>
        /// Cached edit only, applied by SetHardwareExternalCondition.
        /// </summary>
        public MeasurementControlResult SetExternalCoupling(int ch, CouplingKind coupling) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (_hardwareSetting.ExternalSetting != null && IsConnected() == true) {
                if (ch >= 0 && ch < this.GetExistExternalChCount() && ((int)coupling) >= (int)CouplingKind.Ac  && ((int)coupling) <= (int)CouplingKind.Dc) {
                    _hardwareSetting.ExternalSetting.Channels[ch].Coupling = coupling;
                }
                else {
                    result = MeasurementControlResult.InvalidArgument;
                }
            }
            else {
                result = MeasurementControlResult.HardwareAccessError;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ch.ToString(), coupling.ToString(), ret : result.ToString());
            }

            return result;
        }
        /// <summary>
        /// Cached edit only; accepts only the Plus to Minus range of the enum.
        /// </summary>
        public MeasurementControlResult SetExternalSlope(int ch, SlopeKind slope) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (_hardwareSetting.ExternalSetting != null && IsConnected() == true) {
                if (ch >= 0 && ch < this.GetExistExternalChCount() && ((int)slope) >= (int)SlopeKind.Plus  && ((int)slope) <= (int)SlopeKind.Minus) {
                    _hardwareSetting.ExternalSetting.Channels[ch].Slope = slope;
                }
                else {
                    result = MeasurementControlResult.InvalidArgument;
                }
            }
            else {
                result = MeasurementControlResult.HardwareAccessError;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ch.ToString(), slope.ToString(), ret : result.ToString());
            }

            return result;

        }
        /// <summary>
        /// Accepts -44.7 to 44.7 inclusive; 44.8 returns InvalidArgument.
        /// </summary>
        public MeasurementControlResult SetExternalDetectionLevel(int ch, float detectionLevel) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (_hardwareSetting.ExternalSetting != null && IsConnected() == true) {
                if (ch >= 0 && ch < this.GetExistExternalChCount() && detectionLevel >= -44.7f && detectionLevel <= 44.7f) {
                    _hardwareSetting.ExternalSetting.Channels[ch].DetectionLevel = detectionLevel;
                }
                else {
                    result = MeasurementControlResult.InvalidArgument;
                }
            }
            else {
                result = MeasurementControlResult.HardwareAccessError;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ch.ToString(), detectionLevel.ToString(), ret : result.ToString());
            }
            return result;

        }
        /// <summary>
        /// Accepts 0.5 to 1024 inclusive, so fractional values such as 1.5 are allowed.
        /// </summary>
        public MeasurementControlResult SetExternalPlusPerRevolution(int ch, float plusPerRevolution) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (_hardwareSetting.ExternalSetting != null && IsConnected() == true) {
                if (ch >= 0 && ch < this.GetExistExternalChCount() && plusPerRevolution >= 0.5f && plusPerRevolution <= 1024f) {
                    _hardwareSetting.ExternalSetting.Channels[ch].PlusPerRevolution = plusPerRevolution;
                }
                else {
                    result = MeasurementControlResult.InvalidArgument;
                }
            }
            else {
                result = MeasurementControlResult.HardwareAccessError;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ch.ToString(), plusPerRevolution.ToString(), ret : result.ToString());
            }

            return result;
        }
        /// <summary>
        /// Accepts 0.02 to 80 inclusive.
        /// </summary>
        public MeasurementControlResult SetExternalHysteresis(int ch, float hysteresis) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (_hardwareSetting.ExternalSetting != null && IsConnected() == true) {
                if (ch >= 0 && ch < this.GetExistExternalChCount() && hysteresis >= 0.02f && hysteresis <= 80) {
                    _hardwareSetting.ExternalSetting.Channels[ch].Hysteresis = hysteresis;
                }
                else {
                    result = MeasurementControlResult.InvalidArgument;
                }
            }
            else {
                result = MeasurementControlResult.HardwareAccessError;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ch.ToString(), hysteresis.ToString(), ret : result.ToString());
            }

            return result;

        }
        /// <summary>
        /// Cached edit only; accepts only Off or On.
        /// </summary>
        public MeasurementControlResult SetExternalHardwareDivide(int ch, OnOff hardwareDivide) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (_hardwareSetting.ExternalSetting != null && IsConnected() == true) {
                if (ch >= 0 && ch < this.GetExistExternalChCount() && ((int)hardwareDivide) >= (int)OnOff.Off  && ((int)hardwareDivide) <= (int)OnOff.On) {
                    _hardwareSetting.ExternalSetting.Channels[ch].HardwareDivide = hardwareDivide;
                }
                else {
                    result = MeasurementControlResult.InvalidArgument;
                }
            }
            else {
                result = MeasurementControlResult.HardwareAccessError;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ch.ToString(), hardwareDivide.ToString(), ret : result.ToString());
            }
            return result;

        }
        /// <summary>
        /// Accepts whole counts from 1 to 3600.
        /// </summary>
        public MeasurementControlResult SetExternalDividingCount(int ch, int dividingCount) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (_hardwareSetting.ExternalSetting != null && IsConnected() == true) {
                if (ch >= 0 && ch < this.GetExistExternalChCount() && dividingCount >= 1 && dividingCount <= 3600) {
                    _hardwareSetting.ExternalSetting.Channels[ch].DividingCount = dividingCount;
                }
                else {
                    result = MeasurementControlResult.InvalidArgument;
                }
            }
            else {
                result = MeasurementControlResult.HardwareAccessError;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ch.ToString(), dividingCount.ToString(), ret : result.ToString());
            }
            return result;
        }
        /// <summary>
        /// Cached edit only; accepts only Off or On.
        /// </summary>
        public MeasurementControlResult SetExternalCCLD(int ch, OnOff ccld) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (_hardwareSetting.ExternalSetting != null && IsConnected() == true) {
                if (ch >= 0 && ch < this.GetExistExternalChCount() && ((int)ccld) >= (int)OnOff.Off  && ((int)ccld) <= (int)OnOff.On) {
                    _hardwareSetting.ExternalSetting.Channels[ch].CCLD = ccld;
                }
                else {
                    result = MeasurementControlResult.InvalidArgument;
                }
            }
            else {
                result = MeasurementControlResult.HardwareAccessError;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ch.ToString(), ccld.ToString(), ret : result.ToString());
            }
            return result;

        }
        /// <summary>
        /// Unlike inputs, -30 is not allowed here: only 0 and 30 pass.
        /// </summary>
        public MeasurementControlResult SetExternalAnalogRange(int ch, int analogRange) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (_hardwareSetting.ExternalSetting != null && IsConnected() == true) {
                if (ch >= 0 && ch < this.GetExistExternalChCount() && (analogRange == 0 || analogRange == 30)) {
                    _hardwareSetting.ExternalSetting.Channels[ch].AnalogRange = analogRange;
                }
                else {
                    result = MeasurementControlResult.InvalidArgument;
                }
            }
            else {
                result = MeasurementControlResult.HardwareAccessError;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ch.ToString(), analogRange.ToString(), ret : result.ToString());
            }
            return result;

        }

        //ai Creates a "fix condition" based on the acquired hardware's control condition and measurement control. 
        //ai Call this after changing the hardware and measurement control with the methods of SetHardwareInputCondition 
        //ai and SetHardwareExternalCondition, SetFrequencyRange and SetInternalTrigCh and so on.
        //ai Actually getting data starting with the DoStart method will be executed with this "fix condition".
       public MeasurementControlResult UpdateCondition() {
            MeasurementControlResult result = MeasurementControlResult.Success;

            // The comparison runs before CopyFrom because it needs the old snapshot. If
            // DataBufferSize or another buffer-affecting value changed, the scratch and output
            // arrays are resized to the new snapshot.
            if (_controlStatus.MeasState == MeasState.Stop && IsConnected() == true) {
                bool isChange = false;
                isChange = _fixCondition.ExistsDataBufferAffectedChange(_condition);
                _fixCondition.CopyFrom(_condition);
                // DataAcquirer receives the same snapshot object that GetData reads.
                _dataAcquirer.SetFixCondition(_fixCondition);

                if (isChange) {
                    UpdateDataBuffer(_fixCondition.CommonCondition.DataBufferSize);
                }
            }
            else {
                result = MeasurementControlResult.SettingChangeDisabledState;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ret : result.ToString());
            }
            return result;
        }
        /// <summary>
        /// Writes only to _condition and does not check the measurement state. The bound is the
        /// cached input channel count, and the change takes effect after UpdateCondition.
        /// </summary>
        public MeasurementControlResult SetInternalTrigCh(int ch) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (ch >= 0 && ch < _hardwareSetting.InputSetting.Channels.Length) {
                _condition.CommonCondition.TrigCh = ch;
            }
            else {
                result = MeasurementControlResult.InvalidArgument;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ch.ToString(), ret : result.ToString());
            }

            return result;
        }
        /// <summary>
        /// The bound is the external channel count summed across frames. This setter stores the
        /// index in _condition only.
        /// </summary>
        public MeasurementControlResult SetExternalTrigCh(int ch) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (ch >= 0 && ch < GetExistExternalChCount()) {
                _condition.CommonCondition.ExternalTrigCh = ch;
            }
            else {
                result = MeasurementControlResult.InvalidArgument;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ch.ToString(), ret : result.ToString());
            }

            return result;
        }
        /// <summary>
        /// Accepts -99 to 99 inclusive.
        /// </summary>
        public MeasurementControlResult SetInternalTrigLevelPercent(double trigLevelPercent) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (-99 <= trigLevelPercent && trigLevelPercent <= 99) {
                _condition.CommonCondition.TrigLevelPercent = trigLevelPercent;
            }
            else {
                result = MeasurementControlResult.InvalidArgument;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, trigLevelPercent.ToString(), ret : result.ToString());
            }

            return result;

        }
        /// <summary>
        /// Stores the enum's numeric value as a bool, so any nonzero value becomes true. GetData
        /// then requires a trigger before delivering any data.
        /// </summary>
        public MeasurementControlResult SetTrigOnOff(OnOff onoff) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (((int)onoff) >= (int)OnOff.Off  && ((int)onoff) <= (int)OnOff.On) {
                _condition.CommonCondition.TrigOnOff = Convert.ToBoolean(onoff);
            }
            else {
                result = MeasurementControlResult.InvalidArgument;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, onoff.ToString(), ret : result.ToString());
            }

            return result;

        }
        /// <summary>
        /// Chooses between the Internal and External trigger sources; the choice is stored for
        /// UpdateCondition to copy.
        /// </summary>
        public MeasurementControlResult SetTriggerSource(TriggerSourceKind triggerSource) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (((int)triggerSource) >= (int)TriggerSourceKind.Internal  && ((int)triggerSource) <= (int)TriggerSourceKind.External) {
                _condition.CommonCondition.TriggerSource = triggerSource;
            }
            else {
                result = MeasurementControlResult.InvalidArgument;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, triggerSource.ToString(), ret : result.ToString());
            }

            return result;

        }
        /// <summary>
        /// DoTriggerDitect adds this value to the trigger's sample index, so a negative value
        /// starts delivery before the trigger. For example, a trigger at sample 500 with position
        /// -100 starts at sample 400.
        /// </summary>
        public MeasurementControlResult SetInternalTrigPosition(int position) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (position >= -16383 && position <= 16383) {
                _condition.CommonCondition.TrigPosition = position;
            }
            else {
                result = MeasurementControlResult.InvalidArgument;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, position.ToString(), ret : result.ToString());
            }

            return result;

        }
        public MeasurementControlResult SetInternalTrigSlope(SlopeKind slope) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (((int)slope) >= (int)SlopeKind.Plus  && ((int)slope) <= (int)SlopeKind.Minus) {
                _condition.CommonCondition.TrigSlope = slope;
            }
            else {
                result = MeasurementControlResult.InvalidArgument;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, slope.ToString(), ret : result.ToString());
            }

            return result;

        }
        /// <summary>
        /// Streaming is stopped and restarted around the change, and the restart clears the ring
        /// buffers.
        /// </summary>
        public MeasurementControlResult SetFrequencyRange(double freqRange) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (_controlStatus.MeasState == MeasState.Stop && IsConnected() == true) {
                if (freqRange >= 1 && freqRange <= 100000) {
                    StopThroughput();
                    result = (MeasurementControlResult)_hardwareController?.SetFrequencyRange(freqRange, false);
                    StartThroughput();

                    // SamplingFreq is the range the controller reports afterwards times 2.56; for
                    // example, 20000 gives 51200. It is written to _condition, so Time-mode
                    // lengths and CurrentTime use it only after UpdateCondition.
                    _condition.CommonCondition.SamplingFreq = (double)(_hardwareController?.GetFrequencyRange() * 2.56);

                }
                else {
                    result = MeasurementControlResult.InvalidArgument;
                }
            }
            else {
                result = MeasurementControlResult.SettingChangeDisabledState;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, freqRange.ToString(), ret : result.ToString());
            }

            return result;

        }
        /// <summary>
        /// Accepts 0 to 1000. In Time mode, GetData reads round(SamplingFreq × time) samples: 51200
        /// × 2.5 gives 128000.
        /// </summary>
        public MeasurementControlResult SetMeasurementTime(double measurementTime) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (measurementTime >= 0 && measurementTime <= 1000) {
                _condition.CommonCondition.MeasurementTime = measurementTime;
            }
            else {
                result = MeasurementControlResult.InvalidArgument;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, measurementTime.ToString(), ret : result.ToString());
            }

            return result;

        }
        /// <summary>
        /// Accepts 1 to 51200000 samples; this is used as the total length in Count mode.
        /// </summary>
        public MeasurementControlResult SetMeasurementCount(int measurementCount) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (measurementCount >= 1 && measurementCount <= 51200000) {
                _condition.CommonCondition.MeasurementCount = measurementCount;
            }
            else {
                result = MeasurementControlResult.InvalidArgument;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, measurementCount.ToString(), ret : result.ToString());
            }

            return result;

        }
        /// <summary>
        /// Accepts Time, Count or Unlimited; Unlimited never stops on its own.
        /// </summary>
        public MeasurementControlResult SetMeasurementMode(MeasMode measMode) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (((int)measMode) >= (int)MeasMode.Time  && ((int)measMode) <= (int)MeasMode.Unlimited) {
                _condition.CommonCondition.MeasurementMode = measMode;
            }
            else {
                result = MeasurementControlResult.InvalidArgument;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, measMode.ToString(), ret : result.ToString());
            }

            return result;
        }
        /// <summary>
        /// Accepts 128 to 100000. It reports the sizes GetData's arrays will have: 1024 samples
        /// with 4 enabled inputs give allChLength 4096. The arrays are resized only at the next
        /// UpdateCondition, and on invalid input the ref arguments are left unchanged.
        /// </summary>
        public MeasurementControlResult SetDataLength(int length, ref int allChLength, ref int allRevChLength) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (length >= 128 && length <= 100000) {
                _condition.CommonCondition.DataBufferSize = length;

                HardwareInformation hardwareInformation = _hardwareController.GetHardwareInformation();
                allChLength = length * hardwareInformation.ChannelInformation.EnabledInputChannelCount;
                allRevChLength = length * hardwareInformation.ChannelInformation.EnabledRevolutionChannelCount;

            }
            else {
                result = MeasurementControlResult.InvalidArgument;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, length.ToString(), allChLength.ToString(), allRevChLength.ToString(), result.ToString());
            }
            return result;
        }
        /// <summary>
        /// Edits only the cached list. SetSigoutOnOff(On) reads it immediately, while Auto mode
        /// reads the _fixCondition copy at DoStart.
        /// </summary>
        public MeasurementControlResult SetSigoutEnabled(int channel, OnOff onOff) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (IsConnected() == true) {
                if (channel >= 0 && channel < _condition.SigOutConditionList.Count && ((int)onOff) >= (int)OnOff.Off  && ((int)onOff) <= (int)OnOff.On) {
                    _condition.SigOutConditionList[channel].Enabled = onOff;
                }
                else {
                    result = MeasurementControlResult.InvalidArgument;
                }
            }
            else {
                result = MeasurementControlResult.HardwareAccessError;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, channel.ToString(), onOff.ToString(), ret : result.ToString());
            }
            return result;
        }
        /// <summary>
        /// Off and Auto both switch every output off now; Auto then lets DoStart switch the enabled
        /// outputs on and StopProssess switch them off, using the mode stored in _fixCondition. On
        /// switches the enabled outputs on immediately, with the same bit mask as DoStart. The mode
        /// is recorded only after the hardware call.
        /// </summary>
        public MeasurementControlResult SetSigoutOnOff(SignalOutOutput newVal) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (IsConnected() == true) {
                if(_condition.SigOutConditionList.Count > 0) {
                    switch(newVal) {
                        case SignalOutOutput.Off:
                            _hardwareController.HardwareAccess.SetSigoutAllOnOff(0);
                            _condition.CommonCondition.SigOutAutoOnOff = newVal;
                            break;
                        case SignalOutOutput.On:
                            int sigout = 0;
                            for (int i = 0; i < _condition.SigOutConditionList.Count; i++) {
                                if (_condition.SigOutConditionList[i].Enabled == OnOff.On) {
                                    sigout = sigout | 1 << i;
                                }
                            }
                            _hardwareController.HardwareAccess.SetSigoutPartialOnOff(sigout, 1);
                            _condition.CommonCondition.SigOutAutoOnOff = newVal;
                            break;
                        case SignalOutOutput.Auto:
                            _hardwareController.HardwareAccess.SetSigoutAllOnOff(0);
                            _condition.CommonCondition.SigOutAutoOnOff = newVal;
                            break;
                        default:
                            result = MeasurementControlResult.InvalidArgument;
                            break;
                    }
                } else {
                    result = MeasurementControlResult.SettingChangeDisabledState;
                }
            }
            else {
                result = MeasurementControlResult.HardwareAccessError;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, newVal.ToString(), ret : result.ToString());
            }
            return result;
        }
        /// <summary>
        /// Only SineWave and PureRandom are accepted. The value goes straight to the hardware and
        /// is not cached.
        /// </summary>
        public MeasurementControlResult SetSigoutKindFlag(int channel, OutputSignalKind newVal) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (IsConnected() == true) {
                if(channel >= 0 && channel < _condition.SigOutConditionList.Count && (newVal == OutputSignalKind.SineWave || newVal == OutputSignalKind.PureRandom )) {
                    result = _hardwareController.HardwareAccess.SetSigoutKindFlag(channel, (int)newVal);
                }
                else {
                    result = MeasurementControlResult.InvalidArgument;
                }
            }
            else {
                result = MeasurementControlResult.HardwareAccessError;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, channel.ToString(), newVal.ToString(), ret : result.ToString());
            }
            return result;
        }
        /// <summary>
        /// The amplitude must be 0.001 to 10, and amplitude plus the absolute DC offset must not
        /// exceed 10. With offset -3, amplitude 8 gives 11 and is rejected, while 7 gives 10 and is
        /// accepted. The cache is updated before the hardware call.
        /// </summary>
        public MeasurementControlResult SetSigoutAmpValue(int channel, float newVal) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (IsConnected() == true) {
                if(channel >= 0 && channel < _condition.SigOutConditionList.Count) {
                    var dcOffset = _condition.SigOutConditionList[channel].DCOffset;
                    var amplitudeDcSum = newVal + Math.Abs(dcOffset);
                    if (newVal >= 0.001f && newVal <= 10f && amplitudeDcSum <= 10f) {
                        _condition.SigOutConditionList[channel].SignalAmplitude = newVal;
                        result = _hardwareController.HardwareAccess.SetSigoutAmpValue(channel, newVal);
                    } else {
                        result = MeasurementControlResult.InvalidArgument;
                    }
                }
                else {
                    result = MeasurementControlResult.InvalidArgument;
                }
            }
            else {
                result = MeasurementControlResult.HardwareAccessError;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, channel.ToString(), newVal.ToString(), ret : result.ToString());
            }
            return result;
        }
        /// <summary>
        /// The offset has no bound of its own, only the sum limit: with amplitude 2, offset -8
        /// gives 10 and passes, while -8.5 fails.
        /// </summary>
        public MeasurementControlResult SetSigoutOffsetValue(int channel, float newVal) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (IsConnected() == true) {
                if (channel >= 0 && channel < _condition.SigOutConditionList.Count) {
                    var amplitude = _condition.SigOutConditionList[channel].SignalAmplitude;
                    var amplitudeDcSum = amplitude + Math.Abs(newVal);
                    if (amplitudeDcSum <= 10f) {
                        _condition.SigOutConditionList[channel].DCOffset = newVal;
                        result = _hardwareController.HardwareAccess.SetSigoutOffsetValue(channel, newVal);
                    } else {
                        result = MeasurementControlResult.InvalidArgument;
                    }
                }
                else {
                    result = MeasurementControlResult.InvalidArgument;
                }
            }
            else {
                result = MeasurementControlResult.HardwareAccessError;
            }

            if (_outputLogOnOff) {
                    OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, channel.ToString(), newVal.ToString(), ret : result.ToString());
            }
            return result;
        }
        /// <summary>
        /// Goes straight to the hardware; only Off or On are accepted.
        /// </summary>
        public MeasurementControlResult SetSigoutBurstOnOff(int channel, OnOff newVal) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (IsConnected() == true) {
                if(channel >= 0 && channel < _condition.SigOutConditionList.Count && ((int)newVal) >= (int)OnOff.Off  && ((int)newVal) <= (int)OnOff.On) {
                    result = _hardwareController.HardwareAccess.SetSigoutBurstOnOff(channel, (int)newVal);
                }
                else {
                    result = MeasurementControlResult.InvalidArgument;
                }
            }
            else {
                result = MeasurementControlResult.HardwareAccessError;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, channel.ToString(), newVal.ToString(), ret : result.ToString());
            }
            return result;
        }
        /// <summary>
        /// Accepts 0.001 to 32 and sends it straight to the hardware.
        /// </summary>
        public MeasurementControlResult SetSigoutBurstTimeValue(int channel, float newVal) {
                MeasurementControlResult result = MeasurementControlResult.Success;

            if (IsConnected() == true) {
                if(channel >= 0 && channel < _condition.SigOutConditionList.Count && 0.001f <= newVal && newVal <= 32f) {
                    result = _hardwareController.HardwareAccess.SetSigoutBurstTimeValue(channel, newVal);
                }
                else {
                    result = MeasurementControlResult.InvalidArgument;
                }
            }
            else {
                result = MeasurementControlResult.HardwareAccessError;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, channel.ToString(), newVal.ToString(), ret : result.ToString());
            }
            return result;
        }
        /// <summary>
        /// Accepts the ContinuousBurst to SingleBurst range of the enum and sends it to the
        /// hardware.
        /// </summary>
        public MeasurementControlResult SetSigoutBurstModeFlag(int channel, SignalOutputBurstModeKind newVal) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (IsConnected() == true) {
                if(channel >= 0 && channel < _condition.SigOutConditionList.Count && ((int)newVal) >= (int)SignalOutputBurstModeKind.ContinuousBurst  && ((int)newVal) <= (int)SignalOutputBurstModeKind.SingleBurst) {
                    _hardwareController.HardwareAccess.SetSigoutBurstModeFlag(channel, (int)newVal);
                }
                else {
                    result = MeasurementControlResult.InvalidArgument;
                }
            }
            else {
                result = MeasurementControlResult.HardwareAccessError;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, channel.ToString(), newVal.ToString(), ret : result.ToString());
            }

            return result;
        }
        /// <summary>
        /// Returns the number of valid samples per channel, or 0 when not measuring or still
        /// waiting for a trigger. Outside Start state the arrays are new and empty. Otherwise they
        /// are the shared internal arrays, laid out in channel-major blocks of _bufferSize.
        /// </summary>
        public int GetData(out double[] chAllData, out float[] revAllData) {
            int ret = 0;

            lock (_getDataLock) {
                if (_controlStatus.MeasState == MeasState.Start) {
                    int[] dummyTrigBuf;
                    float[] dummyOptBuf;
                    ulong[] dummyOverBuf;
                    uint[] dummySigoutBuf;

                    int length = _bufferSize;
                    chAllData = _chAllData;
                    revAllData = _revAllData;
                    var measurementLength = 0uL;
                    // Computes the total length of the measurement in samples: Time mode uses
                    // round(SamplingFreq × MeasurementTime), Count mode uses the count directly,
                    // and Unlimited uses ulong.MaxValue so the stop condition is never reached.
                    switch(_fixCondition.CommonCondition.MeasurementMode) {
                        case MeasMode.Time:
                            measurementLength = (ulong)Math.Round(_fixCondition.CommonCondition.SamplingFreq * _fixCondition.CommonCondition.MeasurementTime);
                            break;
                        case MeasMode.Count:
                            measurementLength = (ulong)_fixCondition.CommonCondition.MeasurementCount;
                            break;
                        case MeasMode.Unlimited:
                            measurementLength = ulong.MaxValue;
                            break;
                    }

                    // The last read is shortened to what remains. For example, a length of 128000
                    // with 127500 already read and a buffer of 1024 gives readLength 500.
                    int readLength = length;
                    if((ulong)(measurementLength - _readAddress) < (ulong)length) {
                        readLength = (int)(measurementLength - _readAddress);
                    }



                    // Number of samples available from _startAddress, up to readLength; the
                    // trigger search scans this many samples.
                    ret = DS5000ControlMethods.GetReadableLength(_measurementRingBuffer, _startAddress, readLength);
                    if (_fixCondition.CommonCondition.TrigOnOff == true) {
                        DoTriggerDitect(ret);
                    }

                    // トリガ有効で未検出の場合
                    if(_fixCondition.CommonCondition.TrigOnOff == true && _triggerDitected == false) {
                        ret = 0;
                    }
                    else {
                        // Recomputed because the trigger search may have moved _startAddress.
                        ret = DS5000ControlMethods.GetReadableLength(_measurementRingBuffer, _startAddress, readLength);
                        int frameCount = _measurementRingBuffer.Length;
                        dummyTrigBuf = null;
                        dummyOptBuf = null;
                        dummyOverBuf = null;
                        dummySigoutBuf = null;
                        // Each frame reads its AD and revolution streams from the same start
                        // address into its own buffers; null references are passed for the streams
                        // not needed here.
                        Parallel.For(0, frameCount, frameNo => {
                            _dataCountArray[frameNo] = _measurementRingBuffer[frameNo].Read(ref _datBuf[frameNo], ref _revBuf[frameNo], ref dummyTrigBuf, ref dummyOptBuf, ref dummyOverBuf, ref dummySigoutBuf, _startAddress, ret, ref _overrunStateArray[frameNo]);
                        });
                        // ret becomes the smallest count any frame delivered, so every channel
                        // returns the same number of samples: frames giving 600 and 580 yield 580.
                        // An overrun in any frame sets the flag.
                        for (int frameNo = 0; frameNo < frameCount; frameNo++) {
                            var dataCount = _dataCountArray[frameNo];
                            if (frameNo == 0 || ret > dataCount) {
                                ret = dataCount;
                            }

                            if (_overrunStateArray[frameNo] == true) {
                                _overrunOccurred = true;
                            }
                        }

                        if (ret > 0) {
                            int allChIndex = 0;
                            int channelIndex = 0;
                            for (int i = 0; i < _measurementRingBuffer.Length; i++) {
                                int AdIndex = 0;
                                // channelIndex counts every input channel across frames, including
                                // disabled ones, to match ChannelConditionList. AdIndex counts
                                // only enabled channels in this frame and selects their block in
                                // _datBuf, whose sample k sits at k + ret × AdIndex.
                                for (int j = 0; j < _measurementRingBuffer[i].InputChannelCount; j++) {
                                    if (_measurementRingBuffer[i].ChannelEnabled[j] == true) {
                                        var ad = DS5000ControlMethods.ConvertDecibelVrmsToVolts(_fixCondition.ChannelConditionList[channelIndex].AnalogRange);
                                        for (int dataIndex = 0; dataIndex < ret; dataIndex++) {
                                            // Converts each raw integer using the channel's range
                                            // in volts and the constant factors shown.
                                            chAllData[allChIndex] = DS5000ControlMethods.ConvertIntADDataToDoublePhysicalValue(_datBuf[i][dataIndex + ret * AdIndex], ad, 1.0, 0.0, 1.0, 1.0);
                                            allChIndex++;
                                        }

                                        // Pads each channel's block up to _bufferSize with zeros.
                                        // With bufferSize 1024, 2 enabled channels and ret 600,
                                        // entries 0 to 599 hold channel 0, entries 600 to 1023 are
                                        // zero, and channel 1 starts at 1024.
                                        for (int dataIndex = ret; dataIndex < _bufferSize; dataIndex++) {
                                            chAllData[allChIndex] = 0.0;
                                            allChIndex++;
                                        }
                                        AdIndex++;
                                    }
                                    channelIndex++;
                                }
                            }

                            allChIndex = 0;
                            for (int i = 0; i < _measurementRingBuffer.Length; i++) {
                                int RevIndex = 0;
                                // Every revolution channel is copied with no enabled check, using
                                // the same block layout and zero padding as the input channels.
                                for (int j = 0; j < _measurementRingBuffer[i].RevolutionChannelCount; j++) {
                                    for (int dataIndex = 0; dataIndex < ret; dataIndex++) {
                                        revAllData[allChIndex] = _revBuf[i][dataIndex + ret * RevIndex];
                                        allChIndex++;
                                    }

                                    for (int dataIndex = ret; dataIndex < _bufferSize; dataIndex++) {
                                        revAllData[allChIndex] = 0.0f;
                                        allChIndex++;
                                    }
                                    RevIndex++;
                                }
                            }



                            // Both addresses advance by the delivered count. CurrentTime is
                            // samples divided by frequency: 102400 samples at 51200 gives 2
                            // seconds.
                            _readAddress += (ulong)ret;
                            _startAddress += (ulong)ret;
                            _controlStatus.CurrentTime = _readAddress / _fixCondition.CommonCondition.SamplingFreq;

                            // Once the measurement length is reached, the state switches to Stop,
                            // so the next call returns empty arrays.
                            if(_readAddress >= measurementLength) {
                                StopProssess();
                            }
                        }

                    }
                }
                else {
                    chAllData = new double[0];
                    revAllData = new float[0];
                }

            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, "overrun:" + _overrunOccurred.ToString(), ret : ret.ToString());
            }

            return ret;
        }

        //ai Duplicate data for monitoring purpose. Just monitoring only
        public int GeMonitorData(out double[] chAllData, int length) {
            int[][] monitorDatBuf;
            int[] dummyTrigBuf;
            float[] dummyOptBuf;
            ulong[] dummyOverBuf;
            uint[] dummySigoutBuf;

            int ret = 0;
            lock (_getDataLock) {
                HardwareInformation hardwareInformation = _hardwareController.GetHardwareInformation();
                chAllData = new double[length * hardwareInformation.ChannelInformation.EnabledInputChannelCount];

                monitorDatBuf = new int[_measurementRingBuffer.Length][];
                for (int frameNo = 0; frameNo < _measurementRingBuffer.Length; frameNo++) {
                    Array.Resize<int>(ref monitorDatBuf[frameNo], length * _measurementRingBuffer[frameNo].InputChannelCount);
                }


                var startAddress = 0uL;
                
                var endAddress = DS5000ControlMethods.GetShortestEndAddress(_measurementRingBuffer);
                if (endAddress > (ulong)length) {
                    startAddress = endAddress - (ulong)length;
                }
                else {
                    // This return leaves from inside the lock and skips the log line.
                    return 0;
                }

                int frameCount = _measurementRingBuffer.Length;
                dummyTrigBuf = null;
                dummyOptBuf = null;
                dummyOverBuf = null;
                dummySigoutBuf = null;
                Parallel.For(0, frameCount, frameNo => {
                    // Uses the same shared revolution buffer and count arrays as GetData, which is
                    // why the whole method holds _getDataLock.
                    _dataCountArray[frameNo] = _measurementRingBuffer[frameNo].Read(ref monitorDatBuf[frameNo], ref _revBuf[frameNo], ref dummyTrigBuf, ref dummyOptBuf, ref dummyOverBuf, ref dummySigoutBuf, startAddress, length, ref _overrunStateArray[frameNo]);
                });
                for (int frameNo = 0; frameNo < frameCount; frameNo++) {
                    var dataCount = _dataCountArray[frameNo];
                    if (frameNo == 0 || ret > dataCount) {
                        ret = dataCount;
                    }

                    if (_overrunStateArray[frameNo] == true) {
                        _overrunOccurred = true;
                    }
                }

                if (ret == length) {
                    int allChIndex = 0;
                    int channelIndex = 0;
                    for (int i = 0; i < _measurementRingBuffer.Length; i++) {

                        int AdIndex = 0;
                        for (int j = 0; j < _measurementRingBuffer[i].InputChannelCount; j++) {
                            if (_measurementRingBuffer[i].ChannelEnabled[j] == true) {
                                var ad = DS5000ControlMethods.ConvertDecibelVrmsToVolts(_fixCondition.ChannelConditionList[channelIndex].AnalogRange);
                                for (int dataIndex = 0; dataIndex < ret; dataIndex++) {
                                    chAllData[allChIndex] = DS5000ControlMethods.ConvertIntADDataToDoublePhysicalValue(monitorDatBuf[i][dataIndex + ret * AdIndex], ad, 1.0, 0.0, 1.0, 1.0);
                                    allChIndex++;
                                }

                                AdIndex++;

                            }
                            channelIndex++;
                        }

                    }
                }


            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, "", length.ToString(), ret : ret.ToString());
            }
            return ret;
        }

        //ai Reads TEDS information from the hardware. 
        //ai You can get TEDS information you read in the argument of info.
        public MeasurementControlResult ReadTedsInformation(int channelIndex, TedsInformation info) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (this._hardwareSetting.InputSetting != null && IsConnected() == true) {
                if (_controlStatus.MeasState == MeasState.Stop) {
                    if (channelIndex >= 0 && channelIndex < _hardwareSetting.InputSetting.Channels.Length) {
                        _hardwareSetting.InputSetting.Channels[channelIndex].CCLD = OnOff.On;
                        SetHardwareInputCondition();

                        StopThroughput();
                        result = result | _hardwareController.ReadTedsInformation(channelIndex, info);
                        StartThroughput();
                    }
                    else {
                        result = MeasurementControlResult.InvalidArgument;
                    }
                }
                else {
                    result = MeasurementControlResult.SettingChangeDisabledState;
                }
            }
            else {
                result = MeasurementControlResult.HardwareAccessError;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, channelIndex.ToString(), ret : result.ToString());
            }

            return result;

        }

        //ai Gets the current hardware connection system.
        //ai Before calling this function use IsConnected to determine whether the hardware is connected.
        public HardwareSystemKind GetHardwareSystemKind() {
            // Returns None when disconnected, so a None result cannot tell "not connected" apart
            // from a real hardware value.
            HardwareSystemKind ret = HardwareSystemKind.None;
            if(IsConnected() == true) {
                ret = this._hardwareController.GetHardwareInformation().HardwareSystemKind;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ret : ret.ToString());
            }

            return ret;
        }

        //ai Gets the number of input channels available to the hardware.
        //ai Before calling this function use IsConnected to determine whether the hardware is connected.
        public int GetExistInputChCount() {
            // When connected, returns the sum of input channels over all frames; when
            // disconnected, returns the constant maximum instead.
            int ret = 0;

            if (IsConnected() == true) {
                for (int i = 0; i < GetHardwareInformation().Frames.Length; i++) {
                    ret += GetHardwareInformation().Frames[i].InputChannelCount;
                }
            }
            else {
                ret = DS5000ControlConstants.MAX_CHANNEL_COUNT;    // Showing peak number
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ret : ret.ToString());
            }

            return ret;

        }

        //ai Gets the number of external available to the hardware.
        //ai Before calling this function use IsConnected to determine whether the hardware is connected.
        public int GetExistExternalChCount() {
            // When connected, returns the sum of external channels over frames; when disconnected,
            // returns 10. All SetExternal* bounds use this count.
            int ret = 0;

            if (IsConnected() == true) {
                for (int i = 0; i < GetHardwareInformation().Frames.Length; i++) {
                    ret += GetHardwareInformation().Frames[i].ExternalChannelCount;
                }
            }
            else {
                ret = 10;    // Showing peak number
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ret:ret.ToString());
            }

            return ret;
        }
        /// <summary>
        /// Sums output channels over frames, or returns the constant maximum when disconnected.
        /// </summary>
        public int GetExistOutputChannelCount() {
            int ret = 0;

            if (IsConnected() == true) {
                for (int i = 0; i < GetHardwareInformation().Frames.Length; i++) {
                    ret += GetHardwareInformation().Frames[i].OutputChannelCount;
                }
            }
            else {
                ret = DS5000ControlConstants.MAX_SIGOUT_CHANNEL_COUNT;    // Showing peak number
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ret:ret.ToString());
            }

            return ret;
        }

        //ai Gets the most recent measurement error that occurred asynchronously.
        public MeasurementControlResult GetRecentError() {

            // Moves the acquirer's pending error into the list and resets it to Success.
            if(_dataAcquirer?.RecentError != null && _dataAcquirer?.RecentError != MeasurementControlResult.Success) {
                if (_dataAcquirer?.RecentError != null) {
                    _recentErrors.Add(_dataAcquirer.RecentError);
                    _dataAcquirer.RecentError = MeasurementControlResult.Success;
                }
            }
            // Overruns seen by GetData, GeMonitorData or the trigger search are reported here once
            // as GetDataOverrun.
            if (_overrunOccurred) {
                _recentErrors.Add(MeasurementControlResult.GetDataOverrun);
                _overrunOccurred = false;
            }
            // Only the last non-Success entry is returned, and the whole list is then cleared: for
            // [A, Success, B] the call returns B and A is lost. With nothing pending it returns
            // Success.
            MeasurementControlResult[] wk = _recentErrors.Where(error => error != MeasurementControlResult.Success).ToArray();
            MeasurementControlResult result = MeasurementControlResult.Success;
            if (wk.Length > 0) {
                result = wk[wk.Length - 1];
            }

            _recentErrors.Clear();

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ret : result.ToString());
            }

            return result;
        }
        /// <summary>
        /// The time is the value GetData last computed. When disconnected the ref argument is left
        /// unchanged and HardwareAccessError is returned.
        /// </summary>
        public MeasurementControlResult GetCurrentTime(ref double time) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (IsConnected() == true) {
                time = _controlStatus.CurrentTime;
            }
            else {
                result = MeasurementControlResult.HardwareAccessError;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, time.ToString(), ret : result.ToString());
            }
            return result;
        }
        /// <summary>
        /// Converts the acquirer's held AD-over flag to 0 or 1 for the given input channel;
        /// ClearADOverAndDisconnection resets it on start and on setting changes.
        /// </summary>
        public MeasurementControlResult GetHoldOver(int ch, ref int over) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (IsConnected() == true) {
                if (ch >= 0 && ch < _hardwareSetting.InputSetting.Channels.Length) {
                    bool overbool = false;
                    _dataAcquirer?.GetHoldADOver(ch, ref overbool);
                    over = Convert.ToInt32(overbool);
                }
                else {
                    result = MeasurementControlResult.InvalidArgument;
                }
            }
            else {
                result = MeasurementControlResult.HardwareAccessError;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ch.ToString(), over.ToString(), ret : result.ToString());
            }

            return result;
        }
        /// <summary>
        /// Same 0 or 1 conversion for the acquirer's disconnection flag of one input channel.
        /// </summary>
        public MeasurementControlResult GetDisconnection(int ch, ref int disconnection) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (IsConnected() == true) {
                if (ch >= 0 && ch < _hardwareSetting.InputSetting.Channels.Length) {
                    bool disconnectionbool = false;
                    _dataAcquirer?.GetDisconnection(ch, ref disconnectionbool);
                    disconnection = Convert.ToInt32(disconnectionbool);
                }
                else {
                    result = MeasurementControlResult.InvalidArgument;
                }
            }
            else {
                result = MeasurementControlResult.HardwareAccessError;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, ch.ToString(), disconnection.ToString(), ret : result.ToString());
            }

            return result;
        }
        /// <summary>
        /// The index is bounded by the summed external channel count and passed to the acquirer
        /// unchanged.
        /// </summary>
        public MeasurementControlResult GetInstantRevData(int extCh, ref double revData) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (IsConnected() == true) {
                if (extCh >= 0 && extCh < GetExistExternalChCount()) {
                    _dataAcquirer?.GetRevolutionChannelInstantValue(extCh, ref revData);
                }
                else {
                    result = MeasurementControlResult.InvalidArgument;
                }
            }
            else {
                result = MeasurementControlResult.HardwareAccessError;
            }

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, extCh.ToString(), revData.ToString(), ret : result.ToString());
            }

            return result;
        }
        /// <summary>
        /// Reports the state regardless of connection and always returns Success.
        /// </summary>
        public MeasurementControlResult GetMeasState(ref MeasState state) {
            MeasurementControlResult result = MeasurementControlResult.Success;

            state = _controlStatus.MeasState;

            if (_outputLogOnOff) {
                OutputLog(System.Reflection.MethodBase.GetCurrentMethod().Name, state.ToString(), ret : result.ToString());
            }

            return result;
        }

        /// <summary>
        /// Runs on a thread-pool thread. The timer is stopped while the tick works so ticks never
        /// overlap. On a frame gap it records InvalidMultipleFrameConnection, disconnects, and
        /// leaves the timer stopped until ConnectHardware starts it again.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e) {

                lock (_timerLock) {
                if (_timer == null) {
                    return;
                }
                _timer.Stop();
                bool reConnect = false;
                HardwareStatus hardwareStatus = GetHardwareStatus();
                if (hardwareStatus != null) {
                    if (hardwareStatus.HasGap) {
                        hardwareStatus.HasGap = false;

                        _recentErrors.Add(MeasurementControlResult.InvalidMultipleFrameConnection);
                        DisconnectHardware();

                        reConnect = true;
                    }
                }
                if (reConnect == false) {
                    _timer.Start();
                }

                }
        }

        /// <summary>
        /// Polls only when the acquirer reports no hardware error and access is ready; failures are
        /// queued for GetRecentError. It always returns the shared status object, which keeps its
        /// old contents when polling is skipped.
        /// </summary>
        private HardwareStatus GetHardwareStatus() {
            if (_dataAcquirer != null && _dataAcquirer.IsHardwareErrorOccurred == false && _hardwareController.IsReadyHardwareAccess() == true) {
                MeasurementControlResult result = _hardwareController.GetHardwareStatus(_hardwareStatus);
                if (result != MeasurementControlResult.Success) {
                    _recentErrors.Add(result);
                }
            }

            return _hardwareStatus;
        }

        /// <summary>
        /// Splits the ring-buffer byte budget equally across frames. For each frame, it takes that
        /// frame's slice of the global input and external channel lists in order. Disabled input
        /// channels still count toward dataChCount, so they take up space.
        /// </summary>
        private MeasurementRingBuffer[] CreateRingBuffer(HardwareInformation hardwareInformation) {
            MeasurementRingBuffer[] measurementRingBuffer = new MeasurementRingBuffer[hardwareInformation.Frames.Length];

            int inputChIndex = 0;
            int externalChIndex = 0;

            int bufferSize = DS5000ControlConstants.CONST_RINGBUFSIZE / measurementRingBuffer.Length;

            for (int frameIndex = 0; frameIndex < measurementRingBuffer.Length; frameIndex++) {
                InputCondition inputCondition = new InputCondition();
                inputCondition.ChannelCount = hardwareInformation.Frames[frameIndex].InputChannelCount;
                BitArray bitArray = new BitArray(inputCondition.ChannelCount);

                for (int bitIndex = 0; bitIndex < inputCondition.ChannelCount; bitIndex++) {
                    // inputChIndex runs across frames, so frame 1's bits start right after frame
                    // 0's channels in the global list.
                    bitArray[bitIndex] = hardwareInformation.ChannelInformation.InputChannels[inputChIndex].Enabled;
                    inputChIndex++;
                }
                inputCondition.ChannelEnabled = bitArray;

                int externalChannelCount = hardwareInformation.Frames[frameIndex].ExternalChannelCount;
                int revChannelCount = 0;
                int triggerChannelCount = 0;
                for (int chIndex = 0; chIndex < externalChannelCount; chIndex++) {
                    switch (hardwareInformation.ChannelInformation.ExternalChannels[externalChIndex].Type) {
                        case ExternalChannelType.Revolution:
                            revChannelCount++;
                            break;
                        case ExternalChannelType.Trigger:
                            triggerChannelCount++;
                            break;
                        default:
                            // Only Revolution and Trigger types are valid; any other type aborts
                            // creation.
                            throw new System.ArgumentException();
                    }
                    externalChIndex++;
                }

                inputCondition.RevChannelCount = revChannelCount;
                inputCondition.TrigDataCount = 1;
                // One entry per pair of external channels, matching GetExternalChannelInformation.
                inputCondition.OptDataCount = externalChannelCount / 2;
                inputCondition.OverDataCount = 1;
                inputCondition.SigoutDataCount = 0;
                inputCondition.AddrDataCount = 0;

                int sampleBytes = 4;
                int dataChCount = inputCondition.ChannelCount + inputCondition.RevChannelCount;

                // Samples per channel equal the frame's byte share divided by 4 bytes times the
                // number of data channels. A share of 4000000 bytes with 8 inputs and 2 revolution
                // channels gives 100000.
                uint dataSize1ch = (uint)(bufferSize / (sampleBytes * dataChCount));

                measurementRingBuffer[frameIndex] = new MeasurementRingBuffer(inputCondition, dataSize1ch);
            }

            return measurementRingBuffer;

        }

        /// <summary>
        /// Does nothing if no buffers were ever created or the hardware info is missing. Otherwise
        /// it rebuilds the buffers, re-registers them with the acquirer, and resizes scratch arrays
        /// from _condition's DataBufferSize rather than _fixCondition's.
        /// </summary>
        private void RecreateRingBuffer() {
            if (_measurementRingBuffer == null) {
                return;
            }

            HardwareInformation hardwareInformation = _hardwareController.GetHardwareInformation();
            if (hardwareInformation == null) {
                return;
            }
            _measurementRingBuffer = CreateRingBuffer(hardwareInformation);
            _dataAcquirer.UpdateDataBuffer(_measurementRingBuffer, GetExternalChannelInformation(hardwareInformation));
            UpdateDataBuffer(_condition.CommonCondition.DataBufferSize);
        }

        /// <summary>
        /// Pairs consecutive external channels per frame into one entry each: 4 channels give
        /// entries (0,1) and (2,3). An odd count throws. Elements are written in place without
        /// `new`, which relies on ExternalChannelInformation being a struct.
        /// </summary>
        private ExternalChannelInformation[][] GetExternalChannelInformation(HardwareInformation hardwareInformation) {
            ExternalChannelInformation[][] externalChInfos = new ExternalChannelInformation[hardwareInformation.Frames.Length][];

            int externalChIndex = 0;

            for (int frameIndex = 0; frameIndex < externalChInfos.Length; frameIndex++) {
                int externalChannelCount = hardwareInformation.Frames[frameIndex].ExternalChannelCount;
                if (externalChannelCount % 2 != 0) {
                    throw new ArgumentException();
                }

                int opticalCount = externalChannelCount / 2;
                externalChInfos[frameIndex] = new ExternalChannelInformation[opticalCount];
                for (int i = 0; i < opticalCount; i++) {
                    externalChInfos[frameIndex][i].External1 = hardwareInformation.ChannelInformation.ExternalChannels[externalChIndex].Type;
                    externalChIndex++;
                    externalChInfos[frameIndex][i].External2 = hardwareInformation.ChannelInformation.ExternalChannels[externalChIndex].Type;
                    externalChIndex++;
                }
            }

            return externalChInfos;
        }

        /// <summary>
        /// Clears every ring buffer before streaming resumes, so data from before the restart is
        /// never read. The acquirer is started with the sample frequency derived from the current
        /// frequency range.
        /// </summary>
        private void StartThroughput() {
            foreach (var measurementRingBuffer in _measurementRingBuffer) {
                measurementRingBuffer.Clear();
            }

            _hardwareController?.StartThroughput();
            _dataAcquirer?.Start(DS5000ControlMethods.ToSampleFrequency(_hardwareController.GetFrequencyRange()));
        }

        /// <summary>
        /// The acquirer stops before the hardware stream stops.
        /// </summary>
        private void StopThroughput() {
            _dataAcquirer?.Stop();
            _hardwareController?.StopThroughput();
        }
        /// <summary>
        /// Clears the acquirer's latched AD-over and disconnection flags, which GetHoldOver and
        /// GetDisconnection read.
        /// </summary>
        private void ClearADOverAndDisconnection() {
            _dataAcquirer?.ClearADOver();
            _dataAcquirer?.ClearDisconnection();
        }
         private bool IsConnected() {
            return _hardwareController.IsConnected();
        }

        private HardwareInformation GetHardwareInformation() {
            return _hardwareController.GetHardwareInformation();
        }

        /// <summary>
        /// The wrappers are asked in the order type 3, type 2, type 1, and an IsValid result of 0
        /// means valid. The native value is the last fallback.
        /// </summary>
        private bool IsLisence() {

            //ai DSBET
            if(_lcskpsahsWrapperType3.IsValid() == 0) {
                return true;
            }

            //ai DSPER
            if (_lcskpsahsWrapperType2.IsValid() == 0) {
                return true;
            }

            //ai DSWSP
            if (_lcskpsahsWrapperType1.IsValid() == 0) {
                return true;
            }

            if (_slcsk > 0) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Array.Resize allocates a missing array and keeps old contents when resizing. Each
        /// frame's stream buffer holds bufferSize times that frame's channel count: 1024 samples ×
        /// 8 inputs gives 8192 ints.
        /// </summary>
        private void UpdateDataBuffer(int bufferSize) {
            _bufferSize = bufferSize;

            int frameCount = _measurementRingBuffer?.Length ?? 0;
            Array.Resize<int>(ref _dataCountArray, frameCount);
            Array.Resize<bool>(ref _overrunStateArray, frameCount);
            Array.Resize<int[]>(ref _datBuf, frameCount);
            Array.Resize<float[]>(ref _revBuf, frameCount);
            Array.Resize<int[]>(ref _trigBuf, frameCount);
            Array.Resize<float[]>(ref _optBuf, frameCount);
            Array.Resize<ulong[]>(ref _overBuf, frameCount);
            Array.Resize<uint[]>(ref _sigoutBuf, frameCount);

            for (int frameNo = 0; frameNo < frameCount; frameNo++) {
                Array.Resize<int>(ref _datBuf[frameNo], bufferSize * _measurementRingBuffer[frameNo].InputChannelCount);
                Array.Resize<float>(ref _revBuf[frameNo], bufferSize * _measurementRingBuffer[frameNo].RevolutionChannelCount);

                Array.Resize<int>(ref _trigBuf[frameNo], bufferSize * _measurementRingBuffer[frameNo].TriggerChannelCount);
                Array.Resize<float>(ref _optBuf[frameNo], bufferSize * _measurementRingBuffer[frameNo].OptDataCount);
                Array.Resize<ulong>(ref _overBuf[frameNo], bufferSize * _measurementRingBuffer[frameNo].OverDataCount);
                Array.Resize<uint>(ref _sigoutBuf[frameNo], bufferSize * _measurementRingBuffer[frameNo].SigoutDataCount);
            }

            // The flat output arrays are sized only when hardware info is available; their length
            // is bufferSize times the enabled channels over all frames.
            HardwareInformation hardwareInformation = _hardwareController.GetHardwareInformation();
            if (hardwareInformation == null) {
                return;
            }

            Array.Resize<double>(ref _chAllData, _bufferSize * hardwareInformation.ChannelInformation.EnabledInputChannelCount);
            Array.Resize<float>(ref _revAllData, _bufferSize * hardwareInformation.ChannelInformation.EnabledRevolutionChannelCount);

        }

        /// <summary>
        /// Reads the trigger stream from _startAddress and scans frame by frame for a positive
        /// detection. The result is reported only through _triggerDitected and _startAddress.
        /// </summary>
        private bool DoTriggerDitect(int dataLength) {
            int[] dummyAdBuf = null;
            float[] dummyRevBuf = null;
            float[] dummyOptBuf = null;
            ulong[] dummyOverBuf = null;
            uint[] dummySigoutBuf = null;

            bool ret = false;
            int allReadCount = 0;
            if(_triggerDitected == false) {
                int frameCount = _measurementRingBuffer.Length;
                Parallel.For(0, frameCount, frameNo => {
                    _dataCountArray[frameNo] = _measurementRingBuffer[frameNo].Read(ref dummyAdBuf, ref dummyRevBuf, ref _trigBuf[frameNo], ref dummyOptBuf, ref dummyOverBuf, ref dummySigoutBuf, _startAddress, dataLength, ref _overrunStateArray[frameNo]);
                });
                for(int frameNo = 0; frameNo < frameCount; frameNo++) {
                    var dataCount = _dataCountArray[frameNo];
                    if (frameNo == 0 || allReadCount > dataCount) {
                        allReadCount = dataCount;
                    }

                    if (_overrunStateArray[frameNo] == true) {
                        _overrunOccurred = true;
                    }
                }

                for (int i = 0; i < _measurementRingBuffer.Length; i++) {
                    for (int j = 0; j < dataLength; j++) {
                        if(_trigBuf[i][j] == DigitalFilterAccess.TRIGGER_POSITIVE_DITECTION) {
                            // A hit whose shifted start would fall before address 0 is skipped,
                            // and scanning goes on. At start 0 with j 50 and position -100 the sum
                            // is -50, so the hit is skipped.
                            if((long)_startAddress + j + _fixCondition.CommonCondition.TrigPosition < 0) {
                                _triggerDitected = false;
                            }
                            else {
                                // The start moves to the trigger plus the position offset: start
                                // 1000, hit at j 50 and position -100 give 950.
                                _startAddress += (ulong)(j + _fixCondition.CommonCondition.TrigPosition);
                                _triggerDitected = true;
                                break;
                            }
                        }
                    }
                    if (_triggerDitected == true) {
                        break;
                    }
                }

                // With no trigger found, the start skips the minimum count every frame read, so
                // the next call searches only new samples.
                if (_triggerDitected == false) {
                    _startAddress += (ulong)allReadCount;
                }
            }

            return ret;
        }

        /// <summary>
        /// Switches signal outputs off only in Auto mode. The hardware keeps streaming, so ring
        /// buffers continue to fill after the stop.
        /// </summary>
        private void StopProssess() {
            if (_fixCondition.CommonCondition.SigOutAutoOnOff == SignalOutOutput.Auto) {
                _hardwareController.HardwareAccess.SetSigoutAllOnOff(0);
            }
            _controlStatus.MeasState = MeasState.Stop;
        }

        /// <summary>
        /// Logging turns on only if outputlog.txt exists in the current directory at construction;
        /// this method never turns it off.
        /// </summary>
        private void SetOutputLogOnOff() {
            var path = Path.Combine(Directory.GetCurrentDirectory(), @"outputlog.txt");
            if (File.Exists(path)) {
                _outputLogOnOff = true;
            }
        }
        /// <summary>
        /// Appends one comma-separated line to HCLlog_ plus the day's date as yyyyMMdd, in the
        /// current directory, so each day gets its own file. The line holds the timestamp with
        /// milliseconds, the command, three argument fields and the result. Any I/O exception is
        /// swallowed so logging can never fail a call.
        /// </summary>
        private void OutputLog(string commandName, string arg1 = "", string arg2 = "", string arg3 = "", string ret = "") {
            try {
                var baseFile = "HCLlog_" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
                var fileBasePath = Path.Combine(Directory.GetCurrentDirectory(), baseFile);
                var content = "";
                content = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff") + ",";
                content += commandName + ",";
                content += arg1 + ",";
                content += arg2 + ",";
                content += arg3 + ",";
                content += ret + "\r\n";
                File.AppendAllText(fileBasePath, content);
            }
            catch (Exception) {
            }
        }
    }
}
