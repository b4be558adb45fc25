namespace Zensatro.DS5000Control
{
    /// <summary>
    /// FrameLinkMonitorStatus
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    internal enum FrameLinkMonitorStatus
    {
        /// <summary>
        /// The monitor states are ordered Stop, Reset, Monitor with the values 0 to 2.
        /// </summary>
        Stop = 0,
        Reset = 1,
        Monitor = 2,
    }

    /// <summary>
    /// ExternalChannelScaleFactorKind
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    internal enum ExternalChannelScaleFactorKind
    {
        /// <summary>
        /// Amplitude: ×1/8
        /// </summary>
        X1_8 = 2047,
        /// <summary>
        /// Amplitude: ×1/4
        /// </summary>
        X1_4 = 1023,
        /// <summary>
        /// Amplitude: ×1/2
        /// </summary>
        X1_2 = 511,
        /// <summary>
        /// Amplitude: ×1
        /// </summary>
        X1 = 255,
        /// <summary>
        /// Amplitude: ×2
        /// </summary>
        X2 = 127,
        /// <summary>
        /// Amplitude: ×4
        /// </summary>
        X4 = 63,
        /// <summary>
        /// Amplitude: ×8
        /// </summary>
        X8 = 31,
    }

    /// <summary>
    /// ProcessingType
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    internal enum ProcessingType
    {
        /// <summary>
        /// なし
        /// </summary>
        None = 0,
        /// <summary>
        /// データ取り込み
        /// </summary>
        DataAcquirer = 1,
        /// <summary>
        /// 記録
        /// </summary>
        RecordTransmitter = 2,
        /// <summary>
        /// 解析
        /// </summary>
        AnalysisTransmitter = 3,
    }

    /// <summary>
    /// ThreadProcessingState
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    internal enum ThreadProcessingState
    {
        /// <summary>
        /// 停止中
        /// </summary>
        None = 0,
        /// <summary>
        /// 動作中
        /// </summary>
        Running = 1,
        /// <summary>
        /// 動作は完了しましたが、データ側でキャンセル処理を要求する場合があります
        /// </summary>
        Suspended = 2,
        /// <summary>
        /// 開放済み
        /// </summary>
        Disposed = 3,
    }

    /// <summary>
    /// FanStatusKind
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum FanStatusKind
    {
        /// <summary>
        /// 停止中
        /// </summary>
        Stop = 0,
        /// <summary>
        /// 回転中
        /// </summary>
        Run = 1,
    }

    /// <summary>
    /// MeasurementControlResult
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum MeasurementControlResult
    {
        /// <summary>
        /// None
        /// </summary>
        None = 1,
        /// <summary>
        /// 成功
        /// </summary>
        Success = 0,
        /// <summary>
        /// アクティブではないのにフロントエンド関連のコマンドを送った
        /// </summary>
        FrontendNotActive = -1,
        /// <summary>
        /// フロントエンドマイコンが Ready 状態でないためコマンドを受け付けない
        /// </summary>
        FrontendNotReady = -2,
        /// <summary>
        /// パケットエラーによりタイムアウト
        /// </summary>
        FrontendCommandTimeout = -3,
        /// <summary>
        /// (書き込み時)FIFOがビジーで書けない
        /// </summary>
        FrontendFifoBusy = -4,
        /// <summary>
        /// (読み出し時)FIFOが空のため読めない
        /// </summary>
        FrontendFifoEmpty = -5,
        /// <summary>
        /// ポート番号の誤り(0 以外)
        /// </summary>
        FrontendInvalidBusWidth = -6,
        /// <summary>
        /// ポート番号の誤り(1～16 以外)
        /// </summary>
        FrontendInvalidPortNO = -7,
        /// <summary>
        /// I2C の転送エラーを検出
        /// </summary>
        FrontendDeviceIOError = -8,
        /// <summary>
        /// Lock on sync コマンドによって FSK 復調用のクロック生成がロック状態にならない場合や生成クロックが不安定な場合に検出
        /// </summary>
        FrontendLockFailed = -10,
        /// <summary>
        /// Disable device コマンドによりデバイスをディセーブルにして通信できない
        /// </summary>
        FrontendDeviceDisabled = -11,
        /// <summary>
        /// フロントエンドボードを脱着してから Auto フレームリンクコマンドにより初期化未完了
        /// </summary>
        FrontendLinkNotEstablished = -12,
        /// <summary>
        /// DS5000 の Set frame structure によりフレームパターンを変更したが、Double Throw Frame コマンドを受けても初期化未完了
        /// </summary>
        FrontendLinkNotEstablishedAfter = -13,
        /// <summary>
        /// ポインタ渡しにより DS5000 のコマンドを受けて読み書きを行ったが、メモリエラー
        /// </summary>
        FrontendBadPointer = -21,
        /// <summary>
        /// (フラッシュ書き換え関連)パーサーがフラッシュ書き換え用ファイルの読み取りエラー
        /// </summary>
        FirmwareUpdateTransferError = -31,
        /// <summary>
        /// (フラッシュ書き換え関連)フラッシュメモリー チップのタイプ読み取りを行われなかった場合もしくは有効なイレースブロック数を取得できなかったデータ不正
        /// </summary>
        FirmwareUpdateFlashNotFound = -32,
        /// <summary>
        /// (フラッシュ書き換え関連)フラッシュ書き込みエラー
        /// </summary>
        FirmwareUpdateMemoryWriteError = -34,
        /// <summary>
        /// (フラッシュ書き換え関連)フラッシュ消去エラー
        /// </summary>
        FirmwareUpdateMemoryEraseError = -35,
        /// <summary>
        /// (フラッシュ書き換え関連)フラッシュの最終セクタのファイル記録 CRC 値
        /// </summary>
        FirmwareUpdateCollationError = -37,
        /// <summary>
        /// フロントエンドにて不明なエラー
        /// </summary>
        FrontendUnknownError = -90,
        /// <summary>
        /// フロントエンドのユーザーフォルトのテスト失敗
        /// </summary>
        FrontendSelfTestFailed1 = -91,
        /// <summary>
        /// フロントエンドの Memory Pattern テスト失敗
        /// </summary>
        FrontendSelfTestFailed2 = -92,
        /// <summary>
        /// フロントエンドにて実数データを送る場合に 15kHz を超えて送ろうとした
        /// </summary>
        FrontendThroughputOverrun = -98,
        /// <summary>
        /// フロントエンドにて解釈できないコマンド
        /// </summary>
        FrontendUnknownCommand = -99,
        /// <summary>
        /// デバイスには接続されていない
        /// </summary>
        DeviceNotFound = -100,
        /// <summary>
        /// DS5000 が Active でないと反応しないコマンドを使用しようとした
        /// </summary>
        NotActive = -101,
        /// <summary>
        /// メモリーが確保できない
        /// </summary>
        InsufficientMemory = -102,
        /// <summary>
        /// ポインタ渡しでポインタが NULL
        /// </summary>
        NullPointerReference = -103,
        /// <summary>
        /// ポインタ渡しでポインタが指定した場所ではない部分を指し示している
        /// </summary>
        InvalidPointerReference = -104,
        /// <summary>
        /// データストラクチャが不正
        /// </summary>
        TypeMismatch = -105,
        /// <summary>
        /// ライブラリに渡したパラメータが不正値であった
        /// </summary>
        InvalidParameter = -106,
        /// <summary>
        /// Create なのにリソースが解放されていない状態
        /// </summary>
        AlreadyExist = -107,
        /// <summary>
        /// タイムアウト
        /// </summary>
        TimeOut = -108,
        /// <summary>
        /// コマンドビジー（コマンドが実行中または処理中の間、他のコマンドは送れない）
        /// </summary>
        CommandBusy = -109,
        /// <summary>
        /// 内部エラー
        /// </summary>
        InternalError = -110,
        /// <summary>
        /// 未実装
        /// </summary>
        NotImplementedYet = -119,
        /// <summary>
        /// 書き込もうとしたファイルはすでに存在している
        /// </summary>
        FileAlreadyExist = -121,
        /// <summary>
        /// ファイルが見つからない
        /// </summary>
        FileNotFound = -122,
        /// <summary>
        /// パスが見つからない
        /// </summary>
        FilePathNotFound = -123,
        /// <summary>
        /// ファイル名が長すぎる
        /// </summary>
        FilePathTooLong = -124,
        /// <summary>
        /// アクセス出来ない
        /// </summary>
        FileAccessDenied = -125,
        /// <summary>
        /// 読み取り専用のファイルへの書き込みを行った
        /// </summary>
        FileReadOnly = -126,
        /// <summary>
        /// ファイルオープンに失敗
        /// </summary>
        FileOpenFailed = -127,
        /// <summary>
        /// ファイルの読み取りに失敗
        /// </summary>
        FileReadingError = -128,
        /// <summary>
        /// ファイルの書き込みに失敗
        /// </summary>
        FileWritingError = -129,
        /// <summary>
        /// ファイルのフォーマットが不正
        /// </summary>
        FileInvalidFormat = -130,
        /// <summary>
        /// ファイル形式が未サポート
        /// </summary>
        FileNotSupported = -131,
        /// <summary>
        /// 飛ばしたファイル名が不正
        /// </summary>
        InvalidFileName = -132,
        /// <summary>
        /// ファイル読み込み中にファイルサイズ以上の読み込みを行った場合
        /// </summary>
        EndOfFile = -133,
        /// <summary>
        /// ファイル追加書き込みに失敗
        /// </summary>
        FileAppendFailed = -134,
        /// <summary>
        /// 不明なコマンド
        /// </summary>
        UnknownCommand = -141,
        /// <summary>
        /// 指定したマネージャは見つからない
        /// </summary>
        SpecificManagerNotFound = -142,
        /// <summary>
        /// 指定したオブジェクトは見つからない
        /// </summary>
        SpecificObjectNotFound = -143,
        /// <summary>
        /// OSによるエラー
        /// </summary>
        OperatingSystemError = -198,
        /// <summary>
        /// 不明なエラー
        /// </summary>
        UnknownError = -199,
        /// <summary>
        /// 演算オーバーロード
        /// </summary>
        AnalyzingOverrun = -10001,
        /// <summary>
        /// 記録オーバーロード
        /// </summary>
        RecordingOverrun = -10002,
        /// <summary>
        /// 変更不許可状態
        /// </summary>
        SettingChangeDisabledState = -10003,
        /// <summary>
        /// 記録中以外にマーク設定を行った際のエラー
        /// </summary>
        SetMarkerExceptRecording = -10004,
        /// <summary>
        /// SetMarker関数のmarkerNo, modifierNoに設定できる範囲を外れた状態で指定された
        /// </summary>
        SetMarkerOutOfRange = -10005,
        /// <summary>
        /// TEDSセンサが接続されていない
        /// </summary>
        TEDSSensorNotConnect = -10006,
        /// <summary>
        /// 接続しているTEDSセンサがサポートされていない
        /// </summary>
        ConnectTEDSSensorNotSupported = -10007,
        /// <summary>
        /// 演算をスキップ
        /// </summary>
        AnalyzingSkip = -10008,
        /// <summary>
        /// 複数フレーム接続が出来ない組み合わせで接続している
        /// </summary>
        InvalidMultipleFrameConnection = -10009,
        /// <summary>
        /// 記録先の容量不足のため記録停止
        /// </summary>
        RecordingTargetCapacityShortage = -10010,
        /// <summary>
        /// 想定外の例外が発生した
        /// </summary>
        Unexpected = -500001,
        /// <summary>
        /// パラメータ
        /// </summary>
        InvalidPalam = -500002,
        /// <summary>
        /// ポインタ不正
        /// </summary>
        InvalidPointer = -500003,
        /// <summary>
        /// 引数の値が不正
        /// </summary>
        InvalidArgument = -500004,
        /// <summary>
        /// ハードウェアアクセス失敗
        /// </summary>
        HardwareAccessError = -500005,
        /// <summary>
        /// サポートされていないハードウェア
        /// </summary>
        UnsupportedHardware = -500006,
        /// <summary>
        /// サポートされていないDSP
        /// </summary>
        UnsupportedDSP = -500007,
        /// <summary>
        /// StateError sits between UnsupportedDSP and CommandNotFound in this enum. Its integer
        /// value must stay -500008 so that it keeps the same result code.
        /// </summary>
        StateError = -500008,
        /// <summary>
        /// コマンドが見つからない
        /// </summary>
        CommandNotFound = -500009,
        /// <summary>
        /// リングバッファ確保失敗
        /// </summary>
        RingBufferOverrun = -500010,
        /// <summary>
        /// 実数のサンプリングトランスファ（フロントエンドの箇所ではなくライブラリ DS5000NetManager 速度的なものも含み）
        /// </summary>
        ThroughputOverrun = -500011,
        /// <summary>
        /// 送信タイムアウト
        /// </summary>
        TcpSendTimeOut = -500012,
        /// <summary>
        /// 受信タイムアウト
        /// </summary>
        TcpReceiveTimeOut = -500013,
        /// <summary>
        /// 切断
        /// </summary>
        TcpDisconnection = -500014,
        /// <summary>
        /// 遅れ時間測定エラー
        /// </summary>
        DelayTimeMeasurementError = -500015,
        /// <summary>
        /// 指定処理が使用できない
        /// </summary>
        LicenseError = -600001,
        /// <summary>
        /// データ数が不一致
        /// </summary>
        GetDataOverrun = -600002,
    }

    /// <summary>
    /// DexType
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum DexType
    {
        /// <summary>
        /// Tacho1入力
        /// </summary>
        Tacho1 = 0,
        /// <summary>
        /// Tacho2 パターン1 (極性 +)
        /// </summary>
        Tacho2P1 = 5,
        /// <summary>
        /// Tacho2 パターン2(極性 +)
        /// </summary>
        Tacho2P2 = 4,
    }

    /// <summary>
    /// TrigSlope
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum TrigSlope
    {
        /// <summary>
        /// 正パルス
        /// </summary>
        Plus = 0,
        /// <summary>
        /// 負パルス
        /// </summary>
        Minus = 1,
        /// <summary>
        /// 正立ち上がり
        /// </summary>
        Upper = 2,
        /// <summary>
        /// 負立ち上がり
        /// </summary>
        Lower = 3,
        /// <summary>
        /// 正立ち上がり & 負立ち下がり
        /// </summary>
        PlusMinus = 6,
    }

    /// <summary>
    /// Tckind
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum Tckind
    {
        /// <summary>
        /// These values are passed through SetFilterTCBased as a raw Int32, so their integers must
        /// stay as they are.
        /// </summary>
        Seconds = 0,
        /// <summary>
        /// インパルス形
        /// </summary>
        Impulse = 1,
    }

    /// <summary>
    /// WeightType
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum WeightType
    {
        /// <summary>
        /// The numbering skips 2, so the values cannot be produced by counting. They reach
        /// SetFilterTCBased as weightType.
        /// </summary>
        Z = 0,
        A = 1,
        C = 3,
        Vv = 4,
        Vh = 5,
        Vhand = 6,
        /// <summary>
        /// G
        /// </summary>
        G = 7,
    }

    /// <summary>
    /// DiffType
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum DiffType
    {
        /// <summary>
        /// These values reach SetTimeAxisDifferential as the type argument.
        /// </summary>
        Diff1 = 0,
        Diff2 = 1,
    }

    /// <summary>
    /// EuType
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum EuType
    {
        /// <summary>
        /// Two values, EUV = 0 and VEU = 1. Changing their integers would change any code that
        /// stores or passes them as numbers.
        /// </summary>
        EUV = 0,
        VEU = 1,
    }

    /// <summary>
    /// IntgType
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum IntgType
    {
        /// <summary>
        /// These values reach SetTimeAxisIntegral as the type argument.
        /// </summary>
        Intg1 = 0,
        Intg2 = 1,
    }

    /// <summary>
    /// HpfFlag
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum HpfFlag
    {
        /// <summary>
        /// HPFなし
        /// </summary>
        HpfOff = 0,
        /// <summary>
        /// HPFあり
        /// </summary>
        HpfOn = 1,
    }

    /// <summary>
    /// LicensStatus
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum LicensStatus
    {
        /// <summary>
        /// OK
        /// </summary>
        HASP_STATUS_OK = 0,
        /// <summary>
        /// 不正なセッション
        /// </summary>
        HASP_BROKEN_SESSION = 39,
        /// <summary>
        /// 該当なし
        /// </summary>
        HASP_SCOPE_RESULTS_EMPTY = 50,
    }

    /// <summary>
    /// BatteryStatus
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum BatteryStatus
    {
        /// <summary>
        /// 充電完了
        /// </summary>
        Charged = 0,
        /// <summary>
        /// 充電中（CC充電/CV充電）
        /// </summary>
        Charging = 1,
        /// <summary>
        /// 電流不足のため停止
        /// </summary>
        ChargeStop_CurrentShortage = 2,
        /// <summary>
        /// 異常な温度のため停止
        /// </summary>
        ChargeStop_AbnormalTemperature = 3,
        /// <summary>
        /// 正常に停止（バッテリ交換時）
        /// </summary>
        ChargeStop_Normal = 4,
        /// <summary>
        /// バッテリ未装着
        /// </summary>
        NoBattery = 5,
        /// <summary>
        /// バッテリユニット無し
        /// </summary>
        NoBatteryUnit = 6,
        /// <summary>
        /// 放電中
        /// </summary>
        DisCharging = 7,
        /// <summary>
        /// バッテリ残量低下
        /// </summary>
        LowBattery = 8,
    }

    /// <summary>
    /// HardwareKind
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum HardwareKind
    {
        /// <summary>
        /// DS5700実装機
        /// </summary>
        DS5000 = 0,
        /// <summary>
        /// DS3700実装機
        /// </summary>
        DS3000 = 1,
        /// <summary>
        /// ダミー
        /// </summary>
        DummyData = 2,
    }

    /// <summary>
    /// OctMode
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum OctMode
    {
        /// <summary>
        /// 1/1オクターブ
        /// </summary>
        Oct1_1 = 1,
        /// <summary>
        /// 1/3オクターブ
        /// </summary>
        Oct1_3 = 3,
        /// <summary>
        /// 1/6オクターブ
        /// </summary>
        Oct1_6 = 6,
        /// <summary>
        /// 1/12オクターブ
        /// </summary>
        Oct1_12 = 12,
        /// <summary>
        /// 1/24オクターブ
        /// </summary>
        Oct1_24 = 24,
    }

    /// <summary>
    /// TauKind
    /// </summary>
    public enum TauKind
    {
        /// <summary>
        /// This enum has no generated remarks, and its numbering differs from Tckind: here Seconds
        /// is 1 and Impulse is 2, whereas in Tckind Seconds is 0 and Impulse is 1. Values from the
        /// two enums must not be cast into each other. These values reach SetOctaveBand as tauKind.
        /// </summary>
        Direct = 0,
        Seconds = 1,
        Impulse = 2,
    }

    /// <summary>
    /// TriggerSourceKind
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum TriggerSourceKind
    {
        /// <summary>
        /// 内部
        /// </summary>
        Internal = 0,
        /// <summary>
        /// 外部
        /// </summary>
        External = 1,
    }

    /// <summary>
    /// HardwareSystemKind
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum HardwareSystemKind
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,
        /// <summary>
        /// 40kHzシステム環境ボード
        /// </summary>
        System40kHz = 1,
        /// <summary>
        /// 100kHzシステム環境ボード/Systemz7020
        /// </summary>
        System100kHz = 2,
    }

    /// <summary>
    /// InputChannelBufferKind
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum InputChannelBufferKind
    {
        /// <summary>
        /// 実数:int
        /// </summary>
        IntReal = 0,
        /// <summary>
        /// 実数:double
        /// </summary>
        DoubleReal = 1,
        /// <summary>
        /// 複数:double
        /// </summary>
        DoubleComplex = 2,
    }

    /// <summary>
    /// ExternalChannelType
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum ExternalChannelType
    {
        /// <summary>
        /// Speed Frame
        /// </summary>
        Revolution = 0,
        /// <summary>
        /// Trigger Frame
        /// </summary>
        Trigger = 1,
    }

    /// <summary>
    /// SignalOutputBurstModeKind
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum SignalOutputBurstModeKind
    {
        /// <summary>
        /// 連続バースド
        /// </summary>
        ContinuousBurst = 0,
        /// <summary>
        /// シングルバースト
        /// </summary>
        SingleBurst = 1,
    }

    /// <summary>
    /// MeasState
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum MeasState
    {
        /// <summary>
        /// 停止状態
        /// </summary>
        None = 0,
        /// <summary>
        /// 測定中
        /// </summary>
        Start = 1,
        /// <summary>
        /// 測定完了
        /// </summary>
        Stop = 2,
    }

    /// <summary>
    /// MeasMode
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum MeasMode
    {
        /// <summary>
        /// 時間測定
        /// </summary>
        Time = 0,
        /// <summary>
        /// データ数測定
        /// </summary>
        Count = 1,
        /// <summary>
        /// 無制限測定
        /// </summary>
        Unlimited = 2,
    }

    /// <summary>
    /// OnOff
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum OnOff
    {
        /// <summary>
        /// Off is 0 and On is 1.
        /// </summary>
        Off = 0,
        On = 1,
    }

    /// <summary>
    /// PowerSupply
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum PowerSupply
    {
        /// <summary>
        /// AC電源
        /// </summary>
        AC = 0,
        /// <summary>
        /// DC電源
        /// </summary>
        DC = 1,
        /// <summary>
        /// バッテリー
        /// </summary>
        Battery = 2,
    }

    /// <summary>
    /// HardwareAccessKind
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum HardwareAccessKind
    {
        /// <summary>
        /// DS is 0 and DummyData is 1. In HardwareKind, by contrast, DummyData is 2, so the two
        /// enums cannot be cast into each other.
        /// </summary>
        DS = 0,
        DummyData = 1,
    }

    /// <summary>
    /// OutputSignalKind
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum OutputSignalKind
    {
        /// <summary>
        /// 正弦波
        /// </summary>
        SineWave = 0,
        /// <summary>
        /// 掃引正弦波
        /// </summary>
        SweptSine = 1,
        /// <summary>
        /// 疑似ランダム
        /// </summary>
        PseudoRandom = 2,
        /// <summary>
        /// 純ランダム
        /// </summary>
        PureRandom = 3,
    }

    /// <summary>
    /// SignalOutOutput
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum SignalOutOutput
    {
        /// <summary>
        /// 出力停止
        /// </summary>
        Off = 0,
        /// <summary>
        /// 出力
        /// </summary>
        On = 1,
        /// <summary>
        /// 自動(一定レベル以上の入力信号検出まで出力しない)
        /// </summary>
        Auto = 2,
    }

    /// <summary>
    /// SignalType
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum SignalType
    {
        /// <summary>
        /// 未定義
        /// </summary>
        Undefined = 0,
        /// <summary>
        /// These values run contiguously from 1 to 9 after Undefined. SignalUnit is a separate
        /// enum, and its Custom value is 8, not 9.
        /// </summary>
        RevolutionSpeed = 1,
        SPL = 2,
        GraviAccel = 3,
        Accel = 4,
        Velocity = 5,
        Displacement = 6,
        Voltage = 7,
        Force = 8,
        Custom = 9,
    }

    /// <summary>
    /// SignalUnit
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum SignalUnit
    {
        /// <summary>
        /// [RPM]
        /// </summary>
        RPM = 0,
        /// <summary>
        /// [Pa]
        /// </summary>
        PA = 1,
        /// <summary>
        /// [G]
        /// </summary>
        G = 2,
        /// <summary>
        /// [m/s^2]
        /// </summary>
        MPS2 = 3,
        /// <summary>
        /// [m/s]
        /// </summary>
        MPS = 4,
        /// <summary>
        /// [m]
        /// </summary>
        M = 5,
        /// <summary>
        /// [V]
        /// </summary>
        V = 6,
        /// <summary>
        /// [N]
        /// </summary>
        N = 7,
        /// <summary>
        /// カスタム
        /// </summary>
        Custom = 8,
    }

    /// <summary>
    /// SlopeKind
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum SlopeKind
    {
        /// <summary>
        /// 立ち上がり
        /// </summary>
        Plus = 0,
        /// <summary>
        /// 立ち下がり
        /// </summary>
        Minus = 1,
    }

    /// <summary>
    /// CouplingKind
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum CouplingKind
    {
        /// <summary>
        /// AC is 0 and DC is 1.
        /// </summary>
        Ac = 0,
        Dc = 1,
    }

    /// <summary>
    /// DoFilterOption
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum DoFilterOption
    {
        /// <summary>
        /// Termination (1) is the only non-default value, and it is passed as the option argument
        /// of DoFilterDoubleDouble.
        /// </summary>
        None = 0,
        Termination = 1,
    }

    /// <summary>
    /// AnalogFilterKind
    /// </summary>
    /// <remarks>
    /// Excelシートより自動生成したコードです。<br/>
    /// 自動生成前に作成されたものです。
    /// </remarks>
    public enum AnalogFilterKind
    {
        /// <summary>
        /// Numbering starts at 1, so a value of 0 for this type matches no named member.
        /// </summary>
        Flat = 1,
        AWeight = 2,
        CWeight = 3,
    }
}
