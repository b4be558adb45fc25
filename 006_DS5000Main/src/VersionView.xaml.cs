/*
 * Copies the model's version strings into labels, and picks the option label text from one of two
 * constants depending on the power-interlock flag.
 */
using Zensatro.Shared.BelraLor;
using System.Windows;
using System.Windows.Controls;

namespace DS5000Main
{
  /// <summary>
  /// VersionView.xaml の相互作用ロジック
  /// </summary>
  public partial class VersionView : UserControl, IViewer
  {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public VersionView(MainModel model)
    {
      InitializeComponent();
      InitializeProcess(model);

      UpdateDisplay(model);
    }

    public  void InitializeProcess(MainModel model)
    {

    }


    public void UpdateDisplay(MainModel model)
    {
      AppVersionLabel.Content = model.AppVersion;
      DSPVersionLabel.Content = model.DSPVersion;
      FPGAVersionLabel.Content = model.FPGAVersion;
      OSVersionLabel.Content = model.OSVersion;
      SecurityVersionLabel.Content = model.SecurityVersion;
      // The flag chooses between the constant for the installed option and the constant for no
      // option.
      OptionLabel.Content = (model.ExistDS0502PowerInterlockFunction ? CommonDefine.ExistOptionDS0502 : CommonDefine.ExistNoOption);
    }

    public void PrepareDisplay()
    {

    }
  }
}
