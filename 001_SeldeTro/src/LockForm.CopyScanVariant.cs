using BrimeRex;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using SeldeTro;
using SeldeTro.BusinessLogic;

namespace SeldeTro
{
    public partial class LockForm : Form
    {
        private bool isScanning = false;
        private readonly Dictionary<LinkLabel, string?> originalLinkTexts = new Dictionary<LinkLabel, string?>();


        private async Task RunCopyWithFeedback(LinkLabel link, string value)
        {
            if (link == null) return;
            if (string.IsNullOrWhiteSpace(value)) return;

            // لو قيمة غير ممسوحة (–) ما تنسخش
            if (value == "–") return;

            string? original = link.Tag as string;
            if (string.IsNullOrEmpty(original))
                original = link.Text;

            // خزّن القيمة في نفس الـ Tag
            link.Tag = value;

            // خزّن النص الأصلي لو مش موجود
            if (!originalLinkTexts.ContainsKey(link))
                originalLinkTexts[link] = original;

            // انسخ
            Clipboard.SetText("'" + value);

            // غيّر الشكل
            link.Text = "نُسخ ✓";
            link.ForeColor = System.Drawing.Color.Lime;

            await Task.Delay(1000);

            // رجّع الشكل
            link.Text = originalLinkTexts[link];
            link.ForeColor = System.Drawing.Color.Red;
        }

        private async void lnklblCopyActiveUrl_Click(object sender, EventArgs e)
        {
            await RunCopyWithFeedback(lnklblCopyActiveUrl, staticClassApplication.currentActiveUrl);
        }

        private async void lnklblCopyActiveUserId_Click(object sender, EventArgs e)
        {
            await RunCopyWithFeedback(lnklblCopyActiveUserId, staticClassApplication.currentActiveUserId);
        }

        private async void lnklblCopyAppName_Click(object sender, EventArgs e)
        {
            await RunCopyWithFeedback(lnklblCopyAppName, staticClassApplication.processBlocked);
        }

        private async void lnklblCopyComputerKey_Click(object sender, EventArgs e)
        {
            await RunCopyWithFeedback(lnklblCopyComputerKey, staticClassApplication.currentComputerKey);

        }

        private async void lnklblCopyPrevUrl_Click(object sender, EventArgs e)
        {
            await RunCopyWithFeedback(lnklblCopyPrevUrl, staticClassApplication.previousActiveUrl);

        }

        private async void lnklblCopyProxyIp_Click(object sender, EventArgs e)
        {
            await RunCopyWithFeedback(lnklblCopyProxyIp, staticClassApplication.currentActiveUrl);
        }

        private async Task StartScanStatusAnimationAsync()
        {
            while (isScanning)
            {
                lblScanStatus.Text = "جاري المسح";
                await Task.Delay(500);
                if (!isScanning) break;

                lblScanStatus.Text = "جاري المسح.";
                await Task.Delay(500);
                if (!isScanning) break;

                lblScanStatus.Text = "جاري المسح..";
                await Task.Delay(500);
                if (!isScanning) break;

                lblScanStatus.Text = "جاري المسح...";
                await Task.Delay(500);
            }
        }

        private async void lblForceScan_Click(object sender, EventArgs e)
        {
            staticClassApplication.ForceScan = true;

            if (!isScanning)
            {
                isScanning = true;
                _ = StartScanStatusAnimationAsync();
            }

            while (staticClassApplication.ForceScan)
            {
                await Task.Delay(100);
            }

            isScanning = false;
            lblScanStatus.Text = "اكتمل المسح";
        }
        private async void sosBtn_Click(object sender, EventArgs e)
        {

            int wrRemainingSeconds = staticClassApplication.SosCooldownRemainingSeconds();
            if (wrRemainingSeconds > 0)
            {
                // Cooldown لسه شغال → منفتحش الفورم
                int totalMinutes = wrRemainingSeconds / 60;
                int totalSeconds = wrRemainingSeconds % 60;

                if (totalMinutes >= 60)
                {
                    int hours = totalMinutes / 60;
                    int minutes = totalMinutes % 60;
                    CustomMessageBox.ShowMessage(
                        $"لا يمكنك فتح نافذة الدخول الطارئ، لا يزال هناك {hours} ساعة و {minutes} دقيقة و {totalSeconds} ثانية على انتهاء المهلة.",
                        title: "فتح نافذة الدخول الطارئ",
                        MessageBoxButtons.OK,
                        KaizenILog.MessageType.Warning,
                        Direction.RightToLeft);
                }
                else if (totalMinutes >= 1)
                {
                    CustomMessageBox.ShowMessage(
                        $"لا يمكنك فتح نافذة الدخول الطارئ، لا يزال هناك {totalMinutes} دقيقة و {totalSeconds} ثانية على انتهاء المهلة.",
                        title: "فتح نافذة الدخول الطارئ",
                        MessageBoxButtons.OK,
                        KaizenILog.MessageType.Warning,
                        Direction.RightToLeft);
                }
                else
                {
                    CustomMessageBox.ShowMessage(
                        $"لا يمكنك فتح نافذة الدخول الطارئ، لا يزال هناك {wrRemainingSeconds} ثانية على انتهاء المهلة.",
                        title: "فتح نافذة الدخول الطارئ",
                        MessageBoxButtons.OK,
                        KaizenILog.MessageType.Warning,
                        Direction.RightToLeft);
                }

                return;
            }
            User? user = staticClassApplication.CurrentLoggedInUser;

            if (user == null)
                return;

            // فتح شاشة الـ SOS confirmation
            using (frmSosConfirm confirmForm = new frmSosConfirm())
            {
                var result = confirmForm.ShowDialog(this);

                if (result != DialogResult.OK)
                    return;
            }

            // المستخدم أكد استخدام الـ SOS

            // سجل استخدام SOS في الكلاي
            SosCooldownStore.MarkUsed(staticClassApplication.currentActiveUserId);

            // إبلاغ الطرفين بالحدث + Cooldown + رسالة
            ClientBlockManager.BlockIfNeeded(user);
            ClientBlockManager.ClearIfMatching(user);

#if (DEBUG)
            staticClassApplication.loggerWriteSomthing("[lockForm.cs | line 220]: -------------------- sos Success --------------------");
#endif
        }
    }
}
