/*
 * Shows one storage's name, file count, used and total space, plus a bar for the share in use. It
 * greys the block out when the storage is not connected. `SetStorageInformation` fills all fields
 * and stores the used ratio. The bar width is recomputed from that ratio both then and on load.
 * Mouse down, up and leave handlers together decide when a `Click` is raised, and `IsMouseDown` is
 * published through `PropertyChanged` because the control is its own `DataContext`.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DS5000Main
{
    /// <summary>
    /// MemoryInformationBlock.xaml の相互作用ロジック
    /// </summary>
    public partial class MemoryInformationBlock : UserControl, INotifyPropertyChanged
    {
        private const string SPACE_DISP_FORMAT = "F1";
        private double _usedSpaceRatio;
        private bool _isMouseDown;

        public string StorageName
        {
            get => StorageNameTextBlock.Text;
            set => StorageNameTextBlock.Text = value;
        }

        public bool IsSelected
        {
            get => SelectedTextBlock.Visibility == Visibility.Visible;
            // Hidden rather than Collapsed keeps the marker's layout space, so selecting a block
            // does not shift its contents.
            set => SelectedTextBlock.Visibility = value ? Visibility.Visible : Visibility.Hidden;
        }

        public bool IsMouseDown
        {
            get => _isMouseDown;
            set
            {
                _isMouseDown = value;
                OnPropertyChanged("IsMouseDown");
            }
        }

        private void OnPropertyChanged(string name)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Starting the event with an empty handler lets `OnPropertyChanged` call it without a null
        /// check.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged = new PropertyChangedEventHandler((s, e) => { });
        public event EventHandler Click;

        public MemoryInformationBlock()
        {
            InitializeComponent();
            DataContext = this;
            IsSelected = false;
        }

        //外部から操作する用
        public void SetStorageInformation(string name, double usedSpaceGB, double totalSpaceGB, int fileCount, bool connected)
        {
            StorageNameTextBlock.Text = name;
            RecFileCountTextBlock.Text = fileCount.ToString();
            UsedSpaceTextBlock.Text = usedSpaceGB.ToString(SPACE_DISP_FORMAT);
            TotalSpaceTextBlock.Text = totalSpaceGB.ToString(SPACE_DISP_FORMAT);
            // The ratio is kept so the bar can be resized later. For example, 12.0 GB used of 48.0
            // GB gives 0.25.
            _usedSpaceRatio = usedSpaceGB / totalSpaceGB;
            UpdateUsedSpacePercentageDisplay();

            //接続されているとき
            if (connected)
            {
                RecFileCountPanel.Visibility = Visibility.Visible;
                StorageSpasePanel.Visibility = Visibility.Visible;
                NotConnectedTextBlock.Visibility = Visibility.Collapsed;
                UsedSpace.Visibility = Visibility.Visible;
                StorageInfoBlockGrid.IsEnabled = true;
            }
            //接続されていないとき
            else
            {
                RecFileCountPanel.Visibility = Visibility.Collapsed;
                StorageSpasePanel.Visibility = Visibility.Collapsed;
                NotConnectedTextBlock.Visibility = Visibility.Visible;
                UsedSpace.Visibility = Visibility.Hidden;
                StorageInfoBlockGrid.IsEnabled = false;
            }
        }

        //使用率表示の更新
        private void UpdateUsedSpacePercentageDisplay()
        {
            // With a ratio of 0.25 and a total bar 200 wide, the used bar becomes 50 wide.
            UsedSpace.Width = TotalSpace.ActualWidth * _usedSpaceRatio;
        }

        //画面に表示されたときの処理
        private void UsedSpace_Loaded(object sender, RoutedEventArgs e)
        {
            // `ActualWidth` is 0 until layout has run, so the width set during
            // `SetStorageInformation` is redone once the bar is displayed.
            UpdateUsedSpacePercentageDisplay();
        }

        //マウスダウン時の処理
        private void StorageInfoBlockGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            IsMouseDown = true;
        }

        //マウスアップ時の処理
        private void StorageInfoBlockGrid_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // `Click` fires only if the press also began on this grid and the pointer has not left
            // it since, because `MouseLeave` clears the flag.
            if (IsMouseDown)
                Click?.Invoke(this, e);
            IsMouseDown = false;
        }

        //マウスリーヴ時の処理
        private void StorageInfoBlockGrid_MouseLeave(object sender, MouseEventArgs e)
        {
            IsMouseDown = false;
        }
    }
}
