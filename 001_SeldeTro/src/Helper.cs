namespace SeldeTro.BusinessLogic
{
    /// <summary>The start's trace lines (Main.AppInit.cs): level 0 is information, higher levels are warnings.</summary>
    public static class Helper
    {
        public static void Logger(string message, int level)
        {
            if (level <= 0)
                staticClassApplication.logger.Info(message);
            else
                staticClassApplication.logger.Warn(message);
        }
    }
}
