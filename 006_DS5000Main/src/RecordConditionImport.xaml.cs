/*
 * Lists the condition files found on a storage and lets the user tick the ones to import. A tick
 * is refused if it would push the count past the limit allowed on the device. `SetConditionList`
 * replaces the rows and resets the counters. The check box handlers keep the selected-count label
 * in step with the rows' `IsSelected` flags. The import and back buttons only raise events, and
 * the handler of `ImportButtonClicked` is expected to read the choice through
 * `GetSelectedFilePaths`.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DS50RecordCondition;

namespace DS5000Main
{
    /// <summary>
    /// RecordConditionImport.xaml の相互作用ロジック
    /// </summary>
    public partial class RecordConditionImport : UserControl
    {
        //条件ファイル情報を持つクラス
        private class ConditionInStorage
        {
            public bool IsSelected { get; set; }
            public string FileName { get; private set; }
            public string FilePath { get; private set; }

            public ConditionInStorage(IRecordCondition condition)
            {
                FileName = condition.FileName;
                FilePath = condition.FilePath;
                this.IsSelected = false;
            }
        }
        /// <summary>
        /// Holds the number of condition files already registered, which the check handler adds to
        /// the current selection when enforcing the limit.
        /// </summary>
        private int _registeredCount;
        public event Action ImportButtonClicked;
        public event Action BackButtonClicked;
        private ObservableCollection<ConditionInStorage> _conditions = new ObservableCollection<ConditionInStorage>();

        public RecordConditionImport()
        {
            InitializeComponent();
            this.ConditionDataGrid.ItemsSource = this._conditions;
        }

        public void SetConditionList(IReadOnlyCollection<IRecordCondition> conditions, int registeredCount)
        {
            // Both labels are reset before the rows are rebuilt, since the new list starts with
            // nothing ticked.
            SetRegisteredCount(registeredCount);
            SetSelectedCount(0);
            this._conditions.Clear();
            foreach(IRecordCondition condition in conditions)
            {
                ConditionInStorage conditionInStorage = new ConditionInStorage(condition);
                this._conditions.Add(conditionInStorage);
            }
        }

        public string[] GetSelectedFilePaths()
        {
            // Returns the paths of ticked rows in list order, or an empty array when none is
            // ticked.
            return _conditions.Where(cond => cond.IsSelected)
                .Select(cond => cond.FilePath)
                .ToArray();
        }

        private void SetSelectedCount(int count)
        {
            this.SelectedCountTextBlock.Text = $"{count}";
        }

        private void SetRegisteredCount(int count)
        {
            _registeredCount = count;
            this.RegisteredCountTextBlock.Text = $"{count}";
        }

        private void ImportButton_Click(object sender, RoutedEventArgs e)
        {
            ImportButtonClicked?.Invoke();
        }

        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            BackButtonClicked?.Invoke();
        }

        private void ConditionList_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            //選択中のアイテム解除
            this.ConditionDataGrid.SelectedIndex = -1;

            switch (e.PropertyName)
            {
                case "IsSelected":
                    e.Column.Width = new DataGridLength(1, DataGridLengthUnitType.SizeToCells);
                    break;
                case "FileName":
                    e.Column.Width = new DataGridLength(1, DataGridLengthUnitType.Star);
                    break;
            }
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            //選択したらDS-50に登録可能な条件ファイル数を超えてしまう場合
            if(_registeredCount + GetSelectedCount() > RecordConditionConstants.MAX_RECORD_CONDITION_FILE_COUNT_DS50)
            {
                // After the warning the box is unticked, which raises `Unchecked` and so refreshes
                // the label. The early return skips the count update for the refused tick.
                DS5000Methods.OpenMessageDialog("Only 10 condition files can be registered in DS-5000.", CommonDefine.MessageDialogType.OK);

                ((CheckBox)sender).IsChecked = false;
                return;
            }
            // Accepted ticks fall through to the shared update of the selected-count label.
            CheckBox_CheckedChanged(sender, e);
        }
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox_CheckedChanged(sender, e);
        }

        private void CheckBox_CheckedChanged(object sender, RoutedEventArgs e)
        {
            SetSelectedCount(GetSelectedCount());
        }

        private int GetSelectedCount()
        {
            // Counts the rows currently flagged `IsSelected`, which is also the number shown in
            // the label.
            return _conditions.Where(cond => cond.IsSelected).Count();
        }
    }
}
