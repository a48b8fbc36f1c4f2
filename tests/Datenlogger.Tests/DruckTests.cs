using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Seldarel.AlnoNex;
using Xunit;
using static Datenlogger.Tests.Programm;
using static Datenlogger.Tests.ProjektTests;

namespace Datenlogger.Tests
{
    /// <summary>
    /// Printing on the system's printer (the README's CUPS printer "PDF" of cups-pdf, which .ci/run sets up):
    /// the pages the print preview gets, and the labels of the installation tool as the printer writes them.
    /// </summary>
    public class DruckTests : IClassFixture<DruckTests.MitInstallationstool>
    {
        public class MitInstallationstool : Programm
        {
            public MitInstallationstool()
            {
                Global.RegistrySetOption("InstallToolMode", true.ToString());
                Starten(master: true);
            }
        }

        readonly Programm p;
        Form_LogIt F => p.Fenster;

        public DruckTests(MitInstallationstool programm)
        {
            p = programm;
            p.UnerwarteteDialoge.Clear();
            Assert.True(PrinterSettings.InstalledPrinters.Count > 0, "Kein Drucker: .ci/run richtet den CUPS-Drucker PDF ein.");
        }

        /// <summary>The answer to a print preview: its document printed again into a preview controller, the pages counted, the preview closed.</summary>
        internal static Action<Form> Vorschau(List<int> seiten) => d =>
        {
            PrintDocument dokument = ((PrintPreviewDialog)d).Document;
            var vorschau = new PreviewPrintController();
            dokument.PrintController = vorschau;
            dokument.Print();
            seiten.Add(vorschau.GetPreviewPageInfo().Length);
            d.Close();
        };

        internal static string[] Seitentexte(Programm p) => Feld<string[]>(p.Fenster, "printPages");

        /// <summary>A channel with temperature values every minute up to two hours ago, shown on the tab given.</summary>
        Class_Messkanal Kanal(string projekt, uint seriennummer, int anzahl, string reiter)
        {
            DateTime t0 = DateTime.UtcNow.AddHours(-2).AddMinutes(-anzahl);
            Class_Modul modul = p.NeuesModul(p.NeuerStandort(p.NeuesProjekt(projekt)), seriennummer);
            for (int i = 0; i < anzahl; i++) Assert.True(Temperatur(modul, 2000 + i, t0.AddMinutes(i)));
            Feld<TabControl>(F, "tabControl_Main").SelectedTab = Feld<TabPage>(F, reiter);
            F.treeView_Main.SelectedNode = modul.Messkanäle.Single();
            return modul.Messkanäle.Single();
        }

        [Fact]
        public void Grafik_drucken_eine_Seite_mit_dem_Modulpfad()
        {
            var seiten = new List<int>();
            string titel = null;
            Ui(() =>
            {
                Class_Messkanal kanal = Kanal("Grafikdruck", 51001, 10, "tabPage_Graph");
                var grafik = Feld<System.Windows.Forms.DataVisualization.Charting.Chart>(F, "chart_main");
                Warte(() => grafik.Series.FindByName("Messwert")?.Points.Count == 10);
                p.Antworte(d => ((Button)d.AcceptButton).PerformClick());
                p.Antworte(d => { titel = grafik.Titles["Title_modulinfo"].Text; Vorschau(seiten)(d); });
                Klick(F, "grafikDruckenToolStripMenuItem");
                Assert.Contains(kanal.FullPath, titel);
            });
            Assert.Equal(new[] { 1 }, seiten);
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Tabelle_drucken_57_Zeilen_auf_der_ersten_Seite()
        {
            var seiten = new List<int>();
            Ui(() =>
            {
                Kanal("Tabellendruck", 52001, 70, "tabPage_Tabelle");
                Warte(() => Feld<DataGridView>(F, "dataGridView_Tabellenansicht").Rows.Count == 70);
                p.Antworte(d =>
                {
                    Feld<DateTimePicker>(d, "dateTimePicker_Von").Value = DateTime.Now.Date.AddDays(-1);
                    ((Button)d.AcceptButton).PerformClick();
                });
                p.Antworte(Vorschau(seiten));
                Klick(F, "tabelleDruckenToolStripMenuItem");
            });
            // 70 values: 57 under the module's lines on the first page, the other 13 on the second.
            Assert.Equal(new[] { 2 }, seiten);
            Assert.Equal(new[] { 57, 13 }, Seitentexte(p).Select(s => Regex.Matches(s, @"\d\d:\d\d:\d\d {4}20").Count));
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Etiketten_eines_Standorts_eine_Seite_je_Modul_beim_Drucker()
        {
            // cups-pdf writes each job as <title>-job_<n>.pdf into ~/PDF of the user who printed (Mono gives no title),
            // making ~/PDF with its first job: the folder is looked for afresh each time (a DirectoryInfo keeps its first Exists).
            string heim = File.ReadAllLines("/etc/passwd").Select(z => z.Split(':')).First(f => f[0] == Environment.UserName)[5];
            var ordner = new DirectoryInfo(Path.Combine(heim, "PDF"));
            DateTime ab = DateTime.Now.AddSeconds(-1);
            Ui(() =>
            {
                Class_Standort standort = p.NeuerStandort(p.NeuesProjekt("Etiketten"));
                foreach (uint seriennummer in new uint[] { 54001, 54002, 54003 }) p.NeuesModul(standort, seriennummer);
                F.treeView_Main.SelectedNode = standort;
                Klick(F, "etikettenDruckenToolStripMenuItem");
            });
            FileInfo pdf = null;
            Warte(() => (pdf = Directory.Exists(ordner.FullName) ? ordner.GetFiles("*-job_*.pdf").FirstOrDefault(f => f.LastWriteTime >= ab) : null) != null);
            Warte(() => Regex.IsMatch(File.ReadAllText(pdf.FullName), "%%EOF\\s*$"));
            Assert.Equal(3, Regex.Matches(File.ReadAllText(pdf.FullName), @"/Type\s*/Page(?!s)").Count);
            Assert.Empty(p.UnerwarteteDialoge);
        }
    }

    /// <summary>The overview print, with a program of its own: the main window keeps one print preview dialog for its prints, which the tests' dialog watcher answers once.</summary>
    public class UebersichtDruckTests : IClassFixture<DruckTests.MitInstallationstool>
    {
        readonly Programm p;
        Form_LogIt F => p.Fenster;

        public UebersichtDruckTests(DruckTests.MitInstallationstool programm)
        {
            p = programm;
            p.UnerwarteteDialoge.Clear();
        }

        [Fact]
        public void Uebersicht_drucken_die_Projekte_dann_die_Module()
        {
            var seiten = new List<int>();
            Ui(() =>
            {
                Class_Projekt projekt = p.NeuesProjekt("Übersichtsdruck");
                Class_Standort standort = p.NeuerStandort(projekt, "Halle");
                foreach (uint seriennummer in new uint[] { 53001, 53002 }) p.NeuesModul(standort, seriennummer, "Raum " + seriennummer);
                projekt.ExpandAll();
                Feld<DataGridView>(F, "dataGridView_Übersicht").ClearSelection();
                p.Antworte(DruckTests.Vorschau(seiten));
                Klick(F, "übersichtDruckenToolStripMenuItem");
            });
            Assert.Equal(DruckTests.Seitentexte(p).Length, seiten.Single());
            Assert.Contains(language.Standort + " Halle", DruckTests.Seitentexte(p)[0]);
            string module = string.Join("", DruckTests.Seitentexte(p).Skip(1));
            Assert.Contains("Raum 53001", module);
            Assert.Contains("Raum 53002", module);
            Assert.Empty(p.UnerwarteteDialoge);
        }
    }
}
