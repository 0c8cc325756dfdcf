using System.Drawing;
using System.Windows.Forms;

namespace SeldeTro
{
    // The program's yes/no question with its own button texts (ucWebsiteTab.cs: delete, allow a keyword).
    public static class UIUtils
    {
        public static bool AskDelete() =>
            AskYesNo(null, Localization.L.Get("Are you sure you want to delete?"), Localization.L.Get("Delete"),
                Localization.L.Get("Yes"), Localization.L.Get("No"), MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

        public static bool AskYesNo(IWin32Window owner, string text, string caption, string yes, string no, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            using var form = new Form { Name = "frmAskYesNo", Text = caption, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(380, 140), ShowInTaskbar = false };
            var label = new Label { Text = text, Location = new Point(12, 12), Size = new Size(356, 70) };
            var btnYes = new Button { Name = "btnYes", Text = yes, DialogResult = DialogResult.Yes, Location = new Point(196, 98), Size = new Size(80, 28) };
            var btnNo = new Button { Name = "btnNo", Text = no, DialogResult = DialogResult.No, Location = new Point(288, 98), Size = new Size(80, 28) };
            form.Controls.AddRange(new Control[] { label, btnYes, btnNo });
            form.AcceptButton = defaultButton == MessageBoxDefaultButton.Button1 ? btnYes : btnNo;
            form.CancelButton = btnNo;
            return form.ShowDialog(owner) == DialogResult.Yes;
        }
    }
}
