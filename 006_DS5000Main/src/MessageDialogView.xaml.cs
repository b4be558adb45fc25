/*
 * Code-behind for a modal message window. The constructor shows the message, and the Type setter
 * collapses whichever footer is not wanted. The Yes and No handlers store the answer in IsExecute
 * and then close the window. The colour properties replace backgrounds with new solid brushes.
 */
namespace DS5000Main
{
    using System;
    using System.Windows;
    using Zensatro.Shared.BelraLor;
    using System.Windows.Media;

    public partial class MessageDialogView : Window
    {
        /// <summary>
        /// trueのときMessageDialogViewを実行、falseのときはMessageDialogViewを実行しない
        /// </summary>
        public bool IsExecute { get; set; } = true;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="message"></param>
        public MessageDialogView(string message)
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the text block exists only once the markup
            // is loaded.
            DisplayMessageTextBlock.Text = message;
        }

        /// <summary>
        /// Yesボタンが押下された場合の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void YesButton_Click(object sender, RoutedEventArgs e) 
        {
            IsExecute = true;
            Close();
        }

        /// <summary>
        /// Noボタンが押下された場合の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NoButton_Click(object sender, RoutedEventArgs e)
        {
            // Only this handler sets false; closing the window any other way keeps the default
            // true.
            IsExecute = false;
            Close();
        }

        /// <summary>
        /// 背景色設定
        /// </summary>
		public Color WindowBackgroundColor
        {
            set
            {
                // Write-only, so the colour cannot be read back through this property.
                this.Background = new SolidColorBrush(value);
            }
        }

        /// <summary>
        /// 背景色設定
        /// </summary>
        public Color ButtonBackgroundColor
        {
            set
            {
                this.YesButton.Background = new SolidColorBrush(value);
                this.NoButton.Background = new SolidColorBrush(value);
            }
        }

        /// <summary>
        /// MessageDialogの種別
        /// </summary>
        public CommonDefine.MessageDialogType Type
        {
            set 
            {
                // A footer is hidden by setting its height to zero; setting Type again never
                // restores a footer already collapsed.
                switch (value)
                {
                    case CommonDefine.MessageDialogType.YesNo:
                        this.okFooter.Height = 0;
                        break;

                    case CommonDefine.MessageDialogType.OK:
                        this.yesNoFooter.Height = 0;
                        break;

                    // Any other value leaves both footers at their markup heights.
                    default:
                        break;
                }
            }
        }
    }
}
