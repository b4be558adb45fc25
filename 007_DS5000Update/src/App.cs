/*
 * Starts the WPF application by handing the command-line arguments to a DS5000UpdateController,
 * and defines the constants that the DS-5000 code shares. DS5000UpdateConstants nests a language
 * enum and MeasurementControlResult, whose codes are grouped into negative ranges by kind of
 * failure. Success is 0, so callers can rank results numerically: the hardware class keeps the
 * smallest code it sees, which means the more negative code wins.
 */
using System.Windows;

namespace DS5000Update
{
    public partial class App : Application
    {
        /// <summary>
        /// The controller instance is not stored in any field here, so this method only constructs
        /// it and returns.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            new DS5000UpdateController(e.Args);
        }
    }

    /// <summary>
    /// Holds only nested enums, which the hardware access code imports with a using static
    /// directive.
    /// </summary>
    class DS5000UpdateConstants
    {
        /// <summary>
        /// NUテスト用言語
        /// </summary>
        public enum Language
        {
            /// <summary>
            /// 日本語
            /// </summary>
            Japanese = 0,

            /// <summary>
            /// 英語
            /// </summary>
            English,

            /// <summary>
            /// 中国語
            /// </summary>
            Chinese,

            /// <summary>
            /// 不明
            /// </summary>
            Unknown
        }

        /// <summary>
        /// 計測制御API定数 (計測制御API コーディング標準より)
        /// </summary>
        public enum MeasurementControlResult
        {
            //======================================================================
            // 一般エラー (0～-99)         RESULT_CODE (+:Warning, 0:Success, -:Error)
            //======================================================================
            None = 1,     //この値はなきものとして無視することを推奨
            //====== フロントエンドエラー関係 ======
            Success = 0,
            /// <summary>
            /// Frontend errors run from -1 to -99 with gaps, for example -9 and -14 to -20 are
            /// undefined. An integer cast to this enum from one of those gaps gets no name. Worked
            /// ranking: comparing Success (0) with FrontendNotActive (-1) keeps -1, and comparing
            /// -1 with DeviceNotFound (-100) keeps -100.
            /// </summary>
            FrontendNotActive = -1,
            FrontendNotReady = -2,
            FrontendCommandTimeout = -3,
            FrontendFifoBusy = -4,
            FrontendFifoEmpty = -5,
            FrontendInvalidBusWidth = -6,     // 4の倍数以外のデータ幅が指定された
            FrontendInvalidPortNO = -7,
            FrontendDeviceIOError = -8,
            FrontendLockFailed = -10,
            FrontendDeviceDisabled = -11,
            FrontendLinkNotEstablished = -12,
            FrontendLinkNotEstablishedAfter = -13,   // リンク確立したものの手遅れ
            FrontendBadPointer = -21,
            FirmwareUpdateTransferError = -31,  // ライブラリ ←→ MainCPU間のファームウェア転送NG
            FirmwareUpdateFlashNotFound = -32,  // ファームウェア書き込む対象が存在しない
            FirmwareUpdateMemoryWriteError = -34,  // 書き込み失敗
            FirmwareUpdateMemoryEraseError = -35,  // 消去失敗
            FirmwareUpdateCollationError = -37,  // 書き込み結果が不正
            FrontendUnknownError = -90,
            FrontendSelfTestFailed1 = -91,  // ライブラリ ←→ SubCPU間の通信NG
            FrontendSelfTestFailed2 = -92,  // FPGA のテスト通信NG
            FrontendThroughputOverrun = -98,  // スループット計算過負荷
            FrontendUnknownCommand = -99,  // 未定義のコマンド

            //====== 一般エラー関係 ======
            DeviceNotFound = -100,    // 計測装置が見つからない
            /// <summary>
            /// General errors continue in the -100 to -119 band.
            /// </summary>
            NotActive = -101,    // 計測装置とのリンクが未確立
            InsufficientMemory = -102,    // メモリ不足
            NullPointerReference = -103,    // ヌルポインタの間接参照
            InvalidPointerReference = -104,    // 不正なポインタの間接参照
            TypeMismatch = -105,    // 型の不整合
            InvalidParameter = -106,    // 無効な（範囲外の）パラメータ
            AlreadyExist = -107,    // 存在レコードと重複
            TimeOut = -108,    // タイムアウト
            CommandBusy = -109,    // コマンド処理中
            InternalError = -110,    // 内部エラー
            NotImplementedYet = -119,    // 未実装機能の使用

            //====== ファイル入出力関係 ======
            FileAlreadyExist = -121,    // ファイル重複
            /// <summary>
            /// File input and output errors occupy -121 to -134.
            /// </summary>
            FileNotFound = -122,    // ファイルが存在しない
            FilePathNotFound = -123,    // パスが存在しない
            FilePathTooLong = -124,    // 指定したパスが長すぎます
            FileAccessDenied = -125,    // アクセス拒否
            FileReadOnly = -126,    // 読み取り専用
            FileOpenFailed = -127,    // ファイル　Open　エラー
            FileReadingError = -128,    // ファイル読み込みエラー
            FileWritingError = -129,    // ファイル書き込みエラー
            FileInvalidFormat = -130,    // ファイル形式が不正
            FileNotSupported = -131,    // ファイルが未対応
            InvalidFileName = -132,    // ファイル名が不正
            EndOfFile = -133,    // ファイル終端
            FileAppendFailed = -134,    // ファイル追記エラー

            //====== コマンド実行系エラー ======
            UnknownCommand = -141,    // コマンド名が不正
            /// <summary>
            /// -142 and -143 share the same explanatory comment but remain distinct codes.
            /// </summary>
            SpecificManagerNotFound = -142,    // SpecificManager ライブラリの関連ファイルの破損orインストールがされていない
            SpecificObjectNotFound = -143,    // SpecificManager ライブラリの関連ファイルの破損orインストールがされていない

            //====== 未分類のエラー ======
            OperatingSystemError = -198,     //OS実行中にエラー
            /// <summary>
            /// -198 and -199 close the general range before the five-digit bands.
            /// </summary>
            UnknownError = -199,     //エラーの内容が不明

            //=====================================================================
            // 計測(計測無しも含む)開始中にステータスが変化
            //=====================================================================
            AnalyzingOverrun = -10001,    //解析中に解析条件が変更された
            /// <summary>
            /// Status-change codes start at -10001, so they rank below every frontend, general and
            /// file code.
            /// </summary>
            RecordingOverrun = -10002,    //計測中に計測条件が変更された
            SettingChangeDisabledState = -10003,    //計測制御が落ちている or 計測端末のオペレーション不可状態の為設定変更できない

            //=====================================================================
            // FPGA バージョンアップ関数用
            //=====================================================================
            EnabledUpdate = -20001,    //バージョンアップ可
            /// <summary>
            /// These FPGA version-check results sit in the negative range that the header marks as
            /// errors, even though they describe version states.
            /// </summary>
            EnabledDownGrade = -20002,    //ダウングレード可
            SameVersion = -20003     //同じバージョン
        }
    }
}
