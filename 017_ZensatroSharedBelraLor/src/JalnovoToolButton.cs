using System.Windows;
using System.Windows.Controls;

namespace Zensatro.Shared.BelraLor
{
    public class JalnovoToolButton : Button
    {
        /// <summary>
        /// Makes WPF use the theme style keyed to JalnovoToolButton.
        /// </summary>
        static JalnovoToolButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(JalnovoToolButton), new FrameworkPropertyMetadata(typeof(JalnovoToolButton)));
        }
    }
}
