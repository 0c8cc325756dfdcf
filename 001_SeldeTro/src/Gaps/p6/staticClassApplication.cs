namespace SeldeTro
{
    // gap: needed by Program.cs, Main.InitializeComponent.cs, BusinessLogic/PersistedLockStore.cs (staticClassApplication.cs is not built yet)
    public static partial class staticClassApplication
    {
        public static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        public static bool DebugOn = true;
        public static SeldeTro.BusinessLogic.User CurrentLoggedInUser;
    }
}
