/*
 * Declares the fields of a WinForms user control: the panels, labels, picture boxes, button and
 * tooltip of its tab strip and usage display, plus timers, colors, flags and constants held as
 * per-instance or shared state.
 */
using NLog;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;
using SeldeTro.Utility;

namespace SeldeTro
{
	public partial class ucKidHome : UserControl
	{
		private Panel pnlLoadingOverlay;
		private Label lblLoadingMessage;
		private ProgressBar progressLoading;
		private Panel pnlLoading;
		private Label lblLoading;
		private bool isReloading;
		/// <summary>
		/// Fully qualified because both System.Timers and System.Windows.Forms define Timer; this
		/// kind raises Elapsed on a thread-pool thread unless a SynchronizingObject is set, so
		/// handlers touching controls need to marshal to the UI thread.
		/// </summary>
		private System.Timers.Timer restrictionButtonTimer;
		private int colorState;
		private bool isPulsing;
		/// <summary>
		/// Readonly, so this and pulseColor can be set only in an initializer or constructor.
		/// </summary>
		private readonly Color baseColor;
		private readonly Color pulseColor;
		/// <summary>
		/// 60000 ms is one minute.
		/// </summary>
		private const int TIMER_INTERVAL_MILLISECONDS = 60000;
		private const int RESTRICTION_BUTTON_INTERVAL = 500;
		/// <summary>
		/// 60 minutes is one hour.
		/// </summary>
		private const int REPORT_COOLDOWN_MINUTES = 60;
		/// <summary>
		/// Static and not readonly, so every ucKidHome instance shares one value and sees a change
		/// made through any of them.
		/// </summary>
		private static string DEFAULT_IMAGE_RESOURCE;
		private Image _zenIconActive;
		private Image _zenIconInactive;
		private Label lblViewingUser;
		private Label lblLockStatus;
		/// <summary>
		/// Unlike restrictionButtonTimer, a Windows Forms timer raises Tick on the UI thread, so
		/// its handler can update controls directly.
		/// </summary>
		private System.Windows.Forms.Timer _lockStatusTimer;
		private System.ComponentModel.IContainer components;
		private Panel panel1;
		private Panel pnlTabZenMode;
		private PictureBox pbZenMode;
		private Label lblZenMode;
		private Panel pnlTabMyUsage;
		private PictureBox pbMyUsage;
		private Label lblMyUsage;
		private Panel pnlTabRestriction;
		private PictureBox pbRestriction;
		private Label lblRestriction;
		private Panel pnlTabProfile;
		private PictureBox pbProfile;
		private Label label7;
		private Panel pnlTabDomain;
		private PictureBox pbDomain;
		private Label label6;
		private Panel pnlTabWebsite;
		private PictureBox pbWebsite;
		private Label label5;
		private Panel pnlTabRulesbroken;
		private PictureBox pbRulesbroken;
		private Label label3;
		private Panel pnlTabScreenshot;
		private PictureBox pbScreenshot;
		private Label label2;
		private Panel pnlTabApplication;
		private PictureBox pbApplication;
		private Label label4;
		private Label lblNameUserStats;
		private PictureBox pbUserStats;
		private Panel pnlEmployeeMode;
		private Label label16;
		private Label label22;
		private Label label23;
		private Label lblMontly;
		private Label lblWeekly;
		private Label lblDaily;
		private Button btnRestriction;
		private PictureBox pictureBox2;
		private PictureBox pictureBox5;
		private PictureBox pictureBox6;
		private PictureBox pictureBox7;
		private PictureBox pictureBox8;
		private PictureBox pictureBox9;
		private PictureBox pictureBox10;
		private PictureBox pictureBox11;
		private PictureBox pictureBox12;
		private ToolTip toolTip1;
		private Panel pnlTabTitle;
		private PictureBox pbTitle;
		private Label lblTitle;
	}
}
