/*
 * Connects a configuration page's buttons to the controller and keeps a checkbox in step with the
 * remote desktop setting. Most buttons forward to controller methods that open tools or start the
 * main process, and one opens a topmost window for running other apps. The checkbox maps checked
 * to setting 0 and unchecked to 1. It reads the current value at construction and writes only when
 * a change is needed.
 */
using System.Windows;
using System.Windows.Controls;
using DS5000Main;

namespace DS5000Configuration
{
    /// <summary>
    /// Page3View.xaml の相互作用ロジック
    /// </summary>
    public partial class Page3View : UserControl
    {
        private DS5000ConfigurationController _controller;
        public Page3View(DS5000ConfigurationController controller)
        {
            _controller = controller;
            InitializeComponent();
            // Only 0 checks the box; 1 and any other value leave it unchecked, so an unexpected
            // value such as 2 is shown the same as 1.
            int currentSetting = DS5000ConfigurationController.GetRemoteDesktopSetting();
            if (currentSetting == 0)
            {
                CheckBoxRemote.IsChecked = true;
            }
            else if (currentSetting == 1)
            {
                CheckBoxRemote.IsChecked = false;
            }
            else
            {
                CheckBoxRemote.IsChecked = false;
            }
        }

        private void RunFirmwareModeButton_Click(object sender, RoutedEventArgs e)
        {
            _controller.DS5000MainProcessStart();
        }

        private void ControlPanelButton_Click(object sender, RoutedEventArgs e)
        {
            _controller.OpenControlPanel();
        }

        private void CmdButton_Click(object sender, RoutedEventArgs e)
        {
            _controller.OpenCommandPrompt();
        }

        private void ExplorerButton_Click(object sender, RoutedEventArgs e)
        {
            _controller.OpenExplorer();
        }

        private void TaskManager_Click(object sender, RoutedEventArgs e)
        {
            _controller.OpenTaskManager();
        }

        private void OtherAppButton_Click(object sender, RoutedEventArgs e)
        {
            // Show is non-modal, so this page stays usable while the window is open.
            ExecuteOtherAppView view = new ExecuteOtherAppView
            {
                Topmost = true
            };
            view.Show();
        }

        private void CheckBoxRemote_Checked(object sender, RoutedEventArgs e)
        {
            int setting = 0;
            int currentSetting = DS5000ConfigurationController.GetRemoteDesktopSetting();
            // Writes only on a real change, so checking the box while the stored value is already
            // 0 skips the write.
            if (currentSetting != setting)
            {
                DS5000ConfigurationController.SetRemoteDesktopSetting(setting);
            }
        }

        private void CheckBoxRemote_Unchecked(object sender, RoutedEventArgs e)
        {
            int setting = 1;
            int currentSetting = DS5000ConfigurationController.GetRemoteDesktopSetting();
            // Same rule inverted: unchecking writes 1 unless 1 is already stored.
            if (currentSetting != setting)
            {
                DS5000ConfigurationController.SetRemoteDesktopSetting(setting);
            }
        }
    }
}
