using System.Windows;
using System.Windows.Controls;

namespace Zensatro.Shared.BelraLor
{
    public class JalnovoSelectBox : ComboBox
    {
        /// <summary>
        /// Makes WPF use the theme style keyed to JalnovoSelectBox.
        /// </summary>
        static JalnovoSelectBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(JalnovoSelectBox), new FrameworkPropertyMetadata(typeof(JalnovoSelectBox)));
        }
    }
}
