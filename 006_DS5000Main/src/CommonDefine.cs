/*
 * Holds the fixed values the main application shares (unit and channel limits, drive letters, file
 * names, command IDs and enums), together with static helpers built on them. Storage helpers turn
 * a StorageType into a drive root and add the recording folder. They then list the recording files
 * there, merge chained files that share their first two underscore-separated name parts into one
 * entry, and read each file's length and comment from its block headers. Display helpers turn
 * decibel, frequency, time and gain values into UI strings. Other helpers start elevated child
 * processes and wait for them, move work onto the WPF UI thread and derive a wireless SSID and
 * password; the class has no mutable static fields.
 */
namespace DS5000Main
{
    using System;
    using System.Runtime.InteropServices;
    using System.Reflection;
    using System.Diagnostics;
    using System.IO;
    using DS50RecordCondition;
    using System.Net.Sockets;
    using System.Net.NetworkInformation;
    using System.Security.Cryptography;
    using System.Windows;
    using Zensatro.Shared.BelraLor;
    using System.Linq;
    using DS5000LibraryForRemoteApp.Data;
    using System.Collections.Generic;
    using RenveLin;

    /// <summary>
    /// Every member is a constant, a static read-only value, a nested type or a static method, so
    /// callers use it without an instance and reach nested types as CommonDefine.Name.
    /// </summary>
    public class CommonDefine
    {
        /// <summary>
        /// 接続可能ユニット数
        /// </summary>
        public const int MaxUnitCount = 10;

        /// <summary>
        /// 本機ユニット分
        /// </summary>
        public const int MainUnitCount = 2;

        /// <summary>
        /// 搭載可能な入力チャンネル数
        /// </summary>
        public const int MaxInputChCount = 48;

        /// <summary>
        /// 搭載可能な信号消費チャンネル数
        /// </summary>
        public const int MaxPulseChCount = 4;

        /// <summary>
        /// ユニット内温度センサ数
        /// </summary>
        public const int UnitTemperatureSensorCount = 2;

        /// <summary>
        /// ログ数
        /// </summary>
        public const int CommandLogCount = 5;

        /// <summary>
        /// TCPサーバスリープ時間
        /// </summary>
        public const int TCPServerSleepWait = 300;

        /// <summary>
        /// レジストリパス
        /// </summary>
        public const string RegistryKey = @"SOFTWARE\Zensatro\Zensatro DS5000";

        /// <summary>
        /// バージョン番号レジストリ値名
        /// </summary>
        public const string RegistryValue_Version = "Version";

        /// <summary>
        /// 開発ツール用起動時コマンドライン引数
        /// </summary>
        public const string DS5000BaseStartUpCommandlineArg = "Base";

        /// <summary>
        /// ファイル出力フォルダパス
        /// </summary>
        public const string OutputFilePath = @"D:\DS5000";

        /// <summary>
        /// 次回起動状態情報ファイル名
        /// </summary>
        public const string BootModeFileName = "BootMode.ini";

        /// <summary>
        /// 最終アップデート結果情報ファイル名
        /// </summary>
        public const string UpdateResultFileName = "UpdateResult.ini";

        /// <summary>
        /// アプリケーション終了種類記録ファイル名
        /// </summary>
        public const string ShutdownModeFileName = "ShutdownMode.ini";

        /// <summary>
        /// アプリケーション終了リクエスト記録ファイル名
        /// </summary>
        public const string EndRequest = "EndRequest.ds";

        /// <summary>
        /// SDカードドライブ上に置かれた本体インストーラのパス
        /// </summary>
        public const string MainInstallerPath_SD = @"Z:\DS5000MainInstall.msi";

        /// <summary>
        /// USBメモリ1ドライブ上に置かれた本体インストーラのパス
        /// </summary>
        public const string MainInstallerPath_USB1 = @"F:\DS5000MainInstall.msi";

        /// <summary>
        /// USBメモリ2ドライブ上に置かれた本体インストーラのパス
        /// </summary>
        public const string MainInstallerPath_USB2 = @"G:\DS5000MainInstall.msi";

        /// <summary>
        /// 本体アップデート実行時の生成先パス
        /// </summary>
        public const string MainInstallerPath = @"D:\DS5000Update\DS5000MainInstall.msi";

        /// <summary>
        /// McAfee Solidcoreインストールディレクトリ
        /// </summary>
        public const string SecurityDirectory = @"C:\Program Files\McAfee\";

        /// <summary>
        /// McAfee Solidcoreインストールパス
        /// </summary>
        public const string SecurityPath = @"C:\Program Files\McAfee\Solidcore\scsrvc.exe";

        /// <summary>
        /// DS5000Updaterプロセスパス
        /// </summary>
        public const string DS5000UpdaterPath = @"C:\Program Files\Zensatro DS-5000\DS5000Base\DS5000Updater.exe";

        /// <summary>
        /// 内蔵ドライブ名
        /// </summary>
        public const string InternalDrive = @"E:\";

        /// <summary>
        /// USBメモリドライブ1
        /// </summary>
        public const string Usb1Drive = @"F:\";

        /// <summary>
        /// USBメモリドライブ2
        /// </summary>
        public const string Usb2Drive = @"G:\";

        /// <summary>
        /// SDカードドライブ
        /// </summary>
        public const string SdCardDrive = @"Z:\";

        /// <summary>
        /// 開発キー名
        /// </summary>
        public const string DevelopmentKeyFileName = "FirmwareModeDevelopment.txt";

        /// <summary>
        /// ログ出力キー名
        /// </summary>
        public const string MainLogOutputKey = "MainLogOutput.txt";

        /// <summary>
        /// Windows機能の有効化・無効化完了通知用ファイル名
        /// </summary>
        public const string ChkUwfHormFileName = "ds50chkuwfhorm.txt";

        /// <summary>
        /// DS5000シリーズとして表示するタイトル
        /// </summary>
        public const string MessageDialogTitle = "DS5000 Series";


        /// <summary>
        /// Reduced DC Correction設定値
        /// </summary>
        public static readonly double CONST_SQRT2 = Math.Sqrt(2);

        /// <summary>
        /// Reduced DC Correction設定値
        /// </summary>
        public static readonly double CONST_SQRT05 = Math.Sqrt(0.5);

        /// <summary>
        /// レコーディング条件ファイルドライブ名
        /// </summary>
        public static readonly string RECORD_CONDITION_DRIVE = "D:";

        /// <summary>
        /// RemoteApp Site名
        /// </summary>
        public static readonly string RemoteAppSiteName = "RelayServerSignalR";

        /// <summary>
        /// レコーディングファイルフォルダ名
        /// </summary>
        public const string RecordingFolderName = "DS5000Recording";

        /// <summary>
        /// レコーディングファイルの拡張子
        /// </summary>
        public const string RecordingFileExtension = ".orf";

        /// <summary>
        /// オプション未インストール時の文字列
        /// </summary>
        public static readonly string ExistNoOption = "None";

        /// <summary>
        /// DS-0502オプションインストール時の文字列
        /// </summary>
        public static readonly string ExistOptionDS0502 = "DS-0502";

        /// <summary>
        /// DS5000Access.dll の関数名 (CommandProcessor のコマンド名)
        /// </summary>
        public const string DLL_FUNCTION_BRAROLIXSET = CommonDefine50.BraroLixSet;
        /// <summary>
        /// This literal and the float name below are written out here, while the Set and ReadInt32
        /// names come from CommonDefine50, so only those two follow a change made there.
        /// </summary>
        public const string DLL_FUNCTION_BRAROLIXREADSTRING = "BraroLixReadString";
        public const string DLL_FUNCTION_BRAROLIXREADINT32 = CommonDefine50.BraroLixReadInt32;
        public const string DLL_FUNCTION_BRAROLIXREADFLOAT = "BraroLixReadFloat";

        /// <summary>
        /// BraroLixSet のコマンドID
        /// </summary>
        public enum BraroLixSetID
        {
            /// <summary>
            /// Values come from the constants in CommonDefine50.BrarolixCommand, so this enum only
            /// gives typed names to those command numbers.
            /// </summary>
            MeasuringStop = CommonDefine50.BrarolixCommand.BRAROLIX_StopMonitorOrRecording,     // 計測停止
        }

        /// <summary>
        /// BraroLixReadString のコマンドID
        /// </summary>
        public enum BraroLixReadStringID
        {
            DSPVersion = CommonDefine50.BrarolixCommand.BRAROLIX_GetDspVersion,
            FPGARomVersion = CommonDefine50.BrarolixCommand.BRAROLIX_GetFpgaVersion,
            TotalSystemId = CommonDefine50.BrarolixCommand.BRAROLIX_GetUnitModelName,          // ユニット名 (引数：ユニット番号)
        }

        /// <summary>
        /// BraroLixReadInt32 / BraroLixReadFloat のコマンドID
        /// </summary>
        public enum BraroLixReadInt32ID
        {
            UnitCount = CommonDefine50.BrarolixCommand.BRAROLIX_GetUnitCount,
            ExternalChannelCountTotalSystem = CommonDefine50.BrarolixCommand.BRAROLIX_GetMountedInputChannelCount,   // 入力チャネル数
            ExternalChannelCount = CommonDefine50.BrarolixCommand.BRAROLIX_GetMountedExternalChannelCount,
            WorkBufSize = CommonDefine50.BrarolixCommand.BRAROLIX_GetMaxFrequencyRange,       // 搭載最大レンジ (float)
            BatteryCount = CommonDefine50.BrarolixCommand.BRAROLIX_GetBatteryUnitStatus,
        }

        /// <summary>
        /// SSID・パスワード生成の値
        /// </summary>
        public static class ValuesConstants
        {
            /// <summary>
            /// Indices into the six MAC address bytes; the bytes at these two positions are added
            /// together and subtracted from the seed in CreateUniqueSsidAndPassFromMacAddress.
            /// </summary>
            public const int ADJUST_MAC_TO_UNIQUE_NUMBER_4 = 4;
            public const int ADJUST_MAC_TO_UNIQUE_NUMBER_5 = 5;
            /// <summary>
            /// Both lengths count decimal digits, one digit per loop pass.
            /// </summary>
            public const int SSID_LENGTH = 8;
            public const int PASSWORD_LENGTH = 8;
            /// <summary>
            /// Returned as the SSID when parsing or converting the MAC address throws.
            /// </summary>
            public const string DEFAULT_SSID = "DS5000";
        }

        /// <summary>
        /// 周波数レンジ判定 (AW Analyzer) の結果
        /// </summary>
        public enum AnalyzeResult
        {
        }

        /// <summary>
        /// 要素の書き込みをスレッドセーフに行う文字列配列
        /// </summary>
        public class StringArray
        {
            /// <summary>
            /// The length is fixed at construction and never resized; an index outside 0..count-1
            /// throws IndexOutOfRangeException on both read and write.
            /// </summary>
            private string[] _array;

            public StringArray(int count)
            {
                _array = new string[count];
            }

            public string this[int i]
            {
                get
                {
                    // Reads are plain array loads; only the write goes through Interlocked.
                    return _array[i];
                }
                set
                {
                    // Interlocked.Exchange stores the new reference with a full memory fence, so
                    // other threads reading afterwards see it; the previous string it returns is
                    // discarded.
                    System.Threading.Interlocked.Exchange(ref _array[i], value);
                }
            }
        }

        /// <summary>
        /// 接続中のアプリケーションの種類
        /// </summary>
        public enum ConnectAppType
        {
            /// <summary>
            /// Set to -1 so that Application starts at 0 and the others follow as 1 and 2.
            /// </summary>
            None = -1,
            Application,            // アプリケーション
            Update,                 // アップデート
            DevelopmentTool,        // 開発ツール
        }

        /// <summary>
        /// UIスレッドからの呼び出しを保証するメソッド
        /// </summary>
        /// <param name="action"></param>
        public static void InvokeOnUiThread(Action action)
        {
            // Application.Current must exist here, and CheckAccess is true only on the thread that
            // owns the dispatcher. In both branches the call returns only after the action has
            // run, because Dispatcher.Invoke blocks the caller until the UI thread finishes it, so
            // the UI thread must not be waiting on the calling thread at that time.
            if (Application.Current.Dispatcher.CheckAccess())
            {
                // 呼び出し元のスレッドがUIスレッドならそのままActionを実行
                action();
            }
            else
            {
                // UIスレッドでなければUIスレッドで処理を実行
                Application.Current.Dispatcher.Invoke(action);
            }
        }

        /// １ベースで値が渡されてくる仕様にする
        public static ushort CreateVolumeArgument(int volume)
        {
            // 0 maps to the fixed value 192, and any other input is shifted down by one to
            // zero-based: 1 gives 0, 5 gives 4. Negative inputs or inputs above 65536 wrap when
            // cast to ushort in the default unchecked context.
            return volume == 0 ? (ushort)192 : (ushort)(volume - 1);
        }

        /// <summary>
        /// 温度情報の下位4ビットを切り捨て、12ビットの温度情報を摂氏に変換します
        /// </summary>
        /// <param name="value">DS5000Libraryが返してくる温度情報</param>
        /// <returns></returns>
        public static float ConvertByteToTemperature(short value)
        {
            // Round-trips through bytes to read the same 16 bits as unsigned, so the shift below
            // is logical and never copies the sign bit in.
            ushort temp = (ushort)BitConverter.ToUInt16(BitConverter.GetBytes(value));

            // Bit 15 is the sign of the 12-bit two's-complement reading held in the upper 12 bits.
            bool isPositive = (temp & 0x8000) == 0;

            // Drops the four low bits, leaving a 0..4095 count in steps of 1/16 degree.
            temp >>= 4;

            // Negative readings subtract 0x1000 to undo two's complement. Example: 0x1900 shifts
            // to 400 and gives 25.0; 0xFF00 shifts to 4080, minus 4096 is -16, which gives -1.0.
            return isPositive ? temp / 16f : (temp - 0x1000) / 16f;
        }

        /// <summary>
        /// ユーザーが選択した電源を取得します
        /// </summary>
        /// <param name="isAC"></param>
        /// <param name="isDC"></param>
        /// <param name="isBattery"></param>
        /// <returns></returns>
        public static PowerSupply GetPowerSupply(bool isAC, bool isDC, bool isBattery)
        {
            // AC is both the first choice and the result when no flag is set.
            var source = PowerSupply.AC;

            // Checked in fixed priority, AC over DC over Battery, so when several flags are true
            // only the first one counts.
            if (isAC)
            {
                source = PowerSupply.AC;
            }
            else if (isDC)
            {
                source = PowerSupply.DC;
            }
            else if (isBattery)
            {
                source = PowerSupply.Battery;
            }

            return source;
        }

        /// <summary>
        /// byte値をGB表記に変換します
        /// </summary>
        /// <param name="byteValue"></param>
        /// <returns></returns>
        public static double ByteToGigaByte(double byteValue)
        {
            // Divides by 1024 three times, so 1073741824 bytes gives 1.0.
            return byteValue / 1024 / 1024 / 1024;
        }

        /// <summary>
        /// 対象のEnumを辞書データに変換します
        /// </summary>
        /// <typeparam name="TEnumType"></typeparam>
        /// <returns></returns>
        public static Dictionary<int, string> CreateEnumDictionary<TEnumType>()
        {
            Dictionary<int, string> result = new Dictionary<int, string>();

            // Enum.GetValues lists every member, aliases included, so an enum whose names share a
            // value makes Add throw on the duplicate key; the (int) unboxing also needs the enum's
            // underlying type to be int.
            foreach (var data in Enum.GetValues(typeof(TEnumType)))
            {
                // Keys are the numeric values and values the member names; for example,
                // SupplySource gives -1 None, 0 AC, 1 DC, 2 Battery.
                result.Add((int)data, data.ToString());
            }

            return result;
        }

        /// <summary>
        /// 管理者権限付与が必要な処理を実行するプロセスを実行します
        /// </summary>
        /// <param name="arg">DS5000ProcessExecutor用起動時引数</param>
        /// <returns></returns>
        public static int ExecuteAdministratorProcess(string arg)
        {
            // Looks for ProcessExecutor next to the running assembly, passes arg through unchanged
            // and uses the shell RunAs verb so Windows starts it elevated.
            var process = new Process
            {
                StartInfo =
                {
                    FileName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "ProcessExecutor"),
                    CreateNoWindow = true,
                    Arguments = arg,
                    Verb = @"RunAs",
                    UseShellExecute = true
                }
            };

            process.Start();
            // Blocks the calling thread until the child ends; when called from the UI thread, the
            // window stops responding for that time.
            process.WaitForExit();

            // The exit code is the only result passed back, so success or failure is whatever
            // ProcessExecutor reports for arg.
            return process.ExitCode;
        }

        /// <summary>
        /// ストレージ種類からドライブ名を取得します
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentException"></exception>
        public static string GetDriveName(StorageType type)
        {
            string drivePath;

            // Only the three removable stores are mapped, and each returned root ends in a
            // backslash so callers can append a folder name directly.
            switch(type)
            {
                case StorageType.SD:
                    drivePath = SdCardDrive;
                    break;
                case StorageType.USB1:
                    drivePath = Usb1Drive;
                    break;
                case StorageType.USB2:
                    drivePath = Usb2Drive;
                    break;
                default:
                    // Any value other than the three StorageType members lands here.
                    throw new ArgumentException();
            }

            return drivePath;
        }

        /// <summary>
        /// 記録ファイル数を取得します<br />
        /// 同一ファイルチェイン記録の場合は1としてカウント
        /// </summary>
        /// <param name="type"></param>
        public static int GetRecordingFileCount(StorageType type)
        {
            // 配下のディレクトリを探索しない
            var directoryPath = GetDriveName(type) + RecordingFolderName;
            // A missing recording folder counts as zero files rather than an error; for SD the
            // path is Z:\DS5000Recording.
            if (!Directory.Exists(directoryPath))
            {
                return 0;
            }

            // Only .orf files directly in the folder are counted; subfolders are not searched.
            var files = Directory.GetFiles(directoryPath, $"*{RecordingFileExtension}", SearchOption.TopDirectoryOnly);
            var fileNameList = new List<string>();

            // 同一ファイルチェイン記録の場合は1としてカウント
            foreach (var file in files)
            {
                // A file whose name has no underscore is skipped and not counted at all.
                if (GetFilenameConsideringContinuousRecording(file, out var fileName))
                {
                    // Parts of a chain share their first two name segments, so AB_1_1.orf and
                    // AB_1_2.orf merge into the single entry AB_1.
                    if (!fileNameList.Contains(fileName))
                    {
                        fileNameList.Add(fileName);
                    }
                }
            }

            // Count of distinct chain names; for example, three parts of one chain plus one single
            // file give 2.
            return fileNameList.Count;
        }

        /// <summary>
        /// 記録ファイル情報リストを取得します
        /// </summary>
        /// <param name="type"></param>
        public static List<RecordingData> GetRecordingDataInformationList(StorageType type)
        {
            // The list returned is empty, never null, when the folder is missing or holds no
            // matching files.
            var dataList = new List<RecordingData>();
            // 配下のディレクトリを探索しない
            var directory = GetDriveName(type) + RecordingFolderName;
            if (!Directory.Exists(directory))
            {
                return dataList;
            }

            var files = Directory.GetFiles(directory, $"*{RecordingFileExtension}", SearchOption.TopDirectoryOnly);

            foreach (var file in files)
            {
                if (GetFilenameConsideringContinuousRecording(file, out var fileName))
                {
                    // The headers are parsed for each part; the length is used even when parsing
                    // failed, while a failed comment is shown as a dash.
                    var isSucceeded = GetOrfLengthAndComment(file, out var fileLength, out var fileComment);

                    var fileInfo = new FileInfo(file);
                    // Linear lookup by chain name. When the chain already has an entry, this part
                    // only adds its bytes and seconds to it, and the entry keeps the first part's
                    // date and comment.
                    var targetList = dataList.Where(x => x.Name == fileName);
                    if (targetList.Count() > 0)
                    {
                        targetList.First().FileSizeByte += fileInfo.Length;
                        targetList.First().RecordingSecond += fileLength;
                        continue;
                    }

                    // The first part of a chain met in the directory listing supplies the date,
                    // taken from its creation time, and the comment.
                    var record = new RecordingData
                    {
                        Name = fileName,
                        FileSizeByte = fileInfo.Length,
                        Date = fileInfo.CreationTime.ToString(DS50RecordCondition.RecordConditionConstants.DATETIME_DISP_FORMAT),
                        RecordingSecond = fileLength, 
                        Comment = isSucceeded ? fileComment : "-",
                    };

                    dataList.Add(record);
                }
            }

            // 記録時刻が新しい順にソート
            dataList.Sort((a,b) => b.Date.CompareTo(a.Date));
            // These updates run after all parts are summed, so they see the chain totals. The sort
            // above compares the formatted Date strings, not DateTime values.
            dataList.ForEach(x => x.UpdateFileSize());
            dataList.ForEach(x => x.UpdateLength());

            return dataList;
        }

        /// <summary>
        /// 同一ファイルチェイン記録を意識したファイル名を取得します
        /// </summary>
        /// <param name="sourceFilePath">探索先ファイル名</param>
        /// <param name="processedFileName">出力結果2区間分のファイル名</param>
        public static bool GetFilenameConsideringContinuousRecording(string sourceFilePath, out string processedFileName)
        {
            var isSucceeded = false;
            // Splits the file name without extension at every underscore; only the first two
            // pieces are kept.
            var splittedList = Path.GetFileNameWithoutExtension(sourceFilePath).Split("_");
            // Example: C:\x\AB_12_3.orf splits into AB, 12 and 3 and yields AB_12; AB.orf has one
            // piece, so it yields false and an empty name.
            if (splittedList.Length >= 2)
            {
                processedFileName = splittedList[0] + "_" + splittedList[1];
                isSucceeded = true;
            }
            else
            {
                processedFileName = string.Empty;
            }

            return isSucceeded;
        }

        /// <summary>
        /// Orfファイルの長さとコメントを取得します
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="lengthSecond"></param>
        /// <param name="fileComment"></param>
        /// <returns></returns>
        public static bool GetOrfLengthAndComment(string filePath, out int lengthSecond, out string fileComment)
        {
            // Both outputs start at defaults so every return path leaves them set, even when the
            // file cannot be opened.
            var result = false;
            lengthSecond = 0;
            fileComment = string.Empty;
            try
            {
                // Shift_JIS is not among the built-in encodings of .NET Core, and registering the
                // code-page provider makes GetEncoding below work.
                System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);

                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    var commentHeaderRead = false;
                    var lengthHeaderRead = false;
                    // The first 32 bytes are a file header that this parser skips; block records
                    // start right after it.
                    fs.Seek(0, SeekOrigin.Begin);
                    fs.Seek(32, SeekOrigin.Current);
                    do
                    {
                        // Each block starts with an 8-byte text label, then an 8-byte field whose
                        // first four bytes, read with BitConverter, give the size of the body that
                        // follows.
                        byte[] label = new byte[8];
                        fs.Read(label, 0, 8);
                        string tag = System.Text.Encoding.GetEncoding("Shift_JIS").GetString(label);

                        byte[] block = new byte[8];
                        fs.Read(block, 0, 8);
                        // Position is now at the start of the block body; the seek at the end of
                        // the loop adds size to this to reach the next label.
                        long current_position = fs.Position;
                        uint size = BitConverter.ToUInt32(block, 0);

                        if (tag.StartsWith("HDR"))
                        {
                            // Trim removes only white space, so the label matches when HDR is
                            // padded with spaces; numbered labels such as HDR1 take the other
                            // branch.
                            if (tag.Trim() == "HDR")
                            {
                                // メインCHのコメント取得
                                fs.Seek(8 + 1024 + 16, SeekOrigin.Current);
                                // The seek above is relative to the body start and skips 8 + 1024
                                // + 16 = 1048 bytes; the next 1024 bytes hold the main channel
                                // comment.
                                byte[] blockHDR = new byte[1024];
                                fs.Read(blockHDR, 0, blockHDR.Length);
                                fileComment = System.Text.Encoding.GetEncoding("Shift_JIS").GetString(blockHDR);
                                // Trailing NUL padding of the fixed 1024-byte field is cut, so the
                                // comment holds only its text.
                                fileComment = fileComment.TrimEnd('\0');
                                commentHeaderRead = true;
                            }
                            else
                            {
                                // What is left after removing HDR must parse as an integer; HDR1
                                // gives 1, and the test below accepts only that header.
                                tag = tag.Replace("HDR", String.Empty);
                                var headerID = -1;
                                if (int.TryParse(tag, out headerID))
                                {
                                    if (headerID - 1 == 0)
                                    {
                                        // 記録長取得
                                        fs.Seek(36, SeekOrigin.Current);
                                        // After 36 body bytes are skipped, three 4-byte fields
                                        // follow in order: start tick, end tick (both unsigned)
                                        // and sampling rate as a float.
                                        byte[] block_ACHDR = new byte[4];
                                        fs.Read(block_ACHDR, 0, block_ACHDR.Length);
                                        var startTick = BitConverter.ToUInt32(block_ACHDR);

                                        block_ACHDR = new byte[4];
                                        fs.Read(block_ACHDR, 0, block_ACHDR.Length);
                                        var endTick = BitConverter.ToUInt32(block_ACHDR);

                                        block_ACHDR = new byte[4];
                                        fs.Read(block_ACHDR, 0, block_ACHDR.Length);
                                        var sampling = BitConverter.ToSingle(block_ACHDR);

                                        // Seconds are ticks elapsed divided by sampling rate,
                                        // truncated toward zero; start 0, end 480000 and rate
                                        // 48000 give 10. The ticks are subtracted as unsigned
                                        // values.
                                        lengthSecond = (int)((endTick - startTick) / sampling);
                                        lengthHeaderRead = true;
                                    }
                                }
                            }
                        }

                        // Stops as soon as both headers have been found, in whichever order they
                        // appear in the file.
                        if ((commentHeaderRead & lengthHeaderRead))
                        {
                            result = true;
                            break;
                        }

                        // 次ブロックにシーク
                        fs.Seek(current_position + size, SeekOrigin.Begin);
                    } while (fs.Position < fs.Length);
                }
            }
            catch (Exception)
            {
            }

            // True only when both the comment and the length header were read. A read or I/O
            // exception is swallowed and gives false, but outputs already set stay set; the same
            // holds when only one of the two headers was present.
            return result;
        }

        /// <summary>
        /// リムーバルディスク判定を行います
        /// </summary>
        /// <param name="deviceName"></param>
        /// <returns></returns>
        public static bool IsRemovableDevice(string deviceName)
        {
            var result = false;

            // A drive other than C:, D: and the internal E: matches when it is removable or fixed
            // and its Name equals deviceName exactly. DriveInfo names carry a trailing backslash,
            // so F:\ matches while F: does not.
            DriveInfo[] di = DriveInfo.GetDrives();
            foreach (DriveInfo d in di)
            {
                if (d.Name == @"C:\")
                {
                    continue;
                }

                if (d.Name == @"D:\")
                {
                    continue;
                }

                if (d.Name == InternalDrive)
                {
                    continue;
                }

                // Fixed is accepted too, so an external drive that reports itself as a fixed disk
                // still qualifies.
                if (d.DriveType == DriveType.Removable || d.DriveType == DriveType.Fixed)
                {
                    if (d.Name == deviceName)
                    {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Calc dB to VOLTS.
        /// </summary>
        public static double ConvertDecibelVrmsToVolts(int decibelVrms)
        {
            // Peak volts are the square root of 2 times 10^(dB/20): 0 gives 1.414 and 20 gives
            // 14.14.
            return CONST_SQRT2 * Math.Pow(10, decibelVrms * 0.05);
        }

        /// <summary>
        /// Calc dB to V(rms).
        /// </summary>
        public static double ConvertDecibelVrmsToVrms(int decibelVrms)
        {
            // RMS volts are 10^(dB/20): 0 gives exactly 1, -20 gives 0.1 and 20 gives 10.
            return Math.Pow(10, decibelVrms * 0.05);
        }

        /// <summary>
        /// 表示用のフォーマットされた文字列に変換します<br />
        /// 例）電圧レンジ<br />
        /// ① 2^-2 ～1[V]  <br />
        /// ② 1 ～ 10[V] (rms)  <br />
        /// ③ 40 [dB]
        /// </summary>
        /// <param name="decibelVrms">dBV範囲を表す値、40dB=40dBV実行電圧１mV以下</param>
        /// <param name="unit">表示単位</param>
        /// <returns></returns>
        /// <exception cref="ArgumentException"></exception>
        public static string GetDisplayVoltageRange(int decibelVrms, VoltageRangeUnit unit)
        {
            string formattedString = null;
            double decValue;

            switch (unit)
            {
                // ①
                case VoltageRangeUnit.Volt:
                    // The format is picked by size: -20 dB is 0.1414 V, shown as 141.4 mV; 0 dB is
                    // 1.414 V, shown as 1.41 V; 20 dB is 14.14 V, shown as 14.1 V.
                    decValue = ConvertDecibelVrmsToVolts(decibelVrms);

                    if (decValue < 1)
                    {
                        formattedString = (decValue * 1000).ToString("F1") + " mV";
                    }
                    else if (decValue >= 10)
                    {
                        formattedString = decValue.ToString("F1") + " V";
                    }
                    else
                    {
                        formattedString = decValue.ToString("F2") + " V";
                    }

                    break;

                // ②
                case VoltageRangeUnit.Vrms:
                    decValue = ConvertDecibelVrmsToVrms(decibelVrms);

                    // Math.Pow(10, 0) is exactly 1, so 0 dB lands here and shows 1 V (rms) with no
                    // decimals.
                    if (decValue == 1)
                    {
                        formattedString = decValue.ToString("F0") + " V (rms)";
                    }
                    else if (decValue < 1)
                    {
                        // -20 dB gives 0.1 and shows 100.0 mV (rms); 20 dB falls through to the
                        // else branch as 10.0 V (rms).
                        formattedString = (decValue * 1000).ToString("F1") + " mV (rms)";
                    }
                    else
                    {
                        formattedString = decValue.ToString("F1") + " V (rms)";
                    }

                    break;

                // ③
                case VoltageRangeUnit.Db:
                    // The raw number is shown with no conversion, for example 40 dB.
                    formattedString = decibelVrms.ToString() + " dB";
                    break;

                // 万が一の例外
                default:
                    // Any other unit value throws instead of returning null.
                    throw new ArgumentException();
            }

            return formattedString;
        }

        /// <summary>
        /// 表示用のフォーマットされた文字列に変換します<br />
        /// 例）周波数レンジ<br />
        /// ① 2 Hz  <br />
        /// ② 2.56 kHz
        /// </summary>
        /// <param name="frequencyRange">周波数範囲を表す値 2(Hz), 2,560(Hz)</param>
        /// <returns></returns>
        public static string GetDisplayFrequencyRange(double frequencyRange)
        {
            string formattedString = null;

            // 1000 and above switch to kHz with two decimals, so 2560 gives 2.56 kHz and 1000
            // gives 1.00 kHz; below that one decimal is shown, so 2 gives 2.0 Hz.
            if (frequencyRange >= 1000)
            {
                formattedString = (frequencyRange / 1000).ToString("F2") + " kHz";
            }
            else
            {
                formattedString = frequencyRange.ToString("F1") + " Hz";
            }


            return formattedString;
        }

        /// <summary>
        /// 時間表示フォーマットに変換します
        /// </summary>
        /// <param name="timeSpan"></param>
        /// <returns></returns>
        public static string GetDisplayTime(TimeSpan timeSpan)
        {
            // Days are folded into the hours so the clock does not wrap after 24 hours: 1 day
            // 2:03:04 prints as 26:03:04, and hours above 99 simply print with more digits.
            return string.Format("{0:00}:{1:00}:{2:00}", (timeSpan.Days * 24) + timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
        }

        /// <summary>
        /// RemoteApp Siteの起動をリクエストします
        /// </summary>
        public static void RequestStartRemoteAppSite()
        {
            // Runs elevated through cmd: it changes to the IIS inetsrv folder, then runs appcmd to
            // start the site named by RemoteAppSiteName, and waits for the command to finish.
            ExecuteCommandPrompt(@"/c cd C:\Windows\system32\inetsrv & appcmd start site " + RemoteAppSiteName);
        }

        /// <summary>
        /// RemoteApp Siteの停止をリクエストします
        /// </summary>
        public static void RequestStopRemoteAppSite()
        {
            // Same command path with stop instead of start; the result of appcmd is not checked.
            ExecuteCommandPrompt(@"/c cd C:\Windows\system32\inetsrv & appcmd stop site " + RemoteAppSiteName);
        }

        /// <summary>
        /// コマンドプロンプトを実行します
        /// </summary>
        /// <param name="command"></param>
        public static void ExecuteCommandPrompt(string command)
        {
            // command is the argument string for cmd.exe, so it must begin with /c for cmd to exit
            // and let WaitForExit return; its text is read by the shell, so an & chains a second
            // command.
            var process = Process.Start(new ProcessStartInfo("cmd.exe", command)
            {
                Verb = "RunAs",
                UseShellExecute = true,
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden,
            });

            // Blocks until cmd.exe exits, then Close releases the process handle; the exit code is
            // not read.
            process.WaitForExit();
            process.Close();
        }

        /// <summary>
        /// MACアドレスからユニークなSSIDを、暗号論的乱数からパスワードを作成します
        /// (パスワードは公開されるMACアドレスから導けないこと。呼出側が設定ファイルに保存して使い続けます)
        /// </summary>
        /// <param name="macAddress"></param>
        /// <param name="ssid"></param>
        /// <param name="pass"></param>
        public static void CreateUniqueSsidAndPassFromMacAddress(string macAddress, out string ssid, out string pass)
        {
            try
            {
                ssid = string.Empty;
                pass = string.Empty;
                // PhysicalAddress.Parse accepts forms such as hyphen-separated hex byte pairs; a
                // malformed string throws, and the catch then sets the defaults.
                var address = PhysicalAddress.Parse(macAddress);
                var macBytes = address.GetAddressBytes();
                // The seed is the first four bytes read as an Int32 minus the sum of bytes 4 and
                // 5, so the same MAC always gives the same seed and the same SSID. On a
                // little-endian machine, bytes 00 11 22 33 44 55 give 0x33221100 = 857870592,
                // minus 0x44 + 0x55 = 153, which is 857870439.
                var seed = new Random(BitConverter.ToInt32(macBytes) - (macBytes[ValuesConstants.ADJUST_MAC_TO_UNIQUE_NUMBER_4] + macBytes[ValuesConstants.ADJUST_MAC_TO_UNIQUE_NUMBER_5]));

                for (var i = 0; i < ValuesConstants.SSID_LENGTH; i++)
                {
                    // Next(0, 9) excludes its upper bound, so each SSID character is a digit from
                    // 0 to 8.
                    ssid = $"{ssid}{seed.Next(0, 9)}";
                }

                for (var i = 0; i < ValuesConstants.PASSWORD_LENGTH; i++)
                {
                    // GetInt32(0, 9) also excludes 9, giving digits from 0 to 8; unlike the SSID,
                    // these come from the system cryptographic generator, so each call yields a
                    // different password.
                    pass = $"{pass}{RandomNumberGenerator.GetInt32(0, 9)}";
                }
            }
            catch
            {
                // Any exception from parsing, from a MAC with fewer than six bytes or from the
                // generators lands here, and the method returns fixed defaults instead of
                // throwing.
                ssid = ValuesConstants.DEFAULT_SSID;
                pass = "12345678";
            }
        }

        /// <summary>
        /// 無線LANインターフェース情報を取得します
        /// </summary>
        /// <param name="networkInterfaces"></param>
        /// <returns></returns>
        public static IEnumerable<NetworkInterface> GetWirelessInterfaces(NetworkInterface[] networkInterfaces)
        {
            // The filter is deferred: the array is scanned each time the result is enumerated, and
            // only 802.11 interfaces pass.
            return networkInterfaces.Where(network => network.NetworkInterfaceType == NetworkInterfaceType.Wireless80211);
        }

        /// <summary>
        /// 接続ステータスを表すEnum
        /// </summary>
        public enum ConnectStatus
        {
            /// <summary>
            /// Starts at 0 with None, unlike ConnectAppType where None is -1, so the same names
            /// carry numbers one higher here than there.
            /// </summary>
            None,
            Application,                           // アプリケーション
            Update,                                // アップデート
            DevelopmentTool,                       // 開発ツール
            Application_DevelopmentTool,           // アプリケーション・開発ツール
        }

        /// <summary>
        /// 起動状態の種類
        /// </summary>
        public enum BootmodeType
        {
            Application = 0,
            Configuration,
            Update,
            UpdateMainFromConfig,  
        }

        /// <summary>
        /// 動作状態の種類
        /// </summary>
        public enum OperationStatus
        {
            BootProcess = 0,
            Boot,
            EndProcess,
            Lock,
            /// <summary>
            /// Running and Closing are aliases equal to Lock and EndProcess, so they compare equal
            /// to them, and CreateEnumDictionary throws for this enum.
            /// </summary>
            Running = Lock,         // PCアプリが操作中
            Closing = EndProcess,   // 終了処理中
        }

        /// <summary>
        /// シャットダウンモードの種類
        /// </summary>
        public enum ShutdownMode
        {
            Shutdown = 0,
            Restart,
        }

        /// <summary>
        /// メッセージダイアログの種類
        /// </summary>
        public enum MessageDialogType
        {
            YesNo = 0,
            OK,
            /// <summary>
            /// Error has the same value as OK, so the two cannot be told apart by value.
            /// </summary>
            Error = OK,
        }

        /// <summary>
        /// バッテリ添付情報
        /// </summary>
        public enum BatteryStatus
        {
            Charged = 0,                        // HWからBatteryChargeStatus.High / Chargingを取得
            Charging = 1,                       // HWからBatteryChargeStatus.Charging / Chargingを取得
            ChargeStop_CurrentShortage = 2,     // HWからBatteryChargeStatus.High / BatteryChargeStatus.PowerSupplyCurrentInsufficientを取得
            ChargeStop_AbnormalTemperature = 3, // HWからSystemInformation.PowerStatus.BatteryChargeStatus.BatteryHigh || BatteryChargeStatus.BatteryLowを取得
        }

        /// <summary>
        /// 電源情報
        /// </summary>
        public enum SupplySource
        {
            /// <summary>
            /// -1 marks no source; AC, DC and Battery follow as 0, 1 and 2.
            /// </summary>
            None = -1,
            AC,
            DC,
            Battery,
        }

        /// <summary>
        /// ストレージの種類
        /// </summary>
        public enum StorageType
        {
            /// <summary>
            /// SD, USB1 and USB2 are 0, 1 and 2; GetDriveName maps them to Z:\, F:\ and G:\.
            /// </summary>
            SD,
            USB1,
            USB2
        }

        /// <summary>
        /// レベルモニタの表示方法
        /// </summary>
        public enum LevelMonitorDisplayType
        {
            Lin,
            Log,
        }

        public static int GetRecordingFileCountInTargetStorage(MainModel model)
        {
            // Reads the counts already held by the model instead of scanning the drive; a storage
            // value other than the three members throws InvalidOperationException.
            switch (model.RecordingTargetStorage)
            {
                case StorageType.SD:
                    return model.SDRecFileCount;
                case StorageType.USB1:
                    return model.USB1RecFileCount;
                case StorageType.USB2:
                    return model.USB2RecFileCount;
                default:
                    throw new InvalidOperationException();
            }
        }

        public static string GetDisplayRecordableTime(CommonDefine50.RecordingState state, int recordableTime)
        {
            var result = "--:--:--";
            // The remaining time is shown only while recording; any other state gives the
            // placeholder.
            if (state == CommonDefine50.RecordingState.Recording)
            {
                // recordableTime is in seconds, so 3725 gives 01:02:05.
                result = CommonDefine.GetDisplayTime(new TimeSpan(0, 0, recordableTime));
            }

            return result;
        }

        /// <summary>
        /// db値に換算します
        /// </summary>
        /// <param name="gain"></param>
        /// <returns></returns>
        public static string GetDisplayDbOffset(double gain)
        {
            // Converts an amplitude ratio to decibels: gain 10 gives 20 and gain 0.5 gives -6.02.
            var value = 20 * Math.Log10(gain);

            // The doubled braces leave {0:F0} as a literal format item for string.Format, which
            // rounds to a whole number, so -6.02 becomes -6 dB.
            return string.Format($@"{{0:F0}} dB", value);
        }

        /// <summary>
        /// 対数変換後に所定値の範囲に収める
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static float GetLogLevelValue(float source)
        {
            // Inputs at or below 0.001 give 0. Above that, 10 times log10 plus 30, divided by 30,
            // maps 0.1 to 0.667 and 1 to 1.0. Only the lower end is cut, so inputs above 1 give
            // results above 1.
            var result = source <= 0.001f ? 0 : ((10 * Math.Log10(source) + 30) / 30);
            return (float)result;
        }
    }

    /// <summary>
    /// 記録先パスの設定 (BraroLixSetString のコマンドID)
    /// </summary>
    public enum PlayPathName
    {
        /// <summary>
        /// Members take their numbers from CommonDefine50.BrarolixCommand, so this enum only names
        /// the two commands that set the save drive and the record condition file.
        /// </summary>
        SetRecordingFolder = CommonDefine50.BrarolixCommand.BRAROLIX_SetSaveDriveName,
        SetRecordConditionFileName = CommonDefine50.BrarolixCommand.SetRecordConditionFileName,
    }

    /// <summary>
    /// 無線LANアクセスポイントの開始・停止 (BraroLixSet のコマンドID)
    /// </summary>
    public enum SoltatoSetFunction
    {
        /// <summary>
        /// Switching the access point on and off uses two separate command numbers, not one command
        /// with a flag.
        /// </summary>
        SetWirelessLanAccessPoint_ON = CommonDefine50.BrarolixCommand.TurnOnWirelessLanAP,
        SetWirelessLanAccessPoint_OFF = CommonDefine50.BrarolixCommand.TurnOffWirelessLanAP,
    }
}
