namespace SeldeTro
{
    partial class frmAddKid
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            label4 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            lblSaveStatus = new System.Windows.Forms.Label();
            linkLabel2 = new System.Windows.Forms.LinkLabel();
            txtbxConfirmPin = new System.Windows.Forms.TextBox();
            txtbxPin = new System.Windows.Forms.TextBox();
            txtbxName = new System.Windows.Forms.TextBox();
            pbKid = new System.Windows.Forms.PictureBox();
            btnSave = new System.Windows.Forms.Button();
            flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel();
            flowLayoutPanel8 = new System.Windows.Forms.FlowLayoutPanel();
            label5 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            toolTip1 = new System.Windows.Forms.ToolTip(components);
            ((System.ComponentModel.ISupportInitialize)pbKid).BeginInit();
            flowLayoutPanel5.SuspendLayout();
            flowLayoutPanel8.SuspendLayout();
            SuspendLayout();
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            label4.ForeColor = System.Drawing.Color.FromArgb(55, 129, 214);
            label4.Location = new System.Drawing.Point(314, 121);
            label4.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(41, 13);
            label4.TabIndex = 2;
            label4.Text = "Name";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label3.Location = new System.Drawing.Point(3, 0);
            label3.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(144, 13);
            label3.TabIndex = 44;
            label3.Text = "Confirm your child's PIN";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label2.Location = new System.Drawing.Point(3, 54);
            label2.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(88, 13);
            label2.TabIndex = 43;
            label2.Text = "Set your child's PIN";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label1.Location = new System.Drawing.Point(3, 108);
            label1.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(82, 13);
            label1.TabIndex = 42;
            label1.Text = "Enter your child\'s Name ";
            // 
            // lblSaveStatus
            // 
            lblSaveStatus.AutoSize = true;
            lblSaveStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblSaveStatus.ForeColor = System.Drawing.Color.Blue;
            lblSaveStatus.Location = new System.Drawing.Point(3, 6);
            lblSaveStatus.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            lblSaveStatus.Name = "lblSaveStatus";
            lblSaveStatus.Size = new System.Drawing.Size(0, 13);
            lblSaveStatus.TabIndex = 38;
            // 
            // linkLabel2
            // 
            linkLabel2.AutoSize = true;
            linkLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            linkLabel2.Location = new System.Drawing.Point(638, 568);
            linkLabel2.Margin = new System.Windows.Forms.Padding(3, 0, 3, 6);
            linkLabel2.Name = "linkLabel2";
            linkLabel2.Size = new System.Drawing.Size(171, 28);
            linkLabel2.TabIndex = 41;
            linkLabel2.TabStop = true;
            linkLabel2.Text = "BrimeRex. Build better, Managed better, Monitored better!";
            linkLabel2.Visible = false;
            linkLabel2.LinkClicked += linkLabel2_LinkClicked;
            // 
            // txtbxConfirmPin
            // 
            txtbxConfirmPin.Font = new System.Drawing.Font("Segoe UI", 9F);
            txtbxConfirmPin.Location = new System.Drawing.Point(3, 21);
            txtbxConfirmPin.Margin = new System.Windows.Forms.Padding(3, 3, 3, 6);
            txtbxConfirmPin.MaxLength = 4;
            txtbxConfirmPin.Name = "txtbxConfirmPin";
            txtbxConfirmPin.Size = new System.Drawing.Size(81, 27);
            txtbxConfirmPin.TabIndex = 37;
            txtbxConfirmPin.PasswordChar = '*';
            txtbxConfirmPin.KeyPress += txtbxPin_KeyPress;
            // 
            // txtbxPin
            // 
            txtbxPin.Font = new System.Drawing.Font("Segoe UI", 9F);
            txtbxPin.Location = new System.Drawing.Point(3, 75);
            txtbxPin.Margin = new System.Windows.Forms.Padding(3, 3, 3, 6);
            txtbxPin.MaxLength = 4;
            txtbxPin.Name = "txtbxPin";
            txtbxPin.Size = new System.Drawing.Size(81, 27);
            txtbxPin.TabIndex = 36;
            txtbxPin.PasswordChar = '*';
            txtbxPin.KeyPress += txtbxPin_KeyPress;
            // 
            // txtbxName
            // 
            txtbxName.Font = new System.Drawing.Font("Segoe UI", 9F);
            txtbxName.Location = new System.Drawing.Point(314, 140);
            txtbxName.Margin = new System.Windows.Forms.Padding(3, 3, 3, 6);
            txtbxName.Name = "txtbxName";
            txtbxName.Size = new System.Drawing.Size(118, 27);
            txtbxName.TabIndex = 1;
            // 
            // pbKid
            // 
            pbKid.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            pbKid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pbKid.Location = new System.Drawing.Point(3, 3);
            pbKid.Margin = new System.Windows.Forms.Padding(3);
            pbKid.Name = "pbKid";
            pbKid.Size = new System.Drawing.Size(115, 98);
            pbKid.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            pbKid.TabIndex = 35;
            pbKid.TabStop = false;
            // 
            // btnSave
            // 
            btnSave.BackColor = System.Drawing.Color.FromArgb(55, 129, 214);
            btnSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            btnSave.FlatAppearance.BorderSize = 0;
            btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            btnSave.ForeColor = System.Drawing.Color.White;
            btnSave.Location = new System.Drawing.Point(314, 347);
            btnSave.Margin = new System.Windows.Forms.Padding(3, 3, 3, 6);
            btnSave.Name = "btnSave";
            btnSave.Size = new System.Drawing.Size(118, 50);
            btnSave.TabIndex = 34;
            btnSave.Text = "Save Kid Account";
            btnSave.UseVisualStyleBackColor = false;
            btnSave.Click += btnSave_Click;
            // 
            // flowLayoutPanel5
            // 
            flowLayoutPanel5.BackColor = System.Drawing.Color.White;
            flowLayoutPanel5.Controls.Add(pbKid);
            flowLayoutPanel5.Controls.Add(label2);
            flowLayoutPanel5.Controls.Add(txtbxPin);
            flowLayoutPanel5.Controls.Add(label3);
            flowLayoutPanel5.Controls.Add(txtbxConfirmPin);
            flowLayoutPanel5.Controls.Add(label1);
            flowLayoutPanel5.Controls.Add(txtbxName);
            flowLayoutPanel5.Controls.Add(label4);
            flowLayoutPanel5.Controls.Add(btnSave);
            flowLayoutPanel5.Location = new System.Drawing.Point(10, 56);
            flowLayoutPanel5.Margin = new System.Windows.Forms.Padding(2);
            flowLayoutPanel5.Name = "flowLayoutPanel5";
            flowLayoutPanel5.Size = new System.Drawing.Size(777, 408);
            flowLayoutPanel5.TabIndex = 0;
            // 
            // flowLayoutPanel8
            // 
            flowLayoutPanel8.BackColor = System.Drawing.Color.White;
            flowLayoutPanel8.Controls.Add(lblSaveStatus);
            flowLayoutPanel8.Controls.Add(linkLabel2);
            flowLayoutPanel8.Dock = System.Windows.Forms.DockStyle.Bottom;
            flowLayoutPanel8.Location = new System.Drawing.Point(0, 473);
            flowLayoutPanel8.Margin = new System.Windows.Forms.Padding(2);
            flowLayoutPanel8.Name = "flowLayoutPanel8";
            flowLayoutPanel8.Size = new System.Drawing.Size(799, 137);
            flowLayoutPanel8.TabIndex = 1;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label5.ForeColor = System.Drawing.Color.Gray;
            label5.Location = new System.Drawing.Point(13, 9);
            label5.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(93, 13);
            label5.TabIndex = 45;
            label5.Text = "Rule Template:";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label6.ForeColor = System.Drawing.Color.Gray;
            label6.Location = new System.Drawing.Point(13, 30);
            label6.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(280, 13);
            label6.TabIndex = 46;
            label6.Text = "Adding a child also creates their parent-facing profile.";
            // 
            // toolTip1
            // 
            toolTip1.AutoPopDelay = 5000;
            toolTip1.InitialDelay = 300;
            toolTip1.ReshowDelay = 100;
            toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            toolTip1.ToolTipTitle = "Help";
            toolTip1.SetToolTip(txtbxPin, "PIN can only contain 4 digits and cannot be left blank.");
            toolTip1.SetToolTip(txtbxConfirmPin, "PIN can only contain 4 digits and cannot be left blank.");
            toolTip1.SetToolTip(txtbxName, "Child's name cannot be left blank");
            // 
            // frmAddKid
            // 
            AcceptButton = btnSave;
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            ClientSize = new System.Drawing.Size(799, 610);
            Controls.Add(label6);
            Controls.Add(label5);
            Controls.Add(flowLayoutPanel8);
            Controls.Add(flowLayoutPanel5);
            Font = new System.Drawing.Font("Segoe UI", 9F);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmAddKid";
            ShowIcon = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Add Kid";
            Load += frmAddKid_Load;
            ((System.ComponentModel.ISupportInitialize)pbKid).EndInit();
            flowLayoutPanel5.ResumeLayout(false);
            flowLayoutPanel5.PerformLayout();
            flowLayoutPanel8.ResumeLayout(false);
            flowLayoutPanel8.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pbKid;
        private System.Windows.Forms.TextBox txtbxName;
        private System.Windows.Forms.TextBox txtbxPin;
        private System.Windows.Forms.TextBox txtbxConfirmPin;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel5;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel8;
        private System.Windows.Forms.Label lblSaveStatus;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
