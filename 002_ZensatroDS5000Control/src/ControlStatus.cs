namespace Zensatro.DS5000Control
{
    /// <summary>
    /// 計測制御の状態
    /// </summary>
    internal class ControlStatus
    {
        /// <summary>計測状態(停止から始まる)</summary>
        public MeasState MeasState { get; set; } = MeasState.Stop;

        /// <summary>DoStartから読み出したデータの経過時間[s]</summary>
        public double CurrentTime { get; set; }
    }
}
