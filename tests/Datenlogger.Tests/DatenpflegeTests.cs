/*
 * Checks the maintenance actions on stored readings: mean-value reduction, removal of duplicates,
 * outliers and zeros, and deletion of a table row or a channel's whole history. The tests share
 * the program of ProjektTests' fixture and the fixed start time T0. They register dialog answers
 * with p.Antworte, or with Taste for message boxes, before each click. The surviving values are
 * then read from the project database in time order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Seldarel.AlnoNex;
using Xunit;
using static Datenlogger.Tests.Programm;
using static Datenlogger.Tests.ProjektTests;

namespace Datenlogger.Tests
{
    /// <summary>Data reduction and the clean-up of stored values on a master start.</summary>
    public class DatenpflegeTests : IClassFixture<ProjektTests.Gestartet>
    {
        readonly Programm p;
        Form_LogIt F => p.Fenster;
        /// <summary>
        /// Start of the UTC hour three hours back, computed once for all tests in the class, so
        /// every offset used up to one hour stays in the past.
        /// </summary>
        static readonly DateTime T0 = DateTime.UtcNow.Date.AddHours(DateTime.UtcNow.Hour - 3);

        public DatenpflegeTests(ProjektTests.Gestartet programm)
        {
            p = programm;
            p.UnerwarteteDialoge.Clear();
        }

        /// <summary>A message box answered with this button; its text kept.</summary>
        internal static Action<Form> Taste(DialogResult taste, List<string> texte = null)
            => d => { texte?.Add(Feld<string>(d, "msgbox_text")); d.DialogResult = taste; };

        /// <summary>
        /// Only the Wert column of the channel's stored rows, oldest first.
        /// </summary>
        static object[] Werte(string projekt, Class_Messkanal kanal) => Messwerte(projekt, kanal).Select(z => z["Wert"]).ToArray();

        [Fact]
        public void Datenreduktion_eines_Moduls_Mittelwert_je_gewaehlter_Periode()
        {
            Class_Messkanal kanal = null;
            Ui(() =>
            {
                Class_Modul modul = p.NeuesModul(p.NeuerStandort(p.NeuesProjekt("Reduktion")), 11001);
                kanal = modul.Messkanäle.Single();
                // Every 5 minutes for an hour: 20.0, 20.2, ... 22.4 °C.
                for (int i = 0; i <= 12; i++) Assert.True(Temperatur(modul, 2000 + 20 * i, T0.AddMinutes(5 * i)));
                F.treeView_Main.SelectedNode = modul;
            });
            p.Antworte(d =>
            {
                Feld<RadioButton>(d, "radioButton_mittelwertbildung").Checked = true;
                // Worked example: 20.0 to 21.0 in the first half hour give a mean of 20.5; 21.2 to
                // 22.2 give 21.7; 22.4 alone at +60 stays 22.4.
                Feld<NumericUpDown>(d, "numericUpDown_Periode").Value = 2;   // half hours
                ((Button)d.AcceptButton).PerformClick();
            });
            Ui(() => Klick(F, "datenReduzierenToolStripMenuItem1"));
            Assert.Empty(p.UnerwarteteDialoge);
            // One mean a half hour; the last period's reading is replaced by its mean, not kept beside it.
            Assert.Equal(new object[] { T0, 20.5, T0.AddMinutes(30), 21.7, T0.AddHours(1), 22.4 }, Messwerte("Reduktion", kanal).SelectMany(z => z.Values));
        }

        [Fact]
        public void Doppelte_Ausreisser_und_Nullwerte_loeschen()
        {
            var meldungen = new List<string>();
            Class_Modul doppelt = null, ausreisser = null;
            Class_Projekt projekt = null;
            Ui(() =>
            {
                Class_Standort standort = p.NeuerStandort(projekt = p.NeuesProjekt("Pflege"));
                doppelt = p.NeuesModul(standort, 12001, "Doppelt");
                ausreisser = p.NeuesModul(standort, 12002, "Ausreißer");
                // A second value 5 s after the first: a duplicate.
                foreach (var (wert, sekunden) in new[] { (2000, 0), (2010, 5), (2100, 600) })
                    Assert.True(Temperatur(doppelt, wert, T0.AddSeconds(sekunden)));
                // A single zero among 20 °C is an outlier; the zeros at the end are not.
                int[] werte = { 2000, 2000, 2000, 0, 2000, 2000, 2000, 0, 0 };
                for (int i = 0; i < werte.Length; i++) Assert.True(Temperatur(ausreisser, werte[i], T0.AddMinutes(10 * i)));

                F.treeView_Main.SelectedNode = doppelt;
                // No answer is registered, so this action must finish without showing any dialog,
                // or it lands in UnerwarteteDialoge.
                Klick(F, "datenbankpflegeToolStripMenuItem");
            });
            // The 20.1 °C reading five seconds after 20.0 is removed; the first of the pair is
            // kept.
            Assert.Equal(new object[] { 20.0, 21.0 }, Werte("Pflege", doppelt.Messkanäle.Single()));

            p.Antworte(Taste(DialogResult.Yes, meldungen));
            Ui(() => { F.treeView_Main.SelectedNode = projekt; Klick(F, "ausreißerLöschenToolStripMenuItem"); });
            // The question names the number found: only the single zero at index 3 among the 20s.
            Assert.StartsWith("Sollen 1 ", meldungen.Single());
            // Eight readings remain, including the two trailing zeros; the duplicate module under
            // the same project is not touched.
            Assert.Equal(new object[] { 20.0, 20.0, 20.0, 20.0, 20.0, 20.0, 0.0, 0.0 }, Werte("Pflege", ausreisser.Messkanäle.Single()));

            p.Antworte(Taste(DialogResult.OK));
            Ui(() => { F.treeView_Main.SelectedNode = ausreisser.Messkanäle.Single(); Klick(F, "nullwerteLöschenToolStripMenuItem"); });
            // Zero deletion on the channel removes the two trailing zeros, leaving six readings of
            // 20 °C.
            Assert.Equal(Enumerable.Repeat((object)20.0, 6), Werte("Pflege", ausreisser.Messkanäle.Single()));
            Assert.Equal(new object[] { 20.0, 21.0 }, Werte("Pflege", doppelt.Messkanäle.Single()));
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Tabellenzeile_und_mit_Passwort_den_Verlauf_eines_Kanals_loeschen()
        {
            var meldungen = new List<string>();
            Class_Messkanal kanal = null;
            DataGridView grid = null;
            Ui(() =>
            {
                Class_Modul modul = p.NeuesModul(p.NeuerStandort(p.NeuesProjekt("Tabelle")), 13001);
                kanal = modul.Messkanäle.Single();
                foreach (int i in new[] { 0, 1, 2, 3 }) Assert.True(Temperatur(modul, 2000 + 100 * i, T0.AddMinutes(10 * i)));
                // On the table tab the user selects the channel, then a row.
                Feld<TabControl>(F, "tabControl_Main").SelectedTab = Feld<TabPage>(F, "tabPage_Tabelle");
                F.treeView_Main.SelectedNode = kanal;
                grid = Feld<DataGridView>(F, "dataGridView_Tabellenansicht");
                // Waits until the grid is bound and shows all four readings.
                Warte(() => grid.DataSource != null && grid.Rows.Count == 4);
                // Newest first: the row of 22 °C.
                grid.ClearSelection();
                grid.Rows[1].Selected = true;
            });
            p.Antworte(Taste(DialogResult.OK));
            Ui(() => Klick(F, "TabelleLoeschenToolStripMenuItem"));
            // The row for 22 °C is gone; the other three remain in time order.
            Assert.Equal(new object[] { 20.0, 21.0, 23.0 }, Werte("Tabelle", kanal));

            // A wrong password is refused; the right one deletes the channel's history.
            p.Antworte(Texteingabe("falsch"));
            p.Antworte(Ok(meldungen));
            Ui(() => Klick(F, "MesskanalArchivLöschenToolStripMenuItem"));
            // Only the refusal was shown, and all three readings remain.
            Assert.Equal(new[] { language.Form_LogIt_Archiv_löschen_abgelehnt }, meldungen);
            Assert.Equal(3, Werte("Tabelle", kanal).Length);
            // With the right password no further dialog is answered, and the final check confirms
            // none appeared unexpectedly.
            p.Antworte(Texteingabe(Global.RegistryGetOption("Password")));
            Ui(() => Klick(F, "MesskanalArchivLöschenToolStripMenuItem"));
            Assert.Empty(Werte("Tabelle", kanal));
            // Back to the first tab for later tests on the shared program.
            Ui(() => Feld<TabControl>(F, "tabControl_Main").SelectedIndex = 0);
            Assert.Empty(p.UnerwarteteDialoge);
        }
    }
}
