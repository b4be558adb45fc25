// ------------------------------------------------------------------------------------------------
// [ファイル名] HardwareInputChannelSetting.cs
// チャンネル設定のクラスを記述します。
// ------------------------------------------------------------------------------------------------
// 更新履歴
// YYYY-MM-DD | Ver  | 変更レコード
// 2016-11-21 | 2.00 | 新規作成
// ------------------------------------------------------------------------------------------------

namespace Zensatro.DS5000Control
{
    /// <summary>
    /// 入力設定情報のチャンネル情報のクラスです。
    /// 設定変更時に変更されたかフラグを追加している
    /// </summary>
    public class HardwareInputChannelSetting
    {
        #region プロパティ
        /// <summary>
        /// 入力設定情報 有効（ＯＮ）／無効（ＯＦＦ）
        /// </summary>
        public OnOff Enabled { get; set; } = OnOff.On;

        /// <summary>
        /// 入力設定情報 カップリング
        /// </summary>
        public CouplingKind Coupling { get; set; } 
        /// <summary>
        /// CCLD
        /// </summary>
        public OnOff CCLD { get; set; } 
        /// <summary>
        /// アナログフィルタ
        /// </summary>
        public AnalogFilterKind AnalogFilter { get; set; } = AnalogFilterKind.Flat;
        /// <summary>
        /// チャンネル有効設定が変更されたか
        /// </summary>
        public bool IsEnbaledChanged { get; set; } = true;
        /// <summary>
        ///　CCLD設定が変更されたか
        /// </summary>
        public bool IsCCLDChanged { get; set; } = true;
        /// <summary>
        ///　カップル設定が変更されたか
        /// </summary>
        public bool IsCoupleChanged { get; set; } = true;
        /// <summary>
        /// 周波数フィルタ設定が変更されたか
        /// </summary>
        public bool IsFilterChanged { get; set; } = true;
        /// <summary>
        /// 測定レンジが変更されたか
        /// </summary>
        public bool IsRangeChanged { get; set; } = true;
        /// <summary>
        /// アナログレンジ
        /// 内部的にはレンジ種別のインデックス【lowset = 0x00、lowest = 0x01】 (※注意 0.909までのライブラリ版数は非公開であったため一般公開前にレンジインデックスの仕様が変更となっているため100LSBのみ対応)
        /// </summary>
        public int AnalogRange { get; set; }
        #endregion

        #region public メソッド

        /// <summary>
        ///　ゼロ点校正を呼ぶ条件に半数する設定があるか判定
        /// </summary>
        /// <returns>ゼロ点校正を実施条件に該当する。</returns>
        public bool IsExecuteZeroCalibration()
        {
            // 内部的に設定を保持している変数を評価、
            // CCLD設定、カップル設定、周波数フィルタ設定、レンジ設定が変更になっているか評価
            return IsCCLDChanged || IsCoupleChanged || IsFilterChanged || IsRangeChanged;
        }

        /// <summary>
        /// 引数のdestinationに設定値をコピーする
        /// </summary>
        /// <param name="destination">設定値のコピー先</param>
        public void CopyTo(HardwareInputChannelSetting destination)
        {
            // Settings are copied first and the change flags after them, so the destination
            // reports the same pending zero calibration as this object.
            destination.Enabled = this.Enabled;
            destination.Coupling = this.Coupling;
            destination.CCLD = this.CCLD;
            destination.AnalogFilter = this.AnalogFilter;
            destination.AnalogRange = this.AnalogRange;
            // 変更状態もコピーする
            destination.IsEnbaledChanged = this.IsEnbaledChanged;
            // The enable flag is copied too, even though IsExecuteZeroCalibration does not look at
            // it.
            destination.IsCCLDChanged = this.IsCCLDChanged;
            destination.IsCoupleChanged = this.IsCoupleChanged;
            destination.IsFilterChanged = this.IsFilterChanged;
            destination.IsRangeChanged = this.IsRangeChanged;
        }
        #endregion
    }
}
