/*
 * Shows a module's controller parameters in a dialog and turns the user's choices back into values
 * and a 16-bit control word. The constructor fills each field from the module, clamped to the
 * control's range, and decodes the NV27 bits into check boxes and one of three relay modes. The
 * properties read the controls back, and NV27 rebuilds the word from them. With nurAnzeige every
 * group box is disabled and OK is hidden, so the dialog can only be closed with Cancel.
 */
using System;
using System.Windows.Forms;
using static Seldarel.AlnoNex.Class_Sensoraktormodul;

namespace Seldarel.AlnoNex
{
    public partial class Form_Reglerparameter : Form
    {
        private readonly ushort nv27;

        /// <summary>
        /// Reglerparameter eines Sensor-Aktormoduls, vorbelegt mit den Werten des Moduls; mit
        /// nurAnzeige lassen sie sich nicht ändern.
        /// </summary>
        public Form_Reglerparameter(Class_Sensoraktormodul modul, bool nurAnzeige)
        {
            InitializeComponent();
            Text = language.Form_LogIt_Reglerparameter + ": " + modul.FullSlashName;
            // Disabling a group box disables everything inside it; the OK and Cancel buttons sit
            // directly on the form and are not affected here.
            foreach (Control c in Controls)
                if (c is GroupBox) c.Enabled = !nurAnzeige;
            button_Ok.Visible = !nurAnzeige;
            // The original word is kept so that the NV27 getter can carry bit6 and bit7 over
            // unchanged.
            nv27 = modul.NV27;
            // NumericUpDown throws ArgumentOutOfRangeException when Value is set outside
            // Minimum..Maximum, so every module value goes through Begrenzt first.
            numericUpDown_SollAus.Value = Begrenzt(numericUpDown_SollAus, modul.TemperaturAus);
            numericUpDown_SollEin.Value = Begrenzt(numericUpDown_SollEin, modul.TemperaturEin);
            numericUpDown_CoolingOff.Value = Begrenzt(numericUpDown_CoolingOff, modul.CoolingOff);
            numericUpDown_CoolingOn.Value = Begrenzt(numericUpDown_CoolingOn, modul.CoolingOn);
            numericUpDown_CoolingOffMax.Value = Begrenzt(numericUpDown_CoolingOffMax, modul.CoolingOffMax);
            numericUpDown_CoolingOnMin.Value = Begrenzt(numericUpDown_CoolingOnMin, modul.CoolingOnMin);
            numericUpDown_Abtauen.Value = Begrenzt(numericUpDown_Abtauen, modul.Abtauen);
            checkBox_inv.Checked = (nv27 & (ushort)NV27Flags.inv) != 0;
            checkBox_heiz.Checked = (nv27 & (ushort)NV27Flags.heiz) != 0;
            checkBox_rcv_wd.Checked = (nv27 & (ushort)NV27Flags.rcv_wd) != 0;
            checkBox_tuer_logik_aus.Checked = (nv27 & (ushort)NV27Flags.tuer_logik_aus) != 0;
            checkBox_res_tuer.Checked = (nv27 & (ushort)NV27Flags.res_tuer) != 0;
            // When disable_contr is clear the relay counts as controlled, whatever abs_relais
            // says. When it is set, abs_relais chooses between fixed on and fixed off.
            if ((nv27 & (ushort)NV27Flags.disable_contr) == 0) radioButton_geregelt.Checked = true;
            else if ((nv27 & (ushort)NV27Flags.abs_relais) != 0) radioButton_ein.Checked = true;
            else radioButton_aus.Checked = true;
        }

        /// <summary>
        /// Clamps into the control's range: 200 with maximum 127 becomes 127, and -60 with minimum
        /// -55 becomes -55.
        /// </summary>
        private static decimal Begrenzt(NumericUpDown n, double wert) => Math.Max(n.Minimum, Math.Min(n.Maximum, (decimal)wert));

        public double SollEin => (double)numericUpDown_SollEin.Value;
        public double SollAus => (double)numericUpDown_SollAus.Value;
        /// <summary>Zeiten in Minuten; 0 = unverändert.</summary>
        public uint CoolingOn => (uint)numericUpDown_CoolingOn.Value;
        /// <summary>
        /// The time controls have minimum 0 and no decimal places, so these casts yield whole
        /// minutes.
        /// </summary>
        public uint CoolingOff => (uint)numericUpDown_CoolingOff.Value;
        public uint Abtauen => (uint)numericUpDown_Abtauen.Value;
        public double CoolingOffMax => (double)numericUpDown_CoolingOffMax.Value;
        public double CoolingOnMin => (double)numericUpDown_CoolingOnMin.Value;

        public Relaisschaltung Relais => radioButton_ein.Checked ? Relaisschaltung.on : radioButton_aus.Checked ? Relaisschaltung.off : Relaisschaltung.controlled;

        /// <summary>
        /// Reglerwort: die Schalter des Dialogs; ein fest geschaltetes Relais schaltet die Regelung
        /// aus (disable_contr), abs_relais steht für "ein". Die übrigen Bits bleiben wie im Modul.
        /// </summary>
        public ushort NV27
        {
            get
            {
                // Only bit6 and bit7 come from the module's word; every other bit starts cleared
                // and is set below from the controls.
                var flags = (NV27Flags)nv27 & (NV27Flags.bit6 | NV27Flags.bit7);
                if (checkBox_inv.Checked) flags |= NV27Flags.inv;
                if (checkBox_heiz.Checked) flags |= NV27Flags.heiz;
                if (checkBox_rcv_wd.Checked) flags |= NV27Flags.rcv_wd;
                if (checkBox_tuer_logik_aus.Checked) flags |= NV27Flags.tuer_logik_aus;
                if (checkBox_res_tuer.Checked) flags |= NV27Flags.res_tuer;
                // Mirrors the constructor's decoding: "fest ein" gives disable_contr and
                // abs_relais, "fest aus" gives disable_contr alone, and "geregelt" gives neither.
                if (Relais != Relaisschaltung.controlled) flags |= NV27Flags.disable_contr;
                if (Relais == Relaisschaltung.on) flags |= NV27Flags.abs_relais;
                return (ushort)flags;
            }
        }
    }
}
