namespace SeldeTro
{
    // Limit presets of the add-limit form.
    internal static class AddOnAppLimitUI
    {
        // A business day: eight working hours.
        public const double BOUNDARY_SECONDS = 8 * 3600;
    }
}
