using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DS5000Main
{
    /// <summary>
    /// Level meters of the input channels (instant level and hold in percent of full scale, A/D
    /// over, voltage range) and the speeds of the rotation (external) channels.
    /// </summary>
    public class LevelMonitor : UserControl
    {
        /// <summary> Meter height: one pixel per percent </summary>
        private const double MeterHeight = 100;

        private readonly WrapPanel _inputPanel = new WrapPanel();
        private readonly StackPanel _revPanel = new StackPanel { Orientation = Orientation.Horizontal };
        private readonly List<InputMeter> _inputMeters = new List<InputMeter>();
        private readonly List<TextBlock> _revLabels = new List<TextBlock>();

        /// <summary> One input channel's meter </summary>
        private class InputMeter
        {
            public readonly StackPanel Panel = new StackPanel { Margin = new Thickness(2) };
            public readonly ProgressBar Level = new ProgressBar { Orientation = Orientation.Vertical, Width = 12, Height = MeterHeight, Maximum = 100, Foreground = Brushes.LimeGreen };
            public readonly Border Hold = new Border { Height = 2, Background = Brushes.Yellow, VerticalAlignment = VerticalAlignment.Bottom };
            public readonly TextBlock Range = new TextBlock { FontSize = 9 };

            public InputMeter(int number)
            {
                var meter = new Grid { HorizontalAlignment = HorizontalAlignment.Center };
                meter.Children.Add(Level);
                meter.Children.Add(Hold);
                Panel.Children.Add(new TextBlock { Text = number.ToString(), HorizontalAlignment = HorizontalAlignment.Center });
                Panel.Children.Add(meter);
                Panel.Children.Add(Range);
            }
        }

        public LevelMonitor()
        {
            var panel = new DockPanel();
            DockPanel.SetDock(_revPanel, Dock.Bottom);
            panel.Children.Add(_revPanel);
            panel.Children.Add(_inputPanel);
            Content = panel;
        }

        /// <summary> Shows this many input channel meters </summary>
        public void ChangeInputChannelCount(int count)
        {
            while (_inputMeters.Count > count)
            {
                _inputMeters.RemoveAt(_inputMeters.Count - 1);
                _inputPanel.Children.RemoveAt(_inputPanel.Children.Count - 1);
            }
            while (_inputMeters.Count < count)
            {
                var meter = new InputMeter(_inputMeters.Count + 1);
                _inputMeters.Add(meter);
                _inputPanel.Children.Add(meter.Panel);
            }
        }

        /// <summary> Shows this many rotation channels </summary>
        public void ChangeRevChannelCount(int count)
        {
            while (_revLabels.Count > count)
            {
                _revLabels.RemoveAt(_revLabels.Count - 1);
                _revPanel.Children.RemoveAt(_revPanel.Children.Count - 1);
            }
            while (_revLabels.Count < count)
            {
                var label = new TextBlock { Margin = new Thickness(4, 2, 4, 2) };
                _revLabels.Add(label);
                _revPanel.Children.Add(label);
            }
        }

        /// <summary> A disabled channel's meter is dimmed </summary>
        public void SetActiveInputChannel(int channel, bool isActive)
        {
            _inputMeters[channel].Panel.Opacity = isActive ? 1.0 : 0.3;
        }

        /// <summary> Instant level in percent of full scale </summary>
        public void SetLevel(int channel, int level)
        {
            _inputMeters[channel].Level.Value = level;
        }

        /// <summary> Hold level in percent of full scale, drawn as a line </summary>
        public void SetHold(int channel, int hold)
        {
            double height = Math.Max(0, Math.Min(100, hold)) * (MeterHeight - 2) / 100;
            _inputMeters[channel].Hold.Margin = new Thickness(0, 0, 0, height);
        }

        /// <summary> An A/D over turns the meter red </summary>
        public void SetAdOver(int channel, bool isOver)
        {
            _inputMeters[channel].Level.Foreground = isOver ? Brushes.Red : Brushes.LimeGreen;
        }

        public void SetVoltageRangeDisplay(int channel, string range)
        {
            _inputMeters[channel].Range.Text = range;
        }

        public void SetRevSpeed(int channel, float speed)
        {
            _revLabels[channel].Text = string.Format("Rev{0}: {1:F0} rpm", channel + 1, speed);
        }
    }
}
