/*
 * A WPF user control that shows record conditions in the data grid inside conditionList, shows a
 * current-condition text, and passes Load, Import and Delete button clicks to its host as
 * parameterless events. The host fills the grid with SetConditionList, reads the chosen row
 * through GetSelectedFileName, and turns the three buttons on or off together with SetIsEnabled.
 * Count keeps the size of the last list passed in.
 */
using DS50RecordCondition;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace DS5000Main
{
    /// <summary>
    /// RecordConditionMain.xaml 的互動邏輯
    /// </summary>
    public partial class RecordConditionMain : UserControl
    {
        /// <summary>
        /// Load按鍵的Click
        /// </summary>
        public event Action? LoadButtonClicked;

        /// <summary>
        /// Import按鍵的Click
        /// </summary>
        public event Action? ImportButtonClicked;

        /// <summary>
        /// 設定項目數
        /// </summary>
        public int Count
        {
            // Only SetConditionList changes this value, so it holds the size of the last
            // collection passed in, not the grid's current row count.
            get;
            private set;
        }

        /// <summary>
        /// 刪除按鍵的Click
        /// </summary>
        public event Action? DeleteButtonClicked;

        /// <summary>
        /// 建構式
        /// </summary>
        public RecordConditionMain()
        {
            // This must run first, because conditionList is created by the XAML and the next line
            // uses it.
            this.InitializeComponent();

            //INFO: 用數字設定比較沒有出現剛出現的時候跟"右端延伸出去的窗口"
            //      剛出現的時候寬度長而且沒有跟擴充出去的窗口連在一起...
            this.conditionList.IntarnalConditionDataGrid.ColumnWidth = new DataGridLength(1.0, DataGridLengthUnitType.Star);
        }

        /// <summary>
        /// 設定現在的條件到顯示部分
        /// </summary>
        /// <param name="conditionDisp"></param>
        public void SetCurrentConditionDisplay(string conditionDisp)
        {
            this.conditionList.currentConditionLabel.Text = conditionDisp;
        }

        /// <summary>
        /// 設定讀到的列表
        /// </summary>
        /// <param name="collection"></param>
        public void SetConditionList(IReadOnlyCollection<IRecordCondition> collection)
        {
            // The items are copied into a new ObservableCollection, so later changes to the
            // caller's collection do not reach the grid.
            this.Count = collection.Count;
            this.conditionList.IntarnalConditionDataGrid.ItemsSource = new ObservableCollection<IRecordCondition>(collection);
        }

        /// <summary>
        /// 給DS5000MainWindow用來取得選擇的檔名
        /// </summary>
        /// <returns></returns>
        public string? GetSelectedFileName()
        {
            // Returns null when no row is selected or when the selected condition's FileName is
            // null.
            return ((IRecordCondition?)this.conditionList.IntarnalConditionDataGrid.SelectedItem)?.FileName;
        }

        /// <summary>
        /// 設定按鍵的Enable/Disable
        /// </summary>
        /// <param name="isEnabled"></param>
        public void SetIsEnabled(bool isEnabled)
        {
            // All three buttons share one state, so none of them can be enabled by itself here.
            this.loadButton.IsEnabled = isEnabled;
            this.importButton.IsEnabled = isEnabled;
            this.deleteButton.IsEnabled = isEnabled;
        }

        private void LoadButton_Click(object sender, RoutedEventArgs e)
        {
            // The null-conditional call means a click does nothing while no handler is subscribed.
            this.LoadButtonClicked?.Invoke();
        }

        private void ImportButton_Click(object sender, RoutedEventArgs e)
        {
            this.ImportButtonClicked?.Invoke();
        }

        private void DeleteButton_Clicked(object sender, RoutedEventArgs e)
        {
            this.DeleteButtonClicked?.Invoke();
        }
    }
}
