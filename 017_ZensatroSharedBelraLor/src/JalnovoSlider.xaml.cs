using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Zensatro.Shared.BelraLor
{
    public class JalnovoSlider : Slider
    {
        /// <summary>
        /// Makes WPF use the theme style keyed to JalnovoSlider.
        /// </summary>
        static JalnovoSlider()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(JalnovoSlider), new FrameworkPropertyMetadata(typeof(JalnovoSlider)));
        }
    }
}
