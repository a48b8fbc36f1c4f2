/*
 * Window that reads a run of registers through the supplied TTR and lists each one by address,
 * decimal value and four-digit hex, and that writes a single register value. A status label
 * reports the outcome of each action. The constructor shows the window itself, so callers only
 * construct it.
 */
using System;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public partial class Form_ModbusTester : Form
    {
        private readonly TTR ttr;

        /// <summary>Liest und schreibt Register der Empfangsstation; das Fenster zeigt sich selbst.</summary>
        public Form_ModbusTester(TTR ttr)
        {
            this.ttr = ttr;
            InitializeComponent();
            Show();
        }

        private void button_Lesen_Click(object sender, EventArgs e)
        {
            // The list is cleared first, so a failed read leaves it empty instead of showing old
            // values.
            listView_Register.Items.Clear();
            ushort adresse = (ushort)numericUpDown_Adresse.Value;
            if (!ttr.ReadData(adresse, out ushort[] werte, (byte)numericUpDown_Anzahl.Value, (byte)numericUpDown_Station.Value))
            {
                label_Status.Text = "Lesen fehlgeschlagen";
                return;
            }
            // Each row's address is the start address plus i. For example, start 100 with values
            // 255 and 16 gives rows "100, 255, 0x00FF" and "101, 16, 0x0010".
            for (int i = 0; i < werte.Length; i++)
                listView_Register.Items.Add(new ListViewItem(new[] { (adresse + i).ToString(), werte[i].ToString(), "0x" + werte[i].ToString("X4") }));
            label_Status.Text = werte.Length + " Register gelesen";
        }

        private void button_Schreiben_Click(object sender, EventArgs e)
        {
            // The designer ranges (station 1–255, value 0–65535) keep these casts within byte and
            // ushort.
            bool ok = ttr.WriteData((int)numericUpDown_Adresse.Value, (ushort)numericUpDown_Wert.Value, (byte)numericUpDown_Station.Value);
            label_Status.Text = ok ? "Register " + numericUpDown_Adresse.Value + " geschrieben" : "Schreiben fehlgeschlagen";
        }
    }
}
