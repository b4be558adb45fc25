using System.Windows;
using System.Windows.Controls;

namespace Zensatro.Shared.BelraLor
{
    public class JalnovoTextBox : TextBox
    {
        /// <summary>
        /// Makes WPF use the theme style keyed to JalnovoTextBox.
        /// </summary>
        static JalnovoTextBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(JalnovoTextBox), new FrameworkPropertyMetadata(typeof(JalnovoTextBox)));
        }
    }
}
