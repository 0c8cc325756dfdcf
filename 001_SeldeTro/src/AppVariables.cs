namespace SeldeTro
{
    // LockForm.Lifecycle.cs reads this (the user's preferred date-time format; null = the default).
    public static class AppVariables
    {
        public static string preferenceDateTimeFormat;
    }
}
