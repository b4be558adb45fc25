using System.Timers;
using System.Windows;

namespace DS5000Main
{
	/// <summary>
	/// Message dialog that closes itself after a timeout
	/// </summary>
	public partial class AutoCloseMessageView : Window
	{
		/// <summary>
		/// Used only until the constructor stores the caller's value; an Interval of zero or less
		/// makes Timer throw.
		/// </summary>
		private int _timeout = 3000;

		/// <summary>
		/// Creates the dialog with the message and the timeout in milliseconds
		/// </summary>
		public AutoCloseMessageView(string message, int timeout=3000)
		{
			InitializeComponent();
            DisplayMessageTextBlock.Text = message;
            _timeout = timeout;
		}

		/// <summary>
		/// The countdown starts from Loaded, so the full timeout counts from when the window
		/// appears, not from construction.
		/// </summary>
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// Start a timer that closes the window after the timeout
			Timer closeTimer = new Timer { Interval = _timeout };
			closeTimer.Elapsed += CloseTimer_Elapsed;
			closeTimer.Start();
		}

		/// <summary>
		/// Background color of the window
		/// </summary>
		public System.Windows.Media.Color BackgroundColor
		{
			set { MainGrid.Background = new System.Windows.Media.SolidColorBrush(value); }
		}

		/// <summary>
		/// Color of the message text
		/// </summary>
		public System.Windows.Media.Color FontColor
		{
			set { DisplayMessageTextBlock.Foreground = new System.Windows.Media.SolidColorBrush(value); }
		}

		/// <summary>
		/// Closes the window when the timer elapses
		/// </summary>
		private void CloseTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			// Elapsed runs on a thread-pool thread, so Close has to be marshalled to the window's
			// dispatcher.
			Dispatcher.Invoke(() => this.Close());
		}
	}
}
