// Verwaltung der Delta-Rechner (LVR): FTP-Abfrage je Standort, Warteschlange der CSV-Daten für das
// Hauptfenster, Konfigurationstabellen und Modulbefehle über den Konfigurationsport.
//
// FTP (ftp://<DeltaUrl>:<FtpPort>/, Benutzer/Passwort des Standorts, passiv, binär):
//   NLST /LOG/ -> Dateinamen; RETR /LOG/cs<yyMMdd>.csv (UTC-Datum) für jeden Tag ab LVRPollDoneDate.
//   Zeilenaufbau wie die Tageslogs des TTR4 (Form_LogIt.CsvLogdatenSpeichernDatumsarchiv):
//   HH:mm:ss,<T.NNNNN>,<Signal>,<Übertragung>,<Batterie>,<Wert>[,...]; DELE /LOG/<datei> zum Löschen.
//   RETR /<name> für meldeMail.ini und gsemail.ini (DownloadIni).
// Konfigurationsport (TCP, Standard 5050): der PC sendet eine Zeile + "\r\n", der Rechner antwortet mit
//   Zeilen (UTF-8, CRLF) und schließt mit der Zeile "END". Tabellenzeilen: Felder durch ';' getrennt.
//   GS          -> Module: ModulID (Seriennummer dezimal);Pfad Projekt\Standort\Modul;Modultyp;RepeaterID
//   GS_CHANNEL  -> Kanäle: KanalID;ModulID;Datentyp (TTX_DATA-Zahl);Bezeichnung
//   GW          -> Grenzwerte: KanalID;Wert (invariant);Richtung "<" oder ">";Priorität (PrioMap);Verzögerung s
//   SUBSYS      -> Subsysteme: SubsysID;Repeater plus;Repeater minus;TLS-Format
//   GS_REPEATER -> Repeater: RepeaterID;Name;SubsysID
//   IP          -> Istwertpakete: IpID;Bezeichnung;Port;Konfigurationsport;Zeitstempel (dd.MM.yyyy HH:mm:ss, UTC)
//   SEND <sn>;<PTYPE>;<wp>;<bp> -> null oder mehr Zeilen "TEL <telegramm hex>" (Funktelegramme, z.B. eRDLOG),
//                  dann "OK[;w1;w2...]" | "BUSY" (Rechner beschäftigt) | "ERR"
//   KanalID = Seriennummer * 100 + Kanalnummer; Kanalnummer < 90 = Datentyp, 90..95 = Signalqualität,
//   Übertragungsqualität, Batteriezustand des Moduls, Sendestärke, Fehlerstatus, direkt empfangene Module
//   des Repeaters (globale Warnungen).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    /// <summary>
    /// One instance per program, reached through Global.lvr. It keeps one LvrObj per site, one FTP
    /// timer and one IP-table timer per LvrObj, and a queue of downloaded daily logs. Timer
    /// callbacks run on pool threads and only enqueue data. InsertCsvData, called from the main
    /// window, turns the queued text into measurements and advances LVRPollDoneDate.
    /// </summary>
    public class Class_LVR
    {
        public enum Condition { failed, successful, completed, locked, asyncRequested }
        public enum MaschinenTypen { Delta2000 }
        public enum CsvDataAccess { Read, Write }

        public class PollCountChanged_EventArgs : EventArgs
        {
            public int pollCount;
            public bool poll;
            public PollCountChanged_EventArgs(int pollCount)
            {
                this.pollCount = pollCount;
                // poll is true whenever at least one site has a running timer.
                poll = pollCount > 0;
            }
        }

        /// <summary>Istwertpakete des Rechners mit ihren Zeitstempeln.</summary>
        public class IpTable
        {
            private readonly Dictionary<ulong, DateTime> zeitstempel = new Dictionary<ulong, DateTime>();
            public IpTable(string[][] zeilen)
            {
                foreach (string[] z in zeilen)
                    if (z.Length > 4 && ulong.TryParse(z[0], out ulong id)
                        && DateTime.TryParseExact(z[4], "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime t))
                        zeitstempel[id] = t;
            }
            public DateTime Zeitstempel(ulong ipId)
            {
                // An unknown id yields DateTime.MinValue.
                return zeitstempel.TryGetValue(ipId, out DateTime t) ? t : DateTime.MinValue;
            }
        }

        /// <summary>
        /// Static and shared by all instances. When false, CheckPollCount stops every timer, and
        /// timer ticks return at once.
        /// </summary>
        private static bool online = true;
        /// <summary>
        /// Number of sites that had at least one running timer at the last CheckPollCount; the
        /// event fires only when this number changes.
        /// </summary>
        private static int pollCount;
        public static event EventHandler<PollCountChanged_EventArgs> PollCountChanged;

        /// <summary>
        /// Key is project name plus site id (see Schlüssel). The timer dictionaries are also
        /// changed only while this dictionary is locked.
        /// </summary>
        private readonly Dictionary<string, LvrObj> abfrage = new Dictionary<string, LvrObj>();
        private readonly Dictionary<LvrObj, System.Threading.Timer> ftpTimer = new Dictionary<LvrObj, System.Threading.Timer>();
        private readonly Dictionary<LvrObj, System.Threading.Timer> ipTimer = new Dictionary<LvrObj, System.Threading.Timer>();
        /// <summary>
        /// Filled by polling threads with one entry per downloaded daily log and drained with
        /// CsvData(Read). Access locks on the queue.
        /// </summary>
        private readonly Queue<CsvInsertData> csvQueue = new Queue<CsvInsertData>();

        /// <summary>FTP-Zugriff steht zur Verfügung.</summary>
        public bool InitOK { get; }

        public Class_LVR()
        {
            // WebRequest.Create only builds the request object and opens no connection, so this
            // just checks that the ftp scheme is supported. On an exception InitOK stays false.
            try { InitOK = WebRequest.Create("ftp://127.0.0.1/") is FtpWebRequest; }
            catch (Exception ex) { Global.Debug(ex, Global.DebugRegion.None); }
        }

        /// <summary>Empfängerbetrieb: ohne ihn ruhen alle Abfragen.</summary>
        public static bool Online
        {
            get { return online; }
            // Re-evaluates every timer at once, so going offline stops polling and going online
            // restarts it.
            set { online = value; Global.lvr?.CheckPollCount(); }
        }

        public static int PollCount { get { return pollCount; } }

        public List<LvrObj> AbfrageListe
        {
            get { lock (abfrage) return abfrage.Values.ToList(); }
        }

        private static string Schlüssel(Class_Standort s)
        {
            // Two sites with the same id in different projects therefore get different keys.
            return s.Projekt.Bezeichnung + s.ID;
        }

        private LvrObj Finde(Class_Standort s)
        {
            lock (abfrage)
                return s?.Projekt != null && abfrage.TryGetValue(Schlüssel(s), out LvrObj o) ? o : null;
        }

        #region Abfrageliste

        public void AddOrUpdate(Class_Standort s)
        {
            try
            {
                // Sites without a project or receiver are ignored, because the key and the export
                // folder both need them.
                if (s?.Projekt == null || s.Receiver == null) return;
                AddOrUpdate(s, s.LVRPollzyklus, s.FtpUser, s.FtpPassword, (ushort)s.LVRsqlConfigPort, s.LVRMaschinenTyp, s.Receiver.CsvExportFolder, s.Receiver.ModuleAutoDefine);
            }
            catch (Exception ex) { Global.Debug(ex, Global.DebugRegion.None); }
        }

        public void AddOrUpdate(Class_Standort s, uint pollzyklus, string user, string passwort, ushort configPort, MaschinenTypen typ, string exportFolder, bool moduleAutoDefine)
        {
            LvrObj o;
            lock (abfrage)
            {
                if (!abfrage.TryGetValue(Schlüssel(s), out o))
                {
                    // Only a new entry takes the receiver's LVRPollIpTable as its initial IP-poll
                    // flag. Existing entries are updated in place, so their IP flag, counters and
                    // poll state are kept.
                    o = new LvrObj(s, pollzyklus, user, passwort, configPort, typ, s.Receiver.LVRPollIpTable, exportFolder, moduleAutoDefine);
                    abfrage[Schlüssel(s)] = o;
                }
                o.standort = s;
                o.FtpPollzyklus = pollzyklus;
                o.FtpUser = user;
                o.FtpPassword = passwort;
                o.ConfigPort = configPort;
                o.Maschinentyp = typ;
                o.CsvExportFolder = exportFolder;
                o.ModuleAutoDefine = moduleAutoDefine;
                // Clears a stop left by StopAll, so editing a site makes it pollable again.
                o.Break = false;
                // Disposes the FTP timer so that CheckPollCount recreates it with the possibly
                // changed cycle; Zeitgeber never changes the period of a running timer.
                Zeitgeber(ftpTimer, o, false, 0, null);
            }
            CheckPollCount();
        }

        public void Remove(Class_Projekt projekt)
        {
            lock (abfrage)
                foreach (var eintrag in abfrage.Where(e => e.Value.standort.Projekt == projekt).ToList())
                {
                    // Break is set before the timers go, so a Poll already running stops before
                    // its next file.
                    eintrag.Value.Break = true;
                    Zeitgeber(ftpTimer, eintrag.Value, false, 0, null);
                    Zeitgeber(ipTimer, eintrag.Value, false, 0, null);
                    abfrage.Remove(eintrag.Key);
                }
            CheckPollCount();
        }

        /// <summary>Startet/stoppt die Abfragezeitgeber nach Projekt-, Empfänger- und Standortzustand und meldet die Zahl der Abfragen.</summary>
        public void CheckPollCount()
        {
            int n = 0;
            lock (abfrage)
                foreach (LvrObj o in abfrage.Values)
                {
                    bool bereit;
                    // Property access on the site may throw, for example while it is being
                    // removed; any exception counts as not ready.
                    try { bereit = online && !o.Break && o.Active && o.Url != ""; }
                    catch { bereit = false; }
                    bool ftp = bereit && o.FtpPollzyklus > 0, ip = bereit && o.IpTablePoll;
                    // FTP period in ms from the cycle in minutes, e.g. 15 gives 900000. A cycle of
                    // 0 disables FTP polling while the IP-table poll can still run.
                    Zeitgeber(ftpTimer, o, ftp, o.FtpPollzyklus * 60000L, FtpTick);
                    Zeitgeber(ipTimer, o, ip, 60000, IpTick);
                    if (ftp || ip) n++;
                }
            if (n != pollCount)
            {
                pollCount = n;
                PollCountChanged?.Invoke(this, new PollCountChanged_EventArgs(n));
            }
        }

        private static void Zeitgeber(Dictionary<LvrObj, System.Threading.Timer> liste, LvrObj o, bool an, long periode, TimerCallback tick)
        {
            // Callers must hold the abfrage lock, because these dictionaries are not locked
            // themselves.
            liste.TryGetValue(o, out System.Threading.Timer t);
            if (!an && t != null)
            {
                t.Dispose();
                liste.Remove(o);
            }
            else if (an && t == null)
                liste[o] = new System.Threading.Timer(tick, o, 15000, periode);
        }

        public bool PollConfigurated(Class_Standort s)
        {
            LvrObj o = Finde(s);
            return o != null && o.Url != "";
        }

        public void SetIpPoll(Class_Standort s, bool on)
        {
            try
            {
                if (Finde(s) == null) AddOrUpdate(s);
                LvrObj o = Finde(s);
                if (o == null) return;
                o.IpTablePoll = on;
                // Called with the whole list under the same lock that guards the timers.
                lock (abfrage) LvrObj.IpTableTimeStampChangedReset(s, abfrage);
                CheckPollCount();
            }
            catch (Exception ex) { Global.Debug(ex, Global.DebugRegion.None); }
        }

        public bool IsIpPolling(Class_Standort s)
        {
            LvrObj o = Finde(s);
            // True only if the flag is set and CheckPollCount actually started the timer, which
            // also needs online mode and an active site.
            lock (abfrage) return o != null && o.IpTablePoll && ipTimer.ContainsKey(o);
        }

        public bool ResetPollDate(Class_Standort s)
        {
            LvrObj o = Finde(s);
            if (o == null) return false;
            // With MinValue the next Poll fetches every log on the device and InsertCsvData takes
            // every row again. dirtyDone makes SavePollDoneDate persist the reset.
            s.LVRPollDoneDate = DateTime.MinValue;
            o.dirtyDone = true;
            return true;
        }

        public void SavePollDoneDate()
        {
            // Works on a copy of the list, so no lock is held while the sites save themselves.
            foreach (LvrObj o in AbfrageListe.Where(x => x.dirtyDone))
            {
                o.standort.Save("PollDoneDate", o.standort.LVRPollDoneDate);
                o.dirtyDone = false;
            }
        }

        public void StopAll()
        {
            List<LvrObj> liste;
            lock (abfrage)
            {
                liste = abfrage.Values.ToList();
                foreach (LvrObj o in liste)
                {
                    o.Break = true;
                    Zeitgeber(ftpTimer, o, false, 0, null);
                    Zeitgeber(ipTimer, o, false, 0, null);
                }
            }
            // Waits up to 100 x 100 ms = 10 s for running polls to end; after that it continues
            // regardless.
            for (int i = 0; i < 100 && liste.Any(o => !o.AllStoped); i++) Thread.Sleep(100);
            // Every entry now has Break set, so the count drops to 0 and listeners are told.
            CheckPollCount();
        }

        #endregion

        #region FTP

        private static string FtpBasis(LvrObj o)
        {
            return "ftp://" + o.Url + ":" + o.FtpPort + "/";
        }

        private static FtpWebRequest FtpAnfrage(string url, string methode, string user, string passwort)
        {
            var r = (FtpWebRequest)WebRequest.Create(url);
            r.Method = methode;
            r.Credentials = new NetworkCredential(user, passwort);
            r.UseBinary = true;
            r.UsePassive = true;
            // Each request opens its own control connection. Requests fail after 20 s without a
            // response.
            r.KeepAlive = false;
            r.Proxy = null;
            r.Timeout = 20000;
            return r;
        }

        /// <summary>Inhalt der Datei, "" bei leerer Datei, null bei Fehler.</summary>
        private static string FtpLaden(string url, string user, string passwort)
        {
            try
            {
                using (var antwort = FtpAnfrage(url, WebRequestMethods.Ftp.DownloadFile, user, passwort).GetResponse())
                using (var r = new StreamReader(antwort.GetResponseStream(), Encoding.UTF8))
                    return r.ReadToEnd();
            }
            catch (Exception ex)
            {
                Global.Debug("LVR FTP " + url + ": " + ex.Message, Global.DebugRegion.None);
                return null;
            }
        }

        private static List<string> FtpListe(string url, string user, string passwort)
        {
            try
            {
                using (var antwort = FtpAnfrage(url, WebRequestMethods.Ftp.ListDirectory, user, passwort).GetResponse())
                using (var r = new StreamReader(antwort.GetResponseStream()))
                    return r.ReadToEnd().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Substring(n.LastIndexOf('/') + 1)).ToList();
            }
            catch (Exception ex)
            {
                Global.Debug("LVR FTP " + url + ": " + ex.Message, Global.DebugRegion.None);
                return null;
            }
        }

        /// <summary>Tageslogs des Rechners, sortiert, mit Datum.</summary>
        private static IEnumerable<KeyValuePair<string, DateTime>> Tageslogs(List<string> namen)
        {
            foreach (string n in namen.OrderBy(x => x))
                if (n.Length == 12 && n.StartsWith("cs", StringComparison.OrdinalIgnoreCase) && n.EndsWith(".csv", StringComparison.OrdinalIgnoreCase)
                    && DateTime.TryParseExact(n.Substring(2, 6), "yyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime tag))
                    yield return new KeyValuePair<string, DateTime>(n, tag);
        }

        public static string DownloadIni(Class_Standort s, string fileName)
        {
            // Uses the receiver's parent address and port rather than the registered entry, so it
            // works for sites that have none. Failure yields "".
            return FtpLaden("ftp://" + s.Receiver.ParentDeltaUrl + ":" + s.Receiver.ParentFtpPort + "/" + fileName, s.FtpUser, s.FtpPassword) ?? "";
        }

        private void FtpTick(object state)
        {
            Poll((LvrObj)state, false);
        }

        /// <summary>Sofortige Abfrage der Tageslogs des Standorts (auch außerhalb des Zyklus).</summary>
        public void DoFtpPoll(Class_Standort s)
        {
            if (Finde(s) == null) AddOrUpdate(s);
            LvrObj o = Finde(s);
            if (o != null) Poll(o, true);
        }

        private void Poll(LvrObj o, bool sofort)
        {
            lock (o)
            {
                // The check and the flag are set under the entry's lock, so a second call while a
                // poll runs returns at once. An immediate poll ignores online mode and the active
                // flag, but not Break.
                if (o.isAktive || o.Break || (!sofort && (!online || !o.Active))) return;
                o.isAktive = true;
            }
            try
            {
                string basis = FtpBasis(o);
                List<string> namen = FtpListe(basis + "LOG/", o.FtpUser, o.FtpPassword);
                if (namen == null)
                {
                    // The listing failed and nothing was fetched.
                    o.FailLogPollCounter++;
                    return;
                }
                // The day of the last taken row is included, because its log may have gained later
                // rows since then.
                DateTime ab = o.standort.LVRPollDoneDate.Date;
                bool fehler = false;
                foreach (var log in Tageslogs(namen).Where(l => l.Value >= ab))
                {
                    if (o.Break) break;
                    string text = FtpLaden(basis + "LOG/" + log.Key, o.FtpUser, o.FtpPassword);
                    if (text == null) { fehler = true; continue; }
                    if (text == "") continue;
                    // The export copy is optional; a write error is logged and the file is still
                    // queued.
                    if (o.CsvExportFolder != "")
                        try { File.WriteAllText(Path.Combine(o.CsvExportFolder, log.Key), text); }
                        catch (Exception ex) { Global.Debug(ex, Global.DebugRegion.None); }
                    CsvInsertData d = new CsvInsertData(text, log.Value, o);
                    // Only queued here. LVRPollDoneDate moves on in InsertCsvData, so until the
                    // queue is drained a later poll fetches the same files again; the timestamp
                    // check there drops rows already taken.
                    CsvData(ref d, CsvDataAccess.Write);
                }
                // The fail counter is reset only when every file downloaded; one failure raises it
                // even though other files were queued.
                o.FailLogPollCounter = fehler ? o.FailLogPollCounter + 1 : 0;
                o.FtpPollTime = DateTime.Now;
            }
            catch (Exception ex)
            {
                o.FailLogPollCounter++;
                Global.Debug(ex, Global.DebugRegion.None);
            }
            finally
            {
                // Cleared even after an exception, so the next tick can poll again.
                o.isAktive = false;
            }
        }

        /// <summary>Löscht die Tageslogs auf dem Rechner: alle oder nur die schon übernommenen (vor LVRPollDoneDate).</summary>
        public void DeleteCsvLog(Class_Standort s, bool alle)
        {
            if (Finde(s) == null) AddOrUpdate(s);
            LvrObj o = Finde(s);
            if (o == null) return;
            string basis = FtpBasis(o) + "LOG/";
            List<string> namen = FtpListe(basis, o.FtpUser, o.FtpPassword);
            if (namen == null)
            {
                MessageBox.Show(language.Form_LogIt_FTP_Fehler, language.Class_LVR_Kommunikationsfehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Without alle, only logs from days before LVRPollDoneDate's day are deleted, so
            // today's partly taken log stays on the device.
            foreach (var log in Tageslogs(namen).Where(l => alle || l.Value < s.LVRPollDoneDate.Date))
                s.TTR.FtpDelete(basis + log.Key, o.FtpUser, o.FtpPassword);
        }

        #endregion

        #region CSV-Warteschlange

        public bool HasData
        {
            get { lock (csvQueue) return csvQueue.Count > 0; }
        }

        public void CsvData(ref CsvInsertData data, CsvDataAccess access)
        {
            lock (csvQueue)
                if (access == CsvDataAccess.Write)
                    csvQueue.Enqueue(data);
                else
                    data = csvQueue.Count > 0 ? csvQueue.Dequeue() : null;
        }

        /// <summary>Übernimmt die Zeilen eines Tageslogs (UI-Thread) und rückt LVRPollDoneDate vor.</summary>
        public void InsertCsvData(string[] lines, DateTime fileDate, LvrObj poll, ref List<Class_RealerMesskanal> affectedChannels)
        {
            Form_LogIt main = Global.Form_LogIt;
            Class_Standort s = poll.standort;
            // Nothing happens when there is no main window or the site is being removed; the
            // queued entry is then lost.
            if (main == null || s.Removing) return;
            DateTime bisher = s.LVRPollDoneDate, neueste = bisher;
            s.Projekt.PreventDoubleKill = true;
            try
            {
                foreach (string zeile in lines)
                {
                    string[] f = zeile.Split(',');
                    uint sn;
                    // Example row "12:30:00,1.00042,...": the time gives 12:30 on fileDate. The
                    // serial field needs at least 7 characters, a leading digit and five digits
                    // starting at index 2, so 1.00042 gives sn = 1 * 0x10000000 + 42.
                    if (f.Length < 6 || f[1].Length < 7 || !TimeSpan.TryParse(f[0], CultureInfo.InvariantCulture, out TimeSpan zeit)) continue;
                    try { sn = uint.Parse(f[1].Substring(0, 1)) * 0x10000000 + uint.Parse(f[1].Substring(2, 5)); }
                    catch { continue; }
                    DateTime t = fileDate.Date + zeit;
                    // Rows at or before the last taken time are skipped, which makes re-fetched
                    // logs harmless. Rows more than 5 minutes ahead of UTC now are rejected too.
                    if (t <= bisher || t > DateTime.UtcNow.AddMinutes(5)) continue;
                    // Modules may be created only when auto-define is on and the module type is
                    // not a mixed-signal module; GetOrBuildModule reports through neu whether it
                    // really built one.
                    bool neu = poll.ModuleAutoDefine && Class_Modul.GetModulTyp(sn) != Class_Modul.MODULTYP.MIXEDSIGNALMODUL;
                    Class_Modul m = Class_Modul.GetOrBuildModule(main, sn, ref neu, s.Projekt.Bezeichnung, s.Bezeichnung);
                    if (m == null) continue;
                    if (neu)
                    {
                        m.Text = m.Bezeichnung = m.Name = Class_Modul.SeriennummerToString(sn);
                        m.Save();
                    }
                    // The high-water mark advances only for rows the module accepted.
                    if (m.AddSpeicherkartenMesswert(t, f, ref affectedChannels) && t > neueste) neueste = t;
                }
            }
            finally { s.Projekt.PreventDoubleKill = false; }
            // LVRPollDoneDate only ever moves forward here; dirtyDone marks it for
            // SavePollDoneDate.
            if (neueste > bisher)
            {
                s.LVRPollDoneDate = neueste;
                poll.dirtyDone = true;
            }
        }

        #endregion

        #region Konfigurationsport

        /// <summary>Eine Anfrage an den Konfigurationsport; die Antwortzeilen ohne "END", null bei Fehler.</summary>
        private static List<string> Anfrage(string ip, ushort port, string befehl)
        {
            try
            {
                using (var c = new TcpClient())
                {
                    // Waits at most 5 s for the connection, then 20 s for each read. The client is
                    // disposed on every path.
                    if (!c.ConnectAsync(ip, port).Wait(5000)) throw new TimeoutException("connect");
                    c.ReceiveTimeout = 20000;
                    NetworkStream ns = c.GetStream();
                    byte[] b = Encoding.UTF8.GetBytes(befehl + "\r\n");
                    ns.Write(b, 0, b.Length);
                    var r = new StreamReader(ns, new UTF8Encoding(false));
                    var zeilen = new List<string>();
                    for (string z; (z = r.ReadLine()) != null;)
                    {
                        // Only the terminating line ends the reply. If the device closes the
                        // connection without it, the exception below turns the whole reply into
                        // null.
                        if (z == "END") return zeilen;
                        zeilen.Add(z);
                    }
                    throw new IOException("END missing");
                }
            }
            catch (Exception ex)
            {
                Global.Debug("LVR " + ip + ":" + port + " " + befehl + ": " + ex.Message, Global.DebugRegion.None);
                return null;
            }
        }

        private static string[][] Tabelle(string ip, ushort port, string name)
        {
            // Drops empty lines and splits the rest into fields. The Read* wrappers turn failure
            // into an empty table, so their callers cannot tell failure from a table without rows.
            return Anfrage(ip, port, name)?.Where(z => z != "").Select(z => z.Split(';')).ToArray();
        }

        public static string[][] ReadGS_Channel(string ip, ushort port) { return Tabelle(ip, port, "GS_CHANNEL") ?? new string[0][]; }
        public static string[][] ReadGW(string ip, ushort port) { return Tabelle(ip, port, "GW") ?? new string[0][]; }
        public static string[][] ReadSubSys(string ip, ushort port) { return Tabelle(ip, port, "SUBSYS") ?? new string[0][]; }
        public static string[][] ReadGS_Repeater(string ip, ushort port) { return Tabelle(ip, port, "GS_REPEATER") ?? new string[0][]; }
        public static string[][] ReadIP(string ip, ushort port) { return Tabelle(ip, port, "IP") ?? new string[0][]; }

        /// <summary>Liest die Modultabelle und zeigt sie zur Bestätigung an.</summary>
        public DialogResult ShowConfig(string ip, ushort port, out string[][] rows)
        {
            // Calls Tabelle directly so that a failed read can be told apart from an empty module
            // table.
            rows = Tabelle(ip, port, "GS");
            if (rows == null)
            {
                rows = new string[0][];
                MessageBox.Show(language.Class_LVR_einlesen_fehlgeschlagen, language.Class_LVR_Kommunikationsfehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return DialogResult.Cancel;
            }
            using (var f = new Form { Text = language.Form_LogIt_Delta_Rechner + " " + ip, Width = 640, Height = 420, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false })
            {
                var liste = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true };
                // One list entry per row, fields joined by "; ", for display only; the rows
                // returned are the unchanged table.
                liste.Items.AddRange(rows.Select(z => (object)string.Join("; ", z)).ToArray());
                var ok = new Button { Text = language.Form_LvrKonfigurieren_Übernehmen, DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                var abbruch = new Button { Text = language.Form_LogIt_Abbruch, DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
                f.Controls.Add(liste);
                f.Controls.Add(ok);
                f.Controls.Add(abbruch);
                f.AcceptButton = ok;
                f.CancelButton = abbruch;
                // Modal to the main window. Enter and Escape map to OK and Cancel.
                return f.ShowDialog(Global.Form_LogIt);
            }
        }

        private void IpTick(object state)
        {
            var o = (LvrObj)state;
            // Runs every minute on a timer thread and repeats the readiness checks, because the
            // timer may fire once more after a state change.
            if (!online || o.Break || !o.Active) return;
            string[][] zeilen = Tabelle(o.Url, o.ConfigPort, "IP");
            if (zeilen == null)
            {
                o.FailIpPollCounter++;
                return;
            }
            // Any readable answer, even an empty one, resets the fail counter.
            o.FailIpPollCounter = 0;
            var tabelle = new IpTable(zeilen);
            bool geändert = false;
            foreach (string[] z in zeilen)
                if (ulong.TryParse(z[0], out ulong id) && o.IpTableTimeStampChanged(tabelle, id, out DateTime zeit))
                    geändert = true;
            // A changed timestamp triggers a regular FTP poll at once, within this timer callback,
            // instead of waiting for the FTP cycle.
            if (geändert) Poll(o, false);
        }

        #endregion

        #region Modulbefehle

        /// <summary>Modulbefehl über den Rechner des Standorts; daten = Antwortworte.</summary>
        private Condition Senden(Class_Standort s, Class_TTP.PTYPE ptype, uint serial, ushort wp, byte bp, out ushort[] daten)
        {
            daten = new ushort[0];
            // Only sites with a Delta receiver and a parent address can send; otherwise the result
            // is failed without any network traffic.
            if (!online || s == null || s.ReceiverTyp != Class_Standort.ReceiverType.DELTA || s.Receiver.ParentDeltaUrl == "")
                return Condition.failed;
            LvrObj o = Finde(s);
            // Uses the registered entry's config port if there is one, else the site's own
            // setting. Example command: "SEND 42;<type number>;7;1".
            List<string> antwort = Anfrage(s.Receiver.ParentDeltaUrl, o?.ConfigPort ?? (ushort)s.LVRsqlConfigPort, "SEND " + serial + ";" + (int)ptype + ";" + wp + ";" + bp);
            if (antwort == null) return Condition.failed;
            foreach (string z in antwort)
            {
                // Radio telegrams come before the status line and are passed on as received
                // messages, so their readers handle them as if they came from the local receiver.
                if (z.StartsWith("TEL "))
                    Global.Ttp_MessageReceived(this, new MessageReceived_EventArgs(Class_TTP.Hex2Bytes(z.Substring(4)), 0, 0));
                else if (z == "BUSY")
                    return Condition.locked;
                else if (z == "OK" || z.StartsWith("OK;"))
                {
                    // Example: "OK;5;7" gives daten {5, 7}; a plain "OK" gives an empty array. The
                    // first status line decides the result.
                    daten = z.Split(';').Skip(1).Select(ushort.Parse).ToArray();
                    return Condition.successful;
                }
            }
            // ERR, an unknown last line or a reply with only TEL lines all end as failed.
            return Condition.failed;
        }

        public Condition RemoteSend(Class_Standort s, Class_TTP.PTYPE ptype, uint serial, ushort wp, byte bp)
        {
            return Senden(s, ptype, serial, wp, bp, out ushort[] daten);
        }

        public bool RemoteSend(Class_Standort s, Class_TTP.PTYPE ptype, uint serial, ref ushort wp, byte bp)
        {
            if (Senden(s, ptype, serial, wp, bp, out ushort[] daten) != Condition.successful) return false;
            // On success wp takes the first answer word if there is one; otherwise it keeps the
            // value sent.
            if (daten.Length > 0) wp = daten[0];
            return true;
        }

        public bool ReadParameter(Class_Standort s, ushort wp, byte bp, out ushort value, ref uint serial)
        {
            bool ok = Senden(s, Class_TTP.PTYPE.ecNVR, serial, wp, bp, out ushort[] daten) == Condition.successful && daten.Length > 0;
            // value is 0 whenever the read fails or the answer has no words.
            value = ok ? daten[0] : (ushort)0;
            return ok;
        }

        public bool WriteParameter(Class_Standort s, ushort wp, byte bp, uint serial)
        {
            // Writing counts only when the first answer word echoes the written value.
            return Senden(s, Class_TTP.PTYPE.ecNVW, serial, wp, bp, out ushort[] daten) == Condition.successful && daten.Length > 0 && daten[0] == wp;
        }

        public bool SetOPRMode(Class_Standort s, ushort wp, byte bp, ref uint serial)
        {
            return Senden(s, Class_TTP.PTYPE.ecOPR, serial, wp, bp, out ushort[] daten) == Condition.successful;
        }

        public bool ReadFirmwareVersionModul(Class_Standort s, ref uint serial, out string version, out bool logging)
        {
            version = "unknown";
            logging = false;
            if (Senden(s, Class_TTP.PTYPE.ecVER, serial, 0, 0, out ushort[] daten) != Condition.successful || daten.Length == 0) return false;
            // High byte, then low byte: a first word of 0x0203 gives "2.3".
            version = (daten[0] >> 8) + "." + (daten[0] & 255);
            // Logging is reported only when a second word is present and equals 0.
            logging = daten.Length > 1 && daten[1] == 0;
            return true;
        }

        #endregion

        #region Tabellen auswerten

        public static MaschinenTypen String2Maschinentyp(string s)
        {
            // The parse is case-sensitive; any other text falls back to Delta2000.
            return Enum.TryParse(s, out MaschinenTypen typ) ? typ : MaschinenTypen.Delta2000;
        }

        /// <summary>Wert eines Schlüssels im ini-Text; Abschnitt "" = Schlüssel vor dem ersten Abschnitt.</summary>
        public static string GetIniAttribut(string ini, string section, string key)
        {
            string abschnitt = "";
            // Lines are trimmed, and section and key match case-insensitively. Example:
            // "a=1\n[X]\nb = 2" with section "x" and key "B" returns "2"; section "" and key "a"
            // return "1".
            foreach (string roh in (ini ?? "").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string z = roh.Trim();
                if (z.StartsWith("[") && z.EndsWith("]"))
                    abschnitt = z.Substring(1, z.Length - 2).Trim();
                else if (z.Contains("=") && string.Compare(abschnitt, section, true) == 0
                    && string.Compare(z.Substring(0, z.IndexOf('=')).Trim(), key, true) == 0)
                    return z.Substring(z.IndexOf('=') + 1).Trim();
            }
            // The first match wins; a missing key returns "".
            return "";
        }

        /// <summary>
        /// Index i holds the name of channel number 90 + i, in the order the channel-id scheme
        /// defines.
        /// </summary>
        private static readonly string[] Statuskanäle =
        {
            "Signalqualität Modul", "Übertragungsqualität Modul", "Batteriezustand Modul",
            "Sendestärke Repeater", "Fehlerstatus Repeater", "Anzahl direkt empfangener Module"
        };

        /// <summary>Bezeichnung eines Kanals des Rechners aus seiner KanalID (Seriennummer * 100 + Kanalnummer).</summary>
        public static string GetBezeichnung(ulong id)
        {
            int kanal = (int)(id % 100);
            // Example: id 1234592 gives channel 92, "Batteriezustand Modul", followed by the text
            // of serial 12345. Numbers below 90 or above 95 are shown as the TTX_DATA name.
            string name = kanal >= 90 && kanal < 90 + Statuskanäle.Length ? Statuskanäle[kanal - 90] : ((Class_TTP.TTX_DATA)kanal).ToString();
            return name + " " + Class_Modul.SeriennummerToString((uint)(id / 100));
        }

        /// <summary>Zerlegt den Pfad (Feld 1) einer Modulzeile in Projekt, Standort und Modulbezeichnung.</summary>
        public static void SplitModulPath(string[] row, out string projekt, out string standort, out string db)
        {
            // Accepts backslash or slash. Missing parts become "", so "P\S" gives project P, site
            // S and an empty module name.
            string[] p = row.Length > 1 ? row[1].Split('\\', '/') : new string[0];
            projekt = p.Length > 0 ? p[0].Trim() : "";
            standort = p.Length > 1 ? p[1].Trim() : "";
            db = p.Length > 2 ? p[2].Trim() : "";
        }

        public static void GetRepeaterInfo(uint repeaterId, string[][] sub, string[][] gsr, out uint minus, out uint plus, out int tlsFormat)
        {
            minus = 0;
            // These defaults hold when the repeater or its subsystem is not found. Once the rows
            // are found, a field that fails to parse sets its output to 0.
            plus = 1;
            tlsFormat = 15;
            string[] r = gsr.FirstOrDefault(z => z.Length > 2 && z[0] == repeaterId.ToString());
            // Field 2 of the repeater row is the subsystem id. In the subsystem row, field 1 is
            // the plus repeater, field 2 the minus repeater and field 3 the TLS format.
            string[] s = r == null ? null : sub.FirstOrDefault(z => z.Length > 3 && z[0] == r[2]);
            if (s == null) return;
            uint.TryParse(s[1], out plus);
            uint.TryParse(s[2], out minus);
            int.TryParse(s[3], out tlsFormat);
        }

        public static void GetRepeaterConfig(string[][] ipTable, out ushort port, out ushort configPort)
        {
            port = 0;
            configPort = 24;
            // Only the first row with at least four fields counts; fields 2 and 3 are the packet
            // port and config port. Without one, the defaults 0 and 24 stay.
            string[] z = ipTable.FirstOrDefault(x => x.Length > 3);
            if (z == null) return;
            ushort.TryParse(z[2], out port);
            ushort.TryParse(z[3], out configPort);
        }

        /// <summary>Übernimmt Kanalbezeichnungen und Grenzwerte des Rechners für das Modul der Zeile.</summary>
        public static void ConfigNode(string[][] gs, string[][] gw, string[] row, Class_Modul m)
        {
            // Channel rows whose module id (field 1) equals the module row's id (field 0); field 2
            // picks the matching channel of the module by data type.
            foreach (string[] k in gs.Where(z => z.Length > 3 && z[1] == row[0]))
            {
                if (!int.TryParse(k[2], out int typ)) continue;
                Class_RealerMesskanal kanal = m.GetRealenMesskanal((Class_TTP.TTX_DATA)typ);
                if (kanal == null) continue;
                if (k[3] != "") kanal.Bezeichnung = k[3];
                foreach (string[] g in gw.Where(z => z.Length > 4 && z[0] == k[0]))
                {
                    // The device priority is mapped to an alarm type. Limits are skipped when the
                    // channel has no alarm of that type or the value is not an invariant-culture
                    // number.
                    AlarmTyp alarmTyp = ushort.TryParse(g[3], out ushort prio) ? Alarm.LvrGwPrio2Typ(prio) : AlarmTyp.Unknown;
                    if (!kanal.alarmList.ContainsKey(alarmTyp) || !double.TryParse(g[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double wert)) continue;
                    Alarm alarm = kanal.alarmList[alarmTyp];
                    // "<" sets the lower limit; any other direction sets the upper limit.
                    if (g[2] == "<") alarm.MinGrenzwert = wert; else alarm.MaxGrenzwert = wert;
                    // Seconds become whole minutes by integer division, e.g. 90 s gives 1.
                    if (int.TryParse(g[4], out int sekunden)) alarm.Verzögerung = sekunden / 60;
                    alarm.Active = true;
                }
                // Saved for every matched channel, even when no limit row applied.
                kanal.Save();
                kanal.alarmList.Save();
            }
        }

        #endregion
    }
}
