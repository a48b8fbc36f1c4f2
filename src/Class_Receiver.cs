/*
 * Holds one receiver's settings, loads them from a T_Receiver row, writes them back and renders
 * them into ini-style texts for the device. The loading constructor reads each column by name. For
 * most optional text columns it writes an empty string into the field before casting. Save pairs
 * the MValues array with the static Fields name list by position, so the two arrays must keep the
 * same order and length. Setters that see a change call Save, and several also notify Global.lvr.
 * ReadBackStandortAttributsFromLVR goes the other way: it parses meldeMail.ini and gsemail.ini
 * downloaded from the device, plus a table of warning rows, and only changes memory until the next
 * Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using ADODB;
using System.Windows.Forms;
using System.Net;

namespace Seldarel.AlnoNex
{
    /// <summary>
    /// Daten des Empfängers, der im einem Stanort liegen kann und ein evtl. übergeordnetes Projekt hat
    /// </summary>
    public class Class_Receiver
    {
        // statisch aus Datenbank
        public Class_Standort Standort; // in DB = ID

        /// <summary>
        /// Primary key of the T_Receiver row. It is not part of MValues; Save queries by it and
        /// replaces it with the ID the database returns when it inserts a new row.
        /// </summary>
        public uint ID; // ID
        public uint Seriennummer; // uint
        public string Bezeichnung = ""; // text

        private string _TTRUrl = ""; // text
        private string _DeltaUrl = ""; // text
        /// <summary>
        /// Kept when the DeltaTTR_Type column does not hold a boxed int; stored back as the enum
        /// value through MValues.
        /// </summary>
        private TTR_Types _DeltaTTR_Type = TTR_Types.TTR4; // int (0:TTR2/3, 1:TTR4) UI only in Projekt, not for Standort!
        private bool _ModuleAutoDefine;
        private bool _DeleteArchFiles;
        /// <summary>
        /// Persisted through the AutoReduce column and exposed through the AutoReduce property,
        /// whose setter saves on change.
        /// </summary>
        private int _AutoReduce;

        // LogIt
        public bool LogItWarnmeldungen; // bool
        public bool LogItAlarmmeldungen; // bool
        public string LogItEmailAdresse = ""; // text

        // Extern (in LogIt identisch)
        public string ExternEmailAdresseWarnung = ""; // text
        public string ExternEmailAdresseAlarm = ""; // text
        public bool ExternWarnmeldungen; // bool
        public bool ExternAlarmmeldungen; // bool

        // SMS (in LogIt identisch)
        public string SmsAdresse = ""; // text
        public string SmsTelefonnummerWarnung = ""; // text
        public string SmsTelefonnummerAlarm = ""; // text
        public bool SmsWarnmeldungen; // bool
        public bool SmsAlarmmeldungen; // bool

        // Alarm-Nachricht
        public string AbsenderWarnung = ""; // text
        public string AbsenderAlarm = ""; // text

        // Ausbreitungsgrenzen
        public CGlobalWarnings GlobalWarnings = new CGlobalWarnings(); // done by Db

        // Upload
        public UploadParam FtpUpload;
        public UploadParam EmailUpload;

        // automatisch
        private bool _LVRPollIpTable;               // bool
        private string _CsvExportFolder = "";       // text
        /// <summary>
        /// Read from the database as int and cast to ushort, so the column is expected to hold
        /// values within 0..65535.
        /// </summary>
        public ushort TTR_NV11_AlarmDelay = 150;    // int
        /// <summary>
        /// Download state for each day of the year, stored as a hex string in the PollDoneDays
        /// column.
        /// </summary>
        public PollDoneDays pollDoneDays;

        // responses
        public bool AlarmTypeActive(PrioMap prio)
        {
            // Maps a priority to its enable flag; any value outside the six named members gives
            // false.
            switch (prio)
            {
                case PrioMap.LogIt_Warning: return LogItWarnmeldungen;
                case PrioMap.LogIt_Alarm: return LogItAlarmmeldungen;
                case PrioMap.Extern_Warning: return ExternWarnmeldungen;
                case PrioMap.Extern_Alarm: return ExternAlarmmeldungen;
                case PrioMap.SMS_Warnung: return SmsWarnmeldungen;
                case PrioMap.SMS_Alarm: return SmsAlarmmeldungen;
                default: return false;
            }
        }
        /// <summary>
        /// Only changes the public flag fields; nothing is persisted until Save runs, and unknown
        /// priorities are ignored.
        /// </summary>
        public void SetAlarmTypeActive(PrioMap prio, bool active)
        {
            switch (prio)
            {
                case PrioMap.LogIt_Warning: LogItWarnmeldungen = active; break;
                case PrioMap.LogIt_Alarm: LogItAlarmmeldungen = active; break;
                case PrioMap.Extern_Warning: ExternWarnmeldungen = active; break;
                case PrioMap.Extern_Alarm: ExternAlarmmeldungen = active; break;
                case PrioMap.SMS_Warnung: SmsWarnmeldungen = active; break;
                case PrioMap.SMS_Alarm: SmsAlarmmeldungen = active; break;
            }
        }
        /// <summary>
        /// These numbers are written into the [PrioMap] section of MeldeMailIni, and LogIt_Warning
        /// (2) is compared as text against column 3 of the warning rows in
        /// ReadBackStandortAttributsFromLVR. Changing a value changes both the device file and the
        /// read-back match.
        /// </summary>
        public enum PrioMap : int
        {
            LogIt_Warning = 2,
            LogIt_Alarm = 3,
            Extern_Warning = 4,
            Extern_Alarm = 5,
            SMS_Warnung = 6,
            SMS_Alarm = 7,
        }
        /// <summary>
        /// Persisted as its int value in the DeltaTTR_Type column; the loading constructor casts
        /// the stored int straight back without range checking.
        /// </summary>
        public enum TTR_Types : int
        {
            TTR23 = 0,
            TTR4 = 1
        }
        /// <summary>
        /// Packs a 2-bit state for each day of the year into 92 bytes, which gives 368 slots and
        /// covers DayOfYear 1..366. In this class, 3 marks a day as done, and 0..2 count
        /// unsuccessful attempts. The slots are indexed by day of year only, so the same calendar
        /// day in different years shares a slot, and GetLogFileList resets slots as the year rolls.
        /// </summary>
        public class PollDoneDays
        {
            /// <summary>
            /// 255 sets every 2-bit slot to 3, so a fresh instance reports every day as done.
            /// </summary>
            private readonly byte[] pollDays = Enumerable.Repeat((byte)255, 92).ToArray();
            private readonly Class_Standort standort;
            public PollDoneDays(Class_Standort Standort)
            {
                standort = Standort;

            }
            /// <summary>
            /// Parses the 184-character hex string produced by ToString, two characters per byte.
            /// Any other length leaves the 255 fill in place.
            /// </summary>
            public PollDoneDays(string PollDoneDays, Class_Standort Standort)
            {
                standort = Standort;
                if (PollDoneDays.Length == 184)
                {
                    for (int i = 0; i < 92; i++)
                    {
                        try
                        {
                            pollDays[i] = Convert.ToByte(PollDoneDays.Substring(i * 2, 2), 16);
                        }
                        catch (Exception e)
                        {
                            // An unparsable pair is logged and its four days become 0, which means
                            // not downloaded.
                            Global.Debug(e);
                            pollDays[i] = 0;
                        }
                    }
                }
            }
            private void SetDay(DateTime day, byte val)
            {
                // Two bits hold at most 3, so larger values are clamped; for example, AddDay on a
                // slot that is already 3 stores 3 again.
                if (val > 3) val = 3;
                // Zero-based day of year; four days share a byte and n is the bit offset. Example:
                // 7 January gives i = 6, byte 1, n = 4, so bits 4 and 5 are used.
                int i = day.Date.DayOfYear - 1;
                byte n = (byte)((i % 4) * 2);
                // Clears the two target bits, then adds the shifted value. Because the bits are
                // already zero, the addition cannot carry into a neighbouring day.
                pollDays[(i / 4)] = (byte)((pollDays[(i / 4)] & ~(3 << n)) + (val << n));
            }
            private byte GetDay(DateTime day)
            {
                int i = day.Date.DayOfYear - 1;
                byte n = (byte)((i % 4) * 2);
                // Shifts the day's two bits down and masks them, giving 0..3.
                return (byte)((pollDays[(i / 4)] >> n) & 3);
            }
            private void SetDone(DateTime day)
            {
                SetDay(day, 3);
            }
            /// <summary>
            /// Counts one more unsuccessful attempt. After the third, the slot reaches 3 and
            /// GetLogFileList no longer lists the day for loading.
            /// </summary>
            private void AddDay(DateTime day)
            {
                SetDay(day, (byte)(GetDay(day) + 1));
            }

            /// <summary>
            /// defines old days (>365) --> to be deplete from DB and list of days to download
            /// </summary>
            public void GetLogFileList(out List<DateTime> LoadLogFileList, out List<DateTime> DeleteLogFileList)
            {
                // Both lists are rebuilt on every call. The method also mutates pollDays, so the
                // caller must persist the receiver afterwards for the cleared slots to stick.
                LoadLogFileList = new List<DateTime>();
                DeleteLogFileList = new List<DateTime>();
                // detect old values, to be deleted from DB
                for (DateTime day = DateTime.UtcNow.Date; day >= standort.TTR.FtpPollDoneDate.Date && (DateTime.UtcNow.Date - day).TotalDays < 365; day -= TimeSpan.FromDays(1))
                {
                    // The walk runs from today back to standort.TTR.FtpPollDoneDate, but at most
                    // 364 days back. If that date lies in the future, the loop body never runs.
                    if (GetDay(day) != 0) // value exists in DB
                    {
                        // The slot is shared with the same day of the previous year, so the day
                        // 365 days earlier is queued for deletion from the database.
                        DeleteLogFileList.Add(day.AddDays(-365));
                        // Clearing the slot makes the second loop list this day for loading again.
                        SetDay(day, 0);
                    }
                }

                // detect oldest day, that has to be loaded
                for (DateTime day = DateTime.UtcNow.Date.AddDays(-364); day <= DateTime.UtcNow.Date; day += TimeSpan.FromDays(1))
                    if (GetDay(day) < 3)
                        LoadLogFileList.Add(day);
            }
            public void SetDownloadDateFlag(DateTime fileDate, bool loaded)
            {
                // Today's date is never recorded, so today keeps whatever state it had.
                if (fileDate.Date == DateTime.UtcNow.Date) return; // keine Dateien vom heutigen Tag. Logs immer zum Tagesende rebooten
                // A successful load marks the day done (3); a failure increments the attempt
                // counter.
                if (loaded) SetDone(fileDate);
                else AddDay(fileDate);
            }
            override public string ToString()
            {
                // Produces 184 uppercase hex characters without separators, which is exactly the
                // format the string constructor accepts.
                return BitConverter.ToString(pollDays).Replace("-", "");
            }
        }

        /// <summary>
        /// ID stays 0 here, so the first Save finds no row and inserts one. PollDoneDays starts
        /// with every day marked done.
        /// </summary>
        public Class_Receiver(Class_Standort Standort)
        {
            // init
            this.Standort = Standort;
            FtpUpload = new UploadParam();
            EmailUpload = new UploadParam();
            pollDoneDays = new PollDoneDays(Standort);
        }
        /// <summary>
        /// Inside this constructor, Fields is the ADODB parameter and shadows the static Fields
        /// column list. Bool and int columns are cast directly, so those columns must not hold
        /// nulls.
        /// </summary>
        public Class_Receiver(Class_Standort Standort, ADODB.Fields Fields)
        {
            // statisch aus Datenbank
            this.Standort = Standort;

            // The column must hold a boxed int; the double cast unboxes it first and then converts
            // it to uint.
            ID = (uint)(int)Fields["ID"].Value;
            Seriennummer = (uint)(int)Fields["Seriennummer"].Value;
            // A non-string value, such as a database null, keeps the empty default.
            if (Fields["Bezeichnung"].Value.GetType() == typeof(string)) Bezeichnung = (string)Fields["Bezeichnung"].Value;

            // No empty-string fallback is applied to this column, so it is expected to hold a
            // string.
            _TTRUrl = (string)Fields["TTRUrl"].Value;
            // Writes an empty string into the record's field when it does not hold a string, so
            // the cast on the next line succeeds. The same pattern repeats for the other optional
            // text columns below.
            if (Fields["DeltaUrl"].Value is string != true) Fields["DeltaUrl"].Value = "";
            _DeltaUrl = (string)Fields["DeltaUrl"].Value;
            // Only a boxed int is accepted; anything else keeps the TTR4 default.
            object eletypeI = Fields["DeltaTTR_Type"].Value;
            if (eletypeI is int) _DeltaTTR_Type = (TTR_Types)((int)eletypeI);
            _ModuleAutoDefine = (bool)Fields["ModuleAutoDefine"].Value;
            _DeleteArchFiles = (bool)Fields["DeleteArchFiles"].Value;
            _AutoReduce = (int)Fields["AutoReduce"].Value;

            if (Fields["LogItEmailAdresse"].Value is string != true) Fields["LogItEmailAdresse"].Value = "";
            LogItEmailAdresse = (string)Fields["LogItEmailAdresse"].Value;
            LogItWarnmeldungen = (bool)Fields["LogItWarnmeldungen"].Value;
            LogItAlarmmeldungen = (bool)Fields["LogItAlarmmeldungen"].Value;

            if (Fields["ExternEmailAdresseWarnung"].Value is string != true) Fields["ExternEmailAdresseWarnung"].Value = "";
            ExternEmailAdresseWarnung = (string)Fields["ExternEmailAdresseWarnung"].Value;

            if (Fields["ExternEmailAdresseAlarm"].Value is string != true) Fields["ExternEmailAdresseAlarm"].Value = "";
            ExternEmailAdresseAlarm = (string)Fields["ExternEmailAdresseAlarm"].Value;

            ExternWarnmeldungen = (bool)Fields["ExternWarnmeldungen"].Value;
            ExternAlarmmeldungen = (bool)Fields["ExternAlarmmeldungen"].Value;

            if (Fields["SmsEmailAdresse"].Value is string != true) Fields["SmsEmailAdresse"].Value = "";
            SmsAdresse = (string)Fields["SmsEmailAdresse"].Value;

            if (Fields["SmsTelefonnummerWarnung"].Value is string != true) Fields["SmsTelefonnummerWarnung"].Value = "";
            SmsTelefonnummerWarnung = (string)Fields["SmsTelefonnummerWarnung"].Value;

            if (Fields["SmsTelefonnummerAlarm"].Value is string != true) Fields["SmsTelefonnummerAlarm"].Value = "";
            SmsTelefonnummerAlarm = (string)Fields["SmsTelefonnummerAlarm"].Value;

            SmsWarnmeldungen = (bool)Fields["SmsWarnmeldungen"].Value;
            SmsAlarmmeldungen = (bool)Fields["SmsAlarmmeldungen"].Value;

            if (Fields["AbsenderWarnung"].Value is string != true) Fields["AbsenderWarnung"].Value = "";
            AbsenderWarnung = (string)Fields["AbsenderWarnung"].Value;

            if (Fields["AbsenderAlarm"].Value is string != true) Fields["AbsenderAlarm"].Value = "";
            AbsenderAlarm = (string)Fields["AbsenderAlarm"].Value;

            // Assigns through the property rather than the field, so Global.lvr.SetIpPoll runs
            // during construction; Standort must already be set at this point.
            LVRPollIpTable = (bool)Fields["LVRPollIpTable"].Value;
            // Both upload columns hold key=value text in the format UploadParam.ToString writes.
            FtpUpload = new UploadParam((string)Fields["FtpUpload"].Value);
            EmailUpload = new UploadParam((string)Fields["EmailUpload"].Value);
            if (Fields["CsvExportFolder"].Value is string != true) Fields["CsvExportFolder"].Value = "";
            _CsvExportFolder = (string)Fields["CsvExportFolder"].Value;
            TTR_NV11_AlarmDelay = (ushort)(int)Fields["TTR_NV11_AlarmDelay"].Value;

            // A string value is decoded; any other value, such as a database null, starts with all
            // days marked done.
            if (Fields["PollDoneDays"].Value.GetType() == typeof(string))
                pollDoneDays = new PollDoneDays((string)Fields["PollDoneDays"].Value, Standort);
            else
                pollDoneDays = new PollDoneDays(Standort);

            // The stored ints are widened to the decimal properties of the Grenzwert and
            // Verzoegerung structs.
            GlobalWarnings.Active = (bool)Fields["GlobalWarningActive"].Value;
            GlobalWarnings.Repeater.Grenzwert.Signalstaerke = (int)Fields["RepeaterGrenzwertSignalstaerke"].Value;
            GlobalWarnings.Repeater.Grenzwert.Fehlerstatus = (int)Fields["RepeaterGrenzwertFehlerstatus"].Value;
            GlobalWarnings.Repeater.Grenzwert.DirektEmpfangeneModule = (int)Fields["RepeaterGrenzwertDirektEmpfangeneModule"].Value;
            GlobalWarnings.Repeater.Verzoegerung.Signalstaerke = (int)Fields["RepeaterVerzoegerungSignalstaerke"].Value;
            GlobalWarnings.Repeater.Verzoegerung.Fehlerstatus = (int)Fields["RepeaterVerzoegerungFehlerstatus"].Value;
            GlobalWarnings.Repeater.Verzoegerung.DirektEmpfangeneModule = (int)Fields["RepeaterVerzoegerungDirektEmpfangeneModule"].Value;
            GlobalWarnings.Module.Grenzwert.Signalstaerke = (int)Fields["ModuleGrenzwertSignalstaerke"].Value;
            GlobalWarnings.Module.Grenzwert.Uebertragungsqualitaet = (int)Fields["ModuleGrenzwertUebertragungsqualitaet"].Value;
            GlobalWarnings.Module.Grenzwert.Batteriezustand = (int)Fields["ModuleGrenzwertBatteriezustand"].Value;
            GlobalWarnings.Module.Verzoegerung.Signalstaerke = (int)Fields["ModuleVerzoegerungSignalstaerke"].Value;
            GlobalWarnings.Module.Verzoegerung.Uebertragungsqualitaet = (int)Fields["ModuleVerzoegerungUebertragungsqualitaet"].Value;
            GlobalWarnings.Module.Verzoegerung.Batteriezustand = (int)Fields["ModuleVerzoegerungBatteriezustand"].Value;
        }

        // responses
        public string TTRUrl
        {
            get { return _TTRUrl; }
            set
            {
                // The site's TTR URL is updated whenever it differs, unless Global.Break is set,
                // even if this receiver's own value is unchanged.
                if (Standort.TTR.Url != value && !Global.Break)
                    Standort.TTR.Url = value;
                // Saving happens only on an actual change, so assigning the same value does not
                // write to the database.
                if (_TTRUrl != value)
                {
                    _TTRUrl = value;
                    Save();
                }
            }
        }
        public string DeltaUrl
        {
            get { return _DeltaUrl; }
            // After saving, the LVR registry is refreshed for the site. The same
            // save-then-AddOrUpdate order appears in ModuleAutoDefine and CsvExportFolder.
            set { if (_DeltaUrl != value) { _DeltaUrl = value; Save(); Global.lvr.AddOrUpdate(Standort); } }
        }
        public TTR_Types DeltaTTR_Type
        {
            get { return _DeltaTTR_Type; }
            set { if (_DeltaTTR_Type != value) { _DeltaTTR_Type = value; Save(); } }
        }
        public bool ModuleAutoDefine
        {
            get { return _ModuleAutoDefine; }
            set { if (_ModuleAutoDefine != value) { _ModuleAutoDefine = value; Save(); Global.lvr.AddOrUpdate(Standort); } }
        }
        public bool DeleteArchFiles
        {
            get { return _DeleteArchFiles; }
            set { if (_DeleteArchFiles != value) { _DeleteArchFiles = value; Save(); } }
        }
        /// <summary> Auto reduce trend data if more than amount of months in day-resolution </summary>
        public int AutoReduce
        {
            get { return _AutoReduce; }
            set { if (_AutoReduce != value) { _AutoReduce = value; Save(); } }
        }

        /// <summary>
        /// Resolves one level of indirection: it returns the DeltaUrl property of the referenced
        /// receiver, not that receiver's ParentDeltaUrl.
        /// </summary>
        public string ParentDeltaUrl
        {
            get
            {
                if(_DeltaUrl.Contains("<assigned>"))
                {
                    // The whole DeltaUrl string, marker included, is used as the lookup key. If no
                    // site matches, the receiver's own value is returned.
                    Class_Standort a = Standort.Projekt.GetStandort(_DeltaUrl);
                    if (a != null) return a.Receiver.DeltaUrl; else return _DeltaUrl;
                } else return _DeltaUrl;
            }
        }
        /// <summary>
        /// Uses the same lookup as ParentDeltaUrl, but returns a port and falls back to this site's
        /// FtpPort.
        /// </summary>
        public ushort ParentFtpPort
        {
            get
            {
                if(_DeltaUrl.Contains("<assigned>"))
                {
                    Class_Standort a = Standort.Projekt.GetStandort(_DeltaUrl);
                    if (a != null) return a.FtpPort; else return Standort.FtpPort;
                } else return Standort.FtpPort;
            }
        }

        // automatisch
        /// <summary> 
        /// True: Ip-Tabellennummern of Standort are periodically polled to receive current Ips
        /// </summary>
        public bool LVRPollIpTable
        {
            get { return _LVRPollIpTable; }
            // Unlike the other setters, there is no change check and no Save; SetIpPoll runs on
            // every assignment, and the value reaches the database only with the next Save.
            set { _LVRPollIpTable = value; Global.lvr.SetIpPoll(Standort, value); }
        }
        public string CsvExportFolder
        {
            get { return _CsvExportFolder; }
            // Changes are saved and then pushed to the LVR registry.
            set { if (_CsvExportFolder != value) { _CsvExportFolder = value; Save(); Global.lvr.AddOrUpdate(Standort); } }
        }

        // Upload
        public class UploadParam
        {
            /// <summary>
            /// Parsed with bool.TryParse, so any text other than true or false (in any letter case)
            /// yields false.
            /// </summary>
            public bool Aktiv;
            public string Adresse = "";
            /// <summary>
            /// These defaults apply only to the parameterless constructor; the string constructor
            /// overwrites User and Passwort with whatever the parser returns.
            /// </summary>
            public string User = "seldarel";
            public string Passwort = "admin";

            public UploadParam() { }
            public UploadParam(string DbString)
            {
                // All four keys are read from the unnamed section "" of the stored text, which
                // matches the header-less key=value lines ToString writes.
                bool.TryParse(Class_LVR.GetIniAttribut(DbString, "", "active"), out Aktiv);
                Adresse = Class_LVR.GetIniAttribut(DbString, "", "addr");
                User = Class_LVR.GetIniAttribut(DbString, "", "user");
                Passwort = Class_LVR.GetIniAttribut(DbString, "", "password");
            }

            override public string ToString()
            {
                // This is the format stored in the FtpUpload and EmailUpload columns and read back
                // by the string constructor.
                return String.Format("active={0}\r\naddr={1}\r\nuser={2}\r\npassword={3}\r\n", Aktiv.ToString(), Adresse, User, Passwort);
            }
            /// <summary> Returns Upload Parameter in ini-File format </summary>
            public string IniSection
            {
                get
                {
                    // Uses the same four keys as ToString, but with tab alignment and spaces
                    // around the equals sign, for writing into device ini files.
                    return String.Format("active\t\t= {0}\r\naddr\t\t= {1}\r\nuser\t\t= {2}\r\npassword\t= {3}\r\n", Aktiv.ToString(), Adresse, User, Passwort);
                }
            }
        }

        // Ausbreitungsgrenzen
        public class CGlobalWarnings
        {
            public CRepeater Repeater = new CRepeater();
            public CModule Module = new CModule();
            /// <summary>
            /// Enabled by default. ReadBackStandortAttributsFromLVR sets it true only if at least
            /// one matching warning row is found.
            /// </summary>
            public bool Active = true;

            public CGlobalWarnings() { }

            public class CRepeater
            {
                /// <summary>
                /// Grenzwert and Verzoegerung are fields of struct type, so chains such as
                /// Repeater.Grenzwert.Signalstaerke = x modify the stored copy. If they were
                /// properties, such assignments would not compile.
                /// </summary>
                public Obj Grenzwert;
                public Obj Verzoegerung;

                public CRepeater()
                {
                    // These defaults hold until the loading constructor or the read-back
                    // overwrites them.
                    Grenzwert.Signalstaerke = 50;
                    Grenzwert.Fehlerstatus = 0;
                    Grenzwert.DirektEmpfangeneModule = 1;
                    Verzoegerung.Signalstaerke = 60;
                    Verzoegerung.Fehlerstatus = 0;
                    Verzoegerung.DirektEmpfangeneModule = 30;
                }

                /// <summary>
                /// The members are decimal, but they are filled from int database columns and int
                /// read-back values.
                /// </summary>
                public struct Obj
                {
                    public decimal Signalstaerke { get; set; }
                    public decimal Fehlerstatus { get; set; }
                    public decimal DirektEmpfangeneModule { get; set; }
                }
            }

            public class CModule
            {
                public Obj Grenzwert;
                public Obj Verzoegerung;

                public CModule()
                {
                    Grenzwert.Signalstaerke = 50;
                    Grenzwert.Uebertragungsqualitaet = 50;
                    Grenzwert.Batteriezustand = 15;
                    Verzoegerung.Signalstaerke = 60;
                    Verzoegerung.Uebertragungsqualitaet = 60;
                    Verzoegerung.Batteriezustand = 60;
                }

                public struct Obj
                {
                    public decimal Signalstaerke { get; set; }
                    public decimal Uebertragungsqualitaet { get; set; }
                    public decimal Batteriezustand { get; set; }
                }
            }
        }

        /// <summary>
        /// Values for Save, paired by position with the static Fields names: 41 entries, identical
        /// in order. ID is excluded. SmsAdresse fills the column named SmsEmailAdresse. Upload
        /// settings and poll days are written as their ToString text.
        /// </summary>
        private object[] MValues // MReceiverFillDb
        {
            get
            {
                return new object[] {
                    Seriennummer, 
                    Bezeichnung,
                    _TTRUrl,
                    _DeltaUrl,
                    _DeltaTTR_Type,
                    LogItEmailAdresse,
                    LogItWarnmeldungen,
                    LogItAlarmmeldungen,
                    ExternEmailAdresseWarnung,
                    ExternEmailAdresseAlarm,
                    ExternWarnmeldungen,
                    ExternAlarmmeldungen,
                    SmsAdresse,
                    SmsTelefonnummerWarnung,
                    SmsTelefonnummerAlarm,
                    SmsWarnmeldungen,
                    SmsAlarmmeldungen,
                    AbsenderWarnung,
                    AbsenderAlarm,
                    _LVRPollIpTable,
                    _CsvExportFolder,
                    GlobalWarnings.Active,
                    GlobalWarnings.Repeater.Grenzwert.Signalstaerke,
                    GlobalWarnings.Repeater.Grenzwert.Fehlerstatus,
                    GlobalWarnings.Repeater.Grenzwert.DirektEmpfangeneModule,
                    GlobalWarnings.Repeater.Verzoegerung.Signalstaerke,
                    GlobalWarnings.Repeater.Verzoegerung.Fehlerstatus,
                    GlobalWarnings.Repeater.Verzoegerung.DirektEmpfangeneModule,
                    GlobalWarnings.Module.Grenzwert.Signalstaerke,
                    GlobalWarnings.Module.Grenzwert.Uebertragungsqualitaet,
                    GlobalWarnings.Module.Grenzwert.Batteriezustand,
                    GlobalWarnings.Module.Verzoegerung.Signalstaerke,
                    GlobalWarnings.Module.Verzoegerung.Uebertragungsqualitaet,
                    GlobalWarnings.Module.Verzoegerung.Batteriezustand,
                    FtpUpload.ToString(),
                    EmailUpload.ToString(), 
                    _ModuleAutoDefine,
                    TTR_NV11_AlarmDelay,
                    pollDoneDays.ToString(),
                    _DeleteArchFiles,
                    _AutoReduce
                };
            }
        }
        internal bool Save()
        {
            // The value array is built before the database check, so it reflects the state at the
            // moment Save is called.
            object[] values = MValues;
            // Without a database the method returns false and nothing is written.
            if (Standort.Datenbank == null) return false;
            Recordset rs = new RecordsetClass();
            // Opens the receiver's row by its current ID; a failed open returns false.
            if (!DB.DbRsOpen(Standort.Datenbank, rs, Standort, "T_Receiver where ID = " + ID.ToString())) return false;
            // No matching row means the receiver has not been stored yet, so it is inserted.
            if (rs.RecordCount == 0)
            {
                // Here Fields is the static column list, passed with the values to ADODB AddNew.
                // The generated ID is then read back and stored on the site under ReceiverID, so
                // the site can find this row.
                rs.AddNew(Fields, values);
                ID = (uint)(int)rs.Fields["ID"].Value;
                Standort.Save("ReceiverID", ID);
            }
            else
            {
                // Only the first matching row is updated.
                rs.MoveFirst();
                rs.Update(Fields, values);
            }
            rs.Close();
            return true;
        }

        /// <summary>
        /// Column names in the order MValues produces its values. Adding a column means appending
        /// to both arrays at the same position.
        /// </summary>
        public static object[] Fields
        {
            get
            {
                return new object[] {
                    "Seriennummer", 
                    "Bezeichnung",
                    "TTRUrl",
                    "DeltaUrl",
                    "DeltaTTR_Type",
                    "LogItEmailAdresse",
                    "LogItWarnmeldungen",
                    "LogItAlarmmeldungen",
                    "ExternEmailAdresseWarnung",
                    "ExternEmailAdresseAlarm",
                    "ExternWarnmeldungen",
                    "ExternAlarmmeldungen",
                    "SmsEmailAdresse",
                    "SmsTelefonnummerWarnung",
                    "SmsTelefonnummerAlarm",
                    "SmsWarnmeldungen",
                    "SmsAlarmmeldungen",
                    "AbsenderWarnung",
                    "AbsenderAlarm",
                    "LVRPollIpTable",
                    "CsvExportFolder",
                    "GlobalWarningActive",
                    "RepeaterGrenzwertSignalstaerke",
                    "RepeaterGrenzwertFehlerstatus",
                    "RepeaterGrenzwertDirektEmpfangeneModule",
                    "RepeaterVerzoegerungSignalstaerke",
                    "RepeaterVerzoegerungFehlerstatus",
                    "RepeaterVerzoegerungDirektEmpfangeneModule",
                    "ModuleGrenzwertSignalstaerke",
                    "ModuleGrenzwertUebertragungsqualitaet",
                    "ModuleGrenzwertBatteriezustand",
                    "ModuleVerzoegerungSignalstaerke",
                    "ModuleVerzoegerungUebertragungsqualitaet",
                    "ModuleVerzoegerungBatteriezustand",
                    "FtpUpload",
                    "EmailUpload",
                    "ModuleAutoDefine",
                    "TTR_NV11_AlarmDelay",
                    "PollDoneDays",
                    "DeleteArchFiles",
                    "AutoReduce"
                };
            }
        }
        /// <summary>
        /// Für MeldeMail.ini Erstellung
        /// </summary>
        public string MetaIni
        {
            get
            {
                // With no e-mail account, every [POP3] key is written with an empty or fixed
                // value. Otherwise the account fields are written, and the password is passed
                // through Global.Crypt.
                return
                    "[POP3]\r\n" + (Standort.EmailAccount == null ? "Server = \r\nPort = \r\nUser = \r\nPassword = \r\nPollIntervall = 01.01.2000 00:00:00\r\nSSL = False\r\nKeepMsg = False\r\n\r\n" :
                    "Server = " + Standort.EmailAccount.Server + "\r\n" +
                    "Port = " + Standort.EmailAccount.PortNumber + "\r\n" +
                    "User = " + Standort.EmailAccount.UserName + "\r\n" +
                    "Password = " + Global.Crypt(Standort.EmailAccount.Password) + "\r\n" +
                    "PollIntervall = " + Standort.EmailAccount.PollIntervall.ToString() + "\r\n" +
                    "SSL = " + Standort.EmailAccount.UseSSL.ToString() + "\r\n" +
                    "KeepMsg = " + Standort.EmailAccount.KeepMessagesOnServer.ToString() + "\r\n\r\n");
            }
        }
        public string MeldeMailIni
        {
            get
            {
                // Fallback recipient written wherever a recipient list would otherwise be empty.
                string nirwana = "nirwana@nowhere.com";
                // Fallback sender used when neither AbsenderWarnung nor AbsenderAlarm is set.
                string logItMailTo = "alerts@mailer.example";
                string externWarningPhone = "", externAlarmPhone = "";
                // SMS recipients are built only when a gateway is set. Each number becomes
                // number@gateway, and the results are joined by commas. Example: numbers
                // "+111;+222" and gateway "gw" give "+111@gw,+222@gw".
                if(SmsAdresse !="")
                {
                    // Numbers may be separated by ';' or ','. Empty entries are dropped, so a
                    // trailing separator does no harm.
                    foreach(string number in SmsTelefonnummerAlarm.Split(new char[]{';',','},StringSplitOptions.RemoveEmptyEntries))
                    {
                        // Numbers without a leading '+' are logged and left out of the recipient
                        // list.
                        if (!number.StartsWith("+"))
                        {
                            Global.Debug("Error config LVR " + Standort.FullSlashName + " alarm sms number " + number + " has not the international format +...");
                            continue;
                        }
                        externAlarmPhone += number + "@" + SmsAdresse + ",";
                    }
                    // Removes the comma left after the last appended number.
                    externAlarmPhone = externAlarmPhone.TrimEnd(new char[] { ',' });

                    foreach (string number in SmsTelefonnummerWarnung.Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        if (!number.StartsWith("+"))
                        {
                            Global.Debug("Error config LVR " + Standort.FullSlashName + " warning sms number " + number + " has not the international format +...");
                            continue;
                        }
                        externWarningPhone += number + "@" + SmsAdresse + ",";
                    }
                    externWarningPhone = externWarningPhone.TrimEnd(new char[] { ',' });
                }

                // Also covers the cases where no gateway is set or every number was skipped.
                if (externAlarmPhone == "") externAlarmPhone = nirwana;
                if (externWarningPhone == "") externWarningPhone = nirwana;
                // In [Sender], warning entries prefer AbsenderWarnung, then AbsenderAlarm, then
                // logItMailTo; alarm entries try them in the reverse order. So with only
                // AbsenderAlarm set, all six senders use it. Extern recipients fall back to each
                // other and get ';' replaced by ','. The SMS sections' To keys hold the raw number
                // lists, or a pair of quotes when empty, which the read-back turns into an empty
                // string.
                return
                    "[Language]\r\n" +
                    "less = " + language.MeldeMail_less +   "\r\n" +
                    "less-equal = " + language.MeldeMail_less_equal + "\r\n" +
                    "equal = " + language.MeldeMail_equal + "\r\n" +
                    "greater-equal = " + language.MeldeMail_greater_equal + "\r\n" +
                    "greater = " + language.MeldeMail_greater + "\r\n" +
                    "pulse = " + language.MeldeMail_pulse + "\r\n" +
                    "unknown = " + language.MeldeMail_unknown + "\r\n" +
                    "unknown_project = " + language.MeldeMail_unknown_project + "\r\n" +
                    "unknown_location = " + language.MeldeMail_unknown_location + "\r\n" +
                    "project = " + language.MeldeMail_project + "\r\n" +
                    "site = " + language.MeldeMail_site + "\r\n" +
                    "timestamp = " + language.MeldeMail_timestamp + "\r\n" +
                    "coming = " + language.MeldeMail_coming + "\r\n" +
                    "going = " + language.MeldeMail_going + "\r\n" +
                    "default = " + language.MeldeMail_default + "\r\n" +
                    "reboot = " + language.MeldeMail_reboot + "\r\n" +
                    "unspecified = " + language.MeldeMail_unspecified + "\r\n" +
                    "alert = " + language.MeldeMail_alert + "\r\n" +
                    "warning = " + language.MeldeMail_warning + "\r\n" +
                    "type = " + language.MeldeMail_type + "\r\n" +
                    "name = " + language.MeldeMail_Name + "\r\n" +
                    "channel = " + language.MeldeMail_channel + "\r\n" +
                    "value = " + language.MeldeMail_value + "\r\n" +
                    "limit = " + language.MeldeMail_limit + "\r\n" +
                    "since = " + language.MeldeMail_since + "\r\n" +
                    "compare_method = " + language.MeldeMail_compare_method + "\r\n" +
                    "data_server_reboot = " + language.MeldeMail_data_server_reboot + "\r\n" +
                    "configuration_changed = " + language.MeldeMail_configuration_changed + "\r\n" +
                    "data_server_configuration_changed = " + language.MeldeMail_data_server_configuration_changed + "\r\n" +
                    "data_server_status_changed = " + language.MeldeMail_data_server_status_changed + "\r\n" +
                    "history_full = " + language.MeldeMail_history_full + "\r\n" +
                    "data_server_history_full = " + language.MeldeMail_data_server_history_full + "\r\n" +
                    "time/date_changed = " + language.MeldeMail_time_date_changed + "\r\n" +
                    "data_server_time/date_changed = " + language.MeldeMail_data_server_time_date_changed + "\r\n" +
                    "Hardware_alarm = " + language.MeldeMail_Hardware_alarm + "\r\n" +
                    "Missing_SDMemory = " + language.MeldeMail_Missing_SDMemory + "\r\n\r\n" +

                    "[Setting]\r\n" +
                    "UserTimeMode = 24\r\n" +
                    "UserTemperatureUnit = " + (Global.Fahrenheit ? "Fahrenheit" : "Celsius") + "\r\n\r\n" +

                    "[Sender]\r\n" +
                    "LogIt_Warning = " + (AbsenderWarnung == "" ? (AbsenderAlarm == "" ? logItMailTo : AbsenderAlarm) : AbsenderWarnung) + "\r\n" +
                    "LogIt_Alarm = " + (AbsenderAlarm == "" ? (AbsenderWarnung == "" ? logItMailTo : AbsenderWarnung) : AbsenderAlarm) + "\r\n" +
                    "Extern_Warning = " + (AbsenderWarnung == "" ? (AbsenderAlarm == "" ? logItMailTo : AbsenderAlarm) : AbsenderWarnung) + "\r\n" +
                    "Extern_Alarm = " + (AbsenderAlarm == "" ? (AbsenderWarnung == "" ? logItMailTo : AbsenderWarnung) : AbsenderAlarm) + "\r\n" +
                    "SMS_Warnung = " + (AbsenderWarnung == "" ? (AbsenderAlarm == "" ? logItMailTo : AbsenderAlarm) : AbsenderWarnung) + "\r\n" +
                    "SMS_Alarm = " + (AbsenderAlarm == "" ? (AbsenderWarnung == "" ? logItMailTo : AbsenderWarnung) : AbsenderAlarm) + "\r\n\r\n" +

                    "[Recipients]\r\n" +
                    "LogIt_Warning = " + (LogItEmailAdresse == "" ? nirwana : LogItEmailAdresse) + "\r\n" +
                    "LogIt_Alarm = " + (LogItEmailAdresse == "" ? nirwana : LogItEmailAdresse) + "\r\n" +
                    "Extern_Warning = " + (ExternEmailAdresseWarnung == "" ? (ExternEmailAdresseAlarm == "" ? nirwana : ExternEmailAdresseAlarm) : ExternEmailAdresseWarnung).Replace(";",",") + "\r\n" +
                    "Extern_Alarm = " + (ExternEmailAdresseAlarm == "" ? (ExternEmailAdresseWarnung == "" ? nirwana : ExternEmailAdresseWarnung) : ExternEmailAdresseAlarm).Replace(";", ",") + "\r\n" +
                    "SMS_Warnung = " + externWarningPhone + "\r\n" +
                    "SMS_Alarm = " + externAlarmPhone + "\r\n\r\n" +

                    "[PrioMap]\r\n" +
                    "LogIt_Warning = " + (int)PrioMap.LogIt_Warning + "\r\n" +
                    "LogIt_Alarm = " + (int)PrioMap.LogIt_Alarm + "\r\n" +
                    "Extern_Warning = " + (int)PrioMap.Extern_Warning + "\r\n" +
                    "Extern_Alarm = " + (int)PrioMap.Extern_Alarm + "\r\n" +
                    "SMS_Warnung = " + (int)PrioMap.SMS_Warnung + "\r\n" +
                    "SMS_Alarm = " + (int)PrioMap.SMS_Alarm + "\r\n\r\n" +

                    "[LogIt_Warning]\r\n" +
                    "Subject = Projekt~\"|\"~Standort~\"|\"~ISO8601timestamp~\"|\"~TypeDependent\r\n" +
                    "Body = \"\"\r\n" +
                    "\r\n" +
                    "[LogIt_Alarm]\r\n" +
                    "Subject = Projekt~\"|\"~Standort~\"|\"~ISO8601timestamp~\"|\"~TypeDependent\r\n" +
                    "Body = \"\"\r\n" +
                    "\r\n" +
                    "[Extern_Warning]\r\n" +
                    "Subject = \"AlnoNex \"~Projekt~\" \"~Standort~\" \"~Usertimestamp~\" \"~TypeDependent\r\n" +
                    "Body = Language_project~\": \"~Projekt~\"\\n\"~Language_site~\": \"~Standort~\"\\n\"~Language_timestamp~\": \"~Usertimestamp~\"\\n\"~TypeDependent~\"\\n\"\r\n" +
                    "\r\n" +
                    "[Extern_Alarm]\r\n" +
                    "Subject = \"AlnoNex \"~Projekt~\" \"~Standort~\" \"~Usertimestamp~\" \"~TypeDependent\r\n" +
                    "Body = Language_project~\": \"~Projekt~\"\\n\"~Language_site~\": \"~Standort~\"\\n\"~Language_timestamp~\": \"~Usertimestamp~\"\\n\"~TypeDependent~\"\\n\"\r\n" +
                    "\r\n" +
                    "[SMS_Warnung]\r\n" +
                    "To = " + (SmsTelefonnummerWarnung == "" ? "\"\"" : SmsTelefonnummerWarnung) + "\r\n" +
                    "Subject = \"\"\r\n" +
                    "Body = ~Usertimestamp~\"\\n\"~Language_site~\": \"~Standort~TypeDependent\r\n" +
                    "\r\n" +
                    "[SMS_Alarm]\r\n" +
                    "To = " + (SmsTelefonnummerAlarm == "" ? "\"\"" : SmsTelefonnummerAlarm) + "\r\n" +
                    "Subject = \"\"\r\n" +
                    "Body = ~Usertimestamp~\"\\n\"~Language_site~\": \"~Standort~TypeDependent\r\n"
                    ;
            }
        }
        public string B1ppAppIni
        {
            get
            {
                // Only a [Language] section; the %d in each key is part of the key text the device
                // expects.
                return
                    "[Language]\r\n" +
                    "connection_lost_with_system_%d = "+language.B1ppApp_system_connection_lost+"\r\n" +
                    "connection_enstablished_with_system_%d = " + language.B1ppApp_system_connected + "\r\n" +
                    "fault_at_system_%d = " + language.B1ppApp_system_fault + "\r\n" +
                    "no_fault_at_system_%d = " + language.B1ppApp_system_no_fault + "\r\n" +
                    "activated_system_%d = " + language.B1ppApp_system_activated + "\r\n" +
                    "deactivated_system_%d = " + language.B1ppApp_system_deactivated + "\r\n" +
                    "inserted_system_%d = " + language.B1ppApp_system_inserted + "\r\n" +
                    "deleted_system_%d = " + language.B1ppApp_system_deleted + "\r\n"
                    ;
            }
        }
        public string FtpUploadIni
        {
            get
            {
                // Writes user[:password]@address. An empty password drops the ':' part, and an
                // empty user drops the credentials entirely, even if a password is set. Example:
                // User "u", empty Passwort, Adresse "host" gives "u@host".
                return
                    "[FtpUpload]\r\n" +
                    "active     = " + FtpUpload.Aktiv.ToString() + "\r\n" +
                    "address    = " + (FtpUpload.User == "" ? "" : FtpUpload.User + (FtpUpload.Passwort == "" ? "" : ":" + FtpUpload.Passwort) + "@") + FtpUpload.Adresse
                    ;
            }
        }
        /// <summary>
        /// Lists the archive download sources of the assigned sites; it is marked active only if at
        /// least one address was added.
        /// </summary>
        public string ArchDownload
        {
            get
            {
                string addr = string.Empty;
                // AssignedSites(true) supplies the sites; each is checked on its own.
                foreach (Class_Standort standort in Standort.AssignedSites(true))
                {
                    // The site's LVR_TTRComPort value is treated as an IPv4 address here.
                    uint ip = standort.LVR_TTRComPort;
                    // Values below 100 are skipped and add no entry to the list.
                    if (ip >= 100)
                    {
                        addr +=
                            (addr == string.Empty ? string.Empty : ",") +
                            (standort.FtpUser == string.Empty ? string.Empty :
                                standort.FtpUser + (standort.FtpPassword == string.Empty ? string.Empty : ":" + standort.FtpPassword) + "@"
                            ) +
                            new IPAddress(BitConverter.GetBytes(ip)).ToString();
                    }
                }
                // When the list is empty, the section contains only active = False and no
                // addressList key.
                return
                    "[ArchDownload]\r\n" +
                    "active     = " + (addr != string.Empty).ToString() +
                    (addr == string.Empty ? string.Empty : "\r\naddressList= " + addr)
                    ;
            }
        }
        public string GsemailIniAlnoNexEmail
        {
            get
            {
                // Active only when the e-mail upload is enabled and LogItEmailAdresse passes
                // Global.IsValidEmail. The recipient is LogItEmailAdresse, not
                // EmailUpload.Adresse.
                return
                    "[AlnoNexEmail]\r\n" +
                    "active     = " + (EmailUpload.Aktiv && Global.IsValidEmail(LogItEmailAdresse)).ToString() + "\r\n" +
                    "mailfolder = \\SDMemory\\MeldeMail\r\n" +
                    "mailheader = \\windows\\mail.temp\r\n" +
                    "smtpini    = \\Gesyflash\\smtp.ini\r\n" +
                    "recipient  = " + LogItEmailAdresse + "\r\n" +
                    "subject    = AlnoNexMail\r\n" +
                    "body       = AlnoNex Log Data\r\n" +
                    "attach     = LogFile"
                    ;
            }
        }

        /// <summary>
        /// Reads e-mail and SMS settings back from the device's meldeMail.ini. "not used" and "" in
        /// quotes count as empty. Note that SmsAdresse is taken as the gateway part of the first
        /// SMS_Warnung recipient, or of the first SMS_Alarm recipient if there is none.
        /// </summary>
        internal void ReadBackStandortAttributsFromLVR(string[][] GW) // LoadFromLVR step3
        {
            // The sender values come from the Extern_* keys only. Each value read from the file
            // that equals "not used" becomes an empty string.
            string meldemail = Class_LVR.DownloadIni(Standort, "meldeMail.ini");
            AbsenderWarnung = Class_LVR.GetIniAttribut(meldemail, "Sender", "Extern_Warning");
            if (AbsenderWarnung == "not used") AbsenderWarnung = "";
            AbsenderAlarm = Class_LVR.GetIniAttribut(meldemail, "Sender", "Extern_Alarm");
            if (AbsenderAlarm == "not used") AbsenderAlarm = "";

            // Only the LogIt_Warning recipient is read; MeldeMailIni writes the same address into
            // both LogIt keys.
            LogItEmailAdresse = Class_LVR.GetIniAttribut(meldemail, "Recipients", "LogIt_Warning");
            if (LogItEmailAdresse == "not used") LogItEmailAdresse = "";

            ExternEmailAdresseWarnung = Class_LVR.GetIniAttribut(meldemail, "Recipients", "Extern_Warning");
            if (ExternEmailAdresseWarnung == "not used") ExternEmailAdresseWarnung = "";

            ExternEmailAdresseAlarm = Class_LVR.GetIniAttribut(meldemail, "Recipients", "Extern_Alarm");
            if (ExternEmailAdresseAlarm == "not used") ExternEmailAdresseAlarm = "";

            // The SMS_Warnung recipients are tried first. If they do not start with '+', as
            // happens for the fallback address MeldeMailIni writes, the SMS_Alarm recipients are
            // used instead.
            SmsAdresse = Class_LVR.GetIniAttribut(meldemail, "Recipients", "SMS_Warnung");
            if (!SmsAdresse.StartsWith("+")) SmsAdresse = Class_LVR.GetIniAttribut(meldemail, "Recipients", "SMS_Alarm");
            if (SmsAdresse == "not used") SmsAdresse = "";
            // Keeps the gateway part of the first comma-separated entry, trimmed. Example:
            // "+111@gw,+222@gw" gives "gw". Anything not starting with '+' or lacking '@' yields
            // an empty string.
            SmsAdresse = (SmsAdresse.StartsWith("+") && SmsAdresse.Contains('@')) ? SmsAdresse.Split(',')[0].Split('@')[1].Trim() : "";

            // The To keys hold the raw number lists written by MeldeMailIni, so their separators
            // survive the round trip; a pair of quotes stands for an empty list.
            SmsTelefonnummerWarnung = Class_LVR.GetIniAttribut(meldemail, "SMS_Warnung", "To");
            if (SmsTelefonnummerWarnung == "\"\"") SmsTelefonnummerWarnung = "";

            SmsTelefonnummerAlarm = Class_LVR.GetIniAttribut(meldemail, "SMS_Alarm", "To");
            if (SmsTelefonnummerAlarm == "\"\"") SmsTelefonnummerAlarm = "";

            // Reset first so that Active ends up true only if one of the rows below matches.
            GlobalWarnings.Active = false;

            // Each row is read as a[0] ID, a[1] limit value, a[3] priority and a[4] delay in
            // seconds. Rows need at least five entries.
            foreach (string[] a in GW)
            {
                ulong ID;
                double wert;
                int grenzwert;
                int verzoegerung;
                string sbez;
                // Only rows with the LogIt_Warning priority (2), a numeric ID and a limit that
                // parses in the invariant culture (the empty culture name) are used, so '.' is the
                // decimal separator.
                if (
                        a[3] == ((int)PrioMap.LogIt_Warning).ToString() &&
                        UInt64.TryParse(a[0], out ID) &&
                        double.TryParse(a[1], System.Globalization.NumberStyles.Float, new System.Globalization.CultureInfo(""), out wert)
                    )
                {
                    // The limit is truncated toward zero; for example, 49.9 becomes 49.
                    grenzwert = (int)wert;
                    if (Int32.TryParse(a[4], out verzoegerung))
                    {
                        // Converts seconds to minutes with integer division; for example, 90 gives
                        // 1 and 59 gives 0.
                        verzoegerung /= 60;
                        sbez = Class_LVR.GetBezeichnung(ID);
                        // The check is matched on the first 15 characters of its name from
                        // Class_LVR.GetBezeichnung. Shorter names, and prefixes not listed below,
                        // leave the settings unchanged.
                        if (sbez.Length >= 15)
                        {
                            switch (sbez.Substring(0, 15))
                            {
                                case "Signalqualität ": GlobalWarnings.Module.Grenzwert.Signalstaerke = grenzwert;
                                    GlobalWarnings.Module.Verzoegerung.Signalstaerke = verzoegerung;
                                    GlobalWarnings.Active = true;
                                    break;
                                case "Übertragungsqua": GlobalWarnings.Module.Grenzwert.Uebertragungsqualitaet = grenzwert;
                                    GlobalWarnings.Module.Verzoegerung.Uebertragungsqualitaet = verzoegerung;
                                    GlobalWarnings.Active = true;
                                    break;
                                case "Batteriezustand": GlobalWarnings.Module.Grenzwert.Batteriezustand = grenzwert;
                                    GlobalWarnings.Module.Verzoegerung.Batteriezustand = verzoegerung;
                                    GlobalWarnings.Active = true;
                                    break;

                                case "Sendestärke Rep": GlobalWarnings.Repeater.Grenzwert.Signalstaerke = grenzwert;
                                    GlobalWarnings.Repeater.Verzoegerung.Signalstaerke = verzoegerung;
                                    GlobalWarnings.Active = true;
                                    break;
                                case "Fehlerstatus Re": GlobalWarnings.Repeater.Grenzwert.Fehlerstatus = grenzwert;
                                    GlobalWarnings.Repeater.Verzoegerung.Fehlerstatus = verzoegerung;
                                    GlobalWarnings.Active = true;
                                    break;
                                case "Anzahl direkt e": GlobalWarnings.Repeater.Grenzwert.DirektEmpfangeneModule = grenzwert;
                                    GlobalWarnings.Repeater.Verzoegerung.DirektEmpfangeneModule = verzoegerung;
                                    GlobalWarnings.Active = true;
                                    break;
                            }
                        }
                    }
                }
            }

            // bool.TryParse writes false into the Aktiv fields when a key is missing or not a
            // boolean.
            string gsemail = Class_LVR.DownloadIni(Standort, "gsemail.ini");
            bool.TryParse(Class_LVR.GetIniAttribut(gsemail, "AlnoNexEmail", "active"), out EmailUpload.Aktiv);
            bool.TryParse(Class_LVR.GetIniAttribut(gsemail, "FtpUpload", "active"), out FtpUpload.Aktiv);
            // Parses the user[:password]@address form that FtpUploadIni writes. Example:
            // "u:p@host" gives User "u", Passwort "p" and Adresse "host". Without '@', the whole
            // text becomes Adresse and User and Passwort keep their previous values.
            string s = Class_LVR.GetIniAttribut(gsemail, "FtpUpload", "address");
            if (s.Contains('@'))
            {
                string s2 = s.Split('@')[0];
                if (s2.Contains(':'))
                {
                    FtpUpload.User = s2.Split(':')[0];
                    FtpUpload.Passwort = s2.Split(':')[1];
                }
                else FtpUpload.User = s2;
                FtpUpload.Adresse = s.Split('@')[1];
            }
            else FtpUpload.Adresse = s;
        }
    }
}
