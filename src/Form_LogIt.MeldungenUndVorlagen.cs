/*
 * Handles menu commands of the main form that act on the tree view's selected node. These commands
 * export the message grid to CSV, reduce and pack project databases, read out or clear a module's
 * log memory, and manage week time tables. Others open or delete comparison chart and table
 * templates, or split old measurement data off into an archive database. Most handlers first check
 * the selected node's type and return early if it does not match. The field vorlageLöschen is
 * shared state: a right-click on a template marks it, the dropdown Closing handler refuses to
 * close while it is set, and the cancel and delete commands clear it before closing; the project
 * context menu resets it when it opens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.Eventing;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public partial class Form_LogIt : Form
    {
        #region Meldungen

        /// <summary>
        /// Exports grid rows to a semicolon-separated file, using row selection as the filter and
        /// clearing it at the end. From the item named meldungenSpeichernToolStripMenuItem no tree
        /// node limits the export; from any other menu item the selected tree node does.
        /// </summary>
        private void MeldungenSpeichernToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog() { Filter = "CSV | *.csv" };
            if (sfd.ShowDialog(this) == DialogResult.Cancel)
            {
                return;
            }
            TreeNode node = null;
            if (((ToolStripMenuItem)sender).Name != "meldungenSpeichernToolStripMenuItem")
            {
                node = this.treeView_Main.SelectedNode;
            }
            // The time range dialog and automatic reselection run unless two or more rows are
            // already selected and no node applies; in that case the manual selection is exported
            // as it is. Example: one selected row, main menu → every row is reselected by date
            // range.
            if (this.dataGridView_meldungen.SelectedRows.Count < 2 || node != null)
            {
                var particular = new Form_MedlungenDrucken(forSaveCSV: true);
                if (particular.ShowDialog(this) == DialogResult.Cancel)
                {
                    return;
                }
                // A row stays selected only if it belongs under the node (when one is given) and
                // its timestamp lies within From..To inclusive. A row whose timestamp text does
                // not parse is judged by the node test alone.
                foreach (DataGridViewRow row in this.dataGridView_meldungen.Rows)
                {
                    bool select = true;
                    if (node != null && !this.IsChildNode(node, row))
                    {
                        select = false;
                    }
                    if (DateTime.TryParse((string)row.Cells["Column_Meldung_Zeitstempel"].Value, out DateTime dt))
                    {
                        if (dt < particular.From || dt > particular.To)
                        {
                            select = false;
                        }
                    }
                    row.Selected = select;
                }
            }
            // These three columns are dropped by name from both the header and every data line, so
            // the data fields stay aligned with the header fields.
            var exclude = new List<string>() { "Column_Meldung_Quittieren", "Column_ID", "Column_Alarm" };
            // The file is written in the system ANSI code page, not UTF-8, and fields are
            // separated by semicolons. A value that contains a semicolon, quote or line break is
            // enclosed in double quotes.
            StreamWriter sw = new StreamWriter(sfd.FileName, false, Encoding.Default);
            // The header uses each remaining column's HeaderText, in the order of the Columns
            // collection.
            sw.WriteLine(string.Join(";", this.dataGridView_meldungen.Columns.Cast<DataGridViewColumn>().
                Where(c => !exclude.Contains(c.Name)).Select(c => c.HeaderText).ToArray()));
            // Cells with a null value are written as empty fields, so every row has as many
            // fields as the header.
            sw.Write(string.Join(Environment.NewLine, this.dataGridView_meldungen.Rows.Cast<DataGridViewRow>()
                .Where(r => r.Selected)
                .Select(r => string.Join(";", r.Cells.Cast<DataGridViewCell>()
                .Where(c => !exclude.Contains(this.dataGridView_meldungen.Columns[c.ColumnIndex].Name)).
                Select(c => CsvField(c.Value)).ToArray()))
                .ToArray()));
            // Rows are joined rather than terminated, so no line break follows the last data line.
            sw.Close();
            Global.TTPBeep();
            // Clearing the selection keeps the filter result from lingering in the grid and from
            // counting as a manual selection on the next export.
            foreach (DataGridViewRow row in this.dataGridView_meldungen.Rows)
            {
                row.Selected = false;
            }
        }

        /// <summary>
        /// Turns a cell value into one CSV field. Null becomes empty text; text containing a
        /// semicolon, quote, CR or LF has its quotes doubled and is wrapped in quotes. Example:
        /// ab"c;d becomes "ab""c;d".
        /// </summary>
        private static string CsvField(object value)
        {
            string s = value?.ToString() ?? string.Empty;
            if (s.IndexOfAny(new[] { ';', '"', '\r', '\n' }) >= 0)
            {
                return "\"" + s.Replace("\"", "\"\"") + "\"";
            }
            return s;
        }

        /// <summary>
        /// Resolves the row, through the tree, to a node of the same kind as the given one and
        /// compares references. Types are tested from channel up to project; any other node type
        /// yields false, so an export from such a node selects no rows.
        /// </summary>
        private bool IsChildNode(TreeNode node, DataGridViewRow row)
        {
            if (node is Class_Messkanal test_messkanal)
            {
                return Class_Messkanal.GetMesskanal(this.treeView_Main, row) == test_messkanal;
            }
            if (node is Class_Modul test_modul)
            {
                return Class_Modul.GetModulFromMeldung(this.treeView_Main, row) == test_modul;
            }
            if (node is Class_Standort test_standort)
            {
                return Class_Standort.GetStandort(this.treeView_Main, row) == test_standort;
            }
            if(node is Class_Projekt test_projekt)
            {
                return Class_Projekt.GetProjekt(this.treeView_Main, row) == test_projekt;
            }
            return false;
        }

        #endregion Meldungen

        /// <summary>
        /// Reduces stored measurement data below the selected tree node. A dialog labelled for the
        /// node's level chooses method and period, then the channels of every non-T-check module
        /// are reduced and the project database is packed.
        /// </summary>
        private void ReduzierenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The project is resolved up front because the per-module size check and the final
            // pack both need it.
            Class_Projekt projekt = Class_Projekt.Get( treeView_Main.SelectedNode);

            Class_Messkanal.DATENREDUKTIONSTYP datenreduktiontyp;

            Form_Datenreduktion form = new Form_Datenreduktion(treeView_Main.SelectedNode);
            // Tree depth picks the label text: 0 project, 1 Standort, 2 Modul, 3 Messkanal, with
            // placeholders replaced by the matching names. Any other depth leaves the label as the
            // form set it.
            switch (this.treeView_Main.SelectedNode.Level)
            {
                case 0:
                    form.label_bezug.Text = language.Form_LogIt_Datenreduktion_auf_Projekt.Replace("<projekt>", treeView_Main.SelectedNode.Text);
                    break;
                case 1:
                    form.label_bezug.Text = language.Form_LogIt_Datenreduktion_auf_Standort.Replace("<standort>", treeView_Main.SelectedNode.Text).Replace("<projekt>", treeView_Main.SelectedNode.Parent.Text);
                    break;
                case 2:
                    form.label_bezug.Text = language.Form_LogIt_Datenreduktion_auf_Modul.Replace("<modul>", ((Class_Modul)treeView_Main.SelectedNode).Bezeichnung).Replace("<seriennummer>", ((Class_Modul)treeView_Main.SelectedNode).SeriennummerToString(false)).Replace("<standort>", ((Class_Modul)treeView_Main.SelectedNode).Standort.Bezeichnung).Replace("<projekt>", ((Class_Modul)treeView_Main.SelectedNode).Standort.Projekt.Bezeichnung);
                    break;
                case 3:
                    form.label_bezug.Text = language.Form_LogIt_Datenreduktion_auf_Messkanal.Replace("<modul>", ((Class_Messkanal)treeView_Main.SelectedNode).Modul.Bezeichnung).Replace("<seriennummer>", ((Class_Messkanal)treeView_Main.SelectedNode).Modul.SeriennummerToString(false)).Replace("<standort>", ((Class_Messkanal)treeView_Main.SelectedNode).Modul.Standort.Bezeichnung).Replace("<projekt>", ((Class_Messkanal)treeView_Main.SelectedNode).Modul.Standort.Projekt.Bezeichnung).Replace("<messkanal>", ((Class_Messkanal)treeView_Main.SelectedNode).Bezeichnung);
                    break;
            }
            if (form.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }
            // If neither maximum nor mean is checked, minimum is taken as the fallback.
            if (form.radioButton_Maximalwertbildung.Checked)
            {
                datenreduktiontyp = Class_Messkanal.DATENREDUKTIONSTYP.MAXIMALWERTBILDUNG;
            }
            else if (form.radioButton_mittelwertbildung.Checked)
            {
                datenreduktiontyp = Class_Messkanal.DATENREDUKTIONSTYP.MITTELWERTBILDUNG;
            }
            else
            {
                datenreduktiontyp = Class_Messkanal.DATENREDUKTIONSTYP.MINIMALWERTBILDUNG;
            }

            // Modules are collected from the selected node; an empty list is handled after the
            // loop for a real channel node.
            List<Class_Modul> moduleList = new List<Class_Modul>();
            Class_Modul.FillChildModules(this.treeView_Main.SelectedNode, moduleList);

            // The fill-level timer is paused and the wait cursor shown for the whole reduction;
            // both are restored at the end.
            timer_dbCheckFillLevel.Stop();
            Global.WaitCursor = true;
            int i = 0;
            foreach (Class_Modul modul in moduleList)
            {
                // Skipped T-check modules do not advance i.
                if(modul.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL)
                {
                    continue;
                }
                // This entry is removed after the module by rebuilding the identical text, so both
                // strings must stay the same.
                Global.actionList.Add(language.Form_LogIt_Datenbankpflege.Replace("<modul>", modul.FullSlashName));
                // Progress shows the midpoint of the current module before its channels are
                // reduced and the module's end afterwards. Example with 4 modules: module 0 shows
                // (0+50)/4 = 12, then 100/4 = 25.
                this.progressBar_main.Value = (100 * i + 50) / moduleList.Count;
                foreach (Class_Messkanal messkanal in modul.Messkanäle)
                {
                    // The decimal period is cast to byte, which drops any fraction and needs a
                    // value from 0 to 255.
                    messkanal.DbDatenreduktion(datenreduktiontyp, (byte)form.numericUpDown_Periode.Value);
                }
                i++;
                this.progressBar_main.Value = (100 *i) / moduleList.Count;
                Global.actionList.Remove(language.Form_LogIt_Datenbankpflege.Replace("<modul>", modul.FullSlashName));
                // The project file is checked after each module; above 1610612736 bytes (1.5 GiB)
                // it is packed at once instead of only at the end.
                FileInfo fileInfo = new FileInfo(DB.ProjektFileName(projekt.Bezeichnung));
                if (fileInfo.Length > 1610612736)
                {
                    this.DBPack(projekt, true);
                }
            }
            // Only when no module was collected and the node's type is exactly
            // Class_RealerMesskanal, not a subtype, is that single channel reduced directly.
            if ((moduleList.Count == 0) && (this.treeView_Main.SelectedNode.GetType() == typeof(Class_RealerMesskanal)))
            {
                ((Class_RealerMesskanal)this.treeView_Main.SelectedNode).DbDatenreduktion(datenreduktiontyp, (byte)form.numericUpDown_Periode.Value);
            }
            // The final pack always runs. Calling the tick handler directly refreshes the fill
            // level at once, before the timer restarts.
            this.DBPack(projekt, true);
            Timer_dbCheckFillLevel_Tick(null, null);
            this.timer_dbCheckFillLevel.Start();
            Global.WaitCursor = false;
            this.progressBar_main.Value = 0;
        }

        /// <summary>
        /// Disables the whole form while DB.Pack runs so no other command can start. The finally
        /// block re-enables it even if packing throws, and the exception still propagates to the
        /// caller.
        /// </summary>
        private void DBPack(Class_Projekt Projekt, bool force=false)
        {
            try
            {
                this.Enabled = false;
                DB.Pack(Projekt, force);
            }
            finally
            {
                this.Enabled = true;
            }
        }

        /// <summary>
        /// Works only on module nodes; the interval dialog's AbfrageConfig is passed to the
        /// logger's DoReadOut.
        /// </summary>
        private void LogdatenspeicherEinlsesenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!(this.treeView_Main.SelectedNode is Class_Modul))
            {
                return;
            }
            Class_Modul modul = (Class_Modul)this.treeView_Main.SelectedNode;
            Form_LogdatenabfrageZeitintervall form = new Form_LogdatenabfrageZeitintervall(modul);
            if (form.ShowDialog(this) == DialogResult.Cancel)
            {
                return;
            }
            modul.logger.DoReadOut(true, form.AbfrageConfig);
        }

        /// <summary>
        /// Delegates to the log memory clear handler, so both menu items behave the same.
        /// </summary>
        private void LogdatenspeicherLöschenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.LogspeicherLöschenToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Acts only when the node's type is exactly Class_TCheckModul; a successful
        /// DownloadProfile beeps, a failed one shows an error box.
        /// </summary>
        private void ProfilübertragenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.treeView_Main.SelectedNode.GetType() != typeof(Class_TCheckModul))
            {
                return;
            }
            if (((Class_TCheckModul)this.treeView_Main.SelectedNode).DownloadProfile())
            {
                Global.TTPBeep();
                return;
            }
            MessageBox.Show(language.Form_LogIt_TCB_Uebertragung_Fehlgeschlagen, language.Form_LogIt_TCB_Uebertragung_Fehlgeschlagen_Header, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        private void ContextMenuStrip_treeViewMain_Projekt_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
        }

        /// <summary>
        /// Prepares the project context menu. vorlageLöschen is reset first so a template mark left
        /// from an earlier dropdown cannot hold a template dropdown open.
        /// </summary>
        private void ContextMenuStrip_treeViewMain_Projekt_Opening(object sender, CancelEventArgs e)
        {
            vorlageLöschen = null;
            if (treeView_Main.SelectedNode.GetType() != typeof(Class_Projekt))
            {
                return;
            }
            Class_Projekt projekt = (Class_Projekt)treeView_Main.SelectedNode;

            // An item is visible only for a known, non-archive project whose item Tag is not
            // "hidden"; the three items below are then shown regardless.
            bool visible = treeView_Main.SelectedNode.Name != language.UNKNOWN_PROJECT;
            foreach (ToolStripItem mi in this.contextMenuStrip_treeViewMain_Projekt.Items)
            {
                mi.Visible = visible && projekt.IsArchiv == false && (string)mi.Tag != "hidden";
            }
            this.ProjektAktivToolStripMenuItem.Visible = true;
            this.ProjektAlleAufklappenToolStripMenuItem.Visible = true;
            this.ProjektAlleZuklappenToolStripMenuItem.Visible = true;


            // Reducing and exporting are enabled only when at least one Standort of the project
            // has child nodes.
            bool withChildren = false;
            if (projekt.Name != language.UNKNOWN_PROJECT && treeView_Main.SelectedNode.Nodes.Count > 0)
            {
                foreach (TreeNode standort in projekt.Nodes)
                {
                    if (standort.Nodes.Count > 0)
                    {
                        withChildren = true;
                        break;
                    }
                }
            }
            this.datenReduzierenToolStripMenuItem.Enabled = withChildren;
            this.messdatenExportierenToolStripMenuItem.Enabled = withChildren;

            this.ProjektAktivToolStripMenuItem.Checked = treeView_Main.SelectedNode.Checked;

            this.StammdatenToolStripMenuItem.Visible = projekt.HasStammdaten;


            // Searches all Standort, Modul and Messkanal nodes for a virtual channel with low-pass
            // value forming; the breaks stop all three loops at the first hit.
            bool hasVTP = false;
            foreach (Class_Standort standort in projekt.Nodes)
            {
                foreach (Class_Modul modul in standort.Nodes)
                {
                    foreach (Class_Messkanal messkanal in modul.Nodes)
                    {
                        if (messkanal is Class_VirtuellerMesskanal vmk && vmk.Wertebildung == Class_VirtuellerMesskanal.WERTEBILDUNG.Tiefpass)
                        {
                            hasVTP = true;
                            break;
                        }
                    }
                    if (hasVTP) { break; }
                }
                if (hasVTP) { break; }
            }
            virtuelleTPexportierenToolStripMenuItem.Enabled = hasVTP;

            // For archive projects the loop above hid every item; these are shown again, and the
            // Aktiv toggle is hidden.
            if(projekt.IsArchiv)
            {
                this.ProjektAktivToolStripMenuItem.Visible = false;
                this.löschenToolStripMenuItem.Visible = true;
                this.auslagernToolStripMenuItem1.Visible = true;
                this.datenReduzierenToolStripMenuItem.Visible = true;
                this.datenbankReduzierenToolStripMenuItem.Visible = true;
                this.berichtToolStripMenuItem.Visible = true;
                this.vergleichsgrafikVorlageToolStripMenuItem.Visible = true;
                this.vergleichstabelleVorlageToolStripMenuItem.Visible = true;
            }
            // CloseAdminRights runs on every opening of this menu on a project node.
            CloseAdminRights();
        }

        #region Datenbank

        /// <summary>
        /// Shows the project's delete-older-data span in months as a combo index in whole years by
        /// integer division: 24 gives index 2, 18 gives index 1.
        /// </summary>
        private void DatenbankToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            if (treeView_Main.SelectedNode.GetType() != typeof(Class_Projekt))
            {
                return;
            }
            Class_Projekt projekt = (Class_Projekt)treeView_Main.SelectedNode;
            this.toolStripComboBox_DeleteOlderData.SelectedIndex = projekt.DeleteOlderDataTimespan / 12;
        }

        #endregion Datenbank

        #region Vergleichsgrafik

        /// <summary>
        /// Builds a fresh dropdown from the project's chart template items each time the submenu
        /// opens. Its Name is what the delete command later reads to pick the option key prefix.
        /// </summary>
        private void VergleichsgrafikVorlageToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            if (treeView_Main.SelectedNode.GetType() != typeof(Class_Projekt))
            {
                return;
            }
            Class_Projekt projekt = (Class_Projekt)treeView_Main.SelectedNode;

            ToolStripDropDown dd = new ToolStripDropDown() { Name = "VergleichsgrafikTemplate" };
            dd.Items.AddRange(projekt.VergleichsgrafikVorlageToolStripMenuItemArray);
            if (dd.Items.Count > 0)
            {
                // If the list would not fit within the screen height minus three item heights, it
                // switches to a table with extra columns. Example: screen 1080, items 22 high, 60
                // items: maxHeight 1014, 60*22/1014 = 1, so 2 columns.
                int maxHeight = Screen.FromControl(this).Bounds.Height - 3 * dd.Items[0].Height;
                if (dd.Height >= maxHeight)
                {
                    dd.LayoutStyle = ToolStripLayoutStyle.Table;
                    ((TableLayoutSettings)dd.LayoutSettings).ColumnCount = 1 + dd.Items.Count * dd.Items[0].Height / maxHeight;
                }
            }
            this.vergleichsgrafikVorlageToolStripMenuItem.DropDown = dd;
            // The Closing handler holds the dropdown open while a template is marked. Each item
            // opens its template on click and offers deletion on right-click.
            dd.Closing += new ToolStripDropDownClosingEventHandler(VergleichsVorlageToolStripMenuItem_DropDown_Closing);
            foreach (ToolStripMenuItem tsmi in dd.Items)
            {
                tsmi.Click += new EventHandler(ProjektVergleichsgrafikVorlage_Click);
                tsmi.MouseDown += new MouseEventHandler(Vorlage_MouseDown);
            }
        }

        #endregion Vergleichsgrafik

        #region Vergleichstabelle

        /// <summary>
        /// Same as the chart version, for comparison table templates; the Name
        /// VergleichstabelleTemplate selects the table prefix when a template is deleted.
        /// </summary>
        private void VergleichstabelleVorlageToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            if (treeView_Main.SelectedNode.GetType() != typeof(Class_Projekt))
            {
                return;
            }
            Class_Projekt projekt = (Class_Projekt)treeView_Main.SelectedNode;

            ToolStripDropDown dd = new ToolStripDropDown() { Name = "VergleichstabelleTemplate" };
            dd.Items.AddRange(projekt.VergleichstabelleVorlageToolStripMenuItemArray);
            if (dd.Items.Count > 0)
            {
                int maxHeight = Screen.FromControl(this).Bounds.Height - 3 * dd.Items[0].Height;
                if (dd.Height >= maxHeight)
                {
                    dd.LayoutStyle = ToolStripLayoutStyle.Table;
                    ((TableLayoutSettings)dd.LayoutSettings).ColumnCount = 1 + dd.Items.Count * dd.Items[0].Height / maxHeight;
                }
            }
            this.vergleichstabelleVorlageToolStripMenuItem.DropDown = dd;
            dd.Closing += new ToolStripDropDownClosingEventHandler(VergleichsVorlageToolStripMenuItem_DropDown_Closing);
            foreach (ToolStripMenuItem tsmi in dd.Items)
            {
                tsmi.Click += new EventHandler(ProjektVergleichstabelleVorlage_Click);
                tsmi.MouseDown += new MouseEventHandler(Vorlage_MouseDown);
            }
        }

        #endregion Vergleichstabelle

        #region Zeitplan

        /// <summary>
        /// Rebuilds the edit list from the project's master time tables each time; each item's Tag
        /// holds its WeekTimeTable for the click handler. It then fills the assignment submenu
        /// against the project's avoidWeekTimeTable list.
        /// </summary>
        private void ProjektZeitplanToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            if (treeView_Main.SelectedNode.GetType() != typeof(Class_Projekt))
            {
                return;
            }

            Class_Projekt projekt = (Class_Projekt)(treeView_Main.SelectedNode);

            ZeitplanBearbeitenToolStripMenuItem.DropDownItems.Clear();
            foreach (WeekTimeTable wtt in WeekTimeTableList.MasterList(projekt))
            {
                ToolStripItem tsmi = ZeitplanBearbeitenToolStripMenuItem.DropDownItems.Add(wtt.Bezeichnung);
                tsmi.Click += new EventHandler(ZeitplanBearbeitenToolStripMenuItem_Click);
                tsmi.Tag = wtt;
            }

            SetZeitplanZuordnenToolStripMenuItem(projekt, ProjektZeitplanZuordnenToolStripMenuItem, projekt.avoidWeekTimeTable);
        }

        /// <summary>
        /// Adds one checkable item per master time table, checked when AvoidWeekTimeTable already
        /// contains it. Each item's Tag refers to that list so the handler knows which list to
        /// change.
        /// </summary>
        private void SetZeitplanZuordnenToolStripMenuItem(Class_Projekt Projekt, ToolStripMenuItem ZeitplanZuordnenToolStripMenuItem, WeekTimeTableList AvoidWeekTimeTable)
        {
            ZeitplanZuordnenToolStripMenuItem.DropDownItems.Clear();
            foreach (WeekTimeTable wtt in WeekTimeTableList.MasterList(Projekt))
            {
                ToolStripMenuItem Awt = (ToolStripMenuItem)ZeitplanZuordnenToolStripMenuItem.DropDownItems.Add(wtt.Bezeichnung);
                Awt.CheckOnClick = true;
                Awt.Tag = AvoidWeekTimeTable;
                if (AvoidWeekTimeTable.Contains(wtt))
                {
                    Awt.Checked = true;
                }
                // The handler is attached after the initial Checked value is set, so building the
                // menu adds nothing to the list.
                Awt.CheckStateChanged += Awt_CheckStateChanged;
            }
        }

        /// <summary>
        /// With CheckOnClick each click toggles the item. Checking adds the item text to the tagged
        /// list; unchecking removes it.
        /// </summary>
        private void Awt_CheckStateChanged(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
            WeekTimeTableList wttlist = (WeekTimeTableList)tsmi.Tag;
            if(tsmi.Checked)
            {
                wttlist.Add(tsmi.Text);
            }
            else
            {
                wttlist.Remove(tsmi.Text);
            }
        }

        private void ZeitplanBearbeitenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WeekTimeTable wtt = (WeekTimeTable)((ToolStripMenuItem)sender).Tag;
            wtt.Edit(this);
        }

        #endregion Zeitplan

        #region Vergleichstemplate

        /// <summary>
        /// Cancels closing while a template is marked, so the confirmation menu opened over the
        /// dropdown stays usable.
        /// </summary>
        private void VergleichsVorlageToolStripMenuItem_DropDown_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            if (this.vorlageLöschen != null)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// On right-click, marks the template item and opens the confirmation menu over the
        /// dropdown. The option key is the type prefix plus the item text; if the database has no
        /// such option, the mark is removed and nothing opens.
        /// </summary>
        private void Vorlage_MouseDown(object sender, MouseEventArgs e)
        {
            if (treeView_Main.SelectedNode.GetType() != typeof(Class_Projekt))
            {
                return;
            }
            Class_Projekt projekt = (Class_Projekt)treeView_Main.SelectedNode;

            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            vorlageLöschen = (ToolStripMenuItem)sender;
            string VergleichsTypTemplate = (this.vorlageLöschen.OwnerItem == this.vergleichsgrafikVorlageToolStripMenuItem) ? "<VergleichsgrafikTemplate>" : "<VergleichstabelleTemplate>";
            if (DB.DbGetOption(projekt, VergleichsTypTemplate + vorlageLöschen.Text) == string.Empty)
            {
                vorlageLöschen = null;
                return; // Diese Vorlage existiert nicht
            }

            // Centres the menu on the click point: item bounds plus mouse offset, minus half the
            // menu size, in the owning dropdown's coordinates.
            int x = vorlageLöschen.Bounds.X + e.X - (int)(this.contextMenuStrip_VergleichsVorlage.Width * 0.5);
            int y = vorlageLöschen.Bounds.Y + e.Y - (int)(this.contextMenuStrip_VergleichsVorlage.Height * 0.5);
            this.contextMenuStrip_VergleichsVorlage.Show((Control)vorlageLöschen.Owner, x, y);
        }

        /// <summary>
        /// The mark is cleared before Close, because otherwise the Closing handler would cancel the
        /// close.
        /// </summary>
        private void DeleteVorlageAbbrechenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (vorlageLöschen == null)
            {
                return;
            }
            ToolStripDropDown dd = (ToolStripDropDown)vorlageLöschen.Owner;
            vorlageLöschen = null;
            dd.Close();
        }

        /// <summary>
        /// Deletes the marked template's option, choosing the prefix by the owner dropdown's Name.
        /// It then clears the mark and closes in the same order as the cancel command.
        /// </summary>
        private void ToolStripMenuItem_DeleteVorlage_Click(object sender, EventArgs e)
        {
            if (treeView_Main.SelectedNode.GetType() != typeof(Class_Projekt))
            {
                return;
            }
            Class_Projekt projekt = (Class_Projekt)treeView_Main.SelectedNode;

            if (vorlageLöschen == null)
            {
                return;
            }
            if (vorlageLöschen.Owner.Name == "VergleichsgrafikTemplate")
            {
                DB.DbDeleteOption(projekt, "<VergleichsgrafikTemplate>" + this.vorlageLöschen.Text);
            }
            else
            {
                DB.DbDeleteOption(projekt, "<VergleichstabelleTemplate>" + this.vorlageLöschen.Text);
            }
            ToolStripDropDown dd = (ToolStripDropDown)vorlageLöschen.Owner;
            vorlageLöschen = null;
            dd.Close();
        }

        /// <summary>
        /// Opens a comparison table from a stored template. The option text is split at semicolons:
        /// field 0 is parsed as int, field 1 is passed as text, and fields 2 onward are channel
        /// IDs. Example: "5;X;12;13" gives IDs 12 and 13. Errors such as unparsable numbers are
        /// passed to Global.Debug.
        /// </summary>
        private void ProjektVergleichstabelleVorlage_Click(object sender, EventArgs e)
        {
            if (treeView_Main.SelectedNode.GetType() != typeof(Class_Projekt))
            {
                return;
            }
            Class_Projekt projekt = (Class_Projekt)treeView_Main.SelectedNode;

            bool VergleichAlleMesskanäle = false;
            try
            {
                Global.WaitCursor = true;

                string[] s = DB.DbGetOption(projekt, "<VergleichstabelleTemplate>" + ((ToolStripMenuItem)sender).Text).Split(';');
                List<long> mkIDlist = s.Skip(2).Select(l => long.Parse(l)).ToList<long>();
                // A missing option splits to one empty field, which also leaves no IDs. In that
                // case the list is rebuilt from the report composition whose Bezeichnung equals
                // the item text.
                if(mkIDlist.Count == 0)
                {
                    // Zugeordnete Messkanäle neu bilden
                    s = (new string[] {"5", "" } );
                    foreach (Report.MkComposition mkc in new Report.MKList(projekt, ""))
                    {
                        if(mkc.Bezeichnung != ((ToolStripMenuItem)sender).Text)
                        {
                            continue;
                        }
                        foreach(Report.MkMaster mkm in mkc.mkmList)
                        {
                            mkIDlist.Add(mkm.messkanal.ID);
                            if(mkm.master)
                            {
                                s[1] = mkm.messkanal.Bezeichnung;
                            }
                        }
                    }

                    // The all-channels flag is set only when the list was rebuilt and found
                    // channels.
                    VergleichAlleMesskanäle  = (mkIDlist.Count > 0);
                }

                Global.actionList.Add(language.Form_LogIt_Vergleichstabelle);
                // The action-list entry is present while the table form is constructed with name,
                // project, IDs and both leading fields.
                Form_Vergleichstabelle vtf = new Form_Vergleichstabelle(((ToolStripMenuItem)sender).Text, projekt, mkIDlist, int.Parse(s[0]), s[1], VergleichAlleMesskanäle);
                Global.actionList.Remove(language.Form_LogIt_Vergleichstabelle);
            }
            catch (Exception ex)
            {
                Global.Debug(ex);
            }
            finally
            {
                Global.WaitCursor = false;
            }
        }

        /// <summary>
        /// Constructs Form_Vergleichsgrafik with the project and the clicked template's name.
        /// </summary>
        private void ProjektVergleichsgrafikVorlage_Click(object sender, EventArgs e)
        {
            if (treeView_Main.SelectedNode.GetType() != typeof(Class_Projekt))
            {
                return;
            }
            Class_Projekt projekt = (Class_Projekt)treeView_Main.SelectedNode;

            new Form_Vergleichsgrafik(projekt, ((ToolStripMenuItem)sender).Text);
        }

        #endregion Vergleichstemplate

        private void DatenReduzierenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ReduzierenToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Packs the selected project's database with force set, under the wait cursor.
        /// </summary>
        private void DatenbankReduzierenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeView_Main.SelectedNode.GetType() != typeof(Class_Projekt))
            {
                return;
            }
            Class_Projekt projekt = (Class_Projekt)treeView_Main.SelectedNode;
            Global.WaitCursor = true;
            this.DBPack(projekt, true);
            Global.WaitCursor = false;
        }

        /// <summary>
        /// Stores the index back as months, the inverse of the mapping in the Datenbank dropdown:
        /// index 3 gives 36.
        /// </summary>
        private void ToolStripComboBox_DeleteOlderData_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (treeView_Main.SelectedNode.GetType() != typeof(Class_Projekt))
            {
                return;
            }
            Class_Projekt projekt = (Class_Projekt)treeView_Main.SelectedNode;

            // Mindestdauer in Monaten wird auf ganze Jahre erweitert.
            projekt.DeleteOlderDataTimespan = this.toolStripComboBox_DeleteOlderData.SelectedIndex * 12;
        }

        #region ArchivDatenbanken

        private void DatenReduzierenToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            this.ReduzierenToolStripMenuItem_Click(sender, e);
        }

        #endregion ArchivDatenbanken

        #region Messdaten

        private void DatenReduzierenToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.ReduzierenToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Applies the dialog's time correction to the module's stored data. The action-list text
        /// is built identically for Add and Remove so the same entry is removed.
        /// </summary>
        private void ZeitkorrekturDerMessdatenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!(this.treeView_Main.SelectedNode is Class_Modul))
            {
                return;
            }

            Class_Modul modul = (Class_Modul)this.treeView_Main.SelectedNode;
            Form_Messdatenzeitkorrektur form = new Form_Messdatenzeitkorrektur(modul);
            if (form.ShowDialog(this) == DialogResult.Cancel)
            {
                return;
            }
            Global.WaitCursor = true;
            Global.actionList.Add(language.Form_LogIt_Zeitkorrektur + " " + modul.FullSlashName);
            modul.ArchCscZeitkorrektur(form);
            Global.WaitCursor = false;
            Global.actionList.Remove(language.Form_LogIt_Zeitkorrektur + " " + modul.FullSlashName);
            this.progressBar_main.Value = 0;
        }

        /// <summary>
        /// Calls DbKillDoubles on the selected module; other node types are ignored.
        /// </summary>
        private void DatenbankpflegeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!(this.treeView_Main.SelectedNode is Class_Modul))
            {
                return;
            }
            Class_Modul modul = (Class_Modul)this.treeView_Main.SelectedNode;
            modul.DbKillDoubles();
        }

        #endregion Messdaten

        /// <summary>
        /// Calls DbBackup with its second argument true and beeps only when it reports success.
        /// </summary>
        private void BackupAnlegenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeView_Main.SelectedNode.GetType() != typeof(Class_Projekt))
            {
                return;
            }
            if (DbBackup((Class_Projekt)treeView_Main.SelectedNode, true))
            {
                Global.TTPBeep();
            }
        }

        /// <summary>
        /// Copies the project's .mdb under a new name and marks the copy as Archiv-DB. It then
        /// deletes log measurements up to the chosen start from the live project and adds the copy
        /// to the tree.
        /// </summary>
        private void ProjektdatenArchivierenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeView_Main.SelectedNode.GetType() != typeof(Class_Projekt))
            {
                MessageBox.Show(language.Form_LogIt_bitte_Projekt_selektieren, language.Form_LogIt_falsche_Selektion, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            Class_Projekt projekt = (Class_Projekt)treeView_Main.SelectedNode;

            // The name carries a timestamp to the minute. A second archive in the same minute
            // targets an existing file; File.Copy does not overwrite, throws, and the message is
            // shown.
            string neuerDatenbankName = projekt.Bezeichnung + "_Archiv_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm");
            // Default start is local midnight one month back, converted to UTC; the end stays at
            // DateTime.MaxValue with its input disabled.
            DateTime von = DateTime.Now.Date.AddMonths(-1).ToUniversalTime();
            DateTime bis = DateTime.MaxValue;
            if (Form_Zeitraum.ShowDialog(this, language.Langzeitarchivierugszeitraum, ref von, ref bis, ActiveTo: false) == DialogResult.Cancel)
            {
                return;
            }

            try
            {
                File.Copy(DB.Path + "\\GSL_" + projekt.Bezeichnung + ".mdb", DB.Path + "\\GSL_" + neuerDatenbankName + ".mdb");
                DB.DbSetOption(neuerDatenbankName, "Archiv-DB", true.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, language.Form_LogIt_Archivierung_fehlgeschlagen, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            Global.WaitCursor = true;
            ADODB.Command command = new ADODB.Command();
            command.ActiveConnection = (ADODB.Connection)projekt.Datenbank;
            // dateDiff in seconds from Zeitstempel to the parameter is >= 0 exactly when
            // Zeitstempel is at or before von, so those rows go while the archive copy keeps them.
            // The ? placeholder is bound by position to the one parameter.
            command.CommandText = "Delete from T_LogMessdaten where dateDiff(\"s\",Zeitstempel, ?) >= 0";
            command.CommandType = ADODB.CommandTypeEnum.adCmdText;
            command.Parameters.Append(command.CreateParameter("von", ADODB.DataTypeEnum.adDate, ADODB.ParameterDirectionEnum.adParamInput, 0, von));
            object parameters = Type.Missing;
            command.Execute(out object RecordsAffected, ref parameters, (int)ADODB.CommandTypeEnum.adCmdText);
            Global.WaitCursor = false;
            // RecordsAffected from Execute fills the <recordsAffected> placeholder.
            MessageBox.Show(language.Form_LogIt_Archivierung_angelegt.Replace("<recordsAffected>", RecordsAffected.ToString()), language.Form_LogIt_Statusmeldung);
            // Loads the new archive into the tree by its GSL_ file name, the same pattern used for
            // the copy.
            this.BuildProjectTreeNode("GSL_" + neuerDatenbankName + ".mdb");
        }
    }
}
