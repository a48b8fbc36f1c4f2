/*
 * Draws a carpet chart for one measuring channel: one column per day and one row per quarter hour,
 * each cell coloured by its value. Add fills a per-day table that any thread may write. Zeichne
 * paints a locked snapshot of that table onto any Graphics, so the same drawing serves the
 * on-screen PictureBox (Refresh), a JPEG file (Save) and printing (Print). Init or Clear must run
 * first to set the channel and the scale type. Skala then picks the colour range, and Farbe maps
 * each value onto a blue-green-red hue.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    /// <summary>
    /// Teppichdiagramm eines Messkanals: je Tag eine Spalte, je Viertelstunde (0..95) eine Zeile,
    /// der Mittelwert als Farbe von blau (niedrig) bis rot (hoch). Gezeichnet in einer PictureBox
    /// im übergebenen Container.
    /// </summary>
    public class Class_Carpet
    {
        /// <summary>Farbskala: Grenzwerte des Kanals (LimitScale, Daily) oder Anzeigeskala (DisplayScale, Yearly).</summary>
        public enum ScaleType { Daily, Yearly, LimitScale, DisplayScale }

        private readonly Control parent;
        private readonly PictureBox picture;
        /// <summary>
        /// Key is the calendar day (time part stripped). The value holds 96 quarter-hour slots, and
        /// unset slots are NaN. Add writes it from any thread and Zeichne reads it, so every access
        /// locks on this dictionary.
        /// </summary>
        private readonly SortedDictionary<DateTime, double[]> tage = new SortedDictionary<DateTime, double[]>();
        private Class_Messkanal kanal;
        private ScaleType skala = ScaleType.DisplayScale;
        /// <summary>
        /// Contrast boost used by Farbe: 0 leaves the colour ramp linear, and higher values stretch
        /// the values around the middle of the range.
        /// </summary>
        private byte schärfe;
        /// <summary>
        /// Report mode uses a 9 pt font instead of 8 pt and puts the channel's full slash name in
        /// the title instead of its short name.
        /// </summary>
        private bool fürBericht;

        public Class_Carpet(Control parent)
        {
            this.parent = parent;
            // Starts hidden and docked to fill the parent, so it covers the parent's other
            // controls once Visible is set.
            picture = new PictureBox { Dock = DockStyle.Fill, BackColor = Color.White, Visible = false, SizeMode = PictureBoxSizeMode.Normal };
            parent.Controls.Add(picture);
            picture.BringToFront();
            // Redraws at the new size only while shown and holding data; a hidden or empty chart
            // is not repainted on every layout change.
            picture.Resize += (s, e) => { if (picture.Visible && tage.Count > 0) Refresh(); };
        }

        public bool Visible
        {
            get { return picture.Visible; }
            // Bringing it to front on show is needed because other controls share the same parent
            // container.
            set { picture.Visible = value; if (value) picture.BringToFront(); }
        }

        public void Init(DateTime lastTimestamp, Class_Messkanal channel, ScaleType scale, byte sharpen, bool forReport)
        {
            // Clear empties the day table before the new channel and scale take effect, so data
            // from the previous channel is never coloured with the new range.
            Clear(channel, scale);
            schärfe = sharpen;
            fürBericht = forReport;
        }

        /// <summary>Mittelwert einer Viertelstunde (0..95) eines Tages.</summary>
        public void Add(DateTime day, byte quarterHour, double value)
        {
            // Out-of-range slots, non-finite values and an unset day are dropped silently. A NaN
            // value can therefore never clear a slot, because NaN is reserved for missing data.
            if (quarterHour > 95 || double.IsNaN(value) || double.IsInfinity(value) || day == DateTime.MinValue) return;
            lock (tage)
            {
                // Timestamps on the same day share one array; a second value for the same slot
                // overwrites the first.
                if (!tage.TryGetValue(day.Date, out double[] werte))
                {
                    // Pre-filled with NaN so that quarters that never get a value are left blank
                    // by Zeichne instead of being drawn as zero.
                    werte = Enumerable.Repeat(double.NaN, 96).ToArray();
                    tage.Add(day.Date, werte);
                }
                werte[quarterHour] = value;
            }
        }

        public void Clear(Class_Messkanal channel, ScaleType scale)
        {
            lock (tage) tage.Clear();
            kanal = channel;
            skala = scale;
        }

        public void Refresh()
        {
            if (picture.InvokeRequired)
            {
                // Timer or worker threads may call this, so the call is re-issued synchronously on
                // the control's thread before any drawing.
                picture.Invoke(new MethodInvoker(Refresh));
                return;
            }
            Size größe = Größe;
            Bitmap bild = new Bitmap(größe.Width, größe.Height);
            using (Graphics g = Graphics.FromImage(bild)) Zeichne(g, new Rectangle(Point.Empty, größe));
            // The old image is disposed only after the new one is assigned, so the PictureBox
            // never refers to a disposed bitmap.
            Image alt = picture.Image;
            picture.Image = bild;
            alt?.Dispose();
        }

        /// <summary>Speichert das Diagramm als &lt;pfad&gt;.jpg.</summary>
        public void Save(string pathWithoutExtension)
        {
            Size größe = Größe;
            using (Bitmap bild = new Bitmap(größe.Width, größe.Height))
            {
                // A fixed 96 dpi gives the JPEG the same pixel-to-size ratio as the screen
                // drawing.
                bild.SetResolution(96, 96);
                using (Graphics g = Graphics.FromImage(bild)) Zeichne(g, new Rectangle(Point.Empty, größe));
                // Through a managed stream, so the path is mapped as every other file path (libgdiplus would take a backslash literally).
                using (System.IO.FileStream datei = System.IO.File.Create(pathWithoutExtension + ".jpg")) bild.Save(datei, ImageFormat.Jpeg);
            }
        }

        public void Print(PrintPreviewDialog dlg)
        {
            using (PrintDocument pd = new PrintDocument { DocumentName = kanal?.FullSlashName ?? "Carpet" })
            {
                // Landscape gives the day columns the longer side. Each page is drawn into the
                // margin bounds, and the document is disposed when the preview dialog closes.
                pd.DefaultPageSettings.Landscape = true;
                pd.PrintPage += (s, e) => Zeichne(e.Graphics, e.MarginBounds);
                dlg.Document = pd;
                dlg.ShowDialog();
            }
        }

        private Size Größe
        {
            get
            {
                Size s = parent.ClientSize;
                // A parent that is too small, for example minimised, falls back to 948 x 590 so
                // that files and refreshes still get a usable picture.
                return s.Width < 200 || s.Height < 150 ? new Size(948, 590) : s;
            }
        }

        private void Zeichne(Graphics g, Rectangle r)
        {
            g.FillRectangle(Brushes.White, r);
            KeyValuePair<DateTime, double[]>[] daten;
            // Copies the entries under the lock so that Add can continue while drawing. The value
            // arrays themselves are still shared.
            lock (tage) daten = tage.ToArray();
            using (Font schrift = new Font("Arial", fürBericht ? 9f : 8f))
            {
                string titel = kanal == null ? "" : (fürBericht ? kanal.FullSlashName : kanal.Bezeichnung);
                if (daten.Length > 0) titel += "   " + daten[0].Key.ToShortDateString() + " - " + daten[daten.Length - 1].Key.ToShortDateString();
                g.DrawString(titel, schrift, Brushes.Black, r.Left + 4, r.Top + 2);
                // With no data only the title is drawn.
                if (daten.Length == 0) return;

                // The margins reserve 40 px on the left for hour labels, 22 px on top for the
                // title, 80 px on the right for the legend and 22 px at the bottom for date
                // labels.
                Rectangle feld = Rectangle.FromLTRB(r.Left + 40, r.Top + 22, r.Right - 80, r.Bottom - 22);
                if (feld.Width < 10 || feld.Height < 10) return;
                Skala(daten, out double min, out double max);

                // Example: a 600 px wide field with 30 days gives 20 px per column; a 480 px high
                // field gives 5 px per quarter hour.
                float breite = (float)feld.Width / daten.Length, höhe = feld.Height / 96f;
                for (int t = 0; t < daten.Length; t++)
                    for (int q = 0; q < 96; q++)
                    {
                        double wert = daten[t].Value[q];
                        if (double.IsNaN(wert)) continue;
                        using (SolidBrush pinsel = new SolidBrush(Farbe(wert, min, max)))
                            g.FillRectangle(pinsel, feld.Left + t * breite, feld.Top + q * höhe, breite + 0.5f, höhe + 0.5f);
                    }
                g.DrawRectangle(Pens.Gray, feld);

                for (int stunde = 0; stunde <= 24; stunde += 3)
                    g.DrawString(stunde.ToString("00") + ":00", schrift, Brushes.Black, r.Left + 2, feld.Top + stunde * 4 * höhe - 6);
                // About one date label per 70 px. Example: 365 days over 700 px gives 10 label
                // slots, so every 37th day is labelled.
                int schritt = Math.Max(1, (int)Math.Ceiling(daten.Length / Math.Max(1f, feld.Width / 70f)));
                for (int t = 0; t < daten.Length; t += schritt)
                    g.DrawString(daten[t].Key.ToString("dd.MM."), schrift, Brushes.Black, feld.Left + t * breite, feld.Bottom + 3);

                Rectangle legende = new Rectangle(feld.Right + 10, feld.Top, 15, feld.Height);
                using (LinearGradientBrush verlauf = new LinearGradientBrush(legende, Color.Red, Color.Blue, LinearGradientMode.Vertical))
                {
                    ColorBlend blend = new ColorBlend { Positions = new[] { 0f, 0.25f, 0.5f, 0.75f, 1f } };
                    // Position 0 is the top of the legend and gets the colour of max, position 1
                    // gets min. These interpolation colours replace the brush's red and blue end
                    // colours.
                    blend.Colors = blend.Positions.Select(p => Farbe(max - p * (max - min), min, max)).ToArray();
                    verlauf.InterpolationColors = blend;
                    g.FillRectangle(verlauf, legende);
                }
                g.DrawRectangle(Pens.Gray, legende);
                g.DrawString(Text(max), schrift, Brushes.Black, legende.Right + 2, legende.Top - 6);
                g.DrawString(Text(min), schrift, Brushes.Black, legende.Right + 2, legende.Bottom - 8);
            }
        }

        private string Text(double wert)
        {
            // Celsius channels use the global temperature formatting with one decimal; all others
            // print one decimal.
            return kanal != null && kanal.Einheit == Class_Messkanal.EINHEIT.GradCelsius ? Global.ToLocalTemperatureString(wert, 1) : wert.ToString("0.0");
        }

        /// <summary>Wertebereich der Farbskala; fehlende Grenzen kommen aus den Daten.</summary>
        private void Skala(KeyValuePair<DateTime, double[]>[] daten, out double min, out double max)
        {
            IEnumerable<double> werte = daten.SelectMany(d => d.Value).Where(w => !double.IsNaN(w));
            // Safe from an empty sequence only because Zeichne returns earlier when there are no
            // days, and every stored day holds at least one real value.
            min = werte.Min();
            max = werte.Max();
            if (kanal == null) return;
            // Daily and LimitScale use the channel's Alarm-level limits where they are set. The
            // other scale types use the display scale, but only if it has a positive range.
            if (skala == ScaleType.LimitScale || skala == ScaleType.Daily)
            {
                if (kanal.alarmList != null && kanal.alarmList.TryGetValue(AlarmTyp.Alarm, out Alarm alarm))
                {
                    if (!double.IsNaN(alarm.MinGrenzwert)) min = alarm.MinGrenzwert;
                    if (!double.IsNaN(alarm.MaxGrenzwert)) max = alarm.MaxGrenzwert;
                }
            }
            else if (kanal.graphScale != null && kanal.graphScale.MaxYValue > kanal.graphScale.MinYValue)
            {
                min = kanal.graphScale.MinYValue;
                max = kanal.graphScale.MaxYValue;
            }
            // Keeps the range positive. Example: all values 20 with no limits gives 20..21.
            if (max <= min) max = min + 1;
        }

        /// <summary>Blau (min) über Grün nach Rot (max); die Schärfe steigert den Kontrast um die Mitte.</summary>
        private Color Farbe(double wert, double min, double max)
        {
            // Normalises the value to 0..1 over min..max, so min gives 0 and max gives 1.
            double t = max > min ? (wert - min) / (max - min) : 0.5;
            // Stretches around the middle. With schärfe 4 the factor is 2, so 0.7 becomes 0.9 and
            // 0.3 becomes 0.1; the result is then clamped to 0..1.
            t = 0.5 + (t - 0.5) * (1 + schärfe / 4.0);
            t = Math.Max(0, Math.Min(1, t));
            // Hue 240 (blue) at t 0, 120 (green) at t 0.5, 0 (red) at t 1. x is the rising or
            // falling secondary component of a fully saturated HSV colour.
            double hue = 240 * (1 - t), x = 1 - Math.Abs(hue / 60 % 2 - 1);
            double rot = 0, grün = 0, blau = 0;
            // Example: t 0.9 gives hue 24 and sector 0, with x = 1 - |0.4 - 1| = 0.4, so the
            // colour is (255, 102, 0). Hue 240 gives sector 4, which falls to default with x 0,
            // giving pure blue.
            switch ((int)(hue / 60))
            {
                case 0: rot = 1; grün = x; break;
                case 1: rot = x; grün = 1; break;
                case 2: grün = 1; blau = x; break;
                default: grün = x; blau = 1; break;
            }
            return Color.FromArgb((int)(255 * rot), (int)(255 * grün), (int)(255 * blau));
        }
    }
}
