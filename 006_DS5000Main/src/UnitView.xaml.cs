/*
 * Shows up to eight unit panels, setting each one's type label from MainModel.UnitName and hiding
 * the panels beyond the reported unit count.
 */
using Zensatro.Shared.BelraLor;
using System.Windows;
using System.Windows.Controls;
using Visibility = System.Windows.Visibility;

namespace DS5000Main
{
  /// <summary>
  /// UnitView.xaml の相互作用ロジック
  /// </summary>
  public partial class UnitView : UserControl, IViewer
  {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public UnitView(MainModel model)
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

      // Keys 2 to 9 map to panels Unit1 to Unit8, so UnitName must hold at least ten entries. A
      // panel is visible when its key is below UnitCount: with UnitCount 5, keys 2 to 4 show Unit1
      // to Unit3. Hidden panels keep their layout space, and their labels are set all the same.
      for (int key = 2; key < 10; key++)
      {
        var visibility = (key < model.UnitCount) ? Visibility.Visible : Visibility.Hidden;

        switch (key)
        {
          case 2:
            Unit1TypeLabel.Content = model.UnitName[key];
            Grid1.Visibility = visibility;
            break;
          case 3:
            Unit2TypeLabel.Content = model.UnitName[key];
            Grid2.Visibility = visibility;
            break;
          case 4:
            Unit3TypeLabel.Content = model.UnitName[key];
            Grid3.Visibility = visibility;
            break;
          case 5:
            Unit4TypeLabel.Content = model.UnitName[key];
            Grid4.Visibility = visibility;
            break;
          case 6:
            Unit5TypeLabel.Content = model.UnitName[key];
            Grid5.Visibility = visibility;
            break;
          case 7:
            Unit6TypeLabel.Content = model.UnitName[key];
            Grid6.Visibility = visibility;
            break;
          case 8:
            Unit7TypeLabel.Content = model.UnitName[key];
            Grid7.Visibility = visibility;
            break;
          case 9:
            Unit8TypeLabel.Content = model.UnitName[key];
            Grid8.Visibility = visibility;
            break;
        }
      }
    }

    public void PrepareDisplay()
    {

    }
  }
}
