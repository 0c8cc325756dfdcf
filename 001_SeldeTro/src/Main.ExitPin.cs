using System;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    public partial class Main : Form
    {
        /// <summary>A kid's exit needs the admin PIN (ValidateAdminPIN) first.</summary>
        partial void ConfirmExitPin(ref bool allowed)
        {
            using ValidateAdminPIN pin = new ValidateAdminPIN();
            pin.ShowDialog(this);
            allowed = pin.IsValid;
        }
    }
}
