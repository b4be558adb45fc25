/*
 * Keeps one monitoring record per frame, created up front and reached by frame index, plus one
 * chain-wide gap flag.
 */
namespace Zensatro.DS5000Control
{
    /// <summary>
    /// ハードウェアの監視状態(フレーム毎)
    /// </summary>
    internal class HardwareStatus
    {
        private readonly HardwareFrameStatus[] _frames;

        public HardwareStatus(int frameCount)
        {
            // Sized once. An index outside 0 to frameCount-1 throws from the indexer, and a
            // frameCount of 0 gives an empty array.
            _frames = new HardwareFrameStatus[frameCount];
            for (int i = 0; i < frameCount; i++)
            {
                // Each entry exists before use, so the indexer never yields null.
                _frames[i] = new HardwareFrameStatus();
            }
        }

        public HardwareFrameStatus this[int frameIndex]
        {
            get { return _frames[frameIndex]; }
        }

        /// <summary>フレームリンクのエラーカウントが増えた(データ欠損)</summary>
        public bool HasGap { get; set; }
    }

    /// <summary>
    /// 1フレームの監視状態
    /// </summary>
    internal class HardwareFrameStatus
    {
        public FanStatusKind FanStatus { get; set; }
        public PowerSupply PowerSupply { get; set; }
        public BatteryStatus BatteryStatus { get; set; }
        public int BatteryPower { get; set; }
        public int FrameLinkErrorCount1 { get; set; }
        public int FrameLinkErrorCount2 { get; set; }
    }
}
