/*
 * Exercises the tree's context menus for sites, modules and channels against one program shared by
 * the class fixture. Each test works in its own new project, so the rows it reads from that
 * project's tables are its own. Every action is a menu click on the UI thread. Dialogs the click
 * opens are answered beforehand by queuing replies with p.Antworte, in the order the program shows
 * them. A dialog left without an answer ends up in UnerwarteteDialoge, which every test expects to
 * be empty. Results are checked both on the tree nodes and in the project database through Zeilen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Seldarel.AlnoNex;
using Xunit;
using static Datenlogger.Tests.DatenpflegeTests;
using static Datenlogger.Tests.Programm;

namespace Datenlogger.Tests
{
    /// <summary>Sites, modules and channels renamed and deleted, a memory card read, a module CSV time-corrected.</summary>
    public class StandortModulTests : IClassFixture<ProjektTests.Gestartet>
    {
        readonly Programm p;
        Form_LogIt F => p.Fenster;

        public StandortModulTests(ProjektTests.Gestartet programm)
        {
            p = programm;
            // The fixture outlives single tests, so dialogs recorded by an earlier test are
            // discarded here.
            p.UnerwarteteDialoge.Clear();
        }

        [Fact]
        public void Standort_umbenennen_und_loeschen()
        {
            Class_Standort standort = null;
            Ui(() => F.treeView_Main.SelectedNode = standort = p.NeuerStandort(p.NeuesProjekt("Standorte")));
            Ui(() => p.NeuesModul(standort, 21001));
            // Queued before the click, this answer fills the text input the rename opens with
            // Keller.
            p.Antworte(Texteingabe("Keller"));
            Ui(() => Klick(F, "standortUmbenennenToolStripMenuItem"));
            Assert.Equal("Keller", standort.Text);
            Assert.Equal("Keller", Zeilen("Standorte", "T_Standorte where ID = " + standort.ID, "Bezeichnung").Single()["Bezeichnung"]);

            // Deleting the site also removes the module added under it from T_Modul and the
            // project's row from the overview grid, as the asserts below check.
            Ui(() => { F.treeView_Main.SelectedNode = standort; Klick(F, "standortLöschenToolStripMenuItem"); });
            Ui(() => Assert.Empty(p.Projekt("Standorte").Nodes));
            Assert.Empty(Zeilen("Standorte", "T_Standorte", "ID"));
            Assert.Empty(Zeilen("Standorte", "T_Modul", "ID"));
            Ui(() => Assert.DoesNotContain(Feld<DataGridView>(F, "dataGridView_Übersicht").Rows.Cast<DataGridViewRow>(), r => (string)r.Cells[0].Value == "Standorte"));
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Modul_und_Kanal_umbenennen_doppelter_Kanalname_abgelehnt_Kanal_abgeschaltet_und_Modul_loeschen()
        {
            var meldungen = new List<string>();
            Class_Modul modul = null;
            Class_Messkanal[] kanaele = null;
            Ui(() =>
            {
                // A sensor/actor module: several channels.
                F.treeView_Main.SelectedNode = modul = p.NeuesModul(p.NeuerStandort(p.NeuesProjekt("Module")), 0x50000000 | 22001);
                kanaele = modul.Messkanäle.ToArray();
            });
            p.Antworte(Texteingabe("Heizung"));
            Ui(() => Klick(F, "modulumbenennenToolStripMenuItem"));
            Assert.Equal(("Heizung", "Heizung"), (modul.Text, (string)Zeilen("Module", "T_Modul where ID = " + modul.ID, "Bezeichnung").Single()["Bezeichnung"]));

            // Reads a channel's name as stored in T_Messkanal, so each rename can be compared
            // before and after.
            string Kanalname(Class_Messkanal k) => (string)Zeilen("Module", "T_Messkanal where ID = " + k.ID, "Bezeichnung").Single()["Bezeichnung"];
            Ui(() => F.treeView_Main.SelectedNode = kanaele[0]);
            p.Antworte(Texteingabe("Vorlauf"));
            Ui(() => Klick(F, "MesskanalUmbenennenToolStripMenuItem"));
            Assert.Equal("Vorlauf", Kanalname(kanaele[0]));
            // The second channel may not have the same name.
            string zweiter = Kanalname(kanaele[1]);
            Ui(() => F.treeView_Main.SelectedNode = kanaele[1]);
            p.Antworte(Texteingabe("Vorlauf"));
            // The one click gets two answers: the text input receives the duplicate name, then the
            // refusal message is closed with Cancel and its text recorded into meldungen.
            p.Antworte(Taste(DialogResult.Cancel, meldungen));
            Ui(() => Klick(F, "MesskanalUmbenennenToolStripMenuItem"));
            // The expected text is the language resource with <bezeichnung> replaced by the
            // refused name.
            Assert.Equal(language.Form_LogIt_Messkanal_umbenennen_andere_Bezeichnung.Replace("<bezeichnung>", "Vorlauf"), meldungen.Single());
            Assert.Equal(zweiter, Kanalname(kanaele[1]));

            // The channel's "Aktiv" item switches it off.
            Ui(() => { F.treeView_Main.SelectedNode = kanaele[0]; Klick(F, "aktivToolStripMenuItem"); });
            Assert.Equal(false, Zeilen("Module", "T_Messkanal where ID = " + kanaele[0].ID, "Aktiv").Single()["Aktiv"]);

            Ui(() => F.treeView_Main.SelectedNode = modul);
            // Deleting a module asks for confirmation; OK lets it go ahead, and its channels leave
            // T_Messkanal with it.
            p.Antworte(Taste(DialogResult.OK));
            Ui(() => Klick(F, "modulLöschenToolStripMenuItem"));
            Ui(() => Assert.Empty(p.Projekt("Module").Nodes[0].Nodes));
            Assert.Empty(Zeilen("Module", "T_Modul", "ID"));
            Assert.Empty(Zeilen("Module", "T_Messkanal where ModulID = " + modul.ID, "ID"));
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Zeitkorrektur_der_CSV_eines_Moduls()
        {
            Class_Modul modul = null;
            Ui(() => F.treeView_Main.SelectedNode = modul = p.NeuesModul(p.NeuerStandort(p.NeuesProjekt("Zeitkorrektur")), 0x60000000 | 23001));
            string datei = Path.Combine(p.Ordner, "23001.CSV");
            File.WriteAllText(datei, "0,03.12.2026 08:00,0x0001,300,2150\r\n1,03.12.2026 09:00,0x0001,300,2160\r\n2,03.12.2026 10:00,0x0001,300,2170\r\n");
            // The dialog gets the window 08:30 to 09:30, a shift of 15 and the CSV path. Only the
            // 09:00 row lies in that window, so it becomes 09:15, while the 08:00 and 10:00 rows
            // stay as written.
            p.Antworte(d =>
            {
                var form = (Form_Messdatenzeitkorrektur)d;
                form.To = new DateTime(2026, 12, 3, 9, 30, 0);
                form.From = new DateTime(2026, 12, 3, 8, 30, 0);
                Feld<NumericUpDown>(d, "numericUpDown_timediff").Value = 15;
                Eingeben(d, "textBox_CSV_Datei", datei);
            });
            Ui(() => Klick(F, "zeitkorrekturDerMessdatenToolStripMenuItem"));
            Assert.Equal("0,03.12.2026 08:00,0x0001,300,2150\r\n1,03.12.2026 09:15,0x0001,300,2160\r\n2,03.12.2026 10:00,0x0001,300,2170\r\n", File.ReadAllText(datei));
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Speicherkarte_einlesen_und_initial_mit_unbekanntem_Modul()
        {
            // Yesterday by UTC is the day the log file name and the archive rows carry, and the
            // expected timestamps are built from it.
            DateTime gestern = DateTime.UtcNow.Date.AddDays(-1);
            string karte = Path.Combine(p.Ordner, "Karte"), tag = gestern.ToString("dd.MM.yyyy");
            Directory.CreateDirectory(Path.Combine(karte, "log"));
            Directory.CreateDirectory(Path.Combine(karte, "arch"));
            // The log file's name is cs plus the date as yyMMdd. Its last fields 2150 and 2170
            // become 21.5 and 21.7 on the known module's only channel, at the row's time of day on
            // yesterday's date.
            File.WriteAllText(Path.Combine(karte, "log", "cs" + gestern.ToString("yyMMdd") + ".csv"), "08:00:05,0.00042,87,95,80,2150\r\n08:10:05,0.00042,87,95,80,2170\r\n");
            // A log file whose name is no date is left alone.
            File.WriteAllText(Path.Combine(karte, "log", "cs_kopie.csv"), "09:00:05,0.00042,87,95,80,2500\r\n");
            // Mixed-signal module 6.20001, unknown at the site: temperature every minute.
            File.WriteAllText(Path.Combine(karte, "arch", "20001.csv"), "0," + tag + " 08:00,0x0001,300,1850\r\n1," + tag + " 08:01,0x0001,300,1870\r\n");
            // This file answers the open-file dialog; the log and arch folders lie beside it.
            File.WriteAllText(Path.Combine(karte, "Karte.txt"), "");

            Class_Standort standort = null;
            Class_Modul bekannt = null;
            Ui(() => F.treeView_Main.SelectedNode = standort = p.NeuerStandort(p.NeuesProjekt("Karte")));
            // Module 42 receives the log file's values. The first read adds no node for the
            // archive's unknown module, which the Single below checks.
            Ui(() => bekannt = p.NeuesModul(standort, 42));
            p.Antworte(Datei(Path.Combine(karte, "Karte.txt")));
            Ui(() => { F.treeView_Main.SelectedNode = standort; Klick(F, "speicherkarteEinlesenToolStripMenuItem"); });
            Assert.Equal(new object[] { gestern.AddHours(8).AddSeconds(5), 21.5, gestern.AddHours(8).AddMinutes(10).AddSeconds(5), 21.7 },
                Messwerte("Karte", bekannt.Messkanäle.Single()).SelectMany(z => z.Values));
            Ui(() => Assert.Single(standort.Nodes));

            // Read again from the start, unknown modules allowed: the archive's module is made and filled.
            p.Antworte(Datei(Path.Combine(karte, "Karte.txt")));
            // Yes allows unknown modules, so the archive's module 20001 is created this time.
            p.Antworte(Taste(DialogResult.Yes));
            Ui(() => { F.treeView_Main.SelectedNode = standort; Klick(F, "initialeinlesungToolStripMenuItem"); });
            Class_Modul neu = null;
            Ui(() => neu = standort.Nodes.Cast<Class_Modul>().Single(m => m != bekannt));
            // The new module carries the archive file's number 20001 with prefix 6, and it is
            // stored as placed.
            Assert.Equal((0x60000000u | 20001, true), (neu.Seriennummer, neu.Platziert));
            Assert.Equal(true, Zeilen("Karte", "T_Modul where Seriennummer = " + neu.Seriennummer, "Platziert").Single()["Platziert"]);
            var temperatur = neu.Messkanäle.Single(k => k.Kanaltyp == Class_Messkanal.KANALTYP.TEMPERATUR);
            // Archive rows hold whole minutes; 1850 and 1870 become 18.5 and 18.7.
            Assert.Equal(new object[] { gestern.AddHours(8), 18.5, gestern.AddHours(8).AddMinutes(1), 18.7 }, Messwerte("Karte", temperatur).SelectMany(z => z.Values));
            Assert.Empty(p.UnerwarteteDialoge);
        }
    }
}
