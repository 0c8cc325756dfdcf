using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SeldeTro.BusinessLogic;
using Button = System.Windows.Controls.Button;
using Orientation = System.Windows.Controls.Orientation;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using CheckBox = System.Windows.Controls.CheckBox;

namespace SeldeTro.Dashboard.Rules
{
    /// <summary>
    /// Lists the policy groups (RuleTemplateSections.All); groups the template already holds are
    /// shown ticked and fixed. PickedGroupLabels is the fixed groups plus the ones ticked here.
    /// </summary>
    public sealed class PolicyGroupPickerWindow : Window
    {
        private readonly List<CheckBox> _boxes = new List<CheckBox>();

        public List<string> PickedGroupLabels { get; private set; } = new List<string>();

        public PolicyGroupPickerWindow(IEnumerable<string> fixedOn)
        {
            var fixedSet = new HashSet<string>(fixedOn ?? Enumerable.Empty<string>());
            Title = "Policy groups";
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var body = new StackPanel { Margin = new Thickness(16) };
            body.Children.Add(new TextBlock { Text = "Groups to add to the template:", Margin = new Thickness(0, 0, 0, 8) });
            foreach (var label in RuleTemplateSections.All ?? new string[0])
            {
                bool on = fixedSet.Contains(label);
                var cb = new CheckBox { Content = label, Tag = label, IsChecked = on, IsEnabled = !on, Margin = new Thickness(0, 2, 0, 2) };
                _boxes.Add(cb);
                body.Children.Add(cb);
            }
            var ok = new Button { Content = "OK", IsDefault = true, MinWidth = 80, Margin = new Thickness(0, 12, 8, 0) };
            var cancel = new Button { Content = "Cancel", IsCancel = true, MinWidth = 80, Margin = new Thickness(0, 12, 0, 0) };
            ok.Click += (s, e) =>
            {
                PickedGroupLabels = _boxes.Where(b => b.IsChecked == true).Select(b => (string)b.Tag).ToList();
                DialogResult = true;
            };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            body.Children.Add(buttons);
            Content = body;
        }
    }
}
