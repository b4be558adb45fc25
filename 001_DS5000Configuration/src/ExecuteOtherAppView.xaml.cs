/*
 * Checks that a typed path names an existing file, then starts a fixed updater executable with no
 * window, passing fixed switches followed by the quoted path. Launch problems are reported in an
 * error dialog and the window stays open.
 */
using DS5000Main;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace DS5000Configuration
{
    /// <summary>
    /// Interaction logic for ExecuteOtherAppView.xaml
    /// </summary>
    public partial class ExecuteOtherAppView : Window
    {
        private const string DialogTitle = "DS5000 Series";
        public ExecuteOtherAppView()
        {
            InitializeComponent();

            PathText.Text = string.Empty;
        }

        /// <summary>
        /// Execute Button event handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExecuteButton_Click(object sender, RoutedEventArgs e)
        {
            var path = PathText.Text;

            // A missing file shows an error and stops here, so the updater is never started for
            // it.
            if (!File.Exists(path))
            {
                DS5000Methods.OpenMessageDialog("Application is not found.", CommonDefine.MessageDialogType.Error);
                return;
            }

            var app = "C:\\Program Files\\Vendor DS-5000\\DS5000Base\\DS5000Updater.exe";
            var arg = "/DSANY /UPDATER-KEY-PLACEHOLDER ";

            System.Diagnostics.Process proc = new System.Diagnostics.Process();
            try
            {
                proc.StartInfo.FileName = app;
                proc.StartInfo.CreateNoWindow = true;
                // Quotes around the path keep a path with spaces together as one argument after
                // the fixed switches.
                proc.StartInfo.Arguments = arg + "\"" + path + "\"";
                proc.Start();
            }
            catch
            {
                // Any exception from setting up or starting the process gets this one generic
                // message.
                DS5000Methods.OpenMessageDialog("Failed to Execute.", CommonDefine.MessageDialogType.Error);
            }
        }

        /// <summary>
        /// Close Button event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
