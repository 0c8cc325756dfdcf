namespace SeldeTro
{
    partial class frmEditName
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
            btnSave = new System.Windows.Forms.Button();
            txtbxName = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            txtbxCustomIdentifier = new System.Windows.Forms.TextBox();
            label2 = new System.Windows.Forms.Label();
            flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel();
            flowLayoutPanel8 = new System.Windows.Forms.FlowLayoutPanel();
            lblSaveStatus = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            toolTip1 = new System.Windows.Forms.ToolTip(components);
            flowLayoutPanel5.SuspendLayout();
            flowLayoutPanel8.SuspendLayout();
            SuspendLayout();
            // 
            // btnSave
            // 
            btnSave.BackColor = System.Drawing.Color.FromArgb(235, 241, 250);
            btnSave.Cursor = System.Windows.Forms.Cursors.Hand;
            btnSave.FlatAppearance.BorderSize = 0;
            btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnSave.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            btnSave.ForeColor = System.Drawing.Color.White;
            btnSave.Location = new System.Drawing.Point(75, 167);
            btnSave.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            btnSave.Name = "btnSave";
            btnSave.Size = new System.Drawing.Size(90, 35);
            btnSave.TabIndex = 23;
            btnSave.Text = "Update";
            toolTip1.SetToolTip(btnSave, "Update");
            btnSave.UseVisualStyleBackColor = false;
            btnSave.Click += btnEdit_Click;
            btnSave.MouseEnter += btnEdit_MouseEnter;
            btnSave.MouseLeave += btnEdit_MouseLeave;
            // 
            // txtbxName
            // 
            txtbxName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            txtbxName.Font = new System.Drawing.Font("Arial", 9.75F);
            txtbxName.Location = new System.Drawing.Point(13, 45);
            txtbxName.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            txtbxName.MaxLength = 100;
            txtbxName.Name = "txtbxName";
            txtbxName.Size = new System.Drawing.Size(971, 42);
            txtbxName.TabIndex = 26;
            toolTip1.SetToolTip(txtbxName, "Name");
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Arial", 9.75F);
            label1.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            label1.Location = new System.Drawing.Point(8, 1);
            label1.Margin = new System.Windows.Forms.Padding(7, 0, 7, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(48, 25);
            label1.TabIndex = 25;
            label1.Text = "Name";
            // 
            // txtbxCustomIdentifier
            // 
            txtbxCustomIdentifier.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            txtbxCustomIdentifier.Font = new System.Drawing.Font("Arial", 9.75F);
            txtbxCustomIdentifier.Location = new System.Drawing.Point(13, 127);
            txtbxCustomIdentifier.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            txtbxCustomIdentifier.MaxLength = 100;
            txtbxCustomIdentifier.Name = "txtbxCustomIdentifier";
            txtbxCustomIdentifier.Size = new System.Drawing.Size(971, 42);
            txtbxCustomIdentifier.TabIndex = 28;
            toolTip1.SetToolTip(txtbxCustomIdentifier, "Custom Identifier");
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("Arial", 9.75F);
            label2.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            label2.Location = new System.Drawing.Point(8, 83);
            label2.Margin = new System.Windows.Forms.Padding(7, 0, 7, 0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(149, 25);
            label2.TabIndex = 27;
            label2.Text = "Custom Identifier";
            // 
            // flowLayoutPanel5
            // 
            flowLayoutPanel5.Controls.Add(flowLayoutPanel8);
            flowLayoutPanel5.Location = new System.Drawing.Point(10, 403);
            flowLayoutPanel5.Margin = new System.Windows.Forms.Padding(6);
            flowLayoutPanel5.Name = "flowLayoutPanel5";
            flowLayoutPanel5.Size = new System.Drawing.Size(1000, 66);
            flowLayoutPanel5.TabIndex = 30;
            // 
            // flowLayoutPanel8
            // 
            flowLayoutPanel8.Controls.Add(lblSaveStatus);
            flowLayoutPanel8.Controls.Add(btnSave);
            flowLayoutPanel8.Dock = System.Windows.Forms.DockStyle.Fill;
            flowLayoutPanel8.Location = new System.Drawing.Point(5, 3);
            flowLayoutPanel8.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            flowLayoutPanel8.Name = "flowLayoutPanel8";
            flowLayoutPanel8.Size = new System.Drawing.Size(990, 53);
            flowLayoutPanel8.TabIndex = 37;
            // 
            // lblSaveStatus
            // 
            lblSaveStatus.AutoSize = true;
            lblSaveStatus.BackColor = System.Drawing.Color.FromArgb(235, 241, 250);
            lblSaveStatus.Font = new System.Drawing.Font("Arial", 9.75F);
            lblSaveStatus.ForeColor = System.Drawing.Color.Blue;
            lblSaveStatus.Location = new System.Drawing.Point(10, 0);
            lblSaveStatus.Margin = new System.Windows.Forms.Padding(10, 0, 7, 0);
            lblSaveStatus.Name = "lblSaveStatus";
            lblSaveStatus.Size = new System.Drawing.Size(58, 25);
            lblSaveStatus.TabIndex = 27;
            lblSaveStatus.Text = "Save";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            label4.Location = new System.Drawing.Point(6, 17);
            label4.Margin = new System.Windows.Forms.Padding(7, 0, 7, 0);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(101, 25);
            label4.TabIndex = 2;
            label4.Text = "All Fields";
            // 
            // toolTip1
            // 
            toolTip1.AutoPopDelay = 5000;
            toolTip1.InitialDelay = 500;
            toolTip1.ReshowDelay = 100;
            toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // frmEditName
            // 
            AcceptButton = btnSave;
            AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            ClientSize = new System.Drawing.Size(1024, 442);
            Controls.Add(txtbxName);
            Controls.Add(label1);
            Controls.Add(txtbxCustomIdentifier);
            Controls.Add(label2);
            Controls.Add(flowLayoutPanel5);
            Controls.Add(label4);
            Font = new System.Drawing.Font("Arial", 9.75F);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Margin = new System.Windows.Forms.Padding(6);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmEditName";
            ShowIcon = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Update Staff";
            Load += frmEditName_Load;
            flowLayoutPanel5.ResumeLayout(false);
            flowLayoutPanel5.PerformLayout();
            flowLayoutPanel8.ResumeLayout(false);
            flowLayoutPanel8.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.TextBox txtbxName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtbxCustomIdentifier;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel5;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel8;
        private System.Windows.Forms.Label lblSaveStatus;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
