/*
 * Constants and enums shared by both ends of the command protocol: default endpoint and timeouts,
 * the command separator, three call names, and codes for results, recording, power, fan and
 * record-condition settings. BrarolixCommand is the catalogue of command IDs, and DataType and
 * RecordOptionIndex reuse values from other enums instead of defining new numbers. Many enums give
 * several names to one value so that names used on different sides map to the same number. Because
 * of these aliases, converting a number back to a name with ToString may return any one of the
 * names for that value.
 */
namespace RenveLin
{
    public class CommonDefine50
    {
        #region 定数定義
        /// <summary>
        /// Loopback default, so with no other setting a client reaches only a server on the same
        /// machine; DEFAULT_PORT_NUM is the port paired with it.
        /// </summary>
        public const string DEFAULT_IPADDRESS = "127.0.0.1";        /// デフォルトIPアドレス
        public const int DEFAULT_PORT_NUM = 4242;                   /// デフォルトポート番号
        public const int CLIENT_RECEIVE_BUFFERSIZE = 2048;          /// クライアント受信用バッファサイズ
        /// <summary>
        /// The send, receive and termination timeouts are in milliseconds: 1 s to send, 10 s to
        /// receive and 10 s to wait for termination.
        /// </summary>
        public const int CLIENT_SEND_TIMEOUT = 1000;                /// クライアント送信タイムアウト[ms]
        public const int CLIENT_RECEIVE_TIMEOUT = 10000;            /// クライアント受信タイムアウト[ms]
        public const int CLIENT_TERMINATION_TIMEOUT = 10000;        /// クライアント終了タイムアウト[ms]
        /// <summary>
        /// Written in IPv6 notation, so it parses only as an IPv6 address and needs an IPv6 socket.
        /// </summary>
        public const string MULTICAST_IPADDRESS = "FF02::1";        /// マルチキャストアドレス
        public const string COMMANDID_CHECK_IPADDRESS = "0";        /// Commandチェック用アドレス (同名であることの理由は無い、変えても良い）
        /// <summary>
        /// A single character splits command strings, so an argument that itself contains a comma
        /// would break into extra fields.
        /// </summary>
        public const char COMMAND_SEPARATOR = ',';                  /// コマンドの区切り文字(BrarolixServerと実装する、asyncServerの中では使わないのでClient側とだけ合わせればOK
        public const string CONNECTDS5000PORT_FILENAME = @"Brarolix_ConnectPort.txt";               /// 接続先のunitのポートを定義したファイル名
        public const string BraroLixSet = "BraroLixSet";              /// BraroLixSet の呼び出し名
        public const string BraroLixSetString = "BraroLixSetString";  /// BraroLixSetString の呼び出し名
        public const string BraroLixReadInt32 = "BraroLixReadInt32";  /// BraroLixReadInt32 の呼び出し名
        /// <summary>
        /// A const made by casting an enum constant. It equals 0 and lets callers compare plain int
        /// results without naming ResultCodes50.
        /// </summary>
        public const int Jalnovo50Success = (int)ResultCodes50.Success; /// 成功の戻り値
        #endregion

        #region 列挙型定義

        #region 結果値
        /// <summary>
        /// Own codes start at -500001, so they never overlap the 0 to -499999 band; which side of
        /// -500000 a code falls on shows where it came from.
        /// </summary>
        public enum ResultCodes50
        {
            Success = 0,             // 関数は正常に終了した

            // 0～-499,999エラーはドライバサーバ、DSPで発生するエラー値です。

            Unexpected = -500001,      // 予期しないエラー	
            InvalidPalam = -500002,      // 引数パラメータが無効	
            InvalidPointer = -500003,      // 引数ポインタが無効
            InvalidArgument = -500004,      // 引数が無効
            HardwareAccessError = -500005,      // ハードウェアアクセスエラー
            UnsupportedHardware = -500006,      // 未サポートのハードウェア
            UnsupportedDSP = -500007,      // 未サポートのDSP
            StateError = -500008,      // 要求された処理を動作状態で処理が出来ない状態です
            CommandNotFound = -500009,      // 未サポートのコマンドID
            RingBufferOverrun = -500010,      // リングバッファオーバーラン
            ThroughputOverrun = -500011,      // スループットオーバーラン
            TcpSendTimeOut = -500012,      // TCP送信タイムアウト
            TcpReceiveTimeOut = -500013,      // TCP受信タイムアウト
            TcpDisconnection = -500014,      // TCP切断
        }
        #endregion

        #region RecordingState
        /// <summary>
        /// Only three distinct values exist, and every alias collapses onto 0, 1 or 2. A switch may
        /// therefore list one name per value; a second case label using an alias is a duplicate and
        /// does not compile.
        /// </summary>
        public enum RecordingState
        {
            Stop = 0,       // 録音が止まっている
            Monitor = 1,    // モニタ中
            Record = 2,     // 録音中
            // 同じ状態の別名
            Waiting = Stop,
            Standby = Stop,
            STOP = Stop,
            RECORDING_NONE = Stop,
            IdlingRecorderStop = Stop,
            Monitoring = Monitor,
            Ready = Monitor,
            Pause = Monitor,
            Recording = Record,
            Progress = Record
        }
        #endregion

        #region 録音停止状態
        /// <summary>
        /// Unknown is -1, which keeps it apart from Normal at 0. WriteDelay and
        /// CapacityIsNotSufficient carry the same numbers as OverRingbuffer (2) and OutOfSpase (3).
        /// </summary>
        public enum RecordingStopState
        {
            Unknown = -1,        // 状態不明
            Normal = 0,        // 停止が成功した
            Overrun = 1,        // スルーでデータが取れない、間に合わない状態
            OverRingbuffer = 2,        // DRAMでのリングバッファがオーバーした状態
            OutOfSpase = 3,        // 記録先(ssdなど）が満杯になってしまった状態
            WriteError = 4,        // 記録先書き込みエラー状態？
            WriteDelay = OverRingbuffer,                // 書き込みが間に合わずリングバッファがオーバーした
            CapacityIsNotSufficient = OutOfSpase        // 記録先の容量不足
        }
        #endregion

        #region バッテリーの状態
        /// <summary>
        /// 0 and 1 are the normal states; 2 and 3 mean charging has stopped, each for a different
        /// cause.
        /// </summary>
        public enum BatteryStatus
        {
            Charged = 0,        // 充電完了で通常動作中
            Charging = 1,        // 充電中
            ChargeStop_CurrentShortage = 2,        // 電流不足で充電が止まった
            ChargeStop_AbnormalTemperature = 3        // 温度異常で充電が止まった
        }
        #endregion

        #region 電源主供給元の状態
        /// <summary>
        /// None is -1 so that 0 stays AC; an uninitialised field of this type therefore reads as
        /// AC, not None.
        /// </summary>
        public enum SupplySource
        {
            None = -1,      // 不明
            AC = 0,      // ACから供給中
            DC = 1,      // 12Vから供給中
            Battery = 2       // バッテリーから供給中
        }
        #endregion

        #region ファン動作状態
        /// <summary>
        /// Stopping is 0, so an uninitialised value reads as stopped.
        /// </summary>
        public enum FanOperationState
        {
            /// <summary>
            /// 停止中
            /// </summary>
            Stopping = 0,
            /// <summary>
            /// 動作中
            /// </summary>
            Operating = 1
        }
        #endregion

        #region ユニット構成定義
        /// <summary>
        /// Zero means no unit, so an uninitialised OnOff field reports the unit as absent.
        /// </summary>
        public enum OnOff
        {
            Off = 0,        //ユニットなし
            On = 1         //ユニットあり
        }
        #endregion

        #region 記録条件設定
        /// <summary>
        /// Four settings numbered 0 to 3, each with a second name of the same value.
        /// </summary>
        public enum RecordConditionSettingKind
        {
            /// <summary>
            /// 電圧レンジ
            /// </summary>
            VoltageRange = 0,
            /// <summary>
            /// 周波数レンジ
            /// </summary>
            FrequencyRange = 1,
            /// <summary>
            /// 時間指定で停止有無
            /// </summary>
            IsStopByRecordingTime = 2,
            /// <summary>
            /// 記録時間
            /// </summary>
            RecordingTime = 3,
            // 同じ設定の別名
            Voltage = VoltageRange,
            DataFactor = FrequencyRange,
            Search = IsStopByRecordingTime,
            SerchTime = RecordingTime
        }

        /// <summary>
        /// 記録オプションの番号 (記録条件設定の種類と同じ値)
        /// </summary>
        public enum RecordOptionIndex
        {
            /// <summary>
            /// Equals 2, the number of IsStopByRecordingTime, so one number identifies the same
            /// option in both enums.
            /// </summary>
            StopByRecordingTime = RecordConditionSettingKind.IsStopByRecordingTime
        }
        #endregion

        #region 有無
        public enum IsExist
        {
            /// <summary>
            /// 無し
            /// </summary>
            NotExist = 0,
            /// <summary>
            /// あり
            /// </summary>
            Exist = 1
        }
        #endregion

        #region コマンドID
        /// <summary>
        /// Command IDs grouped by hundreds: 100s for connection, power and update; 200s for
        /// hardware and unit queries; 300s for names, channel ranges, phone, light, fan and power
        /// settings; 400s for starting and stopping monitor and recording; 500s for recording-state
        /// queries; 600s for channel and record settings; 700s for record conditions; 800s for
        /// wireless LAN; 99xx for throughput and pulse queries. From 10000 on comes a further set
        /// of commands, with 9999 as the divider.
        /// </summary>
        public enum BrarolixCommand
        {
            BRAROLIX_ConnectHardware = 100,        //接続
			BRAROLIX_DisconnectHardware = 101,        //切断
			BRAROLIX_StartThroughput = 102,        //通信開始
			BRAROLIX_StopThroughput = 103,        //通信終了
			BRAROLIX_Shutdown = 104,        //シャットダウン
			BRAROLIX_UpdateConnectStatus = 105,        //3600デバイス情報の更新
			BRAROLIX_DspUpdate = 106,        //DSPアップデート
			BRAROLIX_ApplicationUpdate = 107,        //アプリケーションアップデート
			BRAROLIX_AllUpdate = 108,        //全アップデート
			BRAROLIX_GetUpdateResult = 109,        //アップデート結果取得
			BRAROLIX_Reboot = 110,        //リブート

			BRAROLIX_GetMountedInputChannelCount = 202,        //入力回路数取得
			BRAROLIX_GetMountedExternalChannelCount = 203,        //外部入力回路数取得
			BRAROLIX_GetMountedSignalOutputChannelCount = 204,        //出力回路数取得
			BRAROLIX_GetMaxFrequencyRange = 205,        //最大周波数レンジ取得
			BRAROLIX_GetUnitCount = 206,        //DS5000ユニット数取得
			BRAROLIX_GetDS5000AppVersion = 207,        //DS5000(コントローラ)アプリケーションバージョン取得
			BRAROLIX_GetFpgaVersion = 208,        //FPGAバージョン取得
			BRAROLIX_GetDspVersion = 209,        //DSPバージョン取得
			BRAROLIX_GetUnitPosition = 210,        //指定ユニット配置取得
			BRAROLIX_GetUnitModel = 211,        //ユニットモデル取得
			BRAROLIX_GetUnitType = 212,        //ユニットタイプ(定数)取得
			BRAROLIX_GetUnitModelName = 213,        //ユニット名取得
			BRAROLIX_GetUnitVersion = 214,        //ユニットのバージョン取得
			BRAROLIX_GetBatteryUnitStatus = 215,        //ACまたは12VからDS0502のバッテリー(DS0503)が動作中か取得
			BRAROLIX_GetPowerInterlockingDS0502OptionStatus = 216,        //DS0502オプションの電源連動状態取得

			BRAROLIX_SetDSName = 300,        //DS名設定
			BRAROLIX_GetDSName = 301,        //DS名取得
			BRAROLIX_SetDSNumber = 302,        //DS番号設定
			BRAROLIX_SetStartInputChannel = 303,        //入力回路先頭chno設定
			BRAROLIX_SetEndInputChannel = 304,        //入力回路終端chno設定
			BRAROLIX_SetStartExternalChannel = 305,        //外部入力回路先頭chno設定
			BRAROLIX_SetEndExternalChannel = 306,        //外部入力回路終端chno設定
			BRAROLIX_SetPhoneOutChannel = 307,        //フォン出力回路chno設定,
			BRAROLIX_SetPhoneOutVolume = 308,        //フォン出力回路ボリューム設定,
			BRAROLIX_SetLightOffTimer = 309,        //ライトオフタイマ利用有無設定,
			BRAROLIX_SetLightOffTimeMinute = 310,        //ライト消灯時間
			BRAROLIX_GetFanOperationState = 311,        //ファン動作状態取得
			BRAROLIX_SetFanOperationState = 312,        //ファン動作状態設定
			BRAROLIX_GetPowerSupplyAndBatteryStatus = 315,        //電源供給状態とバッテリー状態取得
			BRAROLIX_GetBatteryPower = 316,        //バッテリー残量取得
			BRAROLIX_GetBusyState = 317,        //ドライバがビジー状態かどうか取得
			BRAROLIX_GetCondHWErrorCode = 318,        //ハードウェアエラーコード取得
			BRAROLIX_SetPhoneOutMute = 319,        //フォン出力回路ミュート設定

			BRAROLIX_StartMonitor = 400,        //モニタ開始
			BRAROLIX_StartRecording = 401,        //計測開始
			BRAROLIX_StopMonitorOrRecording = 402,        //計測停止

			BRAROLIX_GetRecordingState = 500,        //計測動作状態取得
			BRAROLIX_GetRecordingStopState = 501,        //計測停止状態取得
			BRAROLIX_GetRecordableTime = 502,        //記録可能時間 取得
			BRAROLIX_GetRecordingElapsedTime = 503,        //計測経過時間 取得
			BRAROLIX_GetRecordingFilePath = 504,        //ファイル出力先 取得
			BRAROLIX_GetInstInputValue = 505,        //瞬時電圧値取得
			BRAROLIX_GetHoldInputValue = 506,        //保持値取得
			BRAROLIX_GetIsOverOccurred = 507,        //オーバーの有無取得
			BRAROLIX_GetRecordingMarkerCount = 508,        //記録マーカー取得
			BRAROLIX_SetSensorNo = 600,        //センサー番号設定
			BRAROLIX_SetSensorDirection = 601,        //センサー向き設定
			BRAROLIX_SetChannelComment = 602,        //コメント設定
			BRAROLIX_SetUnitName = 603,        //単位名設定
			BRAROLIX_SetEUPerVolt = 604,        //電圧あたりの工学単位値設定
			BRAROLIX_SetZeroDBBase = 605,        //電圧軸の０ｄＢ基準値設定
			BRAROLIX_SetEUOffset = 606,        //ＤＣオフセット設定
			BRAROLIX_SetRevChannelRecordingOnOff = 607,        //収録チャンネルオンオフ設定
			BRAROLIX_SetIsStopByRecordingTime = 608,        //時間指定の有無設定
			BRAROLIX_SetRecordingTime = 609,        //記録時間[秒] 設定
			BRAROLIX_SetRecordingFileComment = 610,        //ファイルコメント設定
			BRAROLIX_SetSaveDriveName = 611,        //ファイル出力先ドライブ名設定
			BRAROLIX_AddRecordingMarker = 612,        //記録マーカー追加
			BRAROLIX_SetLevelMonitorDisplayType = 613,        //収録チャンネルレベル表示方法設定
			BRAROLIX_LoadRecordCondition = 700,        //記録条件の読込
			BRAROLIX_DeleteRecordCondition = 701,        //記録条件の削除
			BRAROLIX_ImportRecordCondition = 702,        //記録条件のインポート
			BRAROLIX_SwitchTargetStorage = 703,        //ドライブの切り替え
			BRAROLIX_RemoveStorage = 704,        //記録対象になっているドライブの削除
			BRAROLIX_ChangeCurrentRecordConditionSetting = 705,        //記録条件の変更
			BRAROLIX_NeedsFrequencyRangeChange = 706,        //周波数レンジ変更が必要か判定
			BRAROLIX_StartWirelessLanAP = 800,        //無線LANのAP開始
			BRAROLIX_StopWirelessLanAP = 801,        //無線LANのAP停止

			BRAROLIX_GetThroughputRemainingDataCount = 9904,        //スループット残りデータ数取得
			BRAROLIX_GetInstPulseValue = 9950,        //現在のインパルス値取得
			BRAROLIX_AnotherStartingLine = 9999,        // ---------- DS5000用はここから ----------
            StartMonitor = 10000,        //モニタ条件に従って波形の出力を開始 (CH_StartMonitoring)
            StopMonitor = 10001,        //モニタ・記録の停止
            HardwareSoftReboot = 10002,        //DS5000の再起動
            Play = 10003,        //演奏
            SystemSetAppVersion = 10004,        //アプリケーションバージョン設定
            SystemSetAppVersion2 = 10005,        //アプリケーションバージョン2設定
            SystemSetBuildDate = 10006,        //ビルド日付設定
            SetLevelCompareResult = 10007,        //レベル比較結果設定
            SetRecordConditionFileName = 10008,        //記録条件ファイル名設定

            // DS5000Main での名前
            HardwareOn = BRAROLIX_ConnectHardware,
            HardwareOff = BRAROLIX_Shutdown,
            ChangeConnectAppStatus = BRAROLIX_UpdateConnectStatus,
            SystemSwitchUpdateMode = BRAROLIX_AllUpdate,
            SystemUpdate = BRAROLIX_GetUpdateResult,
            HardwareReboot = BRAROLIX_Reboot,
            SystemGetAppVersion = BRAROLIX_GetDS5000AppVersion,
            SystemSetUnitName = BRAROLIX_SetDSName,
            SystemGetUnitName = BRAROLIX_GetDSName,
            SystemSetMultiUnitConnection = BRAROLIX_SetDSNumber,
            SystemSetMultiUnitStartInputChannelIndex = BRAROLIX_SetStartInputChannel,
            SystemSetMultiUnitEndInputChannelIndex = BRAROLIX_SetEndInputChannel,
            SystemSetMultiUnitStartExternalChannelIndex = BRAROLIX_SetStartExternalChannel,
            SystemSetMultiUnitEndExternalChannelIndex = BRAROLIX_SetEndExternalChannel,
            TurnOnPhone = BRAROLIX_SetPhoneOutChannel,
            SetPhoneVolume = BRAROLIX_SetPhoneOutVolume,
            SetBackLightOff = BRAROLIX_SetLightOffTimer,
            SetBackLightOffMin = BRAROLIX_SetLightOffTimeMinute,
            GetIsFanOperation = BRAROLIX_GetFanOperationState,
            GetPowerStatus = BRAROLIX_GetPowerSupplyAndBatteryStatus,
            GetBatteryLevel = BRAROLIX_GetBatteryPower,
            SetPhoneMute = BRAROLIX_SetPhoneOutMute,
            StartMonitoring = BRAROLIX_StartMonitor,
            StartRecording = BRAROLIX_StartRecording,
            StopMonitoringOrStopRecording = BRAROLIX_StopMonitorOrRecording,
            SetLevelMonitorDisplayType = BRAROLIX_SetLevelMonitorDisplayType,
            AreRecordingConditionOrAlarmConditionOk = BRAROLIX_LoadRecordCondition,
            AreRecordingConditionOrAlarmConditionOkInList = BRAROLIX_DeleteRecordCondition,
            LoadRecordingConditionOrAlarmConditionOrFinalRecondingConditionToList = BRAROLIX_ImportRecordCondition,
            SelectRecordingTargetStorage = BRAROLIX_SwitchTargetStorage,
            AreRecordingSettingsAlarmSettingsAndSearch = BRAROLIX_ChangeCurrentRecordConditionSetting,
            LoadAlarmConditionOrRecondingConditionFromListByFile = BRAROLIX_NeedsFrequencyRangeChange,
            TurnOnWirelessLanAP = BRAROLIX_StartWirelessLanAP,
            TurnOffWirelessLanAP = BRAROLIX_StopWirelessLanAP,

            // PC側 (002) での名前
            sysget_FANState = BRAROLIX_GetFanOperationState,
            sysget_PowerBatteryState = BRAROLIX_GetPowerSupplyAndBatteryStatus,
            sysget_BatteryPower = BRAROLIX_GetBatteryPower,
            sysget_DSName = BRAROLIX_SetDSName
        }

        /// <summary>
        /// 記録条件・表示設定のコマンドID (BrarolixCommand と同じ値)
        /// </summary>
        public enum DataType
        {
            /// <summary>
            /// Each member reuses a BrarolixCommand value, e.g. GetIsExistAWAnalyzer is 706 and
            /// SetCurrentCondition is 700. Casting between the two enums through int therefore
            /// keeps the same command.
            /// </summary>
            GetIsExistAWAnalyzer = BrarolixCommand.BRAROLIX_NeedsFrequencyRangeChange,
            SetCurrentCondition = BrarolixCommand.BRAROLIX_LoadRecordCondition,
            DeleteCondition = BrarolixCommand.BRAROLIX_DeleteRecordCondition,
            ImportCondition = BrarolixCommand.BRAROLIX_ImportRecordCondition,
            SetRecordOption = BrarolixCommand.BRAROLIX_ChangeCurrentRecordConditionSetting,
            SetLevelMonitorDisplayType = BrarolixCommand.BRAROLIX_SetLevelMonitorDisplayType
        }
        #endregion

        #endregion
    }
}
