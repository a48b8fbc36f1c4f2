/*
 * Keeps three grids of the main form up to date: per-module reception statistics, the module
 * overview, and the message list with its alarm state. A background loop rebuilds the statistics
 * grid from the overview rows. For each visible module it reads packet sequence numbers and signal
 * strengths from that module's database and queues result rows onto the UI thread. Overview
 * updates run on the UI thread, and a restartable timer re-applies the saved sort order once after
 * a burst of updates. Messages and alarms are added to the grid and stored in T_Meldungen.
 * Acknowledging one updates that database row, and a shared pending-alarm counter drives the beep
 * and LED signals.
 */
namespace Seldarel.AlnoNex
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using ADODB;
    using System.Threading;

    /// <summary>
    /// Hauptform
    /// </summary>
    public partial class Form_LogIt : System.Windows.Forms.Form
    {
        #region Auswertung + Statistik

        /// <summary>
        /// Erneuert den Statistik-Tab wenn das Objekt thread von Form-Thread aufgerufen ist
        /// </summary>
        private void RenewStatistic_Thread()
        {
            // Set when a new request arrives in the middle of a pass; the next loop round then
            // starts a fresh pass at once instead of waiting.
            bool refresh = false;

            // Runs until Global.Break is set; a break request is also checked inside every inner
            // loop so a pass can stop early.
            while (!Global.Break)
            {
                if (!refresh)
                {
                    // Idle case: blocks for up to two minutes (2 * 60 * 1000 ms) or until
                    // statisticWait is signalled, so the tab is rebuilt at least that often while
                    // it is selected.
                    statisticWait.WaitOne(2 * 60 * 1000);
                }
                else
                {
                    // A pass was cut short by a new signal, so the wait is only polled and the
                    // rebuild starts right away.
                    statisticWait.WaitOne(0);
                }
                refresh = false;

                if ((!Global.Break) && TabPage_Statistik_Selected)
                {
                    try
                    {
                        ADODB.Recordset Rs = new ADODB.Recordset();
                        // Captured before the clear so the same column and direction can be
                        // re-applied after the new rows are added.
                        DataGridViewColumn oldSortedCol = dataGridView_Statistic.SortedColumn;
                        SortOrder oldSortedOrder = dataGridView_Statistic.SortOrder;
                        // The grid is cleared and refilled row by row on the UI thread. The sort
                        // state was saved first so it can be restored after all rows are in.
                        dataGridView_Statistic.BeginInvoke(new MethodInvoker(() => dataGridView_Statistic.Rows.Clear()));
                        // Each overview row supplies the project name (cell 0), location (cell 1),
                        // designation (cell 3) and module ID (cell 12) for one statistics row.
                        // Hidden rows are skipped, so the statistics follow the overview's current
                        // filter.
                        foreach (DataGridViewRow row in dataGridView_Übersicht.Rows)
                        {
                            // Polling the wait handle here lets a new request abort the current
                            // pass; refresh stays true so the outer loop restarts without the
                            // two-minute wait.
                            if (refresh || statisticWait.WaitOne(0))
                            {
                                refresh = true;
                                break;
                            }

                            // A module ID cell that does not parse as an int skips the row instead
                            // of throwing.
                            if (row.Visible && !Global.Break && TabPage_Statistik_Selected && int.TryParse(row.Cells[12].Value.ToString(), out int modulid))
                            {
                                // Modules with no measuring channels are skipped, because the
                                // KanalID filter built below would otherwise be empty.
                                Class_Modul Modul = Class_Modul.GetModule(treeView_Main, row.Cells[0].Value.ToString(), modulid);
                                if ((Modul != null) && (Modul.Messkanäle.Count != 0))
                                {
                                    // zunächst per SQL alle Werte raussuchen deren Kanalnummer in der Modul-Messkanalliste auftaucht und deren Zeitstempel >= Zeit.Von ist
                                    string sql = "";
                                    // Builds an OR chain over all channels of the module, for
                                    // example channels 3 and 7 give "KanalID = 3 OR KanalID = 7".
                                    foreach (Class_Messkanal Kanal in Modul.Messkanäle)
                                    {
                                        if (sql != "")
                                        {
                                            sql += " OR ";
                                        }
                                        sql += "KanalID = " + Kanal.ID.ToString();
                                    }
                                    // DateDiff("s", Zeitstempel, von) <= 0 selects rows whose
                                    // timestamp is at or after the start date in UTC. The end
                                    // date is checked while reading, not in the SQL.
                                    if (DB.RsOpen(Modul.Datenbank, Rs, "T_LogMessdaten WHERE (" + sql + ") AND (DateDiff(\"s\",[Zeitstempel], '" + dateTimePicker_Statistik_von.Value.ToUniversalTime().ToString() + "') <= 0) order by Zeitstempel"))
                                    {
                                        // This break leaves the foreach over overview rows, not
                                        // only this module, so a signal received during the query
                                        // abandons the whole pass.
                                        if (refresh || statisticWait.WaitOne(0))
                                        {
                                            refresh = true;
                                            break;
                                        }

                                        //  dann Stichprobe bilden
                                        if (Rs.RecordCount != 0)
                                        {
                                            // Running totals for one module: the sum of signal
                                            // strengths of in-sequence packets, the number of
                                            // sequence gaps, and the count of in-sequence packets.
                                            ulong signalsärkensumme = 0;
                                            uint paketfolgenummerFailZähler = 0;
                                            uint paketZähler = 0;
                                            Rs.MoveFirst();
                                            // Records with a null Paketfolgenummer are skipped
                                            // until the first usable one, which seeds the expected
                                            // sequence number.
                                            while ((!Rs.EOF) && (Rs.Fields["Paketfolgenummer"].Value is DBNull))
                                            {
                                                Rs.MoveNext();
                                            }
                                            if (!Rs.EOF)
                                            {
                                                // The expected number is a byte, so incrementing it
                                                // wraps 255 to 0 like an 8-bit packet counter.
                                                byte paketfolgenummerExp = (byte)(int)Rs.Fields["Paketfolgenummer"].Value;
                                                // The loop continues while records remain, their
                                                // timestamp is no later than the end date in UTC,
                                                // and no refresh or break was requested. It walks
                                                // the recordset in timestamp order.
                                                do
                                                {
                                                    if (!(Rs.Fields["Paketfolgenummer"].Value is DBNull))
                                                    {
                                                        int paketfolgenummer = (int)Rs.Fields["Paketfolgenummer"].Value;
                                                        // A sequence number of -1 is neither counted as a
                                                        // packet nor as a gap.
                                                        if (paketfolgenummer != -1)
                                                        {
                                                            // A match counts the packet and adds its signal
                                                            // strength. A mismatch counts one gap and
                                                            // resynchronises on the received number. Example:
                                                            // expected 10, received 13 gives one gap and then
                                                            // expects 14; received 255 gives expected (byte)256
                                                            // = 0.
                                                            if (paketfolgenummer == paketfolgenummerExp)
                                                            {
                                                                paketZähler++;
                                                                signalsärkensumme += (ulong)(int)Rs.Fields["Signalstärke"].Value;
                                                                paketfolgenummerExp++;
                                                            }
                                                            else
                                                            {
                                                                paketfolgenummerFailZähler++;
                                                                paketfolgenummerExp = (byte)(paketfolgenummer + 1);
                                                            }
                                                        }
                                                    }
                                                    // For status modules one extra record is skipped on
                                                    // each round, so only every second record is
                                                    // evaluated.
                                                    if ((!Rs.EOF) && (Modul.Modultyp == Class_Modul.MODULTYP.STATUSMODUL))
                                                    {
                                                        Rs.MoveNext();
                                                    }
                                                    if (!Rs.EOF)
                                                    {
                                                        Rs.MoveNext();
                                                    }
                                                    // Sets refresh and leaves the record loop; the
                                                    // result for this module is then discarded by the
                                                    // check below.
                                                    if (statisticWait.WaitOne(0))
                                                    {
                                                        refresh = true;
                                                        break;
                                                    }
                                                } while ((!Rs.EOF) && ((DateTime)Rs.Fields["Zeitstempel"].Value <= dateTimePicker_Statistik_bis.Value.ToUniversalTime()) && (!refresh) && (!Global.Break));
                                            }

                                            // A module with no in-sequence packet gets no
                                            // statistics row, which also avoids dividing by zero
                                            // in the average.
                                            if ((paketZähler > 0) && (!Global.Break) && (!refresh))
                                            {
                                                // Success rate in whole percent, rounded down.
                                                // Example: 95 packets and 5 gaps give 100 * 95 / 100
                                                // = 95, and 2 packets and 1 gap give 200 / 3 = 66.
                                                byte proz = (byte)(100 * paketZähler / (paketZähler + paketfolgenummerFailZähler));
                                                dataGridView_Statistic.BeginInvoke(new MethodInvoker(() =>
                                                {
                                                    // Row values are project, location, designation,
                                                    // average signal strength (integer division of the
                                                    // sum by the packet count) and the rate text. Values
                                                    // below 100 get two leading spaces and are
                                                    // zero-padded to two digits, so 7 packets of 100
                                                    // show as "  07%  (7 <of> 100)", with <of> taken
                                                    // from the language table.
                                                    dataGridView_Statistic.Rows.Add(new object[] {
                                                        row.Cells[0].Value,
                                                        row.Cells[1].Value,
                                                        row.Cells[3].Value,
                                                        signalsärkensumme / paketZähler,
                                                        (proz == 100 ? "" : "  ") + proz.ToString().PadLeft(2, '0') + "%  (" + paketZähler.ToString() + " " + language.Form_LogIt_von + " " + (paketZähler + paketfolgenummerFailZähler).ToString() + ")"});
                                                }));
                                            }
                                        }
                                    }
                                    

                                }
                            }
                        }
                        // The previous sort is restored only after a complete pass, queued behind
                        // the row adds; an interrupted pass leaves the grid unsorted until the next
                        // run.
                        if (!Global.Break && !refresh)
                        {
                            // Sorting is queued through BeginInvoke like the row adds before it,
                            // so it runs after them on the UI thread. SortOrder.None leaves the
                            // grid unsorted.
                            dataGridView_Statistic.BeginInvoke(new MethodInvoker(() =>
                            {
                                if (oldSortedOrder == SortOrder.Ascending)
                                {
                                    dataGridView_Statistic.Sort(oldSortedCol, System.ComponentModel.ListSortDirection.Ascending);
                                }
                                if (oldSortedOrder == SortOrder.Descending)
                                {
                                    dataGridView_Statistic.Sort(oldSortedCol, System.ComponentModel.ListSortDirection.Descending);
                                }
                            }));
                        }
                    }
                    catch (Exception exception)
                    {
                        // Any exception during a pass is logged and the loop goes on with the next
                        // wait.
                        Global.Debug(exception, Global.DebugRegion.None);
                    }
                }
            }
        }
        #endregion






        #region Metoden der Ansicht Übersicht
        /// <summary>
        /// Übersicht aller Module
        /// </summary>
        public void UpdateÜbersicht()
        {
            // Re-reads every module already listed, located by project, location and the ID in
            // Column_ModulID. Each row is refreshed with sort=false, so a re-sort happens only if
            // the sort timer was already running.
            foreach (DataGridViewRow row in dataGridView_Übersicht.Rows)
            {
                // Rows whose ID cell does not parse as a long are left unchanged.
                if (long.TryParse(row.Cells["Column_ModulID"].Value.ToString(), out long ID))
                {
                    Class_Modul modul = GetModul(row.Cells["Projekt"].Value.ToString(), row.Cells["Standort"].Value.ToString(), ID);
                    if (modul != null)
                    {
                        UpdateÜbersicht(modul, false);
                    }
                }
            }
        }
        /// <summary>
        /// Übersicht aller Module in einem Standortordner
        /// </summary>
        public void UpdateÜbersicht(Class_Standort Standort)
        {
            // Refreshes all modules under one location node with sort=false; the nodes are cast to
            // Class_Modul, so the location must hold only module nodes.
            foreach (Class_Modul Modul in Standort.Nodes)
            {
                UpdateÜbersicht(Modul, false);
            }
        }
        
        /// <summary>
        /// Übersicht nur eines Moduls aktualisieren
        /// </summary>
        public void UpdateÜbersicht(Class_Modul Modul, bool sort = true)
        {
            try
            {
                // TCheck module are only to be added if there is valid data
                if (Modul.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL)
                {
                    // A T-Check module whose serial number is not recognised as one from a data
                    // module is neither added nor updated.
                    if (!Class_TCheckModul.IsSeriennumerFromDataModul(Modul.Seriennummer))
                    {
                        return;
                    }
                }



                // Calls from other threads are re-posted to the UI thread with the same arguments
                // and return at once; only the UI-thread call changes the grid.
                if ((dataGridView_Übersicht.InvokeRequired))
                {
                    try
                    {
                        dataGridView_Übersicht.BeginInvoke(new updateÜbersicht_delgate(UpdateÜbersicht), new object[] { Modul, sort });
                    }
                    catch (Exception e)
                    {
                        Global.Debug(e, Global.DebugRegion.None);
                    }
                    return;
                }
                // Stopping the timer cancels a pending sort; remembering that it was running makes
                // sure it is restarted below even when this call passes sort=false.
                bool timerGestartet = timer_Sort_Uebersicht.Enabled;
                timer_Sort_Uebersicht.Stop();
                DataGridViewColumn oldSortedCol = dataGridView_Übersicht.SortedColumn;
                SortOrder oldSortedOrder = dataGridView_Übersicht.SortOrder;
                object alterEintrag = null;
                DataGridViewRow dr = null;
                // A module's row is found by project name in cell 0 and module ID in cell 12;
                // without a match a new row is appended.
                foreach (DataGridViewRow row in dataGridView_Übersicht.Rows)  // akutalisieren von bearbeiten
                {
                    if ((row.Cells[0].Value.ToString() == Modul.Standort.Projekt.Bezeichnung) && (row.Cells[12].Value.ToString() == Modul.ID.ToString()))
                    {
                        dr = row;
                        break;
                    }
                }
                // Read once and used for both the update and the add path: index 0 and 1 are the
                // two displayed main channel values, and index 2 is the tooltip for both cells.
                string[] hauptkanalwerte = Modul.Hauptkanalwerte;

                lock (dataGridView_Übersicht)
                {
                    if (dr != null)
                    {
                        if (oldSortedCol != null)
                        {
                            alterEintrag = dr.Cells[oldSortedCol.Name].Value;
                        }

                        dr.Cells[1].Value = Modul.Standort.Bezeichnung;
                        dr.Cells[2].Value = Modul.SeriennummerToString(false);
                        dr.Cells[3].Value = Modul.Bezeichnung;
                        // DateTime.MinValue means no data was received yet and is shown as "-";
                        // other timestamps are converted to local time.
                        dr.Cells[4].Value = Modul.Zeitstempel == DateTime.MinValue ? "-" : Modul.Zeitstempel.ToLocalTime().ToString();
                        dr.Cells[5].Value = hauptkanalwerte[0];
                        dr.Cells[6].Value = hauptkanalwerte[1];
                        dr.Cells[5].ToolTipText = hauptkanalwerte[2];
                        dr.Cells[6].ToolTipText = hauptkanalwerte[2];
                        // A field strength of 0 is shown as "-", and a start date not after 1
                        // January 2000 leaves the cell empty.
                        dr.Cells[7].Value = (Modul.Feldstärke == 0 ? "-" : Modul.Feldstärke.ToString());
                        dr.Cells[9].Value = (Modul.Startdatum > new DateTime(2000, 1, 1) ? Modul.Startdatum.ToString("dd.MM.yyyy") : "");
                        dr.Cells[10].Value = Modul.Batteriekapazität.ToString() + "%";

                        // A row is visible only if all four hold: unplaced modules are shown or
                        // the module is placed; the unknown project is shown or this is not it;
                        // the module's project is active; and, when the "only expanded" option is
                        // checked, the module is fully expanded.
                        bool visible = (AnzeigeÜbersichtPlatziertToolStripMenuItem.Checked || Modul.Platziert) &&
                            (unbekanntToolStripMenuItem.Checked || (Modul.Standort.Projekt.Bezeichnung != language.UNKNOWN_PROJECT)) &&
                            Modul.IsActiveProject && (nuraufgeklapptToolStripMenuItem.Checked ? Modul.IsAllExpanded : true);
                        if (visible)
                        {
                            // A module group whose menu entry, the language word for module group
                            // plus a space plus the group name, is unchecked hides the row as
                            // well. A group with no matching menu entry does not hide it.
                            string modulgruppe = Modul.Modulgruppenbezeichnung;
                            if (modulgruppe != "")
                            {
                                foreach (ToolStripMenuItem item in übersichtToolStripMenuItem.DropDownItems)
                                {
                                    if (item.Text == (language.Modulgruppe + " " + modulgruppe))
                                    {
                                        if (!item.Checked)
                                        {
                                            visible = false;
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                        dr.Visible = visible;

                        // When the sorted column's cell still holds the very same value object as
                        // before the update, this call does not request a sort; a sort already
                        // pending through the timer still runs.
                        if ((alterEintrag != null) && (alterEintrag == dr.Cells[oldSortedCol.Name].Value))
                        {
                            sort = false;
                        }
                    }
                    else
                        try
                        {
                            // The thirteen values follow the column order used everywhere else in
                            // this form, with the module ID last in cell 12. Cell 8 starts empty
                            // and cell 11 starts as "-".
                            dataGridView_Übersicht.Rows.Add(new object[] {
                                Modul.Standort.Projekt.Bezeichnung
                                , Modul.Standort.Bezeichnung
                                , Modul.SeriennummerToString(false)
                                , Modul.Bezeichnung
                                , Modul.Zeitstempel == DateTime.MinValue ? "-" : Modul.Zeitstempel.ToLocalTime().ToString()
                                , hauptkanalwerte[0]
                                , hauptkanalwerte[1], (Modul.Feldstärke == 0 ? "-" : Modul.Feldstärke.ToString())
                                , "" //Batteriestatus
                                , (Modul.Startdatum > new DateTime(2000, 1, 1) ? Modul.Startdatum.ToString("dd.MM.yyyy") : "")
                                , Modul.Batteriekapazität.ToString() + "%"
                                , "-"
                                , Modul.ID});
                            // The new row is taken as the last row; the same visibility and module
                            // group rules as in the update path are applied to it.
                            DataGridViewRow drn = dataGridView_Übersicht.Rows[dataGridView_Übersicht.Rows.Count - 1];
                            bool visible = (AnzeigeÜbersichtPlatziertToolStripMenuItem.Checked || Modul.Platziert) &&
                            (unbekanntToolStripMenuItem.Checked || (Modul.Standort.Projekt.Bezeichnung != language.UNKNOWN_PROJECT)) &&
                            Modul.IsActiveProject && (nuraufgeklapptToolStripMenuItem.Checked ? Modul.IsAllExpanded : true);
                            drn.Visible = visible;
                            if (dataGridView_Übersicht.Rows[dataGridView_Übersicht.Rows.Count - 1].Visible)
                            {
                                string modulgruppe = Modul.Modulgruppenbezeichnung;
                                if (modulgruppe != "")
                                {
                                    foreach (ToolStripMenuItem item in übersichtToolStripMenuItem.DropDownItems)
                                    {
                                        if (item.Text == (language.Modulgruppe + " " + modulgruppe))
                                        {
                                            if (!item.Checked)
                                            {
                                                dataGridView_Übersicht.Rows[dataGridView_Übersicht.Rows.Count - 1].Visible = false;
                                            }
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Global.Debug(e, Global.DebugRegion.None);
                        }
                }
                // Stores the column and order captured at the start in the timer's Tag and
                // restarts the timer. Several updates in quick succession therefore lead to only
                // one sort, after the timer's interval.
                if ((sort) || (timerGestartet))
                {
                    timer_Sort_Uebersicht.Tag = new object[] { oldSortedCol, oldSortedOrder };
                    timer_Sort_Uebersicht.Start();
                }
            }
            catch (Exception exception)
            {
                Global.Debug(exception, Global.DebugRegion.None);
            }
        }

        private void Timer_Sort_Uebersicht_Tick(object sender, EventArgs e)
        {
            // Stopped first so the tick sorts once per Start. Tag holds the column and order from
            // UpdateÜbersicht, and SortOrder.None sorts nothing.
            timer_Sort_Uebersicht.Stop();
            if ((SortOrder)((object[])timer_Sort_Uebersicht.Tag)[1] == SortOrder.Ascending)
            {
                dataGridView_Übersicht.Sort((DataGridViewColumn)((object[])timer_Sort_Uebersicht.Tag)[0], System.ComponentModel.ListSortDirection.Ascending);
            }
            if ((SortOrder)((object[])timer_Sort_Uebersicht.Tag)[1] == SortOrder.Descending)
            {
                dataGridView_Übersicht.Sort((DataGridViewColumn)((object[])timer_Sort_Uebersicht.Tag)[0], System.ComponentModel.ListSortDirection.Descending);
            }
        }


        #endregion


        /// <summary>
        /// Acknowledges every pending message row, writes the acknowledgement time to the database,
        /// and lowers the pending-alarm count. Calls from other threads are re-posted to the UI
        /// thread.
        /// </summary>
        private void QuittiereMeldungen()
        {
            if ((dataGridView_meldungen.InvokeRequired))
            {
                try
                {
                    dataGridView_meldungen.BeginInvoke(new quittiereMeldungen_delgate(QuittiereMeldungen));
                }
                catch (Exception e)
                {
                    Global.Debug(this.Name + "::quittiereMeldungen: " + e.Message, Global.DebugRegion.None);
                }
                return;
            }
            for (int i = 0; i < dataGridView_meldungen.Rows.Count; i++)
            {
                DataGridViewRow dr = dataGridView_meldungen.Rows[i];

                if (dr.Cells["Column_Meldung_Quittiert"].Value.ToString().Length > 0)
                {
                    // A row counts as pending when its acknowledgement cell is non-empty and does
                    // not start with a digit. Acknowledged rows get a time string written below,
                    // and rows with an empty cell are skipped.
                    if ((dr.Cells["Column_Meldung_Quittiert"].Value.ToString()[0] < '0') || (dr.Cells["Column_Meldung_Quittiert"].Value.ToString()[0] > '9'))
                    {
                        object lr = 0;

                        Class_Projekt project = Class_Projekt.GetLogItProjekt(dr.Cells["Column_Meldung_Projekt"].Value.ToString());
                        // A missing or unparsable ID gives 0, so the update then targets ID = 0.
                        long.TryParse(dr.Cells["Column_ID"].Value?.ToString(), out long meldungID);
                        string sql = "update T_Meldungen set Quittiert = '" + DateTime.UtcNow.ToString() + "' where ID = " + meldungID.ToString();
                        // Uses the project's open database when the project is known by that name,
                        // and otherwise opens and closes a connection named after the project
                        // cell. If neither works, lr stays 0.
                        if (project != null)
                        {
                            project.Datenbank.Execute(sql, out lr, 0);
                        }
                        else
                        {
                            ADODB.Connection Connection = new ADODB.Connection();
                            if (DB.DbOpen(Connection, dr.Cells["Column_Meldung_Projekt"].Value.ToString()))
                            {
                                Connection.Execute(sql, out lr, 0);
                                Connection.Close();
                            }
                        }
                        // lr holds the number of affected database rows. 0 reports that no
                        // reference was found; any positive count clears the location's alarm;
                        // more than 1 also reports the count in place of "<ref>".
                        if ((int)lr == 0)
                        {
                            MessageBox.Show(language.Form_LogIt_quittiereMeldungen_keine_Referenz
                                , language.Form_LogIt_quittiereMeldungen_inkonsitent_Daten
                                , MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        if ((int)lr > 0)
                        {
                            // The location is looked up from the tree by the grid row; if none is
                            // found the alarm stays set there.
                            Class_Standort standort = Class_Standort.GetStandort(treeView_Main, dr);
                            if (standort != null)
                            {
                                standort.TTRAlarm(false);
                            }
                        }
                        if ((int)lr > 1)
                        {
                            MessageBox.Show(language.Form_LogIt_quittiereMeldungen_n_Referenzen.Replace("<ref>", ((int)lr).ToString())
                                , language.Form_LogIt_quittiereMeldungen_inkonsitent_Daten, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        // Decremented for every acknowledged row, whatever the database result.
                        // When it reaches zero the signals are reset: with forwarding on, beep off
                        // and green LED as broadcast, otherwise only a green LED with the argument
                        // 15000.
                        notReceiptedAlarms--;
                        if (notReceiptedAlarms == 0)
                        {
                            if (alarmweiterleitungToolStripMenuItem.Checked)
                            {
                                Global.TTP.BroadcastSetBeep(0, 1);
                                Global.TTP.BroadcastSetLED(Class_TTP.LEDSTATE.GREEN);
                            }
                            else
                            {
                                Global.TTP.SetLED(Class_TTP.LEDSTATE.GREEN, 15000);
                            }
                        }

                        // The row is marked with the local time, while the database got UTC. A
                        // text cell replaces the button cell so the row cannot be acknowledged
                        // twice.
                        dr.Cells["Column_Meldung_Quittiert"].Value = DateTime.Now.ToString();
                        ZelleErsetzen(dataGridView_meldungen.Rows[i], "Column_Meldung_Quittieren", new DataGridViewTextBoxCell());
                    }
                }
            }
        }
        /// <summary>
        /// Fügt eine normale Meldung in Meldungs-Tab hinzu
        /// </summary>
        public void AddMeldung(Class_Modul Modul, string meldung, bool preventDouble = false)
        {
            // With preventDouble, a still unacknowledged row with the same project, location,
            // designation, serial number and text suppresses the new message, both in the grid and
            // in the database.
            if (preventDouble)
            {
                foreach (DataGridViewRow eintrag in dataGridView_meldungen.Rows)
                {
                    if (((string)eintrag.Cells["Column_Meldung_Projekt"].Value == Modul.Standort.Projekt.Bezeichnung) &&
                        ((string)eintrag.Cells["Column_Meldung_Standort"].Value == Modul.Standort.Bezeichnung) &&
                        ((string)eintrag.Cells["Column_Meldung_Modulbezeichnung"].Value == Modul.Bezeichnung) &&
                        ((string)eintrag.Cells["Column_Meldung_Seriennummer"].Value == Modul.SeriennummerToString(false)) &&
                        ((string)eintrag.Cells["Column_Meldung_Meldung"].Value == meldung) &&
                        ((string)eintrag.Cells["Column_Meldung_Quittiert"].Value == ""))
                    {
                        return;
                    }
                }
            }

            // Twelve values: local time, project, location, designation and serial number, an
            // empty channel, the text, empty value, unit and limits, and an empty acknowledgement
            // cell. The empty acknowledgement keeps the row out of QuittiereMeldungen.
            dataGridView_meldungen.Rows.Add(new object[] {
                                                                 DateTime.Now.ToString(),
                                                                 Modul.Standort.Projekt.Bezeichnung,
                                                                 Modul.Standort.Bezeichnung,
                                                                 Modul.Bezeichnung,
                                                                 Modul.SeriennummerToString(false),
                                                                 "",
                                                                 meldung,
                                                                 "",
                                                                 "",
                                                                 "",
                                                                 "",
                                                                 ""});

            DataGridViewRow dr = dataGridView_meldungen.Rows[dataGridView_meldungen.Rows.Count - 1];
            // Plain messages need no acknowledgement, so the button cell is replaced by a text
            // cell and the row is flagged as no alarm.
            ZelleErsetzen(dr, "Column_Meldung_Quittieren", new DataGridViewTextBoxCell());
            dr.Cells["Column_Alarm"].Value = false;


            // Newest first: the grid is sorted descending on column 0, the time text.
            dataGridView_meldungen.Sort(dataGridView_meldungen.Columns[0], System.ComponentModel.ListSortDirection.Descending);

            ADODB.Recordset Rs = new ADODB.Recordset();
            // The record stores the time as a UTC string. The generated ID is copied into the row
            // so an acknowledgement can later update the same record.
            if (DB.RsOpen(Modul.Datenbank, Rs, "T_Meldungen"))
            {
                Rs.AddNew(
                        new object[]
                    {
                            "Seriennummer", "Bezeichnung", "Standort", "Zeitstempel", "Kanal", "Meldung", "Alarm"
                    }
                        ,
                        new object[]
                    {
                            Modul.Seriennummer, Modul.Bezeichnung, Modul.Standort.Bezeichnung, DateTime.UtcNow.ToString(), "", meldung, false
                    });

                dr.Cells["Column_ID"].Value = Rs.Fields["ID"].Value;
                Rs.Close();
            }
        }
        /// <summary>
        /// findet ein Modul anhand seiner projektzugehörigkeit, dem namen des projekts im Treeview sowie seiner seriennummer
        /// </summary>
        /// <param name="projekt">name des Projekts</param>
        /// <param name="standort">name des Standorts</param>
        /// <param name="bezeichnung">bezeichnung des Sensors</param>
        /// <returns></returns>
        private Class_Modul GetModul(string projekt, string standort, string bezeichnung)
        {
            // Any exception, such as a missing project key whose lookup gives null, ends the
            // search with null, as does no match. The first module with the given designation in
            // the named location is returned.
            try
            {
                foreach (Class_Standort Standor in treeView_Main.Nodes[projekt].Nodes)
                {
                    if (Standor.Text == standort)
                    {
                        foreach (Class_Modul Modul in Standor.Nodes)
                        {
                            if (Modul.Bezeichnung == bezeichnung)
                            {
                                return (Modul);
                            }
                        }
                    }
                }
            }
            catch { }
            return (null);
        }
        /// <summary>
        /// findet ein Modul anhand seiner projektzugehörigkeit, dem namen des projekts im Treeview sowie seiner seriennummer
        /// </summary>
        /// <returns></returns>
        private Class_Modul GetModul(string projekt, string standort, long ID)
        {
            try
            {
                // The project node is looked up by key; a missing node returns null, and a node of
                // another type throws and is caught, which also returns null.
                Class_Projekt Projekt   = (Class_Projekt)treeView_Main.Nodes[projekt];
                if (Projekt == null)
                {
                    return null;
                }
                // Returns null when the location is not found; otherwise it returns whatever the
                // location's lookup by module ID gives.
                return Projekt.GetStandort(standort)?.GetModule(ID);

            }
            catch { }
            return (null);
        }
        /// <summary>
        /// Wechselt die Temperatureinheiten aller CSensor-Alarme
        /// wird aufgrufen int der timer_Tick-Routine wenn der Anwender per
        /// CSense-Interface, die Temperatureinheit (°C, F) wechselt
        /// </summary>
        private void ChangeTemeratureinheitAlarmMeldung()
        {
            // Only rows whose value, lower limit and upper limit all parse as doubles are touched,
            // so plain messages with empty cells are skipped.
            foreach (DataGridViewRow Eintrag in dataGridView_meldungen.Rows)
            {
                if (
                    (double.TryParse(Eintrag.Cells["Column_Meldung_Wert"].Value.ToString(), out double Wert)) &&
                    (double.TryParse(Eintrag.Cells["Column_Meldung_GwMin"].Value.ToString(), out double GwMin)) &&
                    (double.TryParse(Eintrag.Cells["Column_Meldung_GwMax"].Value.ToString(), out double GwMax))
                )
                {
                    // Converts only when the row's unit differs from the current setting and
                    // updates the unit cell, so repeated calls do not convert twice. Units other
                    // than °C and °F stay as they are.
                    if ((string)Eintrag.Cells["Column_Einheit"].Value == "°C")
                    {
                        if (Global.Fahrenheit)
                        {
                            Eintrag.Cells["Column_Meldung_Wert"].Value = Global.CelsiusToFahrenheit(Wert);
                            Eintrag.Cells["Column_Meldung_GwMin"].Value = Global.CelsiusToFahrenheit(GwMin);
                            Eintrag.Cells["Column_Meldung_GwMax"].Value = Global.CelsiusToFahrenheit(GwMax);
                            Eintrag.Cells["Column_Einheit"].Value = "°F";
                        }
                    }
                    else if ((string)Eintrag.Cells["Column_Einheit"].Value == "°F")
                    {
                        if (!Global.Fahrenheit)
                        {
                            Eintrag.Cells["Column_Meldung_Wert"].Value = Global.FahrenheitToCelsius(Wert);
                            Eintrag.Cells["Column_Meldung_GwMin"].Value = Global.FahrenheitToCelsius(GwMin);
                            Eintrag.Cells["Column_Meldung_GwMax"].Value = Global.FahrenheitToCelsius(GwMax);
                            Eintrag.Cells["Column_Einheit"].Value = "°C";
                        }
                    }
                }

            }
        }
        /// <summary>
        /// fügt alarm in Meldungs-Tab bei neuen Werten zu und startet alarmthread
        /// </summary>
        public void AddAlarmMeldung(Alarm alarm, Alarm.GrenzwertTyp gwTyp)
        {
            // Picks the time, value, text and coming flag that match the limit type; any other
            // type adds nothing.
            if ((gwTyp == Alarm.GrenzwertTyp.Grenzwertunterschreitung))
            {
                AddAlarmMeldung(alarm.alarmList.Messkanal, alarm, alarm.Grenzwertunterschreitungszeitpunkt, alarm.WertAtGrenzwertunterschreitungszeitpunkt, language.Form_LogIt_Grenzwertunterschreitung, alarm.Grenzwertunterschreitung);
            }
            else if ((gwTyp == Alarm.GrenzwertTyp.Grenzwertüberschreitung))
            {
                AddAlarmMeldung(alarm.alarmList.Messkanal, alarm, alarm.Grenzwertüberschreitungszeitpunkt, alarm.WertAtGrenzwertüberschreitungszeitpunkt, language.Form_LogIt_Grenzwertüberschreitung, alarm.Grenzwertüberschreitung);
            }
        }
        /// <summary>
        /// Adds a coming or going limit alarm for one channel to the grid and database, updates the
        /// pending count and signals, and mails it.
        /// </summary>
        private void AddAlarmMeldung(Class_Messkanal Messkanal, Alarm alarm, DateTime zeitstempel, double wert, string meldung, bool kommend)
        {
            // Inactive alarms are dropped before any thread switch or output.
            if (!alarm.Active)
            {
                return;
            }
            // Posted through the status strip, which belongs to the same form and UI thread, with
            // all six arguments; the grid is only changed on the UI thread.
            if (dataGridView_meldungen.InvokeRequired)
            {
                try
                {
                    statusStrip_main.BeginInvoke(new addAlarmMeldung_delgate1(AddAlarmMeldung), new object[] { Messkanal, alarm, zeitstempel, wert, meldung, kommend });
                }
                catch (Exception e)
                {
                    Global.Debug(this.Name + "::addAlarmMeldung: " + e.Message, Global.DebugRegion.None);
                }
                return;
            }
            // An alarm whose time falls in a time the channel's timetable excludes is dropped
            // before any row is added.
            if (Messkanal.IsTimeTableAvoided(zeitstempel))
            {
                return;
            }
            // The text is the coming or going word, then the alarm type, then the limit message.
            string wort = (kommend ? language.Form_LogIt_Meldungen_kommend : language.Form_LogIt_Meldungen_gehend) + " " + alarm.TypString + " " + meldung;
            // Value and limits are rounded to two decimals before display, storage and mail.
            // Temperatures are converted to the local unit only for display.
            wert = Math.Round(wert, 2);
            double min = Math.Round(alarm.MinGrenzwert, 2);
            double max = Math.Round(alarm.MaxGrenzwert, 2);
            // Without a module the alarm is only logged; nothing is shown, stored or mailed.
            Class_Modul Modul = Messkanal.Modul;
            if (Modul == null)
            {
                Global.Debug("addAlarmMeldung(): No module found for channel " + Messkanal, Global.DebugRegion.None);
                return;
            }

            // Temperature channels show value and limits in the local unit, while the database and
            // mail below get the Celsius-based values rounded to two decimals. Coming alarms get
            // the not-acknowledged text, which QuittiereMeldungen treats as pending.
            dataGridView_meldungen.Rows.Add(new object[] { zeitstempel.ToLocalTime().ToString()
                        , Modul.Standort.Projekt.Bezeichnung
                        , Modul.Standort.Bezeichnung
                        , Modul.Bezeichnung
                        , Modul.SeriennummerToString(false)
                        , Messkanal.Bezeichnung
                        , wort, (Messkanal.Kanaltyp == Class_Messkanal.KANALTYP.TEMPERATUR) ? Global.ToLocalTemperature(wert) : wert
                        , Messkanal.Einheit_ToLocalString()
                        , (Messkanal.Kanaltyp == Class_Messkanal.KANALTYP.TEMPERATUR) ? Global.ToLocalTemperature(min) : min
                        , (Messkanal.Kanaltyp == Class_Messkanal.KANALTYP.TEMPERATUR) ? Global.ToLocalTemperature(max) : max
                        , (kommend ? language.Form_LogIt_Meldungen_nicht_quittiert : ""), language.Form_LogIt_Meldungen_quittieren });

            DataGridViewRow dr = dataGridView_meldungen.Rows[dataGridView_meldungen.Rows.Count - 1];
            // A going alarm needs no acknowledgement, so its button becomes a plain text cell.
            if (!kommend)
            {
                ZelleErsetzen(dr, "Column_Meldung_Quittieren", new DataGridViewTextBoxCell());
            }
            dr.Cells["Column_Alarm"].Value = kommend;
            // When IsDoubleMessage reports true, the row stays in the grid, but sorting, the
            // database record, the pending count, signals and mail are all skipped.
            if (IsDoubleMessage())
            {
                return;
            }
            dataGridView_meldungen.Sort(dataGridView_meldungen.Columns[0], System.ComponentModel.ListSortDirection.Descending);

            ADODB.Recordset Rs = new ADODB.Recordset();
            // Without the database the message is only shown, signalled and mailed.
            if (DB.RsOpen(Messkanal.Modul.Standort.Projekt.Datenbank, Rs, "T_Meldungen"))
            {
                // Unlike plain messages, the time is stored as a DateTime and the unit in its
                // stored form, not the local one. The new ID is copied into the row for
                // acknowledgement.
                Rs.AddNew(
                new object[]
                    {
                        "Seriennummer", "Bezeichnung", "Standort", "Zeitstempel", "Kanal", "Meldung", "Wert", "Einheit", "MinGrenzwert", "MaxGrenzwert", "Alarm"
                    },
                new object[]
                    {
                        Modul.Seriennummer, Modul.Bezeichnung, Modul.Standort.Bezeichnung, zeitstempel, Messkanal.Bezeichnung, wort, wert, Messkanal.Einheit_ToString(), min, max, kommend
                    });


                dr.Cells["Column_ID"].Value = Rs.Fields["ID"].Value;
                Rs.Close();
            }
            // Only coming alarms raise the pending count that QuittiereMeldungen lowers. The first
            // one, from 0 to 1, starts the broadcast beep and red LED when forwarding is on, and
            // every coming alarm sets the location's alarm.
            if (kommend)
            {
                notReceiptedAlarms++;
                if ((notReceiptedAlarms == 1) && (alarmweiterleitungToolStripMenuItem.Checked))
                {
                    Global.TTP.BroadcastSetBeep(15, 1);
                    Global.TTP.BroadcastSetLED(Class_TTP.LEDSTATE.RED);
                }
                Messkanal.Modul.Standort.TTRAlarm(true);
            }
            // Mail is sent for both coming and going alarms, also when the database record could
            // not be written, with the limits passed as text.
            Messkanal.Modul.Standort.Projekt.Alarm_Mailing.SendAlarm(Messkanal, 
                zeitstempel, 
                wort, 
                wert, 
                min.ToString(), 
                max.ToString());
        }

    }

}
