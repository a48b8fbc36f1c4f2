/*
 * Lets the user choose the interface and the range (from a date, or a block range) for reading a
 * module's log memory. The constructor presets the controls from the module, the handlers keep
 * enabled states and the block range consistent, and AbfrageConfig reads the current control
 * values each time it is accessed.
 */
using System;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public partial class Form_LogdatenabfrageZeitintervall : Form
    {
        /// <summary>
        /// Wahl von Schnittstelle und Bereich (ab Datum oder Blöcke) für das Auslesen des
        /// Logdatenspeichers eines Moduls. Die Empfangsstation ist nur bei einem Standort mit TTR
        /// wählbar.
        /// </summary>
        public Form_LogdatenabfrageZeitintervall(Class_Modul modul)
        {
            InitializeComponent();
            Text = "Logdatenspeicher einlesen: " + modul.FullSlashName;
            // Only a site with a TTR receiver enables TTR4; otherwise TTP stays checked by
            // default.
            radioButton_TTR4.Enabled = modul.Standort != null && modul.Standort.ReceiverTyp == Class_Standort.ReceiverType.TTR;
            // Dates not later than the picker's MinDate, which would throw on assignment, fall
            // back to one week before today.
            dateTimePicker_Datum.Value = modul.logger != null && modul.logger.ReadOutDate > dateTimePicker_Datum.MinDate ? modul.logger.ReadOutDate : DateTime.Today.AddDays(-7);
            // Block numbers start at 0, so with 100 blocks both controls allow 0 to 99.
            numericUpDown_BlockBegin.Maximum = numericUpDown_BlockEnd.Maximum = Class_Logger.LogdatenSpeicherBlocks - 1;
            numericUpDown_BlockEnd.Value = numericUpDown_BlockEnd.Maximum;
        }

        public LogdatenabfrageConfig AbfrageConfig => new LogdatenabfrageConfig
        {
            Abfrageschnittstelle = radioButton_TTR4.Checked ? Logdatenabfrageschnittstelle.TTR4 : Logdatenabfrageschnittstelle.TTP,
            AbfrageTyp = radioButton_Bloecke.Checked ? Logdatenabfragebereichstyp.Blöcke : Logdatenabfragebereichstyp.Datum,
            Abfragedatum = dateTimePicker_Datum.Value,
            BlockBegin = (ushort)numericUpDown_BlockBegin.Value,
            BlockEnd = (ushort)numericUpDown_BlockEnd.Value,
        };

        private void radioButton_Bereich_CheckedChanged(object sender, EventArgs e)
        {
            dateTimePicker_Datum.Enabled = radioButton_Datum.Checked;
            numericUpDown_BlockBegin.Enabled = numericUpDown_BlockEnd.Enabled = radioButton_Bloecke.Checked;
        }

        private void numericUpDown_Block_ValueChanged(object sender, EventArgs e)
        {
            // Der Anfang liegt nie hinter dem Ende.
            if (numericUpDown_BlockBegin.Value > numericUpDown_BlockEnd.Value)
            {
                // The control just changed wins. Example: begin raised to 10 while end is 5 sets
                // end to 10. The reentrant call then finds begin equal to end and stops.
                if (sender == numericUpDown_BlockBegin) numericUpDown_BlockEnd.Value = numericUpDown_BlockBegin.Value;
                else numericUpDown_BlockBegin.Value = numericUpDown_BlockEnd.Value;
            }
        }
    }
}
