/*
 * Offers localized preset durations, lets typed keys through only if they are digits or control
 * keys, and on first display hands the dialog to a second, modeless instance of this form shown
 * centered and topmost over the main window. When that proxy closes, its OK result and validity
 * are copied back here and this form closes itself. If creating or showing the proxy throws, this
 * form sets full opacity and builds a fallback UI instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SeldeTro
{
    public partial class frmRelaxRestriction : Form
    {
        /// <summary>
        /// Built once when the class is first used, so labels follow the language active at that
        /// moment; two presets with the same translated text would make Add throw.
        /// </summary>
        private static readonly Dictionary<string, TimeSpan> DurationMap =
            CreatePresetDurationOptions();

        private static Dictionary<string, TimeSpan> CreatePresetDurationOptions()
        {
            var dict = new Dictionary<string, TimeSpan>();
            dict.Add(LanguageManager.GetString("oneMinute"), TimeSpan.FromMinutes(1));
            dict.Add(LanguageManager.GetString("FiveMinutes"), TimeSpan.FromMinutes(5));
            dict.Add(LanguageManager.GetString("TwentyMinutes"), TimeSpan.FromMinutes(20));
            dict.Add(LanguageManager.GetString("halfHour"), TimeSpan.FromMinutes(30));
            dict.Add(LanguageManager.GetString("oneHour"), TimeSpan.FromHours(1));
            dict.Add(LanguageManager.GetString("twoHours"), TimeSpan.FromHours(2));
            dict.Add(LanguageManager.GetString("untilLogout"), TimeSpan.MaxValue);
            return dict;
        }

        private void frmRelaxRestriction_KeyPress(object sender, KeyPressEventArgs e)
        {
            char chkMe = e.KeyChar;
            // Handled = true drops the key, so letters are rejected while digits and Backspace
            // still reach the control.
            e.Handled = !char.IsControl(chkMe) && !char.IsDigit(chkMe);
        }

        private void frmRelaxRestriction_Shown(object sender, EventArgs e)
        {
            Main mainForm = Application.OpenForms.OfType<Main>().FirstOrDefault();
            frmRelaxRestriction proxy = null;

            try
            {
                proxy = new frmRelaxRestriction(true)
                {
                    StartPosition = FormStartPosition.CenterScreen,
                    TopMost = true
                };

                proxy.FormClosed += (s, args) =>
                {
                    bool ok = proxy.DialogResult == DialogResult.OK && proxy.IsValid;

                    // BeginInvoke needs a live window handle, so the result is discarded if this
                    // form is already gone.
                    if (IsDisposed || Disposing || !IsHandleCreated)
                        return;

                    // Deferred so this form closes after the proxy's close event has finished.
                    BeginInvoke(new Action(() =>
                    {
                        IsValid = ok;
                        DialogResult = ok ? DialogResult.OK : DialogResult.Cancel;
                        Close();
                    }));
                };

                proxy.Show(mainForm);
                proxy.Activate();
                proxy.BringToFront();
            }
            catch (Exception)
            {
                // A proxy that failed partway is disposed before falling back.
                proxy?.Dispose();

                if (IsDisposed || !IsHandleCreated)
                    return;

                BeginInvoke(new Action(() =>
                {
                    Opacity = 1;
                    BuildWinFormsFallbackUi();
                }));
            }
        }
    }
}
