/*
 * Hosts the main window, which builds two or three page controls once and shows one at a time in
 * DisplayPanel. The pages are stepped through with wraparound, and the page label is kept in step
 * with the current index. Menu items, window closing and a Shift+Backspace shortcut each forward
 * to one method on the shared controller, which the pages also receive.
 */
using Zensatro.Shared.BelraLor;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DS5000Configuration
{
    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : Window
    {
        /// <summary>
        /// Pages are created once and reused, so each keeps its state when the user moves away and
        /// comes back.
        /// </summary>
        private List<UserControl> _displayPanels = new List<UserControl>();
        private DS5000ConfigurationController _controller;
        /// <summary>
        /// Holds the index of the shown page; it starts at 0 and stays within 0 to Count - 1.
        /// </summary>
        private int _displayPanelNo;
        /// <summary>
        /// Also decides whether double-clicking the page label minimizes the window.
        /// </summary>
        private bool _isDisplayPage3;

        public MainView(DS5000ConfigurationController controller, bool isDisplayPage3)
        {
            InitializeComponent();

            this._controller = controller;
            _displayPanels.Add(new Page1View(this._controller));
            _displayPanels.Add(new Page2View(this._controller));
            if (isDisplayPage3)
            {
                _displayPanels.Add(new Page3View(controller));
            }
            this._isDisplayPage3 = isDisplayPage3;


            // The panel holds only the current page, and the navigation handlers clear it before
            // adding the next one.
            this.DisplayPanel.Children.Add(this.GetDisplayPanel());
            this.DisplayPanelLabel.Content = this.GetDisplayPanelLabel();
            // The version comes from the running assembly and shows like Ver.1.2.0.0.
            this.VersionLabel.Content = String.Format("Ver.{0}", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);
        }

        private void IncrementDisplay(object sender, RoutedEventArgs e)
        {
            // Clearing first matters because an element can't be added while it is still a child
            // of the panel, so each page must be removed before it is shown again.
            this.DisplayPanel.Children.Clear();
            this.DisplayPanel.Children.Add(this.IncrementDisplayPanel());
            this.DisplayPanelLabel.Content = this.GetDisplayPanelLabel();
        }

        private void DecrementDisplay(object sender, RoutedEventArgs e)
        {
            this.DisplayPanel.Children.Clear();
            this.DisplayPanel.Children.Add(this.DecrementDisplayPanel());
            this.DisplayPanelLabel.Content = this.GetDisplayPanelLabel();
        }

        private void DisplayPanelLabel_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this._isDisplayPage3)
            {
                // Minimizing on a label double-click works only when the third page is enabled.
                this.WindowState = WindowState.Minimized;
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Lets the controller close along with the window; the close itself is never cancelled
            // here.
            this._controller.Close();
        }

        private UserControl GetDisplayPanel()
        {
            return this._displayPanels[this._displayPanelNo];
        }

        public string GetDisplayPanelLabel()
        {
            // Labels are one-based, so index 0 shows Page1.
            return string.Format("Page{0}", this._displayPanelNo + 1);
        }

        private UserControl IncrementDisplayPanel()
        {
            // Moves forward with wraparound: with three pages, index 2 becomes 3, equals Count,
            // and resets to 0.
            this._displayPanelNo++;
            if (this._displayPanelNo == this._displayPanels.Count)
            {
                this._displayPanelNo = 0;
            }
            return this._displayPanels[this._displayPanelNo];
        }

        private UserControl DecrementDisplayPanel()
        {
            // Moves backward with wraparound: from index 0 it becomes -1 and jumps to the last
            // page, index 2 with three pages or 1 with two.
            this._displayPanelNo--;
            if (this._displayPanelNo < 0)
            {
                this._displayPanelNo = this._displayPanels.Count - 1;
            }
            return this._displayPanels[this._displayPanelNo];
        }

        private void MenuItemShutdown_Click(object sender, RoutedEventArgs e)
        {
            // Each menu handler passes the click straight to the controller, with no confirmation
            // at this level.
            this._controller.ShutdownDS5000();
        }

        private void MenuItemInitialize_Click(object sender, RoutedEventArgs e)
        {
            this._controller.InitializeDS5000();
        }

        private void MenuItemSystemInfo_Click(object sender, RoutedEventArgs e)
        {
            this._controller.ShowSystemInfo();
        }

        private void MenuItemExportCond_Click(object sender, RoutedEventArgs e)
        {
            this._controller.ExportDDrieToSDCard();
        }

        private void MenuItemExportData_Click(object sender, RoutedEventArgs e)
        {
            this._controller.ExportEDrieToSDCard();
        }

        private void MenuItemClearCond_Click(object sender, RoutedEventArgs e)
        {
            this._controller.DeleteDDriveFiles();
        }

        private void MenuItemClearData_Click(object sender, RoutedEventArgs e)
        {
            this._controller.DeleteEDriveFiles();
        }

        private void MenuItemEnableUpdateFolder_Click(object sender, RoutedEventArgs e)
        {
            this._controller.EnableUpdateFolder();
        }

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            var keyModifiers = Keyboard.Modifiers;

            // Backspace with Shift held opens disk management through the controller; other
            // modifiers held at the same time don't block it.
            if (e.Key == Key.Back &&
                (keyModifiers & ModifierKeys.Shift) != 0)
            {
                this._controller.OpenDiskManagement();
            }
        }
    }
}
