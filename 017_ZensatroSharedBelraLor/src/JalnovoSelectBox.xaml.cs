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

        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
            "IsActive", typeof(bool), typeof(JalnovoSelectBox), new PropertyMetadata(false));

        /// <summary>
        /// Marks the box whose value is being chosen (the theme style highlights it).
        /// </summary>
        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }
    }
}
