/*
 * Switches the control to its summary chart, waits for it to render, and returns the chart image
 * as a Base64 string. The current view flags are saved, then cleared so ShowSummaryChart draws the
 * summary. Afterward the timeline or IP tracking view is reloaded, with timeline taking priority.
 * The paint handler is attached before drawing and detached in finally.
 */
using Microsoft.Data.Sqlite;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace SeldeTro
{
    public partial class ucMyUsageTab : UserControl
    {


        #region 파일저장
        /// <summary>
        /// 로딩 중 멈춤 방지를 위해 RenderComplete 신호를 기다린 후 요약 차트를 캡처합니다.
        /// </summary>
        public async Task<string> CaptureChartAsBase64Async()
        {
            // Saved so the caller's view can be restored on both the no-data path and the capture
            // path.
            bool originalTimelineView = _isTimelineView;
            bool originalIpTrackingView = _isIpTrackingView;
            // A fresh source for each capture, subscribed before ShowSummaryChart so that a paint
            // during drawing reaches the handler.
            _renderCompleteTcs = new TaskCompletionSource<bool>();
            chartActivityTimeline.Paint += OnChartPainted_SignalCompletion;

            try
            {
                _isTimelineView = false;
                _isIpTrackingView = false;
                chartActivityTimeline.Visible = true;
                chartActivityTimeline.BringToFront();
                if (sfdgvIpTracking != null) sfdgvIpTracking.Visible = false;
                ShowSummaryChart();
                // Continues after the render signal or 3000 ms, whichever comes first, so a chart
                // that never paints cannot stall the call.
                Task completedTask = await Task.WhenAny(_renderCompleteTcs.Task, Task.Delay(3000));

                // 표시할 데이터가 없으면 이전 뷰로 복원하고 빈 문자열 반환
                if (chartActivityTimeline.Series.Count == 0 || !chartActivityTimeline.Series.Any(s => s.Points.Count > 0))
                {
                    if (originalTimelineView)
                    {
                        _isTimelineView = true;
                        LoadTimelineDataAsync();
                    }
                    else if (originalIpTrackingView)
                    {
                        _isIpTrackingView = true;
                        LoadIpTrackingDataAsync();
                    }
                    return "";
                }

                string base64 = CaptureChartAsBase64();

                if (string.IsNullOrEmpty(base64))
                {
                    // 캡처 실패 시 잠시 대기 후 다시 렌더링하여 재시도
                    await Task.Delay(10);
                    // The earlier source may already have finished, so a new one is needed to wait
                    // on the second render.
                    _renderCompleteTcs = new TaskCompletionSource<bool>();
                    chartActivityTimeline.Paint += OnChartPainted_SignalCompletion;
                    ShowSummaryChart();
                    await Task.WhenAny(_renderCompleteTcs.Task, Task.Delay(3000));
                    base64 = CaptureChartAsBase64();
                }

                if (originalTimelineView)
                {
                    _isTimelineView = true;
                    LoadTimelineDataAsync();
                }
                else if (originalIpTrackingView)
                {
                    _isIpTrackingView = true;
                    LoadIpTrackingDataAsync();
                }
                return base64;
            }
            finally
            {
                // Runs on every exit, including the early no-data return and exceptions.
                chartActivityTimeline.Paint -= OnChartPainted_SignalCompletion;
            }
        }
        #endregion
    }
}
