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
        readonly Programm p;
        Form_LogIt F => p.Fenster;
        Chart Grafik => Feld<Chart>(F, "chart_main");

        public AnsichtTests(AuswertungTests.Gestartet programm)
        {
            p = programm;
            p.UnerwarteteDialoge.Clear();
        }

        /// <summary>A module with temperature values every 5 minutes from t0 (UTC), its channel shown on the graph tab.</summary>
        Class_Messkanal KanalMitWerten(Class_Standort standort, uint seriennummer, DateTime t0, params int[] hundertstel)
        {
            Class_Modul modul = p.NeuesModul(standort, seriennummer, "Modul " + seriennummer);
            for (int i = 0; i < hundertstel.Length; i++) Assert.True(Temperatur(modul, hundertstel[i], t0.AddMinutes(5 * i)));
            return modul.Messkanäle.Single();
        }

        void GrafikZeigen(Class_Messkanal kanal)
        {
            Feld<TabControl>(F, "tabControl_Main").SelectedTab = Feld<TabPage>(F, "tabPage_Graph");
            F.treeView_Main.SelectedNode = kanal;
        }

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
                andere = p.NeuesModul(standort, 41002).Messkanäle.Single();
                GrafikZeigen(kanal);
            });
            p.Antworte(d =>
            {
                Feld<CheckBox>(d, "checkBox_doAllChannelInSite").Checked = true;
                Eingeben(d, "textBox_Min", "-10", "textBox_Max", "40");
            });
            Ui(() =>
            {
                Klick(F, "ordinatenachseParametrierenToolStripMenuItem");
                Warte(() => Grafik.ChartAreas[0].AxisY.Maximum == 40 && Kurve()?.Length == 2);
                Assert.Equal(-10, Grafik.ChartAreas[0].AxisY.Minimum);
            });
            foreach (Class_Messkanal k in new[] { kanal, andere })
                Assert.Equal(new object[] { -10.0, 40.0 }, Zeilen("Achse", "T_Messkanal where ID = " + k.ID, "GraphMin", "GraphMax").Single().Values);
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Zaehlerparameter_Skalierung_und_Einheit_der_neue_Zaehlerwert_nur_mit_Passwort()
        {
            Class_RealerMesskanal zaehler = null;
            Ui(() =>
            {
                Class_Modul modul = p.NeuesModul(p.NeuerStandort(p.NeuesProjekt("Zähler")), 0x20000000 + 4711);
                F.treeView_Main.SelectedNode = zaehler = modul.Messkanäle.OfType<Class_RealerMesskanal>().First(k => k.Kanaltyp == Class_Messkanal.KANALTYP.ZÄHLER);
            });
            double vorher = zaehler.Wert;
            var meldungen = new List<string>();
            void Zaehlerwert(string passwort, params Action<Form>[] danach)
            {
                p.Antworte(d =>
                {
                    Feld<RadioButton>(d, "radioButton_Kanal1_10m3").PerformClick();
                    Feld<CheckBox>(d, "checkBox_doSendWert").Checked = true;
                    Eingeben(d, "textBox_Wert", "1234");
                });
                p.Antworte(Texteingabe(passwort));
                foreach (Action<Form> antwort in danach) p.Antworte(antwort);
                Ui(() => Klick(F, "ZaehlerParametrierenToolStripMenuItem"));
            }
            // A wrong password: scale and unit are kept, the value is refused.
            Zaehlerwert("falsch", Ok(meldungen));
            Assert.Equal(new object[] { 0.1, (int)Class_Messkanal.EINHEIT.m3 }, Zeilen("Zähler", "T_Messkanal where ID = " + zaehler.ID, "Skalierung", "Einheit").Single().Values);
            Assert.Equal(language.Form_LogIt_Vorgangsabbruch, meldungen.Single());

            // The password the program reads: GO is asked for and the value goes to the configurator (there is none here).
            Zaehlerwert(Global.RegistryGetOption("Password"), d => Feld<Button>(d, "button_GO").PerformClick(), Ok(meldungen));
            Assert.StartsWith(language.Form_LogIt_Zählwertübertragung_fehlgeschlagen.Replace("<kanal>", zaehler.Bezeichnung), meldungen.Last());
            Assert.Equal(vorher, zaehler.Wert);
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Analogeingang_Faktor_Offset_und_Einheit_in_der_Datenbank()
        {
            Class_RealerMesskanal kanal = null;
            Ui(() =>
            {
                Class_Modul modul = p.NeuesModul(p.NeuerStandort(p.NeuesProjekt("Analog")), 0x30000000 + 815);
                F.treeView_Main.SelectedNode = kanal = modul.Messkanäle.OfType<Class_RealerMesskanal>().First();
            });
            var meldungen = new List<string>();
            p.Antworte(d =>
            {
                Feld<ComboBox>(d, "comboBox_Einheit").SelectedItem = Class_Messkanal.Einheit_ToString(Class_Messkanal.EINHEIT.Prozent);
                Eingeben(d, "textBox_Faktor", "2,5", "textBox_Offset", "-1");
            });
            p.Antworte(d => Feld<Button>(d, "button_GO").PerformClick());
            // Its input mode goes to the module on the configurator; without one that fails, the scaling is stored all the same.
            p.Antworte(Ok(meldungen));
            Ui(() => Klick(F, "analogeingangParametrierenToolStripMenuItem"));
            Assert.Equal(new object[] { 2.5, -1.0, (int)Class_Messkanal.EINHEIT.Prozent },
                Zeilen("Analog", "T_Messkanal where ID = " + kanal.ID, "Skalierung", "Offset", "Einheit").Single().Values);
            Assert.StartsWith(language.Form_LogIt_Parametrierung_fehlgeschlagen, meldungen.Single());
            Assert.Empty(p.UnerwarteteDialoge);
        }
    }
}
