/*
 * Button whose content is one Image created with the button. The ImageSource dependency property
 * feeds that Image, so setting the property in XAML or code swaps the picture.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DS5000Main
{
    /// <summary>
    /// Button that shows an image (ImageSource) as its content.
    /// </summary>
    public class DS5000ImageButton : Button
    {
        /// <summary>
        /// The change callback copies each new value, null included, into the Image's Source.
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register(
            "ImageSource", typeof(ImageSource), typeof(DS5000ImageButton),
            new PropertyMetadata(null, (d, e) => ((DS5000ImageButton)d)._image.Source = (ImageSource)e.NewValue));

        private readonly Image _image = new Image();

        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        public DS5000ImageButton()
        {
            Content = _image;
        }
    }
}
