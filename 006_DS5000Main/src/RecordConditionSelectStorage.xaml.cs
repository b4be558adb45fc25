/*
 * Offers a choice of SD, USB1 or USB2 as the source storage, plus a back button. Each button click
 * is forwarded as its own parameterless event. The parent decides which buttons are usable through
 * `SetEnabled`.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DS5000Main
{
    /// <summary>
    /// RecordConditionSelectStorage.xaml の相互作用ロジック
    /// </summary>
    public partial class RecordConditionSelectStorage : UserControl
    {
        public event Action SDButtonClicked;
        public event Action USB1ButtonClicked;
        public event Action USB2ButtonClicked;
        public event Action BackButtonClicked;

        public RecordConditionSelectStorage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each flag enables one button independently, so for example passing false for usb2 leaves
        /// only SD and USB1 clickable.
        /// </summary>
        public void SetEnabled(bool sd, bool usb1, bool usb2)
        {
            SDButton.IsEnabled = sd;
            USB1Button.IsEnabled = usb1;
            USB2Button.IsEnabled = usb2;
        }

        private void SDButton_Click(object sender, RoutedEventArgs e)
        {
            SDButtonClicked?.Invoke();
        }

        private void USB1Button_Click(object sender, RoutedEventArgs e)
        {
            USB1ButtonClicked?.Invoke();
        }

        private void USB2Button_Click(object sender, RoutedEventArgs e)
        {
            USB2ButtonClicked?.Invoke();
        }

        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            BackButtonClicked?.Invoke();
        }
    }
}
