using System;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace DS5000Main
{
    /// <summary>
    /// On/off switch. A click turns it over and then raises Clicked, so IsOn is already the new
    /// state in the handler.
    /// </summary>
    public class ToggleSwitch : ToggleButton
    {
        public event EventHandler Clicked;

        public bool IsOn
        {
            get { return IsChecked == true; }
            set { IsChecked = value; }
        }

        public ToggleSwitch()
        {
            Content = "OFF";
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            Content = "ON";
            base.OnChecked(e);
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            Content = "OFF";
            base.OnUnchecked(e);
        }

        protected override void OnClick()
        {
            base.OnClick();
            Clicked?.Invoke(this, EventArgs.Empty);
        }
    }
}
