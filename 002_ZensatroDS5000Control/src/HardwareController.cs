/*
 * Owns the DS5000 hardware access object, the last stored input and external channel settings, and
 * the current analysis frequency range, and turns setting changes into hardware commands, skipping
 * some that did not change. SearchHardware must run first because it creates HardwareAccess.
 * Connect then opens the device, initialises throughput and creates a fresh HardwareSetting, and
 * it disposes the access object if any step fails. SetInputCondition compares incoming settings
 * with the stored ones, marks per-channel change flags, copies the new values into the stored
 * setting and, when connected, applies them. StartThroughput, StopThroughput and GetHardwareStatus
 * share the frame-link monitor state. Results from several hardware calls are merged with bitwise
 * OR.
 */
using System;
using System.Linq;

namespace Zensatro.DS5000Control
{
    /// <summary>
    /// DSハードウェアの設定制御を行うコントローラークラス
    /// </summary>
    internal class HardwareController : IDisposable
    {
        /// <summary>
        /// Created by Connect; the condition, information and change-check methods read its
        /// InputSetting and ExternalSetting, so they need a successful Connect first, and
        /// InputSetting stays null until the first SetInputCondition.
        /// </summary>
        private HardwareSetting _hardwareSetting;
        /// <summary>
        /// Set to Reset by StartThroughput and to Stop by StopThroughput; GetHardwareStatus moves
        /// it from Reset to Monitor once baselines are stored.
        /// </summary>
        private FrameLinkMonitorStatus _frameLinkMonitorStatus;
        private bool _disposedValue = false;

        /// <summary>
        /// DSハードウェアアクセスクラスをプロパティ取得
        /// </summary>
        public HardwareAccessDS5000 HardwareAccess { get; set; }

        // 分析周波数レンジ
        private double _frequencyRange = -1.0f;

        // FFTメモリに送る最大外部チャンネル数（ForceGauge限定の調整用なので外部から触らない）
        private int _maxExChCount = 10;

        /// <summary>
        /// Creates nothing; HardwareAccess stays null until SearchHardware assigns it.
        /// </summary>
        public HardwareController()
        {
        }

        /// <summary>
        /// The disposing flag is not consulted, so the finalizer path also disposes HardwareAccess;
        /// _disposedValue limits this to one pass.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                HardwareAccess?.Dispose();
                HardwareAccess = null;
                _disposedValue = true;
            }
        }

        ~HardwareController()
        {
            // このコードを変更しないでください。クリーンアップ コードを 'Dispose(bool disposing)' メソッドに記述します
            Dispose(false);
        }

        public void Dispose()
        {
            // このコードを変更しないでください。クリーンアップ コードを 'Dispose(bool disposing)' メソッドに記述します
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// DSハードウェア取得接続
        /// </summary>
        /// <param name="ownIPAddress">ローカル環境IPアドレス</param>
        /// <param name="maxExChCount">最大外部チャンネル数</param>
        /// <param name="maxFrameCount">最大フレーム数</param>
        /// <returns>処理結果</returns>
        public MeasurementControlResult SearchHardware(string ownIPAddress, int maxExChCount, int maxFrameCount)
        {
            // Any earlier access object is disposed before it is replaced, so repeated searches do
            // not leave the old one undisposed.
            HardwareAccess?.Dispose();
            HardwareAccess = new HardwareAccessDS5000(ownIPAddress, maxExChCount, maxFrameCount);
            // The new access object stays assigned whatever the search returns, which is what
            // Connect relies on.
            return HardwareAccess.SearchHardware();
        }

        /// <summary>
        /// DSハードウェア接続
        /// </summary>
        /// <param name="kind">アクセス種別</param>
        /// <param name="ownIPAddress">PC側の接続するネットワークIPアドレス</param>
        /// <param name="maxExChCount">最大外部チャンネル数</param>
        /// <param name="maxFrameCount">最大フレーム数</param>
        /// <returns>処理結果</returns>
        public MeasurementControlResult Connect(HardwareAccessKind kind, string ownIPAddress, int maxExChCount, int maxFrameCount)
        {
            // Starts at Success so that a kind other than DS skips the device connect and goes on
            // as if it had succeeded.
            MeasurementControlResult result = MeasurementControlResult.Success;

            // Only HardwareAccessKind.DS issues a device connect; for other kinds, throughput
            // initialisation still runs on the existing HardwareAccess object.
            if (kind == HardwareAccessKind.DS)
            {
                result = HardwareAccess.Connect();
            }
            
            // 接続できた場合
            if (result == MeasurementControlResult.Success)
            {
                // Merges the throughput initialisation result into result; if the merged value is
                // not Success, the cleanup below runs.
                result |= this.InitializeThroughput();
                // A new HardwareSetting replaces the stored one here, discarding earlier input and
                // external settings, even when the merged result is a failure.
                _hardwareSetting = new HardwareSetting();
            }

            // 途中で失敗した場合、アクセスハンドラを削除
            if (result != MeasurementControlResult.Success)
            {
                // After a failure the access object is disposed and nulled, so
                // IsReadyHardwareAccess reports false and SearchHardware has to run again before
                // another Connect.
                HardwareAccess.Dispose();
                HardwareAccess = null;
            }

            return result;
        }

        /// <summary>
        /// DSハードウェア接続切断
        /// </summary>
        /// <returns>処理結果</returns>
        public MeasurementControlResult Disconnect()
        {
            MeasurementControlResult result = MeasurementControlResult.Success;

            if (this.HardwareAccess != null)
            {
                // The disconnect result is returned, but the access object is disposed and dropped
                // whatever that result is.
                result = this.HardwareAccess.Disconnect();
                this.HardwareAccess.Dispose();
                this.HardwareAccess = null;
            }
            return result;
        }

        /// <summary>
        /// ハードウェアクラスを使用できるかどうかの予備的な判定
        /// </summary>
        /// <returns></returns>
        public bool IsReadyHardwareAccess()
        {
            // Tests only that an access object exists and says nothing about the link; IsConnected
            // adds the IsActive check.
            if (HardwareAccess == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// ハードウェアクラスを使用できるかどうか
        /// </summary>
        /// <returns></returns>
        public bool IsConnected()
        {
            // ハードウェアクラスが利用可能かどうか
            if (this.IsReadyHardwareAccess())
            {
                // アクセス可能かどうか
                return this.HardwareAccess.IsActive;
            }

            return false;
        }

        /// <summary>
        /// 位相補正値設定を行う
        /// </summary>
        /// <param name="isNeedDelayTimeMeasurement">ディレイタイム測定要否</param>
        public void PhaseCorrectionValueSetting(bool isNeedDelayTimeMeasurement)
        {
            // Phase correction is requested only when there is more than one frame, so a
            // single-frame setup skips it.
            DS50FrameInformation[] frameInformations = this.GetFrameInformations();
            if (frameInformations.Length > 1)
            {
                // 位相補正値設定を行う
                HardwareAccess.PhaseCorrectionValueSetting(isNeedDelayTimeMeasurement);
            }
        }

        /// <summary>
        /// スループットの初期設定
        /// </summary>
        /// <returns>処理結果</returns>
        private MeasurementControlResult InitializeThroughput()
        {
            // Connect calls this and merges the returned value into its own result.
            MeasurementControlResult result = MeasurementControlResult.Success;

            //スループット設定
            result |= this.HardwareAccess.InitializeThroughputSetting();

            return result;
        }

        /// <summary>
        /// スループット開始
        /// </summary>
        /// <returns>処理結果</returns>
        public MeasurementControlResult StartThroughput()
        {
            // An int accumulator lets both FFT memory commands run even if the first fails; their
            // results are ORed as integers and cast back to MeasurementControlResult.
            int result = 0;
            result |= (int)this.HardwareAccess.SetFftMemoryOnOff(1);                    // FFTメモリON（このメソッドを呼び出す前にチャンネル情報のセットが終わっていること
            result |= (int)this.HardwareAccess.ExecuteFftMemorySamplePointerCue();    // サンプルポインターキュー

            // フレームリンク監視をリセット状態にする
            _frameLinkMonitorStatus = FrameLinkMonitorStatus.Reset;

            return (MeasurementControlResult)result;

        }
        /// <summary>
        /// スループット終了
        /// </summary>
        /// <returns>処理結果</returns>
        public MeasurementControlResult StopThroughput()
        {
            MeasurementControlResult result = MeasurementControlResult.Success;

            // Monitoring is stopped before the FFT memory is switched off, and it stays stopped
            // even when there is no access object.
            _frameLinkMonitorStatus = FrameLinkMonitorStatus.Stop;

            // ハードウェアクラス取得済みならFFTメモリオフ
            if (this.HardwareAccess != null)
            {
                // Only the FFT memory off command is sent; unlike Disconnect, the access object
                // stays alive.
                result = this.HardwareAccess.SetFftMemoryOnOff(0);
            }

            return result;
        }

        /// <summary>
        /// データ取得
        /// </summary>
        /// <param name="frameIndex">フレーム</param>
        /// <param name="transferLimit">転送上限</param>
        /// <param name="datacount">データ数</param>
        /// <param name="channelCount">チャンネル数</param>
        /// <param name="dataBuffer">12Byteデータ</param>
        /// <param name="revBuffer">revデータ</param>
        /// <param name="overBuf">オーバロードデータ</param>
        /// <param name="discBuf">ディスクーポ２バックデータ</param>
        /// <param name="sigoutBuf">デジタルデータ</param>
        /// <returns>処理結果</returns>
        public MeasurementControlResult ReadData(int frameIndex, int transferLimit, ref Int16 datacount, ref Int16 channelCount,
                                                 ref Int32[] dataBuffer, ref float[] revBuffer, ref UInt64[] overBuf, ref UInt64[] discBuf, ref UInt32[] sigoutBuf)
        {
            // Passes every argument, including the ref buffers and counts, straight to
            // ReadDataThroughput and returns its result; HardwareAccess must exist.
            return this.HardwareAccess.ReadDataThroughput(frameIndex, transferLimit, ref datacount, ref channelCount, ref dataBuffer, ref revBuffer, ref overBuf, ref discBuf, ref sigoutBuf);
        }

        /// <summary>
        /// 周波数レンジ更新処理
        /// </summary>
        /// <param name="newVal">更新したい新しい値</param>
        /// <param name="isConnectProcess">接続時処理かどうか</param>
        /// <returns></returns>
        public MeasurementControlResult SetFrequencyRange(double newVal, bool isConnectProcess)
        {
            MeasurementControlResult result = MeasurementControlResult.Success;
            
            // While disconnected, the value is only stored, with no check against the device
            // limit, and Success is returned.
            if (!this.IsConnected())
            {
                // 未接続ならハードワークに送ることはできないのでその場で終了
                _frequencyRange = newVal;
                return result;
            }
            
            // The ceiling is the device's LimitSamplingFrequency converted to a frequency range; a
            // full HardwareInformation object is built just to read it.
            double maxFreq = DS5000ControlMethods.ConverToFrequencyRange(this.GetHardwareInformation().LimitSamplingFrequency);
            // Example: with newVal 40000 and maxFreq 20000, a connection-time call clamps the
            // value to 20000, while any other call returns InvalidArgument with nothing sent or
            // stored.
            if (maxFreq < newVal)
            {
                if (isConnectProcess)
                {
                    // 接続時は立ち上げ時の値と接続先のデバイスの機種が若干違ったりするため暫定対応
                    newVal = maxFreq;
                }
                else
                {
                    result = MeasurementControlResult.InvalidArgument;
                    return result;
                }
            }

            // フレームinfoで行う処理と、ハードウェアコントローラでやるのを分ける
            bool isSpecialFreqProcess = false;
            // The audio sample flag conversion is tried first; if it does not set
            // isSpecialFreqProcess, the range flag conversion is tried with the same ref flag, and
            // a value that neither conversion accepts yields InvalidArgument.
            int freqFlag = DS5000ControlMethods.ConvertFrequencyRangeToFrequcncyNoAudio(newVal, ref isSpecialFreqProcess);
            if (isSpecialFreqProcess)
            {
                // Audioかnon-DS機の周波数指定が行われたため、絶対値で操作を実行する
                result |= HardwareAccess.SetFftFreqAudioSampleFlag(freqFlag);
            }
            else
            {
                // ハードウェアではオーバーサンプリングと周波数は同期しているが、画面上はマルチフレーム時に周波数帯が違う可能性があるため、
                // ここでは画面上固有の表現で周波数指定を行う。
                freqFlag = DS5000ControlMethods.ConvertFrequencyRangeToRangeNoDS(newVal, ref isSpecialFreqProcess);

                // DS機器の場合は相対でオーバーサンプリング操作する
                if (isSpecialFreqProcess)
                {
                    // Audioかnon-DS機の周波数指定が行われたため、絶対値で操作を実行する
                    result |= HardwareAccess.SetFftFreqRangeFlag(freqFlag);
                }
                else
                {
                    // どちらの処理対象でもないので、エラー
                    result = MeasurementControlResult.InvalidArgument;
                }
            }

            // The new range is stored and phase correction re-run without delay-time measurement
            // only on Success; on failure _frequencyRange keeps its previous value.
            if (result == MeasurementControlResult.Success)
            {
                // 上記コマンド成功した場合に値保持
                _frequencyRange = newVal;


                // 周波数レンジ変更時に位相補正値を無条件再取得する
                this.PhaseCorrectionValueSetting(false);
            }

            return result;
        }

        public double GetFrequencyRange()
        {
            // Throws InvalidOperationException when no access object exists, even though a range
            // may already be stored; otherwise it returns the stored value, which is -1 if no
            // range was ever set.
            if (!this.IsReadyHardwareAccess())
            {
                throw new InvalidOperationException();
            }

            return _frequencyRange;
        }

        /// <summary>
        /// 周波数レンジ変更要否を取得する
        /// </summary>
        /// <param name="newVal">対象周波数</param>
        /// <returns>処理結果</returns>
        public bool NeedsUpdateFrequencyRange(double newVal)
        {
            // Exact double comparison: any difference counts as a needed update, and the initial
            // -1 makes the first non-negative range need one.
            if (_frequencyRange == newVal)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 入力条件設定
        /// </summary>
        /// <param name="hardwareInputSetting">DSハードウェア入力設定</param>
        /// <param name="isSetOnlyCondition">条件を保持されるだけで設定を行わないかどうか</param>
        /// <param name="isConnectProcess">接続時処理かどうか</param>
        /// <returns>処理結果</returns>
        public MeasurementControlResult SetInputCondition(HardwareInputSetting hardwareInputSetting, bool isSetOnlyCondition, bool isConnectProcess)
        {
            // 変更されているかどうかのフラグを設定
            if (_hardwareSetting.InputSetting == null)
            {
                // On the first call, a blank stored setting sized to the incoming channel count is
                // created and no change flags are computed here, so the incoming flags keep the
                // values they already carry.
                _hardwareSetting.InputSetting = new HardwareInputSetting(hardwareInputSetting.Channels.Length);
            }
            else
            {
                // The stored channels are indexed with the incoming count, so the stored setting
                // must have at least as many channels as the incoming one.
                for (int chIndex = 0; chIndex < hardwareInputSetting.Channels.Count(); chIndex++)
                {
                    // IsEnbaledChanged is true whenever Enabled differs from the stored value.
                    hardwareInputSetting.Channels[chIndex].IsEnbaledChanged = !(_hardwareSetting.InputSetting.Channels[chIndex].Enabled == hardwareInputSetting.Channels[chIndex].Enabled);

                    // CCLD counts as changed only where it takes effect: while a channel stays on,
                    // when CCLD differs; when it turns off, when the stored CCLD was On; when it
                    // turns on, when the new CCLD is On; while it stays off, not at all.
                    if (_hardwareSetting.InputSetting.Channels[chIndex].Enabled == OnOff.On)
                    {
                        if (hardwareInputSetting.Channels[chIndex].Enabled == OnOff.On)
                        {
                            // 現在、入力されているチャンネルでONに設定可能かどうか
                            hardwareInputSetting.Channels[chIndex].IsCCLDChanged = !(_hardwareSetting.InputSetting.Channels[chIndex].CCLD == hardwareInputSetting.Channels[chIndex].CCLD);
                        }
                        else
                        {
                            hardwareInputSetting.Channels[chIndex].IsCCLDChanged = _hardwareSetting.InputSetting.Channels[chIndex].CCLD == OnOff.On ? true : false;
                        }
                    }
                    else
                    {
                        if (hardwareInputSetting.Channels[chIndex].Enabled == OnOff.On)
                        {
                            hardwareInputSetting.Channels[chIndex].IsCCLDChanged = hardwareInputSetting.Channels[chIndex].CCLD == OnOff.On ? true : false;
                        }
                        else
                        {
                            hardwareInputSetting.Channels[chIndex].IsCCLDChanged = false;
                        }
                    }

                    // The coupling, range and filter flags are plain comparisons with the stored
                    // values, independent of Enabled; the stored setting is then overwritten with
                    // the incoming one.
                    hardwareInputSetting.Channels[chIndex].IsCoupleChanged = !(_hardwareSetting.InputSetting.Channels[chIndex].Coupling == hardwareInputSetting.Channels[chIndex].Coupling);
                    hardwareInputSetting.Channels[chIndex].IsRangeChanged = !(_hardwareSetting.InputSetting.Channels[chIndex].AnalogRange == hardwareInputSetting.Channels[chIndex].AnalogRange);
                    hardwareInputSetting.Channels[chIndex].IsFilterChanged = !(_hardwareSetting.InputSetting.Channels[chIndex].AnalogFilter == hardwareInputSetting.Channels[chIndex].AnalogFilter);
                }
            }
            
            // 値を保持しておく
            HardwareInputSetting.Copy(hardwareInputSetting, _hardwareSetting.InputSetting);

            // ハードウェアが動いている場合は
            if (this.IsConnected() && !isSetOnlyCondition)
            {
                // 設定値を反映に行く
                return this.ApplyInputCondition(isConnectProcess);
            }

            // ここまで来たら保持のみ行われて終わるので成功として終了
            return MeasurementControlResult.Success;
        }

        /// <summary>
        /// 入力設定を物理的に反映
        /// </summary>
        /// <param name="isConnectProcess">接続時処理かどうか</param>
        /// <returns>処理結果</returns>
        private MeasurementControlResult ApplyInputCondition(bool isConnectProcess)
        {
            // The per-channel arrays are sized to the device's input channel count and filled from
            // the stored setting by the same index, so the stored setting needs at least that many
            // channels.
            MeasurementControlResult result = MeasurementControlResult.Success;
            int inputChCount = this.HardwareAccess.InputChannelCount;
            int[] coupling = new int[inputChCount];
            int[] ccld = new int[inputChCount];
            int[] filter = new int[inputChCount];
            int[] analogRange = new int[inputChCount];
            int[] exeZeroCalib = new int[inputChCount];

            for (int chIndex = 0; chIndex < inputChCount; chIndex++)
            {
                // FFTメモリチャンネルパラメータをセットする場合、分析チャンネルはオフになる。
                // そのためパケットを送信して設定
                // 変更されている場合、もしくは、接続時処理の場合
                if (_hardwareSetting.InputSetting.Channels[chIndex].IsEnbaledChanged || isConnectProcess)
                {
                    // チャンネル毎オン設定
                    result |= this.HardwareAccess.SetFftMemoryChannelOnOff(chIndex, (int)_hardwareSetting.InputSetting.Channels[chIndex].Enabled);
                }

                // Runs after the FFT memory call under the same condition, because that call
                // switches the analysis channel off and the on/off state has to be sent again.
                if (_hardwareSetting.InputSetting.Channels[chIndex].IsEnbaledChanged || isConnectProcess)
                {
                    // チャンネル毎オン設定
                    result |= this.HardwareAccess.SetFftAnalysisChannelOnOff(chIndex, (int)_hardwareSetting.InputSetting.Channels[chIndex].Enabled);
                }

                coupling[chIndex] = (int)_hardwareSetting.InputSetting.Channels[chIndex].Coupling;
                // The CCLD code is 4 only when both CCLD and Enabled are On, and 0 otherwise, so a
                // disabled channel sends 0 even if its stored CCLD is On.
                ccld[chIndex] = _hardwareSetting.InputSetting.Channels[chIndex].CCLD == OnOff.On && _hardwareSetting.InputSetting.Channels[chIndex].Enabled == OnOff.On ? 4 : 0;
                filter[chIndex] = (int)_hardwareSetting.InputSetting.Channels[chIndex].AnalogFilter;
                analogRange[chIndex] = _hardwareSetting.InputSetting.Channels[chIndex].AnalogRange;

                // During connection, every channel is marked for zero calibration; otherwise only
                // channels whose IsExecuteZeroCalibration returns true.
                if (isConnectProcess)
                {
                    exeZeroCalib[chIndex] = 1;
                }
                else
                {
                    // ゼロ値校正の場合
                    exeZeroCalib[chIndex] = _hardwareSetting.InputSetting.Channels[chIndex].IsExecuteZeroCalibration() == true ? 1 : 0;
                }
            }
            
            // ゼロ値校正か接続時処理の場合
            if (_hardwareSetting.InputSetting.Channels.Any(x => x.IsExecuteZeroCalibration()) | isConnectProcess)
            {
                // Each grouped command sends every channel at once, and is issued only when some
                // channel changed in that category or during connection, so one changed channel
                // resends the whole array.
                result |= this.HardwareAccess.SetAllCHAnalogAutoZeroOnOff(inputChCount, exeZeroCalib);
            }

            // カップリング情報に変更がある場合、もしくは、接続時処理の場合
            if (_hardwareSetting.InputSetting.Channels.Any(x => x.IsCoupleChanged) | isConnectProcess)
            {
                result |= this.HardwareAccess.SetAllCHAnalogCoupleFlag(inputChCount, coupling);
            }

            // ccld情報に変更がある場合、もしくは、接続時処理の場合
            if (_hardwareSetting.InputSetting.Channels.Any(x => x.IsCCLDChanged) | isConnectProcess)
            {
                result |= this.HardwareAccess.SetAllCHAnalogSourceFlag(inputChCount, ccld);
            }

            // filter情報に変更がある場合、もしくは、接続時処理の場合
            if (_hardwareSetting.InputSetting.Channels.Any(x => x.IsFilterChanged) | isConnectProcess)
            {
                result |= this.HardwareAccess.SetAllCHAnalogFilterFlag(inputChCount, filter);
            }

            // レンジ情報に変更がある場合、もしくは、接続時処理の場合
            if (_hardwareSetting.InputSetting.Channels.Any(x => x.IsRangeChanged) | isConnectProcess)
            {
                result |= this.HardwareAccess.SetAllCHAnalogRangeValue(inputChCount, analogRange);
            }

            // ゼロ値校正か接続時処理の場合
            if (_hardwareSetting.InputSetting.Channels.Any(x => x.IsExecuteZeroCalibration()) | isConnectProcess)
            {
                // Zero calibration runs last, after the auto-zero flags, coupling, CCLD, filter
                // and range have been sent.
                result |= this.HardwareAccess.ExecuteAllCHAnalogZeroCalibration();
            }

            // Every command that was sent contributes to the ORed result; one failing command does
            // not stop the later ones.
            return result;
        }

        /// <summary>
        /// スループットへの影響が起こる変更があるかどうか
        /// </summary>
        /// <param name="afterSetting">変更したいあと設定</param>
        /// <returns>処理結果</returns>
        public bool ExistsThroughputAffectedChange(HardwareInputSetting afterSetting)
        {
            // Returns false when no input setting has been stored yet or the device is not
            // connected; otherwise the stored setting decides.
            if (_hardwareSetting.InputSetting == null || !this.IsConnected())
            {
                return false;
            }

            return _hardwareSetting.InputSetting.ExistsThroughputAffectedChange(afterSetting);
        }

        /// <summary>
        /// リングバッファへの影響が起こる変更があるかどうか
        /// </summary>
        /// <param name="afterSetting">変更したいあと設定</param>
        /// <returns>処理結果</returns>
        public bool ExistsRingbufferAffectedChange(HardwareInputSetting afterSetting)
        {
            if (!this.IsConnected())
            {
                return false;
            }

            // ハードワークセッティング値が無い時には最新設定をループバッファにコピーさせるためTrue
            if (_hardwareSetting.InputSetting == null)
            {
                return true;
            }

            return _hardwareSetting.InputSetting.ExistsRingbufferAffectedChange(afterSetting);
        }

        /// <summary>
        /// 外部入力設定
        /// </summary>
        /// <param name="hardwareExternalSetting">DSハードウェア外部入力設定</param>
        /// <returns>処理結果</returns>
        public MeasurementControlResult SetExternalCondition(HardwareExternalSetting hardwareExternalSetting)
        {
            // 変更されているかどうかのフラグを設定
            for (int chIndex = 0; chIndex < hardwareExternalSetting.Channels.Count(); chIndex++)
            {
                // 設定値
                hardwareExternalSetting.Channels[chIndex].IsRangeChanged = !(_hardwareSetting.ExternalSetting.Channels[chIndex].AnalogRange == hardwareExternalSetting.Channels[chIndex].AnalogRange);
            }
            
            // 値を保持しておく
            HardwareExternalSetting.Copy(hardwareExternalSetting, _hardwareSetting.ExternalSetting);

            // ハードウェアが動いている場合は
            if (this.IsConnected())
            {
                // 設定値を反映に行く
                return this.ApplyExternalCondition(false);
            }

            // ここまで来たら保持のみ行われて終わるので成功として終了
            return MeasurementControlResult.Success;
        }

        /// <summary>
        /// 外部入力設定情報取得
        /// </summary>
        /// <returns>DSハードウェア外部入力設定</returns>
        public HardwareExternalSetting GetExternalCondition()
        {
            // Returns a new HardwareExternalSetting filled by Copy from the stored one, not the
            // stored object itself.
            HardwareExternalSetting externalSetting = new HardwareExternalSetting(_hardwareSetting.ExternalSetting.Channels.Length);
            HardwareExternalSetting.Copy(_hardwareSetting.ExternalSetting, externalSetting);
            return externalSetting;
        }

        /// <summary>
        /// 外部入力設定を物理的に反映
        /// </summary>
        /// <returns>処理結果</returns>
        private MeasurementControlResult ApplyExternalCondition(bool isConnectProcess)
        {
            MeasurementControlResult result = MeasurementControlResult.Success;

            int externalChCount = this.HardwareAccess.ExternalChannelCount;

            // A device without external channels receives no commands at all, including the
            // per-frame RPM info flags and the monitor divide rate below.
            if (this.HardwareAccess.ExternalChannelCount <= 0)
            {
                return result;   // 外部入力なし[E-000-006]
            }

            // 各外部チャンネルの設定
            for (int chIndex = 0; chIndex < externalChCount; chIndex++)
            {
                // Coupling, Slope, DetectionLevel, PlusPerRevolution, Hysteresis, HardwareDivide,
                // DividingCount and CCLD are sent for each channel every time; only AnalogRange is
                // gated by IsRangeChanged or isConnectProcess.
                result |= HardwareAccess.SetExternalCouplingFlag(chIndex, (int)_hardwareSetting.ExternalSetting.Channels[chIndex].Coupling);
                result |= HardwareAccess.SetExternalSlopeFlag(chIndex, (int)_hardwareSetting.ExternalSetting.Channels[chIndex].Slope);
                result |= HardwareAccess.SetExternalLevelValue(chIndex, _hardwareSetting.ExternalSetting.Channels[chIndex].DetectionLevel);
                result |= HardwareAccess.SetExternalPulsePerRevValue(chIndex, _hardwareSetting.ExternalSetting.Channels[chIndex].PlusPerRevolution);
                result |= HardwareAccess.SetExternalHysteresisValue(chIndex, _hardwareSetting.ExternalSetting.Channels[chIndex].Hysteresis);
                result |= HardwareAccess.SetExternalDivideOnOff(chIndex, (int)_hardwareSetting.ExternalSetting.Channels[chIndex].HardwareDivide);
                result |= HardwareAccess.SetExternalDivideValue(chIndex, _hardwareSetting.ExternalSetting.Channels[chIndex].DividingCount);
                
                // 変更された設定に従って反映を行う
                if (_hardwareSetting.ExternalSetting.Channels[chIndex].IsRangeChanged|isConnectProcess)
                {
                    result |= HardwareAccess.SetExternalAnalogRangeValue(chIndex, _hardwareSetting.ExternalSetting.Channels[chIndex].AnalogRange);
                }

                result |= HardwareAccess.SetExternalCCLDValue(chIndex, _hardwareSetting.ExternalSetting.Channels[chIndex].CCLD == OnOff.On ? 1 : 0);
            }

            // 使用可能な外部入力チャンネル数
            int availableExChCount = _maxExChCount;
            
            // フレーム単位でFFTメモリに最大幾つまで外部入力を送るかを設定する
            for (int frameIndex = 0; frameIndex < HardwareAccess.FrameCount; frameIndex++)
            {
                // The budget starts from _maxExChCount, which is 10, and each unit of exCount
                // takes two from it; frames keep receiving an RPM info flag while the budget is
                // zero or more.
                if (availableExChCount >= 0)
                {
                    int exCount = 0;
                    // Example with three frames each reporting 4 external channels: the first
                    // frame gets 2 (budget 6), the second gets 2 (budget 2), the third hits case 2
                    // and gets 1 (budget 0); any further frame hits case 0 and gets 0, which is
                    // still sent.
                    switch (availableExChCount)
                    {
                        case 0:
                            exCount = 0;
                            break;
                        
                        // ギリギリ2チャンネル分足りるとき 
                        case 2:
                            // 該当フレームが外部入力を持っていないのであれば 
                            if (HardwareAccess.FrameInformations[frameIndex].ExternalChannelCount == 0)
                            {
                                // 外部入力を使わない
                                exCount = 0;
                            }
                            else
                            {
                                // そうでないなら2つまで外部入力を使う
                                exCount = 1;
                            }
                            break;
                        
                        default:
                            // 接続している外部デバイスによって使用可能数を判定する
                            switch (HardwareAccess.FrameInformations[frameIndex].ExternalChannelCount)
                            {
                                // 外部入力0
                                case 0:
                                    exCount = 0;
                                    break;
                                
                                // 外部入力2
                                case 2:
                                    exCount = 1;
                                    break;

                                // それ以外
                                default:
                                    exCount = 2;
                                    break;
                            }
                            break;
                    }

                    // 使用上限チャンネルを更新（各フレームに設定しているのでチャンネル数が0である所を見分けるため）
                    result |= HardwareAccess.SetFftMemoryRpmInfoFlag(frameIndex, exCount);

                    // 推奨チャンネル数として設定した値を加味する
                    availableExChCount -= exCount * 2;
                }
            }

            // 外部入力監視用の設定値を設定する
            result |= HardwareAccess.SetExternalMonitorDivideRateValue(_hardwareSetting.ExternalSetting.MonitorScaleFactor);
            
            return result;
        }

        /// <summary>
        /// ハードウェアの状態を監視する
        /// </summary>
        /// <param name="status">ハードウェアステータス</param>
        /// <returns>処理結果</returns>
        public MeasurementControlResult GetHardwareStatus(HardwareStatus status)
        {
            MeasurementControlResult result = MeasurementControlResult.Success;

            // With no access object, the result is FrontendNotActive and status is left untouched.
            if (!this.IsReadyHardwareAccess())
            {
                result = MeasurementControlResult.FrontendNotActive;
                return result;
            }

            if (this.HardwareAccess == null)
            {
                return result;
            }

            // フレームカウント数を取得する
            int frameCount = this.HardwareAccess.FrameCount;

            // 判定に使用する変数の作成
            int batteryPower = 0;
            // Left unassigned here because each GetFanOperationState call assigns it through out.
            FanStatusKind fanStatusKind;
            PowerSupply powerSupply = PowerSupply.AC;
            BatteryStatus batteryStatus = BatteryStatus.NoBatteryUnit;
            // Shared across frames: once one frame's counters change, later frames skip the
            // comparison but still store their counts.
            bool isErrorIncrement = false;

            // 各フレーム毎に監視状態を保持する
            for (int frameIndex = 0; frameIndex < frameCount; frameIndex++)
            {
                // Fan, battery and power readings are taken for every frame, whatever the
                // frame-link state, and their results are ORed.
                result |= this.HardwareAccess.GetFanOperationState(frameIndex, out fanStatusKind);

                result |= this.HardwareAccess.GetBatteryPower(frameIndex, out batteryPower);

                result |= this.HardwareAccess.GetPowerSupplyAndBatteryStatus(frameIndex, out powerSupply, out batteryStatus);

                // status is indexed by frame, so it must provide at least FrameCount entries.
                status[frameIndex].FanStatus = fanStatusKind;
                status[frameIndex].PowerSupply = powerSupply;
                status[frameIndex].BatteryStatus = batteryStatus;
                status[frameIndex].BatteryPower = batteryPower;

                // InputReadStarted後、DS50Xと通信を取得した場合
                if (_frameLinkMonitorStatus != FrameLinkMonitorStatus.Stop)
                {
                    // The link flag and both error counts are handed to the access object by ref
                    // to receive the current values.
                    bool usable = true;
                    int errCount1 = 0;
                    int errCount2 = 0;

                    // 受信していた場合は判定
                    result |= this.HardwareAccess.GetFarmeLinkInputConnectStatus(frameIndex, ref usable);

                    // Error counts are read only while the link reports usable; otherwise that
                    // frame's stored counts stay as they were.
                    if (usable)
                    {
                        result |= this.HardwareAccess.GetFarmeLinkErrorCount(frameIndex, ref errCount1, ref errCount2);

                        // In Monitor, the new counts are compared with the stored ones before
                        // being overwritten; in Reset, they are stored as a baseline without
                        // comparison.
                        if (_frameLinkMonitorStatus == FrameLinkMonitorStatus.Monitor)
                        {
                            if (!isErrorIncrement)
                            {
                                // カウントアップチェック
                                if (status[frameIndex].FrameLinkErrorCount1 != errCount1)
                                {
                                    isErrorIncrement = true;
                                }

                                if (status[frameIndex].FrameLinkErrorCount2 != errCount2)
                                {
                                    isErrorIncrement = true;
                                }
                            }

                            // 結果格納
                            status[frameIndex].FrameLinkErrorCount1 = errCount1;
                            status[frameIndex].FrameLinkErrorCount2 = errCount2;
                        }
                        else if (_frameLinkMonitorStatus == FrameLinkMonitorStatus.Reset)
                        {
                            // 結果格納（リセット時格納のみ）
                            status[frameIndex].FrameLinkErrorCount1 = errCount1;
                            status[frameIndex].FrameLinkErrorCount2 = errCount2;

                            // 最後に現状の受信カウント数のみ上書きしたらゼロカウントを終了する
                            if (frameIndex == frameCount - 1)
                            {
                                // Example with two frames: the first poll after StartThroughput
                                // stores both baselines and switches to Monitor, and the next poll
                                // flags a gap if either counter of either frame changed; if the
                                // last frame's link is not usable, the state stays Reset.
                                _frameLinkMonitorStatus = FrameLinkMonitorStatus.Monitor;
                            }
                        }
                    }
                }
            }

            // 欠損フラグを設定
            if (isErrorIncrement)
            {
                // HasGap is only ever set to true here; this method does not clear it.
                status.HasGap = isErrorIncrement;
            }

            return result;
        }

        /// <summary>
        /// ハードウェアの情報を取得する
        /// </summary>
        /// <returns>ハードウェア情報（ハードウェアを利用できない場合は取得できないためヌル</returns>
        public HardwareInformation GetHardwareInformation()
        {
            // Returns null with no access object; otherwise it builds a snapshot from the stored
            // settings and the device's channel counts.
            if (!this.IsReadyHardwareAccess())
            {
                return null;
            }

            // InputSetting is passed as it stands, which is null if SetInputCondition has not run
            // yet.
            HardwareChannelInformation chInfo = new HardwareChannelInformation(this.HardwareAccess.InputChannelCount,
                                                                               _hardwareSetting.InputSetting,
                                                                               this.HardwareAccess.ExternalChannelCount,
                                                                               _hardwareSetting.ExternalSetting,
                                                                               this.HardwareAccess.MountedExternalChannelCount);

            // The stored range, -1 if never set, is converted to a sample frequency; connection
            // state comes from IsConnected, so information can be built while the access object
            // exists but is inactive.
            return new HardwareInformation(
                             this.GetHardwareKind(),
                             this.IsConnected(),
                             DS5000ControlMethods.ToSampleFrequency(this.GetFrequencyRange()),
                             chInfo,
                             this.GetFrameInformations());
        }

        private HardwareKind GetHardwareKind()
        {
            HardwareKind kind;
            // DS5000 is the only kind reported; with no access object this throws, though
            // GetHardwareInformation checks for that first.
            if (this.HardwareAccess != null)
            {
                kind = HardwareKind.DS5000;
            }
            else
            {
                throw new InvalidOperationException();
            }

            return kind;
        }

        private DS50FrameInformation[] GetFrameInformations()
        {
            // Requires HardwareAccess; with none, the member access throws NullReferenceException.
            return this.HardwareAccess.FrameInformations;
        }

        public MeasurementControlResult ReadTedsInformation(int channelIndex, TedsInformation info)
        {
            // Passes the channel index and the caller's info object straight to
            // GetAnalogTedsInformation and returns its result.
            return this.HardwareAccess.GetAnalogTedsInformation(channelIndex, info);
        }
    }
}
