// Part of the stand-in for the Chart control of System.Windows.Forms.DataVisualization.Charting:
// lays the chart out and draws it through ZedGraph. The chart is a ZedGraph MasterPane (titles
// and legend) holding one GraphPane per chart area; each series becomes ZedGraph curves, strip
// lines become boxes behind the grid.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Z = ZedGraph;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public partial class Chart
    {
        static readonly Color[] Palette = { Color.FromArgb(65, 140, 240), Color.FromArgb(252, 180, 65), Color.FromArgb(224, 64, 10),
            Color.FromArgb(5, 100, 146), Color.FromArgb(191, 191, 191), Color.FromArgb(26, 59, 105), Color.FromArgb(255, 227, 130),
            Color.FromArgb(18, 156, 221), Color.FromArgb(202, 107, 75), Color.FromArgb(0, 92, 219) };
        readonly object sperre = new object();
        readonly Z.MasterPane master = new Z.MasterPane();
        // Size the current layout was made for; empty after a change.
        Size gelegtFür = Size.Empty;
        bool baut;

        // Starting an axis at zero is decided by Axis.IsStartedFromZero alone.
        static Chart() { Z.Scale.Default.ZeroLever = 0; }

        internal void Aufbauen()
        {
            if (baut || gelegtFür == Zeichenfläche.Size) return;
            using (var bild = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(bild))
                Anordnen(g, Zeichenfläche);
        }

        internal void SicherGelegt() => Aufbauen();

        // The area whose X view and plot width the area follows (AlignWithChartArea), else itself.
        internal ChartArea Ausgerichtet(ChartArea area)
        {
            ChartArea ziel = string.IsNullOrEmpty(area.AlignWithChartArea) ? null : ChartAreas.FindByName(area.AlignWithChartArea);
            return ziel == null || ziel == area || ChartAreas.IndexOf(ziel) > ChartAreas.IndexOf(area) ? area : ziel;
        }

        ChartArea AreaVon(Series s) => ChartAreas.FindByName(s.ChartArea) ?? (ChartAreas.Count > 0 ? ChartAreas[0] : null);

        void Zeichnen(Graphics g, Rectangle r)
        {
            lock (sperre)
            {
                using (var pinsel = new SolidBrush(BackColor))
                    g.FillRectangle(pinsel, r);
                Anordnen(g, r);
                master.Draw(g);
                // BorderlineDashStyle is not read here, so the border is drawn solid whenever
                // width and colour are set. The Chart control draws no border while
                // BorderlineDashStyle is NotSet, and otherwise uses that style.
                if (BorderlineWidth <= 0 || BorderlineColor.IsEmpty) return;
                // Only Emboss gives a skin here, drawn as a gray shadow line. The Chart control
                // also draws the frame styles of BorderSkinStyle, which give no skin in this stub.
                int rand = BorderSkin.SkinStyle == BorderSkinStyle.Emboss ? 4 : 0;
                Rectangle rahmen = Rectangle.FromLTRB(r.Left + rand, r.Top + rand, r.Right - 1 - rand, r.Bottom - 1 - rand);
                if (rand > 0)
                    using (var schatten = new Pen(Color.FromArgb(90, Color.Gray), rand))
                        g.DrawLines(schatten, new[] { new Point(rahmen.Left + rand, rahmen.Bottom + rand / 2), new Point(rahmen.Right + rand / 2, rahmen.Bottom + rand / 2), new Point(rahmen.Right + rand / 2, rahmen.Top + rand) });
                using (var stift = new Pen(BorderlineColor, BorderlineWidth) { Alignment = PenAlignment.Inset })
                    g.DrawRectangle(stift, rahmen);
            }
        }

        void Anordnen(Graphics g, Rectangle r)
        {
            lock (sperre)
            {
                baut = true;
                try
                {
                    int rand = (BorderSkin.SkinStyle == BorderSkinStyle.Emboss ? 8 : 0) + Math.Max(0, BorderlineWidth);
                    master.Rect = Rectangle.FromLTRB(r.Left + rand, r.Top + rand, Math.Max(r.Left + rand + 1, r.Right - rand), Math.Max(r.Top + rand + 1, r.Bottom - rand));
                    master.PaneList.Clear();
                    master.Fill.IsVisible = false;
                    master.Border.IsVisible = false;
                    master.IsFontsScaled = master.IsPenWidthScaled = false;
                    master.InnerPaneGap = 0;
                    master.Margin.All = 2;
                    // All visible titles are joined into one ZedGraph title. The Chart control
                    // places each Title by its own Docking and Alignment.
                    List<Title> titel = Titles.Where(t => t.Visible && t.Text != "").ToList();
                    master.Title.IsVisible = titel.Count > 0;
                    master.Title.Text = string.Join("\n", titel.Select(t => t.Text.Replace("\r", "")));
                    // The title font is fixed here, while the Chart control draws each title in
                    // its own Title.Font.
                    master.Title.FontSpec = Schrift(new Font("Microsoft Sans Serif", 8F));
                    Z.Legend legende = master.Legend;
                    legende.IsVisible = Legends.Count > 0 && Series.Any(s => s.IsVisibleInLegend && AreaVon(s) != null);
                    // One legend at the right is used whatever Legends holds. The Chart control
                    // can show several legends, each placed by its own Docking and drawn in its
                    // own font.
                    legende.Position = Z.LegendPos.Right;
                    legende.FontSpec = Schrift(new Font("Microsoft Sans Serif", 8F));
                    legende.Border.IsVisible = false;
                    legende.Fill.IsVisible = false;
                    legende.IsReverse = true;
                    foreach (ChartArea area in ChartAreas)
                    {
                        Konfigurieren(area);
                        master.Add(area.Pane);
                    }
                    if (ChartAreas.Count == 0) return;
                    master.SetLayout(g, Z.PaneLayout.SingleColumn);
                    foreach (ChartArea area in ChartAreas)
                    {
                        ElementPosition p = area.Position;
                        if (p.Auto)
                        {
                            RectangleF a = area.Pane.Rect;
                            p.Setzen(100f * (a.X - r.X) / r.Width, 100f * (a.Y - r.Y) / r.Height, 100f * a.Width / r.Width, 100f * a.Height / r.Height);
                        }
                        else
                            area.Pane.Rect = new RectangleF(r.X + p.X * r.Width / 100, r.Y + p.Y * r.Height / 100, Math.Max(1, p.Width * r.Width / 100), Math.Max(1, p.Height * r.Height / 100));
                    }
                    foreach (ChartArea area in ChartAreas)
                        Skalen(g, area);
                    gelegtFür = r.Size;
                }
                finally { baut = false; }
            }
        }

        void Konfigurieren(ChartArea area)
        {
            Z.GraphPane pane = area.Pane;
            pane.CurveList.Clear();
            pane.GraphObjList.Clear();
            area.Kurven.Clear();
            pane.Title.IsVisible = false;
            pane.Legend.IsVisible = false;
            pane.Border.IsVisible = false;
            pane.Fill.IsVisible = false;
            pane.IsFontsScaled = pane.IsPenWidthScaled = false;
            pane.Margin.All = 6;
            pane.Chart.IsRectAuto = true;
            pane.Chart.Fill = new Z.Fill(area.BackColor) { IsVisible = !area.BackColor.IsEmpty };
            pane.Chart.Border.IsVisible = area.BorderDashStyle != ChartDashStyle.NotSet && area.BorderWidth > 0;
            // The area border is always black here, while the Chart control takes its colour from
            // ChartArea.BorderColor.
            pane.Chart.Border.Color = Color.Black;
            pane.Chart.Border.Width = area.BorderWidth;
            pane.Chart.Border.Style = Strich(area.BorderDashStyle);

            List<Series> reihen = Series.Where(s => AreaVon(s) == area).ToList();
            pane.XAxis.Type = reihen.Any(s => s.XValueType == ChartValueType.DateTime) ? Z.AxisType.Date : Z.AxisType.Linear;
            Achse(area.AxisX, pane.XAxis, area.AxisX.Enabled != AxisEnabled.False);
            Achse(area.AxisY, pane.YAxis, area.AxisY.Enabled != AxisEnabled.False);
            Achse(area.AxisY2, pane.Y2Axis, area.AxisY2.Enabled == AxisEnabled.True
                || area.AxisY2.Enabled == AxisEnabled.Auto && reihen.Any(s => s.YAxisType == AxisType.Secondary));
            Kreuzung(pane.XAxis, area.AxisY.Crossing);
            Kreuzung(pane.YAxis, area.AxisX.Crossing);

            foreach (Axis achse in new[] { area.AxisX, area.AxisY, area.AxisY2 })
                foreach (StripLine strip in achse.StripLines)
                {
                    // Each strip line is drawn only once, at IntervalOffset, because Interval is
                    // not read here. In the Chart control a strip line whose Interval is above
                    // zero repeats along the axis.
                    if (strip.BackColor.IsEmpty || !(strip.StripWidth > 0)) continue;
                    var box = achse.AxisName == AxisName.X
                        ? new Z.BoxObj(strip.IntervalOffset, 0, strip.StripWidth, 1, Color.Empty, strip.BackColor)
                        : new Z.BoxObj(0, strip.IntervalOffset + strip.StripWidth, 1, strip.StripWidth, Color.Empty, strip.BackColor);
                    box.Location.CoordinateFrame = achse.AxisName == AxisName.X ? Z.CoordType.XScaleYChartFraction
                        : achse.AxisName == AxisName.Y ? Z.CoordType.XChartFractionYScale : Z.CoordType.XChartFractionY2Scale;
                    box.Border.IsVisible = false;
                    box.ZOrder = Z.ZOrder.F_BehindGrid;
                    box.IsClippedToChartRect = true;
                    // ZedGraph draws the first object on top; later strip lines lie on top.
                    pane.GraphObjList.Insert(0, box);
                }

            foreach (Series s in reihen)
                Kurven(pane, area, s);
        }

        void Achse(Axis achse, Z.Axis z, bool sichtbar)
        {
            z.IsVisible = sichtbar;
            z.Title.Text = achse.Title;
            z.Title.IsVisible = achse.Title != "";
            z.Title.FontSpec = Schrift(achse.TitleFont, z.Title.FontSpec.Angle);
            // Tick labels use a fixed font here, while the Chart control uses LabelStyle.Font.
            z.Scale.FontSpec = Schrift(new Font("Microsoft Sans Serif", 8F), z.Scale.FontSpec.Angle);
            z.MajorGrid.IsVisible = achse.AxisName != AxisName.Y2;
            // Grid lines are always gray and solid here, while the Chart control takes their
            // colour and style from the axis's MajorGrid.
            z.MajorGrid.Color = Color.Gray;
            z.MajorGrid.DashOff = 0;
            z.MajorGrid.IsZeroLine = false;
            z.MajorTic.IsOpposite = z.MinorTic.IsOpposite = false;
            z.Scale.FormatAuto = achse.LabelStyle.Format == "";
            if (achse.LabelStyle.Format != "") z.Scale.Format = achse.LabelStyle.Format;
            z.Scale.MajorStepAuto = !(achse.Interval > 0);
            if (achse.Interval > 0) z.Scale.MajorStep = achse.Interval;
            z.Scale.MinorStepAuto = true;
            achse.ZAchse = z;
        }

        static void Kreuzung(Z.Axis z, double wert)
        {
            if (double.IsNaN(wert)) z.CrossAuto = true;
            else z.Cross = wert;
        }

        // Full ranges of the axes (set limits, else from the data), then the zoomed views; an
        // aligned area takes its X range and plot width from the area it follows.
        void Skalen(Graphics g, ChartArea area)
        {
            Z.GraphPane pane = area.Pane;
            ChartArea ziel = Ausgerichtet(area);
            Axis[] achsen = { area.AxisX, area.AxisY, area.AxisY2 };
            for (int i = 0; i < 3; i++)
            {
                Axis a = achsen[i];
                double min = a.MinimumGesetzt, max = a.MaximumGesetzt;
                if (i == 0 && ziel != area) { min = ziel.AxisX.VollMin; max = ziel.AxisX.VollMax; }
                else if (i == 0 && pane.XAxis.Type == Z.AxisType.Date && (double.IsNaN(min) || double.IsNaN(max)))
                {
                    double dMin = double.MaxValue, dMax = double.MinValue;
                    foreach (Series s in Series)
                        if (AreaVon(s) == area)
                            foreach (DataPoint dp in s.Points)
                            {
                                dMin = Math.Min(dMin, dp.XValue);
                                dMax = Math.Max(dMax, dp.XValue);
                            }
                    if (dMin <= dMax)
                    {
                        if (dMin == dMax) { dMin -= 0.5; dMax += 0.5; }
                        if (double.IsNaN(min)) min = dMin;
                        if (double.IsNaN(max)) max = dMax;
                    }
                }
                Grenzen(a.ZAchse, min, max);
            }
            pane.AxisChange(g);
            bool nochmal = false;
            for (int i = 1; i < 3; i++)
            {
                Axis a = achsen[i];
                Z.Scale sk = a.ZAchse.Scale;
                if (!a.IsStartedFromZero) continue;
                if (double.IsNaN(a.MinimumGesetzt) && sk.Min > 0) { sk.Min = 0; nochmal = true; }
                if (double.IsNaN(a.MaximumGesetzt) && sk.Max < 0) { sk.Max = 0; nochmal = true; }
            }
            if (nochmal) pane.AxisChange(g);
            for (int i = 0; i < 3; i++)
            {
                achsen[i].VollMin = achsen[i].ZAchse.Scale.Min;
                achsen[i].VollMax = achsen[i].ZAchse.Scale.Max;
            }
            nochmal = false;
            for (int i = 0; i < 3; i++)
            {
                AxisScaleView sicht = (i == 0 ? ziel.AxisX : achsen[i]).ScaleView;
                if (!sicht.IsZoomed) continue;
                sicht.Fenster(out double min, out double max);
                if (!(max > min)) continue;
                Grenzen(achsen[i].ZAchse, min, max);
                nochmal = true;
            }
            if (nochmal) pane.AxisChange(g);
            RectangleF plot = pane.CalcChartRect(g);
            if (ziel != area) plot = new RectangleF(ziel.Pane.Chart.Rect.X, plot.Y, ziel.Pane.Chart.Rect.Width, plot.Height);
            pane.Chart.Rect = plot;
            pane.Chart.IsRectAuto = ziel == area;
            foreach (Axis a in achsen)
                a.ZAchse.Scale.SetupScaleData(pane, a.ZAchse);
            RectangleF p = pane.Rect;
            if (area.InnerPlotPosition.Auto)
                area.InnerPlotPosition.Setzen(100 * (plot.X - p.X) / p.Width, 100 * (plot.Y - p.Y) / p.Height, 100 * plot.Width / p.Width, 100 * plot.Height / p.Height);
        }

        static void Grenzen(Z.Axis z, double min, double max)
        {
            z.Scale.MinAuto = double.IsNaN(min);
            z.Scale.MaxAuto = double.IsNaN(max);
            if (!double.IsNaN(min)) z.Scale.Min = min;
            if (!double.IsNaN(max)) z.Scale.Max = max;
        }

        // The curves of one series: lines (with empty points as gaps bridged in the empty point
        // style), markers or columns.
        void Kurven(Z.GraphPane pane, ChartArea area, Series s)
        {
            Color farbe = s.Color.IsEmpty ? Palette[Series.IndexOf(s) % Palette.Length] : s.Color;
            string text = s.LegendText != "" ? s.LegendText : s.Name;
            IList<DataPoint> punkte = s.Points;
            var haupt = new Z.PointPairList();
            Z.CurveItem kurve;
            bool linie = s.ChartType == SeriesChartType.Line || s.ChartType == SeriesChartType.FastLine || s.ChartType == SeriesChartType.Spline;
            if (linie)
            {
                double[] y = LeereWerte(punkte);
                var leer = new Z.PointPairList();
                for (int i = 0; i < punkte.Count; i++)
                {
                    DataPoint dp = punkte[i];
                    haupt.Add(dp.IsEmpty ? new Z.PointPair(dp.XValue, Z.PointPair.Missing) : new Z.PointPair(dp.XValue, y[i]) { Tag = dp });
                    if (i > 0 && (dp.IsEmpty || punkte[i - 1].IsEmpty))
                    {
                        leer.Add(punkte[i - 1].XValue, y[i - 1]);
                        leer.Add(dp.XValue, y[i]);
                        leer.Add(dp.XValue, Z.PointPair.Missing);
                    }
                }
                DataPointCustomProperties stil = s.EmptyPointStyle;
                Color leerFarbe = stil.Color.IsEmpty ? farbe : stil.Color;
                if (leer.Count > 0 && leerFarbe.A > 0 && stil.BorderWidth > 0)
                {
                    var l = new Z.LineItem("", leer, leerFarbe, Z.SymbolType.None, stil.BorderWidth);
                    // Not smoothed: libgdiplus draws thin smoothed dotted lines solid.
                    l.Line.Style = Strich(stil.BorderDashStyle);
                    l.Label.IsVisible = false;
                    l.IsY2Axis = s.YAxisType == AxisType.Secondary;
                    pane.CurveList.Insert(0, l);
                }
                var li = new Linie(text, haupt, farbe, s.ChartType == SeriesChartType.FastLine ? Z.SymbolType.None : Symbol(s.MarkerStyle), Math.Max(1, s.BorderWidth));
                li.Line.Style = Strich(s.BorderDashStyle);
                li.Line.IsSmooth = s.ChartType == SeriesChartType.Spline;
                li.Line.SmoothTension = 0.5F;
                li.Line.IsOptimizedDraw = s.ChartType == SeriesChartType.FastLine;
                li.Line.IsVisible = s.BorderWidth > 0;
                li.Line.IsAntiAlias = true;
                kurve = li;
            }
            else
            {
                foreach (DataPoint dp in punkte)
                    if (!dp.IsEmpty) haupt.Add(new Z.PointPair(dp.XValue, dp.YValues[0]) { Tag = dp });
                if (s.ChartType == SeriesChartType.Column)
                {
                    var bar = new Z.BarItem(text, haupt, farbe);
                    bar.Bar.Fill = new Z.Fill(farbe);
                    bar.Bar.Border.IsVisible = false;
                    // PointWidth sets the gap for the whole pane, so the last column series that
                    // has it wins, and without it ZedGraph's own gap stays. In the Chart control
                    // each series has its own PointWidth, 0.8 when unset.
                    if (double.TryParse(s["PointWidth"], Globalization.NumberStyles.Float, Globalization.CultureInfo.InvariantCulture, out double breite) && breite > 0)
                        pane.BarSettings.MinClusterGap = (float)((1 - breite) / breite);
                    kurve = bar;
                }
                else
                {
                    // Every type other than the line types and Column, such as Area, Bar or Pie,
                    // is drawn as markers only here. The Chart control draws each of these types
                    // in its own form.
                    var li = new Z.LineItem(text, haupt, farbe, s.MarkerStyle == MarkerStyle.None ? Z.SymbolType.Circle : Symbol(s.MarkerStyle));
                    li.Line.IsVisible = false;
                    kurve = li;
                }
            }
            if (kurve is Z.LineItem linienKurve)
            {
                linienKurve.Symbol.Size = s.MarkerSize;
                linienKurve.Symbol.Fill = new Z.Fill(farbe);
                linienKurve.Symbol.Border.Color = farbe;
                linienKurve.Symbol.IsAntiAlias = true;
            }
            kurve.Label.IsVisible = s.IsVisibleInLegend && text != "";
            kurve.IsY2Axis = s.YAxisType == AxisType.Secondary;
            kurve.Tag = s;
            // ZedGraph draws the first curve on top; the chart draws later series on top.
            pane.CurveList.Insert(0, kurve);
            area.Kurven.Add(kurve);
        }

        // Y values to draw: an empty point takes the mean of its nearest non-empty neighbours.
        static double[] LeereWerte(IList<DataPoint> punkte)
        {
            var y = new double[punkte.Count];
            for (int i = 0; i < y.Length; i++)
            {
                if (!punkte[i].IsEmpty) { y[i] = punkte[i].YValues[0]; continue; }
                int v = i - 1, n = i + 1;
                while (v >= 0 && punkte[v].IsEmpty) v--;
                while (n < y.Length && punkte[n].IsEmpty) n++;
                y[i] = v >= 0 && n < y.Length ? (punkte[v].YValues[0] + punkte[n].YValues[0]) / 2
                    : v >= 0 ? punkte[v].YValues[0] : n < y.Length ? punkte[n].YValues[0] : punkte[i].YValues[0];
            }
            return y;
        }

        // A line curve that ends at its missing points also when smoothed: ZedGraph smooths through
        // the valid points alone and so joins the points on both sides of a gap.
        class Linie : Z.LineItem
        {
            public Linie(string text, Z.PointPairList punkte, Color farbe, Z.SymbolType symbol, float breite) : base(text, punkte, farbe, symbol, breite) { }

            public override void Draw(Graphics g, Z.GraphPane pane, int pos, float scaleFactor)
            {
                if (!IsVisible || !Line.IsSmooth) { base.Draw(g, pane, pos, scaleFactor); return; }
                var stück = new Z.PointPairList();
                for (int i = 0; i <= Points.Count; i++)
                {
                    if (i < Points.Count && !Points[i].IsMissing) { stück.Add(Points[i]); continue; }
                    Line.Draw(g, pane, new Z.LineItem("", stück, Color.Empty, Z.SymbolType.None) { IsY2Axis = IsY2Axis }, scaleFactor);
                    stück = new Z.PointPairList();
                }
                Symbol.Draw(g, pane, this, scaleFactor, IsSelected);
            }
        }

        static Z.FontSpec Schrift(Font f, float winkel = 0)
        {
            var fs = new Z.FontSpec(f.FontFamily.Name, f.SizeInPoints * 96F / 72F, Color.Black, f.Bold, f.Italic, f.Underline) { Angle = winkel };
            fs.Border.IsVisible = false;
            fs.Fill.IsVisible = false;
            return fs;
        }

        static DashStyle Strich(ChartDashStyle stil) =>
            stil == ChartDashStyle.Dash ? DashStyle.Dash : stil == ChartDashStyle.Dot ? DashStyle.Dot
            : stil == ChartDashStyle.DashDot ? DashStyle.DashDot : stil == ChartDashStyle.DashDotDot ? DashStyle.DashDotDot : DashStyle.Solid;

        /// <summary>
        /// Only Circle and Square map to a symbol here. Diamond, Triangle, Cross, Star and the
        /// other styles give no marker, whereas the Chart control draws them.
        /// </summary>
        static Z.SymbolType Symbol(MarkerStyle stil) =>
            stil == MarkerStyle.Circle ? Z.SymbolType.Circle : stil == MarkerStyle.Square ? Z.SymbolType.Square : Z.SymbolType.None;
    }
}
