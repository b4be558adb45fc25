using System;
using System.Windows;
using System.Windows.Controls;

namespace DS5000Main
{
    public partial class Development2View : UserControl, IViewer
    {
        private DS5000MainController _controller;
        private MainModel _mainModel;

        /// <summary> Danger! InitializeComponent must call before InitializeProcess!!! </summary>
        public Development2View(DS5000MainController controller, MainModel model)
		{
			InitializeComponent();
			_controller = controller;
            _mainModel = model;
			InitializeProcess(model);
			UpdateDisplay(model);
		}

		/// <summary> Initializes processing and display from the model </summary>
		public void InitializeProcess(MainModel model)
		{
		}

		/// <summary> Pulls the updated data from the model and displays it </summary>
		public void UpdateDisplay(MainModel model)
        {
            string temperatureLog = String.Empty;
            // Each unit shows two temperatures, sensor 0 as "1" and sensor 1 as "2".
            for (int i = 0; i < model.UnitCount; i++)
            {
                string unitName = String.Empty;
                // Index 0 is Main and index 1 is Carrier. From index 2 on the name is
                // "Unit{i-1}-", so i = 3 gives "Unit2-1:..., Unit2-2:...".
                if( i == 0)
                {
                    unitName = "Main";
                }
                else if (i == 1)
                {
                    unitName = "Carrier";
                }
                else if (i > 1)
                {
                    unitName = String.Format("Unit{0}-", (i - 1)); 
                }
                temperatureLog += String.Format("{0}1:{1}, {2}2:{3}\n", 
                    unitName, model.GetUnitTemperature(i, 0),
                    unitName, model.GetUnitTemperature(i, 1));
            }
            TemperatureLogLabel.Text = temperatureLog;
            
            string instPulseValueLog = String.Empty;
            // Always four pulse values, shown as Rev1 to Rev4 for indexes 0 to 3.
            for (int i = 0; i < 4; i++)
            {
                instPulseValueLog += String.Format("Rev{0}:{1}\n",
                    (i + 1),
                    model.GetInstPulseValue(i));
            }
            InstPulseValueLabel.Text = instPulseValueLog;
        }

        /// <summary> safe to call from non-main thread </summary>
        public void PrepareDisplay() { }

        private void FanOperationTemperatureButton_Click(object sender, RoutedEventArgs e)
        {
            // Empty or non-numeric text, or a value outside the int range, leaves the setting
            // as it is.
            if (int.TryParse(FanOperationTemperatureTextBox.Text, out int fanOperationTemperature))
            {
                _mainModel.FanOperationTemperature = fanOperationTemperature;
            }
        }

        private void MonitorProcessIntervalButton_Click(object sender, RoutedEventArgs e)
        {
            if (int.TryParse(MonitorProcessIntervalTextBox.Text, out int monitorProcessInterval))
            {
                _mainModel.MonitorProcessInterval = monitorProcessInterval;
            }
        }
    }
}
