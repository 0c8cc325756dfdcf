using System.Drawing.Drawing2D;
using System.IO;

namespace SeldeTro;

// The data the card draws (set by its owner before UpdateLive) and its drawing helpers.
public partial class AppLimitCard
{
    public AppLimitCard()
    {
        DoubleBuffered = true;
        BuildChildren();
    }

    public string IconPath { get => _iconFilePath; set => _iconFilePath = value; }
    public string AppName { get => _appName; set => _appName = value; }
    public string ExeName { get; set; }
    public bool HasLimit { get; set; }
    public int DailyLimitSeconds { get; set; }
    public int TodayUsageSeconds { get; set; }
    public DateTime TrackingStarted { get; set; } = DateTime.Now;
    public string ScheduleSummary { get; set; }

    /// <summary>Over the limit is red, from 80% amber, otherwise green; no limit reads "Not limited".</summary>
    private string StatusText => !HasLimit || DailyLimitSeconds <= 0 ? "Not limited"
        : TodayUsageSeconds >= DailyLimitSeconds ? "Limit reached"
        : FormatLimitTime(DailyLimitSeconds - TodayUsageSeconds) + " left";

    private Color StatusColor => !HasLimit || DailyLimitSeconds <= 0 ? SubtleColor
        : TodayUsageSeconds >= DailyLimitSeconds ? StatusSolidRed
        : TodayUsageSeconds * 5 >= DailyLimitSeconds * 4 ? StatusAmber : StatusGreen;

    private static string FormatLimitTime(int seconds)
    {
        var t = TimeSpan.FromSeconds(Math.Max(0, seconds));
        return t.TotalHours >= 1 ? $"{(int)t.TotalHours}h {t.Minutes}m" : $"{t.Minutes}m";
    }

    private string CropText(string text)
    {
        if (string.IsNullOrEmpty(text) || _lblName == null) return text ?? "";
        if (TextRenderer.MeasureText(text, _lblName.Font).Width <= _lblName.Width) return text;
        while (text.Length > 1 && TextRenderer.MeasureText(text + "…", _lblName.Font).Width > _lblName.Width)
            text = text.Substring(0, text.Length - 1);
        return text + "…";
    }

    /// <summary>A 32x32 tile with the name's first letter, for apps without a readable icon.</summary>
    private static Bitmap BuildFallbackIcon(string name)
    {
        var bmp = new Bitmap(32, 32);
        using var g = Graphics.FromImage(bmp);
        g.SmoothingMode = SmoothingMode.AntiAlias;
        using (var bg = new SolidBrush(FallbackIconBg)) g.FillEllipse(bg, 0, 0, 31, 31);
        string letter = string.IsNullOrEmpty(name) ? "?" : name.Substring(0, 1).ToUpperInvariant();
        using var font = new Font(FontFamily.GenericSansSerif, 14f, FontStyle.Bold, GraphicsUnit.Pixel);
        using var fg = new SolidBrush(FallbackIconFg);
        var size = g.MeasureString(letter, font);
        g.DrawString(letter, font, fg, (32 - size.Width) / 2, (32 - size.Height) / 2);
        return bmp;
    }

    private static GraphicsPath RoundedRect(Rectangle r, int radius)
    {
        var path = new GraphicsPath();
        int d = Math.Max(1, Math.Min(radius * 2, Math.Min(r.Width, r.Height)));
        path.AddArc(r.X, r.Y, d, d, 180, 90);
        path.AddArc(r.Right - d, r.Y, d, d, 270, 90);
        path.AddArc(r.Right - d, r.Bottom - d, d, d, 0, 90);
        path.AddArc(r.X, r.Bottom - d, d, d, 90, 90);
        path.CloseFigure();
        return path;
    }
}
