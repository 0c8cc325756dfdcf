namespace SeldeTro.BusinessLogic.OrgPolicy
{
    public static partial class OrgUnlinkService
    {
        /// <summary>Lets the program stop its timers and writers (the hook Main sets) before office state goes.</summary>
        private static void Quiesce() => PrepareShutdown?.Invoke();

        private static void Restart() => RestartApp();

        /// <summary>Starts the program again so it comes up with the new office state.</summary>
        public static void RestartApp()
        {
            Quiesce();
            System.Windows.Forms.Application.Restart();
        }
    }
}
