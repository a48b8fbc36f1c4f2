// Stand-in for Series, DataPoint and DataPointCustomProperties of
// System.Windows.Forms.DataVisualization.Charting. The chart draws them through ZedGraph
// (see Darstellung.cs).
using System.Collections.Generic;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class DataPointCustomProperties : ChartNamedElement
    {
        readonly Dictionary<string, string> eigenschaften = new Dictionary<string, string>();
        Color color = Color.Empty;
        int borderWidth = 1;

        // Custom properties such as "PointWidth".
        public string this[string name]
        {
            get => eigenschaften.TryGetValue(name, out string s) ? s : null;
            set { eigenschaften[name] = value; Ändern(); }
        }

        public Color Color { get => color; set { color = value; Ändern(); } }
        public int BorderWidth { get => borderWidth; set { borderWidth = value; Ändern(); } }
        /// <summary>
        /// Only the setters of Color, BorderWidth and ChartType (and custom properties set through
        /// the indexer) redraw the chart in this stub. Setting this and the properties below does
        /// not, unlike the library, where changing a property invalidates the chart.
        /// </summary>
        public ChartDashStyle BorderDashStyle { get; set; } = ChartDashStyle.Solid;
        public MarkerStyle MarkerStyle { get; set; }
        public int MarkerSize { get; set; } = 5;
        public bool IsVisibleInLegend { get; set; } = true;
        public string LegendText { get; set; } = "";
        public string ToolTip { get; set; } = "";
        public string LabelToolTip { get; set; } = "";
    }

    public class DataPoint : DataPointCustomProperties
    {
        public DataPoint(double xValue, double yValue)
        {
            XValue = xValue;
            YValues = new[] { yValue };
        }

        public double XValue { get; set; }
        public double[] YValues { get; set; }
        public bool IsEmpty { get; set; }
    }

    public class Series : DataPointCustomProperties
    {
        SeriesChartType chartType = SeriesChartType.Column;

        public Series() : this("") { }

        public Series(string name)
        {
            Name = name;
            Points = new DataPointCollection(this);
            EmptyPointStyle = new DataPointCustomProperties { Eltern = this };
        }

        public DataPointCollection Points { get; }
        public DataPointCustomProperties EmptyPointStyle { get; }
        public SeriesChartType ChartType { get => chartType; set { chartType = value; Ändern(); } }
        public string ChartArea { get; set; } = "";
        public string Legend { get; set; } = "";
        public ChartValueType XValueType { get; set; }
        public AxisType YAxisType { get; set; }
    }
}
