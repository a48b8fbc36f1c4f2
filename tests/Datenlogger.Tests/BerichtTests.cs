using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using OfficeOpenXml;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Seldarel.AlnoNex;
using Xunit;
using static Datenlogger.Tests.Programm;
using static Datenlogger.Tests.ProjektTests;

namespace Datenlogger.Tests
{
    /// <summary>What the program writes to files on a master start: reports, exports and the diagnostic analyses.</summary>
    public class BerichtTests : IClassFixture<ProjektTests.Gestartet>
    {
        readonly Programm p;
        Form_LogIt F => p.Fenster;

        public BerichtTests(ProjektTests.Gestartet programm)
        {
            p = programm;
            p.UnerwarteteDialoge.Clear();
        }

        /// <summary>An answer to a file dialog: the file name typed, then OK (after the answer, so a message of the dialog meets the next one).</summary>
        static Action<Form> Datei(string name)
            => d => { Alle(d).OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = name; d.BeginInvoke((Action)(() => ((Button)d.AcceptButton).PerformClick())); };

        /// <summary>A site with one temperature module and these values (hundredths of a degree, local time).</summary>
        Class_Standort StandortMitWerten(string projekt, uint seriennummer, params (int hundertstel, DateTime ortszeit)[] werte)
        {
            Class_Standort standort = null;
            Ui(() =>
            {
                standort = p.NeuerStandort(p.NeuesProjekt(projekt));
                // The folder of the last report, which the report dialog opens its file dialog in.
                DB.DbSetOption(projekt, "LastMonthReport_folderBrowserDialog_SelectedPath", p.Ordner);
                Class_Modul modul = p.NeuesModul(standort, seriennummer);
                foreach (var (hundertstel, ortszeit) in werte.OrderBy(w => w.ortszeit))
                    Assert.True(Temperatur(modul, hundertstel, ortszeit.ToUniversalTime()));
            });
            return standort;
        }

        /// <summary>The report dialog of the site from its context menu, set by the action, then OK.</summary>
        void Bericht(Class_Standort standort, Action<Form_Bericht> einstellen)
        {
            Ui(() =>
            {
                F.treeView_Main.SelectedNode = standort;
                Klick(F, "berichtToolStripMenuItem1");
                Form_Bericht dialog = Application.OpenForms.OfType<Form_Bericht>().Single();
                einstellen(dialog);
                Feld<Button>(dialog, "button_ok").PerformClick();
                Assert.True(dialog.IsDisposed);
            });
        }

        static object[] Zellen(string datei)
        {
            using (var paket = new ExcelPackage(new FileInfo(datei)))
                return paket.Workbook.Worksheets.Where(b => b.Dimension != null).SelectMany(b => b.Cells[b.Dimension.Address].Where(z => z.Value != null).Select(z => z.Value)).ToArray();
        }

        [Fact]
        public void Zeitfensterbericht_eines_Standorts_als_Excel()
        {
            DateTime heute = DateTime.Today;
            Class_Standort standort = StandortMitWerten("Zeitfenster", 12121, (2350, heute.AddDays(-2).AddHours(10)), (2000, heute.AddDays(-2).AddHours(11)), (1800, heute.AddDays(-9)));
            string datei = Path.Combine(p.Ordner, "Zeitfenster.xls");
            p.Antworte(Datei(datei));
            Bericht(standort, d =>
            {
                Feld<RadioButton>(d, "radioButton_Zeitfenster").Checked = true;
                Feld<DateTimePicker>(d, "dateTimePicker_from").Value = heute.AddDays(-3);
                Feld<DateTimePicker>(d, "dateTimePicker_to").Value = heute.AddSeconds(-1);
                Feld<ComboBox>(d, "comboBox_time").SelectedIndex = (int)Report.TimeSelect.Alle_Messdaten_in_einem_Worksheet;
                // Start times after the second slot's default (04:00): 06:00, then 05:00 in the first slot.
                QTimeSpan[] zeiten = Feld<QTimeSpan[]>(d, "userTime");
                zeiten[1].QTimeIntervall = 24;
                zeiten[0].QTimeIntervall = 20;
            });
            Assert.Empty(p.UnerwarteteDialoge);
            // The overview (values in the window, minimum, mean, maximum) and the sheet of all values.
            string[] zellen = Zellen(datei).Select(z => z.ToString()).ToArray();
            Assert.Contains("Zeitfenster/Standort/Modul", zellen);
            Assert.Equal(new[] { "Modul/Interner Temperatursensor", "°C", "2", "0", "0", "0", "0", "20", "21,75", "23,5" },
                zellen.SkipWhile(z => z != "Modul/Interner Temperatursensor").Take(10));
            Assert.Equal(2, zellen.Count(z => z == "23,5"));
            Assert.DoesNotContain("18", zellen);

            // A sheet a month from a start within the month: values after the end are left out.
            datei = Path.Combine(p.Ordner, "Zeitfenster_Monate.xls");
            p.Antworte(Datei(datei));
            Bericht(standort, d =>
            {
                // The same site's last settings come back as they were stored.
                Assert.Equal(new[] { 20, 24 }, Feld<QTimeSpan[]>(d, "userTime").Take(2).Select(z => z.QTimeIntervall));
                Feld<RadioButton>(d, "radioButton_Zeitfenster").Checked = true;
                Feld<DateTimePicker>(d, "dateTimePicker_from").Value = heute.AddDays(-9);
                Feld<DateTimePicker>(d, "dateTimePicker_to").Value = heute.AddDays(-2).AddSeconds(-1);
                Feld<ComboBox>(d, "comboBox_time").SelectedIndex = (int)Report.TimeSelect.Alle_Messdaten;
            });
            Assert.Empty(p.UnerwarteteDialoge);
            zellen = Zellen(datei).Select(z => z.ToString()).ToArray();
            Assert.Contains("18", zellen);
            Assert.DoesNotContain("23,5", zellen);

            // A module has the annual report alone, which Report writes for any node.
            Ui(() =>
            {
                F.treeView_Main.SelectedNode = standort.Nodes[0];
                Klick(F, "ModulBerichtToolStripMenuItem");
                Form_Bericht dialog = Application.OpenForms.OfType<Form_Bericht>().Single();
                Assert.False(Feld<RadioButton>(dialog, "radioButton_Zeitfenster").Enabled);
                Assert.True(Feld<RadioButton>(dialog, "radioButton_Jahresbericht").Checked);
                dialog.Close();
            });
        }

        [Fact]
        public void Jahresbericht_eines_Standorts_als_PDF()
        {
            DateTime heute = DateTime.Today;
            Class_Standort standort = StandortMitWerten("Jahresbericht", 13131, (2350, heute.AddDays(-20)), (2000, heute.AddDays(-10)));
            string datei = Path.Combine(p.Ordner, "Jahresbericht.pdf");
            p.Antworte(Datei(datei));
            Bericht(standort, d =>
            {
                Feld<RadioButton>(d, "radioButton_Jahresbericht").Checked = true;
                Feld<DateTimePicker>(d, "dateTimePicker_from").Value = heute.AddMonths(-11);
                Feld<DateTimePicker>(d, "dateTimePicker_to").Value = heute.AddSeconds(-1);
            });
            Assert.Empty(p.UnerwarteteDialoge);
            using (PdfDocument pdf = PdfReader.Open(datei, PdfDocumentOpenMode.Import))
            {
                // The overview page, then one page for the channel.
                Assert.Equal(2, pdf.PageCount);
                string Text(int seite) => Encoding.ASCII.GetString(pdf.Pages[seite].Contents.CreateSingleContent().Stream.UnfilteredValue);
                Assert.Contains("(Modul/Interner Temperatursensor) Tj", Text(0));
                Assert.Contains("(23,5) Tj", Text(0));
                Assert.Contains("(Jahresbericht/Standort/Modul/Interner Temperatursensor) Tj", Text(1));
                Assert.Contains("(Messpunkte: 2) Tj", Text(1));
                Assert.Contains("(Maximum: 23,5 ", Text(1));
            }
        }

        [Fact]
        public void Monatlicher_Serienbericht_wird_geschrieben_wenn_der_naechste_Monat_um_ist()
        {
            // The series starts with the month before last; last month is due since its end.
            DateTime vorletzter = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-2), letzter = vorletzter.AddMonths(1);
            Class_Standort standort = StandortMitWerten("Serie", 14141, (2100, vorletzter.AddDays(14).AddHours(12)), (2350, letzter.AddDays(14).AddHours(12)));
            p.Antworte(Datei(Path.Combine(p.Ordner, "Serie.xls")));
            Bericht(standort, d =>
            {
                Feld<RadioButton>(d, "radioButton_Zeitfenster").Checked = true;
                Feld<RadioButton>(d, "radioButton_RepeatMonthly").Checked = true;
                Feld<DateTimePicker>(d, "dateTimePicker_from").Value = vorletzter;
                Feld<DateTimePicker>(d, "dateTimePicker_to").Value = letzter.AddSeconds(-1);
                Feld<ComboBox>(d, "comboBox_time").SelectedIndex = (int)Report.TimeSelect.Alle_Messdaten_in_einem_Worksheet;
            });
            Assert.Empty(p.UnerwarteteDialoge);
            string Monat(DateTime t) => Path.Combine(p.Ordner, "Serie_" + t.ToString("yyyy_MM") + ".xls");
            Assert.Contains("21", Zellen(Monat(vorletzter)).Select(z => z.ToString()));
            var serie = Zeilen("Serie", "T_Report", "ReportNode", "Intervall", "ToDate").Single();
            Assert.Equal(new object[] { standort.FullPath, "Monthly" }, serie.Values.Take(2));

            // The reporter thread runs the due report after its start delay and moves the window on.
            Ui(() => Warte(() => File.Exists(Monat(letzter)) && !Zeilen("Serie", "T_Report", "ToDate").Single()["ToDate"].Equals(serie["ToDate"]), 60));
            Assert.Equal(letzter.AddMonths(1).AddSeconds(-1).ToUniversalTime(), Zeilen("Serie", "T_Report", "ToDate").Single()["ToDate"]);
            DateTime geschrieben = File.GetLastWriteTime(Monat(letzter));
            Ui(() => Warte(() => DateTime.Now > geschrieben.AddSeconds(1)));
            string[] zellen = Zellen(Monat(letzter)).Select(z => z.ToString()).ToArray();
            Assert.Contains("23,5", zellen);
            Assert.DoesNotContain("21", zellen);
        }

        [Fact]
        public void Messdaten_eines_Moduls_als_CSV_und_als_xls_exportieren()
        {
            DateTime heute = DateTime.Today;
            DateTime t1 = heute.AddDays(-2).AddHours(10), t2 = heute.AddDays(-1).AddHours(23).AddMinutes(50);
            Class_Standort standort = StandortMitWerten("Export", 15151, (2350, t1), (2000, t2), (1800, heute.AddDays(-30)));
            // The dialog's default period: the last seven days, all values; then the same as quarter hours.
            foreach (var (datei, intervall) in new[] { ("Export.csv", 0), ("Export.xls", 0), ("Export15.xls", 3), ("Export15.csv", 3) })
            {
                p.Antworte(d =>
                {
                    Feld<ComboBox>(d, "comboBox_Intervall").SelectedIndex = intervall;
                    Eingeben(d, "textBox_Datei", Path.Combine(p.Ordner, datei));
                });
                Ui(() =>
                {
                    F.treeView_Main.SelectedNode = standort.Nodes[0];
                    Klick(F, "messdatenExportierenToolStripMenuItem2");
                });
            }
            Assert.Empty(p.UnerwarteteDialoge);
            const string kanal = "Export;Standort;Modul;Interner Temperatursensor;000.015.151;";
            Assert.Equal(new[] { kanal + t1 + ";23,5;", kanal + t2 + ";20;" },
                File.ReadAllLines(Path.Combine(p.Ordner, "Export.csv"), Encoding.Default).Skip(1).Where(z => z != ""));
            // The sheet: a line for each day, then the time and value of each reading.
            List<string> zellen = Zellen(Path.Combine(p.Ordner, "Export.xls")).Select(z => z.ToString()).ToList();
            Assert.Contains("Export/Standort/Modul/Interner Temperatursensor [°C]", zellen);
            Assert.Equal(new[] { t1.ToString("dd/MM/yy"), "10:00:00", "23,5", t2.ToString("dd/MM/yy"), "23:50:00", "20" },
                zellen.Where(z => z.Contains("/") == false && z != "Messwert").SkipWhile(z => z != t1.ToString("dd/MM/yy")));
            // Quarter hours: each interval under the day of its end, the last one (after the loop) ending at midnight too.
            Assert.Equal(new[] { t1.ToString("dd/MM/yy"), "10:15:00", heute.ToString("dd/MM/yy"), "00:00:00" },
                Zellen(Path.Combine(p.Ordner, "Export15.xls")).Select(z => z.ToString()).Where(z => Regex.IsMatch(z, @"^\d\d[.:]\d\d[.:]\d\d$")));
            // The CSV stamps each line with the end of its interval, the last one as well.
            Assert.Equal(new[] { kanal + t1.AddMinutes(15) + ";", kanal + heute + ";" },
                File.ReadAllLines(Path.Combine(p.Ordner, "Export15.csv"), Encoding.Default).Where(z => z.StartsWith(kanal)).Select(z => z.Substring(0, z.IndexOf(';', kanal.Length) + 1)));
        }

        [Fact]
        public void Ausfallanalyse_und_Resetanalyse_eines_Projekts_als_CSV()
        {
            // Every 15 minutes, then a gap of 40 minutes, then a value after 5 minutes (a restart).
            DateTime t0 = DateTime.Today.AddDays(-1).AddHours(8);
            Class_Standort standort = StandortMitWerten("Analyse", 16161, new[] { 0, 15, 30, 45, 60, 100, 115, 130, 145, 150 }.Select(m => (2000 + m, t0.AddMinutes(m))).ToArray());
            string[] Dateien(string art) => Directory.GetFiles(Global.MyDocuments, art + "_Analyse_*.csv");
            foreach (string alt in Dateien("*")) File.Delete(alt);
            try
            {
                p.Antworte(Texteingabe("20"));                                // gaps longer than 20 minutes
                p.Antworte(d => ((Button)d.AcceptButton).PerformClick());     // the period of all values
                Ui(() =>
                {
                    F.treeView_Main.SelectedNode = standort.Parent;
                    Klick(F, "ausfallanalyseToolStripMenuItem");
                });
                // Enabled by the start switch -RESETANALYSE.
                p.Antworte(d => ((Button)d.AcceptButton).PerformClick());
                Ui(() =>
                {
                    Feld<ToolStripMenuItem>(F, "resetanalyseToolStripMenuItem").Enabled = true;
                    Klick(F, "resetanalyseToolStripMenuItem");
                });
                Assert.Empty(p.UnerwarteteDialoge);
                string[] zeitanalyse = File.ReadAllLines(Dateien(language.Form_LogIt_Ausfallanalyse_Zeitanalyse).Single());
                string[] protokoll = File.ReadAllLines(Dateien(language.Form_LogIt_Ausfallanalyse_Protokollanalyse).Single());
                string[] reset = File.ReadAllLines(Dateien(language.Form_LogIt_Resetanalyse).Single());
                // The gap of 40 minutes; the quarter hour without a value; the value 5 minutes after the one before.
                Assert.Equal(new[] { "000.016.161;Modul;" + t0.AddMinutes(60) + ";" + t0.AddMinutes(100) + ";00:40:00;-;-;-;-;50;50" }, zeitanalyse.Skip(2));
                Assert.Equal(new[] { t0.AddMinutes(60) + ";1;;1", t0.AddMinutes(75) + ";0;;0", t0.AddMinutes(90) + ";1;;1" },
                    protokoll.SkipWhile(z => !z.StartsWith(t0.AddMinutes(60).ToString())).Take(3));
                Assert.Equal(new[] { "000.016.161;Modul;" + t0.AddMinutes(150) + ";00:05:00;00:15:00" }, reset.Skip(2));
            }
            finally
            {
                foreach (string datei in Dateien("*")) File.Delete(datei);
            }
        }
    }
}
