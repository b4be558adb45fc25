/*
 * Gives developers shortcuts: opening system tools through static controller methods, showing
 * system information in a message dialog, starting another application from a typed path, and
 * switching remote desktop. The remote desktop setting uses 0x00 for enabled and 0x01 for
 * disabled. The constructor reads that setting into the check box, and each check box handler
 * reads it again and writes only when the wanted value differs, so when setting IsChecked raises
 * Checked, no write follows.
 */
using System.Windows;
using System.Windows.Controls;
using System.IO;

namespace DS5000Main
{
    public partial class Development3View : UserControl, IViewer
    {
        private DS5000MainController _controller;
        private MainModel _mainModel;

        /// <summary> Danger! InitializeComponent must call before InitializeProcess!!! </summary>
        public Development3View(DS5000MainController controller, MainModel model)
        {
            InitializeComponent();
            _controller = controller;
            _mainModel = model;
            InitializeProcess(model);
            UpdateDisplay(model);
            // Any value other than 0x00, including 0x01, shows the box unchecked.
            int valRemote = DS5000MainController.GetRemoteDesktopSetting();
            if (valRemote == 0x00)
            {
                CheckBoxRemote.IsChecked = true;
            }
            else if (valRemote == 0x01)
            {
                CheckBoxRemote.IsChecked = false;
            }
            else
            {
                CheckBoxRemote.IsChecked = false;
            }
        }

        /// <summary> Initializes processing and display from the model </summary>
        public void InitializeProcess(MainModel model)
        {
        }

        /// <summary> Pulls the updated data from the model and displays it </summary>
        public void UpdateDisplay(MainModel model)
        {
        }

        /// <summary> safe to call from non-main thread </summary>
        public void PrepareDisplay() { }

        private void ExplorerButton_Click(object sender, RoutedEventArgs e)
        {
            DS5000MainController.OpenExplorer();
        }

        private void ControlPanelButton_Click(object sender, RoutedEventArgs e)
        {
            DS5000MainController.OpenControlPanel();
        }

        private void CmdPrptButton_Click(object sender, RoutedEventArgs e)
        {
            DS5000MainController.OpenCommandPrompt();
        }

        private void TaskManagerButton_Click(object sender, RoutedEventArgs e)
        {
            DS5000MainController.OpenTaskManager();
        }
        private void ShowSysInfoButton_Click(object sender, RoutedEventArgs e)
        {
            DS5000Methods.OpenMessageDialog(DS5000MainController.GetSystemInfo(),
                CommonDefine.MessageDialogType.OK);
        }

        private void ExecOtherAppButton_Click(object sender, RoutedEventArgs e)
        {
            string str = PathText.Text;

            // A path to a missing file is reported here and never passed to the controller.
            if (!File.Exists(str))
            {
                DS5000Methods.OpenMessageDialog("Application is not found.",
                    CommonDefine.MessageDialogType.OK);
                return;
            }

            // The controller reports launch failure as false, which is shown as a separate message
            // from the missing-file case.
            bool result = _controller.ExecOtherApp(str);
            if (!result)
            {
                DS5000Methods.OpenMessageDialog("Failed to Execute.", 
                    CommonDefine.MessageDialogType.OK);
            }
        }

        private void CheckBoxRemote_Checked(object sender, RoutedEventArgs e)
        {
            int value = 0x00;       //  Enable remote desktop
            // Reading first avoids a write when the setting already matches, as when the
            // constructor checks the box from the stored value.
            int curValue = DS5000MainController.GetRemoteDesktopSetting();
            if( curValue != value)
            {
                DS5000MainController.SetRemoteDesktopSetting(value);
            }
        }

        private void CheckBoxRemote_Unchecked(object sender, RoutedEventArgs e)
        {
            int value = 0x01;       //  Disable remote desktop
            int curValue = DS5000MainController.GetRemoteDesktopSetting();
            if (curValue != value)
            {
                DS5000MainController.SetRemoteDesktopSetting(value);
            }
        }
    }
}
