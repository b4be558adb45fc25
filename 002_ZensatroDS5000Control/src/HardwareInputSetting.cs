/*
 * Holds the input hardware settings for each channel in an array, and compares the current setting
 * with a proposed one to find out what changed. The constructor that takes a count fills the array
 * with default channel objects. Copy writes values channel by channel into the destination's
 * existing objects. ExistsThroughputAffectedChange and ExistsRingbufferAffectedChange both pass a
 * ChSettingKind to the private ExistsCHSettingChange, which walks the two arrays pairwise by index
 * and stops at the first difference in that one field. Both instances need Channels arrays that
 * are populated, and afterSetting's array must be at least as long as this one's.
 */
using System;
using System.Collections.Generic;

namespace Zensatro.DS5000Control
{
    /// <summary>
    /// 入力設定情報のクラスです。
    /// </summary>
    public class HardwareInputSetting
    {
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public HardwareInputSetting()
        {
        }

        /// <summary>
        /// 引数のチャンネル数を使う入力設定を生成する
        /// </summary>
        /// <param name="channelCount">使用チャンネル数</param>
        public HardwareInputSetting(int channelCount)
        {
            // The parameterless constructor leaves Channels null, so only this constructor
            // produces an instance that Copy and the comparison methods can use directly.
            this.Channels = new HardwareInputChannelSetting[channelCount];

            for (int index = 0; index < channelCount; index++)
            {
                // A new entry is enabled, uses the Flat filter and has every Is*Changed flag set
                // to true, so a fresh channel always qualifies for IsExecuteZeroCalibration.
                this.Channels[index] = new HardwareInputChannelSetting();
            }
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// 入力設定情報（チャンネル情報）
        /// </summary>
        public HardwareInputChannelSetting[] Channels { get; set; }
        #endregion

        /// <summary>
        /// 引数のsourceから、destinationに入力設定をコピーする
        /// </summary>
        /// <param name="source">入力元の入力設定</param>
        /// <param name="destination">出力先の入力設定</param>
        public static void Copy(HardwareInputSetting source, HardwareInputSetting destination)
        {
            // The loop runs over the source length, so the destination needs at least as many
            // channels. Values are written into the destination's existing objects, and CopyTo
            // also carries over the Is*Changed flags.
            for (int ix = 0; ix < source.Channels.Length; ix ++)
            {
                source.Channels[ix].CopyTo(destination.Channels[ix]);
            }
        }

        /// <summary>
        /// スループットに影響する変更が存在するかを判定する
        /// </summary>
        /// <param name="afterSetting"></param>
        /// <returns></returns>
        public bool ExistsThroughputAffectedChange(HardwareInputSetting afterSetting)
        {
            // 影響するパラメータ内容の変更が存在するか判定
            return
                   ExistsCHSettingChange(afterSetting, ChSettingKind.Enabled)
                || ExistsCHSettingChange(afterSetting, ChSettingKind.AnalogRange)
                || ExistsCHSettingChange(afterSetting, ChSettingKind.Coupling)
                || ExistsCHSettingChange(afterSetting, ChSettingKind.CCLD);
        }

        /// <summary>
        /// リングバッファのサイズに影響する変更が存在するかを判定する
        /// </summary>
        /// <param name="afterSetting"></param>
        /// <returns></returns>
        public bool ExistsRingbufferAffectedChange(HardwareInputSetting afterSetting)
        {
            // 影響するパラメータ内容の変更が存在するか
            return ExistsCHSettingChange(afterSetting, ChSettingKind.Enabled);
        }

        /// <summary>
        /// 指定した設定項目の、変更が現在の設定と引数の設定間で存在するかを判定する
        /// </summary>
        /// <param name="afterSetting"></param>
        /// <param name="settingKind"></param>
        /// <returns></returns>
        private bool ExistsCHSettingChange(HardwareInputSetting afterSetting,ChSettingKind settingKind)
        {
            // The switch sets this flag, and it is checked after each channel so the scan stops at
            // the first change. It stays false when no channel differs or when Channels is empty.
            bool recordResult = false;

            // チャンネル数分ループ
            for (int chIndex = 0; chIndex < this.Channels.Length; chIndex++)
            {
                HardwareInputChannelSetting preDriverSetting = this.Channels[chIndex];
                // afterSetting is indexed with this setting's indices, so any extra channels at
                // the end of afterSetting are never compared.
                HardwareInputChannelSetting afterDriverSetting = afterSetting.Channels[chIndex];

                // 設定項目によって判定
                switch (settingKind)
                {
                    // Only the field chosen by settingKind is compared. AnalogFilter has no case,
                    // so a change to the filter alone never makes either public method return
                    // true.
                    case ChSettingKind.Enabled:
                        if (preDriverSetting.Enabled != afterDriverSetting.Enabled)
                        {
                            recordResult = true;
                        }
                        break;
                    case ChSettingKind.AnalogRange:
                        // AnalogRange is compared as the raw integer range index, so any change of
                        // index counts, even one between equivalent ranges.
                        if (preDriverSetting.AnalogRange != afterDriverSetting.AnalogRange)
                        {
                            recordResult = true;
                        }
                        break;
                    case ChSettingKind.Coupling:
                        if (preDriverSetting.Coupling != afterDriverSetting.Coupling)
                        {
                            recordResult = true;
                        }
                        break;
                    case ChSettingKind.CCLD:
                        if (preDriverSetting.CCLD != afterDriverSetting.CCLD)
                        {
                            recordResult = true;
                        }
                        break;
                }

                // 変更が存在するならループを抜ける
                if (recordResult == true)
                {
                    // This break leaves the for loop; the break inside each case only leaves the
                    // switch.
                    break;
                }
            }

            // For example, with four channels where only channel 2's CCLD differs, the CCLD kind
            // returns true after three channels, while the Enabled kind checks all four and
            // returns false.
            return recordResult;
        }

        /// <summary>
        /// チャンネル設定項目の種類
        /// </summary>
        private enum ChSettingKind
        {
            /// <summary>
            /// チャンネル有効設定
            /// </summary>
            Enabled,
            /// <summary>
            /// レンジ設定
            /// </summary>
            AnalogRange,
            /// <summary>
            /// カップル設定
            /// </summary>
            Coupling,
            /// <summary>
            /// CCLD設定
            /// </summary>
            CCLD
        }
    }
}
