/*
 * Gathers one-line static wrappers for the usage tab. Most forward a single LINQ, expression-tree,
 * reflection, chart, grid or date-picker call and return its result unchanged, so callers can
 * reach these operations through plain static methods. The wrappers keep no state of their own and
 * need no call order; those taking a tab act only on the instance passed in.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Syncfusion.WinForms.DataGrid.Styles;
using SeldeTro.BusinessLogic;
using SeldeTro.Localization;

namespace SeldeTro
{
    public partial class ucMyUsageTab : UserControl
    {

        private static Cursor GetHandCursor() => Cursors.Hand;


        /// <summary>
        /// Queryable.Select only adds the projection to the query's expression tree; the provider
        /// runs it when the result is enumerated.
        /// </summary>
        private static IQueryable<DateTime> SelectDates(IQueryable<AppUserCurrentUsageDayWiseFullDetails> source, Expression<Func<AppUserCurrentUsageDayWiseFullDetails, DateTime>> selector) => Queryable.Select(source, selector);

        /// <summary>
        /// With liftToNull true, comparing nullable operands yields a nullable bool instead of
        /// false when either side is null.
        /// </summary>
        private static BinaryExpression MakeLessThanOrEqual(Expression left, Expression right, bool liftToNull, MethodInfo method) => Expression.LessThanOrEqual(left, right, liftToNull, method);

        private static void SetPointFont(DataPointCustomProperties properties, Font font) => properties.Font = font;

        private static double GetTrackingPercent(PcActivitySummary summary) => summary.TrackingPercent;


        private static void InvokeFirstHelper() => CDataToByteArray();

        private static InsightKind GetInsightKind(Insight insight) => insight.Kind;

        private static void InvokeSecondHelper() => ProcessgetPerMilleSymbol();


        private static GridFontInfo GetCellFont(CellStyleInfo style) => style.Font;

        private static void SetCustomFormat(DateTimePicker picker, string format) => picker.CustomFormat = format;



        private static void EnsureInsights(ucMyUsageTab tab) => tab.EnsureInsightsPanel();

        private static void InvokeThirdHelper() => ComponentGuaranteesAttributeWindow();

        /// <summary>
        /// Only state changes, to 104; every other argument, by reference or not, is left as it
        /// was.
        /// </summary>
        private static void SetFlowState(ref int state, ref int index, ref int count, Exception error, ref object context, ref bool flag, ref CustomDbContext dbContext, ref object value, ref ParameterExpression parameter, ref List<SystemStateEvent> events, ref ContextMenuStrip menu, ref ToolStripLabel label, ref List<SystemStateEvent>.Enumerator enumerator, ref SystemStateEvent currentEvent, ref DefaultInterpolatedStringHandler handler, ref string text, ref Exception caught, Control control)
        {
            state = 104;
        }

        private static ucMyUsageTab.xz GetDefaultState() => ucMyUsageTab.xz.Instance;



        /// <summary>
        /// Like SelectDates, the filter is deferred and evaluated by the query provider on
        /// enumeration.
        /// </summary>
        private static IQueryable<AppUserCurrentUsageDayWiseFullDetails> FilterDetails(IQueryable<AppUserCurrentUsageDayWiseFullDetails> source, Expression<Func<AppUserCurrentUsageDayWiseFullDetails, bool>> predicate) => Queryable.Where(source, predicate);


        /// <summary>
        /// Expression.Lambda throws if the body is not of type bool or the parameters do not match
        /// a single IpTrackingLogs argument.
        /// </summary>
        private static Expression<Func<IpTrackingLogs, bool>> MakeIpLogPredicate(Expression body, ParameterExpression[] parameters) => Expression.Lambda<Func<IpTrackingLogs, bool>>(body, parameters);


        /// <summary>
        /// The size is in points, since no GraphicsUnit is given.
        /// </summary>
        private static Font CreateStyledFont(string familyName, float size, FontStyle style) => new Font(familyName, size, style);

        private static MethodBase GetMethodFromHandle(RuntimeMethodHandle handle) => MethodBase.GetMethodFromHandle(handle);





        /// <summary>
        /// The expandChart flag is passed through untouched to the tab's own layout method.
        /// </summary>
        private static void ApplyLayout(ucMyUsageTab tab, bool expandChart) => tab.ApplyPcActivityLayout(expandChart);

    }
}
