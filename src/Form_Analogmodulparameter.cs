/*
 * Edits an analog input's mode, scale factor, offset and unit. Both combo boxes are filled in the
 * order of the two static arrays, so each selected index maps straight back through those arrays.
 * Faktor and Offset are set only once OK has parsed both text fields.
 */
using System;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public partial class Form_Analogmodulparameter : Form
    {
        /// <summary>
        /// Only these three modes are offered, and their order fixes the combo indexes.
        /// </summary>
        private static readonly Class_Analogmodul.ANALOGMODI[] modi = { Class_Analogmodul.ANALOGMODI.SPANNUNG_0_10_V, Class_Analogmodul.ANALOGMODI.STROM_0_20_MA, Class_Analogmodul.ANALOGMODI.STROM_4_20_MA };
        private static readonly Class_Messkanal.EINHEIT[] einheiten = (Class_Messkanal.EINHEIT[])Enum.GetValues(typeof(Class_Messkanal.EINHEIT));

        /// <summary>Eingangsart, Skalierung (Wert * Faktor + Offset) und Einheit eines Analogeingangs.</summary>
        public Form_Analogmodulparameter(Class_Analogmodul.ANALOGMODI analogModus, double faktor, double offset, Class_Messkanal.EINHEIT einheit)
        {
            InitializeComponent();
            foreach (var modus in modi) comboBox_Modus.Items.Add(Class_Analogmodul.Analogmodi2String(modus));
            // Uses the enum name when the display text is empty.
            foreach (var e in einheiten) comboBox_Einheit.Items.Add(Class_Messkanal.Einheit_ToString(e) != "" ? Class_Messkanal.Einheit_ToString(e) : e.ToString());
            // A mode not in the list gives IndexOf -1, so the first entry is selected.
            comboBox_Modus.SelectedIndex = Math.Max(0, Array.IndexOf(modi, analogModus));
            comboBox_Einheit.SelectedIndex = Array.IndexOf(einheiten, einheit);
            textBox_Faktor.Text = faktor.ToString();
            textBox_Offset.Text = offset.ToString();
        }

        public Class_Analogmodul.ANALOGMODI AnalogModus => modi[comboBox_Modus.SelectedIndex];
        /// <summary>
        /// Stays 0 until OK has parsed both fields.
        /// </summary>
        public double Faktor { get; private set; }
        public double Offset { get; private set; }
        public Class_Messkanal.EINHEIT Einheit => einheiten[comboBox_Einheit.SelectedIndex];

        private void button_Ok_Click(object sender, EventArgs e)
        {
            if (!double.TryParse(textBox_Faktor.Text, out double faktor) || !double.TryParse(textBox_Offset.Text, out double offset))
            {
                MessageBox.Show(this, "Faktor und Offset müssen Zahlen sein.", language.Form_LogIt_Fehlerhafte_Eingabe, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            Faktor = faktor;
            Offset = offset;
            DialogResult = DialogResult.OK;
        }
    }
}
