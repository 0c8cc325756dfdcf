using System.Windows.Forms;

namespace SeldeTro.Localization
{
    // Used by ucApplicationTab.cs (this.Localize() after the chrome is built). Each child
    // control's text is taken as a key and replaced by its translation.
    public static class ControlLocalization
    {
        public static void Localize(this Control control)
        {
            foreach (Control child in control.Controls)
            {
                if (!string.IsNullOrEmpty(child.Text))
                    child.Text = L.Get(child.Text);
                child.Localize();
            }
        }
    }
}
