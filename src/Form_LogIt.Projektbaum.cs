/*
 * Part of the main form that keeps the project tree and the alarm list in step with the project
 * databases. A timer drains CSV data from the shared reader into real channels, saves them, and
 * then recomputes each affected module's virtual channels and overview rows. The tree is rebuilt
 * from every GSL_*.mdb file: each project loads its sites and fills the shared message grid, and
 * on the master a fallback project for unassigned modules is kept in place. Moving a module
 * between sites or projects either merges it into a module with the same serial number or
 * recreates it in the target and copies its log rows. Project files can also be backed up, and
 * extra text can be read from loggers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ADODB;
using static Seldarel.AlnoNex.Global;

namespace Seldarel.AlnoNex
{
    /// <summary>
    /// Hauptapplikation
    /// </summary>
    public partial class Form_LogIt : System.Windows.Forms.Form
    {
        // REALER////////////////////////////////////////////////////////////////////////////////////////////
        void Timer_pollLVR_Tick(Object sender, EventArgs e)
        {
            // With no reader there is nothing to poll; the timer keeps ticking until Break is set
            // and only then stops.
            if (Global.lvr == null)
            {
                if (Break) timer_pollLVR.Stop();
                return;
            }
            // No pending data: return and leave the timer running for the next tick.
            if (!Global.lvr.HasData) return;

            // The timer stays stopped while the whole backlog is drained and processed, so no
            // further tick starts during a long batch; it is started again at the end of the
            // method.
            timer_pollLVR.Stop();
            // Starts at MaxValue so the first file date always replaces it and it ends as the
            // earliest file date in the batch; for files dated 10:05 and 09:55 it ends at 09:55,
            // and DbKillDoubles then looks back that far.
            DateTime oldestFile = DateTime.MaxValue;
            // Filled by InsertCsvData through the ref parameter with every channel that received
            // rows in this batch.
            List<Class_RealerMesskanal> KanäleOfNewData = new List<Class_RealerMesskanal>();

            CsvInsertData csvInsertData = null;
            while (Global.lvr.HasData)
            {
                // CsvData in Read mode sets csvInsertData through the ref, so each pass handles
                // one queued file; a null result is skipped and the loop asks again while HasData
                // holds.
                Global.lvr.CsvData(ref csvInsertData, Class_LVR.CsvDataAccess.Read);
                if (csvInsertData != null)
                {
                    // The text is split on both CR LF and LF CR pairs, and empty entries are
                    // dropped so blank lines never reach InsertCsvData; "a\r\nb\r\n" becomes
                    // ["a","b"].
                    Global.lvr.InsertCsvData(csvInsertData.csvData.Split(new string[] { "\r\n", "\n\r" }, StringSplitOptions.RemoveEmptyEntries), csvInsertData.fileDate, csvInsertData.pollobj, ref KanäleOfNewData);
                    if (csvInsertData.fileDate < oldestFile) oldestFile = csvInsertData.fileDate;
                }
            }
            // Each module appears once here, so its save and virtual-channel recalculation run
            // once per tick even when several of its channels got new data.
            List<Class_Modul> modifiedModules = new List<Class_Modul>();
            foreach (Class_RealerMesskanal kanal in KanäleOfNewData)
            {
                // For each channel: counters are recalculated, duplicate rows from oldestFile
                // onward are removed, then the channel is saved, in that order.
                kanal.RecalculateLogCounterMesurementData(this);
                kanal.DbKillDoubles(oldestFile);

                // der Modulnewdata-Zeitstempel wird nur bis hoch zum Standort propagiert, damit das Modulheartbeat-Flag stimmt.
                kanal.Save();

                // The Contains check keeps the module list free of duplicates.
                if (!modifiedModules.Contains(kanal.Modul)) modifiedModules.Add(kanal.Modul);

                // neue Daten vom aktuell angezeigten Modul => Bildschirm aktualisieren
                if (kanal == treeView_Main.SelectedNode)
                    RenewVisibleScreen(5000, false);
            }
            // Second pass, after all real channels are saved, so that virtual channels compute
            // from the updated data.
            foreach (Class_Modul modul in modifiedModules)
            {
                // Each module has its own try, so a failure is logged with the module's name and
                // the remaining modules are still processed.
                try
                {
                    modul.Save();


                    foreach (Class_Messkanal kanal in modul.Messkanäle)
                    {
                        // Only virtual channels are recomputed here; real channels were handled in
                        // the first pass.
                        if (kanal.IsRealerMesskanal()) continue;

                        // The alarm menu item's checked state is passed in. The return value is 0
                        // for nothing, 1 for new data (redraw just this channel), and any other
                        // non-zero value for a delayed full refresh of the visible screen.
                        uint ret = ((Class_VirtuellerMesskanal)kanal).Calculate(alarmToolStripMenuItem.Checked);
                        if ((ret > 0) && kanal == treeView_Main.SelectedNode)
                        {
                            if (ret == 1/* neueDaten*/) RenewVisibleScreen(kanal, "");
                            else RenewVisibleScreen(1000, false);
                        }
                    }
                    // The module's overview row is updated after its virtual channels, so it shows
                    // their new values.
                    UpdateÜbersicht(modul, true);
                    if (modul == treeView_Main.SelectedNode)
                        RenewVisibleScreen(5000, false);
                }
                catch (Exception ex) { Debug("doPollUrl affected node " + modul.Bezeichnung + ":" + ex.Message, DebugRegion.None); }
            }
            // Restarted only after all modules are done, so the next tick starts from an empty
            // backlog check.
            timer_pollLVR.Start();
        }


        /// <summary>
        /// Builds one project node from a file name of the form GSL_&lt;name&gt;.mdb. Returns the
        /// node, or null when the project is outsourced or an exception occurs.
        /// </summary>
        Class_Projekt BuildProjectTreeNode(string dbFile)
        {
            // The 4-character prefix and the 4-character extension are cut off; "GSL_Halle.mdb"
            // (13 characters) gives Substring(4, 5) = "Halle". Names shorter than 8 characters
            // would throw.
            string Path = dbFile.Substring(startIndex: 4, length: dbFile.Length - 8); // GSL_ und .mdb entfernen
            Debug("Loading " + Path, DebugRegion.None);
            try
            {
                var projekt = new Class_Projekt(Path, true);
                // Outsourced projects are reported and never added to the tree.
                if (projekt.Ausgelagert)
                {
                    Debug(Path + " is outsourced", DebugRegion.None);
                    return null;
                }
                treeView_Main.Nodes.Add(projekt);
                // The stored option is compared with the string "True", so only that exact text
                // marks the project as an archive.
                if (projekt.DbGetOption("Archiv-DB") == true.ToString()) projekt.IsArchiv = true;
                projekt.Active = projekt.Active;
                // standorte is a recordset field shared by the form; it is opened here and closed
                // below before the next project uses it.
                standorte.Open("SELECT * FROM T_Standorte", projekt.Datenbank, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockPessimistic);
                // The do/while reads a record before testing EOF, so the empty case must be
                // excluded first.
                if (standorte.RecordCount > 0)
                {
                    standorte.MoveFirst();
                    do // alle Standorte des Projektes
                    {
                        var standortNode = new Class_Standort(this, projekt, standorte.Fields, projekt.Datenbank);
                        if (standortNode == null) MessageBox.Show(language.Form_LogIt_Datenbankfehler + " in " + dbFile);
                        standortNode.ExpandAll();
                        // The site whose name equals the localized master-data label is not shown
                        // as a normal site: its overview rows are removed, it is taken out of the
                        // project's nodes, and it is handed to SetStammdaten along with the
                        // overview menu item and the filter handler.
                        if ((string)standorte.Fields["Bezeichnung"].Value == language.Form_Commissioning_Stammdaten)
                        {
                            RemoveÜbersicht(Path, language.Form_Commissioning_Stammdaten);
                            projekt.Nodes.Remove(standortNode);
                            projekt.SetStammdaten(standortNode, übersichtToolStripMenuItem, new EventHandler(Stammdatenfilter_CheckedChanged));
                        }
                        standorte.MoveNext();
                    }
                    while (!standorte.EOF);

                }
                standorte.Close();
                // Appends this project's messages to the shared grid without clearing it; the
                // caller clears it first.
                FillProjektmeldungen(projekt);

                projekt.ContextMenuStrip = contextMenuStrip_treeViewMain_Projekt;
                // Node.FullPath darf nicht den Namen enthalten, denn der muss ggf. umbenannt werden. In der MDB ist kann der Name auch etwas anderes enthalten.
                projekt.Name = dbFile.Substring(4, dbFile.Length - 8);
                return projekt;
            }
            catch (Exception ex)
            {
                Debug(ex, DebugRegion.None);
            }
            return null;
        }

        /// <summary>
        /// Clearing first is needed because FillProjektmeldungen only appends rows; afterwards the
        /// grid is sorted on column 0, the time column, in descending order.
        /// </summary>
        void RefillProjektmeldungen() // wird beim Updatetab im Commissionforms aufgerufen
        {
            dataGridView_meldungen.Rows.Clear();
            foreach (Class_Projekt projekt in treeView_Main.Nodes)
                FillProjektmeldungen(projekt);
            dataGridView_meldungen.Sort(dataGridView_meldungen.Columns[0], ListSortDirection.Descending);  //sort by date
        }

        /// <summary>
        /// Appends one grid row for each T_Meldungen record that has a parseable Zeitstempel, and
        /// sets up the acknowledge and remark cells by alarm state.
        /// </summary>
        void FillProjektmeldungen(Class_Projekt Projekt)
        {
            Recordset meldungen = new ADODB.RecordsetClass();
            DB.RsOpen(Projekt.Datenbank, meldungen, "T_Meldungen");
            if (meldungen.RecordCount > 0)
            {
                meldungen.MoveFirst();
                do
                {
                    // An empty Quittiert text means the message has not been acknowledged;
                    // otherwise it holds the acknowledgement time.
                    string Quittiert = meldungen.Fields["Quittiert"].Value.ToString();
                    bool Alarm = (bool)meldungen.Fields["Alarm"].Value;
                    // Empty database fields do not come back as strings, so the type check turns
                    // them into "" instead of a failing cast.
                    string kanal = meldungen.Fields["Kanal"].Value.GetType() == typeof(string) ? (string)meldungen.Fields["Kanal"].Value : "";
                    string einheit = (string)meldungen.Fields["Einheit"].Value;
                    // When no unit is stored, it is derived from the channel name's initial unit.
                    if (einheit == "") einheit = Class_Messkanal.Einheit_ToString(Class_Messkanal.Initialeinheit(kanal));
                    DateTime result = DateTime.MaxValue;
                    // TryParse sets result even when it fails, so the MaxValue start is
                    // overwritten; result is only shown when Quittiert is not empty.
                    DateTime.TryParse(Quittiert, out result);
                    DateTime time;
                    // Records with an unreadable timestamp are skipped entirely, but MoveNext
                    // below still advances past them.
                    if (DateTime.TryParse(meldungen.Fields["Zeitstempel"].Value.ToString(), out time))
                    {
                        // Column order: time, project, site, name, serial, channel, message,
                        // value, unit, min, max, acknowledge status, button text, remark
                        // placeholder, hidden ID, alarm flag. Fields that are not of the expected
                        // type show as "".
                        dataGridView_meldungen.Rows.Add(new object[] {
                time.ToLocalTime().ToString(),
                Projekt.Bezeichnung,  // Projekt
                meldungen.Fields["Standort"].Value.ToString(),  // Standort
                meldungen.Fields["Bezeichnung"].Value.GetType() == typeof(string) ? meldungen.Fields["Bezeichnung"].Value.ToString() : "",  // Bezeichnung
                meldungen.Fields["Seriennummer"].Value.GetType() == typeof(int) ? Class_Modul.SeriennummerToString((uint)(int)meldungen.Fields["Seriennummer"].Value) : "",
                kanal, // Kanaltyp
                (string)meldungen.Fields["Meldung"].Value,                      // Meldung
                meldungen.Fields["Wert"].Value.GetType() == typeof(double) ? ((double)meldungen.Fields["Wert"].Value).ToString() : "",  // Messwert
                einheit,  // Einheit
                meldungen.Fields["MinGrenzwert"].Value.GetType() == typeof(double) ? ((double)meldungen.Fields["MinGrenzwert"].Value).ToString() : "",  // MinGrenzwert
                meldungen.Fields["MaxGrenzwert"].Value.GetType() == typeof(double) ? ((double)meldungen.Fields["MaxGrenzwert"].Value).ToString() : "",  // MaxGrenzwert
                Alarm ? (Quittiert != "" ? result.ToLocalTime().ToString() : language.Form_LogIt_Meldungen_nicht_quittiert) : "",  // "Quittieren",
                language.Form_LogIt_quittieren,
                "",     // Für die Bemerkung muss gesondert eine Zelle erzeugt werden
                meldungen.Fields["ID"].Value,  // versteckte ID
                Alarm
                        });

                        // A remark is only taken when the field really holds a string.
                        string bemerkung = "";
                        // technically, the Fields["Bemerkung"] could be DBNull.Value
                        if (meldungen.Fields["Bemerkung"].Value.GetType() == typeof(string))
                            bemerkung = (string)meldungen.Fields["Bemerkung"].Value;

                        #region Behaviour_When_CheckBox_IsChecked_Or_Not
                        // Only on the master does an unacknowledged alarm keep its acknowledge
                        // button, raise notReceiptedAlarms and flag its site through
                        // TTRAlarm(true), provided a site with that key exists in the project.
                        if (Quittiert == "" && Alarm && Global.Master) // ungequittierte Alarme
                        {
                            notReceiptedAlarms += 1;
                            if (Projekt.Nodes.ContainsKey(meldungen.Fields["Standort"].Value.ToString()))
                                ((Class_Standort)Projekt.Nodes[meldungen.Fields["Standort"].Value.ToString()]).TTRAlarm(true);
                        }
                        else
                        {
                            // Button durch eine Textzelle ersetzen
                            ZelleErsetzen(dataGridView_meldungen.Rows[dataGridView_meldungen.Rows.Count - 1], "Column_Meldung_Quittieren", new DataGridViewTextBoxCell());

                            // Ersetzen der Wörter im TextBox
                            if (bemerkung.StartsWith("<signature = ") && bemerkung.Contains('>'))
                            {
                                // The prefix "<signature = " is 13 characters long, so the text up
                                // to the first '>' becomes a read-only acknowledge entry and the
                                // rest stays as the remark: "<signature = X>done" gives "X" and
                                // "done".
                                dataGridView_meldungen.Rows[dataGridView_meldungen.Rows.Count - 1].Cells["Column_Meldung_Quittieren"].Value = bemerkung.Substring(13, bemerkung.IndexOf('>') - 13);
                                dataGridView_meldungen.Rows[dataGridView_meldungen.Rows.Count - 1].Cells["Column_Meldung_Quittieren"].ReadOnly = true;
                                bemerkung = bemerkung.Substring(bemerkung.IndexOf('>') + 1);

                            }
                        }

                        // Always addresses the row just added, which is the last one in the grid.
                        dataGridView_meldungen["Column_Meldung_Bemerkung", dataGridView_meldungen.Rows.Count - 1].Value = bemerkung;

                        //// Deaktiviere Bemerkung
                        if (bemerkung != "")
                        { dataGridView_meldungen["Column_Meldung_Bemerkung", dataGridView_meldungen.Rows.Count - 1].ReadOnly = true; }

                        #endregion Behaviour_When_CheckBox_IsChecked_Or_Not
                    }
                    // Advanced on every pass, whether or not the row was added.
                    meldungen.MoveNext();

                } while (!meldungen.EOF);
                meldungen.Close();
            }
        }

        /// <summary>
        /// TreeView mit Projekten, Standorten und Modulen aufbauen
        /// </summary>
        /// <returns>false bei Exception</returns>
        bool FillTreeView_Main(bool complete = true)
        {
            // Returns false before anything is cleared when the database directory cannot be
            // prepared.
            DirectoryInfo directory = DB.PrepareDBDirectory();
            if (directory == null) return false;

            // Records whether the fallback project was among the loaded files, so it is only
            // created when missing.
            bool unknownProjectExists = false;

            Debug("fillTreeView_Main() lock (lockEventsLocker)", DebugRegion.Temp);
            // The whole rebuild runs under lockEventsLocker, so other code that takes this lock
            // never sees a half-cleared or half-built tree.
            lock (lockEventsLocker)
            {
                Debug("fillTreeView_Main() lockEventsLocker locked", DebugRegion.Temp);
                // Closes all projects and clears every view that shows project data before any
                // file is reloaded.
                CloseAllProjects();
                dataGridView_Übersicht.Rows.Clear();
                dataGridView_meldungen.Rows.Clear();
                dataGridView_Tabellenansicht.Rows.Clear();
                Tabellenansicht.Clear();
                foreach (Series line in chart_main.Series)
                    line.Points.Clear();

                foreach (FileInfo dbFile in directory.GetFiles("GSL_*.mdb")) // Alle Projektdateien finden
                {
                    Class_Projekt projekt = null;
                    // Break aborts with false from inside the lock, leaving the projects read so
                    // far in the tree.
                    if (Break) return false;
                    // Non-master instances skip the fallback project's file; the master loads
                    // every project file.
                    if (Master || DB.ProjectName(dbFile.Name) != language.UNKNOWN_PROJECT)
                    {
                        projekt = BuildProjectTreeNode(dbFile.Name);
                    }
                    // On a complete load, the master makes a weekly backup of each project;
                    // DbBackup returns false at once for a null project.
                    if (Master && complete) DbBackup(projekt, false);

                    if (projekt != null)
                    {
                        foreach (Class_Standort standort in projekt.Nodes)
                            foreach (Class_Modul modul in standort.Nodes)
                                UpdateÜbersicht(modul, true);
                        // The display text is checked here, while lookups further down use the
                        // node key set from the file name.
                        if (projekt.Text == language.UNKNOWN_PROJECT) unknownProjectExists = true;
                        seriesReport.Add(projekt);
                    }
                }

                if (!Break)
                {
                    // Only the master keeps the fallback project: it is created with one default
                    // site when missing; otherwise, if it has more than one site, the second one
                    // is deleted. With sites A, B and C, B goes and C stays until the next
                    // rebuild.
                    if (Master)
                    {
                        // create unknown project, if not exist
                        if (!unknownProjectExists)
                        {
                            DB.Create(language.UNKNOWN_PROJECT);
                            Connection cn = new ConnectionClass();
                            // Opens the file that DB.Create has just written, in order to insert
                            // the default site row.
                            cn.Open("Provider=Microsoft.Jet.OLEDB.4.0;Data Source= " + DB.Path + "\\GSL_" + language.UNKNOWN_PROJECT + ".mdb", null, null, 0);
                            // The placeholder date is formatted with Global.SystemCulture.
                            cn.Execute($"INSERT INTO T_Standorte (Bezeichnung, FtpPort, Pollzyklus, PollDoneDate, FtpUser, FtpPassword, ConfigPort, LvrComPort)" +
                                $"VALUES ('{language.UNKNOWN_SITE}', 21, 0, '{new DateTime(2000, 1, 1).ToString(Global.SystemCulture)}', 'seldarel', 'admin', 5050, 1)", out _, 0);
                            cn.Close();
                            BuildProjectTreeNode("GSL_" + language.UNKNOWN_PROJECT + ".mdb");
                        }
                        else if (treeView_Main.Nodes[language.UNKNOWN_PROJECT].Nodes.Count > 1)
                        {
                            (treeView_Main.Nodes[language.UNKNOWN_PROJECT].Nodes[1] as Class_Standort).Delete();
                        }
                    }
                    // Everything is expanded, then projects whose node is unchecked are collapsed
                    // again, so only checked projects open fully.
                    treeView_Main.ExpandAll();
                    foreach (TreeNode node in treeView_Main.Nodes)
                        if (!node.Checked) node.Collapse();
                    ChangeTemeratureinheitAlarmMeldung();
                }
            }
            Debug("fillTreeView_Main() lockEventsLocker freed", DebugRegion.Temp);
            // Reached only after a run that was not aborted.
            StopMessages = false;
            return true;
        }


        /// <summary>
        /// Returns "project/site/module" from the module's two parent nodes, for example
        /// "P1/Halle/Logger 3", or "" when the serial number is not placed in the tree.
        /// </summary>
        public string GetAktiveName(uint Seriennummer)
        {
            Class_Modul Modul;
            if (!IstSeriennummerPlatziert(Seriennummer, out Modul)) return "";
            return Modul.Parent.Parent.Text + "/" + Modul.Parent.Text + "/" + Modul.Text;
        }

        public bool IstSeriennummerPlatziert(uint Seriennummer, out Class_Modul platzModul)
        {
            return Class_Modul.IstSeriennummerPlatziert(treeView_Main, Seriennummer, out platzModul);
        }

        /// <summary>
        /// A linear search over the site's modules that returns the first one with the serial
        /// number; result is null when none matches.
        /// </summary>
        bool StandortHatSeriennummer(TreeNode standort, uint Seriennummer, out Class_Modul result)
        {
            foreach (Class_Modul modul in standort.Nodes)
            {
                if (modul.Seriennummer == Seriennummer)
                {
                    result = modul;
                    return true;
                }
            }
            result = null;
            return false;
        }

        public static bool ConfiguratorIsPlacedOnNode(Class_Modul Modul, bool showMessage)
        {
            return Global.TTP.ConfiguratorIsPlacedOnNode(Modul, showMessage);
        }

        /// <summary>
        /// False without asking the configurator when the selected node is not a module.
        /// </summary>
        bool ConfiguratorIsPlacedOnSelectedNode(bool showMessage)
        {
            Class_Modul Modul = treeView_Main.SelectedNode as Class_Modul;
            return Modul != null && ConfiguratorIsPlacedOnNode(Modul, showMessage);
        }

        internal void ModulNode_doParameterFailed(object sender, EventArgs e)
        {
        }



        /// <summary>
        /// Returns true when the module was moved or merged, or was already at the target site;
        /// returns false on any cancel, refused merge or error. StopMessages is cleared before each
        /// dialog and set again once the dialog is past.
        /// </summary>
        bool DbMove(Class_Modul Ursprungsmodul, Class_Standort ZielStandort, bool showConfig)
        {
            Recordset rs = new ADODB.RecordsetClass();
            Recordset rs2 = new ADODB.RecordsetClass();
            Class_Modul tmpModul;
            bool found = false;
            // The cursor is saved here and restored in the finally block.
            System.Windows.Forms.Cursor crsr = this.Cursor;
            WaitCursor = true;
            string actionDescribe = language.DbMoveModule.Replace("<modul>", Ursprungsmodul.FullSlashName).Replace("<standort>", ZielStandort.FullSlashName);
            // Registers the operation in actionList; the finally block or the early cancel removes
            // it again.
            actionList.Add(actionDescribe);
            bool unquitAlarme = false;
            // Columns 11 and 4 are the acknowledgement text and the serial number as filled in
            // FillProjektmeldungen; one unacknowledged alarm of this module is enough to ask once.
            if (Ursprungsmodul.Platziert)
            {
                foreach (DataGridViewRow meldung in dataGridView_meldungen.Rows)
                {
                    if (meldung.Cells[11].Value.ToString() == language.Form_LogIt_Meldungen_nicht_quittiert && meldung.Cells[4].Value.ToString() == Class_Modul.SeriennummerToString(Ursprungsmodul.Seriennummer) && !unquitAlarme)
                    {

                        Global.StopMessages = false;
                        // One dialog covers all of the module's open alarms; OK goes on and Cancel
                        // aborts the move.
                        if (MessageBox.Show(language.Form_LogIt_unquittierte_Meldungen
                            , language.Form_LogIt_Automatische_Quittierung, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                        {
                            actionList.Remove(actionDescribe);
                            return false;
                        }

                        unquitAlarme = true;
                        Global.StopMessages = true;
                        break;

                    }
                }
            }

            
            Global.StopMessages = false;
            // The optional configuration dialog can cancel the move before any data is changed.
            if (showConfig && new Form_NewModul(Ursprungsmodul.Standort).ShowConfig(Ursprungsmodul) == DialogResult.Cancel)
            {
                return false;
            }
            Global.StopMessages = true;

            try
            {
                #region identifizieren was auf ZielStandort passiert, wenn eine Seriennummer schon enthalten ist (Zusammenführung oder => Fehlermeldung)

                // The first FullPath segment is the project node, so equal segments mean the move
                // stays inside one project database.
                if (Ursprungsmodul.FullPath.Split('\\')[0] == ZielStandort.FullPath.Split('\\')[0]) // move within Project node
                {
                    if (StandortHatSeriennummer(ZielStandort, Ursprungsmodul.Seriennummer, out tmpModul))
                    {
                        // The matching module is on the source's own site, so the module already
                        // sits there and is only saved.
                        if (Ursprungsmodul.Standort.ID == tmpModul.Standort.ID)
                        {
                            Ursprungsmodul.SaveAll();
                            Global.StopMessages = false;
                            return true;
                        }
                        // Mixed-signal modules can only be merged when their application
                        // configurations are equal.
                        if (Ursprungsmodul.Modultyp == Class_Modul.MODULTYP.MIXEDSIGNALMODUL && ((Class_Mixedsignalmodul)Ursprungsmodul).Anwendungskonfiguration != ((Class_Mixedsignalmodul)tmpModul).Anwendungskonfiguration)
                        {
                            MessageBox.Show(language.Form_LogIt_6erZusammenführung_nicht_moeglich_Text, language.Form_LogIt_6erZusammenführung_nicht_moeglich, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            Global.StopMessages = false;
                            return false;
                        }
                        // Only Yes merges; No and Cancel both abort.
                        if (MessageBox.Show(language.Form_LogIt_Moduldaten_zusammenführen
                            .Replace("<standort>", tmpModul.Standort.Bezeichnung)
                            .Replace("<seriennummer>", Ursprungsmodul.SeriennummerToString()), language.Form_LogIt_Seriennummer_vorhanden,
                            MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
                        {
                            Global.StopMessages = false;
                            return false;
                        }
                        // Konfiguration übernehmen und Bezeichnung übernehmen
                        new ModulPattern(Ursprungsmodul, false).CopyTo(tmpModul);
                        tmpModul.Bezeichnung = Ursprungsmodul.Bezeichnung;
                        DBMoveMessdaten(Ursprungsmodul, ZielStandort.Datenbank, tmpModul, ZielStandort.Datenbank);

                        // alte Datensätze löschen
                        ZielStandort.Datenbank.Execute("delete from T_Modul where ID = " + Ursprungsmodul.ID, out _, 0);
                        foreach (Class_Messkanal oldKanal in Ursprungsmodul.Messkanäle)
                            ZielStandort.Datenbank.Execute("delete from T_Messkanal where ID = " + oldKanal.ID, out _, 0);

                        // Battery capacity is taken over only when the source module's timestamp
                        // is newer.
                        if (Ursprungsmodul.Zeitstempel > tmpModul.Zeitstempel)
                        {
                            tmpModul.Batteriekapazität = Ursprungsmodul.Batteriekapazität;
                            tmpModul.Save();
                        }
                        // Removes duplicate log rows that the merge may have produced, then saves
                        // the module and its channels.
                        tmpModul.DbKillDoubles();
                        tmpModul.SaveAll();
                        Global.StopMessages = false;
                        return true;
                    }
                    // No conflict within the project: the module is just moved to the target site.
                    Ursprungsmodul.Standort = ZielStandort;
                    Ursprungsmodul.SaveAll();
                }
                else // move to other project
                {
                    // Across projects there is no same-site case, because the target lies in
                    // another database; the same mixed-signal check and confirmation apply.
                    if (StandortHatSeriennummer(ZielStandort, Ursprungsmodul.Seriennummer, out tmpModul))
                    {
                        if (Ursprungsmodul.Modultyp == Class_Modul.MODULTYP.MIXEDSIGNALMODUL && ((Class_Mixedsignalmodul)Ursprungsmodul).Anwendungskonfiguration != ((Class_Mixedsignalmodul)tmpModul).Anwendungskonfiguration)
                        {
                            MessageBox.Show(language.Form_LogIt_6erZusammenführung_nicht_moeglich_Text, language.Form_LogIt_6erZusammenführung_nicht_moeglich, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            Global.StopMessages = false;
                            return false;
                        }
                        if (MessageBox.Show(language.Form_LogIt_Moduldaten_zusammenführen
                            .Replace("<standort>", tmpModul.Standort.Bezeichnung)
                            .Replace("<seriennummer>", Ursprungsmodul.SeriennummerToString()),
                            language.Form_LogIt_Seriennummer_vorhanden, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question)
                            != DialogResult.Yes)
                        {
                            Global.StopMessages = false;
                            return false;
                        }
                        found = true;
                    }
                    #endregion identifizieren was auf ZielStandort passiert, wenn eine Seriennummer schon enthalten ist (Zusammenführung oder => Fehlermeldung)

                    if (found) // Zusammenführung der Standort-Module
                    {
                        new ModulPattern(Ursprungsmodul, false).CopyTo(tmpModul);
                        // #2 change bez. label
                        tmpModul.Bezeichnung = Ursprungsmodul.Bezeichnung;
                        // The source and target connections differ here, so rows are read from the
                        // source project and written to the target.
                        DBMoveMessdaten(Ursprungsmodul, Ursprungsmodul.Datenbank, tmpModul, ZielStandort.Datenbank);
                        tmpModul.SaveAll();
                    }
                    else // Standort completely new or regardless of old standort
                    {
                        // Standort mit allen Informationen aufbauen (per SQL und nicht per Modulkonfiguration!)

                        Class_Modul newModul = Class_Modul.NewModul(Ursprungsmodul.Seriennummer, ZielStandort, Ursprungsmodul.Bezeichnung, true, new EventHandler(ModulNode_doParameterFailed), Ursprungsmodul, true);
                        if (newModul == null)
                        {
                            Global.StopMessages = false;
                            MessageBox.Show(language.Form_LogIt_Modul_anlegefehler + "\n\r" + language.Form_LogIt_Vorgangsabbruch, language.Form_LogIt_Datenbankfehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Global.StopMessages = false;
                            return false;
                        }
                        DBMoveMessdaten(Ursprungsmodul, Ursprungsmodul.Datenbank, newModul, ZielStandort.Datenbank);
                        // The placed state is copied over and saved only when it differs.
                        if (newModul.Platziert != Ursprungsmodul.Platziert)
                        {
                            newModul.Platziert = Ursprungsmodul.Platziert;
                            newModul.Save();
                        }
                        bool changed = false;
                        // Each new channel takes its last timestamp and value from the source
                        // channel of the same data type; the channels are saved once, and only if
                        // at least one was copied.
                        foreach (Class_Messkanal mk in newModul.Messkanäle)
                        {
                            Class_Messkanal kanal0 = Ursprungsmodul.GetMesskanal(mk.Datentyp);
                            if (kanal0 != null)
                            {
                                mk.Zeitstempel = kanal0.Zeitstempel;
                                mk.Wert = kanal0.Wert;
                                changed = true;
                            }
                        }
                        if (changed) newModul.SaveChannels();
                    }
                    // After a cross-project move, whether merged or recreated, the source module
                    // is removed from its old project.
                    Ursprungsmodul.Delete();
                }
                #region log changes AllModuleDataChanged
                // Change messages buffered during the move are written to the debug output and the
                // change log, then the buffer is emptied.
                foreach (var message in Global.bufferChangesMessageCome)
                {
                    Debug(message);
                    Global.LogChanges(message);
                }
                Global.bufferChangesMessageCome.Clear();
                #endregion
                return true;
            }
            catch (Exception ex) { Global.Debug(ex, Global.DebugRegion.None); return false; }
            finally
            {
                // Runs on every return inside the try, including early ones, so the message flag,
                // cursor and action entry are always reset.
                Global.StopMessages = false;
                this.Cursor = crsr;
                actionList.Remove(actionDescribe);
            }
        }

        /// <summary>
        /// Moves every log row of each source channel to the destination channel with the same
        /// name, creating that channel when it is missing, and then deletes the source rows channel
        /// by channel.
        /// </summary>
        void DBMoveMessdaten(Class_Modul sourceModule, ADODB.Connection sourceConnection, Class_Modul destModule, ADODB.Connection destConnection)
        {
            Recordset rs = new ADODB.RecordsetClass();
            Recordset rsAdd = new ADODB.RecordsetClass();

            System.Windows.Forms.Cursor crsr = this.Cursor;
            WaitCursor = true;
            // One append recordset on the destination table serves all channels.
            DB.RsOpen(destConnection, rsAdd, "T_LogMessdaten");
            byte zählerBezug = 0;
            foreach (Class_Messkanal kanal in sourceModule.Messkanäle)
            {
                uint kanalrecords = 0;

                DB.RsOpen(sourceConnection, rs, "T_LogMessdaten where KanalID = " + kanal.ID);
                if (rs.RecordCount > 0)
                {
                    // A missing destination channel is built as a copy of the source channel, real
                    // or virtual, with ID -1.
                    Class_Messkanal nkanal = destModule.GetMesskanal(kanal.Bezeichnung);
                    if (nkanal == null)
                    {
                        if (kanal.IsRealerMesskanal())
                        {
                            nkanal = new Class_RealerMesskanal(destModule, kanal.Bezeichnung, kanal.Datentyp, kanal.Kanaltyp, kanal.Einheit, kanal.Anzeigekanalposition, -1);
                            ((Class_RealerMesskanal)kanal).CopyRelevantsTo((Class_RealerMesskanal)nkanal);
                        }
                        else
                        {
                            nkanal = new Class_VirtuellerMesskanal(kanal.Bezeichnung, ((Class_VirtuellerMesskanal)kanal).Bezugskanal, ((Class_VirtuellerMesskanal)kanal).Wertebildung, ((Class_VirtuellerMesskanal)kanal).Intervall, ((Class_VirtuellerMesskanal)kanal).Parameter, -1, -1);
                            ((Class_VirtuellerMesskanal)kanal).CopyKanalRelevantsTo((Class_VirtuellerMesskanal)nkanal, ((Class_VirtuellerMesskanal)kanal).Bezugskanal);
                        }
                    }
                    rs.MoveFirst();
                    while (!rs.EOF)
                    {
                        // Daten ins neue LogMessdaten
                        DateTime z = (DateTime)rs.Fields["Zeitstempel"].Value;
                        double w = (double)rs.Fields["Wert"].Value;
                        // Rows that IsManipulated flags against their stored hash are left out of
                        // the copy; the delete below still removes them from the source.
                        if (!kanal.IsManipulated(z, w, (string)rs.Fields["HashString"].Value))
                            rsAdd.AddNew(new string[] { "KanalID", "Zeitstempel", "Wert", "HashString", "Bemerkung", "Quittiert", "Paketfolgenummer", "Signalstärke" }, new object[] { nkanal.ID, z, w, nkanal.HashString(z, w), rs.Fields["Bemerkung"].Value, rs.Fields["Quittiert"].Value, rs.Fields["Paketfolgenummer"].Value, rs.Fields["Signalstärke"].Value });
                        rs.MoveNext();
                        kanalrecords++;
                        // Progress is updated every 1000 rows as completed channels plus the
                        // fraction of the current one: with 4 channels, on the second channel,
                        // after 1000 of 2000 rows, 100 * (1 + 0.5) / 4 = 37.5.
                        if (kanalrecords % 1000 == 0)
                        {
                            Global.SetProgressBar(100 * (zählerBezug + ((double)kanalrecords / rs.RecordCount)) / sourceModule.Messkanäle.Count);
                            Application.DoEvents();
                        }
                    }
                    // The channel's source rows are deleted only after all of them have been read.
                    sourceConnection.Execute("Delete from T_LogMessdaten where KanalID = " + kanal.ID, out _);
                }
                rs.Close();
                // Counts the finished channels, which feeds the progress formula above.
                zählerBezug += 1;
            }
            rsAdd.Close();
            this.Cursor = crsr;
            // Resets the progress bar once all channels are done.
            Global.SetProgressBar(0);
        }

        /// <summary>
        /// With addTimeStamp, a separate dated copy is made. Otherwise one rolling
        /// Backup_&lt;name&gt;.mdb is kept: it is created when missing and, after compacting,
        /// overwritten when it is more than 7 days old, so a backup last written 8 days ago is
        /// renewed. Returns false for a null project or an error.
        /// </summary>
        bool DbBackup(Class_Projekt Projekt, bool addTimeStamp)
        {
            if (Projekt == null) return false;
            if (addTimeStamp) return Db_backup(Projekt);
            try
            {
                DirectoryInfo dir = new DirectoryInfo(DB.Path);
                FileInfo[] backupMDBFiles = dir.GetFiles("Backup_" + Projekt.Bezeichnung + ".mdb");
                if (backupMDBFiles.Length == 0)
                {
                    Debug("First backup " + Projekt.Bezeichnung);
                    File.Copy(DB.ProjektFileName(Projekt.Bezeichnung), DB.ProjektFileName(Projekt.Bezeichnung).Replace("GSL_", "Backup_"));
                }
                else if ((DateTime.Now - backupMDBFiles[0].LastWriteTime).TotalDays > 7) // Seit mehr als 7 Tagen kein Backup (mehr) angefertigt
                {
                    Debug("Backup " + Projekt.Bezeichnung);
                    DBPack(Projekt);
                    File.Copy(DB.ProjektFileName(Projekt.Bezeichnung), DB.ProjektFileName(Projekt.Bezeichnung).Replace("GSL_", "Backup_"), true);
                    // The backup's write time is set explicitly, so the 7-day check counts from
                    // this refresh.
                    backupMDBFiles[0].LastWriteTime = DateTime.Now;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "DB-Backup");
                Global.Debug(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies the project file to Backup_&lt;Text&gt;_yyyy_MM_dd_HH_mm.mdb. File.Copy does not
        /// overwrite, so a second backup in the same minute fails and is shown in the message box.
        /// </summary>
        bool Db_backup(Class_Projekt Projekt)
        {
            try
            {
                File.Copy(DB.Path + "\\GSL_" + Projekt.Text + ".mdb",
                    DB.Path + "\\Backup_" + Projekt.Text + "_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + ".mdb");
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, language.Form_LogIt_Backup_anlegen_fehlgeschlagen, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }


        /// <summary>
        /// Reads the two extra text fields from a logger, by radio or by the inductive interface
        /// depending on the module, and stores them in the module. Non-loggers get two empty
        /// strings and nothing is read.
        /// </summary>
        string[] TTLBlockingReadZusatzTextAndSave(Class_Modul Modul)
        {
            if (!Modul.IsLogger) return new string[] { "", "" };
            Class_TTP.KANAL k = Modul.Funkverbindung ? Class_TTP.KANAL.FUNKVERBINDUNG : Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE;

            string[] result = TTLBlockingReadZusatzText(Modul.Standort, Modul.Seriennummer, k);
            Modul.Modulzusatzinfo = result[0];
            Modul.ModulUserinfo = result[1];
            return result;
        }

        /// <summary>
        /// Reads only over the inductive interface, with no site passed; every other channel
        /// returns two empty strings without reading.
        /// </summary>
        string[] TTLBlockingReadZusatzText(uint serialnumber, Class_TTP.KANAL kanal)
        {
            if (kanal == Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE) return TTLBlockingReadZusatzText(null, serialnumber, kanal);
            return new string[] { "", "" };
        }
    }
}
