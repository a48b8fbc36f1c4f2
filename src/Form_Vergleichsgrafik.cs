/*
 * Plots logged measurement values of several measurement channels against time in a chart window,
 * with one series per channel and one shared Y scale per unit. Show(int) loads a named template.
 * Its channel IDs come from a stored option or, when that option is empty, from Report.MKList. For
 * each channel it queries T_LogMessdaten, builds a series through AddKanalWerte and NewSeries, and
 * folds scales and limits into graphInfos and the warn/alarm fields through SetGraphInfo. The
 * public Show() then maps units to chart areas and Y axes, draws alarm and warning bands when only
 * one unit is present, and shows the form. Zoom buttons size the X view of every area and restore
 * the last choice from the registry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ADODB;
using static Seldarel.AlnoNex.Class_Messkanal;

namespace Seldarel.AlnoNex
{
    /// <summary>
    /// Holds the per-load state (graphInfos, limit fields, channel list). Show(int) clears part of
    /// that state before each template load, so it must be the entry point for loading data.
    /// </summary>
    public class Form_Vergleichsgrafik : Form
    {

        #region Members
        /// <summary>
        /// Project of the first channel added by AddKanalWerte. A later channel from a different
        /// project disables template saving. This field is not reset between template loads.
        /// </summary>
        private Class_Projekt firstFoundProject;
        /// <summary>
        /// Set only by the two-argument constructor. It supplies the template names and the
        /// database used by Show(int).
        /// </summary>
        private readonly Class_Projekt projekt = null;
        public Chart chart;
        /// <summary>
        /// NaN means no active limit has been recorded yet. SetGraphInfo stores the first active
        /// channel's limit here, and ClearGraphOverAll puts back NaN.
        /// </summary>
        public double warnMin = double.NaN, warnMax = double.NaN, alarmMin = double.NaN, alarmMax = double.NaN;
        /// <summary>
        /// Cleared by SetGraphInfo when a later channel's non-NaN limit differs from the stored
        /// one. Show() then uses the axis bound instead of that limit for the band.
        /// </summary>
        public bool allSameWarnMin = true, allSameWarnMax = true, allSameAlarmMin = true, allSameAlarmMax = true;

        /// <summary>
        /// One entry per unit. InitEinheit must create the entry before NewSeries runs, because
        /// NewSeries indexes it directly and a missing key throws.
        /// </summary>
        private readonly Dictionary<EINHEIT, GraphInfo> graphInfos = new Dictionary<EINHEIT, GraphInfo>();
        /// <summary>
        /// Every channel passed to AddKanalWerte, including channels without records. The save and
        /// delete template handlers read it.
        /// </summary>
        private readonly List<Class_Messkanal> messkanäle = new List<Class_Messkanal>();
        /// <summary>
        /// Name of the displayed template. An empty name makes the delete handler do nothing.
        /// </summary>
        private string vorlagenBezeichnung = "";
        /// <summary>
        /// Template names in menu order. A name's position is the index used by Show(int) and by
        /// the back and forward buttons.
        /// </summary>
        private List<string> vorlagen = new List<string>();
        /// <summary>
        /// Stays -1 until a template has been shown. At -1 the back button stays disabled.
        /// </summary>
        private int shownVorlagenIndex = -1;
        /// <summary>
        /// True while Show(int) is loading a template.
        /// </summary>
        private bool isLoading = false;
        #endregion

        /// <summary>
        /// Builds an empty window with no project and no template loaded.
        /// </summary>
        public Form_Vergleichsgrafik()
        {
            InitializeComponent();
            chart.BorderSkin.SkinStyle = BorderSkinStyle.Emboss;
            chart.BorderlineColor = Color.FromArgb(26, 59, 105);
            chart.BorderlineWidth = 2;
            chart.BackColor = Color.AliceBlue;

            // Creates chart area 0, which the rest of the code addresses as ChartAreas[0]. It must
            // run before anything reads that index.
            AddChartArea();
            chart.AxisViewChanged += Chart_AxisViewChanged;

            // screenShotPath is static, so a file chosen in one window enables quick saving in
            // windows opened later.
            button_Speichern.Enabled = screenShotPath != "";
        }

        /// <summary>
        /// Loads the named template only if the name is among the project's templates. Otherwise
        /// the form stays empty, and the save button state is left as the designer set it.
        /// </summary>
        public Form_Vergleichsgrafik(Class_Projekt Projekt, string Vorlagenbezeichnung)
        {
            InitializeComponent();
            chart.BorderSkin.SkinStyle = BorderSkinStyle.Emboss;
            chart.BorderlineColor = Color.FromArgb(26, 59, 105);
            chart.BorderlineWidth = 2;
            chart.BackColor = Color.AliceBlue;

            AddChartArea();
            chart.AxisViewChanged += Chart_AxisViewChanged;

            projekt = Projekt;
            // Template names are read from the project's menu item texts.
            vorlagen = projekt.VergleichsgrafikVorlageToolStripMenuItemArray.Select(r => r.Text).ToList();
            if (!vorlagen.Contains(Vorlagenbezeichnung)) return;
            int i = vorlagen.IndexOf(Vorlagenbezeichnung);
            button_Speichern.Enabled = screenShotPath != "";
            // Show(i) loads the data and ends by calling the public Show(), which displays the
            // form.
            Show(i);
        }

        /// <summary>
        /// Returns without change for an out-of-range index or while a load is running. The
        /// running-load case matters because Application.DoEvents in AddKanalWerte lets back,
        /// forward or delete clicks arrive during a load.
        /// </summary>
        private void Show(int Vorlagenindex)
        {
            if (Vorlagenindex < 0 || Vorlagenindex >= vorlagen.Count || isLoading) return;

            // Assumes a stored template, so the delete item is shown. The automatic branch hides
            // it again.
            vorlagelöschenToolStripMenuItem.Visible = true;
            vorlageSpeichernToolStripMenuItem.Visible = false;
            shownVorlagenIndex = Vorlagenindex;
            vorlagenBezeichnung = vorlagen[Vorlagenindex];

            // Removes the previous template's series, strip lines, unit scales and limits so they
            // do not mix with the new load.
            chart.Series.Clear();
            chart.ChartAreas[0].AxisY.StripLines.Clear();
            graphInfos.Clear();
            ClearGraphOverAll();

            try
            {
                isLoading = true;
                // Keeps the title part before the first tab and appends the template name after a
                // tab. Because of the split, repeated loads do not keep lengthening the title.
                this.Text = this.Text.Split('\t')[0] + "\t     " + vorlagenBezeichnung;
                Global.WaitCursor = true;
                Global.actionList.Add(language.Erstelle_Vergleichsgrafik + " " + vorlagenBezeichnung);
                // The chart stays hidden while it is filled. The finally block makes it visible
                // again on every exit.
                chart.Visible = false;
                // A single recordset is reused for all channels and closed after the loop.
                Recordset messdaten = new RecordsetClass();
                // This return still runs the finally block, but it skips the public Show(), so
                // navigation and axes are not updated.
                if (projekt.Datenbank == null) return;

                List<Class_Messkanal> MesskanalListe = new List<Class_Messkanal>();

                #region Vorlage aus Optionen
                // The option key is the prefix plus the template name. Its value is channel IDs
                // separated by ';', in the format written by
                // VorlageSpeichernToolStripMenuItem_Click. An empty value selects the automatic
                // branch.
                string Kanalliste = DB.DbGetOption(projekt, "<VergleichsgrafikTemplate>" + vorlagenBezeichnung);
                if (Kanalliste != "")
                {
                    // An entry that is not a number makes long.Parse throw; the outer catch logs
                    // it and the load ends without the public Show(). Channels are then collected
                    // in project tree order (location, module, channel), not in stored ID order,
                    // and duplicates are skipped.
                    List<long> messkanalIds = Kanalliste.Split(';').Select(long.Parse).ToList();
                    //Messkanalliste erstellen
                    foreach (Class_Standort s in projekt.Nodes)
                        foreach (Class_Modul m in s.Nodes)
                            foreach (Class_Messkanal mk in m.Messkanäle)
                                if (messkanalIds.Contains(mk.ID) && !MesskanalListe.Contains(mk))
                                    MesskanalListe.Add(mk);

                    #region Messpunkte in Grafik eintragen
                    // The loop body is shared in shape with the automatic branch below.
                    for (int i = 0; i < MesskanalListe.Count; i++)
                    {
                        //Werte zum Messkanal aus der Datenbank holen
                        string SqlDbCommand = ("T_LogMessdaten where KanalID = " + MesskanalListe[i].ID);

                        //Boost Mode?
                        DateTime boostTime = Global.BoostModeDate;
                        // DateTime.MinValue means boost mode is off. Otherwise only rows whose
                        // Zeitstempel is at or after boostTime are kept, because DateDiff("s",
                        // Zeitstempel, boostTime) <= 0. The date is inserted as text using
                        // DateTime's default string form.
                        if (boostTime != DateTime.MinValue)
                            SqlDbCommand += " AND (DateDiff(\"s\",[Zeitstempel], '" + boostTime + "') <= 0)";

                        // If a query fails, the loop stops. Channels already drawn remain and the
                        // graph is still shown.
                        if (DB.RsOpen(MesskanalListe[i].Datenbank, messdaten, SqlDbCommand) == false)
                            break;

                        //Farbe festlegen
                        InitEinheit(MesskanalListe[i].Einheit);

                        //Daten in die Grafik eintragen
                        AddKanalWerte(MesskanalListe, i, messdaten);

                        // Runs after AddKanalWerte. InitEinheit has already created the unit entry
                        // that both calls read.
                        SetGraphInfo(MesskanalListe[i]);

                        // Progress after each channel. For example, with 3 channels the first step
                        // sets 100/3·1 = 33.3, which rounds to 33.
                        SetProgressBar(100D / MesskanalListe.Count * (i + 1));
                    }//for i
                    #endregion
                }
                #endregion
                #region ansonsten automatisch
                else
                {
                    // Without a stored template, MKList supplies the channels for the template
                    // name, and duplicates are dropped.
                    Report.MKList o = new Report.MKList(projekt, "");
                    foreach (Class_Messkanal m in o.GetMesskanalListe(vorlagenBezeichnung))
                        if (!MesskanalListe.Contains(m)) MesskanalListe.Add(m);

                    #region Messpunkte in Grafik eintragen
                    for (int i = 0; i < MesskanalListe.Count; i++)
                    {
                        //Werte zum Messkanal aus der Datenbank holen
                        string SqlDbCommand = ("T_LogMessdaten where KanalID = " + MesskanalListe[i].ID);

                        //Boost Mode?
                        DateTime boostTime = Global.BoostModeDate;
                        if (boostTime != DateTime.MinValue)
                            SqlDbCommand += " AND (DateDiff(\"s\",[Zeitstempel], '" + boostTime + "') <= 0)";

                        if (DB.RsOpen(MesskanalListe[i].Datenbank, messdaten, SqlDbCommand) == false)
                            break;

                        //Farbe festlegen
                        InitEinheit(MesskanalListe[i].Einheit);

                        //Daten in die Grafik eintragen
                        AddKanalWerte(MesskanalListe, i, messdaten);

                        SetGraphInfo(MesskanalListe[i]);

                        SetProgressBar(100D / MesskanalListe.Count * (i + 1));
                    }//for i
                    #endregion

                    // The automatic list has no stored option behind it, so deleting is hidden.
                    vorlagelöschenToolStripMenuItem.Visible = false;
                }
                #endregion

                // Errors while closing the recordset are ignored.
                try { messdaten.Close(); }
                catch { }
                // Runs while isLoading is still true, so clicks handled during its work cannot
                // start another load.
                Show();
            }
            catch (Exception ex)
            {
                // Any failure during loading is only logged. The form is shown only if the public
                // Show() was reached.
                Global.Debug(ex);
            }
            finally
            {
                // Runs on every exit, including the early return when there is no database.
                isLoading = false;
                Global.actionList.Remove(language.Erstelle_Vergleichsgrafik + " " + vorlagenBezeichnung);
                Global.WaitCursor = false;
                SetProgressBar(0);
                chart.Visible = true;
            }
        }
        /// <summary>
        /// Puts back the nothing-seen-yet state (NaN, all flags true) that SetGraphInfo tests for.
        /// </summary>
        private void ClearGraphOverAll()
        {
            warnMin = warnMax = alarmMin = alarmMax = double.NaN;
            allSameWarnMin = allSameWarnMax = allSameAlarmMin = allSameAlarmMax = true;
        }

        #region Chart
        /// <summary>
        /// Only X-axis view changes in area 0 are passed on. Each other area is scrolled to the
        /// same position, so stacked areas show the same time span.
        /// </summary>
        private void Chart_AxisViewChanged(object sender, ViewEventArgs e)
        {
            if (e.ChartArea != chart.ChartAreas[0]) return;
            if (e.Axis.AxisName != AxisName.X) return;
            foreach (ChartArea chartArea in chart.ChartAreas)
            {
                if (chartArea != chart.ChartAreas[0])
                    chartArea.AxisX.ScaleView.Scroll(e.Axis.ScaleView.Position);
            }
        }

        /// <summary>
        /// The first call creates area 0 with the time axis. Each later call adds an area aligned
        /// with area 0, hides its X axis and recomputes the vertical layout.
        /// </summary>
        private void AddChartArea()
        {
            int areaIndex = chart.ChartAreas.Count;
            chart.ChartAreas.Add("chartArea" + areaIndex);

            ChartArea area = chart.ChartAreas[areaIndex];

            if (areaIndex == 0)
            {
                area.AxisX.Title = language.Form_LogIt_Zeitstempel;
                area.AxisX.TitleFont = new Font("Verdana", 10F, FontStyle.Bold);
                area.AxisX.LabelStyle.Format = "dd-MM-yyyy HH:mm";
            }
            else
            {
                area.CursorX.IsUserEnabled = false;
                area.AxisX.Enabled = AxisEnabled.False;
                // Alignment with area 0 keeps the time positions of both areas in line, so only
                // area 0 needs X labels.
                area.AlignWithChartArea = chart.ChartAreas[0].Name;

                chart.ChartAreas[0].AxisX.Title = "";
                chart.ChartAreas[0].Position.Y = 3f;
                // Heights use integer division. With 2 areas, area 0 spans Y 3 to 63 (120/2 = 60),
                // and area 1 starts at 63 with height 60/2+2 = 32.
                chart.ChartAreas[0].Position.Height = 120 / chart.ChartAreas.Count;
                chart.ChartAreas[0].Position.Width = 80f;
                for (areaIndex = 1; areaIndex < chart.ChartAreas.Count; areaIndex++)
                {
                    chart.ChartAreas[areaIndex].Position.Y = chart.ChartAreas[areaIndex - 1].Position.Bottom;
                    chart.ChartAreas[areaIndex].Position.Height = 60 / chart.ChartAreas.Count + 2;
                    chart.ChartAreas[areaIndex].Position.Width = 80f;
                }
            }
            area.CursorY.IsUserSelectionEnabled = true;
            area.CursorX.IsUserSelectionEnabled = true;
            // The X selection cursor snaps to whole hours.
            area.CursorX.IntervalType = DateTimeIntervalType.Hours;
            area.CursorX.Interval = 1;
            // The Y axis is not forced to include zero.
            area.AxisY.IsStartedFromZero = false;
            area.AxisY.TitleFont = new Font("Verdana", 10F, FontStyle.Bold);
            area.BorderDashStyle = ChartDashStyle.Solid;
            area.BorderWidth = 1;
        }
        #endregion

        #region ContextMenu
        /// <summary>
        /// Passes the visible range to the print dialog: the zoomed view if zoomed, else the whole
        /// axis. The dialog may change start and end by reference.
        /// </summary>
        private void DruckenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChartArea area = chart.ChartAreas[0];
            DateTime start = DateTime.FromOADate(area.AxisX.ScaleView.IsZoomed ? area.AxisX.ScaleView.ViewMinimum : area.AxisX.Minimum);
            DateTime end = DateTime.FromOADate(area.AxisX.ScaleView.IsZoomed ? area.AxisX.ScaleView.ViewMaximum : area.AxisX.Maximum);

            if (Form_GrafikDrucken.ShowDialog(this, ref start, ref end) == DialogResult.Cancel) return;
            // Zooms area 0 only when the user changed the range. The AxisViewChanged handler then
            // carries the new position to the other areas.
            if (start != DateTime.FromOADate(area.AxisX.ScaleView.IsZoomed ? area.AxisX.ScaleView.ViewMinimum : area.AxisX.Minimum) ||
                end != DateTime.FromOADate(area.AxisX.ScaleView.IsZoomed ? area.AxisX.ScaleView.ViewMaximum : area.AxisX.Maximum))
                area.AxisX.ScaleView.Zoom(start.ToOADate(), end.ToOADate());
            // Print(true) shows the print dialog before printing.
            chart.Printing.Print(true);
        }
        #endregion

        #region Zoom
        /// <summary>
        /// CheckedChanged fires both for the button that loses the check and for the one that gains
        /// it, so only the newly checked, enabled button acts. This one sets a 6-hour view with
        /// 1-hour scroll steps in every area.
        /// </summary>
        private void RadioButton_Zoom6h_CheckedChanged(object sender, EventArgs e)
        {
            if (!radioButton_Zoom6h.Checked || !radioButton_Zoom6h.Enabled) return;
            foreach (ChartArea chartArea in chart.ChartAreas)
            {
                chartArea.AxisX.ScaleView.SizeType = DateTimeIntervalType.Hours;
                chartArea.AxisX.ScaleView.Size = 6;
                chartArea.AxisX.ScaleView.SmallScrollMinSizeType = DateTimeIntervalType.Hours;
                chartArea.AxisX.ScaleView.SmallScrollMinSize = 1;
            }
            // The button name is stored so that SetLastZoom can match it later. A null sender
            // skips storing.
            if (sender != null)
                if (sender is RadioButton radioButton)
                    Global.RegistrySetOption("LAST_SELECTED_COMPARE_ZOOM", radioButton.Name);
            // Scrolling to the newest data is done by the timer after the view size change.
            timer_scrollToEnd.Start();
        }

        /// <summary>
        /// Sets a 1-day view with 6-hour scroll steps. It follows the same guard, store and scroll
        /// pattern as the 6-hour handler.
        /// </summary>
        private void RadioButton_ZoomTag_CheckedChanged(object sender, EventArgs e)
        {
            if (!radioButton_ZoomTag.Checked || !radioButton_ZoomTag.Enabled) return;
            foreach (ChartArea chartArea in chart.ChartAreas)
            {
                chartArea.AxisX.ScaleView.SizeType = DateTimeIntervalType.Days;
                chartArea.AxisX.ScaleView.Size = 1;
                chartArea.AxisX.ScaleView.SmallScrollMinSizeType = DateTimeIntervalType.Hours;
                chartArea.AxisX.ScaleView.SmallScrollMinSize = 6;
            }
            if (sender != null)
                if (sender is RadioButton radioButton)
                    Global.RegistrySetOption("LAST_SELECTED_COMPARE_ZOOM", radioButton.Name);
            timer_scrollToEnd.Start();
        }

        /// <summary>
        /// Sets a 1-week view with 1-day scroll steps.
        /// </summary>
        private void RadioButton_ZoomWoche_CheckedChanged(object sender, EventArgs e)
        {
            if (!radioButton_ZoomWoche.Checked || !radioButton_ZoomWoche.Enabled) return;
            foreach (ChartArea chartArea in chart.ChartAreas)
            {
                chartArea.AxisX.ScaleView.SizeType = DateTimeIntervalType.Weeks;
                chartArea.AxisX.ScaleView.Size = 1;
                chartArea.AxisX.ScaleView.SmallScrollMinSizeType = DateTimeIntervalType.Days;
                chartArea.AxisX.ScaleView.SmallScrollMinSize = 1;
            }
            if (sender != null)
                if (sender is RadioButton radioButton)
                    Global.RegistrySetOption("LAST_SELECTED_COMPARE_ZOOM", radioButton.Name);
            timer_scrollToEnd.Start();
        }

        /// <summary>
        /// Sets a 1-month view with 7-day scroll steps.
        /// </summary>
        private void RadioButton_ZoomMonat_CheckedChanged(object sender, EventArgs e)
        {
            if (!radioButton_ZoomMonat.Checked || !radioButton_ZoomMonat.Enabled) return;
            foreach (ChartArea chartArea in chart.ChartAreas)
            {
                chartArea.AxisX.ScaleView.SizeType = DateTimeIntervalType.Months;
                chartArea.AxisX.ScaleView.Size = 1;
                chartArea.AxisX.ScaleView.SmallScrollMinSizeType = DateTimeIntervalType.Days;
                chartArea.AxisX.ScaleView.SmallScrollMinSize = 7;
            }
            if (sender != null)
                if (sender is RadioButton radioButton)
                    Global.RegistrySetOption("LAST_SELECTED_COMPARE_ZOOM", radioButton.Name);
            timer_scrollToEnd.Start();
        }

        /// <summary>
        /// NaN sizes remove the fixed view size, so the whole data range is shown.
        /// </summary>
        private void RadioButton_ZoomAlles_CheckedChanged(object sender, EventArgs e)
        {
            if (!radioButton_ZoomAlles.Checked || !radioButton_ZoomAlles.Enabled) return;
            foreach (ChartArea chartArea in chart.ChartAreas)
            {
                chartArea.AxisX.ScaleView.SizeType = DateTimeIntervalType.Auto;
                chartArea.AxisX.ScaleView.Size = double.NaN;
                chartArea.AxisX.ScaleView.SmallScrollMinSizeType = DateTimeIntervalType.Auto;
                chartArea.AxisX.ScaleView.SmallScrollMinSize = double.NaN;
            }
            if (sender != null)
                if (sender is RadioButton radioButton)
                    Global.RegistrySetOption("LAST_SELECTED_COMPARE_ZOOM", radioButton.Name);
            timer_scrollToEnd.Start();
        }
        /// <summary>
        /// Checks the radio button whose name was stored last, which runs that button's
        /// CheckedChanged handler if its state changes. Returns false for an empty or unknown
        /// stored name.
        /// </summary>
        public bool SetLastZoom()
        {
            switch (Global.RegistryGetOption("LAST_SELECTED_COMPARE_ZOOM"))
            {
                case "radioButton_Zoom6h":
                    radioButton_Zoom6h.Checked = true;
                    return true;
                case "radioButton_ZoomTag":
                    radioButton_ZoomTag.Checked = true;
                    return true;
                case "radioButton_ZoomWoche":
                    radioButton_ZoomWoche.Checked = true;
                    return true;
                case "radioButton_ZoomMonat":
                    radioButton_ZoomMonat.Checked = true;
                    return true;
                case "radioButton_ZoomAlles":
                    radioButton_ZoomAlles.Checked = true;
                    return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Adds one GraphInfo per unit. Its extreme initial Min and Max make the first SetGraphInfo
        /// call overwrite both.
        /// </summary>
        internal void InitEinheit(EINHEIT Einheit)
        {
            if (!graphInfos.ContainsKey(Einheit))
                graphInfos.Add(Einheit, new GraphInfo());
        }
        /// <summary>
        /// Limits are pooled across all units, not kept per unit. The first active non-NaN limit is
        /// kept. For example, warning maxima 30, 30, 35 leave warnMax at 30 and clear
        /// allSameWarnMax at the third channel.
        /// </summary>
        internal void SetGraphInfo(Class_Messkanal mk)
        {
            GraphInfo graphInfo = graphInfos[mk.Einheit];
            Alarm warning = mk.alarmList[AlarmTyp.Warning];
            Alarm alarm = mk.alarmList[AlarmTyp.Alarm];

            if (warning.Active)
            {
                if (double.IsNaN(warnMin))
                    warnMin = warning.MinGrenzwert;
                else if (!double.IsNaN(warning.MinGrenzwert) && (warnMin != warning.MinGrenzwert))
                    allSameWarnMin = false;

                if (double.IsNaN(warnMax))
                    warnMax = warning.MaxGrenzwert;
                else if (!double.IsNaN(warning.MaxGrenzwert) && (warnMax != warning.MaxGrenzwert))
                    allSameWarnMax = false;
            }

            if (alarm.Active)
            {
                if (double.IsNaN(alarmMin))
                    alarmMin = alarm.MinGrenzwert;
                else if (!double.IsNaN(alarm.MinGrenzwert) && (alarmMin != alarm.MinGrenzwert))
                    allSameAlarmMin = false;

                if (double.IsNaN(alarmMax))
                    alarmMax = alarm.MaxGrenzwert;
                else if (!double.IsNaN(alarm.MaxGrenzwert) && (alarmMax != alarm.MaxGrenzwert))
                    allSameAlarmMax = false;
            }

            // Widens the unit scale to cover every channel's scale. For example, channel scales
            // 0..40 and -10..30 give GraphMin -10 and GraphMax 40.
            if (graphInfo.GraphMax < mk.graphScale.MaxYValue)
                graphInfo.GraphMax = mk.graphScale.MaxYValue;
            if (graphInfo.GraphMin > mk.graphScale.MinYValue)
                graphInfo.GraphMin = mk.graphScale.MinYValue;
            // The first channel sets the base line. Any later different value clears
            // GraphBaseEqual, and Show() then leaves the axis crossing unset.
            if (!graphInfo.GraphBaseInitialized)
            {
                graphInfo.GraphBase = mk.graphScale.BaseYLine;
                graphInfo.GraphBaseInitialized = true;
            }
            else if (graphInfo.GraphBase != mk.graphScale.BaseYLine)
                graphInfo.GraphBaseEqual = false;
            // GraphInfo is a class, so this stores the same reference that was already changed in
            // place.
            graphInfos[mk.Einheit] = graphInfo;
        }

        /// <summary>
        /// Creates a series named after module and channel and returns its index. On a name clash
        /// it prefixes the location, then also the project, then appends a two-digit counter. For
        /// example, "M1 K1" becomes "S1 M1 K1", then "P1 S1 M1 K1", then "P1 S1 M1 K1_00" or the
        /// first free number.
        /// </summary>
        internal int NewSeries(Class_Messkanal Messkanal)
        {
            string SeriesName = Messkanal.Modul.Bezeichnung + " " + Messkanal.Bezeichnung;

            //Fehler! Bezeichung existiert schon -> jeweils alle übergeordneten Knoten hinzufügen
            if (chart.Series.FindByName(SeriesName) != null)
            {
                SeriesName = Messkanal.Modul.Standort.Bezeichnung + " " + SeriesName;

                if (chart.Series.FindByName(SeriesName) != null)
                    SeriesName = Messkanal.Modul.Standort.Projekt.Bezeichnung + " " + SeriesName;

                if (chart.Series.FindByName(SeriesName) != null)
                {
                    int i = 0;
                    while (chart.Series.FindByName(SeriesName + "_" + i.ToString("00")) != null)
                        i++;
                    SeriesName = SeriesName + "_" + i.ToString("00");
                }
            }//if !=null

            //Messdatenserie hinzufügen
            chart.Series.Add(SeriesName);
            // Channels of TCheck modules are drawn as circle points. All others are drawn as
            // splines.
            bool isTCheck = Messkanal.Modul.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL;
            int index = chart.Series.IndexOf(SeriesName);
            if (isTCheck) chart.Series[index].MarkerStyle = MarkerStyle.Circle;
            chart.Series[index].ChartType = isTCheck ? SeriesChartType.Point : SeriesChartType.Spline;
            chart.Series[index].XValueType = ChartValueType.DateTime;
            chart.Series[index].LegendText = SeriesName;
            chart.Series[index].IsVisibleInLegend = true;
            // The tooltip shows time and value, and Global.LocalTemperatureUnit is appended for
            // every series whatever its unit.
            chart.Series[index].ToolTip = SeriesName + " #VALX{dd-MM-yyyy  HH:mm} #VALY{G}" + Global.LocalTemperatureUnit;
            chart.Series[index].BorderWidth = 1;
            // Gap markers added by AddKanalWerte are empty points, so they are drawn transparent
            // and no line crosses a gap.
            chart.Series[index].EmptyPointStyle.Color = Color.Transparent;
            // Holds the unit text, which Show() reuses as the Y axis title.
            chart.Series[index].LabelToolTip = Messkanal.Einheit_ToLocalString();

            // Requires the unit entry created by InitEinheit.
            graphInfos[Messkanal.Einheit].series.Add(chart.Series[index]);

            return index;
        }
        /// <summary>
        /// Fills one channel's series from the opened recordset in ascending time order. It inserts
        /// gap markers, limits values to the channel scale, updates progress inside this channel's
        /// share, and records the channel and its project.
        /// </summary>
        public void AddKanalWerte(List<Class_Messkanal> MesskanalListe, int MesskanalIndex, Recordset messdaten)
        {
            Class_Messkanal messkanal = MesskanalListe[MesskanalIndex];
            int seriesIndex = NewSeries(messkanal);

            // This channel's share of the progress bar. For example, with 4 channels at index 2,
            // the share starts at 50 and spans 25.
            double progressPart = 100D / MesskanalListe.Count;
            double startProgress = progressPart * MesskanalIndex;

            //Punkte eintragen
            if (messdaten.RecordCount > 0)
            {
                Class_MesswerteRecordset records = new Class_MesswerteRecordset(messdaten, Class_MesswerteRecordset.SortDirection.Up);
                if (records.Count > 0)
                {
                    DateTime prevTime = records[0].zeitstempel;
                    // Gap threshold in minutes is ReduktionsIntervall·15, so 2 gives 30 minutes.
                    // For TCheck modules the threshold is int.MaxValue minutes (thousands of
                    // years), so gap markers are effectively never added.
                    int loopstep = (messkanal.Modul.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL) ? int.MaxValue : messkanal.ReduktionsIntervall * 15;
                    // Progress is updated about 50 times per channel. With fewer than 50 records,
                    // intervall becomes 1 and progress updates on every record.
                    int intervall = messdaten.RecordCount / 50;
                    if (intervall == 0) intervall = 1;
                    int i = 0;
                    foreach (MesswerteRecord rec in records)
                    {
                        //Abstand zum letzten zu groß? -> Lücke in Grafik einfügen
                        if (rec.zeitstempel > prevTime.AddMinutes(loopstep))
                        {
                            //leeren Punkt 1Minute nach prevTime hinzufügen (sonst Verbindung darüber/drunter)
                            DateTime nextTime = prevTime.AddMinutes(1);
                            // Converted with ToLocalTime the same way as real points, so markers
                            // line up with them.
                            nextTime = nextTime.ToLocalTime();
                            DataPoint edp = new DataPoint(nextTime.ToOADate(), 0) { IsEmpty = true };
                            AddPoint(seriesIndex, edp);

                            //leeren Punkt 1Minute vor rec.zeitstempel einfügen
                            nextTime = rec.zeitstempel;
                            nextTime = nextTime.AddMinutes(-1);
                            nextTime = nextTime.ToLocalTime();
                            edp = new DataPoint(nextTime.ToOADate(), 0) { IsEmpty = true };
                            AddPoint(seriesIndex, edp);
                        }

                        DateTime time = rec.zeitstempel;
                        time = time.ToLocalTime();
                        double x = time.ToOADate();
                        double y = messkanal.SkalierterWert(rec.wert);

                        //Grafik außerhalb Graphgrenzen
                        if (y > messkanal.graphScale.MaxYValue)
                            y = messkanal.graphScale.MaxYValue + 1;

                        if (y < messkanal.graphScale.MinYValue)
                            y = messkanal.graphScale.MinYValue - 1;

                        AddPoint(seriesIndex, x, y);

                        // Keeps the unconverted timestamp, so gap tests compare record times in
                        // the same time base.
                        prevTime = rec.zeitstempel;

                        // The counter is incremented after the modulo test, so the first record (i
                        // = 0) always triggers an update.
                        if ((i++ % intervall) == 0)
                        {
                            SetProgressBar(startProgress + progressPart * i / records.Count);
                            // Keeps the window responsive during long loads. This is also why
                            // Show(int) guards against re-entry.
                            Application.DoEvents();
                        }
                    }//foreach
                    SetProgressBar(startProgress + progressPart * i / records.Count);
                }//if
            }//if
            messkanäle.Add(messkanal);

            // A channel from a second project disables saving, since the template would be written
            // to the first channel's database only.
            if (firstFoundProject == null)
                firstFoundProject = messkanal.Modul.Standort.Projekt;
            else if (firstFoundProject != messkanal.Modul.Standort.Projekt)
                vorlageSpeichernToolStripMenuItem.Enabled = false;
        }
        /// <summary>
        /// Rounds to the nearest whole number and mirrors the value to the application-wide
        /// progress bar.
        /// </summary>
        private void SetProgressBar(double value)
        {
            int val = (int)Math.Round(value); ;
            progressBar.Value = val;
            Global.SetProgressBar(val);
        }

        internal void AddPoint(int seriesIndex, DataPoint edp)
        {
            chart.Series[seriesIndex].Points.Add(edp);
        }
        internal void AddPoint(int seriesIndex, double x, double y)
        {
            chart.Series[seriesIndex].Points.AddXY(x, y);
        }

        /// <summary>
        /// Show() assigns positions by counting up from None. UpperLeft and UpperRight go to area
        /// 0, later ones to area 1. Left positions use the primary Y axis, all others the secondary
        /// one. Any position after LowerRight, Nirvana included, also lands on area 1's secondary
        /// axis.
        /// </summary>
        public enum Position { None, UpperLeft, UpperRight, LowerLeft, LowerRight, Nirvana }
        /// <summary>
        /// Per-unit scale, base line state, chart position and series. Min and Max start at
        /// opposite extremes so the first channel sets both.
        /// </summary>
        public class GraphInfo
        {
            public double GraphMin = double.MaxValue, GraphMax = double.MinValue, GraphBase = 0;
            public bool GraphBaseInitialized = false, GraphBaseEqual = true;
            public Position showPos = Position.None;
            public List<Series> series = new List<Series>();
        }

        #region public Show

        /// <summary>
        /// Updates navigation, maps units to areas and axes, sets axis ranges and alarm bands,
        /// shows the form and starts the zoom-restore timer. It hides Form.Show, so calls through a
        /// Form reference skip all of this.
        /// </summary>
        public new void Show()
        {
            #region Vor/Zurück
            // Back is enabled only when a previous template exists, and its tooltip names that
            // template. Index 0 or -1 disables it.
            if (vorlagen.Count > 0 && shownVorlagenIndex > 0)
            {
                button_back.Enabled = true;
                toolTip.SetToolTip(button_back, vorlagen[shownVorlagenIndex - 1]);
            }
            else
            {
                button_back.Enabled = false;
                toolTip.SetToolTip(button_back, "");
            }

            // With no template shown (index -1) and at least one name known, forward is enabled
            // and points to the first template.
            if (vorlagen.Count > 0 && shownVorlagenIndex < vorlagen.Count - 1)
            {
                button_forward.Enabled = true;
                toolTip.SetToolTip(button_forward, vorlagen[shownVorlagenIndex + 1]);
            }
            else
            {
                button_forward.Enabled = false;
                toolTip.SetToolTip(button_forward, "");
            }
            #endregion

            #region EINHEIT > links,rechts,...
            // Degrees Celsius gets the first position, percent the next free one, and all other
            // units follow in dictionary order. Units Celsius, percent and one more give
            // UpperLeft, UpperRight and LowerLeft; percent alone gives UpperLeft.
            Position currentPosition = Position.None;

            if (graphInfos.ContainsKey(EINHEIT.GradCelsius))
                graphInfos[EINHEIT.GradCelsius].showPos = ++currentPosition;

            if (graphInfos.ContainsKey(EINHEIT.Prozent))
                graphInfos[EINHEIT.Prozent].showPos = ++currentPosition;

            foreach (EINHEIT einheit in graphInfos.Keys)
                if (graphInfos[einheit].showPos == Position.None)
                    graphInfos[einheit].showPos = ++currentPosition;

            // A third unit needs area 1. The count test ensures that area is added only once.
            if (graphInfos.Count > 2 && chart.ChartAreas.Count < 2)
                AddChartArea();

            foreach (EINHEIT einheit in graphInfos.Keys)
            {
                GraphInfo graphInfo = graphInfos[einheit];
                if (graphInfo.showPos != Position.None)
                {
                    ChartArea cArea = chart.ChartAreas[graphInfo.showPos < Position.LowerLeft ? 0 : 1];
                    foreach (Series s in graphInfo.series)
                    {
                        s.ChartArea = cArea.Name;
                        s.YAxisType = graphInfo.showPos == Position.UpperLeft || graphInfo.showPos == Position.LowerLeft ? AxisType.Primary : AxisType.Secondary;
                    }

                    if (graphInfo.showPos == Position.UpperLeft || graphInfo.showPos == Position.LowerLeft)
                    {
                        // Every unit's range is passed through Global.ToLocalTemperature. The
                        // interval is a fifth of the range truncated to an integer: -10..40 gives
                        // 10, and a range under 5 gives 0.
                        cArea.AxisY.Minimum = Global.ToLocalTemperature(graphInfo.GraphMin);
                        cArea.AxisY.Maximum = Global.ToLocalTemperature(graphInfo.GraphMax);
                        cArea.AxisY.Interval = (int)((cArea.AxisY.Maximum - cArea.AxisY.Minimum) / 5D);
                        // The axis crossing is set only when all channels of the unit share one
                        // base line.
                        if (graphInfo.GraphBaseEqual)
                            cArea.AxisY.Crossing = Global.ToLocalTemperature(graphInfo.GraphBase);
                        // The unit text of the first series becomes the axis title.
                        if (graphInfo.series.Count > 0)
                            cArea.AxisY.Title = graphInfo.series[0].LabelToolTip;
                    }
                    else
                    {
                        cArea.AxisY2.Minimum = Global.ToLocalTemperature(graphInfo.GraphMin);
                        cArea.AxisY2.Maximum = Global.ToLocalTemperature(graphInfo.GraphMax);
                        cArea.AxisY2.Interval = (int)((cArea.AxisY2.Maximum - cArea.AxisY2.Minimum) / 5D);
                        if (graphInfo.GraphBaseEqual)
                            cArea.AxisY2.Crossing = Global.ToLocalTemperature(graphInfo.GraphBase);
                        if (graphInfo.series.Count > 0)
                            cArea.AxisY2.Title = graphInfo.series[0].LabelToolTip;
                    }
                }
            }
            #endregion

            #region Alarm Hintergrund

            // Bands are drawn only when a single unit is shown: a red background, a grey strip for
            // the alarm band and a white strip added after it for the warning band. With alarm
            // 0..40 and warning 5..35 on an axis -10..50, the result is red below 0 and above 40,
            // grey from 0 to 5 and 35 to 40, and white from 5 to 35.
            if (graphInfos.Count == 1)
            {
                ////gesamter Graph rot
                chart.ChartAreas[0].BackColor = Color.FromArgb(255, 160, 160);
                //Alarm (grau)
                StripLine sLine = new StripLine()
                {
                    BackColor = Color.FromArgb(220, 220, 220)
                };
                // A missing (NaN) or differing alarm limit falls back to the axis bound. An
                // inverted range draws no strip and is only logged.
                double from = double.IsNaN(alarmMin) || !allSameAlarmMin ? chart.ChartAreas[0].AxisY.Minimum : Global.ToLocalTemperature(alarmMin);
                double to = double.IsNaN(alarmMax) || !allSameAlarmMax ? chart.ChartAreas[0].AxisY.Maximum : Global.ToLocalTemperature(alarmMax);
                if (from <= to)
                {
                    sLine.IntervalOffset = from;
                    sLine.StripWidth = to - sLine.IntervalOffset;
                    chart.ChartAreas[0].AxisY.StripLines.Add(sLine);
                }
                else
                    Global.Debug("Vergleichgrafik Alarm-Stripes min > max: " + from + " > " + to + " (allSameAlarmMin = " + allSameAlarmMin + " and allSameAlarmMax = " + allSameAlarmMax + ")");
                //Warning (weiß)
                sLine = new StripLine() { BackColor = Color.White };
                // The warning band falls back first to the alarm limit, then to the axis bound.
                // Without warning limits the white strip therefore covers the grey one.
                from = double.IsNaN(warnMin) || !allSameWarnMin ? (double.IsNaN(alarmMin) || !allSameAlarmMin ? chart.ChartAreas[0].AxisY.Minimum : Global.ToLocalTemperature(alarmMin)) : Global.ToLocalTemperature(warnMin);
                to = double.IsNaN(warnMax) || !allSameWarnMax ? (double.IsNaN(alarmMax) || !allSameAlarmMax ? chart.ChartAreas[0].AxisY.Maximum : Global.ToLocalTemperature(alarmMax)) : Global.ToLocalTemperature(warnMax);
                if (from <= to)
                {
                    sLine.IntervalOffset = from;
                    sLine.StripWidth = to - sLine.IntervalOffset;
                    chart.ChartAreas[0].AxisY.StripLines.Add(sLine);
                }
                else
                    Global.Debug("Vergleichgrafik Warn-Stripes min > max: " + from + " > " + to + " (allSameAlarmMin = " + allSameAlarmMin + " and allSameAlarmMax = " + allSameAlarmMax + ")");
            }
            else
                chart.ChartAreas[0].BackColor = Color.FromArgb(255, 255, 255);
            #endregion

            base.Show();
            // Restores the zoom one timer interval (1000 ms) after showing.
            timer_checkZoom.Start();
        }
        #endregion

        #region Tick ScrollEnd
        /// <summary>
        /// Runs once. If no stored zoom applies, it switches to day zoom when area 0 spans more
        /// than 24 in OADate units, that is more than 24 days. Errors are ignored.
        /// </summary>
        private void Timer_checkZoom_Tick(object sender, EventArgs e)
        {
            timer_checkZoom.Stop();
            try
            {
                if (SetLastZoom()) return;
                if (chart.ChartAreas[0].AxisX.PositionToValue(100) - chart.ChartAreas[0].AxisX.PositionToValue(0) > 24)
                    radioButton_ZoomTag.Checked = true;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Needs at least one channel and a non-empty name of up to 128 characters. It writes the
        /// channel IDs joined by ';' under the template prefix into the first channel's database,
        /// in the format Show(int) parses.
        /// </summary>
        private void VorlageSpeichernToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (messkanäle.Count < 1) return;
            string name = "";
            if (InputBox.Show(language.Vorlage_Speichern, language.Bezeichnung_der_Vorlage, ref name, 128, null) == DialogResult.Cancel) return;
            if (name == "") return;

            string messkanalIds = string.Join(";", messkanäle.Select(mk => mk.ID.ToString()));
            if (DB.DbSetOption(messkanäle[0].Datenbank, "<VergleichsgrafikTemplate>" + name, messkanalIds))
            {
                vorlagelöschenToolStripMenuItem.Visible = true;
                vorlageSpeichernToolStripMenuItem.Visible = false;
                vorlagenBezeichnung = name;
            }
        }

        /// <summary>
        /// After deleting, it reloads the names. If the shown index is now past the end, it steps
        /// back one and reloads. For example, with 3 templates and index 2 shown, 2 names remain
        /// and index 1 is loaded. An index of -1 leaves the view unchanged.
        /// </summary>
        private void VorlagelöschenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (vorlagenBezeichnung == "") return;
            // The project is taken from messkanäle[0], or from projekt when no channel was
            // loaded.
            if (DB.DbDeleteOption(messkanäle.Count > 0 ? messkanäle[0].Modul.Standort.Projekt : projekt, "<VergleichsgrafikTemplate>" + vorlagenBezeichnung))
            {
                vorlagelöschenToolStripMenuItem.Visible = false;
                vorlageSpeichernToolStripMenuItem.Visible = true;
                vorlagenBezeichnung = "";
                if (projekt != null)
                    vorlagen = projekt.VergleichsgrafikVorlageToolStripMenuItemArray.Select(r => r.Text).ToList();
                if (shownVorlagenIndex >= vorlagen.Count) shownVorlagenIndex--;
                Show(shownVorlagenIndex);
            }
        }
        /// <summary>
        /// Runs once per zoom change and scrolls area 0 to the newest data. The other areas follow
        /// through AxisViewChanged.
        /// </summary>
        private void Timer_scrollToEnd_Tick(object sender, EventArgs e)
        {
            timer_scrollToEnd.Stop();
            try
            {
                chart.ChartAreas[0].AxisX.ScaleView.Scroll(ScrollType.Last);
            }
            catch (Exception ex)
            {
                Global.Debug(ex);
            }
        }

        /// <summary>
        /// Choosing a file resets the shared counter, stores the path, enables quick saving and
        /// writes the first image right away.
        /// </summary>
        private void GrafikspeichernToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (saveFileDialog.ShowDialog(this) == DialogResult.Cancel) return;
            screenShotNum = 0;
            screenShotPath = saveFileDialog.FileName;
            button_Speichern.Enabled = screenShotPath != "";
            Button_Speichern_Click(sender, e);
        }

        /// <summary>
        /// Compares the extension case-sensitively with the ChartImageFormat names: "a.Png" gives
        /// Png, while "a.png", "a.jpg" or a name without an extension gives Bmp.
        /// </summary>
        public static ChartImageFormat FromFileName(string Filename)
        {
            if (!Filename.Contains(".")) return ChartImageFormat.Bmp;
            string extension = Path.GetExtension(Filename).TrimStart('.');

            foreach (ChartImageFormat f in (ChartImageFormat[])Enum.GetValues(typeof(ChartImageFormat)))
                if (f.ToString() == extension) return f;

            return ChartImageFormat.Bmp;
        }

        /// <summary>
        /// Inserts a three-digit counter before the extension, so C:\x\graf.Png is saved as
        /// graf000.Png, then graf001.Png. The counter is static, so it continues across windows.
        /// </summary>
        private void Button_Speichern_Click(object sender, EventArgs e)
        {
            string dir = Path.GetDirectoryName(screenShotPath),
                file = Path.GetFileNameWithoutExtension(screenShotPath),
                ext = Path.GetExtension(screenShotPath);
            chart.SaveImage(dir + "\\" + file + screenShotNum.ToString("000") + ext, FromFileName(screenShotPath));
            screenShotNum++;
        }

        /// <summary>
        /// Show(int) ignores an index before the first template, so there is no wrap-around.
        /// </summary>
        private void Button_back_Click(object sender, EventArgs e)
        {
            Show(shownVorlagenIndex - 1);
        }

        /// <summary>
        /// An index past the last template is ignored the same way.
        /// </summary>
        private void Button_forward_Click(object sender, EventArgs e)
        {
            Show(shownVorlagenIndex + 1);
        }
        #endregion
        #region Designer generated code

        /// <summary>
        /// Disposes the designer components, which include both timers and the tooltip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: texts and positions come from the form's resources. It wires every
        /// event handler used above and sets timer_checkZoom to 1000 ms.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Vergleichsgrafik));
            Legend legend1 = new Legend();
            this.chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.dateiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.druckenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.grafikspeichernToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vorlageSpeichernToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vorlagelöschenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.radioButton_ZoomAlles = new System.Windows.Forms.RadioButton();
            this.radioButton_ZoomTag = new System.Windows.Forms.RadioButton();
            this.radioButton_ZoomMonat = new System.Windows.Forms.RadioButton();
            this.radioButton_ZoomWoche = new System.Windows.Forms.RadioButton();
            this.label_Zoomvorgabe = new System.Windows.Forms.Label();
            this.radioButton_Zoom6h = new System.Windows.Forms.RadioButton();
            this.timer_checkZoom = new System.Windows.Forms.Timer(this.components);
            this.timer_scrollToEnd = new System.Windows.Forms.Timer(this.components);
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.button_Speichern = new System.Windows.Forms.Button();
            this.button_back = new System.Windows.Forms.Button();
            this.button_forward = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.progressBar = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // chart
            // 
            resources.ApplyResources(this.chart, "chart");
            legend1.Name = "Legende";
            this.chart.Legends.Add(legend1);
            this.chart.Name = "chart";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dateiToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // dateiToolStripMenuItem
            // 
            this.dateiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.druckenToolStripMenuItem,
            this.grafikspeichernToolStripMenuItem,
            this.vorlageSpeichernToolStripMenuItem,
            this.vorlagelöschenToolStripMenuItem});
            this.dateiToolStripMenuItem.Name = "dateiToolStripMenuItem";
            resources.ApplyResources(this.dateiToolStripMenuItem, "dateiToolStripMenuItem");
            // 
            // druckenToolStripMenuItem
            // 
            this.druckenToolStripMenuItem.Name = "druckenToolStripMenuItem";
            resources.ApplyResources(this.druckenToolStripMenuItem, "druckenToolStripMenuItem");
            this.druckenToolStripMenuItem.Click += new System.EventHandler(this.DruckenToolStripMenuItem_Click);
            // 
            // grafikspeichernToolStripMenuItem
            // 
            this.grafikspeichernToolStripMenuItem.Name = "grafikspeichernToolStripMenuItem";
            resources.ApplyResources(this.grafikspeichernToolStripMenuItem, "grafikspeichernToolStripMenuItem");
            this.grafikspeichernToolStripMenuItem.Click += new System.EventHandler(this.GrafikspeichernToolStripMenuItem_Click);
            // 
            // vorlageSpeichernToolStripMenuItem
            // 
            this.vorlageSpeichernToolStripMenuItem.Name = "vorlageSpeichernToolStripMenuItem";
            resources.ApplyResources(this.vorlageSpeichernToolStripMenuItem, "vorlageSpeichernToolStripMenuItem");
            this.vorlageSpeichernToolStripMenuItem.Click += new System.EventHandler(this.VorlageSpeichernToolStripMenuItem_Click);
            // 
            // vorlagelöschenToolStripMenuItem
            // 
            this.vorlagelöschenToolStripMenuItem.Name = "vorlagelöschenToolStripMenuItem";
            resources.ApplyResources(this.vorlagelöschenToolStripMenuItem, "vorlagelöschenToolStripMenuItem");
            this.vorlagelöschenToolStripMenuItem.Click += new System.EventHandler(this.VorlagelöschenToolStripMenuItem_Click);
            // 
            // radioButton_ZoomAlles
            // 
            resources.ApplyResources(this.radioButton_ZoomAlles, "radioButton_ZoomAlles");
            this.radioButton_ZoomAlles.Name = "radioButton_ZoomAlles";
            this.radioButton_ZoomAlles.UseVisualStyleBackColor = true;
            this.radioButton_ZoomAlles.CheckedChanged += new System.EventHandler(this.RadioButton_ZoomAlles_CheckedChanged);
            // 
            // radioButton_ZoomTag
            // 
            resources.ApplyResources(this.radioButton_ZoomTag, "radioButton_ZoomTag");
            this.radioButton_ZoomTag.Name = "radioButton_ZoomTag";
            this.radioButton_ZoomTag.UseVisualStyleBackColor = true;
            this.radioButton_ZoomTag.CheckedChanged += new System.EventHandler(this.RadioButton_ZoomTag_CheckedChanged);
            // 
            // radioButton_ZoomMonat
            // 
            resources.ApplyResources(this.radioButton_ZoomMonat, "radioButton_ZoomMonat");
            this.radioButton_ZoomMonat.Name = "radioButton_ZoomMonat";
            this.radioButton_ZoomMonat.UseVisualStyleBackColor = true;
            this.radioButton_ZoomMonat.CheckedChanged += new System.EventHandler(this.RadioButton_ZoomMonat_CheckedChanged);
            // 
            // radioButton_ZoomWoche
            // 
            resources.ApplyResources(this.radioButton_ZoomWoche, "radioButton_ZoomWoche");
            this.radioButton_ZoomWoche.Name = "radioButton_ZoomWoche";
            this.radioButton_ZoomWoche.UseVisualStyleBackColor = true;
            this.radioButton_ZoomWoche.CheckedChanged += new System.EventHandler(this.RadioButton_ZoomWoche_CheckedChanged);
            // 
            // label_Zoomvorgabe
            // 
            resources.ApplyResources(this.label_Zoomvorgabe, "label_Zoomvorgabe");
            this.label_Zoomvorgabe.BackColor = System.Drawing.Color.Azure;
            this.label_Zoomvorgabe.Name = "label_Zoomvorgabe";
            // 
            // radioButton_Zoom6h
            // 
            resources.ApplyResources(this.radioButton_Zoom6h, "radioButton_Zoom6h");
            this.radioButton_Zoom6h.Name = "radioButton_Zoom6h";
            this.radioButton_Zoom6h.UseVisualStyleBackColor = true;
            this.radioButton_Zoom6h.CheckedChanged += new System.EventHandler(this.RadioButton_Zoom6h_CheckedChanged);
            // 
            // timer_checkZoom
            // 
            this.timer_checkZoom.Interval = 1000;
            this.timer_checkZoom.Tick += new System.EventHandler(this.Timer_checkZoom_Tick);
            // 
            // timer_scrollToEnd
            // 
            this.timer_scrollToEnd.Tick += new System.EventHandler(this.Timer_scrollToEnd_Tick);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "Jpeg";
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
            // 
            // button_Speichern
            // 
            resources.ApplyResources(this.button_Speichern, "button_Speichern");
            this.button_Speichern.Name = "button_Speichern";
            this.button_Speichern.UseVisualStyleBackColor = true;
            this.button_Speichern.Click += new System.EventHandler(this.Button_Speichern_Click);
            // 
            // button_back
            // 
            resources.ApplyResources(this.button_back, "button_back");
            this.button_back.BackgroundImage = global::Seldarel.AlnoNex.Properties.Resources.back_icon;
            this.button_back.Image = global::Seldarel.AlnoNex.Properties.Resources.back_icon;
            this.button_back.Name = "button_back";
            this.button_back.UseVisualStyleBackColor = true;
            this.button_back.Click += new System.EventHandler(this.Button_back_Click);
            // 
            // button_forward
            // 
            resources.ApplyResources(this.button_forward, "button_forward");
            this.button_forward.BackgroundImage = global::Seldarel.AlnoNex.Properties.Resources.forward_icon;
            this.button_forward.Image = global::Seldarel.AlnoNex.Properties.Resources.forward_icon;
            this.button_forward.Name = "button_forward";
            this.button_forward.UseVisualStyleBackColor = true;
            this.button_forward.Click += new System.EventHandler(this.Button_forward_Click);
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // Form_Vergleichsgrafik
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button_forward);
            this.Controls.Add(this.button_back);
            this.Controls.Add(this.button_Speichern);
            this.Controls.Add(this.radioButton_Zoom6h);
            this.Controls.Add(this.radioButton_ZoomAlles);
            this.Controls.Add(this.radioButton_ZoomTag);
            this.Controls.Add(this.radioButton_ZoomMonat);
            this.Controls.Add(this.radioButton_ZoomWoche);
            this.Controls.Add(this.label_Zoomvorgabe);
            this.Controls.Add(this.chart);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.progressBar);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form_Vergleichsgrafik";
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.ComponentModel.IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem dateiToolStripMenuItem;
        private ToolStripMenuItem druckenToolStripMenuItem;
        private RadioButton radioButton_ZoomAlles;
        private RadioButton radioButton_ZoomTag;
        private RadioButton radioButton_ZoomMonat;
        private RadioButton radioButton_ZoomWoche;
        private Label label_Zoomvorgabe;
        private RadioButton radioButton_Zoom6h;
        private System.Windows.Forms.Timer timer_checkZoom;
        internal ToolStripMenuItem vorlageSpeichernToolStripMenuItem;
        private ToolStripMenuItem vorlagelöschenToolStripMenuItem;
        private System.Windows.Forms.Timer timer_scrollToEnd;
        /// <summary>
        /// Static, so all windows share one counter for quick-save file names.
        /// </summary>
        private static int screenShotNum = 0;
        /// <summary>
        /// Static. An empty path means no file has been chosen yet, which keeps the quick-save
        /// button disabled.
        /// </summary>
        private static string screenShotPath = "";
        private ToolStripMenuItem grafikspeichernToolStripMenuItem;
        private SaveFileDialog saveFileDialog;
        private Button button_Speichern;
        private Button button_back;
        private Button button_forward;
        private ToolTip toolTip;
        private ProgressBar progressBar;
        #endregion


    }
}
