// ------------------------------------------------------------------------------------------------
// [ファイル名] ChannelCondition.cs
// ------------------------------------------------------------------------------------------------
// 更新履歴
// YYYY-MM-DD | Ver  | 変更レコード
// 2016-11-21 | 2.00 | 新規作成
// ------------------------------------------------------------------------------------------------
namespace Zensatro.DS5000Control
{
    /// <summary>
    /// チャンネル情報のクラスです。
    /// </summary>
    public class ChannelCondition
    {
        // ------ メンバー変数 ----------------------------------------------------------------
        /// <summary>
        /// チャンネルレンジを設定・取得する。
        /// 
        /// 0x00～0x1f の設定値。
        /// +5V : 0x00
        /// +10V : 0x01
        /// ： ： ：
        /// ±5V : 0x1c
        /// ±10V : 0x1d
        /// ： ： ：
        /// </summary>
        public int AnalogRange{get;set;}

        /// <summary>
        /// チャンネルのＯＮ・ＯＦＦを設定・取得する。
        /// </summary>
        public bool Enabled{get;set;} = true;

        /// <summary>
        /// 極性反転をＯＮ・ＯＦＦを設定・取得する。
        /// </summary>
        public bool ReversalOnOff{get;set;}

        /// <summary>
        /// 電圧単位変換設定
        /// </summary>
        public double EUPerVolt{get;set;} = 1.0;

        /// <summary>
        /// 信号に対するゲイン設定
        /// </summary>
        public double Gain{get;set;} = 1.0;

        /// <summary>
        /// 引数のオリジナルからのデータをコピーする
        /// </summary>
        /// <param name="original">オリジナル</param>
        public void CopyFrom(ChannelCondition original)
        {
            // Every ChannelCondition property is copied, so a new property must be added here too
            // or copies will silently keep its default.
            this.AnalogRange = original.AnalogRange;
            this.Enabled = original.Enabled;
            this.EUPerVolt = original.EUPerVolt;
            this.Gain = original.Gain;
            this.ReversalOnOff = original.ReversalOnOff;
        }
    }
}
