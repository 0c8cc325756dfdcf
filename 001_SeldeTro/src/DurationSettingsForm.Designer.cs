using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SeldeTro
{
    partial class DurationSettingsForm
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Button btnSave;
        private Button btnCancel;
        private CheckBox chkApplyAllWeekday;
        private CheckBox chkApplyAllWeekend;
        private Label lblDuration;
        private Label lblOptions;
        private ComboBox cmbxDuration;
        private Label lblDayLabel;
        private Label lblNameLabel;
        private Label lblDay;
        private ComboBox cmbxDay;
        private Label lblName;
        private Panel pnlHeader;
        private Panel pnlButtons;
        private ToolTip toolTip1;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            btnSave = new Button();
            btnCancel = new Button();
            chkApplyAllWeekday = new CheckBox();
            chkApplyAllWeekend = new CheckBox();
            lblDuration = new Label();
            lblOptions = new Label();
            cmbxDuration = new ComboBox();
            lblDayLabel = new Label();
            lblNameLabel = new Label();
            lblDay = new Label();
            cmbxDay = new ComboBox();
            lblName = new Label();
            pnlHeader = new Panel();
            pnlButtons = new Panel();
            toolTip1 = new ToolTip(components);
            pnlButtons.SuspendLayout();
            SuspendLayout();
            // 
            // btnSave
            // 
            btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnSave.Location = new System.Drawing.Point(418, 8);
            btnSave.Margin = new Padding(3, 2, 3, 2);
            btnSave.Name = "btnSave";
            btnSave.Size = new System.Drawing.Size(83, 22);
            btnSave.TabIndex = 1;
            btnSave.Text = "Save";
            btnSave.UseVisualStyleBackColor = true;
            btnSave.Click += BtnSave_Click;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Location = new System.Drawing.Point(505, 8);
            btnCancel.Margin = new Padding(3, 2, 3, 2);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(83, 22);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += BtnCancel_Click;
            // 
            // chkApplyAllWeekday
            // 
            chkApplyAllWeekday.AutoSize = true;
            chkApplyAllWeekday.Location = new System.Drawing.Point(12, 222);
            chkApplyAllWeekday.Margin = new Padding(3, 2, 3, 2);
            chkApplyAllWeekday.Name = "chkApplyAllWeekday";
            chkApplyAllWeekday.Size = new System.Drawing.Size(571, 19);
            chkApplyAllWeekday.TabIndex = 3;
            chkApplyAllWeekday.Text = "Apply the changes to all weekday Weekdays(without Saturday&Sunday)";
            chkApplyAllWeekday.UseVisualStyleBackColor = true;
            // 
            // chkApplyAllWeekend
            // 
            chkApplyAllWeekend.AutoSize = true;
            chkApplyAllWeekend.Location = new System.Drawing.Point(12, 176);
            chkApplyAllWeekend.Margin = new Padding(3, 2, 3, 2);
            chkApplyAllWeekend.Name = "chkApplyAllWeekend";
            chkApplyAllWeekend.Size = new System.Drawing.Size(523, 19);
            chkApplyAllWeekend.TabIndex = 4;
            chkApplyAllWeekend.Text = "Apply the changes to all Weekends(only Saturday And Sunday) All Weeks";
            chkApplyAllWeekend.UseVisualStyleBackColor = true;
            // 
            // lblDuration
            // 
            lblDuration.Location = new System.Drawing.Point(268, 63);
            lblDuration.Margin = new Padding(4, 0, 4, 0);
            lblDuration.Name = "lblDuration";
            lblDuration.Size = new System.Drawing.Size(228, 21);
            lblDuration.TabIndex = 25;
            lblDuration.Text = "Duration wise";
            // 
            // lblOptions
            // 
            lblOptions.AutoSize = true;
            lblOptions.Location = new System.Drawing.Point(157, 105);
            lblOptions.Margin = new Padding(4, 0, 4, 0);
            lblOptions.Name = "lblOptions";
            lblOptions.Size = new System.Drawing.Size(86, 15);
            lblOptions.TabIndex = 26;
            lblOptions.Text = "List of options:";
            // 
            // cmbxDuration
            // 
            cmbxDuration.DrawMode = DrawMode.OwnerDrawFixed;
            cmbxDuration.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbxDuration.FormattingEnabled = true;
            cmbxDuration.ItemHeight = 15;
            cmbxDuration.Location = new System.Drawing.Point(264, 88);
            cmbxDuration.Margin = new Padding(3, 2, 3, 2);
            cmbxDuration.Name = "cmbxDuration";
            cmbxDuration.Size = new System.Drawing.Size(275, 23);
            cmbxDuration.TabIndex = 24;
            cmbxDuration.DrawItem += ComboBox_DrawItem;
            // 
            // lblDayLabel
            // 
            lblDayLabel.Location = new System.Drawing.Point(407, 62);
            lblDayLabel.Margin = new Padding(4, 0, 4, 0);
            lblDayLabel.Name = "lblDayLabel";
            lblDayLabel.Size = new System.Drawing.Size(102, 21);
            lblDayLabel.TabIndex = 20;
            lblDayLabel.Text = "Day of Week";
            // 
            // lblNameLabel
            // 
            lblNameLabel.Location = new System.Drawing.Point(32, 58);
            lblNameLabel.Margin = new Padding(4, 0, 4, 0);
            lblNameLabel.Name = "lblNameLabel";
            lblNameLabel.Size = new System.Drawing.Size(103, 21);
            lblNameLabel.TabIndex = 19;
            lblNameLabel.Text = "Appliaction Log";
            // 
            // lblDay
            // 
            lblDay.Location = new System.Drawing.Point(428, 105);
            lblDay.Margin = new Padding(4, 0, 4, 0);
            lblDay.Name = "lblDay";
            lblDay.Size = new System.Drawing.Size(79, 16);
            lblDay.TabIndex = 18;
            lblDay.Text = "Duration options";
            // 
            // cmbxDay
            // 
            cmbxDay.DrawMode = DrawMode.OwnerDrawFixed;
            cmbxDay.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbxDay.FormattingEnabled = true;
            cmbxDay.ItemHeight = 15;
            cmbxDay.Location = new System.Drawing.Point(12, 88);
            cmbxDay.Margin = new Padding(3, 2, 3, 2);
            cmbxDay.Name = "cmbxDay";
            cmbxDay.Size = new System.Drawing.Size(221, 23);
            cmbxDay.TabIndex = 17;
            cmbxDay.DrawItem += ComboBox_DrawItem;
            // 
            // lblName
            // 
            lblName.Location = new System.Drawing.Point(164, 62);
            lblName.Margin = new Padding(4, 0, 4, 0);
            lblName.Name = "lblName";
            lblName.Size = new System.Drawing.Size(182, 21);
            lblName.TabIndex = 23;
            lblName.UseMnemonic = false;
            // 
            // pnlHeader
            // 
            pnlHeader.BorderStyle = BorderStyle.Fixed3D;
            pnlHeader.Location = new System.Drawing.Point(568, 18);
            pnlHeader.Margin = new Padding(3, 2, 3, 2);
            pnlHeader.Name = "pnlHeader";
            pnlHeader.Size = new System.Drawing.Size(20, 20);
            pnlHeader.TabIndex = 27;
            // 
            // pnlButtons
            // 
            pnlButtons.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pnlButtons.Controls.Add(btnSave);
            pnlButtons.Controls.Add(btnCancel);
            pnlButtons.Location = new System.Drawing.Point(0, 234);
            pnlButtons.Margin = new Padding(3, 2, 3, 2);
            pnlButtons.Name = "pnlButtons";
            pnlButtons.Size = new System.Drawing.Size(600, 38);
            pnlButtons.TabIndex = 28;
            // 
            // DurationSettingsForm
            // 
            AcceptButton = btnSave;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(600, 272);
            Controls.Add(pnlButtons);
            Controls.Add(pnlHeader);
            Controls.Add(lblOptions);
            Controls.Add(lblDuration);
            Controls.Add(lblName);
            Controls.Add(cmbxDuration);
            Controls.Add(lblDayLabel);
            Controls.Add(lblNameLabel);
            Controls.Add(lblDay);
            Controls.Add(cmbxDay);
            Controls.Add(chkApplyAllWeekend);
            Controls.Add(chkApplyAllWeekday);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Margin = new Padding(3, 2, 3, 2);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DurationSettingsForm";
            ShowIcon = false;
            StartPosition = FormStartPosition.Manual;
            Text = "Duration Wise";
            FormClosing += PopupForm_FormClosing;
            Load += DurationSettingsForm_Load;
            pnlButtons.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
