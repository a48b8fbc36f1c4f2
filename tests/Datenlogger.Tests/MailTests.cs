/*
 * Checks the mails the program sends, using a local SMTP sink. Postfach starts aiosmtpd with its
 * Mailbox handler on a free port and waits until it accepts connections. The messages it receives
 * are read back from the Maildir's "new" folder. Each test starts its own Programm instead of a
 * shared fixture, because it configures mail settings first. It waits for the mail, then checks
 * the recipient header and decodes the base64 body or attachment.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Seldarel.AlnoNex;
using Seldarel.AlnoNex.Properties;
using Xunit;
using static Datenlogger.Tests.Programm;

namespace Datenlogger.Tests
{
    /// <summary>Debian's aiosmtpd on 127.0.0.6 at a free port; what it receives goes into a Maildir.</summary>
    public sealed class Postfach : IDisposable
    {
        public const string Adresse = "127.0.0.6";
        public readonly int Port;
        /// <summary>
        /// A new directory name per instance, so parallel or repeated runs never read each other's
        /// mail.
        /// </summary>
        readonly string ordner = Path.Combine(Path.GetTempPath(), "Postfach." + Guid.NewGuid().ToString("N"));
        readonly Process server;

        public Postfach()
        {
            // Port 0 lets the system choose a free port; the listener is stopped again so the
            // server can bind it.
            var frei = new TcpListener(IPAddress.Parse(Adresse), 0);
            frei.Start();
            Port = ((IPEndPoint)frei.LocalEndpoint).Port;
            frei.Stop();
            server = Process.Start(new ProcessStartInfo("/usr/bin/python3", $"-m aiosmtpd -n -l {Adresse}:{Port} -c aiosmtpd.handlers.Mailbox {ordner}") { UseShellExecute = false });
            // Tries to connect every 100 ms; after 20 s the exception filter turns false and the
            // SocketException escapes the constructor.
            for (DateTime ende = DateTime.Now.AddSeconds(20); ; Thread.Sleep(100))
                try { using (new TcpClient(Adresse, Port)) break; }
                catch (SocketException) when (DateTime.Now < ende) { }
        }

        /// <summary>The messages received so far, as their text.</summary>
        public string[] Mails => Directory.Exists(Path.Combine(ordner, "new")) ? Directory.GetFiles(Path.Combine(ordner, "new")).Select(File.ReadAllText).ToArray() : new string[0];

        public void Dispose()
        {
            // The server is killed and awaited before its Maildir is deleted.
            server.Kill();
            server.WaitForExit();
            if (Directory.Exists(ordner)) Directory.Delete(ordner, true);
        }
    }

    /// <summary>Mails the program sends: alarm mail of a project, the installation tool's export.</summary>
    public class MailTests
    {
        [Fact]
        public void Alarmmail_an_zwei_durch_Semikolon_getrennte_Empfaenger()
        {
            using (var postfach = new Postfach())
            using (var p = new Programm())
            {
                p.Starten(master: true);
                Form_LogIt F = p.Fenster;
                Ui(() =>
                {
                    Class_Modul modul = p.NeuesModul(p.NeuerStandort(p.NeuesProjekt("Alarmmail")), 34567, "Tiefkühlung");
                    F.treeView_Main.SelectedNode = modul.Standort.Projekt;
                    p.Antworte(d =>
                    {
                        Feld<System.Windows.Forms.CheckBox>(d, "checkBox_SendMailActive").Checked = true;
                        // One recipient field holding two addresses separated by a semicolon, plus
                        // the sink's address and port as server.
                        Eingeben(d, "textBox_Empfänger_Emailadresse", "wartung@example.com; leitung@example.com", "textBox_SMTP_Server", Postfach.Adresse,
                            "textBox_Port", postfach.Port.ToString(), "textBox_SMTP_EmailAddress", "datenlogger@example.com");
                    });
                    Klick(F, "AlarmKonfigurationToolStripMenuItem");

                    Class_Messkanal kanal = modul.Messkanäle.Single();
                    // The alarm's upper limit is set on the channel and saved before alarms are
                    // switched on by the next click.
                    kanal.alarmList[AlarmTyp.Alarm].MaxGrenzwert = 25;
                    Assert.True(kanal.Save("", null));
                    Klick(F, "alarmToolStripMenuItem");
                    // Stores a reading a minute old that the alarm reacts to, which should trigger
                    // the mail.
                    Assert.True(modul.AddMesswert(3000, DateTime.UtcNow.AddMinutes(-1), Class_TTP.TTX_DATA.eDT_TMP1, true, 50, 3.0f, -1, ""));
                    // Waits up to 15 for the first message to arrive.
                    Warte(() => postfach.Mails.Length > 0, 15);
                });
                string mail = postfach.Mails.Single();
                // The Mailbox handler records the envelope recipients; both addresses appear, so
                // the semicolon list was split into two recipients.
                Assert.Contains("X-RcptTo: wartung@example.com, leitung@example.com", mail);
                // The body begins after the first blank line and is base64-encoded UTF-8 text.
                string text = Encoding.UTF8.GetString(Convert.FromBase64String(mail.Substring(mail.IndexOf("\n\n") + 2)));
                // The text begins with the channel label, a tab and the path project\site\module\.
                Assert.StartsWith(language.Class_Alarm_Mail_Kanal + "\t" + @"Alarmmail\Standort\Tiefkühlung\", text);
                Assert.Empty(p.UnerwarteteDialoge);
            }
        }
    
        [Fact]
        public void Installationstool_Export_eines_Projekts_schreibt_Standortdateien_Zip_und_Tabelle_und_mailt_sie()
        {
            // The export folder under My Documents, shared with any earlier content; only files
            // from this test are removed at the end.
            string ordner = Path.Combine(Global.MyDocuments, "InstallationTool");
            string[] standorte = { "Halle 1", "Halle 2" };
            string[] dateien = standorte.Select(s => Path.Combine(ordner, "Montage_" + s + ".csv")).ToArray();
            // One second back, so every file written during the test has a write time not before
            // beginn.
            DateTime beginn = DateTime.Now.AddSeconds(-1);
            using (var postfach = new Postfach())
            using (var p = new Programm())
            {
                // Where the mail goes: the InstallationTool_SMTP_* settings, here set in memory as the program's .config would set them.
                Settings.Default["InstallationTool_SMTP_Server"] = Postfach.Adresse;
                Settings.Default["InstallationTool_SMTP_Port"] = postfach.Port;
                Settings.Default["InstallationTool_Empfaengeradressen_Semikolon_als_Trennzeichen"] = "installation@example.com";
                // The installation-tool mode is switched on before starting, so the program starts
                // with it.
                Global.RegistrySetOption("InstallToolMode", "True");
                p.Starten(master: true);
                try
                {
                    Ui(() =>
                    {
                        Class_Projekt projekt = p.NeuesProjekt("Montage");
                        uint seriennummer = 12345;
                        // Two sites, each with a module named Kühlraum, with serials 12345 and
                        // 12346.
                        foreach (string standort in standorte) p.NeuesModul(p.NeuerStandort(projekt, standort), seriennummer++, "Kühlraum");
                        p.Fenster.treeView_Main.SelectedNode = projekt;
                        Klick(p.Fenster, "installationToolExportToolStripMenuItem");
                        // The mail is sent in the background; when it went out, the sites count as exported and the zip is removed.
                        Warte(() => DB.DbGetOption(projekt, "InstallationToolExportedSiteList").EndsWith(";Halle 1;Halle 2"), 20);
                    });
                    Assert.All(dateien, d => Assert.Contains(";Kühlraum;", File.ReadAllText(d)));
                    // Exactly one spreadsheet was written during this test.
                    Assert.Single(Directory.GetFiles(ordner, "Export *.xls"), x => File.GetLastWriteTime(x) >= beginn);
                    Assert.False(File.Exists(Path.Combine(ordner, "Installation_Tool_Config.zip")));

                    string mail = postfach.Mails.Single();
                    Assert.Contains("X-RcptTo: installation@example.com", mail);
                    // The attachment's content begins after the first blank line following its
                    // content-disposition header.
                    int anhang = mail.IndexOf("\n\n", mail.IndexOf("content-disposition: attachment", StringComparison.OrdinalIgnoreCase)) + 2;
                    // It ends at the next MIME boundary line, which begins with "--".
                    byte[] zip = Convert.FromBase64String(mail.Substring(anhang, mail.IndexOf("\n--", anhang) - anhang));
                    using (var archiv = new ZipArchive(new MemoryStream(zip)))
                        Assert.Equal(dateien.Select(Path.GetFileName), archiv.Entries.Select(e => e.FullName).OrderBy(n => n));
                    Assert.Empty(p.UnerwarteteDialoge);
                }
                finally
                {
                    // Reload discards the in-memory settings, so later tests see the values from
                    // the configuration.
                    Settings.Default.Reload();
                    foreach (string datei in dateien.Concat(Directory.GetFiles(ordner, "Export *.xls").Where(x => File.GetLastWriteTime(x) >= beginn))) File.Delete(datei);
                    // The folder is removed only if nothing else is left in it.
                    if (!Directory.EnumerateFileSystemEntries(ordner).Any()) Directory.Delete(ordner);
                }
            }
        }
    }
}
