/*
 * Provides a date-and-time picker window whose five boxes for year, month, day, hour and minute
 * each hold a key-to-text dictionary, with the key as the selected value. Clicking a box does not
 * open its own dropdown: the click handler copies that box's items and selection into a shared
 * date list or time list. The matching confirm button writes the list's selected index back into
 * the box, and _currentSettingKind records which box is being edited. Changing year or month
 * rebuilds the day list to match the month's length. OK builds a DateTime with zero seconds from
 * the five values and passes the controller's argument for it to the administrator process helper
 * before closing.
 */
using DS5000Main;
using Zensatro.Shared.BelraLor;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace DS5000Configuration
{
    /// <summary>
    /// Interaction logic for DataTimeSettingView.xaml
    /// </summary>
    public partial class DataTimeSettingView : Window
    {
        /// <summary>
        /// Records which box the shared popup list is editing. It decides which box the confirm
        /// buttons copy into, whether a year or month change rebuilds the days, and whether a
        /// second click on the same box closes the popup.
        /// </summary>
        private DataTimeSettingKind _currentSettingKind;
        public DataTimeSettingView()
        {
            InitializeComponent();

            DateInitialize();

            // Hour keys run from 0 to 23, so each key equals its index; that lets the current hour
            // be selected by index further down.
            Dictionary<int, string> hours = new Dictionary<int, string>();
            for (int i = 0; i < 24; i++)
            {
                hours.Add(i, $"{i}");
            }
            HourComboBox.ItemsSource = hours;
            HourComboBox.SelectedValuePath = "Key";
            HourComboBox.DisplayMemberPath = "Value";

            var minutes = new Dictionary<int, string>();
            for (int i = 0; i < 60; i++)
            {
                minutes.Add(i, $"{i}");
            }
            MinuteComboBox.ItemsSource = minutes;
            MinuteComboBox.SelectedValuePath = "Key";
            MinuteComboBox.DisplayMemberPath = "Value";

            // Selecting by index works only because hour and minute keys start at 0; at 14:05,
            // index 14 is key 14 and index 5 is key 5.
            HourComboBox.SelectedIndex = DateTime.Now.Hour;
            MinuteComboBox.SelectedIndex = DateTime.Now.Minute;
        }

        /// <summary>
        /// Initialize data combobox
        /// </summary>
        private void DateInitialize()
        {
            // Years run from 1950 through 2200 inclusive, 251 entries, so the year is selected by
            // value rather than by index.
            Dictionary<int, string> years = new Dictionary<int, string>();
            for (int year = 1950; year < 2201; year++)
            {
                years.Add(year, $"{year}");
            }
            YearComboBox.ItemsSource = years;
            YearComboBox.SelectedValuePath = "Key";
            YearComboBox.DisplayMemberPath = "Value";

            // The cast in the day update below needs a selected year, so today's year has to lie
            // within 1950 to 2200.
            YearComboBox.SelectedValue = DateTime.Today.Year;

            Dictionary<int, string> months = new Dictionary<int, string>();
            // Month keys run from 1 to 12 while the counter runs from 0 to 11, so a month's index
            // is one less than its key.
            for (int month = 0; month < 12; month++)
            {
                months.Add(month + 1, $"{month + 1}");
            }
            MonthComboBox.ItemsSource = months;
            MonthComboBox.SelectedValuePath = "Key";
            MonthComboBox.DisplayMemberPath = "Value";

            MonthComboBox.SelectedValue = DateTime.Today.Month;

            // No day is selected yet at this point, so the clamp inside UpdateDateItemsSource is
            // skipped on this first build.
            UpdateDateItemsSource((int)YearComboBox.SelectedValue, (int)MonthComboBox.SelectedValue);

            // The day can only be selected once the day list exists, which is why this follows the
            // update.
            DayComboBox.SelectedValue = DateTime.Today.Day;
        }

        /// <summary>
        /// Update Day Items which corresponding to the year and month.
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        private void UpdateDateItemsSource(int year, int month)
        {
            Dictionary<int, string> days = new Dictionary<int, string>();
            // The length comes from DaysInMonth, so leap years are handled: 2024 with month 2
            // gives keys 1 to 29, and 2023 with month 2 gives 1 to 28.
            int dayCount = DateTime.DaysInMonth(year, month);
            for (int day = 0; day < dayCount; day++)
            {
                days.Add(day + 1, $"{day + 1}");
            }
            // A selected day that no longer exists is moved to the month's last day before the
            // list is swapped; for example, day 31 followed by a change to April becomes 30.
            if (DayComboBox.SelectedValue != null && (int)DayComboBox.SelectedValue > dayCount)
            {
                DayComboBox.SelectedValue = (int)dayCount;
            }
            DayComboBox.ItemsSource = days;
            DayComboBox.SelectedValuePath = "Key";
            DayComboBox.DisplayMemberPath = "Value";
        }

        /// <summary>
        /// Confirm button click action.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // The DateTime constructor throws on an impossible date or a missing selection. The
            // day clamp keeps day and month in agreement, and seconds are always 0.
            var dt = new DateTime((int)YearComboBox.SelectedValue,
                (int)MonthComboBox.SelectedValue, (int)DayComboBox.SelectedValue, (int)HourComboBox.SelectedValue, (int)MinuteComboBox.SelectedValue, 0);
            // The date and the time go to ProcessExecutor as two arguments in a culture-free format.
            CommonDefine.ExecuteAdministratorProcess(DS5000ConfigurationController.GetDateTimeSettingArgument(dt));
            // The window closes once the process call returns.
            this.Close();
        }

        /// <summary>
        /// Cancel button click action.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Time selection complete button click action.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TimeSettingExcuteButton_Click(object sender, RoutedEventArgs e)
        {
            // The time list holds the same items as the box that opened it, so its index maps
            // directly onto that box; date kinds are ignored here.
            switch (this._currentSettingKind)
            {
                case DataTimeSettingKind.Hour:
                    HourComboBox.SelectedIndex = TimeSelectBoxList.SelectedIndex;
                    break;
                case DataTimeSettingKind.Minute:
                    MinuteComboBox.SelectedIndex = TimeSelectBoxList.SelectedIndex;
                    break;
                default:
                    break;
            }
            // The highlight is cleared and the time popup hidden whether or not a value was
            // copied.
            this.SetAllNotIsActive();
            this.TimeSelector.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Hour mouse down action.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HourComboBox_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.SetAllNotIsActive();
            // A second click on the hour box while its popup is open only hides the popup, and
            // _currentSettingKind stays Hour.
            if (this._currentSettingKind == DataTimeSettingKind.Hour && this.TimeSelector.Visibility == Visibility.Visible)
            {
                this.TimeSelector.Visibility = Visibility.Hidden;
                e.Handled = true;
                return;
            }
            this._currentSettingKind = DataTimeSettingKind.Hour;
            this.HourComboBox.IsActive = true;
            // The list shares the hour box's dictionary, so index-based selection keeps the two in
            // step; the date popup is hidden so only one popup shows at a time.
            TimeSelectBoxList.ItemsSource = this.HourComboBox.ItemsSource;
            this.TimeSelectBoxList.SelectedIndex = this.HourComboBox.SelectedIndex;
            this.TimeSelector.Visibility = Visibility.Visible;
            this.DateSelector.Visibility = Visibility.Hidden;
            this.TimeSelectBoxList.ScrollIntoView(this.TimeSelectBoxList.SelectedItem);
            this.TimeSelectBoxList.Focus();
            // Marking the preview event handled keeps the box's own mouse handling from running,
            // so only the shared list opens.
            e.Handled = true;
        }

        /// <summary>
        /// Minute mouse down action.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MinuteComboBox_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.SetAllNotIsActive();
            // Minutes use the same toggle as hours: a repeat click while the minute popup shows
            // only hides it.
            if (this._currentSettingKind == DataTimeSettingKind.Minute && this.TimeSelector.Visibility == Visibility.Visible)
            {
                this.TimeSelector.Visibility = Visibility.Hidden;
                e.Handled = true;
                return;
            }
            this._currentSettingKind = DataTimeSettingKind.Minute;
            this.MinuteComboBox.IsActive = true;
            // Minute keys 0 to 59 equal their indexes, so the list's SelectedIndex is the minute
            // itself.
            TimeSelectBoxList.ItemsSource = this.MinuteComboBox.ItemsSource;
            this.TimeSelectBoxList.SelectedIndex = this.MinuteComboBox.SelectedIndex;
            this.TimeSelector.Visibility = Visibility.Visible;
            this.DateSelector.Visibility = Visibility.Hidden;
            this.DateSelector.Visibility = Visibility.Hidden;
            this.TimeSelectBoxList.ScrollIntoView(this.TimeSelectBoxList.SelectedItem);
            this.TimeSelectBoxList.Focus();
            e.Handled = true;
        }

        /// <summary>
        /// Date selection complete button click action.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DateSettingExcuteButton_Click(object sender, RoutedEventArgs e)
        {
            // Year, month and day share one date list, so the current kind picks which box
            // receives the index; the hour and minute kinds fall to default.
            switch (this._currentSettingKind)
            {
                case DataTimeSettingKind.Month:
                    // A month or year change made here happens while _currentSettingKind is still
                    // Month or Year, which is the condition YearMonthDateComboBox_SelectionChanged
                    // needs to rebuild the days.
                    MonthComboBox.SelectedIndex = DateSelectBoxList.SelectedIndex;
                    break;
                case DataTimeSettingKind.Day:
                    DayComboBox.SelectedIndex = DateSelectBoxList.SelectedIndex;
                    break;
                case DataTimeSettingKind.Year:
                    YearComboBox.SelectedIndex = DateSelectBoxList.SelectedIndex;
                    break;
                default:
                    break;
            }
            this.SetAllNotIsActive();
            this.DateSelector.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Change JalnovoSelectBox status as disselecting.
        /// </summary>
        private void SetAllNotIsActive()
        {
            // Each opening handler calls this before marking only its own box as active.
            DayComboBox.IsActive = false;
            MonthComboBox.IsActive = false;
            YearComboBox.IsActive = false;
            HourComboBox.IsActive = false;
            MinuteComboBox.IsActive = false;
        }

        /// <summary>
        /// Mouse down action of year selection button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void YearComboBox_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.SetAllNotIsActive();
            // Year, month and day use the date popup and hide the time popup; a repeat click on
            // the box already open only hides it.
            if (this._currentSettingKind == DataTimeSettingKind.Year && this.DateSelector.Visibility == Visibility.Visible)
            {
                this.DateSelector.Visibility = Visibility.Hidden;
                e.Handled = true;
                return;
            }
            this._currentSettingKind = DataTimeSettingKind.Year;
            this.YearComboBox.IsActive = true;
            this.DateSelectBoxList.ItemsSource = this.YearComboBox.ItemsSource;
            // The year index equals the year minus 1950, for example 2024 at index 74, and the
            // same index is written back on confirm.
            this.DateSelectBoxList.SelectedIndex = this.YearComboBox.SelectedIndex;
            this.DateSelector.Visibility = Visibility.Visible;
            this.TimeSelector.Visibility = Visibility.Hidden;
            this.DateSelectBoxList.ScrollIntoView(this.DateSelectBoxList.SelectedItem);
            this.DateSelectBoxList.Focus();
            e.Handled = true;
        }

        /// <summary>
        /// Mouse down action of month selectin button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MonthComboBox_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.SetAllNotIsActive();
            if (this._currentSettingKind == DataTimeSettingKind.Month && this.DateSelector.Visibility == Visibility.Visible)
            {
                this.DateSelector.Visibility = Visibility.Hidden;
                e.Handled = true;
                return;
            }
            this._currentSettingKind = DataTimeSettingKind.Month;
            this.MonthComboBox.IsActive = true;
            this.DateSelectBoxList.ItemsSource = this.MonthComboBox.ItemsSource;
            // A month's index is its key minus one, so March sits at index 2 in both the box and
            // the list.
            this.DateSelectBoxList.SelectedIndex = this.MonthComboBox.SelectedIndex;
            this.DateSelector.Visibility = Visibility.Visible;
            this.TimeSelector.Visibility = Visibility.Hidden;
            this.DateSelectBoxList.ScrollIntoView(this.DateSelectBoxList.SelectedItem);
            this.DateSelectBoxList.Focus();
            e.Handled = true;
        }

        /// <summary>
        /// Mouse down action of Day selection button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DayComboBox_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.SetAllNotIsActive();
            if (this._currentSettingKind == DataTimeSettingKind.Day && this.DateSelector.Visibility == Visibility.Visible)
            {
                this.DateSelector.Visibility = Visibility.Hidden;
                e.Handled = true;
                return;
            }
            this._currentSettingKind = DataTimeSettingKind.Day;
            this.DayComboBox.IsActive = true;
            this.DateSelectBoxList.ItemsSource = this.DayComboBox.ItemsSource;
            // The day list is whatever UpdateDateItemsSource last built, so the popup offers only
            // days that exist in the chosen month.
            this.DateSelectBoxList.SelectedIndex = this.DayComboBox.SelectedIndex;
            this.DateSelector.Visibility = Visibility.Visible;
            this.TimeSelector.Visibility = Visibility.Hidden;
            this.DateSelectBoxList.ScrollIntoView(this.DateSelectBoxList.SelectedItem);
            this.DateSelectBoxList.Focus();
            e.Handled = true;
        }

        /// <summary>
        /// Year or Month item selection changed action.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void YearMonthDateComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Both values are needed to compute the month length, and either can be null, for
            // example before the month box has items.
            if (YearComboBox.SelectedValue == null || MonthComboBox.SelectedValue == null)
            {
                return;
            }
            // The days are rebuilt only while year or month is being edited; a day or time change
            // leaves the list alone.
            switch (this._currentSettingKind)
            {
                case DataTimeSettingKind.Month:
                case DataTimeSettingKind.Year:
                    UpdateDateItemsSource((int)YearComboBox.SelectedValue, (int)MonthComboBox.SelectedValue);
                    break;
                default:
                    break;
            }
        }
    }
}
