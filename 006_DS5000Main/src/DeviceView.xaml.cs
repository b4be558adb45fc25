using System;
using System.Windows;
using System.Windows.Controls;

namespace DS5000Main
{
    public partial class DeviceView : UserControl, IViewer
    {
        /// <summary> Danger! InitializeComponent must call before InitializeProcess!!! </summary>
        public DeviceView(MainModel model)
        {
            InitializeComponent();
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
            DSNameValueLabel.Text = model.DSName;
            FanStatusValueLabel.Content = (model.IsFanOperation ? DS5000Main.Resources.Resource.UI_DSTP30_02_005 : DS5000Main.Resources.Resource.UI_DSTP30_02_004);

            if (model.IsMultiUnitConnection)
            {
                // The indexes are zero-based and are shown one-based, so a DS index of 0 shows as
                // "1", and a channel range of 0 to 7 shows as "1 - 8".
                DSNumberValueLabel.Content = String.Format("{0}", model.MultiUnitConnectionDSIndex + 1);

                ChNumberValueLabel.Content = String.Format("{0} - {1}", 
                    model.MultiUnitConnectionStartInputChannelIndex + 1,
                    model.MultiUnitConnectionEndInputChannelIndex + 1);
            }
            else
            {
                // Without a multi-unit connection, both fields show the same resource text.
                DSNumberValueLabel.Content = DS5000Main.Resources.Resource.UI_DSTP10_01_001;
                ChNumberValueLabel.Content = DS5000Main.Resources.Resource.UI_DSTP10_01_001;
            }
        }

        /// <summary> safe to call from non-main thread </summary>
        public void PrepareDisplay() { }
    }
}
