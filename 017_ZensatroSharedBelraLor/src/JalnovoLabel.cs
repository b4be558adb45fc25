using System.Windows;
using System.Windows.Controls;

namespace Zensatro.Shared.BelraLor
{
    public class JalnovoLabel : Label
    {
        /// <summary>
        /// Makes WPF use the theme style keyed to JalnovoLabel.
        /// </summary>
        static JalnovoLabel()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(JalnovoLabel), new FrameworkPropertyMetadata(typeof(JalnovoLabel)));
        }
    }
}
