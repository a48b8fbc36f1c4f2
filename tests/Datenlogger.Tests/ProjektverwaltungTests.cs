/*
 * Covers the program's password and its project files on a master start. The password is changed
 * through its dialog. Projects are deleted, exported and imported, deactivated, and moved out and
 * brought back, and the database folder is chosen. ProjektMitModul makes each project with one
 * module and one logged value, so a file moved out and back in can be checked by its module and
 * value. The registry path option is restored in finally, and the password is always read from the
 * registry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Seldarel.AlnoNex;
using Xunit;
using static Datenlogger.Tests.Programm;

namespace Datenlogger.Tests
{
    /// <summary>The program's password and the project files of a master start: delete, (de)activate, outsource, export and import, DB folder.</summary>
    public class ProjektverwaltungTests : IClassFixture<ProjektTests.Gestartet>
    {
        readonly Programm p;
        Form_LogIt F => p.Fenster;

        /// <summary>
        /// Each test gets a new instance but shares the fixture, so unexpected dialogs of an
        /// earlier test are cleared first.
        /// </summary>
        public ProjektverwaltungTests(ProjektTests.Gestartet programm)
        {
            p = programm;
            p.UnerwarteteDialoge.Clear();
        }

        /// <summary>An answer to Mono's folder dialog: this folder chosen, then OK.</summary>
        internal static Action<Form> Ordnerwahl(string ordner) => d =>
        {
            // The dialog's field "owner" holds the folder dialog; its path is set before the
            // accept button closes the form.
            Feld<FolderBrowserDialog>(d, "owner").SelectedPath = ordner;
            ((Button)d.AcceptButton).PerformClick();
        };

        /// <summary>
        /// Makes a project with a site and a placed module, plus one value of 21.5 °C five minutes
        /// ago, so moved files can be checked by their logged value.
        /// </summary>
        Class_Modul ProjektMitModul(string name, uint seriennummer)
        {
            Class_Modul modul = p.NeuesModul(p.NeuerStandort(p.NeuesProjekt(name)), seriennummer);
            Assert.True(ProjektTests.Temperatur(modul, 2150, DateTime.UtcNow.AddMinutes(-5)));
            return modul;
        }

        /// <summary>
        /// True when the first cell of some row in the overview grid holds the project's name.
        /// </summary>
        bool InUebersicht(string projekt) => Feld<DataGridView>(F, "dataGridView_Übersicht").Rows.Cast<DataGridViewRow>().Any(r => (string)r.Cells[0].Value == projekt);

        [Fact]
        public void Passwort_aendern_falsches_altes_und_zu_kurzes_neues_abgelehnt()
        {
            var meldungen = new List<string>();
            // The current password is read from the registry because another test may have changed
            // it.
            string alt = Global.RegistryGetOption("Password");
            // The message boxes open in the dialog's own loop, one after the other.
            p.Antworte(d => d.BeginInvoke(new Action(() =>
            {
                // Run through BeginInvoke, the three attempts happen inside the shown dialog's own
                // loop, each message box opening and being answered in turn; the first gives a
                // wrong old password.
                Eingeben(d, "textBox_Alt", "falsch", "textBox_Neu", "Geheim", "textBox_Wiederholung", "Geheim");
                // "Geh" has three characters, one below the minimum, and must be refused.
                Eingeben(d, "textBox_Alt", alt, "textBox_Neu", "Geh", "textBox_Wiederholung", "Geh");
                Eingeben(d, "textBox_Alt", alt, "textBox_Neu", "Geheim", "textBox_Wiederholung", "Geheim");
            })));
            // One OK answer per message box, with its text collected in order.
            for (int i = 0; i < 3; i++) p.Antworte(Ok(meldungen));
            Ui(() => Klick(F, "passwortÄndernToolStripMenuItem"));
            Assert.Equal(new[] { language.Form_ChangePassword_Passwort_nicht_korrekt, language.Form_ChangePassword_Min4Zeichen, language.Form_ChangePassword_Passwort_geändert }, meldungen);
            // The last attempt is stored, so later tests must read the password from the registry.
            Assert.Equal("Geheim", Global.RegistryGetOption("Password"));
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Projekt_exportieren_loeschen_und_wieder_importieren_das_unbekannte_nicht_loeschbar()
        {
            var meldungen = new List<string>();
            string ausfuhr = Directory.CreateDirectory(Path.Combine(p.Ordner, "Ausfuhr")).FullName;
            string datei = Path.Combine(p.Ordner, "GSL_Reise.mdb");
            Class_Modul modul = null;
            Ui(() => F.treeView_Main.SelectedNode = Class_Projekt.UNKNOWN_PROJECT);
            p.Antworte(Ok(meldungen));
            // The unknown project cannot be deleted: one message names it, and its file stays.
            Ui(() => Klick(F, "ProjektLoeschenToolStripMenuItem"));
            Assert.Contains(language.UNKNOWN_PROJECT, meldungen.Single());
            Assert.True(File.Exists(Path.Combine(p.Ordner, "GSL_" + language.UNKNOWN_PROJECT + ".mdb")));

            Ui(() => F.treeView_Main.SelectedNode = (modul = ProjektMitModul("Reise", 13579)).Standort.Projekt);
            p.Antworte(Ordnerwahl(ausfuhr));
            Ui(() => Klick(F, "projektExportierenToolStripMenuItem"));
            // The exported file is a byte-for-byte copy of the project's database.
            Assert.Equal(File.ReadAllBytes(datei), File.ReadAllBytes(Path.Combine(ausfuhr, "GSL_Reise.mdb")));

            // Deleted from the project's menu after the question.
            p.Antworte(Ok(meldungen));
            // The question asked before the delete is answered with OK; the project's file, tree
            // node and overview row all go.
            Ui(() => Klick(F, "löschenToolStripMenuItem"));
            Assert.Contains("Reise", meldungen[1]);
            Assert.False(File.Exists(datei));
            Ui(() => Assert.Null(p.Projekt("Reise")));
            Ui(() => Assert.False(InUebersicht("Reise")));

            p.Antworte(Datei(Path.Combine(ausfuhr, "GSL_Reise.mdb")));
            Ui(() => Klick(F, "importierenToolStripMenuItem"));
            Ui(() =>
            {
                // After the import the project holds its one site with the same placed module, and
                // its value is read back from the imported database.
                Class_Modul zurueck = p.Projekt("Reise").Nodes.Cast<TreeNode>().Single().Nodes.Cast<Class_Modul>().Single();
                Assert.Equal((13579u, true), (zurueck.Seriennummer, zurueck.Platziert));
                Assert.True(InUebersicht("Reise"));
            });
            Assert.Equal(21.5, Zeilen("Reise", "T_LogMessdaten", "Wert").Single()["Wert"]);
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Projekt_deaktivieren_und_wieder_aktivieren()
        {
            Class_Projekt projekt = null;
            string Aktiv() => Zeilen("Schalter", "T_Options where [Key] = 'Aktiv'", "Value").Single()["Value"] as string;
            Ui(() =>
            {
                F.treeView_Main.SelectedNode = projekt = ProjektMitModul("Schalter", 24680).Standort.Projekt;
                // The menu shows the project's state when it opens.
                F.contextMenuStrip_treeViewMain_Projekt.Show(F, new System.Drawing.Point(50, 50));
                F.contextMenuStrip_treeViewMain_Projekt.Close();
                // Opening and closing the menu just before lets it take the project's state; the
                // click then toggles the project to inactive and unchecked.
                Klick(F, "ProjektAktivToolStripMenuItem");
                Assert.False(projekt.Active);
                Assert.False(projekt.Checked);
            });
            // The state is stored as the string "False" under the key Aktiv in T_Options.
            Assert.Equal("False", Aktiv());
            Ui(() =>
            {
                Klick(F, "ProjektAktivToolStripMenuItem");
                Assert.True(projekt.Active);
                Assert.True(projekt.Checked);
            });
            Assert.Equal("True", Aktiv());
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Projekt_auslagern_und_einlagern()
        {
            string datei = Path.Combine(p.Ordner, "GSL_Keller.mdb"), ausgelagert = Path.Combine(p.Ordner, language.Form_LogIt_Ausgelagert + "_Keller.mdb");
            Ui(() => F.treeView_Main.SelectedNode = ProjektMitModul("Keller", 97531).Standort.Projekt);
            // Moving the project out asks nothing: its file is replaced by one named with the
            // resource prefix, and the project leaves the tree and the overview.
            Ui(() => Klick(F, "auslagernToolStripMenuItem"));
            Assert.False(File.Exists(datei));
            Assert.True(File.Exists(ausgelagert));
            Ui(() => Assert.Null(p.Projekt("Keller")));
            Ui(() => Assert.False(InUebersicht("Keller")));

            p.Antworte(Datei(ausgelagert));
            Ui(() => Klick(F, "einlagernToolStripMenuItem"));
            Assert.False(File.Exists(ausgelagert));
            // Bringing it back removes the moved-out file and writes "False" under Ausgelagert;
            // the project is active again with its module and its one value.
            Assert.Equal("False", Zeilen("Keller", "T_Options where [Key] = 'Ausgelagert'", "Value").Single()["Value"]);
            Ui(() =>
            {
                Class_Projekt projekt = p.Projekt("Keller");
                Assert.True(projekt.Active);
                Assert.Equal(97531u, projekt.Nodes[0].Nodes.Cast<Class_Modul>().Single().Seriennummer);
            });
            Assert.Single(Zeilen("Keller", "T_LogMessdaten", "Wert"));
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Datenbankverzeichnis_gewaehlt_steht_in_der_Registry()
        {
            var meldungen = new List<string>();
            string neu = Directory.CreateDirectory(Path.Combine(p.Ordner, "Neu")).FullName;
            var projektmenue = Feld<ToolStripMenuItem>(F, "projektToolStripMenuItem");
            var menue = Feld<ToolStripMenuItem>(F, "datenbankverzeichnisToolStripMenuItem");
            var textfeld = Feld<ToolStripTextBox>(F, "toolStripTextBox_Datenbankverzeichnis");
            // The folder answer is registered first, then the restart question's answer, which
            // records its text and cancels.
            p.Antworte(Ordnerwahl(neu));
            // The restart is declined: the test goes on in this program.
            p.Antworte(d => { meldungen.Add(Feld<string>(d, "msgbox_text")); ((Button)d.CancelButton).PerformClick(); });
            try
            {
                Ui(() =>
                {
                    // Both drop-downs are opened so the text box is shown, and it must show the
                    // current folder.
                    projektmenue.ShowDropDown();
                    menue.ShowDropDown();
                    Assert.Equal(p.Ordner, textfeld.Text);
                    // A double click in the text box opens the folder dialog; its choice closes the menu.
                    typeof(ToolStripItem).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(textfeld, new object[] { EventArgs.Empty });
                    // OnDoubleClick is protected, so it was raised by reflection; the test waits
                    // until the restart question has been answered, then closes the menu.
                    Warte(() => meldungen.Count == 1);
                    projektmenue.HideDropDown();
                });
                // The chosen folder is stored as DB_PATH.
                Assert.Equal(neu, Global.RegistryGetOption("DB_PATH"));
                Assert.Equal(language.NeustartErforderlich, meldungen.Single());
                Assert.Empty(p.UnerwarteteDialoge);
            }
            finally
            {
                // DB_PATH is set back to the test folder even on failure, so later tests run in
                // it.
                Global.RegistrySetOption("DB_PATH", p.Ordner);
                // Closing the window leaves the main menu's items undisposed; the text box, laid out
                // in its shown drop-down, would measure itself in the finalizer when the runner unloads.
                Ui(() => textfeld.Dispose());
            }
        }
    }
}
