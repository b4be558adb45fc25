using System.Windows;
using System.Windows.Controls;

namespace Zensatro.Shared.BelraLor
{
    public class JalnovoListBox : ListBox
    {
        /// <summary>
        /// Makes WPF use the theme style keyed to JalnovoListBox.
        /// </summary>
        static JalnovoListBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(JalnovoListBox), new FrameworkPropertyMetadata(typeof(JalnovoListBox)));
        }
    }
}
