// Stand-in for the Chart control of System.Windows.Forms.DataVisualization.Charting (Microsoft
// Chart Controls). It paints its chart areas as ZedGraph GraphPanes (Darstellung.cs), zooms by
// mouse selection, scrolls a zoomed view with scroll bars, shows point tooltips, saves and prints
// the picture.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public partial class Chart : Control, ISupportInitialize
    {
        readonly ToolTip tipp = new ToolTip();
        readonly Panel hPanel = new Panel { Dock = DockStyle.Bottom, Height = 17, Visible = false };
        readonly Panel vPanel = new Panel { Dock = DockStyle.Right, Width = 17, Visible = false };
        readonly HScrollBar hLeiste = new HScrollBar { Dock = DockStyle.Fill, Maximum = Stufen };
        readonly VScrollBar vLeiste = new VScrollBar { Dock = DockStyle.Fill, Maximum = Stufen };
        const int Stufen = 10000;
        int init;
        string tippText = "";
        // Mouse selection: its area and corners; the area whose Y view the vertical bar scrolls.
        ChartArea auswahlArea, vArea;
        Point auswahlStart, auswahlEnde;

        public Chart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            var wurzel = new ChartWurzel(this);
            ChartAreas = new ChartAreaCollection(wurzel);
            Series = new SeriesCollection(wurzel);
            Legends = new LegendCollection(wurzel);
            Titles = new TitleCollection(wurzel);
            Printing = new PrintingManager(this);
            BackColor = Color.White;
            // The small "x" boxes beside the scroll bars undo the zoom.
            var hKnopf = new Label { Dock = DockStyle.Right, Width = 17, Text = "x", TextAlign = ContentAlignment.MiddleCenter, BorderStyle = BorderStyle.FixedSingle, BackColor = SystemColors.Control };
            var vKnopf = new Label { Dock = DockStyle.Bottom, Height = 17, Text = "x", TextAlign = ContentAlignment.MiddleCenter, BorderStyle = BorderStyle.FixedSingle, BackColor = SystemColors.Control };
            hPanel.Controls.Add(hLeiste); hPanel.Controls.Add(hKnopf);
            vPanel.Controls.Add(vLeiste); vPanel.Controls.Add(vKnopf);
            Controls.Add(vPanel); Controls.Add(hPanel);
            hLeiste.Scroll += (s, e) => Geblättert(ChartAreas[0].AxisX, hLeiste.Value);
            vLeiste.Scroll += (s, e) => Geblättert(vArea.AxisY, Stufen - vLeiste.LargeChange + 1 - vLeiste.Value);
            hKnopf.Click += (s, e) => ZoomZurück(ChartAreas[0].AxisX);
            vKnopf.Click += (s, e) => ZoomZurück(vArea.AxisY);
        }

        public ChartAreaCollection ChartAreas { get; }
        public SeriesCollection Series { get; }
        public LegendCollection Legends { get; }
        public TitleCollection Titles { get; }
        public BorderSkin BorderSkin { get; } = new BorderSkin();
        public Color BorderlineColor { get; set; } = Color.Empty;
        public int BorderlineWidth { get; set; } = 1;
        public PrintingManager Printing { get; }

        // Raised while the mouse rests on the chart; Text starts with the tooltip of the point
        // or strip line under the mouse.
        public event EventHandler<ToolTipEventArgs> GetToolTipText;

        // Raised after the user zoomed or scrolled an axis.
        public event EventHandler<ViewEventArgs> AxisViewChanged;

        public void BeginInit() => init++;

        public void EndInit()
        {
            if (init > 0) init--;
            Neuzeichnen();
        }

        public void SaveImage(string imageFileName, ChartImageFormat format)
        {
            // libgdiplus (Mono's GDI+) records no metafiles.
            if (format == ChartImageFormat.Emf || format == ChartImageFormat.EmfDual || format == ChartImageFormat.EmfPlus)
                throw new NotSupportedException("EMF-Bilder können hier nicht geschrieben werden (libgdiplus); Png, Jpeg, Bmp, Gif oder Tiff wählen.");
            Size s = Zeichenfläche.Size;
            using (var bild = Bild(s.Width, s.Height))
            using (var datei = File.Create(imageFileName))
                bild.Save(datei, format == ChartImageFormat.Jpeg ? ImageFormat.Jpeg : format == ChartImageFormat.Png ? ImageFormat.Png
                    : format == ChartImageFormat.Tiff ? ImageFormat.Tiff : format == ChartImageFormat.Gif ? ImageFormat.Gif : ImageFormat.Bmp);
            Neuzeichnen();
        }

        // The picture of the chart in the given size, as painted on screen but without scroll bars.
        internal Bitmap Bild(int breite, int höhe)
        {
            var bild = new Bitmap(Math.Max(breite, 1), Math.Max(höhe, 1));
            bild.SetResolution(96, 96);
            using (var g = Graphics.FromImage(bild))
                Zeichnen(g, new Rectangle(0, 0, bild.Width, bild.Height));
            return bild;
        }

        // The part of the control the chart is painted in: all but the visible scroll bars.
        internal Rectangle Zeichenfläche => new Rectangle(0, 0,
            Math.Max(1, ClientSize.Width - (vPanel.Visible ? vPanel.Width : 0)),
            Math.Max(1, ClientSize.Height - (hPanel.Visible ? hPanel.Height : 0)));

        internal void Neuzeichnen()
        {
            gelegtFür = Size.Empty;
            if (init == 0 && IsHandleCreated && !InvokeRequired) Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Zeichnen(e.Graphics, Zeichenfläche);
            if (auswahlArea != null)
            {
                RectangleF r = Auswahl(auswahlArea);
                using (var pinsel = new SolidBrush(Color.FromArgb(80, Color.SteelBlue)))
                    e.Graphics.FillRectangle(pinsel, r);
                e.Graphics.DrawRectangle(Pens.SteelBlue, r.X, r.Y, r.Width, r.Height);
            }
            Leisten();
        }

        // The selection rectangle: an axis whose selection is off spans the whole plot.
        RectangleF Auswahl(ChartArea area)
        {
            RectangleF plot = area.Pane.Chart.Rect;
            float x1 = Math.Max(plot.Left, Math.Min(auswahlStart.X, auswahlEnde.X)), x2 = Math.Min(plot.Right, Math.Max(auswahlStart.X, auswahlEnde.X));
            float y1 = Math.Max(plot.Top, Math.Min(auswahlStart.Y, auswahlEnde.Y)), y2 = Math.Min(plot.Bottom, Math.Max(auswahlStart.Y, auswahlEnde.Y));
            if (!area.CursorX.IsUserSelectionEnabled) { x1 = plot.Left; x2 = plot.Right; }
            if (!area.CursorY.IsUserSelectionEnabled) { y1 = plot.Top; y2 = plot.Bottom; }
            return RectangleF.FromLTRB(x1, y1, Math.Max(x1, x2), Math.Max(y1, y2));
        }

        // Shows a scroll bar for a zoomed X axis of the first area and for the Y axis last zoomed.
        void Leisten()
        {
            if (ChartAreas.Count == 0) { hPanel.Visible = vPanel.Visible = false; return; }
            if (vArea == null || !ChartAreas.Contains(vArea)) vArea = ChartAreas[0];
            Leiste(hPanel, hLeiste, ChartAreas[0].AxisX, false);
            Leiste(vPanel, vLeiste, vArea.AxisY, true);
        }

        void Leiste(Panel panel, ScrollBar leiste, Axis achse, bool umgekehrt)
        {
            AxisScaleView sicht = achse.ScaleView;
            sicht.Fenster(out double min, out double max);
            double voll = achse.VollMax - achse.VollMin;
            bool zeigen = sicht.IsZoomed && voll > 0 && max - min < voll;
            if (zeigen)
            {
                int groß = Math.Max(1, (int)(Stufen * (max - min) / voll));
                int wert = (int)(Stufen * (min - achse.VollMin) / voll);
                double klein = double.IsNaN(sicht.SmallScrollSize) ? (max - min) / 10
                    : AxisScaleView.Ende(0, sicht.SmallScrollSize, sicht.SmallScrollSizeType);
                leiste.LargeChange = groß;
                leiste.SmallChange = Math.Max(1, Math.Min(groß, (int)(Stufen * klein / voll)));
                wert = umgekehrt ? Stufen - groß + 1 - wert : wert;
                leiste.Value = Math.Max(0, Math.Min(Stufen - groß + 1, wert));
            }
            if (panel.Visible == zeigen) return;
            panel.Visible = zeigen;
            Neuzeichnen();
        }

        void Geblättert(Axis achse, int wert)
        {
            achse.ScaleView.Position = achse.VollMin + (achse.VollMax - achse.VollMin) * wert / Stufen;
            AxisViewChanged?.Invoke(this, new ViewEventArgs(achse));
        }

        void ZoomZurück(Axis achse)
        {
            achse.ScaleView.Size = double.NaN;
            AxisViewChanged?.Invoke(this, new ViewEventArgs(achse));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            SicherGelegt();
            foreach (ChartArea area in ChartAreas)
                if ((area.CursorX.IsUserSelectionEnabled || area.CursorY.IsUserSelectionEnabled) && area.Pane.Chart.Rect.Contains(e.Location))
                {
                    auswahlArea = area;
                    auswahlStart = auswahlEnde = e.Location;
                    Capture = true;
                    break;
                }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (auswahlArea != null)
            {
                auswahlEnde = e.Location;
                Invalidate();
                return;
            }
            HitTestResult treffer = HitTest(e.X, e.Y);
            var args = new ToolTipEventArgs(TippText(treffer), treffer);
            GetToolTipText?.Invoke(this, args);
            string text = args.Text ?? "";
            if (text == tippText) return;
            tippText = text;
            if (text == "") tipp.Hide(this);
            else tipp.Show(text, this, e.X + 12, e.Y + 18);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            tippText = "";
            tipp.Hide(this);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            ChartArea area = auswahlArea;
            if (area == null) return;
            auswahlArea = null;
            Capture = false;
            RectangleF r = Auswahl(area);
            // Unlike the library, a finished mouse selection here does not keep a selection range
            // on the cursor and raises no SelectionRangeChanged event. It only zooms the axes and
            // raises AxisViewChanged.
            if (area.CursorX.IsUserSelectionEnabled && Math.Abs(auswahlEnde.X - auswahlStart.X) >= 4)
            {
                Axis achse = Ausgerichtet(area).AxisX;
                double a = Raster(area.CursorX, area.AxisX.ZAchse.Scale.ReverseTransform(r.Left));
                double b = Raster(area.CursorX, area.AxisX.ZAchse.Scale.ReverseTransform(r.Right));
                Zoomen(achse, a, b);
            }
            if (area.CursorY.IsUserSelectionEnabled && Math.Abs(auswahlEnde.Y - auswahlStart.Y) >= 4)
            {
                vArea = area;
                Zoomen(area.AxisY, area.AxisY.ZAchse.Scale.ReverseTransform(r.Bottom), area.AxisY.ZAchse.Scale.ReverseTransform(r.Top));
            }
            Invalidate();
        }

        // Zooms to a..b, at least SmallScrollMinSize wide where its type is set.
        void Zoomen(Axis achse, double a, double b)
        {
            AxisScaleView sicht = achse.ScaleView;
            if (!double.IsNaN(sicht.SmallScrollMinSize) && sicht.SmallScrollMinSizeType != DateTimeIntervalType.Auto)
                b = Math.Max(b, AxisScaleView.Ende(a, sicht.SmallScrollMinSize, sicht.SmallScrollMinSizeType));
            if (!(b > a)) return;
            sicht.Zoom(a, b);
            AxisViewChanged?.Invoke(this, new ViewEventArgs(achse));
        }

        static double Raster(ChartCursor cursor, double wert)
        {
            double schritt = AxisScaleView.Ende(0, cursor.Interval, cursor.IntervalType);
            return schritt > 0 ? Math.Round(wert / schritt) * schritt : wert;
        }

        // The point of a series or the strip line under the given pixel.
        internal HitTestResult HitTest(int x, int y)
        {
            var treffer = new HitTestResult();
            SicherGelegt();
            lock (sperre)
                foreach (ChartArea area in ChartAreas)
                {
                    ZedGraph.GraphPane pane = area.Pane;
                    if (!pane.Chart.Rect.Contains(x, y)) continue;
                    if (area.Kurven.Count > 0 && pane.FindNearestPoint(new PointF(x, y), area.Kurven, out ZedGraph.CurveItem kurve, out int i)
                        && kurve.Points[i] is ZedGraph.PointPair pp && pp.Tag is DataPoint dp)
                    {
                        treffer.Series = (Series)kurve.Tag;
                        treffer.Object = dp;
                        return treffer;
                    }
                    foreach (Axis achse in new[] { area.AxisY2, area.AxisY, area.AxisX })
                    {
                        double wert = achse.ZAchse.Scale.ReverseTransform(achse.AxisName == AxisName.X ? x : y);
                        for (int j = achse.StripLines.Count - 1; j >= 0; j--)
                        {
                            StripLine strip = achse.StripLines[j];
                            if (wert >= strip.IntervalOffset && wert <= strip.IntervalOffset + strip.StripWidth)
                            {
                                treffer.Object = strip;
                                return treffer;
                            }
                        }
                    }
                    break;
                }
            return treffer;
        }

        // The tooltip of the point (else of its series) or strip line, with #VALX and #VALY
        // (optionally with a format in braces) replaced by the point's values.
        static string TippText(HitTestResult treffer)
        {
            if (treffer.Object is StripLine strip) return strip.ToolTip;
            if (!(treffer.Object is DataPoint dp)) return "";
            string text = dp.ToolTip != "" ? dp.ToolTip : treffer.Series.ToolTip;
            // Only #VALX and #VALY are expanded here. Other keywords that the library's tooltips
            // replace, such as #SERIESNAME or #INDEX, stay in the text as written.
            return global::System.Text.RegularExpressions.Regex.Replace(text, @"#VAL([XY])(?:\{([^}]*)\})?", m =>
            {
                string format = m.Groups[2].Success ? m.Groups[2].Value : "";
                if (m.Groups[1].Value == "Y") return dp.YValues[0].ToString(format);
                if (treffer.Series.XValueType == ChartValueType.DateTime)
                    return DateTime.FromOADate(dp.XValue).ToString(format == "" ? "g" : format);
                return dp.XValue.ToString(format);
            });
        }
    }
}
