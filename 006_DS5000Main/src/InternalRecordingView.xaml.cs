/*
 * Shows the internal recording screen from a MainModel: the state text, elapsed time, file name,
 * frequency range, file count, per-channel level meters and which buttons are enabled. The
 * constructor and each later UpdateDisplay call copy the model's recording state and storage flag
 * into the view, then refresh the buttons, labels, level monitor and popup data in that order. The
 * Start and Stop buttons send a "BraroLixSet" command through the CommandManager instance, with a
 * numeric code chosen from the current state. Clicking the recording time opens a popup built on
 * the shared _popupInfo object.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using DS50RecordCondition;
using RenveLin;
using static RenveLin.CommonDefine50;

namespace DS5000Main
{
    public partial class InternalRecordingView : IViewer, INotifyPropertyChanged
    {
        private RecordingState _recordingState;
        /// <summary>
        /// Cached by UpdateDisplay and read only when Start is clicked, so it holds the value from
        /// the last refresh.
        /// </summary>
        private bool _targetStorageExists;

        public RecordingState RecordingState
        {
            get { return _recordingState; }
            set
            {
                // Raises PropertyChanged on every assignment, even when the value is unchanged, so
                // each UpdateDisplay call notifies listeners.
                _recordingState = value;
                OnPropertyChanged("RecordingState");
            }
        }

        private void OnPropertyChanged(string name)
        {
            // No null check is needed because the event starts with an empty handler.
            PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        private readonly RecordingPopupInfo _popupInfo = new RecordingPopupInfo();

        public InternalRecordingView(MainModel model)
        {
            InitializeComponent();
            // The view is its own binding source, so XAML bindings can reach RecordingState
            // directly.
            DataContext = this;
            InitializeProcess(model);
            // This must run after InitializeComponent because the update methods write to named
            // controls.
            UpdateDisplay(model);
        }

        #region IViewer Method

        public void InitializeProcess(MainModel model)
        {
        }

        public void UpdateDisplay(MainModel model)
        {
            // This must be assigned first: UpdateEnabled, UpdateDisplayString and UpdateSetting
            // all read the property, not the model.
            RecordingState = model.RecordingState;
            _targetStorageExists = model.RecordingTargetStorageExists;
            UpdateEnabled(model);
            UpdateDisplayString(model);
            UpdateLevelMonitor(model);
            UpdateSetting(model);
        }

        public void PrepareDisplay()
        {
        }

        #endregion

        #region 更新処理

        //ボタン有効・無効更新処理
        private void UpdateEnabled(MainModel model)
        {
            // An unrecognised state throws, and the exception escapes UpdateDisplay and the
            // constructor.
            switch (RecordingState)
            {
                case RecordingState.Stop:
                    StopButton.IsEnabled = false;
                    StartButton.IsEnabled = true;
                    break;
                case RecordingState.Monitor:
                    StopButton.IsEnabled = true;
                    StartButton.IsEnabled = true; //録音開始に変更
                    break;
                case RecordingState.Recording:
                    StopButton.IsEnabled = true;
                    StartButton.IsEnabled = false;
                    break;
                default:
                    throw new InvalidOperationException();
            }
        }

        //表示内容更新処理
        private void UpdateDisplayString(MainModel model)
        {
            //状態
            string state;
            switch (RecordingState)
            {
                case RecordingState.Stop:
                    state = "Stop";
                    break;
                case RecordingState.Monitor:
                    state = "Monitoring";
                    break;
                case RecordingState.Recording:
                    state = "Recording";
                    break;
                default:
                    throw new InvalidOperationException();
            }

            CurrentStateLabel.Content = state;

            //録音時間
            TimeSpan ts = new TimeSpan(0, 0, model.RecordingTime);
            // RecordingTime is taken as whole seconds, so 3725 becomes 1 h 2 min 5 s before
            // formatting. In the next step, each underscore in the file name is doubled because a
            // WPF Label treats a single underscore as an access-key marker. A null path leaves the
            // label empty.
            RecordintTime.Content =
                CommonDefine.GetDisplayTime(ts);

            //ファイル名
            FileNameLabel.Content = Path.GetFileName(model.RecordingFilePath)?.Replace("_", "__");

            //周波数レンジ(サンプリングレート)
            double range = model.RecordConditionList.CurrentCondition.FrequencyRange;
            FrequencyRangeLabel.Content =
                CommonDefine.GetDisplayFrequencyRange(range);

            //録音ファイル数
            FileCountLabel.Content = CommonDefine.GetRecordingFileCountInTargetStorage(model);
        }

        //Level Monitor更新処理
        private void UpdateLevelMonitor(MainModel model)
        {
            //入力CH数
            int inputCount = model.MountedInputChannelCount;
            int externalCh = model.MountedExternalChannelCount;

            //入力CH数が0の場合は既定のCH数を表示
            if (inputCount == 0)
            {
                // When no input channel is mounted, 48 inputs and 4 external channels are shown.
                // The condition's InputChannels list must still hold at least 48 entries, because
                // the loop below indexes it.
                inputCount = 48;
                externalCh = 4;
            }

            //表示するチャネル数指定
            LevelMonitorControl.ChangeInputChannelCount(inputCount);
            LevelMonitorControl.ChangeRevChannelCount(externalCh);

            VoltageRangeUnit voltageRangeUnit = model.RecordConditionList.CurrentCondition.VoltageRangeUnit;

            // Level and hold values are multiplied by 100 and truncated, so 0.456 is sent as 45.
            for (int channel = 0; channel < inputCount; channel++)
            {
                //有効無効情報設定
                LevelMonitorControl.SetActiveInputChannel(channel, model.RecordConditionList.CurrentCondition.InputChannels[channel].Enabled);

                //瞬時値の更新
                LevelMonitorControl.SetLevel(channel, (int)(model.GetDisplayInstInputChValue(channel) * 100f));

                //ホールド値の更新
                LevelMonitorControl.SetHold(channel, (int)(model.GetDisplayHoldInputChValue(channel) * 100f));

                //ADオーバー
                LevelMonitorControl.SetAdOver(channel, model.GetIsOverOccurred(channel));

                //VoltageRangeの表示
                LevelMonitorControl.SetVoltageRangeDisplay(channel,
                    CommonDefine.GetDisplayVoltageRange(model.RecordConditionList.CurrentCondition.InputChannels[channel].VoltageRange, voltageRangeUnit));
            }

            // External channels only receive their instantaneous rotation value.
            for (int channel = 0; channel < externalCh; channel++)
            {
                //回転計測の情報設定
                LevelMonitorControl.SetRevSpeed(channel, model.GetInstExtChValue(channel));
            }
        }

        //設定情報更新処理
        private void UpdateSetting(MainModel model)
        {
            //録音時間
            _popupInfo.IsStopByRecTime = model.RecordConditionList.CurrentCondition.IsStopBySettingTime;
            // These values go into the single _popupInfo object that is handed to every popup
            // opened from the time label.
            _popupInfo.RecordingTime = model.RecordConditionList.CurrentCondition.RecordingTime;
            _popupInfo.RecordableTime = model.RecordableTime;
            _popupInfo.RecordingState = RecordingState;
            _popupInfo.LevelMonitorDisplayType = model.LevelMonitorDisplayType;
        }

        #endregion

        #region Click event

        private void StartButton_Click(object sender, RoutedEventArgs e)
        {
            //Storageの確認
            if (_targetStorageExists == false)
            {
                // Start does nothing else when the last refresh reported no target storage.
                DS5000Methods.OpenMessageDialog("Storage does not exist.", CommonDefine.MessageDialogType.OK);
                return;
            }

            if (RecordingState == RecordingState.Monitor)
            {
                // Code 401 is sent while monitoring. Otherwise 400 is sent, which in practice
                // means from Stop, because Start is disabled while recording.
                CommandManager.GetInstance().ExecuteCommand("BraroLixSet", new[] { 401.ToString() });
            }
            else
            {
                CommandManager.GetInstance().ExecuteCommand("BraroLixSet", new[] { 400.ToString() });
            }
        }

        private void StopButton_Click(object sender, RoutedEventArgs e)
        {
            // The same code is sent from either state in which Stop is enabled.
            CommandManager.GetInstance().ExecuteCommand("BraroLixSet", new[] { 402.ToString() });
        }

        //録音時間
        private void RecordintTime_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Each click creates a new modeless popup owned by the hosting window. Show returns at
            // once, so several popups can be open together.
            RecordingPopup popup = new RecordingPopup(_popupInfo)
            {
                Owner = Window.GetWindow(this)
            };

            popup.Show();
        }
        #endregion
    }
}
