// ------------------------------------------------------------------------------------------------
// [ファイル名] HardwareExternalSetting.cs
// 拡張入力設定のクラスを定義しています。
// ------------------------------------------------------------------------------------------------
// 更新履歴
// YYYY-MM-DD | Ver  | 変更レコード
// 2016-11-21 | 2.00 | 新規作成
// ------------------------------------------------------------------------------------------------
using System.Linq;

namespace Zensatro.DS5000Control
{
    /// <summary>
    /// 拡張入力設定のクラス
    /// </summary>
    public class HardwareExternalSetting
    {
        #region プロパティ
        /// <summary>
        /// 回転モニタの分解能の値を取得またはセットする
        /// </summary>
        public int MonitorScaleFactor { get; set; } = 255;

        /// <summary>
        /// 拡張入力のチャンネル設定配列を取得またはセットする
        /// </summary>
        public HardwareExternalChannelSetting[] Channels { get; set; }
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public HardwareExternalSetting()
        {
        }

        /// <summary>
        /// 引数の拡張入力チャンネル数を使う拡張入力設定を生成する
        /// </summary>
        /// <param name="channelCount"></param>
        public HardwareExternalSetting(int channelCount)
        {
            // The array length equals channelCount and every slot holds a default channel. The
            // parameterless constructor leaves Channels null.
            this.Channels = new HardwareExternalChannelSetting[channelCount];

            for (int index = 0; index < channelCount; index++)
            {
                this.Channels[index] = new HardwareExternalChannelSetting();
            }
        }

        /// <summary>
        /// 引数のsourceから、destinationに拡張入力設定をコピーする
        /// </summary>
        /// <param name="source">入力元の拡張入力設定</param>
        /// <param name="destination">出力先の拡張入力設定</param>
        public static void Copy(HardwareExternalSetting source, HardwareExternalSetting destination)
        {
            // Values are written into the destination's existing channel objects, so no references
            // are shared. The loop uses the source length, so the destination needs at least as
            // many channels.
            destination.MonitorScaleFactor = source.MonitorScaleFactor;

            for (int ix = 0; ix < source.Channels.Length; ix++)
            {
                // CopyTo transfers every channel property, including the IsRangeChanged flag.
                source.Channels[ix].CopyTo(destination.Channels[ix]);
            }
        }

        /// <summary>
        /// 2つの設定間で使用チャンネル数に差異があるかを判定する
        /// </summary>
        /// <param name="setting1">判定対象設定１</param>
        /// <param name="setting2">判定対象設定２</param>
        /// <returns>差異ありの場合はtrue、差異無しの場合はfalse</returns>
        public static bool IsCHCountDifferent(HardwareExternalSetting setting1, HardwareExternalSetting setting2)
        {
            int rev1;
            int trig1;
            // Each setting is reduced to two counts, revolution channels and all other channels,
            // and the position of each type is ignored.
            setting1.GetChannelCount(out rev1, out trig1);

            int rev2;
            int trig2;
            setting2.GetChannelCount(out rev2, out trig2);

            // Only the totals are compared. For example, [Revolution, Trigger] against [Trigger,
            // Revolution] gives 1 and 1 on both sides and returns false, while
            // IsCHConstitutionDifferent returns true for the same pair.
            return ((rev1 != rev2) || (trig1 != trig2));
        }

        /// <summary>
        /// 2つの設定間で使用チャンネルの種別・数に差異があるかを判定する
        /// （回転入力、トリガ入力の数が互いの設定で異なる場合は差異があるとみなす）
        /// </summary>
        /// <param name="setting1">判定対象設定１</param>
        /// <param name="setting2">判定対象設定２</param>
        /// <returns>差異ありの場合はtrue、差異無しの場合はfalse</returns>
        public static bool IsCHConstitutionDifferent(HardwareExternalSetting setting1, HardwareExternalSetting setting2)
        {
            // The lengths are checked before the loop so that indexing setting2 cannot run past
            // the end of a shorter array.
            if (setting1.Channels.Count() != setting2.Channels.Count())
            {
                return true;
            }

            // チャンネル分ループ
            for (int index = 0; index < setting1.Channels.Count(); index++)
            {
                // チャンネル種別が異なっているか判定
                if (setting1.Channels[index].Type != setting2.Channels[index].Type)
                {
                    // The method returns at the first index whose Type differs, so the remaining
                    // channels are not examined.
                    return true;
                }
            }

            // This is reached only when both arrays are the same length with the same Type at
            // every index. Enabled, level, range and the other properties are not compared.
            return false;
        }

        /// <summary>
        /// 拡張入力のチャンネルタイプに点検し、回転チャンネルの数と、トリガチャンネルの数を出力する
        /// </summary>
        /// <param name="revChCount"></param>
        /// <param name="trigChCount"></param>
        private void GetChannelCount(out int revChCount, out int trigChCount)
        {
            revChCount = 0;
            // Both out values start at zero, so an empty Channels array yields 0 and 0.
            trigChCount = 0;

            // 回転数／トリガ入力のチャンネル数出し
            foreach (var channel in Channels)
            {
                // Any type other than Revolution is counted as a trigger channel.
                if (channel.Type == ExternalChannelType.Revolution)
                {
                    // Enabled and IsRecord are not checked, so disabled channels are counted too.
                    revChCount++;
                }
                else
                {
                    // Every channel falls into exactly one branch, so the two counts add up to
                    // Channels.Length. For example, ten channels with two of type Revolution give
                    // 2 and 8.
                    trigChCount++;
                }
            }
        }
    }
}
