using System;
using System.Drawing;
using System.Windows.Forms;
using SeldeTro.Localization;

namespace SeldeTro
{
    partial class frmFirstKidWizard
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(720, 620);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmFirstKidWizard";
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }

        private void LocalizeUi() => Text = L.Get("Set up your kid");

        private void OnCultureChanged(object? sender, EventArgs e)
        {
            if (IsDisposed) return;
            if (InvokeRequired) BeginInvoke(new Action(LocalizeUi));
            else LocalizeUi();
        }

        /// <summary>Fits the window to the screen it opens on.</summary>
        private void SizeToContent()
        {
            Rectangle area = Screen.FromControl(this).WorkingArea;
            ClientSize = new Size(Math.Min(720, area.Width - 40), Math.Min(620, area.Height - 40));
        }

        /// <summary>The wizard saved its last step: the dialog closes with OK.</summary>
        private void OnWpfCompleted(object? sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
