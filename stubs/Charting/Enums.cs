// Stand-in for the enumerations of System.Windows.Forms.DataVisualization.Charting
// (Microsoft Chart Controls), with the values the program uses.
namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum AxisEnabled { Auto, True, False }

    public enum AxisName { X, Y, X2, Y2 }

    public enum AxisType { Primary, Secondary }

    public enum BorderSkinStyle { None, Emboss }

    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }

    // The names are matched against file extensions (Form_Vergleichsgrafik.FromFileName).
    public enum ChartImageFormat { Jpeg, Png, Bmp, Tiff, Gif, Emf, EmfDual, EmfPlus }

    public enum ChartValueType { Auto, Double, DateTime }

    public enum DateTimeIntervalType { Auto, Months, Weeks, Days, Hours }

    public enum MarkerStyle { None, Square, Circle }

    public enum ScrollType { Last }

    public enum SeriesChartType { Point, FastPoint, Line, FastLine, Spline, Column }
}
