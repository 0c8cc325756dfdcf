using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using SeldeTro.BusinessLogic.OrgPolicy;
using SeldeTro.Localization;
using Color = System.Windows.Media.Color;
using FontFamily = System.Windows.Media.FontFamily;
using Control = System.Windows.Controls.Control;

namespace SeldeTro.MyRules.Common;

/// <summary>조직 정책 배너 — 메인 창 상단에 빨간 줄 표시(애플리케이션 고유)</summary>
public static class OrgPolicyBanner
{
    /// <summary>
    /// Under an organisation policy the given controls are disabled and the view gets the
    /// "managed by policy" banner above its content; otherwise nothing changes.
    /// </summary>
    public static void Apply(ContentControl view, params Control[] controls)
    {
        if (view == null || !OrgPolicyService.IsManaged) return;
        foreach (var c in controls)
            if (c != null) c.IsEnabled = false;
        // Deferred to Loaded so the view's own content is in place before it is wrapped.
        view.Dispatcher.BeginInvoke(new System.Action(() =>
        {
            if (view.Content is not UIElement old || (old as FrameworkElement)?.Tag as string == nameof(OrgPolicyBanner)) return;
            view.Content = null;
            var dock = new DockPanel { Tag = nameof(OrgPolicyBanner), LastChildFill = true };
            var banner = BuildBanner();
            DockPanel.SetDock(banner, Dock.Top);
            dock.Children.Add(banner);
            dock.Children.Add(old);
            view.Content = dock;
        }), DispatcherPriority.Loaded);
    }

    /// <summary>
    /// Builds a new strip per call, so each window gets its own element tree.
    /// </summary>
    private static Border BuildBanner()
    {
        var border = new Border
        {
            Background = Frozen(74, 16, 16),    // #4A1010
            BorderBrush = Frozen(204, 34, 34),  // #CC2222
            BorderThickness = new Thickness(1),
            CornerRadius = new CornerRadius(0),
            Padding = new Thickness(12, 6, 12, 6),
            Margin = new Thickness(0)
        };

        // Wrap lets a long localized badge text grow the strip in height instead of being clipped
        // at the window width.
        var tb = new TextBlock
        {
            Text = L.Get("IDS_POLICY_MANAGED_BADGE"),
            FontFamily = new FontFamily("Malgun Gothic"),
            FontSize = 11,
            FontWeight = FontWeights.SemiBold,
            Foreground = Frozen(255, 140, 140), // 밝은 빨강
            TextWrapping = TextWrapping.Wrap
        };
        border.Child = tb;
        return border;
    }

    private static SolidColorBrush Frozen(byte r, byte g, byte b)
    {
        var brush = new SolidColorBrush(Color.FromRgb(r, g, b));
        // Freezing makes the brush read-only, so it can be shared across threads and WPF skips
        // change tracking; any later attempt to modify it throws.
        brush.Freeze();
        return brush;
    }
}
