// ------------------------------------------------------------------------------------------------
// [ファイル名] CommonCondition.cs
// 解析設定情報関連のクラスを定義しています
// ------------------------------------------------------------------------------------------------
// 更新履歴
// YYYY-MM-DD | Ver  | 変更レコード
// 2016-11-21 | 2.00 | 新規作成
// ------------------------------------------------------------------------------------------------
namespace Zensatro.DS5000Control
{
    /// <summary>
    /// 解析条件情報のクラスです。
    /// </summary>
    public class CommonCondition
    {
        // ------ メンバー変数 ----------------------------------------------------------------
        /// <summary>
        /// 解析スタート時に信号出力(SIG)を自動でONにする機能の設定を取得／設定する
        /// </summary>
        public SignalOutOutput SigOutAutoOnOff{ get; set; }
        
        /// <summary>
        /// トリガA通常トリガのソースとチャンネルを設定する。
        /// 
        ///  0(0x0）: トリガをDISABLEにする（TrigOnOffと同等）
        ///  1(0x1）: トリガをアナログ入力1のCH1の信号にする
        ///  2(0x2）: トリガをアナログ入力1のCH2の信号にする
        ///  3(0x4）: トリガをアナログ入力1のCH3の信号にする
        ///  4(0x8）: トリガをアナログ入力1のCH4の信号にする
        ///  5(0x10）: トリガをアナログ入力2のCH1の信号にする
        ///  6(0x20）: トリガをアナログ入力2のCH2の信号にする
        ///  7(0x40）: トリガをアナログ入力2のCH3の信号にする
        ///  8(0x80）: トリガをアナログ入力2のCH4の信号にする
        ///  9(0x100）: トリガをアナログ入力3のCH1の信号にする
        /// 10(0x200）: トリガをアナログ入力3のCH2の信号にする
        /// 11(0x400）: トリガをアナログ入力3のCH3の信号にする
        /// 12(0x800）: トリガをアナログ入力3のCH4の信号にする
        /// 13(0x1000）: トリガをアナログ入力4のCH1の信号にする
        /// 14(0x2000）: トリガをアナログ入力4のCH2の信号にする
        /// 15(0x4000）: トリガをアナログ入力4のCH3の信号にする
        /// 16(0x8000）: トリガをアナログ入力4のCH4の信号にする
        /// 17(0x10000）: トリガを拡張入力1のCH301,CH302の信号にする
        /// 18(0x20000）: トリガを拡張入力2のCH303,CH304の信号にする
        /// 19(0x40000）: トリガを拡張入力3のCH305,CH306の信号にする
        /// 20(0x80000）: トリガを拡張入力4のCH307,CH308の信号にする
        /// 21(0x100000）: トリガを拡張入力5のCH309,CH310の信号にする
        /// 22(0x200000）: トリガを拡張入力6のCH311,CH312の信号にする
        /// </summary>
        public int TrigCh{ get; set; }

        /// <summary>
        /// 拡張チャンネルに発生させる外部トリガを設定を設定する。
        /// 
        ///  0(0x01）：トリガを拡張入力1のCH301、CH302の信号にする
        ///  1(0x02）：トリガを拡張入力2のCH303、CH304の信号にする
        ///  2(0x04）：トリガを拡張入力3のCH305、CH306の信号にする
        ///  3(0x08）：トリガを拡張入力4のCH307、CH308の信号にする
        ///  4(0x10）：トリガを拡張入力5のCH309、CH310の信号にする
        ///  5(0x20）：トリガを拡張入力6のCH311、CH312の信号にする
        /// </summary>
        public int ExternalTrigCh { get; set; }

        /// <summary>
        /// トリガA通常トリガのレベルを全レンジ（A/D入力値範囲）に対する割合（％）で設定・取得する。
        /// -100～100で設定・取得する。単位は%。
        /// </summary>
        public double TrigLevelPercent{get;set;} = 5.0;

        /// <summary>
        /// トリガA通常トリガのポイント（プリ・ポストトリガの比率）を設定・取得する。
        /// -100～100で設定・取得する。単位は%。
        /// </summary>
        public int TrigPosition{get;set;} = -32;

        /// <summary>
        /// トリガAスロープを設定・取得する。
        /// </summary>
        public SlopeKind TrigSlope{get;set;}

        /// <summary>
        /// サンプリング周波数を設定・取得する。
        /// </summary>
        public double SamplingFreq{get;set;} = 51200;

        /// <summary>
        /// 解析時間を設定・取得する。
        /// 続けて計測する時間（AVGの場合は指数平均時間）を設定する。単位はsec。
        /// </summary>
        public double MeasurementTime{get;set;} = 4.0;

        /// <summary>
        /// 平均回数・スペクトラム回数を設定・取得する。
        /// 1(exponential)～10000
        /// </summary>
        public long MeasurementCount{get;set;} = 10000;

        /// <summary>
        /// 計測モードを設定・取得する。
        /// </summary>
        public MeasMode MeasurementMode{get;set;}

        /// <summary>
        /// 解析時にトリガを効かせるかを切替える
        /// </summary>
        public bool TrigOnOff { get; set; }

        /// <summary>
        /// トリガソースを設定する
        /// </summary>
        public TriggerSourceKind TriggerSource { get; set; }

        /// <summary>
        /// データバッファのサイズを設定・取得する
        /// サンプル数
        /// </summary>
        public int DataBufferSize{get;set;} = DS5000ControlConstants.ANA_TRANSMITTER_BUFSIZE; 

        /// <summary>
        /// 引数のオリジナルからのデータをコピーする
        /// </summary>
        /// <param name="original">オリジナル</param>
        public void CopyFrom(CommonCondition original)
        {
            // Every property is assigned by value; the types copied are value types, so no state
            // is shared with the original.
            this.SigOutAutoOnOff = original.SigOutAutoOnOff;
            this.TrigCh = original.TrigCh;
            this.ExternalTrigCh = original.ExternalTrigCh;
            this.TrigLevelPercent = original.TrigLevelPercent;
            this.TrigPosition = original.TrigPosition;
            this.TrigSlope = original.TrigSlope;
            this.SamplingFreq = original.SamplingFreq;
            this.MeasurementTime = original.MeasurementTime;
            this.MeasurementCount = original.MeasurementCount;
            this.MeasurementMode = original.MeasurementMode;
            this.TrigOnOff = original.TrigOnOff;
            this.TriggerSource = original.TriggerSource;
            // DataBufferSize must be copied as well, or ExistsDataBufferAffectedChange would
            // report a change between a condition and its own copy.
            this.DataBufferSize = original.DataBufferSize;
        }
    }
}
