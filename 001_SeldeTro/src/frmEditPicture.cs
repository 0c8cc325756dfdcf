using System;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard.EditPicture;
using SeldeTro.Localization;

namespace SeldeTro
{
    /// <summary>
    /// WinForms host of EditPictureView, opened as a dialog by the profile tab and the admin settings;
    /// the view's Completed closes it.
    /// </summary>
    public partial class frmEditPicture : Form
    {
        private readonly User _user;

        public frmEditPicture(User user)
        {
            _user = user;
            Text = L.Get("Edit Picture");
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(460, 520);
            Load += (_, _) => HostWpfView();
        }

        private void HostWpfView()
        {
            var view = new EditPictureView(_user);
            view.Completed += (_, _) => { DialogResult = DialogResult.OK; Close(); };
            Controls.Add(new System.Windows.Forms.Integration.ElementHost { Dock = DockStyle.Fill, Child = view });
        }
    }
}
