using System.Drawing.Drawing2D;

namespace SeldeTro;

/// <summary>
/// The data, constructor and drawing helpers of AppLimitCard: the card shows one app's icon, name,
/// daily limit, today's use against it and its schedule.
/// </summary>
public partial class AppLimitCard
{
    public AppLimitCard()
    {
        Size = new Size(248, 124);
        BackColor = CardBg;
        BuildChildren();
        _lblName.SetBounds(53, 10, 180, 20);
        _lblMetric.SetBounds(53, 32, 180, 18);
        _progressContainer.Width = 180;
        _lblStatus.Location = new Point(13, 90);
        _lblSchedule.SetBounds(80, 94, 128, 18);
    }

    public string IconPath { get; set; }
    public string AppName { get; set; }
    public string ExeName { get; set; }
    /// <summary>When tracking of this app began; the icon is reloaded during its first 30 minutes.</summary>
    public DateTime TrackingStarted { get; set; } = DateTime.Now;
    public bool HasLimit { get; set; }
    public int DailyLimitSeconds { get; set; }
    public int TodayUsageSeconds { get; set; }
    public string ScheduleSummary { get; set; }

    private double UsedShare => HasLimit && DailyLimitSeconds > 0 ? (double)TodayUsageSeconds / DailyLimitSeconds : 0;

    /// <summary>State of today's use against the limit.</summary>
    public string StatusText => !HasLimit ? "No limit" : UsedShare >= 1 ? "Limit reached" : UsedShare >= 0.9 ? "Almost used" : UsedShare >= 0.75 ? "Running low" : "On track";

    public Color StatusColor => !HasLimit ? SubtleColor : UsedShare >= 1 ? StatusSolidRed : UsedShare >= 0.9 ? StatusRed : UsedShare >= 0.75 ? StatusAmber : StatusGreen;

    /// <summary>Shortens a long name to 22 characters with an ellipsis.</summary>
    private static string CropText(string text)
        => string.IsNullOrEmpty(text) || text.Length <= 22 ? text ?? "" : text.Substring(0, 21) + "…";

    /// <summary>A limit in seconds as "1h 30m", "45m" or "2h".</summary>
    private static string FormatLimitTime(int seconds)
    {
        var t = TimeSpan.FromSeconds(Math.Max(0, seconds));
        int hours = (int)t.TotalHours;
        if (hours == 0) return t.Minutes + "m";
        return t.Minutes == 0 ? hours + "h" : hours + "h " + t.Minutes + "m";
    }

    /// <summary>A 32 px rounded tile with the name's first letter, for apps without an icon.</summary>
    private static Bitmap BuildFallbackIcon(string name)
    {
        var bmp = new Bitmap(32, 32);
        using Graphics g = Graphics.FromImage(bmp);
        g.SmoothingMode = SmoothingMode.AntiAlias;
        using (GraphicsPath path = RoundedRect(new Rectangle(0, 0, 31, 31), 8))
        using (var brush = new SolidBrush(FallbackIconBg))
            g.FillPath(brush, path);
        string letter = string.IsNullOrEmpty(name) ? "?" : name.Substring(0, 1).ToUpperInvariant();
        using var font = new System.Drawing.Font("Segoe UI", 14f, FontStyle.Bold);
        using var fg = new SolidBrush(FallbackIconFg);
        using var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
        g.DrawString(letter, font, fg, new RectangleF(0, 0, 32, 32), format);
        return bmp;
    }

    /// <summary>A rectangle with rounded corners; a plain one when the corners do not fit.</summary>
    private static GraphicsPath RoundedRect(Rectangle bounds, int radius)
    {
        var path = new GraphicsPath();
        int diameter = radius * 2;
        if (radius <= 0 || diameter > bounds.Width || diameter > bounds.Height)
        {
            path.AddRectangle(bounds);
            return path;
        }
        var arc = new Rectangle(bounds.Location, new Size(diameter, diameter));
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
}
