/*
 * Checks the project menu's database items (backup, compaction, archive, automatic and
 * password-protected deletion) on the program shared through ProjektTests' fixture. Each test
 * first creates and selects a project with two readings through Gewaehlt. It registers dialog
 * answers with p.Antworte before clicking, then reads the resulting files back. Project databases
 * are read with Zeilen by project name; Messwertzeilen opens any other .mdb file directly through
 * ADODB.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Seldarel.AlnoNex;
using Xunit;
using static Datenlogger.Tests.Programm;

namespace Datenlogger.Tests
{
    /// <summary>The Datenbank items of the project menu on a master start: backup, compaction, archive, deletion of old and of all values.</summary>
    public class DatenbankTests : IClassFixture<ProjektTests.Gestartet>
    {
        readonly Programm p;
        Form_LogIt F => p.Fenster;

        public DatenbankTests(ProjektTests.Gestartet programm)
        {
            p = programm;
            // The program is shared with other test classes, so its record of unexpected dialogs
            // is cleared for this test.
            p.UnerwarteteDialoge.Clear();
        }

        /// <summary>A selected project whose one channel has 20 °C this many days ago and 21 °C an hour ago.</summary>
        Class_Projekt Gewaehlt(string name, uint seriennummer, int tage)
        {
            // Assigned inside the Ui callback, where the project is created, and returned
            // afterwards.
            Class_Projekt projekt = null;
            Ui(() =>
            {
                Class_Modul modul = p.NeuesModul(p.NeuerStandort(projekt = p.NeuesProjekt(name)), seriennummer);
                Assert.True(ProjektTests.Temperatur(modul, 2000, DateTime.UtcNow.AddDays(-tage)));
                Assert.True(ProjektTests.Temperatur(modul, 2100, DateTime.UtcNow.AddHours(-1)));
                F.treeView_Main.SelectedNode = projekt;
            });
            return projekt;
        }

        /// <summary>
        /// Ordered by timestamp, so the older reading comes first: { 20.0, 21.0 } for a fresh
        /// Gewaehlt project.
        /// </summary>
        static object[] Werte(string projekt) => Zeilen(projekt, "T_LogMessdaten order by Zeitstempel", "Wert").Select(z => z["Wert"]).ToArray();

        /// <summary>
        /// The key is concatenated into the where clause; Single throws unless exactly one row
        /// matches.
        /// </summary>
        static string Option(string projekt, string key) => (string)Zeilen(projekt, "T_Options where [Key] = '" + key + "'", "Value").Single()["Value"];

        /// <summary>The values in a database file whose name is not a project's.</summary>
        static int Messwertzeilen(string datei)
        {
            // A file that is not a project has no connection in the program, so one is opened here
            // with the Jet provider, then closed with its recordset before returning.
            var cn = new ADODB.ConnectionClass();
            cn.Open("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + datei, null, null, 0);
            var rs = new ADODB.RecordsetClass();
            Assert.True(DB.RsOpen(cn, rs, "T_LogMessdaten"));
            int anzahl = rs.RecordCount;
            rs.Close();
            cn.Close();
            return anzahl;
        }

        [Fact]
        public void Backup_anlegen()
        {
            Gewaehlt("Sicherung", 11111, 2);
            Ui(() => Klick(F, "backupAnlegenToolStripMenuItem"));
            // Single also checks that exactly one backup of this project was written.
            string backup = Directory.GetFiles(p.Ordner, "Backup_Sicherung_*.mdb").Single();
            // The name must end in a four-digit group and four two-digit groups after the project
            // name.
            Assert.Matches(@"Backup_Sicherung_\d{4}(_\d\d){4}\.mdb$", backup);
            Assert.Equal(2, Messwertzeilen(backup));
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Datenbank_reduzieren()
        {
            // The project's database file, GSL_ followed by the project name.
            string datei = Path.Combine(p.Ordner, "GSL_Packen.mdb");
            Class_Projekt projekt = Gewaehlt("Packen", 22222, 2);
            // A megabyte stored and removed again leaves free pages in the file.
            DB.DbSetOption(projekt, "Ballast", new string('x', 1 << 20));
            DB.DbSetOption(projekt, "Ballast", "");
            long vorher = new FileInfo(datei).Length;
            Ui(() => Klick(F, "datenbankReduzierenToolStripMenuItem"));
            // Compaction must free more than half a megabyte (1 << 19 bytes) of the megabyte
            // stored; on failure the message shows both sizes.
            Assert.True(new FileInfo(datei).Length < vorher - (1 << 19), vorher + " -> " + new FileInfo(datei).Length);
            Assert.Equal(new object[] { 20.0, 21.0 }, Werte("Packen"));
            // The project's connection is open again after compaction, and the form is enabled
            // again.
            Assert.Equal((int)ADODB.ObjectStateEnum.adStateOpen, projekt.Datenbank.State);
            Ui(() => Assert.True(F.Enabled));
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Projektdaten_archivieren_laesst_die_neueren_Werte_im_Projekt()
        {
            var meldungen = new List<string>();
            Gewaehlt("Halle", 33333, 60);
            p.Antworte(d => Eingeben(d));   // from a month ago (the dialog's proposal)
            p.Antworte(Ok(meldungen));
            Ui(() => Klick(F, "projektdatenArchivierenToolStripMenuItem"));
            // The archive file name is turned back into a project name, so Werte and Option can
            // read it.
            string archiv = DB.ProjectName(Directory.GetFiles(p.Ordner, "GSL_Halle_Archiv_*.mdb").Single());
            Assert.Equal(new object[] { 20.0, 21.0 }, Werte(archiv));
            Assert.Equal("True", Option(archiv, "Archiv-DB"));
            // Only the reading an hour old stays in the project; the 60-day-old one was the single
            // record affected.
            Assert.Equal(new object[] { 21.0 }, Werte("Halle"));
            Assert.Equal(language.Form_LogIt_Archivierung_angelegt.Replace("<recordsAffected>", "1"), meldungen.Single());
            Ui(() => Assert.True(p.Projekt(archiv).IsArchiv));
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Alte_Daten_nach_der_Einstellung_automatisch_geloescht()
        {
            var meldungen = new List<string>();
            // The question and the result come from the project's timer thread: answered there.
            Action<Form> dort(Action<Form> antwort) => d => d.Invoke(new Action(() => antwort(d)));
            // 2 * 366 days is more than a year back even across a leap year, so the one-year
            // setting removes it.
            Gewaehlt("Alt", 44444, 2 * 366);
            p.Antworte(dort(d => { meldungen.Add(d.Text); ((Button)d.AcceptButton).PerformClick(); }));
            p.Antworte(dort(Ok(meldungen)));
            Ui(() =>
            {
                var datenbank = Feld<ToolStripMenuItem>(F, "datenbankToolStripMenuItem");
                datenbank.ShowDropDown();
                Feld<ToolStripComboBox>(F, "toolStripComboBox_DeleteOlderData").SelectedIndex = 1;   // 1 Jahr
                datenbank.HideDropDown();
                // Waits for both the question's title and the result message.
                Warte(() => meldungen.Count == 2);
            });
            // The one-year choice is stored as "12".
            Assert.Equal("12", Option("Alt", "DELETE_OLDER_DATA_TIMESPAN"));
            Assert.Equal(new[] { language.DeleteOlderDataAskTitle, language.DeleteOlderDataAskResult.Replace("<recordsAffected>", "1") }, meldungen);
            Assert.Equal(new object[] { 21.0 }, Werte("Alt"));
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Messdatenarchiv_loeschen_nur_mit_Passwort_und_nach_einem_Backup()
        {
            var meldungen = new List<string>();
            Gewaehlt("Leeren", 55555, 2);
            p.Antworte(Texteingabe("falsch"));
            p.Antworte(Ok(meldungen));
            Ui(() => Klick(F, "ProjektArchivLöschenToolStripMenuItem"));
            // The wrong password is refused: no backup is written and both readings stay.
            Assert.Equal(language.Form_LogIt_Logdatenspeicher_löschen_abgelehnt, meldungen.Single());
            Assert.Empty(Directory.GetFiles(p.Ordner, "Backup_Leeren_*.mdb"));
            Assert.Equal(2, Werte("Leeren").Length);

            p.Antworte(Texteingabe(Global.RegistryGetOption("Password")));
            p.Antworte(Ok(meldungen));
            Ui(() => Klick(F, "ProjektArchivLöschenToolStripMenuItem"));
            // meldungen[0] is the refusal from the first attempt, so the success message is the
            // second entry.
            Assert.Equal(language.Form_LogIt_Messdaten_Loeschen_OK, meldungen[1]);
            Assert.Empty(Werte("Leeren"));
            // The backup written before the deletion still holds both readings.
            Assert.Equal(2, Messwertzeilen(Directory.GetFiles(p.Ordner, "Backup_Leeren_*.mdb").Single()));
            // The channel's last value and time go back to the reset marker.
            Assert.Equal(new object[] { new DateTime(2000, 1, 1), (double)int.MinValue }, Zeilen("Leeren", "T_Messkanal", "Zeitstempel", "Wert").Single().Values);
            Assert.Empty(p.UnerwarteteDialoge);
        }
    }
}
