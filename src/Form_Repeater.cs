/*
 * Tracks repeaters reported by radio in a dictionary keyed by serial number, with one list view
 * row per repeater whose Tag holds the same Repeater object; RepeaterInfo adds or refreshes both.
 * One window serves two modes: a modeless read-only list (UserDialog) and a modal picker
 * (UserSelection) that preselects rows matching the target number. SetSollRepeaterNumber writes
 * the target number over the transceiver and, on success, refreshes the row through RepeaterInfo.
 * Closing the modeless window only hides it, so later reports keep filling the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    /// <summary>
    /// Liste der per Funk gemeldeten Repeater (Repeaterinfo-Telegramme). Dient zur Anzeige, zur
    /// Auswahl eines Repeaters bei der Inbetriebnahme und zum Senden der Soll-Repeaternummer.
    /// </summary>
    public partial class Form_Repeater : Form
    {
        /// <summary>
        /// Last reported state of one repeater; the row's Tag points to this object, so row and
        /// entry are matched by reference.
        /// </summary>
        public class Repeater
        {
            public uint Seriennummer;
            public int IstRepeaternummer;
            public string Firmware;
        }

        /// <summary>
        /// Key is the serial number, so a repeater that reports again updates its entry instead of
        /// adding a duplicate row.
        /// </summary>
        private readonly Dictionary<uint, Repeater> repeaterListe = new Dictionary<uint, Repeater>();

        public Form_Repeater()
        {
            InitializeComponent();
        }

        /// <summary>Trägt einen gemeldeten Repeater ein oder aktualisiert ihn.</summary>
        public void RepeaterInfo(uint seriennummer, byte istNummer, string firmware, byte sollNummer)
        {
            if (!repeaterListe.TryGetValue(seriennummer, out Repeater repeater))
            {
                repeater = new Repeater { Seriennummer = seriennummer };
                repeaterListe.Add(seriennummer, repeater);
                // Five empty strings create the five subitems that are indexed 0 to 4 below.
                listView_Repeater.Items.Add(new ListViewItem(new string[5]) { Tag = repeater });
            }
            repeater.IstRepeaternummer = istNummer;
            repeater.Firmware = firmware;
            // Finds the row by reference equality of its Tag with the stored Repeater.
            foreach (ListViewItem item in listView_Repeater.Items)
            {
                if (item.Tag != repeater) continue;
                item.SubItems[0].Text = Class_Modul.SeriennummerToString(seriennummer);
                item.SubItems[1].Text = istNummer.ToString();
                item.SubItems[2].Text = sollNummer.ToString();
                item.SubItems[3].Text = firmware;
                // Time of the latest report in local time, general date/time format.
                item.SubItems[4].Text = DateTime.Now.ToString("G");
            }
        }

        /// <summary>Zeigt die Liste der gemeldeten Repeater.</summary>
        public void UserDialog()
        {
            // An already shown window is only brought to the front.
            if (Visible)
            {
                Activate();
                return;
            }
            label_Hinweis.Text = "Gemeldete Repeater";
            button_Ok.Visible = false;
            button_Cancel.Text = "Schließen";
            Show(Global.Form_Main);
        }

        /// <summary>
        /// Lässt den Repeater wählen, der in Betrieb genommen wird; null bei Abbruch.
        /// </summary>
        public Repeater UserSelection(byte sollNummer)
        {
            // A visible form cannot be shown modally, so the modeless view is hidden first.
            if (Visible) Hide();
            label_Hinweis.Text = "Repeater für " + language.Repeaternummer + " " + sollNummer + " wählen (die Liste füllt sich mit den gemeldeten Repeatern):";
            button_Ok.Visible = true;
            button_Cancel.Text = "Abbrechen";
            foreach (ListViewItem item in listView_Repeater.Items)
                item.Selected = ((Repeater)item.Tag).IstRepeaternummer == sollNummer;
            // Returns null on cancel or when the user left no row selected.
            if (ShowDialog(Global.Form_Main) != DialogResult.OK || listView_Repeater.SelectedItems.Count == 0)
                return null;
            return (Repeater)listView_Repeater.SelectedItems[0].Tag;
        }

        /// <summary>
        /// Sendet die Soll-Repeaternummer über den Transceiver an den Repeater; schlägt das fehl,
        /// gilt sie nur lokal.
        /// </summary>
        public void SetSollRepeaterNumber(Class_Repeatermodul modul)
        {
            uint seriennummer = modul.Seriennummer;
            // On failure nothing is refreshed, so the list keeps the old target number.
            if (!Global.TTP.WriteNV((ushort)modul.RepeaterNummer, NvRepeaternummer, ref seriennummer, Class_TTP.KANAL.TRANSCEIVER, modul.Binary_Mode, true))
            {
                MessageBox.Show(language.Form_Repeater_Uebertragungsfehler_Konfiguration + Environment.NewLine + language.Form_Repeater_Uebertragungsfehler_nur_lokal,
                    language.Form_Repeater_Uebertragungsfehler, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Only a repeater already reported by radio gets its row refreshed; the numbers are
            // cast to byte for RepeaterInfo.
            if (repeaterListe.TryGetValue(modul.Seriennummer, out Repeater repeater))
                RepeaterInfo(repeater.Seriennummer, (byte)repeater.IstRepeaternummer, repeater.Firmware, (byte)modul.RepeaterNummer);
        }

        /// <summary>NV-Zelle des Repeaters, die seine Repeaternummer hält.</summary>
        private const byte NvRepeaternummer = 7;

        /// <summary>
        /// Only a user close of the modeless view is turned into hiding; a modal picker closes
        /// normally and returns its result.
        /// </summary>
        private void Form_Repeater_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Das Fenster bleibt für weitere Meldungen erhalten.
            if (!Modal && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            // Only the modeless view is hidden here.
            if (!Modal) Hide();
        }
    }
}
