/*
 * Drives the logger's TTR receiver features end to end against a local TTR process. A shared class
 * fixture writes a value file, starts that process with it, links COM7 to its serial line, starts
 * the program and creates one project with one site per test. Each test selects its site and sets
 * it up through the site menu or the TTRE console tab. It answers dialogs through Antworte
 * handlers queued before the UI action that opens them, then polls the database, grids or process
 * output with Warte. All tests share one window and one receiver process, so the finally blocks
 * switch polling, receiver mode or the console back off, and the failure test restarts the process
 * for the tests after it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Seldarel.AlnoNex;
using Xunit;
using static Datenlogger.Tests.Programm;

namespace Datenlogger.Tests
{
    /// <summary>
    /// The receiver jobs against the TTR4 stand-in (stubs/TTR) on 127.0.0.2: FTP readout, real-time
    /// Modbus poll, configuration transfer, console over Telnet and its serial line (/dev/ttyUSB1, linked
    /// as COM7 for a site's URL), firmware download, receiver mode and monitoring.
    /// </summary>
    public class TtrTests : IClassFixture<TtrTests.Gestartet>
    {
        /// <summary>
        /// The login is shared by the process start in TtrStarten, the FTP dialog, the
        /// configuration dialog and the Telnet session, so all of them must use these same values.
        /// </summary>
        const string Adresse = "127.0.0.2", Benutzer = "ttr", Passwort = "geheim";
        // One site per job, each with the modules the receiver hears (the serial's first digit is its type).
        const uint Kuehlraum = 42, Regler = 0x50000000 + 1234, Lager = 43, Keller = 45, Tuer = 0x10000000 + 14, Hofregler = 0x50000000 + 1235, Leitung = 44;

        /// <summary>
        /// Built once for every test in TtrTests. The constructor's order matters: the process must
        /// be running before the program lists its ports, and the projects are created on the UI
        /// thread only after the program has started.
        /// </summary>
        public class Gestartet : Programm, IDisposable
        {
            /// <summary>
            /// Midnight UTC of the day before the run. The value file's dated lines, the FTP
            /// dialog's readout date and the clock test all derive from it, so they agree with each
            /// other.
            /// </summary>
            public readonly DateTime Gestern = DateTime.UtcNow.Date.AddDays(-1);
            public const string Seriell = "/dev/ttyUSB1";
            /// <summary>
            /// Com7 is a symbolic link in the working directory, which Dispose deletes again.
            /// </summary>
            public readonly string TtrOrdner, Werte, Com7 = Path.Combine(Environment.CurrentDirectory, "COM7");
            /// <summary>
            /// Filled with the process's output lines. The ready wait and the later Assert.Contains
            /// checks read from it.
            /// </summary>
            public readonly ConcurrentQueue<string> TtrAusgabe = new ConcurrentQueue<string>();
            /// <summary>
            /// Null while no process runs, so TtrBeenden can be called again without effect.
            /// </summary>
            Process ttr;

            public Gestartet()
            {
                TtrOrdner = Path.Combine(Ordner, "TTR");
                Werte = Path.Combine(Ordner, "werte.txt");
                // The trailing space in the format lets each prefix join directly to a time of
                // day; only the first two lines carry it.
                string gestern = Gestern.ToString("yyyy-MM-dd ", CultureInfo.InvariantCulture);
                // Written before the process starts because its path is one of the start
                // arguments. The FTP test expects the first dated line back as its first
                // timestamp, yesterday at 08:00:05.
                File.WriteAllLines(Werte, new[]
                {
                    gestern + "08:00:05 0.00042 87 95 80 2100",
                    gestern + "08:00:05 5.01234 85 96 78 2200 1870 0 0 1 log=0x8492 spannung=300",
                    "0.00042 87 95 80 2150",
                    "5.01234 85 96 78 2210 1875 0 0 5 log=0x8492 spannung=300",
                    "0.00043 86 94 79 1980",
                    "0.00045 84 93 77 2020",
                    "1.00014 70 88 90 2",
                    "5.01235 83 92 76 2230 1890 0 0 1 log=0x8492 spannung=290",
                    "0.00044 81 91 75 1870",
                });
                // Started before the program, whose port lists then offer its serial line; a site's COM7: URL needs the COM7 link.
                TtrStarten();
                // With -sfn, ln replaces a COM7 link left by an earlier run instead of failing,
                // and WaitForExit makes sure the link exists before the program starts.
                Process.Start("ln", $"-sfn {Seriell} \"{Com7}\"").WaitForExit();
                Starten(master: true);
                Ui(() =>
                {
                    // Each tuple is a project name and the modules of its single site. Ausfall
                    // gets an empty array, so its site has no modules.
                    foreach (var (projekt, module) in new[] {
                        ("Ftp", new[] { (Kuehlraum, "Kühlraum"), (Regler, "Regler") }),
                        ("Echtzeit", new[] { (Lager, "Lager") }),
                        ("Konfiguration", new[] { (Keller, "Kühlkeller") }),
                        ("Konsole", new[] { (Tuer, "Tür") }),
                        ("Analyse", new[] { (Hofregler, "Hof") }),
                        ("Leitung", new[] { (Leitung, "Leitung") }),
                        ("Ausfall", new (uint, string)[0]) })
                    {
                        // This site is what Standort later reads back as the project's Nodes[0].
                        Class_Standort standort = NeuerStandort(NeuesProjekt(projekt));
                        foreach (var (seriennummer, name) in module) NeuesModul(standort, seriennummer, name);
                    }
                });
            }

            /// <summary>
            /// Casts the project's first tree node, relying on the site made in the constructor
            /// sitting at index 0.
            /// </summary>
            public Class_Standort Standort(string projekt) => (Class_Standort)Projekt(projekt).Nodes[0];

            /// <summary>Starts the stand-in as the README does and waits for its ready line.</summary>
            public void TtrStarten()
            {
                // Drains output from an earlier run so the wait for the ready line cannot match an
                // old one.
                while (TtrAusgabe.TryDequeue(out _)) { }
                // The arguments are the address, the folder, the value file, 2, the login and the
                // serial line, with the paths quoted in case they contain spaces.
                ttr = Geraet("TTR", $"{Adresse} \"{TtrOrdner}\" \"{Werte}\" 2 {Benutzer} {Passwort} {Seriell}", TtrAusgabe, "TTR4 bereit");
            }

            /// <summary>Ends the stand-in at the end of its input, as Ctrl+D does.</summary>
            public void TtrBeenden()
            {
                // Lets the failure test end the process early while Dispose still calls this
                // method afterwards.
                if (ttr == null) return;
                Beenden(ttr);
                ttr = null;
            }

            /// <summary>
            /// Gestartet re-implements IDisposable, so xUnit's Dispose call lands on this hiding
            /// method. It ends the process, removes the link and only then disposes the base
            /// program.
            /// </summary>
            public new void Dispose()
            {
                TtrBeenden();
                File.Delete(Com7);
                base.Dispose();
            }
        }

        readonly Gestartet p;
        Form_LogIt F => p.Fenster;

        /// <summary>
        /// xUnit passes the one shared fixture. Clearing UnerwarteteDialoge means each test's
        /// closing Assert.Empty sees only the dialogs that appeared during that test.
        /// </summary>
        public TtrTests(Gestartet programm)
        {
            p = programm;
            p.UnerwarteteDialoge.Clear();
        }

        /// <summary>The site menu's "Empfangsstation (TTR)", then the TTR URL.</summary>
        void Empfangsstation(Class_Standort standort, string url)
        {
            // The site is selected first so the context menu items act on it.
            F.treeView_Main.SelectedNode = standort;
            // The receiver-type item is clicked only for a site not yet set to TTR; a site already
            // switched skips straight to the URL.
            if (standort.ReceiverTyp != Class_Standort.ReceiverType.TTR)
            {
                // The menu stays open on the item's drop-down until the user clicks elsewhere.
                Klick(F, "empfangsstationToolStripMenuItem");
                F.contextMenuStrip_treeViewMain_Standort.Close();
            }
            p.Standortmenue(standort, url: url);
        }

        /// <summary>
        /// Single throws if the form did not open or opened twice, so a missing window fails the
        /// test at this point.
        /// </summary>
        static T Formular<T>() where T : Form => Application.OpenForms.OfType<T>().Single();

        [Fact]
        public void FTP_Auslesung_zweier_Tage_nur_im_Receivermodus()
        {
            Class_Standort standort = p.Standort("Ftp");
            var kuehlraum = standort.GetModule(Kuehlraum).Messkanäle.Single();
            var regler = standort.GetModule(Regler);
            try
            {
                // Receiver mode off: the readout set up now does nothing at its first tick (15 s).
                Ui(() => Klick(F, "receiverToolStripMenuItem"));
                // The click toggles the static TTR.Online flag off. The finally block turns it
                // back on if it is still off.
                Assert.False(TTR.Online);
                // Queued before the menu click that opens the FTP dialog. It fills in the login,
                // picks the second poll-cycle entry and sets yesterday as the readout date,
                // converted to local time for the picker.
                p.Antworte(d =>
                {
                    Feld<TextBox>(d, "textBox_IP").Text = Adresse;
                    Feld<TextBox>(d, "textBox_user").Text = Benutzer;
                    Feld<TextBox>(d, "textBox_password").Text = Passwort;
                    Feld<ComboBox>(d, "comboBox_Pollzyklus").SelectedIndex = 1;
                    Feld<DateTimePicker>(d, "dateTimePicker_Auslesedatum").Value = p.Gestern.ToLocalTime();
                    ((Button)d.AcceptButton).PerformClick();
                });
                Ui(() =>
                {
                    Empfangsstation(standort, null);
                    p.Standortmenue(standort, "automatischeAuslesungTTRToolStripMenuItem1");
                });
                // Right after the dialog, the readout is already stored as done up to yesterday.
                // The check after the wait proves the first tick left that date unchanged.
                Assert.Equal(p.Gestern, (DateTime)Zeilen("Ftp", "T_Standorte", "TTRFtpPollDoneDate").Single()["TTRFtpPollDoneDate"]);
                // 17 s lies past the 15 s first tick, with 2 s to spare.
                DateTime ruhe = DateTime.Now.AddSeconds(17);
                Ui(() => Warte(() => DateTime.Now > ruhe));
                Assert.Equal(p.Gestern, (DateTime)Zeilen("Ftp", "T_Standorte", "TTRFtpPollDoneDate").Single()["TTRFtpPollDoneDate"]);
                // No values before today means nothing from yesterday's log was fetched while
                // receiver mode was off.
                Assert.DoesNotContain(Messwerte("Ftp", kuehlraum), z => (DateTime)z["Zeitstempel"] < DateTime.UtcNow.Date);

                // Receiver mode on restarts the readouts: both days of the log and the archive land.
                Ui(() => Klick(F, "receiverToolStripMenuItem"));
                Assert.True(TTR.Online);
                // The stagger gives this site 25 s; the readout ends with the receiver's clock and leaves the status bar.
                string auslesung = language.Class_TTR_FTPPoll + " Ftp/Standort";
                // Waits up to 40 s, which covers the 25 s stagger, until the done date has moved
                // past today's midnight.
                Ui(() => Warte(() => (DateTime)Zeilen("Ftp", "T_Standorte", "TTRFtpPollDoneDate").Single()["TTRFtpPollDoneDate"] > DateTime.UtcNow.Date, 40));
                // Then waits up to 20 s for the status entry to disappear, so the values read
                // below are complete.
                Ui(() => Warte(() => !Global.actionList.Contains(auslesung), 20));
                var werte = Messwerte("Ftp", kuehlraum);
                // The first row holds exactly the timestamp and the value: yesterday at 08:00:05
                // and 21.0.
                Assert.Equal(new object[] { p.Gestern.AddHours(8).AddSeconds(5), 21.0 }, werte.First().Values);
                Assert.All(werte.Skip(1), z => Assert.Equal(21.5, z["Wert"]));
                // The regulator's DIO1 channel must have rows on both days, yesterday and today,
                // and its last value must be 1.
                var dio = Messwerte("Ftp", regler.GetRealenMesskanal(Class_TTP.TTX_DATA.eDT_DIO1));
                Assert.Equal(new[] { p.Gestern.Date, DateTime.UtcNow.Date }, dio.Select(z => ((DateTime)z["Zeitstempel"]).Date).Distinct());
                Assert.Equal(1.0, dio.Last()["Wert"]);
                // The archive readout keeps its own done date on the module, and it must have
                // reached today.
                DateTime archiv = ((Class_Sensoraktormodul)regler).TTRFtpARCHPollDoneDate;
                Assert.Equal(DateTime.UtcNow.Date, archiv.Date);
                Assert.Empty(p.UnerwarteteDialoge);
            }
            finally
            {
                // Restores receiver mode for the other tests before stopping this site's FTP
                // readout.
                Ui(() =>
                {
                    if (!TTR.Online) Klick(F, "receiverToolStripMenuItem");
                    standort.TTR.FtpPollStop();
                });
            }
        }

        [Fact]
        public void Echtzeitabfrage_speichert_Werte_und_Modbusregister_lesen_und_schreiben()
        {
            Class_Standort standort = p.Standort("Echtzeit");
            var lager = standort.GetModule(Lager).Messkanäle.Single();
            try
            {
                // Passing the address turns on real-time polling for the site, as the next assert
                // confirms.
                Ui(() => Empfangsstation(standort, Adresse));
                Assert.True(standort.TTR.Poll);
                // The first poll loop comes 10 s after the poll was switched on.
                Ui(() => Warte(() => Messwerte("Echtzeit", lager).Count > 0, 30));
                // The last stored value and the channel's live value both come from the same poll.
                Assert.Equal(19.8, Messwerte("Echtzeit", lager).Last()["Wert"]);
                Assert.Equal(19.8, lager.Wert);

                Ui(() =>
                {
                    // Opens the Modbus tester for this site and first writes 1 to register 82, so
                    // the read that follows can show it.
                    p.Standortmenue(standort, "modbusregisterToolStripMenuItem");
                    var register = Formular<Form_ModbusTester>();
                    Feld<NumericUpDown>(register, "numericUpDown_Adresse").Value = 82;
                    Feld<NumericUpDown>(register, "numericUpDown_Wert").Value = 1;
                    Feld<Button>(register, "button_Schreiben").PerformClick();
                    Assert.Equal("Register 82 geschrieben", Feld<Label>(register, "label_Status").Text);
                    Feld<NumericUpDown>(register, "numericUpDown_Adresse").Value = 3;
                    // Reading 80 registers from address 3 covers registers 3 through 82, so the
                    // value just written is in the list.
                    Feld<NumericUpDown>(register, "numericUpDown_Anzahl").Value = 80;
                    Feld<Button>(register, "button_Lesen").PerformClick();
                    // Keyed by the register number's text, with the register's value taken from
                    // the second column.
                    var zeilen = Feld<ListView>(register, "listView_Register").Items.Cast<ListViewItem>().ToDictionary(i => i.Text, i => i.SubItems[1].Text);
                    Assert.Equal(80, zeilen.Count);
                    Assert.Equal("122", zeilen["3"]);
                    Assert.Equal("256", zeilen["4"]);
                    Assert.Equal("1", zeilen["82"]);
                    register.Close();
                });
                Assert.Empty(p.UnerwarteteDialoge);
            }
            finally
            {
                // Switching polling off stops this site from querying the receiver during later
                // tests.
                Ui(() => standort.TTR.Poll = false);
            }
        }

        [Fact]
        public void Konfiguration_uebertragen_zuruecklesen_und_Uhr_stellen()
        {
            Class_Standort standort = p.Standort("Konfiguration");
            var meldungen = new List<string>();
            TextBox ausgabe = Feld<TextBox>(F, "textBox_Konfigurationsdebug");
            try
            {
                Ui(() => Empfangsstation(standort, Adresse));
                // Two handlers are queued in order: one for the FTP login dialog, then one for the
                // result message box, whose text Ok collects into meldungen.
                p.Antworte(d =>
                {
                    Feld<TextBox>(d, "textBox_FtpBenutzer").Text = Benutzer;
                    Feld<TextBox>(d, "textBox_FtpPasswort").Text = Passwort;
                    Feld<Button>(d, "button_OK").PerformClick();
                });
                p.Antworte(Ok(meldungen));
                Ui(() =>
                {
                    p.Standortmenue(standort, "TTRkonfigurierenToolStripMenuItem");
                });
                // Exactly one message must appear, and it must be the success message.
                Assert.Equal(new[] { language.Class_TTR_Übertragung_erfolgreich }, meldungen);
                // Each step of the transfer on a line of its own in the console box.
                Ui(() => Assert.Contains("DBW 200, " + Keller + " @1", ausgabe.Lines));
                // Written in the system's encoding (UTF-8 with the German locale generated): the umlaut arrives as typed.
                Assert.Equal("000.000.045;Kühlkeller;" + standort.GetModule(Keller).Messkanäle.Single().Bezeichnung, File.ReadAllLines(Path.Combine(p.TtrOrdner, "MetaData.csv")).Single());

                // The console over Modbus/TCP (the site menu put the URL there) reads the configuration back.
                Ui(() =>
                {
                    // The site setup left port index 0 selected and the address in the URL box.
                    // Checking radioButton_open then opens the session.
                    Feld<TabControl>(F, "tabControl_Main").SelectedTab = Feld<TabPage>(F, "tabPage_TTRE");
                    Assert.Equal(0, F.comboBox_Ports.SelectedIndex);
                    Assert.Equal(Adresse, Feld<TextBox>(F, "textBox_TTR_URL").Text);
                    Feld<RadioButton>(F, "radioButton_open").Checked = true;
                });
                p.Antworte(Ok(meldungen));
                // Command index 2 reads the configuration back; the message box it shows was
                // answered by the handler queued just before.
                Ui(() => Feld<ComboBox>(F, "comboBox_Befehl").SelectedIndex = 2);
                Assert.Equal(language.Class_TTR_auslesen_erfolgreich, meldungen.Last());
                // The module's serial followed by a tab in the console text shows that the
                // readback listed this module.
                Assert.Contains(Class_Modul.SeriennummerToString(Keller, false) + "\t", ausgabe.Text);

                // A clock a day behind is set to the PC's UTC.
                Ui(() =>
                {
                    // DBW 7 writes yesterday into register 7, packed as day + month*32 +
                    // (year-2000)*512. For example, day 5, month 3 and a year offset of 24 give 5
                    // + 96 + 12288 = 12389.
                    Feld<TextBox>(F, "textBox_TTRCommand").Text = "DBW 7," + (p.Gestern.Day + p.Gestern.Month * 32 + (p.Gestern.Year - 2000) * 512);
                    Feld<Button>(F, "button_SendTTRCommand").PerformClick();
                    // Masking with 31 keeps only the day, which is below 32 and so fills only the
                    // low five bits.
                    Assert.True(standort.TTR.ReadData(7, out ushort datum, 1));
                    Assert.Equal(p.Gestern.Day, datum & 31);
                });
                p.Antworte(Ok(meldungen));
                // Command index 3 sends the system time. The check below compares the whole packed
                // value against today's UTC date.
                Ui(() => Feld<ComboBox>(F, "comboBox_Befehl").SelectedIndex = 3);
                Assert.Equal(language.Class_TTR_Systemzeit_erfolgreich_übertragen, meldungen.Last());
                Ui(() =>
                {
                    Assert.True(standort.TTR.ReadData(7, out ushort datum, 1));
                    DateTime heute = DateTime.UtcNow;
                    Assert.Equal(heute.Day + heute.Month * 32 + (heute.Year - 2000) * 512, datum);
                });
                Assert.Empty(p.UnerwarteteDialoge);
            }
            finally
            {
                Ui(() =>
                {
                    // Closes the console session as well as this site's poll.
                    F.radioButton_Close.Checked = true;
                    standort.TTR.Poll = false;
                });
            }
        }

        [Fact]
        public void Konsole_ueber_Telnet_Befehl_Antwort_und_Verbindungsanalyse()
        {
            TextBox ausgabe = Feld<TextBox>(F, "textBox_Konfigurationsdebug");
            // The path of the recording file. Whether the file existed beforehand decides whether
            // the finally block deletes it.
            string mitschnitt = Global.TTRFilePathName;
            bool mitschnittGab = File.Exists(mitschnitt);
            var meldungen = new List<string>();
            try
            {
                // A first open without an address fails with its message; the session it made is reused below.
                p.Antworte(Ok(meldungen));
                Ui(() =>
                {
                    Feld<TabControl>(F, "tabControl_Main").SelectedTab = Feld<TabPage>(F, "tabPage_TTRE");
                    // Port index 1 with an empty URL: opening fails, the radio button falls back
                    // to closed and exactly one message box appears.
                    F.comboBox_Ports.SelectedIndex = 1;
                    Feld<TextBox>(F, "textBox_TTR_URL").Text = "";
                    Feld<RadioButton>(F, "radioButton_open").Checked = true;
                    Assert.True(F.radioButton_Close.Checked);
                    Assert.Single(meldungen);
                    Feld<TextBox>(F, "textBox_TTR_URL").Text = Adresse;
                    // With the address filled in, the same open succeeds and the session stays
                    // open.
                    Feld<RadioButton>(F, "radioButton_open").Checked = true;
                    Assert.False(F.radioButton_Close.Checked);
                    // A command typed into the console: its reply shows without the "Telegramme" box.
                    Assert.False(F.checkBox_Telegram.Checked);
                    // The text length before the command, so the wait only matches a reply added
                    // after it.
                    int vorher = ausgabe.TextLength;
                    Feld<TextBox>(F, "textBox_TTRCommand").Text = "VER";
                    Feld<Button>(F, "button_SendTTRCommand").PerformClick();
                    Warte(() => ausgabe.Text.Substring(vorher).Contains("VER 122"), 10);
                    Assert.True(ausgabe.Visible);
                    // Telegram output on (NV 0 bit 0).
                    F.checkBox_Telegram.Checked = true;
                    // Waits for the telegram line of the value file's 1.00014 entry, which appears
                    // only once telegram output is on.
                    Warte(() => ausgabe.Text.Contains("ID:1.00014 S:70 R:0 nr:"));

                    // Recording and link analysis: the telegram lines fill the grid for the modules of the projects.
                    F.checkBox_mitschnitt.Checked = true;
                    F.checkBox_Analyse.Checked = true;
                    // The analysis grid must list the Tür module of project Konsole with a
                    // non-empty receiver cell, which shows a telegram was matched to that module.
                    Warte(() => F.dataGridView_TTRE.Rows.Cast<DataGridViewRow>().Any(r => (string)r.Cells["Column_Modulbezeichnung"].Value == "Konsole/Standort/Tür"
                        && r.Cells["Column_Empfanfsstation"].Value is string s && s != ""));
                });
                // The process logs each command it receives over Telnet, which proves the command
                // travelled that way.
                Assert.Contains("Telnet: VER", p.TtrAusgabe);
                Assert.Empty(p.UnerwarteteDialoge);
            }
            finally
            {
                Ui(() => F.radioButton_Close.Checked = true);
                // Deletes the recording file only if this test created it.
                if (!mitschnittGab) File.Delete(mitschnitt);
            }
        }

        [Fact]
        public void Empfaenger_der_nicht_mehr_antwortet_meldet_Kommunikationsfehler()
        {
            Class_Standort standort = p.Standort("Ausfall");
            try
            {
                Ui(() => Empfangsstation(standort, Adresse));
                // Ends the process after the site is set up, so every poll from here on goes
                // unanswered.
                p.TtrBeenden();
                // The real-time poll's first loop (after 10 s) finds no answer and counts it.
                Ui(() => Warte(() => standort.TTR.FailModbusPollCounter > 0, 20));
                Ui(() =>
                {
                    p.Standortmenue(standort, "modbusregisterToolStripMenuItem");
                    var register = Formular<Form_ModbusTester>();
                    // Every one of ten reads in a row must report failure.
                    for (int i = 0; i < 10; i++)
                    {
                        Feld<Button>(register, "button_Lesen").PerformClick();
                        Assert.Equal("Lesen fehlgeschlagen", Feld<Label>(register, "label_Status").Text);
                    }
                    register.Close();
                    // Waits for a coming communication-fault entry for project Ausfall in the
                    // messages grid.
                    Warte(() => F.dataGridView_meldungen.Rows.Cast<DataGridViewRow>().Any(r => (string)r.Cells["Column_Meldung_Projekt"].Value == "Ausfall"
                        && ((string)r.Cells["Column_Meldung_Meldung"].Value).StartsWith(language.Class_StandortNode_Kommunikationsfehler + ": " + language.Form_LogIt_Meldungen_kommend)));
                });
                Assert.Empty(p.UnerwarteteDialoge);
            }
            finally
            {
                Ui(() => standort.TTR.Poll = false);
                // Restarts the process so the later tests find the receiver again.
                p.TtrStarten();
            }

            // A console session begun while the receiver is down connects once it is back, after its
            // 15-second check and 30-second wait.
            p.TtrBeenden();
            // Constructed while the process is down, so the constructor reports an error text in
            // fehler; the process is restarted right afterwards.
            var telnet = new Class_Telnet(Adresse, out string fehler, null, true, Benutzer, Passwort);
            p.TtrStarten();
            try
            {
                Assert.NotEqual("", fehler);
                // A 60 s limit covers 15 + 30 = 45 s with time to spare.
                Ui(() => Warte(() => telnet.Connected, 60));
            }
            finally { telnet.Close(); }
        }

        [Fact]
        public void Logdatenabfrageanalyse_liest_die_letzte_Archivabfrage_des_Sensoraktormoduls()
        {
            Class_Standort standort = p.Standort("Analyse");
            try
            {
                Ui(() =>
                {
                    Empfangsstation(standort, Adresse);
                    // Opens the analysis form for this site. Its grid must hold a single row, the
                    // Hof module's.
                    p.Standortmenue(standort, "logdatenabfrageanalyseToolStripMenuItem");
                    var analyse = Formular<Form_Logdatenabfrageanalyse>();
                    DataGridViewRow zeile = Feld<DataGridView>(analyse, "dataGridView_Logdatenanalyse").Rows.Cast<DataGridViewRow>().Single();
                    Assert.Equal(Class_Modul.SeriennummerToString(Hofregler), zeile.Cells["Column_Seriennummer"].Value);
                    // The receiver keeps the time of the module's last archive row (5030/5031 at its station).
                    DateTime ist = DateTime.Parse((string)zeile.Cells["Column_istAuslesedatum"].Value);
                    // The parsed time must lie between three minutes before and one minute after
                    // the local clock.
                    Assert.InRange(ist, DateTime.Now.AddMinutes(-3), DateTime.Now.AddMinutes(1));
                    analyse.Close();
                });
                Assert.Empty(p.UnerwarteteDialoge);
            }
            finally
            {
                Ui(() => standort.TTR.Poll = false);
            }
        }

        [Fact]
        public void Firmware_an_den_Receiver_ganz_und_mit_falscher_Pruefsumme()
        {
            // An Intel-hex file as the dialog reads it (CRLF): 40 records of 16 bytes and the end record.
            string Datensatz(int typ, int adresse, IEnumerable<byte> daten, int fehler = 0)
            {
                // The record's bytes in order: count, high and low address byte, type, then the
                // data.
                var d = new[] { (byte)daten.Count(), (byte)(adresse >> 8), (byte)adresse, (byte)typ }.Concat(daten).ToList();
                // The checksum makes all bytes sum to fehler mod 256. For the record at address 16
                // (count 16, address bytes 0 and 16, type 0, data 1 to 16) the sum is 168, so the
                // checksum is 88, or 89 when fehler is 1.
                d.Add((byte)(fehler - d.Sum(b => b)));
                // Each byte is written as two upper-case hex digits after the colon.
                return ":" + string.Concat(d.Select(b => b.ToString("X2")));
            }
            string Datei(string name, int fehler)
            {
                string datei = Path.Combine(p.Ordner, name);
                // Record i holds bytes i to i+15 at address 16*i, and only record 1 gets the
                // checksum offset. That gives 640 data bytes and, with the end record of type 1,
                // the 41 records the process reports.
                File.WriteAllText(datei, string.Concat(Enumerable.Range(0, 40).Select(i => Datensatz(0, 16 * i, Enumerable.Range(i, 16).Select(b => (byte)b), i == 1 ? fehler : 0) + "\r\n"))
                    + Datensatz(1, 0, new byte[0]) + "\r\n");
                return datei;
            }
            // Update > "Firmware Receiver und Repeater...": the file to the stand-in's serial line; the dialog's log.
            string Herunterladen(string datei, Action<Form> meldung = null)
            {
                // Set inside the dialog handler, and left null if that handler never runs.
                string protokoll = null;
                // The download runs after the answer, so the dialog watcher answers its message box.
                p.Antworte(d => d.BeginInvoke((Action)(() =>
                {
                    Feld<TextBox>(d, "textBox_Firmwaredatei").Text = datei;
                    Feld<ComboBox>(d, "comboBox_COMPort").SelectedItem = Gestartet.Seriell;
                    Feld<Button>(d, "button_Download").PerformClick();
                    // Read before Close, because the dialog's controls are gone afterwards.
                    protokoll = Feld<RichTextBox>(d, "richTextBox_Debug").Text;
                    d.Close();
                })));
                // Queued after the dialog's handler, to answer the message box that a failed
                // download shows.
                if (meldung != null) p.Antworte(meldung);
                // The menu item opens the firmware dialog; the log captured by the handler is
                // returned after this call.
                Ui(() => Klick(F, "firmwareReceiverUndRepeaterToolStripMenuItem"));
                return protokoll;
            }

            string ganz = Datei("TTR_ganz.hex", 0);
            string text = Herunterladen(ganz);
            Assert.Contains("COM-Bootloader: Program OK: 41 records, 640 bytes", p.TtrAusgabe);
            Assert.Contains("Waiting for program...", text);
            // The progress at the file's end, then the receiver's report.
            Assert.Matches(@"\(" + Math.Round(new FileInfo(ganz).Length / 1024.0) + @" kB\)\s+Program OK: 41 records, 640 bytes", text);

            // The second record with a wrong checksum gets no ACK: the dialog gives up.
            var meldungen = new List<string>();
            // With fehler set to 1, record 1's bytes sum to 1 instead of 0 mod 256, and Ok
            // collects the message box that follows.
            text = Herunterladen(Datei("TTR_falsch.hex", 1), Ok(meldungen));
            Assert.Contains("COM-Bootloader: Prüfsumme falsch", p.TtrAusgabe);
            // The message box shows just the word Timeout.
            Assert.Equal(new[] { "Timeout" }, meldungen);
            Assert.Contains("Update FAILED: Timeout", text);
            Assert.Empty(p.UnerwarteteDialoge);
        }

        [Fact]
        public void Konsole_ueber_die_serielle_Leitung_und_Modbus_RTU_ueber_COM7()
        {
            Class_Standort standort = p.Standort("Leitung");
            TextBox ausgabe = Feld<TextBox>(F, "textBox_Konfigurationsdebug");
            try
            {
                Ui(() =>
                {
                    Feld<TabControl>(F, "tabControl_Main").SelectedTab = Feld<TabPage>(F, "tabPage_TTRE");
                    // The console's port list (SerialPort.GetPortNames) offers the stand-in's line.
                    F.comboBox_Ports.SelectedItem = Gestartet.Seriell;
                    Feld<RadioButton>(F, "radioButton_open").Checked = true;
                    Assert.False(F.radioButton_Close.Checked);
                    // Sends NVR 2 over the serial console; the wait expects the reply to start
                    // with the command followed by a comma.
                    Feld<TextBox>(F, "textBox_TTRCommand").Text = "NVR 2";
                    Feld<Button>(F, "button_SendTTRCommand").PerformClick();
                    Warte(() => ausgabe.Text.Contains("NVR 2,1"));
                    // The console is closed before the site opens the same serial line for Modbus
                    // RTU.
                    F.radioButton_Close.Checked = true;

                    // A site whose TTR URL is COM7: speaks Modbus RTU on the same line.
                    Empfangsstation(standort, "COM7:");
                    // The site's COM port is open as soon as the COM7: URL is set.
                    Assert.True(standort.TTR.COM.IsOpen);
                    p.Standortmenue(standort, "modbusregisterToolStripMenuItem");
                    var register = Formular<Form_ModbusTester>();
                    Feld<NumericUpDown>(register, "numericUpDown_Adresse").Value = 3;
                    Feld<NumericUpDown>(register, "numericUpDown_Anzahl").Value = 2;
                    Feld<Button>(register, "button_Lesen").PerformClick();
                    // Registers 3 and 4 read over RTU must give the same values the Echtzeit test
                    // reads over Modbus/TCP.
                    Assert.Equal(new[] { "122", "256" }, Feld<ListView>(register, "listView_Register").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
                    register.Close();
                });
                // The process logs the command as received on its serial console.
                Assert.Contains("COM-Konsole: NVR 2", p.TtrAusgabe);
                Assert.Empty(p.UnerwarteteDialoge);
            }
            finally
            {
                Ui(() =>
                {
                    F.radioButton_Close.Checked = true;
                    standort.TTR.Poll = false;
                });
            }
        }
    }
}
