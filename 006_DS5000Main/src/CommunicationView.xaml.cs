using System;
using System.Windows;
using System.Windows.Controls;

namespace DS5000Main
{
    public partial class CommunicationView : UserControl, IViewer
    {
        /// <summary> Danger! InitializeComponent must call before InitializeProcess!!! </summary>
        public CommunicationView(MainModel model)
        {
            InitializeComponent();
            InitializeProcess(model);
            UpdateDisplay(model);
        }

        /// <summary> Initializes processing and display from the model </summary>
        public void InitializeProcess(MainModel model)
        {
            // The tool name row appears only in development mode. A null DevelopmentMode hides it.
            ToolLabel.Visibility = model.DevelopmentMode == true ? Visibility.Visible : Visibility.Collapsed;
            ToolDispLabel.Visibility = model.DevelopmentMode == true ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary> Pulls the updated data from the model and displays it </summary>
        public void UpdateDisplay(MainModel model)
        {
            AppDispLabel.Content = model.ConnectApplicationName;
            ToolDispLabel.Content = model.ConnectDevelopmentToolName;

            // A null or empty address hides both the caption and the value.
            Visibility visibility = String.IsNullOrEmpty(model.IpAddress) ? Visibility.Collapsed : Visibility.Visible;
            IPAddressLabel.Visibility = visibility;
            IPAddressDispLabel.Visibility = visibility;
            IPAddressDispLabel.Content = model.IpAddress;
        }

        /// <summary> safe to call from non-main thread </summary>
        public void PrepareDisplay() { }
    }
}
