using System;
using System.Windows.Forms;
using NLog;
using SeldeTro.Localization;

namespace SeldeTro
{
	public partial class Main : Form
	{
		private string ProductTitle { get => SeldeTro.Properties.Resources.EFDATAPROVIDER; }
		private static Logger logger = staticClassApplication.logger;
		/// <summary>
		/// Access counts as blocked when either the current feature set blocks it or the trial has
		/// expired, so this stays true after expiry even if the features allow access.
		/// </summary>
		private bool IsThisAccessBlocked { get => staticClassApplication.CurrentFeatures.IsAccessBlocked || staticClassApplication.isTrialPeriodExpired; }

		private void UpdateSystemTrayIcon(bool isPro)
		{
			// 1) Control accessibility
			if (workStatusToolStripMenuItem == null)
				return;

			// 2) Save original state before modifying
			if (workStatusToolStripMenuItem.Tag is not string)
				workStatusToolStripMenuItem.Tag = workStatusToolStripMenuItem.ToolTipText;

			// 3) Update Tooltip
			string localizedString = L.Get(ProductTitle);

			// Pro shows the bare localized title; otherwise the tooltip gets a " - Trial" suffix,
			// with the localized "expired" in brackets once the trial has ended.
			if (isPro)
				workStatusToolStripMenuItem.ToolTipText = localizedString;
			else
				if (staticClassApplication.isTrialPeriodExpired == true)
				workStatusToolStripMenuItem.ToolTipText = localizedString + " - " + "Trial" + " (" + L.Get("expired") + ")";
			else
				workStatusToolStripMenuItem.ToolTipText = localizedString + " - " + "Trial";

			// 4) Control checks
			if (staticClassApplication.logger == null)
				logger?.Info("[NOTICE] Logger is null");
			if (pbGoPro == null)
			{
				// A missing or disposed badge ends the update after the tooltip is already set, so
				// only the image is skipped.
				logger?.Info("[NOTICE] pbGoPro is null");
				return;
			}
			if (pbGoPro.IsDisposed)
			{
				logger?.Info("[NOTICE] pbGoPro is disposed");
				return;
			}

			// 5) Images.
			if (isPro && staticClassApplication.isUserPro)
				pbGoPro.Image = Properties.Resources.proActive;
			else
				pbGoPro.Image = Properties.Resources.proInactive;
		}

		/// <summary>
		/// Updates the Pro icon and tooltip in the navigation bar.
		/// </summary>
		internal void UpdatePlanTypeDisplay(bool Not_Expire)
		{
			if (pbGoPro == null || pbGoPro.IsDisposed)
				return;
			// This sets the badge image from the argument alone, while UpdateSystemTrayIcon also
			// requires isUserPro.
			pbGoPro.Image = Not_Expire ? Properties.Resources.proActive : Properties.Resources.proInactive;

			if (toolTip1 == null)
				return;
			var feat = staticClassApplication.CurrentFeatures;
			// The tooltip text comes from CurrentFeatures, not from Not_Expire.
			string planDisplay = feat.GetDisplayType();
			string tipText = L.Get(ProductTitle) + " - " + planDisplay;
			toolTip1.SetToolTip(pbGoPro, tipText);
		}

		private void ShowAccessBlockedAndExit(bool Not_Expire)
		{
			UpdatePlanTypeDisplay(Not_Expire);

			// Release UI resources and forcefully terminate the process
			if (this.Visible == true) // When the form was not started through Application.Run, ExitThread cannot be called.
			{
				// ExitThread only runs while the form is visible, and Environment.Exit(0) then
				// ends the process in either case, so nothing after this call runs.
				System.Windows.Forms.Application.ExitThread();
			}
			Environment.Exit(0); // Forcefully release resources and terminate.
		}
	}
}
