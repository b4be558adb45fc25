/*
 * Exposes UpdateModel's progress values to the update window and turns its two commands into model
 * calls. Four ReactiveProperties are kept in two-way sync with the model. OKCommand and
 * CloseUpdateWindowCommand each reach a different controller method through the model.
 */
using System;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;

namespace DS5000Update
{
    /// <summary>
    /// UpdateCMPウィンドウ用ViewModelクラス
    /// </summary>
    public class UpdateViewModel : ViewModelBase
    {
        /// <summary>
        /// Null when the parameterless constructor is used. In that case the properties keep their
        /// initializer values (0, 0, null, false) and neither command is subscribed.
        /// </summary>
        private UpdateModel _model;

        #region プロパティ
        /// <summary>
        /// 合計フレーム数
        /// </summary>
        public ReactiveProperty<int> FrameCount { get; set; } = new ReactiveProperty<int>();

        /// <summary>
        /// 完了フレーム数
        /// </summary>
        public ReactiveProperty<int> FinishedFrameCount { get; set; } = new ReactiveProperty<int>();

        /// <summary>
        /// 更新状況
        /// </summary>
        public ReactiveProperty<string> UpdateStatus { get; set; } = new ReactiveProperty<string>();

        /// <summary>
        /// 更新状態
        /// </summary>
        public ReactiveProperty<bool> IsUpdating { get; set; } = new ReactiveProperty<bool>();



        /// <summary>
        /// OKボタン押下用
        /// </summary>
        public ReactiveCommand OKCommand { get; } = new ReactiveCommand();

        /// <summary>
        /// アップデートウィンドウを閉じる
        /// </summary>
        public ReactiveCommand CloseUpdateWindowCommand { get; } = new ReactiveCommand();

        #endregion


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UpdateViewModel()
        {
         
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="model">モデル</param>
        public UpdateViewModel(UpdateModel model)
        {
            // Must be assigned before registration, because both registration methods read _model.
            _model = model;
            RegisterReactiveProperty();
            RegisterEvent();
        }

        /// <summary>
        /// リアクティブ プロパティ登録の設定
        /// </summary>
        private void RegisterReactiveProperty()
        {
            // Each view property is synchronized with the model, including FinishedFrameCount.
            FrameCount = _model.ToReactivePropertyAsSynchronized(m => m.FrameCount).AddTo(Disposable);
            FinishedFrameCount = _model.ToReactivePropertyAsSynchronized(m => m.FinishedFrameCount).AddTo(Disposable);
            UpdateStatus = _model.ToReactivePropertyAsSynchronized(m => m.UpdateStatus).AddTo(Disposable);
            // The view first sees true here, because UpdateModel's constructor sets it. It sees
            // false once the model's ShowUpdateResult runs.
            IsUpdating = _model.ToReactivePropertyAsSynchronized(m => m.IsUpdating).AddTo(Disposable);
        }

        /// <summary>
        /// イベント通知登録の設定
        /// </summary>
        private void RegisterEvent()
        {
            // OKボタン押下
            OKCommand.Subscribe(_ =>
            {
                // OK goes through UpdateModel.Close to the controller's CloseUpdateWindow.
                _model.Close();
            }).AddTo(Disposable);

            // Closeボタン押下時
            CloseUpdateWindowCommand.Subscribe(_ =>
            {
                // Despite its name, this command does not close anything itself. It reaches the
                // controller's ChancelGetUpdateResult through UpdateModel.CloseUpdateWindow.
                _model.CloseUpdateWindow();
            }).AddTo(Disposable);

        }
    }
}
