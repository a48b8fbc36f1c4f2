/*
 * Tests of the alarm jobs, run against one started program shared by the class fixture. Each test
 * makes its own project with a temperature module whose alarm limit is 25 °C, stores temperatures
 * in hundredths of a degree, drives the main window through Ui and Klick, and reads the project's
 * T_Meldungen rows back. Dialogs a test expects are answered beforehand with Antworte, and each
 * test ends by asserting that UnerwarteteDialoge is empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Seldarel.AlnoNex;
using Xunit;
using static Datenlogger.Tests.Programm;
using static Datenlogger.Tests.ProjektTests;

namespace Datenlogger.Tests
{
    /// <summary>The alarm jobs of a master start: alarm mode, messages from stored values, tamper check, holidays, print preview.</summary>
    public class AlarmTests : IClassFixture<ProjektTests.Gestartet>
    {
        readonly Programm p;
        Form_LogIt F => p.Fenster;
        ToolStripMenuItem Alarmmodus => Feld<ToolStripMenuItem>(F, "alarmToolStripMenuItem");

        public AlarmTests(ProjektTests.Gestartet programm)
        {
            p = programm;
            // The fixture outlives each test, so a dialog left over from an earlier test would
            // otherwise fail this test's final check.
            p.UnerwarteteDialoge.Clear();
        }

        /// <summary>
        /// Polls Warte until the wall clock passes the end. The first test uses it to let the
        /// delayed check's tick come and go while the alarm mode is off.
        /// </summary>
        static void Pause(double sekunden)
        {
            DateTime ende = DateTime.Now.AddSeconds(sekunden);
            Warte(() => DateTime.Now > ende);
        }

        /// <summary>A temperature module whose alarm limit is 25 °C, stored as Form_Grenzwerteingabe stores it.</summary>
        Class_Modul ModulMitGrenzwert(string projekt, uint seriennummer, int verzoegerung = 0, int? zeitplanmaske = null)
        {
            // A fresh project, site and module for each call; Single asserts the module has
            // exactly one channel.
            Class_Modul modul = p.NeuesModul(p.NeuerStandort(p.NeuesProjekt(projekt)), seriennummer);
            Alarm alarm = modul.Messkanäle.Single().alarmList[AlarmTyp.Alarm];
            alarm.MaxGrenzwert = 25;
            alarm.Verzögerung = verzoegerung;
            // Without a mask, the schedule keeps whatever mask the new alarm starts with.
            if (zeitplanmaske != null) alarm.TimePlan.AlarmActiveMask = zeitplanmaske.Value;
            Assert.True(modul.Messkanäle.Single().Save("", null));
            return modul;
        }

        /// <summary>
        /// One string per message, message text and value, in ID order, so 30 °C reads as Kommend +
        /// " 30".
        /// </summary>
        static object[] Meldungen(string projekt)
            => Zeilen(projekt, "T_Meldungen order by ID", "Meldung", "Wert").Select(z => z["Meldung"] + " " + z["Wert"]).ToArray<object>();

        /// <summary>
        /// Built from the language resources, so the expected texts follow the program's UI
        /// language.
        /// </summary>
        static readonly string Kommend = language.Form_LogIt_Meldungen_kommend + " " + language.Alarm + " " + language.Form_LogIt_Grenzwertüberschreitung;
        static readonly string Gehend = language.Form_LogIt_Meldungen_gehend + " " + language.Alarm + " " + language.Form_LogIt_Grenzwertüberschreitung;

        [Fact]
        public void Alarmmodus_aus_haelt_die_verzoegerte_Grenzwertpruefung_an_und_wieder_an_holt_sie_nach()
        {
            Ui(() =>
            {
                Class_Modul modul = ModulMitGrenzwert("Alarmmodus", 11111, verzoegerung: 1);
                // Klick toggles the item, and the mode can still be on or off from an earlier
                // test.
                if (!Alarmmodus.Checked) Klick(F, "alarmToolStripMenuItem");
                // 30 °C two minutes ago arrives while the mode is on; its one-minute delay is over
                // at the check's next tick, but the mode is switched off before.
                Assert.True(Temperatur(modul, 3000, DateTime.UtcNow.AddMinutes(-2), alarmpruefung: Alarmmodus.Checked));
                // Switched off within the same Ui call, so the one-minute delay cannot run out
                // while the mode is on.
                Klick(F, "alarmToolStripMenuItem");
                Pause(2);
            });
            Assert.False(Alarmmodus.Checked);
            // The mode is kept in the registry, here as "False".
            Assert.Equal(false.ToString(), Global.RegistryGetOption(Global.RegKey.LAST_SELECTED_ALARM_MODE));
            Assert.Empty(Meldungen("Alarmmodus"));

            Ui(() =>
            {
                // Switching back on must catch up on the check that was held back.
                Klick(F, "alarmToolStripMenuItem");
                Warte(() => Meldungen("Alarmmodus").Length == 1, 10);
            });
            Assert.Equal(true.ToString(), Global.RegistryGetOption(Global.RegKey.LAST_SELECTED_ALARM_MODE));
            Assert.Equal(new object[] { Kommend + " 30" }, Meldungen("Alarmmodus"));
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Alarmmeldungen_aus_gespeicherten_Werten_erzeugen()
        {
            // The start of the UTC hour three hours back: at 14:37 UTC it is 11:00. Shortly after
            // midnight, the negative hours reach back into yesterday.
            DateTime t0 = DateTime.UtcNow.Date.AddHours(DateTime.UtcNow.Hour - 3);
            Ui(() =>
            {
                // Stored without the alarm check, as with the alarm mode off.
                Class_Modul modul = ModulMitGrenzwert("Nachberechnung", 22222);
                // 20, 30, 31, 20 and 21 °C: the limit is crossed at minute 10 and left at minute
                // 30. The 31 gives no second message, and the 21 stays below the limit.
                foreach (var (wert, minuten) in new[] { (2000, 0), (3000, 10), (3100, 20), (2000, 30), (2100, 40) })
                    Assert.True(Temperatur(modul, wert, t0.AddMinutes(minuten)));
            });
            Assert.Empty(Meldungen("Nachberechnung"));

            // Answered before the click, because the period dialog opens during it.
            p.Antworte(d => ((Button)d.AcceptButton).PerformClick());   // the period: from 2000 to today
            Ui(() => Klick(F, "alarmmeldungenErzeugenToolStripMenuItem"));
            Assert.Equal(new object[] { Kommend + " 30", Gehend + " 20" }, Meldungen("Nachberechnung"));
            // Each message is stamped with the time of the value that crossed the limit, not with
            // the time it was generated.
            Assert.Equal(new object[] { t0.AddMinutes(10), t0.AddMinutes(30) }, Zeilen("Nachberechnung", "T_Meldungen order by ID", "Zeitstempel").Select(z => z["Zeitstempel"]));
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Manipulationspruefung_zeigt_den_in_der_Datenbank_geaenderten_Wert_als_manipuliert()
        {
            DateTime t0 = DateTime.UtcNow.Date.AddHours(DateTime.UtcNow.Hour - 2);
            Class_Messkanal kanal = null;
            Ui(() =>
            {
                Class_Modul modul = p.NeuesModul(p.NeuerStandort(p.NeuesProjekt("Manipulation")), 33333);
                kanal = modul.Messkanäle.Single();
                // 20, 21 and 22 °C. Values are stored in degrees, which is why the update below
                // looks for 21.
                foreach (var (wert, minuten) in new[] { (2000, 0), (2100, 10), (2200, 20) })
                    Assert.True(Temperatur(modul, wert, t0.AddMinutes(minuten)));
            });
            // Someone changes the middle value in the database file.
            var cn = new ADODB.ConnectionClass();
            Assert.True(DB.DbOpen(cn, "Manipulation"));
            // Changes the row directly in the database, so the program's stored check no longer
            // matches it.
            cn.Execute("update T_LogMessdaten set Wert = 25 where Wert = 21", out object geaendert, -1);
            cn.Close();

            var grid = Feld<DataGridView>(F, "dataGridView_Tabellenansicht");
            object[] Manipuliert() => grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[Class_Tabelle_Row.TabCol_Manipuliert].Value).ToArray();
            Ui(() =>
            {
                // Starts with the check off, so the flag column is first hidden and all false.
                if (Feld<ToolStripMenuItem>(F, "manupulationsprüfungToolStripMenuItem").Checked) Klick(F, "manupulationsprüfungToolStripMenuItem");
                F.treeView_Main.SelectedNode = kanal;
                Feld<TabControl>(F, "tabControl_Main").SelectedTab = Feld<TabPage>(F, "tabPage_Tabelle");
                Warte(() => grid.DataSource != null && grid.Rows.Count == 3);
                Assert.Equal(new object[] { false, false, false }, Manipuliert());
                Assert.False(grid.Columns[Class_Tabelle_Row.TabCol_Manipuliert].Visible);

                Klick(F, "manupulationsprüfungToolStripMenuItem");
                Warte(() => grid.Rows.Count == 3 && Manipuliert().Contains(true));
                Assert.True(grid.Columns[Class_Tabelle_Row.TabCol_Manipuliert].Visible);
                // Rows are newest first, and the changed row shows 25.
                Assert.Equal(new object[] { 22.0, 25.0, 20.0 }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[Class_Tabelle_Row.TabCol_Messwert].Value));
                Assert.Equal(new object[] { false, true, false }, Manipuliert());
                // Switching off and going back to the first tab leave the window as the other
                // tests expect it, and the mode stored as off.
                Klick(F, "manupulationsprüfungToolStripMenuItem");
                Feld<TabControl>(F, "tabControl_Main").SelectedIndex = 0;
            });
            Assert.Equal(false.ToString(), Global.RegistryGetOption(Global.RegKey.LAST_SELECTED_MANIPULATIONSPRÜFUNG));
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Feiertag_der_Feiertagsliste_ist_kein_Werktag_des_Alarmzeitplans()
        {
            // A past day whose next day is no Sunday either: the holiday, then a working day.
            DateTime feiertag = DateTime.Today.AddDays(-3);
            while (feiertag.DayOfWeek == DayOfWeek.Sunday || feiertag.AddDays(1).DayOfWeek == DayOfWeek.Sunday) feiertag = feiertag.AddDays(-1);
            // A worked case: if today is a Wednesday, three days back is a Sunday, so the loop
            // steps back to Saturday. Saturday's next day is a Sunday, so it steps to Friday,
            // giving Friday as the holiday and Saturday as the working day.
            p.Antworte(d =>
            {
                // The user clicks the day in the calendar, then OK.
                var kalender = Feld<MonthCalendar>(d, "monthCalendar_Feiertage");
                kalender.SetDate(feiertag);
                // SetDate does not raise DateSelected, which a user's click does, so the protected
                // OnDateSelected is called by reflection.
                typeof(MonthCalendar).GetMethod("OnDateSelected", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(kalender, new object[] { new DateRangeEventArgs(feiertag, feiertag) });
                Feld<Button>(d, "button_OK").PerformClick();
            });
            Ui(() => Klick(F, "feiertagslisteToolStripMenuItem"));
            // The holiday list is saved as Feiertage.csv in the program folder, with the date
            // written as DateTime.ToString writes it.
            Assert.Contains(feiertag.ToString(), File.ReadAllLines(Path.Combine(p.Ordner, "Feiertage.csv")));

            Ui(() =>
            {
                // The alarm is active on working days only (Werktag: Monday to Saturday without holidays).
                Class_Modul modul = ModulMitGrenzwert("Feiertag", 44444, zeitplanmaske: 1 << (int)Class_Zeitplan.ALARMPLANTYPE.Werktag);
                if (!Alarmmodus.Checked) Klick(F, "alarmToolStripMenuItem");
                foreach (DateTime tag in new[] { feiertag, feiertag.AddDays(1) })
                    Assert.True(Temperatur(modul, 3000, tag.AddHours(12).ToUniversalTime(), alarmpruefung: Alarmmodus.Checked));
                Warte(() => Meldungen("Feiertag").Length == 1, 10);
            });
            // The limit counts from the working day's value on, not from the holiday's.
            Assert.Equal(feiertag.AddDays(1).AddHours(12).ToUniversalTime(), Zeilen("Feiertag", "T_Meldungen", "Zeitstempel").Single()["Zeitstempel"]);
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Meldungen_eines_Projekts_in_der_Druckvorschau()
        {
            // Filled inside the answer to the modal preview, which closes before the click
            // returns.
            PreviewPageInfo[] seiten = null;
            string[] texte = null;
            Ui(() =>
            {
                Class_Modul modul = ModulMitGrenzwert("Druck", 55555);
                if (!Alarmmodus.Checked) Klick(F, "alarmToolStripMenuItem");
                Assert.True(Temperatur(modul, 3000, DateTime.UtcNow.AddMinutes(-1), alarmpruefung: Alarmmodus.Checked));
                Warte(() => Meldungen("Druck").Length == 1, 10);
                // With the project node selected, the print item prints that project's messages.
                F.treeView_Main.SelectedNode = modul.Standort.Projekt;
            });
            p.Antworte(d => ((Button)d.AcceptButton).PerformClick());   // the period: from 2000 to today
            p.Antworte(d =>
            {
                // The preview has drawn its pages when it shows them.
                var vorschau = Alle(d).OfType<PrintPreviewControl>().Single();
                // The control keeps its drawn pages in a private PreviewPageInfo[] field. It is
                // found by type because it is not public, and it stays null until the pages are
                // drawn.
                FieldInfo feld = typeof(PrintPreviewControl).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Single(f => f.FieldType == typeof(PreviewPageInfo[]));
                Warte(() => (seiten = (PreviewPageInfo[])feld.GetValue(vorschau)) != null, 10);
                // The page texts the main window built for printing.
                texte = Feld<string[]>(F, "printPages");
                // Closing the preview ends the modal call started by the click below.
                d.Close();
            });
            Ui(() => Klick(F, "ProjektmedlungenDruckenToolStripMenuItem"));
            Assert.Empty(p.UnerwarteteDialoge);
            Assert.Single(seiten);
            Assert.Contains(Kommend, texte.Single());
            Assert.Contains("Druck / Standort:", texte.Single());
            // Messages of other tests' projects, such as the alarm mode test's, are left out.
            Assert.DoesNotContain("Alarmmodus", texte.Single());
        }
    }
}
