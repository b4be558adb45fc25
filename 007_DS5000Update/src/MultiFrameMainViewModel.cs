/*
 * Binds the main window to a MultiFrameMainModel, which holds all the state and logic. Each scalar
 * ReactiveProperty is kept in two-way sync with the model property of the same name. The hardware
 * and detail lists are read-only mirrors of the model's collections. Each command passes a button
 * press or grid event to one model method with no argument. Everything is created in the
 * constructor that takes a model, and each binding and subscription is added to Disposable so they
 * are released as a group.
 */
using System;
using System.Windows;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;

namespace DS5000Update
{
    /// <summary>
    /// Mainウィンドウ用ViewModel
    /// </summary>
    public class MultiFrameMainViewModel : ViewModelBase
    {
        /// <summary>
        /// Set only by the constructor that takes a model. With the parameterless constructor it
        /// stays null, no property is linked to anything, and no command is subscribed, so pressing
        /// a button does nothing.
        /// </summary>
        private MultiFrameMainModel _model;

        #region プロパティ

        /// <summary>
        /// ハードウェア情報
        /// </summary>
        public ReadOnlyReactiveCollection<DataGridSettings> HardwareInfoItems { get; private set; }

        /// <summary>
        /// 詳細情報
        /// </summary>
        public ReadOnlyReactiveCollection<DetailSettings> DetailInfoItems { get; private set; }

        /// <summary>
        /// 選択inndex
        /// </summary>
        public ReactiveProperty<int> SelectedIndex { get; set; } = new ReactiveProperty<int>();

        /// <summary>
        /// 入力ユニットチャンネル数
        /// </summary>
        public ReactiveProperty<string> InputChannelCount { get; set; } = new ReactiveProperty<string>();

        /// <summary>
        /// 外部ユニットチャンネル数
        /// </summary>
        public ReactiveProperty<string> ExternalChannelCount { get; set; } = new ReactiveProperty<string>();

        /// <summary>
        /// 出力ユニットチャンネル数
        /// </summary>
        public ReactiveProperty<string> OutputChannelCount { get; set; } = new ReactiveProperty<string>();

        /// <summary>
        /// IPアドレス
        /// </summary>
        public ReactiveProperty<string> IPAddress { get; set; } = new ReactiveProperty<string>();

        /// <summary>
        /// Application Version
        /// </summary>
        public ReactiveProperty<string> ApplicationVersion { get; set; } = new ReactiveProperty<string>();

        /// <summary>
        /// DSP version
        /// </summary>
        public ReactiveProperty<string> DspVersion { get; set; } = new ReactiveProperty<string>();

        /// <summary>
        /// Applications Update選択
        /// </summary>
        public ReactiveProperty<bool> IsApplicationEnabledUpdate { get; set; } = new ReactiveProperty<bool>();

        /// <summary>
        /// Dsp Update選択
        /// </summary>
        public ReactiveProperty<bool> IsDspEnabledUpdate { get; set; } = new ReactiveProperty<bool>();

        /// <summary>
        /// データグリッドの項目を変更した時のイベント用
        /// </summary>
        public ReactiveCommand DatagridSelectedChangedCommand { get; } = new ReactiveCommand();

        /// <summary>
        /// 同一IPアドレスを接続した時の処理用
        /// </summary>
        public ReactiveCommand UpdateInformationCommand { get; } = new ReactiveCommand();

        /// <summary>
        /// UPDATEボタン押下用
        /// </summary>
        public ReactiveCommand UpdateCommand { get; } = new ReactiveCommand();

        /// <summary>
        /// ALL UPDATEボタン押下用
        /// </summary>
        public ReactiveCommand AllUpdateCommand { get; } = new ReactiveCommand();
        
        /// <summary>
        /// CANCELボタン押下用
        /// </summary>
        public ReactiveCommand CancelCommand { get; } = new ReactiveCommand();

        #endregion


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MultiFrameMainViewModel()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="model">モデル</param>
        public MultiFrameMainViewModel(MultiFrameMainModel model)
        {
            // _model must be assigned before the two registration calls because both read it.
            // Passing null makes RegisterReactiveProperty throw.
            _model = model;
            RegisterReactiveProperty();
            RegisterEvent();
        }

        /// <summary>
        /// リアクティブ プロパティ登録の設定
        /// </summary>
        private void RegisterReactiveProperty()
        {
            // Replaces the instance made by the property initializer with one that syncs both
            // ways. A change raised by the model updates the view, and a value set from the view
            // is written back. For example, setting SelectedIndex.Value to 2 writes 2 to
            // _model.SelectedIndex.
            SelectedIndex = _model.ToReactivePropertyAsSynchronized(m => m.SelectedIndex).AddTo(Disposable);
            InputChannelCount = _model.ToReactivePropertyAsSynchronized(m => m.InputChannelCount).AddTo(Disposable);
            ExternalChannelCount = _model.ToReactivePropertyAsSynchronized(m => m.ExternalChannelCount).AddTo(Disposable);
            OutputChannelCount = _model.ToReactivePropertyAsSynchronized(m => m.OutputChannelCount).AddTo(Disposable);
            IPAddress = _model.ToReactivePropertyAsSynchronized(m => m.IPAddress).AddTo(Disposable);
            ApplicationVersion = _model.ToReactivePropertyAsSynchronized(m => m.ApplicationVersion).AddTo(Disposable);
            DspVersion = _model.ToReactivePropertyAsSynchronized(m => m.DspVersion).AddTo(Disposable);
            IsApplicationEnabledUpdate = _model.ToReactivePropertyAsSynchronized(m => m.IsApplicationEnabledUpdate).AddTo(Disposable);
            IsDspEnabledUpdate = _model.ToReactivePropertyAsSynchronized(m => m.IsDspEnabledUpdate).AddTo(Disposable);

            // The two collections are wrapped read-only, so the view sees items the model adds or
            // removes but cannot change the list itself. Unlike the scalar properties they have no
            // initializer, so they stay null when there is no model.
            HardwareInfoItems = _model.HardwareInfoItems.ToReadOnlyReactiveCollection().AddTo(Disposable);
            DetailInfoItems = _model.DetailInfoItems.ToReadOnlyReactiveCollection().AddTo(Disposable);
        }

        /// <summary>
        /// イベント通知登録の設定
        /// </summary>
        private void RegisterEvent()
        {
            // データグリッドの項目を変更
            DatagridSelectedChangedCommand.Subscribe(_ =>
            {
                // Only forwards to the model. The command parameter is ignored here and in every
                // handler below.
                _model.DatagridSelectedChanged();
            }).AddTo(Disposable);

            // 同一IPアドレスを接続した時
            UpdateInformationCommand.Subscribe(_ =>
            {
                _model.UpdateInformation();
            }).AddTo(Disposable);

            // UPDATEボタン押下時
            UpdateCommand.Subscribe(_ =>
            {
                // UPDATE and ALL UPDATE call separate model methods, and the model decides what
                // each one does.
                _model.Update();
           
            }).AddTo(Disposable);

            // ALL UPDATEボタン押下時
            AllUpdateCommand.Subscribe(_ =>
            {
                _model.AllUpdate();
            }).AddTo(Disposable);

            // CANCELボタン押下時
            CancelCommand.Subscribe(_ =>
            {
                // Subscribed last; like the other four commands it is added to Disposable, so all
                // command handlers are released together with the synchronized properties.
                _model.Cancel();
            }).AddTo(Disposable);
        }
    }
}
