/*
 * Shows the power supply source, battery status and battery charge, and drives a details popup
 * whose visibility follows the model. UpdateDisplay refreshes the labels from the model on each
 * update. The details button only sets a local request flag; the next UpdateDisplay copies it into
 * model.IsDisplayPowerPopup and clears it, and popup visibility then follows the model value.
 */
using System.Windows;
using System.Windows.Controls;
using BelraLor = Zensatro.Shared.BelraLor;

namespace DS5000Main
{
    /// <summary>
    /// PowerView.xaml の相互作用ロジック
    /// </summary>
    public partial class PowerView : UserControl, IViewer
    { 
        /// <summary>
        /// A pending request from the details button, consumed and cleared by the next
        /// UpdateDisplay.
        /// </summary>
        private bool _displayPopup = false;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="model">Model</param>
        public PowerView(MainModel model)
        {
            this.InitializeComponent();

            InitializeProcess(model);
            UpdateDisplay(model);
        }

        #region IViewer メンバ

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="model">Model</param>
        public void InitializeProcess(MainModel model)
        {
        }

        /// <summary>
        /// モデル更新通知時に表示を更新する
        /// </summary>
        /// <param name="model">Model</param>
        public void UpdateDisplay(MainModel model)
        {
            SupplySourceValueLabel.Content = model.PowerSupplyForBelraLor.ToString();
            StatusValueLabel.Content = GetBatteryStatusDisplay(model);

            if (model.ExistBattery == true)
            {
                // For example, a BatteryPower of 80 is shown as "80 %"; without a battery a dash
                // is shown instead.
                PowerValueLabel.Content = string.Format("{0} %", model.BatteryPower);
            }
            else
            {
                PowerValueLabel.Content = "-";
            }

            //詳細画面表示指示中ならモデルにも通知
            if (_displayPopup == true)
            {
                // The request is stored in the model rather than shown directly, so the popup
                // stays visible on later updates until something resets the model flag.
                model.IsDisplayPowerPopup = true;
                _displayPopup = false;
            }

            //モデルの詳細画面表示状態を反映
            if (model.IsDisplayPowerPopup == true)
            {
                PopupControl.Visibility = Visibility.Visible;
                PopupControl.UpdateDisplay(model);
            }
            else
            {
                // Hidden keeps the popup's layout space reserved, unlike Collapsed.
                PopupControl.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// 画面表示直前の表示更新を行う
        /// </summary>
        public void PrepareDisplay()
        {
        }

        #endregion

        /// <summary>
        /// 詳細ボタンクリック時の処理
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void ShowDetailsButton_Click(object sender, RoutedEventArgs e)
        {
            // Nothing changes on screen until the next model update calls UpdateDisplay.
            _displayPopup = true;
        }

        private string GetBatteryStatusDisplay(MainModel model)
        {
            // Returned unchanged for any battery status not listed in the switch, leaving the
            // label blank.
            string statusDisplay = string.Empty;

            switch (model.BatteryStatusForBelraLor)
            {
                // These states (the names DS5000StatusMonitor sets) share one display text.
                case BelraLor.BatteryStatus.DcOperation:
                case BelraLor.BatteryStatus.NotInstall:
                case BelraLor.BatteryStatus.NotCharging:
                case BelraLor.BatteryStatus.AcOperation:
                case BelraLor.BatteryStatus.Discharging:
                case BelraLor.BatteryStatus.NoUnit:
                    statusDisplay = DS5000Main.Resources.Resource.UI_DSTP30_06_009;
                    break;
                case BelraLor.BatteryStatus.Charging:
                    statusDisplay = DS5000Main.Resources.Resource.UI_DSTP30_06_008;
                    break;
                case BelraLor.BatteryStatus.BatteryAlarm:
                    statusDisplay = DS5000Main.Resources.Resource.UI_DSTP30_06_017;
                    break;
                case BelraLor.BatteryStatus.ChargeStop:
                    statusDisplay = DS5000Main.Resources.Resource.UI_DSTP30_06_019;
                    break;
            }

            return statusDisplay;
        }
    }
}
