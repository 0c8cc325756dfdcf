using System;
using System.IO;

namespace SeldeTro.Dashboard.Tabs
{
    /// <summary>
    /// Hosting of the WPF views in the WinForms tabs. Where WPF is not installed (Mono), the method
    /// that builds a view fails to load (its WPF and ElementHost types are missing); the tab then
    /// keeps its plain WinForms controls. The tabs hold their views typed by their base (Control,
    /// dynamic), so the tab itself loads either way.
    /// </summary>
    public static class WpfHosting
    {
        public static bool TryHost(Action host)
        {
            try
            {
                host();
                return true;
            }
            catch (Exception ex) when (ex is FileNotFoundException || ex is TypeLoadException || ex is MissingMethodException)
            {
                return false;
            }
        }
    }
}
