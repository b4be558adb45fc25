/*
 * Fills a popup's labels from a MainModel, showing battery readings with their units when a
 * battery is present and dashes when it is not.
 */
using Zensatro.Shared.BelraLor;
using System.Windows;
using System.Windows.Controls;

namespace DS5000Main
{
    /// <summary>
    /// PowerPopup.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PowerPopup : UserControl
    {
        public PowerPopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Labels are set directly, so they show the model's values as of the last call.
        /// </summary>
        public void UpdateDisplay(MainModel model)
        {
            if (model.ExistBattery)
            {
                BatteryTempValueLabel.Content = string.Format("{0} ℃", model.BatteryTemp);
                ChargingCurrentValueLabel.Content = string.Format("{0} mA", model.ChargingCurrent);
                ExpectedMarginValueLabel.Content = string.Format("{0} %", model.ExpectedMargin);
                CycleCountValueLabel.Content = string.Format("{0} Count", model.CycleCount);
                FullChargeCapacityValueLabel.Content = string.Format("{0} mAh", model.FullChargeCapacity);
            }
            else
            {
                // Without a battery, every battery label is reset to a dash so values from an
                // earlier call do not stay on screen.
                BatteryTempValueLabel.Content = "-";
                ChargingCurrentValueLabel.Content = "-";
                ExpectedMarginValueLabel.Content = "-";
                CycleCountValueLabel.Content = "-";
                FullChargeCapacityValueLabel.Content = "-";
            }
            // The DC voltage alarm is shown whether or not a battery exists, with no formatting or
            // units.
            DCVoltageAlarmValueLabel.Content = model.DCVoltageAlarm;
        }
    }
}
