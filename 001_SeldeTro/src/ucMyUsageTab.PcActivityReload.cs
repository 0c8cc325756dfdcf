/*
 * Reruns the PC activity load without waiting for it to finish.
 */
using System.Windows.Forms;

namespace SeldeTro
{
    public partial class ucMyUsageTab : UserControl
    {
        /// <summary>
        /// Callers cannot await this method or catch exceptions it throws.
        /// </summary>
        private async void ReloadPcActivity()
        {
            await LoadPcActivityAsync(true);
        }
    }
}
