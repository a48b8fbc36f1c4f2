/*
 * Menu handlers for the main LogIt form. The largest one registers a new module at the selected
 * site. It reads the module's serial number, type, configuration and texts over the inductive
 * interface through Global.TTP. It then lets the user finish the setup in Form_NewModul, writes
 * the settings back and saves the module into the tree and the overview grid. The other handlers
 * rename or delete tree nodes and filter or re-sort the rows of dataGridView_Übersicht. They also
 * build the comparison table and graph from the selected rows, collect modules for moving, and
 * save display and carpet-plot choices with Global.RegistrySetOption. Every grid-based handler
 * reads the project name from cell 0 and the module ID from cell 12. Deletion also matches the
 * site in cell 1 and the serial number in cell 2.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using ADODB;

namespace Seldarel.AlnoNex
{
    public partial class Form_LogIt : Form
    {
        #region Menü Neue_Abfrage
        //--------------------------------
        //--------------------------------
        // Menu "Neue_Abfrage" / "New_request"
        //--------------------------------
        //--------------------------------
        private void NeuAbfrageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Starts at 0 and is passed by ref to every TTP call. After the first successful read,
            // the code below uses it as the connected module's serial number, for the type lookup,
            // the duplicate check and every later read or write.
            UInt32 Seriennummer = 0;
            // Receives the word at address 8. It is decoded further down as the packed start date
            // and is rewritten if it does not form a valid date.
            ushort DummyConfig;
            // Both Use_Default flags are passed by ref to the dialog, which may clear them. When a
            // flag is false, the text already read from the module is kept instead of sending a
            // new one.
            bool Use_DefaultInfo = true;
            bool Use_DefaultUseInfo = true;
            // Stays true unless the serial number is already placed at a site in a real project.
            // In that case the new module is created as not placed.
            bool Placed = true;

            // Modules can only be added under a site node. Any other selected node type shows an
            // error and stops before the module is touched.
            if (treeView_Main.SelectedNode.GetType() != typeof(Class_Standort))
            {
                MessageBox.Show(language.Form_LogIt_Standort_selektieren, language.Form_LogIt_nur_Standort_Modul_hinzufügen, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Class_Standort standort = (Class_Standort)treeView_Main.SelectedNode;

            // A false result aborts here, before the menu items are disabled, so nothing has to be
            // restored.
            if (!Form_Press_GO.GetGo("")) return;
            // Both entry points stay disabled for the whole operation so the user cannot start a
            // second registration meanwhile. Every return below re-enables them.
            neuAbfrageToolStripMenuItem.Enabled = false;
            modulAnlegenAbfrageToolStripMenuItem.Enabled = false;

            bool binaryModeActive;
            // A failure here is only reported and the operation continues. The binaryModeActive
            // value from this call is passed to every following TTP read and write.
            if (!Class_Modul.SetFunkkanal(out binaryModeActive))
            {
                MessageBox.Show(language.Korrektur_StandardSendekanal_Fehler, language.Form_LogIt_Kommunikationsprobleme, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // The first read over the inductive interface. If it fails, no module is reachable, so
            // the LED goes red while the modal message is shown and then back to green.
            if (!Global.TTP.ReadNV(0, 8, out DummyConfig, ref Seriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, binaryModeActive))
            {
                Global.TTP.SetLED(Class_TTP.LEDSTATE.RED, 15000);
                MessageBox.Show(language.Form_LogIt_Modulinduktivverbindung, language.Form_LogIt_Kommunikationsprobleme, MessageBoxButtons.OK, MessageBoxIcon.Error);
                neuAbfrageToolStripMenuItem.Enabled = true;
                modulAnlegenAbfrageToolStripMenuItem.Enabled = true;
                Global.TTP.SetLED(Class_TTP.LEDSTATE.GREEN, 15000);
                return;
            }

            // Status and counter modules are refused unless the program was started with
            // SUPPORTDIGCNT somewhere on its command line. The ToUpper call makes that check
            // case-insensitive.
            Class_Modul.MODULTYP ModulTyp = Class_Modul.GetModulTyp(Seriennummer);
            if (ModulTyp == Class_Modul.MODULTYP.STATUSMODUL || ModulTyp == Class_Modul.MODULTYP.ZÄHLERMODUL)
            {
                if (!Environment.CommandLine.ToUpper().Contains("SUPPORTDIGCNT"))
                {
                    Global.TTP.SetLED(Class_TTP.LEDSTATE.RED, 15000);
                    MessageBox.Show(language.ModuleTypeNotSupported + Environment.NewLine + language.ContactTechnicalSupport, language.ModuleTypeNotSupported, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    neuAbfrageToolStripMenuItem.Enabled = true;
                    modulAnlegenAbfrageToolStripMenuItem.Enabled = true;
                    Global.TTP.SetLED(Class_TTP.LEDSTATE.GREEN, 15000);
                    return;
                }
            }

            // Serial numbers must be unique within one site. Placement at other sites is handled
            // later by IstSeriennummerPlatziert.
            foreach (Class_Modul m in standort.Nodes)
            {
                if (m.Seriennummer == Seriennummer)
                {
                    MessageBox.Show(language.Form_LogIt_Modul_existiert_bereits_Standort, language.Form_LogIt_Doppelte_Modulinstanzierung, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    neuAbfrageToolStripMenuItem.Enabled = true;
                    modulAnlegenAbfrageToolStripMenuItem.Enabled = true;
                    return;
                }
            }

            ushort Konfiguration_Anwendung, Konfiguration_Log, Konfiguration_ADC, Sendezeit_NachtHigh, Sendezeit_NachtLow;
            // Fills the application, log, ADC and night send-time words that are passed to the
            // dialog and later written back. On failure the method just re-enables the menu and
            // returns, without a message of its own.
            if (!Class_Mixedsignalmodul.GetMixedSignalModulKonfiguration(ref Seriennummer, binaryModeActive, out Konfiguration_Anwendung, out Konfiguration_Log, out Konfiguration_ADC, out Sendezeit_NachtHigh, out Sendezeit_NachtLow, false, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE))
            {
                neuAbfrageToolStripMenuItem.Enabled = true;
                modulAnlegenAbfrageToolStripMenuItem.Enabled = true;
                return;
            }

            //--------------------------------
            // Alarm- und Zusatztexte für TTL-Block lesen
            //--------------------------------
            string[] Texte = new string[2] { "", "" };
            // The alarm and extra texts are read only for module types that have them.
            // Mixed-signal modules qualify only when bit 0x8000 of the application configuration
            // is set. Counter modules reach this point only when SUPPORTDIGCNT is given. For all
            // other types both texts stay empty strings.
            if (ModulTyp == Class_Modul.MODULTYP.TEMPERATURLOGMODUL || ModulTyp == Class_Modul.MODULTYP.SENSORAKTORMODUL || (ModulTyp == Class_Modul.MODULTYP.MIXEDSIGNALMODUL && ((Konfiguration_Anwendung & 0x8000) != 0) || ModulTyp == Class_Modul.MODULTYP.ZÄHLERMODUL))
            {
                Texte = TTLBlockingReadZusatzText(Seriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE);
            }

            ushort Uhrzeit;
            // Reads address 5. The code writes the send interval to the same address after the
            // dialog.
            if (!Global.TTP.ReadNV(0, 5, out Uhrzeit, ref Seriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, binaryModeActive))
            {
                MessageBox.Show(language.Form_LogIt_Modulinduktivverbindung, language.Form_LogIt_Kommunikationsprobleme, MessageBoxButtons.OK, MessageBoxIcon.Error);
                neuAbfrageToolStripMenuItem.Enabled = true;
                modulAnlegenAbfrageToolStripMenuItem.Enabled = true;
                return;
            }
            // Keeps the high byte of the value read and replaces the low byte with 18. For
            // example, 0x0A07 becomes 0x0A12.
            Uhrzeit = (ushort)((Uhrzeit & 0xFF00) + 18);
            Form_NewModul FormAddModul = new Form_NewModul(standort);
            string Bezeichnung;
            // The site's FullPath is split on backslashes, and its first two parts are joined with
            // a slash as the dialog caption. A site under project P named S gives "P/S". The
            // dialog returns the name, the two text flags and an AddPattern holding the chosen
            // settings.
            if (FormAddModul.ShowAddNew(this, standort.FullPath.Split('\\')[0] + "/" + standort.FullPath.Split('\\')[1], Seriennummer, out Bezeichnung, Texte, ref Use_DefaultInfo, ref Use_DefaultUseInfo, Konfiguration_Anwendung, Konfiguration_Log, Konfiguration_ADC, Sendezeit_NachtHigh, Sendezeit_NachtLow, Uhrzeit, out ModulPattern AddPattern) == DialogResult.Cancel)
            {
                neuAbfrageToolStripMenuItem.Enabled = true;
                modulAnlegenAbfrageToolStripMenuItem.Enabled = true;
                return;
            }

            // A second GO prompt after the dialog. Declining it leaves the module untouched and
            // creates nothing.
            if (!Form_Press_GO.GetGo(""))
            {
                neuAbfrageToolStripMenuItem.Enabled = true;
                modulAnlegenAbfrageToolStripMenuItem.Enabled = true;
                return;
            }

            // If the serial number is already placed elsewhere and that module belongs to the
            // unknown project, it is marked unplaced and saved first, and the new module then
            // counts as placed. For any other project the user is only warned, and the new module
            // is created with Platziert false.
            if (IstSeriennummerPlatziert(Seriennummer, out Class_Modul Unplaced))
            {
                if (Unplaced.Standort.Projekt.Bezeichnung == language.UNKNOWN_PROJECT)
                {
                    Unplaced.Platziert = false;
                    if (!Unplaced.Save()) // umbuchen
                    {
                        MessageBox.Show(language.Form_LogIt_Deplatzierung_fehlgeschlagen + "\n\r" + language.Form_LogIt_Vorgangsabbruch, language.Form_LogIt_Datenbankfehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        neuAbfrageToolStripMenuItem.Enabled = true;
                        modulAnlegenAbfrageToolStripMenuItem.Enabled = true;
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(language.Form_LogIt_platziert_Auslesewarnung.Replace("<seriennummer>", Class_Modul.SeriennummerToString(Seriennummer)).Replace("<projekt>", Unplaced.Standort.Projekt.Bezeichnung).Replace("<standort>", Unplaced.Standort.Bezeichnung), language.Form_LogIt_platziert_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Placed = false;
                }
            }

            // The wait cursor stays on during the slow writes to the device and is turned off just
            // before saving.
            Global.WaitCursor = true;
            Class_Modul modul = Class_Modul.NewModul(Seriennummer, standort, Bezeichnung, true, new EventHandler(ModulNode_doParameterFailed), null, true);
            // Copies the settings chosen in the dialog onto the new module. SetModulKonfiguration,
            // the analog mode and the archive send times below all read from AddPattern.
            AddPattern.CopyTo(modul);

            modul.Platziert = Placed;
            modul.ModulzusatzInfo = "";

            modul.Binary_Mode = binaryModeActive;

            // The firmware version is taken only when the read succeeds. Otherwise
            // mFirmwareversion stays as NewModul left it.
            if (Global.TTP.ReadFirmwareVersionModul(ref Seriennummer, out string _firmwareversion, out bool isLZRSW, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, binaryModeActive))
                modul.mFirmwareversion = _firmwareversion;

            ////////////////////////////////
            // Allgemeine Einstellungen schreiben
            ////////////////////////////////
            Global.TTP.SetLED(Class_TTP.LEDSTATE.ORANGE, 15000);
            // The LED is set to orange while writing. A failed send-interval write is reported but
            // does not stop the registration.
            if(!Global.TTP.WriteNV(modul.Sendeintervall, (byte)5, ref Seriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, binaryModeActive))
            {
                MessageBox.Show(language.Form_LogIt_schreibe_Sendeintervall_fail, language.Form_LogIt_Sendeintervall, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }


            // Counter modules are set up as loggers, which can make the IsLogger check after
            // saving set the module's clock.
            if (ModulTyp == Class_Modul.MODULTYP.ZÄHLERMODUL)
                ((Class_Zählermodul)modul).IsLogger = true;

            ////////////////////////////////
            // Spezielle Einstellungen schreiben
            ////////////////////////////////
            try
            {
                // Unpacks the address-8 word as year offset × 512 + month × 32 + day. For example,
                // 2663 splits into year offset 5, month 3 and day 7, giving year 2005. An invalid
                // month or day makes the DateTime constructor throw, which leads to the catch
                // block.
                modul.Startdatum = new DateTime(2000 + DummyConfig / 512, (DummyConfig % 512) / 32, DummyConfig % 32);
            }
            catch
            {
                // Packs today's UTC date the same way and writes it to address 8. It then writes 0
                // to address 9 and uses today as the start date, so the module and the database
                // agree from now on.
                ushort NewTime = (ushort)(DateTime.UtcNow.Day + DateTime.UtcNow.Month * 32 + (DateTime.UtcNow.Year - 2000) * 512);
                Global.TTP.WriteNV(NewTime, 8, ref Seriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, binaryModeActive);
                Global.TTP.WriteNV((UInt16)(0), 9, ref Seriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, binaryModeActive);
                modul.Startdatum = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day);
            }

            // Only analog modules get the mode chosen in the dialog.
            if (ModulTyp == Class_Modul.MODULTYP.ANALOGMODUL)
            {
                ((Class_Analogmodul)modul).SetAnalogmodulmodus(AddPattern.Analogmodus);
            }

            // If the configuration cannot be written, the registration stops. The menu is
            // re-enabled and TTPSignalState(false) is signalled.
            if (!modul.SetModulKonfiguration(Konfiguration_Anwendung, AddPattern.Anwendungskonfiguration, AddPattern.Logkonfiguration, AddPattern.Archivsendezeit[0], AddPattern.Archivsendezeit[1]))
            {
                neuAbfrageToolStripMenuItem.Enabled = true;
                modulAnlegenAbfrageToolStripMenuItem.Enabled = true;
                Global.TTPSignalState(false);
                return;
            }

            // With the default flag set, the info text sent to the module is
            // "project/site/module", for example "P/S/M1". Otherwise the module keeps its existing
            // text, which is only copied into ModulzusatzInfo.
            if (Use_DefaultInfo)
            {
                string ZusatzInfo = modul.Standort.Projekt.Bezeichnung+"/"+modul.Standort.Bezeichnung+"/"+modul.Bezeichnung;
                if (!modul.SendInfoText(ZusatzInfo, true))
                {
                    MessageBox.Show(language.Form_LogIt_Übertragung_Zusatzinformationen_fehlgeschlagen, language.Form_LogIt_Status_Zusatzinformationen, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                modul.ModulzusatzInfo = Texte[0];
            }
            // Same choice for the user text: either send what the user typed in the dialog, or
            // keep the text already read from the module.
            if (Use_DefaultUseInfo)
            {
                if (!modul.SendUserText(FormAddModul.textBox_Benutzerinfo.Text, true))
                {
                    MessageBox.Show(language.Form_LogIt_Übertragung_Benutzerinformationen_fehlgeschlagen, language.Form_LogIt_Status_Benutzerinformationen, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                modul.ModulUserInfo = Texte[1];
            }


            // Sensor/actuator modules also have their control parameters read over the inductive
            // interface.
            if (ModulTyp == Class_Modul.MODULTYP.SENSORAKTORMODUL)
            {
                ((Class_Sensoraktormodul)modul).ReadRegelparameter(out double sollwert, out double hysterese, out double pgain, out double igain, out int gain, out int offset, out ushort sekunden, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE);
            }

            Global.WaitCursor = false;
            // The module is saved only after all device writes. UpdateÜbersicht then adds or
            // refreshes its overview row, and the new node is selected and expanded.
            modul.SaveAll();
            UpdateÜbersicht(modul);
            treeView_Main.SelectedNode = modul;
            modul.Expand();
            if (modul.IsLogger)
                modul.SetRTC();
            SetModulRun(false);

            // The options word at address 0 is read last, after all writes, and stored only if the
            // read succeeds.
            if (Global.TTP.ReadNV(0, 0, out ushort Options, ref Seriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, binaryModeActive))
            {
                modul.Optionen = Options;
            }

            neuAbfrageToolStripMenuItem.Enabled = true;
            modulAnlegenAbfrageToolStripMenuItem.Enabled = true;
        }

        private void UmbenennenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Handles a selected module or a selected measuring channel. Any other selection only
            // shows an error.
            if (treeView_Main.SelectedNode as Class_Modul is Class_Modul modul)
            {
                string NewPrompt = modul.Bezeichnung;
                // The new name is limited to 50 characters and checked against
                // Global.NameExclusionList. Cancel leaves everything unchanged.
                if (InputBox.Show(language.Form_LogIt_Modul_umbenennen, language.Form_LogIt_Modul_umbenennen_neue_Bezeichnung, ref NewPrompt, 50, Global.NameExclusionList) == DialogResult.Cancel)
                {
                    return;
                }

                // The name is copied into Bezeichnung, the node text and the node name, so that
                // the tree, lookups by name and the database stay in step. UpdateÜbersicht then
                // refreshes the grid row.
                modul.Bezeichnung = NewPrompt;
                modul.Text = NewPrompt;
                modul.Name = NewPrompt;
                modul.Save();
                UpdateÜbersicht(modul);
            }
            else if(treeView_Main.SelectedNode as Class_Messkanal is Class_Messkanal kanal)
            {
                string NewPrompt = kanal.Bezeichnung;
                if (InputBox.Show(language.Form_LogIt_Messkanal_umbenennen, language.Form_LogIt_Modul_umbenennen_neue_Bezeichnung, ref NewPrompt, 50, Global.NameExclusionList) == DialogResult.Cancel)
                {
                    return;
                }

                // Channel names must be unique within their module. On a clash, Retry calls this
                // handler again from the start, and Cancel simply returns.
                foreach (Class_Messkanal k in kanal.Modul.Nodes)
                {
                    if(k.Bezeichnung == NewPrompt)
                    {
                        if (MessageBox.Show(language.Form_LogIt_Messkanal_umbenennen_andere_Bezeichnung.Replace("<bezeichnung>", NewPrompt), language.Form_LogIt_Messkanal_umbenennen_eindeutig, MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning) == DialogResult.Retry)
                        {
                            UmbenennenToolStripMenuItem_Click(sender, e);
                        }
                        return;
                    }
                }
                kanal.Bezeichnung = NewPrompt;
                kanal.Save();
            }
            else
            {
                MessageBox.Show(language.Form_LogIt_Modul_selektieren + " / " + language.Form_LogIt_Messkanal_selektieren, language.Form_LogIt_falsche_Selektion, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ModulLoeschenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Tree depth 0 is the project, 1 the site and 2 the module, so only a depth-2 node can
            // be deleted.
            if (treeView_Main.SelectedNode.Level != 2)
            {
                MessageBox.Show(language.Form_LogIt_Modul_selektieren, language.Form_LogIt_falsche_Selektion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The site is captured before Delete so that it can be selected once the module node
            // is gone.
            Class_Modul modul = (Class_Modul)treeView_Main.SelectedNode;
            Class_Standort stndort = modul.Standort;
            if (MessageBox.Show(language.Form_LogIt_Modul_löschen.Replace("<bezeichnung>", modul.Bezeichnung), language.Form_LogIt_löschen_bestätigen, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
            {
                return;
            }
            modul.Delete();
            treeView_Main.SelectedNode = stndort;
            // Removes the first grid row whose project, site and serial-number cells match the
            // deleted module, then stops.
            for (int row = 0; row < dataGridView_Übersicht.Rows.Count; row++)
            {
                if (dataGridView_Übersicht.Rows[row].Cells[0].Value.ToString() == modul.Standort.Projekt.Bezeichnung && dataGridView_Übersicht.Rows[row].Cells[1].Value.ToString() == modul.Standort.Bezeichnung && dataGridView_Übersicht.Rows[row].Cells[2].Value.ToString() == modul.SeriennummerToString(false))
                {
                    dataGridView_Übersicht.Rows.Remove(dataGridView_Übersicht.Rows[row]);
                    return;
                }
            }
        }
        #endregion


        #region Menü Anzeige
        //--------------------------------
        //--------------------------------
        // Menu "Anzeige" / "Display"
        //--------------------------------
        //--------------------------------
        private void UnbekanntToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The check state is toggled here by hand. All rows belonging to both the unknown
            // project and the unknown site are then shown or hidden to match it.
            unbekanntToolStripMenuItem.Checked = !unbekanntToolStripMenuItem.Checked;
            foreach (DataGridViewRow row in dataGridView_Übersicht.Rows)
            {
                if (row.Cells[0].Value.ToString() == language.UNKNOWN_PROJECT && row.Cells[1].Value.ToString() == language.UNKNOWN_SITE)
                {
                    row.Visible = unbekanntToolStripMenuItem.Checked;
                }
            }

            //sort again
            if (dataGridView_Übersicht.SortOrder == SortOrder.Ascending)
            {
                dataGridView_Übersicht.Sort(dataGridView_Übersicht.SortedColumn, ListSortDirection.Ascending);
            }
            if (dataGridView_Übersicht.SortOrder == SortOrder.Descending)
            {
                dataGridView_Übersicht.Sort(dataGridView_Übersicht.SortedColumn, ListSortDirection.Descending);
            }

            // The filter state is stored in the registry and restored from there. If the
            // statistics tab is open, its data is rebuilt with the new filter.
            Global.RegistrySetOption(Global.RegKey.LAST_SELECTED_UNKNOWN_FILTER, unbekanntToolStripMenuItem.Checked.ToString());
            if (tabControl_Main.SelectedTab == tabControl_Main.TabPages["tabPage_Statistik"])
            {
                RestartStatistic();
            }
        }

        private void NuraufgeklapptToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Unlike the placed filter below, this handler does not toggle the check mark. It
            // stores the current state and refreshes the grid.
            Global.RegistrySetOption(Global.RegKey.LAST_SELECTED_EXPANDED_FILTER, nuraufgeklapptToolStripMenuItem.Checked.ToString());
            ÜbersichtsfilterAktuallisieren();
        }
        private void AnzeigeÜbersichtPlatziertToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Toggled by hand before saving, so the registry and the refresh both see the new
            // state.
            AnzeigeÜbersichtPlatziertToolStripMenuItem.Checked = !AnzeigeÜbersichtPlatziertToolStripMenuItem.Checked;
            Global.RegistrySetOption(Global.RegKey.LAST_SELECTED_PLACED_FILTER, AnzeigeÜbersichtPlatziertToolStripMenuItem.Checked.ToString());
            ÜbersichtsfilterAktuallisieren();
        }
        /// <summary>
        /// Gathers every module below every top-level node and refreshes each module's grid row.
        /// The false argument is passed for every row. The sort is then reapplied, and the
        /// statistics are restarted when that tab is visible.
        /// </summary>
        private void ÜbersichtsfilterAktuallisieren()
        {
            System.Collections.Generic.List<Class_Modul> Modules = new System.Collections.Generic.List<Class_Modul>();
            foreach (TreeNode projekt in treeView_Main.Nodes)
            {
                Class_Modul.FillChildModules(projekt,Modules);
            }
            foreach (Class_Modul modul in Modules)
            {
                UpdateÜbersicht(modul, false);
            }

            //sort again
            if (dataGridView_Übersicht.SortOrder == SortOrder.Ascending)
            {
                dataGridView_Übersicht.Sort(dataGridView_Übersicht.SortedColumn, ListSortDirection.Ascending);
            }
            if (dataGridView_Übersicht.SortOrder == SortOrder.Descending)
            {
                dataGridView_Übersicht.Sort(dataGridView_Übersicht.SortedColumn, ListSortDirection.Descending);
            }

            if (tabControl_Main.SelectedTab == tabControl_Main.TabPages["tabPage_Statistik"])
            {
                RestartStatistic();
            }
        }

        /// <summary>
        /// Shared handler for the module-group filter items. Only modules whose group name appears
        /// as a substring of the item's text are refreshed. The state is stored under a key built
        /// from that text, for example item "X" gives LAST_SELECTED_MODULGROUP_X_FILTER.
        /// </summary>
        private void Stammdatenfilter_CheckedChanged(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;

            System.Collections.Generic.List<Class_Modul> Modules = new System.Collections.Generic.List<Class_Modul>();
            foreach (TreeNode projekt in treeView_Main.Nodes)
            {
                Class_Modul.FillChildModules(projekt, Modules);
            }
            foreach (Class_Modul modul in Modules)
            {
                if (item.Text.Contains(modul.Modulgruppenbezeichnung))
                {
                    UpdateÜbersicht(modul,false);
                }
            }

            if (dataGridView_Übersicht.SortOrder == SortOrder.Ascending)
            {
                dataGridView_Übersicht.Sort(dataGridView_Übersicht.SortedColumn, ListSortDirection.Ascending);
            }
            if (dataGridView_Übersicht.SortOrder == SortOrder.Descending)
            {
                dataGridView_Übersicht.Sort(dataGridView_Übersicht.SortedColumn, ListSortDirection.Descending);
            }

            Global.RegistrySetOption("LAST_SELECTED_MODULGROUP_<modulgroup>_FILTER".Replace("<modulgroup>", item.Text), item.Checked.ToString());
            if (tabControl_Main.SelectedTab == tabControl_Main.TabPages["tabPage_Statistik"])
            {
                RestartStatistic();
            }

        }

        private void AnzeigeToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // The comparison table is enabled only when Form_Vergleichstabelle.IsAllOneProject
            // returns true for the selected rows. The language box is synced with the current
            // culture each time the menu opens.
            vergleichstabelleToolStripMenuItem.Enabled = Form_Vergleichstabelle.IsAllOneProject(dataGridView_Übersicht.SelectedRows);
            toolStripComboBox_Sprache.SelectedIndex = Global.CurrentCultureIndex;
        }

        private void ToolStripComboBox_Sprache_TextChanged(object sender, EventArgs e)
        {
            Global.CurrentCultureIndex = toolStripComboBox_Sprache.SelectedIndex;
        }

        private void ToolStripComboBox_Boost_TextChanged(object sender, EventArgs e)
        {
            Global.BoostModeIndex = toolStripComboBox_Boost.SelectedIndex;
        }

        private void VergleichstabelleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Zeitfenster starts at 0 rather than int.MaxValue, so GetVergleichsKanal always shows
            // the channel dialog with its time-window and master-channel options.
            int Zeitfenster = 0;
            string Master = "";
            System.Collections.Generic.List<string> KanalNamen = GetVergleichsKanal(ref Zeitfenster, ref Master);
            if (KanalNamen == null)
            {
                return;
            }
            Global.WaitCursor = true;
            // The action name is listed in Global.actionList only while the table form is being
            // built.
            Global.actionList.Add(language.Form_LogIt_Vergleichstabelle);
            new Form_Vergleichstabelle(dataGridView_Übersicht.SelectedRows, treeView_Main, KanalNamen, Zeitfenster, Master);
            Global.actionList.Remove(language.Form_LogIt_Vergleichstabelle);
            Global.WaitCursor = false;
            return;
        }

        private void VergleichsgrafikToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The short overload passes int.MaxValue, so the selection dialog appears only when
            // more than one channel name is found.
            System.Collections.Generic.List<string> KanalNamen = GetVergleichsKanal();
            if (KanalNamen == null)
            {
                return;
            }
            Form_Vergleichsgrafik fv = new Form_Vergleichsgrafik();
            Recordset rsMessdaten = new RecordsetClass();
            Global.WaitCursor = true;
            System.Collections.Generic.List<Class_Messkanal> Kanäle = new System.Collections.Generic.List<Class_Messkanal>();
            foreach (System.Windows.Forms.DataGridViewRow mRow in dataGridView_Übersicht.SelectedRows)
            {
                // Cell 12 holds the module ID, which is looked up under the project named in cell
                // 0. Rows with a non-numeric ID are skipped. A module without a database stops the
                // scan of all remaining rows.
                if (int.TryParse(mRow.Cells[12].Value.ToString(), out int Modul_ID))
                {
                    Class_Modul modul = Class_Modul.GetModul(treeView_Main, mRow.Cells[0].Value.ToString(), Modul_ID);
                    if (modul.Datenbank == null) break;
                    foreach (Class_Messkanal messkanal in modul.Messkanäle)
                    {
                        if (KanalNamen.Contains(messkanal.Bezeichnung))
                        {
                            Kanäle.Add(messkanal);
                            // At most 20 channels can be compared. When the list first passes 20,
                            // the message is shown once and both loops stop.
                            if (Kanäle.Count > 20)
                            {
                                if (Kanäle.Count == 21)
                                {
                                    MessageBox.Show(language.Form_LogIt_max_20_Messkanaele, language.Form_LogIt_zu_viele_Module_selektiert, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                break;
                            }
                        }
                    }
                    if (Kanäle.Count > 20) break;
                }
            }
            for (int kanalnummer = 0; kanalnummer < Kanäle.Count; kanalnummer++)
            {
                // Loads each channel's log values. When a boost date is set, DateDiff("s",
                // Zeitstempel, date) <= 0 keeps only rows stamped at or after that date.
                // DateTime.MinValue means no date filter.
                string SQL = "T_LogMessdaten where KanalID = " + Kanäle[kanalnummer].ID.ToString();
                DateTime Zeitpunkt = Global.BoostModeDate;
                if (Zeitpunkt != DateTime.MinValue)
                {
                    SQL += " AND (DateDiff(\"s\",[Zeitstempel], '" + Zeitpunkt.ToString() + "') <= 0)";
                }
                // Stops at the first channel whose data cannot be opened. The channels already
                // added are still shown.
                if (!DB.RsOpen(Kanäle[kanalnummer].Datenbank, rsMessdaten, SQL))
                {
                    break;
                }
                fv.InitEinheit(Kanäle[kanalnummer].Einheit);
                fv.AddKanalWerte(Kanäle, kanalnummer, rsMessdaten);
                fv.SetGraphInfo(Kanäle[kanalnummer]);
                // Progress grows evenly per channel. With 4 channels it goes 25, 50, 75, 100, and
                // it is reset to 0 afterwards.
                Global.SetProgressBar((100.0 / Kanäle.Count) *(kanalnummer+1));
            }
            Global.SetProgressBar(0);
            Global.WaitCursor = false;
            fv.Show();
            // The one recordset was reused for every channel. Closing it may fail, for example
            // when nothing was opened, and that error is ignored.
            try
            {
                rsMessdaten.Close();
            }
            catch { }
        }

        private System.Collections.Generic.List<string> GetVergleichsKanal()
        {
            // int.MaxValue marks "no time window requested" for the full overload.
            int Zeitfenster = int.MaxValue;
            string Master = "";
            return GetVergleichsKanal(ref Zeitfenster, ref Master);
        }
        /// <summary>
        /// Returns null when nothing is selected or the dialog is cancelled. It may also return an
        /// empty list when no visible row yields a module.
        /// </summary>
        private System.Collections.Generic.List<string> GetVergleichsKanal(ref int Zeitfenster, ref string MasterChannel)
        {
            System.Collections.Generic.Dictionary<string, Class_Messkanal.EINHEIT> GemeinsameKanäleUnit = new System.Collections.Generic.Dictionary<string, Class_Messkanal.EINHEIT>();
            System.Collections.Generic.List<string> GemeinsameKanäleName = new System.Collections.Generic.List<string>();

            if (dataGridView_Übersicht.SelectedRows.Count < 1)
            {
                MessageBox.Show(language.Form_LogIt_Sensor_selektieren, language.Form_LogIt_zu_wenige_Module_selektiert, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            // Selected rows that are hidden by a filter are deselected and ignored, so they affect
            // neither the channel list nor later processing of the selection.
            foreach (DataGridViewRow mRow in dataGridView_Übersicht.SelectedRows)
            {
                if (!mRow.Visible)
                {
                    mRow.Selected = false;
                    continue;
                }
                if (int.TryParse(mRow.Cells[12].Value.ToString(), out int Modul_ID))
                {
                    Class_Modul modul = Class_Modul.GetModul(treeView_Main, mRow.Cells[0].Value.ToString(), Modul_ID);
                    foreach (Class_Messkanal messkanal in modul.Messkanäle)
                    {
                        // Collects every distinct channel name across the selected modules, not
                        // only the names they share. For a name seen more than once, the unit of
                        // the first channel wins.
                        if (!GemeinsameKanäleUnit.ContainsKey(messkanal.Bezeichnung))
                        {
                            GemeinsameKanäleUnit.Add(messkanal.Bezeichnung, messkanal.Einheit);
                        }
                        if (!GemeinsameKanäleName.Contains(messkanal.Bezeichnung)) GemeinsameKanäleName.Add(messkanal.Bezeichnung);
                    }
                }
            }
            // The dialog is skipped only for a single channel name with no time window requested.
            // When a time window was requested, the dialog's time-window and master-channel
            // options are enabled, and its results are written back through the ref parameters.
            if (GemeinsameKanäleName.Count > 1 || Zeitfenster != Int32.MaxValue)
            {
                Form_SelectDisplayChannel fv = new Form_SelectDisplayChannel(GemeinsameKanäleUnit, Zeitfenster != Int32.MaxValue, Zeitfenster != Int32.MaxValue);
                if (fv.ShowDialog(this) == DialogResult.Cancel)
                {
                    return null;
                }
                GemeinsameKanäleName = new System.Collections.Generic.List<string>(fv.Selected);
                MasterChannel = fv.MasterChannel;
                Zeitfenster = fv.Zeitfenster;
            }
            return GemeinsameKanäleName;
        }

        //--------------------------------
        //--------------------------------
        // Menu "Tools"
        //--------------------------------
        //--------------------------------
        private void VerschiebenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Drawing.Point mousePos = Global.FormMousePos;
            // Shows a five-second hint beside the mouse. The offsets move it 244 pixels left and
            // 16 down.
            toolTip_Main.Show(language.Form_LogIt_MoveSites, this, mousePos.X - 244, mousePos.Y + 16, 5000);

            //--------------------------------
            // Zu Verschiebende Module ermitteln 
            // (Sollten alle selektierten Module aus einem Projekt in ein anderes 
            //  Projekt verschoben werden, so stehen die Standortnamen bereits 
            //  fest - die entsprechenden Einträge in der Modulverschiebungsliste 
            //  werden gleich mit verarbeitet.)
            //--------------------------------
            ModulVerschiebungsListe.Clear();
            // Only visible selected rows with a numeric ID in cell 12 are added. The list is
            // cleared first, so it reflects just this selection, and the handler itself does not
            // move anything.
            foreach (DataGridViewRow mRow in dataGridView_Übersicht.SelectedRows)
            {
                if (!mRow.Visible)
                {
                    mRow.Selected = false;
                    continue;
                }
                if (int.TryParse(mRow.Cells[12].Value.ToString(), out int Modul_ID))
                {
                    ModulVerschiebungsListe.Add(Class_Modul.GetModul(treeView_Main, mRow.Cells[0].Value.ToString(), Modul_ID));
                }
            }
        }

        private void GradFahrenheitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // After switching the unit, the alarm messages, the grid and both the graph and the
            // table are refreshed.
            Global.Fahrenheit = gradFahrenheitToolStripMenuItem.Checked;
            ChangeTemeratureinheitAlarmMeldung();
            UpdateÜbersicht();
            ShowGraphTable(ShowTab.Both);
        }

        private void CarpetPlotToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The click toggles what the setting holds (Mono does not check an item with a drop-down on click).
            carpetPlotToolStripMenuItem.Checked = Global.RegistryGetOption(Global.RegKey.LAST_SELECTED_CARPET_PLOT) != true.ToString();
            Global.RegistrySetOption(Global.RegKey.LAST_SELECTED_CARPET_PLOT, carpetPlotToolStripMenuItem.Checked.ToString());
            // The tab-change handler is called directly so that the current tab is rebuilt for the
            // new carpet-plot setting before the graph is redrawn.
            TabControl_Main_SelectedIndexChanged(sender, e);
            ShowGraphTable(ShowTab.Graph, true);
        }

        private void AnzeigenskalaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Picking a scale type always turns the carpet plot on and stores that.
            carpetPlotToolStripMenuItem.Checked = true;
            Global.RegistrySetOption(Global.RegKey.LAST_SELECTED_CARPET_PLOT, carpetPlotToolStripMenuItem.Checked.ToString());
            TabControl_Main_SelectedIndexChanged(sender, e);
            // The two scale items behave as a pair: the clicked one is checked and the other
            // cleared. The registry is written only when the choice actually changes.
            if (!anzeigenskalaToolStripMenuItem.Checked)
            {
                grenzwertskalaToolStripMenuItem.Checked = false;
                anzeigenskalaToolStripMenuItem.Checked = true;
                Global.RegistrySetOption(Global.RegKey.LAST_SELECTED_CARPET_PLOT_TYPE, "Anzeigenskala");
            }
            ShowGraphTable(ShowTab.Graph, true);
        }

        private void GrenzwertskalaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            carpetPlotToolStripMenuItem.Checked = true;
            Global.RegistrySetOption(Global.RegKey.LAST_SELECTED_CARPET_PLOT, carpetPlotToolStripMenuItem.Checked.ToString());
            TabControl_Main_SelectedIndexChanged(sender, e);
            if (!grenzwertskalaToolStripMenuItem.Checked)
            {
                anzeigenskalaToolStripMenuItem.Checked = false;
                grenzwertskalaToolStripMenuItem.Checked = true;
                Global.RegistrySetOption(Global.RegKey.LAST_SELECTED_CARPET_PLOT_TYPE, "Grenzwertskala");
            }
            ShowGraphTable(ShowTab.Graph, true);
        }

        private void ToolStripComboBox_CarpetSharpen_SelectedIndexChanged(object sender, EventArgs e)
        {
            carpetPlotToolStripMenuItem.Checked = true;
            Global.RegistrySetOption(Global.RegKey.LAST_SELECTED_CARPET_PLOT, carpetPlotToolStripMenuItem.Checked.ToString());
            TabControl_Main_SelectedIndexChanged(sender, e);
            // Changing the sharpening always switches to the limit-value scale and stores both
            // that type and the selected index. The drop-down is then closed.
            anzeigenskalaToolStripMenuItem.Checked = false;
            grenzwertskalaToolStripMenuItem.Checked = true;
            Global.RegistrySetOption(Global.RegKey.LAST_SELECTED_CARPET_PLOT_TYPE, "Grenzwertskala");
            Global.RegistrySetOption(Global.RegKey.LAST_SELECTED_CARPET_SHARPEN, toolStripComboBox_CarpetSharpen.SelectedIndex.ToString());
            anzeigeToolStripMenuItem.HideDropDown();
            ShowGraphTable(ShowTab.Graph, true);
        }

        private void ZeigeStammdatenToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            Global.RegistrySetOption(Global.RegKey.LAST_SELECTED_ZEIGE_STAMMDATEN, ZeigeStammdatenToolStripMenuItem.Checked.ToString());
            // Each top-level node is treated as a project. Its master-data site node is attached
            // to or detached from the tree to match the check state. Projects without such a site
            // are left alone.
            foreach (Class_Projekt projekt in treeView_Main.Nodes)
            {
                if (projekt.Stammdatenstandort != null)
                {
                    if (ZeigeStammdatenToolStripMenuItem.Checked)
                    {
                        projekt.Nodes.Add(projekt.Stammdatenstandort);
                    }
                    else
                    {
                        projekt.Nodes.Remove(projekt.Stammdatenstandort);
                    }
                }
            }
        }
        #endregion
    }

}
