/*
 * Holds the state of the update progress window: total frames, completed frames, a status text and
 * an updating flag. It passes the window's close requests on to DS5000UpdateController. A new
 * instance starts in the updating state. ShowUpdateResult ends that state by clearing the flag and
 * choosing one of two status texts from the result flag.
 */
using Reactive.Bindings;

namespace DS5000Update
{
    /// <summary>
    /// UpdateCMPウィンドウ用Modelクラス
    /// </summary>
    public class UpdateModel : BindableBase
    {
        /// <summary>
        /// Both close paths call into this controller, so it must not be null when Close or
        /// CloseUpdateWindow runs.
        /// </summary>
        private DS5000UpdateController _ds5000UpdateController;

        private int _frameCount;
        private int _finishedFrameCount;
        private string _updateStatus;
        private bool _isUpdating;
        /// <summary>
        ///　合計フレーム数取得
        /// </summary>
        public int FrameCount
        {
            get
            {
                return _frameCount;
            }
            set
            {
                // SetProperty goes through the base class, so the synchronized FrameCount in
                // UpdateViewModel can follow the change.
                SetProperty(ref _frameCount, value);
            }
        }

        /// <summary>
        /// 完了フレーム数取得
        /// </summary>
        public int FinishedFrameCount
        {
            get
            {
                return _finishedFrameCount;
            }
            set
            {
                SetProperty(ref _finishedFrameCount, value);
            }
        }

        /// <summary>
        /// 更新状況取得
        /// </summary>
        public string UpdateStatus
        {
            get
            {
                return _updateStatus;
            }
            set
            {
                SetProperty(ref _updateStatus, value);
            }
        }

        /// <summary>
        /// アップデート状況
        /// </summary>
        public bool IsUpdating
        {
            get { return _isUpdating; }
            set { SetProperty(ref _isUpdating, value); }
        }

        /// <summary>
        /// 更新結果を表示
        /// </summary>
        /// <param name="updateInfoItems">更新情報</param>
        /// <param name="updateResult">result</param>
        public void ShowUpdateResult(UpdateInformation[] updateInfoItems, bool updateResult)
        {
            // The flag is cleared before the status text is chosen, so both the success branch and
            // the failure branch leave the window out of the updating state.
            IsUpdating = false;

            //　アップデートが成功した
            if(updateResult == true)
            {
                // A true result picks the success text and returns early. A false result falls
                // through to the failure text below.
                UpdateStatus = Properties.DS5000Update.UI_DSCF20_01_023;
                return;
            }
            UpdateStatus = Properties.DS5000Update.UI_DSCF20_01_014;
        }

        /// <summary>
        /// Closeボタン押下
        /// </summary>
        public void Close()
        {
            // Close asks the controller to close the update window. CloseUpdateWindow below asks
            // it to stop fetching update results instead. The view model wires them to separate
            // commands.
            _ds5000UpdateController.CloseUpdateWindow();
        }

        /// <summary>
        /// Updateウィンドウ閉じる前に処理
        /// </summary>
        public void CloseUpdateWindow()
        {
            _ds5000UpdateController.ChancelGetUpdateResult();
        }

        public UpdateModel(DS5000UpdateController dS5000UpdateController)
        {
            _ds5000UpdateController = dS5000UpdateController;

            // A new model therefore reports IsUpdating as true until ShowUpdateResult is called.
            IsUpdating = true;
        }

        /// <summary>
        /// UPDATEボタン押下
        /// </summary>
        public void Update()
        {
        }
    }
}
