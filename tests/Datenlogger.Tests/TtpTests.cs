using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Seldarel.AlnoNex;
using Xunit;
using static Datenlogger.Tests.Programm;

namespace Datenlogger.Tests
{
    /// <summary>
    /// The module jobs through the configurator: the stand-in stubs/TTP on /dev/ttyUSB0 (started
    /// before the program, as the program finds a configurator only at start), then a master start.
    /// </summary>
    public class TtpTests : IClassFixture<TtpTests.MitKonfigurator>
    {
        public const string Port = "/dev/ttyUSB0";

        public class MitKonfigurator : Programm, IDisposable
        {
            Process ttp;
            readonly List<string> ausgabe = new List<string>();

            public MitKonfigurator()
            {
                File.WriteAllText(Path.Combine(Ordner, "module.txt"), Moduldatei);
                StarteKonfigurator();
                Starten(master: true);
                Warte(() => Status == language.TTP_über_Port.Replace("<port>", Port));
            }

            public string Status => Feld<ToolStripStatusLabel>(Fenster, "toolStripStatusLabel_TTPstatus").Text;

            /// <summary>The stand-in, as the README starts it, with HKLM in the tests' registry folder.</summary>
            public void StarteKonfigurator()
            {
                var start = new ProcessStartInfo("mono", "TTP.exe \"" + Path.Combine(Ordner, "module.txt") + "\" " + Port)
                {
                    WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                };
                start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Path.GetTempPath(), "Datenlogger.Tests.registry");
                start.EnvironmentVariables.Remove("LD_PRELOAD");
                int ab = Zeilen().Count;
                ttp = Process.Start(start);
                ttp.OutputDataReceived += (s, e) => { if (e.Data != null) lock (ausgabe) ausgabe.Add(e.Data); };
                ttp.BeginOutputReadLine();
                WarteAuf("bereit", ab);
            }

            public void BeendeKonfigurator()
            {
                if (!ttp.HasExited) ttp.StandardInput.WriteLine("ende");
                Assert.True(ttp.WaitForExit(10000));
                ttp.Dispose();
            }

            /// <summary>A line to the stand-in: auflegen/abnehmen, go, quittieren.</summary>
            public void Eingabe(string zeile)
            {
                int n = Zeilen().Count;
                ttp.StandardInput.WriteLine(zeile);
                Warte(() => Zeilen().Skip(n).Any(z => z.StartsWith("# " + zeile)), 10);
            }

            public List<string> Zeilen() { lock (ausgabe) return ausgabe.ToList(); }

            /// <summary>Waits (pumping the UI thread's messages) for a stand-in line that starts so.</summary>
            public string WarteAuf(string anfang, int ab = 0)
            {
                string gefunden = null;
                Warte(() => (gefunden = Zeilen().Skip(ab).FirstOrDefault(z => z.StartsWith(anfang))) != null, 20);
                return gefunden;
            }

            public new void Dispose()
            {
                Beenden();
                BeendeKonfigurator();
                base.Dispose();
            }
        }

        // The modules the stand-in plays (its file format: stubs/TTP/Konfigurator.cs).
        const string Moduldatei = @"
konfigurator 1.12 2.03
telegrammtakt 1
# a temperature logger, commissioned on 5 March 2026
modul 4.1234
  version 1.5
  nv 0=0x02 5=18 7=60 8=13413 9=0
  uhr 2026-03-05 09:30:00
  zusatztext Alt/Alt/Alt
# temperature modules: one to replace by the other
modul 0.4711
  version 3.2
  nv 0=0 5=18 7=60 8=13413 9=0
modul 0.4712
  version 3.3
  nv 0=0 5=40 7=30 8=13414 9=0
# temperature loggers for the status display, run/stop and the settings
modul 4.2000
  version 1.6
  nv 0=0x02 5=18 7=60 8=13413 9=0
  uhr 2026-03-05 09:30:00
  zusatztext Halle/Lager/Kühlraum
  benutzertext Tür
modul 4.3000
  version 1.6
  nv 0=0x02 5=18 7=60 8=13413 9=0
modul 4.4000
  version 1.6
  nv 0=0x02 5=18 7=60 8=13413 9=0
  uhr 2026-03-05 09:30:00
";
        static readonly uint Logger = 4u << 28 | 1234;

        readonly MitKonfigurator p;
        Form_LogIt F => p.Fenster;

        public TtpTests(MitKonfigurator programm)
        {
            p = programm;
            p.UnerwarteteDialoge.Clear();
        }

        /// <summary>The GO button of the prompt to place the configurator (Form_Press_GO).</summary>
        static void Go(Form d) => Feld<Button>((Form_Press_GO)d, "button_GO").PerformClick();

        /// <summary>On the UI thread: a new project with the site "Lager", selected.</summary>
        Class_Standort NeuerStandort(string projekt)
        {
            Class_Standort standort = p.NeuerStandort(p.NeuesProjekt(projekt), "Lager");
            F.treeView_Main.SelectedNode = standort;
            return standort;
        }

        /// <summary>The value the stand-in answered to SEND (its lines "<- SEND ..." then "-> SEND sn,value").</summary>
        string Antwort(string befehl, int ab)
        {
            List<string> z = p.Zeilen();
            int i = z.FindIndex(ab, x => x == "<- SEND " + befehl);
            return i < 0 || i + 1 >= z.Count ? null : z[i + 1];
        }

        [Fact]
        public void Infofenster_zeigt_die_Firmware_des_Konfigurators()
        {
            string version = null;
            p.Antworte(d => { version = d.Controls.Find("label_TTPVersion", true).Single().Text; d.Close(); });
            Ui(() => Klick(F, "helpToolStripMenuItem"));
            Assert.Equal("1.12 2.03", version);
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Neues_Modul_durch_Abfrage_am_Konfigurator_und_kein_zweites_am_selben_Standort()
        {
            Class_Standort standort = null;
            Ui(() => standort = NeuerStandort("Abfrage"));
            p.Eingabe("auflegen 4.1234");
            int ab = p.Zeilen().Count;
            p.Antworte(Go);
            p.Antworte(d =>
            {
                Feld<CheckBox>(d, "checkBox_Zusatzinfo").Checked = true;
                Eingeben(d, "textBox_Bezeichnung", "Kühlraum");
            });
            p.Antworte(Go);
            Ui(() => Klick(F, "neuAbfrageToolStripMenuItem"));
            Assert.Empty(p.UnerwarteteDialoge);

            Class_Modul modul = null;
            Ui(() => modul = standort.Nodes.Cast<Class_Modul>().Single());
            Assert.Equal(("Kühlraum", Logger, new DateTime(2026, 3, 5), "1.5"), (modul.Text, modul.Seriennummer, modul.Startdatum, modul.Firmwareversion));
            Assert.Equal(Class_Modul.MODULTYP.TEMPERATURLOGMODUL, modul.Modultyp);
            Assert.Equal((int)Logger, Zeilen("Abfrage", "T_Modul where StandortID = " + standort.ID, "Seriennummer").Single()["Seriennummer"]);
            // Written to the module: send interval, project/site/module as its info text, run mode.
            Assert.Equal("-> SEND " + Logger + ",18", Antwort(Logger + ",0,1,8,18,5", ab));
            Assert.Equal("-> SEND " + Logger + "," + ('A' << 8 | 'b'), Antwort(Logger + ",0,1,8," + ('A' << 8 | 'b') + ",128", ab));
            Assert.NotNull(Antwort("0,0,1,9," + Global.InbetriebnahmeStunden * 60 + ",4", ab));

            var meldungen = new List<string>();
            p.Antworte(Go);
            p.Antworte(Ok(meldungen));
            Ui(() => { F.treeView_Main.SelectedNode = standort; Klick(F, "neuAbfrageToolStripMenuItem"); });
            Assert.Equal(new[] { language.Form_LogIt_Modul_existiert_bereits_Standort }, meldungen);
            Ui(() => Assert.Single(standort.Nodes));
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Modul_austauschen_gegen_das_aufgelegte()
        {
            Class_Standort standort = null;
            Ui(() => standort = NeuerStandort("Tausch"));
            Class_Modul modul = null;
            Ui(() => F.treeView_Main.SelectedNode = modul = p.NeuesModul(standort, 4711, "Kühlraum"));
            p.Eingabe("auflegen 0.4712");
            int ab = p.Zeilen().Count;
            p.Antworte(Go);
            Ui(() => Klick(F, "modulAustauschenToolStripMenuItem"));
            Assert.Empty(p.UnerwarteteDialoge);
            Assert.Equal((4712u, new DateTime(2026, 3, 6)), (modul.Seriennummer, modul.Startdatum));
            Assert.Equal(4712, Zeilen("Tausch", "T_Modul where ID = " + modul.ID, "Seriennummer").Single()["Seriennummer"]);
            // The new module gets the stored send interval and the calibration cycle 60, and is run.
            Assert.Equal("-> SEND 4712," + modul.Sendeintervall, Antwort("4712,0,1,8," + modul.Sendeintervall + ",5", ab));
            Assert.Equal("-> SEND 4712,60", Antwort("4712,0,1,8,60,7", ab));
            Assert.NotNull(Antwort("0,0,1,9," + Global.InbetriebnahmeStunden * 60 + ",4", ab));
        }

        [Fact]
        public void Statusanzeige_liest_das_aufgelegte_Modul_und_stellt_seine_Uhr()
        {
            Class_Modul modul = null;
            Ui(() => F.treeView_Main.SelectedNode = modul = p.NeuesModul(NeuerStandort("Status"), 4u << 28 | 2000, "Kühlraum"));
            p.Eingabe("auflegen 4.2000");
            var texte = new List<string>();
            p.Antworte(Go);
            p.Antworte(Ok(texte));
            Ui(() => Klick(F, "statusanzeigeToolStripMenuItem"));
            Assert.Empty(p.UnerwarteteDialoge);
            string s = texte.Single();
            Assert.StartsWith(language.Form_LogIt_Statusinfo + " " + modul.SeriennummerToString(false), s);
            foreach (string zeile in new[]
            {
                language.Form_LogIt_Projekt + ": Halle", language.Form_LogIt_Modulbezeichnung + ": Kühlraum",
                language.Form_LogIt_Benutzerinformationen + ": Tür", language.Form_LogIt_Zustand + ": Start / LOGON",
                language.Form_LogIt_Firmwareversion + ": 1.6", language.Form_LogIt_Startdatum + ": 05.03.2026",
                language.Form_LogIt_Sendeintervall + ": 04:30",
                // The module's clock was off: set to the PC's.
                "(" + language.Form_LogIt_RTC_set + ")",
            })
                Assert.Contains(zeile, s);
            Assert.Equal(("Halle/Lager/Kühlraum", new DateTime(2026, 3, 5)), (modul.ModulzusatzInfo, modul.Startdatum));
            DateTime uhr = DateTime.MinValue;
            Ui(() => Assert.True(modul.GetRTC(out uhr)));
            Assert.InRange((uhr - DateTime.UtcNow).TotalMinutes, -2, 2);
        }

        [Fact]
        public void Modul_stoppen_starten_und_Logging_aus_und_ein()
        {
            Class_Modul modul = null;
            Ui(() => F.treeView_Main.SelectedNode = modul = p.NeuesModul(NeuerStandort("Betrieb"), 4u << 28 | 3000, "Kühlraum"));
            p.Eingabe("auflegen 4.3000");
            ushort Optionen()
            {
                uint sn = 0;
                Assert.True(Global.TTP.ReadNV(0, 0, out ushort optionen, ref sn, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, true));
                return optionen;
            }
            foreach (var (menue, optionen) in new[] { ("ModulStopToolStripMenuItem", 0x06), ("logOffToolStripMenuItem", 0x04), ("ModulRunToolStripMenuItem", 0x00), ("logOnToolStripMenuItem", 0x02) })
            {
                p.Antworte(Go);
                Ui(() => Klick(F, menue));
                Assert.Equal(optionen, Optionen());
            }
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Sendeintervall_Modultexte_und_Uhr_schreiben()
        {
            Class_Modul modul = null;
            Ui(() => F.treeView_Main.SelectedNode = modul = p.NeuesModul(NeuerStandort("Einstellungen"), 4u << 28 | 4000, "Kühlraum"));
            p.Eingabe("auflegen 4.4000");
            int ab = p.Zeilen().Count;
            string sn = modul.Seriennummer.ToString();
            p.Antworte(Go);
            Ui(() =>
            {
                Feld<ToolStripComboBox>(F, "sendeintervallToolStripMenuItem").SelectedIndex = 10;
                typeof(Form_LogIt).GetMethod("SendeintervallToolStripMenuItem_DropDownClosed", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(F, new object[] { null, EventArgs.Empty });
            });
            Assert.Equal("-> SEND " + sn + ",60", Antwort(sn + ",0,1,8,60,5", ab));
            Assert.Equal(60, Zeilen("Einstellungen", "T_Modul where ID = " + modul.ID, "Sendeintervall").Single()["Sendeintervall"]);

            p.Antworte(Go);
            Ui(() => Klick(F, "schreibeZusatzinformationenToolStripMenuItem"));
            Assert.Equal("-> SEND " + sn + "," + ('E' << 8 | 'i'), Antwort(sn + ",0,1,8," + ('E' << 8 | 'i') + ",128", ab));
            Assert.Equal("Einstellungen/Lager/Kühlraum", modul.ModulzusatzInfo);
            p.Antworte(Texteingabe("Tür 3"));
            p.Antworte(Go);
            Ui(() => Klick(F, "schreibeBenutzerinformationenToolStripMenuItem"));
            Assert.Equal("-> SEND " + sn + "," + ('r' << 8 | ' '), Antwort(sn + ",0,1,8," + ('r' << 8 | ' ') + ",225", ab));
            Assert.Equal("Tür 3", modul.ModulUserInfo);

            p.Antworte(Go);
            Ui(() => Klick(F, "rTCSetzenToolStripMenuItem"));
            DateTime uhr = DateTime.MinValue;
            Ui(() => Assert.True(modul.GetRTC(out uhr)));
            Assert.InRange((uhr - DateTime.UtcNow).TotalMinutes, -2, 2);
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Funkkanal_geht_an_den_Konfigurator()
        {
            int ab = p.Zeilen().Count;
            Ui(() => Feld<ToolStripComboBox>(F, "toolStripComboBox_Funkkanal").SelectedIndex = 2);
            Assert.Equal("-> NVW 1,7", p.WarteAuf("-> NVW", ab));
            Assert.Equal("7", Global.RegistryGetOption("Funkkanal"));
            Ui(() => Feld<ToolStripComboBox>(F, "toolStripComboBox_Funkkanal").SelectedIndex = 0);
            Assert.Equal("-> NVW 1,0", p.WarteAuf("-> NVW 1,0", ab));
        }

        [Fact]
        public void Ausgesteckter_Konfigurator_steht_in_der_Statuszeile_und_der_Port_oeffnet_per_Doppelklick()
        {
            void Doppelklick() => typeof(Form_LogIt).GetMethod("ToolStripStatusLabel_TTPstatus_DoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(F, new object[] { null, EventArgs.Empty });
            p.BeendeKonfigurator();
            Ui(() => Warte(() => p.Status == language.Class_TTP_ausgesteckt));
            Assert.False(Global.TTP.IsPortOpen);

            p.StarteKonfigurator();
            Ui(Doppelklick);
            Assert.Equal(language.TTP_über_Port.Replace("<port>", Port), p.Status);
            Ui(Doppelklick);
            Assert.Equal(language.TTP_Closed, p.Status);
            Ui(Doppelklick);
            Assert.True(Global.TTP.IsPortOpen);
            Assert.Empty(p.UnerwarteteDialoge);
        }
    }
}
