using System;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;

namespace SeldeTro
{
    // Members of the My Rules entry card that its designer part and ucKidHome call.
    public partial class ucMyRules
    {
        /// <summary>True once a user has been handed over, so ucKidHome does not initialise twice.</summary>
        public bool IsLoaded => _user != null;

        public void Initialize(User user) => _user = user;

        /// <summary>Re-reads the user record after a rules change so the next open shows the stored rules.</summary>
        public void ReloadData()
        {
            if (_user != null)
                _user = staticClassApplication.liUsers?.Find(u => u.Id == _user.Id) ?? _user;
        }

        private void ucMyRules_Load(object sender, EventArgs e)
        {
            lblTitle.Text = L.Get("MyRules_Card_Title");
            lblDescription.Text = L.Get("MyRules_Card_Description");
            lblEncouragement.Text = L.Get("MyRules_Card_Encouragement");
            btnMyRules.Text = L.Get("MyRules_Card_Open");
        }

        private void btnMyRules_MouseEnter(object sender, EventArgs e) => btnMyRules.BackColor = btnMyRules.FlatAppearance.MouseOverBackColor;

        private void btnMyRules_MouseLeave(object sender, EventArgs e) => btnMyRules.BackColor = System.Drawing.Color.FromArgb(24, 28, 38);
    }
}
