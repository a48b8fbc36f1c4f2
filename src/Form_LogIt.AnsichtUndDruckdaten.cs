/*
 * Turns the form's table, overview and message grids into views and printable page texts, and
 * keeps the live table and chart up to date. A background worker's completion handler binds the
 * shared Tabellenansicht row list to the table grid. RenewVisibleScreen either adds a single new
 * measurement to that list and to the chart, or schedules a full redraw through
 * timer_renewVisibleScreen. Three print builders each set the shared fontSize field and return one
 * string per page, starting a new page once a line counter passes its limit.
 * MeldungGehendVorhanden pairs an incoming message with a later outgoing one so the message
 * printout can mark it.
 */
using Seldarel.AlnoNex;
using PdfSharp.Drawing;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Cursors = System.Windows.Forms.Cursors;
using Font = System.Drawing.Font;
using Point = System.Drawing.Point;

namespace Seldarel.AlnoNex
{
    public partial class Form_LogIt : Form
    {
        /// <summary>
        /// Completion handler of the table worker. The tab's title is removed from
        /// Global.actionList before the cancel check, so it is removed on both paths. A cancelled
        /// run resets the progress bar and clears lastShownMesskanal, the same reset that
        /// forceGraphRedraw performs in RenewVisibleScreen.
        /// </summary>
        private void BackgroundShowTable_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Global.actionList.Remove(tabControl_Main.TabPages["tabPage_Tabelle"].Text);
            if (e.Cancelled)
            {
                Global.SetProgressBar(0);
                lastShownMesskanal = null;
                return;
            }
            try
            {
                // RenewVisibleScreen inserts new rows at index 0, so index 0 holds the row it
                // added last. An empty list stores DateTime.MinValue instead.
                if (Tabellenansicht.Count > 0)
                    Class_Tabelle_Row.LastTimestamp = Tabellenansicht[0].Messzeitpunkt;
                else
                    Class_Tabelle_Row.LastTimestamp = DateTime.MinValue;

                // The worker's result must be a Class_Messkanal. Any other type throws here, and
                // the catch below logs it, so the grid keeps its old binding.
                Class_Messkanal m = (Class_Messkanal)e.Result;
                // A new BindingSource is created on every completion, which rebinds the grid to
                // the current contents of Tabellenansicht.
                dataGridView_Tabellenansicht.DataSource = new BindingSource(Tabellenansicht, null);
                Class_Tabelle_Row.SetColumns(dataGridView_Tabellenansicht, m, manupulationsprüfungToolStripMenuItem.Checked);
                // The row count is shown only while the table tab is selected, so the status text
                // of another tab is not overwritten.
                if (tabControl_Main.SelectedTab == tabControl_Main.TabPages["tabPage_Tabelle"])
                    toolStripStatusLabel_Infos.Text = dataGridView_Tabellenansicht.Rows.Count.ToString() + " " + language.Messwerte;
            }
            catch (Exception ex) { Global.Debug(ex); }
            // Runs after the catch as well, so the progress bar is cleared even when binding
            // failed.
            Global.SetProgressBar(0);
        }

        /// <summary>
        /// Builds the table printout as page strings. With fewer than two selected rows it walks
        /// every grid row inside von..bis (both ends inclusive) and applies the optional filters.
        /// With two or more selected rows it prints only those rows and ignores both the date range
        /// and the filters.
        /// </summary>
        private string[] LogDataFromGrid(DateTime von, DateTime bis, bool grenzwertüberschreitungen, bool bemerkungen)
        {
            fontSize = 10;
            List<string> result = new List<string>();
            // Resource strings hold a literal backslash-t, which is replaced by a real tab. The
            // manipulation menu item chooses the headline variant, matching the extra column added
            // per row below.
            string header = manupulationsprüfungToolStripMenuItem.Checked ? language.Form_LogIt_logDataFromGrid_Headline_Manipul.Replace("\\t", "\t") + "\n\r\n\r" : language.Form_LogIt_logDataFromGrid_Headline.Replace("\\t", "\t") + "\n\r\n\r";
            string zusatzInfo = "";
            // Expects the selected tree node to be a channel. Its module supplies the serial
            // number and the optional extra info in the page heading.
            Class_Messkanal m = (Class_Messkanal)treeView_Main.SelectedNode;
            if (m.Modul.ModulzusatzInfo != "")
                zusatzInfo = language.Form_LogIt_Modulzusatzinfo + ": " + m.Modul.ModulzusatzInfo + "\n\r";
            string infotext = language.Form_LogIt_Seriennummer + ": " + Class_Modul.SeriennummerToString(m.Modul.Seriennummer) + "\n\r"
                                + language.Form_LogIt_Modulpfad + ": " + treeView_Main.SelectedNode.FullPath + "\n\r"
                                + zusatzInfo + "\n\r" + header;
            // The first page starts at 4 instead of 0, so it holds fewer data lines than later
            // pages. Later pages start at 0 after their header.
            byte Zeilenzähler = 4;
            if (dataGridView_Tabellenansicht.SelectedRows.Count < 2)
            {
                foreach (DataGridViewRow row in dataGridView_Tabellenansicht.Rows)
                {
                    // The timestamp cell must hold a DateTime, because the unboxing cast throws on
                    // any other type.
                    if ((DateTime)row.Cells["TabCol_Timestamp"].Value < von || (DateTime)row.Cells["TabCol_Timestamp"].Value > bis)
                        continue;

                    // With either filter on, a row is kept if it matches any enabled filter.
                    // Example: with both filters on, a row that exceeds a limit but has no remark
                    // is still printed.
                    if (grenzwertüberschreitungen | bemerkungen)
                    {
                        bool skip = true;
                        if (grenzwertüberschreitungen && (bool)row.Cells["TabCol_Grenzwert"].Value)
                            skip = false;
                        if (bemerkungen && (string)row.Cells["TabCol_Bemerkung"].Value != "")
                            skip = false;
                        if (skip)
                            continue;
                    }

                    // Each line holds the timestamp, four spaces, the value padded to 10, the
                    // limit flag padded to 12 and, only with the manipulation check on, the
                    // manipulated flag. Lines end with "\n\r".
                    infotext += row.Cells["TabCol_Timestamp"].Value.ToString() + "    "
                                + row.Cells["TabCol_Messwert"].Value.ToString().PadRight(10)
                                + row.Cells["TabCol_Grenzwert"].Value.ToString().PadRight(12)
                                + (manupulationsprüfungToolStripMenuItem.Checked ? row.Cells["TabCol_Manipuliert"].Value.ToString() : "") + "\n\r";
                    Zeilenzähler++;
                    // After the counter passes 60 the page is stored and the next page begins with
                    // the header only. Example: the first page breaks after 57 counted lines (4 to
                    // 61); later pages break after 61.
                    if (Zeilenzähler > 60)
                    {
                        result.Add(infotext);
                        infotext = header;
                        Zeilenzähler = 0;
                    }
                    // A non-empty remark adds its own line, and that line counts toward the page
                    // limit as well.
                    if (row.Cells["TabCol_Bemerkung"].Value.ToString() != "")
                    {
                        infotext += row.Cells["TabCol_Bemerkung"].Value.ToString() + "\n\r";
                        Zeilenzähler++;
                        if (Zeilenzähler > 60)
                        {
                            result.Add(infotext);
                            infotext = header;
                            Zeilenzähler = 0;
                        }
                    }
                }
            }
            else
            {
                // Reads cells by position (0, 1, 3, 4) rather than by column name. Cell 4 is
                // appended whether or not the manipulation check is on. Rows follow the order of
                // the SelectedRows collection.
                foreach (DataGridViewRow row in dataGridView_Tabellenansicht.SelectedRows)
                {
                    infotext += row.Cells[0].Value.ToString() + "    "
                                + row.Cells[1].Value.ToString().PadRight(10)
                                + row.Cells[3].Value.ToString().PadRight(12)
                                + row.Cells[4].Value.ToString() + "\n\r";
                    Zeilenzähler++;
                    if (Zeilenzähler > 60)
                    {
                        result.Add(infotext);
                        infotext = header;
                        Zeilenzähler = 0;
                    }
                    if (row.Cells["TabCol_Bemerkung"].Value.ToString() != "")
                    {
                        infotext += row.Cells["TabCol_Bemerkung"].Value.ToString() + "\n\r";
                        Zeilenzähler++;
                        if (Zeilenzähler > 60)
                        {
                            result.Add(infotext);
                            infotext = header;
                            Zeilenzähler = 0;
                        }
                    }
                }
            }

            // Adds the unfinished last page. A counter of 0 means a page was just stored, so no
            // empty page is added.
            if (Zeilenzähler > 0)
                result.Add(infotext);

            if (result.Count == 0)
                result.Add(language.Form_LogIt_Keine_Daten);

            return result.ToArray();
        }

        /// <summary>
        /// Builds the overview printout through a PrinterData buffer. With fewer than two selected
        /// rows it writes a project and site section, then starts a new page and lists every
        /// visible overview row. With two or more selected rows it lists only those rows. The
        /// extended flag adds module and channel details under each row.
        /// </summary>
        private string[] ÜbersichtsFormularDaten(bool extended)
        {
            // Smaller than the 10 used by the other builders. The module lines below are about 156
            // characters wide (43+2+43+2+13+2+50+1).
            fontSize = 7;
            PrinterData infotext = new PrinterData("", 59);

            if (dataGridView_Übersicht.SelectedRows.Count < 2)
            {
                infotext.AppendLine(language.Form_LogIt_Projektübersicht + ":");
                infotext.AppendLine("");
                foreach (Class_Projekt p in Class_Projekt.ProjectsSortedWithoutUnknown)
                {
                    // Skips the unknown project and any project that is unchecked or collapsed in
                    // the tree.
                    if (p.Text == language.UNKNOWN_PROJECT || !p.Checked || !p.IsExpanded)
                        continue;

                    infotext.AppendLine(p.Text);
                    foreach (Class_Standort s in p.SitesSorted)
                    {
                        // A site is printed when it is expanded or has no child nodes. Collapsed
                        // sites that have modules are left out.
                        if (s.IsExpanded || s.Nodes.Count <= 0)
                        {
                            infotext.AppendLine("\t" + language.Standort + " " + s.Text);
                            infotext.AppendLine("\t\tDelta " + language.ist + " " + (s.ReceiverTyp == Class_Standort.ReceiverType.DELTA ? language.aktiviert : language.deaktiviert));
                            string path = s.Receiver.DeltaUrl;
                            // A URL starting with "<assigned>" refers to another site of the same
                            // project. It is printed as likeSite plus that site's name, or
                            // likeSite plus an empty name when GetStandort finds none.
                            if (path.StartsWith("<assigned>"))
                                path = language.likeSite + " " + (s.Projekt.GetStandort(path) == null ? "" : s.Projekt.GetStandort(path).Bezeichnung);
                            infotext.AppendLine("\t\t" + language.Form_LogIt_Delta_Url + ": " + path);
                            infotext.AppendLine("\t\t" + language.Form_LogIt_projektübersicht_Pollzyklus + ": " + s.LVRPollzyklus);
                            infotext.AppendLine("\t\tReceiver " + language.ist + " " + (s.ReceiverTyp == Class_Standort.ReceiverType.TTR ? language.aktiviert : language.deaktiviert));
                            // The receiver URL gets the same "<assigned>" resolution as the Delta
                            // URL, but it is printed after the receiver's serial number.
                            path = s.Receiver.TTRUrl;
                            if (path.StartsWith("<assigned>"))
                                path = language.likeSite + " " + (s.Projekt.GetStandort(path) == null ? "" : s.Projekt.GetStandort(path).Bezeichnung);

                            infotext.AppendLine("\t\t" + language.Form_LogIt_Seriennummer + ": " + Class_Modul.SeriennummerToString(s.Receiver.Seriennummer));
                            infotext.AppendLine("\t\t" + language.Form_LogIt_Receiver_Url + ": " + path);
                            infotext.AppendLine("\t\t" + language.Form_LogIt_projektübersicht_Pollzyklus + ": " + s.TTRFtpPollzyklus);
                        }
                    }
                    infotext.AppendLine("", true);
                }
                infotext.Headline = language.Form_LogIt_übersichtsFormularDaten_Headline.Replace("\\t", "\t") + "\n\r";

                infotext.NewPage();
                foreach (DataGridViewRow row in dataGridView_Übersicht.Rows)
                {
                    // Skips the unknown project, rows whose site column holds the master-data
                    // text, and rows hidden in the grid.
                    if ((string)row.Cells[0].Value == language.UNKNOWN_PROJECT || (string)row.Cells[1].Value == language.Form_Commissioning_Stammdaten || !row.Visible)
                        continue;

                    // Looked up only to add the repeater number to the name. Null leaves the name
                    // unchanged.
                    Class_Modul m = GetModul((string)row.Cells["Projekt"].Value, (string)row.Cells["Standort"].Value, (string)row.Cells["Modulbezeichnung"].Value);

                    try
                    {
                        string modulname = row.Cells[3].Value.ToString();
                        if(m != null && m.Modultyp == Class_Modul.MODULTYP.REPEATER)
                            modulname += " (" + language.Repeaternummer + " " + ((Class_Repeatermodul)m).RepeaterNummer.ToString() + ")";

                        // Values are padded but not cut in this branch, so a long project or site
                        // name shifts the later columns. The selected-rows branch trims them
                        // instead.
                        infotext.AppendLine(row.Cells[0].Value.ToString().PadRight(43)
                                            + "  " + row.Cells[1].Value.ToString().PadRight(43)
                                            + "  " + row.Cells[2].Value.ToString().PadLeft(13)
                                            + "  " + modulname.PadRight(50) + " ");
                        infotext.AppendLine("");
                        if (extended)
                        {
                            // Column 12 is parsed as a long to find the module in the tree. A
                            // parse failure or a missing module throws, and the catch below skips
                            // the rest of this row's details.
                            Class_Modul m1 = Class_Modul.GetModule(treeView_Main, row.Cells[0].Value.ToString(), long.Parse(row.Cells[12].Value.ToString()));

                            // Only the low byte counts, in steps of 15 seconds. Example: a low
                            // byte of 4 gives 60 s, printed as "01:00".
                            infotext.AppendLine("\t" + language.Form_LogIt_Sendeintervall + ": " + TimeSpan.FromSeconds((m1.Sendeintervall & 0xFF) * 15).ToString("mm\\:ss"));
                            if (m1.Modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL)
                            {
                                Class_Sensoraktormodul m2 = (Class_Sensoraktormodul)m1;
                                infotext.AppendLine("\t" + language.Form_LogIt_projektübersicht_SollAus + ": " + Global.ToLocalTemperature(m2.TemperaturAus).ToString()
                                                    + Global.LocalTemperatureUnit + "\t" + language.Form_LogIt_projektübersicht_SollEin + ": "
                                                    + Global.ToLocalTemperature(m2.TemperaturEin).ToString() + Global.LocalTemperatureUnit);
                            }
                            if (m1.Modultyp == Class_Modul.MODULTYP.MIXEDSIGNALMODUL || m1.Modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL)
                            {
                                // The result holds five strings: hardware configuration,
                                // application configuration, log configuration and the two archive
                                // send times.
                                string[] tmp = Class_Mixedsignalmodul.UniversalmodulKonfiguration2String(m1.Hardwarekonfiguration, m1.Anwendungskonfiguration, m1.Logkonfiguration, m1.Archivsendezeit[0], m1.Archivsendezeit[1]);
                                infotext.AppendLine("\t" + language.Form_LogIt_Hardwarekonfiguration + ": " + tmp[0]);
                                infotext.AppendLine("\t" + language.Form_LogIt_Anwendungskonfiguration + ": " + tmp[1]);
                                // Append rather than AppendLine, so the send times continue on the
                                // same line as the log configuration, after a tab.
                                infotext.Append("\t" + language.Form_LogIt_Log_Konfiguration + ": " + tmp[2]);
                                infotext.AppendLine("\t" + language.Form_LogIt_Log_Sendezeit + ": " + tmp[3] + " / " + tmp[4]);
                            }
                            // Each channel gets one line: name padded to 30, scale, offset and
                            // unit, then every alarm's min-max pair, each followed by " / ".
                            foreach (Class_Messkanal km in m1.Messkanäle)
                            {
                                infotext.Append("\t" + language.Form_LogIt_Kanal + " " + km.Bezeichnung.PadRight(30) + " :\t*" + km.Skalierung + " +" + km.Offset + "\t"
                                                 + language.Form_LogIt_Einheit + " [" + km.Einheit_ToString() + "]\t");
                                foreach (Alarm ga in km.alarmList.Values)
                                {
                                    infotext.Append(ga.MinGrenzwert + " - " + ga.MaxGrenzwert + " / ");
                                }
                                infotext.AppendLine("");
                            }
                            infotext.AppendLine("", true);
                        }
                    }
                    catch (Exception ex) { Global.Debug(ex); }

                }

            }
            else
            {
                // Unlike the branch above, selected rows are not checked for visibility, the
                // unknown project or master data, and no project section is written.
                foreach (DataGridViewRow row in dataGridView_Übersicht.SelectedRows)
                {
                    try
                    {
                        Class_Modul m = GetModul((string)row.Cells["Projekt"].Value, (string)row.Cells["Standort"].Value, (string)row.Cells["Modulbezeichnung"].Value);
                        string modulname = row.Cells[3].Value.ToString();
                        if(m != null && m.Modultyp == Class_Modul.MODULTYP.REPEATER)
                            modulname += " (" + language.Repeaternummer + " " + ((Class_Repeatermodul)m).RepeaterNummer.ToString() + ")";

                        // Values longer than the column keep their last characters. Example: a
                        // 50-character project name prints as its final 43 characters, dropping
                        // the first 7.
                        infotext.AppendLine(
                                            (row.Cells[0].Value.ToString().Length < 43 ? row.Cells[0].Value.ToString().PadRight(43) : row.Cells[0].Value.ToString().Substring(row.Cells[0].Value.ToString().Length - 43))
                                            + "  " + (row.Cells[1].Value.ToString().Length < 43 ? row.Cells[1].Value.ToString().PadRight(43) : row.Cells[1].Value.ToString().Substring(row.Cells[1].Value.ToString().Length - 43))
                                            + "  " + row.Cells[2].Value.ToString().PadLeft(13)
                                            + "  " + (modulname.Length < 50 ? modulname.PadRight(50) : modulname.Substring(modulname.Length - 50))
                                           );
                        infotext.AppendLine("");
                        if (extended)
                        {
                            Class_Modul m1 = Class_Modul.GetModule(treeView_Main, row.Cells[0].Value.ToString(), long.Parse(row.Cells[12].Value.ToString()));

                            infotext.AppendLine("\t" + language.Form_LogIt_Sendeintervall + ": " + TimeSpan.FromSeconds((m1.Sendeintervall & 0xFF) * 15).ToString("mm\\:ss"));
                            if (m1.Modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL)
                            {
                                Class_Sensoraktormodul m2 = (Class_Sensoraktormodul)m1;
                                infotext.AppendLine("\t" + language.Form_LogIt_projektübersicht_SollAus + ": " + Global.ToLocalTemperature(m2.TemperaturAus).ToString()
                                                    + Global.LocalTemperatureUnit + "\t" + language.Form_LogIt_projektübersicht_SollEin + ": "
                                                    + Global.ToLocalTemperature(m2.TemperaturEin).ToString() + Global.LocalTemperatureUnit);
                            }
                            if (m1.Modultyp == Class_Modul.MODULTYP.MIXEDSIGNALMODUL || m1.Modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL)
                            {
                                string[] tmp = Class_Mixedsignalmodul.UniversalmodulKonfiguration2String(m1.Hardwarekonfiguration, m1.Anwendungskonfiguration, m1.Logkonfiguration, m1.Archivsendezeit[0], m1.Archivsendezeit[1]);
                                infotext.AppendLine("\t" + language.Form_LogIt_Hardwarekonfiguration + ": " + tmp[0]);
                                infotext.AppendLine("\t" + language.Form_LogIt_Anwendungskonfiguration + ": " + tmp[1]);
                                infotext.Append("\t" + language.Form_LogIt_Log_Konfiguration + ": " + tmp[2]);
                                infotext.AppendLine("\t" + language.Form_LogIt_Log_Sendezeit + ": " + tmp[3] + " / " + tmp[4]);
                            }
                            foreach (Class_Messkanal km in m1.Messkanäle)
                            {
                                infotext.Append("\t" + language.Form_LogIt_Kanal + " " + km.Bezeichnung.PadRight(30) + " :\t*" + km.Skalierung + " +" + km.Offset + "\t"
                                                + language.Form_LogIt_Einheit + " [" + km.Einheit_ToString() + "]\t");
                                foreach (Alarm ga in km.alarmList.Values)
                                {
                                    infotext.Append(ga.MinGrenzwert + " - " + ga.MaxGrenzwert + " / ");
                                }
                                infotext.AppendLine("");
                            }
                            infotext.AppendLine("", true);
                        }
                    }
                    catch (Exception ex) { Global.Debug("übersichtsFormularDaten: " + ex.Message); }

                }
            }

            // Returns the pages as PrinterData split them.
            return infotext.ToArray();
        }

        /// <summary>
        /// Builds the message printout from selected rows only, in grid order, because it walks
        /// Rows and tests Selected. A project/site heading is written whenever that pair differs
        /// from the previous printed row's.
        /// </summary>
        private string[] MeldungenDruckDaten()
        {
            int maxZeilenzähler = 40;
            fontSize = 10;
            List<string> result = new List<string>();
            string meldungen = "";
            byte Zeilenzähler = 0;
            string projektStandort = "";
            foreach (DataGridViewRow row in dataGridView_meldungen.Rows)
            {
                if (row.Selected)
                {
                    // Only consecutive rows are compared, so a site that reappears after another
                    // site gets its heading again.
                    if ((string)row.Cells["Column_Meldung_Projekt"].Value + " / " + (string)row.Cells["Column_Meldung_Standort"].Value + ":" != projektStandort)
                    {
                        // Before a new heading, a page with more than 30 lines is closed, so a
                        // group is not started near the bottom of a page.
                        if (Zeilenzähler > 30)
                        {
                            result.Add(meldungen);
                            Zeilenzähler = 0;
                            meldungen = "";
                        }
                        projektStandort = (string)row.Cells["Column_Meldung_Projekt"].Value + " / " + (string)row.Cells["Column_Meldung_Standort"].Value + ":";
                        meldungen += projektStandort + "\n\r\n\r";
                        // The heading and its blank line count as two lines.
                        Zeilenzähler += 2;
                    }
                    string meldung = row.Cells["Column_Meldung_Meldung"].Value.ToString();
                    // An incoming message that has a matching later outgoing message is marked
                    // with "* ".
                    if (meldung.StartsWith(language.Form_LogIt_Meldungen_kommend) && MeldungGehendVorhanden(row))
                        meldung = "* " + meldung;
                    // The text is cut or padded to exactly 43 characters, keeping its beginning.
                    meldung = meldung.Length < 43 ? meldung.PadRight(43) : meldung.Substring(0, 43);
                    // Each message takes two lines. The first holds timestamp, module name (20),
                    // serial number (13) and channel; the second holds text, value, min/max limits
                    // and acknowledgement state.
                    meldungen += row.Cells["Column_Meldung_Zeitstempel"].Value.ToString() + "  "
                                 + (row.Cells["Column_Meldung_Modulbezeichnung"].Value.ToString().Length < 20 ? row.Cells["Column_Meldung_Modulbezeichnung"].Value.ToString().PadRight(20) : row.Cells["Column_Meldung_Modulbezeichnung"].Value.ToString().Substring(row.Cells[3].Value.ToString().Length - 20))
                                 + "  " + row.Cells["Column_Meldung_Seriennummer"].Value.ToString().PadLeft(13)
                                 + "  " + row.Cells["Column_Meldung_Kanal"].Value.ToString() + "\n\r"
                                 + meldung + "  " + row.Cells["Column_Meldung_Wert"].Value.ToString().PadRight(7)
                                 + "  " + row.Cells["Column_Meldung_GwMin"].Value.ToString().PadLeft(6) + " / " + row.Cells["Column_Meldung_GwMax"].Value.ToString().PadRight(6)
                                 + "  " + row.Cells["Column_Meldung_Quittiert"].Value.ToString().PadRight(13) + "\n\r";
                    // An extra line is written only when there is a remark or acknowledgement
                    // text. Acknowledgement text counts only while that cell is a
                    // DataGridViewTextBoxCell.
                    if ((row.Cells["Column_Meldung_Bemerkung"].Value != null && row.Cells["Column_Meldung_Bemerkung"].Value.ToString() != "") ||
                        (row.Cells["Column_Meldung_Quittieren"].Value != null && row.Cells["Column_Meldung_Quittieren"].GetType() == typeof(DataGridViewTextBoxCell) && row.Cells["Column_Meldung_Quittieren"].Value.ToString() != ""))
                    {
                        if (row.Cells["Column_Meldung_Quittieren"].Value != null && row.Cells["Column_Meldung_Quittieren"].GetType() == typeof(DataGridViewTextBoxCell) && row.Cells["Column_Meldung_Quittieren"].Value.ToString() != "")
                            meldungen += row.Cells["Column_Meldung_Quittieren"].Value.ToString() + "\t";

                        if (row.Cells["Column_Meldung_Bemerkung"].Value != null && row.Cells["Column_Meldung_Bemerkung"].Value.ToString() != "")
                            meldungen += row.Cells["Column_Meldung_Bemerkung"].Value.ToString();
                        meldungen += "\n\r";
                        Zeilenzähler++;
                    }
                    meldungen += "\n\r";
                    // Three counted lines per message: two content lines and a blank. Example: a
                    // heading (2) plus 13 messages (39) gives 41, which is above 40 and closes the
                    // page.
                    Zeilenzähler += 3;
                    if (Zeilenzähler > maxZeilenzähler)
                    {
                        result.Add(meldungen);
                        Zeilenzähler = 0;
                        meldungen = "";
                    }
                }
            }
            // The counter starts at 0 here, so with no selected rows nothing is added and the "no
            // data" text below becomes the only page.
            if (Zeilenzähler > 0)
                result.Add(meldungen);

            if (result.Count == 0)
                result.Add(language.Form_LogIt_Keine_Daten);

            return result.ToArray();
        }

        /// <summary>
        /// Returns true if the grid holds an outgoing message whose text, with the outgoing prefix
        /// replaced by the incoming one, equals this row's text. That message must not be earlier
        /// and must match on the compared columns. Each call scans every row, and it is called for
        /// each selected incoming message.
        /// </summary>
        private bool MeldungGehendVorhanden(DataGridViewRow Kommend)
        {
            if (!Kommend.Cells["Column_Meldung_Meldung"].Value.ToString().StartsWith(language.Form_LogIt_Meldungen_kommend))
                return false;

            foreach (DataGridViewRow row in dataGridView_meldungen.Rows)
            {
                if (!row.Cells["Column_Meldung_Meldung"].Value.ToString().StartsWith(language.Form_LogIt_Meldungen_gehend))
                    continue;

                if (row.Cells["Column_Meldung_Meldung"].Value.ToString().Replace(language.Form_LogIt_Meldungen_gehend, language.Form_LogIt_Meldungen_kommend) != Kommend.Cells["Column_Meldung_Meldung"].Value.ToString())
                    continue;

                // Both timestamps are parsed from their cell text. Equal timestamps still count as
                // a match.
                if (DateTime.Parse(row.Cells["Column_Meldung_Zeitstempel"].Value.ToString()) < DateTime.Parse(Kommend.Cells["Column_Meldung_Zeitstempel"].Value.ToString()))
                    continue;

                bool skip = false;
                // Compares columns 1 to 5 and 8 to 10. Setting i to 8 at 6 skips columns 6 and 7.
                for (int i = 1; i < 11 && !skip; i++)
                {
                    if (i == 6) i = 8;
                    if (row.Cells[i].Value.ToString() != Kommend.Cells[i].Value.ToString())
                        skip = true;
                }
                if (!skip)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Adds one new measurement of the selected channel as a table row and a chart point. Calls
        /// from other threads are posted to the UI thread through BeginInvoke.
        /// </summary>
        public void RenewVisibleScreen(Class_Messkanal Messkanal, string Bemerkung = "")
        {
            if (treeView_Main.InvokeRequired)
            {
                try
                {
                    // If BeginInvoke throws, the exception is logged and the method continues on
                    // the calling thread.
                    treeView_Main.BeginInvoke(new renewVisibleScreen_delgate(RenewVisibleScreen), new object[] { Messkanal, Bemerkung });
                    return;
                }
                catch (Exception ex) { Global.Debug(ex); }
            }

            DateTime timestamp = Messkanal.Zeitstempel.ToLocalTime();
            double messwert = Messkanal.SkalierterWert();
            
            // Values of channels other than the selected one are dropped here, after being read.
            if (treeView_Main.SelectedNode != Messkanal)
                return;

            if (!Class_Tabelle_Row.IsMesskanal(Messkanal))
                return;

            // Non-real channels are dated back by ReduktionsIntervall × 7.5 minutes. Example: an
            // interval of 2 moves the timestamp 15 minutes earlier.
            if (!Messkanal.IsRealerMesskanal())
                timestamp = timestamp.AddMinutes(Messkanal.ReduktionsIntervall * 7.5 * -1);

            short modulFehler;
            // A temperature below absolute zero carries a module error code in its hundredfold
            // value. A high byte of 144 marks a code whose low-byte bits select MODULFEHLERTEXT
            // entries. Example: low byte 5 sets bits 0 and 2 and appends texts 0 and 2, joined by
            // " | ".
            if (messwert < -273.15 && Messkanal.Kanaltyp == Class_Messkanal.KANALTYP.TEMPERATUR)
            {
                modulFehler = (short)(messwert * 100);
                if ((byte)(modulFehler >> 8) == 144)//MODULFEHLER?
                {
                    Bemerkung += language.Form_LogIt_MODULFEHLERTEXT + " ";
                    modulFehler = (byte)modulFehler;
                    for (int i = 0; i < 8; i++)
                    {
                        if ((modulFehler & (1 << i)) != 0)
                            Bemerkung += MODULFEHLERTEXT[i] + " | ";
                    }
                    // Removes the trailing " | " left by the last appended error text.
                    if (Bemerkung.LastIndexOf(" | ") > 0)
                        Bemerkung = Bemerkung.Substring(0, Bemerkung.LastIndexOf(" | "));
                }
                else
                    Bemerkung += language.Form_LogIt_MODULFEHLERTEXT + " " + language.Unbekannt;
                // NaN makes the chart point empty below, so the error shows as a gap.
                messwert = double.NaN;
            }
            // Inserting at index 0 keeps the newest row first, which the completion handler relies
            // on when it reads LastTimestamp.
            Tabellenansicht.Insert(0, new Class_Tabelle_Row(timestamp.ToLocalTime(),
                                                          messwert, false, Bemerkung));
            // With a multi-row table selection the row is still added, but the chart is left
            // unchanged.
            if (dataGridView_Tabellenansicht.SelectedRows.Count > 1)
                return;

            double messzeitpunkt = timestamp.ToOADate();
            DataPoint dataPoint = new DataPoint(messzeitpunkt, messwert);
            if (double.IsNaN(messwert))
                dataPoint.IsEmpty = true;

            //überlauf verhinderung im graph
            try
            {
                // Measured before adding the point. The view follows new data only when zoomed and
                // its right edge is within 5% of the view size from the axis maximum. Example:
                // Maximum 100, Size 10, Position 90.5 gives 9.5 < 10.5, so it scrolls to the end.
                bool isAtEnd = chart_main.ChartAreas[0].AxisX.ScaleView.IsZoomed && chart_main.ChartAreas[0].AxisX.Maximum - chart_main.ChartAreas[0].AxisX.ScaleView.Position < chart_main.ChartAreas[0].AxisX.ScaleView.Size * 1.05;
                chart_main.Series["Messwert"].Points.Add(dataPoint);
                if (isAtEnd)
                    chart_main.ChartAreas[0].AxisX.ScaleView.Scroll(ScrollType.Last);
            }
            catch { }
        }

        /// <summary>
        /// Full redraw through ShowGraphTable, either now (delay 0) or later. Each call stops the
        /// timer first, so repeated calls within the delay collapse into a single redraw after the
        /// last one.
        /// </summary>
        public void RenewVisibleScreen(int delay, bool forceGraphRedraw = false)
        {
            if (treeView_Main.InvokeRequired)
            {
                try
                {
                    Global.Debug("renewVisibleScreen(" + delay + ", " + forceGraphRedraw + ") <-- BeginInvoke", Global.DebugRegion.Temp);
                    treeView_Main.BeginInvoke(new timed_renewVisibleScreen_delgate(RenewVisibleScreen), new object[] { delay, forceGraphRedraw });
                    return;
                }
                catch (Exception ex) { Global.Debug(ex); }
                // Unlike the other overload, a failed BeginInvoke returns without redrawing.
                return;
            }

            Global.Debug("renewVisibleScreen(" + delay + ", " + forceGraphRedraw + ")", Global.DebugRegion.Temp);
            timer_renewVisibleScreen.Stop();
            // Clearing lastShownMesskanal matches the reset done when the table worker is
            // cancelled.
            if (forceGraphRedraw)
                lastShownMesskanal = null;

            if (delay > 0)
            {
                Global.Debug("renewVisibleScreen() return weil delay > 0", Global.DebugRegion.Temp);
                timer_renewVisibleScreen.Interval = delay;
                timer_renewVisibleScreen.Start();
                return;
            }
            Global.WaitCursor = true;
            ShowGraphTable(ShowTab.Both, false);
            Global.WaitCursor = false;
        }

        /// <summary>
        /// Calls with delay 0, which stops the timer first, so each scheduled redraw runs once.
        /// </summary>
        private void Timer_renewVisibleScreen_Tick(object sender, EventArgs e)
        {
            RenewVisibleScreen(0);
        }

        /// <summary>
        /// Reads the selected tab synchronously via Invoke when called off the UI thread. Returns
        /// false if Invoke throws.
        /// </summary>
        private bool TabPage_Statistik_Selected
        {
            get
            {
                if (tabControl_Main.InvokeRequired)
                {
                    try
                    {
                        return (bool)tabControl_Main.Invoke(new Func<bool>(() => tabControl_Main.SelectedTab == tabControl_Main.TabPages["tabPage_Statistik"]));
                    }
                    catch (Exception ex) { Global.Debug(ex); }

                    return false;
                }
                return tabControl_Main.SelectedTab == tabControl_Main.TabPages["tabPage_Statistik"];
            }
        }

        /// <summary>
        /// Signals statisticWait, releasing anything that waits on it.
        /// </summary>
        public void RestartStatistic()
        {
            statisticWait.Set();
        }
    }
}
