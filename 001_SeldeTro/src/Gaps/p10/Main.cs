using System;

namespace SeldeTro
{
    // gap: needed by Dashboard/Update/UpdaterWindow.xaml.cs (the installer script is running; the dashboard exits so it can replace the files)
    public partial class Main
    {
        public void BeginUpdateExit() => BeginInvoke(new Action(() => Environment.Exit(0)));
    }
}
