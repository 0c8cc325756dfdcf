/*
 * A Windows Forms row control that shows one category's allowed or blocked state and flips it when
 * clicked. The row and each of its four child labels send clicks to Toggle, which inverts the
 * flag, rewrites the labels through RefreshDisplay and then raises Toggled. Setting IsAllowed from
 * code also refreshes the labels but raises no event. OnPaint draws the bottom divider and a
 * rounded badge background behind the transparent badge label. The hover colour is shared across
 * the row and its children, so leaving a child only clears it once the cursor is outside the whole
 * row.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SeldeTro;

/// <summary>
/// Compact row used by the small-window layout:
///   [ coloured dot | emoji | name | status badge ]
/// Clicking anywhere on the row flips the allowed state and raises
/// <see cref="Toggled"/>.
/// </summary>
public class CategoryRow : UserControl
{
    private string _categoryName;
    private string _emoji;
    private bool _isAllowed;
    private Label _stateIcon;
    private Label _emojiLabel;
    private Label _nameLabel;
    private Label _stateBadge;

    private static readonly System.Drawing.Color BgIdle        = System.Drawing.Color.White;
    private static readonly System.Drawing.Color BgHover       = System.Drawing.Color.FromArgb(232, 237, 245);
    private static readonly System.Drawing.Color RowDivider    = System.Drawing.Color.FromArgb(229, 231, 235);
    private static readonly System.Drawing.Color StatusGreen   = System.Drawing.Color.FromArgb(16, 185, 129);
    private static readonly System.Drawing.Color StatusRed     = System.Drawing.Color.FromArgb(239, 68, 68);
    private static readonly System.Drawing.Color BadgeAllowedBg= System.Drawing.Color.FromArgb(220, 252, 231);
    private static readonly System.Drawing.Color BadgeAllowedFg= System.Drawing.Color.FromArgb(21, 128, 61);
    private static readonly System.Drawing.Color BadgeBlockedBg= System.Drawing.Color.FromArgb(254, 226, 226);
    private static readonly System.Drawing.Color BadgeBlockedFg= System.Drawing.Color.FromArgb(185, 28, 28);
    private static readonly System.Drawing.Color NameColor     = System.Drawing.Color.FromArgb(31, 41, 55);

    /// <summary>
    /// CategoryName and Emoji only store their values, so the labels show them only after
    /// RefreshDisplay runs, either directly or by setting IsAllowed.
    /// </summary>
    public string CategoryName { get => _categoryName; set => _categoryName = value; }
    public string Emoji { get => _emoji; set => _emoji = value; }
    public bool IsAllowed
    {
        get => _isAllowed;
        set
        {
            // Programmatic changes refresh the display without raising Toggled, so a handler that
            // writes IsAllowed back does not loop.
            _isAllowed = value;
            RefreshDisplay();
        }
    }
    public event System.EventHandler Toggled;

    public CategoryRow()
    {
        // Child labels use fixed pixel coordinates, so automatic scaling is turned off to keep
        // them from being rescaled.
        AutoScaleMode = AutoScaleMode.None;
        DoubleBuffered = true;
        // ResizeRedraw repaints the whole row on resize, so the divider drawn at Height - 1 moves
        // with the new size.
        SetStyle(ControlStyles.AllPaintingInWmPaint |
                 ControlStyles.OptimizedDoubleBuffer |
                 ControlStyles.UserPaint |
                 ControlStyles.ResizeRedraw, true);
        BackColor = BgIdle;
        Margin = new Padding(0);
        Size = new System.Drawing.Size(160, 40);
        Cursor = Cursors.Hand;

        BuildChildren();

        // Clicks on the child labels do not reach the row's Click handler, so each label in
        // BuildChildren wires its own Toggle call.
        Click += (s, e) => Toggle();
        MouseEnter += (s, e) =>
        {
            BackColor = BgHover;
            Invalidate();
        };
        // Moving onto a child label can raise this handler, so each child reapplies the hover
        // colour in OnAnyMouseEnter.
        MouseLeave += (s, e) =>
        {
            BackColor = BgIdle;
            Invalidate();
        };
    }

    private void BuildChildren()
    {
        // The horizontal layout runs icon 13–21, emoji 28–50, name 58–105 and badge 105–149 in a
        // 160-wide row. Only the badge is anchored right, so it follows width changes while the
        // others stay put.
        _stateIcon = new Label
        {
            AutoSize = false,
            Font = new System.Drawing.Font("Segoe UI Emoji", 5F, System.Drawing.FontStyle.Regular),
            Location = new System.Drawing.Point(13, 14),
            Size = new System.Drawing.Size(8, 8),
            TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
            BackColor = System.Drawing.Color.Transparent,
            Cursor = Cursors.Hand,
            Anchor = AnchorStyles.Top | AnchorStyles.Left,
        };
        _stateIcon.Click += (s, e) => Toggle();
        _stateIcon.MouseEnter += OnAnyMouseEnter;
        _stateIcon.MouseLeave += OnAnyMouseLeave;
        Controls.Add(_stateIcon);

        _emojiLabel = new Label
        {
            AutoSize = false,
            Font = new System.Drawing.Font("Segoe UI Emoji", 11.25F),
            Location = new System.Drawing.Point(28, 9),
            Size = new System.Drawing.Size(22, 22),
            TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
            BackColor = System.Drawing.Color.Transparent,
            Cursor = Cursors.Hand,
            Anchor = AnchorStyles.Top | AnchorStyles.Left,
        };
        _emojiLabel.Click += (s, e) => Toggle();
        _emojiLabel.MouseEnter += OnAnyMouseEnter;
        _emojiLabel.MouseLeave += OnAnyMouseLeave;
        Controls.Add(_emojiLabel);

        // The name label is a fixed 47 pixels wide, and AutoEllipsis cuts longer names with an
        // ellipsis instead of overlapping the badge.
        _nameLabel = new Label
        {
            AutoSize = false,
            Font = new System.Drawing.Font("Segoe UI", 10.5F, System.Drawing.FontStyle.Bold),
            Location = new System.Drawing.Point(58, 11),
            Size = new System.Drawing.Size(47, 22),
            ForeColor = NameColor,
            AutoEllipsis = true,
            BackColor = System.Drawing.Color.Transparent,
            Cursor = Cursors.Hand,
            Anchor = AnchorStyles.Top | AnchorStyles.Left,
        };
        _nameLabel.Click += (s, e) => Toggle();
        _nameLabel.MouseEnter += OnAnyMouseEnter;
        _nameLabel.MouseLeave += OnAnyMouseLeave;
        Controls.Add(_nameLabel);

        _stateBadge = new Label
        {
            AutoSize = false,
            Font = new System.Drawing.Font("Segoe UI Emoji", 10F, System.Drawing.FontStyle.Regular),
            Location = new System.Drawing.Point(105, 9),
            Size = new System.Drawing.Size(44, 22),
            TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
            BackColor = System.Drawing.Color.Transparent,
            Cursor = Cursors.Hand,
            Anchor = AnchorStyles.Top | AnchorStyles.Right,
        };
        _stateBadge.Click += (s, e) => Toggle();
        _stateBadge.MouseEnter += OnAnyMouseEnter;
        _stateBadge.MouseLeave += OnAnyMouseLeave;
        Controls.Add(_stateBadge);

        var tip = new ToolTip
        {
            AutoPopDelay = 6000,
            InitialDelay = 400,
            ReshowDelay = 100,
            ShowAlways = true,
        };
        tip.SetToolTip(this, "Click to toggle input mode for this category");
        tip.SetToolTip(_stateIcon, "Click to toggle input mode");
        tip.SetToolTip(_emojiLabel, "Click to toggle input mode");
        tip.SetToolTip(_nameLabel, "Click to toggle input mode");
    }

    protected override void OnPaint(PaintEventArgs pe)
    {
        base.OnPaint(pe);
        using (var pen = new System.Drawing.Pen(RowDivider, 1f))
        {
            pe.Graphics.DrawLine(pen, 0, Height - 1, Width - 1, Height - 1);
        }

        // The badge label is transparent, so this fill painted on the row shows through behind its
        // emoji. Its colour depends on _isAllowed, which is why RefreshDisplay must invalidate the
        // row.
        var badgeRect = new System.Drawing.Rectangle(_stateBadge.Left, _stateBadge.Top, _stateBadge.Width, _stateBadge.Height);
        var badgeBg = _isAllowed ? BadgeAllowedBg : BadgeBlockedBg;
        var g = pe.Graphics;
        g.SmoothingMode = SmoothingMode.AntiAlias;
        // A radius of 11 on the 22-pixel-high badge gives a 22 diameter, so both ends become
        // semicircles and the badge is a pill.
        using var path = RoundedRect(badgeRect, 11);
        using var brush = new System.Drawing.SolidBrush(badgeBg);
        g.FillPath(brush, path);
    }

    private static GraphicsPath RoundedRect(System.Drawing.Rectangle bounds, int radius)
    {
        var path = new GraphicsPath();
        // The diameter is clamped to the smaller side. For example, radius 30 on a 44x22 rectangle
        // gives min(60, 22) = 22.
        int diameter = Math.Min(radius * 2, Math.Min(bounds.Width, bounds.Height));
        // An empty or negative-size rectangle falls back to a plain rectangle path.
        if (diameter <= 0)
        {
            path.AddRectangle(bounds);
            return path;
        }

        var arc = new System.Drawing.Rectangle(bounds.Location, new System.Drawing.Size(diameter, diameter));
        // Corner arcs are added clockwise from the top-left at 180°. CloseFigure and the path's
        // implicit joins supply the straight edges between them.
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

    /// <summary>
    /// Public so owners can push CategoryName and Emoji into the labels after setting them.
    /// </summary>
    public void RefreshDisplay()
    {
        _stateIcon.Text = _isAllowed ? "●" : "○";
        _stateIcon.ForeColor = _isAllowed ? StatusGreen : StatusRed;
        _emojiLabel.Text = Emoji;
        _nameLabel.Text = CategoryName;
        _stateBadge.Text = _isAllowed ? "🟢" : "🔴";
        _stateBadge.ForeColor = _isAllowed ? BadgeAllowedFg : BadgeBlockedFg;
        Invalidate();
    }

    private void OnAnyMouseEnter(object sender, System.EventArgs e)
    {
        BackColor = BgHover;
        Invalidate();
    }

    private void OnAnyMouseLeave(object sender, System.EventArgs e)
    {
        // The cursor is converted to row coordinates. If it is still inside, for example after
        // moving to a sibling label or bare row area, the hover colour is kept.
        var pt = PointToClient(Control.MousePosition);
        if (ClientRectangle.Contains(pt)) return;
        BackColor = BgIdle;
        Invalidate();
    }

    private void Toggle()
    {
        // The flag is flipped and the labels are refreshed before the event, so Toggled handlers
        // read the new IsAllowed value.
        _isAllowed = !_isAllowed;
        RefreshDisplay();
        Toggled?.Invoke(this, System.EventArgs.Empty);
    }
}
