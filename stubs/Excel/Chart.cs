// Stand-in for Excel's COM interop (Microsoft.Office.Interop.Excel): embedded charts. The chart is kept as a model
// while the code shapes it and is written as an EPPlus 4.5.3.3 chart when the workbook is saved.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using OfficeOpenXml.Drawing.Chart;

namespace Microsoft.Office.Interop.Excel
{
	public class ChartObjects
	{
		readonly Worksheet ws;
		internal ChartObjects(Worksheet ws) { this.ws = ws; }

		// Position and size in points.
		public ChartObject Add(double Left, double Top, double Width, double Height)
		{
			var o = new ChartObject(ws, Left, Top, Width, Height);
			ws.Charts.Add(o);
			return o;
		}
	}

	public class ChartObject
	{
		readonly Worksheet ws;
		readonly double left, top, width, height;
		bool built;

		internal ChartObject(Worksheet ws, double left, double top, double width, double height)
		{
			this.ws = ws; this.left = left; this.top = top; this.width = width; this.height = height;
			Chart = new Chart();
		}

		public Chart Chart { get; }

		internal void Build()
		{
			// The chart is written only on the first Build, so later changes to the model never
			// reach the file. An Excel chart follows every change.
			if (built) return;
			built = true;
			ExcelChart c = Chart.Build(ws, "Diagramm " + (ws.Charts.IndexOf(this) + 1));
			c.SetPosition(Shapes.Px(top), Shapes.Px(left));
			c.SetSize(Shapes.Px(width), Shapes.Px(height));
		}
	}

	public class Chart
	{
		internal readonly List<Series> List = new List<Series>();
		readonly Dictionary<int, Axis> axes = new Dictionary<int, Axis>();
		XlChartType? type;
		XlDisplayBlanksAs? blanks;

		public Chart() { Legend = new Legend(this); }

		public XlChartType ChartType
		{
			set
			{
				type = value;
				foreach (Series s in List) s.Type = null;
			}
		}

		public XlDisplayBlanksAs DisplayBlanksAs { set => blanks = value; }
		public Legend Legend { get; }

		// The first row names the series, the first column holds the x values, each further column is a series.
		public void SetSourceData(Range Source, object PlotBy = null)
		{
			// PlotBy is ignored and the layout is fixed. Excel picks rows or columns from PlotBy
			// or the range's shape, and takes the first row and column as names and x values only
			// when they hold labels.
			List.Clear();
			for (int c = Source.C1 + 1; c <= Source.C2; c++)
				List.Add(new Series(this, Convert.ToString(Source.Sheet.X.GetValue(Source.R1, c)))
				{
					XValues = new Range(Source.Sheet, Source.R1 + 1, Source.C1, Source.R2, Source.C1),
					Y = new Range(Source.Sheet, Source.R1 + 1, c, Source.R2, c)
				});
		}

		/// <summary>
		/// Only a number is taken as Index here. Excel also accepts a series name, which
		/// Convert.ToInt32 cannot read.
		/// </summary>
		public dynamic SeriesCollection(object Index = null) => Index == null || Index is Missing ? new SeriesCollection(this) : (object)List[Convert.ToInt32(Index) - 1];

		public dynamic Axes(object Type, object AxisGroup = null)
		{
			int key = Convert.ToInt32(Type) * 10 + (AxisGroup == null || AxisGroup is Missing ? 1 : Convert.ToInt32(AxisGroup));
			if (!axes.TryGetValue(key, out Axis a)) axes[key] = a = new Axis(this, (XlAxisGroup)(key % 10));
			return a;
		}

		static bool Scatter(XlChartType? t) => t == XlChartType.xlXYScatter || t == XlChartType.xlXYScatterLinesNoMarkers;

		// Chart groups are the series of one type on one axis (scatter with and without lines together); column groups come first, as in Excel.
		public dynamic ChartGroups(object Index = null) => new ChartGroup(Groups().ElementAt(Convert.ToInt32(Index) - 1));

		internal XlChartType? TypeOf(Series s) => s.Type ?? type;

		IEnumerable<IGrouping<(XlChartType?, XlAxisGroup), Series>> Groups() =>
			List.GroupBy(s => (Scatter(TypeOf(s)) ? XlChartType.xlXYScatterLinesNoMarkers : TypeOf(s), s.Group)).OrderBy(g => Scatter(g.Key.Item1) ? 1 : 0);

		// Excel's automatic minimum: 0 for data above 0 unless they lie close together.
		internal double AutoMinimum(XlAxisGroup group)
		{
			var values = List.Where(s => s.Group == group && s.Y != null)
				.SelectMany(s => Enumerable.Range(s.Y.R1, s.Y.R2 - s.Y.R1 + 1).Select(r => s.Y.Sheet.X.GetValue(r, s.Y.C1)))
				.Where(v => v is double || v is int || v is float || v is long).Select(Convert.ToDouble).ToList();
			if (values.Count == 0) return 0;
			double min = values.Min(), max = values.Max();
			return min >= 0 && max - min > max / 6 ? 0 : min;
		}

		// Without a type Excel draws clustered columns.
		static eChartType Map(XlChartType? t) =>
			t == XlChartType.xlXYScatterLinesNoMarkers ? eChartType.XYScatterLinesNoMarkers : t == XlChartType.xlXYScatter ? eChartType.XYScatter
			: t == XlChartType.xlColumnStacked ? eChartType.ColumnStacked : eChartType.ColumnClustered;

		internal ExcelChart Build(Worksheet ws, string name)
		{
			ExcelChart main = null, secondary = null;
			var made = new List<Series>();
			foreach (var g in Groups().OrderBy(g => g.Key.Item2))
			{
				// Map writes every type except the two scatter types and stacked columns as
				// clustered columns, where Excel keeps line, area, pie and the others.
				ExcelChart ct = main == null ? (main = ws.X.Drawings.AddChart(name, Map(g.Key.Item1))) : main.PlotArea.ChartTypes.Add(Map(g.Key.Item1));
				if (g.Key.Item2 == XlAxisGroup.xlSecondary)
				{
					ct.UseSecondaryAxis = true;
					secondary = secondary ?? ct;
				}
				foreach (Series s in g)
				{
					ExcelChartSerie es = ct.Series.Add(s.Y.X.FullAddressAbsolute, (s.XValues ?? s.Y).X.FullAddressAbsolute);
					es.Header = s.Name;
					if (s.Transparency != null) es.Fill.Transparancy = (int)Math.Round(s.Transparency.Value * 100);
					if (s.Rgb != null) es.Fill.Color = Range.ToColor(s.Rgb.Value);
					made.Add(s);
				}
				if (ct is ExcelBarChart bar && g.First().GapWidth != null) bar.GapWidth = g.First().GapWidth.Value;
			}
			if (main == null) main = ws.X.Drawings.AddChart(name, Map(type));
			// Any DisplayBlanksAs value is written as Span here. Excel leaves gaps for
			// xlNotPlotted and draws zero for xlZero.
			if (blanks != null) main.DisplayBlanksAs = eDisplayBlanksAs.Span;

			foreach (var kv in axes)
			{
				bool category = kv.Key / 10 == (int)XlAxisType.xlCategory;
				ExcelChart owner = kv.Value.Group == XlAxisGroup.xlSecondary ? secondary : main;
				if (owner == null) continue;
				Axis a = kv.Value;
				ExcelChartAxis ax = category ? owner.XAxis : owner.YAxis;
				if (a.Min != null) ax.MinValue = a.Min;
				if (a.Max != null) ax.MaxValue = a.Max;
				if (a.TickLabelPositionNone) ax.TickLabelPosition = eTickLabelPosition.None;
				if (a.TickLabels.Format != null)
				{
					ax.Format = a.TickLabels.Format;
					ax.SourceLinked = false;
				}
				// Excel's CrossesAt of an axis is where the perpendicular axis crosses it, which the file keeps on that other axis.
				if (a.Crosses != null) (category ? owner.YAxis : owner.XAxis).CrossesAt = a.Crosses;
			}
			Finish(main, made);
			return main;
		}

		// What EPPlus does not offer is set in the chart's XML: series without x values, scatter series with markers only
		// in a group with lines, deleted legend entries, and CrossesAt in place of the automatic crossing.
		void Finish(ExcelChart main, List<Series> made)
		{
			XmlDocument doc = main.ChartXml;
			var ns = new XmlNamespaceManager(doc.NameTable);
			string c = "http://schemas.openxmlformats.org/drawingml/2006/chart", a = "http://schemas.openxmlformats.org/drawingml/2006/main";
			ns.AddNamespace("c", c);
			foreach (XmlNode at in doc.SelectNodes("//c:crossesAt", ns))
				foreach (XmlNode cr in at.ParentNode.SelectNodes("c:crosses", ns)) at.ParentNode.RemoveChild(cr);
			XmlNode legend = doc.SelectSingleNode("//c:chart/c:legend", ns);
			XmlNodeList sers = doc.SelectNodes("//c:plotArea/*/c:ser", ns);
			XmlNode after = legend?.SelectSingleNode("c:legendPos", ns);
			for (int i = 0; i < made.Count && i < sers.Count; i++)
			{
				XmlNode cat = made[i].XValues == null ? sers[i].SelectSingleNode("c:cat|c:xVal", ns) : null;
				cat?.ParentNode.RemoveChild(cat);
				if (TypeOf(made[i]) == XlChartType.xlXYScatter)
				{
					XmlNode marker = sers[i].SelectSingleNode("c:marker", ns);
					marker?.ParentNode.RemoveChild(marker);
					XmlElement sp = doc.CreateElement("c", "spPr", c), ln = doc.CreateElement("a", "ln", a);
					ln.SetAttribute("w", "28575");
					ln.AppendChild(doc.CreateElement("a", "noFill", a));
					sp.AppendChild(ln);
					sers[i].InsertAfter(sp, sers[i].SelectSingleNode("c:tx", ns));
				}
				if (!made[i].LegendDeleted || legend == null) continue;
				XmlElement entry = doc.CreateElement("c", "legendEntry", c);
				XmlElement idx = doc.CreateElement("c", "idx", c), del = doc.CreateElement("c", "delete", c);
				idx.SetAttribute("val", sers[i].SelectSingleNode("c:idx", ns).Attributes["val"].Value);
				del.SetAttribute("val", "1");
				entry.AppendChild(idx);
				entry.AppendChild(del);
				after = after == null ? legend.PrependChild(entry) : legend.InsertAfter(entry, after);
			}
		}
	}

	public class SeriesCollection : IEnumerable
	{
		readonly Chart chart;
		internal SeriesCollection(Chart chart) { this.chart = chart; }

		public Series NewSeries()
		{
			var s = new Series(chart, "Reihe" + (chart.List.Count + 1));
			chart.List.Add(s);
			return s;
		}

		public IEnumerator GetEnumerator() => chart.List.ToArray().GetEnumerator();
	}

	public class Series
	{
		internal readonly Chart Chart;
		internal Range XValues, Y;
		internal XlChartType? Type;
		internal XlAxisGroup Group = XlAxisGroup.xlPrimary;
		internal bool Shadow, LegendDeleted;
		internal int? Rgb, GapWidth;
		internal float? Transparency;

		internal Series(Chart chart, string name) { Chart = chart; Name = name; }

		public string Name { get; set; }
		public object Values { set => Y = (Range)value; }
		public XlChartType ChartType { set => Type = value; }
		public XlAxisGroup AxisGroup { set => Group = value; }
		public ChartFormat Format => new ChartFormat(this);
	}

	public class ChartFormat
	{
		readonly Series series;
		internal ChartFormat(Series series) { this.series = series; }
		public Core.FillFormat Fill => new Core.FillFormat(series);
	}

	public class Legend
	{
		readonly Chart chart;
		internal Legend(Chart chart) { this.chart = chart; }
		/// <summary>
		/// Index is ignored and the whole collection is always returned, where Excel returns the
		/// single entry at that index.
		/// </summary>
		public dynamic LegendEntries(object Index = null) => new LegendEntries(chart);
	}

	// One entry for each series whose entry is not deleted; its key's format is the series' format.
	public class LegendEntries : IEnumerable
	{
		readonly Chart chart;
		internal LegendEntries(Chart chart) { this.chart = chart; }
		public IEnumerator GetEnumerator() => chart.List.Where(s => !s.LegendDeleted).Select(s => new LegendEntry(s)).ToArray().GetEnumerator();
	}

	public class LegendEntry
	{
		readonly Series series;
		internal LegendEntry(Series series) { this.series = series; }
		public LegendKey LegendKey => new LegendKey(series);
		public void Delete() => series.LegendDeleted = true;
	}

	public class LegendKey
	{
		readonly Series series;
		internal LegendKey(Series series) { this.series = series; }
		/// <summary>
		/// Shadow is only held here; Build writes nothing for it, so unlike Excel it never reaches
		/// the saved chart.
		/// </summary>
		public bool Shadow { get => series.Shadow; set => series.Shadow = value; }
	}

	public class Axis
	{
		readonly Chart chart;
		internal readonly XlAxisGroup Group;
		internal double? Min, Max, Crosses;
		internal bool TickLabelPositionNone;

		internal Axis(Chart chart, XlAxisGroup group) { this.chart = chart; Group = group; }

		public double MinimumScale { get => Min ?? chart.AutoMinimum(Group); set => Min = value; }
		public double MaximumScale { set => Max = value; }
		public double CrossesAt { set => Crosses = value; }
		/// <summary>
		/// Only xlTickLabelPositionNone is kept here. High, Low and NextToAxis all leave the
		/// written default, where Excel moves the labels.
		/// </summary>
		public XlTickLabelPosition TickLabelPosition { set => TickLabelPositionNone = value == XlTickLabelPosition.xlTickLabelPositionNone; }
		public TickLabels TickLabels { get; } = new TickLabels();
	}

	public class TickLabels
	{
		internal string Format;
		public object NumberFormat { set => Format = (string)value; }
	}

	public class ChartGroup
	{
		readonly IEnumerable<Series> series;
		internal ChartGroup(IEnumerable<Series> series) { this.series = series.ToList(); }
		public int GapWidth { set { foreach (Series s in series) s.GapWidth = value; } }
	}
}
