/*
 * Handles the main form's menu and combo-box events for project administration, plus a snapshot
 * export of the dataGridView_TTRE grid. Each project is an .mdb file named GSL_<project>.mdb in
 * DB.Path and a root Class_Projekt node in treeView_Main, with Class_Standort children that hold
 * Class_Modul nodes. dataGridView_Übersicht holds rows keyed by project name in column 0 and
 * location name in column 1, and it must be pruned whenever a project or location goes away.
 * Unloading a project follows a fixed order: remove it from Global.lvr, drop its messages, dispose
 * it, pause, and only then delete or rename its file. Restoring and importing both end with a
 * check for modules whose serial number is already placed elsewhere, and a conflict marks the
 * incoming project as inactive.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using ADODB;
using Microsoft.CSharp;
using PointD = System.Drawing.PointF;
using PointI = System.Drawing.Point;
using Excel = Microsoft.Office.Interop.Excel;
using JRO;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Pdf;
using SizeD = System.Drawing.SizeF;
using SizeI = System.Drawing.Size;
using Task = System.Threading.Tasks.Task;

namespace Seldarel.AlnoNex {
    public partial class Form_LogIt : Form {

        #region Sonstiges
        /// <summary>
        /// Appends one block to filePathName: a header line naming the grid's common prefix or the
        /// connection URL with the analysis time span, a line of column headers, and then two lines
        /// per grid row. Any exception is logged and shown in a message box instead of being
        /// rethrown.
        /// </summary>
        private void DoAnalyseSnapshot(string filePathName) {
            StreamWriter sw = null;
            // Captured once, so the end of the time span in the header is the moment the method
            // started.
            DateTime dt = DateTime.Now;

            try {
                string projektStandortBezeichnung = "";
                bool isSingleProjectStandortTTR = true;

                // Decides whether every row whose column 1 splits into at least three '/' parts
                // shares the same first two parts. Example: "P1/S1/TTR3" and "P1/S1/TTR7" keep the
                // flag true with prefix "P1/S1", while a later "P1/S2/x" clears it. Rows with
                // fewer parts are ignored, and if no row qualifies the flag stays true with an
                // empty prefix.
                foreach (DataGridViewRow dgvr in dataGridView_TTRE.Rows) {
                    string[] ttrName1 = dgvr.Cells[1].Value.ToString().Split('/');
                    if (ttrName1.Length < 3) continue;

                    if (projektStandortBezeichnung == "")
                        projektStandortBezeichnung = ttrName1[0] + "/" + ttrName1[1];

                    if (ttrName1[0] + "/" + ttrName1[1] != projektStandortBezeichnung) {
                        isSingleProjectStandortTTR = false;
                        break;
                    }
                }

                // Append mode lets successive snapshots pile up in the same file, each separated
                // by two blank lines.
                sw = new StreamWriter(filePathName, true);
                // The end time is shown as hh:mm:ss when it falls on the same local date as
                // AnalyseStart, otherwise as a full date and time. Example: a start at 10:00 and a
                // run at 10:05 on the same day give "… 10:00:00 - 10:05:00".
                if (isSingleProjectStandortTTR)
                    sw.WriteLine(Environment.NewLine + Environment.NewLine + projektStandortBezeichnung + ";" + ttr.AnalyseStart.ToLocalTime() + " - " +
                                 (dt.Date == ttr.AnalyseStart.ToLocalTime().Date ? dt.TimeOfDay.ToString("hh\\:mm\\:ss") : dt.ToString()));
                else
                    sw.WriteLine(Environment.NewLine + Environment.NewLine + ttr.COM.Url + ";" + ttr.AnalyseStart.ToLocalTime() + " - " +
                                 (dt.Date == ttr.AnalyseStart.ToLocalTime().Date ? dt.TimeOfDay.ToString("hh\\:mm\\:ss") : dt.ToString()));

                // Column 0 is left out of both the header and the data lines, and separators only
                // come before columns from index 2 on.
                for (int i = 1; i < dataGridView_TTRE.ColumnCount; i++) {
                    if (i > 1) sw.Write(";");
                    sw.Write(dataGridView_TTRE.Columns[i].HeaderText);
                }

                sw.WriteLine();

                foreach (DataGridViewRow dgvr in dataGridView_TTRE.Rows) {
                    string secondLine = "";
                    for (int i = 1; i < dgvr.Cells.Count; i++) {
                        // In single-prefix mode the prefix is already in the header, so column 1
                        // is cut down to its third part ("P1/S1/TTR3" becomes "TTR3"). Names with
                        // fewer parts are written whole.
                        if (isSingleProjectStandortTTR && i == 1) {
                            string[] ttrName = dgvr.Cells[1].Value.ToString().Split('/');
                            if (ttrName.Length < 3)
                                sw.Write(dgvr.Cells[1].Value.ToString());
                            else
                                sw.Write(ttrName[2]);
                            continue;
                        }

                        // The separator is written before the null and type checks, so a skipped
                        // cell still leaves an empty field and the later columns stay aligned with
                        // the header.
                        if (i > 1) {
                            sw.Write(";");
                            secondLine += ";";
                        }

                        if (dgvr.Cells[i] == null) continue;
                        if (dgvr.Cells[i].Value == null) continue;
                        // Cells that do not hold a string, such as numbers or images, come out as
                        // empty fields.
                        if (dgvr.Cells[i].Value.GetType() != typeof(string)) continue;
                        string value = (string) dgvr.Cells[i].Value;
                        // A cell holding two lines is split: the text before the first NewLine
                        // goes on the row's line, and the rest goes to secondLine. The +2 is the
                        // length of a two-character NewLine such as "\r\n". Example: "12.3\r\n4.5"
                        // writes "12.3" here and "4.5" on the second line. A value whose NewLine
                        // has nothing after it is written whole.
                        if (value.Contains(Environment.NewLine) && value.IndexOf(Environment.NewLine, StringComparison.Ordinal) + 2 < value.Length) {
                            sw.Write(value.Substring(0, value.IndexOf(Environment.NewLine, StringComparison.Ordinal)));
                            secondLine += value.Substring(value.IndexOf(Environment.NewLine, StringComparison.Ordinal) + 2);
                        }
                        else {
                            sw.Write(value);
                        }
                    }

                    // Every grid row yields two output lines; the second holds only separators
                    // when no cell had a second line.
                    sw.WriteLine();
                    sw.WriteLine(secondLine);
                }

                MessageBox.Show(language.Form_LogIt_TTRAnalyse_done.Replace("<filePathName>", filePathName));
            }
            catch (Exception ex) {
                Global.Debug(ex);
                MessageBox.Show(ex.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally {
                // Closing in finally releases the file even when writing failed, and an error from
                // Close itself is swallowed so it cannot replace the one already reported.
                try {
                    sw?.Close();
                }
                catch (Exception) {
                    // ignored
                }
            }
        }
        #endregion Sonstiges

        #region EventHandling
        /// <summary>
        /// Marking the wheel event as handled stops scrolling over the combo box from changing the
        /// selection, which would otherwise fire a device command.
        /// </summary>
        private void ComboBox_Befehl_MouseWheel(object sender, MouseEventArgs e) {
            ((HandledMouseEventArgs) e).Handled = true;
        }

        /// <summary>
        /// Selecting an entry runs it at once. Indices 0, 1, 2, 3, 7 and 16 have their own
        /// branches; every other index sends the string at the same index in sendCommand, so that
        /// array must follow the combo box's item order. The empty entries sit at indices handled
        /// by the branches.
        /// </summary>
        private void ComboBox_Befehl_SelectedIndexChanged(object sender, EventArgs e) {
            string[] sendCommand = { "", "", "", "", "NVP", "VER", "ERV", "", "NVW 6,0", "NVW 6,1", "NVW 6,2", "NVW 6,3", "NVW 6,4", "NVW 6,5", "NVW 6,6", "NVW 6,7", "RES" };

            // The button stays enabled while a command runs and is disabled again at the end of
            // the handler.
            button_Übertragung_abbrechen.Enabled = true;

            if (comboBox_Befehl.SelectedIndex == 0) //Modbus Parameter
            {
                // NV 2 and NV 8 are read as the dialog's starting values, and a stored address of
                // 0 is raised to 1 before it is shown.
                ttr.ReadNV(2, out ushort nv2);
                ttr.ReadNV(8, out ushort nv8);
                if (nv2 < 1)
                    nv2 = 1;
                Form_Modbusparameter f = new Form_Modbusparameter(nv2, nv8);

                if (f.ShowDialog(this) == DialogResult.Cancel) return;
                // The && means NV 8 is only written after the NV 2 write succeeded, and success is
                // reported only when both succeed.
                if (ttr.Send("NVW 2," + f.numericUpDown_Modbusadresse.Value, 2, false) && ttr.Send("NVW 8," + f.nv8, 2, false))
                    MessageBox.Show(language.Form_LogIt_Modbusparameter_erfolgreich);
                else
                    MessageBox.Show(language.Form_LogIt_Modbusparameter_fehlgeschlagen);
            }
            else if (comboBox_Befehl.SelectedIndex == 1) //TTR konfigurieren
            {
                // This is an exact type comparison, so a node of a type derived from
                // Class_Standort would be rejected as well.
                if (treeView_Main.SelectedNode.GetType() != typeof(Class_Standort)) {
                    MessageBox.Show(language.Form_LogIt_nur_Standort, language.Form_LogIt_falsche_Selektion, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                ((Class_Standort) treeView_Main.SelectedNode).TTRKonfigurationÜbertragen(ttr);
                // After the configuration is transferred, debug mode is switched on when either
                // the telegram or the analysis checkbox is checked.
                if (checkBox_Telegram.Checked || checkBox_Analyse.Checked)
                    ttr.SetDebugMode(true);
            }
            else if (comboBox_Befehl.SelectedIndex == 2) //TTR Konfiguration auslesen
                ttr.TTRKonfigurationLesen();
            else if (comboBox_Befehl.SelectedIndex == 3) //TTR RTC stellen
                ttr.SetRTC();
            else if (comboBox_Befehl.SelectedIndex == 7) //Modbustest
            {
                new Form_ModbusTester(ttr);
            }
            else if (comboBox_Befehl.SelectedIndex == 16) //TTR Reset
                ttr.Restart();
            else
                ttr.Send(sendCommand[comboBox_Befehl.SelectedIndex], 2);

            button_Übertragung_abbrechen.Enabled = false;
        }

        /// <summary>
        /// Only acts on a Class_Standort selection. When Form_TTRConfig returns OK, the
        /// configuration is transferred to the receiver's TTRUrl under a wait cursor. With
        /// Global.DirectLabelPrint set, a successful transfer is followed by printing labels for a
        /// module built from the receiver's name and serial number.
        /// </summary>
        public void TTRkonfigurierenToolStripMenuItem_Click(object sender, EventArgs e) {
            if (treeView_Main.SelectedNode.GetType() != typeof(Class_Standort)) return;

            Class_Standort standort = (Class_Standort) treeView_Main.SelectedNode;

            if (Form_TTRConfig.ShowDialog(standort) != DialogResult.OK) return;

            // Processes pending window messages so the form can repaint after the dialog before
            // the blocking transfer starts.
            Application.DoEvents();
            Global.WaitCursor = true;

            if (!standort.TTRKonfigurationÜbertragen(standort.Receiver.TTRUrl)) {
                // The wait cursor is cleared before the error box appears; the final assignment
                // clears it again on every other path.
                Global.WaitCursor = false;
                MessageBox.Show(language.Form_LogIt_Uebertragung_fehlgeschlagen, language.Form_LogIt_Konfigurationsfehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (Global.DirectLabelPrint)
                standort.PrintLabels(new Class_Repeatermodul(false, null, standort.Receiver.Bezeichnung, standort.Receiver.Seriennummer, 0));

            Global.WaitCursor = false;
        }

        private void LogdatenabfrageanalyseToolStripMenuItem_Click(object sender, EventArgs e) {
            if (treeView_Main.SelectedNode.GetType() != typeof(Class_Standort)) return;

            ((Class_Standort) treeView_Main.SelectedNode).Logdatenabfrageanalyse();
        }

        private void ProjektNeuToolStripMenuItem_Click(object sender, EventArgs e) {
            string projektName = "";
            // The name is limited to 50 characters and checked against Global.NameExclusionList by
            // the input box.
            if (InputBox.Show(language.Form_LogIt_Projekt_anlegen, language.Form_LogIt_Projekt_anlegen_Name, ref projektName, 50, Global.NameExclusionList) == DialogResult.Cancel) return;

            DoProjektNeu(projektName);
        }

        private void ErstellenDurchAuslesungAusDeltaRechnerToolStripMenuItem_Click(object sender, EventArgs e) {
            DoKonfigurationAuslesen(null);
        }

        /// <summary>
        /// A tree node is only added when DB.Create succeeds. The node is then looked up by the key
        /// projektName, which finds it only if Class_Projekt sets its Name to that string.
        /// </summary>
        private void DoProjektNeu(string projektName) {
            if (DB.Create(projektName)) {
                Class_Projekt p = new Class_Projekt(projektName, true);
                treeView_Main.Nodes.Add(p);

                treeView_Main.Nodes[projektName].ContextMenuStrip = contextMenuStrip_treeViewMain_Projekt;
                treeView_Main.Nodes[projektName].Checked = true;
            }
        }

        /// <summary>
        /// Removes a project for good. The checks come first: the node must be a project, must not
        /// be the placeholder project, and must be at level 0. Then the user confirms, and the
        /// project is unloaded before its database file is deleted.
        /// </summary>
        private void ProjektLoeschenToolStripMenuItem_Click(object sender, EventArgs e) {
            if (!(treeView_Main.SelectedNode is Class_Projekt)) return;
            Class_Projekt projekt = (Class_Projekt) treeView_Main.SelectedNode;

            if (projekt.Bezeichnung == language.UNKNOWN_PROJECT) {
                MessageBox.Show(language.Form_LogIt_Unknown_löschen.Replace("<UNKNOWN_PROJECT>", language.UNKNOWN_PROJECT), language.Form_LogIt_nicht_ausführbar, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (treeView_Main.SelectedNode.Level != 0) {
                // The message names the wrongly selected kind: a location for level 1, a module
                // for any other level.
                MessageBox.Show(language.Form_LogIt_Projekt_selektieren.Replace("<objekt>", treeView_Main.SelectedNode.Level == 1 ? language.Standort : language.Form_LogIt_Modul), language.Form_LogIt_falsche_Selektion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Button2 (Cancel) is the default, so pressing Enter does not delete.
            if (MessageBox.Show(language.Achtung_Projekt_löschen + " " + projekt.Bezeichnung + "!", language.Projekt_löschen,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Cancel) return;

            // Each location's polling and FTP polling are stopped before the project is disposed
            // and its file is deleted.
            Global.lvr.Remove(projekt);
            foreach (Class_Standort standort in projekt.Nodes) {
                standort.TTR.Poll = false;
                standort.TTR.FtpPollStop();
            }

            RemoveMeldungenFromList(projekt);
            projekt.Dispose();

            Thread.Sleep(500);

            try {
                // A failed delete is only reported and logged; the overview rows are removed
                // regardless.
                File.Delete(DB.Path + "\\GSL_" + projekt.Bezeichnung + ".mdb"); //löschen der DB	
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
                Global.Debug(ex);
            }

            // After Remove, index i holds the next row. If that row matches too, i-- together with
            // the loop's i++ makes the loop visit the same index again. Example: with rows A, A, B
            // and project A, the row at index 0 is removed twice and B stays. If the removed row
            // was the last one, i equals Count and the loop stops.
            for (int i = 0; i < dataGridView_Übersicht.Rows.Count; i++) {
                if (dataGridView_Übersicht.Rows[i].Cells[0].Value.ToString() != projekt.Bezeichnung) continue;
                dataGridView_Übersicht.Rows.Remove(dataGridView_Übersicht.Rows[i]);

                if (i == dataGridView_Übersicht.Rows.Count) break;
                if (dataGridView_Übersicht.Rows[i].Cells[0].Value.ToString() == projekt.Bezeichnung)
                    i--;
            }
        }

        private void DatenbankverzeichnisToolStripMenuItem_DropDownOpening(object sender, EventArgs e) {
            toolStripTextBox_Datenbankverzeichnis.Text = DB.Path;
            // The text box is read-only when the command line contains "DBPATH" in any letter
            // case. This includes the program's own path, since Environment.CommandLine contains
            // it.
            toolStripTextBox_Datenbankverzeichnis.ReadOnly = Environment.CommandLine.ToUpper().Contains("DBPATH");
        }

        /// <summary>
        /// Applies an edited path when the drop-down closes. An unchanged path does nothing. A
        /// changed one is saved under the registry option DB_PATH before the restart prompt, so
        /// cancelling the prompt keeps it stored while this session goes on with the old DB.Path.
        /// </summary>
        private void DatenbankverzeichnisToolStripMenuItem_DropDownClosed(object sender, EventArgs e) {
            Global.Debug("DB-Path = " + toolStripTextBox_Datenbankverzeichnis.Text, Global.DebugRegion.None);

            if (toolStripTextBox_Datenbankverzeichnis.Text == DB.Path) return;

            Global.Debug("Set DB-Path to " + toolStripTextBox_Datenbankverzeichnis.Text, Global.DebugRegion.None);
            Global.RegistrySetOption("DB_PATH", toolStripTextBox_Datenbankverzeichnis.Text);
            if (MessageBox.Show(language.NeustartErforderlich, language.NeustartErforderlichHeader, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel) return;

            // The window closes once the menu has (Mono is still closing it here), then Program starts the new copy.
            Global.Restart = Global.RestartForm.LogIt;
            // Global.Restart is set first so the restart target is already known when
            // EndApplication runs.
            BeginInvoke(new MethodInvoker(Global.EndApplication));
        }

        /// <summary>
        /// The chosen folder goes into the text box, and hiding the drop-down raises
        /// DropDownClosed, where the new path is applied.
        /// </summary>
        private void ToolStripTextBox_Datenbankverzeichnis_DoubleClick(object sender, EventArgs e) {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog {
                SelectedPath = DB.Path,
                ShowNewFolderButton = true,
                Description = language.DbPathDialog
            };

            if (folderBrowserDialog.ShowDialog(this) == DialogResult.Cancel) return;

            toolStripTextBox_Datenbankverzeichnis.Text = folderBrowserDialog.SelectedPath;
            datenbankverzeichnisToolStripMenuItem.HideDropDown();
        }

        /// <summary>
        /// Enter closes the drop-down and so applies the typed path through DropDownClosed.
        /// </summary>
        private void ToolStripTextBox_Datenbankverzeichnis_KeyPress(object sender, KeyPressEventArgs e) {
            if (e.KeyChar != '\r') return;
            datenbankverzeichnisToolStripMenuItem.HideDropDown();
        }

        /// <summary>
        /// Restores archived databases. Each selected file keeps its name with the archive prefix
        /// replaced by "GSL_". If a file with that name exists and the user confirms, the loaded
        /// project is unloaded and the file deleted before the move. The restored database's
        /// Ausgelagert option is reset, the tree node is built, and placement conflicts are
        /// checked.
        /// </summary>
        private void EinlagernToolStripMenuItem_Click(object sender, EventArgs e) {
            Connection connection = new ConnectionClass();

            openFileDialog_Einlagerung.InitialDirectory = DB.Path;
            openFileDialog_Einlagerung.Filter = "PriroRo DB|" + language.Form_LogIt_Ausgelagert + "_*.mdb";
            openFileDialog_Einlagerung.FileName = language.Form_LogIt_Ausgelagert + "_.mdb";

            if (openFileDialog_Einlagerung.ShowDialog() == DialogResult.Cancel) return;

            foreach (string fileName in openFileDialog_Einlagerung.FileNames) {
                FileInfo fileInfo = new FileInfo(fileName);
                string newFileName = fileInfo.Name.Replace(language.Form_LogIt_Ausgelagert + "_", "GSL_");
                if (File.Exists(DB.Path + "\\" + newFileName)) {
                    if (MessageBox.Show(language.Form_LogIt_DB_existiert_bereits.Replace("<filename>", newFileName), language.Form_LogIt_Überschreiben_bestätigen,
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel) continue;
                    // Substring(4, Length - 8) strips the four characters "GSL_" and the four of
                    // ".mdb". Example: "GSL_Halle.mdb" (13 characters) gives Substring(4, 5) =
                    // "Halle".
                    if (treeView_Main.Nodes[newFileName.Substring(4, newFileName.Length - 8)] is Class_Projekt geladenesProjekt) {
                        Global.lvr.Remove(geladenesProjekt);
                        foreach (Class_Standort geladenerStandort in geladenesProjekt.Nodes) {
                            geladenerStandort.TTR.Poll = false;
                            geladenerStandort.TTR.FtpPollStop();
                        }

                        RemoveMeldungenFromList(geladenesProjekt);
                        geladenesProjekt.Dispose();
                        Thread.Sleep(500);
                    }

                    File.Delete(DB.Path + "\\" + newFileName);
                    FillTreeView_Main(true);
                }

                try {
                    // A failed move skips only this file; the remaining selected files are still
                    // processed.
                    fileInfo.MoveTo(DB.Path + "\\" + newFileName);
                }
                catch (Exception ex) {
                    MessageBox.Show(ex.Message, language.Form_LogIt_Einlagerung_fehlgeschlagen);
                    continue;
                }

                // After a successful MoveTo, the FileInfo refers to the moved file, so
                // fileInfo.Name is the same as newFileName here.
                string projektname = newFileName.Substring(4, fileInfo.Name.Length - 8);
                DB.DbOpen(connection, projektname);
                // The connection is closed before the tree node is built and opened again
                // afterwards for the conflict check.
                DB.DbSetOption(connection, "Ausgelagert", false.ToString());
                connection.Close();

                Thread.Sleep(200);

                Class_Projekt projekt = BuildProjectTreeNode(newFileName);

                DB.DbOpen(connection, projektname);

                // The check runs unless the stored Aktiv option equals "False". Placed modules are
                // compared by serial number, skipping TCheck data modules and matches in the same
                // project and location. A match in the placeholder project loses its placement
                // there. Any other match shows a warning, stores Aktiv as "False" in this database
                // and ends the check for this file.
                bool doppeltPlatziert = false;
                if (DB.DbGetOption(connection, "Aktiv") != false.ToString())
                    try {
                        foreach (Class_Standort standort in projekt.Nodes) {
                            foreach (Class_Modul modul in standort.Nodes) {
                                if (!modul.Platziert) continue;
                                if (modul.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL && ((Class_TCheckModul) modul).IsDataModul) continue;
                                if (!IstSeriennummerPlatziert(modul.Seriennummer, out Class_Modul componentModul)) continue;
                                if (componentModul.Standort.Projekt.Bezeichnung == modul.Standort.Projekt.Bezeichnung &&
                                    componentModul.Standort.Bezeichnung == modul.Standort.Bezeichnung) continue;
                                if (componentModul.Standort.Projekt.Bezeichnung == language.UNKNOWN_PROJECT)
                                    componentModul.SetPlatziert(false, false);
                                else {
                                    MessageBox.Show(language.Form_LogIt_Module_doppelt_platziert.Replace("<projektBezeichnung>", projektname), language.Form_LogIt_Konflikt_Module_doppelt_platziert, MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                                    DB.DbSetOption(connection, "Aktiv", false.ToString());
                                    doppeltPlatziert = true;
                                    break;
                                }
                            }

                            if (doppeltPlatziert) break;
                        }
                    }
                    catch (Exception exception) {
                        // Exceptions during the check are only logged, so the remaining files and
                        // the final tree refresh still run.
                        Global.Debug(exception);
                    }
            }

            // Checking State avoids closing a connection that was never opened, for example when
            // every selected file was skipped.
            if (connection.State == (int) ObjectStateEnum.adStateOpen)
                connection.Close();

            FillTreeView_Main(true);
        }

        /// <summary>
        /// Archives the selected project. Its Ausgelagert option is set, it is unloaded, and
        /// GSL_&lt;name&gt;.mdb is renamed with the archive prefix, adding a numeric suffix if the
        /// plain archive name is taken. Finally its overview rows are removed. Any exception is
        /// only logged.
        /// </summary>
        private void AuslagernToolStripMenuItem_Click(object sender, EventArgs e) {
            try {
                if (!(treeView_Main.SelectedNode is Class_Projekt)) {
                    MessageBox.Show(language.Form_LogIt_Projekt_selektieren.Replace("<objekt>", treeView_Main.SelectedNode.Level == 1 ? language.Standort : language.Form_LogIt_Modul), language.Form_LogIt_falsche_Selektion,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                Class_Projekt projekt = (Class_Projekt) treeView_Main.SelectedNode;

                if (projekt.Bezeichnung == language.UNKNOWN_PROJECT) {
                    MessageBox.Show(language.Form_LogIt_Unknown_auslagern.Replace("<UNKNOWN_PROJECT>", language.UNKNOWN_PROJECT), language.Form_LogIt_Vorgangsabbruch, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                Connection connection = new ConnectionClass();

                if (DB.DbOpen(connection, treeView_Main.SelectedNode)) {
                    DB.DbSetOption(connection, "Ausgelagert", true.ToString());
                    connection.Close();
                }

                RemoveMeldungenFromList(projekt);
                Global.lvr.Remove(projekt);
                projekt.Dispose();

                Thread.Sleep(500);

                int k;
                if (File.Exists(DB.Path + "\\" + language.Form_LogIt_Ausgelagert + "_" + projekt.Bezeichnung + ".mdb"))
                {
                    // Finds the smallest free suffix k starting at 1. Example: if the plain name
                    // and "_1" both exist, k becomes 2.
                    for (k = 1; File.Exists(DB.Path + "\\" + language.Form_LogIt_Ausgelagert + "_" + projekt.Bezeichnung + "_" + k + ".mdb"); k++)
                    { }

                    // Up to ten move attempts. Setting i to 0 on success ends the loop, failures
                    // before the last one sleep 500 ms (nine sleeps, 4.5 s at most), and only the
                    // final failure is shown to the user.
                    for (int i = 10; i > 0; i--)
                    {
                        try
                        {
                            File.Move(DB.Path + "\\" + "GSL_" + projekt.Bezeichnung + ".mdb", DB.Path + "\\" + language.Form_LogIt_Ausgelagert + "_" + projekt.Bezeichnung + "_" + k + ".mdb");
                            i = 0;
                        }
                        catch (Exception ex)
                        {
                            Global.Debug(ex);
                            if (i > 1)
                                Thread.Sleep(500);
                            else
                                MessageBox.Show(ex.Message, language.Form_LogIt_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                else
                {
                    try
                    {
                        // Without a name clash there is a single attempt, and a failure is only
                        // logged.
                        File.Move(DB.Path + "\\" + "GSL_" + projekt.Bezeichnung + ".mdb", DB.Path + "\\" + language.Form_LogIt_Ausgelagert + "_" + projekt.Bezeichnung + ".mdb");
                    }
                    catch (Exception ex)
                    {
                        Global.Debug(ex);
                    }
                }

                for (int i = 0; i < dataGridView_Übersicht.Rows.Count; i++) {
                    if (dataGridView_Übersicht.Rows[i].Cells[0].Value.ToString() != projekt.Bezeichnung) continue;
                    dataGridView_Übersicht.Rows.Remove(dataGridView_Übersicht.Rows[i]);

                    if (i == dataGridView_Übersicht.Rows.Count) break;
                    if (dataGridView_Übersicht.Rows[i].Cells[0].Value.ToString() == projekt.Bezeichnung)
                        i--;
                }
            }
            catch (Exception exception) {
                Global.Debug(exception);
            }
        }

        private void ExportFürDenAlnoNexAnalyzerToolStripMenuItem_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// Imports GSL_*.mdb files. Each one is copied into DB.Path (overwriting only after
        /// confirmation), passed through DB.Update, built into a tree node and checked for modules
        /// already placed elsewhere. The tree is rebuilt once after all files are done.
        /// </summary>
        private void ImportierenToolStripMenuItem_Click(object sender, EventArgs e) {
            openFileDialog_DB_Import.Multiselect = true;
            openFileDialog_DB_Import.Filter = "PriroRo DB|GSL_*.mdb";
            if (openFileDialog_DB_Import.ShowDialog() == DialogResult.Cancel) return;

            foreach (string fileName in openFileDialog_DB_Import.FileNames) {
                FileInfo csvFile = new FileInfo(fileName);

                if (File.Exists(DB.Path + "\\" + csvFile.Name)) {
                    if (MessageBox.Show(language.Form_LogIt_DB_existiert_bereits.Replace("<filename>", csvFile.Name), language.Form_LogIt_Überschreiben_bestätigen,
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel) continue;
                }

                try {
                    // The overwrite flag is true because the user has already confirmed when the
                    // target existed.
                    csvFile.CopyTo(DB.Path + "\\" + csvFile.Name, true);
                }
                catch (Exception exception) {
                    MessageBox.Show(exception.Message, language.Form_LogIt_Import_fehlgeschlagen);
                    continue;
                }

                if (!DB.Update(DB.Path + "\\" + csvFile.Name)) {
                    MessageBox.Show(language.Form_LogIt_Import_fehlgeschlagen);
                    continue;
                }

                Class_Projekt projekt = BuildProjectTreeNode(csvFile.Name);
                // return rather than continue: a null node stops all remaining files and skips the
                // final tree refresh.
                if (projekt == null) return;

                string projektname = csvFile.Name.Substring(4, csvFile.Name.Length - 8);

                bool doppeltPlatziert = false;
                // Same rule as in the restore handler: any stored Aktiv value other than "False"
                // counts as active. Poll is switched off on every location this loop visits, but a
                // conflict break leaves the remaining locations unvisited.
                if (DB.DbGetOption(projekt, "Aktiv") != false.ToString())
                    foreach (Class_Standort standort in projekt.Nodes) {
                        standort.TTR.Poll = false;

                        foreach (Class_Modul modul in standort.Nodes) {
                            if (!modul.Platziert) continue;
                            if (modul.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL && ((Class_TCheckModul) modul).IsDataModul) continue;
                            if (!IstSeriennummerPlatziert(modul.Seriennummer, out Class_Modul componentModul)) continue;
                            if (componentModul.Standort.Projekt.Bezeichnung == modul.Standort.Projekt.Bezeichnung &&
                                componentModul.Standort.Bezeichnung == modul.Standort.Bezeichnung) continue;
                            if (componentModul.Standort.Projekt.Bezeichnung == language.UNKNOWN_PROJECT)
                                componentModul.SetPlatziert(false, false);
                            else {
                                MessageBox.Show(language.Form_LogIt_Module_doppelt_platziert.Replace("<projektBezeichnung>", projektname), language.Form_LogIt_Konflikt_Module_doppelt_platziert, MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                                // Here the option is written through the overload taking the
                                // project name, not an open connection.
                                DB.DbSetOption(projektname, "Aktiv", false.ToString());
                                doppeltPlatziert = true;
                                break;
                            }
                        }

                        if (doppeltPlatziert) break;
                    }
            }

            FillTreeView_Main(true);
        }

        private void StandortNeuToolStripMenuItem_Click(object sender, EventArgs e) {
            if (treeView_Main.SelectedNode.GetType() != typeof(Class_Projekt)) {
                MessageBox.Show(language.Form_LogIt_bitte_Projekt_selektieren, language.Form_LogIt_falsche_Selektion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            string standortname = "";
            // The name starts empty and is passed by reference for StandortNeu to fill in.
            Class_Standort.StandortNeu(this, (Class_Projekt) treeView_Main.SelectedNode, ref standortname, true);
        }

        private void StandortUmbenennenToolStripMenuItem_Click(object sender, EventArgs e) {
            if (treeView_Main.SelectedNode.GetType() != typeof(Class_Standort)) {
                MessageBox.Show(language.Form_LogIt_Modul_Standort_selektieren, language.Form_LogIt_falsche_Selektion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Class_Standort standort = (Class_Standort) treeView_Main.SelectedNode;
            string standortbezeichnung = standort.Bezeichnung;

            if (InputBox.Show(language.Form_LogIt_Standort_umbenennen, language.Form_LogIt_Standort_umbenennen_neue_Bezeichnung, ref standortbezeichnung, 50,
                    Global.NameExclusionList) == DialogResult.Cancel) return;
            // Name, Bezeichnung and Text are set to the same string so that key lookups, the
            // stored name and the displayed label agree.
            standort.Name = standort.Bezeichnung = standort.Text = standortbezeichnung;
            standort.UpdateDB("Bezeichnung", standortbezeichnung);

            UpdateÜbersicht(standort);
        }

        private void StandortLoeschenToolStripMenuItem_Click(object sender, EventArgs e) {
            if (treeView_Main.SelectedNode.GetType() != typeof(Class_Standort)) {
                MessageBox.Show(language.Form_LogIt_Modul_Standort_selektieren, language.Form_LogIt_falsche_Selektion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The project and location names are read before Delete so the overview rows can still
            // be found afterwards.
            Class_Standort standort = (Class_Standort) treeView_Main.SelectedNode;
            string projektBezeichnung = standort.Projekt.Bezeichnung;
            string standortbezeichnung = standort.Bezeichnung;

            standort.Delete();
            RemoveÜbersicht(projektBezeichnung, standortbezeichnung);
        }

        /// <summary>
        /// Uses the same removal loop as project deletion, but a row must match on both project
        /// (column 0) and location (column 1).
        /// </summary>
        private void RemoveÜbersicht(string Projektbezeichnung, string Standortbezeichnung) {
            for (int i = 0; i < dataGridView_Übersicht.Rows.Count; i++) {
                if (dataGridView_Übersicht.Rows[i].Cells[0].Value.ToString() != Projektbezeichnung ||
                    dataGridView_Übersicht.Rows[i].Cells[1].Value.ToString() != Standortbezeichnung) continue;
                dataGridView_Übersicht.Rows.Remove(dataGridView_Übersicht.Rows[i]);

                if (i == dataGridView_Übersicht.Rows.Count) break;
                if (dataGridView_Übersicht.Rows[i].Cells[0].Value.ToString() == Projektbezeichnung && dataGridView_Übersicht.Rows[i].Cells[1].Value.ToString() == Standortbezeichnung)
                    i--;
            }
        }

        private void BeendenToolStripMenuItem_Click(object sender, EventArgs e) {
            Global.EndApplication();
        }

        //Info - Dialog aufrufen
        private void HelpToolStripMenuItem_Click(object sender, EventArgs e) {
            Form_AboutBox aboutBox = new Form_AboutBox();

            // The radio revision is fetched first and appended only when the firmware version read
            // succeeds; otherwise TTPVersion is not set.
            string radioFirmwareRevision = Global.TTP.GetRadioFirmwareRevision();

            if (Global.TTP.ReadFirmwareVersionTTP(out string ver))
                aboutBox.TTPVersion = ver + " " + radioFirmwareRevision;

            aboutBox.ShowDialog();
        }

        /// <summary>
        /// Comparison for sorting split CSV lines. Arrays with fewer than two fields sort after all
        /// others and count as equal among themselves. The rest are ordered by field 1 followed by
        /// field 0, compared with string.CompareTo. Example: ["a","B"] versus ["b","A"] compares
        /// "Ba" with "Ab", so the second array sorts first.
        /// </summary>
        private static int CscImportSort(string[] scvLine1, string[] scvLine2) {
            if (scvLine1.Length < 2) {
                return scvLine2.Length < 2 ? 0 : 1;
            }
            
            if (scvLine2.Length < 2) {
                return -1;
            }

            return (scvLine1[1] + scvLine1[0]).CompareTo(scvLine2[1] + scvLine2[0]);
        }

        private void SpeicherkarteEinlesenToolStripMenuItem_Click(object sender, EventArgs e) {
            // The false argument marks a normal read, unlike the initial read below, which passes
            // true.
            SpeicherkarteEinlesen(false);
        }

        private void InitialeinlesungToolStripMenuItem_Click(object sender, EventArgs e) {
            SpeicherkarteEinlesen(true);
        }
        #endregion EventHandling
    }
}
