/*
 * A lookless WPF control that holds the power source, battery state and remaining charge as
 * dependency properties. These are set or bound from outside and drawn by the theme style the
 * static constructor selects. The class holds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace Zensatro.Shared.BelraLor
{
    /// <summary>
    /// Header display of the power source, battery state and remaining charge.
    /// </summary>
    public class JalnovoBatteryDisplay : Control
    {
        /// <summary>
        /// Until a value is set or bound, the display shows AC.
        /// </summary>
        public static readonly DependencyProperty PowerSupplyProperty = DependencyProperty.Register(
            "PowerSupply", typeof(PowerSupply), typeof(JalnovoBatteryDisplay), new FrameworkPropertyMetadata(PowerSupply.AC));
        public PowerSupply PowerSupply
        {
            get { return (PowerSupply)GetValue(PowerSupplyProperty); }
            set { SetValue(PowerSupplyProperty, value); }
        }

        /// <summary>
        /// The default is NoUnit, so a display with nothing bound shows no battery unit rather than
        /// some charge state.
        /// </summary>
        public static readonly DependencyProperty BatteryStatusProperty = DependencyProperty.Register(
            "BatteryStatus", typeof(BatteryStatus), typeof(JalnovoBatteryDisplay), new FrameworkPropertyMetadata(BatteryStatus.NoUnit));
        public BatteryStatus BatteryStatus
        {
            get { return (BatteryStatus)GetValue(BatteryStatusProperty); }
            set { SetValue(BatteryStatusProperty, value); }
        }

        /// <summary>
        /// No coercion or validation callback is registered, so any double, including a negative
        /// one or NaN, is stored and shown as given.
        /// </summary>
        public static readonly DependencyProperty PercentageProperty = DependencyProperty.Register(
            "Percentage", typeof(double), typeof(JalnovoBatteryDisplay), new FrameworkPropertyMetadata(0.0));
        public double Percentage
        {
            get { return (double)GetValue(PercentageProperty); }
            set { SetValue(PercentageProperty, value); }
        }

        /// <summary>
        /// Makes WPF use the theme style keyed to JalnovoBatteryDisplay.
        /// </summary>
        static JalnovoBatteryDisplay()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(JalnovoBatteryDisplay), new FrameworkPropertyMetadata(typeof(JalnovoBatteryDisplay)));
        }
    }
}
