// ------------------------------------------------------------------------------------------------
// [ファイル名] SigOutCondition.cs
// 信号出力のチャンネル設定情報を記述します。
// ------------------------------------------------------------------------------------------------
// 更新履歴
// YYYY-MM-DD | Ver  | 変更レコード
// 2016-11-21 | 2.00 | 新規作成
// ------------------------------------------------------------------------------------------------
namespace Zensatro.DS5000Control
{
    /// <summary>
    /// 信号出力のチャンネル設定情報
    /// </summary>
    public class SigOutCondition
    {
        /// <summary>
        /// 出力のＯＮ・ＯＦＦを設定・取得する
        /// </summary>
        public OnOff Enabled { get; set; } = OnOff.On;

        /// <summary>
        /// 信号出力の振幅値を設定・取得する
        /// </summary>
        public float SignalAmplitude { get; set; } = 1.0f;

        /// <summary>
        /// 信号出力のDCオフセット値を設定・取得する
        /// </summary>
        public float DCOffset { get; set; }

        /// <summary>
        /// 引数のオリジナルからのデータをコピーする
        /// </summary>
        /// <param name="original">オリジナル</param>
        public void CopyFrom(SigOutCondition original)
        {
            // All three output settings are copied; the copy starts from On and an amplitude of
            // 1.0 only until this runs.
            this.Enabled = original.Enabled;
            this.SignalAmplitude = original.SignalAmplitude;
            this.DCOffset = original.DCOffset;
        }
    }
}
