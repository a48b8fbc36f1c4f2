/*
 * Builds a read-only comparison table of logged measurement values, with one timestamp column and
 * one column per measuring channel, filled from the T_LogMessdaten records of those channels. One
 * constructor takes its channels from rows selected in an overview grid, the other from a stored
 * template's list of channel IDs. Both add columns through NewColumn, load values through
 * AddKanalWerte and display through the hiding Show, which sorts the rows by time. Records are
 * grouped into rows by time window, and with a master channel a second pass keeps only the rows
 * near master readings. Templates are saved and deleted as database options, and the table can be
 * written to a semicolon-separated file.
 */
using ADODB;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public partial class Form_Vergleichstabelle : Form
    {
        /// <summary>
        /// Row width in minutes; 0 gives rows of one second, starting at each row's first record.
        /// It is kept so a saved template can rebuild the same table.
        /// </summary>
        readonly int Zeitfenster;
        /// <summary>
        /// Bezeichnung of the channel whose readings decide which rows survive the filter pass; an
        /// empty string disables that pass.
        /// </summary>
        readonly string MasterChannel;
        /// <summary>
        /// Channels in column order: channel k feeds grid column k+1, because column 0 holds the
        /// timestamp.
        /// </summary>
        readonly List<Class_Messkanal> messkanäle = new List<Class_Messkanal>();
        /// <summary>
        /// Name of the template the table was loaded from or last saved as; while it is empty,
        /// deleting does nothing.
        /// </summary>
        string vorlage = "";

        /// <summary>
        /// Collects up to 20 channels from the selected overview rows. Cell 12 must parse as an int
        /// module type, cell 0 identifies the module in the tree, and only channels named in
        /// displayedChannels are taken.
        /// </summary>
        public Form_Vergleichstabelle(DataGridViewSelectedRowCollection dataGridView_Übersicht_SelectedRows, TreeView treeView_Main, List<string> displayedChannels, int zeitfenster, string masterChannel)
        {
            InitializeComponent();

            VorlageSpeichernEnable = true;
            Zeitfenster = zeitfenster;
            MasterChannel = masterChannel;

            foreach (DataGridViewRow row in dataGridView_Übersicht_SelectedRows)
            {
                if (int.TryParse(row.Cells[12].Value.ToString(), out int TCheckModulTyp))
                    foreach (Class_Messkanal messkanal in Class_Modul.GetModul(treeView_Main, row.Cells[0].Value.ToString(), TCheckModulTyp).Messkanäle)
                        if (displayedChannels.Contains(messkanal.Bezeichnung))
                        {
                            // Reaching the limit shows the message, but the break leaves only this
                            // module's channel loop, so later selected rows are still visited and
                            // can show the message again.
                            if (messkanäle.Count == 20)
                            {
                                MessageBox.Show(language.Form_LogIt_max_20_Messkanaele, language.Form_LogIt_zu_viele_Module_selektiert, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                break;
                            }
                            messkanäle.Add(messkanal);
                            NewColumn(messkanal);
                        }
            }
            // With no channels the constructor returns before Show, so the form is never
            // displayed.
            if (messkanäle.Count == 0) return;
            // Values are loaded only when all channels share one project; otherwise the columns
            // appear with no rows.
            if (IsAllOneProject(messkanäle)) AddKanalWerte(messkanäle, zeitfenster, masterChannel);
            Show();

            // The grid widens by the sum of its column widths, and the form is sized to the grid
            // plus 18 pixels.
            foreach (DataGridViewColumn column in dataGridView.Columns) dataGridView.Width += column.Width;
            Width = dataGridView.Width + 18;
        }

        /// <summary>
        /// Write-only switch between the two template menu items: true offers saving, false offers
        /// deleting.
        /// </summary>
        bool VorlageSpeichernEnable
        {
            set
            {
                vorlageSpeichernToolStripMenuItem.Visible = value;
                vorlagelöschenToolStripMenuItem.Visible = !value;
            }
        }

        /// <summary>
        /// Rebuilds a table from a template. Every channel in the project whose ID is in mkIpList
        /// becomes a column, except channels of TCheckModul modules whose IsRealModul is true.
        /// </summary>
        public Form_Vergleichstabelle(string Vorlage, Class_Projekt Projekt, List<long> mkIpList, int zeitfenster, string masterChannel, bool monatsberichtsliste)
        {
            InitializeComponent();

            VorlageSpeichernEnable = false;
            // For the monthly report list both template items end up hidden.
            if (monatsberichtsliste) vorlagelöschenToolStripMenuItem.Visible = false;
            vorlage = Vorlage;
            Zeitfenster = zeitfenster;
            MasterChannel = masterChannel;

            foreach (Class_Standort standort in Projekt.Nodes)
                foreach (Class_Modul modul in standort.Nodes)
                    if (modul.Modultyp != Class_Modul.MODULTYP.TCHECKMODUL || !((Class_TCheckModul)modul).IsRealModul)
                        foreach (Class_Messkanal messkanal in modul.Messkanäle)
                            if (mkIpList.Contains(messkanal.ID))
                            {
                                // The Contains check keeps messkanäle free of repeats, which
                                // matters because AddKanalWerte keys a dictionary by channel ID
                                // and Dictionary.Add throws on a duplicate key.
                                if (!messkanäle.Contains(messkanal)) messkanäle.Add(messkanal);
                                NewColumn(messkanal);
                            }
            if (messkanäle.Count == 0) return;
            // There is no one-project check here, since all channels come from the single Projekt
            // passed in.
            AddKanalWerte(messkanäle, zeitfenster, masterChannel);
            Text += "\t     " + vorlage;
            Show();
        }

        /// <summary>
        /// Reads every record of the listed channels from the first channel's Datenbank, ordered by
        /// Zeitstempel, and hands the recordset to the static overload that fills the grid.
        /// </summary>
        void AddKanalWerte(List<Class_Messkanal> messkanäle, int zeitfenster, string MasterChannel)
        {
            if (messkanäle.Count == 0) return;
            Recordset rsMessdaten = new RecordsetClass();
            string SQL = "T_LogMessdaten where";
            foreach (Class_Messkanal messkanal in messkanäle) SQL += " KanalID = " + messkanal.ID + " OR";
            // Cutting two characters removes the last OR but keeps its leading space. For IDs 5
            // and 7 the text becomes "T_LogMessdaten where KanalID = 5 OR KanalID = 7 order by
            // Zeitstempel".
            SQL = SQL.Substring(0, SQL.Length - 2) + "order by Zeitstempel";
            // If the open fails, the method returns and the table stays empty.
            if (!DB.RsOpen(messkanäle[0].Datenbank, rsMessdaten, SQL)) return;
            AddKanalWerte(messkanäle, rsMessdaten, zeitfenster, MasterChannel, dataGridView);
            // Errors from closing are swallowed, so they cannot stop the table from being shown.
            try
            {
                rsMessdaten.Close();
            }
            catch { }
        }

        /// <summary>
        /// Turns time-ordered records into grid rows. rowValues holds the row being built, and a
        /// record whose time reaches naechstesZeitfenster flushes that row and opens the next
        /// window. Windows that contain no records produce no row.
        /// </summary>
        static void AddKanalWerte(List<Class_Messkanal> messkanäle, Recordset messdaten, int zeitfenster, string MasterChannel, DataGridView dataGridView)
        {
            if (messdaten.RecordCount == 0) return;
            DateTime datum, naechstesZeitfenster;
            int x = 0, kanalColumnIndex;

            object[] rowValues = new object[messkanäle.Count + 1];
            Dictionary<long, int> kanalIDs = new Dictionary<long, int>();
            List<DateTime> masterDatetimesUtc = new List<DateTime>();

            // Maps each channel ID to its position in messkanäle; the KanalID field is read as an
            // int and widened to the long key.
            for (int i = 0; i < messkanäle.Count; i++) kanalIDs.Add(messkanäle[i].ID, i);

            messdaten.MoveFirst();
            // Timestamps are converted to local time, so rows, windows and the master list all
            // hold local times.
            rowValues[0] = ((DateTime)messdaten.Fields["Zeitstempel"].Value).ToLocalTime();

            naechstesZeitfenster = ((DateTime)rowValues[0]).AddSeconds(1);
            if (zeitfenster > 0)
            {
                // Floors the time of day to a multiple of zeitfenster minutes. For 10:37:20 with
                // 15: 637.3 minutes / 15 truncates to 42, which gives 630 minutes, so the row
                // starts at 10:30 and the next window at 10:45.
                rowValues[0] = ((DateTime)rowValues[0]).Date.AddMinutes((int)(((DateTime)rowValues[0]).TimeOfDay.TotalMinutes / zeitfenster) * zeitfenster);
                naechstesZeitfenster = ((DateTime)rowValues[0]).AddMinutes(zeitfenster);
            }

            // Loading reports progress up to 99, or up to 79 when a master channel leaves 20
            // points for the filter pass. For example, 7900 records with a master give a step of
            // 100.
            int calculationPart = MasterChannel == "" ? 99 : 79, runs;
            int step = (runs = messdaten.RecordCount / calculationPart) == 0 ? 1 : runs;

            while (!messdaten.EOF && !Global.Break)
            {
                datum = ((DateTime)messdaten.Fields["Zeitstempel"].Value).ToLocalTime();
                kanalColumnIndex = kanalIDs[(int)messdaten.Fields["KanalID"].Value];

                if (datum >= naechstesZeitfenster)
                {
                    dataGridView.Rows.Add(rowValues);
                    Array.Clear(rowValues, 0, rowValues.Length);
                    // Without a window, each row starts at the record that opened it and takes in
                    // records less than one second later.
                    if (zeitfenster == 0)
                    {
                        rowValues[0] = datum;
                        naechstesZeitfenster = datum.AddSeconds(1);
                    }
                    else
                    {
                        rowValues[0] = datum.Date.AddMinutes((int)(datum.TimeOfDay.TotalMinutes / zeitfenster) * zeitfenster);
                        naechstesZeitfenster = ((DateTime)rowValues[0]).AddMinutes(zeitfenster);
                    }
                }
                // Later records of the same channel in the same window are ignored; because
                // records arrive in time order, the earliest value is the one kept.
                if (rowValues[kanalColumnIndex + 1] == null)
                {
                    rowValues[kanalColumnIndex + 1] = messkanäle[kanalColumnIndex].SkalierterWert((double)messdaten.Fields["Wert"].Value);
                    // A master timestamp is collected only when the master value is the one kept
                    // for its row, so the list stays ascending and free of repeats.
                    if (messkanäle[kanalColumnIndex].Bezeichnung == MasterChannel && !masterDatetimesUtc.Contains(datum)) masterDatetimesUtc.Add(datum);
                }
                messdaten.MoveNext();
                // x is compared before it is incremented. DoEvents lets pending window messages
                // run during the loop, and Global.Break is checked on the next iteration.
                if (x++ % step == 0)
                {
                    Global.SetProgressBar(calculationPart * x / messdaten.RecordCount);
                    Application.DoEvents();
                }
            }
            // A break keeps the rows already added but skips the last pending row and the filter
            // pass.
            if (Global.Break) return;

            // The loop adds a row only when a window changes, so the last row is added here.
            dataGridView.Rows.Add(rowValues);

            if (MasterChannel != "")
            {
                if (masterDatetimesUtc.Count == 0) //no master channel data
                {
                    // In this case every row is kept, because the filter below is skipped.
                    Global.SetProgressBar(100);
                    Application.DoEvents();
                    return;
                }

                // Keeps only rows whose timestamp lies within 15 minutes of some master timestamp;
                // naechstesZeitfenster and datum are reused as the start and end of the current
                // master's window. For example, a master at 10:37 covers 10:22 to 10:52, so it
                // keeps rows 10:30 and 10:45 and drops 10:15.
                int pMaster = 0;
                naechstesZeitfenster = masterDatetimesUtc[pMaster].AddMinutes(-15);
                datum = masterDatetimesUtc[pMaster].AddMinutes(15);

                int progress = calculationPart;
                int i;
                // The filter pass fills progress from 79 to 99 and updates it after every step
                // examined rows; 400 rows give a step of 20.
                calculationPart = 99 - calculationPart;
                int j = 0;
                int rows = dataGridView.Rows.Count;
                step = rows / calculationPart;
                if (step == 0) step = 1;

                // i advances only for a kept row, because RemoveAt shifts the next row into
                // position i. Both lists are ascending, so a single forward pass is enough.
                for (i = 0; i < dataGridView.Rows.Count;)
                {
                    j++;
                    DateTime date = (DateTime)dataGridView[0, i].Value;
                    // The lead pointer moves past every timestamp whose window ends before the row,
                    // and never past the last one.
                    while (date > datum && pMaster < masterDatetimesUtc.Count - 1)
                    {
                        pMaster++;
                        naechstesZeitfenster = masterDatetimesUtc[pMaster].AddMinutes(-15);
                        datum = masterDatetimesUtc[pMaster].AddMinutes(15);
                    }
                    if (date >= naechstesZeitfenster && date <= datum) i++;
                    else dataGridView.Rows.RemoveAt(i);

                    if (j % step == 0)
                    {
                        Global.SetProgressBar(progress + calculationPart * j / rows);
                        Application.DoEvents();
                    }
                }
            }
            Global.SetProgressBar(99); //soll noch beim Sortieren ganz zu ende rechnen...
        }

        /// <summary>
        /// Compares each channel's project with the first channel's using !=; fewer than two
        /// channels count as one project.
        /// </summary>
        bool IsAllOneProject(List<Class_Messkanal> messkanäle)
        {
            if (messkanäle.Count < 2) return true;
            for (int i = 1; i < messkanäle.Count; i++)
                if (messkanäle[0].Modul.Standort.Projekt != messkanäle[i].Modul.Standort.Projekt) return false;
            return true;
        }

        /// <summary>
        /// Checks that every selected overview row has the same cell 0 value as the first;
        /// object.Equals also handles null cells and boxed values. Fewer than two rows always pass.
        /// </summary>
        public static bool IsAllOneProject(DataGridViewSelectedRowCollection dataGridView_Übersicht_SelectedRows)
        {
            if (dataGridView_Übersicht_SelectedRows.Count < 2) return true;

            foreach (DataGridViewRow element in dataGridView_Übersicht_SelectedRows)
                if (!Equals(element.Cells[0].Value, dataGridView_Übersicht_SelectedRows[0].Cells[0].Value)) return false;
            return true;
        }

        /// <summary>
        /// A column name starts as module name plus channel name. On a clash the location name is
        /// prefixed, and on a second clash the project name as well; for example, "M1 Temp" already
        /// present gives "Standort A M1 Temp".
        /// </summary>
        internal string NewColumn(Class_Messkanal Messkanal)
        {
            string columnName = Messkanal.Modul.Bezeichnung + " " + Messkanal.Bezeichnung;

            if (dataGridView.Columns.Contains(columnName))
            {
                columnName = Messkanal.Modul.Standort.Bezeichnung + " " + columnName;
                if (dataGridView.Columns.Contains(columnName)) columnName = Messkanal.Modul.Standort.Projekt.Bezeichnung + " " + columnName;
            }

            dataGridView.Columns.Add(columnName, columnName);
            return columnName;
        }

        /// <summary>
        /// Hides Form.Show rather than overriding it, so a call through a plain Form reference
        /// shows the form without sorting or progress updates. The sort compares the DateTime
        /// values in the timestamp column.
        /// </summary>
        internal new void Show()
        {
            Global.SetProgressBar(100);
            base.Show();
            dataGridView.Sort(dataGridView.Columns["Column_Zeitstempel"], ListSortDirection.Ascending);
            Global.SetProgressBar(0);
        }

        /// <summary>
        /// Stores the table as the database option "&lt;VergleichstabelleTemplate&gt;" plus the
        /// entered name, with the value Zeitfenster;MasterChannel;IDs. For example, a 15-minute
        /// table without a master over channels 5 and 7 is stored as 15;;5;7. On success the menu
        /// switches to deletion.
        /// </summary>
        private void VorlageSpeichernToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (messkanäle.Count < 1) return;
            string newVorlage = "";
            if (InputBox.Show(language.Vorlage_Speichern, language.Bezeichnung_der_Vorlage, ref newVorlage, 128, null) == DialogResult.Cancel) return;
            // An empty name is treated like a cancel.
            if (newVorlage == "") return;

            string mkIpList = string.Join(";", from mk in messkanäle select mk.ID.ToString());
            if (DB.DbSetOption(messkanäle[0].Datenbank, "<VergleichstabelleTemplate>" + newVorlage, Zeitfenster + ";" + MasterChannel + ";" + mkIpList))
            {
                VorlageSpeichernEnable = false;
                vorlage = newVorlage;
            }
        }

        /// <summary>
        /// Deletes the option under the same key from the first channel's project, then offers
        /// saving again.
        /// </summary>
        private void VorlagelöschenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (vorlage == "") return;

            if (DB.DbDeleteOption(messkanäle[0].Modul.Standort.Projekt, "<VergleichstabelleTemplate>" + vorlage))
            {
                VorlageSpeichernEnable = true;
                vorlage = "";
            }
        }

        private void SpeichernToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (saveFileDialog.ShowDialog(this) == DialogResult.Cancel) return;
            SaveTable(saveFileDialog.FileName);
        }

        /// <summary>
        /// Writes a header line of column header texts, then one line per row: the timestamp first,
        /// then one field per channel, left empty where there is no value. Values are written with
        /// ToString. Any exception is logged and shown in a message box.
        /// </summary>
        void SaveTable(string Filename)
        {
            try
            {
                StreamWriter f = new StreamWriter(Filename, false);
                f.WriteLine(string.Join(";", dataGridView.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToArray()));
                foreach (DataGridViewRow row in dataGridView.Rows)
                {
                    StringBuilder stringBuilder = new StringBuilder();

                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        if (cell.ColumnIndex == 0) stringBuilder.Append(cell.Value.ToString());
                        else
                        {
                            stringBuilder.Append(";");
                            if (cell.Value != null) stringBuilder.Append(cell.Value.ToString());
                        }
                    }
                    f.WriteLine(stringBuilder);
                }
                f.Close();
            }
            catch (Exception exception)
            {
                Global.Debug(exception, Global.DebugRegion.None);
                MessageBox.Show(this, exception.Message, language.Dateifehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
