/*
 * Handles three buttons on a configuration page. Exit asks for confirmation, then runs hidden
 * command shells that delete the recycle bin folder on drives C, D and E one after another, and
 * only then asks the controller to switch applications. The Explorer button starts an elevated
 * command shell that launches Explorer. The date-time button opens a topmost settings window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DS5000Main;
using System.Diagnostics;
using Microsoft.Win32;

namespace DS5000Configuration
{
    /// <summary>
    /// Page1View.xaml の相互作用ロジック
    /// </summary>
    public partial class Page1View : UserControl
    {
        /// <summary>
        /// Supplied by the constructor and used only by the exit path.
        /// </summary>
        private DS5000ConfigurationController _controller;
        public Page1View(DS5000ConfigurationController controller)
        {
            InitializeComponent();
            _controller = controller;
        }

        private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            // Declining leaves everything as it was: no folders are removed and no switch happens.
            if (DS5000Methods.OpenMessageDialog("Switch to the main mode?\r\nReboot automatically and turn off the power, then turn on.")) 
            {
                Process myProcess = new Process
                {
                    StartInfo =
                    {
                        FileName = Environment.GetEnvironmentVariable("ComSpec"),
                        CreateNoWindow = true,
                        Arguments = "/c rd /s /q c:\\$Recycle.Bin"
                    }
                };
                myProcess.Start();
                // One Process object is reused, so each run must finish before its arguments
                // change, and the switch below runs only after all three have exited.
                myProcess.WaitForExit();
                myProcess.StartInfo.Arguments = "/c rd /s /q d:\\$Recycle.Bin";
                myProcess.Start();
                myProcess.WaitForExit();
                myProcess.StartInfo.Arguments = "/c rd /s /q e:\\$Recycle.Bin";
                myProcess.Start();
                myProcess.WaitForExit();
                _controller.SwitchApplication();                
            }
        }

        private void ExplorerButton_Click(object sender, RoutedEventArgs e)
        {
            // RunAs requests elevation, and /k keeps the shell open after Explorer starts.
            Process myExplorer = new Process
            {
                StartInfo =
                {
                    FileName = Environment.GetEnvironmentVariable("ComSpec"),
                    Verb = "RunAs",
                    Arguments = "/k explorer",
                }
            };
            myExplorer.Start();
        }

        private void DataTimeButton_Click(object sender, RoutedEventArgs e)
        {
            DataTimeSettingView view = new DataTimeSettingView
            {
                Topmost = true
            };
            view.Show();
        }
    }
}
