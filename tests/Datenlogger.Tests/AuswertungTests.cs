/*
 * Tests, on one master-started program shared by the class fixture, what the program makes of
 * stored values. The first test stores six readings on a new module and creates minimum, mean and
 * maximum virtual channels with a 15-minute interval through the channel's dialog. It then checks
 * the values for each closed interval, both after a later reading closes the open interval and
 * after the channels' resume point is reset. The second test stores numbered packets on two
 * modules and reads one module's row in the statistics tab for a date range.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Seldarel.AlnoNex;
using Xunit;
using static Datenlogger.Tests.Programm;
using static Datenlogger.Tests.ProjektTests;

namespace Datenlogger.Tests
{
    /// <summary>What the program makes of stored values: virtual channels, the statistics tab.</summary>
    public class AuswertungTests : IClassFixture<AuswertungTests.Gestartet>
    {
        public class Gestartet : Programm
        {
            public Gestartet() { Starten(master: true); }
        }

        readonly Programm p;
        Form_LogIt F => p.Fenster;

        public AuswertungTests(Gestartet programm)
        {
            p = programm;
            // Cleared per test, so each test's final Assert.Empty sees only the dialogs that test
            // raised.
            p.UnerwarteteDialoge.Clear();
        }

        [Fact]
        public void Virtuelle_Kanaele_Minimum_Mittelwert_Maximum_je_Intervall()
        {
            // A whole hour three hours back, so every reading up to t0 plus 50 minutes lies in the
            // past and the quarter hours start at t0.
            DateTime t0 = DateTime.UtcNow.Date.AddHours(DateTime.UtcNow.Hour - 3);
            Ui(() =>
            {
                Class_Modul modul = p.NeuesModul(p.NeuerStandort(p.NeuesProjekt("Virtuell")), 12345);
                Class_Messkanal kanal = modul.Messkanäle.Single();
                // Values are in hundredths: 2000 at minute 0, 2200 at 5 and 2100 at 10 give 20, 22
                // and 21 in the first quarter hour, so its minimum is 20, its mean 21 and its
                // maximum 22.
                foreach (var (wert, minuten) in new[] { (2000, 0), (2200, 5), (2100, 10), (2500, 15), (2300, 20), (2400, 30) })
                    Assert.True(Temperatur(modul, wert, t0.AddMinutes(minuten)));

                F.treeView_Main.SelectedNode = kanal;
                // The answer is registered before the menu click that opens the dialog, and it
                // fills the dialog when the dialog appears.
                p.Antworte(d =>
                {
                    foreach (string wertebildung in new[] { "Minimalwert", "Mittelwert", "Maximalwert" }) Feld<CheckBox>(d, "checkBox_" + wertebildung).Checked = true;
                    Feld<NumericUpDown>(d, "numericUpDown_Intervall").Value = 15;
                    ((Button)d.AcceptButton).PerformClick();
                });
                Klick(F, "virtuellenKanalAnlegenToolStripMenuItem");
                var virtuell = modul.Messkanäle.OfType<Class_VirtuellerMesskanal>().ToDictionary(k => k.Wertebildung);
                object[] Werte(Class_VirtuellerMesskanal.WERTEBILDUNG w)
                    => Messwerte("Virtuell", virtuell[w]).SelectMany(z => z.Values).ToArray();

                // Two closed quarter hours; the third is still open.
                Assert.Equal(new object[] { t0, 20.0, t0.AddMinutes(15), 23.0 }, Werte(Class_VirtuellerMesskanal.WERTEBILDUNG.Minimalwert));
                // The second quarter holds 25 and 23, so its mean is 24.
                Assert.Equal(new object[] { t0, 21.0, t0.AddMinutes(15), 24.0 }, Werte(Class_VirtuellerMesskanal.WERTEBILDUNG.Mittelwert));
                Assert.Equal(new object[] { t0, 22.0, t0.AddMinutes(15), 25.0 }, Werte(Class_VirtuellerMesskanal.WERTEBILDUNG.Maximalwert));

                // A later value closes the open one: the module calculates its virtual channels with it, once.
                Assert.True(Temperatur(modul, 2600, t0.AddMinutes(50)));
                // As after a restart, the resume point comes from the channel's stored values: nothing new.
                foreach (Class_VirtuellerMesskanal k in virtuell.Values)
                {
                    // The private resume time is set back by reflection, and Calculate must then
                    // take its start from the stored values and write no value.
                    typeof(Class_VirtuellerMesskanal).GetField("CalculatedTime", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(k, DateTime.MinValue);
                    Assert.Equal(0u, k.Calculate(false));
                }
                // The interval from minute 30 holds only 24, so its mean is 24. The reading at
                // minute 50 closes that interval.
                Assert.Equal(new object[] { t0, 21.0, t0.AddMinutes(15), 24.0, t0.AddMinutes(30), 24.0 }, Werte(Class_VirtuellerMesskanal.WERTEBILDUNG.Mittelwert));
                Assert.Equal((24.0, t0.AddMinutes(30)), (virtuell[Class_VirtuellerMesskanal.WERTEBILDUNG.Maximalwert].Wert, virtuell[Class_VirtuellerMesskanal.WERTEBILDUNG.Maximalwert].Zeitstempel));
            });
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Statistik_eines_Zeitraums_zaehlt_nur_die_Pakete_ab_seinem_Beginn()
        {
            // This is the local date of ten minutes ago, so just after midnight the range still
            // covers packets 4 and 6, sent five and four minutes ago.
            DateTime von = DateTime.Now.AddMinutes(-10).Date;
            Ui(() =>
            {
                Class_Projekt projekt = p.NeuesProjekt("Statistik");
                // A sensor/actor module: the values of its first channel among those of its others.
                Class_Standort standort = p.NeuerStandort(projekt);
                // Adding 0x50000000 to the serial number makes a sensor/actor module, which has
                // five channels.
                Class_Modul modul = p.NeuesModul(standort, 0x50000000 + 23456);
                Assert.Equal(5, modul.Messkanäle.Count);
                // Three packets before the range; in it packet 4, then 6 after a lost one.
                foreach (var (nummer, zeit) in new[] { (1, von.AddHours(-3)), (2, von.AddHours(-2)), (3, von.AddHours(-1)), (4, DateTime.Now.AddMinutes(-5)), (6, DateTime.Now.AddMinutes(-4)) })
                    Assert.True(Temperatur(modul, 2000 + nummer, zeit.ToUniversalTime(), paketfolgenummer: nummer));
                // A second module with one packet gives the grid its second row.
                Assert.True(Temperatur(p.NeuesModul(standort, 23457, "Zweites"), 2000, DateTime.UtcNow.AddMinutes(-3), paketfolgenummer: 1));

                projekt.ExpandAll();
                F.treeView_Main.SelectedNode = projekt;
                // Waits until the overview grid shows both modules.
                Warte(() => Feld<DataGridView>(F, "dataGridView_Übersicht").Rows.Cast<DataGridViewRow>().Count(r => r.Visible) == 2);
                Feld<DateTimePicker>(F, "dateTimePicker_Statistik_von").Value = von;
                Feld<DateTimePicker>(F, "dateTimePicker_Statistik_bis").Value = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
                var statistik = Feld<DataGridView>(F, "dataGridView_Statistic");
                // The grid as the user left it, sorted by module, descending: the new rows are sorted so too.
                statistik.Sort(statistik.Columns[2], System.ComponentModel.ListSortDirection.Descending);
                Feld<TabControl>(F, "tabControl_Main").SelectedTab = Feld<TabPage>(F, "tabPage_Statistik");
                // The descending sort puts "Zweites" first, so row 1 on the next line is the first
                // module.
                Warte(() => statistik.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[2].Value).SequenceEqual(new[] { "Zweites", "Modul" }));
                Assert.Equal(new object[] { "Statistik", "Standort", 50UL, "  50%  (1 " + language.Form_LogIt_von + " 2)" },
                    new[] { 0, 1, 3, 4 }.Select(i => statistik.Rows[1].Cells[i].Value));
                // Leaves the main tabs on their first page for the other tests that share the
                // fixture.
                Feld<TabControl>(F, "tabControl_Main").SelectedIndex = 0;
            });
            Assert.Empty(p.UnerwarteteDialoge);
        }
    }
}
