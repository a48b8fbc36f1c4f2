/*
 * Restricts the main form for non-master users, saves and restores its visual state, and shuts it
 * down. CloseAdminRights hides configuration, firmware, database and channel menu entries and the
 * raw command controls unless Global.Master is set. Grid sort settings, column widths, splitter
 * position and tree expansion go into the registry through the Global helpers; RestoreLogItState
 * writes them with Save=true and reads them back with Save=false. Closing cancels the background
 * workers, saves state, stops LVR polling, aborts the TTR transfer and disposes the project nodes
 * before setting Global.Break. Status strip labels switch between normal and gray text to show
 * whether LVR or TTR polling is active.
 */
using Seldarel.AlnoNex.Properties;
using Microsoft.Office.Interop.Excel;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public partial class Form_LogIt : Form
    {
        /// <summary>
        /// Hides entries only for non-master sessions. Returns true when the restrictions were
        /// applied and false when nothing was changed.
        /// </summary>
        private bool CloseAdminRights()                                               // zugriffsbeschränkungen für kunden
        {
            // Master sessions keep every menu entry, so none of the hiding below runs.
            if (Global.Master) return false;

            // allgemeine Projektkonfigurationsbefehle sperren
            ProjektNeuToolStripMenuItem.Visible = false;
            ProjektLoeschenToolStripMenuItem.Visible = false;
            einlagernToolStripMenuItem.Visible = false;
            auslagernToolStripMenuItem.Visible = false;
            importierenToolStripMenuItem.Visible = false;
            ProjektExportierenMenue.Visible = false;

            erstellenDurchAuslesungAusDeltaRechnerToolStripMenuItem.Visible = false;
            exportFürDenAlnoNexAnalyzerToolStripMenuItem.Visible = false;

            // standortspezifische Menüs
            standortToolStripMenuItem.Visible = false;
            modulToolStripMenuItem.Visible = false;
            inbetriebnahmeToolStripMenuItem.Visible = false;
            reduzierenToolStripMenuItem.Visible = false;
            logspeicherLöschenToolStripMenuItem.Visible = false;
            debugauslesungToolStripMenuItem.Visible = false;
            alarmmeldungenErzeugenToolStripMenuItem.Visible = false;

            repeaterToolStripMenuItem.Visible = false;
            onlineToolStripMenuItem.Visible = false;
            receiverToolStripMenuItem.Visible = false;
            receiverüberwachungToolStripMenuItem.Visible = false; ;
            alarmToolStripMenuItem.Visible = false;
            alarmweiterleitungToolStripMenuItem.Visible = false;

            // The commissioning interval is hidden both as a text box and as a combo box.
            toolStripTextBox_Inbetriebnahmeintervall.Visible = false;
            toolStripComboBox_Inbetriebnahmeintervall.Visible = false;

            firmwareReceiverUndRepeaterToolStripMenuItem.Visible = false;
            firmwareConfiguratorToolStripMenuItem.Visible = false;      // SeldarelConfigurator aufrufen
            firmwareTCheckerToolStripMenuItem.Visible = false;          // T-Checker exe starten           

            feiertagslisteToolStripMenuItem.Visible = false;
            moduleinstellungenZwischenspeichernToolStripMenuItem.Visible = false;

            // Kundenmenüs
            ProjektAktivToolStripMenuItem.Visible = false;
            neuerStandortToolStripMenuItem.Visible = false;
            neuerStandortWieSchabloneToolStripMenuItem.Visible = false;
            standortImportierenToolStripMenuItem.Visible = false;
            löschenToolStripMenuItem.Visible = false;
            auslagernToolStripMenuItem1.Visible = false;
            ProjektArchivLöschenToolStripMenuItem.Visible = false;
            datenReduzierenToolStripMenuItem.Visible = false;

            regelparameterToolStripMenuItemProjekt.Visible = false;
            AlarmKonfigurationToolStripMenuItem.Visible = false;
            StammdatenToolStripMenuItem.Visible = false;
            virtuelleTPimportierenToolStripMenuItem.Visible = false;

            ProjektZeitplanZuordnenToolStripMenuItem.Visible = false;

            ZeitplanAnlegenToolStripMenuItem.Visible = false;
            ZeitplanBearbeitenToolStripMenuItem.Visible = false;


            datenbankToolStripMenuItem.Visible = false;
            berichtToolStripMenuItem.Visible = false;

            modulAnlegenToolStripMenuItem.Visible = false;
            modulAnlegenAbfrageToolStripMenuItem.Visible = false;

            standortUmbenennenToolStripMenuItem.Visible = false;
            standortLöschenToolStripMenuItem.Visible = false;
            StandortArchivlöschenToolStripMenuItem.Visible = false;
            datenReduzierenToolStripMenuItem2.Visible = false;
            lVRToolStripMenuItem.Visible = false;
            empfangsstationToolStripMenuItem.Visible = false;
            alsSchabloneVerwendenToolStripMenuItem.Visible = false;

            regelparameterToolStripMenuItemStandort.Visible = false;
            TCBProfildefinitionToolStripMenuItem.Visible = false;
            berichtToolStripMenuItem1.Visible = false;

            StandortZeitplanZuordnenToolStripMenuItem.Visible = false;

            modulzustandToolStripMenuItem.Visible = false;
            platziertToolStripMenuItem.Visible = false;
            templateAnwendenToolStripMenuItem.Visible = false;
            regelparameterToolStripMenuItem.Visible = false;
            rTCSetzenToolStripMenuItem.Visible = false;
            schreibeZusatzinformationenToolStripMenuItem.Visible = false;
            schreibeBenutzerinformationenToolStripMenuItem.Visible = false;
            kalibriedatumToolStripMenuItem.Visible = false;
            messkanalanlegenToolStripMenuItem.Visible = false;
            modulumbenennenToolStripMenuItem.Visible = false;
            modulAustauschenToolStripMenuItem.Visible = false;
            modulLöschenToolStripMenuItem.Visible = false;
            ModulArchivLöschenToolStripMenuItem.Visible = false;
            datenbankpflegeToolStripMenuItem.Visible = false;
            datenReduzierenToolStripMenuItem1.Visible = false;
            zeitkorrekturDerMessdatenToolStripMenuItem.Visible = false;
            logdatenspeicherEinlsesenToolStripMenuItem.Visible = false;
            logdatenspeicherLöschenToolStripMenuItem.Visible = false;

            profiluebertragenToolStripMenuItem.Visible = false;
            firmwareÜbertragenToolStripMenuItem.Visible = false;
            verschiebenToolStripMenuItem.Visible = false;

            ModulZeitplanZuordnenToolStripMenuItem.Visible = false;

            toolStripComboBox_Repeater.Visible = false;


            // Meldungen
            aktivToolStripMenuItem.Visible = false;
            grenzwerteEingebenToolStripMenuItem3.Visible = false;


            // Messkanal
            MesskanalLoeschenToolStripMenuItem.Visible = false;
            ordinatenachseParametrierenToolStripMenuItem.Visible = false;
            ZaehlerParametrierenToolStripMenuItem.Visible = false;
            MesskanalArchivLöschenToolStripMenuItem.Visible = false;
            analogeingangParametrierenToolStripMenuItem.Visible = false;
            virtuellenKanalAnlegenToolStripMenuItem.Visible = false;
            virtuellenKanalEditierenToolStripMenuItem.Visible = false;
            virtuelleParameterKopierenToolStripMenuItem.Visible = false;
            virtuelleParameterEinfügenToolStripMenuItem.Visible = false;
            mioMessdatenErzeugenToolStripMenuItem.Visible = false;
            MesskanalUmbenennenToolStripMenuItem.Visible = false;

            MesskanalZeitplanZuordnenToolStripMenuItem.Visible = false;


            // Meldungen quittieren
            ToolStripMenuItem_Meldungen_Quittieren.Visible = false;
            toolStripMenuItem_Meldungen_Loeschen.Visible = false;
            TabelleLoeschenToolStripMenuItem.Visible = false;
            toolStripMenuItem_DeleteVorlage.Visible = false;
            // Looks the column up by name, so the grid must contain a column called
            // Column_Meldung_Quittieren; an unknown name gives null and the Visible assignment
            // throws.
            dataGridView_meldungen.Columns["Column_Meldung_Quittieren"].Visible = false;
            // With AllowDrop off, the tree raises no drag-and-drop events, so its drop handlers
            // never run for restricted users.
            treeView_Main.AllowDrop = false;


            // sonstiges
            label_Befehl.Visible = false;
            textBox_TTRCommand.Visible = false;
            button_SendTTRCommand.Visible = false;
            comboBox_Befehl.Visible = false;

            button_Übertragung_abbrechen.Visible = false;


            return true;
        }


        /// <summary>
        /// Walks the control hierarchy depth first. A DataGridView is handed to
        /// Global.RestoreColumnDividerWidth and its children are not searched further. Any other
        /// control recurses into its Controls collection.
        /// </summary>
        private void RestoreColumnDividerWidth(Control ctrl) // DGV columns zw. spalten-Balkenbreite wiederherstellen
        {
            if (ctrl is DataGridView dgv)
                Global.RestoreColumnDividerWidth(dgv);
            else
                foreach (Control c in ctrl.Controls)
                    RestoreColumnDividerWidth(c);
        }
        /// <summary>
        /// Stores the new width under ColumnDividerWidth plus the column name only, so equally
        /// named columns in different grids share one registry value.
        /// </summary>
        private void ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            Global.RegistrySetOption(new string[] { "ColumnDividerWidth", e.Column.Name }, e.Column.Width.ToString(), null);
        }



        /// <summary>
        /// e.poll true shows the LVR poll label in normal text color, false shows it grayed.
        /// </summary>
        private void LVR_PollCountChanged(object sender, Class_LVR.PollCountChanged_EventArgs e)
        {
            toolStripStatusLabel_DeltaRechnerPoll.ForeColor = e.poll ? SystemColors.ControlText : SystemColors.GrayText;
        }


        /// <summary>
        /// Polling counts as active only when the receiver menu item is checked and a location with
        /// ReceiverTyp TTR has an assigned TTR whose Poll flag is set. Top-level tree nodes must be
        /// Class_Projekt and their children Class_Standort, because the foreach loops cast them.
        /// </summary>
        public void CheckStatusLabelTTRPoll()
        {
            bool active = false;

            if (receiverToolStripMenuItem.Checked)
                foreach (Class_Projekt p in treeView_Main.Nodes)
                {
                    foreach (Class_Standort so in p.Nodes)
                        if (so.ReceiverTyp == Class_Standort.ReceiverType.TTR && so.AssignedTTR != null && so.AssignedTTR.Poll)
                        {
                            active = true;
                            // This break only leaves the location loop; the check below also ends
                            // the project loop once a match is found.
                            break;
                        }

                    if (active)
                        break;
                }

            // The method may be called from a non-UI thread. BeginInvoke then queues the color
            // change on the UI thread without waiting for it. An exception from BeginInvoke, such
            // as a missing window handle, is only logged.
            if (statusStrip_main.InvokeRequired)
                try
                {
                    statusStrip_main.BeginInvoke(new MethodInvoker(() => { toolStripStatusLabel_TTRPoll.ForeColor = active ? SystemColors.ControlText : SystemColors.GrayText; }));
                }
                catch (Exception ex) 
                { Global.Debug(ex); }
            else
                toolStripStatusLabel_TTRPoll.ForeColor = active ? SystemColors.ControlText : SystemColors.GrayText;
        }


        /// <summary>
        /// FormIsClosing is set first so that other code can see the shutdown. CancelAsync only
        /// requests cancellation; the workers stop on their own when they check for it.
        /// </summary>
        private void Form_LogIt_FormClosing(object sender, FormClosingEventArgs e)
        {
            FormIsClosing = true;
            BackgroundShowGraph.CancelAsync();
            BackgroundShowTable.CancelAsync();

            radioButton_Close.Checked = true;

            // State is saved before CloseAllProjects, because saving reads expansion from the tree
            // nodes that are disposed afterwards.
            RestoreLogItState(true);


            // Global.lvr can be null, so LVR polling is only stopped and its poll date saved when
            // it exists.
            if (Global.lvr != null)
            {
                Global.lvr.StopAll();
                Global.lvr.SavePollDoneDate();
            }

            TTR.Übertragungsabbruch();
            CloseAllProjects();

            // Logs the two counters kept in DB.InsertIntoT_LogMessdaten, at index 0 and index 1.
            Global.Debug("Direct Inserts: " + DB.InsertIntoT_LogMessdaten[0].ToString() + " / " + DB.InsertIntoT_LogMessdaten[1].ToString());
            // Global.Break is set last, after every shutdown step above has run.
            Global.Break = true;
        }

        /// <summary>
        /// Save=true writes the sort settings and node expansion to the registry. Save=false reads
        /// them back and applies them to the grids and the tree.
        /// </summary>
        private void RestoreLogItState(bool Save)
        {
            // Clears the stored node subtree first, so entries for nodes that no longer exist do
            // not remain.
            if (Save)
                Global.RegistryDeleteSubKeyTree(new string[] { "Settings", "treeView_Main", "Nodes" });

            foreach (TreeNode n in treeView_Main.Nodes)
                RestoreTreeNodeState(n, Save);

            if (Save)
            {
                Global.RegistrySetOption(new string[] { "Settings", nameof(dataGridView_Übersicht), "SortOrder" }, dataGridView_Übersicht.SortOrder.ToString());

                if (dataGridView_Übersicht.SortedColumn != null)
                    Global.RegistrySetOption(new string[] { "Settings", nameof(dataGridView_Übersicht), "SortedColumn" }, dataGridView_Übersicht.SortedColumn.Name);

                // The sort list is stored as semicolon-joined integers, e.g. [2,0,5] becomes
                // "2;0;5"; loading splits it again and parses each part with int.Parse, which
                // throws on non-numeric text.
                if (dataGridView_Übersicht_SortList != null)
                    Global.RegistrySetOption(new string[] { "Settings", nameof(dataGridView_Übersicht), "dataGridViewSortList" }, string.Join(";", dataGridView_Übersicht_SortList));


                Global.RegistrySetOption(new string[] { "Settings", nameof(dataGridView_meldungen), "SortOrder" }, dataGridView_meldungen.SortOrder.ToString());

                if (dataGridView_meldungen.SortedColumn != null)
                    Global.RegistrySetOption(new string[] { "Settings", nameof(dataGridView_meldungen), "SortedColumn" }, dataGridView_meldungen.SortedColumn.Name);

                if (dataGridView_meldungen_SortList != null)
                    Global.RegistrySetOption(new string[] { "Settings", nameof(dataGridView_meldungen), "dataGridViewSortList" }, string.Join(";", dataGridView_meldungen_SortList));
            }
            else
            {
                string n = Global.RegistryGetOption(new string[] { "Settings", nameof(dataGridView_Übersicht), "dataGridViewSortList" });
                // An empty registry value leaves the current sort list unchanged.
                if (n != "")
                    dataGridView_Übersicht_SortList = n.Split(';').Select(int.Parse).ToList();

                // The Columns indexer returns null for an unknown column name, so a stale or
                // missing column skips restoring the sort.
                DataGridViewColumn dgvc = dataGridView_Übersicht.Columns[Global.RegistryGetOption(new string[] { "Settings", nameof(dataGridView_Übersicht), "SortedColumn" })];
                if (dgvc != null)
                {
                    string s = Global.RegistryGetOption(new string[] { "Settings", nameof(dataGridView_Übersicht), "SortOrder" });

                    // Only the exact texts "Ascending" and "Descending" trigger a sort. Any other
                    // non-empty value, such as "None", still updates the header tooltip without
                    // sorting.
                    if (s == SortOrder.Ascending.ToString())
                        dataGridView_Übersicht.Sort(dgvc, ListSortDirection.Ascending);
                    if (s == SortOrder.Descending.ToString())
                        dataGridView_Übersicht.Sort(dgvc, ListSortDirection.Descending);
                    if (s != "")
                        SetDataGridViewÜbersichtHeaderTooltip();
                }


                // The message grid is restored the same way as the overview grid, using its own
                // registry keys.
                n = Global.RegistryGetOption(new string[] { "Settings", nameof(dataGridView_meldungen), "dataGridViewSortList" });
                if (n != "")
                    dataGridView_meldungen_SortList = n.Split(';').Select(int.Parse).ToList();

                dgvc = dataGridView_meldungen.Columns[Global.RegistryGetOption(new string[] { "Settings", nameof(dataGridView_meldungen), "SortedColumn" })];
                if (dgvc != null)
                {
                    string s = Global.RegistryGetOption(new string[] { "Settings", nameof(dataGridView_meldungen), "SortOrder" });

                    if (s == SortOrder.Ascending.ToString())
                        dataGridView_meldungen.Sort(dgvc, ListSortDirection.Ascending);
                    if (s == SortOrder.Descending.ToString())
                        dataGridView_meldungen.Sort(dgvc, ListSortDirection.Descending);
                    if (s != "")
                        SetDataGridViewMeldungenHeaderTooltip();
                }
                else
                    dataGridView_meldungen.Sort(dataGridView_meldungen.Columns[0], ListSortDirection.Descending);
            }
        }

        /// <summary>
        /// Recurses over the node and all its descendants, keyed by node.FullPath. Nodes with
        /// identical full paths share one entry. On load, a value that is neither True nor False
        /// leaves the node as it is.
        /// </summary>
        private void RestoreTreeNodeState(TreeNode node, bool Save)
        {
            if (Save)
                Global.RegistrySetOption(new string[] { "Settings", "treeView_Main", "Nodes", node.FullPath, "IsExpanded" }, node.IsExpanded.ToString());
            else
            {
                string s = Global.RegistryGetOption(new string[] { "Settings", "treeView_Main", "Nodes", node.FullPath, "IsExpanded" });
                // The comparison uses bool.TrueString and bool.FalseString, the same texts that
                // saving produces through IsExpanded.ToString().
                if (s == bool.TrueString)
                    node.Expand();

                if (s == bool.FalseString)
                    node.Collapse();
            }


            foreach (TreeNode n in node.Nodes)
                RestoreTreeNodeState(n, Save);
        }


        /// <summary>
        /// Always disposes the first node, so each Class_Projekt.Dispose must remove its node from
        /// treeView_Main.Nodes; otherwise Count never drops and the loop does not end.
        /// </summary>
        private void CloseAllProjects()
        {
            while (treeView_Main.Nodes.Count > 0)
                ((Class_Projekt)treeView_Main.Nodes[0]).Dispose();
        }



        /// <summary>
        /// Saves the splitter distance after every move, so the last position is kept without any
        /// work at closing.
        /// </summary>
        private void SplitContainer_Main_SplitterMoved(object sender, SplitterEventArgs e)
        {
            Global.RegistrySetOption(Global.RegKey.LAST_SELECTED_MAIN_SPLITTERPOS, splitContainer_Main.SplitterDistance.ToString());
        }

        /// <summary>
        /// In debug mode the closing banner is written first, then Trace.Close flushes and closes
        /// the trace listeners so the banner ends up in the output.
        /// </summary>
        private void Form_LogIt_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (Global.Debug_Mode)
            {
                Global.Debug("------------------------------ LogIt closed ------------------------------\r\n");
                System.Diagnostics.Trace.Close();
            }
        }

        /// <summary>
        /// Minimized windows are skipped. Otherwise, only the graph tab in carpet plot mode is
        /// redrawn, so the plot fits the new size.
        /// </summary>
        private void Form_LogIt_SizeChanged(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized) return;
            if (tabControl_Main.SelectedTab == tabControl_Main.TabPages["tabPage_Graph"] && Carpet_plot)
                ShowGraphTable(ShowTab.Graph, true);      // set Graph sizes correct
        }

        /// <summary>
        /// The designer's components container is disposed only on explicit disposal, not from a
        /// finalizer, and only when it exists.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }
    }
}
