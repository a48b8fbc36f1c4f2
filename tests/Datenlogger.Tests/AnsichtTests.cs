/*
 * Checks the program's channel views against one started program shared by all tests of the class,
 * each test building its own project, site and modules with temperature readings. Form work runs
 * inside Ui calls, and Warte polls until the view has caught up. A dialog's answer is registered
 * with p.Antworte before the click that opens it. Results are read from the chart, the overview
 * grid, the carpet plot, the comparison windows and the project database. Each test ends by
 * asserting that no unexpected dialog came up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Seldarel.AlnoNex;
using Xunit;
using static Datenlogger.Tests.Programm;
using static Datenlogger.Tests.ProjektTests;

namespace Datenlogger.Tests
{
    /// <summary>A channel's parameters and the views of the stored values: overview, graph, carpet plot, comparisons.</summary>
    public class AnsichtTests : IClassFixture<AuswertungTests.Gestartet>
    {
        /// <summary>
        /// One instance for the whole class, so each test keeps apart by its own project name and
        /// serial range (41xxx, 43xxx, 44xxx, 45xxx).
        /// </summary>
        readonly Programm p;
        Form_LogIt F => p.Fenster;
        Chart Grafik => Feld<Chart>(F, "chart_main");

        public AnsichtTests(AuswertungTests.Gestartet programm)
        {
            p = programm;
            // xUnit makes a new class instance per test while the fixture lives on, so clearing
            // here leaves each test's closing Assert.Empty with only its own dialogs.
            p.UnerwarteteDialoge.Clear();
        }

        /// <summary>A module with temperature values every 5 minutes from t0 (UTC), its channel shown on the graph tab.</summary>
        Class_Messkanal KanalMitWerten(Class_Standort standort, uint seriennummer, DateTime t0, params int[] hundertstel)
        {
            // Reading i is stored at t0 + 5·i minutes; the values are hundredths of a degree, so
            // 2000 shows as 20.0.
            Class_Modul modul = p.NeuesModul(standort, seriennummer, "Modul " + seriennummer);
            for (int i = 0; i < hundertstel.Length; i++) Assert.True(Temperatur(modul, hundertstel[i], t0.AddMinutes(5 * i)));
            // Single throws unless the module has exactly one channel.
            return modul.Messkanäle.Single();
        }

        void GrafikZeigen(Class_Messkanal kanal)
        {
            // The graph tab is chosen first, then the channel is selected in the tree; callers
            // wait for the curve afterwards.
            Feld<TabControl>(F, "tabControl_Main").SelectedTab = Feld<TabPage>(F, "tabPage_Graph");
            F.treeView_Main.SelectedNode = kanal;
        }

        /// <summary>
        /// Null while there is no "Messwert" series, which is why the waits use ?.Length; empty
        /// points are skipped and values boxed so they compare with object[] of doubles.
        /// </summary>
        object[] Kurve() => Grafik.Series.FindByName("Messwert")?.Points.Where(pt => !pt.IsEmpty).Select(pt => (object)pt.YValues[0]).ToArray();

        [Fact]
        public void Ordinatenachse_skaliert_die_Grafik_und_die_Temperaturkanaele_des_Standorts()
        {
            DateTime t0 = DateTime.UtcNow.AddHours(-1);
            Class_Messkanal kanal = null, andere = null;
            Ui(() =>
            {
                Class_Standort standort = p.NeuerStandort(p.NeuesProjekt("Achse"));
                kanal = KanalMitWerten(standort, 41001, t0, 2000, 2100);
                // A second channel of the same site with no readings, to show that the checkbox
                // carries the axis range to it as well.
                andere = p.NeuesModul(standort, 41002).Messkanäle.Single();
                GrafikZeigen(kanal);
            });
            // Registered before the menu click below that opens the axis dialog.
            p.Antworte(d =>
            {
                Feld<CheckBox>(d, "checkBox_doAllChannelInSite").Checked = true;
                Eingeben(d, "textBox_Min", "-10", "textBox_Max", "40");
            });
            Ui(() =>
            {
                Klick(F, "ordinatenachseParametrierenToolStripMenuItem");
                // Waits for both the new maximum and the two readings before reading the minimum.
                Warte(() => Grafik.ChartAreas[0].AxisY.Maximum == 40 && Kurve()?.Length == 2);
                Assert.Equal(-10, Grafik.ChartAreas[0].AxisY.Minimum);
            });
            // Both channels' rows in T_Messkanal hold the range as doubles.
            foreach (Class_Messkanal k in new[] { kanal, andere })
                Assert.Equal(new object[] { -10.0, 40.0 }, Zeilen("Achse", "T_Messkanal where ID = " + k.ID, "GraphMin", "GraphMax").Single().Values);
            Assert.Empty(p.UnerwarteteDialoge);
        }

        DataGridView Übersicht => Feld<DataGridView>(F, "dataGridView_Übersicht");

        /// <summary>
        /// A row is matched by project name in column 0 and module ID in column 12; Single throws
        /// if the module is missing or listed twice.
        /// </summary>
        DataGridViewRow Zeile(Class_Modul m) => Übersicht.Rows.Cast<DataGridViewRow>()
            .Single(r => r.Cells[0].Value.ToString() == m.Standort.Projekt.Bezeichnung && r.Cells[12].Value.ToString() == m.ID.ToString());

        [Fact]
        public void Uebersichtsfilter_Unbekannt_platziert_und_Modulgruppe()
        {
            Class_Modul platziert = null, frei = null, unbekannt = null, mitglied = null;
            Ui(() =>
            {
                Class_Projekt projekt = p.NeuesProjekt("Filter");
                Class_Standort standort = p.NeuerStandort(projekt);
                platziert = p.NeuesModul(standort, 43001);
                frei = p.NeuesModul(standort, 43002);
                // Marks this module as not placed, so the placed filter hides it.
                Assert.True(frei.SetPlatziert(false, true));
                // A serial heard on radio that no project knows, as the telegram handler adds it.
                unbekannt = Class_Modul.GetOrBuildModule(F, 43003, true);
                unbekannt.Standort.Projekt.ExpandAll();
                F.UpdateÜbersicht(unbekannt);
                mitglied = p.NeuesModul(standort, 43004);
                p.NeuesModul(p.NeuerStandort(projekt, language.Form_Commissioning_Stammdaten), 43005, "Kühlzelle");
                // The overview shows the modules of expanded projects only.
                projekt.ExpandAll();
            });
            Assert.Equal(language.UNKNOWN_PROJECT, unbekannt.Standort.Projekt.Bezeichnung);

            // Visibility of the placed, free and unknown rows, in that order.
            bool[] Sichtbar() => new[] { platziert, frei, unbekannt }.Select(m => Zeile(m).Visible).ToArray();
            var sichtbar = new List<bool[]>();
            Ui(() =>
            {
                sichtbar.Add(Sichtbar());
                // Each filter is clicked twice in turn. Expected trace: all shown; unknown hides
                // the unknown row; placed also hides the free one; unknown again brings back only
                // the unknown row; placed again shows all. So the two filters act on their own and
                // a second click undoes the first.
                foreach (string filter in new[] { "unbekanntToolStripMenuItem", "AnzeigeÜbersichtPlatziertToolStripMenuItem", "unbekanntToolStripMenuItem", "AnzeigeÜbersichtPlatziertToolStripMenuItem" })
                {
                    Klick(F, filter);
                    sichtbar.Add(Sichtbar());
                }
            });
            Assert.Equal(new[] { new[] { true, true, true }, new[] { true, true, false }, new[] { true, false, false }, new[] { true, false, true }, new[] { true, true, true } }, sichtbar);

            // A module group: a module of the project's master data whose data point name holds "<n>", and a module of the group.
            var cn = new ADODB.ConnectionClass();
            // The database is changed directly, outside the program, and closed before the tree is
            // reloaded.
            Assert.True(DB.DbOpen(cn, "Filter"));
            long gruppe = Convert.ToInt64(Zeilen("Filter", "T_Modul where Bezeichnung = 'Kühlzelle'", "ID").Single()["ID"]);
            // The master-data module "Kühlzelle" gets a data point name holding "<n>", and the
            // next line makes the member point at it.
            cn.Execute("UPDATE T_Modul SET Datenpunktkennung = 'KZ<n>' WHERE ID = " + gruppe, out _, 0);
            cn.Execute("UPDATE T_Modul SET StammdatenID = " + gruppe + " WHERE ID = " + mitglied.ID, out _, 0);
            cn.Close();
            Ui(() =>
            {
                // The tree reloaded as the refresh button does on the tree tab.
                Feld<TabControl>(F, "tabControl_Main").SelectedIndex = 0;
                Feld<ToolStripSplitButton>(F, "toolStripSplitButton_Aktualisieren").PerformButtonClick();
                // After the reload the module is looked up again by project and ID, and its group
                // name is read from that lookup.
                mitglied = Class_Modul.GetModul(F.treeView_Main, "Filter", (int)mitglied.ID);
                Assert.Equal("Kühlzelle", mitglied.Modulgruppenbezeichnung);
                Assert.True(Zeile(mitglied).Visible);
                // The overview menu holds an entry named after the group; clicking it hides the
                // group's members but leaves the placed module, and a second click shows them
                // again.
                ToolStripItem eintrag = Feld<ToolStripMenuItem>(F, "übersichtToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == language.Modulgruppe + " Kühlzelle");
                eintrag.PerformClick();
                Assert.False(Zeile(mitglied).Visible);
                Assert.True(Zeile(Class_Modul.GetModul(F.treeView_Main, "Filter", (int)platziert.ID)).Visible);
                eintrag.PerformClick();
                Assert.True(Zeile(mitglied).Visible);
            });
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Grafik_eines_Kanals_und_sein_Teppichdiagramm()
        {
            // Yesterday at 10:00 UTC; the five readings run 10:00 to 10:20.
            DateTime t0 = DateTime.UtcNow.Date.AddDays(-1).AddHours(10);
            Ui(() =>
            {
                GrafikZeigen(KanalMitWerten(p.NeuerStandort(p.NeuesProjekt("Grafik")), 44001, t0, 2000, 2200, 2400, 2600, 2800));
                Warte(() => Kurve()?.Length == 5);
                Assert.Equal(new object[] { 20.0, 22.0, 24.0, 26.0, 28.0 }, Kurve());
                // The X value is the first reading's local time as an OLE date, compared to six
                // decimals.
                Assert.Equal(t0.ToLocalTime().ToOADate(), Grafik.Series["Messwert"].Points[0].XValue, 6);

                // The carpet plot: one column a day, one cell a quarter hour holding its mean.
                Klick(F, "carpetPlotToolStripMenuItem");
                // The carpet's day table: key is the day, the array holds one cell per quarter
                // hour.
                var tage = Feld<SortedDictionary<DateTime, double[]>>(Form_LogIt.carpet, "tage");
                Warte(() => Form_LogIt.carpet.Visible && tage.Count > 0 && !Grafik.Visible);
                Assert.Equal(t0.Date, tage.Keys.Single());
                // Cell 40 is 10:00 to 10:15 (40 × 15 min = 600 min); it holds 20, 22 and 24, whose
                // mean is 22, while 26 and 28 fall in cell 41.
                Assert.Equal(22.0, tage[t0.Date][40]);
                // The same menu item toggles back from the carpet to the graph.
                Klick(F, "carpetPlotToolStripMenuItem");
                Warte(() => Grafik.Visible && !Form_LogIt.carpet.Visible);
            });
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Vergleichsgrafik_und_Vergleichstabelle_zweier_Kanaele()
        {
            DateTime t0 = DateTime.UtcNow.Date.AddDays(-1).AddHours(9);
            Class_Messkanal a = null, b = null;
            Ui(() =>
            {
                Class_Standort standort = p.NeuerStandort(p.NeuesProjekt("Vergleich"));
                a = KanalMitWerten(standort, 45001, t0, 2000, 2100);
                b = KanalMitWerten(standort, 45002, t0, 3000, 3100);
                // An hour later, after a gap the comparison graph leaves blank.
                Assert.True(Temperatur(a.Modul, 2200, t0.AddHours(1)));
                // The overview shows the modules of expanded projects only.
                standort.Parent.ExpandAll();
                Warte(() => Zeile(a.Modul).Visible && Zeile(b.Modul).Visible);
                Übersicht.ClearSelection();
                // The comparison graph is built from the rows selected in the overview.
                Zeile(a.Modul).Selected = Zeile(b.Modul).Selected = true;
                Klick(F, "vergleichsgrafikToolStripMenuItem");
                Form_Vergleichsgrafik grafik = Application.OpenForms.OfType<Form_Vergleichsgrafik>().Single();
                // With empty points left out and sorted by time: channel a has 20, 21, 22 and
                // channel b has 30, 31.
                Assert.Equal(new[] { new[] { 20.0, 21.0, 22.0 }, new[] { 30.0, 31.0 } },
                    grafik.chart.Series.Select(s => s.Points.Where(pt => !pt.IsEmpty).OrderBy(pt => pt.XValue).Select(pt => pt.YValues[0]).ToArray()));
                // Two empty points a minute after the last value before the gap and a minute before the first after it.
                Assert.Equal(new[] { t0.AddMinutes(6), t0.AddMinutes(59) }.Select(t => t.ToLocalTime().ToOADate()),
                    grafik.chart.Series[0].Points.Where(pt => pt.IsEmpty).Select(pt => pt.XValue).OrderBy(x => x), new RundeAufSekunden());
                grafik.Close();
            });
            // The table asks for its channels and a time window (5 minutes). The channel is also the lead channel:
            // rows more than 15 minutes from its readings would go, and its reading an hour later stays.
            p.Antworte(d =>
            {
                CheckBox kanal = Feld<Panel>(d, "panel").Controls.OfType<CheckBox>().Single(c => c.Text == a.Bezeichnung);
                kanal.Checked = true;
                // The radio button on the same row (same Top) as the checkbox makes channel a the
                // lead channel.
                Feld<Panel>(d, "panel").Controls.OfType<RadioButton>().Single(r => r.Top == kanal.Top).PerformClick();
                ((Button)d.AcceptButton).PerformClick();
            });
            Ui(() =>
            {
                Klick(F, "vergleichstabelleToolStripMenuItem");
                Form_Vergleichstabelle tabelle = Application.OpenForms.OfType<Form_Vergleichstabelle>().Single();
                DataGridView zeilen = Feld<DataGridView>(tabelle, "dataGridView");
                Assert.Equal(new[] { "Modul 45001 " + a.Bezeichnung, "Modul 45002 " + b.Bezeichnung }, zeilen.Columns.Cast<DataGridViewColumn>().Skip(1).Select(c => c.HeaderText));
                // Rows at t0 and t0+5 hold both channels; at t0+1h only a has a reading, so b's
                // cell is null.
                Assert.Equal(new[] { new object[] { t0.ToLocalTime(), 20.0, 30.0 }, new object[] { t0.AddMinutes(5).ToLocalTime(), 21.0, 31.0 }, new object[] { t0.AddHours(1).ToLocalTime(), 22.0, null } },
                    zeilen.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray()));
                tabelle.Close();
            });
            Assert.Empty(p.UnerwarteteDialoge);
        }

        /// <summary>OLE dates equal to the second.</summary>
        class RundeAufSekunden : IEqualityComparer<double>
        {
            /// <summary>
            /// One second is 1/86400 of a day in OLE date units.
            /// </summary>
            public bool Equals(double x, double y) => Math.Abs(x - y) < 1.0 / 86400;
            /// <summary>
            /// A constant hash sends every comparison to Equals, which is the check the sequence
            /// comparison relies on.
            /// </summary>
            public int GetHashCode(double x) => 0;
        }
    }
}
