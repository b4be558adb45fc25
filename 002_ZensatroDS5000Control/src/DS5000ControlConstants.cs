// ------------------------------------------------------------------------------------------------
// [ファイル名] DS5000ControlConstants.cs
// DS5000Controlのライブラリで使用する定数を定義しています
// ------------------------------------------------------------------------------------------------
// 更新履歴
// YYYY-MM-DD | Ver  | 変更レコード
// 2016-11-21 | 2.00 | 新規作成
// ------------------------------------------------------------------------------------------------
namespace Zensatro.DS5000Control
{
    /// <summary>
    /// DS5000ControlのDLL内部で使用する定数を定義する
    /// </summary>
    internal class DS5000ControlConstants
    {
        /// <summary>
        /// 拡張チャンネルの最大数。
        /// </summary>
        public const int MAX_EXTERNAL_CHANNEL_COUNT = 10;

        /// <summary>
        /// 信号出力チャンネルの最大数
        /// DS-5022Pでは7ch目はジェネレータの為、6chに限定して運用
        /// </summary>
        public static readonly int MAX_SIGOUT_CHANNEL_COUNT = 6;

        /// <summary>
        /// 最大チャンネル数
        /// DR6500: 16ch ⇒ 48
        /// DR3600: 16ch ⇒ 48
        /// DR2600: 16ch ⇒ 48
        /// KLD5000: 124ch+10ch ⇒ 134
        /// DS5000: 240ch+10ch ⇒ 250
        /// </summary>
        public static readonly int MAX_CHANNEL_COUNT = 240; 

        /// <summary>
        /// データバッファサイズ
        /// </summary>
        public static readonly int ANA_TRANSMITTER_BUFSIZE = 4096; 

        /// <summary>
        /// ライブリリバージョン
        /// </summary>
        public static readonly int DSP_VERSION_RIGHT4 = 2109;
        /// <summary>
        /// Together with DSP_VERSION_RIGHT4, this gives a pair of version numbers, 2100 and 2109.
        /// </summary>
        public static readonly int DSP_VERSION_RIGHT4_FIRST = 2100;
        /// <summary>
        /// 2.56 is the usual ratio of sampling rate to analysis bandwidth, so 51200 Hz sampling
        /// gives 20000 Hz of bandwidth.
        /// </summary>
        public static readonly double SAMPLING_256 = 2.56;
        /// <summary>
        /// This holds the square root of 2 to double precision, for example for peak and RMS
        /// conversion.
        /// </summary>
        public static readonly double CONST_SQRT2 = 1.4142135623730951;
        /// <summary>
        /// 512 * 1024 * 1024 equals 536870912, which still fits in an int.
        /// </summary>
        public static readonly int CONST_RINGBUFSIZE = (512 * 1024 * 1024);
    }
}
