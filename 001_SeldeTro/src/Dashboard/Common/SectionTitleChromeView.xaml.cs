/*
 * A header control with a title and an optional subtitle. Both setters turn null into an empty
 * string, and a blank subtitle collapses its label so it takes no space.
 */
using System.Windows;
using System.Windows.Controls;
using UserControl = System.Windows.Controls.UserControl;
namespace SeldeTro.Dashboard.Common
{
    public partial class SectionTitleChromeView : UserControl
    {
        public SectionTitleChromeView() => InitializeComponent();
        public string Title
        {
            get => TitleLabel.Text;
            set => TitleLabel.Text = value ?? "";
        }
        public string Subtitle
        {
            get => SubtitleLabel.Text;
            set
            {
                SubtitleLabel.Text = value ?? "";
                SubtitleLabel.Visibility = string.IsNullOrWhiteSpace(value) ? Visibility.Collapsed : Visibility.Visible;
            }
        }
    }
}
