/*
 * Backs the system settings screen, which offers exit, firmware update, settings reset and
 * configuration mode, each handed to DS5000MainController. The four buttons are enabled only while
 * the recorder is idle and stopped. The firmware update finds an installer on SD, USB1 or USB2,
 * copies it to a fixed folder on D: and only then switches to update mode.
 */
using RenveLin;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using MessageDialogType = DS5000Main.CommonDefine.MessageDialogType;

namespace DS5000Main
{
  /// <summary>
  /// SystemView.xaml の相互作用ロジック
  /// </summary>
  public partial class SystemView : UserControl, IViewer
  {
    DS5000MainController _controller;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public SystemView(DS5000MainController controller, MainModel model)
    {
      InitializeComponent();
      _controller = controller;
      InitializeProcess(model);

      UpdateDisplay(model);
    }

    public void InitializeProcess(MainModel model)
    {
      // The exit button is hidden whenever the model reports the OS registry entry, and this is
      // decided once at construction.
      ExitButton.Visibility = ( model.IsExistOSRegistry ? Visibility.Collapsed : Visibility.Visible);
    }
    

    public void UpdateDisplay(MainModel model)
    {
      UpdateEnabled(model);
    }

    void UpdateEnabled(MainModel model)
    {
      var canOperation = (model.RecordingState == CommonDefine50.RecordingState.IdlingRecorderStop);
      this.ExitButton.IsEnabled = canOperation;
      this.UpateDS5000Button.IsEnabled = canOperation; 
      this.ResetButton.IsEnabled = canOperation; 
      this.ConfigurationButton.IsEnabled = canOperation;
    }


    public void PrepareDisplay()
    {

    }

    private void ExitButton_Click(object sender, RoutedEventArgs e)
    {
      _controller.EndRequest();
    }

    private void UpateDS5000Button_Click(object sender, RoutedEventArgs e)
    {
      // The drives are checked in a fixed order, Z: then F: then G:, and the first one holding the
      // installer is used even if others hold one too. Declining the drive-specific prompt cancels
      // the whole update.
      if (!DS5000Methods.OpenMessageDialog("Update the DS5000 Firmware?", MessageDialogType.YesNo))
        return;

      var uploadName = string.Empty;

      var sdTargetPath = @"Z:\DS5000MainInstall.msi";
      var usbTargetPath = @"F:\DS5000MainInstall.msi";
      var usbTarget2Path = @"G:\DS5000MainInstall.msi";

      if (File.Exists(sdTargetPath))
      {
        if (!DS5000Methods.OpenMessageDialog("Run the Installer in the SD Card.", MessageDialogType.YesNo))
          return;

        uploadName = sdTargetPath;
      }
      else if (File.Exists(usbTargetPath))
      {
        if (!DS5000Methods.OpenMessageDialog("Run the Installer in the USB.", MessageDialogType.YesNo))
          return;

        uploadName = usbTargetPath;
      }

      else if (File.Exists(usbTarget2Path))
      {
        if (!DS5000Methods.OpenMessageDialog("Run the Installer in the USB.", MessageDialogType.YesNo))
          return;

        uploadName = usbTarget2Path;
      }
      else
      {
        DS5000Methods.OpenMessageDialog("The installer not found.", MessageDialogType.OK);
        return;
      }

      // An existing copy at the destination has its read-only attribute cleared first, because
      // File.Copy with overwrite throws on a read-only destination.
      if (File.Exists(@"D:\DS5000Update\DS5000MainInstall.msi"))
      {
        DS5000MainController.RemoveReadOnlyAttribute(@"D:\DS5000Update\DS5000MainInstall.msi");
      }
      try
      {
        // If the copy fails, the method returns before SwitchUpdateMode, so update mode is entered
        // only when the installer is in place.
        File.Copy(uploadName, @"D:\DS5000Update\DS5000MainInstall.msi", true);
      }
      catch
      {
        DS5000Methods.OpenMessageDialog("Failed to copy the installer.", MessageDialogType.OK);
        return;
      }

      _controller.SwitchUpdateMode();
    }

    private void ResetButton_Click(object sender, RoutedEventArgs e)
    {
      if (DS5000Methods.OpenMessageDialog("Reset the Settings?", MessageDialogType.YesNo))
      {
        _controller.Reset();
      }

    }

    private void ConfigurationButton_Click(object sender, RoutedEventArgs e)
    {
      if (DS5000Methods.OpenMessageDialog("Switch to the configuration mode?\r\nReboot automatically.", MessageDialogType.YesNo))
      {
        _controller.SwitchConfigurationMode();
      }
    }
  }
}
