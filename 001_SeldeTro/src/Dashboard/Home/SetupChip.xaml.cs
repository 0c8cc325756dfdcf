/*
 * Shows a label prefixed with a check or circle marker, styled as done or pending. Both dependency
 * properties share one change callback that redraws the whole chip. The constructor also draws
 * once, so the pending look shows before any value is set. `Txt` and `Bd` are the named XAML
 * elements it writes to.
 */
namespace SeldeTro.Dashboard.Home
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    public partial class SetupChip : UserControl
    {
        public static readonly DependencyProperty DoneProperty =
            DependencyProperty.Register(nameof(Done), typeof(bool), typeof(SetupChip),
                new PropertyMetadata(false, OnAnyChanged));

        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register(nameof(Label), typeof(string), typeof(SetupChip),
                new PropertyMetadata("", OnAnyChanged));

        /// <summary>
        /// Frozen brushes are read-only, so one static instance can be shared by every chip.
        /// </summary>
        private static readonly Brush DoneFg = Freeze(new SolidColorBrush(Color.FromArgb(255, 40, 167, 69)));
        private static readonly Brush DoneBg = Freeze(new SolidColorBrush(Color.FromArgb(255, 236, 250, 240)));
        private static readonly Brush PendFg = Freeze(new SolidColorBrush(Color.FromArgb(255, 11, 99, 214)));
        private static readonly Brush PendBg = Freeze(new SolidColorBrush(Color.FromArgb(255, 240, 247, 255)));

        public bool Done
        {
            get => (bool)GetValue(DoneProperty);
            set => SetValue(DoneProperty, value);
        }

        public string Label
        {
            get => (string)GetValue(LabelProperty);
            set => SetValue(LabelProperty, value);
        }

        private static Brush Freeze(SolidColorBrush b)
        {
            b.Freeze();
            return b;
        }

        public SetupChip()
        {
            // `Render` has to run after `InitializeComponent`, because that call creates `Txt` and
            // `Bd`.
            InitializeComponent();
            Render();
        }

        /// <summary>
        /// The callback ignores which property changed, because `Render` reads both `Done` and
        /// `Label` each time.
        /// </summary>
        private static void OnAnyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is SetupChip c)
                c.Render();
        }

        private void Render()
        {
            bool done = Done;
            // For example, `Done`=true with `Label` "Setup" gives "✓  Setup". A null `Label` adds
            // nothing after the marker.
            Txt.Text = (done ? "✓  " : "○  ") + Label;
            Txt.Foreground = done ? DoneFg : PendFg;
            Bd.Background = done ? DoneBg : PendBg;
            Txt.FontWeight = done ? FontWeights.Normal : FontWeights.SemiBold;
        }
    }
}
