// Stand-in for System.Windows.Forms.DataVisualization.Charting (Mono's assembly is an unfinished stub that
// throws on ChartAreas.Add): holds what the code puts in, paints the series simply (columns, stacked bars or
// lines in each chart area, with axis titles, labels and a legend) and writes that picture through
// SaveImage / DrawToBitmap.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Line, Spline, Column, StackedBar }
    public enum Docking { Top }
    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }
    public enum MarkerStyle { None, Circle }
    public enum LegendSeparatorStyle { None, Line }

    public abstract class ChartNamedElement
    {
        public string Name { get; set; }
        public object Tag { get; set; }
    }

    public class ChartNamedElementCollection<T> : Collection<T> where T : ChartNamedElement
    {
        public T this[string name] => FindByName(name) ?? throw new ArgumentException("No chart element named '" + name + "'.");
        public T FindByName(string name) => this.FirstOrDefault(e => e.Name == name);
    }

    public class ChartAreaCollection : ChartNamedElementCollection<ChartArea> { }
    public class SeriesCollection : ChartNamedElementCollection<Series> { }
    public class LegendCollection : ChartNamedElementCollection<Legend> { }
    public class TitleCollection : ChartNamedElementCollection<Title>
    {
        public Title Add(string text) { var t = new Title { Text = text }; Add(t); return t; }
    }

    public class Chart : Control
    {
        public Chart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.White;
        }

        public ChartAreaCollection ChartAreas { get; } = new ChartAreaCollection();
        public SeriesCollection Series { get; } = new SeriesCollection();
        public LegendCollection Legends { get; } = new LegendCollection();
        public TitleCollection Titles { get; } = new TitleCollection();
        public Color BorderlineColor { get; set; }

        static readonly Color[] Palette = { Color.FromArgb(65, 140, 240), Color.FromArgb(252, 180, 65), Color.FromArgb(224, 64, 10), Color.FromArgb(5, 100, 146), Color.FromArgb(191, 191, 191), Color.FromArgb(26, 59, 105), Color.FromArgb(255, 227, 130), Color.FromArgb(18, 156, 221), Color.FromArgb(202, 107, 75), Color.FromArgb(0, 92, 219) };

        static Color SeriesColor(int i, Color set) => !set.IsEmpty ? set : Palette[i % Palette.Length];

        /// <summary>Gives each series without a colour its palette colour, as painting would.</summary>
        public void ApplyPaletteColors()
        {
            for (int i = 0; i < Series.Count; i++) Series[i].Color = SeriesColor(i, Series[i].Color);
        }

        public void SaveImage(string fileName, ImageFormat format)
        {
            using (var bmp = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
            {
                using (var g = Graphics.FromImage(bmp)) PaintChart(g, new Rectangle(0, 0, bmp.Width, bmp.Height));
                bmp.Save(fileName, format);
            }
        }

        public new void DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
        {
            using (var g = Graphics.FromImage(bitmap)) PaintChart(g, targetBounds);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            PaintChart(e.Graphics, ClientRectangle);
            base.OnPaint(e);
        }

        /// <summary>Paints titles and the legend on top, then each chart area's series in its share of the height.</summary>
        void PaintChart(Graphics g, Rectangle bounds)
        {
            using (var back = new SolidBrush(BackColor.A == 0 ? Color.White : BackColor)) g.FillRectangle(back, bounds);
            if (!BorderlineColor.IsEmpty && BorderlineColor.A > 0) using (var pen = new Pen(BorderlineColor)) g.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
            var area = new RectangleF(bounds.X + 6, bounds.Y + 6, bounds.Width - 12, bounds.Height - 12);
            foreach (var t in Titles.Where(t => !string.IsNullOrEmpty(t.Text)))
            {
                g.DrawString(t.Text, Font, Brushes.Black, area, new StringFormat { Alignment = StringAlignment.Center });
                area.Y += Font.Height + 2; area.Height -= Font.Height + 2;
            }
            var legend = Legends.FirstOrDefault();
            if (legend != null && Series.Count > 0)
            {
                var font = legend.Font ?? Font;
                var fore = new SolidBrush(legend.ForeColor.IsEmpty ? Color.Black : legend.ForeColor);
                if (!string.IsNullOrEmpty(legend.Title))
                {
                    var tf = legend.TitleFont ?? font;
                    g.DrawString(legend.Title, tf, legend.TitleForeColor.IsEmpty ? fore : new SolidBrush(legend.TitleForeColor), area, new StringFormat { Alignment = legend.TitleAlignment });
                    area.Y += tf.Height + 2; area.Height -= tf.Height + 2;
                }
                float x = area.X;
                for (int i = 0; i < Series.Count; i++)
                {
                    string text = Series[i].LegendText ?? Series[i].Name ?? "";
                    g.FillRectangle(new SolidBrush(SeriesColor(i, Series[i].Color)), x, area.Y + 3, font.Height - 4, font.Height - 4);
                    g.DrawString(text, font, fore, x + font.Height, area.Y);
                    x += font.Height + g.MeasureString(text, font).Width + 10;
                }
                area.Y += font.Height + 4; area.Height -= font.Height + 4;
            }
            for (int i = 0; i < ChartAreas.Count; i++)
            {
                var rect = new RectangleF(area.X, area.Y + i * area.Height / ChartAreas.Count, area.Width, area.Height / ChartAreas.Count);
                var inArea = Series.Where(s => s.ChartArea == ChartAreas[i].Name || (i == 0 && ChartAreas.FindByName(s.ChartArea) == null)).ToList();
                PaintArea(g, ChartAreas[i], rect, inArea);
            }
        }

        void PaintArea(Graphics g, ChartArea a, RectangleF rect, List<Series> series)
        {
            if (!a.BackColor.IsEmpty) using (var b = new SolidBrush(a.BackColor)) g.FillRectangle(b, rect);
            var font = Font;
            bool horizontal = series.Any(s => s.ChartType == SeriesChartType.StackedBar);
            bool indexed = series.Any(s => s.Points.Any(p => p.XIsText));
            int cats = series.Count == 0 ? 0 : series.Max(s => s.Points.Count);
            var ys = series.SelectMany(s => s.Points).Select(p => p.YValues[0]).ToList();
            if (horizontal) ys.AddRange(Enumerable.Range(0, cats).Select(i => series.Where(s => s.ChartType == SeriesChartType.StackedBar && i < s.Points.Count).Sum(s => s.Points[i].YValues[0])));
            double yMin = !double.IsNaN(a.AxisY.Minimum) ? a.AxisY.Minimum : Math.Min(0, ys.DefaultIfEmpty(0).Min());
            double yMax = !double.IsNaN(a.AxisY.Maximum) ? a.AxisY.Maximum : ys.DefaultIfEmpty(1).Max() * 1.1;
            if (yMax <= yMin) yMax = yMin + 1;
            var xs = series.SelectMany(s => s.Points).Select(p => p.XValue).ToList();
            double xMin = !double.IsNaN(a.AxisX.Minimum) ? a.AxisX.Minimum : indexed ? 0.5 : xs.DefaultIfEmpty(0).Min() - (series.Any(s => s.ChartType == SeriesChartType.Column) ? 0.5 : 0);
            double xMax = !double.IsNaN(a.AxisX.Maximum) ? a.AxisX.Maximum : indexed ? cats + 0.5 : xs.DefaultIfEmpty(1).Max() + (series.Any(s => s.ChartType == SeriesChartType.Column) ? 0.5 : 0);
            if (xMax <= xMin) { xMin -= 0.5; xMax += 0.5; }
            float left = 44 + (string.IsNullOrEmpty(a.AxisY.Title) ? 0 : font.Height), bottom = 22 + (string.IsNullOrEmpty(a.AxisX.Title) ? 0 : font.Height);
            var plot = new RectangleF(rect.X + left, rect.Y + 4 + font.Height, Math.Max(1, rect.Width - left - 8), Math.Max(1, rect.Height - bottom - 4 - font.Height));
            // value axis runs up (columns, lines) or right (stacked bars); category axis the other way
            Func<double, float> vy = v => horizontal ? plot.X + (float)((v - yMin) / (yMax - yMin) * plot.Width) : plot.Bottom - (float)((v - yMin) / (yMax - yMin) * plot.Height);
            Func<double, float> vx = v => horizontal ? plot.Bottom - (float)((v - xMin) / (xMax - xMin) * plot.Height) : plot.X + (float)((v - xMin) / (xMax - xMin) * plot.Width);
            using (var pen = new Pen(a.AxisX.LineColor.IsEmpty ? Color.Gray : a.AxisX.LineColor)) g.DrawRectangle(pen, plot.X, plot.Y, plot.Width, plot.Height);
            var yBrush = new SolidBrush(a.AxisY.LabelStyle.ForeColor.IsEmpty ? Color.Black : a.AxisY.LabelStyle.ForeColor);
            var xBrush = new SolidBrush(a.AxisX.LabelStyle.ForeColor.IsEmpty ? Color.Black : a.AxisX.LabelStyle.ForeColor);
            if (a.AxisY.LabelStyle.Enabled)
                for (int k = 0; k <= 4; k++)
                {
                    double v = yMin + (yMax - yMin) * k / 4;
                    string s = v.ToString("0.##");
                    if (horizontal) g.DrawString(s, font, yBrush, vy(v) - 10, plot.Bottom + 2);
                    else g.DrawString(s, font, yBrush, rect.X + left - 44, vy(v) - font.Height / 2f);
                }
            if (a.AxisX.LabelStyle.Enabled)
            {
                var labels = a.AxisX.CustomLabels.Count > 0
                    ? a.AxisX.CustomLabels.Select(c => ((c.FromPosition + c.ToPosition) / 2, c.Text))
                    : (series.FirstOrDefault()?.Points.Select((p, i) => (indexed ? i + 1 : p.XValue, p.AxisLabel ?? (indexed ? p.XText : p.XValue.ToString("0.##")))) ?? Enumerable.Empty<(double, string)>());
                foreach (var (pos, text) in labels)
                {
                    if (string.IsNullOrEmpty(text) || pos < xMin || pos > xMax) continue;
                    var sz = g.MeasureString(text, font);
                    if (horizontal) g.DrawString(text, font, xBrush, Math.Max(rect.X, plot.X - sz.Width - 2), vx(pos) - sz.Height / 2);
                    else g.DrawString(text, font, xBrush, vx(pos) - sz.Width / 2, plot.Bottom + 2);
                }
            }
            if (!string.IsNullOrEmpty(a.AxisX.Title)) g.DrawString(a.AxisX.Title, font, xBrush, plot.X + plot.Width / 2 - g.MeasureString(a.AxisX.Title, font).Width / 2, rect.Bottom - font.Height);
            if (!string.IsNullOrEmpty(a.AxisY.Title)) g.DrawString(a.AxisY.Title, font, yBrush, rect.X, plot.Y);
            var columns = series.Where(s => s.ChartType == SeriesChartType.Column).ToList();
            var stackBase = new Dictionary<int, double>();
            float slot = (float)((horizontal ? plot.Height : plot.Width) / Math.Max(1.0, xMax - xMin));
            var clip = g.Clip;
            g.SetClip(plot);
            foreach (var s in series)
            {
                var color = SeriesColor(Series.IndexOf(s), s.Color);
                var pts = s.Points;
                if (s.ChartType == SeriesChartType.Column || s.ChartType == SeriesChartType.StackedBar)
                {
                    bool stacked = s.ChartType == SeriesChartType.StackedBar;
                    int bi = stacked ? 0 : columns.IndexOf(s), nb = stacked ? 1 : columns.Count;
                    float w = slot * 0.8f / nb;
                    for (int i = 0; i < pts.Count; i++)
                    {
                        var dp = pts[i];
                        double x = indexed ? i + 1 : dp.XValue, from = stacked && stackBase.ContainsKey(i) ? stackBase[i] : Math.Max(yMin, 0), to = stacked ? from + dp.YValues[0] : dp.YValues[0];
                        if (stacked) stackBase[i] = to;
                        float c = vx(x) + (horizontal ? -1 : 1) * (-slot * 0.4f + bi * w), v0 = vy(from), v1 = vy(to);
                        var r = horizontal ? new RectangleF(Math.Min(v0, v1), c - w, Math.Abs(v1 - v0), w) : new RectangleF(c, Math.Min(v0, v1), w, Math.Abs(v1 - v0));
                        using (var b = new SolidBrush(dp.Color.IsEmpty ? color : dp.Color)) g.FillRectangle(b, r);
                        if (s.IsValueShownAsLabel || dp.IsValueShownAsLabel)
                            g.DrawString(dp.Label ?? dp.YValues[0].ToString(s.LabelFormat ?? "0.##"), s.Font ?? font, Brushes.Black, horizontal ? r.Right + 2 : r.X, horizontal ? r.Y : r.Y - font.Height);
                    }
                }
                else
                {
                    var line = pts.Select((dp, i) => new PointF(vx(indexed ? i + 1 : dp.XValue), vy(dp.YValues[0]))).ToArray();
                    using (var pen = new Pen(color, Math.Max(1, s.BorderWidth)))
                    {
                        if (line.Length > 1) if (s.ChartType == SeriesChartType.Spline) g.DrawCurve(pen, line); else g.DrawLines(pen, line);
                        if (s.MarkerStyle == MarkerStyle.Circle || line.Length == 1)
                            using (var b = new SolidBrush(color)) foreach (var p in line) g.FillEllipse(b, p.X - s.MarkerSize / 2f, p.Y - s.MarkerSize / 2f, s.MarkerSize, s.MarkerSize);
                    }
                    if (s.IsValueShownAsLabel)
                        for (int i = 0; i < line.Length; i++) g.DrawString(pts[i].Label ?? pts[i].YValues[0].ToString(s.LabelFormat ?? "0.##"), s.Font ?? font, Brushes.Black, line[i].X, line[i].Y - font.Height);
                }
            }
            g.Clip = clip;
        }
    }

    public class ChartArea : ChartNamedElement
    {
        public ChartArea() { }
        public ChartArea(string name) { Name = name; }
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public Axis AxisY2 { get; } = new Axis();
        public Color BackColor { get; set; }
        public ChartArea3DStyle Area3DStyle { get; } = new ChartArea3DStyle();
    }

    public class ChartArea3DStyle
    {
        public bool Enable3D { get; set; }
    }

    public class Axis
    {
        public string Title { get; set; }
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public double Interval { get; set; }
        public bool IsMarginVisible { get; set; } = true;
        public Color LineColor { get; set; }
        public LabelStyle LabelStyle { get; set; } = new LabelStyle();
        public Grid MajorGrid { get; set; } = new Grid();
        public TickMark MajorTickMark { get; set; } = new TickMark();
        public CustomLabelsCollection CustomLabels { get; } = new CustomLabelsCollection();
    }

    public class LabelStyle
    {
        public int Angle { get; set; }
        public Color ForeColor { get; set; }
        public bool Enabled { get; set; } = true;
        public double Interval { get; set; }
        public bool IsEndLabelVisible { get; set; } = true;
    }

    public class Grid
    {
        public bool Enabled { get; set; } = true;
        public Color LineColor { get; set; }
        public ChartDashStyle LineDashStyle { get; set; } = ChartDashStyle.Solid;
    }

    public class TickMark : Grid { }

    public class CustomLabel
    {
        public double FromPosition { get; set; }
        public double ToPosition { get; set; }
        public string Text { get; set; }
    }

    public class CustomLabelsCollection : Collection<CustomLabel> { }

    public class DataPointCustomProperties : ChartNamedElement
    {
        readonly Dictionary<string, string> _custom = new Dictionary<string, string>();
        public string this[string name] { get => _custom.TryGetValue(name, out var v) ? v : null; set => _custom[name] = value; }
        public Color Color { get; set; }
        public Color BackSecondaryColor { get; set; }
        public string Label { get; set; }
        public string LabelFormat { get; set; }
        public Color LabelForeColor { get; set; }
        public Font Font { get; set; }
        public string AxisLabel { get; set; }
        public string ToolTip { get; set; }
        public string LegendText { get; set; }
        public bool IsValueShownAsLabel { get; set; }
        public int BorderWidth { get; set; } = 1;
        public MarkerStyle MarkerStyle { get; set; }
        public int MarkerSize { get; set; } = 5;
    }

    public class Series : DataPointCustomProperties
    {
        public Series() { }
        public Series(string name) { Name = name; }
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;
        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public string XValueMember { get; set; }
        public int YValuesPerPoint { get; set; } = 1;
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class DataPoint : DataPointCustomProperties
    {
        internal double XValue;
        internal bool XIsText;
        internal string XText;
        public double[] YValues { get; set; } = { 0 };

        public void SetValueXY(object xValue, params object[] yValue)
        {
            YValues = yValue.Select(DataPointCollection.ToDouble).ToArray();
            XIsText = xValue is string;
            XText = xValue as string;
            XValue = XIsText ? 0 : DataPointCollection.ToDouble(xValue);
        }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        public int AddXY(object xValue, params object[] yValue)
        {
            var p = new DataPoint();
            p.SetValueXY(xValue, yValue);
            Add(p);
            return Count - 1;
        }

        public int AddY(params object[] yValue) { Add(new DataPoint { YValues = yValue.Select(ToDouble).ToArray(), XValue = Count + 1 }); return Count - 1; }

        public DataPoint Add(params double[] y) { var p = new DataPoint { YValues = y, XValue = Count + 1 }; Add(p); return p; }

        internal static double ToDouble(object v) => v is DateTime d ? d.ToOADate() : v == null ? 0 : Convert.ToDouble(v);
    }

    public class Legend : ChartNamedElement
    {
        public Legend() { }
        public Legend(string name) { Name = name; }
        public Docking Docking { get; set; }
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public bool IsTextAutoFit { get; set; } = true;
        public bool IsDockedInsideChartArea { get; set; }
        public string Title { get; set; }
        public Font TitleFont { get; set; }
        public Color TitleForeColor { get; set; }
        public StringAlignment TitleAlignment { get; set; } = StringAlignment.Center;
        public LegendSeparatorStyle TitleSeparator { get; set; }
        public Color TitleSeparatorColor { get; set; }
    }

    public class Title : ChartNamedElement
    {
        public string Text { get; set; }
    }
}
