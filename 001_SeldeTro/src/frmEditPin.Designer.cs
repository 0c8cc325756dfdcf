namespace SeldeTro
{
    partial class frmEditPin
    {
        private System.ComponentModel.IContainer components = null;

        public frmEditPin(BusinessLogic.User user) : this()
        {
            usr = user;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>The plain labels and button the hosted EditPinView replaces on load.</summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var layout = new System.Windows.Forms.FlowLayoutPanel { Dock = System.Windows.Forms.DockStyle.Fill, FlowDirection = System.Windows.Forms.FlowDirection.TopDown, Padding = new System.Windows.Forms.Padding(12) };
            label1 = new System.Windows.Forms.Label { AutoSize = true, Name = "label1" };
            label2 = new System.Windows.Forms.Label { AutoSize = true, Name = "label2" };
            label3 = new System.Windows.Forms.Label { AutoSize = true, Name = "label3" };
            label4 = new System.Windows.Forms.Label { AutoSize = true, Name = "label4" };
            label9 = new System.Windows.Forms.Label { AutoSize = true, Name = "label9" };
            label5 = new System.Windows.Forms.Label { AutoSize = true, Name = "label5" };
            label6 = new System.Windows.Forms.Label { AutoSize = true, Name = "label6" };
            btnSave = new System.Windows.Forms.Button { AutoSize = true, Name = "btnSave" };
            layout.Controls.AddRange(new System.Windows.Forms.Control[] { label1, label2, label3, label4, label9, label5, label6, btnSave });
            SuspendLayout();
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(420, 360);
            Controls.Add(layout);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmEditPin";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ResumeLayout(false);
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnSave;
    }
}
