/*
 * Dialog that collects the settings for exporting measurement data: target file, time range with a
 * daily time window, averaging interval, and which of minimum, mean and maximum to export. The
 * constructor fills in defaults, and the caller reads the results through the public properties
 * once the dialog closes with OK. The selected combo index picks an entry from intervalle. An
 * interval of 1 means raw values: it forces a single value column and disables the min/mean/max
 * checkboxes. The OK handler checks the inputs and closes the dialog only when all of them are
 * valid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public partial class Form_MessdatenZeitraumExport : Form
    {
        /// <summary>
        /// Interval lengths in seconds, in the same order as the combo items added in the
        /// constructor (index 2, "5 Minuten", gives 300). A new combo entry needs a matching entry
        /// at the same position here.
        /// </summary>
        private static readonly int[] intervalle = { 1, 60, 300, 900, 1800, 3600, 86400 };
        private readonly TreeNode node;

        /// <summary>
        /// Zieldatei, Zeitraum (mit täglichem Zeitfenster), Intervall und Min/Mittel/Max für den
        /// Messdatenexport. Ohne Anzeige gelten die Vorgaben: Rohwerte der letzten 7 Tage.
        /// </summary>
        public Form_MessdatenZeitraumExport(TreeNode node)
        {
            this.node = node;
            InitializeComponent();
            Text = "Messdaten exportieren: " + node.Text;
            // The item order must match intervalle, because Intervall reads the array by
            // SelectedIndex.
            comboBox_Intervall.Items.AddRange(new object[] { language.alleWerte, "1 Minute", "5 Minuten", "15 Minuten", "30 Minuten", "1 Stunde", "1 Tag" });
            comboBox_Intervall.SelectedIndex = 0;
            checkBox_Min.Text = language.Minimum;
            checkBox_Avg.Text = language.Mittelwert;
            checkBox_Max.Text = language.Maximum;
            // The checkbox is only offered for Class_Messkanal nodes. AllChannel also tests
            // Enabled, so a box left checked but disabled still counts as false.
            checkBox_AllChannel.Enabled = node is Class_Messkanal;
            // The default range runs from 00:00 seven days ago to 23:59:59 today, local time. The
            // time pickers contribute only their TimeOfDay.
            dateTimePicker_VonDate.Value = DateTime.Today.AddDays(-7);
            dateTimePicker_VonTime.Value = DateTime.Today;
            dateTimePicker_BisDate.Value = DateTime.Today;
            dateTimePicker_BisTime.Value = DateTime.Today.AddDays(1).AddSeconds(-1);
        }

        /// <summary>Zieldatei; die Endung .CSV oder .XLS wählt das Format.</summary>
        public string FileName => textBox_Datei.Text;
        /// <summary>Alle gleichnamigen Kanäle desselben Modultyps am Standort.</summary>
        public bool AllChannel => checkBox_AllChannel.Enabled && checkBox_AllChannel.Checked;
        /// <summary>Intervall in Sekunden; 1 = Rohwerte.</summary>
        public int Intervall => intervalle[comboBox_Intervall.SelectedIndex];
        /// <summary>
        /// For raw values, minimum and maximum are always off and the mean is always on, whatever
        /// the checkboxes show.
        /// </summary>
        public bool MinVal => Intervall != 1 && checkBox_Min.Checked;
        public bool AvgVal => Intervall == 1 || checkBox_Avg.Checked;
        public bool MaxVal => Intervall != 1 && checkBox_Max.Checked;

        /// <summary>Spaltenköpfe der Wertspalten.</summary>
        public List<string> Col
        {
            get
            {
                // Raw values always yield exactly one column.
                if (Intervall == 1) return new List<string> { language.Form_LogIt_Messwert };
                var col = new List<string>();
                if (MinVal) col.Add(language.Minimum);
                if (AvgVal) col.Add(language.Mittelwert);
                if (MaxVal) col.Add(language.Maximum);
                return col;
            }
        }
        /// <summary>
        /// Rebuilds Col on every call. It is 0 only for an aggregated interval with all three boxes
        /// unchecked.
        /// </summary>
        public int ValCnt => Col.Count;

        /// <summary>Beginn (UTC); seine Uhrzeit ist zugleich der Beginn des täglichen Zeitfensters.</summary>
        public DateTime FromDateTime => dateTimePicker_VonDate.Value.Date.Add(dateTimePicker_VonTime.Value.TimeOfDay).ToUniversalTime();
        /// <summary>Ende (UTC); seine Uhrzeit ist zugleich das Ende des täglichen Zeitfensters.</summary>
        public DateTime ToDateTime => dateTimePicker_BisDate.Value.Date.Add(dateTimePicker_BisTime.Value.TimeOfDay).ToUniversalTime();

        /// <summary>
        /// Only the Enabled state changes here. The checked state is kept, but MinVal, AvgVal and
        /// MaxVal ignore it when Intervall is 1.
        /// </summary>
        private void comboBox_Intervall_SelectedIndexChanged(object sender, EventArgs e)
        {
            checkBox_Min.Enabled = checkBox_Avg.Enabled = checkBox_Max.Enabled = Intervall != 1;
        }

        private void button_Datei_Click(object sender, EventArgs e)
        {
            // When the text box is empty, the suggested name is the node text with invalid
            // file-name characters replaced by underscores, plus .csv (for example "A/B" becomes
            // "A_B.csv").
            var sfd = new SaveFileDialog
            {
                Filter = "CSV-Datei (*.csv)|*.csv|Excel-Datei (*.xls)|*.xls",
                FileName = textBox_Datei.Text != "" ? textBox_Datei.Text : string.Join("_", node.Text.Split(Path.GetInvalidFileNameChars())) + ".csv",
            };
            if (sfd.ShowDialog(this) == DialogResult.OK) textBox_Datei.Text = sfd.FileName;
        }

        private void button_Ok_Click(object sender, EventArgs e)
        {
            // The extension is compared case-insensitively. A path without an extension gives an
            // empty string and fails the check.
            string endung = Path.GetExtension(textBox_Datei.Text).ToUpper();
            string fehler = null;
            // The checks run in order, and only the first failure is reported.
            if (endung != ".CSV" && endung != ".XLS") fehler = "Bitte eine Zieldatei mit der Endung .csv oder .xls wählen.";
            else if (FromDateTime >= ToDateTime) fehler = "Der Beginn muss vor dem Ende liegen.";
            else if (ValCnt == 0) fehler = "Bitte mindestens einen der Werte Minimum, Mittelwert oder Maximum wählen.";
            if (fehler != null)
            {
                MessageBox.Show(this, fehler, language.Form_LogIt_Fehlerhafte_Eingabe, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Setting DialogResult closes the modal dialog. The error path returns before this
            // line, so the dialog stays open.
            DialogResult = DialogResult.OK;
        }
    }
}
