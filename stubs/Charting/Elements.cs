// Stand-in for Legend, Title, BorderSkin, PrintingManager, HitTestResult and the event
// arguments of System.Windows.Forms.DataVisualization.Charting.
using System.Drawing;
using System.Drawing.Printing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    // The chart draws one legend, on its right, listing the series shown in legends.
    public class Legend : ChartNamedElement
    {
    }

    public class Title : ChartNamedElement
    {
        string text = "";
        bool visible = true;

        public string Text { get => text; set { text = value ?? ""; Ändern(); } }
        public bool Visible { get => visible; set { visible = value; Ändern(); } }
    }

    public class BorderSkin
    {
        public BorderSkinStyle SkinStyle { get; set; }
    }

    public class HitTestResult
    {
        // A DataPoint or StripLine under the mouse, or null.
        public object Object { get; internal set; }
        public Series Series { get; internal set; }
    }

    public class ToolTipEventArgs : EventArgs
    {
        internal ToolTipEventArgs(string text, HitTestResult result)
        {
            Text = text; HitTestResult = result;
        }

        public string Text { get; set; }
        public HitTestResult HitTestResult { get; }
    }

    public class ViewEventArgs : EventArgs
    {
        internal ViewEventArgs(Axis axis) { Axis = axis; }

        public Axis Axis { get; }
        public ChartArea ChartArea => Axis.Area;
    }

    // Prints the chart scaled to the page, with or without a print preview first.
    public class PrintingManager
    {
        readonly Chart chart;

        internal PrintingManager(Chart chart) { this.chart = chart; }

        readonly PrintDocument dokument = new PrintDocument();

        public void Print(bool preview)
        {
            // As PrintDocument.Print does; Mono's preview dialog would show an empty page and hang.
            if (PrinterSettings.InstalledPrinters.Count == 0)
                throw new InvalidPrinterException(new PrinterSettings());
            dokument.DefaultPageSettings.Landscape = chart.Width > chart.Height;
            dokument.PrintPage -= Seite;
            dokument.PrintPage += Seite;
            if (!preview)
            {
                dokument.Print();
                return;
            }
            using (var dialog = new PrintPreviewDialog { Document = dokument })
                dialog.ShowDialog(chart.FindForm());
        }

        void Seite(object sender, PrintPageEventArgs e)
        {
            Size s = chart.Zeichenfläche.Size;
            Rectangle m = e.MarginBounds;
            float f = Math.Min((float)m.Width / s.Width, (float)m.Height / s.Height);
            using (var bild = chart.Bild(s.Width, s.Height))
                e.Graphics.DrawImage(bild, m.X, m.Y, s.Width * f, s.Height * f);
        }
    }
}
