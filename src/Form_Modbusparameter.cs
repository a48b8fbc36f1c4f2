/*
 * Dialog showing two register values. Callers read NV 8 back through nv8 and the address through
 * the internal control field.
 */
using System;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public partial class Form_Modbusparameter : Form
    {
        /// <summary>Modbusadresse (NV 2) und Modbusparameter (NV 8) der Empfangsstation.</summary>
        public Form_Modbusparameter(ushort nv2, ushort nv8)
        {
            InitializeComponent();
            // The value is capped at the control's maximum of 255, because assigning a larger
            // Value to a NumericUpDown throws.
            numericUpDown_Modbusadresse.Value = Math.Min(nv2, numericUpDown_Modbusadresse.Maximum);
            numericUpDown_NV8.Value = nv8;
        }

        public ushort nv8 => (ushort)numericUpDown_NV8.Value;
    }
}
