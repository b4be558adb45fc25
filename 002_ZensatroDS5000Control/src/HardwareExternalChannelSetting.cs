// ------------------------------------------------------------------------------------------------
// [ファイル名] HardwareExternalChannelSetting.cs
// 拡張入力の回転設定情報を記述
// ------------------------------------------------------------------------------------------------
// 更新履歴
// YYYY-MM-DD | Ver  | 変更レコード
// 2016-11-21 | 2.00 | 新規作成
// ------------------------------------------------------------------------------------------------

using System;
namespace Zensatro.DS5000Control
{
    /// <summary>
    /// 拡張入力設定のクラス
    /// </summary>
    public class HardwareExternalChannelSetting
    {
        #region プロパティ
        /// <summary>
        /// 測定有効／無効の設定値を取得またはセットする
        /// true : 有効
        /// flase : 無効
        /// </summary>
        public bool Enabled { get; set; } = true;

        /// <summary>
        /// 解析値に取り込むか否かの設定値を取得／セットする
        /// true : する
        /// false : しない
        /// </summary>
        public bool IsRecord { get; set; } = true;

        /// <summary>
        /// 外部入力参照のチャンネルに割り当て可能な外部チャンネルタイプを取得する。
        /// 0:回転
        /// 1:トリガ
        /// </summary>
        public ExternalChannelType Type { get; set; }

        /// <summary>
        /// カップリング設定の設定値を取得／セットする
        /// false： DC
        /// true： AC
        /// </summary>
        public CouplingKind Coupling { get; set; } = CouplingKind.Dc;

        /// <summary>
        /// トリガスロープの設定値を取得／セットする
        /// </summary>
        public SlopeKind Slope { get; set; }

        /// <summary>
        /// レベルの設定値を取得／セットする
        /// －8～＋8（Ｖ）の設定値
        /// </summary>
        public float DetectionLevel { get; set; } = 0.2f;

        /// <summary>
        /// 回転係数の設定値を取得／セットする
        /// 修正回転係数は、外部入力パルスを除して回転数に変換するための係数です。 
        /// （入力周波数）＝（回転数／60）＊ｐｐｒ 
        /// （40）Hz＝（2400）／（60）＊（1） 
        /// ※ 入力信号は、ＴＴＬレベルの矩形波
        /// </summary>
        public float PlusPerRevolution { get; set; } = 1f;

        /// <summary>
        /// ヒス幅の設定値を取得／セットする
        /// </summary>
        public float Hysteresis { get; set; } = 0.5f;

        /// <summary>
        /// ハードウェア分周一次入力の設定値を取得／セットする
        /// </summary>
        public OnOff HardwareDivide { get; set; } 

        /// <summary>
        /// 回転計算分周二次入力の設定値を取得／セットする
        /// 入力信号は、ＴＴＬレベルの矩形波
        /// 
        ///                １ ＞ １ ＞ ２ ＞ ４ ＞ ６ ＞ １２ ＞ １８ ＞ ２４
        /// 入力パルス    ＋＋＋＋＋＋＋＋＋＋＋＋＋＊＋＋＋＋＋＋＋＋＋＊＋＋＋＋＋＋＋＋＋
        ///                                        
        /// 分周（出力）  ＋＋＋＋＋＋＋＋＋＋＋＋別＊＋＋＋＋＋＋＋＋＋＋別＊＋＋＋＋＋＋＋
        /// </summary>
        public int DividingCount { get; set; } = 1;

        /// <summary>
        /// 加速度ピックアップ用のＣＣＬＤ電源のＯＦＦ／ＯＮの設定値を取得／セットする
        /// </summary>
        public OnOff CCLD { get; set; } 

        /// <summary>
        /// 拡張チャンネルレンジを設定する。
        /// 
        /// 0～15 の設定値。(単位:Ｖ)
        /// 0V : 0x00
        /// 1V : 0x01
        /// ： ： ：
        /// 5V : 0x05
        /// 10V : 0x06
        /// 20V : 0x07
        /// 30V : 0x08 
        /// 50V : 0x09
        /// 100V : 0x0A
        /// 200V : 0x0B
        /// 300V : 0x0C
        /// 500V : 0x0D
        /// －5～+5V : 0x0F
        /// </summary>
        public int AnalogRange { get; set; } = 30;

        /// <summary>
        /// AnalogRangeが変更されたか判定する
        /// </summary>
        public bool IsRangeChanged { get; set; } = true;
        #endregion

        /// <summary>
        /// 設定値の値をコピーする
        /// </summary>
        /// <param name="destination"> コピー先の設定インスタンス</param>
        public void CopyTo(HardwareExternalChannelSetting destination)
        {
            // The copy covers every property, including the IsRangeChanged flag, so a copied
            // channel keeps its pending change state.
            destination.Enabled = this.Enabled;
            destination.IsRecord = this.IsRecord;
            destination.Type = this.Type;
            destination.Coupling = this.Coupling;
            destination.Slope = this.Slope;
            destination.DetectionLevel = this.DetectionLevel;
            destination.PlusPerRevolution = this.PlusPerRevolution;
            destination.Hysteresis = this.Hysteresis;
            destination.HardwareDivide = this.HardwareDivide;
            destination.DividingCount = this.DividingCount;
            destination.CCLD = this.CCLD;
            destination.AnalogRange = this.AnalogRange;
            destination.IsRangeChanged = this.IsRangeChanged;
        }
    }
}
