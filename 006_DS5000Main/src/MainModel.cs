/*
 * Holds the live state that the main window and the connection handling share: connection owners,
 * recording state, storage presence and space, power and battery readings, per-channel level
 * values, versions, and the settings copied to and from a Condition. Int, float, double, string
 * and enum values sit in backing fields written with Interlocked.Exchange, while bool fields and
 * the channel arrays are written under the single _lockObject. UpdateConnectStatus and
 * UpdateDisconnectStatus move ConnectStatusValue through a small state machine and raise
 * ClientDisconnected on each disconnect. Setting RecordingState first copies the old state into
 * PreRecordingState.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using DS50RecordCondition;
using static RenveLin.CommonDefine50;
using Zensatro.Shared.BelraLor;
using BatteryStatus = Zensatro.Shared.BelraLor.BatteryStatus;


namespace DS5000Main
{
    /// <summary>
    /// MainWindowの画面情報クラス
    /// </summary>
    public class MainModel
    {   
        /// <summary>操作モードの値</summary>
        private int _operationStatusValue;
        /// <summary> データ保護操作ダイアログ表示フラグ</summary>
        private bool _isErrorDialogDisplaying;
        /// <summary>接続状態の値</summary>
        private int _connectStatusValue;
        /// <summary> 接続アプリケーション名 </summary>
        private string _connectApplicationName = CommonDefine.ConnectStatus.None.ToString();
        /// <summary> 接続開発ツール名 </summary>
        private string _connectDevelopmentToolName = CommonDefine.ConnectStatus.None.ToString();
        /// <summary> 接続ポート番号値（共通） </summary>
        private int _connectPort = 4242;
        /// <summary> 同期ステータス </summary>
        private string _syncStatus;
        /// <summary> DS名 </summary>
        private string _dsName;
        /// <summary> センサ温度配列 </summary>
        private readonly float[] _unitTmperature = new float[20];
        /// <summary> ファン動作温度 </summary> 
        private int _fanOperationTemperature = 55;
        /// <summary> ファン動作条件 </summary>
        private bool _isFanOperation;
        /// <summary> マルチユニット接続条件 </summary>
        private bool _isMultiUnitConnection;
        /// <summary> マルチユニット時のDSインデックス </summary>
        private int _multiUnitConnectionDSIndex;
        /// <summary> マルチユニット時の入力開始チャンネルインデックス </summary>
        private int _multiUnitConnectionStartInputChannelIndex;
        /// <summary> マルチユニット時の入力終了チャンネルインデックス </summary>
        private int _multiUnitConnectionEndInputChannelIndex;
        /// <summary> マルチユニット時の外部入力開始チャンネルインデックス </summary>
        private int _multiUnitConnectionStartExternalChannelIndex;
        /// <summary> マルチユニット時の外部入力終了チャンネルインデックス </summary>
        private int _multiUnitConnectionEndExternalChannelIndex;
        /// <summary> マウント入力チャンネル数  </summary>
        private int _mountedInputChannelCount;
        /// <summary> マウント外部入力チャンネル数  </summary>
        private int _mountedExternalChannelCount;
        /// <summary> ハードウェア最大周波数レンジ </summary>
        private float _hardwareMaxFrequencyRange = 40000f;
        /// <summary> ハンドフォンチャンネル番号 </summary>
        private int _phoneChannel;
        /// <summary> ハンドフォン音量 </summary>
        private int _phoneVolume = 1;
        /// <summary> ハンドフォンミュート確認 </summary>
        private bool _phoneMute = true;
        /// <summary> 記録開始前の状態値 </summary>
        private int _preRecordingState;
        /// <summary> 記録動作状態値 </summary>
        private int _recordingState;
        /// <summary> 記録停止動作状態値 </summary> 
        private int _recordingStopState;
        /// <summary> 予約記録設定値 </summary> 
        private int _recordingTime;
        /// <summary> 記録可能範囲設定値 </summary>
        private int _recordableTime;
        /// <summary> 現在の記録ファイルパス </summary>
        private string _recordingFilePath;
        /// <summary> 瞬時値入力表示値配列 </summary>
        private readonly float[] _instInputValue = new float[48];
        /// <summary> ホールド値入力表示値配列 </summary>
        private readonly float[] _holdInputValue = new float[48];
        /// <summary> オーバーレンジ表示値配列 </summary>
        private readonly bool[] _isOverOccurred = new bool[48];
        /// <summary> 瞬時値外部入力表示値配列 </summary>
        private readonly float[] _instExtChValue = new float[4];
        /// <summary> 記録条件リスト </summary>
        public DS50RecordCondition.RecordConditionList RecordConditionList { get; private set; } = new DS50RecordCondition.RecordConditionList();
        /// <summary> 現在の記録条件ディレクトリのパス </summary>
        private string _currentRecCondDirectoryPath;
        /// <summary> 記録条件リストディレクトリのパス </summary>
        private string _recCondListDirectoryPath;
        /// <summary> 記録条件リスト更新フラグ </summary>
        private bool _isRecordConditionListUpdated;
        /// <summary> 記録対象ストレージ </summary>
        private int _recordingTargetStorage;
        /// <summary> レベルモニタ表示値 </summary>
        private int _levelMonitorDisplayType;
        /// <summary> IPアドレス値 </summary>
        private string _ipAddress = string.Empty;
        /// <summary> Macアドレス値 </summary> 
        private string _macAddress = string.Empty;
        /// <summary> 無線LAN接続フラグ </summary>
        private bool _isWirelessAdapterConnected;
        /// <summary> 無線LANのIPアドレス値 </summary>
        private string _wirelessIpAddress = string.Empty;
        /// <summary> 無線LANのSSID値 </summary>
        private string _ssid = string.Empty;
        /// <summary> 無線LANのパスワード値 </summary>
        private string _wirelessPassword = string.Empty;
        /// <summary> 無線LANアクセスポイント起動中フラグ </summary>
        private bool _isWirelessLanApOn;
        /// <summary> 内蔵ストレージ存在フラグ </summary>
        private bool _isExistInternal;
        /// <summary> 内蔵ストレージ容量値</summary>
        private double _internalSpaceSize;
        /// <summary> 内蔵ストレージ使用済み容量値</summary>
        private double _internalSpaceUsingSize;
        /// <summary> USB1ストレージ存在フラグ </summary>
        private bool _isExistUSB1;
        /// <summary> USB1ストレージ容量値</summary>
        private double _usb1SpaceSize;
        /// <summary> USB1ストレージ使用済み容量値</summary>
        private double _usb1SpaceUsingSize;
        /// <summary> USB1ストレージ記録ファイル数</summary>
        private int _usb1RecFileCount;
        /// <summary> USB2ストレージ存在フラグ </summary>
        private bool _isExistUSB2;
        /// <summary> USB2ストレージ容量値</summary>
        private double _usb2SpaceSize;
        /// <summary> USB2ストレージ使用済み容量値</summary>
        private double _usb2SpaceUsingSize;
        /// <summary> USB2ストレージ記録ファイル数</summary>
        private int _usb2RecFileCount;
        /// <summary> SDストレージ存在フラグ </summary>
        private bool _isExistSD;
        /// <summary> SDストレージ容量値</summary>
        private double _sdSpaceSize;
        /// <summary> SDストレージ使用済み容量値</summary>
        private double _sdSpaceUsingSize;
        /// <summary> SDストレージ記録ファイル数</summary>
        private int _sdRecFileCount;
        /// <summary> バックライトOFF </summary>
        private bool _backLightOff;
        /// <summary> バックライトOFF時間 </summary>
        private int _backLightOffMin = 1;
        /// <summary> バックライトクリックチェック </summary>
        private bool _backLightClickCheck;
        /// <summary> バックライトタイマー表示 </summary>
        private string _backLightTimerDisplay;
        /// <summary> ユニット番号別名称配列 </summary>
        public CommonDefine.StringArray UnitName { get; set; } = new CommonDefine.StringArray(10);
        /// <summary> ユニット数値 </summary>
        private int _unitCount;
        /// <summary> AC電源接続状態 </summary>
        private bool _isAC;
        /// <summary> DC電源接続状態 </summary>
        private bool _isDC;
        /// <summary> バッテリ電力状態 </summary>
        private bool _isBattery;
        /// <summary> 表示用電源供給状態 </summary>
        private int _powerSupplyForBelraLor;
        /// <summary> バッテリ搭載状態 </summary>
        private bool _existBatteryUnit;
        /// <summary> バッテリ存在 </summary>
        private bool _existBattery;
        /// <summary> バッテリ充電状態 </summary>
        private bool _isChargeBattery;
        /// <summary> 表示用バッテリ動作状態 </summary>
        private int _batteryStatusForBelraLor;
        /// <summary> 過温度保護アラーム </summary>
        private int _overTempAlarm;
        /// <summary> 満充電アラーム </summary>
        private int _overChargedAlarm;
        /// <summary> 充電停止アラーム </summary>
        private int _terminateChargeAlarm;
        /// <summary> 充電停止予約済み </summary>
        private int _terminateChargeReserved;
        /// <summary> 直流入力電圧アラーム </summary>
        private int _dcVoltageAlarm;
        /// <summary> 電源ポップアップ表示フラグ </summary>
        private bool _isDisplayPowerPopup;
        /// <summary> バッテリ電力情報 </summary>
        private int _batteryPower;
        /// <summary> バッテリ温度情報 </summary>
        private double _batteryTemp;
        /// <summary> 充電電流情報 </summary>
        private int _chargingCurrent;
        /// <summary> 可能時間情報 </summary>
        private int _expectedMargin;
        /// <summary> 使用回数情報 </summary>
        private int _cycleCount;
        /// <summary> 充電可能容量情報 </summary>
        private int _fullChargeCapacity;
        /// <summary> 故障検出回数 </summary>
        private int _errorCount;
        /// <summary> バッテリアクセスエラー</summary>
        private bool _batteryAccessError;
        /// <summary> バッテリアクセスエラー（保持）</summary>
        private bool _batteryAccessErrorHold;
        /// <summary> アプリケーションバージョン </summary>
        private string _appVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        /// <summary> DSPバージョン情報 </summary>    
        private string _dspVersion;
        /// <summary> FPGAバージョン情報 </summary>
        private string _fpgaVersion;
        /// <summary> OSバージョン情報 </summary>
        private string _osVersion;
        /// <summary> セキュリティ情報 </summary>
        private string _securityVersion;
        /// <summary> DS5002互換電源インターロック機能搭載有無 </summary>
        private bool _existDS0502PowerInterlockFunction;
        /// <summary> 起動時メモリ情報 </summary>
        private string _startupMemory = string.Empty;
        /// <summary> 本体メモリ情報 </summary>
        private string _currentMemory;
        /// <summary> リングメモリ終了位置 </summary>
        private string _ringEndAddress;
        /// <summary> 開発モード（設定ファイルから取得した値を保持しておく） </summary>
        private bool _developmentMode;
        /// <summary> OSレジストリ存在フラグ </summary>
        private bool _isExistOSRegistry;
        /// <summary> 制御コマンド履歴リスト </summary>
        private List<string> CommandLog { get; set; } = new List<string>();
        /// <summary> ログ出力フラグ</summary>
        private bool _outputLogFlag;
        /// <summary> ハードエラーコード </summary>
        private int _hardwareErrorCode;
        /// <summary> モニタ処理周期 </summary>
        private int _monitorProcessInterval = 1000;
        /// <summary> 瞬時パルス値配列 </summary>
        private readonly float[] _instPulseValue = new float[4];
        /// <summary> UDP異常状態監視フラグ </summary>
        private bool _udpClientError;
        /// <summary> 演奏音階値 </summary>
        private int _play;
        /// <summary> オブジェクトロック用</summary>
        private object _lockObject = new object();
        /// <summary> クライアント切断イベント </summary>
        public event Action ClientDisconnected;
        /// <summary> 操作モード値のラップ値（取得/設定） </summary>
        public CommonDefine.OperationStatus OperationStatusValue
        {
            // The enum is kept in an int field so the setter can use the int overload of
            // Interlocked.Exchange; each read casts the field back. The same pattern backs every
            // enum-typed property in this class.
            get => (CommonDefine.OperationStatus)_operationStatusValue;
            // The previous mode returned by Interlocked.Exchange is dropped. The call is used only
            // for its atomic, fenced write, so a reader sees either the old or the new mode in
            // full.
            set => Interlocked.Exchange(ref _operationStatusValue, (int)value);
        }
        /// <summary> データ保護操作ダイアログ表示フラグ </summary>
        public bool IsErrorDialogDisplaying
        {
            // Reads are plain field reads without the lock; only the write below goes through
            // _lockObject.
            get => _isErrorDialogDisplaying;
            set
            {
                // Every bool property in this class has this shape. The write happens inside lock
                // (_lockObject), the same lock taken by the channel array accessors,
                // SetBatteryDisplayInfo and SetCommandLog, so a write here waits while any of
                // those holds it.
                lock (_lockObject)
                {
                    _isErrorDialogDisplaying = value;
                }
            }
        }
        /// <summary> 条件情報から利用するパラメータ変数を更新する </summary>
        /// <param name="condition">条件ファイル情報のディレクトリ情報</param>
        public void UpdateModelByCondition(Condition condition)
        {
            // 各条件を取得
            DSName = condition.DSName;
            // The settings are copied one by one from the condition. The phone channel is taken as
            // is here and only range-checked after all assignments.
            PhoneChannel = condition.PhoneOutCHNumber;
            PhoneVolume = condition.PhoneOutVolume;
            BackLightOff = condition.IsLightOffTimer;
            BackLightOffMin = condition.LightOffTimeMinute;
            // The storage type set here decides which presence flag RecordingTargetStorageExists
            // checks later.
            RecordingTargetStorage = condition.RecordingTargetStorage;
            LevelMonitorDisplayType = condition.LevelMonitorDisplayType;
            WirelessPassword = condition.WirelessPassword;
            // PhoneChannel is zero-based, so it must be below MountedInputChannelCount. With 8
            // mounted channels, channel 7 passes (7 + 1 = 8), but channel 8 gives 9 > 8 and is
            // reset. The mounted count must be set before this call: while it is still 0, every
            // stored channel ends as 0.
            if ((PhoneChannel + 1) > MountedInputChannelCount)
            {
                // Falling back to channel 0 keeps the value a valid index. UpdateConditionByModel
                // then writes 0 back, not the channel read from the condition.
                PhoneChannel = 0;
            }
        }
        /// <summary> 条件情報に、画面モデルの情報を反映させる </summary>
        /// <param name="condition">条件ファイル情報のディレクトリ情報</param>
        public void UpdateConditionByModel(Condition condition)
        {
            // 各条件を更新
            condition.DSName = DSName;
            // This writes back the same eight values that UpdateModelByCondition reads, so a round
            // trip keeps them, apart from the phone channel reset there.
            condition.PhoneOutCHNumber = PhoneChannel;
            condition.PhoneOutVolume = PhoneVolume;
            condition.IsLightOffTimer = BackLightOff;
            condition.LightOffTimeMinute = BackLightOffMin;
            condition.RecordingTargetStorage = RecordingTargetStorage;
            condition.LevelMonitorDisplayType = LevelMonitorDisplayType;
            condition.WirelessPassword = WirelessPassword;
        }
        /// <summary> 接続アプリケーション名のラップ値（取得/設定） </summary>
        public string ConnectApplicationName
        {
            // String properties swap the reference with Interlocked.Exchange<T>. The default is
            // the text of ConnectStatus.None, and UpdateDisconnectStatus restores that same text
            // when the application side leaves.
            get => _connectApplicationName;
            set => Interlocked.Exchange(ref _connectApplicationName, value);
        }
        /// <summary> 接続開発ツール名のラップ値（取得/設定） </summary>
        public string ConnectDevelopmentToolName
        {
            get => _connectDevelopmentToolName;
            // This name is kept apart from ConnectApplicationName so that an application and a
            // development tool can each hold a name while the status is
            // Application_DevelopmentTool.
            set => Interlocked.Exchange(ref _connectDevelopmentToolName, value);
        }
        /// <summary> 記録状態値のラップ値（取得/設定） </summary>
        public CommonDefine.ConnectStatus ConnectStatusValue
        {
            // UpdateConnectStatus and UpdateDisconnectStatus apply the transition rules. This
            // setter accepts any value without a check.
            get => (CommonDefine.ConnectStatus)_connectStatusValue;
            set => Interlocked.Exchange(ref _connectStatusValue, (int)value);
        }
        /// <summary>接続ステータスを更新する。</summary>
        /// <remarks>
        /// 接続ボタンが押下された際などに、接続可能かどうかの判断も含めて、ステータスを更新する。
        /// 接続可能な場合は「true」を、接続不可の場合は「false」を返却する。
        /// </remarks>
        /// <param name="appType">アプリケーション種別</param>
        /// <param name="name">アプリケーション名</param>
        /// <returns>接続可能の場合は「true」、接続不可の場合は「false」</returns>
        public bool UpdateConnectStatus(CommonDefine.ConnectAppType appType, string name)
        {
            // 記録中の接続かつ、記録中以外の接続要求の場合は、拒否する
            if (appType != CommonDefine.ConnectAppType.DevelopmentTool &&
                RecordingState != RecordingState.RECORDING_NONE)
            {
                // While RecordingState is anything other than RECORDING_NONE, only a development
                // tool may connect. An Application or Update request is refused here before the
                // current status is looked at, so this method adds no application during
                // recording.
                return false;
            }
            // 無線LANアクセスポイント起動中は、接続を拒否する
            if (IsWirelessLanApOn)
            {
                // This check applies to every appType, DevelopmentTool included. While the access
                // point flag is on, no request gets through, whatever the current status is.
                return false;
            }

            // resultFlag stays false unless a branch below accepts the request, so any status not
            // listed in the switch also ends as a refusal.
            bool resultFlag = false;
            switch (ConnectStatusValue)
            {
                case CommonDefine.ConnectStatus.None:
                    // From None, the request is accepted first and the inner switch picks the new
                    // status. An appType that matches none of the three cases still returns true,
                    // but the status stays None and no name is stored.
                    resultFlag = true;
                    switch (appType)
                    {
                        case CommonDefine.ConnectAppType.Application:
                            ConnectStatusValue = CommonDefine.ConnectStatus.Application;
                            ConnectApplicationName = name;
                            break;
                        case CommonDefine.ConnectAppType.Update:
                            ConnectStatusValue = CommonDefine.ConnectStatus.Update;
                            // Update shares ConnectApplicationName with Application, so whichever
                            // of the two is connected shows its name in the same field.
                            ConnectApplicationName = name;
                            break;
                        case CommonDefine.ConnectAppType.DevelopmentTool:
                            ConnectStatusValue = CommonDefine.ConnectStatus.DevelopmentTool;
                            ConnectDevelopmentToolName = name;
                            break;
                        default:
                            break;
                    }
                    break;
                case CommonDefine.ConnectStatus.Application:
                    // With an application connected, only a development tool can join, which gives
                    // the combined status; a second Application or an Update request is refused.
                    // Example: Application connected and DevelopmentTool asks, so the status
                    // becomes Application_DevelopmentTool and the tool name is stored.
                    if (appType == CommonDefine.ConnectAppType.DevelopmentTool)
                    {
                        resultFlag = true;
                        ConnectStatusValue = CommonDefine.ConnectStatus.Application_DevelopmentTool;
                        ConnectDevelopmentToolName = name;
                    }
                    else
                    {
                        resultFlag = false;
                    }
                    break;
                case CommonDefine.ConnectStatus.Update:
                    // An Update connection is exclusive. Every request, a development tool's
                    // included, is refused until it disconnects.
                    resultFlag = false;
                    break;
                case CommonDefine.ConnectStatus.DevelopmentTool:
                    // This mirrors the Application case: a connected development tool lets only an
                    // Application in, and another tool or an Update request is refused. As a
                    // result, Update can only start from None.
                    if (appType == CommonDefine.ConnectAppType.Application)
                    {
                        resultFlag = true;
                        ConnectStatusValue = CommonDefine.ConnectStatus.Application_DevelopmentTool;
                        ConnectApplicationName = name;
                    }
                    else
                    {
                        resultFlag = false;
                    }
                    break;
                case CommonDefine.ConnectStatus.Application_DevelopmentTool:
                    // Both sides are taken, so no further connection is accepted until one of them
                    // leaves through UpdateDisconnectStatus.
                    resultFlag = false;
                    break;
            }

            return resultFlag;
        }

        /// <summary>切断ステータスを更新する。</summary>
        /// <param name="appType">アプリケーション種別</param>
        public void UpdateDisconnectStatus(CommonDefine.ConnectAppType appType)
        {
            // The appType passed in only matters in the combined status. In every single-owner
            // status, the whole connection is cleared whatever appType is given.
            switch (ConnectStatusValue)
            {
                case CommonDefine.ConnectStatus.None:
                case CommonDefine.ConnectStatus.Update:
                case CommonDefine.ConnectStatus.DevelopmentTool:
                    // Both names go back to the text of ConnectStatus.None, the same as their
                    // field initializers, so a later connect starts from the startup state.
                    ConnectStatusValue = CommonDefine.ConnectStatus.None;
                    ConnectApplicationName = CommonDefine.ConnectStatus.None.ToString();
                    ConnectDevelopmentToolName = CommonDefine.ConnectStatus.None.ToString();
                    break;
                case CommonDefine.ConnectStatus.Application:
                    ConnectStatusValue = CommonDefine.ConnectStatus.None;
                    ConnectApplicationName = CommonDefine.ConnectStatus.None.ToString();
                    ConnectDevelopmentToolName = CommonDefine.ConnectStatus.None.ToString();       
                    // Leaving Application also clears IsMultiUnitConnection. The None, Update and
                    // DevelopmentTool cases above leave that flag as it is.
                    IsMultiUnitConnection = false;     // マルチ接続フラグリセット
                    break;
                case CommonDefine.ConnectStatus.Application_DevelopmentTool:
                    // In the combined status, only the side named by appType is removed. An
                    // appType other than Application or DevelopmentTool matches neither case and
                    // changes nothing.
                    switch (appType)
                    {
                        case CommonDefine.ConnectAppType.Application:
                            // The development tool stays connected, so the status falls back to
                            // DevelopmentTool, and only the application name and the multi-unit
                            // flag are reset.
                            ConnectStatusValue = CommonDefine.ConnectStatus.DevelopmentTool;
                            ConnectApplicationName = CommonDefine.ConnectStatus.None.ToString();
                            IsMultiUnitConnection = false; // マルチ接続フラグリセット
                            break;
                        case CommonDefine.ConnectAppType.DevelopmentTool:
                            // The application stays connected, so its name and the multi-unit flag
                            // are kept and the status becomes Application.
                            ConnectStatusValue = CommonDefine.ConnectStatus.Application;
                            ConnectDevelopmentToolName = CommonDefine.ConnectStatus.None.ToString();
                            // ※マルチ接続ではあり得ない判定
                            break;
                    }
                    break;
            }

            // The event is raised after every call, even when the switch changed nothing. The
            // null-conditional call skips it when there are no subscribers. Handlers run on the
            // calling thread, after the status has already been updated.
            ClientDisconnected?.Invoke();
        }
        /// <summary> 接続ポート値のラップ値（取得/設定） </summary>
        public int ConnectPort
        {
            get => _connectPort;
            // Starts at 4242 and is replaced atomically. Nothing in this class reacts when it
            // changes.
            set => Interlocked.Exchange(ref _connectPort, value);
        }

        /// <summary> 同期ステータスのラップ値（取得/設定） </summary>
        public string SyncStatus
        {
            // Stored as an opaque string. It is null until first set, since _syncStatus has no
            // initializer.
            get => _syncStatus;
            set => Interlocked.Exchange(ref _syncStatus, value);
        }
        /// <summary> DS名のラップ値（取得/設定） </summary>
        public string DSName
        {
            // Filled by UpdateModelByCondition from condition.DSName and written back by
            // UpdateConditionByModel. It is null until one of those or a direct set runs.
            get => _dsName;
            set => Interlocked.Exchange(ref _dsName, value);
        }
        /// <summary> ユニット温度情報を格納する </summary>
        /// <param name="unitNo">ユニット番号</param>
        /// <param name="sensorNo">温度センサ番号</param>
        /// <param name="temp">温度値</param>
        public void SetUnitTemperature(int unitNo, int sensorNo, float temp)
        {
            lock (_lockObject)
            {
                // Two sensors per unit are packed into the 20-slot array at unitNo * 2 + sensorNo.
                // Unit 3, sensor 1 lands at 7, and units 0 to 9 fit when sensorNo is 0 or 1. An
                // index below 0 or above 19 throws IndexOutOfRangeException, and the lock
                // statement releases the lock as it leaves.
                _unitTmperature[(unitNo * 2) + sensorNo] = temp;
            }
        }
        /// <summary> ユニット温度情報を取得する </summary>
        /// <param name="unitNo">ユニット番号</param>
        /// <param name="sensorNo">温度センサ番号</param>
        /// <returns>温度値</returns>
        public float GetUnitTemperature(int unitNo, int sensorNo)
        {
            // Uses the same unitNo * 2 + sensorNo layout as SetUnitTemperature. A slot never set
            // returns 0.
            return _unitTmperature[(unitNo * 2) + sensorNo];
        }
        /// <summary> ユニット温度からファン動作可否を判定し、結果を返却 </summary>
        /// <returns>ファン動作の場合は true、ファン停止の場合は false</returns>
        public bool DetermineFanOperationByUnitTemperature()
        {
            // 最大のユニット温度値を抽出
            float maxTemp = 0.0f;
            // All 20 slots are scanned, including those of units not present, which stay at 0.
            // Because maxTemp starts at 0, readings at or below zero all count as 0.
            for (int i = 0; i < 20; i++)
            {
                if (maxTemp < _unitTmperature[i])
                {
                    maxTemp = _unitTmperature[i];
                }
            }
            // The comparison is strict, and the int threshold is widened to float. With the
            // default 55, a maximum of 55.0 returns false and 55.5 returns true. The result is
            // only returned; IsFanOperation is not set here.
            return maxTemp > FanOperationTemperature; // ユニットの最大温度とファン動作開始温度を比較
        }
        /// <summary> ファン動作判定用の温度設定値を取得/設定する </summary>
        public int FanOperationTemperature
        {
            get => _fanOperationTemperature;
            // Defaults to 55. DetermineFanOperationByUnitTemperature reads it again on each call,
            // so a change takes effect at the next check.
            set => Interlocked.Exchange(ref _fanOperationTemperature, value);
        }
        /// <summary> ファン動作を取得/設定する </summary>
        public bool IsFanOperation
        {
            // DetermineFanOperationByUnitTemperature only returns its decision, so storing it here
            // is left to the caller.
            get => _isFanOperation;
            set
            {
                lock (_lockObject)
                {
                    _isFanOperation = value;
                }
            }
        }

        /// <summary> マルチユニット接続状態のラップ値（取得/設定） </summary>
        public bool IsMultiUnitConnection
        {
            // UpdateDisconnectStatus clears this flag whenever the application side disconnects,
            // on its own or from the combined status.
            get => _isMultiUnitConnection;
            set
            {
                lock (_lockObject)
                {
                    _isMultiUnitConnection = value;
                }
            }
        }

        /// <summary> マルチユニット時のDSインデックスのラップ値（取得/設定） </summary>
        public int MultiUnitConnectionDSIndex
        {
            get => _multiUnitConnectionDSIndex;
            // This index and the four channel bounds below are stored ints with no range check
            // here. None of them is cleared on disconnect; only IsMultiUnitConnection is.
            set => Interlocked.Exchange(ref _multiUnitConnectionDSIndex, value);
        }

        /// <summary> マルチユニット時の入力開始チャンネルインデックスのラップ値（取得/設定） </summary>
        public int MultiUnitConnectionStartInputChannelIndex
        {
            get => _multiUnitConnectionStartInputChannelIndex;
            set => Interlocked.Exchange(ref _multiUnitConnectionStartInputChannelIndex, value);
        }

        /// <summary> マルチユニット時の入力終了チャンネルインデックスのラップ値（取得/設定） </summary>
        public int MultiUnitConnectionEndInputChannelIndex
        {
            get => _multiUnitConnectionEndInputChannelIndex;
            set => Interlocked.Exchange(ref _multiUnitConnectionEndInputChannelIndex, value);
        }

        /// <summary> マルチユニット時の外部入力開始チャンネルインデックスのラップ値（取得/設定） </summary>
        public int MultiUnitConnectionStartExternalChannelIndex
        {
            get => _multiUnitConnectionStartExternalChannelIndex;
            set => Interlocked.Exchange(ref _multiUnitConnectionStartExternalChannelIndex, value);
        }

        /// <summary> マルチユニット時の外部入力終了チャンネルインデックスのラップ値（取得/設定） </summary>
        public int MultiUnitConnectionEndExternalChannelIndex
        {
            get => _multiUnitConnectionEndExternalChannelIndex;
            set => Interlocked.Exchange(ref _multiUnitConnectionEndExternalChannelIndex, value);
        }

        /// <summary> マウント入力チャンネル数のラップ値（取得/設定） </summary>
        public int MountedInputChannelCount
        {
            get => _mountedInputChannelCount;
            // UpdateModelByCondition uses this count to range-check PhoneChannel, so it has to be
            // set before a condition is applied.
            set => Interlocked.Exchange(ref _mountedInputChannelCount, value);
        }

        /// <summary> マウント外部入力チャンネル数のラップ値（取得/設定） </summary>
        public int MountedExternalChannelCount
        {
            get => _mountedExternalChannelCount;
            set => Interlocked.Exchange(ref _mountedExternalChannelCount, value);
        }
        /// <summary> ハードウェア最大周波数レンジのラップ値（取得/設定） </summary>
        public float HardwareMaxFrequencyRange
        {
            get => _hardwareMaxFrequencyRange;
            // Defaults to 40000. Interlocked.Exchange has a float overload, so this field needs no
            // int conversion.
            set => Interlocked.Exchange(ref _hardwareMaxFrequencyRange, value);
        }
        /// <summary> ハンドフォンチャンネルのラップ値（取得/設定） </summary>
        public int PhoneChannel
        {
            get => _phoneChannel;
            // A zero-based index into the mounted input channels, as the check in
            // UpdateModelByCondition assumes.
            set => Interlocked.Exchange(ref _phoneChannel, value);
        }
        /// <summary> ハンドフォン音量のラップ値（取得/設定） </summary>
        public int PhoneVolume
        {
            get => _phoneVolume;
            // Defaults to 1 and is copied to and from Condition.PhoneOutVolume without a range
            // check.
            set => Interlocked.Exchange(ref _phoneVolume, value);
        }
        /// <summary> ハンドフォンミュートのラップ値（取得/設定） </summary>
        public bool PhoneMute
        {
            get => _phoneMute;
            set
            {
                lock (_lockObject)
                {
                    // Starts as true. Unlike volume and channel, it is not part of the Condition
                    // round trip.
                    _phoneMute = value;
                }
            }
        }
        /// <summary> 記録開始前の値のラップ値（取得/設定） </summary>
        public RecordingState PreRecordingState
        {
            get => (RecordingState)_preRecordingState;
            // The setter is private, so PreRecordingState changes only through the RecordingState
            // setter.
            private set => Interlocked.Exchange(ref _preRecordingState, (int)value);
        }
        /// <summary> 記録状態のラップ値（取得/設定） </summary>
        public RecordingState RecordingState
        {
            get => (RecordingState)_recordingState;
            set
            {
                // The old value is copied first, then the new one is stored. Going from
                // RECORDING_NONE to any other state leaves PreRecordingState at RECORDING_NONE.
                // Setting the same state twice makes both properties equal.
                PreRecordingState = (RecordingState)_recordingState;
                Interlocked.Exchange(ref _recordingState, (int)value);
            }
        }
        /// <summary> 記録停止状態のラップ値（取得/設定） </summary>
        public RecordingStopState RecordingStopState
        {
            get => (RecordingStopState)_recordingStopState;
            // The stop state is its own int and does not feed PreRecordingState.
            set => Interlocked.Exchange(ref _recordingStopState, (int)value);
        }
        /// <summary> 予約記録設定値のラップ値（取得/設定） </summary>
        public int RecordingTime
        {
            get => _recordingTime;
            // RecordingTime and RecordableTime are kept as raw ints, with no unit conversion or
            // range check here.
            set => Interlocked.Exchange(ref _recordingTime, value);
        }
        /// <summary> 記録可能範囲設定値のラップ値（取得/設定） </summary>
        public int RecordableTime
        {
            get => _recordableTime;
            set => Interlocked.Exchange(ref _recordableTime, value);
        }
        /// <summary> 現在の記録ファイルパスのラップ値（取得/設定） </summary>
        public string RecordingFilePath
        {
            get => _recordingFilePath;
            // Null until a recording path is stored.
            set => Interlocked.Exchange(ref _recordingFilePath, value);
        }

        /// <summary> 入力チャンネルのIDに対応する瞬時値を設定する </summary>
        /// <remarks>クライアント共通系では使用しない</remarks>
        /// <param name="ch">チャンネルID</param>
        /// <param name="value">設定値</param>
        public void SetInstInputChValue(int ch, float value)
        {
            lock (_lockObject)
            {
                // ch indexes the 48-slot instant value array directly. Values outside 0 to 47
                // throw IndexOutOfRangeException inside the lock.
                _instInputValue[ch] = value;
            }
        }
        /// <summary> 入力チャンネルのIDに対応する瞬時値を取得する </summary>
        /// <remarks>クライアント共通系では使用しない</remarks>
        /// <param name="ch">チャンネルID</param>
        /// <returns>設定値</returns>
        public float GetInstInputChValue(int ch)
        {
            lock (_lockObject)
            {
                // The read takes the same lock as SetInstInputChValue, so it waits while that
                // setter holds the lock.
                return _instInputValue[ch];
            }
        }
        /// <summary> LevelMonitorDisplayTypeを加味した表示用の値取得する </summary>
        /// <param name="ch">チャンネルID</param>
        /// <returns>設定値</returns>
        public float GetDisplayInstInputChValue(int ch)
        {
            float value;
            // LevelMonitorDisplayType is read once per call. In Log mode, the stored value goes
            // through CommonDefine.GetLogLevelValue; every other mode returns it unchanged. The
            // stored value itself is never converted.
            switch (LevelMonitorDisplayType)
            {
                case CommonDefine.LevelMonitorDisplayType.Log:
                    value = CommonDefine.GetLogLevelValue(GetInstInputChValue(ch));
                    break;
                default:
                    value = GetInstInputChValue(ch);
                    break;
            }
            return value;
        }

        /// <summary> 入力チャンネルのIDに対応するホールド値を設定する </summary>
        /// <remarks>クライアント共通系では使用しない</remarks>
        /// <param name="ch">チャンネルID</param>
        /// <param name="value">設定値</param>
        public void SetHoldInputChValue(int ch, float value)
        {
            lock (_lockObject)
            {
                // Hold values live in their own 48-slot array, filled only through this setter and
                // indexed by the same channel ID as the instant values.
                _holdInputValue[ch] = value;
            }
        }

        /// <summary> 入力チャンネルのIDに対応するホールド値を取得する </summary>
        /// <remarks>クライアント共通系では使用しない</remarks>
        /// <param name="ch">チャンネルID</param>
        /// <returns>ホールド値</returns>
        public float GetHoldInputChValue(int ch)
        {
            lock (_lockObject)
            {
                return _holdInputValue[ch];
            }
        }
        /// <summary> LevelMonitorDisplayTypeを加味した表示用の値取得する </summary>
        /// <param name="ch">チャンネルID</param>
        /// <returns>設定値</returns>
        public float GetDisplayHoldInputChValue(int ch)
        {
            float value;
            // Applies the same mode selection as GetDisplayInstInputChValue, here to the hold
            // array.
            switch (LevelMonitorDisplayType)
            {
                case CommonDefine.LevelMonitorDisplayType.Log:
                    value = CommonDefine.GetLogLevelValue(GetHoldInputChValue(ch));
                    break;
                default:
                    value = GetHoldInputChValue(ch);
                    break;
            }
            return value;
        }

        /// <summary>オーバーレンジ発生フラグを設定する</summary>
        /// <param name="ch">チャンネルID</param>
        /// <param name="value">設定値</param>
        public void SetIsOverOccurred(int ch, bool value)
        {
            lock (_lockObject)
            {
                // One overrange flag per input channel, in a 48-slot array. A flag keeps its last
                // value until a caller writes it again; nothing here clears it.
                _isOverOccurred[ch] = value;
            }
        }

        /// <summary>オーバーレンジ発生フラグを取得する</summary>
        /// <param name="ch">チャンネルID</param>
        /// <returns>フラグ値</returns>
        public bool GetIsOverOccurred(int ch)
        {
            lock (_lockObject)
            {
                return _isOverOccurred[ch];
            }
        }
        /// <summary>外部入力チャンネルのIDに対応する瞬時値を設定する</summary>
        /// <remarks>クライアント共通系では使用しない</remarks>
        /// <param name="ch">チャンネルID</param>
        /// <param name="value">設定値</param>
        public void SetInstExtChValue(int ch, float value)
        {
            lock (_lockObject)
            {
                // External channels use a separate 4-slot array, so ch runs 0 to 3 here, not over
                // the input channel range.
                _instExtChValue[ch] = value;
            }
        }

        /// <summary> 外部入力チャンネルのIDに対応する瞬時値を取得する</summary>
        /// <remarks>クライアント共通系では使用しない</remarks>
        /// <param name="ch">チャンネルID</param>
        /// <returns>瞬時値</returns>
        public float GetInstExtChValue(int ch)
        {
            lock (_lockObject)
            {
                return _instExtChValue[ch];
            }
        }
        /// <summary> 記録条件ディレクトリ情報のラップ値（取得/設定） </summary>
        public string CurrentRecCondDirectoryPath
        {
            get => _currentRecCondDirectoryPath;
            // Directory paths are held as strings, with no check that they exist.
            set => Interlocked.Exchange(ref _currentRecCondDirectoryPath, value);
        }
        /// <summary> 記録条件リストディレクトリ情報のラップ値（取得/設定） </summary>
        public string RecCondListDirectoryPath
        {
            get => _recCondListDirectoryPath;
            set => Interlocked.Exchange(ref _recCondListDirectoryPath, value);
        }
        /// <summary> 記録条件リスト更新フラグのラップ値（取得/設定） </summary>
        public bool IsRecordConditionListUpdated
        {
            get => _isRecordConditionListUpdated;
            set
            {
                lock (_lockObject)
                {
                    // Set and cleared by callers; nothing in this class resets it.
                    _isRecordConditionListUpdated = value;
                }
            }
        }
        /// <summary> 記録対象ストレージのラップ値（取得/設定） </summary>
        public CommonDefine.StorageType RecordingTargetStorage
        {
            get => (CommonDefine.StorageType)_recordingTargetStorage;
            set => Interlocked.Exchange(ref _recordingTargetStorage, (int)value);
        }

        /// <summary> 記録対象ストレージ有無のラップ値（取得のみ） </summary>
        public bool RecordingTargetStorageExists
        {
            get
            {
                bool ret;
                // Only SD, USB1 and USB2 map to a presence flag. Any other StorageType value
                // throws InvalidOperationException, so the target must be one of these three
                // before this property is read. Example: target USB2 with IsExistUSB2 false
                // returns false without throwing.
                switch (RecordingTargetStorage)
                {
                    case CommonDefine.StorageType.SD:
                        ret = IsExistSD;
                        break;
                    case CommonDefine.StorageType.USB1:
                        ret = IsExistUSB1;
                        break;
                    case CommonDefine.StorageType.USB2:
                        ret = IsExistUSB2;
                        break;
                    default:
                        throw new InvalidOperationException();
                }
                return ret;
            }
        }
        /// <summary> レベルモニタ表示値のラップ値（取得/設定） </summary>
        public CommonDefine.LevelMonitorDisplayType LevelMonitorDisplayType
        {
            get => (CommonDefine.LevelMonitorDisplayType)_levelMonitorDisplayType;
            // Set from Condition.LevelMonitorDisplayType. The two display getters read it for each
            // channel value.
            set => Interlocked.Exchange(ref _levelMonitorDisplayType, (int)value);
        }
        /// <summary> IPアドレスのラップ値（取得/設定） </summary>
        public string IpAddress
        {
            get => _ipAddress;
            // Empty string by default rather than null, as are MacAddress and the wireless
            // address, SSID and password.
            set => Interlocked.Exchange(ref _ipAddress, value);
        }
        /// <summary> Macアドレスのラップ値（取得/設定） </summary>
        public string MacAddress
        {
            get => _macAddress;
            set => Interlocked.Exchange(ref _macAddress, value);
        }
        /// <summary> 無線LAN接続フラグのラップ値（取得/設定） </summary>
        public bool IsWirelessAdapterConnected
        {
            get => _isWirelessAdapterConnected;
            set
            {
                lock (_lockObject)
                {
                    // Separate from IsWirelessLanApOn. Only the access point flag blocks
                    // UpdateConnectStatus.
                    _isWirelessAdapterConnected = value;
                }
            }
        }

        /// <summary> 無線LANのIPアドレスのラップ値（取得/設定） </summary>
        public string WirelessIpAddress
        {
            get => _wirelessIpAddress;
            set => Interlocked.Exchange(ref _wirelessIpAddress, value);
        }

        /// <summary> 無線LANのSSIDのラップ値（取得/設定） </summary>
        public string SSID
        {
            get => _ssid;
            set => Interlocked.Exchange(ref _ssid, value);
        }

        /// <summary> 無線LANのパスワードのラップ値（取得/設定） </summary>
        public string WirelessPassword
        {
            get => _wirelessPassword;
            // Copied to and from Condition.WirelessPassword in the two condition update methods.
            set => Interlocked.Exchange(ref _wirelessPassword, value);
        }
        /// <summary> 無線LANアクセスポイント起動中フラグのラップ値（取得/設定） </summary>
        public bool IsWirelessLanApOn
        {
            get => _isWirelessLanApOn;
            set
            {
                lock (_lockObject)
                {
                    // While this is true, UpdateConnectStatus refuses every new connection,
                    // whatever the appType.
                    _isWirelessLanApOn = value;
                }
            }
        }
        /// <summary> 内蔵ストレージ有無のラップ値（取得/設定） </summary>
        public bool IsExistInternal
        {
            get => _isExistInternal;
            set
            {
                lock (_lockObject)
                {
                    // Internal storage has a presence flag and sizes but no file count, and
                    // RecordingTargetStorageExists does not read this flag.
                    _isExistInternal = value;
                }
            }
        }
        /// <summary> 内蔵ストレージ容量のラップ値（取得/設定） </summary>
        public double InternalSpaceSize
        {
            get => _internalSpaceSize;
            // Sizes are doubles written with the double overload of Interlocked.Exchange. Their
            // unit is whatever the caller stores.
            set => Interlocked.Exchange(ref _internalSpaceSize, value);
        }
        /// <summary> 内蔵ストレージ使用済み容量のラップ値（取得/設定） </summary>
        public double InternalSpaceUsingSize
        {
            get => _internalSpaceUsingSize;
            set => Interlocked.Exchange(ref _internalSpaceUsingSize, value);
        }
        /// <summary> USB1ストレージ有無のラップ値（取得/設定） </summary>
        public bool IsExistUSB1
        {
            get => _isExistUSB1;
            set
            {
                lock (_lockObject)
                {
                    // RecordingTargetStorageExists reads this flag when the target is USB1.
                    _isExistUSB1 = value;
                }
            }
        }
        /// <summary> USB1ストレージ容量のラップ値（取得/設定） </summary>
        public double USB1SpaceSize
        {
            get => _usb1SpaceSize;
            set => Interlocked.Exchange(ref _usb1SpaceSize, value);
        }
        /// <summary> USB1ストレージ使用済み容量のラップ値（取得/設定） </summary>
        public double USB1SpaceUsingSize
        {
            get => _usb1SpaceUsingSize;
            set => Interlocked.Exchange(ref _usb1SpaceUsingSize, value);
        }

        /// <summary> USB1ストレージの記録ファイル数のラップ値（取得/設定） </summary>
        public int USB1RecFileCount
        {
            get => _usb1RecFileCount;
            // File counts are stored as given; nothing here ties them to the space values.
            set => Interlocked.Exchange(ref _usb1RecFileCount, value);
        }
        /// <summary> USB2ストレージ有無のラップ値（取得/設定） </summary>
        public bool IsExistUSB2
        {
            get => _isExistUSB2;
            set
            {
                lock (_lockObject)
                {
                    // RecordingTargetStorageExists reads this flag when the target is USB2.
                    _isExistUSB2 = value;
                }
            }
        }
        /// <summary> USB2ストレージ容量のラップ値（取得/設定） </summary>
        public double USB2SpaceSize
        {
            get => _usb2SpaceSize;
            set => Interlocked.Exchange(ref _usb2SpaceSize, value);
        }
        /// <summary> USB2ストレージ使用済み容量のラップ値（取得/設定） </summary>
        public double USB2SpaceUsingSize
        {
            get => _usb2SpaceUsingSize;
            set => Interlocked.Exchange(ref _usb2SpaceUsingSize, value);
        }
        /// <summary> USB2ストレージの記録ファイル数のラップ値（取得/設定） </summary>
        public int USB2RecFileCount
        {
            get => _usb2RecFileCount;
            set => Interlocked.Exchange(ref _usb2RecFileCount, value);
        }
        /// <summary> SDストレージ有無のラップ値（取得/設定） </summary>
        public bool IsExistSD
        {
            get => _isExistSD;
            set
            {
                lock (_lockObject)
                {
                    // RecordingTargetStorageExists reads this flag when the target is SD.
                    _isExistSD = value;
                }
            }
        }
        /// <summary> SDストレージ容量のラップ値（取得/設定） </summary>
        public double SDSpaceSize
        {
            get => _sdSpaceSize;
            set => Interlocked.Exchange(ref _sdSpaceSize, value);
        }
        /// <summary> SDストレージ使用済み容量のラップ値（取得/設定） </summary>
        public double SDSpaceUsingSize
        {
            get => _sdSpaceUsingSize;
            set => Interlocked.Exchange(ref _sdSpaceUsingSize, value);
        }
        /// <summary> SDストレージの記録ファイル数のラップ値（取得/設定） </summary>
        public int SDRecFileCount
        {
            get => _sdRecFileCount;
            set => Interlocked.Exchange(ref _sdRecFileCount, value);
        }
        /// <summary> バックライトOFFフラグのラップ値（取得/設定） </summary>
        public bool BackLightOff
        {
            get => _backLightOff;
            set
            {
                lock (_lockObject)
                {
                    // Copied to and from Condition.IsLightOffTimer.
                    _backLightOff = value;
                }
            }
        }
        /// <summary> バックライトOFF時間のラップ値（取得/設定） </summary>
        public int BackLightOffMin
        {
            get => _backLightOffMin;
            // Defaults to 1 and is copied to and from Condition.LightOffTimeMinute with no range
            // check.
            set => Interlocked.Exchange(ref _backLightOffMin, value);
        }
        /// <summary> バックライトクリックチェックフラグのラップ値（取得/設定） </summary>
        public bool BackLightClickCheck
        {
            get => _backLightClickCheck;
            set
            {
                lock (_lockObject)
                {
                    _backLightClickCheck = value;
                }
            }
        }
        /// <summary> バックライトタイマー表示のラップ値（取得/設定） </summary>
        public string BackLightTimerDisplay
        {
            get => _backLightTimerDisplay;
            // Stored text only; null until set.
            set => Interlocked.Exchange(ref _backLightTimerDisplay, value);
        }
        /// <summary> ユニット数のラップ値（取得/設定） </summary>
        public int UnitCount
        {
            get => _unitCount;
            // Stored apart from the temperature array. DetermineFanOperationByUnitTemperature
            // scans all 20 slots whatever this count is.
            set => Interlocked.Exchange(ref _unitCount, value);
        }
        /// <summary> AC電源接続状態 のラップ値（取得/設定） </summary>
        public bool IsAC
        {
            get => _isAC;
            set
            {
                lock (_lockObject)
                {
                    // AC, DC and battery are three separate bools, each set under the lock on its
                    // own. Nothing here keeps them mutually exclusive.
                    _isAC = value;
                }
            }
        }
        /// <summary> DC電源接続状態 のラップ値（取得/設定） </summary>
        public bool IsDC
        {
            get => _isDC;
            set
            {
                lock (_lockObject)
                {
                    _isDC = value;
                }
            }
        }
        /// <summary> バッテリ電力状態 のラップ値（取得/設定） </summary>
        public bool IsBattery
        {
            get => _isBattery;
            set
            {
                lock (_lockObject)
                {
                    _isBattery = value;
                }
            }
        }
        /// <summary> 表示用電源供給状態 のラップ値（取得/設定） </summary>
        public PowerSupply PowerSupplyForBelraLor
        {
            get => (PowerSupply)_powerSupplyForBelraLor;
            // Also set by SetBatteryDisplayInfo, together with BatteryStatusForBelraLor and
            // BatteryPower.
            set => Interlocked.Exchange(ref _powerSupplyForBelraLor, (int)value);
        }
        /// <summary> バッテリ搭載フラグ のラップ値（取得/設定） </summary>
        public bool ExistBatteryUnit
        {
            get => _existBatteryUnit;
            set
            {
                lock (_lockObject)
                {
                    _existBatteryUnit = value;
                }
            }
        }
        /// <summary> バッテリ存在フラグ のラップ値（取得/設定） </summary>
        public bool ExistBattery
        {
            get => _existBattery;
            set
            {
                lock (_lockObject)
                {
                    _existBattery = value;
                }
            }
        }
        /// <summary> バッテリ充電 のラップ値（取得/設定） </summary>
        public bool IsChargeBattery
        {
            get => _isChargeBattery;
            set
            {
                lock (_lockObject)
                {
                    _isChargeBattery = value;
                }
            }
        }
        /// <summary> 表示用バッテリ動作状態 のラップ値（取得/設定） </summary>
        public BatteryStatus BatteryStatusForBelraLor
        {
            get => (BatteryStatus)_batteryStatusForBelraLor;
            set => Interlocked.Exchange(ref _batteryStatusForBelraLor, (int)value);
        }
        /// <summary> BelraLorで利用する情報をモデルクラスの変数に格納する </summary>
        /// <param name="powerSupply">PowerSupply情報</param>
        /// <param name="batteryStatus">batteryStatus情報</param>
        /// <param name="batteryPower">batteryPower情報</param>
        public void SetBatteryDisplayInfo(PowerSupply powerSupply, BatteryStatus batteryStatus, int batteryPower)
        {
            lock (_lockObject)
            {
                // The three writes run inside one lock, so no other block guarded by _lockObject
                // runs between them. Each setter still does its own atomic exchange.
                PowerSupplyForBelraLor = powerSupply;
                BatteryStatusForBelraLor = batteryStatus;
                BatteryPower = batteryPower;
            }
        }
        /// <summary> 過温度保護アラーム のラップ値（取得/設定） </summary>
        public int OverTempAlarm
        {
            get => _overTempAlarm;
            // Alarm values are plain ints; IsStopBatteryCharge compares them against
            // (int)AlarmStatus.ON.
            set => Interlocked.Exchange(ref _overTempAlarm, value);
        }
        /// <summary> 満充電アラーム のラップ値（取得/設定） </summary>
        public int OverChargedAlarm
        {
            get => _overChargedAlarm;
            set => Interlocked.Exchange(ref _overChargedAlarm, value);
        }
        /// <summary> 充電停止アラーム のラップ値（取得/設定） </summary>
        public int TerminateChargeAlarm
        {
            get => _terminateChargeAlarm;
            set => Interlocked.Exchange(ref _terminateChargeAlarm, value);
        }
        /// <summary> 充電停止予約済み のラップ値（取得/設定） </summary>
        public int TerminateChargeReserved
        {
            get => _terminateChargeReserved;
            set => Interlocked.Exchange(ref _terminateChargeReserved, value);
        }

        /// <summary> 充電停止のアラートを返却する </summary>
        public bool IsStopBatteryCharge()
        {
            bool isStop = false;
            // Returns true if any one of the over-temperature, over-charged or terminate-charge
            // alarms is ON. DCVoltageAlarm and TerminateChargeReserved are not considered.
            // Example: OverChargedAlarm ON with the other two off gives true.
            if ((OverTempAlarm == (int)AlarmStatus.ON) 
                || (OverChargedAlarm == (int)AlarmStatus.ON)
                || (TerminateChargeAlarm == (int)AlarmStatus.ON))
            {
                isStop = true;
            }
            return isStop;
        }
        /// <summary> 直流入力過電圧アラーム のラップ値（取得/設定） </summary>
        public int DCVoltageAlarm
        {
            get => _dcVoltageAlarm;
            // IsStopBatteryCharge does not read this alarm.
            set => Interlocked.Exchange(ref _dcVoltageAlarm, value);
        }

        /// <summary> バッテリ電力情報 のラップ値（取得/設定） </summary>
        public int BatteryPower
        {
            get => _batteryPower;
            // Written directly or through SetBatteryDisplayInfo.
            set => Interlocked.Exchange(ref _batteryPower, value);
        }
        /// <summary>  バッテリ温度 のラップ値（取得/設定） </summary>
        public double BatteryTemp
        {
            get => _batteryTemp;
            // A double temperature, written with the double overload of Interlocked.Exchange.
            set => Interlocked.Exchange(ref _batteryTemp, value);
        }
        /// <summary>  充電電流 のラップ値（取得/設定） </summary>
        public int ChargingCurrent
        {
            get => _chargingCurrent;
            set => Interlocked.Exchange(ref _chargingCurrent, value);
        }
        /// <summary> 可能時間 のラップ値（取得/設定） </summary>
        public int ExpectedMargin
        {
            get => _expectedMargin;
            set => Interlocked.Exchange(ref _expectedMargin, value);
        }
        /// <summary> 使用回数 のラップ値（取得/設定） </summary>
        public int CycleCount
        {
            get => _cycleCount;
            set => Interlocked.Exchange(ref _cycleCount, value);
        }
        /// <summary> 充電可能容量 のラップ値（取得/設定） </summary>
        public int FullChargeCapacity
        {
            get => _fullChargeCapacity;
            set => Interlocked.Exchange(ref _fullChargeCapacity, value);
        }
        /// <summary> 故障検出回数 のラップ値（取得/設定） </summary>
        public int ErrorCount
        {
            get => _errorCount;
            set => Interlocked.Exchange(ref _errorCount, value);
        }
        /// <summary> バッテリアクセスエラー のラップ値（取得/設定） </summary>
        public bool BatteryAccessError
        {
            get => _batteryAccessError;
            set
            {
                lock (_lockObject)
                {
                    // BatteryAccessError and BatteryAccessErrorHold are separate flags. Setting
                    // one never changes the other here, so clearing the held flag is left to the
                    // caller.
                    _batteryAccessError = value;
                }
            }
        }

        /// <summary> バッテリアクセスエラー（保持）のラップ値（取得/設定） </summary>
        public bool BatteryAccessErrorHold
        {
            get => _batteryAccessErrorHold;
            set
            {
                lock (_lockObject)
                {
                    _batteryAccessErrorHold = value;
                }
            }
        }
        /// <summary> 電源ポップアップ表示フラグのラップ値（取得/設定） </summary>
        public bool IsDisplayPowerPopup
        {
            get => _isDisplayPowerPopup;
            set
            {
                lock (_lockObject)
                {
                    _isDisplayPowerPopup = value;
                }
            }
        }

        /// <summary> アプリケーションバージョンのラップ値（取得/設定） </summary>
        public string AppVersion
        {
            // Initialized from the executing assembly's version, formatted by Version.ToString.
            // The setter can replace it.
            get => _appVersion;
            set => Interlocked.Exchange(ref _appVersion, value);
        }
        /// <summary> DSPバージョン情報のラップ値（取得/設定) </summary>
        public string DSPVersion
        {
            get => _dspVersion;
            // DSP, FPGA, OS and security version strings are null until set.
            set => Interlocked.Exchange(ref _dspVersion, value);
        }
        /// <summary> FPGAバージョン情報のラップ値（取得/設定) </summary>
        public string FPGAVersion
        {
            get => _fpgaVersion;
            set => Interlocked.Exchange(ref _fpgaVersion, value);
        }
        /// <summary> OSバージョン情報のラップ値（取得/設定) </summary>
        public string OSVersion
        {
            get => _osVersion;
            set => Interlocked.Exchange(ref _osVersion, value);
        }
        /// <summary> セキュリティ情報のラップ値（取得/設定) </summary>
        public string SecurityVersion
        {
            get => _securityVersion;
            set => Interlocked.Exchange(ref _securityVersion, value);
        }
        /// <summary> DS5002互換電源インターロック機能搭載有無 のラップ値（取得/設定） </summary>
        public bool ExistDS0502PowerInterlockFunction
        {
            get => _existDS0502PowerInterlockFunction;
            set
            {
                lock (_lockObject)
                {
                    // Stored as given; nothing in this class reads it.
                    _existDS0502PowerInterlockFunction = value;
                }
            }
        }
        /// <summary> 起動時メモリ情報のラップ値（取得/設定） </summary>
        public string StartupMemory
        {
            get => _startupMemory;
            // StartupMemory starts as an empty string, while CurrentMemory and RingEndAddress
            // start as null.
            set => Interlocked.Exchange(ref _startupMemory, value);
        }
        /// <summary> 本体メモリ情報のラップ値（取得/設定） </summary>
        public string CurrentMemory
        {
            get => _currentMemory;
            set => Interlocked.Exchange(ref _currentMemory, value);
        }

        /// <summary> リングメモリ終了位置のラップ値（取得/設定） </summary>
        public string RingEndAddress
        {
            get => _ringEndAddress;
            set => Interlocked.Exchange(ref _ringEndAddress, value);
        }
        /// <summary> 開発者モードを設定する </summary>
        public bool DevelopmentMode
        {
            get => _developmentMode;
            set
            {
                lock (_lockObject)
                {
                    // Stored only; nothing in this class branches on it.
                    _developmentMode = value;
                }
            }
        }
        /// <summary> OSレジストリ存在フラグのラップ値（取得/設定） </summary>
        public bool IsExistOSRegistry
        {
            get => _isExistOSRegistry;
            set
            {
                lock (_lockObject)
                {
                    _isExistOSRegistry = value;
                }
            }
        }
        /// <summary> 制御コマンド履歴を保持する </summary>
        /// <param name="command">コマンド</param>
        public void SetCommandLog(string command)
        {
            lock (_lockObject)
            {
                // The newest command goes to index 0. Once the list exceeds five entries, the
                // entry at index 5, the oldest, is dropped, so at most five remain. Example: with
                // E, D, C, B, A stored, adding F gives F, E, D, C, B.
                CommandLog.Insert(0, command);
                if (CommandLog.Count > 5)
                {
                    CommandLog.RemoveAt(5);
                }
            }
        }
        /// <summary> 制御コマンド履歴情報を返却する </summary>
        /// <returns>コマンド履歴情報</returns>
        public string GetCommandLog()
        {
            // Entries are joined newest first, each followed by a newline, the last one included.
            // An empty log gives an empty string.
            string contents = string.Empty;
            for(int i= 0; i< CommandLog.Count; i++)
            {
                contents += CommandLog[i] + "\n";
            }
            return contents;
        }
        /// <summary> ファイルログ出力フラグのラップ値（取得/設定） </summary>
        public bool OutputLogFlag
        {
            get => _outputLogFlag;
            set
            {
                lock (_lockObject)
                {
                    _outputLogFlag = value;
                }
            }
        }
        /// <summary> ハードエラーコードのラップ値（取得/設定） </summary>
        public int HardwareErrorCode
        {
            get => _hardwareErrorCode;
            // Stored as given; 0 until a code is set.
            set => Interlocked.Exchange(ref _hardwareErrorCode, value);
        }
        /// <summary> 監視処理周期のラップ値（取得/設定） </summary>
        public int MonitorProcessInterval
        {
            get => _monitorProcessInterval;
            // Defaults to 1000. It is only stored here; no timer in this class uses it.
            set => Interlocked.Exchange(ref _monitorProcessInterval, value);
        }
        /// <summary> 入力パルスチャンネルのIDに対応する瞬時値を設定する </summary>
        /// <param name="revCh">入力パルスチャンネルID</param>
        /// <param name="value">設定値</param>
        public void SetInstPulseValue(int revCh, float value)
        {
            lock (_lockObject)
            {
                // Four pulse slots, so revCh runs 0 to 3. Other values throw
                // IndexOutOfRangeException.
                _instPulseValue[revCh] = value;
            }
        }
        /// <summary> 入力パルスチャンネルのIDに対応する瞬時値を取得する </summary>
        /// <param name="revCh">入力パルスチャンネルID</param>
        /// <returns>入力パルスチャンネルの瞬時値</returns>
        public float GetInstPulseValue(int revCh)
        {
            // Uses the same 4-slot layout as SetInstPulseValue.
            return _instPulseValue[revCh];
        }
        /// <summary> UDP異常状態フラグのラップ値（取得/設定） </summary>
        public bool UdpClientError
        {
            get => _udpClientError;
            set
            {
                lock (_lockObject)
                {

                    // A stored flag only; nothing in this class sets it from UDP activity.
                    _udpClientError = value;
                }
            }
        }
        /// <summary> 演奏音階値のラップ値（取得/設定） </summary>
        public int Play
        {
            get => _play;
            // An int stored atomically; this class gives it no further meaning.
            set => Interlocked.Exchange(ref _play, value);
        }
    }
}
