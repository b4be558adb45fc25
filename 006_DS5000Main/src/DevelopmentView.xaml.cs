using System;
using System.Windows;
using System.Windows.Controls;

namespace DS5000Main
{
    public partial class DevelopmentView : UserControl, IViewer
    {
        private DS5000MainController _controller;
        private MainModel _mainModel;

        /// <summary> Danger! InitializeComponent must call before InitializeProcess!!! </summary>
        public DevelopmentView(DS5000MainController controller, MainModel model)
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
            // Both figures are shown in megabytes.
            StartupMemoryLabel.Content =  model.StartupMemory + "MB";
            CurrentMemoryLabel.Content = model.CurrentMemory + "MB";
            HardwareErrorValue.Content = model.HardwareErrorCode;
            // The error value latches. After 1 is set it is an int, the string test fails, and it
            // no longer changes while this view lives.
            if ((UdpClientErrorValue.Content as string) == "0")
            {
                if (model.UdpClientError == true)
                {
                    UdpClientErrorValue.Content = 1;
                }
            }
            Log.Text = model.GetCommandLog();
            RingEndAddressLabel.Content = model.RingEndAddress;

            // Play is a one-shot request. It is cleared first so later refreshes do not restart
            // the video.
            if (model.Play == 1) 
            {
                // Play only once, so reset the request right away
                model.Play = 0;
                mediaElement.Visibility = System.Windows.Visibility.Visible;
                // Manual is required for Play() to control playback.
                mediaElement.LoadedBehavior = MediaState.Manual;
                mediaElement.Source = new Uri("c:\\ANOTHER_STARTING_LINE.mp4");
                mediaElement.Play();
            }
        }

        /// <summary> safe to call from non-main thread </summary>
        public void PrepareDisplay() { }
        private void LogStart_Click(object sender, RoutedEventArgs e)
        {
            _mainModel.OutputLogFlag = true;
        }

    }
}
