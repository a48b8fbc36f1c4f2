/*
 * Drives the message list of a master-started program from start to end. A maximum of 25 is saved
 * on a fresh module's channel, and two temperatures then raise a coming and a going alarm. The
 * list's menus acknowledge, sign, export and delete those messages. Each step is checked against
 * T_Meldungen of the project "Meldungen" and, for the export, against the CSV file written into
 * the program's folder.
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
    /// <summary>The message list (tab Meldungen) on a master start.</summary>
    public class MeldungenTests : IClassFixture<ProjektTests.Gestartet>
    {
        readonly Programm p;
        Form_LogIt F => p.Fenster;

        /// <summary>
        /// xUnit builds a new instance for every test but shares the fixture, so dialogs left over
        /// from an earlier test are cleared to keep them from failing this one.
        /// </summary>
        public MeldungenTests(ProjektTests.Gestartet programm)
        {
            p = programm;
            p.UnerwarteteDialoge.Clear();
        }

        [Fact]
        public void Quittieren_unterschreiben_speichern_und_loeschen_ueber_die_Meldungsliste()
        {
            DataGridView grid = F.dataGridView_meldungen;
            // Single throws unless exactly one row of project "Meldungen" starts with the given
            // text, so the test relies on one coming and one going message.
            DataGridViewRow Zeile(string anfang) => grid.Rows.Cast<DataGridViewRow>()
                .Single(r => (string)r.Cells["Column_Meldung_Projekt"].Value == "Meldungen" && ((string)r.Cells["Column_Meldung_Meldung"].Value).StartsWith(anfang));
            void Waehle(params DataGridViewRow[] zeilen) { grid.ClearSelection(); foreach (var z in zeilen) z.Selected = true; }
            string kommend = language.Form_LogIt_Meldungen_kommend, gehend = language.Form_LogIt_Meldungen_gehend;
            string datei = Path.Combine(p.Ordner, "Meldungen.csv");
            Ui(() =>
            {
                Class_Modul modul = p.NeuesModul(p.NeuerStandort(p.NeuesProjekt("Meldungen")), 45678);
                modul.Messkanäle.Single().alarmList[AlarmTyp.Alarm].MaxGrenzwert = 25;
                Assert.True(modul.Messkanäle.Single().Save("", null));
                // Clicking toggles the item, so it is clicked only when unchecked; either way
                // alarm mode ends up on.
                if (!Feld<ToolStripMenuItem>(F, "alarmToolStripMenuItem").Checked) Klick(F, "alarmToolStripMenuItem");
                // 30 °C, then back to 20 °C: a coming and a going alarm.
                foreach (var (hundertstel, minuten, zeilen) in new[] { (3000, -2, 1), (2000, -1, 2) })
                {
                    Assert.True(modul.AddMesswert(hundertstel, DateTime.UtcNow.AddMinutes(minuten), Class_TTP.TTX_DATA.eDT_TMP1, true, 50, 3.0f, -1, ""));
                    // The list fills after the value is added, so the loop waits for one row after
                    // 30 °C and two after 20 °C; Count covers the rows of every project.
                    Warte(() => grid.Rows.Count == zeilen);
                }
            });
            var ids = Zeilen("Meldungen", "T_Meldungen order by ID", "ID").Select(z => z["ID"]).ToArray();
            // The list's ID column must match the database IDs in insertion order, with the coming
            // message holding the lower ID.
            Ui(() => Assert.Equal(ids, new[] { kommend, gehend }.Select(m => Zeile(m).Cells["Column_ID"].Value)));

            // Acknowledge the coming alarm through the list's menu, then sign it in its cell.
            Ui(() =>
            {
                Waehle(Zeile(kommend));
                Klick(F, "ToolStripMenuItem_Meldungen_Quittieren");
                grid.CurrentCell = Zeile(kommend).Cells["Column_Meldung_Quittieren"];
                Assert.True(grid.BeginEdit(false));
                grid.EditingControl.Text = "Max";
                Assert.True(grid.EndEdit());
            });
            var quittiert = Zeilen("Meldungen", "T_Meldungen where ID = " + ids[0], "Quittiert", "Bemerkung").Single();
            // A null Quittiert is mapped to the empty string, so both null and empty fail the
            // check.
            Assert.NotEqual("", quittiert["Quittiert"] as string ?? "");
            Assert.Equal("<signature = Max>", quittiert["Bemerkung"]);

            // Both rows saved as CSV.
            p.Antworte(Datei(datei));
            Ui(() => { Waehle(Zeile(kommend), Zeile(gehend)); Klick(F, "meldungenSpeichernToolStripMenuItem"); });
            string[] csv = File.ReadAllLines(datei, System.Text.Encoding.Default);
            // The header line is skipped and each line is cut just after ";Meldungen;", which is
            // 11 characters long, leaving timestamp and project; the going message must come
            // first.
            Ui(() => Assert.Equal(new[] { gehend, kommend }.Select(m => Zeile(m).Cells["Column_Meldung_Zeitstempel"].Value + ";Meldungen;"), csv.Skip(1).Select(z => z.Substring(0, z.IndexOf(";Meldungen;") + 11))));

            // The going message deleted with the password.
            p.Antworte(Texteingabe(Global.RegistryGetOption("Password")));
            Ui(() => { Waehle(Zeile(gehend)); Klick(F, "toolStripMenuItem_Meldungen_Loeschen"); });
            // Only the coming message's ID remains, so the delete removed just the selected row.
            Assert.Equal(new[] { ids[0] }, Zeilen("Meldungen", "T_Meldungen", "ID").Select(z => z["ID"]));
            Assert.Empty(p.UnerwarteteDialoge);
        }
    }
}
