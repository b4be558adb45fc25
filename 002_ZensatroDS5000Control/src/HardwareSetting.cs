// ------------------------------------------------------------------------------------------------
// [ファイル名] HardwareSetting.cs
// ハードウェア設定情報のクラスを記述します。
// ------------------------------------------------------------------------------------------------
// 更新履歴
// YYYY-MM-DD | Ver  | 変更レコード
// 2016-11-21 | 2.00 | 新規作成
// ------------------------------------------------------------------------------------------------


namespace Zensatro.DS5000Control
{
    /// <summary>
    /// ハードウェア設定情報のクラス
    /// </summary>
    class HardwareSetting
    {
        #region プロパティ
        /// <summary>
        /// 入力要素のハードウェア設定情報を取得またはセットする
        /// </summary>
        public HardwareInputSetting InputSetting { get; set; }

        /// <summary>
        /// 拡張入力要素のハードウェア設定情報を取得またはセットする
        /// </summary>
        public HardwareExternalSetting ExternalSetting { get; set; } = new HardwareExternalSetting(DS5000ControlConstants.MAX_EXTERNAL_CHANNEL_COUNT);
        #endregion

    }
}
