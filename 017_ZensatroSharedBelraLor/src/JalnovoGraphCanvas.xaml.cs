/*
 * A WPF user control that holds a command and an image source as dependency properties for its
 * XAML and bindings to use; the constructor only loads that XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Zensatro.Shared.BelraLor {
    public partial class JalnovoGraphCanvas : UserControl {

        /// <summary>
        /// The metadata gives a null default and no change callback, so setting this property only
        /// stores the value.
        /// </summary>
        public static readonly DependencyProperty ResizeCommandProperty = DependencyProperty.RegisterAttached(
            "ResizeCommand", typeof(ICommand), typeof(JalnovoGraphCanvas), new UIPropertyMetadata(null));
        public ICommand ResizeCommand {
            // The as cast yields null while no command is set.
            get { return base.GetValue(ResizeCommandProperty) as ICommand; }
            set { base.SetValue(ResizeCommandProperty, value); }
        }

        public static readonly DependencyProperty BitmapSourceProperty = DependencyProperty.RegisterAttached(
            "BitmapSource", typeof(ImageSource), typeof(JalnovoGraphCanvas),                new UIPropertyMetadata(null));
        public ImageSource BitmapSource {
            get { return base.GetValue(BitmapSourceProperty) as ImageSource; }
            set { base.SetValue(BitmapSourceProperty, value); }
        }

        public JalnovoGraphCanvas() {
            // Loads the control's XAML.
            InitializeComponent();
        }
    }
}
