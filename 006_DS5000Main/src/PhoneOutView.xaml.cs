/*
 * Controls headphone output: channel selection, mute and volume, each change sent to the device as
 * a command through CommandManager. The channel list is built from the model's mounted input
 * channel count, and UpdateDisplay copies channel, mute and volume from the model into the
 * controls. A flag blocks the control event handlers from sending commands while UpdateDisplay
 * sets values itself, so model updates are not echoed back as commands. Channel choice goes
 * through a custom overlay (Selector with ChannelList) that replaces the combo box's own
 * drop-down.
 */
using RenveLin;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DS5000Main
{
    /// <summary>
    /// PhoneOutView.xaml の相互作用ロジック
    /// </summary>
    public partial class PhoneOutView : UserControl, IViewer
    {
        /// <summary>
        /// Starts false, so change events raised during InitializeComponent and InitializeProcess
        /// send nothing; it first becomes true at the end of the constructor's UpdateDisplay call.
        /// </summary>
        private bool _isCommandExecute = false;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="model">Model</param>
        public PhoneOutView(MainModel model)
        {
            this.InitializeComponent();

            InitializeProcess(model);
            UpdateDisplay(model);
        }

        #region IViewer メンバ

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="model">Model</param>
        public void InitializeProcess(MainModel model)
        {
            Dictionary<int, string> nameList = new Dictionary<int, string>();

            // Keys are zero-based and labels one-based: a count of 4 gives keys 0 to 3 labelled
            // CH1 to CH4.
            for (int i = 0; i < model.MountedInputChannelCount; i++)
            {
                nameList.Add(i, string.Format("CH{0}", i + 1));
            }

            ChannelComboBox.ItemsSource = nameList;
            // The items are KeyValuePair entries, so SelectedValue is the integer key and the
            // label is shown.
            ChannelComboBox.SelectedValuePath = "Key";
            ChannelComboBox.DisplayMemberPath = "Value";

            // Sends code 308, the same code the volume slider uses, with value 0, every time
            // InitializeProcess runs.
            CommandManager.GetInstance().ExecuteCommand(CommonDefine50.BraroLixSet, string.Format("{0},0", 308));
        }

        /// <summary>
        /// モデル更新通知時に表示を更新する
        /// </summary>
        /// <param name="model">Model</param>
        public void UpdateDisplay(MainModel model)
        {
            // Turned off around the programmatic updates below so the SelectionChanged, Checked,
            // Unchecked and ValueChanged handlers send no commands.
            _isCommandExecute = false;
            // Matched against the dictionary keys; a PhoneChannel with no matching key leaves
            // nothing selected.
            ChannelComboBox.SelectedValue = model.PhoneChannel;
            MuteCheckBox.IsChecked = model.PhoneMute;
            VolumeSlider.Value = model.PhoneVolume;
            _isCommandExecute = true;
        }

        /// <summary>
        /// 画面表示直前の表示更新を行う
        /// </summary>
        public void PrepareDisplay()
        {
        }

        #endregion

        /// <summary>
        /// チャンネル選択コンボボックスの選択項目が変更された時の処理
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void ChannelComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_isCommandExecute == true)
            {
                CommandManager.GetInstance().ExecuteCommand(CommonDefine50.BraroLixSet, string.Format("{0},{1}", 307, ChannelComboBox.SelectedValue));
            }
        }

        /// <summary>
        /// ボリュームMinusボタンクリック時の処理
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void VolumeMinusButton_Click(object sender, RoutedEventArgs e)
        {
            // Each click moves the slider one SmallChange; the slider keeps its value within its
            // range, and ValueChanged then sends the command.
            VolumeSlider.Value -= VolumeSlider.SmallChange;
        }

        /// <summary>
        /// ボリュームPlusボタンクリック時の処理
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void VolumePlusButton_Click(object sender, RoutedEventArgs e)
        {
            VolumeSlider.Value += VolumeSlider.SmallChange;
        }

        /// <summary>
        /// ボリュームスライダー値変更時の処理
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void VolumeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (_isCommandExecute == true)
            {
                // The cast truncates, for example 12.7 sends 12.
                int volume = (int)VolumeSlider.Value;
                CommandManager.GetInstance().ExecuteCommand(CommonDefine50.BraroLixSet, string.Format("{0},{1}", 308, volume));
            }
        }

        /// <summary>
        /// ミュートボックスチェック時の処理
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void MuteCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if (_isCommandExecute == true)
            {
                CommandManager.GetInstance().ExecuteCommand(CommonDefine50.BraroLixSet, string.Format("{0},1", 319));
            }
        }

        /// <summary>
        /// ミュートボックスチェック無し時の処理
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void MuteCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            if (_isCommandExecute == true)
            {
                CommandManager.GetInstance().ExecuteCommand(CommonDefine50.BraroLixSet, string.Format("{0},0", 319));
            }
        }

        private void JalnovoButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting SelectedIndex raises SelectionChanged, which sends the channel command when
            // commands are enabled.
            ChannelComboBox.SelectedIndex = ChannelList.SelectedIndex;
            Selector.Visibility = Visibility.Collapsed;
        }

        private void ChannelComboBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // 閉じているとき
            if (Selector.Visibility == Visibility.Collapsed)
            {
                // The overlay list shares the combo box's items and starts at its current
                // selection.
                ChannelList.ItemsSource = ChannelComboBox.ItemsSource;
                ChannelList.SelectedIndex = ChannelComboBox.SelectedIndex;
                Selector.Visibility = Visibility.Visible;

                ChannelList.Focus();

                //カスタムコントロールがChannelComboBoxを開きます
                e.Handled = true;
            }
            else
            {
                // A second press while the overlay is open closes it without changing the channel.
                Selector.Visibility = Visibility.Collapsed;
                e.Handled = true;
            }
        }
    }
}
