using System.Windows;
using System.Windows.Controls;

namespace Zensatro.Shared.BelraLor
{
    public class JalnovoTextBlock : TextBlock
    {
        /// <summary>
        /// Makes WPF use the theme style keyed to JalnovoTextBlock.
        /// </summary>
        static JalnovoTextBlock()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(JalnovoTextBlock), new FrameworkPropertyMetadata(typeof(JalnovoTextBlock)));
        }
    }
}
