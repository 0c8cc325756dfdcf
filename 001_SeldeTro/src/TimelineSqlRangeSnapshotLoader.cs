/*
 * Renders a timeline diagram into a new TimelineProcessPanel in one of two ways. When a
 * UI-invocation callback is supplied, one render runs inside it and the pointer position it
 * reports is logged. Otherwise the render runs directly and is retried when the data collection
 * changes while being enumerated. In both paths a render slower than the given threshold is logged
 * as a warning. A separate check decides whether a time window is short enough to fall back to an
 * in-memory range.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace SeldeTro
{
    public static partial class TimelineSqlRangeSnapshotLoader
    {
        /// <summary>
        /// Returns true once a panel has been rendered. Returns false only after all retries fail
        /// with collection-modified errors; other exceptions propagate to the caller.
        /// </summary>
        private static bool TryRenderFinalDiagram(
            TimelineChartData? data,
            double maxRenderMs,
            Action<Action<Point?, string?>>? runOnUi,
            out TimelineProcessPanel? panel)
        {
            panel = null;

            if (runOnUi != null)
            {
                var uiPanel = new TimelineProcessPanel();
                panel = uiPanel;
                var renderStart = Stopwatch.StartNew();
                Point? mouse = null;
                string mouseSource = "none";

                // The callback receives the render action and supplies a point and a source label
                // when it invokes it. If it does not invoke the action before returning, the log
                // line shows source "none" and an empty position.
                runOnUi((p, src) =>
                {
                    mouse = p;
                    mouseSource = src ?? "unknown";

                    uiPanel.UpdateData(
                        data,
                        showLegend: false,
                        showDataLabels: true,
                        showGrid: false,
                        stackedView: false,
                        showDomainOnly: false);
                });

                // The timing covers the whole runOnUi call, including any wait to reach the UI
                // thread, not only UpdateData.
                renderStart.Stop();

                XLogger.Debug($"Freeze mouse. Source={mouseSource}, Pos={mouse?.X},{mouse?.Y}");

                if (renderStart.Elapsed.TotalMilliseconds > maxRenderMs)
                {
                    XLogger.Warn($"Final render: Diagram. {renderStart.ElapsedMilliseconds} ms");
                }

                // This path returns true whether or not the callback actually ran the action.
                return true;
            }
            for (int attempt = 1; attempt <= 25; attempt++)
            {
                try
                {
                    panel = new TimelineProcessPanel();
                    var renderStart = Stopwatch.StartNew();
                    panel.UpdateData(
                        data,
                        showLegend: false,
                        showDataLabels: true,
                        showGrid: false,
                        stackedView: false,
                        showDomainOnly: false);
                    renderStart.Stop();

                    try
                    {
                        // Any exception from reading CurrentChartControl is ignored, so it cannot
                        // turn a finished render into a failure.
                        _ = panel.CurrentChartControl;
                    }
                    catch
                    {
                    }

                    if (renderStart.Elapsed.TotalMilliseconds > maxRenderMs)
                    {
                        XLogger.Warn($"Final render: Diagram. {renderStart.ElapsedMilliseconds} ms");
                    }

                    return true;
                }
                catch (Exception ex) when (IsCollectionModifiedDuringEnumeration(ex))
                {
                    if (attempt == 25)
                    {
                        XLogger.Warn(ex, "Timeline PNG export skipped after collection-modified retry exhaustion.");
                        return false;
                    }

                    try
                    {
                        // The failed panel is disposed, with disposal errors ignored, and cleared
                        // so the next attempt starts from a fresh panel.
                        panel?.Dispose();
                    }
                    catch
                    {
                    }

                    panel = null;
                    // The back-off grows linearly: attempt 1 waits 25 ms, attempt 10 waits 250 ms,
                    // attempt 24 waits 600 ms, so the 1000 ms cap is not reached within 25
                    // attempts.
                    Thread.Sleep(Math.Min(1000, 25 * attempt));
                }
            }

            return false;
        }

        /// <summary>
        /// The comparison is inclusive, so a window whose length equals MaxHoursForMemoryFallback
        /// exactly still qualifies.
        /// </summary>
        private static bool ShouldFallbackToMemoryRange(TimeSpan windowLength)
        {
            return windowLength.TotalHours <= MaxHoursForMemoryFallback;
        }
    }
}
