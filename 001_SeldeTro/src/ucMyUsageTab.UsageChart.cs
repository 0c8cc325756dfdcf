/*
 * Refreshes the activity views and reduces raw activity to the top apps of a time slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.EntityFrameworkCore;

namespace SeldeTro
{
    public partial class ucMyUsageTab : UserControl
    {
        private void BtnCheckActivity_Click(object sender, EventArgs e)
        {
            try
            {
                // Failures thrown synchronously by either populate call are caught and shown on
                // the label.
                dataRetrieved = false;
                PopulateUsageLogsTable();
                PopulateDetailedUsageChart();
                dataRetrieved = true;
            }
            catch (Exception ex)
            {
                SimpleLogger.LogError(ex);
                LogDateValidationLabel("Error loading detailed usage chart", warning: true);
            }
        }

        private List<AppUsageInSlot> AggregateAppUsageInSlot(List<RawActivityData> rawData, DateTime currentSlotStart)
        {
            var slotEnd = currentSlotStart.AddMinutes(DETAILED_CHART_INTERVAL_MINUTES);

            // Activity is grouped by AppId with seconds summed, then the five largest are kept:
            // apps with 300, 120 and 40 seconds come back in that order, and a sixth or later app
            // is dropped.
            return rawData
                .GroupBy(a => a.AppId)
                .Select(appGroup => new AppUsageInSlot
                {
                    AppId = appGroup.Key,
                    AppName = GetAppInfo(appGroup.Key).AppName,
                    TotalSeconds = appGroup.Sum(a => a.Seconds)
                })
                .OrderByDescending(x => x.TotalSeconds)
                .Take(5)
                .ToList();
        }
    }
}
