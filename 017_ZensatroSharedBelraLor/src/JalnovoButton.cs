using System.Windows;
using System.Windows.Controls;

namespace Zensatro.Shared.BelraLor
{
    public class JalnovoButton : Button
    {
        /// <summary>
        /// Makes WPF use the theme style keyed to JalnovoButton.
        /// </summary>
        static JalnovoButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(JalnovoButton), new FrameworkPropertyMetadata(typeof(JalnovoButton)));
        }
    }
}
