using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Seldarel.AlnoNex;
using Xunit;
using static Datenlogger.Tests.Programm;

namespace Datenlogger.Tests
{
    /// <summary>
    /// The Delta jobs against the Delta computer stand-in (stubs/Delta) on 127.0.0.3 (FTP 21, configuration
    /// port 5050, the sites' FTP user and password): building projects from its configuration, the readout
    /// (read now, initial read, delete logs, IP-table poll), the configuration transfer, a module command and
    /// the status display of a module.
    /// </summary>
    public class DeltaTests : IClassFixture<DeltaTests.Gestartet>
    {
        const string Adresse = "127.0.0.3", Benutzer = "seldarel", Passwort = "admin";
        const uint Kuehlraum = 52, Regler = 0x50000000 + 1240, Tiefkuehler = 53, Gaertank = 71, Lagerraum = 61, Halle = 62;

        public class Gestartet : Programm, IDisposable
        {
            public readonly DateTime Gestern = DateTime.UtcNow.Date.AddDays(-1);
            public readonly string DeltaOrdner;
            public readonly ConcurrentQueue<string> Ausgabe = new ConcurrentQueue<string>();
            public readonly DateTime IpAbfrageAn;
            /// <summary>The Delta's module table as the build from its configuration showed it.</summary>
            public List<string> Modultabelle;
            readonly Process delta;

            public Gestartet()
            {
                Starten(master: true);
                DeltaOrdner = Path.Combine(Ordner, "Delta");
                string konfiguration = Path.Combine(Ordner, "delta.txt"), werte = Path.Combine(Ordner, "werte.txt");
                File.WriteAllLines(konfiguration, new[]
                {
                    "[GS]",
                    Kuehlraum + @";Kälte\Kühlhaus\Kühlraum;0;1",
                    Regler + @";Kälte\Kühlhaus\Regler;5;1",
                    Tiefkuehler + @";Kälte\Lager\Tiefkühler;0;0",
                    Gaertank + @";Brauerei\Keller\Gärtank;0;0",
                    "[GS_CHANNEL]",
                    "5202;52;2;Raumtemperatur",
                    "5290;52;90;Signalqualität Modul",
                    Regler + "02;" + Regler + ";2;Vorlauf",
                    "5302;53;2;Tiefkühltemperatur",
                    "7102;71;2;Gärtemperatur",
                    "[GW]",
                    "5202;8;>;3;600",
                    "5202;2;<;2;0",
                    "5290;40;<;2;300",
                    "5302;-18;>;3;900",
                    "[SUBSYS]", "1;1;0;15",
                    "[GS_REPEATER]", "1;Repeater Halle;1",
                    "[IP]", "1;Istwerte;21;5050",
                });
                File.WriteAllLines(werte, new[]
                {
                    Gestern.ToString("yyyy-MM-dd ", CultureInfo.InvariantCulture) + "08:00:05 0.00061 87 95 80 2100",
                    "0.00061 87 95 80 2150",
                    "0.00062 84 93 77 1960",
                    "0.00052 86 94 79 450",
                    "0.00071 80 90 75 1230",
                    "5.01240 85 96 78 2210 1875 0 0 1 ver=0x0112",
                });
                delta = Geraet("Delta", $"{Adresse} \"{DeltaOrdner}\" \"{konfiguration}\" \"{werte}\" 5 {Benutzer} {Passwort}", Ausgabe, "Delta bereit");

                // The IP-table poll needs two of its rounds (15 s, then every minute): it is switched on
                // here, through the site menu (URL typed in, "Logdaten-Echtzeitabfrage" clicked, which
                // closes the menu), so its test finds them done.
                Ui(() =>
                {
                    Class_Standort standort = NeuerStandort(NeuesProjekt("Echtzeit"));
                    NeuesModul(standort, Halle, "Halle");
                    Fenster.treeView_Main.SelectedNode = standort;
                    Klick(Fenster, "lVRToolStripMenuItem");
                    Fenster.contextMenuStrip_treeViewMain_Standort.Show(Fenster, new Point(50, 50));
                    Feld<ToolStripTextBox>(Fenster, "toolStripTextBox_automatischeLVRAuslesungIpAdresse").Text = Adresse;
                    Klick(Fenster, "LVRLogdatenEchtzeitabfrageToolStripMenuItem");
                });
                IpAbfrageAn = DateTime.UtcNow;
            }

            public Class_Standort Standort(string projekt, string name = "Standort")
                => Projekt(projekt).Nodes.Cast<Class_Standort>().Single(s => s.Text == name);

            public new void Dispose()
            {
                Beenden(delta);
                base.Dispose();
            }
        }

        readonly Gestartet p;
        Form_LogIt F => p.Fenster;

        public DeltaTests(Gestartet programm)
        {
            p = programm;
            p.UnerwarteteDialoge.Clear();
        }

        /// <summary>
        /// Once: project menu "Erstellen durch Auslesung aus Delta-Rechner", address and login, the module
        /// table shown (kept) and confirmed. Then the site Kälte/Kühlhaus it built.
        /// </summary>
        Class_Standort Kuehlhaus()
        {
            if (p.Modultabelle == null)
            {
                p.Antworte(d => Eingeben(d, "textBox_Url", Adresse, "textBox_User", Benutzer, "textBox_Password", Passwort));
                p.Antworte(d =>
                {
                    p.Modultabelle = d.Controls.OfType<ListBox>().Single().Items.Cast<string>().ToList();
                    ((Button)d.AcceptButton).PerformClick();
                });
                Ui(() => Klick(F, "erstellenDurchAuslesungAusDeltaRechnerToolStripMenuItem"));
            }
            return p.Standort("Kälte", "Kühlhaus");
        }

        [Fact]
        public void Projekt_Standorte_und_Module_aus_der_Konfiguration_des_Delta_Rechners()
        {
            Class_Standort kuehlhaus = Kuehlhaus(), lager = p.Standort("Kälte", "Lager");
            Assert.Equal(4, p.Modultabelle.Count);
            Assert.Contains(@"52; Kälte\Kühlhaus\Kühlraum; 0; 1", p.Modultabelle);
            Assert.Equal(new[] { "Kühlraum", "Regler" }, kuehlhaus.Nodes.Cast<Class_Modul>().Select(m => m.Bezeichnung).OrderBy(n => n));
            Assert.Equal(Regler, kuehlhaus.GetModule("Regler").Seriennummer);
            Assert.Equal(Class_Modul.MODULTYP.SENSORAKTORMODUL, kuehlhaus.GetModule("Regler").Modultyp);
            Assert.Equal(Tiefkuehler, lager.GetModule("Tiefkühler").Seriennummer);
            // Channel names and limits (priority 2 LogIt warning, 3 LogIt alarm; delay in s -> min).
            var raum = kuehlhaus.GetModule(Kuehlraum).GetRealenMesskanal(Class_TTP.TTX_DATA.eDT_TMP1);
            Assert.Equal("Raumtemperatur", raum.Bezeichnung);
            Assert.Equal((true, 8.0, 10), (raum.alarmList[AlarmTyp.Alarm].Active, raum.alarmList[AlarmTyp.Alarm].MaxGrenzwert, raum.alarmList[AlarmTyp.Alarm].Verzögerung));
            Assert.Equal((true, 2.0), (raum.alarmList[AlarmTyp.Warnung].Active, raum.alarmList[AlarmTyp.Warnung].MinGrenzwert));
            Assert.Equal("Vorlauf", kuehlhaus.GetModule(Regler).GetRealenMesskanal(Class_TTP.TTX_DATA.eDT_TMP1).Bezeichnung);
            var tief = lager.GetModule(Tiefkuehler).GetRealenMesskanal(Class_TTP.TTX_DATA.eDT_TMP1);
            Assert.Equal(("Tiefkühltemperatur", -18.0, 15), (tief.Bezeichnung, tief.alarmList[AlarmTyp.Alarm].MaxGrenzwert, tief.alarmList[AlarmTyp.Alarm].Verzögerung));
            // The sites: Delta receivers, the second one assigned to the first; ports from the IP table;
            // the module system warnings from the limit of the signal channel.
            Assert.Equal((Class_Standort.ReceiverType.DELTA, Adresse, 21, 5050), (kuehlhaus.ReceiverTyp, kuehlhaus.Receiver.DeltaUrl, (int)kuehlhaus.FtpPort, kuehlhaus.LVRsqlConfigPort));
            Assert.Equal((Class_Standort.ReceiverType.DELTA, "<assigned>" + kuehlhaus.ID), (lager.ReceiverTyp, lager.Receiver.DeltaUrl));
            Assert.Equal((40m, 5m), (kuehlhaus.Receiver.GlobalWarnings.Module.Grenzwert.Signalstaerke, kuehlhaus.Receiver.GlobalWarnings.Module.Verzoegerung.Signalstaerke));
            Assert.Equal("Raumtemperatur", Zeilen("Kälte", "T_Messkanal where ID = " + raum.ID, "Bezeichnung").Single()["Bezeichnung"]);
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Werte_auslesen_Initialauslesung_und_Logdaten_loeschen()
        {
            Class_Standort standort = null;
            Class_Messkanal kanal = null;
            Ui(() =>
            {
                standort = p.NeuerStandort(p.NeuesProjekt("Auslesung"));
                kanal = p.NeuesModul(standort, Lagerraum, "Lagerraum").Messkanäle.Single();
                F.treeView_Main.SelectedNode = standort;
                Klick(F, "lVRToolStripMenuItem");
            });
            // Automatic readout set up without a cycle, then "Werte auslesen": both days of the log land.
            p.Antworte(d => Eingeben(d, "textBox_IP", Adresse, "textBox_Port", "21", "textBox_user", Benutzer, "textBox_password", Passwort));
            Ui(() => p.Standortmenue(standort, "automatischeAuslesungToolStripMenuItem"));
            Ui(() => p.Standortmenue(standort, "werteAuslesenToolStripMenuItem"));
            Ui(() => Warte(() => Messwerte("Auslesung", kanal).Any(z => (DateTime)z["Zeitstempel"] >= DateTime.UtcNow.Date)));
            var werte = Messwerte("Auslesung", kanal);
            Assert.Equal(new object[] { p.Gestern.AddHours(8).AddSeconds(5), 21.0 }, werte.First().Values);
            Assert.All(werte.Skip(1), z => Assert.Equal(21.5, z["Wert"]));
            DateTime gelesen = standort.LVRPollDoneDate;
            Assert.Equal((DateTime)werte.Last()["Zeitstempel"], gelesen);

            // The initial read takes all days again and leaves each value once.
            Ui(() => p.Standortmenue(standort, "initialauslesungToolStripMenuItem"));
            Ui(() => Warte(() => standort.LVRPollDoneDate > DateTime.MinValue && !Global.lvr.HasData));
            var nochmal = Messwerte("Auslesung", kanal);
            Assert.Equal(nochmal.Count, nochmal.Select(z => z["Zeitstempel"]).Distinct().Count());
            Assert.Equal(werte.Select(z => z["Zeitstempel"]), nochmal.Select(z => z["Zeitstempel"]).Take(werte.Count));

            // "Logdaten löschen" (password) deletes the day files on the Delta computer.
            string log = Path.Combine(p.DeltaOrdner, "LOG");
            string[] heute = File.ReadAllLines(Path.Combine(log, "cs" + DateTime.UtcNow.ToString("yyMMdd") + ".csv"));
            Assert.True(File.Exists(Path.Combine(log, "cs" + p.Gestern.ToString("yyMMdd") + ".csv")));
            p.Antworte(Texteingabe("AlnoNex"));
            Ui(() => p.Standortmenue(standort, "logdatenLöschenToolStripMenuItem"));
            Assert.False(File.Exists(Path.Combine(log, "cs" + p.Gestern.ToString("yyMMdd") + ".csv")));
            Assert.DoesNotContain(Directory.GetFiles(log).SelectMany(File.ReadAllLines), heute.Contains);
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void IP_Tabellenabfrage_liest_nach_neuem_Zeitstempel()
        {
            Class_Standort standort = p.Standort("Echtzeit");
            Class_Messkanal kanal = standort.GetModule(Halle).Messkanäle.Single();
            Assert.True(standort.Receiver.LVRPollIpTable);
            Assert.Equal(0u, standort.LVRPollzyklus);
            // The first round notes the time stamp, a later one finds it changed and reads the logs.
            Ui(() => Warte(() => Messwerte("Echtzeit", kanal).Count > 0, Math.Max(1, 100 - (int)(DateTime.UtcNow - p.IpAbfrageAn).TotalSeconds)));
            Assert.Equal(19.6, Messwerte("Echtzeit", kanal).Last()["Wert"]);
            Assert.True(standort.LVRPollDoneDate > p.IpAbfrageAn.AddSeconds(15));
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Konfiguration_uebertragen_und_zuruecklesen()
        {
            Class_Standort standort = Kuehlhaus();
            // "LVR konfigurieren": the mail settings, then "Übertragen (Daten erhalten)".
            p.Antworte(d =>
            {
                Feld<CheckBox>(d, "checkBox_LogIt_Warning").Checked = true;
                Feld<TextBox>(d, "textBox_LogIt_Email").Text = "leitstand@example.com";
                Feld<TextBox>(d, "textBox_AbsenderWarnung").Text = "delta@example.com";
                Feld<TextBox>(d, "textBox_Extern_Alarm_Email").Text = "bereitschaft@example.com";
                Feld<CheckBox>(d, "checkBox_EmailUpload").Checked = true;
                Feld<Button>(d, "button_Uebertrage_Erhaltend").PerformClick();
            });
            Ui(() => p.Standortmenue(standort, "LVRkonfigurierenToolStripMenuItem"));
            string meldeMail = File.ReadAllText(Path.Combine(p.DeltaOrdner, "meldeMail.ini"), System.Text.Encoding.Default);
            Assert.Equal("leitstand@example.com", Class_LVR.GetIniAttribut(meldeMail, "Recipients", "LogIt_Warning"));
            Assert.Equal("bereitschaft@example.com", Class_LVR.GetIniAttribut(meldeMail, "Recipients", "Extern_Alarm"));
            string gsemail = File.ReadAllText(Path.Combine(p.DeltaOrdner, "gsemail.ini"));
            Assert.Equal(("True", "leitstand@example.com"), (Class_LVR.GetIniAttribut(gsemail, "AlnoNexEmail", "active"), Class_LVR.GetIniAttribut(gsemail, "AlnoNexEmail", "recipient")));
            Assert.True(File.Exists(Path.Combine(p.DeltaOrdner, "B1ppApp.ini")));

            // Cleared on the PC ("Speichern"), then "Konfiguration auslesen" fills the dialog again.
            p.Antworte(d =>
            {
                Feld<CheckBox>(d, "checkBox_LogIt_Warning").Checked = false;
                Feld<TextBox>(d, "textBox_LogIt_Email").Text = Feld<TextBox>(d, "textBox_AbsenderWarnung").Text = Feld<TextBox>(d, "textBox_Extern_Alarm_Email").Text = "";
                Feld<Button>(d, "button_speichern").PerformClick();
            });
            Ui(() => p.Standortmenue(standort, "LVRkonfigurierenToolStripMenuItem"));
            Assert.Equal("", standort.Receiver.LogItEmailAdresse);
            // Address and login as the site holds them, the module table; its modules exist already (a message each).
            p.Antworte(d => ((Button)d.AcceptButton).PerformClick());
            p.Antworte(d => ((Button)d.AcceptButton).PerformClick());
            var meldungen = new List<string>();
            for (int i = 0; i < 4; i++) p.Antworte(Ok(meldungen));
            Ui(() => p.Standortmenue(standort, "konfigurationAuslesenToolStripMenuItem"));
            Assert.Equal(new[] { "Kühlhaus", "Kühlhaus", "Lager", "Keller" }.Select(s => language.Form_LogIt_Modul_existiert_bereits.Replace("<standort>", s)), meldungen);
            var angezeigt = new List<string>();
            p.Antworte(d =>
            {
                angezeigt.AddRange(new[] { "textBox_LogIt_Email", "textBox_AbsenderWarnung", "textBox_Extern_Alarm_Email" }.Select(n => Feld<TextBox>(d, n).Text));
                angezeigt.Add(Feld<CheckBox>(d, "checkBox_EmailUpload").Checked.ToString());
                Feld<Button>(d, "button_abbrechen").PerformClick();
            });
            Ui(() => p.Standortmenue(standort, "LVRkonfigurierenToolStripMenuItem"));
            Assert.Equal(new[] { "leitstand@example.com", "delta@example.com", "bereitschaft@example.com", "True" }, angezeigt);
            Assert.Empty(p.UnerwarteteDialoge);
        }

        /// <summary>
        /// "Werte auslesen" at a site built from the configuration: what the Delta heard today (after "Logdaten
        /// löschen" its next reception starts the day's log again).
        /// </summary>
        void WerteAuslesen(Class_Standort standort)
        {
            Ui(() => Warte(() => File.Exists(Path.Combine(p.DeltaOrdner, "LOG", "cs" + DateTime.UtcNow.ToString("yyMMdd") + ".csv"))));
            Ui(() => p.Standortmenue(standort, "werteAuslesenToolStripMenuItem"));
        }

        [Fact]
        public void Werte_auslesen_am_Standort_des_zweiten_Projekts()
        {
            Kuehlhaus();
            Class_Standort keller = p.Standort("Brauerei", "Keller");
            Class_Messkanal kanal = keller.GetModule(Gaertank).GetRealenMesskanal(Class_TTP.TTX_DATA.eDT_TMP1);
            WerteAuslesen(keller);
            Ui(() => Warte(() => Messwerte("Brauerei", kanal).Count > 0));
            Assert.Equal(12.3, Messwerte("Brauerei", kanal).Last()["Wert"]);
            Assert.Empty(p.UnerwarteteDialoge);
        }

        /// <summary>The sensor/actor module of Kälte/Kühlhaus, in radio reach: that is while its DIG1 sent 1 lately.</summary>
        Class_Modul ReglerInFunkreichweite()
        {
            Class_Standort standort = Kuehlhaus();
            Class_Modul regler = standort.GetModule(Regler);
            WerteAuslesen(standort);
            Ui(() => Warte(() => regler.GetRealenMesskanal(Class_TTP.TTX_DATA.eDT_DIG1).Wert == 1));
            Assert.True(regler.Funkverbindung);
            return regler;
        }

        [Fact]
        public void Statusanzeige_eines_Moduls_ueber_den_Delta_Rechner()
        {
            Class_Modul regler = ReglerInFunkreichweite();
            var status = new List<string>();
            p.Antworte(Ok(status));
            // Bounded: a status display that hangs fails the test instead of the run.
            var anzeige = Task.Run(() => Ui(() => { F.treeView_Main.SelectedNode = regler; Klick(F, "statusanzeigeToolStripMenuItem"); }));
            if (!anzeige.Wait(TimeSpan.FromSeconds(90)))
            {
                // It waits for a text read that never freed the module: free it, so the run can end.
                while (!anzeige.Wait(1000)) Form_LogIt.logData.Modul = null;
                Assert.Fail("Statusanzeige hängt");
            }
            Assert.Single(status);
            Assert.StartsWith(language.Form_LogIt_Statusinfo + " " + regler.SeriennummerToString(false), status[0]);
            Assert.Contains(language.Form_LogIt_Firmwareversion + ": 1.18", status[0]);
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Sendeintervall_eines_Moduls_ueber_den_Delta_Rechner()
        {
            Class_Modul regler = ReglerInFunkreichweite();

            // Module menu, send interval "1 min": the run mode and parameter 5 go through the Delta computer.
            Ui(() =>
            {
                F.treeView_Main.SelectedNode = regler;
                F.contextMenuStrip_Modul.Show(F, new Point(50, 50));
                var intervall = Feld<ToolStripComboBox>(F, "sendeintervallToolStripMenuItem");
                intervall.SelectedIndex = 3;
                typeof(ToolStripComboBox).GetMethod("OnDropDownClosed", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(intervall, new object[] { EventArgs.Empty });
            });
            Assert.Equal(4, regler.Sendeintervall);
            Assert.Equal(4, Convert.ToInt32(Zeilen("Kälte", "T_Modul where ID = " + regler.ID, "Sendeintervall").Single()["Sendeintervall"]));
            // The stand-in's lines reach the test a moment after its answers.
            Ui(() => Warte(() => p.Ausgabe.Contains($"Konfigurationsport: SEND {Regler};8;4;5 -> OK;4"), 5));
            Assert.Contains($"Konfigurationsport: SEND {Regler};9;0;4 -> OK", p.Ausgabe);
            Assert.Contains($"Konfigurationsport: SEND {Regler};8;4;5 -> OK;4", p.Ausgabe);
            Assert.Empty(p.UnerwarteteDialoge);
        }
    }
}
