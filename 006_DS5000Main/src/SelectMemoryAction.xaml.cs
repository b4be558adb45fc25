/*
 * Presents actions for one chosen storage, namely switch to it, remove it, or go back, each raised
 * as a parameterless event. The parent sets the storage name through `MemoryName`. The parent also
 * sets `IsSelectedMemory`, which disables the switch button.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DS5000Main
{
    /// <summary>
    /// SelectMemoryAction.xaml の相互作用ロジック
    /// </summary>
    public partial class SelectMemoryAction : UserControl
    {
        //メモリ名
        public string MemoryName
        {
            get => StorageNameTextBlock.Text;
            set => StorageNameTextBlock.Text = value;
        }
        
        //現在メモリが選択状態か
        public bool IsSelectedMemory
        {
            // Stored inversely in the switch button's enabled state, so a storage that is already
            // selected cannot be switched to again.
            get => !SwitchStorageButton.IsEnabled;
            set => SwitchStorageButton.IsEnabled = !value;
        }

        public event Action SwitchButtonClick;
        public event Action RemoveButtonClick;
        public event Action BackButtonClick;


        public SelectMemoryAction()
        {
            InitializeComponent();
        }

        //メモリ切り替えボタン押下時
        private void SwitchStorageButton_Click(object sender, RoutedEventArgs e)
        {
            SwitchButtonClick?.Invoke();
        }
        //メモリ取り外しボタン押下時
        private void RemoveStorageButton_Click(object sender, RoutedEventArgs e)
        {
            RemoveButtonClick?.Invoke();
        }
        //戻るボタン押下時
        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            BackButtonClick?.Invoke();
        }
    }
}
