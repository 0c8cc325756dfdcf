namespace SeldeTro
{
    partial class frmConfigureWorkingHours
    {
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The plain controls: the constructor hides them behind the hosted hours view and keeps
        /// them for their texts (LocalizeUi).
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            pnlMain = new System.Windows.Forms.Panel { Name = "pnlMain", Dock = System.Windows.Forms.DockStyle.Fill };
            flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel { Name = "flowLayoutPanel1", Dock = System.Windows.Forms.DockStyle.Fill, FlowDirection = System.Windows.Forms.FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            label12 = new System.Windows.Forms.Label { Name = "label12", AutoSize = true };
            label1 = new System.Windows.Forms.Label { Name = "label1", AutoSize = true };
            numDaily = new System.Windows.Forms.NumericUpDown { Name = "numDaily", Maximum = 24 };
            label4 = new System.Windows.Forms.Label { Name = "label4", AutoSize = true };
            numWeekly = new System.Windows.Forms.NumericUpDown { Name = "numWeekly", Maximum = 168 };
            label6 = new System.Windows.Forms.Label { Name = "label6", AutoSize = true };
            numMonthly = new System.Windows.Forms.NumericUpDown { Name = "numMonthly", Maximum = 744 };
            label2 = new System.Windows.Forms.Label { Name = "label2", AutoSize = true };
            label3 = new System.Windows.Forms.Label { Name = "label3", AutoSize = true };
            label5 = new System.Windows.Forms.Label { Name = "label5", AutoSize = true };
            label7 = new System.Windows.Forms.Label { Name = "label7", AutoSize = true };
            label8 = new System.Windows.Forms.Label { Name = "label8", AutoSize = true };
            flowLayoutPanel7 = new System.Windows.Forms.FlowLayoutPanel { Name = "flowLayoutPanel7", AutoSize = true };
            chkMonday = new System.Windows.Forms.CheckBox { Name = "chkMonday", AutoSize = true };
            chkTuesday = new System.Windows.Forms.CheckBox { Name = "chkTuesday", AutoSize = true };
            chkWednesday = new System.Windows.Forms.CheckBox { Name = "chkWednesday", AutoSize = true };
            chkThursday = new System.Windows.Forms.CheckBox { Name = "chkThursday", AutoSize = true };
            chkFriday = new System.Windows.Forms.CheckBox { Name = "chkFriday", AutoSize = true };
            chkSaturday = new System.Windows.Forms.CheckBox { Name = "chkSaturday", AutoSize = true };
            chkSunday = new System.Windows.Forms.CheckBox { Name = "chkSunday", AutoSize = true };
            flowLayoutPanel7.Controls.AddRange(new System.Windows.Forms.Control[] { chkMonday, chkTuesday, chkWednesday, chkThursday, chkFriday, chkSaturday, chkSunday });
            label9 = new System.Windows.Forms.Label { Name = "label9", AutoSize = true };
            label10 = new System.Windows.Forms.Label { Name = "label10", AutoSize = true };
            dtpStartTime = new System.Windows.Forms.DateTimePicker { Name = "dtpStartTime", Format = System.Windows.Forms.DateTimePickerFormat.Time, ShowUpDown = true };
            label11 = new System.Windows.Forms.Label { Name = "label11", AutoSize = true };
            dtpEndTime = new System.Windows.Forms.DateTimePicker { Name = "dtpEndTime", Format = System.Windows.Forms.DateTimePickerFormat.Time, ShowUpDown = true };
            label13 = new System.Windows.Forms.Label { Name = "label13", AutoSize = true };
            lblStatus = new System.Windows.Forms.Label { Name = "lblStatus", AutoSize = true };
            flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel { Name = "flowLayoutPanel5", AutoSize = true };
            btnSave = new System.Windows.Forms.Button { Name = "btnSave", AutoSize = true };
            btnCancel = new System.Windows.Forms.Button { Name = "btnCancel", AutoSize = true, DialogResult = System.Windows.Forms.DialogResult.Cancel };
            flowLayoutPanel5.Controls.AddRange(new System.Windows.Forms.Control[] { btnSave, btnCancel });
            flowLayoutPanel1.Controls.AddRange(new System.Windows.Forms.Control[] { label12, label1, numDaily, label4, numWeekly, label6, numMonthly, label2, label3, label5, flowLayoutPanel7, label9, label10, dtpStartTime, label11, dtpEndTime, label13, label7, label8, lblStatus, flowLayoutPanel5 });
            pnlMain.Controls.Add(flowLayoutPanel1);
            SuspendLayout();
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(640, 560);
            Controls.Add(pnlMain);
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Name = "frmConfigureWorkingHours";
            Load += frmConfigureWorkingHours_Load;
            ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numDaily;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown numWeekly;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown numMonthly;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel5;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel6;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel7;
        private System.Windows.Forms.CheckBox chkMonday;
        private System.Windows.Forms.CheckBox chkTuesday;
        private System.Windows.Forms.CheckBox chkWednesday;
        private System.Windows.Forms.CheckBox chkThursday;
        private System.Windows.Forms.CheckBox chkFriday;
        private System.Windows.Forms.CheckBox chkSaturday;
        private System.Windows.Forms.CheckBox chkSunday;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.DateTimePicker dtpStartTime;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel9;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.DateTimePicker dtpEndTime;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
    }
}
