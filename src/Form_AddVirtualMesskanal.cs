/*
 * Shows a dialog with one of two uses: it creates virtual channels on a real host channel, or it
 * shows an existing virtual channel with its mode and interval locked. The private constructor
 * fills the reference-channel list from the host's site. It fills the template list from project
 * options stored under a key prefix, and SetLowpassTemplates writes those same keys. The public
 * properties read the chosen mode, low-pass parameters and reference channel back from the
 * controls. CreateChannels builds, saves and computes one channel per checked mode. Parameter
 * parses with double.Parse, so it relies on button_Ok_Click having validated the four fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public partial class Form_AddVirtualMesskanal : Form
    {
        /// <summary>
        /// Key prefix for project options holding low-pass templates; the rest of the key is the
        /// template name shown to the user.
        /// </summary>
        private const string VorlagenPrefix = "<TiefpassTemplate>";
        private readonly Class_RealerMesskanal host;
        private readonly Class_VirtuellerMesskanal channel;
        /// <summary>
        /// List index i matches combo index i+1, because combo entry 0 is the "(keiner)"
        /// placeholder.
        /// </summary>
        private readonly List<Class_RealerMesskanal> referenzen;
        /// <summary>
        /// Keys include the prefix; values are the template text after the name, starting with
        /// T1;T2;X;Y.
        /// </summary>
        private readonly Dictionary<string, string> vorlagen;
        /// <summary>
        /// Filled right after InitializeComponent, because the checkbox fields exist only from then
        /// on.
        /// </summary>
        private readonly Dictionary<CheckBox, Class_VirtuellerMesskanal.WERTEBILDUNG> wertebildungen;

        /// <summary>Legt virtuelle Kanäle zum Kanal host an.</summary>
        public Form_AddVirtualMesskanal(Class_RealerMesskanal host) : this(host, null)
        {
        }

        /// <summary>Ändert die Parameter eines virtuellen Kanals.</summary>
        public Form_AddVirtualMesskanal(Class_VirtuellerMesskanal channel) : this(channel.Bezugskanal, channel)
        {
        }

        /// <summary>
        /// In create mode channel is null.
        /// </summary>
        private Form_AddVirtualMesskanal(Class_RealerMesskanal host, Class_VirtuellerMesskanal channel)
        {
            this.host = host;
            this.channel = channel;
            InitializeComponent();
            wertebildungen = new Dictionary<CheckBox, Class_VirtuellerMesskanal.WERTEBILDUNG>
            {
                { checkBox_Minimalwert, Class_VirtuellerMesskanal.WERTEBILDUNG.Minimalwert },
                { checkBox_Mittelwert, Class_VirtuellerMesskanal.WERTEBILDUNG.Mittelwert },
                { checkBox_Maximalwert, Class_VirtuellerMesskanal.WERTEBILDUNG.Maximalwert },
                { checkBox_Differenzial, Class_VirtuellerMesskanal.WERTEBILDUNG.Differenzial },
                { checkBox_Tiefpass, Class_VirtuellerMesskanal.WERTEBILDUNG.Tiefpass },
            };
            label_Bezugskanal.Text = "Bezugskanal: " + host.FullSlashName;

            // Every real channel at the host's site except the host itself.
            referenzen = Class_Messkanal.GetChannels(host.Modul.Standort).OfType<Class_RealerMesskanal>().Where(k => k != host).ToList();
            comboBox_Referenzkanal.Items.Add("(keiner)");
            comboBox_Referenzkanal.Items.AddRange(referenzen.Select(k => (object)k.FullSlashName).ToArray());
            comboBox_Referenzkanal.SelectedIndex = 0;

            vorlagen = DB.DbGetOptions(host.Modul.Standort.Projekt, VorlagenPrefix);
            comboBox_Vorlage.Items.Add("(keine)");
            // The prefix is stripped for display; Vorlage adds it back to look the text up.
            comboBox_Vorlage.Items.AddRange(vorlagen.Keys.Select(k => (object)k.Substring(VorlagenPrefix.Length)).ToArray());
            comboBox_Vorlage.SelectedIndex = 0;

            if (channel != null)
            {
                Text = "Virtuellen Kanal bearbeiten: " + channel.FullSlashName;
                foreach (var w in wertebildungen)
                {
                    w.Key.Checked = w.Value == channel.Wertebildung;
                    w.Key.Enabled = false;
                }
                // Seconds are shown as minutes (CreateChannels multiplies by 60), and clamped
                // because NumericUpDown.Value throws outside Minimum..Maximum.
                numericUpDown_Intervall.Value = Math.Max(numericUpDown_Intervall.Minimum, Math.Min(numericUpDown_Intervall.Maximum, channel.Intervall / 60));
                numericUpDown_Intervall.Enabled = false;
                // ZeigeParameter reads indexes 0 to 3, so shorter lists are not shown.
                if (channel.Parameter.Count >= 4) ZeigeParameter(channel.Parameter);
            }
            // Sets the low-pass group's enabled state from the initial checkbox state.
            checkBox_Tiefpass_CheckedChanged(null, null);
        }

        /// <summary>
        /// In edit mode this is the channel's own mode; otherwise it is the first checked entry the
        /// dictionary yields, or Unbestimmt if none is checked.
        /// </summary>
        public Class_VirtuellerMesskanal.WERTEBILDUNG Wertebildung =>
            channel?.Wertebildung ?? wertebildungen.Where(w => w.Key.Checked).Select(w => w.Value).DefaultIfEmpty(Class_VirtuellerMesskanal.WERTEBILDUNG.Unbestimmt).First();

        /// <summary>T1, T2, X-Offset, Y-Offset beim Tiefpass; sonst die bisherigen Parameter.</summary>
        public List<double> Parameter
        {
            get
            {
                // Without low-pass, edit mode keeps the channel's BaseParameter and create mode
                // gets an empty list.
                if (!checkBox_Tiefpass.Checked) return channel?.BaseParameter ?? new List<double>();
                return new List<double> { double.Parse(textBox_T1.Text), double.Parse(textBox_T2.Text), double.Parse(textBox_X.Text), double.Parse(textBox_Y.Text) };
            }
        }

        /// <summary>Kanal, aus dessen Verlauf die Tiefpassparameter berechnet werden, oder null.</summary>
        public Class_RealerMesskanal ReferenceChannel => comboBox_Referenzkanal.SelectedIndex > 0 ? referenzen[comboBox_Referenzkanal.SelectedIndex - 1] : null;

        /// <summary>
        /// Null for "(keine)" at index 0.
        /// </summary>
        private string Vorlage => comboBox_Vorlage.SelectedIndex > 0 ? vorlagen[VorlagenPrefix + comboBox_Vorlage.SelectedItem] : null;

        /// <summary>
        /// Legt für jede gewählte Wertebildung einen virtuellen Kanal an, speichert ihn und berechnet
        /// ihn aus den vorhandenen Messwerten (oder erst ab jetzt).
        /// </summary>
        public void CreateChannels(bool checkAlarm)
        {
            foreach (var w in wertebildungen.Where(w => w.Key.Checked))
            {
                bool tiefpass = w.Value == Class_VirtuellerMesskanal.WERTEBILDUNG.Tiefpass;
                // With a template, the template name is the base name; otherwise it is the host
                // name plus the checkbox caption.
                string basis = tiefpass && Vorlage != null ? (string)comboBox_Vorlage.SelectedItem : host.Bezeichnung + " " + w.Key.Text;
                string name = basis;
                // Adds a counter from 2 until the module has no channel of that name: "K
                // Mittelwert", then "K Mittelwert 2", then "K Mittelwert 3".
                for (int n = 2; host.Modul.GetMesskanal(name) != null; n++) name = basis + " " + n;

                // Minutes times 60 give seconds, e.g. 15 becomes 900.
                var neu = new Class_VirtuellerMesskanal(name, host, w.Value, (uint)numericUpDown_Intervall.Value * 60, tiefpass ? Parameter : new List<double>());
                if (tiefpass && Vorlage != null)
                {
                    // Fields 0 to 3 are T1, T2, X and Y, fields 4 to 9 the scaling, and fields
                    // from 10 on the alarms.
                    string[] felder = Felder(Vorlage);
                    if (felder.Length >= 10) neu.graphScale.FromSSV(felder.Skip(4).Take(6).ToArray());
                    if (felder.Length > 10) neu.alarmList.FromSSV(felder.Skip(10).ToArray());
                }
                // For "jetzt" the start time is set here and Calculate below is skipped, so only
                // values from now on are computed.
                if (radioButton_startdatum_jetzt.Checked) neu.CalculatedTime = DateTime.UtcNow;
                // ReferenceChannel is null when "(keiner)" is selected.
                if (tiefpass) neu.GetLowPassParameter(ReferenceChannel);
                host.Modul.AddAndSaveNewMesskanal(neu);
                if (!radioButton_startdatum_jetzt.Checked) neu.Calculate(checkAlarm);
            }
        }

        /// <summary>
        /// Übernimmt Tiefpassvorlagen (Zeilen "Name;T1;T2;X;Y;Skalierung;Alarme" wie beim Export)
        /// als Projektoptionen; eine Vorlage gleichen Namens wird ersetzt.
        /// </summary>
        public static void SetLowpassTemplates(Class_Projekt p, string csvBody)
        {
            // Splitting on both CR and LF with RemoveEmptyEntries makes CRLF line ends yield no
            // blank lines.
            foreach (string zeile in csvBody.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int i = zeile.IndexOf(';');
                // Lines with no ';' or with an empty name are skipped, e.g. "A;1;2;0;0" stores
                // "1;2;0;0" under the prefix plus "A".
                if (i > 0) DB.DbSetOption(p, VorlagenPrefix + zeile.Substring(0, i), zeile.Substring(i + 1));
            }
        }

        private static string[] Felder(string vorlage) => vorlage.Split(';').Select(f => f.Trim()).ToArray();

        private void ZeigeParameter(IList<double> p)
        {
            textBox_T1.Text = p[0].ToString();
            textBox_T2.Text = p[1].ToString();
            textBox_X.Text = p[2].ToString();
            textBox_Y.Text = p[3].ToString();
        }

        private void checkBox_Tiefpass_CheckedChanged(object sender, EventArgs e)
        {
            groupBox_Tiefpass.Enabled = checkBox_Tiefpass.Checked;
        }

        private void comboBox_Vorlage_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Vorlage == null) return;
            string[] felder = Felder(Vorlage);
            // Fields that do not parse are shown as 0.
            if (felder.Length >= 4) ZeigeParameter(felder.Take(4).Select(f => double.TryParse(f, out double d) ? d : 0).ToArray());
        }

        private void button_Ok_Click(object sender, EventArgs e)
        {
            string fehler = null;
            // Only the first failing check is reported.
            if (!wertebildungen.Keys.Any(c => c.Checked)) fehler = "Bitte mindestens eine Wertebildung wählen.";
            else if (checkBox_Tiefpass.Checked)
            {
                double[] p = new double[4];
                if (!double.TryParse(textBox_T1.Text, out p[0]) || !double.TryParse(textBox_T2.Text, out p[1]) || !double.TryParse(textBox_X.Text, out p[2]) || !double.TryParse(textBox_Y.Text, out p[3]))
                    fehler = "T1, T2, X-Offset und Y-Offset müssen Zahlen sein.";
                else if (Math.Abs(p[2]) > 120)
                    fehler = "Der X-Offset darf höchstens 120 Minuten betragen.";
            }
            if (fehler != null)
            {
                MessageBox.Show(this, fehler, language.Form_LogIt_Fehlerhafte_Eingabe, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Set only when the input is valid; otherwise the dialog stays open.
            DialogResult = DialogResult.OK;
        }
    }
}
