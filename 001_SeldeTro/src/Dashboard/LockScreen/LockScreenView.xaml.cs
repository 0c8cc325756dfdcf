using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using UserControl = System.Windows.Controls.UserControl;

namespace SeldeTro.Dashboard.LockScreen
{
	/// <summary>The PC-lock view: clock, date, quote, signed-in user and the Log in / Pause / SOS buttons.</summary>
	public partial class LockScreenView : UserControl
	{
		public event EventHandler? LoginRequested;
		public event EventHandler? PauseRequested;
		public event EventHandler? SosRequested;

		private DispatcherTimer? _clockTimer;

		public LockScreenView()
		{
			InitializeComponent();
			Loaded += OnLoaded;
			// Stopping on Unload ends the ticks. OnLoaded builds a new timer each time the view is
			// loaded again.
			Unloaded += (_, __) => { try { _clockTimer?.Stop(); } catch { } };
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			// Painting the clock once before the first tick avoids a blank label for the first
			// second.
			UpdateClock();
			_clockTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
			_clockTimer.Tick += (_, __) => UpdateClock();
			_clockTimer.Start();
		}

		private void UpdateClock()
		{
			// Local time is used on purpose, since the clock shows wall time. The date pattern
			// follows the current culture's day and month names.
			var now = DateTime.Now;
			ClockLabel.Text = now.ToString("HH:mm");
			DateLabel.Text = now.ToString("dddd, dd MMMM yyyy");
		}

		/// <summary>Show the signed-in user label above the Log in button (blank when empty).</summary>
		public void SetUser(string userLabel) => UserLabel.Text = string.IsNullOrEmpty(userLabel) ? "" : userLabel;

		/// <summary>Show the cheer-up quote (a plain "— author" attribution; empty/null keeps the default already in the XAML).</summary>
		public void SetQuote(string text, string author)
		{
			// The curly quotes are added only when the text does not already start with an opening
			// quote.
			if (!string.IsNullOrWhiteSpace(text)) QuoteText.Text = text.StartsWith("“") ? text : "“" + text + "”";
			if (!string.IsNullOrWhiteSpace(author)) QuoteAuthor.Text = author.StartsWith("—") ? author : "— " + author;
		}
		/// <summary>
		/// A null status shows as empty text.
		/// </summary>
		public void SetStatus(string text) => StatusLabel.Text = text ?? "";

		private void OnLoginClicked(object sender, RoutedEventArgs e) => LoginRequested?.Invoke(this, EventArgs.Empty);
		private void OnPauseClicked(object sender, RoutedEventArgs e) => PauseRequested?.Invoke(this, EventArgs.Empty);
		private void OnSosClicked(object sender, RoutedEventArgs e) => SosRequested?.Invoke(this, EventArgs.Empty);
	}
}
