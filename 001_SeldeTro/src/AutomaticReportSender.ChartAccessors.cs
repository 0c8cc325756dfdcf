/*
 * One-line static helpers for the partial AutomaticReportSender class that wrap single member
 * accesses, collection calls and LINQ operators used in chart capture, logging, database and form
 * setup. None of them hold state between calls; each just forwards its arguments and returns the
 * result.
 */
using NLog;
using NLog.Fluent;
using SautinSoft.PdfVision;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.IO.Compression;
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using SeldeTro;
using SeldeTro.BusinessLogic;
using SeldeTro.BusinessLogic.AccessRequests;
using SeldeTro.BusinessLogic.DTO;
using SeldeTro.Utility;
using Chart = System.Windows.Forms.DataVisualization.Charting.Chart;
using DrawingColor = System.Drawing.Color;
using DrawingFont = System.Drawing.Font;
using User = SeldeTro.BusinessLogic.User;
using WrapMode = System.Drawing.Drawing2D.WrapMode;

namespace SeldeTro;
public partial class AutomaticReportSender
{

    private static void LogFailure(NLog.Logger logger, string message) => logger.Error(message);

    private static int GetImageWidth(System.Drawing.Image image) => image.Width;

    /// <summary>
    /// Reads the instance's private _captureChart field, so a static caller with only the sender
    /// can reach that chart.
    /// </summary>
    private static Chart GetCaptureChart(AutomaticReportSender sender) => sender._captureChart;

    private static int GetRunningAppId(NewRunningApp app) => app.Id;


    private static LegendCollection GetLegends(Chart chart) => chart.Legends;


    /// <summary>
    /// Cast&lt;object&gt; is deferred, so the items are only enumerated when the result is
    /// enumerated, and value types are boxed then.
    /// </summary>
    private static IEnumerable<object> CastToObjects(System.Collections.IEnumerable items) => items.Cast<object>();

    /// <summary>
    /// Clears EF Core change tracking, so entities loaded earlier are no longer tracked by that
    /// context.
    /// </summary>
    private static void ClearChangeTracker(ChangeTracker changeTracker) => changeTracker.Clear();

    private static void SetDock(Control control, DockStyle dock) => control.Dock = dock;

    /// <summary>
    /// DateTime is immutable, so the ref argument is left unchanged and callers must use the
    /// returned value.
    /// </summary>
    private static DateTime AddSeconds(ref DateTime value, double seconds) => value.AddSeconds(seconds);

    private static void SetOpacity(Form form, double opacity) => form.Opacity = opacity;

    /// <summary>
    /// For example, 1.5 minutes gives a TimeSpan of 1 minute 30 seconds.
    /// </summary>
    private static TimeSpan MinutesToTimeSpan(double minutes) => TimeSpan.FromMinutes(minutes);

    private static void AddSeries(Collection<Series> seriesCollection, Series series) => seriesCollection.Add(series);

    private static int GetControlHeight(Control control) => control.Height;

    /// <summary>
    /// Deferred sort: the key selector runs only when the result is enumerated, and items with
    /// equal keys keep their input order.
    /// </summary>
    private static IOrderedEnumerable<AppUsageInSlot> OrderUsageDescending(IEnumerable<AppUsageInSlot> usages, Func<AppUsageInSlot, int> keySelector) => usages.OrderByDescending(keySelector);

    private static void AddLegend(Collection<Legend> legendCollection, Legend legend) => legendCollection.Add(legend);

    /// <summary>
    /// A new context is created on every call and no reference is kept here, so disposing it is up
    /// to the caller.
    /// </summary>
    private static CustomDbContext CreateDbContext() => new CustomDbContext();

    private static LegendCollection GetChartLegends(Chart chart) => chart.Legends;

    /// <summary>
    /// With the string + operator, a null operand acts as an empty string.
    /// </summary>
    private static string Concat(string first, string second) => first + second;

    private static void SetValueShownAsLabel(DataPointCustomProperties properties, bool shown) => properties.IsValueShownAsLabel = shown;

    private static IEnumerable<IGrouping<int, AppUserCurrentUsageDayWise>> GroupUsages(IEnumerable<AppUserCurrentUsageDayWise> usages, Func<AppUserCurrentUsageDayWise, int> keySelector) => usages.GroupBy(keySelector);



}
