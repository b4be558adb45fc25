/*
 * Handles three update buttons on a settings page. Each handler asks for confirmation and then
 * searches fixed drive letters in order for an installer or update program. Z: is described in the
 * prompts as the SD card, and F: and G: as USB devices. The handler then asks again, naming the
 * source it found. The firmware handler copies the found installer to a staging folder on D: and
 * passes control to the controller's update mode. The base and DSP handlers instead launch an
 * updater executable with the found path as an argument and block until it exits.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.IO;
using DS5000Main;

namespace DS5000Configuration
{
    /// <summary>
    /// Page2View.xaml の相互作用ロジック
    /// </summary>
    public partial class Page2View : UserControl
    {
        /// <summary>
        /// Supplied at construction and used only by the firmware handler, to switch into update
        /// mode once the installer is staged.
        /// </summary>
        DS5000ConfigurationController _controller;
        private const string DialogTitle = "DS5000 Series";

        /// <summary>
        /// Keeps the controller; the page holds no other state besides the unused-looking title
        /// constant.
        /// </summary>
        public Page2View(DS5000ConfigurationController controller)
        {
            _controller = controller;
            InitializeComponent();
        }

        /// <summary>
        /// Stages the firmware installer, checking drives in the order Z:, F:, G:, and the first
        /// match wins. If both F: and G: hold the file, F: is used.
        /// </summary>
        private void UpdateDS5000App_Click(object sender, RoutedEventArgs e)
        {
            // A false result from the dialog ends the handler with nothing found, copied or
            // changed; every later dialog check works the same way.
            if (!DS5000Methods.OpenMessageDialog("Update the DS5000 firmware?"))
            {
                return;
            }

            string srcFileName = string.Empty;
            if (File.Exists(@"Z:\DS5000MainInstall.msi"))
            {
                if (!DS5000Methods.OpenMessageDialog("Run the Installer in the SD Card."))
                {
                    return;
                }
                srcFileName = @"Z:\DS5000MainInstall.msi";
            }
            else if (File.Exists(@"F:\DS5000MainInstall.msi"))
            {
                if (!DS5000Methods.OpenMessageDialog("Run the Installer in the USB Device."))
                {
                    return;
                }
                srcFileName = @"F:\DS5000MainInstall.msi";
            }
            else if (File.Exists(@"G:\DS5000MainInstall.msi"))
            {
                if (!DS5000Methods.OpenMessageDialog("Run the Installer in the USB Device."))
                {
                    return;
                }
                srcFileName = @"G:\DS5000MainInstall.msi";
            }
            else
            {
                // No drive holds the installer, so an error is shown and neither the copy nor the
                // mode switch happens.
                DS5000Methods.OpenMessageDialog("The installer not found.", DS5000Main.CommonDefine.MessageDialogType.Error);
                return;
            }

            // File.Copy with overwrite fails on a read-only target, so the attribute is cleared on
            // any previously staged copy first.
            if (File.Exists(@"D:\DS5000Update\DS5000MainInstall.msi"))
            {
                DS5000ConfigurationController.RemoveReadOnlyAttribute(@"D:\DS5000Update\DS5000MainInstall.msi");
            }

            try
            {
                // Overwrite is true, so an earlier staged installer is replaced. Any failure,
                // including a missing D:\DS5000Update folder, shows an error and skips the mode
                // switch.
                File.Copy(srcFileName, @"D:\DS5000Update\DS5000MainInstall.msi", true);
            }
            catch
            {
                DS5000Methods.OpenMessageDialog("Failed to copy the installer.", DS5000Main.CommonDefine.MessageDialogType.Error);
                return;
            }
            // Reached only after a successful copy, and from here the controller takes over.
            _controller.SwitchUpdateMode();
        }

        /// <summary>
        /// Uses the same drive search as the firmware handler but runs the updater on the found
        /// installer instead of staging a copy.
        /// </summary>
        private void UpdateDS5000Base_Click(object sender, RoutedEventArgs e)
        {
            if (!DS5000Methods.OpenMessageDialog("Update the DS5000Base?"))
            {
                return;
            }
 
            string srcFileName = string.Empty;
            if (File.Exists(@"Z:\DS5000BaseInstall.msi"))
            {
                if (!DS5000Methods.OpenMessageDialog("Run the Installer in the SD Card."))
                {
                    return;
                }
                srcFileName = @"Z:\DS5000BaseInstall.msi";
            }
            else if (File.Exists(@"F:\DS5000BaseInstall.msi"))
            {
                if (!DS5000Methods.OpenMessageDialog("Run the Installer in the USB Device."))
                {
                    return;
                }
                srcFileName = @"F:\DS5000BaseInstall.msi";
            }
            else if (File.Exists(@"G:\DS5000BaseInstall.msi"))
            {
                if (!DS5000Methods.OpenMessageDialog("Run the Installer in the USB Device."))
                {
                    return;
                }
                srcFileName = @"G:\DS5000BaseInstall.msi";
            }
            else
            {
                DS5000Methods.OpenMessageDialog("The installer not found.", DS5000Main.CommonDefine.MessageDialogType.Error);
                return;
            }
 
            try
            {
                // For a file found on Z:, the arguments become the switch and fixed identifier,
                // then Z:\DS5000BaseInstall.msi, then /passive. The RunAs verb asks for the
                // updater to start with administrator rights.
                string updateFileName = @"C:\Program Files\Zensatro DS-5000\DS5000Base\DS5000Updater.exe";
                string arguments = @"/DSShell /2DA7A67D-7427-4b16-AEBD-38FD16419770 ";
                var process = new System.Diagnostics.Process
                {
                    StartInfo =
                    {
                        FileName = updateFileName,
                        Arguments = arguments + srcFileName + " /passive",
                        Verb = "RunAs"
                    }
                };
                process.Start();
                // Blocks the UI thread until the updater exits, so the page does not respond while
                // the update runs.
                process.WaitForExit();
            }
            catch (ArithmeticException arithmeticException)
            {
                // Every catch branch writes the full exception to the console and shows only its
                // message in an error dialog. The specific branches behave exactly like the final
                // general one.
                Console.WriteLine(arithmeticException);
                DS5000Methods.OpenMessageDialog(arithmeticException.Message, DS5000Main.CommonDefine.MessageDialogType.Error);
            }
            catch (UnauthorizedAccessException unauthorizedAccessException)
            {
                Console.WriteLine(unauthorizedAccessException);
                DS5000Methods.OpenMessageDialog(unauthorizedAccessException.Message, DS5000Main.CommonDefine.MessageDialogType.Error);
            }
            catch (NotSupportedException notSupportedException)
            {
                Console.WriteLine(notSupportedException);
                DS5000Methods.OpenMessageDialog(notSupportedException.Message, DS5000Main.CommonDefine.MessageDialogType.Error);
            }
            catch (IOException iOException)
            {
                Console.WriteLine(iOException);
                DS5000Methods.OpenMessageDialog(iOException.Message, DS5000Main.CommonDefine.MessageDialogType.Error);
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
                DS5000Methods.OpenMessageDialog(exception.Message, DS5000Main.CommonDefine.MessageDialogType.Error);
            }
        }
       
        /// <summary>
        /// Adds a fourth source after the removable drives: the copy installed under Program Files
        /// on C:.
        /// </summary>
        private void DSPUpdate1Button_Click(object sender, RoutedEventArgs e)
        {
            if (!DS5000Methods.OpenMessageDialog("Update the DSP?"))
            {
                return;
            }
 
            string srcFileName = string.Empty;
            if (File.Exists(@"Z:\DSPUpdate\DspUpdate.exe"))
            {
                if (!DS5000Methods.OpenMessageDialog("Run the DSPUpdate in the SD Card."))
                {
                    return;
                }
                srcFileName = @"Z:\DSPUpdate\DspUpdate.exe";
            }
            else if (File.Exists(@"F:\DSPUpdate\DspUpdate.exe"))
            {
                if (!DS5000Methods.OpenMessageDialog("Run the DSPUpdate in the USB Device."))
                {
                    return;
                }
                srcFileName = @"F:\DSPUpdate\DspUpdate.exe";
            }
            else if (File.Exists(@"G:\DSPUpdate\DspUpdate.exe"))
            {
                if (!DS5000Methods.OpenMessageDialog("Run the DSPUpdate in the USB Device."))
                {
                    return;
                }
                srcFileName = @"G:\DSPUpdate\DspUpdate.exe";
            }
            else if (File.Exists(@"C:\Program Files\Zensatro DS-5000\DSPUpdate\DspUpdate.exe"))
            {
                // The installed copy is used without a second confirmation and only when no
                // removable drive holds the program.
                srcFileName = @"C:\Program Files\Zensatro DS-5000\DSPUpdate\DspUpdate.exe";
            }
            else
            {
                DS5000Methods.OpenMessageDialog("DSP Update program not found.", DS5000Main.CommonDefine.MessageDialogType.Error);
                return;
            }
 
            string updateFileName = @"C:\Program Files\Zensatro DS-5000\DS5000Base\DS5000Updater.exe";
            // The source path is wrapped in quotes so that a path with spaces, such as the Program
            // Files fallback, reaches the updater as a single argument. CreateNoWindow asks for no
            // console window.
            string arguments = @"/DSANY /55024E84-B32A-4704-9D5A-E197139918A4 ";
            var process = new System.Diagnostics.Process
            {
                StartInfo =
                {
                    FileName = updateFileName,
                    CreateNoWindow = true,
                    Arguments = arguments + "\"" + srcFileName + "\""
                }
            };
            process.Start();
            // Waits on the UI thread until the update program ends, and its exit code is not
            // examined.
            process.WaitForExit();
 
        }


    }
}
