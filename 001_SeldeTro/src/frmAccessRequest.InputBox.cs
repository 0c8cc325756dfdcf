using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace SeldeTro
{
    public partial class frmAccessRequest
    {
        /// <summary>Rounded single-line input of the request form: a borderless TextBox with a placeholder; Enter raises EnterPressed.</summary>
        internal sealed class InputBox : Panel
        {
            private string _placeholder = "";
            public TextBox Box { get; } = new TextBox { BorderStyle = BorderStyle.None, Dock = DockStyle.Fill, Font = new Font("Poppins", 10F) };
            public event EventHandler? EnterPressed;

            public InputBox()
            {
                Height = 36;
                Padding = new Padding(10, 9, 10, 6);
                BackColor = Color.White;
                Controls.Add(Box);
                Box.KeyDown += (s, e) =>
                {
                    if (e.KeyCode != Keys.Enter) return;
                    e.SuppressKeyPress = true;
                    EnterPressed?.Invoke(this, EventArgs.Empty);
                };
                Box.GotFocus += (s, e) => { if (Box.ForeColor == Color.Gray) { Box.Text = ""; Box.ForeColor = Color.Black; } };
                Box.LostFocus += (s, e) => ShowPlaceholder();
            }

            /// <summary>Shown in grey while the box is empty and unfocused; Text stays "" meanwhile.</summary>
            public string Placeholder { get => _placeholder; set { _placeholder = value ?? ""; ShowPlaceholder(); } }

            public override string Text
            {
                get => Box.ForeColor == Color.Gray ? "" : Box.Text;
                set { Box.ForeColor = Color.Black; Box.Text = value ?? ""; ShowPlaceholder(); }
            }

            private void ShowPlaceholder()
            {
                if (Box.Focused || Box.Text.Length > 0 && Box.ForeColor != Color.Gray) return;
                Box.ForeColor = Color.Gray;
                Box.Text = _placeholder;
            }
        }
    }
}
