using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using ADODB;
using System.IO;
using System.Linq;
using static Seldarel.AlnoNex.Report;
using System.Drawing;
using System.Security;
using System.Xml.Serialization;
using static Seldarel.AlnoNex.Class_TTP;
using System.Threading;
using System.Net.Mail;

namespace Seldarel.AlnoNex
{
#pragma warning disable CS1591 // Fehlendes XML-Kommentar für öffentlich sichtbaren Typ oder Element
    /// <summary>
    /// Diese Klasse beschreibt das Projekt in LogIt, welches immer den gesamten LogIt Inhalt abdeckt, unabhängig vom Inhalt der aktuellen Datenbank
    /// </summary>
    public class Class_Projekt : TreeNode, IDisposable
    {
        #region private Variable

        const string KEY_ALARM_CONFIG = "Alarm_Plan";
        private readonly System.Threading.Timer checkDoublesTimer;
        private DateTime lastDoubleCheck = DateTime.MinValue;
        private Global.Tribool mActive = Global.Tribool.Unknown;
        public bool PreventDoubleKill = false;
        private byte preventDoubleKillResetCounter = 0;
        private bool disposed = false;

        public ADODB.Connection Datenbank = new ADODB.ConnectionClass();
        public bool Ausgelagert { get; private set; }
        public string Bezeichnung = "";
        public Class_Projekt.Class_Alarm_Mailing Alarm_Mailing;
        /// <summary>
        /// Zeitplan der Alarmmeldungen
        /// </summary>
        public Class_Zeitplan AlarmActivePlan = new Class_Zeitplan();

        #endregion
        #region Class methods

        /// <summary>
        /// Initialisiert das Klassenobjekt, aber erstellt noch keine Datenbank!
        /// </summary>
        /// <param name="Bezeichnung">Der Name des LogIt-Projekts</param>
        /// <param name="silent">Gibt an ob Hinweismeldungen unterdrückt werden sollen</param>
        public Class_Projekt(string Bezeichnung, bool silent = true) : base(Bezeichnung)
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = Global.LogItCulture;
            this.Name = Bezeichnung;
            this.Bezeichnung = Bezeichnung;

            DB.DbOpen(Datenbank, Bezeichnung); // Datenbank wird aber noch nicht erstellt!

            if ((Ausgelagert = CheckAusgelagert(silent)))
            {
                return;
            }

            {
                Random random = new Random();
                int deleteOlderDateMS = random.Next(60 * 1000, 120 * 1000);
                deleteOlderDataTimer = new System.Threading.Timer(DeleteOlderDataTimer_Tick, null, deleteOlderDateMS, System.Threading.Timeout.Infinite);
                checkDoublesTimer = new System.Threading.Timer(CheckDoublesTimer_Tick, null, random.Next(deleteOlderDateMS + 120 * 1000, deleteOlderDateMS + 300 * 1000), 30 * 60 * 1000);
            }

            Class_Alarm_Mailing.Deserialize(this);

            string temp = DB.DbGetOption(this, KEY_ALARM_CONFIG);
            if (temp != "")
            {
                this.AlarmActivePlan = new Class_Zeitplan(temp);
            }
            avoidWeekTimeTable = new WeekTimeTableList(this, DB.DbGetOption(this, "AssignedWeekTimePlan"));
            if (Bezeichnung == "Upperhouse")
            {
                bodegaTimer = new System.Threading.Timer(BodegaTimer_Tick, null, 10 * 1000, System.Threading.Timeout.Infinite);
            }
        }

        private System.Threading.Timer bodegaTimer;
        #region Bodega (Serial Messages at Upperhouse)

        ~Class_Projekt()
        {
            try
            {
                if ((int)ObjectStateEnum.adStateClosed != Datenbank.State)
                {
                    Datenbank.Close();
                }
            }
            catch { }
            this.Dispose(false);
        }
        internal WeekTimeTableList avoidWeekTimeTable;
        private void SetUpperhouseSerial(bool connect)
        {
            System.Net.Sockets.UdpClient udpClient = new System.Net.Sockets.UdpClient();
            udpClient.Send(new byte[] {
                0,
                connect ? (byte)1 : (byte)0
            }, 2, "localhost", 7676);
        }

        private void BodegaTimer_Tick(object sender)
        {
            long qHour = 0;
            try
            {
                SetUpperhouseSerial(false);
                Thread.Sleep(1000);
                var serial = new OpenNETCF.IO.Ports.SerialPort() { PortName = "COM10" };
                serial.Open();

                long writtenQuater = 0;

                if (!long.TryParse(DB.DbGetOption(Datenbank, "qHour"), out qHour) || qHour == 0)
                {
                    qHour = (long)(DateTime.Now - new DateTime(2000, 1, 1)).TotalSeconds / 900 - 96; // 96 Quater of a Day
                }

                String nowhour = "qHour = " + ((long)(DateTime.Now - new DateTime(2000, 1, 1)).TotalSeconds / 900).ToString();

                serial.WriteLine("FlashReadFrom " + qHour.ToString());
                Global.Debug("Requested flash from " + qHour.ToString(), Global.DebugRegion.None);

                string received = string.Empty;
                DateTime endwait = DateTime.Now.AddSeconds(5d);
                while (DateTime.Now < endwait)
                {
                    Thread.Sleep(250);
                    var read = serial.ReadExisting();
                    if (read.Contains("Flash"))
                    {
                        endwait = DateTime.Now.AddSeconds(1d);
                    }
                    received += read;
                    Global.Debug(read, Global.DebugRegion.None);
                }

                serial.Close();
                serial.Dispose();

                SetUpperhouseSerial(true);

                Class_Standort standortUpperhouse = GetStandort("Upperhouse");
                Class_Modul modulOutside = standortUpperhouse.GetModule("Außen");
                Class_Modul modulPanelloop = standortUpperhouse.GetModule("Frischwasser");
                Class_Modul modulFeedloop = standortUpperhouse.GetModule("Solarwasser");
                Class_Modul modulTap = standortUpperhouse.GetModule("Pool");
                Class_Modul modulHouse = standortUpperhouse.GetModule("Haus");
                Class_Modul modulBattery = standortUpperhouse.GetModule("Batt");
                Class_Modul modulCurrent = standortUpperhouse.GetModule("Panel");
                Class_Modul modulTrafo = standortUpperhouse.GetModule("Laderegler");

                Class_RealerMesskanal[] mks = new Class_RealerMesskanal[] {
                    modulOutside.GetRealenMesskanal("Lufttemperatur"),

                    modulPanelloop.GetRealenMesskanal("Druck"),

                    modulFeedloop.GetRealenMesskanal("Paneltemperatur"),
                    modulFeedloop.GetRealenMesskanal("Tanktemperatur"),
                    modulFeedloop.GetRealenMesskanal("Zapftemperatur"),

                    modulTap.GetRealenMesskanal("Lufttemperatur"),
                    modulTap.GetRealenMesskanal("Wassertemperatur"),

                    modulHouse.GetRealenMesskanal("Lufttemperatur"),

                    modulBattery.GetRealenMesskanal("Strom"),
                    modulBattery.GetRealenMesskanal("Max Strom"),
                    modulBattery.GetRealenMesskanal("Min Strom"),
                    modulBattery.GetRealenMesskanal("Spannung"),
                    modulBattery.GetRealenMesskanal("Max Spannung"),
                    modulBattery.GetRealenMesskanal("Min Spannung"),

                    modulCurrent.GetRealenMesskanal("Strom"),
                    modulCurrent.GetRealenMesskanal("Max Strom"),
                    modulCurrent.GetRealenMesskanal("Min Strom"),

                    modulTrafo.GetRealenMesskanal("Trafo"),
                    modulTap.GetRealenMesskanal("Leistung"),
                    modulTrafo.GetRealenMesskanal("Vernichter")
                };

                var lines = received.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = lines.Length - 1; i >= 0; i--)
                {
                    if (lines[i].StartsWith("Flash qHour = ")
                        && !lines[i].Contains(nowhour)
                        && long.TryParse(lines[i].Substring(14, 7), out qHour))
                    {
                        DateTime timestamp = new DateTime(2000, 1, 1);
                        timestamp = timestamp.AddSeconds((qHour + 1) * 900);
                        timestamp = timestamp.ToUniversalTime();

                        int si = lines[i].IndexOf("page = ");
                        if (si!=-1 && lines[i].Length >= si + 10)
                        {
                            si = lines[i].IndexOf(" ", si + 7);
                            var data = lines[i].Substring(si+1).TrimEnd().Split(' ');
                            for (int k = 0; k < mks.Length && k < data.Length; k++)
                            {
                                int ivalue;
                                if (int.TryParse(data[k], out ivalue) && ivalue!=int.MinValue && mks[k].AddMesswert(ivalue, timestamp, true))
                                {
                                    Global.Form_LogIt.RenewVisibleScreen(mks[k]);
                                }

                            }
                            writtenQuater = qHour;
                        }
                    }
                }

                if(writtenQuater != 0)
                {
                    DB.DbSetOption(Datenbank, "qHour", writtenQuater.ToString());
                    Global.Debug("Berechne virtuelle Kanäle für Upperhouse", Global.DebugRegion.None);
                    foreach (var mk in mks)
                    {
                        mk.Modul.CalculateVirtuals(mk, true);
                        Thread.Sleep(50);
                    }
                    Global.Debug("Berechnung der virtuellen Kanäle für Upperhouse abgeschlossen", Global.DebugRegion.None);
                    Global.Form_LogIt.RenewVisibleScreen(10, false);
                    Global.Form_LogIt.UpdateÜbersicht(standortUpperhouse);
                    Global.Form_LogIt.timer_scrollToEnd.Start();
                }
            }
            catch (Exception ex)
            {
                Global.Debug(ex, Global.DebugRegion.None);
                bodegaTimer.Change(TimeSpan.FromMinutes(2), TimeSpan.FromMilliseconds(-1));
                return;
            }
            finally
            {
                SetUpperhouseSerial(true);
            }

            DateTime now = DateTime.Now;
            long seconds = (long)now.TimeOfDay.TotalSeconds;
            bodegaTimer.Change(TimeSpan.FromSeconds(915 - seconds % 900), TimeSpan.FromMilliseconds(-1));
        }
        #endregion

        private bool CheckAusgelagert(bool silent)
        {
            if (DB.DbGetOption(Datenbank, "Ausgelagert") != bool.TrueString)
            {
                return false;
            }
            Datenbank.Close();
            try
            {
                int i = 0;
                string name;
                do
                {
                    name = DB.Path + @"\" + language.Form_LogIt_Ausgelagert + (i == 0 ? ("") : ("_" + i.ToString())) + "_" + Bezeichnung + ".mdb";
                    ++i;
                } while (File.Exists(name));
                Global.Debug("Rename " + DB.ProjektFileName(Bezeichnung) + " " + name, Global.DebugRegion.None);
                File.Move(DB.ProjektFileName(Bezeichnung), name);
                if (!silent)
                {
                    MessageBox.Show(language.ManipulAusgelagert.Replace("<db>", Bezeichnung),
                        language.ManipulAusgelagertCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                Global.Debug(ex, Global.DebugRegion.None);
            }
            return true;
        }

        public string DbGetOption(string key)
        {
            return DB.DbGetOption(Datenbank, key);
        }
        /// <summary>
        /// Speichert den aktuell vorhandenen AlarmActivePlan in der Datenbank.
        /// </summary>
        /// <returns>Wahr wenn erfolgreich, andernfalls falsch.</returns>
        public bool SaveAlarmActivePlan()
        {
            return DB.DbSetOption(this, Class_Projekt.KEY_ALARM_CONFIG, this.AlarmActivePlan.ConfigString);
        }

        /// <summary>
        /// Überprüft ob der gegebene Zeitstempel innerhalb des AlarmActivePlan liegt.
        /// </summary>
        /// <param name="Zeitstempel">Das zu testende DateTime-Objekt.</param>
        /// <returns>Wahr wenn der Zeitstempel in dem Zeitplan liegt, andernfalls falsch.</returns>
        public bool IsAlarmPlanTime(DateTime Zeitstempel)
        {
            return AlarmActivePlan.IsPlanTime(Zeitstempel);
        }


        public Form Main => TreeView.FindForm();

        public Form_LogIt Form_LogIt
        {
            get
            {
                return Main as Form_LogIt;
            }
        }

        public static Class_Projekt UNKNOWN_PROJECT
        {
            get
            {
                if (Global.Form_Main == null)
                {
                    return null;
                }
                if (Global.Form_Main.GetType() != typeof(Form_LogIt))
                {
                    return null;
                }
                return ((Class_Projekt)Global.Form_LogIt.treeView_Main.Nodes[language.UNKNOWN_PROJECT]);
            }
        }

        public static Class_Projekt Get(TreeNode Node)
        {
            if (Node == null)
            {
                return null;
            }

            if (Node is Class_Projekt)
            {
                return ((Class_Projekt)Node);
            }
            if (Node is Class_Standort)
            {
                return ((Class_Standort)Node).Projekt;
            }

            if (Node is Class_Modul)
            {
                return ((Class_Modul)Node).Standort.Projekt;
            }
            if (!(Node is Class_Messkanal))
            {
                return null;
            }

            return ((Class_Messkanal)Node).Modul.Standort.Projekt;
        }

        /// <summary>
        /// Löscht die MS-Access Datenbank dieses Projekts
        /// </summary>
        /// <returns>Gibt an ob der Vorgang erfolgreich war</returns>
        public bool Delete()
        {
            try
            {
                File.Delete(DB.ProjektFileName(this.Bezeichnung));
            }
            catch (Exception ex)
            {
                Global.Debug(ex, Global.DebugRegion.None);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Löscht alle Module ohne Zuordnung aus der T_Modul Tabelle einer Datenbank
        /// </summary>
        /// <param name="ProjektDB">die zu bereinigende Datenbank</param>
        public static bool DeleteOhneZuordnungModule(Connection ProjektDB)
        {
            try
            {
                Recordset moduleRst = new Recordset();

                if (!DB.RsOpen(ProjektDB, moduleRst, "T_Modul"))
                {
                    return false;
                }
                if (moduleRst.RecordCount > 0)
                {
                    moduleRst.MoveFirst();
                    while (!moduleRst.EOF)
                    {
                        if (moduleRst.Fields["Bezeichnung"].Value.GetType()==typeof(string))
                        {
                            if (((string)moduleRst.Fields["Bezeichnung"].Value).StartsWith("~~ ohne Zuordnung")
                                && ((string)moduleRst.Fields["Bezeichnung"].Value).EndsWith("~~"))
                            {
                                ProjektDB.Execute("delete from T_Messkanal where ModulID = " + ((int)moduleRst.Fields["ID"].Value).ToString(), out object _, -1);
                                moduleRst.Delete(AffectEnum.adAffectCurrent);
                            }
                        }
                        else if (moduleRst.Fields["Seriennummer"].Value.GetType() != typeof(int)
                            && moduleRst.Fields["StandortID"].Value.GetType() != typeof(int))
                        {
                            ProjektDB.Execute("delete from T_Messkanal where ModulID = " + ((int)moduleRst.Fields["ID"].Value).ToString(), out object _, -1);
                            moduleRst.Delete(AffectEnum.adAffectCurrent);
                        }
                        moduleRst.MoveNext();
                    }
                }
                moduleRst.Close();
            }
            catch (Exception ex)
            {
                Global.Debug(ex, Global.DebugRegion.None);
                return false;
            }
            return true;
        }
        #region DELETE_OLDER_DATA

        private int deleteOlderDataTimespan = -1;

        /// <summary>
        /// Anzahl Monate die noch nicht ältere Daten gelöscht werden sollen
        /// </summary>
        public int DeleteOlderDataTimespan
        {
            get
            {
                if (deleteOlderDataTimespan == -1)
                {
                    if (!int.TryParse(DB.DbGetOption(this, "DELETE_OLDER_DATA_TIMESPAN"), out deleteOlderDataTimespan))
                    {
                        deleteOlderDataTimespan = 0;
                    }
                }
                return deleteOlderDataTimespan;
            }
            set
            {
                if (value != deleteOlderDataTimespan)
                {
                    deleteOlderDataTimespan = value;
                    DB.DbSetOption(this, "DELETE_OLDER_DATA_TIMESPAN", deleteOlderDataTimespan.ToString());
                    if (deleteOlderDataTimespan > 0)
                    {
                        this.DeleteOlderDataLasttime = DateTime.MinValue;
                        this.DeleteOlderDataAsk = true;
                        deleteOlderDataTimer.Change(1000, System.Threading.Timeout.Infinite);
                    }
                }
            }
        }

        private Global.Tribool deleteOlderDataAsk = Global.Tribool.Unknown;

        private bool DeleteOlderDataAsk
        {
            get
            {
                if (deleteOlderDataAsk == Global.Tribool.Unknown)
                {
                    bool Ask;
                    if (!Boolean.TryParse(DB.DbGetOption(this, "DELETE_OLDER_DATA_ASK"), out Ask))
                    {
                        Ask = true;
                    }
                    deleteOlderDataAsk = (Global.Tribool)Ask;
                }
                return deleteOlderDataAsk;
            }
            set
            {
                if (value != deleteOlderDataAsk)
                {
                    deleteOlderDataAsk = (Global.Tribool)value;
                    DB.DbSetOption(this, "DELETE_OLDER_DATA_ASK", deleteOlderDataAsk.ToString());
                }
            }
        }

        private DateTime deleteOlderDataLasttime = DateTime.MaxValue;

        private DateTime DeleteOlderDataLasttime
        {
            get
            {
                if (deleteOlderDataLasttime == DateTime.MaxValue)
                {
                    if (!DateTime.TryParse(DB.DbGetOption(this, "DELETE_OLDER_DATA_LASTTIME"), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out deleteOlderDataLasttime))
                    {
                        deleteOlderDataLasttime = DateTime.MinValue;
                    }
                }
                return deleteOlderDataLasttime;
            }
            set
            {
                if (value != deleteOlderDataLasttime)
                {
                    deleteOlderDataLasttime = value;
                    DB.DbSetOption(this, "DELETE_OLDER_DATA_LASTTIME", deleteOlderDataLasttime.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
            }
        }

        private readonly System.Threading.Timer deleteOlderDataTimer;

        /// <summary>
        /// handle the dataset cleanup
        /// </summary>
        private void DeleteOlderDataTimer_Tick(object sender)
        {
            if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = "deleteOlderDataTimer";
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture = Global.LogItCulture;
            int monthsToDelete = DeleteOlderDataTimespan;
            if (monthsToDelete == 0 || !Active || !Global.Master)  // (not active) check function is disabled
            {
                ;
            }
            else if (PreventDoubleKill && ++preventDoubleKillResetCounter < 5 || Environment.CommandLine.ToUpper().Contains("-RESETANALYSE"))
            {
                deleteOlderDataTimer.Change(TimeSpan.FromMinutes(15), TimeSpan.FromMilliseconds(-1));
            }
            else
            {
                deleteOlderDataTimer.Change(TillNextMonth, TimeSpan.FromMilliseconds(-1));

                DateTime utcnow = DateTime.UtcNow;
                DateTime lastTime = DeleteOlderDataLasttime;
                if (lastTime.Month != utcnow.Month || lastTime.Year != utcnow.Year)
                {
                    DateTime utcDeletePoint = DateTime.Now.AddMonths(-monthsToDelete).Date.ToUniversalTime();
                    // ask first time
                    if (DeleteOlderDataAsk)
                    {
                        bool ask = false;
                        if (InputBox.ShowCheckBox(language.DeleteOlderDataAskTitle,
                            language.DeleteOlderDataAskPrompt.Replace("<projekt>", Bezeichnung).Replace("<datum>", utcDeletePoint.ToLocalTime().ToString("d")),
                            language.DeleteOlderDataAskCheckBoxText,
                            ref ask) == DialogResult.Cancel)
                        {
                            if (ask)
                            {
                                DeleteOlderDataTimespan = 0;
                            }
                            return;
                        }
                        if (ask)
                        {
                            DeleteOlderDataAsk = false;
                        }
                    }
                    // delete
                    this.Datenbank.Execute("Delete from T_LogMessdaten where dateDiff(\"s\",Zeitstempel, '" + utcDeletePoint.ToString() + "') > 0", out object recordsAffected, 0);
                    if (DeleteOlderDataAsk)
                    {
                        MessageBox.Show(language.DeleteOlderDataAskResult.Replace("<recordsAffected>", recordsAffected.ToString()), language.Form_LogIt_Statusmeldung);
                    }
                    DeleteOlderDataLasttime = utcnow;
                }
            }
        }
        /// <summary>
        /// gibt an wie viel Zeit bis kurz nach Beginn des nächsten Monats vergeht (mindestens 1 Stunde)
        /// </summary>
        private static TimeSpan TillNextMonth
        {
            get
            {
                DateTime nowUTC = DateTime.UtcNow;
                Random rnd = new Random();
                TimeSpan timespan = new DateTime(nowUTC.AddMonths(1).Year, nowUTC.AddMonths(1).Month, 1, 0, rnd.Next(1, 15), 0) - nowUTC;
                if (timespan.TotalHours < 1)
                {
                    timespan = new DateTime(nowUTC.AddMonths(2).Year, nowUTC.AddMonths(2).Month, 1, 0, rnd.Next(1, 15), 0) - nowUTC;
                }
                return timespan;
            }
        }
        #endregion DELETE_OLDER_DATA

        DateTime checkDoublesDate = DateTime.UtcNow.AddMonths(-1);
        #region CheckDoubles
        private void CheckDoublesTimer_Tick(object sender)
        {
            Thread.CurrentThread.Priority = ThreadPriority.Highest;
            if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = "checkDoublesTimer";
            bool hasdoubles = true;
            bool keydatefixed = false;
            int deletesum = 0;
            int readsum = 1;
            string prefix = "Double check in " + this.Bezeichnung + ":\t";
            Recordset daten = new Recordset();


            if (PreventDoubleKill && ++preventDoubleKillResetCounter < 5 ||
                Environment.CommandLine.ToUpper().Contains("-RESETANALYSE") ||
                !Global.Master || !Active)
            {
                return;
            }
            PreventDoubleKill = false;
            preventDoubleKillResetCounter = 0;

            if (lastDoubleCheck == DateTime.MinValue && !DateTime.TryParse(DB.DbGetOption(Datenbank, "LastCheckDoubleDate"), out lastDoubleCheck))
            {
                lastDoubleCheck = DateTime.MinValue;
            }
            if ((DateTime.UtcNow - lastDoubleCheck).TotalDays < 1
                && (DateTime.Now.TimeOfDay < TimeSpan.FromHours(5) || DateTime.Now.TimeOfDay > TimeSpan.FromHours(5.5)))
            {
                return;
            }



            try
            {
                Dictionary<int, System.DateTime> lasttimestamp = new Dictionary<int, DateTime>();
                Dictionary<int, double> lastvalue = new Dictionary<int, double>();
                int deletes = 0;
                int cars = 0;

                if (PreventDoubleKill || Global.Break)
                {
                    return;
                }
                Global.Debug("Double check for " + this.Bezeichnung + ": Opening T_LogMessdaten where Zeitstempel >= " + checkDoublesDate.ToString(), Global.DebugRegion.None);
                if (!DB.RsOpen(Datenbank, daten, "T_LogMessdaten where (DateDiff(\"s\",[Zeitstempel], '" + checkDoublesDate.ToString() + "') <= 0) order by Zeitstempel"))
                {
                    return;
                }
                if (Global.Break)
                {
                    return;
                }
                Global.Debug("Double check for " + this.Bezeichnung + ": T_LogMessdaten opened.", Global.DebugRegion.None);

                readsum = daten.RecordCount;
                if (!PreventDoubleKill && readsum < 2)
                {
                    Global.Debug("Double check for " + this.Bezeichnung + ": no data", Global.DebugRegion.None);
                    this.lastDoubleCheck = DateTime.UtcNow;
                    DB.DbSetOption(Datenbank, "LastCheckDoubleDate", lastDoubleCheck.ToString());
                    return;
                }

                Global.Debug("Double check for " + this.Bezeichnung + ": Scanning data", Global.DebugRegion.None);
                if (PreventDoubleKill)
                {
                    return;
                }
                daten.MoveFirst();
                Global.StopMessages = true;
                while ((hasdoubles) && (cars < 150000) && !daten.EOF)
                {
                    hasdoubles = false;
                    Recordset selection = daten.Clone(LockTypeEnum.adLockUnspecified);
                    selection.AbsolutePosition = daten.AbsolutePosition;
                    while (!selection.EOF)
                    {
                        if (Global.Break)
                        {
                            break;
                        }
                        deletesum++;
                        DateTime thisstamp = (DateTime)selection.Fields["Zeitstempel"].Value;
                        int actkanal = (int)selection.Fields["KanalID"].Value;

                        if (!lasttimestamp.ContainsKey(actkanal))
                        {
                            lasttimestamp.Add(actkanal, DateTime.MinValue);
                            lastvalue.Add(actkanal, 0);
                        }

                        if ((thisstamp - lasttimestamp[actkanal]).TotalSeconds < 15 && actkanal > 0
                            && (selection.Fields["Bemerkung"].Value.GetType() != typeof(string)
                            || !((string)selection.Fields["Bemerkung"].Value).Contains(language.Form_LogIt_manuellerZaehlerwert)))
                        {
                            try
                            {
                                if (!hasdoubles)
                                {
                                    hasdoubles = true;
                                    if (!keydatefixed)
                                    {
                                        keydatefixed = true;
                                        checkDoublesDate = thisstamp.AddMonths(-1);
                                    }
                                }

                                selection.Fields["KanalID"].Value = (int)-1;
                                deletes++;
                                cars++;
                            }
                            catch (Exception ex)
                            {
                                if (!ex.Message.Contains("3052"))
                                {
#if !DeviceCF
                                    Global.Debug(ex);
#endif
                                }
                                break;
                            }
                        }
                        else
                        {
                            lasttimestamp[actkanal] = thisstamp;
                            lastvalue[actkanal] = (double)selection.Fields["Wert"].Value;
                        }
                        try
                        {
                            selection.MoveNext();
                            daten.MoveNext();

                        }
                        catch (Exception ex)
                        {
                            if (!ex.Message.Contains("3052"))
                            {
#if !DeviceCF
                                Global.Debug(ex);
#endif
                            }
                            break;
                        }
                        if (PreventDoubleKill)
                        {
                            Global.Debug("Double check for " + this.Bezeichnung + ": CheckDoubles aborted", Global.DebugRegion.None);
                            return;
                        }

                    }

                    try
                    {
                        selection.Close();
                    }
                    catch
                    { break; }

                    if (deletes == 0)
                    {
                        break;
                    }
                    Global.Debug(prefix + deletes.ToString() + " / " + cars.ToString() + " marked to delete", Global.DebugRegion.None);
                    deletes = 0;
                }
                this.Datenbank.Execute("delete from T_LogMessdaten where KanalID = -1", out object recs, -1);
                Global.Debug("Double cleanup project " + this.Bezeichnung + ": " + ((int)recs).ToString() + " values deleted", Global.DebugRegion.None);


            }
            catch (Exception ex)
            {
#if !DeviceCF
                Global.Debug(ex);
#endif
                try
                {
                    daten.Close();
                }
                catch (Exception ex1)
                {
#if !DeviceCF
                    Global.Debug(ex1);
#endif
                }

            }
            finally
            {
                Global.StopMessages = false;
                if (keydatefixed)
                {
                    double workratio = (double)deletesum / (double)readsum;
                    int restart = workratio < 1 ? (int)(120 * workratio) : 900;
                    if (restart < 5)
                    {
                        restart = 5;
                    }
                    checkDoublesTimer.Change(restart * 1000, 30 * 60 * 1000);
                    Global.Debug(prefix + "Restart in " + (restart / 60).ToString() + ":" + (restart % 60).ToString(), Global.DebugRegion.None);
                } else
                {
                    this.lastDoubleCheck = DateTime.UtcNow;
                    DB.DbSetOption(Datenbank, "LastCheckDoubleDate", lastDoubleCheck.ToString());
                    checkDoublesDate = checkDoublesDate.AddMonths(-1);
                }
            }

        }
        #endregion

        public bool DbSetOption(string key, string value)
        {
            DB.DbSetOption(this, key, value);
            return true;

        }
        #region Stammdaten

        private readonly Dictionary<long, Class_Modul> StammdatenDictionary = new Dictionary<long, Class_Modul>();
        private Class_Standort _Stammdatenstandort = null;

        public Class_Standort Stammdatenstandort
        {
            get
            {
                return _Stammdatenstandort;
            }
        }

        public List<Class_Modul> Stammdatenmodule
        {
            get
            {
                return new List<Class_Modul>(StammdatenDictionary.Values);
            }
        }

        internal void SetStammdaten(Class_Standort Stammdatenstandort, ToolStripMenuItem übersichtToolStripMenuItem, EventHandler CheckedChanged)
        {
            _Stammdatenstandort = Stammdatenstandort;
            foreach (Class_Modul modul in Stammdatenstandort.Nodes)
            {
                StammdatenDictionary.Add(modul.ID, modul);
                bool exists = false;
                foreach (ToolStripMenuItem item in übersichtToolStripMenuItem.DropDownItems)
                {
                    if (item.Text == language.Modulgruppe + " " + modul.Bezeichnung)
                    {
                        exists = true;
                    }
                }
                if (!exists && modul.Datenpunktkennung.Contains("<n>"))
                {
                    ToolStripMenuItem menuItem = new ToolStripMenuItem(language.Modulgruppe + " " + modul.Bezeichnung) { Checked = true, CheckOnClick = true };
                    menuItem.CheckedChanged += CheckedChanged;
                    übersichtToolStripMenuItem.DropDownItems.Add(menuItem);
                    if (Global.RegistryGetOption("LAST_SELECTED_MODULGROUP_<modulgroup>_FILTER".Replace("<modulgroup>", menuItem.Text), (string[])null) == bool.FalseString)
                    {
                        menuItem.Checked = false;
                    }
                }
            }
        }

        public bool AddModulPattern(Class_Modul Modul, bool Save = true)
        {
            if (_Stammdatenstandort == null)
            {
                string Text = language.Form_Commissioning_Stammdaten;
                Class_Standort.StandortNeu(Global.Form_Main, this, ref Text, false, false, 1, 0, "", "", 15, 0, 24, null, "");
                _Stammdatenstandort = (Class_Standort)Nodes[Text];
                Nodes.Remove(Nodes[Text]);
            }
            Modul.Datenpunktkennung = "ModulPattern";
            Class_Modul ExistingModul = StammdatenModul(Modul.Bezeichnung, Modul.Datenpunktkennung);
            if (ExistingModul != null)
            {
                Modul.CopyRelevantsTo(ExistingModul, true);
                if (Save)
                {
                    ExistingModul.SaveAll(null, null);
                }
                return false;
            }
            else
            {
                Modul.Standort = _Stammdatenstandort;
                if (Save)
                {
                    Modul.DBAct = true;
                    Modul.SaveAll(null, null);
                }
                StammdatenDictionary.Add(Modul.ID, Modul);
            }
            return (ExistingModul == null);
        }

        public string Modulgruppenbezeichnung(long StammdatenID)
        {
            return StammdatenDictionary.ContainsKey(StammdatenID) ? StammdatenDictionary[StammdatenID].Bezeichnung : "";
        }

        public Class_Modul Stammdatenmodul(long StammdatenID)
        {
            return StammdatenDictionary.ContainsKey(StammdatenID) ? StammdatenDictionary[StammdatenID] : null;
        }

        public bool HasStammdaten
        {
            get
            {
                return StammdatenDictionary.Count > 0;
            }
        }

        internal void Stammdatendialog()
        {
            if (!HasStammdaten)
            {
                return;
            }
            Form_Stammdatendialog.ShowDialog(StammdatenDictionary.Values.ToList());
        }

        internal Seldarel.AlnoNex.Class_Modul StammdatenModul(string Bezeichnung, string Datenpunktkennung)
        {
            foreach (Class_Modul modul in StammdatenDictionary.Values)
            {
                if (modul.Bezeichnung == Bezeichnung && modul.Datenpunktkennung == Datenpunktkennung)
                {
                    return modul;
                }
            }
            return null;
        }

        internal bool RemoveStammdatenModul(string Bezeichnung, string Datenpunktkennung)
        {
            Class_Modul modul = StammdatenModul(Bezeichnung, Datenpunktkennung);
            if (modul == null)
            {
                return false;
            }
            return modul.Delete();
        }

        #endregion

        /// <summary>
        /// Sucht das Modul, zu dem der Messkanal mit der angegebenen ID gehört
        /// </summary>
        /// <param name="MesskanalID">ID des Messkanals</param>
        /// <returns>Modul or null</returns>
        public Class_Modul GetModulFromMkID(long MesskanalID)
        {
            foreach (Class_Standort standort in this.Nodes)
            {
                foreach (Class_Modul modul in standort.Nodes)
                {
                    Class_Messkanal mk = modul.GetMesskanal(MesskanalID);
                    if (mk != null)
                    {
                        return modul;
                    }
                }
            }
            return null;
        }
        internal Class_Standort GetStandort(string Bezeichnung)
        {
            if (Bezeichnung.StartsWith("<assigned>"))
            {
                uint index;
                if (uint.TryParse(Bezeichnung.Substring(10), out index))
                {
                    return GetStandort(index);
                }
                return null;
            }
            foreach (Class_Standort standort in Nodes)
            {
                if (standort.Bezeichnung == Bezeichnung)
                {
                    return standort;
                }
            }
            return null;
        }
        internal Class_Standort GetStandort(uint Id)
        {
            foreach (Class_Standort standort in Nodes)
            {
                if (standort.ID == Id)
                {
                    return standort;
                }
            }
            return null;
        }
        /// <summary>
        /// Neuer AssignedTo Eintrag falls das Ziel existiert
        /// </summary>
        /// <param name="Standortbezeichnung">Standortbezeichnung zu dem assigned werden soll</param>
        /// <returns>AssignedString oder leerer string</returns>
        internal string AssignedTo(string Standortbezeichnung)
        {
            Class_Standort standort = GetStandort(Standortbezeichnung);
            if (standort != null)
            {
                return "<assigned>" + standort.ID.ToString();
            }
            return "";
        }

        /// <summary>
        /// Durchsucht alle Module eines Projektes nach eingetragenen Messwerte und
        /// schreibt die Zeit zwischen den Messwerten in eine CSV Datei
        /// </summary>
        public void Ausfallanalyse()
        {
            string minutenstr = "15";
            Dictionary<uint, AusfallanalyseModulWerte> SNDictionary = new Dictionary<uint, AusfallanalyseModulWerte>();
            Dictionary<int, byte> Header = new Dictionary<int, byte>(); // Pro Kanal genau ein Eintrag mit dem Wert Anzahl der Datensätze im Intervall
            int recordcount = 0;
            int maxminuten;
            PreventDoubleKill = true;
            // Zeitpunkt in Minuten abfragen ab welchem der Datenrecordunterschied als Datenlücke erkannt wird
            do
            {
                if (InputBox.Show(language.Form_LogIt_Ausfallanalyse_Abfrage_title,
                    language.Form_LogIt_Ausfallanalyse_Abfrage_promptText,
                    ref minutenstr,
                    3, null) == DialogResult.Cancel)
                {
                    PreventDoubleKill = false;
                    return;
                }
                if (!int.TryParse(minutenstr, out maxminuten) || maxminuten < 1 || maxminuten > 60)
                {
                    MessageBox.Show(language.Form_LogIt_Ausfallanalyse_Abfrage_Fehleingabe, language.Form_LogIt_Ausfallanalyse_Abfrage_title);
                    continue;
                }
                break;
            } while (true);

            Recordset Rst = new Recordset();
            if (!DB.RsOpen(Datenbank, Rst, "T_LogMessdaten order by Zeitstempel"))
            {
                MessageBox.Show(language.Form_LogIt_Ausfallanalyse_DB_Fehler);
                PreventDoubleKill = false;
                return;
            }
            DateTime Now = DateTime.Now;
            StreamWriter SW = new StreamWriter(Global.MyDocuments + "\\" + language.Form_LogIt_Ausfallanalyse_Zeitanalyse + "_" + this.Bezeichnung + "_" + Now.ToString("yyyy_MM_dd_HH_mm") + ".csv", true, Encoding.UTF8);
            SW.WriteLine(language.Form_LogIt_Ausfallanalyse_Zeitanalyse + ";tMax = " + maxminuten.ToString());
            SW.WriteLine(language.Form_LogIt_Ausfallanalyse_Headline);

            if (Rst.RecordCount < 3)
            {
                SW.Close();
                Rst.Close();
                PreventDoubleKill = false;
                return;
            }
            Rst.MoveFirst();
            DateTime AnalyseBeginDatum = ((DateTime)Rst.Fields["Zeitstempel"].Value).ToLocalTime();

            Rst.MoveLast();
            DateTime AnalyseEndeDatum = ((DateTime)Rst.Fields["Zeitstempel"].Value).ToLocalTime();
            Form_Zeitraum.ShowDialog(Form_LogIt, language.Zeitbereich_Datum, ref AnalyseBeginDatum, ref AnalyseEndeDatum, true, true);
            Rst.Close();

            DB.RsOpen(Datenbank, Rst, "T_LogMessdaten WHERE (DateDiff(\"s\",[Zeitstempel], '" + AnalyseBeginDatum.ToUniversalTime().ToString() + "') <= 0) AND (DateDiff(\"s\",[Zeitstempel], '" + AnalyseEndeDatum.ToUniversalTime().ToString() + "') >= 0) order by Zeitstempel");
            if (Rst.RecordCount < 3)
            {
                SW.Close();
                Rst.Close();
                PreventDoubleKill = false;
                return;
            }
            Rst.MoveFirst();

            // Durchlaufen des Recordsets
            while (!Rst.EOF && !Global.Break)
            {
                // Messkanal ID aus Record lesen
                int MessKanalID = (int)Rst.Fields["KanalID"].Value;
                // Modul vom Messkanal bestimmen
                Class_Modul DatenModul = this.GetModulFromMkID(MessKanalID);
                if (DatenModul == null)
                {
                    // Wenn ein Modul nicht gefunden wird den Record überspringen
                    Global.Debug("Modul for Channel-ID " + MessKanalID.ToString() + " not found", Global.DebugRegion.None);
                    recordcount++;
                    Rst.MoveNext();
                    continue;
                }

                // Wenn Seriennummer im Dictionary dann Daten Kanal suchen und weiter machen sonst mit neuem Dictionary Eintrag starten

                if (SNDictionary.ContainsKey(DatenModul.Seriennummer))
                {
                    Class_Messkanal Mk = DatenModul.GetMesskanal(MessKanalID);
                    if (Mk == null)
                    {
                        // Wenn ein Kanal nicht gefunden wird den Record überspringen
                        Global.Debug("Channel for Channel-ID " + MessKanalID.ToString() + " not found", Global.DebugRegion.None);
                        recordcount++;
                        Rst.MoveNext();
                        continue;
                    }
                    AusfallanalyseModulWerte Modul = SNDictionary[DatenModul.Seriennummer];

                    if (DatenModul.Modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL)
                    {
                        // Filter for Input Channels
                        if (Mk.Datentyp == Class_TTP.TTX_DATA.eDT_DIG1)
                        {
                            if (Modul.Timestamp != DateTime.MinValue)
                            {
                                if (Modul.Timestamp != ((DateTime)Rst.Fields["Zeitstempel"].Value).ToLocalTime())
                                {
                                    Modul.DA = double.NaN;
                                }
                            }
                            Modul.Timestamp = ((DateTime)Rst.Fields["Zeitstempel"].Value).ToLocalTime();
                            Modul.DE1 = (double)Rst.Fields["Wert"].Value;
                            if (Rst.Fields["Signalstärke"].Value.GetType() == typeof(int))
                            {
                                Modul.Signalstärke = (byte)(int)Rst.Fields["Signalstärke"].Value;
                            }
                            else
                            {
                                Modul.lastSignalstärle = 255;
                            }
                        }
                        else if (Mk.Datentyp == Class_TTP.TTX_DATA.eDT_DIO1)
                        {
                            if (Modul.Timestamp != DateTime.MinValue)
                            {
                                if (Modul.Timestamp != ((DateTime)Rst.Fields["Zeitstempel"].Value).ToLocalTime())
                                {
                                    Modul.DE1 = double.NaN;
                                }
                            }
                            Modul.Timestamp = ((DateTime)Rst.Fields["Zeitstempel"].Value).ToLocalTime();
                            Modul.DA = (double)Rst.Fields["Wert"].Value;
                        }
                        if (Modul.Timestamp != DateTime.MinValue)
                        {
                            if (!double.IsNaN(Modul.DA) && !double.IsNaN(Modul.DE1))
                            {
                                if (Modul.lastTimestamp != DateTime.MinValue)
                                {
                                    TimeSpan Vergangene = Modul.Timestamp - Modul.lastTimestamp;

                                    bool IsNatte = Modul.lastTimestamp.TimeOfDay.TotalHours >= 18 || Modul.lastTimestamp.TimeOfDay.TotalHours <= 06
                                        || Modul.Timestamp.TimeOfDay.TotalHours >= 18 || Modul.Timestamp.TimeOfDay.TotalHours <= 06;


                                    if (Vergangene.TotalMinutes > maxminuten)
                                    {
                                        if (Vergangene.TotalHours < 2 | IsNatte || Vergangene.TotalHours > 18)
                                        {
                                            SW.WriteLine(
                                                DatenModul.SeriennummerToString(false) + ";" +
                                                DatenModul.Bezeichnung + ";" +
                                                Modul.lastTimestamp.ToString() + ";" +
                                                Modul.Timestamp.ToString() + ";" +
                                                Vergangene.ToString() + ";" +
                                                Modul.lastDE1.ToString() + ";" +
                                                Modul.DE1.ToString() + ";" +
                                                Modul.lastDA.ToString() + ";" +
                                                Modul.DA.ToString() + ";" +
                                                (Modul.lastSignalstärle != 255 ? Modul.lastSignalstärle.ToString() : "-") + ";" +
                                                (Modul.Signalstärke != 255 ? Modul.Signalstärke.ToString() : "-")
                                                );
                                        }
                                    }
                                }
                                Modul.lastDA = Modul.DA;
                                Modul.lastDE1 = Modul.DE1;
                                Modul.lastSignalstärle = Modul.Signalstärke;
                                Modul.lastTimestamp = Modul.Timestamp;
                                Modul.DA = double.NaN;
                                Modul.DE1 = double.NaN;
                                Modul.Timestamp = DateTime.MinValue;
                            }
                        }
                    }
                    else
                    {
                        Modul.Timestamp = ((DateTime)Rst.Fields["Zeitstempel"].Value).ToLocalTime();
                        if (Rst.Fields["Signalstärke"].Value.GetType() == typeof(int))
                        {
                            Modul.Signalstärke = (byte)(int)Rst.Fields["Signalstärke"].Value;
                        }
                        else
                        {
                            Modul.lastSignalstärle = 255;
                        }
                        TimeSpan Vergangene = Modul.Timestamp - Modul.lastTimestamp;
                        if (Vergangene.TotalMinutes > maxminuten)
                        {
                            SW.WriteLine(
                                DatenModul.SeriennummerToString(false) + ";" +
                                DatenModul.Bezeichnung + ";" +
                                Modul.lastTimestamp.ToString() + ";" +
                                Modul.Timestamp.ToString() + ";" +
                                Vergangene.ToString() + ";" +
                                "-;-;-;-;" +
                                (Modul.lastSignalstärle != 255 ? Modul.lastSignalstärle.ToString() : "-") + ";" +
                                (Modul.Signalstärke != 255 ? Modul.Signalstärke.ToString() : "-")
                                );
                        }
                        Modul.lastSignalstärle = Modul.Signalstärke;
                        Modul.lastTimestamp = Modul.Timestamp;
                    }
                    SNDictionary[DatenModul.Seriennummer] = Modul;
                }
                else
                {
                    // Dicionary neu anlegen weil SN noch nicht bearbeitet
                    AusfallanalyseModulWerte ModulWerte = new AusfallanalyseModulWerte
                    {
                        DA = double.NaN,
                        DE1 = double.NaN,
                        Timestamp = DateTime.MinValue,
                        lastTimestamp = ((DateTime)Rst.Fields["Zeitstempel"].Value).ToLocalTime()
                    };

                    // Letzte Signalstärke
                    if (Rst.Fields["Signalstärke"].Value.GetType() == typeof(int))
                    {
                        ModulWerte.lastSignalstärle = (byte)(int)Rst.Fields["Signalstärke"].Value;
                    }
                    else
                    {
                        ModulWerte.lastSignalstärle = 255;
                    }
                    SNDictionary.Add(DatenModul.Seriennummer, ModulWerte);
                    Header.Add(MessKanalID, 0);
                }
                Rst.MoveNext();
                recordcount++;
                Global.SetProgressBar(50.0 * recordcount / Rst.RecordCount);
                if (recordcount % 10000 == 0)
                {
                    Application.DoEvents();
                }
            }
            SW.Close();
            if (Global.Break)
            {
                return;
            }

            // Daten für Protokollanalyse aufbereiten und speichern

            SW = new StreamWriter(Global.MyDocuments + "\\" + language.Form_LogIt_Ausfallanalyse_Protokollanalyse + "_" + this.Bezeichnung + "_" + Now.ToString("yyyy_MM_dd_HH_mm") + ".csv", true, Encoding.UTF8);

            SW.WriteLine(language.Form_LogIt_Ausfallanalyse_Protokollanalyse);

            List<int> HeaderKeys = new List<int>(Header.Keys);
            string HeaderLine1 = ";;";
            string HeaderLine2 = ";Gesamt 15m;Gesamt 60m";
            foreach (int Key in Header.Keys)
            {
                Class_Modul ZumKanal = this.GetModulFromMkID(Key);
                HeaderLine1 = HeaderLine1 + ";" + ZumKanal.Bezeichnung;
                HeaderLine2 = HeaderLine2 + ";" + ZumKanal.SeriennummerToString(false);
            }
            SW.WriteLine("\r\n" + HeaderLine1 + "\r\n" + HeaderLine2);
            Rst.MoveFirst();
            DateTime Datumlocal = ((DateTime)Rst.Fields["Zeitstempel"].Value).ToLocalTime();
            DateTime Timedummy = new DateTime((Datumlocal.Ticks / 9000000000) * 9000000000);
            var count60m = 0;
            while (!Rst.EOF)
            {
                SW.Write(Timedummy.ToString());
                Timedummy = Timedummy.AddMinutes(15);
                int counter = 0;
                // Anzeige der Anzahl der Record pro KanalID
                while (!Rst.EOF && Datumlocal < Timedummy)
                {
                    int myKey = (int)Rst.Fields["KanalID"].Value;

                    if (Header.ContainsKey(myKey))
                    {
                        counter++;
                        count60m++;
                        Header[myKey]++;
                    }
                    Rst.MoveNext();
                    recordcount++;
                    if (!Rst.EOF)
                    {
                        Datumlocal = ((DateTime)Rst.Fields["Zeitstempel"].Value).ToLocalTime();
                    }
                }
                SW.Write(";" + counter.ToString());
                // Anzeige Anzahl Records pro 60m
                if (Timedummy.Minute == 0)
                {
                    SW.Write(";" + count60m.ToString());
                    count60m = 0;
                }else
                {
                    SW.Write(";");
                }
                foreach (int myKey in HeaderKeys)
                {
                    SW.Write(";" + Header[myKey]);
                    Header[myKey] = 0;
                }
                SW.WriteLine();
                Global.SetProgressBar(50.0 * recordcount / Rst.RecordCount);
                if (recordcount % 10000 == 0)
                {
                    Application.DoEvents();
                }
            }
            Global.SetProgressBar(0);

            SW.Close();
            Rst.Close();

            PreventDoubleKill = false;

        }

        public void Restartanalyse()
        {
            Recordset Rst = new Recordset();
            Dictionary<uint, ModulRestartanalysewerte> SNDictionary = new Dictionary<uint, ModulRestartanalysewerte>();
            int recordcount = 0;
            PreventDoubleKill = true;
            if (!DB.RsOpen(Datenbank, Rst, "T_LogMessdaten order by Zeitstempel"))
            {
                MessageBox.Show(language.Form_LogIt_Ausfallanalyse_DB_Fehler);
                PreventDoubleKill = false;
                return;
            }
            DateTime Now = DateTime.Now;
            StreamWriter SW = new StreamWriter(Global.MyDocuments + "\\" + language.Form_LogIt_Resetanalyse + "_" + this.Bezeichnung + "_" + Now.ToString("yyyy_MM_dd_HH_mm") + ".csv", true, Encoding.UTF8);
            SW.WriteLine(language.Form_LogIt_Resetanalyse);
            SW.WriteLine(language.Form_LogIt_Resetanalyse_Headline);

            if (Rst.RecordCount < 3)
            {
                SW.Close();
                Rst.Close();
                PreventDoubleKill = false;
                return;
            }
            Rst.MoveFirst();
            DateTime AnalyseBeginDatum = ((DateTime)Rst.Fields["Zeitstempel"].Value).ToLocalTime();

            Rst.MoveLast();
            DateTime AnalyseEndeDatum = ((DateTime)Rst.Fields["Zeitstempel"].Value).ToLocalTime();
            Form_Zeitraum.ShowDialog(Form_LogIt, language.Zeitbereich_Datum, ref AnalyseBeginDatum, ref AnalyseEndeDatum, true, true);
            Rst.Close();

            DB.RsOpen(Datenbank, Rst, "T_LogMessdaten WHERE (DateDiff(\"s\",[Zeitstempel], '" +
                AnalyseBeginDatum.ToUniversalTime().ToString() + "') <= 0) AND (DateDiff(\"s\",[Zeitstempel], '" +
                AnalyseEndeDatum.ToUniversalTime().ToString() + "') >= 0) order by Zeitstempel");
            if (Rst.RecordCount < 3)
            {
                SW.Close();
                Rst.Close();
                PreventDoubleKill = false;
                return;
            }
            Rst.MoveFirst();

            // Durchlaufen des Recordsets
            while (!Rst.EOF)
            {
                // Messkanal ID aus Record lesen
                int MessKanalID = (int)Rst.Fields["KanalID"].Value;
                // Modul vom Messkanal bestimmen
                Class_Modul DatenModul = GetModulFromMkID(MessKanalID);
                if (DatenModul == null)
                {
                    // Wenn ein Modul nicht gefunden wird den Record überspringen
                    Global.Debug("Modul for Channel-ID " + MessKanalID.ToString() + " not found", Global.DebugRegion.None);
                    recordcount++;
                    Rst.MoveNext();
                    continue;
                }

                // Wenn Seriennummer im Dictionary dann Daten Kanal suchen und weiter machen sonst mit neuem Dictionary Eintrag starten

                if (SNDictionary.ContainsKey(DatenModul.Seriennummer))
                {
                    Class_Messkanal Mk = DatenModul.GetMesskanal(MessKanalID);
                    if (Mk == null)
                    {
                        // Wenn ein Kanal nicht gefunden wird den Record überspringen
                        Global.Debug("Channel for Channel-ID " + MessKanalID.ToString() + " not found", Global.DebugRegion.None);
                        recordcount++;
                        Rst.MoveNext();
                        continue;
                    }
                    if (DatenModul.Modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL)
                    {
                        if (Mk.Datentyp == Class_TTP.TTX_DATA.eDT_DIG1 || Mk.Datentyp == Class_TTP.TTX_DATA.eDT_DIG2)
                        {
                            recordcount++;
                            Rst.MoveNext();
                            continue;
                        }
                    }
                    ModulRestartanalysewerte Modul = SNDictionary[DatenModul.Seriennummer];
                    if (Modul.ResetDetect((DateTime)Rst.Fields["Zeitstempel"].Value))
                    {
                        SW.WriteLine(DatenModul.SeriennummerToString(false) + ";" +
                            DatenModul.Bezeichnung + ";" +
                            ((DateTime)Rst.Fields["Zeitstempel"].Value).ToLocalTime().ToString() + ";" +
                            Modul.ThisIntervall.ToString() + ";" +
                            Modul.Intervall.ToString());
                    }
                }
                else
                {
                    // Dicionary neu anlegen weil SN noch nicht bearbeitet
                    SNDictionary.Add(DatenModul.Seriennummer, new ModulRestartanalysewerte((DateTime)Rst.Fields["Zeitstempel"].Value));
                }
                Rst.MoveNext();
                recordcount++;
                Global.SetProgressBar(100.0 * recordcount / Rst.RecordCount);
                if (recordcount % 10000 == 0)
                {
                    Application.DoEvents();
                }
            }
            Global.SetProgressBar(0);
            SW.Close();
            Rst.Close();
            PreventDoubleKill = false;
        }

        public bool Active
        {
            get
            {
                if (mActive == Global.Tribool.Unknown)
                {
                    bool Act = DB.DbGetOption(this.Datenbank, "Aktiv") != bool.FalseString;
                    mActive = Act;
                    ShowActiveState();
                    return Act;
                }
                else
                {
                    return mActive;
                }
            }
            set
            {
                List<string> doubleplatziert = new List<string>();
                if (Global.Form_LogIt == null)
                {
                    return;
                }
                if (value)
                {
                    foreach (Class_Standort standort in Nodes)
                    {
                        foreach (Class_Modul modul in standort.Nodes)
                        {
                            if (modul.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL && ((Class_TCheckModul)modul).IsDataModul)
                            {
                                continue;
                            }
                            if (!modul.Platziert)
                            {
                                continue;  // this module does not want to be online!!!!
                            }
                            Class_Modul current_platziert;
                            if (!Class_Modul.IstSeriennummerPlatziert(Global.Form_LogIt.treeView_Main, modul.Seriennummer, out current_platziert))
                            {
                                continue;
                            }
                            if (current_platziert.Standort.Projekt.Bezeichnung == language.UNKNOWN_PROJECT)
                            {
                                if (!current_platziert.SetPlatziert(false, false))
                                {
                                    return;
                                }
                                continue;
                            }
                            doubleplatziert.Add(modul.Text.PadRight(25) + "\t" + current_platziert.FullSlashName);
                        }
                    }
                    if (doubleplatziert.Count > 0)
                    {
                        string plat = "";
                        for (int i = 0; i < doubleplatziert.Count && i < 20; i++)
                        {
                            plat += doubleplatziert[i] + "\r\n";
                        }
                        if (doubleplatziert.Count > 20)
                        {
                            if (doubleplatziert.Count > 21)
                            {
                                plat += language.Form_LogIt_weitere_Module.Replace("<anzahl>", (doubleplatziert.Count - 20).ToString()) + "\r\n";
                            } else
                            {
                                plat += doubleplatziert[20] + "\r\n";
                            }
                        }
                        MessageBox.Show(language.Form_LogIt_Projektaktiv_doppelte_Platzierung.Replace("<this.FullPath>", this.FullPath).Replace("<platziert>", plat), language.Form_LogIt_Projektaktiv_doppelte_Platzierung_Konflikt, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // deplatziert the first instances
                        foreach (Class_Standort standort in Nodes)
                        {
                            foreach (Class_Modul modul in standort.Nodes)
                            {
                                if (!modul.Platziert)
                                {
                                    continue;  // this module does not want to be online!!!!
                                }
                                Class_Modul current_platziert;
                                if (!Class_Modul.IstSeriennummerPlatziert(Global.Form_LogIt.treeView_Main, modul.Seriennummer, out current_platziert))
                                {
                                    continue;
                                }
                                if (current_platziert.Standort.Projekt.Bezeichnung == language.UNKNOWN_PROJECT)
                                {
                                    if (!current_platziert.SetPlatziert(false, false))
                                    {
                                        return;
                                    }
                                    continue;
                                }
                                if (!modul.SetPlatziert(false, false))
                                {
                                    return;
                                }
                            }
                            standort.TTR.Poll = false;
                        }

                        
                    }
                    ExpandAll();
                }
                if (mActive != value)
                {
                    DB.DbSetOption(this.Datenbank, "Aktiv", value.ToString());
                }
                mActive = (Global.Tribool)value;
                Checked = value;
                ShowActiveState();
                if (this.IsExpanded != value)
                {
                    this.Toggle();
                }
                Global.lvr.CheckPollCount();
            }
        }

        private void ShowActiveState()
        {


            if (TreeView.InvokeRequired)
            {
                if (mActive)
                {
                    TreeView.BeginInvoke(new System.Windows.Forms.MethodInvoker(() => Checked = true));
                }
                else
                {
                    TreeView.BeginInvoke(new System.Windows.Forms.MethodInvoker(() => Checked = false));

                }
                TreeView.BeginInvoke(new System.Windows.Forms.MethodInvoker(() => ForeColor = mActive ? System.Drawing.SystemColors.ControlText : System.Drawing.SystemColors.InactiveCaptionText));
                TreeView.BeginInvoke(new System.Windows.Forms.MethodInvoker(() => NodeFont = new Font("Microsoft Sans Serif", 8F)));

                if (!mActive)
                {
                    TreeView.BeginInvoke(new System.Windows.Forms.MethodInvoker(() => NodeFont = new Font(NodeFont, FontStyle.Strikeout)));

                }
            }
            else
            {
                Checked = mActive;

                ForeColor = mActive ? System.Drawing.SystemColors.ControlText : System.Drawing.SystemColors.InactiveCaptionText;
                NodeFont = new Font("Microsoft Sans Serif", 8F);

                if (!mActive)
                {
                    NodeFont = new Font(NodeFont, FontStyle.Strikeout);
                }
            }
        }

        /// <summary>Freigabe aller Resourcen die von diesem Projekt genutzt werden.</summary>
        public void Dispose()
        {
            Dispose(true);
            try
            {
                if ((int)ObjectStateEnum.adStateClosed != Datenbank.State)
                {
                    Datenbank.Close();
                }
            }
            catch { }
            System.GC.SuppressFinalize(this);
        }

        public bool Disposed => this.disposed;

        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            this.disposed = true;
            if (disposing)
            {
                try
                {
                    this.PreventDoubleKill = true;
                    this.checkDoublesTimer.Change(Timeout.Infinite, Timeout.Infinite);
                    this.checkDoublesTimer.Dispose();
                }
                catch { }
                // alle Standorteleemente Disposen. Ansonsten sie danach removen:
                while (Nodes.Count > 0)
                {
                    ((Class_Standort)Nodes[0]).Dispose();
                }
                this.Remove();
            }
            Alarm_Mailing = null;
            AlarmActivePlan = null;
        }

        internal static List<Class_Projekt> Projects
        {
            get
            {
                return Global.Form_LogIt.treeView_Main.Nodes.Cast<Class_Projekt>().ToList();
            }
        }

        internal static List<Class_Projekt> ProjectsSortedWithoutUnknown
        {
            get
            {
                List<Class_Projekt> projects = Projects;
                projects.Remove(projects.Single(p => p.Bezeichnung == language.UNKNOWN_PROJECT));
                return projects.OrderBy(p => p.Bezeichnung).ToList();
            }
        }

        internal static Class_Projekt GetProjekt(TreeView treeView_Main, DataGridViewRow dataGridViewRow)
        {
            try
            {
                return (Class_Projekt)treeView_Main.Nodes[(string)dataGridViewRow.Cells["Column_Meldung_Projekt"].Value];
            }
            catch { return null; }
        }

        internal static Class_Projekt GetLogItProjekt(string Bezeichnung)
        {
            try
            {
                return (Class_Projekt)Global.Form_LogIt.treeView_Main.Nodes[Bezeichnung];
            }
            catch { return null; }
        }

        internal bool IsStandort(string Bezeichnung)
        {
            foreach (Class_Standort standort in Nodes)
            {
                if (standort.Bezeichnung == Bezeichnung)
                {
                    return true;
                }
            }
            return false;
        }

        internal IEnumerable<Class_Standort> Sites => Nodes.Cast<Class_Standort>();

        internal IEnumerable<Class_Standort> SitesSorted => Nodes.Cast<Class_Standort>().OrderBy(s => s.Bezeichnung);

        public IEnumerable<TreeNode> AllNodes
        {
            get
            {
                var allnodes = new List<TreeNode>();
                GetAllNodes(this, allnodes);
                return allnodes;
            }
        }

        private void GetAllNodes(TreeNode Node, List<TreeNode> Nodes)
        {
            foreach (TreeNode node in Node.Nodes)
            {
                GetAllNodes(node, Nodes);
            }
            Nodes.Add(Node);
        }

        private DateTime lastModulCountCheckTime = DateTime.MinValue;
        internal void CheckModulCount()
        {
            if ((DateTime.Now - lastModulCountCheckTime).TotalMinutes < 15)
            {
                return;
            }
            List<Class_Modul> Module = new List<Class_Modul>();
            Class_Modul.FillChildModules(this, Module);
            if (Module.Count >= 250)
            {
                MessageBox.Show(language.ModulLimit.Replace("<projekt>", this.Bezeichnung).Replace("<count>", Module.Count.ToString()), language.ModulLimitHeader, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            lastModulCountCheckTime = DateTime.Now;
        }


        internal ToolStripMenuItem[] VergleichsgrafikVorlageToolStripMenuItemArray
        {
            get
            {
                List<ToolStripMenuItem> vergleichsgrafikVorlageToolStripMenuItemList = new List<ToolStripMenuItem>();
                try
                {
                    foreach (MkComposition item in new MKList(this, ""))
                    {
                        if (item.Bezeichnung != "")
                        {
                            ToolStripMenuItem menuItem = new ToolStripMenuItem(item.Bezeichnung);
                            string mktext = "";
                            foreach (Report.MkMaster mk in item.mkmList)
                            {
                                if (mk.messkanal != null)
                                {
                                    string name = mk.messkanal.FullBackslashName;
                                    if (name.Contains('\\') && name.IndexOf('\\') + 1 < name.Length)
                                    {
                                        name = name.Substring(name.IndexOf('\\') + 1);
                                    }
                                    mktext += name + Environment.NewLine;
                                }
                            }
                            menuItem.ToolTipText = mktext;
                            menuItem.AutoToolTip = false;
                            vergleichsgrafikVorlageToolStripMenuItemList.Add(menuItem);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Global.Debug(ex, Global.DebugRegion.None);
                }

                try
                {
                    Recordset rst = new Recordset();
                    rst.Open("SELECT * FROM T_Options", Datenbank, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockPessimistic, -1);
                    if (rst.RecordCount > 0)
                    {
                        rst.MoveFirst();
                        while (!rst.EOF)
                        {

                            if (rst.Fields["Key"].Value != null && ((string)rst.Fields["Key"].Value).StartsWith("<VergleichsgrafikTemplate>"))
                            {
                                ToolStripMenuItem menuItem = new ToolStripMenuItem(((string)rst.Fields["Key"].Value).Substring("<VergleichsgrafikTemplate>".Length));
                                string mktext = "";
                                foreach (string s in ((string)rst.Fields["Value"].Value).Split(';'))
                                {
                                    if (long.TryParse(s, out long id))
                                    {
                                        Class_Messkanal mk = GetChannel(id);
                                        if (mk != null)
                                        {
                                            string name = mk.FullBackslashName;
                                            if (name.Contains('\\') && name.IndexOf('\\') + 1 < name.Length)
                                            {
                                                name = name.Substring(name.IndexOf('\\') + 1);
                                            }
                                            mktext += name + Environment.NewLine;
                                        }
                                    }
                                }
                                menuItem.ToolTipText = mktext;
                                menuItem.AutoToolTip = false;
                                vergleichsgrafikVorlageToolStripMenuItemList.Add(menuItem);
                            }
                            rst.MoveNext();
                        }
                    }
                    rst.Close();
                }
                catch (Exception ex)
                {
                    Global.Debug(ex, Global.DebugRegion.None);
                }
                return vergleichsgrafikVorlageToolStripMenuItemList.ToArray();
            }
        }

        internal ToolStripMenuItem[] VergleichstabelleVorlageToolStripMenuItemArray
        {
            get
            {
                List<ToolStripMenuItem> vergleichstabelleVorlageToolStripMenuItemList = new List<ToolStripMenuItem>();
                try
                {
                    foreach (MkComposition item in new MKList(this, ""))
                    {
                        if (item.Bezeichnung != "")
                        {
                            ToolStripMenuItem menuItem = new ToolStripMenuItem(item.Bezeichnung);
                            string mktext = "";
                            foreach (Report.MkMaster mk in item.mkmList)
                            {
                                if (mk.messkanal != null)
                                {
                                    string name = mk.messkanal.FullBackslashName;
                                    if (name.Contains('\\') && name.IndexOf('\\') + 1 < name.Length)
                                    {
                                        name = name.Substring(name.IndexOf('\\') + 1);
                                    }
                                    mktext += name + Environment.NewLine;
                                }
                            }
                            menuItem.ToolTipText = mktext;
                            menuItem.AutoToolTip = false;
                            vergleichstabelleVorlageToolStripMenuItemList.Add(menuItem);
                        }
                    }
                }
                catch (Exception ex)
                {
#if !DeviceCF
                    Global.Debug(ex);
#endif
                }

                try
                {
                    Recordset rst = new Recordset();
                    rst.Open("SELECT * FROM T_Options", Datenbank, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockPessimistic, -1);
                    if (rst.RecordCount > 0)
                    {
                        rst.MoveFirst();
                        while (!rst.EOF)
                        {
                            if (rst.Fields["Key"].Value != null && ((string)rst.Fields["Key"].Value).StartsWith("<VergleichstabelleTemplate>"))
                            {
                                vergleichstabelleVorlageToolStripMenuItemList.Add(new ToolStripMenuItem(((string)rst.Fields["Key"].Value).Substring("<VergleichstabelleTemplate>".Length)));
                            }
                            rst.MoveNext();
                        }
                    }
                    rst.Close();
                }
                catch (Exception ex)
                {
                    Global.Debug(ex.Message, Global.DebugRegion.None);
                }
                return vergleichstabelleVorlageToolStripMenuItemList.ToArray();
            }
        }

        internal Class_Messkanal GetChannel(long ID)
        {
            foreach (Class_Messkanal mk in Class_Messkanal.GetChannels(this))
            {
                if (mk.ID == ID)
                {
                    return mk;
                }

            }
            return null;
        }

        internal void RemoveModule(Class_Modul Modul)
        {
            Report.MKList.RemoveModule(Modul);
            Recordset rst = new Recordset();
            List<string> templates2delete = new List<string>();
            try
            {
                rst.Open("SELECT * FROM T_Options", Datenbank, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockPessimistic, -1);
                if (rst.RecordCount > 0)
                {
                    rst.MoveFirst();
                    while (!rst.EOF)
                    {
                        if (rst.Fields["Key"].Value != null && (((string)rst.Fields["Key"].Value).StartsWith("<VergleichsgrafikTemplate>")
                            || ((string)rst.Fields["Key"].Value).StartsWith("<VergleichstabelleTemplate>")))
                        {
                            var idList = new List<long>(((string)rst.Fields["Value"].Value).Split(';').Select(long.Parse).ToList());
                            Modul.Messkanäle.ForEach(mk => idList.Remove(mk.ID));
                            string result = string.Join(";", idList);
                            if (result != (string)rst.Fields["Value"].Value)
                            {
                                if (result == "")
                                {
                                    templates2delete.Add((string)rst.Fields["Key"].Value);
                                }
                                else
                                {
                                    rst.Fields["Value"].Value = result;
                                }
                            }
                        }
                        rst.MoveNext();
                    }
                }
                rst.Close();
            }
            catch (Exception ex)
            {
                Global.Debug(ex, Global.DebugRegion.None);
            }
            foreach (string template2delete in templates2delete)
            {
                DB.DbDeleteOption(this, template2delete);
            }

        }

        /// <summary>
        /// Gibt an ob die DB ein Archiv ist
        /// </summary>
        public bool IsArchiv { get; set; }


        internal bool IsTimeTableAvoided(DateTime Zeitstempel)
        {
            return avoidWeekTimeTable.IsTimeTableAvoided(Zeitstempel);
        }

        internal bool RecorsetIsFromProject(Recordset RecordSet)
        {
            return RecordSet.ActiveConnection != null && ((ConnectionClass)RecordSet.ActiveConnection).ConnectionString.Contains(DB.ProjektFileName(this.Bezeichnung));
        }
        #endregion

        [Serializable]
        public class Class_Alarm_Mailing : Class_Zeitplan
        {
            const string KEY_ALARM_MAILING = "Alarm_Mailing";


            /// <summary>
            /// Gibt an ob SSL bei der Mail-Anmeldung genutzt werden soll
            /// </summary>
            public bool SMTP_Ssl = false;
            public bool active = false;
            public string Empfängeradresse = "";
            public string SMTP_Server = "";
            public int SMTP_Port = 25;
            public string SMTP_Emailadresse = "";
            public string SMTP_Benutzer = "";
            public string SMTP_Passwort = "";

            [NonSerialized]
            Class_Projekt Projekt;

            public Class_Alarm_Mailing(Class_Projekt Projekt)
            {
                this.Projekt = Projekt;
            }
            public Class_Alarm_Mailing()
            { }
            private string Serialize()
            {
                MemoryStream stream = new MemoryStream();
                XmlSerializer ser = new XmlSerializer(typeof(Class_Alarm_Mailing));
                ser.Serialize(stream, this);
                string result = Encoding.UTF8.GetString(stream.ToArray());
                stream.Close();
                return result;
            }

            public static void Deserialize(Class_Projekt Projekt)
            {
                string ser = DB.DbGetOption(Projekt, KEY_ALARM_MAILING);
                if (ser == "")
                {
                    Projekt.Alarm_Mailing = new Class_Alarm_Mailing(Projekt);
                    return;
                }
                MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(ser));
                try
                {
                    XmlSerializer xml = new XmlSerializer(typeof(Class_Alarm_Mailing));
                    Projekt.Alarm_Mailing = (Class_Alarm_Mailing)xml.Deserialize(stream);
                    Projekt.Alarm_Mailing.Projekt = Projekt;
                }
                catch(Exception ex)
                {
                    Global.Debug(ex, Global.DebugRegion.None);
                    Projekt.Alarm_Mailing = new Class_Alarm_Mailing(Projekt);
                }
                stream.Close();

            }
            internal bool Save()
            {
                return Projekt.DbSetOption(KEY_ALARM_MAILING, Serialize());
            }
#if !DeviceCF
            /// <summary>
            /// Sendet eine Mail an die konfigurierte Empfängeradresse mit den angegebenen Daten.
            /// </summary>
            /// <param name="Messkanal">Der Messkanal der die erkannten Meldung produziert hat.</param>
            /// <param name="zeitstempel">Ursprünglicher Zeitstempel des Messwertes.</param>
            /// <param name="msg">Die Warn/Panikmeldung die erkannt wurde.</param>
            /// <param name="wert">Der tatsächliche Wert der die Meldung erzeugt hat. Dieser Wert dient nur Informationszwekcen.</param>
            /// <returns>Wahr wenn der Versenden der Mail angenommen wurde, andernfalls falsch.</returns>
            internal bool SendAlarm(Class_Messkanal Messkanal, System.DateTime zeitstempel, string msg, double wert, string gwMin, string gwMax)
            {
                return SendAlarm(Messkanal.FullBackslashName, zeitstempel, msg, wert, gwMin, gwMax);
            }
            /// <summary>
            /// Sendet eine Mail an die konfigurierte Empfängeradresse mit den angegebenen Daten.
            /// </summary>
            /// <param name="Modul">Das Modul an dem der betroffene Messkanal ist.</param>
            /// <param name="zeitstempel">Ursprünglicher Zeitstempel des Messwertes.</param>
            /// <param name="msg">Die Warn/Panikmeldung die erkannt wurde.</param>
            /// <param name="wert">Der tatsächliche Wert der die Meldung erzeugt hat. Dieser Wert dient nur Informationszwekcen.</param>
            /// <returns>Wahr wenn der Versenden der Mail angenommen wurde, andernfalls falsch.</returns>
            internal bool SendAlarm(Class_Modul Modul, System.DateTime zeitstempel, string msg, double wert, string gwMin, string gwMax)
            {
                return SendAlarm(Modul.FullBackslashName, zeitstempel, msg, wert, gwMin, gwMax);
            }
            /// <summary>
            /// Sendet eine Mail an die konfigurierte Empfängeradresse mit den angegebenen Daten.
            /// </summary>
            /// <param name="FullBackslashName">Der vollständigen Named der Messung/des Moduels.</param>
            /// <param name="zeitstempel">Ursprünglicher Zeitstempel des Messwertes.</param>
            /// <param name="msg">Die Warn/Panikmeldung die erkannt wurde.</param>
            /// <param name="wert">Der tatsächliche Wert der die Meldung erzeugt hat. Dieser Wert dient nur Informationszwekcen.</param>
            /// <returns>Wahr wenn der Versenden der Mail angenommen wurde, andernfalls falsch.</returns>
            private bool SendAlarm(string FullBackslashName, System.DateTime zeitstempel, string msg, double wert, string gwMin, string gwMax)
            {
                if (!active)
                {
                    return false;
                }
                if (!IsPlanTime(zeitstempel))
                {
                    return false;
                }
                try
                {
                    MailMessage message = new MailMessage();
                    MailAddress sender = new System.Net.Mail.MailAddress(
                        SMTP_Emailadresse,
                        SMTP_Benutzer);

                    message.From = sender;
                    message.To.Add(Empfängeradresse.Replace(';', ','));
                    message.Subject = language.Class_Alarm_Mail_Subject;
                    message.Body = language.Class_Alarm_Mail_Kanal + "\t" + FullBackslashName + "\r\n" +
                        language.Class_Alarm_Mail_Zeitstempel + "\t" + zeitstempel.ToLocalTime().ToString() + "\r\n" +
                        language.Class_Alarm_Mail_Meldung + "\t" + msg + "\r\n" +
                        language.Class_Alarm_Mail_Wert + "\t" + wert.ToString() + "\r\n" +
                        language.Class_Alarm_Mail_Minimalgrenzwert + "\t" + gwMin + "\r\n" +
                        language.Class_Alarm_Mail_Maximalgrenzwert + "\t" + gwMax;
                    SmtpClient mailclient = new SmtpClient(SMTP_Server, SMTP_Port);
                    mailclient.SendCompleted += MailClient_SendCompleted;
                    if (SMTP_Benutzer != "")
                    {
                        mailclient.Credentials = new System.Net.NetworkCredential(SMTP_Benutzer, SMTP_Passwort);
                        mailclient.EnableSsl = SMTP_Ssl;
                    }
                    mailclient.SendAsync(message, null);
                }
                catch (Exception ex)
                {
#if !DeviceCF
                    Global.Debug(ex);
#endif
                    return false;

                }

                return true;
            }

            private void MailClient_SendCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
            {
                if (e.Error != null)
                {
                    Global.Debug("Mail canceled: " + e.Cancelled.ToString() + "\t" + e.Error.Message, Global.DebugRegion.None);
                    return;
                }
                Global.Debug("Mail sent complete", Global.DebugRegion.None);
            }
#endif
        }

        private class ModulRestartanalysewerte
        {
            const int AnalyzeSampling = 30;
            readonly TimeSpan MaxSendeintervall = new TimeSpan(1, 0, 0);

            DateTime mLastTimestamp = DateTime.MinValue;
            TimeSpan mThisIntervall = TimeSpan.MaxValue;
            TimeSpan mDetectedIntervall = TimeSpan.MaxValue;
            TimeSpan mDetectedIntervallLimit = TimeSpan.MaxValue;
            readonly TimeSpan[] mIntervallHistory = new TimeSpan[3];
            int pIntervall = 0;
            bool allEqual = false;
            int dataset = 1;

            public ModulRestartanalysewerte(DateTime Timestamp)
            {
                mLastTimestamp = Timestamp;
                for (int i = 0; i < mIntervallHistory.Length; i++)
                {
                    mIntervallHistory[i] = TimeSpan.MaxValue;
                }
            }
            private TimeSpan DetectedIntervall
            {
                get
                {
                    return mDetectedIntervall;
                }
                set
                {
                    mDetectedIntervall = value;
                    mDetectedIntervallLimit = value.Subtract(new TimeSpan(0, 0, 15));
                }
            }

            private void InsertNewIntervall(TimeSpan Intervall)
            {
                mThisIntervall = Intervall;
                Intervall = new TimeSpan((long)(System.Math.Round((double)Intervall.TotalSeconds / 15) * 1.5e8)); //in 15 sec granulation
                mIntervallHistory[pIntervall] = Intervall;
                pIntervall = (pIntervall + 1) % mIntervallHistory.Length;
                if (DetectedIntervall > MaxSendeintervall && Intervall < DetectedIntervall)
                {
                    DetectedIntervall = Intervall;
                }

                for (int i = 1; i < mIntervallHistory.Length; i++)
                {
                    if (mIntervallHistory[i] != mIntervallHistory[0])
                    {
                        return;
                    }
                }
                allEqual = true;
                DetectedIntervall = Intervall;
            }
            /// <summary>
            /// prüft ob der Intervall von diesem Zugang sich vom bekannten Intervall wesentlich unterscheidet
            /// </summary>
            /// <param name="TimeStamp">Zeitstempel des aktuellen Datensatzes</param>
            /// <returns>Wahr wenn ein Neustart erkannt wurde</returns>
            public bool ResetDetect(DateTime TimeStamp)
            {
                if (mLastTimestamp == TimeStamp)
                {
                    return false;
                }
                dataset++;
                InsertNewIntervall(TimeStamp - mLastTimestamp);
                mLastTimestamp = TimeStamp;
                return (allEqual  || dataset >= AnalyzeSampling / 3) && (mThisIntervall < mDetectedIntervallLimit);
            }
            public TimeSpan ThisIntervall
            {
                get
                {
                    return mThisIntervall;
                }
            }
            public TimeSpan Intervall
            {
                get
                {
                    return DetectedIntervall;
                }
            }

        }

        private struct AusfallanalyseModulWerte
        {
            #region Felder
            public DateTime Timestamp;
            public byte Signalstärke;
            public double DE1;
            public double DA;
            public DateTime lastTimestamp;
            public byte lastSignalstärle;
            public double lastDE1;
            public double lastDA;
            #endregion Felder
        }

    }
#pragma warning restore CS1591 // Fehlendes XML-Kommentar für öffentlich sichtbaren Typ oder Element
}
