/*
 * Runs the Datenlogger program against TTP.exe, a configurator program started as a separate mono
 * process on a serial port, and tests each module job that talks to it. The MitKonfigurator
 * fixture writes the module file, starts TTP and then the program, and waits until the status line
 * names the port; all tests share both processes. TTP echoes each command and logs each request
 * ("<- ...") and reply ("-> ...") on its standard output, which the fixture collects, so a test
 * notes the line count before an action and searches only the lines after it. Before a menu job, a
 * test places a module on the configurator with Eingabe and queues its GO and message answers.
 */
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
        /// <summary>
        /// The port that TTP is given and that the program must report in its status line.
        /// </summary>
        public const string Port = "/dev/ttyUSB0";

        /// <summary>
        /// Fixture: TTP must be running before the program starts, since the program looks for a
        /// configurator only at start.
        /// </summary>
        public class MitKonfigurator : Programm, IDisposable
        {
            /// <summary>
            /// TTP's process; StarteKonfigurator replaces it when a test restarts TTP.
            /// </summary>
            Process ttp;
            /// <summary>
            /// Every output line of TTP, in order; lines are added on the output reader's thread,
            /// so every access takes a lock.
            /// </summary>
            readonly List<string> ausgabe = new List<string>();

            /// <summary>
            /// Log file in the temporary folder, deleted at each fixture start.
            /// </summary>
            static readonly string Protokoll = Path.Combine(Path.GetTempPath(), "datenlogger-tests.ttp.log");

            public MitKonfigurator()
            {
                File.Delete(Protokoll);
                // The module list that TTP plays, written into the test folder Ordner.
                File.WriteAllText(Path.Combine(Ordner, "module.txt"), Moduldatei);
                StarteKonfigurator();
                Starten(master: true);
                // The fixture is ready once the status line names the port.
                Warte(() => Status == language.TTP_über_Port.Replace("<port>", Port));
            }

            /// <summary>
            /// The status label's current text.
            /// </summary>
            public string Status => Feld<ToolStripStatusLabel>(Fenster, "toolStripStatusLabel_TTPstatus").Text;

            /// <summary>The stand-in, as the README starts it, with HKLM in the tests' registry folder.</summary>
            public void StarteKonfigurator()
            {
                // Runs TTP.exe with mono from the test binaries' folder, passing the module file
                // and the port; commands go in on stdin, and stdout is read line by line.
                var start = new ProcessStartInfo("mono", "TTP.exe \"" + Path.Combine(Ordner, "module.txt") + "\" " + Port)
                {
                    WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                };
                // Gives mono's registry for the child process a folder in the temporary directory.
                start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Path.GetTempPath(), "Datenlogger.Tests.registry");
                start.EnvironmentVariables.Remove("LD_PRELOAD");
                // Lines collected before this start are skipped when waiting for "bereit", so
                // after a restart the previous run's line cannot match.
                int ab = Zeilen().Count;
                ttp = Process.Start(start);
                // Its lines are also kept in the tests' temporary folder, beside the test log.
                ttp.OutputDataReceived += (s, e) => { if (e.Data != null) lock (ausgabe) { ausgabe.Add(e.Data); File.AppendAllText(Protokoll, e.Data + "\n"); } };
                // Starts asynchronous reading; the handler above then runs once for each line.
                ttp.BeginOutputReadLine();
                WarteAuf("bereit", ab);
            }

            public void BeendeKonfigurator()
            {
                // Only a running TTP can read "ende"; a process that has already exited is just
                // waited on.
                if (!ttp.HasExited) ttp.StandardInput.WriteLine("ende");
                // Fails the test if TTP has not exited within 10000 ms.
                Assert.True(ttp.WaitForExit(10000));
                ttp.Dispose();
            }

            /// <summary>A line to the stand-in: auflegen/abnehmen, go, quittieren.</summary>
            public void Eingabe(string zeile)
            {
                // The count is taken first so that only the echo of this command is awaited; TTP
                // prints it back after "# ".
                int n = Zeilen().Count;
                ttp.StandardInput.WriteLine(zeile);
                Warte(() => Zeilen().Skip(n).Any(z => z.StartsWith("# " + zeile)), 10);
            }

            /// <summary>
            /// A copy taken under the lock, which can be enumerated while new lines arrive.
            /// </summary>
            public List<string> Zeilen() { lock (ausgabe) return ausgabe.ToList(); }

            /// <summary>Waits for a stand-in line that starts so (on the UI thread pumping its messages meanwhile).</summary>
            public string WarteAuf(string anfang, int ab = 0)
            {
                string gefunden = null;
                // Polls from line ab on and returns the first line that starts with the prefix.
                Warte(() => (gefunden = Zeilen().Skip(ab).FirstOrDefault(z => z.StartsWith(anfang))) != null, 20);
                return gefunden;
            }

            /// <summary>
            /// Because the class lists IDisposable itself, a call through the interface reaches
            /// this method, which hides the base one: the program ends first, then TTP, then the
            /// base cleanup runs.
            /// </summary>
            public new void Dispose()
            {
                Beenden();
                BeendeKonfigurator();
                base.Dispose();
            }
        }

        // The modules the stand-in plays (its file format: stubs/TTP/Konfigurator.cs).
        static readonly DateTime Gestern = DateTime.UtcNow.Date.AddDays(-1);
        /// <summary>
        /// Module file text: general settings, then one block for each module, "modul class.number"
        /// followed by indented settings; lines starting with "#" are comments.
        /// </summary>
        static readonly string Moduldatei = @"
konfigurator 1.12 2.03
telegrammtakt 1
# a temperature logger, commissioned on 5 March 2026
modul 4.1234
  version 1.5
  nv 0=0x02 5=18 7=60 8=13413 9=0
  uhr 2021-06-01 12:00:00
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
  uhr 2021-06-01 12:00:00
  zusatztext Halle/Lager/Kühlraum
  benutzertext Tür
modul 4.3000
  version 1.6
  nv 0=0x02 5=18 7=60 8=13413 9=0
modul 4.4000
  version 1.6
  nv 0=0x02 5=18 7=60 8=13413 9=0
  uhr 2021-06-01 12:00:00
# a temperature logger with values of yesterday 10:00 to 10:30 in its log memory
modul 4.5000
  version 1.6
  nv 0=0x02 5=18 7=60 8=13413 9=0
  log " + Gestern.ToString("yyyy-MM-dd") + @" 10:00 150 2150 2160 2170
modul 4.5100
  version 1.6
  nv 0=0x02 5=18 7=60 8=13413 9=0
  log " + Gestern.ToString("yyyy-MM-dd") + @" 11:00 150 1850 1860
# sensor/actor modules: settings to back up, controller parameters (off 2.00, on 4.00 degrees)
modul 5.6000
  version 2.4
  nv 0=0x02 3=7 5=0x1E12 8=13413 9=0 10=1 27=0 28=0xFF38 29=800
  aux 1=200 2=400 3=10 5=20
modul 5.7000
  version 2.4
  nv 0=0x02 5=18 8=13413 9=0 27=0 28=0xFF38 29=800
  aux 1=200 2=400 3=10 5=20
# a temperature logger at 3.60 V for the battery change, one with a log record for the debug readout
modul 4.6000
  version 1.6
  nv 0=0x02 5=18 7=60 8=13413 9=0
  wert 2150 180 0
modul 4.6100
  version 1.6
  nv 0=0x02 5=18 7=60 8=13413 9=0
  log " + Gestern.ToString("yyyy-MM-dd") + @" 09:00 150 2150 2160
# a counter module (counter 1 at 500 in NV20) and an analog module (0-10 V) for their channel parameters
modul 2.4711
  version 1.4
  nv 0=0x02 5=18 8=13413 9=0 20=500
modul 3.815
  version 1.2
  nv 0=0x02 5=18 8=13413 9=0
# by radio: a temperature module (-5.1 degrees) the program knows and one it does not know, a
# repeater (brought in range by the tests that want them), a T-Checker without its profile
modul 0.8000
  funk 70 15 aus
  wert -510 150 0
modul 0.8001
  funk 60 12 aus
  wert 1870 140 0
modul 8.77
  funk 90 10 aus
  version 2.1
  nv 7=3
modul 7.9000
  funk 80 20
  version 1.2
";
        /// <summary>
        /// The serial number of "modul 4.1234": class 4 in the top four bits and 1234 below them,
        /// i.e. 0x400004D2.
        /// </summary>
        static readonly uint Logger = 4u << 28 | 1234;

        readonly MitKonfigurator p;
        Form_LogIt F => p.Fenster;

        public TtpTests(MitKonfigurator programm)
        {
            p = programm;
            // Each test starts with no recorded unexpected dialogs.
            p.UnerwarteteDialoge.Clear();
        }

        /// <summary>The GO button of the prompt to place the configurator (Form_Press_GO).</summary>
        static void Go(Form d) => Feld<Button>((Form_Press_GO)d, "button_GO").PerformClick();

        /// <summary>On the UI thread: a new project with the site "Lager", selected.</summary>
        Class_Standort NeuerStandort(string projekt)
        {
            // A site named "Lager", selected so that the module menus act on it.
            Class_Standort standort = p.NeuerStandort(p.NeuesProjekt(projekt), "Lager");
            F.treeView_Main.SelectedNode = standort;
            return standort;
        }

        /// <summary>The value the stand-in answered to SEND (its lines "<- SEND ..." then "-> SEND sn,value").</summary>
        string Antwort(string befehl, int ab)
        {
            // Takes a snapshot and finds the first exact request line from index ab on; the reply
            // is expected on the very next line.
            List<string> z = p.Zeilen();
            int i = z.FindIndex(ab, x => x == "<- SEND " + befehl);
            // null when the request never came or is so far the last line.
            return i < 0 || i + 1 >= z.Count ? null : z[i + 1];
        }

        [Fact]
        public void Infofenster_zeigt_die_Firmware_des_Konfigurators()
        {
            string version = null;
            // Reads the version label, then closes the info dialog.
            p.Antworte(d => { version = d.Controls.Find("label_TTPVersion", true).Single().Text; d.Close(); });
            Ui(() => Klick(F, "helpToolStripMenuItem"));
            // The two numbers from the file's "konfigurator" line.
            Assert.Equal("1.12 2.03", version);
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Neues_Modul_durch_Abfrage_am_Konfigurator_und_kein_zweites_am_selben_Standort()
        {
            Class_Standort standort = null;
            Ui(() => standort = NeuerStandort("Abfrage"));
            // Places logger 4.1234 on the configurator; ab then marks where this job's lines
            // begin.
            p.Eingabe("auflegen 4.1234");
            int ab = p.Zeilen().Count;
            // Answered in order: a GO prompt, the module dialog with the additional-info box
            // ticked and a name, then a second GO prompt.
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
            // Serial number, start date and firmware version come from the module as read through
            // the configurator.
            Assert.Equal(("Kühlraum", Logger, new DateTime(2026, 3, 5), "1.5"), (modul.Text, modul.Seriennummer, modul.Startdatum, modul.Firmwareversion));
            Assert.Equal(Class_Modul.MODULTYP.TEMPERATURLOGMODUL, modul.Modultyp);
            Assert.Equal((int)Logger, Zeilen("Abfrage", "T_Modul where StandortID = " + standort.ID, "Seriennummer").Single()["Seriennummer"]);
            // Written to the module: send interval, project/site/module as its info text, run mode.
            Assert.Equal("-> SEND " + Logger + ",18", Antwort(Logger + ",0,1,8,18,5", ab));
            // The info text starts with "Ab" from the project "Abfrage": two characters per word,
            // the first in the high byte ('A' << 8 | 'b' = 16738), at NV128.
            Assert.Equal("-> SEND " + Logger + "," + ('A' << 8 | 'b'), Antwort(Logger + ",0,1,8," + ('A' << 8 | 'b') + ",128", ab));
            // A request starting with serial 0 that carries InbetriebnahmeStunden × 60 and ends in
            // 4; the test checks only that it was sent.
            Assert.NotNull(Antwort("0,0,1,9," + Global.InbetriebnahmeStunden * 60 + ",4", ab));

            var meldungen = new List<string>();
            // The same module again at the same site: GO, then the refusal's message box.
            p.Antworte(Go);
            p.Antworte(Ok(meldungen));
            Ui(() => { F.treeView_Main.SelectedNode = standort; Klick(F, "neuAbfrageToolStripMenuItem"); });
            Assert.Equal(new[] { language.Form_LogIt_Modul_existiert_bereits_Standort }, meldungen);
            // Still only one module.
            Ui(() => Assert.Single(standort.Nodes));
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Modul_austauschen_gegen_das_aufgelegte()
        {
            Class_Standort standort = null;
            Ui(() => standort = NeuerStandort("Tausch"));
            Class_Modul modul = null;
            // The existing module 4711 (class 0), which is to be replaced.
            Ui(() => F.treeView_Main.SelectedNode = modul = p.NeuesModul(standort, 4711, "Kühlraum"));
            // 4712 is on the configurator; the exchange reads it after GO.
            p.Eingabe("auflegen 0.4712");
            int ab = p.Zeilen().Count;
            p.Antworte(Go);
            Ui(() => Klick(F, "modulAustauschenToolStripMenuItem"));
            Assert.Empty(p.UnerwarteteDialoge);
            // The existing module object takes over the new serial number and start date.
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
            // 4u << 28 | 2000 matches "modul 4.2000", whose texts and clock the status display
            // reads.
            Ui(() => F.treeView_Main.SelectedNode = modul = p.NeuesModul(NeuerStandort("Status"), 4u << 28 | 2000, "Kühlraum"));
            p.Eingabe("auflegen 4.2000");
            var texte = new List<string>();
            p.Antworte(Go);
            // The status display is a single message box, whose text is collected.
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
            // The info text read from the module is stored on the module object.
            Assert.Equal(("Halle/Lager/Kühlraum", new DateTime(2026, 3, 5)), (modul.ModulzusatzInfo, modul.Startdatum));
            DateTime uhr = DateTime.MinValue;
            Ui(() => Assert.True(modul.GetRTC(out uhr)));
            // The clock was set: it lies within two minutes of now.
            Assert.InRange((uhr - DateTime.UtcNow).TotalMinutes, -2, 2);
        }

        [Fact]
        public void Modul_stoppen_starten_und_Logging_aus_und_ein()
        {
            Class_Modul modul = null;
            Ui(() => F.treeView_Main.SelectedNode = modul = p.NeuesModul(NeuerStandort("Betrieb"), 4u << 28 | 3000, "Kühlraum"));
            p.Eingabe("auflegen 4.3000");
            // Reads NV0, the options word, of the module on the inductive interface.
            ushort Optionen()
            {
                uint sn = 0;
                Assert.True(Global.TTP.ReadNV(0, 0, out ushort optionen, ref sn, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, true));
                return optionen;
            }
            // Each menu item and the NV0 it leaves: starting from 0x02, stop gives 0x06, log off
            // 0x04, run 0x00 and log on 0x02, so each step changes one bit of the previous value.
            foreach (var (menue, optionen) in new[] { ("ModulStopToolStripMenuItem", 0x06), ("logOffToolStripMenuItem", 0x04), ("ModulRunToolStripMenuItem", 0x00), ("logOnToolStripMenuItem", 0x02) })
            {
                // Each job asks for GO first.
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
            // The serial number in decimal, as it appears in the request lines.
            string sn = modul.Seriennummer.ToString();
            p.Antworte(Go);
            Ui(() =>
            {
                // Sets index 10, then calls the private drop-down-closed handler by reflection
                // with a null sender.
                Feld<ToolStripComboBox>(F, "sendeintervallToolStripMenuItem").SelectedIndex = 10;
                typeof(Form_LogIt).GetMethod("SendeintervallToolStripMenuItem_DropDownClosed", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(F, new object[] { null, EventArgs.Empty });
            });
            // Index 10 becomes 60, which is written to NV5 and stored in T_Modul.
            Assert.Equal("-> SEND " + sn + ",60", Antwort(sn + ",0,1,8,60,5", ab));
            Assert.Equal(60, Zeilen("Einstellungen", "T_Modul where ID = " + modul.ID, "Sendeintervall").Single()["Sendeintervall"]);

            p.Antworte(Go);
            Ui(() => Klick(F, "schreibeZusatzinformationenToolStripMenuItem"));
            // The info text is now "Einstellungen/Lager/Kühlraum", and its first word, 'E' and
            // 'i', goes to NV128.
            Assert.Equal("-> SEND " + sn + "," + ('E' << 8 | 'i'), Antwort(sn + ",0,1,8," + ('E' << 8 | 'i') + ",128", ab));
            Assert.Equal("Einstellungen/Lager/Kühlraum", modul.ModulzusatzInfo);
            // The user text "Tür 3" is typed into the text prompt, then GO follows.
            p.Antworte(Texteingabe("Tür 3"));
            p.Antworte(Go);
            Ui(() => Klick(F, "schreibeBenutzerinformationenToolStripMenuItem"));
            // The checked word at NV225 holds 'r' and ' ', the third and fourth characters of "Tür
            // 3".
            Assert.Equal("-> SEND " + sn + "," + ('r' << 8 | ' '), Antwort(sn + ",0,1,8," + ('r' << 8 | ' ') + ",225", ab));
            Assert.Equal("Tür 3", modul.ModulUserInfo);

            p.Antworte(Go);
            // Sets the module's clock from the PC.
            Ui(() => Klick(F, "rTCSetzenToolStripMenuItem"));
            DateTime uhr = DateTime.MinValue;
            Ui(() => Assert.True(modul.GetRTC(out uhr)));
            Assert.InRange((uhr - DateTime.UtcNow).TotalMinutes, -2, 2);
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Logdatenspeicher_in_die_Kanaele_einlesen_und_loeschen()
        {
            Class_Modul modul = null;
            Ui(() => F.treeView_Main.SelectedNode = modul = p.NeuesModul(NeuerStandort("Logger"), 4u << 28 | 5000, "Kühlraum"));
            // The logger's only channel, which receives the log records.
            Class_Messkanal kanal = modul.Messkanäle.Single();
            p.Eingabe("auflegen 4.5000");
            // Form_LogdatenabfrageZeitintervall: over the configurator, from a week ago.
            p.Antworte(d => ((Button)d.AcceptButton).PerformClick());
            Ui(() =>
            {
                // Reading is asynchronous, so the test waits on the UI thread for the three logged
                // values.
                Klick(F, "logdatenspeicherEinlsesenToolStripMenuItem");
                Warte(() => Zeilen("Logger", "T_LogMessdaten where KanalID = " + kanal.ID, "Wert").Count == 3);
            });
            var werte = Messwerte("Logger", kanal);
            // The log line's 2150 2160 2170, in hundredths.
            Assert.Equal(new[] { 21.5, 21.6, 21.7 }, werte.Select(w => (double)w["Wert"]));
            // Starting at yesterday 10:00, one value every quarter hour.
            Assert.Equal(new[] { 0, 15, 30 }.Select(m => Gestern.AddHours(10).AddMinutes(m)), werte.Select(w => (DateTime)w["Zeitstempel"]));
            // The newest logged value becomes the channel's current value.
            Assert.Equal((21.7, Gestern.AddHours(10.5)), (kanal.Wert, kanal.Zeitstempel));

            var meldungen = new List<string>();
            // Deleting asks for the password from the registry, then GO, then shows a
            // confirmation.
            p.Antworte(Texteingabe(Global.RegistryGetOption("Password")));
            p.Antworte(Go);
            p.Antworte(Ok(meldungen));
            Ui(() => Klick(F, "logdatenspeicherLöschenToolStripMenuItem"));
            Assert.Equal(new[] { language.Form_LogIt_Logspeicher_gelöscht }, meldungen);
            uint sn = 0;
            // The memory pointer NV67 reads back as 0 after erasing.
            Assert.True(Global.TTP.ReadNV(0, 67, out ushort zeiger, ref sn, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, true));
            Assert.Equal(0, zeiger);
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void GO_am_Konfigurator_liest_das_gewaehlte_Modul_aus()
        {
            Class_Modul modul = null;
            Ui(() => F.treeView_Main.SelectedNode = modul = p.NeuesModul(NeuerStandort("GO"), 4u << 28 | 5100, "Kühlraum"));
            Class_Messkanal kanal = modul.Messkanäle.Single();
            // Another module on the configurator: the question names it; no, and nothing is read.
            string frage = null;
            p.Antworte(d =>
            {
                // The message box's text is read through its private field, then the box is
                // answered No.
                frage = Feld<string>(d, "msgbox_text");
                d.DialogResult = DialogResult.No;
            });
            p.Eingabe("auflegen 4.3000");
            int ab = p.Zeilen().Count;
            // GO is pressed on the configurator itself, without any menu click.
            p.Eingabe("go");
            // Waits until the question has been answered.
            Ui(() => Warte(() => frage != null));
            // The question names the selected module as the expected one and 4.3000 as the one
            // found.
            Assert.Equal(language.Form_LogIt_andere_Seriennumer.Replace("<soll>", modul.SeriennummerToString(false)).Replace("<ist>", Class_Modul.SeriennummerToString(4u << 28 | 3000)), frage);
            // No line ending in ",153" came after GO.
            Assert.DoesNotContain(p.Zeilen().Skip(ab), z => z.EndsWith(",153"));

            // Now the right module: GO reads its two log values, the newer one 18.6 at 11:15.
            p.Eingabe("auflegen 4.5100");
            p.Eingabe("go");
            Ui(() => Warte(() => Zeilen("GO", "T_LogMessdaten where KanalID = " + kanal.ID, "Wert").Count == 2));
            Assert.Equal((18.6, Gestern.AddHours(11.25)), (kanal.Wert, kanal.Zeitstempel));
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Moduleinstellungen_sichern_und_zurueckschreiben()
        {
            // Only a selected site is needed; the job works on the module on the configurator.
            Ui(() => NeuerStandort("Sicherung"));
            p.Eingabe("auflegen 5.6000");
            uint sn = 5u << 28 | 6000;
            int ab = p.Zeilen().Count;
            var texte = new List<string>();
            // Two GO prompts, each followed by a message box, then a third prompt that is
            // cancelled.
            p.Antworte(Go);
            p.Antworte(Ok(texte));
            p.Antworte(Go);
            p.Antworte(Ok(texte));
            p.Antworte(d => Feld<Button>((Form_Press_GO)d, "button_cancel").PerformClick());
            Ui(() => Klick(F, "moduleinstellungenZwischenspeichernToolStripMenuItem"));
            Assert.Empty(p.UnerwarteteDialoge);

            // Read, kept in the backup file, written back, the clock set, read again.
            string zeile = File.ReadAllLines(Path.Combine(p.Ordner, "FirmwareUpdateNVbackup.csv")).Single();
            // The file's hex values shown in decimal: NV5 0x1E12 = 7698; NV14, which the module
            // file never sets, reads 65535.
            Assert.StartsWith(language.Form_LogIt_Seriennummer + " = " + Class_Modul.SeriennummerToString(sn, true) + ";NV0 = 2;NV3 = 7;NV5 = 7698;NV8 = 13413;NV10 = 1;NV14 = 65535;", zeile);
            // NV28 0xFF38 = 65336; aux 1 and 2 appear as BP1 and BP2.
            Assert.EndsWith(";NV27 = 0;NV28 = 65336;NV29 = 800;NV30 = 65535;NV31 = 65535;eAux1 BP1 = 200;eAux1 BP2 = 400;", zeile);
            // Written back: NV5 by a request starting with serial 0, aux 2 with the value 400 to
            // the module.
            Assert.Equal("-> SEND " + sn + ",7698", Antwort("0,0,1,8,7698,5", ab));
            Assert.Equal("-> SEND " + sn + ",400", Antwort(sn + ",0,1,4,400,2", ab));
            Assert.StartsWith("-> RTCW " + sn, p.WarteAuf("-> RTCW", ab));
            Assert.Equal(2, texte.Count);
            Assert.Contains("NV29 = 800 = 0x0320", texte[1]);
            Assert.Contains("eAux1 BP1 = 200", texte[1]);
            // The second box lists the values read after the clock was set; its RTC line starts
            // with today's UTC date in short format.
            Assert.StartsWith(language.Form_LogIt_Modulwerte + " " + Class_Modul.SeriennummerToString(sn, true) + ":\n\r\n\rRTC: " + DateTime.UtcNow.ToString("d"), texte[1]);
        }

        [Fact]
        public void Reglerparameter_warten_bis_der_Konfigurator_auf_dem_Modul_sitzt()
        {
            Class_Sensoraktormodul sam = null;
            // A sensor/actor module, class 5, while the configurator has been taken off.
            Ui(() => F.treeView_Main.SelectedNode = sam = (Class_Sensoraktormodul)p.NeuesModul(NeuerStandort("Regler"), 5u << 28 | 7000, "Kühlzelle"));
            string sn = sam.Seriennummer.ToString();
            p.Eingabe("abnehmen");
            p.Antworte(d =>
            {
                // Off at 3 and on at 5 degrees in the controller dialog.
                Feld<NumericUpDown>(d, "numericUpDown_SollAus").Value = 3;
                Feld<NumericUpDown>(d, "numericUpDown_SollEin").Value = 5;
                ((Button)d.AcceptButton).PerformClick();
            });
            Ui(() => Klick(F, "regelparameterToolStripMenuItem"));
            // Not sent without the configurator on the module: pending, the retry timer runs.
            Assert.Equal((3.0, 5.0), (sam.TemperaturAus, sam.TemperaturEin));
            // Both parameters are flagged as pending.
            Assert.True(sam.GetParameter(Class_Sensoraktormodul.Parameter.TemperaturAus) && sam.GetParameter(Class_Sensoraktormodul.Parameter.TemperaturEin));
            Assert.True(sam.ParameterTimer.Enabled);

            p.Eingabe("auflegen 5.7000");
            int ab = p.Zeilen().Count;
            // Runs the retry tick at once through reflection instead of waiting for the timer.
            Ui(() => typeof(Class_Sensoraktormodul).GetMethod("ParameterTimer_Tick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(sam, new object[] { null, EventArgs.Empty }));
            // Sent in hundredths: 3 becomes 300 to aux 1 and 5 becomes 500 to aux 2, the same
            // places the module file's off and on values use.
            Assert.Equal("-> SEND " + sn + ",300", Antwort(sn + ",0,1,4,300,1", ab));
            Assert.Equal("-> SEND " + sn + ",500", Antwort(sn + ",0,1,4,500,2", ab));
            // No parameter is pending any more, the timer has stopped, and the stored pending
            // field is 0.
            Assert.False(sam.GetParameter(Class_Sensoraktormodul.Parameter.All));
            Assert.False(sam.ParameterTimer.Enabled);
            Assert.Equal(0, Zeilen("Regler", "T_Modul where ID = " + sam.ID, "SAMParameterField").Single()["SAMParameterField"]);
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Batteriewechsel_schreibt_das_Inbetriebnahmedatum_ins_Modul()
        {
            Class_Modul modul = null;
            Ui(() => F.treeView_Main.SelectedNode = modul = p.NeuesModul(NeuerStandort("Batterie"), 4u << 28 | 6000, "Kühlraum"));
            p.Eingabe("auflegen 4.6000");
            int ab = p.Zeilen().Count;
            string sn = modul.Seriennummer.ToString();
            DateTime heute = DateTime.UtcNow.Date;
            // The date packed with the year since 2000 from bit 9 up, the month in bits 5 to 8 and
            // the day in bits 0 to 4.
            int datum = (heute.Year - 2000) << 9 | heute.Month << 5 | heute.Day;
            // No prompt is queued: the job writes directly.
            Ui(() => Klick(F, "toolStripMenuItem_Modul_Batteriewechsel"));
            Assert.Empty(p.UnerwarteteDialoge);
            // Write protection off (NV13), the date into NV8, protection on (NV9).
            Assert.Equal("-> SEND " + sn + ",6000", Antwort(sn + ",0,1,8,6000,13", ab));
            Assert.Equal("-> SEND " + sn + "," + datum, Antwort(sn + ",0,1,8," + datum + ",8", ab));
            Assert.Equal("-> SEND " + sn + ",0", Antwort(sn + ",0,1,8,0,9", ab));
            // Both the object and the database hold today as the start date.
            Assert.Equal(heute, modul.Startdatum.Date);
            Assert.Equal(heute, ((DateTime)Zeilen("Batterie", "T_Modul where ID = " + modul.ID, "Startdatum").Single()["Startdatum"]).Date);
        }

        [Fact]
        public void Zaehlerparameter_Skalierung_und_Einheit_der_neue_Zaehlerwert_nur_mit_Passwort()
        {
            Class_RealerMesskanal zaehler = null;
            // The counter channel eDT_CNT1 of counter module 2.4711.
            Ui(() => F.treeView_Main.SelectedNode = zaehler = p.NeuesModul(NeuerStandort("Zähler"), 2u << 28 | 4711, "Wasser").Messkanäle
                .OfType<Class_RealerMesskanal>().Single(k => k.Datentyp == Class_TTP.TTX_DATA.eDT_CNT1));
            p.Eingabe("auflegen 2.4711");
            int ab = p.Zeilen().Count;
            string sn = zaehler.Modul.Seriennummer.ToString();
            var meldungen = new List<string>();
            // Fills the counter dialog (the 10 m³ option, the send-value box, value 1234), then
            // answers the password prompt and any further dialogs given.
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
            // A wrong password: scale and unit are kept, the value is refused and nothing goes to the module.
            Zaehlerwert("falsch", Ok(meldungen));
            // Scale 0.1 and unit m³ are saved even though the password was wrong.
            Assert.Equal(new object[] { 0.1, (int)Class_Messkanal.EINHEIT.m3 }, Zeilen("Zähler", "T_Messkanal where ID = " + zaehler.ID, "Skalierung", "Einheit").Single().Values);
            Assert.Equal(language.Form_LogIt_Vorgangsabbruch, meldungen.Single());
            // No SEND request went out since ab.
            Assert.DoesNotContain(p.Zeilen().Skip(ab), z => z.StartsWith("<- SEND"));

            // The password the program reads, GO: the value into the module's NV20, then the channel's value and a manual reading.
            Zaehlerwert(Global.RegistryGetOption("Password"), Go);
            // With the right password, the value 1234 goes to NV20 (counter 1).
            Assert.Equal("-> SEND " + sn + ",1234", Antwort(sn + ",0,1,8,1234,20", ab));
            Assert.Equal(1234, zaehler.Wert);
            Assert.Equal(1234.0, Zeilen("Zähler", "T_Messkanal where ID = " + zaehler.ID, "Wert").Single()["Wert"]);
            // A single log row, carrying the manual-reading remark.
            Assert.Equal(new object[] { 1234.0, language.Form_LogIt_manuellerZaehlerwert }, Zeilen("Zähler", "T_LogMessdaten where KanalID = " + zaehler.ID, "Wert", "Bemerkung").Single().Values);
            // The overview shows 1234 × 0.1 = 123.4 followed by the unit text; the row is found by
            // the project in column 0 and the module ID in column 12, and the value is in column
            // 5.
            Ui(() => Assert.Equal(123.4 + Class_Messkanal.Einheit_ToString(Class_Messkanal.EINHEIT.m3), Feld<DataGridView>(F, "dataGridView_Übersicht").Rows.Cast<DataGridViewRow>()
                .Single(r => r.Cells[0].Value.ToString() == "Zähler" && r.Cells[12].Value.ToString() == zaehler.Modul.ID.ToString()).Cells[5].Value));
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Analogeingang_Faktor_Offset_und_Einheit_in_der_Datenbank()
        {
            Class_RealerMesskanal kanal = null;
            Ui(() => F.treeView_Main.SelectedNode = kanal = (Class_RealerMesskanal)p.NeuesModul(NeuerStandort("Analog"), 3u << 28 | 815, "Druck").Messkanäle.Single());
            p.Eingabe("auflegen 3.815");
            int ab = p.Zeilen().Count;
            string sn = kanal.Modul.Seriennummer.ToString();
            p.Antworte(d =>
            {
                // The 4–20 mA mode, the unit percent, factor "2,5" typed with a comma and offset
                // -1.
                Feld<ComboBox>(d, "comboBox_Modus").SelectedItem = Class_Analogmodul.Analogmodi2String(Class_Analogmodul.ANALOGMODI.STROM_4_20_MA);
                Feld<ComboBox>(d, "comboBox_Einheit").SelectedItem = Class_Messkanal.Einheit_ToString(Class_Messkanal.EINHEIT.Prozent);
                Eingeben(d, "textBox_Faktor", "2,5", "textBox_Offset", "-1");
            });
            p.Antworte(Go);
            Ui(() => Klick(F, "analogeingangParametrierenToolStripMenuItem"));
            Assert.Empty(p.UnerwarteteDialoge);
            // The mode in the high byte of the module's NV0, its low byte as the module had it; read back.
            int optionen = (int)Class_Analogmodul.ANALOGMODI.STROM_4_20_MA << 8 | 0x02;
            // The mode in the high byte above the low byte 0x02, which comes from "nv 0=0x02".
            Assert.Equal("-> SEND " + sn + "," + optionen, Antwort(sn + ",0,1,8," + optionen + ",0", ab));
            uint s = 0;
            Assert.True(Global.TTP.ReadNV(0, 0, out ushort nv0, ref s, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, true));
            Assert.Equal(optionen, nv0);
            // T_Modul's Optionen column keeps the same word.
            Assert.Equal(optionen, Zeilen("Analog", "T_Modul where ID = " + kanal.Modul.ID, "Optionen").Single()["Optionen"]);
            // Factor 2.5 stored as Skalierung, offset -1.0, unit percent.
            Assert.Equal(new object[] { 2.5, -1.0, (int)Class_Messkanal.EINHEIT.Prozent },
                Zeilen("Analog", "T_Messkanal where ID = " + kanal.ID, "Skalierung", "Offset", "Einheit").Single().Values);
        }

        [Fact]
        public void Debugauslesung_schreibt_den_Speicher_des_aufgelegten_Moduls_als_CSV()
        {
            Class_Modul modul = null;
            Ui(() => modul = p.NeuesModul(NeuerStandort("Debug"), 4u << 28 | 6100, "Kühlraum"));
            p.Eingabe("auflegen 4.6100");
            string[] dateien = null;
            Ui(() =>
            {
                // The readout writes its CSV in the background, so the test waits for exactly one
                // file named after the serial number.
                Klick(F, "debugauslesungToolStripMenuItem");
                Warte(() => (dateien = Directory.GetFiles(p.Ordner, "Debugauslesung_Modul_" + modul.SeriennummerToString(false) + "_Datum_*.csv")).Length == 1);
            });
            // The click selects the module in the tree.
            Assert.Same(modul, F.treeView_Main.SelectedNode);
            // Read with the system's default encoding.
            string[] zeilen = File.ReadAllLines(dateien.Single(), System.Text.Encoding.Default);
            Assert.Equal(language.Form_LogIt_Seriennummer + ";" + modul.SeriennummerToString(false), zeilen[0]);
            // The log record: header (battery 150, quarter hour 36), date, the two values; then erased memory.
            string Wort(int w) => w.ToString("X4");
            // First block: the header 150 << 8 | 36 << 1 | 1 = 38473 = 0x9649, the date word, 2150
            // and 2160, then 28 erased words, 32 words in all.
            Assert.Equal("Block 0;" + string.Join(";", new[] { Wort(150 << 8 | 36 << 1 | 1), Wort(Gestern.Day + Gestern.Month * 32 + (Gestern.Year - 2000) * 512), Wort(2150), Wort(2160) }.Concat(Enumerable.Repeat("FFFF", 28))),
                zeilen.Single(z => z.StartsWith("Block 0;")));
            // The file holds 2044 block lines.
            Assert.Equal(2044, zeilen.Count(z => z.StartsWith("Block ")));
            // Memory pointer 4: the four words that were written.
            Assert.Contains(language.Form_LogIt_Speicherzeiger + ";4", zeilen);
            Assert.Empty(p.UnerwarteteDialoge);
        }

        /// <summary>
        /// Online mode on for the action, with these modules in radio range (they send every
        /// second); off and out of range after it.
        /// </summary>
        void Online(string[] module, Action aktion)
        {
            // Online toggles, so it is clicked only when its state has to change.
            ToolStripMenuItem online = Feld<ToolStripMenuItem>(F, "onlineToolStripMenuItem");
            Ui(() => { if (!online.Checked) Klick(F, "onlineToolStripMenuItem"); });
            // Each module is brought into range by a command to TTP.
            foreach (string m in module) p.Eingabe("reichweite " + m + " ja");
            try { aktion(); }
            finally
            {
                // Runs even when the action fails, so later tests start offline and with no module
                // in range.
                foreach (string m in module) p.Eingabe("reichweite " + m + " nein");
                Ui(() => { if (online.Checked) Klick(F, "onlineToolStripMenuItem"); });
            }
        }

        [Fact]
        public void Online_speichert_die_Funkwerte_ein_unbekanntes_Modul_kommt_ins_unbekannte_Projekt()
        {
            Class_Modul modul = null;
            // 8000 has no class bits, so it is class 0, matching "modul 0.8000".
            Ui(() => modul = p.NeuesModul(NeuerStandort("Online"), 8000, "Außen"));
            Class_Messkanal kanal = modul.Messkanäle.Single();
            Online(new[] { "0.8000", "0.8001" }, () => Ui(() =>
            {
                // Each telegram (a new packet number each second) is a row.
                Warte(() => Zeilen("Online", "T_LogMessdaten where KanalID = " + kanal.ID, "Wert").Count >= 3);
                // 8001 is unknown to the program and must appear in a site of UNKNOWN_PROJECT with
                // 18.7 (1870 hundredths).
                Warte(() => Class_Projekt.UNKNOWN_PROJECT.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).OfType<Class_Modul>().Any(m => m.Seriennummer == 8001 && m.Messkanäle.Single().Wert == 18.7));
            }));
            // -510 hundredths is -5.1.
            Assert.Equal(-5.1, kanal.Wert);
            // The last timestamp lies within the last 30 s.
            Assert.InRange((DateTime.UtcNow - kanal.Zeitstempel).TotalSeconds, 0, 30);
            Assert.All(Zeilen("Online", "T_LogMessdaten where KanalID = " + kanal.ID, "Wert"), z => Assert.Equal(-5.1, (double)z["Wert"]));
            // 8001 was not added to this site.
            Ui(() => Assert.DoesNotContain(p.Projekt("Online").Nodes.Cast<TreeNode>().Single().Nodes.Cast<Class_Modul>(), m => m.Seriennummer == 8001));
        }

        [Fact]
        public void Repeaternummer_per_Funk_setzen()
        {
            Class_Repeatermodul repeater = null;
            // Repeater 8.77: class 8 in the top four bits.
            Ui(() => F.treeView_Main.SelectedNode = repeater = (Class_Repeatermodul)p.NeuesModul(NeuerStandort("Repeater"), 8u << 28 | 77, "Flur"));
            ListView liste = Feld<ListView>(Global.form_repeater, "listView_Repeater");
            // The number column of this repeater's row in the repeater list, or null while no row
            // has been received.
            string Istnummer() => liste.Items.Cast<ListViewItem>().SingleOrDefault(i => ((Form_Repeater.Repeater)i.Tag).Seriennummer == repeater.Seriennummer)?.SubItems[1].Text;
            Online(new[] { "8.77" }, () => Ui(() =>
            {
                // The first info telegram reports number 3, set by "nv 7=3".
                Warte(() => Istnummer() == "3");
                // Opening the menu of a repeater without a number offers one but sends none.
                int vorher = repeater.RepeaterNummer;
                // The private menu-opening handler is invoked directly, with no sender.
                typeof(Form_LogIt).GetMethod("ContextMenuStrip_treeViewMain_Modul_Opening", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(F, new object[] { null, new System.ComponentModel.CancelEventArgs() });
                Assert.Equal(vorher, repeater.RepeaterNummer);
                ToolStripComboBox nummer = Feld<ToolStripComboBox>(F, "toolStripComboBox_Repeater");
                // Selecting an item sends the number by radio.
                nummer.SelectedItem = "Repeater 5";
                // The repeater reports its new number in its next info telegram.
                Warte(() => Istnummer() == "5");
            }));
            Assert.Equal(5, repeater.RepeaterNummer);
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void TChecker_Profil_per_Funk_uebertragen()
        {
            Class_TCheckModul tchecker = null;
            string profil = Path.Combine(p.Ordner, "profil.csv");
            // A profile with a header line and two slots.
            File.WriteAllLines(profil, new[] { "Slot;Name;Anzeige;Min;Max;Vergleich", "0;Kühlung;1;-20;80;InRangeMinMaxAsSuccess", "1;Tiefkühlung;2;-300;-150;InRangeMinMaxAsSuccess" });
            Ui(() =>
            {
                Class_Standort standort = NeuerStandort("TChecker");
                standort.SetTcbProfileFileName(profil);
                // T-Checker 7.9000, class 7.
                F.treeView_Main.SelectedNode = tchecker = (Class_TCheckModul)p.NeuesModul(standort, 7u << 28 | 9000, "Prüfer");
                // As the status display stores it (T-Checkers take profiles from firmware 0.18 on).
                tchecker.Firmwareversion = "1.2";
                Klick(F, "profiluebertragenToolStripMenuItem");
            });
            // TTP received 0x70002328 = 7 << 28 | 9000 and a size rounded up in 128-byte blocks:
            // 3200 / 128 = 25 in integer division, + 1 = 26, × 128 = 3328 bytes.
            Assert.StartsWith("Profil empfangen: 0x70002328, " + (3200 / 128 + 1) * 128 + " Bytes", p.WarteAuf("Profil empfangen"));
            Assert.Empty(p.UnerwarteteDialoge);
        }

        /// <summary>An Intel hex record: length, address, type, data, checksum.</summary>
        static string HexZeile(int adresse, byte typ, params byte[] daten)
        {
            // The bytes before the checksum: data count, address high then low byte, record type.
            var b = new List<byte> { (byte)daten.Length, (byte)(adresse >> 8), (byte)adresse, typ };
            b.AddRange(daten);
            // Checksum: the two's complement of the byte sum, low byte only; HexZeile(0, 1) sums
            // to 1, so FF, giving ":00000001FF".
            b.Add((byte)(-b.Sum(x => x) & 0xFF));
            return ":" + string.Concat(b.Select(x => x.ToString("X2")));
        }

        [Fact]
        public void Firmware_in_den_Konfigurator_laden()
        {
            string datei = Path.Combine(p.Ordner, "TTP_1_13.hex");
            // A comment line, a 16-byte record, a 4-byte record at address 16, an empty line and
            // an end record; TTP reports 3 lines.
            File.WriteAllLines(datei, new[] { "; made up", HexZeile(0, 0, Enumerable.Range(0, 16).Select(i => (byte)i).ToArray()), HexZeile(16, 0, 0xDE, 0xAD, 0xBE, 0xEF), "", HexZeile(0, 1) });
            int ab = p.Zeilen().Count;
            string port = null, bericht = null;
            var meldungen = new List<string>();
            // Posted, so that the dialog the download shows gets its answer too.
            p.Antworte(d => d.BeginInvoke(new Action(() =>
            {
                // The port the dialog preselects.
                port = (string)Feld<ComboBox>(d, "comboBox_COMPort").SelectedItem;
                Feld<TextBox>(d, "textBox_Firmwaredatei").Text = datei;
                Feld<Button>(d, "button_Download").PerformClick();
                // Read after the download click has returned.
                bericht = Feld<RichTextBox>(d, "richTextBox_Debug").Text;
                d.Close();
            })));
            // "Put the configurator into download mode": OK.
            p.Antworte(Ok(meldungen));
            Ui(() => Klick(F, "firmwareConfiguratorToolStripMenuItem"));
            // The dialog offers the program's own port.
            Assert.Equal(Port, port);
            Assert.Equal(new[] { language.TTP_Downloadmodus }, meldungen);
            // TTP confirms the finished download.
            Assert.Equal("<- 0x00: Firmware-Download beendet, 3 Zeilen", p.WarteAuf("<- 0x00", ab));
            Assert.Contains("Update completed", bericht);
            // The program's own port is open again.
            Assert.True(Global.TTP.IsPortOpen);
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Alarmweiterleitung_an_die_Module_und_Quittung_vom_Modul()
        {
            Class_Modul modul = null;
            Ui(() =>
            {
                // Serial 9100, class 0; the alarm comes above -15 without delay.
                modul = p.NeuesModul(NeuerStandort("Alarm"), 9100, "Tiefkühlung");
                Class_Messkanal k = modul.Messkanäle.Single();
                k.alarmList[AlarmTyp.Alarm].MaxGrenzwert = -15;
                k.alarmList[AlarmTyp.Alarm].Verzögerung = 0;
                // Save writes the limits to the database.
                Assert.True(k.Save("", null));
            });
            ToolStripMenuItem alarm = Feld<ToolStripMenuItem>(F, "alarmToolStripMenuItem"), weiterleitung = Feld<ToolStripMenuItem>(F, "alarmweiterleitungToolStripMenuItem");
            Ui(() =>
            {
                // Alarm mode and forwarding are switched on; the finally switches both off.
                if (!alarm.Checked) Klick(F, "alarmToolStripMenuItem");
                if (!weiterleitung.Checked) Klick(F, "alarmweiterleitungToolStripMenuItem");
            });
            try
            {
                int ab = p.Zeilen().Count;
                // -10 degrees, as ModulData hands on a telegram: above the limit.
                Ui(() =>
                {
                    // -1000 hundredths = -10 °C, above -15, so an alarm comes with the check on.
                    Assert.True(modul.AddMesswert(-1000, DateTime.UtcNow, Class_TTP.TTX_DATA.eDT_TMP1, true, 50, 3.0f, -1, ""));
                    // The configurator beeps and turns its LED red.
                    Assert.Equal("<- BBEEP 15,1", p.WarteAuf("<- BBEEP", ab));
                    Assert.Equal("<- BLED " + (int)Class_TTP.LEDSTATE.RED, p.WarteAuf("<- BLED", ab));
                });

                ab = p.Zeilen().Count;
                // An acknowledgement from module 0.8000 on TTP.
                p.Eingabe("quittieren 0.8000");
                // The beep stops and the LED turns green.
                Ui(() => Assert.Equal("<- BBEEP 0,1", p.WarteAuf("<- BBEEP", ab)));
                Assert.Equal("<- BLED " + (int)Class_TTP.LEDSTATE.GREEN, p.WarteAuf("<- BLED", ab));
                // The message row is no longer marked as not acknowledged.
                Ui(() => Assert.NotEqual(language.Form_LogIt_Meldungen_nicht_quittiert, F.dataGridView_meldungen.Rows.Cast<DataGridViewRow>()
                    .Single(r => (string)r.Cells["Column_Meldung_Modulbezeichnung"].Value == "Tiefkühlung").Cells["Column_Meldung_Quittiert"].Value));
            }
            finally
            {
                Ui(() =>
                {
                    // The menus toggle, so each is clicked only if it is still on.
                    if (weiterleitung.Checked) Klick(F, "alarmweiterleitungToolStripMenuItem");
                    if (alarm.Checked) Klick(F, "alarmToolStripMenuItem");
                });
            }
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Funkkanal_geht_an_den_Konfigurator()
        {
            int ab = p.Zeilen().Count;
            // Index 2 is sent to TTP as NVW 1,7 and kept in the registry as "7".
            Ui(() => Feld<ToolStripComboBox>(F, "toolStripComboBox_Funkkanal").SelectedIndex = 2);
            Assert.Equal("-> NVW 1,7", p.WarteAuf("-> NVW", ab));
            Assert.Equal("7", Global.RegistryGetOption("Funkkanal"));
            Ui(() => Feld<ToolStripComboBox>(F, "toolStripComboBox_Funkkanal").SelectedIndex = 0);
            // Index 0 goes back as NVW 1,0.
            Assert.Equal("-> NVW 1,0", p.WarteAuf("-> NVW 1,0", ab));
        }

        [Fact]
        public void Ausgesteckter_Konfigurator_steht_in_der_Statuszeile_und_der_Port_oeffnet_per_Doppelklick()
        {
            // Calls the status label's private double-click handler.
            void Doppelklick() => typeof(Form_LogIt).GetMethod("ToolStripStatusLabel_TTPstatus_DoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(F, new object[] { null, EventArgs.Empty });
            // Stops TTP, so the port disappears.
            p.BeendeKonfigurator();
            Ui(() => Warte(() => p.Status == language.Class_TTP_ausgesteckt));
            Assert.False(Global.TTP.IsPortOpen);

            // TTP has restarted, but the port stays closed until the double-click.
            p.StarteKonfigurator();
            // The first double-click opens the port.
            Ui(Doppelklick);
            Assert.Equal(language.TTP_über_Port.Replace("<port>", Port), p.Status);
            // The second closes it.
            Ui(Doppelklick);
            Assert.Equal(language.TTP_Closed, p.Status);
            // The third reopens it, leaving the port open for later tests.
            Ui(Doppelklick);
            Assert.True(Global.TTP.IsPortOpen);
            Assert.Empty(p.UnerwarteteDialoge);
        }
    }
}
