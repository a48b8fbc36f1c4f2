/*
 * Adds alarm and info messages to the messages grid and handles events from the main tree, the
 * overview grid and the table view. Each AddAlarmMeldung overload re-posts itself to the UI thread
 * if needed. On that thread it appends a row and drops it again if IsDoubleMessage finds a match.
 * Otherwise it sorts the grid, inserts the record into T_Meldungen and copies the generated ID
 * back into the row. Alarms increase notReceiptedAlarms, and RemoveMeldungenFromList decreases it
 * again. TreeView_Main_MouseMove and TreeView_Main_AfterSelect share lockEventsLocker through
 * TryEnter, so a contended event is skipped rather than waited on. The edit handlers write remarks
 * back to the database by row ID or by channel and timestamp.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ADODB;


namespace Seldarel.AlnoNex
{
	public partial class Form_LogIt: Form
	{
		#region Form_LogIt_Events
               
        /// <summary>
        /// Module overload: drops the message if the module's time table excludes the timestamp,
        /// unless checkTimeTable is false. Otherwise it shows and stores the message on the UI
        /// thread. Value and limit are rounded before display and storage, and both coming and
        /// going messages are passed to the project's alarm mailing.
        /// </summary>
        public void AddAlarmMeldung(Class_Modul modul, DateTime zeitstempel, double wert, string meldung, bool kommend, double grenzwert, string messkanal, string einheit = "", bool checkTimeTable = true)
        {
            if (checkTimeTable && modul.IsTimeTableAvoided(zeitstempel))
            {
                return;
            }
            // BeginInvoke returns without waiting, so the caller continues before the row exists.
            // The queued call re-enters this method with the same arguments, including
            // checkTimeTable, so the time table test runs again on the UI thread.
            if (this.dataGridView_meldungen.InvokeRequired)
            {
                try
                {
                    this.statusStrip_main.BeginInvoke(new addAlarmMeldung_delgate2(this.AddAlarmMeldung), new object[] { modul, zeitstempel, wert, meldung, kommend, grenzwert, messkanal, einheit, checkTimeTable });
                }
                catch (Exception exception)
                {
                    Global.Debug(this.Name + "::addAlarmMeldung: " + exception.Message, Global.DebugRegion.None);
                }
            }
            else
            {
                // A message for a disposed site is logged and discarded; it is neither shown nor
                // stored.
                if (modul.Standort.Disposed)
                {
                    Global.Debug("Try to add Alarm to closed " + modul.Standort.FullBackslashName, Global.DebugRegion.None);
                    return;
                }
                // Rounding to two decimals affects both the grid and the stored record, e.g.
                // 12.3456 becomes 12.35.
                wert = Math.Round(wert, 2);
                grenzwert = Math.Round(grenzwert, 2);
                var minValue = "-";
                var maxValue = "-";
                if (meldung.Contains(language.Form_LogIt_Grenzwertunterschreitung))
                {
                    minValue = grenzwert.ToString();
                }
                else
                {
                    maxValue = grenzwert.ToString();
                }
                // The text is prefixed with the coming or going phrase, and this prefixed text is
                // what the grid, database and mailing receive.
                var meldungstext = (kommend ? language.Form_LogIt_Meldungen_kommend : language.Form_LogIt_Meldungen_gehend) + meldung;
				if (modul == null)
				{
					Global.Debug("addAlarmMeldung(): No module", Global.DebugRegion.None);
					return;
				}
               
                // The thirteen values follow the grid's column order. Index 11 holds the not
                // acknowledged text, which RemoveMeldungenFromList reads, and index 0 holds the
                // local time string that sorting and CellEndEdit use.
                this.dataGridView_meldungen.Rows.Add(new object[] { zeitstempel.ToLocalTime().ToString(), modul.Standort.Projekt.Bezeichnung, modul.Standort.Bezeichnung, modul.Bezeichnung, modul.SeriennummerToString(false), messkanal, meldungstext, wert, einheit, minValue, maxValue, kommend ? language.Form_LogIt_Meldungen_nicht_quittiert : "", language.Form_LogIt_Meldungen_quittieren });
                // Right after Rows.Add and before sorting, the new row is the last one;
                // IsDoubleMessage depends on the same position.
                var row = this.dataGridView_meldungen.Rows[this.dataGridView_meldungen.Rows.Count - 1];
                // Going messages get a plain text cell instead of the acknowledge control.
                // DataGridView_meldungen_CellEndEdit treats a text cell in that column as the
                // signature text.
                if (!kommend)
                {
                    ZelleErsetzen(row, "Column_Meldung_Quittieren", new DataGridViewTextBoxCell());
                }
                row.Cells["Column_Alarm"].Value = kommend;
                // When IsDoubleMessage finds an equal earlier row it removes the new row, and
                // nothing is sorted, stored, counted or mailed.
                if (!this.IsDoubleMessage())
                {
                    // Sorting happens after the duplicate check because that check needs the new
                    // row last. The row reference stays valid, since it is the row object itself.
                    this.dataGridView_meldungen.Sort(this.dataGridView_meldungen.Columns[0], ListSortDirection.Descending);
                    var rs = new RecordsetClass();
                    DB.RsOpen(modul.Datenbank, rs, "T_Meldungen");
                    if (modul.Standort.Disposed)
                    {
                        Global.Debug("Try to add Alarm to closed " + modul.Standort.FullBackslashName, Global.DebugRegion.None);
                        return;
                    }
                    try
                    {
                        // Field names and values are parallel arrays. The timestamp is stored as
                        // passed, not in local time, and the value and limit are the rounded ones.
                        rs.AddNew(new object[] { "Seriennummer", "Bezeichnung", "Standort", "Zeitstempel", "Kanal", "Meldung", "Wert", "Einheit", meldung.Contains(language.Form_LogIt_Grenzwertunterschreitung) ? "MinGrenzwert" : "MaxGrenzwert", "Alarm" }, new object[] { modul.Seriennummer, modul.Bezeichnung, modul.Standort.Bezeichnung, zeitstempel, messkanal, meldungstext, wert,einheit, grenzwert, kommend });
                        // The database ID in the grid row links it to its record; the remark
                        // update in DataGridView_meldungen_CellEndEdit filters on this ID.
                        row.Cells["Column_ID"].Value = rs.Fields["ID"].Value;
                    }
                    catch (Exception ex)
                    {
                        // If the insert fails, the row stays in the grid without an ID and the
                        // user sees the error text.
                        Global.Debug(ex, Global.DebugRegion.None);
                        MessageBox.Show(ex.Message, language.Exception, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    finally
                    {
                        // Errors while closing the recordset are ignored so they cannot hide the
                        // outcome of the insert.
                        try
                        {
                            rs.Close();
                        }
                        catch
                        {
                        }
                    }
                    // Only coming messages count as unacknowledged alarms.
                    if (kommend)
                    {
						notReceiptedAlarms++;
                        // The beep and the red LED fire only when the count goes from 0 to 1. A
                        // second open alarm, with count 2, broadcasts nothing more.
                        if ((notReceiptedAlarms == 1) && alarmweiterleitungToolStripMenuItem.Checked)
                        {
							Global.TTP.BroadcastSetBeep(15, 1);
							Global.TTP.BroadcastSetLED(Class_TTP.LEDSTATE.RED);
                        }
						modul.Standort.TTRAlarm(true);
                    }
                    // Mailing receives both coming and going messages, with the same min and max
                    // strings as the grid.
                    modul.Standort.Projekt.Alarm_Mailing.SendAlarm(modul, zeitstempel, meldungstext, wert, minValue, maxValue);

                    return;
                }
            }
        }

        /// <summary>
        /// Site overload without module data. A null Alarm means the alarm flag is derived from the
        /// message text by IsAlarmInfo.
        /// </summary>
        public void AddAlarmMeldung(Class_Standort Standort, DateTime Zeitstempel, string Meldung, bool? Alarm = new bool?())
        {
            bool flag;

            if (this.dataGridView_meldungen.InvokeRequired)
            {
                try
                {
                    this.statusStrip_main.BeginInvoke(new addAlarmMeldung_delgate3(this.AddAlarmMeldung), new object[] { Standort, Zeitstempel, Meldung, Alarm });
                }
                catch (Exception exception)
                {
                    Global.Debug(this.Name + "::addAlarmMeldung: " + exception.Message, Global.DebugRegion.None);
                }
            }
            else
            {
				if (Standort == null)
				{
					Global.Debug("addAlarmMeldung(): No site", Global.DebugRegion.None);
					return;
				}
				flag = !Alarm.HasValue ? this.IsAlarmInfo(Meldung) : Alarm.Value;
                // Module, serial, channel, value, unit and limit columns stay empty, but the row
                // keeps the thirteen-column layout.
                this.dataGridView_meldungen.Rows.Add(new object[] { Zeitstempel.ToLocalTime().ToString(), Standort.Projekt.Bezeichnung, Standort.Bezeichnung, "", "", "", Meldung, "", "", "", "", flag ? language.Form_LogIt_Meldungen_nicht_quittiert : "", language.Form_LogIt_Meldungen_quittieren });
                DataGridViewRow row = this.dataGridView_meldungen.Rows[this.dataGridView_meldungen.Rows.Count - 1];
                if (!flag)
                {
                    ZelleErsetzen(row, "Column_Meldung_Quittieren", new DataGridViewTextBoxCell());
                }
                row.Cells["Column_Alarm"].Value = flag;
                // A duplicate row has already been removed inside IsDoubleMessage; leaving here
                // skips storing and counting.
                if (this.IsDoubleMessage())
                {
                    return;
                }
                this.dataGridView_meldungen.Sort(this.dataGridView_meldungen.Columns[0], ListSortDirection.Descending);
                try
                {
                    // This overload opens its own connection for the site through DB.DbOpen and
                    // closes it after the insert, unlike the other overloads.
                    ADODB.Connection connection = new ConnectionClass();
                    ADODB.Recordset rs = new RecordsetClass();
                    DB.DbOpen(connection, Standort);
                    DB.RsOpen(connection, rs, "T_Meldungen");
                    // Only site, timestamp, an empty channel, text and alarm flag are written; any
                    // exception is only logged.
                    rs.AddNew(new object[] { "Standort", "Zeitstempel", "Kanal", "Meldung", "Alarm" }, new object[] { Standort.Bezeichnung, Zeitstempel, "", Meldung, flag });
                    row.Cells["Column_ID"].Value = rs.Fields["ID"].Value;
                    rs.Close();
                    connection.Close();
                }
                catch (Exception exception2)
                {
                    Global.Debug(exception2, Global.DebugRegion.None);
                }
                // The counter is increased even if the database insert above failed, because the
                // catch does not return.
                if (flag)
                {
					notReceiptedAlarms++;
                    if ((notReceiptedAlarms == 1) && alarmweiterleitungToolStripMenuItem.Checked)
                    {
						Global.TTP.BroadcastSetBeep(15, 1);
						Global.TTP.BroadcastSetLED(Class_TTP.LEDSTATE.RED);
                    }
					Standort.TTRAlarm(true);
                }
            }
        }

        /// <summary>
        /// Overload with explicit values. The time table check picks the most specific node that
        /// exists: the channel under the module, else the module, else the site. NaN limits are
        /// shown as empty cells.
        /// </summary>
        public void AddAlarmMeldung(DateTime ZeitstempelUTC, Class_Standort Standort, string Modulbezeichnung, uint ModulID, string Kanal, string Meldung, double Wert, Class_Messkanal.EINHEIT Einheit, double GwMin, double GwMax, bool AlarmInfo)
        {
            if (this.dataGridView_meldungen.InvokeRequired)
            {
                try
                {
                    this.statusStrip_main.BeginInvoke(new addAlarmMeldung_delgate4(this.AddAlarmMeldung), new object[] { ZeitstempelUTC, Standort, Modulbezeichnung, ModulID, Kanal, Meldung, Wert, Einheit, GwMin, GwMax, AlarmInfo });
                }
                catch (Exception exception)
                {
                    Global.Debug(this.Name + "::addAlarmMeldung: " + exception.Message, Global.DebugRegion.None);
                }
            }
            else
            {
                // Nodes are looked up by key, so a missing module or channel name yields null and
                // falls back to the next broader time table.
                if (Standort.Nodes[Modulbezeichnung] != null)
                {
                    if (Standort.Nodes[Modulbezeichnung].Nodes[Kanal] != null)
                    {
                        if (((Class_Messkanal)Standort.Nodes[Modulbezeichnung].Nodes[Kanal]).IsTimeTableAvoided(ZeitstempelUTC))
                        {
                            return;
                        }
                    }
                    else if (((Class_Modul)Standort.Nodes[Modulbezeichnung]).IsTimeTableAvoided(ZeitstempelUTC))
                    {
                        return;
                    }
                }
                else if (Standort.IsTimeTableAvoided(ZeitstempelUTC))
                {
                    return;
                }
                // Module ID 0 leaves the serial column empty; any other ID is formatted by
                // Class_Modul.SeriennummerToPointedString.
                var str = (ModulID == 0) ? "" : Class_Modul.SeriennummerToPointedString(ModulID);
                this.dataGridView_meldungen.Rows.Add(new object[] { ZeitstempelUTC.ToLocalTime().ToString(), Standort.Projekt.Bezeichnung, Standort.Bezeichnung, Modulbezeichnung, str, Kanal, Meldung, Wert, Class_Messkanal.Einheit_ToString(Einheit), double.IsNaN(GwMin) ? "" : GwMin.ToString(), double.IsNaN(GwMax) ? "" : GwMax.ToString(), AlarmInfo ? language.Form_LogIt_Meldungen_nicht_quittiert : "", language.Form_LogIt_Meldungen_quittieren });
                DataGridViewRow row = this.dataGridView_meldungen.Rows[this.dataGridView_meldungen.Rows.Count - 1];
                if (!AlarmInfo)
                {
                    ZelleErsetzen(row, "Column_Meldung_Quittieren", new DataGridViewTextBoxCell());
                }
                row.Cells["Column_Alarm"].Value = AlarmInfo;
                if (this.IsDoubleMessage())
                {
                    return;
                }
                this.dataGridView_meldungen.Sort(this.dataGridView_meldungen.Columns[0], ListSortDirection.Descending);
                try
                {
                    ADODB.Recordset rs = new RecordsetClass();
                    DB.RsOpen(Standort.Datenbank, rs, "T_Meldungen");
                    // Both limits are stored exactly as passed, including NaN values that the grid
                    // shows as empty.
                    rs.AddNew(new object[] { "Alarm", "Seriennummer", "Bezeichnung", "Standort", "Zeitstempel", "Kanal", "Meldung", "Wert", "Einheit", "MaxGrenzwert", "MinGrenzwert" }, new object[] { AlarmInfo, ModulID, Modulbezeichnung, Standort.Bezeichnung, ZeitstempelUTC, Kanal, Meldung, Wert, Class_Messkanal.Einheit_ToString(Einheit), GwMin, GwMax });
                    row.Cells["Column_ID"].Value = rs.Fields["ID"].Value;
                    rs.Close();
                }
                catch (Exception exception2)
                {
                    Global.Debug(exception2, Global.DebugRegion.None);
                }
                if (AlarmInfo)
                {
					notReceiptedAlarms++;
                    if ((notReceiptedAlarms == 1) && alarmweiterleitungToolStripMenuItem.Checked)
                    {
						Global.TTP.BroadcastSetBeep(15, 1);
						Global.TTP.BroadcastSetLED(Class_TTP.LEDSTATE.RED);
                    }
					Standort.TTRAlarm(true);
                }
            }
        }

        /// <summary>Replaces a cell of a row in a grid. Mono's cell indexer inserts the new cell before
        /// the old one, which shifts every later cell; the old cell is then taken out.</summary>
        private static void ZelleErsetzen(DataGridViewRow row, string spalte, DataGridViewCell zelle)
        {
            row.Cells[spalte] = zelle;
            // The removal only runs when the row has more cells than the grid has columns. For
            // example, with 14 cells and 13 columns and the new cell at index 12, the cell at 13
            // is removed.
            if (row.Cells.Count > row.DataGridView.ColumnCount) row.Cells.RemoveAt(zelle.ColumnIndex + 1);
        }

        /// <summary>
        /// Removes every message row of the project. The index is only advanced when a row is kept,
        /// because removing a row shifts the following rows down onto the same index.
        /// </summary>
        private void RemoveMeldungenFromList(Class_Projekt Projekt)
        {
            int index = 0;
            while (index < this.dataGridView_meldungen.Rows.Count)
            {
                if (this.dataGridView_meldungen.Rows[index].Cells["Column_Meldung_Projekt"].Value.ToString() == Projekt.Bezeichnung)
                {
                    // Acknowledgement state is read from column index 11 (Column_Meldung_Quittiert); this must stay the
                    // column that holds the not acknowledged text.
                    if (this.dataGridView_meldungen.Rows[index].Cells[11].Value.ToString() == language.Form_LogIt_Meldungen_nicht_quittiert)
                    {
                        // Removed unacknowledged rows are subtracted so notReceiptedAlarms matches
                        // the rows still waiting for acknowledgement.
                        this.notReceiptedAlarms--;
                    }
                    try
                    {
                        this.dataGridView_meldungen.Rows.Remove(this.dataGridView_meldungen.Rows[index]);
                    }
                    catch (Exception exception)
                    {
                        Global.Debug(exception, Global.DebugRegion.None);
                    }
                }
                else
                {
                    index++;
                }
            }
        }

		#region Show_Alarm_Information

		/// <summary>
		/// Strips the digits 0 to 9 from the message, and the matching overload removes "%d" from
		/// each language text, so numbered messages match their templates. For example "lost 12 x"
		/// becomes "lost  x" and template "lost %d x" becomes "lost  x". A fault text counts only
		/// when the no-fault text is not also contained.
		/// </summary>
		private bool IsAlarmInfo(string meldung)
		{
			for (int i = 0;i < 10; i++)
			{
				meldung=meldung.Replace(i.ToString(), "");
			}
			return IsAlarmInfo(meldung,language.B1ppApp_system_connection_lost) || IsAlarmInfo(meldung,language.B1ppApp_system_deactivated) ||(IsAlarmInfo(meldung,language.B1ppApp_system_fault) && !IsAlarmInfo(meldung,language.B1ppApp_system_no_fault));
		}

		private bool IsAlarmInfo(string meldung, string contains)
		{
			return meldung.Contains(contains.Replace("%d", ""));
		}

		#endregion 

		/// <summary>
		/// Compares the last row with each earlier row over the first eight columns: time, project,
		/// site, module, serial, channel, text and value. Two nulls count as equal, a single null
		/// differs, and otherwise the string forms must match. The first match removes the last row
		/// and returns true. Unit, limits and acknowledgement columns are ignored.
		/// </summary>
		private bool IsDoubleMessage()
		{
			var message = this.dataGridView_meldungen.Rows[this.dataGridView_meldungen.Rows.Count - 1];

			for (var index = 0; index < this.dataGridView_meldungen.Rows.Count - 1; ++index)
			{
				var flag = true;
				for (var cellIndex = 0; cellIndex < 8; ++cellIndex)
				{
					if ((this.dataGridView_meldungen[cellIndex, index].Value != null) || (message.Cells[cellIndex].Value != null))
					{
						if (((this.dataGridView_meldungen[cellIndex, index].Value == null) && (message.Cells[cellIndex].Value != null)) || ((this.dataGridView_meldungen[cellIndex, index].Value != null) && (message.Cells[cellIndex].Value == null)))
						{
							flag = false;
							break;
						}
						if (this.dataGridView_meldungen[cellIndex, index].Value.ToString() != message.Cells[cellIndex].Value.ToString())
						{
							flag = false;
							break;
						}
					}
				}
				if (!flag)
					continue;
                
                
				this.dataGridView_meldungen.Rows.RemoveAt(this.dataGridView_meldungen.Rows.Count - 1);
				Global.Debug("Form_LogIt::addAlarmMeldung(): double insert",Global.DebugRegion.None);
				return true;
			}
			return false;
		}

		#endregion

		#region treeview

		#region Treeview_Main_Events

		/// <summary>
		/// Scrolls the tree while dragging: within 20 pixels of the bottom it sends the scroll
		/// message with argument 1, near the top with argument 0. It then allows a move only onto a
		/// valid site.
		/// </summary>
		private void TreeView_Main_DragOver(object sender, DragEventArgs e)
		{
			var clientPoint = treeView_Main.PointToClient(new Point(e.X, e.Y));

			if (clientPoint.Y + 20.0f > treeView_Main.Height)
			{
				SendMessage(treeView_Main.Handle, 0x115, 1, 0);
			}
			else
			{
				if (clientPoint.Y < treeView_Main.Top + 20.0f)
				{
					SendMessage(treeView_Main.Handle, 0x115, 0, 0);
				}
			}

			var treeView = (TreeView) sender;
			var node = treeView.GetNodeAt(clientPoint);
			// Only sites are valid targets, and only for a dragged module. A data module may only
			// be dropped on a site that has no module with serial 0x7FFFFFFF yet.
			var modul = (Class_Modul) e.Data.GetData("Class_Modul");
			var effectbool = node is Class_Standort && modul != null && (!Class_TCheckModul.IsSeriennumerFromDataModul(modul.Seriennummer) || ((Class_Standort)node).GetModule(0x7FFFFFFF) == null);
			e.Effect = effectbool ? DragDropEffects.Move : DragDropEffects.None;
		}

		#region Tooltip

		/// <summary>
		/// TryEnter lets a mouse move event return at once while the lock is held elsewhere. The
		/// tooltip is only set when the node's text differs from the current one, and it is cleared
		/// over empty space or nodes without text.
		/// </summary>
		private void TreeView_Main_MouseMove(object sender, MouseEventArgs e)
		{
			if (!Monitor.TryEnter(lockEventsLocker))
			{
				Global.Debug("treeView_Main_MouseMove() return weil lock auf lockEventsLocker fehlgeschlagen", Global.DebugRegion.Temp);
				return;
			}
			try
			{
				var node = treeView_Main.GetNodeAt(e.X, e.Y);
				if ((node != null) && (node.ToolTipText != ""))
				{
					if (node.ToolTipText != toolTip_Main.GetToolTip(treeView_Main))
					{
						toolTip_Main.SetToolTip(treeView_Main, node.ToolTipText);
					}
				}
				else
				{
					toolTip_Main.SetToolTip(treeView_Main, "");
				}
			}
			finally
			{
				Monitor.Exit(lockEventsLocker);
			}
		}

		#endregion

		private void TreeView_Main_BeforeSelect(object sender, TreeViewCancelEventArgs e)
		{
		}

        /// <summary>
        /// Refreshes the overview for every module below the expanded or collapsed node. The
        /// foreach casts assume a project holds only sites and a site only modules.
        /// </summary>
        private void TreeView_Main_AfterExpandChanded(object sender, TreeViewEventArgs e)
        {
            Class_Projekt projekt = e.Node as Class_Projekt;
            if (projekt != null)
            {
                foreach (Class_Standort standort in projekt.Nodes)
                {
                    foreach (Class_Modul modul in standort.Nodes)
                    {
                        UpdateÜbersicht(modul, false);
                    }
                }
            }
            else
            {
                Class_Standort standort2 = e.Node as Class_Standort;
                if (standort2 != null)
                {
                    foreach (Class_Modul modul2 in standort2.Nodes)
                    {
                        UpdateÜbersicht(modul2, false);
                    }
                }
                else
                {
                    Class_Modul modul3 = e.Node as Class_Modul;
                    if (modul3 != null)
                    {
                        UpdateÜbersicht(modul3, false);
                    }
                }
            }
        }

		/// <summary>
		/// When modules are queued for moving and a site gets selected, each module is moved with
		/// DbMove. Messages are stopped during the moves, except while a failure box is shown, and
		/// then the tree is rebuilt and the handler ends. Otherwise nodes deeper than level 2 renew
		/// the screen, lower levels clear the chart and table, and the overview grid and TTR fields
		/// are synced.
		/// </summary>
		private void TreeView_Main_AfterSelect(object sender, TreeViewEventArgs e)
		{
			var node = this.treeView_Main.SelectedNode;
            var level = node.Level;
			var standort = node as Class_Standort;

			Global.Debug("treeView_Main_AfterSelect(" + node.FullPath + " level " + level + ")", Global.DebugRegion.Temp);
			if (ModulVerschiebungsListe.Count > 0)
			{
				if (standort != null)
				{
					Global.StopMessages = true;
					foreach (Class_Modul modul in ModulVerschiebungsListe)
					{
						if (!DbMove(modul, standort, false))
						{
							Global.StopMessages = false;
							MessageBox.Show(language.Form_LogIt_NotMovedModule.Replace("<modul>", modul.FullSlashName), language.Form_LogIt_ModuleGroupMove, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							Global.StopMessages = true;
						}
					}
					ModulVerschiebungsListe.Clear();
					Global.StopMessages = false;
					FillTreeView_Main(true);
					Global.Debug("treeView_Main_AfterSelect() return weil Modulverschiebung abgeschlossen", Global.DebugRegion.Temp);
					return;
				}
			}
			// If another handler holds lockEventsLocker, the chart and table work is skipped, but
			// the overview and site fields below are still updated.
			if (!Monitor.TryEnter(lockEventsLocker))
			{
				Global.Debug("treeView_Main_AfterSelect() return weil exclusive Sperre auf lockEventsLocker fehlgeschlagen ist", Global.DebugRegion.Temp);
				return;
			}
			try
			{
				if (level > 2)
				{
					// Pending background graph and table work is cancelled before
					// RenewVisibleScreen starts anew; the graph and table tabs get 100 instead of
					// 1500.
					BackgroundShowGraph.CancelAsync();
					BackgroundShowTable.CancelAsync(); 

					if (tabControl_Main_Selected == TabControl_Main_SelectedEnum.Grafik || tabControl_Main_Selected == TabControl_Main_SelectedEnum.Tabelle)
					{
						RenewVisibleScreen(100,false);
					}
					else
					{
						RenewVisibleScreen(1500, false);
					}
				}
				else
				{
                    lastShownMesskanal = null;
					foreach (System.Windows.Forms.DataVisualization.Charting.Series serie in chart_main.Series)
					{
						serie.Points.SuspendUpdates();
						// Points are removed from the end while updates are suspended, so indexes
						// below the current one stay valid.
						for (int i = serie.Points.Count - 1; i >= 0; i--)
						{
							serie.Points.RemoveAt(i);
						}
						serie.Points.ResumeUpdates();
					}
					dataGridView_Tabellenansicht.Rows.Clear(); 
					if (chart_main.ChartAreas.Count>0)
						chart_main.ChartAreas[0].BackColor = Color.AliceBlue;
				}
			}
			finally
			{
				Monitor.Exit(lockEventsLocker);
			}

			dataGridView_Übersicht.ClearSelection();
			if (level > 1)
			{
				// Walks up to the level 2 ancestor, which is cast to Class_Modul, so the matching
				// overview row is found by project, site and module name.
				while (node.Level > 2)
				{
					node = node.Parent;
				}
				var modul = (Class_Modul) node;

				foreach (DataGridViewRow row in this.dataGridView_Übersicht.Rows)
				{
					if (((string) row.Cells["Projekt"].Value == modul.Standort.Projekt.Bezeichnung) && ((string) row.Cells["Standort"].Value == modul.Standort.Bezeichnung) && ((string) row.Cells["Modulbezeichnung"].Value == modul.Bezeichnung))
					{
						// The SelectionChanged handler is detached while the row is selected, so
						// DataGridView_Übersicht_SelectionChanged does not run for this selection.
						this.dataGridView_Übersicht.SelectionChanged-=this.DataGridView_Übersicht_SelectionChanged;                        
						row.Selected = true;
						this.dataGridView_Übersicht.SelectionChanged+=this.DataGridView_Übersicht_SelectionChanged;
						break;
					}
				}
			}

            // The exact type is compared, so only Class_Standort itself passes and derived types
            // do not.
            if (treeView_Main.SelectedNode.GetType() == typeof(Class_Standort))
            {
                 Class_Standort standort_result = (Class_Standort)treeView_Main.SelectedNode;

                if(standort_result.AssignedTTR.COM.Url != "" && radioButton_Close.Checked && !standort_result.AssignedTTR.COM.IsRS485Url())
                { 
                        // The flag is raised only while the URL text is set from code and is
                        // cleared right after.
                        prevent_textBox_TTR_URL_TextChanged = true;
                         
                        this.textBox_TTR_URL.Text = standort_result.AssignedTTR.COM.Url;
                        prevent_textBox_TTR_URL_TextChanged = false;                    
                }

         
                this.textBox_Analysestandort.Text = standort_result.Bezeichnung;
            }

	}

		private void TreeView_Main_MouseDown(object sender, MouseEventArgs e)
		{
			// A right click selects the node under the pointer, which raises AfterSelect for it.
			if (e.Button == MouseButtons.Right)
			{
                TreeNode node = treeView_Main.GetNodeAt(e.Location);
				if (node != null)
				{
					this.treeView_Main.SelectedNode = node;
				}
			}
		}

		private void TreeView_Main_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			TreeNode node = treeView_Main.GetNodeAt(e.Location);
			if ((node == null) || (node.Level != 0))
			{
				return;
			}
			// Double-clicking a root node collapses it together with all its descendants and then
			// expands only the root, leaving the children folded.
			node.Collapse(false);
			node.Expand();
		}

		private void TreeView_Main_ItemDrag(object sender, ItemDragEventArgs e)
		{
			// Only level 2 nodes, the modules, can be dragged, and only when Global.Master is set.
			if ((((TreeNode)e.Item).Level < 2) || (((TreeNode)e.Item).Level > 2) || !Global.Master)
			{
				return;
			}

			DoDragDrop(new DataObject("Class_Modul", e.Item), DragDropEffects.Move);
		}

		/// <summary>
		/// The target node is cast to Class_Standort without a check. This relies on DragOver
		/// setting DragDropEffects.None for other targets, since no drop is raised then.
		/// </summary>
		private void TreeView_Main_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent("Class_Modul"))
			{
				var clientPoint = treeView_Main.PointToClient(new Point(e.X, e.Y));
				var node = this.treeView_Main.GetNodeAt(clientPoint);
				Class_Modul modul;

				if (node == null)
					return;
				Global.WaitCursor = true;
				modul = (Class_Modul) e.Data.GetData("Class_Modul");
				if (Class_TCheckModul.IsSeriennumerFromDataModul(modul.Seriennummer) && ((Class_Standort) node).GetModule(0x7FFFFFFF) != null)
				{
					Global.WaitCursor = false;
					return;
				}
				// Messages are stopped while DbMove runs; on failure the flag and the wait cursor
				// are reset and the tree is not rebuilt.
				Global.StopMessages = true;
				if (!DbMove(modul, (Class_Standort) node, true))
				{
					Global.StopMessages = false;
    				Global.WaitCursor = false;
					return;
				}
				Global.WaitCursor = false;
				FillTreeView_Main(true);
			}
		}

		/// <summary>
		/// Every drag starts as allowed; DragOver then narrows the effect per node.
		/// </summary>
		private void TreeView_Main_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.Move;
		}

		#endregion
 
		#endregion

		#region ICollection_Nodes

		/// <summary>
		/// Writes a remark edit back to T_Meldungen by the row's ID. When the acknowledge column
		/// holds a text cell, the value becomes "&lt;signature = " plus that text without "&gt;"
		/// characters, then "&gt;" and the remark, e.g. "abc" and "ok" give "&lt;signature =
		/// abc&gt;ok". Single quotes are doubled for the SQL literal.
		/// </summary>
		private void DataGridView_meldungen_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            object updateCount = 0;

			if ((this.dataGridView_meldungen[e.ColumnIndex, e.RowIndex].Value == null) || (this.dataGridView_meldungen[e.ColumnIndex, e.RowIndex].GetType() != typeof(DataGridViewTextBoxCell)))
			{
				return;
			}
			// The project is found by the name in the project column; the date parse of column 0
			// only gates the update.
			var projekt = Class_Projekt.GetLogItProjekt((string) this.dataGridView_meldungen["Column_Meldung_Projekt", e.RowIndex].Value);
			if (projekt != null && DateTime.TryParse(this.dataGridView_meldungen.Rows[e.RowIndex].Cells[0].Value.ToString(), out DateTime dtRes))
			{
				projekt.Datenbank.Execute("UPDATE T_Meldungen" + " SET Bemerkung = '" + (((dataGridView_meldungen["Column_Meldung_Quittieren", e.RowIndex].Value == null) || (dataGridView_meldungen["Column_Meldung_Quittieren", e.RowIndex].GetType() != typeof(DataGridViewTextBoxCell)) ? "" : ("<signature = " + (string)dataGridView_meldungen["Column_Meldung_Quittieren", e.RowIndex].Value).Replace(">", "") + ">") + ((dataGridView_meldungen["Column_Meldung_Bemerkung", e.RowIndex].Value == null) ? "" : (string)dataGridView_meldungen["Column_Meldung_Bemerkung", e.RowIndex].Value)).Replace("'", "''") + "' where ID = " + this.dataGridView_meldungen["Column_ID", e.RowIndex].Value, out updateCount, 0);
			}
			// When the update was skipped, updateCount keeps its initial boxed 0 and the failure
			// is logged. Exactly one affected record makes the cell read-only.
			if ((int)updateCount != 1)
			{
				Global.Debug("Form_LogIt.dataGridView_meldungen_CellEndEdit(): Update Bemerkung failed", Global.DebugRegion.None);
			}
			else
			{
				this.dataGridView_meldungen[e.ColumnIndex, e.RowIndex].ReadOnly = true;
			}
		}

		#endregion

		#region Tabellenansicht
       
		/// <summary>
		/// Only the timestamp column is checked. A row whose timestamp is in
		/// Class_Tabelle_Row.Tabellenansichtslücken gets a yellow background, and the cast assumes
		/// that column holds DateTime values.
		/// </summary>
		private void DataGridView_Tabellenansicht_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.ColumnIndex != dataGridView_Tabellenansicht.Columns[Class_Tabelle_Row.TabCol_Timestamp].Index)
			{
				return;
			}
			DateTime timestamp = (DateTime)e.Value;
			if (Class_Tabelle_Row.Tabellenansichtslücken.Contains(timestamp))
			{
				dataGridView_Tabellenansicht.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.Yellow;
			}
		}

		private void DataGridView_Tabellenansicht_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			// Keeps the remark as it was before editing, so CellEndEdit can tell whether it
			// carried the manual counter marker.
			dataGridView_Tabellenansicht_Column_Bemerkung = Convert.ToString(dataGridView_Tabellenansicht.Rows[e.RowIndex].Cells["TabCol_Bemerkung"].Value);
		}

		private void DataGridView_Tabellenansicht_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			if (!(treeView_Main.SelectedNode is Class_Messkanal))
			{
				return;
			}
			// A remark that held the manual counter marker keeps it: an empty remark becomes the
			// marker, and a remark without it gets "marker; " put in front. For example, editing
			// "marker; a" to "b" stores "marker; b".
			if (dataGridView_Tabellenansicht_Column_Bemerkung.Contains(language.Form_LogIt_manuellerZaehlerwert))
			{
				if (dataGridView_Tabellenansicht.Rows[e.RowIndex].Cells["TabCol_Bemerkung"].Value == null)
				{
					dataGridView_Tabellenansicht.Rows[e.RowIndex].Cells["TabCol_Bemerkung"].Value = language.Form_LogIt_manuellerZaehlerwert;
				}
				else if (!dataGridView_Tabellenansicht.Rows[e.RowIndex].Cells["TabCol_Bemerkung"].Value.ToString().Contains(language.Form_LogIt_manuellerZaehlerwert))
				{
					dataGridView_Tabellenansicht.Rows[e.RowIndex].Cells["TabCol_Bemerkung"].Value = language.Form_LogIt_manuellerZaehlerwert + "; " + dataGridView_Tabellenansicht.Rows[e.RowIndex].Cells["TabCol_Bemerkung"].Value.ToString();
				}
			}
			var messkanal_result = (Class_Messkanal)treeView_Main.SelectedNode;
			var connection = messkanal_result.Modul.Standort.Projekt.Datenbank;
			object updateCount;
			// The update matches the channel ID and the timestamp from column 0 converted to UTC,
			// compared with LIKE against its string form. A count other than 1 is only logged.
			connection.Execute("UPDATE T_LogMessdaten" + " SET Bemerkung = '" + (dataGridView_Tabellenansicht.Rows[e.RowIndex].Cells["TabCol_Bemerkung"].Value == null ? "" : dataGridView_Tabellenansicht.Rows[e.RowIndex].Cells["TabCol_Bemerkung"].Value.ToString()).Replace("'", "''") + "' WHERE KanalID = " + messkanal_result.ID + " AND Zeitstempel LIKE '" + (((DateTime)dataGridView_Tabellenansicht.Rows[e.RowIndex].Cells[0].Value).ToUniversalTime()) + "'", out updateCount, 0);
			if ((int)updateCount != 1)
			{
				Global.Debug("Form_LogIt.dataGridView_Tabellenansicht_CellEndEdit(): Update Bemerkung failed", Global.DebugRegion.None);
			}
		}
		#endregion
    }
}
