namespace SeldeTro
{
    partial class ValidateAdminPIN
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtbxPin;
        private System.Windows.Forms.Button btnSubmit;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.LinkLabel lnkSendPinByEmail;
        private System.Windows.Forms.ToolTip toolTip1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>The plain controls; the constructor hides them behind the hosted PIN view and keeps them for their texts.</summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            label4 = new System.Windows.Forms.Label { Name = "label4", AutoSize = true, Location = new System.Drawing.Point(20, 16) };
            label2 = new System.Windows.Forms.Label { Name = "label2", AutoSize = true, Location = new System.Drawing.Point(20, 44) };
            txtbxPin = new System.Windows.Forms.TextBox { Name = "txtbxPin", Location = new System.Drawing.Point(20, 72), Size = new System.Drawing.Size(120, 20), MaxLength = 4, UseSystemPasswordChar = true };
            btnSubmit = new System.Windows.Forms.Button { Name = "btnSubmit", Location = new System.Drawing.Point(150, 70), Size = new System.Drawing.Size(90, 24) };
            linkLabel1 = new System.Windows.Forms.LinkLabel { Name = "linkLabel1", AutoSize = true, Location = new System.Drawing.Point(20, 108) };
            lnkSendPinByEmail = new System.Windows.Forms.LinkLabel { Name = "lnkSendPinByEmail", AutoSize = true, Location = new System.Drawing.Point(20, 132) };
            toolTip1 = new System.Windows.Forms.ToolTip(components);
            SuspendLayout();
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(420, 320);
            Controls.AddRange(new System.Windows.Forms.Control[] { label4, label2, txtbxPin, btnSubmit, linkLabel1, lnkSendPinByEmail });
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ValidateAdminPIN";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
