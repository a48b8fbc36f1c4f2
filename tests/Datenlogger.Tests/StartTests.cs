/*
 * Starts its own program per test rather than sharing a fixture, because the start itself is what
 * is checked. One test does a master start on an empty folder, the other restarts without master
 * on the data the first start left. Starten, Beenden and the disposal of Programm bracket each
 * run. All tree and form access goes through Ui onto the UI thread, and the database file lies in
 * p.Ordner.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Seldarel.AlnoNex;
using Xunit;
using static Datenlogger.Tests.Programm;

namespace Datenlogger.Tests
{
    public class StartTests
    {
        [Fact]
        public void Master_legt_auf_leerem_Ordner_das_unbekannte_Projekt_mit_Standort_an()
        {
            using (var p = new Programm())
            {
                // A master start on the empty folder creates the unknown project with the unknown
                // site, plus its database file named GSL_ followed by the project name.
                p.Starten(master: true);
                Ui(() =>
                {
                    TreeNode projekt = p.Fenster.treeView_Main.Nodes.Cast<TreeNode>().Single();
                    Assert.Equal(language.UNKNOWN_PROJECT, projekt.Text);
                    Assert.Equal(language.UNKNOWN_SITE, projekt.Nodes.Cast<TreeNode>().Single().Text);
                });
                Assert.True(File.Exists(Path.Combine(p.Ordner, "GSL_" + language.UNKNOWN_PROJECT + ".mdb")));
                Assert.Empty(p.UnerwarteteDialoge);
            }
        }

        [Fact]
        public void Neustart_ohne_Master_liest_Projekt_Modul_Werte_Grenzwerte_und_Meldungen_zurueck()
        {
            // The current time is cut to whole seconds and moved five minutes back, so the
            // timestamp read back from the database after the restart can equal it exactly.
            DateTime t = new DateTime(DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond * TimeSpan.TicksPerSecond, DateTimeKind.Utc).AddMinutes(-5);
            using (var p = new Programm())
            {
                p.Starten(master: true);
                Ui(() =>
                {
                    Class_Modul modul = p.NeuesModul(p.NeuerStandort(p.NeuesProjekt("Halle"), "Lager"), 12345, "Kühlraum");
                    Class_Messkanal kanal = modul.Messkanäle.Single();
                    // As Form_Grenzwerteingabe stores them.
                    kanal.alarmList[AlarmTyp.Alarm].MinGrenzwert = 5;
                    kanal.alarmList[AlarmTyp.Alarm].MaxGrenzwert = 25;
                    kanal.alarmList[AlarmTyp.Alarm].Verzögerung = 3;
                    Assert.True(kanal.Save("", null));
                    // Switching alarm monitoring on lets the value below produce a row in the
                    // message grid.
                    Klick(p.Fenster, "alarmToolStripMenuItem");
                    // The value 3000 becomes 30.0, above the maximum of 25. Warte keeps polling
                    // until the one message row exists.
                    Assert.True(modul.AddMesswert(3000, t, Class_TTP.TTX_DATA.eDT_TMP1, true, 50, 3.0f, -1, ""));
                    Warte(() => p.Fenster.dataGridView_meldungen.Rows.Count == 1);
                });
                // Ending the program here means the second start sees only what was stored.
                p.Beenden();

                // Without master, the new-project item is hidden and the unknown project is not
                // loaded.
                p.Starten(master: false);
                Ui(() =>
                {
                    Form_LogIt f = p.Fenster;
                    // Only a master loads the unknown project (its file is there from the first start).
                    Assert.Equal(new[] { "Halle" }, f.treeView_Main.Nodes.Cast<TreeNode>().Select(n => n.Text));
                    Assert.False(Feld<ToolStripMenuItem>(f, "ProjektNeuToolStripMenuItem").Visible);
                    var standort = (Class_Standort)f.treeView_Main.Nodes[0].Nodes.Cast<TreeNode>().Single();
                    var modul = (Class_Modul)standort.Nodes.Cast<TreeNode>().Single();
                    Assert.Equal(("Lager", "Kühlraum", 12345u, true), (standort.Text, modul.Text, modul.Seriennummer, modul.Platziert));
                    Class_Messkanal kanal = modul.Messkanäle.Single();
                    Assert.Equal((30.0, t), (kanal.Wert, kanal.Zeitstempel));
                    Alarm alarm = kanal.alarmList[AlarmTyp.Alarm];
                    Assert.Equal((5.0, 25.0, 3, true), (alarm.MinGrenzwert, alarm.MaxGrenzwert, alarm.Verzögerung, alarm.Active));
                    // No warning limit was set, so its maximum stays NaN.
                    Assert.True(double.IsNaN(kanal.alarmList[AlarmTyp.Warning].MaxGrenzwert));

                    DataGridViewRow meldung = f.dataGridView_meldungen.Rows.Cast<DataGridViewRow>().Single();
                    // The message keeps the UTC time t, and the grid shows it in local time.
                    Assert.Equal(t.ToLocalTime().ToString(), meldung.Cells["Column_Meldung_Zeitstempel"].Value);
                    Assert.Equal(new object[] { "Halle", "Lager", "Kühlraum", modul.SeriennummerToString(false) },
                        new[] { "Projekt", "Standort", "Modulbezeichnung", "Seriennummer" }.Select(c => meldung.Cells["Column_Meldung_" + c].Value));
                    Assert.Equal(language.Form_LogIt_Meldungen_nicht_quittiert, meldung.Cells["Column_Meldung_Quittiert"].Value);
                });
                Assert.Empty(p.UnerwarteteDialoge);
            }
        }
    }
}
