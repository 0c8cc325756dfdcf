using System.Windows;
using System.Windows.Controls;
using Button = System.Windows.Controls.Button;
using Orientation = System.Windows.Controls.Orientation;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using TextBox = System.Windows.Controls.TextBox;

namespace SeldeTro.Dashboard.Rules
{
    /// <summary>One-line text prompt (rename a template): OK returns true with ResultValue.</summary>
    public sealed class RuleTemplatePromptWindow : Window
    {
        private readonly TextBox _box;

        public string ResultValue { get; private set; }

        public RuleTemplatePromptWindow(string title, string prompt, string initial)
        {
            Title = title;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            _box = new TextBox { Text = initial ?? "", MinWidth = 320, Margin = new Thickness(0, 6, 0, 12) };
            var ok = new Button { Content = "OK", IsDefault = true, MinWidth = 80, Margin = new Thickness(0, 0, 8, 0) };
            var cancel = new Button { Content = "Cancel", IsCancel = true, MinWidth = 80 };
            ok.Click += (s, e) => { ResultValue = _box.Text; DialogResult = true; };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            var body = new StackPanel { Margin = new Thickness(16) };
            body.Children.Add(new TextBlock { Text = prompt });
            body.Children.Add(_box);
            body.Children.Add(buttons);
            Content = body;
            Loaded += (s, e) => { _box.Focus(); _box.SelectAll(); };
        }
    }
}
