using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SeldeTro;

/// <summary>
/// One entry row in the site list: a type icon (site or YouTube channel, tinted by the list mode),
/// the channel name or URL, a <b>scope</b> badge (whole domain or single address), an optional
/// <b>note</b> line under the title, and a remove (×) button that raises <see cref="RemoveClicked"/>.
/// </summary>
public class SiteListRow : UserControl
{
    private static readonly Color BgIdle = Color.FromArgb(0x08, 0x0b, 0x10);
    private static readonly Color BgHover = Color.FromArgb(0x14, 0x18, 0x20);
    private static readonly Color RowDivider = Color.FromArgb(0x1a, 0x1e, 0x28);
    private static readonly Color NameColor = Color.White;
    private static readonly Color RedAccent = Color.FromArgb(0xff, 0x33, 0x33);
    private static readonly Color GreenAccent = Color.FromArgb(0x66, 0xbb, 0x6a);
    // Scope badge: a faint tinted fill (painted rounded in OnPaint) with white text.
    private static readonly Color BadgeBg = Color.FromArgb(0x1a, 0x22, 0x36);
    private static readonly Color BadgeFg = Color.White;
    // Remove button: dark red chip with a brighter red border and a red "X".
    private static readonly Color RemoveFg = Color.FromArgb(0xff, 0x33, 0x33);
    private static readonly Color RemoveBg = Color.FromArgb(0x2b, 0x17, 0x0f);
    private static readonly Color RemoveBorder = Color.FromArgb(0xee, 0x44, 0x24);
    private static readonly Color RemoveHover = Color.FromArgb(0x4a, 0x1f, 0x14);
    private static readonly Color RemoveHoverFg = Color.FromArgb(0xff, 0x33, 0x33);

    private Label _noteLabel = null!;
    private Label _typeIcon = null!;
    private Label _nameLabel = null!;
    private Label _scopeBadge = null!;
    private Button _removeBtn = null!;

    /// <summary>Raised when the user clicks the remove (×) button.</summary>
    public event EventHandler? RemoveClicked;

    public int Index { get; set; }
    /// <summary>Id of the blacklist / whitelist row shown.</summary>
    public int RecordId { get; set; }
    public string? Url { get; set; }
    public bool FullDomain { get; set; }
    public bool FullYoutubeChannel { get; set; }
    public string? YoutubeChannelName { get; set; }
    public SiteListMode Mode { get; set; }
    public string? Note { get; set; }

    public SiteListRow()
    {
        // Sizes here are fixed pixels. DPI scaling is applied by hand through LogicalToDeviceUnits
        // in RefreshDisplay and OnResize.
        AutoScaleMode = AutoScaleMode.None;
        DoubleBuffered = true;
        // UserPaint with AllPaintingInWmPaint lets OnPaint draw the divider and badge fill in one
        // buffered pass without flicker.
        SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        BackColor = BgIdle;
        Margin = new Padding(0);

        // Tall enough for the icon AND the two-line name + note stack.
        Size = new Size(260, 36);

        BuildChildren();

        MouseEnter += OnRowMouseEnter;
        MouseLeave += OnRowMouseLeave;
    }

    private void BuildChildren()
    {
        _typeIcon = new Label
        {
            AutoSize = false,
            Font = new Font("Segoe UI", 9f, FontStyle.Bold),
            Location = new Point(8, 10),
            Size = new Size(18, 16),
            TextAlign = ContentAlignment.MiddleCenter,
            BackColor = Color.Transparent
        };
        ForwardHover(_typeIcon);
        Controls.Add(_typeIcon);

        _nameLabel = new Label
        {
            AutoSize = false,
            Font = new Font("Segoe UI", 8.5f),
            ForeColor = NameColor,
            BackColor = Color.Transparent,
            TextAlign = ContentAlignment.MiddleLeft,
            AutoEllipsis = true,
            Location = new Point(32, 0),
            Size = new Size(140, 36),
            Anchor = AnchorStyles.Top | AnchorStyles.Left
        };
        ForwardHover(_nameLabel);
        Controls.Add(_nameLabel);

        // Note / subtitle — second line under the title; hidden until a note is set.
        _noteLabel = new Label
        {
            AutoSize = false,
            Font = new Font("Segoe UI", 7.5f),
            ForeColor = Color.FromArgb(0x78, 0x80, 0x90),
            BackColor = Color.Transparent,
            TextAlign = ContentAlignment.MiddleLeft,
            AutoEllipsis = true,
            Location = new Point(32, 20),
            Size = new Size(140, 14),
            Anchor = AnchorStyles.Top | AnchorStyles.Left,
            Visible = false
        };
        ForwardHover(_noteLabel);
        Controls.Add(_noteLabel);

        // Scope badge, just left of the remove X; its rounded fill is painted by the row.
        _scopeBadge = new Label
        {
            AutoSize = false,
            Font = new Font("Segoe UI", 7.2f, FontStyle.Bold),
            ForeColor = BadgeFg,
            BackColor = Color.Transparent,
            TextAlign = ContentAlignment.MiddleCenter,
            Size = new Size(46, 16),
            Location = new Point(this.Width - 46 - 6 - 24 - 6, 10),
            Anchor = AnchorStyles.Top | AnchorStyles.Right
        };
        ForwardHover(_scopeBadge);
        Controls.Add(_scopeBadge);

        _removeBtn = new Button
        {
            Text = "✕",
            Size = new Size(24, 24),
            FlatStyle = FlatStyle.Flat,
            Font = new Font("Segoe UI", 10f, FontStyle.Bold),
            BackColor = RemoveBg,
            ForeColor = RemoveFg,
            Cursor = Cursors.Hand,
            Location = new Point(this.Width - 24 - 6, 6),
            Anchor = AnchorStyles.Top | AnchorStyles.Right,
            TabStop = false
        };
        _removeBtn.FlatAppearance.BorderColor = RemoveBorder;
        _removeBtn.FlatAppearance.BorderSize = 1;
        _removeBtn.MouseEnter += OnRemoveMouseEnter;
        _removeBtn.MouseLeave += OnRemoveMouseLeave;
        _removeBtn.Click += OnRemoveClick;
        Controls.Add(_removeBtn);

        var toolTip = new ToolTip
        {
            AutoPopDelay = 8000,
            InitialDelay = 400,
            ReshowDelay = 200,
            ShowAlways = true
        };
        toolTip.SetToolTip(_typeIcon, "Entry type");
        toolTip.SetToolTip(_scopeBadge, "Whole domain or this address only");
        toolTip.SetToolTip(_removeBtn, "Remove from list");
    }

    /// <summary>Hover highlight also follows the cursor over the child widgets.</summary>
    private void ForwardHover(Control child)
    {
        child.MouseEnter += OnChildMouseEnter;
        child.MouseLeave += OnChildMouseLeave;
    }

    /// <summary>Repaints the icon, title, scope badge and note from the current properties.</summary>
    public void RefreshDisplay()
    {
        // An Allow row gets a green icon. Every other mode gets red.
        Color accent = Mode == SiteListMode.Allow ? GreenAccent : RedAccent;
        _typeIcon.Text = FullYoutubeChannel ? "▶" : "●";
        _typeIcon.ForeColor = accent;

        // A channel name wins over the URL. If both are null or empty, the title is blank.
        _nameLabel.Text = string.IsNullOrEmpty(YoutubeChannelName) ? Url : YoutubeChannelName;
        _scopeBadge.Text = FullDomain ? "Domain" : "URL";

        // A note of only whitespace counts as no note, and its line stays hidden.
        bool hasNote = !string.IsNullOrWhiteSpace(Note);
        _noteLabel.Visible = hasNote;
        _noteLabel.Text = Note;

        // With a note the title moves up to the first line; without one it is centred in the row.
        _nameLabel.Size = new Size(_nameLabel.Width, LogicalToDeviceUnits(hasNote ? 18 : 36));
        _nameLabel.TextAlign = hasNote ? ContentAlignment.BottomLeft : ContentAlignment.MiddleLeft;
        _nameLabel.Location = new Point(_nameLabel.Left, 0);

        int gap = LogicalToDeviceUnits(6);
        // The badge sits one gap left of the remove button. At the default width of 260 the button
        // is at x 230, so the badge lands at 230 - 6 - 46 = 178, the same spot BuildChildren gives
        // it.
        _scopeBadge.Location = new Point(_removeBtn.Location.X - gap - _scopeBadge.Width, _scopeBadge.Location.Y);

        // This repaints the badge fill, which is drawn by the row and not by the label.
        Invalidate();
    }

    protected override void OnResize(EventArgs e)
    {
        base.OnResize(e);
        // Setting Size in the constructor raises OnResize before BuildChildren has run, so the
        // children can still be null here.
        if (_removeBtn == null || _scopeBadge == null) return;

        int gap = LogicalToDeviceUnits(6);
        _scopeBadge.Location = new Point(_removeBtn.Location.X - gap - _scopeBadge.Width, _scopeBadge.Location.Y);
        // The title takes all the width left of the badge, minus a 6-unit gap, so long names end
        // in an ellipsis instead of running under the badge.
        _nameLabel.Width = _scopeBadge.Location.X - _nameLabel.Location.X - LogicalToDeviceUnits(6);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);

        using (var divider = new Pen(RowDivider, 1f))
            e.Graphics.DrawLine(divider, 0, Height - 1, Width, Height - 1);

        // The badge label has a transparent background, so this fill, painted under it, is the
        // only visible badge shape.
        if (_scopeBadge == null) return;

        var badgeRect = new Rectangle(_scopeBadge.Left, _scopeBadge.Top, _scopeBadge.Width, _scopeBadge.Height);
        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
        using GraphicsPath path = RoundedRect(badgeRect, 4);
        using var brush = new SolidBrush(BadgeBg);
        e.Graphics.FillPath(brush, path);
    }

    private static GraphicsPath RoundedRect(Rectangle bounds, int radius)
    {
        var path = new GraphicsPath();
        // An empty rectangle or a non-positive radius gives a plain rectangle with no arcs.
        if (radius <= 0 || bounds.Width <= 0 || bounds.Height <= 0)
        {
            path.AddRectangle(bounds);
            return path;
        }

        // Each corner arc is drawn in a square of side 2 × radius. A radius of 4 gives 8 × 8
        // corners.
        int diameter = radius * 2;
        var arc = new Rectangle(bounds.Location, new Size(diameter, diameter));

        // The corners are added clockwise from the top-left, and the figure is closed between
        // them, so the straight edges join up.
        path.AddArc(arc, 180, 90);
        arc.X = bounds.Right - diameter;
        path.AddArc(arc, 270, 90);
        arc.Y = bounds.Bottom - diameter;
        path.AddArc(arc, 0, 90);
        arc.X = bounds.Left;
        path.AddArc(arc, 90, 90);
        path.CloseFigure();
        return path;
    }

    private void OnRowMouseEnter(object? sender, EventArgs e)
    {
        BackColor = BgHover;
        // The row must repaint so the badge fill is drawn over the new background.
        Invalidate();
    }

    private void OnRowMouseLeave(object? sender, EventArgs e)
    {
        // Leaving the row into one of its children is not a real leave.
        if (ClientRectangle.Contains(PointToClient(MousePosition))) return;
        BackColor = BgIdle;
        Invalidate();
    }

    private void OnRemoveMouseEnter(object? sender, EventArgs e)
    {
        _removeBtn.BackColor = RemoveHover;
        _removeBtn.ForeColor = RemoveHoverFg;
    }

    private void OnRemoveMouseLeave(object? sender, EventArgs e)
    {
        _removeBtn.BackColor = RemoveBg;
        _removeBtn.ForeColor = RemoveFg;
    }

    private void OnRemoveClick(object? sender, EventArgs e)
    {
        // The row is passed as sender, not the button, so a listener can read Index or Url from
        // it.
        RemoveClicked?.Invoke(this, EventArgs.Empty);
    }

    private void OnChildMouseEnter(object? sender, EventArgs e)
    {
        BackColor = BgHover;
        Invalidate();
    }

    private void OnChildMouseLeave(object? sender, EventArgs e)
    {
        // Leaving a child back into the row, or into another child, keeps the highlight. It is
        // cleared only once the pointer is outside the row's bounds.
        if (ClientRectangle.Contains(PointToClient(MousePosition))) return;
        BackColor = BgIdle;
        Invalidate();
    }
}
