/*
 * Holds shared constants, two static conversion helpers, two complex-number value types,
 * sequential-layout status structs and the enums for result codes, models and modes.
 * GetDividedWord and ToFrequencyRangeNumberDS keep no state between calls. Complex and Complex32
 * are mutable value types whose operators return a new result each time; they convert into each
 * other, widening implicitly and narrowing only through an explicit cast. The Pack = 8 structs
 * keep their fields in declaration order for marshalling. Auxiliary1Struct and Auxiliary2Struct
 * are filled by copying fields out of an OverallAndAuxiliaryStruct through their Set methods.
 */
using System;
using System.Runtime.InteropServices;

namespace RenveLin
{
    public class CommonDefine30
    {
        /// <summary>
        /// Plain int counts. The BRAROLIX model-name, manufacturer-name and version-string lengths
        /// below repeat the same 12, 64 and 16 as their LANVAREN counterparts, so changing one set
        /// without the other makes them differ.
        /// </summary>
        public const int LANVAREN_DEVICENAME_LENGTH                 = 264;
        public const int LANVAREN_MANUFACTURERNAME_LENGTH           = 64;
        public const int LANVAREN_MODELNAME_LENGTH                  = 12;
        public const int LANVAREN_SERIALNUMBER_LENGTH               = 16;
        public const int LANVAREN_VERSIONSTRING_LENGTH              = 16;

        public const int LANVAREN_DEVICELIST_SIZE                   = 16;
        public const int BRAROLIX_MODELNAME_LENGTH = 12;
        public const int BRAROLIX_MANUFACTURERNAME_LENGTH = 64;
        public const int BRAROLIX_VERSIONSTRING_LENGTH = 16;

        #region 浮動小数値を指定した上位、下位の16ビット符号無し整数値に分割する
        /// <summary>
        /// Splits the raw 32-bit IEEE 754 pattern of source, not its numeric value. BitConverter
        /// follows the machine's byte order, so on a little-endian host bytes 0–1 form the low half
        /// and bytes 2–3 the high half: 1.0f (bits 0x3F800000) gives highWord 0x3F80 and lowWord
        /// 0x0000. On a big-endian host the two words swap meaning.
        /// </summary>
        public static void GetDividedWord(float source, out UInt16 highWord, out UInt16 lowWord)
        {
            byte[] srcByte = BitConverter.GetBytes(source);
            lowWord = BitConverter.ToUInt16(srcByte, 0);
            highWord = BitConverter.ToUInt16(srcByte, 2);
        }
        #endregion

        #region 周波数レンジに対するDs2の周波数レンジ番号を返す
        /// <summary>
        /// Maps a frequency range to a table index with nine steps per decade. MantissaPart is the
        /// decade exponent and IntegerPart is the value scaled to five digits. Trace: 20000 gives
        /// exponent 4, IntegerPart 20000, base 0 and index 7; 2000 gives exponent 3, IntegerPart
        /// 20000, base 9 and index 16; 100000 gives exponent 5, IntegerPart 10000, base -9 and
        /// index 0. Values outside the 10/8/6.4/5/4/3.2/2.5/2/1.6 ladder return 0 with found false,
        /// and 0 is also the valid index for 100000, so callers must test found.
        /// </summary>
        public static Int32 ToFrequencyRangeNumberDS(double value, out bool found)
        {
            found = false;
            int rangeNumber = 0;
            // 基準値(0.001)を決めて、誤差を丸める
            double baseValue = 0.001;
            // 104.0等の値を指定したときに、テーブルの値に一致しない現象を防ぎたい
            int MantissaPart = (int)Math.Floor(Math.Log10(value) + baseValue);
            // Floors with the same nudge after scaling, so a product such as 63999.9999 caused by
            // floating error still becomes 64000 and matches its case label.
            int IntegerPart = (int)Math.Floor(value * Math.Pow(10, (4 - MantissaPart)) + baseValue);
            // Moves nine indexes per decade: 0 for 10000–99999, 9 for 1000–9999, and -9 for
            // 100000–999999. Inputs above 100000 therefore give negative indexes, e.g. 800000 → -9
            // + 1 = -8.
            int baseNumber = 9 * (4 - MantissaPart);
            switch (IntegerPart)
            {
                case 100000:
                    found = true;
                    rangeNumber = baseNumber + 0;
                    break;
                case 80000:
                    found = true;
                    rangeNumber = baseNumber + 1;
                    break;
                case 64000:
                    found = true;
                    rangeNumber = baseNumber + 2;
                    break;
                case 50000:
                    found = true;
                    rangeNumber = baseNumber + 3;
                    break;
                case 40000:
                    found = true;
                    rangeNumber = baseNumber + 4;
                    break;
                case 32000:
                    found = true;
                    rangeNumber = baseNumber + 5;
                    break;
                case 25000:
                    found = true;
                    rangeNumber = baseNumber + 6;
                    break;
                case 20000:
                    found = true;
                    rangeNumber = baseNumber + 7;
                    break;
                case 16000:
                    found = true;
                    rangeNumber = baseNumber + 8;
                    break;
                // A leading 1 is reached by every power of ten, and the decade base turns it into
                // 9 for 10000, 18 for 1000 and 0 for 100000. This keeps the sequence continuous
                // across decades, e.g. 16000 → 8, 10000 → 9, 8000 → 10.
                case 10000:
                    found = true;
                    rangeNumber = baseNumber + 9;
                    break;
                default:
                    break;
            }
            return rangeNumber;
        }
        #endregion

        #region Complex64型(倍精度浮動)複素数
        /// <summary>
        /// Double-precision complex number with public mutable fields. Phase, Magnitude and Power
        /// are recomputed on every read, so they stay consistent after the fields are written.
        /// </summary>
        public struct Complex : IEquatable<Complex>
        {
            #region メンバ
            /// <summary>
            /// Being static readonly, these shared values cannot have their fields assigned through
            /// the field itself; callers always get copies.
            /// </summary>
            public static readonly Complex ZERO = new Complex(0.0, 0.0);
            public static readonly Complex ONE = new Complex(1.0, 0.0);
            public static readonly Complex J = new Complex(0.0, 1.0);
            #endregion

            #region プロパティ
            public double Real;
            public double Imaginary;
            /// <summary>
            /// Atan2 returns radians in (-π, π] and 0 for the zero number, so (-1, 0) has phase π
            /// and (0, -1) has phase -π/2.
            /// </summary>
            public double Phase { get { return Math.Atan2(Imaginary, Real); } }
            public double Magnitude { get { return Math.Sqrt(Imaginary*Imaginary + Real*Real); } }
            /// <summary>
            /// Squared magnitude; Magnitude is its square root, so comparing Power values avoids
            /// the root when only relative size matters.
            /// </summary>
            public double Power { get { return Imaginary*Imaginary + Real*Real; } }
            #endregion

            #region コンストラクタ
            /// <summary>
            /// Used by the implicit conversion from double; the imaginary part is set to 0.
            /// </summary>
            public Complex(double real)
            {
                Real = real; 
                Imaginary = 0.0;
            }
            
            public Complex(double real, double imaginary)
            {
                Real = real;
                Imaginary = imaginary;
            }
            #endregion

            #region 演算子オーバライド(+ - * /)
            public static Complex operator + (Complex a, Complex b)
            {
                // Both fields of the local are assigned before return, which definite assignment
                // requires for an uninitialised struct local.
                Complex result;
                result.Real = (a.Real + b.Real);
                result.Imaginary = (a.Imaginary + b.Imaginary);
                return result;
            }

            public static Complex operator - (Complex a, Complex b)
            {
                Complex result;
                result.Real = a.Real - b.Real;
                result.Imaginary = a.Imaginary - b.Imaginary;
                return result;
            }

            public static Complex operator * (Complex a, Complex b)
            {
                Complex result;
                // Uses (a+bi)(c+di) = (ac−bd) + (bc+ad)i; for example (1+2i)(3+4i) = (3−8) +
                // (6+4)i = −5+10i.
                result.Real = (a.Real * b.Real) - (a.Imaginary * b.Imaginary);
                result.Imaginary = (b.Real * a.Imaginary) + (a.Real * b.Imaginary);
                return result;
            }

            public static Complex operator / (Complex a, Complex b)
            {
                Complex result;
                // Multiplies a by the conjugate of b and divides both parts by |b|², so
                // (1+2i)/(3+4i) = (11+2i)/25 = 0.44+0.08i. A zero divisor gives infinite or NaN
                // parts under IEEE double arithmetic rather than an exception; IsInfinity and
                // IsNaN detect these.
                result.Real = (a.Real * b.Real + a.Imaginary * b.Imaginary) / (b.Real * b.Real + b.Imaginary * b.Imaginary);
                result.Imaginary = (b.Real * a.Imaginary - a.Real * b.Imaginary) / (b.Real * b.Real + b.Imaginary * b.Imaginary);
                return result;
            }
            #endregion

            #region 演算子オーバライド(暗黙的変換)

            /// <summary>
            /// Lets plain doubles take part in the operators, so 2.0 * z becomes Complex(2, 0) * z.
            /// </summary>
            public static implicit operator Complex (double value)
            {
                return new Complex(value);
            }
            #endregion

            #region メソッド
            public bool IsZero()
            { 
                // Exact comparison: a residue such as 1e-300 is not zero, while −0.0 counts as
                // zero because −0.0 == 0.0.
                return (Real == 0.0) && (Imaginary == 0.0);
            }
            
            /// <summary>
            /// True when either part is infinite, even if the other part is NaN.
            /// </summary>
            public bool IsInfinity()
            {
                return Double.IsInfinity(Real) || Double.IsInfinity(Imaginary);
            }
            
            public bool IsNaN()
            {
                return Double.IsNaN(Real) || Double.IsNaN(Imaginary);
            }
            
            /// <summary>
            /// Writes a negative imaginary part as a subtraction, so (1, −2) prints "1 - 2i" rather
            /// than "1 + -2i". The numbers use the current culture's number formatting.
            /// </summary>
            public override string ToString()
            {
                if (Imaginary < 0.0)
                    return String.Format("{0} - {1}i", Real, -Imaginary);
                else
                    return String.Format("{0} + {1}i", Real, Imaginary);
            }
            
            /// <summary>
            /// Exact field comparison with no tolerance. A value with a NaN part is unequal even to
            /// itself.
            /// </summary>
            public bool Equals(Complex other)
            {
                return (Real == other.Real) && (Imaginary == other.Imaginary);
            }

            public override bool Equals(object obj)
            {
                Complex other = (Complex)obj;
                return (Real == other.Real) && (Imaginary == other.Imaginary);
            }

            /// <summary>
            /// XOR of the part hashes keeps equal values hashing alike; (a, b) and (b, a) share a
            /// hash.
            /// </summary>
            public override int GetHashCode()
            {
                return Real.GetHashCode() ^ Imaginary.GetHashCode();
            }
#endregion
        }
        #endregion
        #region Complex32型(単精度浮動)複素数
        /// <summary>
        /// Single-precision counterpart of Complex with the same formulas. Arithmetic runs in
        /// float, so results can round differently from Complex.
        /// </summary>
        public struct Complex32 : IEquatable<Complex32>
        {
            #region メンバ
            public static readonly Complex32 ZERO = new Complex32(0, 0);
            public static readonly Complex32 ONE = new Complex32(1, 0);
            public static readonly Complex32 J = new Complex32(0, 1);
            #endregion

            #region プロパティ
            public float Real;
            public float Imaginary;
            /// <summary>
            /// Atan2 runs in double on the widened floats, and the radians are then narrowed back
            /// to float.
            /// </summary>
            public float Phase { get { return (float)Math.Atan2(Imaginary, Real); } }
            /// <summary>
            /// The sum of squares is formed in float before widening, so only the square root runs
            /// in double precision.
            /// </summary>
            public float Magnitude { get { return (float)Math.Sqrt((double)(Imaginary * Imaginary + Real * Real)); } }
            public float Power { get { return Imaginary * Imaginary + Real * Real; } }
            #endregion

            #region コンストラクタ(float)
            public Complex32(float real)
            {
                Real = real;
                Imaginary = 0.0f;
            }

            public Complex32(float real, float imaginary)
            {
                Real = real;
                Imaginary = imaginary;
            }
            #endregion

            #region 演算子オーバライド(+ - * /)
            public static Complex32 operator + (Complex32 a, Complex32 b)
            {
                Complex32 result;
                result.Real = (a.Real + b.Real);
                result.Imaginary = (a.Imaginary + b.Imaginary);
                return result;
            }

            public static Complex32 operator - (Complex32 a, Complex32 b)
            {
                Complex32 result;
                result.Real = a.Real - b.Real;
                result.Imaginary = a.Imaginary - b.Imaginary;
                return result;
            }

            public static Complex32 operator *(Complex32 a, Complex32 b)
            {
                Complex32 result;
                result.Real = (a.Real * b.Real) - (a.Imaginary * b.Imaginary);
                result.Imaginary = (b.Real * a.Imaginary) + (a.Real * b.Imaginary);
                return result;
            }

            public static Complex32 operator / (Complex32 a, Complex32 b)
            {
                Complex32 result;
                result.Real = (a.Real*b.Real + a.Imaginary*b.Imaginary)/(b.Real*b.Real + b.Imaginary*b.Imaginary);
                result.Imaginary = (b.Real*a.Imaginary - a.Real*b.Imaginary)/(b.Real*b.Real + b.Imaginary*b.Imaginary);
                return result;
            }
            #endregion

            #region 演算子オーバライド(暗黙的変換)
            /// <summary>
            /// The conversions from float and to Complex are implicit because neither loses
            /// information.
            /// </summary>
            public static implicit operator Complex32(float value)
            {
                return new Complex32(value);
            }

            public static implicit operator Complex(Complex32 value)
            {
                return new Complex((double)value.Real, (double)value.Imaginary);
            }

            /// <summary>
            /// The conversions from double and from Complex are explicit because casting to float
            /// can round, or overflow to infinity.
            /// </summary>
            public static explicit operator Complex32(double value)
            {
                return new Complex32((float)value);
            }

            public static explicit operator Complex32(Complex value)
            {
                return new Complex32((float)value.Real, (float)value.Imaginary);
            }
            #endregion

            #region メソッド
            public bool IsZero()
            {
                // The float fields widen exactly to double, so this comparison gives the same
                // result as Complex.IsZero.
                return (Real == 0.0) && (Imaginary == 0.0);
            }

            public bool IsInfinity()
            {
                return Single.IsInfinity(Real) || Single.IsInfinity(Imaginary);
            }

            public bool IsNaN()
            {
                return Single.IsNaN(Real) || Single.IsNaN(Imaginary);
            }

            public override string ToString()
            {
                if (Imaginary < 0.0f)
                    return String.Format("{0} - {1}i", Real, -Imaginary);
                else
                    return String.Format("{0} + {1}i", Real, Imaginary);
            }

            public bool Equals(Complex32 other)
            {
                return (Real == other.Real) && (Imaginary == other.Imaginary);
            }

            public override bool Equals(object obj)
            {
                Complex32 other = (Complex32)obj;
                return (Real == other.Real) && (Imaginary == other.Imaginary);
            }

            public override int GetHashCode()
            {
                return Real.GetHashCode() ^ Imaginary.GetHashCode();
            }
            #endregion
        }
        #endregion

        #region 構造体定義
        #region チャンネル数と計測長

        /// <summary>
        /// Sequential layout with Pack = 8 keeps declaration order for marshalling. The two Int16
        /// fields take 4 bytes with no padding.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public struct ChannelAndLengthStruct
        {
            public Int16 ChannelCount;		// チャンネル数 (読み込み専用)
            public Int16 SampleLength;		// データサンプル長 (読み込み専用)
        }

        #endregion

        #region 動作状態監視

        /// <summary>
        /// Eight 4-byte fields in order, 32 bytes in all; the Auxiliary structs below copy subsets
        /// of it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public struct OverallAndAuxiliaryStruct
        {
            #region ビットフィールド
            public UInt32 Flag;				// 監視ビットフラグフィールド
            #endregion

            public float Overall;			// インパルススケール積分値 [mFS]
            public float Rpm1;				// 回転数１ [Hz]
            public UInt32 InputOver;		// 積分入力オーバービットマップ
            public float Rpm2;
            public float Rpm3;
            public UInt32 Reserved13;
            public UInt32 Reserved14;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public struct Auxiliary1Struct
        {
            public float Rpm1;				// 回転数１ [Hz]
            public UInt32 InputOver;		// 積分入力オーバービットマップ
            // ！注意: ここにメモリギャップが作られる場合がある
            
            public void Set(ref OverallAndAuxiliaryStruct auxBuf)
            {
                // Set takes the source by ref so the 32-byte struct is not copied. It copies only
                // Rpm1 and InputOver and does not modify the source.
                Rpm1 = auxBuf.Rpm1;
                InputOver = auxBuf.InputOver;
            }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public struct Auxiliary2Struct
        {
            public float Rpm1;				// 回転数１ [Hz]
            public UInt32 InputOver;		// 積分入力オーバービットマップ
            public float Rpm2;				// 回転数２ [Hz]		// Soltato8030
            public float Rpm3;				// 回転数３ [Hz]		// Soltato8030

            /// <summary>
            /// Copies Rpm1 and InputOver like Auxiliary1Struct.Set, plus Rpm2 and Rpm3. Flag and
            /// Overall are not carried over.
            /// </summary>
            public void Set(ref OverallAndAuxiliaryStruct auxBuf)
            {
                Rpm1 = auxBuf.Rpm1;
                InputOver = auxBuf.InputOver;
                Rpm2 = auxBuf.Rpm2;
                Rpm3 = auxBuf.Rpm3;
            }
        }

        /// <summary>
        /// Same eight-slot, 32-byte shape as OverallAndAuxiliaryStruct, but every slot is an
        /// unsigned integer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public struct RemconAndInputoverStruct
        {
            #region ビットフィールド
            public UInt32 Flag;				// 監視ビットフラグフィールド
            #endregion

            public UInt32 RemconKey;		// リモコンキー
            public UInt32 InputOver;		// 積分入力オーバービットマップ
            public UInt32 Reserved04;
            public UInt32 Reserved11;
            public UInt32 Reserved12;
            public UInt32 Reserved13;
            public UInt32 Reserved14;
        }

        /// <summary>
        /// FanStatus is int-backed, so this struct is four 4-byte fields, 16 bytes in total.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public struct FanControlStatus
        {
            public FanStatus Status;                        /// ファン状態
            public Int32 CoolDownTime;             /// クールダウン時間
            public Int32 FanOffTime;               /// ファン OFF 遅延時間
            public Int32 IsFanOff;                 /// ファンが強制停止する状態のときに０でない値

        }
        /// <summary>
        /// Each value occupies its own bit, so callers can combine them with |, e.g. Overall |
        /// InputOver = 0x21. The enum has no [Flags] attribute, so ToString of a combination prints
        /// the number rather than member names.
        /// </summary>
        public enum ReadFlags
        {
            None = 0x0000,		// ビットフラグ：取得データなし
            Overall = 0x0001,		// ビットフラグ：Overall データを取得
            Auxiliary1 = 0x0002,		// ビットフラグ：Auxiliary1 データを取得 (Overall を含む)
            Auxiliary2 = 0x0004,		// ビットフラグ：Auxiliary2 データを取得 (Overall, Auxiliary1 を含む)
            RemconKey = 0x0010,		// ビットフラグ：DS5730 リモコンキーデータを取得
            InputOver = 0x0020		// ビットフラグ：入力オーバー情報取得
        }

        public enum FanStatus
        {
            Off = 0,           /// つまみ操作によりファンを強制終了させる
            On = 1				// つまみ操作によるファン動作条件を満たしていない
        }

        #endregion

        #endregion
        #region 列挙型定義

        #region ドライバモードの識別

        public enum DriverModels   // DON'T USE THIS !!
        {
            None = 0x0000,		// モデル情報：無効 / 未定義
            Soltato20 = 0x0200,		// モデル：Soltato20
            Lanvaren = 0x0300,		// モデル：Lanvaren
        }

        #endregion

        #region 関数戻り値の定義

        /// <summary>
        /// Zero is success and every failure is negative. The codes fall into bands: frontend, link
        /// and firmware-update errors down to -99, general driver errors from -100 to -119, file
        /// errors from -121 to -134, message-execution errors from -141 to -143, then OS and
        /// unknown errors at -198 and -199.
        /// </summary>
        public enum ResultCodes
        {
            Success = 0,			// 関数は正常に終了した
            FrontendNotActive = -1,			// フロントエンドがアクティブでない
            FrontendNotReady = -2,			// フロントエンドが通信コマンドを受け付けるお膳立てが整っていない
            FrontendCommandTimeout = -3,			// 通信コマンドがタイムアウトした
            FrontendFifoBusy = -4,			// 通信ＦＩＦＯがビジー
            FrontendFifoEmpty = -5,			// 通信ＦＩＦＯに受信データが（充分には）存在しない
            FrontendInvalidBusWidth = -6,			// バス幅が不正
            FrontendInvalidPortNO = -7,			// 要求COMポートが存在しない/不正
            FrontendDeviceIOError = -8,			// デバイス通信でエラー発生
            FrontendLockFailed = -10,		        // 排他ロックが失敗
            FrontendDeviceDisabled = -11,           // DS3000に関する機能が動作しない場合（Ds9100,Ds2000のみ使える機能）
            FrontendLinkNotEstablished = -12,       // Link未確立(Link接続可能な計測器があるか/正しくつながれているかを確認する事)
            FrontendLinkNotEstablishedAfter = -13,  // 一度確立したLinkが切れているので、再度つなぎ直して下さい。
            FrontendBadPointer = -21,		// 不正なポインタ値
            FirmwareUpdateTransferError = -31,		// ファームウェアアップデート：データ転送できない
            FirmwareUpdateFlashNotFound = -32,		// ファームウェアアップデート：フラッシュメモリが見つからない
            FirmwareUpdateMemoryWriteError = -34,	//					 メモリ書きこみ失敗
            FirmwareUpdateMemoryEraseError = -35,	//					 メモリ消去失敗
            FirmwareUpdateCollationError = -37,		//					 照合失敗
            FrontendUnknownError = -90,		// フロントエンドで不明なエラー
            FrontendSelfTestFailed1 = -91,		// フロントエンドの自己診断で不具合( ROM/RAM エラー)
            FrontendSelfTestFailed2 = -92,		// フロントエンドの自己診断で不具合(タイマエラー)
            FrontendThroughputOverrun = -98,		// 排他処理ミスにより、通信ＩＦＯの容量を大幅に超えた
            FrontendUnknownCommand = -99,		// 不正なコマンド
            DeviceNotFound = -100,		// デバイスが見つからない
            NotActive = -101,		// 要求したハードウェアがアクティブでない
            InsufficientMemory = -102,		// 使用可能なメモリ領域が不足
            NullPointerReference = -103,		// Null ポインタ参照( Null pointer reference )
            InvalidPointerReference = -104,		// 無効ポインタ参照
            TypeMismatch = -105,		// 型の不一致
            InvalidParameter = -106,		// 無効パラメータ
            AlreadyExist = -107,		// 対象が既に存在
            TimeOut = -108,		// タイムアウトし処理再試行に失敗
            CommandBusy = -109,		// DS5730コマンド処理がビジー  （無効モードだった)
            InternalError = -110,		// 内部エラー( 動作環境に問題がある可能性)
            NotImplementedYet = -119,		// 未実装の機能
            FileAlreadyExist = -121,		// ファイルがすでに存在する
            FileNotFound = -122,		// ファイルが見つからない
            FilePathNotFound = -123,		// ファイルへのパスが見つからない
            FilePathTooLong = -124,		// パスが長すぎる
            FileAccessDenied = -125,		// ファイルアクセスが拒否された
            FileReadOnly = -126,		// このファイルは読み取り専用
            FileOpenFailed = -127,		// ファイルのオープンに失敗した
            FileReadingError = -128,		// ファイル読み込みに失敗した
            FileWritingError = -129,		// ファイル書きこみに失敗した
            FileInvalidFormat = -130,		// 無効なファイルフォーマット
            FileNotSupported = -131,		// そのファイル形式はサポートされていない
            InvalidFileName = -132,		// 無効なファイル名
            EndOfFile = -133,		// ファイル終端に達した
            FileAppendFailed = -134,		// ファイルの追記に失敗した
            UnknownCommand = -141,		// メッセージ実行中にエラーがあり、中断した
            SpecificManagerNotFound = -142,		// メッセージ実行中にエラーがあり、中断した
            SpecificObjectNotFound = -143,		// メッセージ実行中にエラーがあり、中断した
            OperatingSystemError = -198,		// OSにおいてエラーが返された
            UnknownError = -199		// 不明なエラー
        }

        #endregion

        #region ライブラリ DLL の機能サポートフラグ

        /// <summary>
        /// Backed by uint so all 32 bits are usable. Each member is a distinct power of two, so one
        /// support word can hold several flags, tested with &amp; or HasFlag.
        /// </summary>
        public enum SupportFunctionFlags : uint
        {
            NoSupport = 0x00000000,		// 配線されていない
            Link = 0x00000001,		// リンクパスによる接続
            Dma = 0x00000002,		// リンクパス通信で DMA 転送サポート
            Fast = 0x00000004,		// アクノリッジ通信においてハイスピードサポート
            USBOL2 = 0x00000008,		// USB オーバ LAN 経由での接続
            USBOL3 = 0x00000010,		// USB オーバ LAN 経由での接続
            USB3 = 0x00000020,		// USB3.0 直結での接続
        }

        #endregion

        #region インターフェースモデル情報

        public enum InterfaceModels
        {
            None = 0x0000,		// モデル情報：無効 / 未定義
            DS0296 = 0x0296,		// モデル：Contec 製 FEPCI02-96E
            DS0297 = 0x0297,		// モデル：Contec 製 FEPCI02-97/96S
            DS0299 = 0x0299,		// モデル：Contec 製 FEPCI02-96J
            DS0396 = 0x0396,		// モデル：Contec 製 BHPCI-96E
            DS0397 = 0x0397,		// モデル：Contec 製 BHPCI-96S
            DS0398 = 0x0398,		// モデル：Contec 製 BHPCI-96S16
            DS0399 = 0x0399,		// モデル：Contec 製 BHPCI-96J
            DS3200 = 0x3200,		// モデル：DS3200 内蔵
        }

        #endregion

        #region フロントエンドモデル情報
        /// <summary>
        /// Values wider than 16 bits are written with digit separators and still fit the default
        /// int base type.
        /// </summary>
        public enum FrontendModels
        {
            None = 0x0000,		// モデル情報：無効 / 未定義
            DS9100 = 0x4453_9100,  // モデル：DS9100(Ds1008ﾓｰﾄﾞB)   // DS1000A 代用時は無視すべし
            DS2000 = 0x4453_2000,	// モデル：DS2000
            DS3000 = 0x4453_3000,	// モデル：DS3000
            CB2100 = 0x4342_2100,	// モデル：CB2100
            FJ7000 = 0x464A_7000	// モデル：FJ7000
        }
        #endregion

        #region ユニットモデル情報
        public enum UnitModels
        {
            None = 0x0000,	// モデル情報：無効 / 未定義
            DS2000 = 0x2000,	// モデル：動くだけのデバッグ用～
            DS3000 = 0x3000,	// モデル：動くだけのデバッグ用～
            Extsamp = 0x02E1,	// モデル：ユニットIDを持たないダミーのモデル(拡張係数ボード)
            Extsamp2 = 0x02E2,	// モデル：ユニットIDを持たないダミーのモデル(拡張係数ボード)

            DS0262 = 0x0262,	// モデル：ユニットIDを持たないダミーのモデル(振動Si記録ユニット)
            DS0264 = 0x0264,	// モデル：ユニットIDを持たないダミーのモデル(振動Si記録ユニット)
            DS0266 = 0x0266,	// モデル：ユニットIDを持たないダミーのモデル(振動Si記録ユニット)

            DS0285 = 0x0285,	// モデル：DS0285ユニット(IP/I)
            DS0286 = 0x0286,	// モデル：DS0286ユニット(IP/E)
            DS0287 = 0x0287,	// モデル：DS0287ユニット(IP/Em)

            DS0271 = 0x0271,	// モデル：DS0271ユニット(MU)
            DS0272 = 0x0272,	// モデル：DS0272ユニット(MUm)
            DS0273 = 0x0273,	// モデル：DS0273ユニット(MUam)

            DS0278 = 0x0278,	// モデル：DS0278ユニット(POW)

            DS0280 = 0x0280,	// モデル：DS0280ユニット(AUX/I)
            DS0281 = 0x0281,	// モデル：DS0281ユニット(AUX/E)
            DS0282 = 0x0282,	// モデル：DS0282ユニット(AUX/Em)

            DS0290 = 0x0290,	// モデル：DS0290ユニット(EXT/IP)
            DS0291 = 0x0291,	// モデル：DS0291ユニット(EXT/MU)

            DS0362 = 0x0362,	// モデル：ユニットIDを持たないダミーのモデル(振動Si記録ユニット)
            DS0364 = 0x0364,	// モデル：ユニットIDを持たないダミーのモデル(振動Si記録ユニット)
            DS0366 = 0x0366,	// モデル：ユニットIDを持たないダミーのモデル(振動Si記録ユニット)

            DS0385 = 0x0385,	// モデル：DS0385ユニット(IP/I)
            DS0386 = 0x0386,	// モデル：DS0386ユニット(IP/E)
            DS0387 = 0x0387,	// モデル：DS0387ユニット(IP/Em)

            DS0371 = 0x0371,	// モデル：DS0371ユニット(MU)
            DS0372 = 0x0372,	// モデル：DS0372ユニット(MUm)
            DS0373 = 0x0373,	// モデル：DS0373ユニット(MUam)

            DS0378 = 0x0378,	// モデル：DS0378ユニット(POW)

            DS0380 = 0x0380,	// モデル：DS0380ユニット(AUX/I)
            DS0381 = 0x0381,	// モデル：DS0381ユニット(AUX/E)
            DS0382 = 0x0382		// モデル：DS0382ユニット(AUX/Em)
        }
        #endregion

        #region ユニットタイプの識別コード
        /// <summary>
        /// A role code, separate from the UnitModels values; a single type such as Input covers
        /// several models.
        /// </summary>
        public enum UnitTypes
        {
            None = 0x00,        // デバイス種別情報：無効
            Main = 0x01,        // DS0285/86/87, DS0385/86/87 (IP/x)
            Power = 0x02,        // DS0278, DS0378 (POW)
            Input = 0x03,        // DS0271, DS0372, DS0373, DS0371, DS0372, DS0373 (MU)
            ExternalInput = 0x04,        // DS0290, DS0291 (EXT/XX)
            SignalOutput = 0x05,        // DS0280/81/82, DS0380/81/82 (AUX/xx)
            CBHighSpeedInput = 0x06,        // CB 高速積分入力
            CBExternalInput = 0x07,        // CB 外部入力
            CBLowSpeedInput = 0x08,        // CB 低速入力
            CBLowSpeedOutput = 0x09            // CB 低速出力
        }

        #endregion

        #region 転送モード設定
        /// <summary>
        /// Values 1 to 4 are distinct modes, not bit flags, so they are not meant to be combined.
        /// </summary>
        public enum TransferModes
        {
            None = 0x00,            // 無効 / 未定義
            Slow = 0x01,            // 式調査中…
            Fast = 0x02,            // ハイスピードモード
            Dma = 0x03,            // DMA モード
            Snail = 0x04            // 動作不良を回避するための低速モード
        }
        #endregion
        #region バス幅設定値
        /// <summary>
        /// Each member equals its width in bits, so (int)BusWidth.BusWidth16Bit is 16 and can be
        /// used directly in arithmetic.
        /// </summary>
        public enum BusWidth
        {
            None = 0,       // 式調査中…
            BusWidth8Bit = 8,       // 8-Bit 幅
            BusWidth16Bit = 16,     // 16-Bit 幅
            BusWidth32Bit = 32     // 32-Bit 幅
        }
        #endregion

        #region バージョンのフォーマット
        /// <summary>
        /// None is 0, which is also the value of an uninitialised field of this type.
        /// </summary>
        public enum CompatibilityModes
        {
            None = 0,           // 互換機能なし
            Native = 1,           // DS5730 モード
            DS2000 = 2            // DS2000 モードでの動作
        }

        /// <summary>
        /// Connected (3) and Busy (4) follow the states in which the device is not working.
        /// </summary>
        public enum DeviceStatuses
        {
            NotFound = 0,    // 未確認デバイス
            NotConnected = 1,    // 未接続状態
            Unknown = 2,    // 不明な状態
            Connected = 3,    // 動作中
            Busy = 4     // ビジー
        }
        #endregion

        #endregion
    }
}
