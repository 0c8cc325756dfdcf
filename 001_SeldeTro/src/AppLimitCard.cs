/*
 * Draws a rounded dark card for one app, with its icon, name, limit text, a usage progress bar, a
 * status line, a schedule summary and an edit button. BuildChildren creates the child controls,
 * places them and attaches them to the card. UpdateLive then recomputes the usage percentage,
 * resizes the progress fill and refreshes the label text. OnPaint draws the card's rounded
 * background and border. The edit button raises one of two events depending on HasLimit.
 */
using System.IO;
using System.Drawing.Drawing2D;

namespace SeldeTro;

/// <summary>
/// Một thẻ app giới hạn thời gian.
/// Tự tạo children (icon, name, metric, progress container + fill, percent label,
/// status text, schedule, edit) và cập nhật runtime trong UpdateLive.
/// </summary>
public partial class AppLimitCard : UserControl
{
    /// <summary>
    /// These backing values are exposed read-only through the Get... accessors below.
    /// </summary>
    private string _iconFilePath;
    private string _appName;
    private string _feature;
    private string _collection;

    private int _customSortOrder;
    private int _remainingSeconds;
    private int _ruleId;

    private DateTime _lastUpdated;
    private bool _isActive;
    private bool _isPaused;

    /// <summary>
    /// Raised by the edit button when the card already has a limit.
    /// </summary>
    public event EventHandler AppEditRequested;

    /// <summary>
    /// Raised by the same button when HasLimit is false, so the owner can create a limit instead of
    /// editing one.
    /// </summary>
    public event EventHandler AppLimitAddRequested;

    private PictureBox _picIcon;

    private Label _lblName;

    private Label _lblMetric;

    private Panel _progressContainer;

    private Panel _progressFill;

    private Label _lblPercent;

    private Label _lblStatus;

    private Label _lblSchedule;

    private Button _btnEdit;

    /// <summary>
    /// The colour palette is static and shared by every card. CardBg also backs the edit button, so
    /// the button's face matches the card.
    /// </summary>
    private static readonly Color CardBg = Color.FromArgb(31, 31, 35);

    private static readonly Color CardBorder = Color.FromArgb(47, 44, 54);

    private static readonly Color ChipBorder = Color.FromArgb(61, 57, 68);

    private static readonly Color FallbackIconBg = Color.FromArgb(58, 58, 60);

    private static readonly Color FallbackIconFg = Color.FromArgb(255, 184, 0);

    private static readonly Color TitleColor = Color.White;

    private static readonly Color MetricColor = Color.FromArgb(168, 159, 177);

    private static readonly Color SubtleColor = Color.FromArgb(124, 110, 138);

    private static readonly Color TrackBg = Color.FromArgb(26, 26, 29);

    /// <summary>
    /// Green is only the starting colour of the fill and percent label. At runtime the status label
    /// takes its colour from StatusColor.
    /// </summary>
    private static readonly Color StatusGreen = Color.FromArgb(16, 185, 129);

    private static readonly Color StatusAmber = Color.FromArgb(245, 158, 11);

    private static readonly Color StatusRed = Color.FromArgb(255, 90, 95);

    private static readonly Color StatusSolidRed = Color.FromArgb(255, 59, 48);

    private static readonly Color BrandPurple = Color.FromArgb(88, 86, 214);

    /// <summary>
    /// Call this before UpdateLive or RefreshVisuals, because both use these fields without a null
    /// check. Positions are fixed pixel offsets, except for the name, metric, percent, status and
    /// schedule labels, which get no location here.
    /// </summary>
    private void BuildChildren()
    {
        _picIcon = new PictureBox
        {
            Size = new Size(32, 32),
            Location = new Point(13, 12),
            SizeMode = PictureBoxSizeMode.CenterImage,
            BackColor = Color.Transparent
        };

        _lblName = new Label
        {
            Font = new System.Drawing.Font("Segoe UI", 11f, FontStyle.Bold),
            ForeColor = TitleColor,
            AutoEllipsis = true,
            BackColor = Color.Transparent,
            Padding = new Padding(0),
            TextAlign = ContentAlignment.MiddleLeft
        };

        _lblMetric = new Label
        {
            Font = new System.Drawing.Font("Segoe UI", 9f),
            ForeColor = MetricColor,
            AutoEllipsis = true,
            BackColor = Color.Transparent,
            Padding = new Padding(0)
        };

        // The track starts 1 pixel wide. The fill width is always computed from the track's
        // current width, so any width the track is later given carries through to the bar.
        _progressContainer = new Panel
        {
            Size = new Size(1, 6),
            Location = new Point(13, 67),
            BackColor = Color.Transparent
        };

        _progressContainer.Paint += ProgressContainer_Paint;

        // The fill is 5 px tall inside a 6 px track, and its location is relative to the track
        // because it becomes the track's child.
        _progressFill = new Panel { Size = new Size(0, 5), Location = new Point(0, 0), BackColor = StatusGreen };

        _progressFill.Paint += ProgressFill_Paint;

        // This label starts hidden. UpdateLive changes its text but never its Visible flag.
        _lblPercent = new Label
        {
            Text = "0%",
            Size = new Size(36, 16),
            TextAlign = ContentAlignment.MiddleRight,
            Font = new System.Drawing.Font("Segoe UI", 10f, FontStyle.Bold),
            ForeColor = StatusGreen,
            BackColor = Color.Transparent,
            Padding = new Padding(0),
            Visible = false
        };

        _lblStatus = new Label
        {
            Text = "",
            AutoSize = true,
            Font = new System.Drawing.Font("Segoe UI", 11f, FontStyle.Bold),
            ForeColor = StatusGreen,
            BackColor = Color.Transparent,
            Padding = new Padding(0, 0, 0, 0)
        };

        _lblSchedule = new Label
        {
            Text = "",
            Font = new System.Drawing.Font("Segoe UI", 8f, FontStyle.Bold),
            ForeColor = SubtleColor,
            BackColor = Color.Transparent,
            Padding = new Padding(0, 0, 5, 0),
            AutoSize = false,
            AutoEllipsis = true,
            TextAlign = ContentAlignment.MiddleRight
        };

        _btnEdit = new Button
        {
            Text = "■",
            Size = new Size(24, 24),
            Location = new Point(211, 91),
            Cursor = Cursors.Hand,
            BackColor = CardBg,
            ForeColor = BrandPurple,
            Font = new System.Drawing.Font("Segoe UI", 12f, FontStyle.Bold),
            FlatStyle = FlatStyle.Flat,
            Padding = new Padding(0)
        };

        _btnEdit.FlatAppearance.BorderSize = 1;

        _btnEdit.FlatAppearance.BorderColor = ChipBorder;

        // Chooses the event from HasLimit at click time, so the same button switches between edit
        // and add as the limit state changes.
        _btnEdit.Click += delegate
        {
            if (HasLimit)
            {
                AppEditRequested?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                AppLimitAddRequested?.Invoke(this, EventArgs.Empty);
            }
        };

        // The tooltip shows "Edit" on the button in both modes, after a one-second hover delay.
        ToolTip toolTip = new ToolTip();

        toolTip.SetToolTip(_btnEdit, "Edit");

        toolTip.AutoPopDelay = 5000;

        toolTip.InitialDelay = 1000;

        toolTip.ReshowDelay = 200;

        toolTip.ShowAlways = true;

        base.Controls.Add(_picIcon);

        base.Controls.Add(_lblName);
        // Double buffering cuts flicker from the custom-painted rounded background.
        base.DoubleBuffered = true;

        base.Controls.Add(_lblMetric);

        base.Controls.Add(_progressContainer);

        // Adding the fill to the track makes the track clip it and places its origin at the
        // track's corner.
        _progressContainer.Controls.Add(_progressFill);

        base.Controls.Add(_lblPercent);

        base.Controls.Add(_lblStatus);

        base.Controls.Add(_lblSchedule);

        base.Controls.Add(_btnEdit);

        // ResizeRedraw repaints the whole card on every resize, so the rounded border is redrawn
        // at the new size.
        base.ResizeRedraw = true;

        base.Padding = new Padding(0);
    }

    public string GetIconPath()
    {
        return _iconFilePath;
    }

    public string GetCollection()
    {
        return _collection;
    }

    public int GetCustomSortOrder()
    {
        return _customSortOrder;
    }

    public bool IsActive()
    {
        return _isActive;
    }

    public bool IsPaused()
    {
        return _isPaused;
    }

    public DateTime GetLastUpdated()
    {
        return _lastUpdated;
    }

    public int GetRemainingSeconds()
    {
        return _remainingSeconds;
    }

    public int GetRuleId()
    {
        return _ruleId;
    }

    public string GetAppName()
    {
        return _appName;
    }

    public string GetFeature()
    {
        return _feature;
    }

    private void RefreshVisuals()
    {
        // The old image is kept so it can be disposed only after a replacement has been assigned.
        Image image = _picIcon.Image;

        // Loading tries the file as a 32×32 icon, then as a general image, then falls back to a
        // generated icon. Each empty catch lets the next attempt run.
        if (!string.IsNullOrEmpty(IconPath) && File.Exists(IconPath))
        {
            try
            {
                using Icon icon = new Icon(IconPath, new Size(32, 32));
                _picIcon.Image = icon.ToBitmap();
                image?.Dispose();
                return;
            }
            catch
            {
            }

            // Image.FromFile keeps the file open for as long as the returned image lives.
            try
            {
                _picIcon.Image = Image.FromFile(IconPath);
                image?.Dispose();
                return;
            }
            catch
            {
            }
        }
        // The generated icon is built from AppName, or from ExeName when AppName is null.
        _picIcon.Image = (Image)BuildFallbackIcon(AppName ?? ExeName);

        image?.Dispose();
    }

    public void UpdateLive()
    {
        // The icon is reloaded on each update only during the first 30 minutes after
        // TrackingStarted. After that the current image stays.
        TimeSpan timeSpan = DateTime.Now - TrackingStarted;

        if (timeSpan.TotalMinutes < 30.0)
        {
            RefreshVisuals();
        }
        int num = 0;

        int width = _progressContainer.Width;

        if (HasLimit && DailyLimitSeconds > 0)
        {
            // The computation is done in doubles and clamped. For example, 1800 s used of a 3600 s
            // limit gives 50, and 5000 s of 3600 s gives 139, which is capped at 100.
            num = (int)Math.Min(100.0, Math.Round((double)TodayUsageSeconds * 100.0 / (double)DailyLimitSeconds));
        }
        // With a 200 px track and 50%, the fill is 100 px wide. With no limit, num stays 0 and the
        // bar is empty.
        _progressFill.Width = (int)Math.Floor(width * (num / 100f));

        _lblName.Text = CropText(AppName);

        _lblMetric.Text = HasLimit ? FormatLimitTime(DailyLimitSeconds) : "Unlimited";

        _lblPercent.Text = num + "%";

        _lblStatus.Text = StatusText;

        _lblStatus.ForeColor = StatusColor;

        _lblSchedule.Text = ScheduleSummary ?? "";

        // Invalidate repaints the card background. The child labels repaint themselves when their
        // text changes.
        Invalidate();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);

        Graphics graphics = e.Graphics;

        graphics.SmoothingMode = SmoothingMode.AntiAlias;

        // Shrinking the width and height by 1 keeps the right and bottom edges of the 1 px border
        // inside the client area.
        Rectangle clientRectangle = base.ClientRectangle;

        using GraphicsPath path = RoundedRect(new Rectangle(clientRectangle.X, clientRectangle.Y, clientRectangle.Width - 1, clientRectangle.Height - 1), 18);

        using SolidBrush brush = new SolidBrush(CardBg);

        using Pen pen = new(CardBorder, 1f);

        graphics.FillPath(brush, path);

        graphics.DrawPath(pen, path);
    }

    protected override void OnResize(EventArgs e)
    {
        base.OnResize(e);

        // The null checks let this run before BuildChildren has created the controls.
        if (_progressFill != null && _progressContainer != null && HasLimit && DailyLimitSeconds > 0)
        {
            // Here the raw ratio is used and truncated, not the rounded percentage. On a 200 px
            // track, 1799 of 3600 gives 99 px here but 100 px in UpdateLive.
            _progressFill.Width = (int)(_progressContainer.Width * Math.Min(1.0, (double)TodayUsageSeconds / DailyLimitSeconds));
        }
    }

    private void ProgressContainer_Paint(object sender, PaintEventArgs e)
    {
        // The track is painted as a rounded dark bar over its transparent background.
        Rectangle rect = _progressContainer.ClientRectangle;

        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

        using GraphicsPath path = RoundedRect(rect, 3);

        using SolidBrush brush = new SolidBrush(TrackBg);

        e.Graphics.FillPath(brush, path);
    }

    private void ProgressFill_Paint(object sender, PaintEventArgs e)
    {
        // A zero-width fill has nothing to draw, so the method skips building the path.
        if (_progressFill.Width <= 0)
        {
            return;
        }
        Rectangle rect = _progressFill.ClientRectangle;

        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

        using GraphicsPath path = RoundedRect(rect, 3);

        using SolidBrush brush = new SolidBrush(_progressFill.BackColor);

        e.Graphics.FillPath(brush, path);
    }
}
