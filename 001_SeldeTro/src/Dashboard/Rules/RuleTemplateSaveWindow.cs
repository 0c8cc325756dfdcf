using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using SeldeTro.BusinessLogic;
using Button = System.Windows.Controls.Button;
using CheckBox = System.Windows.Controls.CheckBox;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using Orientation = System.Windows.Controls.Orientation;
using TextBox = System.Windows.Controls.TextBox;

namespace SeldeTro.Dashboard.Rules
{
    // Used by Dashboard/MainDashboardView (Save as template...): RuleTemplateSaveWindow.xaml(.cs) is another
    // program's window and stays out of the build.
    /// <summary>Saves the user's current rules of the ticked policy groups as a named template (same name: overwritten).</summary>
    public sealed class RuleTemplateSaveWindow : Window
    {
        private readonly User _user;
        private readonly TextBox _name = new TextBox { MinWidth = 320, Margin = new Thickness(0, 6, 0, 12) };
        private readonly List<CheckBox> _boxes = new List<CheckBox>();
        private readonly TextBlock _status = new TextBlock { TextWrapping = TextWrapping.Wrap };

        public RuleTemplateSaveWindow(User user, System.Windows.Forms.IWin32Window owner)
        {
            _user = user;
            Title = "Save as template";
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            if (owner != null) new WindowInteropHelper(this).Owner = owner.Handle;
            var body = new StackPanel { Margin = new Thickness(16) };
            body.Children.Add(new TextBlock { Text = "Template name:" });
            body.Children.Add(_name);
            body.Children.Add(new TextBlock { Text = "Policy groups to include:", Margin = new Thickness(0, 0, 0, 8) });
            foreach (var label in RuleTemplateSections.All)
            {
                var cb = new CheckBox { Content = label, Tag = label, IsChecked = true, Margin = new Thickness(0, 2, 0, 2) };
                _boxes.Add(cb);
                body.Children.Add(cb);
            }
            var save = new Button { Content = "Save", IsDefault = true, MinWidth = 80, Margin = new Thickness(0, 12, 8, 0) };
            var cancel = new Button { Content = "Cancel", IsCancel = true, MinWidth = 80, Margin = new Thickness(0, 12, 0, 0) };
            save.Click += (s, e) => Save();
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(save);
            buttons.Children.Add(cancel);
            body.Children.Add(buttons);
            body.Children.Add(_status);
            Content = body;
        }

        private void Save()
        {
            string name = (_name.Text ?? "").Trim();
            var picked = _boxes.Where(b => b.IsChecked == true).Select(b => (string)b.Tag).ToList();
            if (name.Length == 0) { _status.Text = "Enter a name."; return; }
            if (picked.Count == 0) { _status.Text = "Tick at least one policy group."; return; }
            var (rules, categoryAllowed) = RuleTemplateService.CurrentRulesOf(_user);
            RuleTemplateStore.Add(name, RuleTemplateService.Serialize(RuleTemplateService.Capture(_user, rules, categoryAllowed, picked)));
            DialogResult = true;
        }
    }
}
