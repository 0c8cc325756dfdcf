/*
 * Runs the synchronous weekly report send on a thread-pool thread and returns an awaitable task,
 * so callers are not blocked while it works.
 */
using KaizenLicenseUtility;
using Microsoft.EntityFrameworkCore;
using StackExchange.Redis;
using System.Net.Mail;
using SeldeTro.BusinessLogic;

namespace SeldeTro { 
    public partial class AutomaticReportSender
    {
        
        #region Task.Run(async)
        // 使用 Task.Run 在背景執行郵件發送
        public async Task SendWeeklyReportBackground(User user, DateTime startDate, DateTime endDate,
            string parentEmail, string kidEmail, int weekNumber, int weekYear)
        {
            // Because this is awaited, the returned task finishes only after sending ends, and any
            // exception from the send reaches the caller.
            await Task.Run(() =>
            {
                this.SendWeeklyReport(user, startDate, endDate,
                    parentEmail, kidEmail, weekNumber, weekYear);
            });
        }
        #endregion
    }
}
