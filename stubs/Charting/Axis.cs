// Stand-in for Axis, AxisScaleView, LabelStyle and StripLine of
// System.Windows.Forms.DataVisualization.Charting. Values of a date axis are OLE Automation dates
// (DateTime.ToOADate), as with ZedGraph's XDate.
using System.Drawing;
using System.Xml.Serialization;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Axis : ChartNamedElement
    {
        double minimum = double.NaN, maximum = double.NaN, interval, crossing = double.NaN;
        string title = "";
        AxisScaleView scaleView;
        // Full range of the axis (without zoom) and the ZedGraph axis of the last layout.
        internal double VollMin = double.NaN, VollMax = double.NaN;
        internal ZedGraph.Axis ZAchse;

        internal Axis(ChartArea area, AxisName name)
        {
            Eltern = area;
            AxisName = name;
            Name = name.ToString() + " axis";
            StripLines = new StripLinesCollection(this);
            ScaleView = new AxisScaleView();
        }

        internal ChartArea Area => (ChartArea)Eltern;
        public AxisName AxisName { get; }
        public StripLinesCollection StripLines { get; }
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public AxisEnabled Enabled { get; set; }
        public bool IsStartedFromZero { get; set; } = true;
        public Font TitleFont { get; set; } = new Font("Microsoft Sans Serif", 8F);
        public string Title { get => title; set { title = value ?? ""; Ändern(); } }
        public double Interval { get => interval; set { interval = value; Ändern(); } }
        // Value of this axis where the other axis crosses it; NaN = automatic.
        public double Crossing { get => crossing; set { crossing = value; Ändern(); } }

        // Unset limits read as the ones the layout computed from the data.
        public double Minimum
        {
            get { if (!double.IsNaN(minimum)) return minimum; Chart?.Aufbauen(); return VollMin; }
            set { minimum = value; Ändern(); }
        }

        public double Maximum
        {
            get { if (!double.IsNaN(maximum)) return maximum; Chart?.Aufbauen(); return VollMax; }
            set { maximum = value; Ändern(); }
        }

        internal double MinimumGesetzt => minimum;
        internal double MaximumGesetzt => maximum;

        public AxisScaleView ScaleView
        {
            get => scaleView;
            set { scaleView = value ?? new AxisScaleView(); scaleView.axis = this; Ändern(); }
        }

        // Pixel of the chart control to axis value.
        public double PixelPositionToValue(double position)
        {
            Chart chart = Chart;
            if (chart == null) return double.NaN;
            chart.SicherGelegt();
            return ZAchse.Scale.ReverseTransform((float)position);
        }

        // Position in percent of the chart's width (X) or height (Y) to axis value.
        public double PositionToValue(double position)
        {
            Chart chart = Chart;
            if (chart == null) return double.NaN;
            Size s = chart.Zeichenfläche.Size;
            return PixelPositionToValue(position / 100 * (AxisName == AxisName.X ? s.Width : s.Height));
        }
    }

    [Serializable]
    public class AxisScaleView
    {
        [NonSerialized, XmlIgnore] internal Axis axis;
        double position = double.NaN, size = double.NaN;
        DateTimeIntervalType sizeType;

        public double Position { get => position; set { position = value; axis?.Ändern(); } }
        public double Size { get => size; set { size = value; axis?.Ändern(); } }
        public DateTimeIntervalType SizeType { get => sizeType; set { sizeType = value; axis?.Ändern(); } }
        public double SmallScrollSize { get; set; } = double.NaN;
        public DateTimeIntervalType SmallScrollSizeType { get; set; }
        public double SmallScrollMinSize { get; set; } = 1;
        public DateTimeIntervalType SmallScrollMinSizeType { get; set; }

        [XmlIgnore] public bool IsZoomed => !double.IsNaN(size) && size > 0;

        [XmlIgnore] public double ViewMinimum { get { Grenzen(out double min, out _); return min; } }

        [XmlIgnore] public double ViewMaximum { get { Grenzen(out _, out double max); return max; } }

        public void Zoom(double viewStart, double viewEnd)
        {
            sizeType = DateTimeIntervalType.Auto;
            size = viewEnd - viewStart;
            Position = viewStart;
        }

        public void Scroll(double newPosition) => Position = newPosition;

        public void Scroll(ScrollType scrollType)
        {
            if (axis?.Chart == null || !IsZoomed) return;
            axis.Chart.Aufbauen();
            Position = Ende(axis.VollMax, -size, sizeType);
        }

        internal void Grenzen(out double min, out double max)
        {
            axis?.Chart?.Aufbauen();
            Fenster(out min, out max);
        }

        // The visible range: the full range of the last layout, or the zoomed window kept inside it.
        internal void Fenster(out double min, out double max)
        {
            double vollMin = axis?.VollMin ?? double.NaN, vollMax = axis?.VollMax ?? double.NaN;
            if (!IsZoomed || double.IsNaN(vollMin) || Ende(vollMin, size, sizeType) >= vollMax)
            {
                min = vollMin; max = vollMax;
                return;
            }
            min = double.IsNaN(position) ? vollMin : Math.Max(vollMin, Math.Min(position, Ende(vollMax, -size, sizeType)));
            max = Ende(min, size, sizeType);
        }

        // start plus (or, with a negative size, minus) size units of the given type.
        internal static double Ende(double start, double size, DateTimeIntervalType type)
        {
            switch (type)
            {
                case DateTimeIntervalType.Hours: return start + size / 24;
                case DateTimeIntervalType.Weeks: return start + size * 7;
                case DateTimeIntervalType.Months:
                    if (size == Math.Floor(size) && start > -657435 && start < 2958465)
                        return DateTime.FromOADate(start).AddMonths((int)size).ToOADate();
                    return start + size * 30;
                default: return start + size;
            }
        }
    }

    public class LabelStyle
    {
        public string Format { get; set; } = "";
    }

    public class StripLine : ChartElement
    {
        // A band from IntervalOffset to IntervalOffset + StripWidth across the plot.
        public Color BackColor { get; set; } = Color.Empty;
        public double IntervalOffset { get; set; }
        public double StripWidth { get; set; }
        public string ToolTip { get; set; } = "";
    }
}
