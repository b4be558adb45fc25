/*
 * Defines the int-backed result codes, where zero means success and every other member is a
 * distinct negative value. The values fall into bands by area: front-end device errors from -1 to
 * -21, firmware update errors from -31 to -37, further front-end faults from -90 to -99, general
 * errors from -100 to -119, file and path errors from -121 to -134, command and lookup errors from
 * -141 to -143, and operating-system or unknown errors at -198 and -199.
 */
namespace Lanvaren
{
    // 戻り値
    public enum ResultCodes : int
    {
        /// <summary>
        /// 一般
        /// </summary>
        Success = 0,                                    // 成功
        /// <summary>
        /// Each value is assigned explicitly, so a member keeps its number even if others are
        /// added, removed or reordered.
        /// </summary>
        FrontendNotActive = -1,                         // データ収集が開始されていない
        FrontendNotReady = -2,                          // データ収集の準備ができていない
        FrontendCommandTimeout = -3,                    // ﾌﾛﾝﾄｴﾝﾄﾞのコマンドがﾀｲﾑｱｳﾄ
        FrontendFifoBusy = -4,                          // FIFOがBusyになっている
        FrontendFifoEmpty = -5,                         // FIFOが空でありデータを取得できない
        FrontendInvalidBusWidth = -6,                   // BusWidth指定が不正
        FrontendInvalidPortNO = -7,                     // ポート番号指定が不正
        FrontendDeviceIOError = -8,                     // デバイスIOエラー
        /// <summary>
        /// The value -9 is skipped, so casting -9 to this enum gives a value that matches no named
        /// member.
        /// </summary>
        FrontendLockFailed = -10,                       // ロック失敗
        FrontendDeviceDisabled = -11,                   // 使用不可能なデバイス
        FrontendLinkNotEstablished = -12,               // リンク未確立



        /// <summary>
        /// Placed right after -12 so the post-reconnect failure sits next to the plain link failure
        /// it extends.
        /// </summary>
        FrontendLinkNotEstablishedAfter = -13,      // リンク再コネクト後にヘッダが赤

        FrontendBadPointer = -21,                       // データバッファポインタが不正

        //ファームウェアアップデート
        FirmwareUpdateTransferError = -31,              // ファームウェア転送エラー
        FirmwareUpdateFlashNotFound = -32,              // フラッシュメモリが見つからないエラー
        /// <summary>
        /// The value -33 is unused between these two codes, as is -36 below.
        /// </summary>
        FirmwareUpdateMemoryWriteError = -34,           // フラッシュ書き込みエラー
        FirmwareUpdateMemoryEraseError = -35,           // フラッシュ消去エラー
        FirmwareUpdateCollationError = -37,             // ファームウェア照合エラー

        /// <summary>
        /// Front-end codes resume here at -90, apart from the -1 to -21 band above.
        /// </summary>
        FrontendUnknownError = -90,                     // フロントエンド不明エラー
        FrontendSelfTestFailed1 = -91,                  // フロントエンド自己診断テスト失敗
        FrontendSelfTestFailed2 = -92,
        FrontendThroughputOverrun = -98,                // フロントエンドデータ転送量がしきい値オーバー
        FrontendUnknownCommand = -99,                   // フロントエンドアウトオブオーダによる不正コマンド
        DeviceNotFound = -100,                          // デバイスが見つからない
        NotActive = -101,                               // アクティブな状態でない
        InsufficientMemory = -102,                      // メモリ不足
        NullPointerReference = -103,                    // NULLポインタ参照
        InvalidPointerReference = -104,                 // 不正なポインタ参照
        TypeMismatch = -105,                            // 型不一致
        InvalidParameter = -106,                        // 不正な引数
        AlreadyExist = -107,                            // すでに存在している
        TimeOut = -108,                                 // タイムアウト
        CommandBusy = -109,                             // コマンドビジー
        InternalError = -110,                           // 一般内部エラー
        /// <summary>
        /// Last code of the general band; -111 to -118 have no members.
        /// </summary>
        NotImplementedYet = -119,                       // 仮実装状態

        // ファイル・パス関連
        FileAlreadyExist = -121,                        // ファイルが既に存在している
        FileNotFound = -122,                            // ファイルが見つからない
        FilePathNotFound = -123,                        // ファイル・パスが見つからない
        FilePathTooLong = -124,                         // 指定ファイル・パスが長すぎる
        FileAccessDenied = -125,                        // ファイルへのアクセスが拒否された
        FileReadOnly = -126,                            // 読み込み専用ファイルに書き込もうとした
        FileOpenFailed = -127,                          // ファイルオープン失敗
        FileReadingError = -128,                        // ファイル読み込みエラー
        FileWritingError = -129,                        // ファイル書き込みエラー
        FileInvalidFormat = -130,                       // ファイルフォーマットが不正
        FileNotSupported = -131,                        // サポートされていないファイルフォーマット
        InvalidFileName = -132,                         // 不正なファイル名
        EndOfFile = -133,                               // ファイルの終わり
        FileAppendFailed = -134,                        // ファイル追加失敗

        /// <summary>
        /// Begins the command and lookup band at -141, leaving -135 to -140 unused.
        /// </summary>
        UnknownCommand = -141,                          // 不明なコマンド
        SpecificManagerNotFound = -142,                 // 下位マネージャが見つからない
        SpecificObjectNotFound = -143,                  // 下位オブジェクトが見つからない

        OperatingSystemError = -198,                    // OSからのエラー
        /// <summary>
        /// Lowest value in the enum, kept as the catch-all for a failure that fits no narrower
        /// code.
        /// </summary>
        UnknownError = -199,                            // 一般不明エラー
    };
}
