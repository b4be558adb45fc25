using System.Windows;

namespace DS5000Update
{
    /// <summary>
    /// MultiFrameMainView.xaml の相互作用ロジック
    /// </summary>
    public partial class MultiFrameMainView : Window
    {
        /// <summary>
        /// Windowのコンストラクタ
        /// </summary>
        public MultiFrameMainView()
        {
            // XAMLの内容を解析し、オブジェクトツリーを作ってルートオブジェクトを返す
            InitializeComponent();
        }

        private void HardwareDataGrid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            (DataContext as MultiFrameMainViewModel)?.DatagridSelectedChangedCommand.Execute();
        }
    }
}
