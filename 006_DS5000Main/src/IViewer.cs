namespace DS5000Main
{
    /// <summary>
    /// Views switched by the main screen; InitializeProcess runs once, UpdateDisplay on each model
    /// refresh, PrepareDisplay before switching.
    /// </summary>
    public interface IViewer
    {
        /// <summary>
        /// 一度だけの初期化処理
        /// </summary>
        /// <param name="model"></param>
        void InitializeProcess(MainModel model);

        /// <summary>
        /// 画面の更新
        /// </summary>
        /// <param name="model"></param>
        void UpdateDisplay(MainModel model);

        /// <summary>
        /// 画面切替時の準備
        /// </summary>
        void PrepareDisplay();
    }
}
