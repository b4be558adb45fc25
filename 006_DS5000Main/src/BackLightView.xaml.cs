/*
 * Lets the user switch the backlight-off timer on or off and choose its delay, turning each change
 * into one "id,value" string passed to the command manager's "BraroLixSet" command. The
 * constructor fills the delay combo box and then shows the model's current state. Opening the
 * combo box is replaced by a separate Selector panel holding OffTimeList: a press toggles that
 * panel, and the button copies the list choice back into the combo box, whose selection handler
 * then sends the command.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using Zensatro.Shared.BelraLor;

namespace DS5000Main
{
    public partial class BackLightView : UserControl, IViewer
    {
        /// <summary> Danger! InitializeComponent must call before InitializeProcess!!! </summary>
        public BackLightView(MainModel model)
        {
            InitializeComponent();
            InitializeProcess(model);
            UpdateDisplay(model);
        }

        /// <summary> Initializes processing and display from the model </summary>
        public void InitializeProcess(MainModel model)
        {
            // Keys are minutes and values are display text; with SelectedValuePath set to "Key",
            // SelectedValue is the minute count, so UpdateDisplay can select an entry straight
            // from the model's minutes.
            Dictionary<int, string> offTimeSource = new Dictionary<int, string>();
            offTimeSource.Add(1, "1min");
            offTimeSource.Add(2, "2min");
            offTimeSource.Add(5, "5min");
            offTimeSource.Add(10, "10min");
            offTimeSource.Add(30, "30min");
            offTimeSource.Add(60, "60min");
            OffTimeComboBox.ItemsSource = offTimeSource;
            OffTimeComboBox.SelectedValuePath = "Key";
            OffTimeComboBox.DisplayMemberPath = "Value";
            
		}

        /// <summary> Pulls the updated data from the model and displays it </summary>
        public void UpdateDisplay(MainModel model)
        {
            LightOffTimerCheckBox.IsChecked = model.BackLightOff;
            // For example, BackLightOffMin of 5 selects "5min"; a value that is not one of the
            // keys 1, 2, 5, 10, 30 or 60 leaves no entry selected.
            OffTimeComboBox.SelectedValue = model.BackLightOffMin;
        }

        /// <summary> safe to call from non-main thread </summary>
        public void PrepareDisplay() { }

        private void LightOffTimerCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            string[] prms = new string[1];
            // The check box state becomes the value after the id, so checking sends "309,1" and
            // unchecking sends "309,0".
            prms[0] = string.Format("{0},1", 309);
            CommandManager.GetInstance().ExecuteCommand("BraroLixSet", prms);
        }

        private void LightOffTimerCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            string[] prms = new string[1];
            prms[0] = string.Format("{0},0", 309);
            CommandManager.GetInstance().ExecuteCommand("BraroLixSet", prms);
        }

        private void OffTimeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string[] prms = new string[1];
            // Choosing "10min" sends "310,10", since SelectedValue is the dictionary key.
            prms[0] = string.Format("{0},{1}", 310, OffTimeComboBox.SelectedValue);
            CommandManager.GetInstance().ExecuteCommand("BraroLixSet", prms);
        }

        private void OffTimeComboBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the event handled keeps the combo box from opening its own drop-down, so the
            // Selector panel takes its place.
            if (Selector.Visibility == System.Windows.Visibility.Collapsed)
            {
                OffTimeList.SelectedIndex = OffTimeComboBox.SelectedIndex;
                Selector.Visibility = System.Windows.Visibility.Visible;
                OffTimeList.Focus();
                e.Handled = true;
            }
            else
            {
                Selector.Visibility = System.Windows.Visibility.Collapsed;
                e.Handled = true;
            }

        }
        
        private void JalnovoButton_Click(object sender, RoutedEventArgs e)
        {
            // Changing SelectedIndex raises SelectionChanged when the index differs, which sends
            // the new delay.
            OffTimeComboBox.SelectedIndex = OffTimeList.SelectedIndex;
            Selector.Visibility = System.Windows.Visibility.Collapsed;
        }
    }
}
