/*
 * Lets the user replace the password stored as registry option "Password": OK compares the old
 * entry with it, checks the new one for length and repetition, and only when all three checks pass
 * writes it and closes with OK.
 */
using System;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public partial class Form_ChangePassword : Form
    {
        public Form_ChangePassword()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Prüft das alte Passwort und speichert das neue als Registry-Option "Password". Bei einem
        /// Fehler bleibt der Dialog offen.
        /// </summary>
        private void button_Ok_Click(object sender, EventArgs e)
        {
            // The checks run in this order, and each one returns early, so a wrong old password is
            // reported before any problem with the new one.
            if (textBox_Alt.Text != Global.RegistryGetOption("Password"))
            {
                MessageBox.Show(this, language.Form_ChangePassword_Passwort_nicht_korrekt, language.Form_ChangePassword_Fehlerhafte_Eingabe, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // The length counts characters: "abc" (3) is refused and "abcd" (4) passes.
            if (textBox_Neu.Text.Length < 4)
            {
                MessageBox.Show(this, language.Form_ChangePassword_Min4Zeichen, language.Form_ChangePassword_Fehlerhafte_Eingabe, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (textBox_Neu.Text != textBox_Wiederholung.Text)
            {
                MessageBox.Show(this, language.Form_ChangePassword_keine_Passwortübereinstimmung, language.Form_ChangePassword_Fehlerhafte_Eingabe, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            Global.RegistrySetOption("Password", textBox_Neu.Text);
            MessageBox.Show(this, language.Form_ChangePassword_Passwort_geändert, language.Form_ChangePassword_Bestätigung, MessageBoxButtons.OK, MessageBoxIcon.Information);
            // This closes a modally shown dialog, while the early returns keep it open for
            // correction.
            DialogResult = DialogResult.OK;
        }
    }
}
