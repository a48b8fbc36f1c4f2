// Stand-in for ChartArea, ElementPosition and Cursor of
// System.Windows.Forms.DataVisualization.Charting. Each area is drawn as one ZedGraph GraphPane.
// Cursor is named ChartCursor here, so it does not hide System.Windows.Forms.Cursor in files
// that import both namespaces (Cursor.Position in Form_LogIt.Tabellen.cs); no caller names the type.
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class ChartArea : ChartNamedElement
    {
        Color backColor = Color.Empty;
        internal readonly ZedGraph.GraphPane Pane = new ZedGraph.GraphPane();
        // The curves of the series (not those of their empty points), for hit testing.
        internal readonly ZedGraph.CurveList Kurven = new ZedGraph.CurveList();

        public ChartArea() : this("") { }

        internal ChartArea(string name)
        {
            Name = name;
            AxisX = new Axis(this, AxisName.X);
            AxisY = new Axis(this, AxisName.Y);
            AxisY2 = new Axis(this, AxisName.Y2);
            Position = new ElementPosition(this);
            InnerPlotPosition = new ElementPosition(this);
        }

        public Axis AxisX { get; }
        public Axis AxisY { get; }
        public Axis AxisY2 { get; }
        public ChartCursor CursorX { get; } = new ChartCursor();
        public ChartCursor CursorY { get; } = new ChartCursor();
        // In percent of the chart (Position) or of the area (InnerPlotPosition).
        public ElementPosition Position { get; }
        public ElementPosition InnerPlotPosition { get; }
        public Color BackColor { get => backColor; set { backColor = value; Ändern(); } }
        public ChartDashStyle BorderDashStyle { get; set; }
        public int BorderWidth { get; set; } = 1;
        // Name of the area whose plot width and X view this area takes over.
        public string AlignWithChartArea { get; set; } = "";
    }

    public class ElementPosition
    {
        readonly ChartElement besitzer;
        float x, y, width, height;

        internal ElementPosition(ChartElement besitzer) { this.besitzer = besitzer; }

        // True while the position is laid out by the chart; setting a value ends that.
        internal bool Auto = true;
        public float X { get => x; set { x = value; Manuell(); } }
        public float Y { get => y; set { y = value; Manuell(); } }
        public float Width { get => width; set { width = value; Manuell(); } }
        public float Height { get => height; set { height = value; Manuell(); } }
        public float Bottom => y + height;

        void Manuell()
        {
            Auto = false;
            besitzer.Ändern();
        }

        // The layout writes the values it used back without ending Auto.
        internal void Setzen(float x, float y, float width, float height)
        {
            this.x = x; this.y = y; this.width = width; this.height = height;
        }
    }

    public class ChartCursor
    {
        // Selections snap to Interval units of IntervalType.
        public double Interval { get; set; } = 1;
        public DateTimeIntervalType IntervalType { get; set; }
        public bool IsUserEnabled { get; set; }
        public bool IsUserSelectionEnabled { get; set; }
    }
}
