using System.Windows;
using System.Windows.Controls;

namespace Zensatro.Shared.BelraLor
{
    public class JalnovoCheckBox : CheckBox
    {
        /// <summary>
        /// Makes WPF use the theme style keyed to JalnovoCheckBox.
        /// </summary>
        static JalnovoCheckBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(JalnovoCheckBox), new FrameworkPropertyMetadata(typeof(JalnovoCheckBox)));
        }
    }
}
