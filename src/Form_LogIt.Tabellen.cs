/*
 * Handles mouse, sort and tab events for the main form's grids, tabs and chart. Header clicks on
 * the message grid and the overview grid keep a per-grid list of column indices: a left click
 * resets the list to that one column, and a right click appends a column and sorts again. The
 * SortCompare handlers walk that list in order, comparing each column as text, as a name with a
 * trailing number, as a timestamp or as a leading number, until one column differs. The header
 * tooltips are rebuilt from the same lists. Clicking an acknowledge button writes a timestamp into
 * T_Meldungen for each selected row and counts down the unacknowledged alarms. Tab changes refresh
 * the status bar, and the zoom handlers set the chart's X-axis view and store it in the registry.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
namespace Seldarel.AlnoNex
{
    public partial class Form_LogIt : Form
    {
        #region DataView
        /// <summary>
        /// A right-click on a header appends that column to dataGridView_meldungen_SortList and
        /// sorts again. A right-click on a row selects it only if it is not already selected, so a
        /// multi-row selection survives, and then opens the context menu. A left-click on a header
        /// resets the list to that column. A left-click on an acknowledge button cell acknowledges
        /// the selected rows.
        /// </summary>
        private void DataGridView_meldungen_MouseClick(object sender, MouseEventArgs e)
        {
            var hitTest = dataGridView_meldungen.HitTest(e.X, e.Y);

            if (e.Button == MouseButtons.Right)
            {
                if (hitTest.RowIndex < 0)
                {
                    // A column already in the chain is ignored, so the list holds no duplicates.
                    // The top-left header cell gives ColumnIndex -1 and is dropped by the range
                    // check below.
                    if (dataGridView_meldungen_SortList.Contains(hitTest.ColumnIndex)) return;

                    if (hitTest.ColumnIndex < 0 || hitTest.ColumnIndex >= this.dataGridView_meldungen.Columns.Count) return;

                    dataGridView_meldungen_SortList.Add(hitTest.ColumnIndex);

                    // The grid is sorted again on its current column (or the clicked column if none
                    // is sorted yet) and direction so that SortCompare runs with the longer chain.
                    if (this.dataGridView_meldungen.SortOrder == SortOrder.Ascending)
                    {
                        this.dataGridView_meldungen.Sort(this.dataGridView_meldungen.SortedColumn ?? this.dataGridView_meldungen.Columns[hitTest.ColumnIndex], System.ComponentModel.ListSortDirection.Ascending);
                    }
                    else
                    {
                        this.dataGridView_meldungen.Sort(this.dataGridView_meldungen.SortedColumn ?? this.dataGridView_meldungen.Columns[hitTest.ColumnIndex], System.ComponentModel.ListSortDirection.Descending);
                    }

                    SetDataGridViewMeldungenHeaderTooltip();

                    return;
                }
                else if (hitTest.RowIndex >= 0 && !dataGridView_meldungen.Rows[hitTest.RowIndex].Selected)
                {
                    dataGridView_meldungen.ClearSelection();
                    dataGridView_meldungen.Rows[hitTest.RowIndex].Selected = true;
                }
                // The menu opens at the cursor and acts on the selection settled above.
                contextMenuStrip_Meldungen.Show(Cursor.Position);
            }
            else if (e.Button == MouseButtons.Left)
            {
                if (hitTest.RowIndex < 0)
                {
                    if (hitTest.ColumnIndex >= 0 && hitTest.ColumnIndex < this.dataGridView_meldungen.Columns.Count)
                    {
                        // A plain header click starts a new chain that holds only this column, so
                        // any sort that follows compares by this column alone.
                        dataGridView_meldungen_SortList.Clear();
                        dataGridView_meldungen_SortList.Add(hitTest.ColumnIndex);
                        SetDataGridViewMeldungenHeaderTooltip();
                    }
                    return;
                }

                // Only clicks in the Column_Meldung_Quittieren column go on to acknowledge.
                if (hitTest.ColumnIndex != dataGridView_meldungen.Columns["Column_Meldung_Quittieren"].Index || hitTest.RowIndex < 0) return;

                // MeldungenQuittieren replaces this cell with a text box cell once a row is
                // acknowledged, so only rows that still show the button get past here.
                if (dataGridView_meldungen.Rows[hitTest.RowIndex].Cells["Column_Meldung_Quittieren"].GetType() != typeof(DataGridViewButtonCell)) return;

                // If the clicked row is outside the selection, it becomes the only selected row;
                // if it is inside, the whole selection is acknowledged together.
                if (!dataGridView_meldungen.Rows[hitTest.RowIndex].Selected)
                {
                    foreach (DataGridViewRow dataGridViewRow in dataGridView_meldungen.Rows)
                    {
                        if (dataGridViewRow.Index != hitTest.RowIndex)
                            dataGridViewRow.Selected = false;
                        else
                            dataGridViewRow.Selected = true;
                    }
                }
                MeldungenQuittieren();
            }
        }
        /// <summary>
        /// Acknowledges each selected row that still shows the not-acknowledged text. It writes the
        /// current UTC time into Quittiert of the row's T_Meldungen record, clears the TTR alarm of
        /// the row's location, turns the button into text and counts down notReceiptedAlarms. It
        /// does nothing unless Global.Master is set, and any exception goes to Global.Debug.
        /// </summary>
        private void MeldungenQuittieren()
        {
            if (!Global.Master) return;

            try
            {
                ADODB.Connection Connection = new ADODB.Connection();
                object RecordsAffected = 0;

                foreach (DataGridViewRow dataGridViewRow in this.dataGridView_meldungen.SelectedRows)
                {
                    // The shared connection is opened again for each row, using the project named
                    // in that row. If opening fails, the method returns and the remaining selected
                    // rows stay unchanged.
                    if (!DB.DbOpen(Connection, dataGridViewRow.Cells["Column_Meldung_Projekt"].Value.ToString())) return;

                    // Rows whose Quittiert text differs from the not-acknowledged text count as
                    // already acknowledged and are skipped.
                    if (dataGridViewRow.Cells["Column_Meldung_Quittiert"].Value.ToString() != language.Form_LogIt_Meldungen_nicht_quittiert) continue;

                    if (!long.TryParse(dataGridViewRow.Cells["Column_ID"].Value?.ToString(), out long id)) continue;

                    // The database gets UTC time, while the grid cell further down shows local
                    // time.
                    string sqlcmd = "update T_Meldungen set Quittiert = '" + DateTime.UtcNow.ToString() + "' where ID = " + id;
                    Connection.Execute(sqlcmd, out RecordsAffected, 0);
                    // The affected-record count is checked three ways: zero shows an error, one or
                    // more clears the alarm of the row's location, and more than one also shows an
                    // error with the count put in place of <ref>.
                    if ((int)RecordsAffected == 0)
                    {
                        MessageBox.Show(language.Form_LogIt_quittiereMeldungen_keine_Referenz, language.Form_LogIt_quittiereMeldungen_inkonsitent_Daten, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    if ((int)RecordsAffected > 0)
                    {
                        Class_Standort location = Class_Standort.GetStandort(treeView_Main, dataGridViewRow);
                        if (location != null)
                        {
                            location.TTRAlarm(false);
                        }
                    }
                    if ((int)RecordsAffected > 1)
                    {
                        MessageBox.Show(language.Form_LogIt_quittiereMeldungen_n_Referenzen.Replace("<ref>", RecordsAffected.ToString()), language.Form_LogIt_quittiereMeldungen_inkonsitent_Daten, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    // These steps run whatever the record count, even after the zero-record error.
                    // The button becomes a text cell, so the row can no longer be acknowledged by
                    // a click.
                    ZelleErsetzen(dataGridViewRow, "Column_Meldung_Quittieren", new DataGridViewTextBoxCell());
                    dataGridViewRow.Cells["Column_Meldung_Quittiert"].Value = DateTime.Now.ToString();

                    notReceiptedAlarms--;
                    // When the last unacknowledged alarm is cleared, the LED turns green. With
                    // alarm forwarding checked this goes out as a broadcast together with a beep
                    // call; otherwise a single SetLED call is made with 15000 as its second
                    // argument.
                    if (notReceiptedAlarms == 0)
                    {
                        if (alarmweiterleitungToolStripMenuItem.Checked)
                        {
                            Global.TTP.BroadcastSetLED(Class_TTP.LEDSTATE.GREEN);
                            Global.TTP.BroadcastSetBeep(0, 1);
                        }
                        else
                            Global.TTP.SetLED(Class_TTP.LEDSTATE.GREEN, 15000);
                    }
                }
                Connection.Close();
            }
            catch (Exception ex)
            {
                Global.Debug(ex, Global.DebugRegion.None);
            }
        }
        /// <summary>
        /// Handles first-column names that share a text prefix but end in digit runs of different
        /// length, by padding the shorter run with leading zeros. For example, "Modul9" and
        /// "Modul12" give intLength 2 and 3, "Modul9" becomes "Modul09" and sorts before "Modul12".
        /// All other pairs, and all other columns, stay unhandled and get the grid's default
        /// comparison.
        /// </summary>
        private void DataGridView_TTRE_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            if (e.Column.Index != 0) return;

            int[] intLength = { 1, 1 };
            string[] values = { e.CellValue1.ToString(), e.CellValue2.ToString() };
            for (int i = 0; i < 2; i++)
            {
                // When a non-digit stops the loop, intLength ends one above the count of trailing
                // digits, so Length - intLength + 1 is where the digit run starts. For "Modul12":
                // Length 7, intLength 3, start index 5.
                while (Char.IsDigit(values[i], values[i].Length - intLength[i]) && intLength[i] < values[i].Length)
                {
                    intLength[i]++;
                }
            }
            // Padding applies only when both values end in digits, the runs differ in length and
            // the text before them is equal. Runs of equal length already compare correctly as
            // text.
            if (intLength[0] > 1 && intLength[1] > 1 && intLength[0] != intLength[1] && values[0].Substring(0, values[0].Length - intLength[0] + 1) == values[1].Substring(0, values[1].Length - intLength[1] + 1))
            {
                if (intLength[0] < intLength[1])
                    values[0] = values[0].Insert(values[0].Length - intLength[0] + 1, "".PadRight(intLength[1] - intLength[0], '0'));
                else
                    values[1] = values[1].Insert(values[1].Length - intLength[1] + 1, "".PadRight(intLength[0] - intLength[1], '0'));

                e.SortResult = values[0].CompareTo(values[1]);
                e.Handled = true;
            }
        }
        private void DataGridView_TTRE_Sorted(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// When dataGridView_Übersicht_SortList holds more than one column, the chained comparison
        /// decides. Otherwise columns 3, 4, 5 and 6 get their own comparers and every other column
        /// keeps the default order.
        /// </summary>
        private void DataGridView_Übersicht_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            if (dataGridView_Übersicht_SortList.Count > 1)
            {
                Sort_Übersicht_Kette(e);
                return;
            }
            if (e.Column.Index == 3)
            {
                Sort_Übersicht_Modulbezeichnung(e);
            }
            else if (e.Column.Index == 4)
            {
                Sort_Übersicht_Zeitstempel(e);
            }
            else if (e.Column.Index == 5 || e.Column.Index == 6)
            {
                Sort_Übersicht_Wert(e);
            }
        }
        /// <summary>
        /// Compares two rows on each column of dataGridView_Übersicht_SortList in list order,
        /// reading the cells directly by column and row index. It returns at the first column whose
        /// values differ. Handled is set first, so the grid always takes SortResult from here, and
        /// rows that match on every listed column compare as equal.
        /// </summary>
        private void Sort_Übersicht_Kette(DataGridViewSortCompareEventArgs e)
        {
            e.Handled = true;

            foreach (byte byteValue in dataGridView_Übersicht_SortList)
            {
                // The list stores the clicked column indices. The foreach converts each one to
                // byte, which then serves as both the column index and the switch key.
                string[] stringValue = new string[] { dataGridView_Übersicht[byteValue, e.RowIndex1].Value.ToString(), dataGridView_Übersicht[byteValue, e.RowIndex2].Value.ToString() };
                switch (byteValue)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 7:
                    case 10:
                        e.SortResult = stringValue[0].CompareTo(stringValue[1]);
                        break;
                    // Uses the same zero padding of trailing digits as
                    // Sort_Übersicht_Modulbezeichnung, but here the result always comes from the
                    // string comparison, padded or not.
                    case 3: // Modulname
                        {
                            int[] intLength = new int[] { 1, 1 };
                            for (int i = 0; i < 2; i++)
                            {
                                while (Char.IsDigit(stringValue[i], stringValue[i].Length - intLength[i]) && intLength[i] < stringValue[i].Length)
                                {
                                    intLength[i]++;
                                }
                            }
                            if (intLength[0] > 1 && intLength[1] > 1 && intLength[0] != intLength[1] && stringValue[0].Substring(0, stringValue[0].Length - intLength[0] + 1) == stringValue[1].Substring(0, stringValue[1].Length - intLength[1] + 1))
                            {
                                if (intLength[0] < intLength[1])
                                    stringValue[0] = stringValue[0].Insert(stringValue[0].Length - intLength[0] + 1, "".PadRight(intLength[1] - intLength[0], '0'));
                                else
                                    stringValue[1] = stringValue[1].Insert(stringValue[1].Length - intLength[1] + 1, "".PadRight(intLength[0] - intLength[1], '0'));
                            }

                            e.SortResult = stringValue[0].CompareTo(stringValue[1]);
                        }
                        break;
                    // A timestamp that fails to parse becomes 31 Dec 2099, so it sorts after
                    // earlier dates in ascending order, and two unparsable values compare as
                    // equal.
                    case 4: // Zeitstempel
                    case 9:
                        {
                            DateTime[] dateTime = new DateTime[2];
                            if (!DateTime.TryParse(stringValue[0], out dateTime[0]))
                                dateTime[0] = new DateTime(2099, 12, 31);

                            if (!DateTime.TryParse(stringValue[1], out dateTime[1]))
                                dateTime[1] = new DateTime(2099, 12, 31);

                            e.SortResult = dateTime[0].CompareTo(dateTime[1]);
                        }
                        break;
                    // Each value is shortened from the right until a prefix parses as double. For
                    // example, "17mV" fails as "17mV" and "17m" and then parses "17". A value with
                    // no numeric prefix keeps double.MinValue and sorts first in ascending order.
                    case 5: // Wert
                    case 6:
                    case 8: // Offset
                        {
                            double[] doubleValue = new double[] { double.MinValue, double.MinValue };
                            for (int i = 0; i < 2; i++)
                            {
                                for (int c = stringValue[i].Length; c > 0; c--)
                                {
                                    if (double.TryParse(stringValue[i].Substring(0, c), out double result))
                                    {
                                        doubleValue[i] = result;
                                        break;
                                    }
                                }
                            }
                            e.SortResult = doubleValue[0].CompareTo(doubleValue[1]);
                        }
                        break;
                }
                // The next listed column is consulted only while all earlier columns compare as
                // equal.
                if (e.SortResult != 0)
                    return;
            }
        }
        /// <summary>
        /// Compares columns 5 and 6 by numeric prefix, the same way as the chained comparison, when
        /// only one sort column is chosen. The result is always marked as handled.
        /// </summary>
        private static void Sort_Übersicht_Wert(DataGridViewSortCompareEventArgs e)
        {
            string[] stringValue = new string[] { e.CellValue1.ToString(), e.CellValue2.ToString() };

            double[] doubleValue = new double[] { double.MinValue, double.MinValue };
            for (int i = 0; i < 2; i++)
            {
                for (int c = stringValue[i].Length; c > 0; c--)
                {
                    if (double.TryParse(stringValue[i].Substring(0, c), out double result))
                    {
                        doubleValue[i] = result;
                        break;
                    }
                }
            }
            e.SortResult = doubleValue[0].CompareTo(doubleValue[1]);
            e.Handled = true;
        }
        /// <summary>
        /// Single-column form of the trailing-digit padding. It marks the result as handled only
        /// when padding was applied, and leaves other pairs to the grid's default comparison.
        /// </summary>
        private static void Sort_Übersicht_Modulbezeichnung(DataGridViewSortCompareEventArgs e)
        {
            int[] intLength = { 1, 1 };
            string[] values = { e.CellValue1.ToString(), e.CellValue2.ToString() };
            for (int i = 0; i < 2; i++)
            {
                while (Char.IsDigit(values[i], values[i].Length - intLength[i]) && intLength[i] < values[i].Length)
                {
                    intLength[i]++;
                }
            }
            if (intLength[0] > 1 && intLength[1] > 1 && intLength[0] != intLength[1] && values[0].Substring(0, values[0].Length - intLength[0] + 1) == values[1].Substring(0, values[1].Length - intLength[1] + 1))
            {
                if (intLength[0] < intLength[1])
                    values[0] = values[0].Insert(values[0].Length - intLength[0] + 1, "".PadRight(intLength[1] - intLength[0], '0'));
                else
                    values[1] = values[1].Insert(values[1].Length - intLength[1] + 1, "".PadRight(intLength[0] - intLength[1], '0'));

                e.SortResult = values[0].CompareTo(values[1]);
                e.Handled = true;
            }
        }
        /// <summary>
        /// Compares column 4 as dates, with the same 31 Dec 2099 fallback for text that fails to
        /// parse.
        /// </summary>
        private static void Sort_Übersicht_Zeitstempel(DataGridViewSortCompareEventArgs e)
        {
            DateTime[] valueTime = new DateTime[2];
            if (!DateTime.TryParse(e.CellValue1.ToString(), out valueTime[0]))
                valueTime[0] = new DateTime(2099, 12, 31);

            if (!DateTime.TryParse(e.CellValue2.ToString(), out valueTime[1]))
                valueTime[1] = new DateTime(2099, 12, 31);

            e.SortResult = valueTime[0].CompareTo(valueTime[1]);
            e.Handled = true;
        }
        private void DataGridView_Übersicht_Sorted(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// With several rows selected, a right-click opens the module menu at Global.MousePos and
        /// nothing else runs. Header clicks keep dataGridView_Übersicht_SortList the same way as
        /// the message grid does. Otherwise treeView_Main selects either the module or the
        /// measuring channel under the clicked Messwert column, and a right-click opens the
        /// matching menu. Exceptions go to Global.Debug.
        /// </summary>
        private void DataGridView_Übersicht_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                var info = dataGridView_Übersicht.HitTest(e.X, e.Y);
                if (dataGridView_Übersicht.SelectedRows.Count > 1)
                {
                    Point clicked = Global.MousePos;

                    if (e.Button == MouseButtons.Right)
                        contextMenuStrip_Modul.Show(clicked.X, clicked.Y);
                    return;
                }
                // Rechtsklick
                if (e.Button == MouseButtons.Right)
                {
                    // Sortierung
                    if (info.RowIndex < 0)
                    {
                        if (dataGridView_Übersicht_SortList.Contains(info.ColumnIndex)) return;

                        if (info.ColumnIndex < 0 || info.ColumnIndex >= this.dataGridView_Übersicht.Columns.Count) return;

                        dataGridView_Übersicht_SortList.Add(info.ColumnIndex);

                        // Sorting again on the current column (or the clicked one) in the current
                        // direction reruns the comparison with the longer chain. Once the list
                        // holds two or more columns, Sort_Übersicht_Kette decides.
                        this.dataGridView_Übersicht.Sort(this.dataGridView_Übersicht.SortedColumn ?? this.dataGridView_Übersicht.Columns[info.ColumnIndex], dataGridView_Übersicht.SortOrder == SortOrder.Ascending ? System.ComponentModel.ListSortDirection.Ascending : System.ComponentModel.ListSortDirection.Descending);

                        SetDataGridViewÜbersichtHeaderTooltip();

                        return;
                    }
                    // Modul Kontextmenu
                    if (info.RowIndex < dataGridView_Übersicht.Rows.Count)
                    {
                        // A right-click on a row makes it the only selected row, so
                        // SelectedRows[0] below is the clicked row.
                        dataGridView_Übersicht.ClearSelection();
                        dataGridView_Übersicht.Rows[info.RowIndex].Selected = true;
                    }
                }
                // Linksklick
                else if (e.Button == MouseButtons.Left)
                {
                    // Sortierung
                    if (info.RowIndex < 0)
                    {
                        if (info.ColumnIndex >= 0 && info.ColumnIndex < this.dataGridView_Übersicht.Columns.Count)
                        {
                            dataGridView_Übersicht_SortList.Clear();
                            dataGridView_Übersicht_SortList.Add(info.ColumnIndex);
                            SetDataGridViewÜbersichtHeaderTooltip();
                        }
                        return;
                    }
                }

                // The module is looked up from the Projekt, Standort and Modulbezeichnung cells of
                // the first selected row. Without a match, the click does nothing more.
                Class_Modul modul = GetModul((string)dataGridView_Übersicht.SelectedRows[0].Cells["Projekt"].Value, (string)dataGridView_Übersicht.SelectedRows[0].Cells["Standort"].Value, (string)dataGridView_Übersicht.SelectedRows[0].Cells["Modulbezeichnung"].Value);
                if (modul == null)
                    return;

                // This is the offset of the clicked column from Messwert_Kanal_0: 0 for that
                // column, and negative for clicks left of it.
                int channelIndex = info.ColumnIndex - this.dataGridView_Übersicht.Columns["Messwert_Kanal_0"].Index;

                // Kanal Kontextmenu
                if (info.RowIndex < 0 || info.RowIndex >= dataGridView_Übersicht.Rows.Count || info.ColumnIndex < dataGridView_Übersicht.Columns["Messwert_Kanal_0"].Index || info.ColumnIndex > dataGridView_Übersicht.Columns["Messwert_Kanal_1"].Index || channelIndex >= modul.RealeMesskanäle.Count)
                {
                    // A click outside the columns from Messwert_Kanal_0 to Messwert_Kanal_1, or on
                    // a channel index the module has no entry for in RealeMesskanäle, selects the
                    // module node instead of a channel.
                    treeView_Main.SelectedNode = modul;
                    if (e.Button == MouseButtons.Right)
                        contextMenuStrip_Modul.Show(Cursor.Position);
                    return;
                }
                // At this point channelIndex is at least 0, no more than the offset of
                // Messwert_Kanal_1, and below the count of RealeMesskanäle, so indexing is in
                // range.
                treeView_Main.SelectedNode = modul.RealeMesskanäle[channelIndex];
                if (e.Button == MouseButtons.Right)
                    contextMenuStrip_Messkanal.Show(Cursor.Position);
            }
            catch (Exception ex)
            {
                Global.Debug(ex, Global.DebugRegion.None);
            }
        }
        /// <summary>
        /// Builds the chain text from the sort list in order, for example "Projekt + Standort + ".
        /// Columns already in the chain get an empty tooltip. Every other column gets the language
        /// text with &lt;sortierkriterium&gt; replaced by the chain plus that column's header,
        /// which is the order a right-click on that column would produce.
        /// </summary>
        private void SetDataGridViewÜbersichtHeaderTooltip()
        {
            string order = "";
            foreach (byte col in dataGridView_Übersicht_SortList.Select(v => (byte)v))
            {
                order += dataGridView_Übersicht.Columns[col].HeaderText + " + ";
            }
            foreach (var column in dataGridView_Übersicht.Columns)
            {
                if (dataGridView_Übersicht_SortList.Contains(((DataGridViewColumn)column).Index))
                    ((DataGridViewColumn)column).ToolTipText = "";
                else
                    ((DataGridViewColumn)column).ToolTipText = language.Form_LogIt_Übesichtssortierkriterium.Replace("<sortierkriterium>", order + ((DataGridViewColumn)column).HeaderText);
            }
        }
        /// <summary>
        /// Applies the same tooltip scheme to the message grid, using
        /// dataGridView_meldungen_SortList and the same language text.
        /// </summary>
        private void SetDataGridViewMeldungenHeaderTooltip()
        {
            string order = "";
            foreach (byte col in dataGridView_meldungen_SortList.Select(v => (byte)v))
            {
                order += dataGridView_meldungen.Columns[col].HeaderText + " + ";
            }

            foreach (DataGridViewColumn column in dataGridView_meldungen.Columns)
            {
                if (dataGridView_meldungen_SortList.Contains(column.Index))
                    column.ToolTipText = "";
                else
                    column.ToolTipText = language.Form_LogIt_Übesichtssortierkriterium.Replace("<sortierkriterium>", order + column.HeaderText);
            }
        }
        /// <summary>
        /// Any change in the overview selection empties ModulVerschiebungsListe.
        /// </summary>
        private void DataGridView_Übersicht_SelectionChanged(object sender, EventArgs e)
        {
            ModulVerschiebungsListe.Clear();
        }
        /// <summary>
        /// Column 2 uses the trailing-digit zero padding. Column 4 compares the number before the
        /// first '%', so "85%" gives 85. That number must parse as a byte, so values above 255,
        /// negative values or decimals leave the pair to the default comparison, as do all other
        /// columns.
        /// </summary>
        private void DataGridView_Statistic_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            if (e.Column.Index == 2)  // Modulbezeichnung
            {
                int[] intLength = { 1, 1 };
                string[] values = { e.CellValue1.ToString(), e.CellValue2.ToString() };
                for (int i = 0; i < 2; i++)
                {
                    while (Char.IsDigit(values[i], values[i].Length - intLength[i]) && intLength[i] < values[i].Length)
                    {
                        intLength[i]++;
                    }
                }
                if (intLength[0] > 1 && intLength[1] > 1 && intLength[0] != intLength[1] && values[0].Substring(0, values[0].Length - intLength[0] + 1) == values[1].Substring(0, values[1].Length - intLength[1] + 1))
                {
                    if (intLength[0] < intLength[1])
                        values[0] = values[0].Insert(values[0].Length - intLength[0] + 1, "".PadRight(intLength[1] - intLength[0], '0'));
                    else
                        values[1] = values[1].Insert(values[1].Length - intLength[1] + 1, "".PadRight(intLength[0] - intLength[1], '0'));

                    e.SortResult = values[0].CompareTo(values[1]);
                    e.Handled = true;
                }
            }
            else if (e.Column.Index == 4) // Auslastung
            {
                if (byte.TryParse(e.CellValue1.ToString().Split('%')[0], out byte value1) && byte.TryParse(e.CellValue2.ToString().Split('%')[0], out byte value2))
                {
                    e.SortResult = value1.CompareTo(value2);
                    e.Handled = true;
                }
            }
        }
        #endregion DataView
        #region UI
        /// <summary>
        /// Stores the new tab as TabControl_Main_SelectedEnum by casting its index, so the tab
        /// order must match the enum values. It then hides the zoom controls, clears the status
        /// text and restarts the statistic on every tab change, before filling the status bar for
        /// the table and graph tabs.
        /// </summary>
        private void TabControl_Main_SelectedIndexChanged(object sender, EventArgs e)
        {
            tabControl_Main_Selected = (TabControl_Main_SelectedEnum)tabControl_Main.SelectedIndex;
            toolStripSplitButton_Zoom.Visible = false;
            zoomToolStripMenuItem.Visible = false;
            toolStripStatusLabel_Infos.Text = "";
            RestartStatistic();
            if (tabControl_Main.SelectedTab != tabControl_Main.TabPages["tabPage_Statistik"])
            {
                if (tabControl_Main.SelectedTab == tabControl_Main.TabPages["tabPage_Debug"])
                {
                    Global.Debug(Global.DebugMode.Native, "", Global.DebugRegion.None, true);
                }
                else if (tabControl_Main.SelectedTab == tabControl_Main.TabPages["tabPage_Tabelle"])
                {
                    toolStripStatusLabel_Infos.Text = dataGridView_Tabellenansicht.Rows.Count.ToString() + " " + language.Messwerte;
                }
                else if (tabControl_Main.SelectedTab == tabControl_Main.TabPages["tabPage_Graph"])
                {
                    try
                    {
                        // If the lookup of the Messwert series or its points throws, the status
                        // text stays empty.
                        toolStripStatusLabel_Infos.Text = chart_main.Series["Messwert"].Points.Count.ToString() + " " + language.Datenpunkte;
                    }
                    catch
                    {
                        toolStripStatusLabel_Infos.Text = "";
                    }
                    // The zoom controls appear only on the graph tab and only outside carpet-plot
                    // mode.
                    if (!Carpet_plot)
                    {
                        toolStripSplitButton_Zoom.Visible = true;
                        zoomToolStripMenuItem.Visible = true;
                    }
                }
            }
            // Focus returns to treeView_Main after every tab change.
            treeView_Main.Focus();
        }
        private void DateTimePicker_Statistik_von_ValueChanged(object sender, EventArgs e)
        {

            // A date change restarts the statistic only while its tab is shown. Switching to any
            // tab restarts it anyway in TabControl_Main_SelectedIndexChanged.
            if (tabControl_Main.SelectedTab == tabControl_Main.TabPages["tabPage_Statistik"])
            {
                RestartStatistic();
            }
        }
        private void DateTimePicker_Statistik_bis_ValueChanged(object sender, EventArgs e)
        {
            if (tabControl_Main.SelectedTab == tabControl_Main.TabPages["tabPage_Statistik"])
            {
                RestartStatistic();
            }
        }
        private void DataGridView_meldungen_Sorted(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Chained comparison for the message grid. It walks dataGridView_meldungen_SortList in
        /// order, treats null cells as empty text, and lets the first column whose values differ
        /// decide. Columns 0 and 11 compare as dates with the 2099 fallback, column 3 with
        /// trailing-digit padding, columns 7, 9 and 10 by numeric prefix, and the listed text
        /// columns as strings. With an empty list, Handled stays unchanged and the default
        /// comparison applies.
        /// </summary>
        private void DataGridView_meldungen_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            foreach (byte byteValue in dataGridView_meldungen_SortList)
            {
                string[] stringValue = new string[] { dataGridView_meldungen[byteValue, e.RowIndex1].Value?.ToString() ?? "", dataGridView_meldungen[byteValue, e.RowIndex2].Value?.ToString() ?? "" };
                switch (byteValue)
                {
                    case 1:
                    case 2:
                    case 4:
                    case 5:
                    case 6:
                    case 8:
                    case 12:
                    case 13:
                    case 14:
                    case 15:
                        e.SortResult = stringValue[0].CompareTo(stringValue[1]);
                        break;
                    case 3: // Modulname
                        {
                            int[] intLength = new int[] { 1, 1 };
                            for (int i = 0; i < 2; i++)
                            {
                                // The Length check lets empty text, including null cells, skip the
                                // digit scan. intLength then stays at 1 and no padding is done.
                                while (stringValue[i].Length > 0 && Char.IsDigit(stringValue[i], stringValue[i].Length - intLength[i]) && intLength[i] < stringValue[i].Length)
                                {
                                    intLength[i]++;
                                }
                            }
                            if (intLength[0] > 1 && intLength[1] > 1 && intLength[0] != intLength[1] && stringValue[0].Substring(0, stringValue[0].Length - intLength[0] + 1) == stringValue[1].Substring(0, stringValue[1].Length - intLength[1] + 1))
                            {
                                if (intLength[0] < intLength[1])
                                    stringValue[0] = stringValue[0].Insert(stringValue[0].Length - intLength[0] + 1, "".PadRight(intLength[1] - intLength[0], '0'));
                                else
                                    stringValue[1] = stringValue[1].Insert(stringValue[1].Length - intLength[1] + 1, "".PadRight(intLength[0] - intLength[1], '0'));
                            }

                            e.SortResult = stringValue[0].CompareTo(stringValue[1]);
                        }
                        break;
                    case 0: // Zeitstempel
                    case 11:
                        {
                            DateTime[] dateTime = new DateTime[2];
                            if (!DateTime.TryParse(stringValue[0], out dateTime[0]))
                                dateTime[0] = new DateTime(2099, 12, 31);

                            if (!DateTime.TryParse(stringValue[1], out dateTime[1]))
                                dateTime[1] = new DateTime(2099, 12, 31);

                            e.SortResult = dateTime[0].CompareTo(dateTime[1]);
                        }
                        break;
                    case 7: // Wert
                    case 9:
                    case 10:
                        {
                            double[] doubleValue = new double[] { double.MinValue, double.MinValue };
                            for (int i = 0; i < 2; i++)
                            {
                                for (int c = stringValue[i].Length; c > 0; c--)
                                {
                                    if (double.TryParse(stringValue[i].Substring(0, c), out double result))
                                    {
                                        doubleValue[i] = result;
                                        break;
                                    }
                                }
                            }
                            e.SortResult = doubleValue[0].CompareTo(doubleValue[1]);
                        }
                        break;
                }
                // Handled is set after every listed column, even one without a case, so with a
                // non-empty list the grid always uses SortResult.
                e.Handled = true;
                if (e.SortResult != 0)
                    return;
            }
            if (!e.Handled) e.Handled = false;
        }
        #endregion UI
        /// <summary>
        /// Sets the X-axis view to one day, with scroll steps of 6 hours. If the cursor's interval
        /// type afterwards differs from the value read at the start, the graph is redrawn through
        /// ShowGraphTable; otherwise timer_scrollToEnd starts. The view is then stored in the
        /// registry under LAST_SELECTED_ZOOM.
        /// </summary>
        private void ZoomTag_Click(object sender, EventArgs e)
        {
            var dateTimeIntervalTypeZoomTag = chart_main.ChartAreas[0].CursorX.IntervalType;

            chart_main.ChartAreas[0].AxisX.ScaleView.SizeType = DateTimeIntervalType.Days;
            chart_main.ChartAreas[0].AxisX.ScaleView.Size = 1;
            chart_main.ChartAreas[0].AxisX.ScaleView.SmallScrollSize = 6;
            chart_main.ChartAreas[0].AxisX.ScaleView.SmallScrollSizeType = DateTimeIntervalType.Hours;
            chart_main.ChartAreas[0].AxisX.ScaleView.SmallScrollMinSizeType = DateTimeIntervalType.Hours;
            chart_main.ChartAreas[0].AxisX.ScaleView.SmallScrollMinSize = 6;

            if (dateTimeIntervalTypeZoomTag != chart_main.ChartAreas[0].CursorX.IntervalType)
            {
                ShowGraphTable(ShowTab.Graph, true);
            }
            else
            {
                timer_scrollToEnd.Start();
            }
            Global.RegistrySerializeObject(chart_main.ChartAreas[0].AxisX.ScaleView, "LAST_SELECTED_ZOOM");
        }
        /// <summary>
        /// Sets a one-week view with scroll steps of one day, then redraws or scrolls and stores
        /// the view the same way as ZoomTag_Click.
        /// </summary>
        private void ZoomWoche_Click(object sender, EventArgs e)
        {
            var dateTimeIntervalTypeZoomWoche = chart_main.ChartAreas[0].CursorX.IntervalType;

            chart_main.ChartAreas[0].AxisX.ScaleView.SizeType = DateTimeIntervalType.Weeks;
            chart_main.ChartAreas[0].AxisX.ScaleView.Size = 1;
            chart_main.ChartAreas[0].AxisX.ScaleView.SmallScrollSize = 1;
            chart_main.ChartAreas[0].AxisX.ScaleView.SmallScrollSizeType = DateTimeIntervalType.Days;
            chart_main.ChartAreas[0].AxisX.ScaleView.SmallScrollMinSizeType = DateTimeIntervalType.Days;
            chart_main.ChartAreas[0].AxisX.ScaleView.SmallScrollMinSize = 1;

            if (dateTimeIntervalTypeZoomWoche != chart_main.ChartAreas[0].CursorX.IntervalType)
            {
                ShowGraphTable(ShowTab.Graph, true);
            }
            else
            {
                timer_scrollToEnd.Start();
            }
            Global.RegistrySerializeObject(chart_main.ChartAreas[0].AxisX.ScaleView, "LAST_SELECTED_ZOOM");
        }
        /// <summary>
        /// Sets a one-month view with scroll steps of seven days, then redraws or scrolls and
        /// stores the view the same way as ZoomTag_Click.
        /// </summary>
        private void ZoomMonat_Click(object sender, EventArgs e)
        {
            var dateTimeIntervalTypeZoomMonat = chart_main.ChartAreas[0].CursorX.IntervalType;

            chart_main.ChartAreas[0].AxisX.ScaleView.SizeType = DateTimeIntervalType.Months;
            chart_main.ChartAreas[0].AxisX.ScaleView.Size = 1;
            chart_main.ChartAreas[0].AxisX.ScaleView.SmallScrollSize = 7;
            chart_main.ChartAreas[0].AxisX.ScaleView.SmallScrollSizeType = DateTimeIntervalType.Days;
            chart_main.ChartAreas[0].AxisX.ScaleView.SmallScrollMinSizeType = DateTimeIntervalType.Days;
            chart_main.ChartAreas[0].AxisX.ScaleView.SmallScrollMinSize = 7;

            if (dateTimeIntervalTypeZoomMonat != chart_main.ChartAreas[0].CursorX.IntervalType)
            {
                ShowGraphTable(ShowTab.Graph, true);
            }
            else
            {
                timer_scrollToEnd.Start();
            }
            Global.RegistrySerializeObject(chart_main.ChartAreas[0].AxisX.ScaleView, "LAST_SELECTED_ZOOM");
        }
    }
}
