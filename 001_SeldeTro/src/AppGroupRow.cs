/*
 * A WinForms control that shows one app as a 52-pixel row: a state marker, the app icon, its name
 * over today's usage, and a badge at the right end. Clicking any part flips group membership. The
 * caller sets the data properties, but the child labels only change when RefreshDisplay runs, and
 * the IsInGroup setter and Toggle both call it. Toggle flips the flag, refreshes the row, then
 * raises ToggleChanged. The row and each child share the same hover handlers. OnPaint draws the
 * bottom divider and the rounded badge background, coloured by the same flag.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SeldeTro
{
    /// <summary>
    /// 单个应用行：
    /// 左侧状态标记 + 应用图标 + 垂直堆叠的「显示名 / 今日用时」两行 + 末端分组状态徽章。
    /// 整行（状态标记 / 图标 / 文本 / 状态徽章）均可点击 → 切换分组归属。
    /// </summary>
    public class AppGroupRow : UserControl
    {
        /// <summary>
        /// Backing flag for membership. RefreshDisplay reads it to pick the marker colour and the
        /// badge text and colour, and OnPaint reads it to pick the badge background.
        /// </summary>
        private bool            _isInGroup;

        // 状态主题色定义
        private static readonly Color BgIdle          = Color.White;            // 行底色
        private static readonly Color BgHover         = Color.FromArgb(249, 250, 251); // 极细微的悬浮浅灰背景，鼠标移过明显
        private static readonly Color RowDivider      = Color.FromArgb(243, 244, 246); // 整行底部分割线颜色
        private static readonly Color BrandPurple     = Color.FromArgb(139,  92, 246); // 品牌紫色，已加入分组时的状态标记
        private static readonly Color SubtleColor     = Color.FromArgb(148, 163, 184); // slate-400 次要文本
        private static readonly Color NameColor       = Color.FromArgb( 15,  23,  42); // slate-900 主名文本
        private static readonly Color BadgeInGroupBg  = Color.FromArgb(240, 253, 244); // green-50  分组成功底色
        private static readonly Color BadgeInGroupFg  = Color.FromArgb( 34, 197,  94); // green-500 绿色
        private static readonly Color BadgeOutBg  = Color.White;                     // 空白底色
        private static readonly Color BadgeOutFg  = Color.FromArgb(139,  92, 246);   // 浅亮明紫色

        // ===== 子控件 =====
        private Label       _stateIcon = null!;
        private PictureBox  _appIcon = null!;
        private Label       _nameLabel = null!;
        private Label       _usageLabel = null!;
        private Label       _stateBadge = null!;

        /// <summary>
        /// Raised only from Toggle, after the flag and display are updated. Assigning IsInGroup
        /// does not raise it.
        /// </summary>
        public event EventHandler? ToggleChanged;

        public AppGroupRow()
        {
            AutoScaleMode = AutoScaleMode.Font;
            DoubleBuffered = true;
            // ResizeRedraw repaints the whole row on resize, so the divider and badge background,
            // which are computed from the current Width, Height and badge bounds, follow the new
            // size.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
            BackColor = BgIdle;
            Margin    = new Padding(0);
            // Child locations are fixed pixel offsets within this 360x52 size. Anchors stretch the
            // two text labels and keep the badge at the right edge when the width changes.
            Size      = new Size(360, 52);
            Cursor    = Cursors.Hand;

            BuildChildren();

            // 整行点击 + 悬浮
            Click      += (s, e) => Toggle();
            MouseEnter += (s, e) =>
            {
                BackColor = BgHover;
                Invalidate();
            };
            MouseLeave += (s, e) =>
            {
                // Moving the pointer from the row onto a child label also fires the row's
                // MouseLeave. Checking the cursor against ClientRectangle keeps the hover colour
                // while the pointer is still inside the row.
                if (!ClientRectangle.Contains(PointToClient(MousePosition)))
                {
                    BackColor = BgIdle;
                    Invalidate();
                }
            };
        }

        private void BuildChildren()
        {
            // 1) 最左侧分组状态标记
            _stateIcon = new Label
            {
                AutoSize   = false,
                Font       = new Font("Segoe UI", 10f, FontStyle.Bold),
                Location   = new Point(8, 16),
                Size       = new Size(20, 20),
                TextAlign  = ContentAlignment.MiddleCenter,
                BackColor  = Color.Transparent,
                Cursor     = Cursors.Hand
            };
            // Clicks on a child control do not raise the row's Click event, so every child wires
            // Toggle itself.
            _stateIcon.Click += (s, e) => Toggle();
            ForwardHover(_stateIcon);
            Controls.Add(_stateIcon);

            // 2) 应用图标
            _appIcon = new PictureBox
            {
                Size      = new Size(32, 32),
                SizeMode  = PictureBoxSizeMode.Zoom,
                BackColor = Color.Transparent,
                Location  = new Point(32, 10),
                Cursor    = Cursors.Hand
            };
            _appIcon.Click += (s, e) => Toggle();
            ForwardHover(_appIcon);
            Controls.Add(_appIcon);

            // 3) 名称 + 副文本堆栈（紧贴图标右侧）
            _nameLabel = new Label
            {
                AutoSize     = false,
                Font         = new Font("Segoe UI", 10f),
                ForeColor    = NameColor,
                Location     = new Point(72, 8),
                Size         = new Size(196, 20),
                TextAlign    = ContentAlignment.MiddleLeft,
                BackColor    = Color.Transparent,
                AutoEllipsis = true,
                Anchor       = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                Cursor       = Cursors.Hand
            };
            _nameLabel.Click += (s, e) => Toggle();
            ForwardHover(_nameLabel);
            Controls.Add(_nameLabel);

            _usageLabel = new Label
            {
                AutoSize     = false,
                Font         = new Font("Segoe UI", 8.5f),
                ForeColor    = SubtleColor,
                Location     = new Point(72, 28),
                Size         = new Size(196, 16),
                TextAlign    = ContentAlignment.MiddleLeft,
                BackColor    = Color.Transparent,
                AutoEllipsis = true,
                Anchor       = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                Cursor       = Cursors.Hand
            };
            _usageLabel.Click += (s, e) => Toggle();
            ForwardHover(_usageLabel);
            Controls.Add(_usageLabel);

            // 4) 右侧末端状态徽章（底色由 OnPaint 绘制圆角矩形）
            _stateBadge = new Label
            {
                Text       = "添加分组",
                AutoSize   = false,
                Font       = new Font("Segoe UI", 9f, FontStyle.Bold),
                Location   = new Point(276, 14),
                Size       = new Size(72, 24),
                TextAlign  = ContentAlignment.MiddleCenter,
                BackColor  = Color.Transparent,
                Anchor     = AnchorStyles.Top | AnchorStyles.Right,
                Cursor     = Cursors.Hand
            };
            _stateBadge.Click += (s, e) => Toggle();
            ForwardHover(_stateBadge);
            Controls.Add(_stateBadge);

            // The tooltip is attached only to the badge, and the ToolTip instance is not kept in a
            // field.
            var tip = new ToolTip
            {
                AutoPopDelay = 5000,
                InitialDelay = 400,
                ReshowDelay  = 100,
                ShowAlways   = true
            };
            tip.SetToolTip(_stateBadge, "点击切换分组归属");
        }

        /// <summary>将子控件的鼠标悬浮效果转发到整行</summary>
        public void ForwardHover(Control source)
        {
            // Same enter and leave logic as the row's own handlers, so hovering a child highlights
            // the whole row.
            source.MouseEnter += (s, e) =>
            {
                BackColor = BgHover;
                Invalidate();
            };
            source.MouseLeave += (s, e) =>
            {
                if (!ClientRectangle.Contains(PointToClient(MousePosition)))
                {
                    BackColor = BgIdle;
                    Invalidate();
                }
            };
        }

        private void Toggle()
        {
            // Order matters. The flag changes first so RefreshDisplay shows the new state, and the
            // event fires last so subscribers reading IsInGroup see the updated value.
            _isInGroup = !_isInGroup;
            RefreshDisplay();
            ToggleChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shown through FormatTime, and only after RefreshDisplay is called.
        /// </summary>
        public int TodayUsageSeconds { get; set; }

        /// <summary>Id of the app this row stands for.</summary>
        public int AppId { get; set; }

        public string AppName { get; set; } = "";

        public string ExeName { get; set; } = "";

        public string IconPath { get; set; } = "";

        public int Pid { get; set; }

        public bool IsInGroup
        {
            get => _isInGroup;
            // Updates the display immediately but does not raise ToggleChanged, so a programmatic
            // change is not reported back to listeners.
            set { _isInGroup = value; RefreshDisplay(); }
        }

        public void RefreshDisplay()
        {
            // The icon is reloaded only when the path is non-empty and the file exists. Otherwise
            // the current image is left in place.
            if (!string.IsNullOrEmpty(IconPath) && System.IO.File.Exists(IconPath))
            {
                try
                {
                    // The previous image is captured before replacement so it can be disposed once
                    // the new one is assigned.
                    var oldImg = _appIcon.Image;
                    if (System.IO.Path.GetExtension(IconPath).Equals(".ico", StringComparison.OrdinalIgnoreCase))
                    {
                        // An .ico file is loaded at the 32x32 box size. The Icon is disposed after
                        // ToBitmap, which creates a separate Bitmap.
                        using (var icon = new Icon(IconPath, new Size(32, 32)))
                            _appIcon.Image = icon.ToBitmap();
                    }
                    else
                    {
                        // Image.FromFile keeps the file open until the returned image is disposed,
                        // which happens on the next successful reload.
                        _appIcon.Image = Image.FromFile(IconPath);
                    }
                    oldImg?.Dispose();
                }
                catch
                {
                    // Any load failure leaves the icon blank instead of throwing out of
                    // RefreshDisplay.
                    _appIcon.Image = null;
                }
            }

            // ===== 主行数据更新 =====
            _nameLabel.Text  = string.IsNullOrEmpty(AppName) ? ExeName : AppName;
            _usageLabel.Text = "今日 " + FormatTime(TodayUsageSeconds);

            _stateIcon.ForeColor  = _isInGroup ? BrandPurple : SubtleColor;
            _stateBadge.Text      = _isInGroup ? "移出分组" : "添加分组";
            _stateBadge.ForeColor = _isInGroup ? BadgeInGroupFg : BadgeOutFg;

            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // 整行底部 1px 分割线
            using (var pen = new Pen(RowDivider, 1f))
                e.Graphics.DrawLine(pen, 0, Height - 1, Width, Height - 1);

            // 状态徽章圆角底色
            var badgeRect = new Rectangle(_stateBadge.Left, _stateBadge.Top, _stateBadge.Width, _stateBadge.Height);
            // The badge label has a transparent background, so this fill shows through as its
            // pill.
            var badgeBg = _isInGroup ? BadgeInGroupBg : BadgeOutBg;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // A radius of 12 on the 24-pixel-high badge gives a 24-pixel diameter equal to its
            // height, so both ends become full semicircles across the 72-pixel width.
            using (var path = RoundedRect(badgeRect, 12))
            using (var brush = new SolidBrush(badgeBg))
                e.Graphics.FillPath(brush, path);
        }

        private static GraphicsPath RoundedRect(Rectangle bounds, int radius)
        {
            var path = new GraphicsPath();
            int diameter = radius * 2;
            // Falls back to a plain rectangle when the radius is zero or negative, or when the
            // corner arcs would not fit. For example, radius 12 on a 20-pixel-high rectangle needs
            // a 24-pixel diameter, which is too tall.
            if (radius <= 0 || diameter > bounds.Width || diameter > bounds.Height)
            {
                path.AddRectangle(bounds);
                return path;
            }

            var arc = new Rectangle(bounds.Location, new Size(diameter, diameter));
            // The corners are added clockwise: top-left from 180°, top-right from 270°,
            // bottom-right from 0°, bottom-left from 90°. GraphicsPath joins consecutive arcs with
            // straight edges, and CloseFigure joins the last arc back to the first.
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

        // 文本格式化借鉴：Windows 电源管理统一风格 "今日 1h 32m"
        private static string FormatTime(int s)
        {
            // Zero or negative seconds show as "0m".
            if (s <= 0) return "0m";
            // 5520 seconds gives h=1 and m=32, shown as "1h 32m". 3600 gives "1h 0m", 90 gives
            // "1m", and 45 falls through to "45s".
            int h = s / 3600, m = (s % 3600) / 60;
            if (h > 0)
                return $"{h}h {m}m";
            if (m > 0)
                return $"{m}m";
            return $"{s}s";
        }
    }
}
