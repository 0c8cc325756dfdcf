using System.Windows.Forms;

namespace SeldeTro
{
    /// <summary>
    /// The start-up settings that the .NET 6+ WinForms build generates as ApplicationConfiguration;
    /// on net48 the same two calls are made here.
    /// </summary>
    internal static class ApplicationConfiguration
    {
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}
