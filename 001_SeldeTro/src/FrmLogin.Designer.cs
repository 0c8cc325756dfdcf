using System.Windows.Forms;
using Label = System.Windows.Forms.Label;

namespace SeldeTro
{
    partial class FrmLogin
    {
        private System.ComponentModel.IContainer components = null;
        private ComboBox cmbxUsers = null!;
        private TextBox txtbxPin = null!;
        private Button btnLogin = null!;
        private Label lblSaveStatus = null!;
        private Label label1 = null!;
        private Label label2 = null!;
        private Panel panel1 = null!;
        private ToolTip toolTip1 = null!;
        private Label lblBrandTitle = null!;
        private Label lblBrandSub = null!;
        private LinkLabel lnkForgotPin = null!;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>The dialog itself; its content is the hosted login view or the fallback controls.</summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            toolTip1 = new ToolTip(components);
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(420, 340);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmLogin";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Log in";
            ResumeLayout(false);
        }
    }
}
