using System;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;


namespace SeldeTro
{
    public partial class ucKidHome : UserControl
    {
        /// <summary>
        /// async void so the Load handler can await; the control's load continues without blocking
        /// the UI thread.
        /// </summary>
        private async void ucKidHome_Load(object sender, EventArgs e)
        {
            ShowLoadingOverlay(true, "正在加载...");
            try
            {
                await LoadComponentsAsync();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Runs after loading completes or fails, back on the UI thread, so the overlay can be hidden.
                ShowLoadingOverlay(false, "");
            }
        }
    }
}
