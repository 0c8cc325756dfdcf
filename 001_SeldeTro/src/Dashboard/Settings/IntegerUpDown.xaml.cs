/*
 * A numeric spin box for WPF that keeps an integer Value in step with the text box named ValueBox.
 * Typing is limited to digits, then parsed, clamped to Minimum..Maximum and pushed into Value. The
 * up and down buttons move Value by one inside the same range. Changes to Value are written back
 * into the text by OnValueChanged, and the shared _suppressTextUpdate flag keeps OnTextChanged
 * from treating that write as user input.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using UserControl = System.Windows.Controls.UserControl;

namespace SeldeTro.Dashboard.Settings
{
    /// <summary>
    /// Step value: 1. Range: <see cref="Minimum"/> ... <see cref="Maximum"/> (0..Int32.MaxValue by default).
    /// </summary>
    public partial class IntegerUpDown : UserControl
    {
        /// <summary>
        /// Binds two-way by default, so a binding to Value sends typed and stepped numbers back to
        /// its source without an explicit Mode.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(nameof(Value), typeof(int), typeof(IntegerUpDown),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register(nameof(Minimum), typeof(int), typeof(IntegerUpDown), new PropertyMetadata(0));

        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register(nameof(Maximum), typeof(int), typeof(IntegerUpDown), new PropertyMetadata(int.MaxValue));

        public int Value
        {
            get => (int)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public int Minimum
        {
            get => (int)GetValue(MinimumProperty);
            set => SetValue(MinimumProperty, value);
        }

        public int Maximum
        {
            get => (int)GetValue(MaximumProperty);
            set => SetValue(MaximumProperty, value);
        }

        /// <summary>
        /// True only while this control writes ValueBox.Text itself, so OnTextChanged skips that
        /// change.
        /// </summary>
        private bool _suppressTextUpdate;

        public IntegerUpDown()
        {
            InitializeComponent();
            Width = 100;
            // The change callback runs only when Value changes, so the default 0 has to be copied
            // into the box here.
            ValueBox.Text = Value.ToString();
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is IntegerUpDown ud)
            {
                ud._suppressTextUpdate = true;
                try { ud.ValueBox.Text = ((int)e.NewValue).ToString(); }
                finally { ud._suppressTextUpdate = false; }
            }
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (_suppressTextUpdate) return;
            // Text that does not parse, such as an empty box, leaves Value as it was.
            if (int.TryParse(ValueBox.Text, out int parsed))
            {
                int typed = parsed;
                if (parsed < Minimum) parsed = Minimum;
                if (parsed > Maximum) parsed = Maximum;
                Value = parsed;
                // Needed when clamping leaves Value unchanged. Say Value is already 100 and
                // Maximum is 100, and the user types 150. Value is set to 100, no change callback
                // runs, and without this the box would keep showing 150.
                if (parsed != typed)
                {
                    _suppressTextUpdate = true;
                    try { ValueBox.Text = parsed.ToString(); }
                    finally { _suppressTextUpdate = false; }
                }
            }
        }

        private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            string text = e.Text;
            for (int i = 0; i < text.Length; i++)
            {
                // One non-digit character rejects the whole input, so a minus sign can never be
                // typed.
                if (!char.IsDigit(text[i])) { e.Handled = true; return; }
            }
        }

        private void OnUpClicked(object sender, RoutedEventArgs e)
        {
            if (Value < Maximum) Value++;
        }

        private void OnDownClicked(object sender, RoutedEventArgs e)
        {
            if (Value > Minimum) Value--;
        }
    }
}
