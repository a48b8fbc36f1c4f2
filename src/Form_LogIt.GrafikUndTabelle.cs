/*
 * Loads the measurements of the channel selected in the tree and shows them as a chart, a carpet
 * heat map or a table. ShowGraphTable is the entry point. It cancels and waits for both
 * BackgroundWorkers, wraps the queried recordset in showMesswerte, records lastShownMesskanal, and
 * then starts ShowTable and ShowGraph, beginning with the view of the selected tab. Both DoWork
 * handlers lock showMesswerte and read showMesskanal, so they fill one after the other rather than
 * at once. The graph worker either averages points into a ChartSeries or averages values by date
 * and quarter hour for the carpet. Its completion handler then sets the axes, alarm strip lines
 * and tooltips, and starts one-shot timers. The table worker builds Class_Tabelle_Row entries
 * newest first and decodes module error values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using ADODB;

using Seldarel.AlnoNex;

namespace Seldarel.AlnoNex
{
    public partial class Form_LogIt : System.Windows.Forms.Form
    {
        /// <summary>
        /// Tab picks which views are rebuilt, and force rebuilds even when the same channel is
        /// already shown. The method returns early if the selection is not a channel (clearing both
        /// views), if the channel is unchanged and force is false, or if the recordset cannot be
        /// opened.
        /// </summary>
        private void ShowGraphTable( ShowTab Tab, bool force = false )
        {
            Recordset rs = new RecordsetClass();

            Global.Debug("showGraphTable("+Tab.ToString()+", "+force.ToString()+")", Global.DebugRegion.Temp);

            // Any selected node that is not a Class_Messkanal, including no selection, empties the
            // grid and the chart.
            if( !(treeView_Main.SelectedNode is Class_Messkanal) )
            {
                dataGridView_Tabellenansicht.Rows.Clear();
                chart_main.Series.Clear();
                Global.Debug("showGraphTable() : return weil kein Messkanal", Global.DebugRegion.Temp);
                return;
            }

            // showMesskanal is shared with both worker threads, which read it while they fill.
            showMesskanal = (Class_Messkanal)treeView_Main.SelectedNode;

            // This is a reference comparison. The graph completion handler resets
            // lastShownMesskanal to null after a cancelled run, so the next call reloads the same
            // channel.
            if( lastShownMesskanal == showMesskanal && !force )
            {
                Global.Debug("showGraphTable() : return weil Messkanal schon angezeigt", Global.DebugRegion.Temp);
                return;
            }


            System.Diagnostics.Stopwatch stopWatch = new System.Diagnostics.Stopwatch();

            // Running loads are cancelled before showMesswerte is replaced. CancelAsync only sets
            // CancellationPending, which the fill loops poll, so the wait loop below is still
            // needed.
            if( BackgroundShowGraph.IsBusy )
            {
                stopWatch.Start();
                BackgroundShowGraph.CancelAsync();
                stopWatch.Stop();
                if( stopWatch.ElapsedMilliseconds > 50 )
                    Global.Debug("showGraphTable() : BackgroundShowGraph.CancelAsync() used " + stopWatch.ElapsedMilliseconds + "ms.", Global.DebugRegion.None);
            }


            if( BackgroundShowTable.IsBusy )
            {
                stopWatch.Start();
                BackgroundShowTable.CancelAsync();
                stopWatch.Stop();
                if( stopWatch.ElapsedMilliseconds > 50 )
                    Global.Debug("showGraphTable() : BackgroundShowTable.CancelAsync() used " + stopWatch.ElapsedMilliseconds + "ms.", Global.DebugRegion.None);
            }

            stopWatch.Start();
            // IsBusy is cleared through the form's message queue. Application.DoEvents lets that
            // happen, together with pending ProgressChanged and RunWorkerCompleted events, while
            // this UI-thread loop waits in 50 ms steps.
            while( BackgroundShowGraph.IsBusy || BackgroundShowTable.IsBusy )
            {
                Thread.Sleep(50);
                Application.DoEvents();
            }
            stopWatch.Stop();
            if( stopWatch.ElapsedMilliseconds > 50 )
                Global.Debug("showGraphTable() : waiting for BackgroundShowGraph || BackgroundShowTable used" + stopWatch.ElapsedMilliseconds + "ms.", Global.DebugRegion.None);


            // The string starts with the table name, not with SELECT. It is passed as it is to
            // DB.RsOpen together with the channel's database.
            string sSQL = "T_LogMessdaten where KanalID = " + showMesskanal.ID;

            System.DateTime boostDate = Global.BoostModeDate;
            // A BoostModeDate other than MinValue limits the query to newer rows. DateDiff("s",
            // Zeitstempel, boostDate) is boostDate minus the timestamp in seconds, so "<= 0" keeps
            // rows stamped at or after boostDate.
            if( boostDate != DateTime.MinValue )
            {
                sSQL += " AND (DateDiff(\"s\",[Zeitstempel], '" + boostDate + "') <= 0)";
            }

            stopWatch.Start();
            if( !DB.RsOpen(showMesskanal.Datenbank, rs, sSQL) )
            {
                Global.Debug("showGraphTable() : rsOpen() FAILED ", Global.DebugRegion.Temp);
                return;
            }

            // Sorted with Down, index 0 is the newest value. The graph code walks from Count-1
            // down to show old to new, and the table sets LastTimestamp from index 0.
            showMesswerte = new Class_MesswerteRecordset(rs, Class_MesswerteRecordset.SortDirection.Down);
            stopWatch.Stop();
            if( stopWatch.ElapsedMilliseconds > 5000 )
                Global.Debug( "showGraphTable() : " + sSQL + " --> used " + (stopWatch.ElapsedMilliseconds / 1000) + "s.", Global.DebugRegion.None);

            Global.Debug("Channel " + showMesskanal.FullSlashName + " has " + rs.RecordCount + " values.", Global.DebugRegion.None);

            rs.Close();

            // This is set only after a successful load, so a failed RsOpen leaves the previous
            // channel marked as shown.
            lastShownMesskanal = showMesskanal;


            // The view on the selected tab is started first. The table worker waits up to 20 × 250
            // ms while the table tab is not selected, which lets the graph run ahead.
            if( Form_LogIt.tabControl_Main_Selected == TabControl_Main_SelectedEnum.Tabelle )
            {
                if( Tab == ShowTab.Both || Tab == ShowTab.Table )
                    ShowTable();

                if( Tab == ShowTab.Both || Tab == ShowTab.Graph )
                    ShowGraph();
            }
            else
            {
                if( Tab == ShowTab.Both || Tab == ShowTab.Graph )
                    ShowGraph();

                if( Tab == ShowTab.Both || Tab == ShowTab.Table )
                    ShowTable();
            }
        }



        /// <summary>
        /// Carpet mode needs the menu item checked, a channel and the unit GradCelsius. It is
        /// evaluated again in the worker and in the completion handler, so toggling the menu
        /// between them changes which branch runs.
        /// </summary>
        bool Carpet_plot => carpetPlotToolStripMenuItem.Checked && showMesskanal != null && showMesskanal.Einheit == Class_Messkanal.EINHEIT.GradCelsius;


        #region Show Graph

        /// <summary>
        /// Resets the chart on the UI thread, chooses between chart and carpet, and starts
        /// BackgroundShowGraph with a new ChartSeries, or with null in carpet mode.
        /// </summary>
        private void ShowGraph()
        {
            Global.Debug("_showGraph()", Global.DebugRegion.Temp);

            if( chart_main == null || chart_main.Series == null )
                return;
            chart_main.Series.Clear();

            // The status tooltip handler is added in RunWorkerCompleted for STATUS channels. It is
            // removed here so that handlers do not pile up over reloads.
            if( this.chartToolTipEventHandler != null )
                this.chart_main.GetToolTipText -= this.chartToolTipEventHandler;

            this.chart_main.ChartAreas[0].AxisY.StripLines.Clear();
            this.chart_main.ChartAreas[0].AxisY.Title = showMesskanal.Einheit_ToLocalString();


            // While chartToolTipNode is null, both tooltip handlers leave the text untouched. Only
            // the completion handler sets it again, and only for status channels.
            this.chartToolTipNode = null;

            ChartSeries chartSerie = null;

            #region Carpet_plot

            if( Carpet_plot )
            {
                // The carpet control is created once inside tabPage_Graph and reused for later
                // channels.
                if( carpet == null )
                {
                    carpet = new Class_Carpet(this.tabPage_Graph);
                }

                this.chart_main.Visible = false;
                carpet.Visible = true;
            }
            else
            {
                this.chart_main.Visible = true;
                chartSerie = new ChartSeries(this.chart_main, Carpet_plot);

                if( carpet != null )
                    carpet.Visible = false;
            }

            #endregion Carpet_plot

            // ShowGraph is reached only through ShowGraphTable, which already waited, but
            // RunWorkerAsync throws InvalidOperationException while the worker is busy. The worker
            // is therefore checked again here.
            if( this.BackgroundShowGraph.IsBusy )
            {
                this.BackgroundShowGraph.CancelAsync();
                while( this.BackgroundShowGraph.IsBusy )
                {
                    Thread.Sleep(50);
                    Application.DoEvents();
                }
            }

            // In carpet mode the argument is null. The worker then calls FillCarpetSeries, which
            // does not use the series.
            this.BackgroundShowGraph.RunWorkerAsync(chartSerie);
            System.Threading.Thread.Sleep(100);
        }

        /// <summary>
        /// Runs on a pool thread. e.Result is set before any early return so that the completion
        /// handler receives the series. Setting e.Cancel makes RunWorkerCompleted report Cancelled,
        /// which clears lastShownMesskanal.
        /// </summary>
        private void BackgroundShowGraph_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            ChartSeries cs = (ChartSeries)e.Argument;
            // The channel is taken once here. A later reassignment of showMesskanal on the UI
            // thread does not change the channel passed to the fill methods.
            Class_Messkanal Messkanal = showMesskanal;

            e.Result = cs;

            if( showMesswerte == null )
                return;

            // The table worker locks the same object, so graph and table reads of showMesswerte
            // never overlap.
            lock( showMesswerte )
            {
                try
                {
                    // The tooltip timer reads chart_main.Series. Stopping it keeps its tick from
                    // running while the series is being refilled, and the completion handler
                    // starts it again.
                    this.timerAddChartToolTip.Stop();
                    // The tab title stays in Global.actionList while the worker runs and is
                    // removed in BackgroundShowGraph_RunWorkerCompleted.
                    Global.actionList.Add(tabControl_Main.TabPages["tabPage_Graph"].Text);

                    #region Carpet_plot

                    if( Carpet_plot )
                    {
                        if( !FillCarpetSeries( Messkanal))
                        {
                            e.Cancel = true;
                        }
                    }
                    #endregion Carpet_plot
                    else
                    { 
                        if( !FillGraphSeries(cs, Messkanal) )
                        {
                            e.Cancel = true;
                        }
                    }
                }
                catch( Exception exo )
                {
                    Global.Debug(exo, Global.DebugRegion.None);
                }
            }
            Console.WriteLine("Graph finished");
        }


        #region Helper
        /// <summary>
        /// Walks the values from oldest to newest. Each value is scaled and clamped; values that
        /// break a limit are added one by one, and all others are averaged in blocks of
        /// BlockerSize. Returns false on cancellation or exception, which the caller turns into
        /// e.Cancel.
        /// </summary>
        private bool FillGraphSeries( ChartSeries cs, Class_Messkanal Messkanal )
        {
            try
            {
                double xAxis;
                double yAxis;
                bool bManipulated = false;
                DateTime lastDate = DateTime.MinValue;
                int Dezimals = Messkanal.Dezimals;
                int count = 0;

                // When this flag is set, every x value is moved left by offset.
                bool wasthereRegelstart = false;

                // Bei Zählerkanäle wird der Punkt um deren Faktor nach vorne verschoben, als Ausgleich zur Summierung
                if( Messkanal.Kanaltyp == Class_Messkanal.KANALTYP.ZÄHLER && !Messkanal.IsRealerMesskanal() )
                    wasthereRegelstart = true;

                // Vorbelegung muss sein, sonst gibt es beim ersten X-Wert einen Nulleintrag, was zu einer 
                // Linie vom aktuellem Messpunkt bis 1.1.1980 führt.

                double offset = 0;
                // offset is ReduktionsIntervall / 192.0 in OA-date days, so a ReduktionsIntervall
                // of 96 gives 0.5. Chart_main_GetStatusToolTipText uses the same width on both
                // sides of a point.
                if( Messkanal.Kanaltyp == Class_Messkanal.KANALTYP.STATUS )
                {
                    //           |
                    //           |
                    // -+-+-+-+-Eins
                    // | | | |

                    offset = (Messkanal.ReduktionsIntervall / 192.0);
                }



                if( showMesswerte != null && showMesswerte.Count > 0 )
                {
                    // Index 0 is the newest and Count-1 the oldest, so TotalHours is the truncated
                    // span of the data. For example, values covering three days give 72.
                    lastDate = showMesswerte[0].zeitstempel;

                    #region Gesamtstunden errechnen für die Farbwahl
                    DateTime FirstDatum = showMesswerte[showMesswerte.Count - 1].zeitstempel;
                    cs.TotalHours = (int)(lastDate - FirstDatum).TotalHours;
                    lastDate = FirstDatum;
                    #endregion

                    // bei größerer menge von Messwerten aber weniger Intervall
                    //   wird nochmals über die Daten gemittelt
                    int intervalscale = 1;

                    // The cursor interval type scales the averaging. With Days and 72 hours,
                    // intervalscale is 72/24 = 3. Spans shorter than one interval give 0, which is
                    // raised to 1 below.
                    switch( this.chart_main.ChartAreas[0].CursorX.IntervalType  )
                    {
                        case DateTimeIntervalType.Auto:
                        default: intervalscale = 1; break;

                        case DateTimeIntervalType.Hours: intervalscale = cs.TotalHours / 6; break;
                        case DateTimeIntervalType.Days: intervalscale = cs.TotalHours / 24; break;
                        case DateTimeIntervalType.Weeks: intervalscale = cs.TotalHours / 168; break;
                        case DateTimeIntervalType.Months: intervalscale = cs.TotalHours / 24 / 30; break;
                    }

                    if( intervalscale == 0 )
                        intervalscale = 1;

                    // BlockerSize is the number of values averaged into one plotted point, using
                    // integer division. For example, 100000 values, a chart width of 1120 and an
                    // intervalscale of 1 give 100000 / 1000 = 100. Fewer values than plot pixels
                    // give 0, which becomes 1, so every value is drawn.
                    int BlockerSize = showMesswerte.Count / ((this.chart_main.Width - 120 /* PlotArea - X Achse */) * intervalscale);

                    if( BlockerSize == 0 || showMesskanal.Modul.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL )
                        BlockerSize = 1;

                    int Blocker = BlockerSize;
                    // EmptySpace is the largest x gap, in OA-date days, that ChartAddMesswert
                    // still joins with a line. It grows with BlockerSize and ReduktionsIntervall.
                    // For TCHECKMODUL modules it is MaxValue, so their line never breaks.
                    double EmptySpace = (BlockerSize * Messkanal.ReduktionsIntervall) / 96.0 + 1.1574074074074073E-5;

                    if( showMesskanal.Modul.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL )
                    {
                        EmptySpace = double.MaxValue;
                    }


                    double emptyValue = 0;

                    System.Windows.Forms.DataVisualization.Charting.DataPoint lastChartPoint = null;
                    // Counting down from Count-1 means oldest first, so lastChartPoint always
                    // holds the previous point in time.
                    for( int i = showMesswerte.Count - 1; i >= 0; i-- )
                    {
                        MesswerteRecord rec = showMesswerte[i];
                        if( this.BackgroundShowGraph.CancellationPending )
                            break;


                        /* prüfung auf Manipulierte Werte 
                        * die Letzten/aktuellen Werte dürfen nicht geprüft werden, 
                        * weil da der Hashwert und die dazugehörigen Daten in verschiedenen tabellen liegen.
                        * Der Datensatz mit hashwert wird erst angelegt, wenn ein neuerer Datensatz existiert.
                        * Hashwerte entstehen nur im Bereich der 15:01
                        */
                        if( manupulationsprüfungToolStripMenuItem.Checked )
                            bManipulated = Messkanal.IsManipulated(rec.zeitstempel, rec.wert, rec.hash);

                        // X values are local-time OA dates, that is, days as a double.
                        xAxis = rec.zeitstempel.ToLocalTime().ToOADate(); // x-Achse
                        if( wasthereRegelstart )
                            xAxis -= offset;

                        yAxis = Messkanal.SkalierterWert(rec.wert); // y-Achse

                        // Out-of-range values are pinned one unit beyond the scale limits. For
                        // example, with MaxYValue 50 a value of 80 becomes 51. These limits are
                        // also the axis bounds that the completion handler sets when graphScale is
                        // valid.
                        if( yAxis > Messkanal.graphScale.MaxYValue )
                            yAxis = Messkanal.graphScale.MaxYValue + 1;

                        if( yAxis < Messkanal.graphScale.MinYValue )
                            yAxis = Messkanal.graphScale.MinYValue - 1;


                        // This unaveraged point is added only when the value breaks a limit. An
                        // averaged point is built from the block sum instead.
                        DataPoint chartPoint = new DataPoint(xAxis, yAxis);

                        // Manipulierte Daten - über die gesamte höhe rot machen
                        if( bManipulated )
                            cs.AddManipulated(chartPoint);

                        // The IsEmpty flag here affects only the point added in the limit branch.
                        // In the averaging branch the clamped yAxis is summed regardless.
                        if( Messkanal.SkalierterWert(rec.wert) < -273.15 )
                            chartPoint.IsEmpty = true;

                        // Grenzwertverletzung, Messpunkt aufnehmen
                        if( Messkanal.Grenzwertverletzung(yAxis, false) )
                        {
                            // zu lange räume sollen nicht als senkrechte Linie angezeigt werden
                            ChartAddMesswert( cs, chartPoint, EmptySpace, ref lastChartPoint );

                            Blocker = BlockerSize;
                            emptyValue = 0;
                        }
                        else
                        {
                            // kein Grenzwert, Punkte werden gemittelt
                            emptyValue = emptyValue + yAxis;

                            // For example, with BlockerSize 4 and values 10, 12, 14 and 16, the
                            // sum 52 yields a point at the x of the fourth value with
                            // GerundeterWert(13). Values left in an unfinished block at the end
                            // are not drawn.
                            if( --Blocker == 0 )
                            {
                                //zu lange räume sollen nicht als senkrechte Linie angezeigt werden
                                ChartAddMesswert(cs, new DataPoint(xAxis, Messkanal.GerundeterWert(emptyValue / BlockerSize)), EmptySpace, ref lastChartPoint);

                                Blocker = BlockerSize;                                
                                emptyValue = 0;
                            }
                        }
                        lastDate = rec.zeitstempel;

                        // aktualisierung der Statusleiste 
                        //  ReportProgress ist sehr CPU-Lastig
                        if( (++count % 1000) == 0 )
                        {
                            // For example, 25000 of 100000 values reports 25.
                            BackgroundShowGraph.ReportProgress((int)Math.Round((100.0 * count) / (showMesswerte.Count)));
                        }
                    }
                }

                // 100 is reported even after cancellation, and the check that follows then returns
                // false.
                this.BackgroundShowGraph.ReportProgress(100);

                if( this.BackgroundShowGraph.CancellationPending )
                    return false;
            }
            catch( Exception exo )
            {
                Global.Debug(exo, Global.DebugRegion.None);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Groups the values, oldest first, by date and quarter hour, and passes each group's
        /// average to carpet.Add. The carpet's start date and scale are set once from the oldest
        /// value. A missing registry sharpness falls back to 0.
        /// </summary>
        private bool FillCarpetSeries(Class_Messkanal Messkanal)
        {
            try
            {
                double sum = 0;
                DateTime zeitstempel;
                byte qHour = 0;
                DateTime lastDate = DateTime.MinValue;
                ushort count = 0;
                int i =0;
                if(!Global.RegistryGetOptionValue(out int schärfe, Global.RegKey.LAST_SELECTED_CARPET_SHARPEN, null))
                {
                    schärfe = 0;
                }


                if( showMesswerte != null && showMesswerte.Count > 0 )
                {

                    // The oldest value, at the last index, fixes the carpet start. The
                    // anzeigenskala menu item chooses Yearly or Daily scaling, both here and in
                    // Clear.
                    zeitstempel = showMesswerte[showMesswerte.Count-1].zeitstempel;

                    carpet.Init(zeitstempel, Messkanal, anzeigenskalaToolStripMenuItem.Checked ? Class_Carpet.ScaleType.Yearly : Class_Carpet.ScaleType.Daily, (byte)schärfe, false);

                    for( int j = showMesswerte.Count - 1; j >= 0; j-- ) // Anzeige von alt nach neu
                    {
                        if( this.BackgroundShowGraph.CancellationPending )
                            break;

                        MesswerteRecord rec = showMesswerte[j];

                        #region §240 Auswertung nach 15- Minuten - Werten - §240 ID 7.1.2) 
                        //ID.7.1.2.) Reproduzierbarkeit der Werte durch Beziehung auf bestimmten Zeitquadranten
                        //Zeitquadrant
                        //00:00-00:15 Uhraktuell das gleiche Vorgehen
                        //00:15-00:30 Uhraktuell das gleiche Vorgehen
                        //00:30-00:45 Uhraktuell das gleiche Vorgehen
                        //00:45-01:00 Uhraktuell das gleiche Vorgehen
                        #endregion
                        if( lastDate == DateTime.MinValue )
                        {
                            qHour = QHour(rec.zeitstempel);
                            lastDate = rec.zeitstempel.Date;
                        }

                        // A group closes when the quarter hour or the date changes. For example,
                        // values at 10:02 and 10:11 are averaged together, and the next value at
                        // 10:16 closes that group as quarter 40 of its date.
                        if( qHour != QHour(rec.zeitstempel) || lastDate != rec.zeitstempel.Date )
                        {
                            carpet.Add(lastDate, qHour, sum / count);
                            count = 0;
                            sum = 0;
                            qHour = QHour(rec.zeitstempel);
                            lastDate = rec.zeitstempel.Date;
                        }

                        sum += Messkanal.SkalierterWert(rec.wert);
                        count++;

                        // aktualisierung der Statusleiste 
                        //  ReportProgress ist sehr CPU-Lastig
                        if( (++i % 1000) == 0 )
                        {
                            BackgroundShowGraph.ReportProgress((int)Math.Round((100.0 * i) / (showMesswerte.Count)));
                        }
                    }
                }
                else
                {
                    // A channel without values still clears the carpet, so no earlier channel's
                    // data remains visible.
                    carpet.Clear(Messkanal, anzeigenskalaToolStripMenuItem.Checked ? Class_Carpet.ScaleType.Yearly : Class_Carpet.ScaleType.Daily);
                }

                if( this.BackgroundShowGraph.CancellationPending )
                    return false;
            }
            catch( Exception exo )
            {
                Global.Debug( exo, Global.DebugRegion.None);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the quarter-hour index of the day, from 0 to 95. For example, 13:40 is 820
        /// minutes, and 820 / 15 = 54.67 truncates to 54. Unlike the chart X values, the timestamp
        /// is used without ToLocalTime.
        /// </summary>
        private static byte QHour(DateTime zeitstempel)
        {
            return (byte)((zeitstempel.TimeOfDay.TotalMinutes) / 15.0);
        }
        
        /// <summary>
        /// Adds dp to the series. If the gap to the previous added point exceeds emptyTimeSpace,
        /// two empty points are inserted first, just after the previous point and just before dp,
        /// so the chart shows a break instead of a connecting line. lastChartPoint is passed by ref
        /// so that the caller's loop always holds the last point added.
        /// </summary>
        private static void ChartAddMesswert( ChartSeries cs, DataPoint dp, double emptyTimeSpace, ref DataPoint lastChartPoint )
        {
            if( lastChartPoint != null)
            {
                if( (dp.XValue - lastChartPoint.XValue) > emptyTimeSpace ) 
                {
                    DataPoint dpL = new DataPoint(lastChartPoint.XValue+1.1574074074074073E-5, lastChartPoint.YValues[0]) { IsEmpty = true };
                    cs.AddMesswert(dpL);

                    DataPoint dpN = new DataPoint(dp.XValue-1.1574074074074073E-5, dp.YValues[0]) { IsEmpty = true };
                    cs.AddMesswert(dpN);
                }
            }

            cs.AddMesswert(dp);
            lastChartPoint = dp;
        }

        /// <summary>
        /// Runs on the UI thread. Setting Value outside the bar's Minimum..Maximum throws
        /// ArgumentOutOfRangeException, which is swallowed here.
        /// </summary>
        private void BackgroundShowGraph_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            try
            {
                this.progressBar_main.Value = e.ProgressPercentage;
            }
            catch { }
        }

        /// <summary>
        /// Runs on the UI thread after the graph worker ends. A cancelled run resets the progress
        /// bar and clears lastShownMesskanal, so the next ShowGraphTable call reloads even the same
        /// channel.
        /// </summary>
        private void BackgroundShowGraph_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            Global.actionList.Remove(tabControl_Main.TabPages["tabPage_Graph"].Text);

            if( e.Cancelled )
            {
                Global.SetProgressBar(0);
                try { ((ChartSeries)e.Result).Assign(); } catch { }
                lastShownMesskanal = null;
                return;
            }
            try
            {
                ChartSeries cs = (ChartSeries)e.Result;
                Class_Messkanal Messkanal = showMesskanal;

                #region Carpet_plot

                if( Carpet_plot )
                {
                    carpet.Refresh();
                }
                #endregion Carpet_plot
                else
                {
                    // A status channel shows its off and on texts as the Y title and gets the
                    // status tooltip handler. ShowGraph removes that handler on the next run.
                    if( Messkanal.Kanaltyp == Class_Messkanal.KANALTYP.STATUS )
                    {
                        this.chart_main.ChartAreas[0].AxisY.Title = Messkanal.graphScale.TextOff + " / " + Messkanal.graphScale.TextOn;

                        this.chartToolTipEventHandler = Chart_main_GetStatusToolTipText;
                        this.chart_main.GetToolTipText += chartToolTipEventHandler;
                        this.chartToolTipNode = Messkanal;
                    }


                    // The axis limits and crossing come from the channel's scale, converted to the
                    // local temperature unit. An invalid scale falls back to the defaults of a new
                    // GraphScale.
                    if( Messkanal.graphScale.Valid() )
                    {
                        this.chart_main.ChartAreas[0].AxisY.Minimum = Messkanal.ConvertToLocalIfTemperature(Messkanal.graphScale.MinYValue);
                        this.chart_main.ChartAreas[0].AxisY.Maximum = Messkanal.ConvertToLocalIfTemperature(Messkanal.graphScale.MaxYValue);
                        this.chart_main.ChartAreas[0].AxisY.Crossing = Messkanal.ConvertToLocalIfTemperature(Messkanal.graphScale.BaseYLine);
                    }
                    else
                    {
                        // gibt zeichenfehler, wenn nicht berechenbar
                        // weil auallgemein null
                        GraphScale defaultGraphScale = new GraphScale();
                        this.chart_main.ChartAreas[0].AxisY.Minimum = Messkanal.ConvertToLocalIfTemperature(defaultGraphScale.MinYValue);
                        this.chart_main.ChartAreas[0].AxisY.Maximum = Messkanal.ConvertToLocalIfTemperature(defaultGraphScale.MaxYValue);
                        this.chart_main.ChartAreas[0].AxisY.Crossing = Messkanal.ConvertToLocalIfTemperature(defaultGraphScale.BaseYLine);
                    }


                    // Without a configured interval, the axis gets a fifth of its range, truncated
                    // to an int. For example, a minimum of 0 and a maximum of 50 give 10.
                    if( Messkanal.graphScale.Interval == 0 )
                    {
                        this.chart_main.ChartAreas[0].AxisY.Interval = 
                            (int)((this.chart_main.ChartAreas[0].AxisY.Maximum - this.chart_main.ChartAreas[0].AxisY.Minimum)/5);
                    }
                    else
                    {
                        this.chart_main.ChartAreas[0].AxisY.Interval = Messkanal.graphScale.Interval;
                    }



                    // The red-tinted area background stays visible wherever no strip covers it,
                    // that is, beyond the limits. Strips for AlarmTyp.Alarm are light gray, and
                    // all other types are white.
                    this.chart_main.ChartAreas[0].BackColor = Color.FromArgb(255, 160, 160);
                    foreach( AlarmTyp at in AlarmList.StandartAlarmTypeList )
                    {
                        StripLine stripLine = new StripLine() { BackColor = (at == AlarmTyp.Alarm) ? Color.FromArgb(220, 220, 220) : Color.White };

                        // A limit that is NaN or belongs to an inactive alarm falls back to the
                        // matching axis edge, so the strip reaches the border of the plot.
                        double minGrenz = (
                                double.IsNaN(Messkanal.alarmList[at].MinGrenzwert) || !Messkanal.alarmList[at].Active
                                    ? this.chart_main.ChartAreas[0].AxisY.Minimum
                                    : Global.ToLocalTemperature(Messkanal.alarmList[at].MinGrenzwert, 1));

                        double maxGrenz = (
                                double.IsNaN(Messkanal.alarmList[at].MaxGrenzwert) || !Messkanal.alarmList[at].Active
                                    ? this.chart_main.ChartAreas[0].AxisY.Maximum
                                    : Global.ToLocalTemperature(Messkanal.alarmList[at].MaxGrenzwert, 1));

                        // bei Warnung ergänzen durch Alarm
                        if( at == AlarmTyp.Warning )
                        {
                            if( double.IsNaN(Messkanal.alarmList[at].MinGrenzwert) || !Messkanal.alarmList[at].Active )
                            {
                                minGrenz = (
                                        double.IsNaN(Messkanal.alarmList[AlarmTyp.Alarm].MinGrenzwert)
                                            ? this.chart_main.ChartAreas[0].AxisY.Minimum
                                            : Global.ToLocalTemperature(Messkanal.alarmList[AlarmTyp.Alarm].MinGrenzwert, 1));
                            }

                            if( double.IsNaN(Messkanal.alarmList[at].MaxGrenzwert) || !Messkanal.alarmList[at].Active )
                            {
                                maxGrenz = (
                                        double.IsNaN(Messkanal.alarmList[AlarmTyp.Alarm].MaxGrenzwert)
                                            ? this.chart_main.ChartAreas[0].AxisY.Maximum
                                            : Global.ToLocalTemperature(Messkanal.alarmList[AlarmTyp.Alarm].MaxGrenzwert, 1));
                            }
                        }

                        // The strip starts at the lower of the two bounds. If maxGrenz is below
                        // minGrenz, StripWidth becomes 0.
                        stripLine.IntervalOffset = Math.Min(minGrenz, maxGrenz);
                        stripLine.StripWidth = maxGrenz - stripLine.IntervalOffset;
                        // The tooltip shows the raw configured limits, even where the drawn strip
                        // fell back to an axis edge.
                        stripLine.ToolTip = Global.ToLocalTemperatureString(Messkanal.alarmList[at].MinGrenzwert, 1) + " - " + Global.ToLocalTemperatureString(Messkanal.alarmList[at].MaxGrenzwert, 1);

                        this.chart_main.ChartAreas[0].AxisY.StripLines.Add(stripLine);
                    }

                    // Assign applies the collected points to the chart. The tooltip timer carries
                    // the channel in Tag, and the scroll timer then moves the view to the newest
                    // data.
                    cs.Assign();

                    this.timerAddChartToolTip.Tag = Messkanal;
                    this.timerAddChartToolTip.Start();
                    this.timer_scrollToEnd.Start();
                }
                Global.SetProgressBar(0);
            }

            catch( Exception exo )
            {
                Global.Debug(exo, Global.DebugRegion.None);
            }
        }

        /// <summary>
        /// This timer fires once: it stops itself and scrolls the X view to the last position.
        /// </summary>
        private void Timer_scrollToEnd_Tick(object sender, EventArgs e)
        {
            timer_scrollToEnd.Stop();
            try
            {
                this.chart_main.ChartAreas[0].AxisX.ScaleView.Scroll(System.Windows.Forms.DataVisualization.Charting.ScrollType.Last);
            }
            catch( Exception exo )
            {
                Global.Debug(exo, Global.DebugRegion.None);
            }
        }

        /// <summary>
        /// This timer fires once. It sets the tooltip format of the Manipulated and Messwert series
        /// and shows a point or row count in the status bar, depending on which tab is open. Any
        /// exception, including a missing series name, is ignored.
        /// </summary>
        private void TimerAddChartToolTip_Tick(object sender, EventArgs e)
        {
            this.timerAddChartToolTip.Stop();

            try
            {
                if( !(this.timerAddChartToolTip.Tag is Class_Messkanal) )
                    return;
                Class_Messkanal Messkanal = (Class_Messkanal)this.timerAddChartToolTip.Tag;

                if( !Carpet_plot )
                {
                    chart_main.Series["Manipulated"].ToolTip = language.Form_LogIt_Manipuliert + " #VALX{g}";
                    chart_main.Series["Messwert"].ToolTip = "#VALX{g} #VALY{G}" + Messkanal.Einheit_ToString(); // letzteren braucht für die datetime axis mit castomized labels

                    Global.Debug("Chart has " + chart_main.Series["Messwert"].Points.Count + " Points", Global.DebugRegion.None);

                    if( this.tabControl_Main.SelectedTab == this.tabControl_Main.TabPages["tabPage_Graph"] )
                        toolStripStatusLabel_Infos.Text = chart_main.Series["Messwert"].Points.Count + " " + language.Datenpunkte;

                    if( this.tabControl_Main.SelectedTab == this.tabControl_Main.TabPages["tabPage_Tabelle"] )
                        toolStripStatusLabel_Infos.Text = dataGridView_Tabellenansicht.Rows.Count + " " + language.Messwerte;
                }
            }
            catch { }
        }


        /// <summary>
        /// For a status point, the tooltip shows the span x ± ReduktionsIntervall / 192, the same
        /// width FillGraphSeries uses. The start is printed with the "g" format and the end with
        /// "t", followed by the value rounded to 2 places and the unit.
        /// </summary>
        private void Chart_main_GetStatusToolTipText(object sender, ToolTipEventArgs e)
        {
            var hit = e.HitTestResult;
            if( hit != null && hit.Series != null && hit.Object.GetType() == typeof(DataPoint) )
            {
                if( this.chartToolTipNode != null )
                {
                    DataPoint dp = (DataPoint)hit.Object;

                    double I = this.chartToolTipNode.ReduktionsIntervall / 192.0;
                    DateTime t1 = DateTime.FromOADate(dp.XValue - I);
                    DateTime t2 = DateTime.FromOADate(dp.XValue + I);
                    e.Text = t1.ToString("g") + " - " + t2.ToString("t") + " " + Math.Round(dp.YValues[0], 2) + chartToolTipNode.Einheit_ToString();
                }
            }
        }
        /// <summary>
        /// Shows the ToolTip text stored on the carpet data point itself, but only while
        /// chartToolTipNode is set.
        /// </summary>
        private void Chart_main_GetCarpetToolTipText(object sender, ToolTipEventArgs e)
        {
            var hit = e.HitTestResult;
            if( hit != null && hit.Series != null && hit.Object.GetType() == typeof(DataPoint) )
            {
                if( this.chartToolTipNode != null )
                {
                    DataPoint dp = (DataPoint)hit.Object;
                    e.Text = dp.ToolTip;
                }
            }
        }

        #endregion Helper

        #endregion Show Graph
        
        
        #region Show Tabelle

        /// <summary>
        /// Selects the Tabelle TabPage and highlights the selected Data.
        /// </summary>
        /// <param name="Messkanal"></param>
        /// <param name="SelectDate"></param>
        public void SelectTable(Class_Messkanal Messkanal, DateTime SelectDate)
        {
            // Changing the tab and the tree selection triggers the load through other handlers.
            // The loop below then pumps messages until timer_renewVisibleScreen has stopped and
            // the table worker is idle.
            this.tabControl_Main.SelectedTab = this.tabControl_Main.TabPages["tabPage_Tabelle"];
            this.treeView_Main.SelectedNode = Messkanal;

            // jetzt muss gewartet werden bis der Read erfolgt ist

            while( this.timer_renewVisibleScreen.Enabled || this.BackgroundShowTable.IsBusy )
            {
                Thread.Sleep(100);
                Application.DoEvents();
            }

            // Rows are in newest-first order, so the first row stamped at or before SelectDate is
            // the nearest such row. That row is centred: with row index 500 and 20 visible rows,
            // the view starts at 490.
            foreach( DataGridViewRow row in this.dataGridView_Tabellenansicht.Rows )
            {
                if( SelectDate >= (DateTime)row.Cells[Class_Tabelle_Row.TabCol_Timestamp].Value )
                {
                    this.dataGridView_Tabellenansicht.ClearSelection();

                    row.Selected = true;


                    int FirstDisplayIndex = row.Index - (this.dataGridView_Tabellenansicht.DisplayedRowCount(false) / 2);
                    if( FirstDisplayIndex < 0 ) FirstDisplayIndex = 0;

                    this.dataGridView_Tabellenansicht.FirstDisplayedScrollingRowIndex = FirstDisplayIndex;
                    break;
                }
            }

            this.Focus();
        }

        /// <summary>
        /// The grid, its DataSource and the Tabellenansicht collection are cleared before the
        /// worker refills the collection. RunWorkerAsync would throw if the worker were still busy;
        /// ShowGraphTable waits for it first.
        /// </summary>
        private void ShowTable()
        {
            this.dataGridView_Tabellenansicht.Rows.Clear();
            this.dataGridView_Tabellenansicht.DataSource = null;
            this.Tabellenansicht.Clear();
            this.BackgroundShowTable.RunWorkerAsync();
            System.Threading.Thread.Sleep(100);
        }

        /// <summary>
        /// Runs on a pool thread and returns the channel as Result. If the table tab is not
        /// selected, it waits up to 5 seconds so the graph can go first, then adds one row per
        /// record, newest first.
        /// </summary>
        private void BackgroundShowTable_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            e.Result = showMesskanal;

            int order_of_magnitude = 0;
            int doubleCounttest = 0;

            if( showMesswerte == null )
                return;

            lock( showMesswerte )
            {
                try
                {
                    bool manipuliert = false;
                    double wert = -999;
                    string bemerkungWert = "";
                    // Starting at MaxValue keeps the first record from counting as a duplicate.
                    // Because the records come newest first, lastDate minus the timestamp is
                    // normally zero or more.
                    DateTime lastDate = DateTime.MaxValue;
                    int i = 0;

                    // Wait for graph if it's first
                    for( int j = 0; j < 20; j++ )
                    {
                        if( tabControl_Main_Selected == TabControl_Main_SelectedEnum.Tabelle )
                            break;

                        Thread.Sleep(250);
                        if( BackgroundShowTable.CancellationPending )
                            return;
                    }

                    if( showMesswerte == null || showMesswerte.Count == 0 )
                        return;


                    Global.actionList.Add(tabControl_Main.TabPages["tabPage_Tabelle"].Text);
                    int Dezimals = showMesskanal.Dezimals;
                    var IsRealerMesskanal = showMesskanal.IsRealerMesskanal();
                    var Kanaltyp = showMesskanal.Kanaltyp;

                    #region static initialisieren für schnelle values

                    // The channel-specific static data of Class_Tabelle_Row is set before any rows
                    // are created. LastTimestamp is set to the newest record.
                    Class_Tabelle_Row.Init(showMesskanal);
                    #endregion

                    Class_Tabelle_Row.LastTimestamp = showMesswerte[0].zeitstempel;

                    foreach( MesswerteRecord rec in showMesswerte )
                    {
                        if( this.BackgroundShowTable.CancellationPending )
                            break;

                        try
                        {
                            // A record less than 14 seconds older than the last added one is
                            // counted as a double value. It is skipped unless the module is a
                            // TCHECKMODUL, whose records are all kept.
                            if( (lastDate - rec.zeitstempel).TotalSeconds < 14 )
                            {
                                doubleCounttest++;
                                if( showMesskanal.Modul.Modultyp != Class_Modul.MODULTYP.TCHECKMODUL )
                                    continue;
                            }
                            /* prüfung auf Manipulierte Werte 
                            * die Letzten/aktuellen Werte dürfen nicht geprüft werden, 
                            * weil da der Hashwert und die dazugehörigen Daten in verschiedenen tabellen liegen.
                            * Der Datensatz mit hashwert wird erst angelegt, wenn ein neuerer Datensatz existiert.
                            * Hashwerte entstehen nur im Bereich der 15:01
                            */
                            if( manupulationsprüfungToolStripMenuItem.Checked )
                                manipuliert = showMesskanal.IsManipulated(rec.zeitstempel, rec.wert, rec.hash);

                            wert = rec.wert;
                            // On real temperature channels, a value below -273.15 holds an error
                            // code. It is read as value × 100 in a short: if the high byte equals
                            // 0x90, each set bit of the low byte adds MODULFEHLERTEXT[bit]. For
                            // example, bits 0 and 2 give texts 0 and 2 joined by " | ". The
                            // displayed value becomes NaN.
                            if( wert < -273.15 )
                            {
                                if( showMesskanal.Kanaltyp == Class_Messkanal.KANALTYP.TEMPERATUR && showMesskanal.IsRealerMesskanal() )
                                {
                                    try
                                    {
                                        short iRead = 0;
                                        wert = double.NaN;
                                        bemerkungWert = language.Form_LogIt_MODULFEHLERTEXT + " " + language.Unbekannt;

                                        // Convert.ToInt16 throws OverflowException outside the
                                        // short range. The catch then leaves wert as NaN with the
                                        // unknown-error text.
                                        iRead = Convert.ToInt16(rec.wert * 100);
                                        byte mask = (byte)(iRead >> 8);

                                        if( mask == 0x90 )
                                        {
                                            bemerkungWert = language.Form_LogIt_MODULFEHLERTEXT + " ";

                                            mask = (byte)iRead;

                                            const int numBitsInInt = 8;
                                            for( int j = 0; j < numBitsInInt; j++ )
                                            {
                                                if( (mask & (1 << j)) != 0 )
                                                {
                                                    // hier keine Einlagerung der ModulfehlerTexte

                                                    bemerkungWert = bemerkungWert + MODULFEHLERTEXT[j] + " | ";
                                                }
                                            }
                                            // This removes the separator after the last error
                                            // text. No set bit leaves only the prefix.
                                            if( bemerkungWert.LastIndexOf(" | ") > 0 )
                                                bemerkungWert = bemerkungWert.Substring(0, bemerkungWert.LastIndexOf(" | "));
                                        }
                                    }
                                    catch( Exception exo )
                                    {
                                        Global.Debug(exo, Global.DebugRegion.None);
                                    }
                                }
                                else
                                {
                                    // On other channels, values below -273.15 are simply scaled
                                    // like any other value.
                                    bemerkungWert = "";
                                    wert = showMesskanal.SkalierterWert(wert);
                                }
                            }
                            else
                            {
                                bemerkungWert = "";

                                wert = showMesskanal.SkalierterWert(wert);
                            }

                            // The remark column joins the record's own remark with any decoded
                            // module error text.
                            this.Tabellenansicht.Add(
                                new Class_Tabelle_Row(
                                   rec.zeitstempel.ToLocalTime(),
                                   wert,
                                   manipuliert,
                                   rec.bemerkung + bemerkungWert
                                ));

                            lastDate = rec.zeitstempel;

                            // aktualisierung der Statusleiste 
                            if( (++i % 1000) == 0 )
                            {
                                BackgroundShowTable.ReportProgress((int)Math.Round((100.0 * i) / (showMesswerte.Count)));
                            }
                        }
                        catch( Exception exo )
                        {
                            // Exceptions for single records are logged and skipped. The 100th one
                            // ends the worker without the final ReportProgress(100).
                            order_of_magnitude++;
                            if( order_of_magnitude > 99 )
                                return;
                            Global.Debug(exo, Global.DebugRegion.None);
                        }
                    }

                    this.BackgroundShowTable.ReportProgress(100);
                }
                catch( Exception exo )
                {
                    Global.Debug(exo, Global.DebugRegion.None);
                }
            }

            // Duplicates are logged only when there are more than 1000 of them.
            if( doubleCounttest > 1000 ) // mehrheitlich schon wegen fehlern beim messen mit interval von wochen.
                Global.Debug("Double values: " + doubleCounttest, Global.DebugRegion.None);
        }

        /// <summary>
        /// Same as the graph handler: out-of-range progress values are ignored.
        /// </summary>
        private void BackgroundShowTable_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {                  
            try
            {
                this.progressBar_main.Value = e.ProgressPercentage;
            }
            catch { }
        }

        #endregion Show Tabelle
    }
}
