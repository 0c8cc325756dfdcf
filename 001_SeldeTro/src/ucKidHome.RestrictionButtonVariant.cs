/*
 * Builds a kid-home panel with a restriction toggle button and weekly and monthly limit labels,
 * and recolours that button from a timer. The constructor wires the timer's Elapsed event to
 * ApplyColorCycle, then adds the labels and the button to pnlContainer. A click calls one of two
 * lock helpers depending on usr.Restricted and stops the timer. When visibility changes, an orange
 * clickable panel is placed over pnlTabDomain.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using UserControl = System.Windows.Forms.UserControl;


namespace SeldeTro;

public partial class ucKidHome : UserControl
{
	public ucKidHome()
	{
		btnRestriction.Name = "btnRestriction";
		// A null usr gives a placeholder caption; otherwise usr.Restricted chooses between the
		// unlock and lock captions.
		this.btnRestriction.Text = this.usr == null ? "負" : (this.usr.Restricted ? "解除鎖定使用" : "立即鎖定使用");
		// Called directly with null arguments so the text colour starts as the inverse of the
		// initial background.
		btnRestriction_MouseLeave(sender: null, e: null);
		restrictionButtonTimer.Elapsed += (s, e) =>
		{
			// Elapsed may be raised off the UI thread, so the colour change is invoked on the
			// button's owning thread.
			if (btnRestriction.InvokeRequired)
				btnRestriction.Invoke(new System.Action(ApplyColorCycle));
			else
				ApplyColorCycle();
		};
		restrictionButtonTimer.Start();

		this.pnlContainer.Controls.Add(this.pnlLoading);

		var picLoading = new PictureBox();
		picLoading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
		picLoading.TabStop = false;
		picLoading.AutoSize = true;
		picLoading.ForeColor = System.Drawing.Color.Black;
		picLoading.Size = new System.Drawing.Size(width: 172, height: 31);
		picLoading.Name = "label1";
		picLoading.Location = new System.Drawing.Point(x: 1116, y: 32 - 2);
		picLoading.Text = "...";
		pnlTabDomain.Controls.Add(picLoading);
		lblDaily.AutoSize = true;
		this.lblDaily.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
		lblDaily.ForeColor = System.Drawing.Color.Black;

		pnlContainer.Controls.Add(lblDaily);

		lblWeekly.AutoSize = true;
		// A null user, or a MinOneWeekHour with no value, shows the no-limit text instead of a
		// number.
		this.lblWeekly.Text = string.Format(format: "本週限{0}小時", this.usr == null || !this.usr.MinOneWeekHour.HasValue ? "無限制" : this.usr.MinOneWeekHour.ToString());
		lblWeekly.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
		lblWeekly.Font = new Font(familyName: "微軟正黑體", emSize: 24);
		lblWeekly.ForeColor = System.Drawing.Color.Black;

		pnlContainer.Controls.Add(lblWeekly);

		lblMontly.AutoSize = true;
		this.lblMontly.Text = string.Format(format: "本月限{0}小時", this.usr == null || !this.usr.MinOneMonthHour.HasValue ? "無限制" : this.usr.MinOneMonthHour.ToString());
		lblMontly.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
		lblMontly.Font = new Font(familyName: "微軟正黑體", emSize: 24);
		lblMontly.ForeColor = System.Drawing.Color.Black;

		pnlContainer.Controls.Add(lblMontly);

		pnlContainer.Controls.Add(btnRestriction);

		pnlEmployeeMode.AutoSize = false;
	}

	#region 上網獎勵

	private void RemainingTimeWarning()
	{
		var pnlTimeCalc = new Panel()
		{
			/* #FD7E31 */
			BackColor = Color.FromArgb(253, 126, 49),
			Dock = DockStyle.Fill,
			Cursor = Cursors.Hand
		};

		// Each click opens a new FormOpenMarket modally, and the using disposes it once ShowDialog
		// returns.
		pnlTimeCalc.Click += (s, e) =>
		{
			using var f = new FormOpenMarket();
			f.ShowDialog();
		};

		// Hiding goes through SetVisible so the property is set on the owning thread.
		SetVisible(control: this.pnlTabDomain, visition: false);
		this.pnlTabDomain.Controls.Add(pnlTimeCalc);
		pnlTimeCalc.AutoSize = true;

		pnlTimeCalc.BringToFront();
	}

	#endregion 上網獎勵

	#region 反轉顏色

	private void btnRestriction_MouseLeave(object sender, System.EventArgs e)
	{
		btnRestriction.ForeColor = ReverseBackgroundColor();
	}

	private async void btnRestriction_Click(object sender, System.EventArgs e)
	{
		try
		{
			string sht = "";
			// With no user there is nothing to toggle, so the handler exits before touching the
			// timer.
			if (this.usr == null)
				return;
			if (this.usr.Restricted)
				sht = unlockBeforeMinute();
			else
				sht = lockImmediately();

			btnRestriction_MouseLeave(null, null);

			// Disabling the timer stops further Elapsed updates, so ApplyColorCycle applies the
			// colour for the current colorState one last time.
			this.restrictionButtonTimer.Enabled = false;
			ApplyColorCycle();
		}
		catch (Exception ex)
		{
			staticClassApplication.logger.Error(string.Format("訊息鎖定時使用反轉顏色發生異常。錯誤住息：{0}，堆疊訊息：{1}", ex.Message, ex.StackTrace));
		}
	}

	#region 按鈕切換感觀反饋

	private System.Drawing.Color ReverseBackgroundColor()
	{
		try
		{
			if (!this.btnRestriction.InvokeRequired)
			{
				System.Drawing.Color currentColor = btnRestriction.BackColor;
				// Each channel is inverted. For example, Blue (0,0,255) becomes (255,255,0), which
				// is yellow.
				System.Drawing.Color newColor = Color.FromArgb(255 - currentColor.R, 255 - currentColor.G, 255 - currentColor.B);

				return newColor;
			}
			// Off the UI thread the button's colour is not read, and Red is returned instead.
			return System.Drawing.Color.Red;
		}
		catch (Exception ex)
		{
			staticClassApplication.logger.Error(ex.Message);
			return btnRestriction.BackColor;
		}
	}

	public void ApplyColorCycle()
	{
		btnRestriction.BackColor = GetColorState(index: colorState);
	}

	private System.Drawing.Color GetColorState(int index)
	{
		// Indices 0 to 3 map to Blue, Red, Orange and Pink; any other value, negatives included,
		// gives Black.
		switch (index)
		{
			case 0:
				return System.Drawing.Color.Blue;
			case 1:
				return System.Drawing.Color.Red;
			case 2:
				return System.Drawing.Color.Orange;
			case 3:
				return System.Drawing.Color.Pink;
			default:
				return System.Drawing.Color.Black;
		}
	}

	#endregion 按鈕切換感觀反饋

	#endregion 反轉顏色

	private void UserControlKidHome_VisibleChanged(object sender, System.EventArgs e)
	{
		// With no children the control hides itself, but RemainingTimeWarning still runs and adds
		// one.
		if (pnlTabDomain.Controls.Count <= 0)
			this.Visible = false;
		RemainingTimeWarning();
	}

	private void SetVisible(Control control, bool visition)
	{
		if (control.InvokeRequired)
		{
			// Re-enters on the UI thread, where InvokeRequired is false, then returns so the
			// property is set only once.
			control.Invoke(new System.Action(() => SetVisible(control, visition)));
			return;
		}

		control.Visible = visition;
	}

	public void AddTabControl(UserControl ctrl)
	{
		if (this.pnlLoading.InvokeRequired)
		{
			this.pnlLoading.Invoke(new System.Action(() => AddTabControl(ctrl)));
			return;
		}

		ctrl.BringToFront();
		ctrl.BringToFront();
	}
}
