namespace SeldeTro.Dashboard.WhyFocus
{
    /// <summary>
    /// The "why subscribe" pitch that the help view and frmWhyFocus open as a dialog. Its pitch
    /// text is not among the given files: the window is the plain frame (title, empty body, close).
    /// </summary>
    public class WhyFocusWindow : System.Windows.Window
    {
        public WhyFocusWindow()
        {
            Title = "BrimeRex";
            Width = 520;
            Height = 360;
            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            ResizeMode = System.Windows.ResizeMode.NoResize;
            var close = new System.Windows.Controls.Button
            {
                Content = "OK",
                Width = 90,
                Margin = new System.Windows.Thickness(12),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                IsDefault = true,
                IsCancel = true
            };
            close.Click += (s, e) => Close();
            var panel = new System.Windows.Controls.DockPanel();
            System.Windows.Controls.DockPanel.SetDock(close, System.Windows.Controls.Dock.Bottom);
            panel.Children.Add(close);
            Content = panel;
        }
    }
}
