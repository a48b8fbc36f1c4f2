/*
 * Drives the running Datenlogger program through its menus, dialogs and model classes, then checks
 * the tree, the grids and each project's database. One program instance, started as master by the
 * Gestartet fixture, is shared by every test of the class, so each test creates a project under
 * its own name and its rows never mix with another test's. Each test queues its dialog answers
 * with Antworte before the click that opens the dialogs, and afterwards checks that
 * UnerwarteteDialoge is still empty. Work on controls runs on the UI thread through Ui, and Warte
 * polls until asynchronous updates have appeared.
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
    /// <summary>The jobs of a master start on one folder: project, site, module, values, alarms.</summary>
    public class ProjektTests : IClassFixture<ProjektTests.Gestartet>
    {
        /// <summary>
        /// Class fixture: xUnit builds it once for the class, so the program starts only once, in
        /// master mode, and all tests below share its window, folder and open projects.
        /// </summary>
        public class Gestartet : Programm
        {
            public Gestartet() { Starten(master: true); }
        }

        readonly Programm p;
        /// <summary>
        /// Shorthand for the shared program's main window; it is read on each use, so it follows
        /// p.Fenster.
        /// </summary>
        Form_LogIt F => p.Fenster;
        // A live temperature telegram as ModulData hands it on: hundredths of a degree, UTC.
        internal static bool Temperatur(Class_Modul modul, int hundertstel, DateTime utc, bool alarmpruefung = false, int paketfolgenummer = -1)
            => modul.AddMesswert(hundertstel, utc, Class_TTP.TTX_DATA.eDT_TMP1, alarmpruefung, 50, 3.0f, paketfolgenummer, "");

        /// <summary>
        /// xUnit makes a new instance of the class for each test but passes the same fixture, so
        /// whatever earlier tests created is still there.
        /// </summary>
        public ProjektTests(Gestartet programm)
        {
            p = programm;
            // Drops dialog records left by an earlier test, so each test's final Assert.Empty
            // judges only its own clicks.
            p.UnerwarteteDialoge.Clear();
        }

        [Fact]
        public void Projekt_anlegen_ueber_das_Menue_und_kein_zweites_gleichen_Namens()
        {
            // Collects the texts of the message boxes answered with Ok, in the order they appear.
            var meldungen = new List<string>();
            // Answers must be queued before the click that opens their dialogs; they are used in
            // the order given.
            p.Antworte(Texteingabe("Halle/Ost"));
            Ui(() => Klick(F, "ProjektNeuToolStripMenuItem"));
            // The name goes through the dialog's exclusion list: no '/' in a file name.
            Assert.True(File.Exists(Path.Combine(p.Ordner, "GSL_HalleOst.mdb")));
            // The new project is opened (checked) straight away.
            Ui(() => Assert.True(p.Projekt("HalleOst").Checked));
            // A new project database starts with no sites.
            Assert.Empty(Zeilen("HalleOst", "T_Standorte", "ID"));

            // Second try with the already cleaned name: the file exists, so the program refuses
            // and shows one message box that names the file.
            p.Antworte(Texteingabe("HalleOst"));
            p.Antworte(Ok(meldungen));
            Ui(() => Klick(F, "ProjektNeuToolStripMenuItem"));
            Assert.Contains("GSL_HalleOst.mdb", meldungen.Single());
            // No second tree node of that name was added.
            Ui(() => Assert.Single(F.treeView_Main.Nodes.Cast<TreeNode>(), n => n.Text == "HalleOst"));
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Standort_und_Modul_mit_getippter_Seriennummer_ueber_die_Menues()
        {
            const uint seriennummer = 12345; // class 0: a temperature module
            // NeuesProjekt builds a project directly; selecting it makes the site menu add the
            // site under it.
            Ui(() => F.treeView_Main.SelectedNode = p.NeuesProjekt("Standorte"));
            p.Antworte(Texteingabe("Lager"));
            Ui(() => Klick(F, "StandortNeuToolStripMenuItem"));
            // The module dialog gets the serial number in its masked text form
            // (SeriennummerToString with true) and a designation.
            p.Antworte(d => Eingeben(d, "maskedtextBox_Seriennummer", Class_Modul.SeriennummerToString(seriennummer, true), "textBox_Bezeichnung", "Kühlraum"));
            // The module menu adds under the tree's selection; the Single below requires this to
            // be the new site.
            Ui(() => Klick(F, "modulNeuToolStripMenuItem"));
            Assert.Empty(p.UnerwarteteDialoge);

            Class_Standort standort = null;
            Class_Modul modul = null;
            Ui(() =>
            {
                // Single fails if the menus created more than one site or module.
                standort = (Class_Standort)p.Projekt("Standorte").Nodes.Cast<TreeNode>().Single();
                modul = (Class_Modul)standort.Nodes.Cast<TreeNode>().Single();
            });
            Assert.Equal("Lager", standort.Text);
            Assert.Equal("Kühlraum", modul.Text);
            Assert.Equal(Class_Modul.MODULTYP.TEMPERATURMODUL, modul.Modultyp);
            // Every object has its own row in the project's database; Zeilen reads the named
            // columns of a query, here keyed by the object's ID.
            Assert.Equal("Lager", Zeilen("Standorte", "T_Standorte where ID = " + standort.ID, "Bezeichnung").Single()["Bezeichnung"]);
            var m = Zeilen("Standorte", "T_Modul where StandortID = " + standort.ID, "ID", "Seriennummer", "Bezeichnung", "Platziert").Single();
            // Row values in column order: the unsigned serial number is stored as int, and the
            // module is stored as placed.
            Assert.Equal(new object[] { (int)modul.ID, (int)seriennummer, "Kühlraum", true }, m.Values);
            var k = Zeilen("Standorte", "T_Messkanal where ModulID = " + modul.ID, "ID", "Kanaltyp", "Einheit").Single();
            // A temperature module gets exactly one channel, of type temperature and in degrees
            // Celsius.
            Assert.Equal(new object[] { (int)modul.Messkanäle.Single().ID, (int)Class_Messkanal.KANALTYP.TEMPERATUR, (int)Class_Messkanal.EINHEIT.GradCelsius }, k.Values);
        }

        [Fact]
        public void Modul_mit_mehreren_Kanalzeilen_ueber_den_Dialog()
        {
            // Class 5: a sensor/actor module, five channel rows in the dialog's grid (status and
            // counter modules need SUPPORTDIGCNT on the command line).
            const uint seriennummer = 0x50000000 | 23456;
            Class_Standort standort = null;
            // One statement on the UI thread both keeps the new site for later and selects it for
            // the module menu.
            Ui(() => F.treeView_Main.SelectedNode = standort = p.NeuerStandort(p.NeuesProjekt("Kanalzeilen")));
            p.Antworte(d =>
            {
                // Only the serial number is set at first; its class 5 in the top four bits is what
                // gives the dialog its sensor/actor channel rows.
                d.Controls.Find("maskedtextBox_Seriennummer", true).Single().Text = Class_Modul.SeriennummerToString(seriennummer, true);
                // The grid is drawn with its rows before the user goes on.
                DateTime gezeigt = DateTime.Now.AddSeconds(1);
                // Warte polls until one second has passed.
                Warte(() => DateTime.Now > gezeigt);
                Eingeben(d, "textBox_Bezeichnung", "Heizung");
            });
            p.Antworte(d => ((Button)d.CancelButton).PerformClick());   // "GO drücken": no configurator at hand
            Ui(() => Klick(F, "modulNeuToolStripMenuItem"));
            Assert.Empty(p.UnerwarteteDialoge);

            Class_Modul modul = null;
            Ui(() => modul = (Class_Modul)standort.Nodes.Cast<TreeNode>().Single());
            // A tuple compares the name and the type in one assertion.
            Assert.Equal(("Heizung", Class_Modul.MODULTYP.SENSORAKTORMODUL), (modul.Text, modul.Modultyp));
            // One database row for each grid row: five channels.
            Assert.Equal(5, Zeilen("Kanalzeilen", "T_Messkanal where ModulID = " + modul.ID, "ID").Count);
        }

        [Fact]
        public void Modul_neu_mit_Seriennummer_die_schon_platziert_ist()
        {
            // Two serial numbers without class bits, so class 0: one gets placed in another
            // project, the other in the unknown project.
            const uint woanders = 45678, unbekannt = 56789;
            var meldungen = new List<string>();
            Class_Modul platziert = null, imUnbekannten = null;
            Class_Standort standort = null;
            Ui(() =>
            {
                // Set up through helpers rather than menus: one module placed in project Woanders,
                // one in the first site of UNKNOWN_PROJECT.
                platziert = p.NeuesModul(p.NeuerStandort(p.NeuesProjekt("Woanders")), woanders);
                imUnbekannten = p.NeuesModul((Class_Standort)Class_Projekt.UNKNOWN_PROJECT.Nodes[0], unbekannt);
                F.treeView_Main.SelectedNode = standort = p.NeuerStandort(p.NeuesProjekt("Serien"));
            });
            // Queues the module dialog's answer; the serial number is appended to the designation,
            // e.g. M45678 and N45678, so each name is distinct.
            void ModulNeu(uint seriennummer, string name = "M") => p.Antworte(d => Eingeben(d, "maskedtextBox_Seriennummer", Class_Modul.SeriennummerToString(seriennummer, true), "textBox_Bezeichnung", name + seriennummer));

            // Placed in another project: the new module is made, but not placed; the other stays placed.
            ModulNeu(woanders);
            // Each of the three attempts shows one message box, and the texts are collected in
            // order.
            p.Antworte(Ok(meldungen));
            Ui(() => Klick(F, "modulNeuToolStripMenuItem"));
            // A module of the unknown project gives its placement up (after the question).
            ModulNeu(unbekannt);
            p.Antworte(Ok(meldungen));
            Ui(() => Klick(F, "modulNeuToolStripMenuItem"));
            // The same serial number twice at one site is refused.
            ModulNeu(woanders, "N");
            // The same serial number as the first attempt, and that module is now already at this
            // site.
            p.Antworte(Ok(meldungen));
            Ui(() => Klick(F, "modulNeuToolStripMenuItem"));

            Assert.Empty(p.UnerwarteteDialoge);
            // Three attempts give three messages, naming in turn the other project, the unknown
            // project and this site.
            Assert.Equal(3, meldungen.Count);
            Assert.Contains("Woanders", meldungen[0]);
            Assert.Contains(language.UNKNOWN_PROJECT, meldungen[1]);
            Assert.Contains(standort.Text, meldungen[2]);
            Class_Modul[] neu = null;
            // Sorting by serial number makes the order match the arrays below whatever the order
            // of insertion.
            Ui(() => neu = standort.Nodes.Cast<Class_Modul>().OrderBy(m => m.Seriennummer).ToArray());
            // The duplicate third attempt added nothing, so there are just two modules.
            Assert.Equal(new[] { woanders, unbekannt }, neu.Select(m => m.Seriennummer));
            // The module from Woanders is not placed; the one taken from the unknown project is.
            Assert.Equal(new[] { false, true }, neu.Select(m => m.Platziert));
            Assert.True(platziert.Platziert);
            Assert.False(imUnbekannten.Platziert);
            // The Serien database agrees, also sorted by serial number.
            Assert.Equal(new object[] { false, true }, Zeilen("Serien", "T_Modul order by Seriennummer", "Platziert").Select(z => z["Platziert"]));
            // The unknown project's database records that the module gave up its placement.
            Assert.Equal(false, Zeilen(language.UNKNOWN_PROJECT, "T_Modul where Seriennummer = " + unbekannt, "Platziert").Single()["Platziert"]);
        }

        [Fact]
        public void Messwerte_gespeichert_und_in_der_Tabellenansicht_nach_Zeit()
        {
            // Two hours before the start of the current UTC hour: at 14:37 UTC, t0 is 12:00, and
            // t0 plus 20 minutes is still in the past; near midnight the negative hours carry over
            // into the previous day.
            DateTime t0 = DateTime.UtcNow.Date.AddHours(DateTime.UtcNow.Hour - 2);
            Ui(() =>
            {
                Class_Modul modul = p.NeuesModul(p.NeuerStandort(p.NeuesProjekt("Messwerte")), 23456);
                Class_Messkanal kanal = modul.Messkanäle.Single();
                // Inserted out of time order: 21.5 at +20, 20.0 at +0 and 21.0 at +10 minutes;
                // hundredths are divided by 100.
                foreach (var (wert, minuten) in new[] { (2150, 20), (2000, 0), (2100, 10) })
                    Assert.True(Temperatur(modul, wert, t0.AddMinutes(minuten)));

                // An older value goes to the history only; the newest stays the current one.
                Assert.Equal(21.5, kanal.Wert);
                Assert.Equal(t0.AddMinutes(20), kanal.Zeitstempel);
                // All three values are logged, whichever of them becomes the current value.
                Assert.Equal(3, Zeilen("Messwerte", "T_LogMessdaten where KanalID = " + kanal.ID, "ID").Count);

                // The table is filled while another tab is shown, then the user turns to it.
                F.treeView_Main.SelectedNode = kanal;
                var grid = Feld<DataGridView>(F, "dataGridView_Tabellenansicht");
                // Selecting the channel fills the table in the background, so the test waits for
                // all three rows.
                Warte(() => grid.DataSource != null && grid.Rows.Count == 3);
                Feld<TabControl>(F, "tabControl_Main").SelectedTab = Feld<TabPage>(F, "tabPage_Tabelle");
                DateTime gezeigt = DateTime.Now.AddSeconds(1);
                Warte(() => DateTime.Now > gezeigt);
                // Newest first: 21.5, 21.0, 20.0.
                Assert.Equal(new object[] { 21.5, 21.0, 20.0 }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[Class_Tabelle_Row.TabCol_Messwert].Value));
                // The grid shows the stored UTC stamps as local times, also newest first.
                Assert.Equal(new[] { 20, 10, 0 }.Select(m => (object)t0.AddMinutes(m).ToLocalTime()), grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[Class_Tabelle_Row.TabCol_Timestamp].Value));
            });
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Messwert_doppelt_wiederholt_in_der_Zukunft_oder_im_abgewaehlten_Unbekannten_nicht_gespeichert()
        {
            // One hour ago, so the stored values lie in the past.
            DateTime t0 = DateTime.UtcNow.AddHours(-1);
            Ui(() =>
            {
                Class_Modul modul = p.NeuesModul(p.NeuerStandort(p.NeuesProjekt("Regeln")), 67890);
                Temperatur(modul, 2000, t0);
                Temperatur(modul, 2000, t0);                                      // the same value again
                Temperatur(modul, 2100, t0.AddMinutes(1), paketfolgenummer: 7);
                Temperatur(modul, 2200, t0.AddMinutes(2), paketfolgenummer: 7);   // the same packet by a second path
                // While StopMessages is set, the refusal's text is expected in
                // bufferChangesMessageCome; the flag is reset in finally so later tests show
                // messages again.
                Global.StopMessages = true;
                // A value one hour in the future is refused.
                try { Assert.False(Temperatur(modul, 2300, DateTime.UtcNow.AddHours(1))); }
                finally { Global.StopMessages = false; }
                Assert.Contains(Global.bufferChangesMessageCome, m => m.Contains(modul.SeriennummerToString()));
                // Only the first 20.0 and the first value of packet 7 (21.0) are stored; the
                // repeated value and the repeated packet are dropped.
                Assert.Equal(new object[] { 20.0, 21.0 }, Zeilen("Regeln", "T_LogMessdaten where KanalID = " + modul.Messkanäle.Single().ID + " order by Zeitstempel", "Wert").Select(z => z["Wert"]));

                Class_Projekt unbekannt = Class_Projekt.UNKNOWN_PROJECT;
                // A module in the first site of the unknown project.
                Class_Modul fremd = p.NeuesModul((Class_Standort)unbekannt.Nodes[0], 78901);
                // With the unknown project unchecked, its modules' values are refused; it is
                // checked again in finally because other tests use it.
                unbekannt.Checked = false;
                try { Assert.False(Temperatur(fremd, 2000, t0)); }
                finally { unbekannt.Checked = true; }
                // Nothing was logged for that module.
                Assert.Empty(Zeilen(language.UNKNOWN_PROJECT, "T_LogMessdaten where KanalID = " + fremd.Messkanäle.Single().ID, "ID"));
            });
        }

        [Fact]
        public void Grenzwerte_setzen_und_Alarmmeldung_kommend_und_gehend()
        {
            Class_Modul modul = null;
            Class_Messkanal kanal = null;
            Ui(() =>
            {
                modul = p.NeuesModul(p.NeuerStandort(p.NeuesProjekt("Alarme")), 34567);
                kanal = modul.Messkanäle.Single();
                F.treeView_Main.SelectedNode = kanal;
                // The menu item toggles, so it is clicked only when alarm mode is off; the mode
                // then stays on for later tests.
                if (!Feld<ToolStripMenuItem>(F, "alarmToolStripMenuItem").Checked) Klick(F, "alarmToolStripMenuItem");
            });
            // The limits as typed into the limits dialog: minimum 5, maximum 25.
            p.Antworte(d => Eingeben(d, "textBox_AlarmMinimum", "5", "textBox_AlarmMaximum", "25"));
            Ui(() => Klick(F, "grenzwerteEingebenToolStripMenuItem3"));
            Assert.Empty(p.UnerwarteteDialoge);
            // Stored as an active row of type Alarm for this channel.
            Assert.Equal(new object[] { 5.0, 25.0, true }, Zeilen("Alarme", "T_Alarm where Typ = 'Alarm' and MesskanalID = " + kanal.ID, "MinGrenzwert", "MaxGrenzwert", "Active").Single().Values);

            DataGridView grid = F.dataGridView_meldungen;
            // Only this project's message rows (the grid holds those of all projects), ordered by
            // ID so that coming precedes going.
            string[] Meldungen() => grid.Rows.Cast<DataGridViewRow>().Where(r => (string)r.Cells["Column_Meldung_Projekt"].Value == "Alarme")
                .OrderBy(r => (int)r.Cells["Column_ID"].Value).Select(r => r.Cells["Column_Meldung_Meldung"].Value + " " + r.Cells["Column_Meldung_Wert"].Value).ToArray();
            Ui(() =>
            {
                // 30 °C with the alarm mode's check, then back to 20 °C.
                Assert.True(Temperatur(modul, 3000, DateTime.UtcNow.AddMinutes(-2), alarmpruefung: true));
                // Messages arrive asynchronously, so the test waits for the coming row before it
                // sends the next value.
                Warte(() => Meldungen().Length == 1);
                Assert.True(Temperatur(modul, 2000, DateTime.UtcNow.AddMinutes(-1), alarmpruefung: true));
                Warte(() => Meldungen().Length == 2);
            });
            // Message texts are built from language strings: direction, type, cause.
            string kommend = language.Form_LogIt_Meldungen_kommend + " " + language.Alarm + " " + language.Form_LogIt_Grenzwertüberschreitung;
            string gehend = language.Form_LogIt_Meldungen_gehend + " " + language.Alarm + " " + language.Form_LogIt_Grenzwertüberschreitung;
            Assert.Equal(new[] { kommend + " 30", gehend + " 20" }, Meldungen());
            var t_meldungen = Zeilen("Alarme", "T_Meldungen order by ID", "Meldung", "Wert", "MaxGrenzwert", "Alarm", "Seriennummer");
            // Columns as requested: text, value in °C, maximum limit, alarm flag (true when
            // coming, false when going), serial number.
            Assert.Equal(new object[] { kommend, 30.0, 25.0, true, 34567 }, t_meldungen[0].Values);
            Assert.Equal(new object[] { gehend, 20.0, 25.0, false, 34567 }, t_meldungen[1].Values);

            // In Fahrenheit the list shows 86 °F; the database keeps the value in °C, as its unit and limits.
            Global.Fahrenheit = true;
            // Fahrenheit is a global setting; the finally resets it for the other tests.
            try
            {
                Ui(() =>
                {
                    Assert.True(Temperatur(modul, 3000, DateTime.UtcNow, alarmpruefung: true));
                    Warte(() => Meldungen().Length == 3);
                });
                // 30 °C × 9/5 + 32 = 86 °F in the list.
                Assert.Equal(kommend + " 86", Meldungen()[2]);
                // The third database row still holds 30 in °C against the limit 25.
                Assert.Equal(new object[] { 30.0, "°C", 25.0 }, Zeilen("Alarme", "T_Meldungen order by ID", "Wert", "Einheit", "MaxGrenzwert")[2].Values);
            }
            finally { Global.Fahrenheit = false; }
        }

        [Fact]
        public void Warnung_mit_eigenem_Grenzwert_und_Alarm_erst_nach_seiner_Verzoegerung()
        {
            DataGridView grid = F.dataGridView_meldungen;
            // Only this project's rows, unordered; the test expects just one row.
            string[] Meldungen() => grid.Rows.Cast<DataGridViewRow>().Where(r => (string)r.Cells["Column_Meldung_Projekt"].Value == "Verzögerung")
                .Select(r => r.Cells["Column_Meldung_Meldung"].Value + " " + r.Cells["Column_Meldung_Wert"].Value).ToArray();
            Ui(() =>
            {
                Class_Modul modul = p.NeuesModul(p.NeuerStandort(p.NeuesProjekt("Verzögerung")), 89012);
                // The channel's limit list, indexed by alarm type.
                AlarmList grenzwerte = modul.Messkanäle.Single().alarmList;
                // As Form_Grenzwerteingabe stores them.
                grenzwerte[AlarmTyp.Alarm].MaxGrenzwert = 25;
                // The alarm needs a value above 25 for a delay of 10 before it comes.
                grenzwerte[AlarmTyp.Alarm].Verzögerung = 10;
                // The warning has its own, lower limit of 22.
                grenzwerte[AlarmTyp.Warning].MaxGrenzwert = 22;
                // Save writes the limits to the database.
                Assert.True(modul.Messkanäle.Single().Save("", null));
                if (!Feld<ToolStripMenuItem>(F, "alarmToolStripMenuItem").Checked) Klick(F, "alarmToolStripMenuItem");

                // 23 °C lies above the warning's 22 and below the alarm's 25, so a single warning
                // comes.
                Assert.True(Temperatur(modul, 2300, DateTime.UtcNow.AddMinutes(-1), alarmpruefung: true));
                Warte(() => Meldungen().Length == 1);
                // 30 °C exceeds 25, but the test expects no alarm within the 2.5 s it waits here,
                // because of the delay.
                Assert.True(Temperatur(modul, 3000, DateTime.UtcNow, alarmpruefung: true));
                DateTime ende = DateTime.Now.AddSeconds(2.5);
                Warte(() => DateTime.Now > ende);
            });
            // Only the warning row, with its value 23.
            Assert.Equal(new[] { language.Form_LogIt_Meldungen_kommend + " " + language.Warnung + " " + language.Form_LogIt_Grenzwertüberschreitung + " 23" }, Meldungen());
        }
    }
}
