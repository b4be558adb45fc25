/*
 * Displays its XAML layout. The constructor only loads that layout and holds no other logic.
 */
using DS50RecordCondition;
using Newtonsoft.Json;
using System.Windows;
using System.Windows.Controls;

namespace DS5000Main
{
    /// <summary>
    /// RecordConditionInternal.xaml の相互作用ロジック
    /// </summary>
    public partial class RecordConditionInternal : UserControl
    {

        public RecordConditionInternal()
        {
            InitializeComponent();
        }
    }
}
