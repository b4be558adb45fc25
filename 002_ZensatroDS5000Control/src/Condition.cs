// ------------------------------------------------------------------------------------------------
// [ファイル名] Condition.cs
// ------------------------------------------------------------------------------------------------
// 更新履歴
// YYYY-MM-DD | Ver  | 変更レコード
// 2016-11-16 | 2.00 | 新規作成
// ------------------------------------------------------------------------------------------------
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Zensatro.DS5000Control
{
    #region Condition
    /// <summary>
    /// 解析条件のチャンネル情報と入力条件情報を合わせた条件クラスです。
    /// </summary>
    public class Condition
    {
        /// <summary>
        /// The constructor does nothing. The property initialisers give a new Condition a default
        /// CommonCondition and two empty lists, which CreateCh, CreateSigOutCh or CopyFrom then
        /// fill.
        /// </summary>
        public Condition()
        {
        }

        /// <summary>
        /// 解析条件情報を取得しまたは設定する
        /// </summary>
        public CommonCondition CommonCondition { get; set; } = new CommonCondition();

        /// <summary>
        /// チャンネル情報のリストを取得またはセットする
        /// </summary>
        public List<ChannelCondition> ChannelConditionList { get; set; } = new List<ChannelCondition>();

        /// <summary>
        /// 信号出力の条件情報のリストを取得／セットする
        /// </summary>
        public List<SigOutCondition> SigOutConditionList { get; set; } = new List<SigOutCondition>();

        /// <summary>
        /// チャンネル条件クラスのリストを作成する
        /// </summary>
        /// <param name="channelCount">作成するチャンネル数を仕様する。</param>
        public void CreateCh(int channelCount)
        {
            // Clearing first makes a repeated call replace the list rather than append to it. A
            // count of zero or less leaves the list empty.
            ChannelConditionList.Clear();
            for (int ix = 0; ix < channelCount; ix++)
            {
                // Each entry starts with the defaults: enabled, EUPerVolt 1.0 and Gain 1.0.
                ChannelConditionList.Add(new ChannelCondition());
            }
        }

        /// <summary>
        /// チャンネルの有効／無効設定情報をBitArrayで返す
        /// </summary>
        /// <returns></returns>
        public BitArray GetChannelEnabled()
        {
            int chCount = ChannelConditionList.Count;
            // Bit ix mirrors the Enabled flag of entry ix. For example, three channels with the
            // second disabled give true, false, true.
            var ret = new BitArray(chCount);

            for (int ix = 0; ix < chCount; ix++)
            {
                ret[ix] = ChannelConditionList[ix].Enabled;
            }
            return ret;
        }

        /// <summary>
        /// 信号出力条件リストを作成する
        /// </summary>
        /// <param name="channelCount"></param>
        public void CreateSigOutCh(int channelCount)
        {
            // Like CreateCh, this rebuilds the list from scratch, so earlier signal output
            // settings are discarded.
            SigOutConditionList.Clear();
            for (int ix = 0; ix < channelCount; ix++)
            {
                SigOutConditionList.Add(new SigOutCondition());
            }
        }

        /// <summary>
        /// 引数のオリジナルからのデータをコピーする
        /// </summary>
        /// <param name="original">オリジナル</param>
        public void CopyFrom(Condition original)
        {
            // The common settings are copied field by field into the existing CommonCondition, so
            // this object keeps its own instance instead of sharing the original's.
            this.CommonCondition.CopyFrom(original.CommonCondition);

            // チャンネル条件リスト
            this.ChannelConditionList.Clear();
            // The list is rebuilt with new ChannelCondition objects, so later edits to the copy do
            // not reach the original's entries.
            for (int ix = 0; ix < original.ChannelConditionList.Count(); ix++)
            {
                this.ChannelConditionList.Add(new ChannelCondition());
                // The entry just added sits at index ix because the list was cleared before the
                // loop.
                this.ChannelConditionList[ix].CopyFrom(original.ChannelConditionList[ix]);
            }

            // 信号出力条件リスト
            this.SigOutConditionList.Clear();
            for(int ix = 0; ix< original.SigOutConditionList.Count();ix ++)
            {
                this.SigOutConditionList.Add(new SigOutCondition());
                // The copy is made into a fresh object, as for channels, so no SigOutCondition
                // instance is shared between the two Conditions.
                this.SigOutConditionList[ix].CopyFrom(original.SigOutConditionList[ix]);
            }
        }

        /// <summary>
        /// 条件に変更が存在するか判定する
        /// </summary>
        /// <param name="original"></param>
        /// <returns></returns>
        public bool ExistsDataBufferAffectedChange(Condition original)
        {
            // 計測条件のデータバッファサイズが異なっている場合は、データバッファを生成しなおす項目と判定
            bool changed = (!CommonCondition.DataBufferSize.Equals(original.CommonCondition.DataBufferSize));

            // Only DataBufferSize is compared. A change to channels, sampling frequency or any
            // other field still returns false.
            return changed;
        }
    }
    #endregion
}
