/*
 * Code-behind for a WPF window that runs its view model's close command as the window starts
 * closing.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DS5000Update
{
    /// <summary>
    /// UpdateView.xaml の相互作用ロジック
    /// </summary>
    public partial class UpdateView : Window
    {
        public UpdateView()
        {
            InitializeComponent();
            // The as-cast and ?. skip the command when DataContext is null or not an
            // UpdateViewModel.
            Closing += (sender, e) => (DataContext as UpdateViewModel)?.CloseUpdateWindowCommand.Execute();
        }
    }
}
