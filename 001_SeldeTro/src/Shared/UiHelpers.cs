namespace SeldeTro
{
    /// <summary>Scales design-time pixels to the screen's DPI.</summary>
    public static class UIScale
    {
        private static readonly float Factor = ReadFactor();

        private static float ReadFactor()
        {
            try { using var g = Graphics.FromHwnd(IntPtr.Zero); return g.DpiX / 96f; }
            catch (Exception) { return 1f; }
        }

        public static int S(int px) => (int)Math.Round(px * Factor);
    }

    /// <summary>Colours of the current scheme.</summary>
    public sealed class AppPalette
    {
        public Color PageHeader { get; set; }
        public Color Approve { get; set; }
        public Color CheckMark { get; set; }

        public static AppPalette Current { get; set; } = new AppPalette
        {
            PageHeader = Color.FromArgb(240, 244, 248),
            Approve = Color.FromArgb(46, 125, 50),
            CheckMark = Color.FromArgb(27, 94, 32),
        };
    }

    public static class AppTheme
    {
        public static Color CurrentBackColor { get; set; } = SystemColors.Window;
        public static Color CurrentTextColor { get; set; } = SystemColors.WindowText;
        public static readonly Color OrangeBg = Color.FromArgb(255, 243, 224);
        public static readonly Color OrangeFg = Color.FromArgb(230, 81, 0);
    }

    /// <summary>Error/diagnostic log lines (NLog logger "ErrLogger").</summary>
    public static class ErrLogger
    {
        private static readonly NLog.Logger Log = NLog.LogManager.GetLogger("ErrLogger");
        public static void Info(string message) => Log.Info(message);
        public static void Warn(string message) => Log.Warn(message);
    }
}
