/*
 * Represents one site as a tree node under a project. The constructor reads a T_Standorte row
 * through tolerant column readers, attaches the node to the project, then loads its receiver, TTR
 * settings, T-Check profiles and modules. Property setters go through Setze and UpdateDB, so once
 * AutoSave is on each change writes its own column; Save instead rewrites the whole row from two
 * parallel arrays. Sites can share one receiver through "<assigned>ID" URLs, and AssignedSites and
 * AssignedModules resolve that group. A thread-pool timer raises ExportCsv for cyclic CSV exports,
 * and Delete and Dispose stop polling and timers before removing rows and the node.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using ADODB;
using IMailPlusLibrary;
using Excel = Microsoft.Office.Interop.Excel;

namespace Seldarel.AlnoNex
{
    /// <summary>
    /// Der Standort: Knoten zwischen Projekt und Modulen, eine Zeile der Tabelle T_Standorte.
    /// Receiver-Register, die nur diese Klasse anspricht (Station 1 bzw. Modbus-Station des Moduls):
    /// TTR_RELAIS_CONTROL (Alarmausgang 1/0) und ARCHIV_AUTOREAD (Datum wie Register 7,
    /// Folgeregister Uhrzeit in Sekunden/2 wie Register 6) des letzten automatischen Archivabrufs.
    /// </summary>
    public class Class_Standort : TreeNode, IDisposable
    {
        internal const int TTR_RELAIS_CONTROL = 82;
        /// <summary>
        /// Logdatenabfrageanalyse reads this register for the packed date and the following
        /// register for the time.
        /// </summary>
        internal const ushort ARCHIV_AUTOREAD = 5030;

        /// <summary>
        /// Stored in column ReceiverTyp as its integer value (NONE 0, TTR 1, DELTA 2). Only TTR
        /// sites start FTP polling and take TTRPoll from the row, and DELTA makes ReceiverUrl use
        /// DeltaUrl.
        /// </summary>
        public enum ReceiverType { NONE, TTR, DELTA }

        /// <summary>
        /// Payload of ExportCsv; it carries only the site whose data is due for export.
        /// </summary>
        public class ExportCsv_EventArgs : EventArgs
        {
            public Class_Standort Standort { get; }
            public ExportCsv_EventArgs(Class_Standort Standort) { this.Standort = Standort; }
        }

        /// <summary>
        /// One T-Check profile slot as loaded from the profile file and packed by
        /// TcbTemplateBinary. The defaults (no name, index -1, both limits 299, unused) are what
        /// GetTcbTemplate hands out for empty slots.
        /// </summary>
        public class TcbTemplate
        {
            /// <summary>
            /// Sent to the device as its byte value 0..2 and accepted as 0..2 from the profile
            /// file, so the member order must not change.
            /// </summary>
            public enum CompareMethodType { GreaterOrEqualToMinLimitAsSuccess, LesserOrEqualToMaxLimitAsSuccess, InRangeMinMaxAsSuccess }
            public string DisplayName = "";
            public int DisplayIndex = -1;
            public short MinTemperature = 299;
            public short MaxTemperature = 299;
            public bool ProfileUsed;
            public CompareMethodType CompareMethod = CompareMethodType.InRangeMinMaxAsSuccess;
        }

        /// <summary>
        /// Raised by CsvExportTimer_Tick on a thread-pool thread, not the UI thread; exceptions
        /// from handlers are caught and logged there.
        /// </summary>
        public event EventHandler<ExportCsv_EventArgs> ExportCsv;

        #region Felder
        private string mBezeichnung = "";
        private ReceiverType mReceiverTyp = ReceiverType.NONE;
        /// <summary>
        /// Defaults used when the row lacks these columns; StandortNeu writes the same values into
        /// new rows.
        /// </summary>
        private string mFtpUser = "seldarel", mFtpPassword = "admin";
        private ushort mFtpPort = 21;
        /// <summary>
        /// mLVR_TTRComPort holds either a COM port number or a packed IPv4 address; see
        /// LVRComPortString.
        /// </summary>
        private uint mLVRPollzyklus, mLVR_TTRComPort = 1, mTTRFtpPollzyklus;
        /// <summary>
        /// DateTime.MinValue means "never". DbWert stores it as DBNull, and D reads DBNull back as
        /// MinValue.
        /// </summary>
        private DateTime mLVRPollDoneDate = DateTime.MinValue, mCsvDataExportDoneDateTime = DateTime.MinValue;
        private int mLVRsqlConfigPort = 5050, mCsvDataExportCycle, mModbusBaudrate = 19200;
        private Class_LVR.MaschinenTypen mLVRMaschinenTyp;
        private bool mCsvDataExport, mTTRAutoConfig;
        private string mCsvDataExportPath = "", mTcbProfileFileName = "";
        /// <summary>
        /// TTRLogzyklus and TTRWiederbeschaffungsintervall keep these initial values only when
        /// their columns are missing or NULL.
        /// </summary>
        private ushort mTTRAutoConfigSaveInterval, mTTRLogdatenabfrage, mTTRLogzyklus = 15, mTTRWiederbeschaffungsintervall = 24;
        private byte mModbusAdresse = 1;
        private System.IO.Ports.Parity mModbusParity = System.IO.Ports.Parity.None;
        private EmailAccounts mEmailAccount;
        /// <summary>
        /// Cached result of the TCheckDataModul lookup; it is checked again on every get.
        /// </summary>
        private Class_TCheckModul mTCheckDataModul;
        /// <summary>
        /// Fixed set of 100 slots indexed by profile slot number. Entries stay null for slots the
        /// profile file does not define. The array itself is never replaced, only overwritten by
        /// Array.Copy.
        /// </summary>
        private readonly TcbTemplate[] tcbTemplates = new TcbTemplate[100];
        /// <summary>
        /// Ticks every 60 s, starting one minute after construction; it is disposed in Dispose.
        /// </summary>
        private readonly System.Threading.Timer csvExportTimer;
        private bool disposed;
        /// <summary>
        /// Created once on first use through EmailSerializer and shared by all sites.
        /// </summary>
        private static XmlSerializer emailSerializer;
        /// <summary>
        /// Weekly plan parsed from column AssignedWeekTimePlan. It is consulted by
        /// IsTimeTableAvoided and copied by CopyRelevantsTo.
        /// </summary>
        internal WeekTimeTableList avoidWeekTimeTable;
        #endregion

        /// <summary>
        /// Baut den Standort aus seiner Zeile in T_Standorte, hängt ihn an das Projekt und lädt
        /// Empfänger (T_Receiver), TTR-Einstellungen und Module (T_Modul).
        /// </summary>
        public Class_Standort(Form_LogIt main, Class_Projekt projekt, ADODB.Fields t_StandorteRow, ADODB.Connection db)
        {
            // Projekt must be set first, because FullSlashName, Datenbank and the assignment
            // helpers read it, and the module loading below logs with FullSlashName.
            Projekt = projekt;
            // Every column goes through L, S, B or D, so a missing or NULL column yields the given
            // default instead of an exception. Fields passed as their own default keep their
            // initial value.
            ID = (uint)L(t_StandorteRow, "ID", 0);
            Bezeichnung = S(t_StandorteRow, "Bezeichnung", "");
            mReceiverTyp = (ReceiverType)L(t_StandorteRow, "ReceiverTyp", 0);
            mFtpUser = S(t_StandorteRow, "FtpUser", mFtpUser);
            mFtpPassword = S(t_StandorteRow, "FtpPassword", mFtpPassword);
            mFtpPort = (ushort)L(t_StandorteRow, "FtpPort", mFtpPort);
            mLVRPollzyklus = (uint)L(t_StandorteRow, "Pollzyklus", 0);
            mLVRPollDoneDate = D(t_StandorteRow, "PollDoneDate");
            mLVRsqlConfigPort = (int)L(t_StandorteRow, "ConfigPort", mLVRsqlConfigPort);
            // Read unchecked, so that negative values stored by DbWert for addresses above
            // int.MaxValue come back as the same uint.
            mLVR_TTRComPort = unchecked((uint)L(t_StandorteRow, "LvrComPort", 1));
            mLVRMaschinenTyp = Class_LVR.String2Maschinentyp(S(t_StandorteRow, "LvrMaschinenTyp", default(Class_LVR.MaschinenTypen).ToString()));
            mCsvDataExport = B(t_StandorteRow, "CsvDataExport", false);
            mCsvDataExportPath = S(t_StandorteRow, "CsvDataExportPath", "");
            mCsvDataExportCycle = (int)L(t_StandorteRow, "CsvDataExportCycle", 0);
            mCsvDataExportDoneDateTime = D(t_StandorteRow, "CsvDataExportDoneDateTime");
            mTTRFtpPollzyklus = (uint)L(t_StandorteRow, "TTRFtpPollzyklus", 0);
            mTTRAutoConfig = B(t_StandorteRow, "TTRAutoConfig", false);
            mTTRAutoConfigSaveInterval = (ushort)L(t_StandorteRow, "TTRAutoConfigSaveInterval", 0);
            mTTRLogdatenabfrage = (ushort)L(t_StandorteRow, "TTRLogdatenabfrage", 0);
            mTTRLogzyklus = (ushort)L(t_StandorteRow, "TTRLogzyklus", mTTRLogzyklus);
            mTTRWiederbeschaffungsintervall = (ushort)L(t_StandorteRow, "TTRWiederbeschaffungsintervall", mTTRWiederbeschaffungsintervall);
            mModbusAdresse = (byte)L(t_StandorteRow, "ModbusAdresse", mModbusAdresse);
            mModbusBaudrate = (int)L(t_StandorteRow, "ModbusBaudrate", mModbusBaudrate);
            mModbusParity = (System.IO.Ports.Parity)L(t_StandorteRow, "ModbusParity", 0);
            mTcbProfileFileName = S(t_StandorteRow, "TcbProfileFileName", "");
            // The account is stored as XML of EmailAccounts. An unreadable value is logged and
            // leaves mEmailAccount null, which the EmailAccount getter turns into an empty
            // account.
            string emailXml = S(t_StandorteRow, "EmailAccount", "");
            if (emailXml != "")
            {
                try { mEmailAccount = (EmailAccounts)EmailSerializer.Deserialize(new StringReader(emailXml)); }
                catch (Exception ex) { Global.Debug(ex); }
            }

            // Image 1 is used for both the normal and the selected state. The context menu is
            // attached only when a main form is given.
            ImageIndex = SelectedImageIndex = 1;
            if (main != null) ContextMenuStrip = main.contextMenuStrip_treeViewMain_Standort;
            // The Bezeichnung setter has already set Name and Text, so from here on the node can
            // be found by its name key in the project's Nodes.
            projekt.Nodes.Add(this);
            avoidWeekTimeTable = new WeekTimeTableList(this, S(t_StandorteRow, "AssignedWeekTimePlan", ""));

            // A ReceiverID of 0, or no matching T_Receiver row, gives a fresh receiver through the
            // other constructor. The recordset is closed only if it is not already closed.
            long receiverID = L(t_StandorteRow, "ReceiverID", 0);
            Recordset rs = new RecordsetClass();
            if (receiverID > 0 && DB.RsOpen(db, rs, "T_Receiver where ID = " + receiverID) && rs.RecordCount > 0)
            {
                rs.MoveFirst();
                Receiver = new Class_Receiver(this, rs.Fields);
            }
            else Receiver = new Class_Receiver(this);
            if ((int)ObjectStateEnum.adStateClosed != rs.State) rs.Close();

            // TTR is built after Receiver because its Url is taken from Receiver.TTRUrl below. The
            // Modbus address and baud rate override the TTR's defaults only when their columns
            // hold a value.
            TTR = new TTR(main, this);
            object wert;
            if ((wert = F(t_StandorteRow, "TTRComModbusAdresse")) != null) TTR.modbus.ModbusAddress = Convert.ToByte(wert);
            if ((wert = F(t_StandorteRow, "TTRComBaud")) != null) TTR.BaudRate = Convert.ToInt32(wert);
            TTR.FtpPollDoneDate = D(t_StandorteRow, "TTRFtpPollDoneDate");
            string plan = S(t_StandorteRow, "TTRAlarmPlan", "");
            // Only a plan with exactly 28 semicolon-separated fields is accepted; anything else
            // leaves the TTR's own AlarmPlan in place.
            if (plan.Split(';').Length == 28) TTR.AlarmPlan = new Class_Zeitplan(plan);
            TTR.Url = Receiver.TTRUrl;

            // Quiet load at startup: a missing or malformed profile file leaves all slots empty
            // and shows no message box.
            LoadTcbTemplates(mTcbProfileFileName, true);

            rs = new RecordsetClass();
            // Modules are loaded in ID order. A module that throws is logged and skipped, so the
            // rest of the site still loads.
            if (DB.RsOpen(db, rs, "T_Modul where StandortID = " + ID + " order by ID") && rs.RecordCount > 0)
            {
                rs.MoveFirst();
                while (!rs.EOF)
                {
                    try
                    {
                        // The returned module is not kept here. The parameter-failed handler is
                        // passed only when a main form exists.
                        Class_Modul.NewModul(db, rs.Fields, this, main == null ? null : new EventHandler(main.ModulNode_doParameterFailed));
                    }
                    catch (Exception ex)
                    {
                        Global.Debug("Modul in " + FullSlashName + " nicht geladen: " + ex.Message, Global.DebugRegion.None);
                    }
                    rs.MoveNext();
                }
            }
            if ((int)ObjectStateEnum.adStateClosed != rs.State) rs.Close();

            // Polling is switched on only for TTR sites, and only after all modules exist.
            if (mReceiverTyp == ReceiverType.TTR) TTR.Poll = B(t_StandorteRow, "TTRPoll", false);
            // From here on the setters write through to the database; everything assigned above
            // stayed in memory only.
            AutoSave = true;

            // The handler is attached before the timer is created. After that the site registers
            // with the global lvr object and, for TTR sites, FTP polling starts with the stored
            // cycle.
            if (main != null) ExportCsv += main.Stn_ExportCsvEvent;
            csvExportTimer = new System.Threading.Timer(CsvExportTimer_Tick, null, 60000, 60000);
            Global.lvr?.AddOrUpdate(this);
            if (mReceiverTyp == ReceiverType.TTR) PollTTRFtp(Receiver.TTRUrl, mTTRFtpPollzyklus);
        }

        #region Lesen und Schreiben der Datenbankzeile
        /// <summary>
        /// Returns the raw column value. It returns null for DBNull and for columns that do not
        /// exist in this database, because the indexer throws for those.
        /// </summary>
        private static object F(ADODB.Fields f, string name)
        {
            try
            {
                object v = f[name].Value;
                return v is DBNull ? null : v;
            }
            catch (Exception) { return null; } // Spalte fehlt in älteren Datenbanken
        }
        /// <summary>
        /// L, S and B fall back to the default for null. L and B also fall back for values that do
        /// not convert, e.g. text in a Long column.
        /// </summary>
        private static long L(ADODB.Fields f, string name, long def) { object v = F(f, name); try { return v == null ? def : Convert.ToInt64(v); } catch { return def; } }
        private static string S(ADODB.Fields f, string name, string def) { object v = F(f, name); return v == null ? def : v.ToString(); }
        private static bool B(ADODB.Fields f, string name, bool def) { object v = F(f, name); try { return v == null ? def : Convert.ToBoolean(v); } catch { return def; } }
        /// <summary>
        /// Accepts a real DateTime or a parseable string; everything else, including NULL, becomes
        /// DateTime.MinValue.
        /// </summary>
        private static DateTime D(ADODB.Fields f, string name)
        {
            object v = F(f, name);
            if (v is DateTime d) return d;
            return v != null && DateTime.TryParse(v.ToString(), out d) ? d : DateTime.MinValue;
        }

        /// <summary>Wert so, wie er in eine Spalte (Long, Date, Text) geschrieben wird.</summary>
        private static object DbWert(object v)
        {
            // Maps values to what the Long, Date and Text columns take. Enums and small integers
            // become int, and uint is reinterpreted as int (3221225472 becomes -1073741824, which
            // the unchecked read in the constructor turns back). MinValue dates and null become
            // DBNull; everything else passes through unchanged.
            switch (v)
            {
                case null: return DBNull.Value;
                case Enum e: return Convert.ToInt32(e);
                case uint u: return unchecked((int)u);
                case ushort _: case byte _: case short _: case sbyte _: return Convert.ToInt32(v);
                case DateTime d: return d == DateTime.MinValue ? (object)DBNull.Value : d;
                default: return v;
            }
        }

        /// <summary>
        /// Created lazily on first access and then reused.
        /// </summary>
        private static XmlSerializer EmailSerializer => emailSerializer ?? (emailSerializer = new XmlSerializer(typeof(EmailAccounts)));

        /// <summary>
        /// Serializes through the EmailAccount getter, so it never sees null and always yields XML,
        /// even for a site without an account.
        /// </summary>
        private string EmailXml
        {
            get
            {
                StringWriter sw = new StringWriter();
                EmailSerializer.Serialize(sw, EmailAccount);
                return sw.ToString();
            }
        }

        /// <summary>
        /// Column names for Save. DbValues must list the values in exactly the same order and
        /// number (27 entries), since both arrays are handed side by side to DB.Update.
        /// </summary>
        private object[] DbFields => new object[] { "Bezeichnung", "ReceiverTyp", "ReceiverID", "FtpUser", "FtpPassword", "FtpPort", "Pollzyklus", "PollDoneDate",
            "ConfigPort", "LvrComPort", "LvrMaschinenTyp", "CsvDataExport", "CsvDataExportPath", "CsvDataExportCycle", "CsvDataExportDoneDateTime",
            "TTRFtpPollzyklus", "TTRAutoConfig", "TTRAutoConfigSaveInterval",
            "TTRLogdatenabfrage", "TTRLogzyklus", "TTRWiederbeschaffungsintervall", "TTRAlarmPlan", "ModbusAdresse", "ModbusBaudrate", "ModbusParity",
            "EmailAccount", "TcbProfileFileName" };

        /// <summary>
        /// Every value passes through DbWert. The machine type is written as its name and the alarm
        /// plan as its ConfigString, mirroring how the constructor reads them.
        /// </summary>
        private object[] DbValues => new object[] { Bezeichnung, mReceiverTyp, Receiver.ID, mFtpUser, mFtpPassword, mFtpPort, mLVRPollzyklus, mLVRPollDoneDate,
            mLVRsqlConfigPort, mLVR_TTRComPort, mLVRMaschinenTyp.ToString(), mCsvDataExport, mCsvDataExportPath, mCsvDataExportCycle, mCsvDataExportDoneDateTime,
            mTTRFtpPollzyklus, mTTRAutoConfig, mTTRAutoConfigSaveInterval,
            mTTRLogdatenabfrage, mTTRLogzyklus, mTTRWiederbeschaffungsintervall, TTR.AlarmPlan.ConfigString, mModbusAdresse, mModbusBaudrate, mModbusParity,
            EmailXml, mTcbProfileFileName }.Select(DbWert).ToArray();

        /// <summary>Schreibt die Zeile des Standorts (die Spalten, die der TTR selbst schreibt, ausgenommen) und seinen Empfänger.</summary>
        public void Save()
        {
            // Nothing is written without a database or for a site whose ID is 0.
            if (Datenbank == null || ID == 0) return;
            if (!DB.Update(this, "T_Standorte where ID = " + ID, DbFields, DbValues))
                Global.Debug("Save " + FullSlashName + " fehlgeschlagen", Global.DebugRegion.None);
            // The receiver is saved even when the update of the site row failed.
            Receiver.Save();
        }

        public void Save(string Spalte, object Wert)
        {
            // Same as UpdateDB.
            UpdateDB(Spalte, Wert);
        }

        /// <summary>Schreibt eine Spalte der Zeile dieses Standorts in T_Standorte.</summary>
        public void UpdateDB(string Spalte, object Wert)
        {
            // Unlike Setze, this writes regardless of AutoSave. SetAuslesedatum relies on this for
            // a column outside DbFields.
            if (Datenbank == null || ID == 0) return;
            if (!DB.Update(this, "T_Standorte where ID = " + ID, new object[] { Spalte }, new object[] { DbWert(Wert) }))
                Global.Debug("UpdateDB " + FullSlashName + " " + Spalte + " fehlgeschlagen", Global.DebugRegion.None);
        }

        private void Setze<T>(ref T feld, T wert, string spalte)
        {
            // Equal values are skipped, so unchanged assignments cause no database write. While
            // AutoSave is false (during construction and after Delete or Dispose), only the field
            // changes.
            if (EqualityComparer<T>.Default.Equals(feld, wert)) return;
            feld = wert;
            if (AutoSave) UpdateDB(spalte, wert);
        }
        #endregion

        #region Eigenschaften
        public Class_Projekt Projekt { get; private set; }
        public Class_Receiver Receiver { get; private set; }
        public TTR TTR { get; private set; }
        public uint ID { get; private set; }
        /// <summary>Falsch während des Ladens: bis dahin wird nichts in die Datenbank geschrieben.</summary>
        public bool AutoSave { get; private set; }
        /// <summary>
        /// Set by Delete and Dispose and never reset.
        /// </summary>
        public bool Removing { get; private set; }
        public bool Disposed => disposed;
        /// <summary>
        /// Null when the site has no project or the project has no connection; Save, UpdateDB and
        /// the row deletion in Delete then skip all database work.
        /// </summary>
        public ADODB.Connection Datenbank => Projekt?.Datenbank;

        public string Bezeichnung
        {
            get { return mBezeichnung; }
            // Name serves as the key for TreeNodeCollection string indexers, which GetStandort
            // below relies on.
            set { mBezeichnung = value; Name = Text = value; }
        }
        public string FullSlashName => Projekt.Bezeichnung + "/" + Bezeichnung;
        public string FullBackslashName => Projekt.Bezeichnung + "\\" + Bezeichnung;

        public ReceiverType ReceiverTyp
        {
            get { return mReceiverTyp; }
            set
            {
                // An equal value changes nothing, and during loading only the field is set.
                // Afterwards the column is written, FTP polling starts for TTR or stops for any
                // other type, and the lvr registration is refreshed.
                if (mReceiverTyp == value) return;
                mReceiverTyp = value;
                if (!AutoSave) return;
                UpdateDB("ReceiverTyp", value);
                if (value == ReceiverType.TTR) PollTTRFtp(Receiver.TTRUrl, mTTRFtpPollzyklus);
                else TTR.FtpPollStop();
                Global.lvr?.AddOrUpdate(this);
            }
        }

        /// <summary>
        /// Null is stored as an empty string. The lvr registration is refreshed on every set, even
        /// when the value is unchanged.
        /// </summary>
        public string FtpUser { get { return mFtpUser; } set { Setze(ref mFtpUser, value ?? "", "FtpUser"); Global.lvr?.AddOrUpdate(this); } }
        public string FtpPassword { get { return mFtpPassword; } set { Setze(ref mFtpPassword, value ?? "", "FtpPassword"); Global.lvr?.AddOrUpdate(this); } }
        public ushort FtpPort { get { return mFtpPort; } set { Setze(ref mFtpPort, value, "FtpPort"); } }
        public uint LVRPollzyklus { get { return mLVRPollzyklus; } set { Setze(ref mLVRPollzyklus, value, "Pollzyklus"); } }
        public DateTime LVRPollDoneDate { get { return mLVRPollDoneDate; } set { Setze(ref mLVRPollDoneDate, value, "PollDoneDate"); } }
        public int LVRsqlConfigPort { get { return mLVRsqlConfigPort; } set { Setze(ref mLVRsqlConfigPort, value, "ConfigPort"); } }
        /// <summary>Unter 100 die Nummer des COM-Ports, sonst eine IPv4-Adresse (BitConverter-Reihenfolge).</summary>
        public uint LVR_TTRComPort { get { return mLVR_TTRComPort; } set { Setze(ref mLVR_TTRComPort, value, "LvrComPort"); } }
        /// <summary>
        /// For example, 3 gives "COM3:". Values of 100 and more are split into four bytes by
        /// BitConverter, so on little-endian machines the lowest byte becomes the first octet.
        /// </summary>
        public string LVRComPortString => mLVR_TTRComPort < 100 ? "COM" + mLVR_TTRComPort + ":" : new IPAddress(BitConverter.GetBytes(mLVR_TTRComPort)).ToString();
        public Class_LVR.MaschinenTypen LVRMaschinenTyp
        {
            get { return mLVRMaschinenTyp; }
            // Written by name rather than by number, the same form DbValues uses.
            set { if (mLVRMaschinenTyp.Equals(value)) return; mLVRMaschinenTyp = value; if (AutoSave) UpdateDB("LvrMaschinenTyp", value.ToString()); }
        }

        /// <summary>
        /// Exporting also needs a positive cycle and a non-empty path; see CsvExportTimer_Tick.
        /// </summary>
        public bool CsvDataExport { get { return mCsvDataExport; } set { Setze(ref mCsvDataExport, value, "CsvDataExport"); } }
        public string CsvDataExportPath { get { return mCsvDataExportPath; } set { Setze(ref mCsvDataExportPath, value ?? "", "CsvDataExportPath"); } }
        /// <summary>Minuten zwischen zwei zyklischen CSV-Exporten; 0 = kein Export.</summary>
        public int CsvDataExportCycle { get { return mCsvDataExportCycle; } set { Setze(ref mCsvDataExportCycle, value, "CsvDataExportCycle"); } }
        /// <summary>
        /// The timer truncates this to the whole minute before exporting.
        /// </summary>
        public DateTime CsvDataExportDoneDateTime { get { return mCsvDataExportDoneDateTime; } set { Setze(ref mCsvDataExportDoneDateTime, value, "CsvDataExportDoneDateTime"); } }

        public uint TTRFtpPollzyklus { get { return mTTRFtpPollzyklus; } set { Setze(ref mTTRFtpPollzyklus, value, "TTRFtpPollzyklus"); } }
        public bool TTRAutoConfig { get { return mTTRAutoConfig; } set { Setze(ref mTTRAutoConfig, value, "TTRAutoConfig"); } }
        /// <summary>Intervall in Minuten &lt;&lt; 4.</summary>
        public ushort TTRAutoConfigSaveInterval { get { return mTTRAutoConfigSaveInterval; } set { Setze(ref mTTRAutoConfigSaveInterval, value, "TTRAutoConfigSaveInterval"); } }
        /// <summary>Uhrzeit in Minuten &lt;&lt; 4 plus Abfragemodus (0..4) in den unteren 4 Bit.</summary>
        public ushort TTRLogdatenabfrage { get { return mTTRLogdatenabfrage; } set { Setze(ref mTTRLogdatenabfrage, value, "TTRLogdatenabfrage"); } }
        public ushort TTRLogzyklus { get { return mTTRLogzyklus; } set { Setze(ref mTTRLogzyklus, value, "TTRLogzyklus"); } }
        public ushort TTRWiederbeschaffungsintervall { get { return mTTRWiederbeschaffungsintervall; } set { Setze(ref mTTRWiederbeschaffungsintervall, value, "TTRWiederbeschaffungsintervall"); } }
        /// <summary>
        /// Reads through to the TTR object; Save persists it as column TTRAlarmPlan.
        /// </summary>
        public Class_Zeitplan TTRAlarmPlan => TTR.AlarmPlan;
        public uint TTRSeriennummer => Receiver.Seriennummer;

        public byte ModbusAdresse { get { return mModbusAdresse; } set { Setze(ref mModbusAdresse, value, "ModbusAdresse"); } }
        public int ModbusBaudrate { get { return mModbusBaudrate; } set { Setze(ref mModbusBaudrate, value, "ModbusBaudrate"); } }
        public System.IO.Ports.Parity ModbusParity { get { return mModbusParity; } set { Setze(ref mModbusParity, value, "ModbusParity"); } }

        /// <summary>Postfach (POP3) und SMTP-Konto des Delta-Rechners; nie null.</summary>
        public EmailAccounts EmailAccount
        {
            // Creates an empty account on first read, so callers never see null.
            get { return mEmailAccount ?? (mEmailAccount = new EmailAccounts()); }
            // The setter writes even when the value is unchanged, as long as AutoSave is on.
            set { mEmailAccount = value; if (AutoSave) UpdateDB("EmailAccount", EmailXml); }
        }

        /// <summary>Testmails beim Delta-Rechner anfordern (nur im Speicher gehalten).</summary>
        public bool MakeTestMails { get; set; }

        public Class_TCheckModul TCheckDataModul
        {
            get
            {
                // A cached module that now has another parent, or none, is dropped, and the first
                // child with IsDataModul is searched again. The result is null when no such child
                // exists.
                if (mTCheckDataModul == null || mTCheckDataModul.Parent != this)
                    mTCheckDataModul = Nodes.OfType<Class_TCheckModul>().FirstOrDefault(m => m.IsDataModul);
                return mTCheckDataModul;
            }
            set { mTCheckDataModul = value; }
        }
        #endregion

        #region Empfänger und Zuordnung
        /// <summary>
        /// The URL that matters depends on the type: DeltaUrl for DELTA, TTRUrl otherwise.
        /// </summary>
        private string ReceiverUrl => mReceiverTyp == ReceiverType.DELTA ? Receiver.DeltaUrl : Receiver.TTRUrl;

        /// <summary>Wahr, wenn der Empfänger dieses Standorts ein anderer Standort ist ("&lt;assigned&gt;ID").</summary>
        public bool IsReceiverAssigned => mReceiverTyp != ReceiverType.NONE && ReceiverUrl.StartsWith("<assigned>");

        /// <summary>Der TTR, der diesen Standort bedient: der eigene oder der des zugeordneten Standorts.</summary>
        public TTR AssignedTTR => Receiver.TTRUrl.StartsWith("<assigned>") ? (Projekt.GetStandort(Receiver.TTRUrl)?.TTR ?? TTR) : TTR;

        /// <summary>Wahr, wenn der Standort einen Empfänger hat (TTR oder Delta-Rechner), über den Modulbefehle per Funk gehen.</summary>
        public bool HasTTR => mReceiverTyp != ReceiverType.NONE;

        /// <summary>
        /// The site that owns the shared receiver. It falls back to this site when the assignment
        /// target cannot be found.
        /// </summary>
        private Class_Standort ReceiverStandort => IsReceiverAssigned ? (Projekt.GetStandort(ReceiverUrl) ?? this) : this;

        /// <summary>
        /// True when this site's relevant URL is exactly "&lt;assigned&gt;" followed by ziel's ID.
        /// With type NONE, either URL counts.
        /// </summary>
        private bool IstZugeordnet(Class_Standort ziel)
        {
            string marke = "<assigned>" + ziel.ID;
            switch (mReceiverTyp)
            {
                case ReceiverType.TTR: return Receiver.TTRUrl == marke;
                case ReceiverType.DELTA: return Receiver.DeltaUrl == marke;
                default: return Receiver.TTRUrl == marke || Receiver.DeltaUrl == marke;
            }
        }

        /// <summary>Alle Standorte, die denselben Empfänger nutzen.</summary>
        public List<Class_Standort> AssignedSites(bool includeSelf = true)
        {
            // Example: site 5 has its own TTR, and sites 6 and 7 are TTR sites with TTRUrl
            // "<assigned>5". From site 6 the root is 5, and the result is sites 5, 6 and 7 in tree
            // order; site 6 is left out when includeSelf is false.
            Class_Standort wurzel = ReceiverStandort;
            return Projekt.Nodes.Cast<Class_Standort>()
                .Where(s => (s == wurzel || s.IstZugeordnet(wurzel)) && (includeSelf || s != this)).ToList();
        }

        public List<Class_Modul> AssignedModules(bool nurPlatzierte, bool nurEigene)
        {
            // With nurEigene only this site's child modules count, otherwise those of the whole
            // receiver group. nurPlatzierte keeps only modules whose Platziert flag is set.
            IEnumerable<Class_Standort> standorte = nurEigene ? new List<Class_Standort> { this } : AssignedSites(true);
            return standorte.SelectMany(s => s.Nodes.OfType<Class_Modul>()).Where(m => !nurPlatzierte || m.Platziert).ToList();
        }

        public int AssignedModuleCount(bool nurPlatzierte, bool nurEigene)
        {
            // Builds the full list and returns its count.
            return AssignedModules(nurPlatzierte, nurEigene).Count;
        }

        public void PollTTRFtp(string ip, uint pollzyklus)
        {
            // A null or empty address starts no polling.
            if (string.IsNullOrEmpty(ip)) return;
            TTR.FtpPoll(ip, pollzyklus);
        }

        public bool TTRKonfigurationÜbertragen(string Url)
        {
            // Sends this site's configuration through its own TTR to the given URL.
            return TTR.TTRKonfigurationÜbertragen(Url);
        }

        /// <summary>Überträgt die Konfiguration dieses Standorts über einen fremden TTR (z.B. den lokalen des Receiver-Reiters).</summary>
        public bool TTRKonfigurationÜbertragen(TTR ttr)
        {
            // The foreign TTR serves this site for the duration of the transfer; finally restores
            // its previous site even if the transfer throws.
            Class_Standort vorher = ttr.standort;
            ttr.standort = this;
            try { return ttr.TTRKonfigurationÜbertragen(ttr.Url); }
            finally { ttr.standort = vorher; }
        }

        /// <summary>Schaltet den Alarmausgang des TTR (Relais_Control), eingeschaltet nur innerhalb seines Alarmzeitplans.</summary>
        public void TTRAlarm(bool ein)
        {
            // Uses the assigned TTR, so sites sharing a receiver switch the owner's relay. It acts
            // only for TTR-type sites whose TTR has a URL and active polling.
            TTR ttr = AssignedTTR;
            if (mReceiverTyp != ReceiverType.TTR || ttr == null || ttr.Url == "" || !ttr.Poll) return;
            // Switching off is always allowed; switching on only inside the alarm plan's active
            // time.
            if (ein && !ttr.AlarmPlan.IsActivePlanTime()) return;
            // The register write runs on the thread pool so the caller is not blocked; a failure
            // is only logged.
            ThreadPool.QueueUserWorkItem(_ =>
            {
                if (!ttr.WriteData(TTR_RELAIS_CONTROL, (ushort)(ein ? 1 : 0)))
                    Global.Debug("TTRAlarm(" + ein + ") " + FullSlashName + " fehlgeschlagen", Global.DebugRegion.None);
            });
        }

        public void AddAlarmMeldung(DateTime ZeitstempelUTC, string Meldung, bool? Alarm = null)
        {
            // Forwarded only when the main form exists.
            Global.Form_LogIt?.AddAlarmMeldung(this, ZeitstempelUTC, Meldung, Alarm);
        }

        public void ReadBackStandortAttributsFromLVR(string[][] gwTabelle)
        {
            // Delegates to the receiver.
            Receiver.ReadBackStandortAttributsFromLVR(gwTabelle);
        }

        /// <summary>Setzt das Datum, ab dem TTR, Delta-Rechner und Logger-Archive wieder ausgelesen werden.</summary>
        public void SetAuslesedatum(DateTime datumUTC)
        {
            // TTRFtpPollDoneDate is not among DbFields, so it is written explicitly.
            // LVRPollDoneDate goes through its setter and is stored only while AutoSave is on.
            // Each module then takes the date and saves itself.
            TTR.FtpPollDoneDate = datumUTC;
            UpdateDB("TTRFtpPollDoneDate", datumUTC);
            LVRPollDoneDate = datumUTC;
            foreach (Class_Modul modul in Nodes.OfType<Class_Modul>())
            {
                modul.SetReadOutDate(datumUTC);
                modul.Save();
            }
        }

        /// <summary>Zeigt die Konfiguration des Delta-Rechners; außer bei Abbruch wird gespeichert (Yes/OK: danach übertragen).</summary>
        public DialogResult DoLvrConfiguration()
        {
            using (Form_LvrKonfigurieren form = new Form_LvrKonfigurieren(this))
            {
                // Any result other than Cancel saves the whole row and the receiver; the form is
                // disposed on return.
                DialogResult result = form.ShowDialog();
                if (result != DialogResult.Cancel) Save();
                return result;
            }
        }

        /// <summary>Lädt meldeMail.ini, gsemail.ini und B1ppApp.ini per FTP auf den Delta-Rechner; ohne erhaltend werden danach seine CSV-Logs gelöscht.</summary>
        public void DoLvrÜbertragung(bool erhaltend)
        {
            // The uploads run in this order, and && stops at the first failure, so later files are
            // not sent and the CSV logs are kept.
            Global.WaitCursor = true;
            // meldeMail.ini is the meta section followed by the message mail section; gsemail.ini
            // joins three receiver sections separated by blank lines.
            bool ok = LvrUpload("meldeMail.ini", Receiver.MetaIni + Receiver.MeldeMailIni)
                && LvrUpload("gsemail.ini", Receiver.GsemailIniAlnoNexEmail + "\r\n\r\n" + Receiver.FtpUploadIni + "\r\n\r\n" + Receiver.ArchDownload + "\r\n")
                && LvrUpload("B1ppApp.ini", Receiver.B1ppAppIni);
            // CSV logs on the Delta computer are deleted only after all three uploads succeeded,
            // and only when erhaltend is false.
            if (ok && !erhaltend) Global.lvr?.DeleteCsvLog(this, true);
            // The wait cursor is reset before any error box appears.
            Global.WaitCursor = false;
            if (!ok)
                MessageBox.Show(language.Form_LogIt_Uebertragung_fehlgeschlagen, language.Form_LogIt_Konfigurationsfehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private bool LvrUpload(string datei, string inhalt)
        {
            // The target is the receiver's parent Delta URL and FTP port, with the file name as
            // the path.
            string ftpUrl = "ftp://" + Receiver.ParentDeltaUrl + ":" + Receiver.ParentFtpPort + "/" + datei;
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftpUrl);
            // Abort in the finally block releases the request in every case, after success as
            // well.
            try
            {
                // 20 s timeout and no kept-alive connection. The content is encoded with
                // Encoding.Default, the system ANSI code page on .NET Framework.
                request.Method = WebRequestMethods.Ftp.UploadFile;
                request.Credentials = new NetworkCredential(FtpUser, FtpPassword);
                request.Timeout = 20000;
                request.KeepAlive = false;
                byte[] daten = Encoding.Default.GetBytes(inhalt);
                request.ContentLength = daten.Length;
                using (Stream stream = request.GetRequestStream()) stream.Write(daten, 0, daten.Length);
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                    Global.Debug("Upload " + ftpUrl + ": " + response.StatusDescription);
                // True only after the server has answered; any exception, including a timeout,
                // yields false.
                return true;
            }
            catch (Exception ex)
            {
                Global.Debug("Upload " + ftpUrl + ": " + ex.Message, Global.DebugRegion.None);
                return false;
            }
            finally { request.Abort(); }
        }

        /// <summary>Einstellungen des Postfachs, das der Delta-Rechner abfragt.</summary>
        public void DoLvrMailboxEinstellungen()
        {
            // Works on a copy made by serializing and deserializing, so edits in the PropertyGrid
            // reach the site only after OK.
            EmailAccounts konto = (EmailAccounts)EmailSerializer.Deserialize(new StringReader(EmailXml));
            // A small dialog built in code: a PropertyGrid fills the form above a button bar, and
            // Enter and Escape map to OK and Cancel.
            using (Form form = new Form { Text = "Mailboxabfrage " + FullSlashName, Size = new Size(440, 460), StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false })
            {
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
                Button abbrechen = new Button { Text = language.Class_NewModulDialog_buttonCancel, DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
                Panel leiste = new Panel { Dock = DockStyle.Bottom, Height = 30 };
                leiste.Controls.Add(ok);
                leiste.Controls.Add(abbrechen);
                form.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = konto, ToolbarVisible = false });
                form.Controls.Add(leiste);
                form.AcceptButton = ok;
                form.CancelButton = abbrechen;
                if (form.ShowDialog() != DialogResult.OK) return;
            }
            // Assigning through the property writes the XML column when AutoSave is on.
            EmailAccount = konto;
        }
        #endregion

        #region Zyklischer CSV-Export
        private void CsvExportTimer_Tick(object state)
        {
            // Runs on every tick but acts only when the site is not disposed, this instance is
            // master, and the export is enabled with a positive cycle and a path.
            if (disposed || !Global.Master || !mCsvDataExport || mCsvDataExportCycle <= 0 || mCsvDataExportPath == "") return;
            DateTime jetzt = DateTime.Now;
            // Example: with a cycle of 15 and the last export stamped 10:00, ticks before 10:15
            // return, and the first tick at or after 10:15 exports. A MinValue stamp exports at
            // the next tick.
            if (mCsvDataExportDoneDateTime != DateTime.MinValue && jetzt < mCsvDataExportDoneDateTime.AddMinutes(mCsvDataExportCycle)) return;
            // The stamp is set and stored before the event is raised, truncated to the minute, so
            // a failing export is only tried again after the next full cycle.
            CsvDataExportDoneDateTime = new DateTime(jetzt.Year, jetzt.Month, jetzt.Day, jetzt.Hour, jetzt.Minute, 0);
            try { ExportCsv?.Invoke(this, new ExportCsv_EventArgs(this)); }
            catch (Exception ex) { Global.Debug(ex); }
        }
        #endregion

        #region Module
        /// <summary>
        /// The three GetModule overloads return the first matching child module, or null.
        /// </summary>
        public Class_Modul GetModule(string Bezeichnung)
        {
            return Nodes.OfType<Class_Modul>().FirstOrDefault(m => m.Bezeichnung == Bezeichnung);
        }

        public Class_Modul GetModule(uint Seriennummer)
        {
            return Nodes.OfType<Class_Modul>().FirstOrDefault(m => m.Seriennummer == Seriennummer);
        }

        /// <summary>Modul nach seiner ID in T_Modul.</summary>
        public Class_Modul GetModule(long ID)
        {
            return Nodes.OfType<Class_Modul>().FirstOrDefault(m => m.ID == ID);
        }

        /// <summary>
        /// True if any repeater module under this site already uses the number.
        /// </summary>
        public bool ExistRepNum(int Repeaternummer)
        {
            return Nodes.OfType<Class_Repeatermodul>().Any(r => r.RepeaterNummer == Repeaternummer);
        }

        /// <summary>Nächster freier Name für ein unbekanntes Modul.</summary>
        public string FreeUnknownName()
        {
            // The loop ends because a site has finitely many modules. For example, with numbers 1
            // and 2 taken, number 3 is returned.
            for (int i = 1; ; i++)
            {
                string name = language.UNKNOWN_MODUL + " " + i;
                if (GetModule(name) == null) return name;
            }
        }

        public bool IsTimeTableAvoided(DateTime ZeitstempelUTC)
        {
            // A time counts as avoided if either the site's weekly table or the project's says so.
            return avoidWeekTimeTable.IsTimeTableAvoided(ZeitstempelUTC) || Projekt.IsTimeTableAvoided(ZeitstempelUTC);
        }

        public void DeleteArchiv()
        {
            // A copy of the module list is iterated, so Nodes may change during the loop.
            foreach (Class_Modul modul in Nodes.OfType<Class_Modul>().ToList()) modul.DeleteArchiv();
        }

        /// <summary>
        /// Catch-all modules named "~~ ohne Zuordnung...~~" are excluded from labels and from the
        /// export.
        /// </summary>
        private static bool OhneZuordnung(Class_Modul m) => m.Bezeichnung.StartsWith("~~ ohne Zuordnung") && m.Bezeichnung.EndsWith("~~");

        /// <summary>
        /// Modules to print or export: everything except those catch-all modules and the T-Check
        /// data module.
        /// </summary>
        private List<Class_Modul> ZuDruckendeModule => Nodes.OfType<Class_Modul>()
            .Where(m => !OhneZuordnung(m) && !(m is Class_TCheckModul t && t.IsDataModul)).ToList();
        #endregion

        #region Anlegen, Vorlage, Löschen
        /// <summary>
        /// Legt einen Standort an (mit isConfigMode fragt ein Dialog nach dem Namen), schreibt seine
        /// Zeile in T_Standorte und wählt ihn im Baum aus. Ein vorhandener Standort gleichen Namens
        /// wird ohne Dialog nur ausgewählt. isExt: vom Delta-Rechner gelesen (url, port, repeaterConfigPort).
        /// </summary>
        public static bool StandortNeu(Form_LogIt main, Class_Projekt projekt, ref string bezeichnung, bool isConfigMode = false, bool isExt = false,
            uint repPlus = 1, uint repMinus = 0, string ftpUser = "", string url = "", int tlsFormat = 15, ushort port = 0, ushort repeaterConfigPort = 24,
            Class_Standort vorlage = null, string ftpPassword = "")
        {
            // Without a project nothing is created.
            if (projekt == null) return false;
            if (isConfigMode)
            {
                // Blank names and names already used in the project lead to another prompt; only
                // Cancel leaves the loop without a site.
                while (true)
                {
                    if (InputBox.Show(language.Form_LogIt_Neuer_Standort, language.Form_LogIt_neuer_Standort_Abfrage, ref bezeichnung, 50, Global.NameExclusionList) == DialogResult.Cancel)
                        return false;
                    if (bezeichnung.Trim() == "") continue;
                    if (projekt.GetStandort(bezeichnung) == null) break;
                    MessageBox.Show(language.Form_LogIt_Doppelter_Standort + "\r\n" + bezeichnung, language.Form_LogIt_Neuer_Standort, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                // Outside config mode, an existing site of the same name counts as success and is
                // only selected.
                if (string.IsNullOrEmpty(bezeichnung)) return false;
                Class_Standort vorhanden = projekt.GetStandort(bezeichnung);
                if (vorhanden != null)
                {
                    if (main != null) main.treeView_Main.SelectedNode = vorhanden;
                    return true;
                }
            }

            Class_Standort standort;
            Recordset rs = new RecordsetClass();
            try
            {
                // "where false" opens an empty recordset, into which AddNew inserts the new row
                // with default values. The constructor then reads that row, and the recordset is
                // closed afterwards.
                if (!DB.RsOpen(projekt.Datenbank, rs, "T_Standorte where false")) throw new Exception("T_Standorte");
                rs.AddNew(new object[] { "Bezeichnung", "FtpPort", "Pollzyklus", "PollDoneDate", "FtpUser", "FtpPassword", "ConfigPort", "LvrComPort", "ReceiverTyp" },
                    new object[] { bezeichnung, 21, 0, new DateTime(2000, 1, 1), "seldarel", "admin", 5050, 1, (int)ReceiverType.NONE });
                // The constructor ends with AutoSave on, so each assignment below writes its
                // column at once.
                standort = new Class_Standort(main, projekt, rs.Fields, projekt.Datenbank);
                rs.Close();
            }
            catch (Exception ex)
            {
                Global.Debug(ex);
                MessageBox.Show(language.Form_LogIt_Standort_anlegefehler + "\r\n" + ex.Message, language.Form_LogIt_Neuer_Standort, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Sites read from the Delta computer become DELTA sites; a port of 0 keeps the default
            // FTP port.
            if (isExt)
            {
                standort.ReceiverTyp = ReceiverType.DELTA;
                standort.Receiver.DeltaUrl = url;
                if (port != 0) standort.FtpPort = port;
                standort.LVRsqlConfigPort = repeaterConfigPort;
            }
            // Empty strings keep the defaults.
            if (ftpUser != "") standort.FtpUser = ftpUser;
            if (ftpPassword != "") standort.FtpPassword = ftpPassword;
            // A template then overwrites the settings that CopyRelevantsTo copies, including the
            // receiver type set above.
            if (vorlage != null) CloneSchablone(vorlage, standort);
            if (main != null) main.treeView_Main.SelectedNode = standort;
            return true;
        }

        /// <summary>Übernimmt die Standortdaten der Vorlage (die Module kopiert Class_Modul.CloneSchablone).</summary>
        public static void CloneSchablone(Class_Standort Vorlage, Class_Standort Ziel)
        {
            // Delegates to CopyRelevantsTo on the template.
            Vorlage.CopyRelevantsTo(Ziel);
        }

        /// <summary>Kopiert die Einstellungen (nicht Name, Empfänger-URL und Module) auf einen anderen Standort.</summary>
        public void CopyRelevantsTo(Class_Standort Ziel)
        {
            // A null target or the same site copies nothing.
            if (Ziel == null || Ziel == this) return;
            // Fields are written directly, bypassing the setters, so there is no write per field;
            // Save at the end writes the whole row once.
            Ziel.mReceiverTyp = mReceiverTyp;
            Ziel.mFtpUser = mFtpUser;
            Ziel.mFtpPassword = mFtpPassword;
            Ziel.mFtpPort = mFtpPort;
            Ziel.mLVRPollzyklus = mLVRPollzyklus;
            Ziel.mLVRsqlConfigPort = mLVRsqlConfigPort;
            Ziel.mLVRMaschinenTyp = mLVRMaschinenTyp;
            Ziel.mCsvDataExport = mCsvDataExport;
            Ziel.mCsvDataExportPath = mCsvDataExportPath;
            Ziel.mCsvDataExportCycle = mCsvDataExportCycle;
            Ziel.mTTRFtpPollzyklus = mTTRFtpPollzyklus;
            Ziel.mTTRAutoConfig = mTTRAutoConfig;
            Ziel.mTTRAutoConfigSaveInterval = mTTRAutoConfigSaveInterval;
            Ziel.mTTRLogdatenabfrage = mTTRLogdatenabfrage;
            Ziel.mTTRLogzyklus = mTTRLogzyklus;
            Ziel.mTTRWiederbeschaffungsintervall = mTTRWiederbeschaffungsintervall;
            Ziel.mModbusAdresse = mModbusAdresse;
            Ziel.mModbusBaudrate = mModbusBaudrate;
            Ziel.mModbusParity = mModbusParity;
            Ziel.mTcbProfileFileName = mTcbProfileFileName;
            // Array.Copy copies references, so both sites then share the same TcbTemplate objects.
            Array.Copy(tcbTemplates, Ziel.tcbTemplates, tcbTemplates.Length);
            TTR.AlarmPlan.CopyRelevantsTo(Ziel.TTR.AlarmPlan);
            avoidWeekTimeTable.CopyTo(Ziel.avoidWeekTimeTable);
            // Save needs the target's Datenbank and a non-zero ID; otherwise the copy stays in
            // memory only.
            Ziel.Save();
        }

        /// <summary>Löscht den Standort mit seinen Modulen, Messkanälen, Messdaten und seinem Empfänger.</summary>
        public void Delete()
        {
            // The flags are set and polling is stopped first, so no write-back or poll touches
            // rows that are being deleted.
            Removing = true;
            AutoSave = false;
            TTR.Poll = false;
            TTR.FtpPollStop();
            // Each module deletes itself; a failure is logged and the rest of the deletion goes
            // on.
            foreach (Class_Modul modul in Nodes.OfType<Class_Modul>().ToList())
            {
                if (!modul.Delete()) Global.Debug("Delete " + modul.FullSlashName + " fehlgeschlagen", Global.DebugRegion.None);
            }
            if (Datenbank != null)
            {
                // The receiver row is deleted only when it has an ID. Without a database, only the
                // in-memory node is removed.
                if (Receiver.ID != 0) ZeileLöschen("T_Receiver where ID = " + Receiver.ID);
                ZeileLöschen("T_Standorte where ID = " + ID);
            }
            Dispose();
        }

        private void ZeileLöschen(string tabelleUndBedingung)
        {
            Recordset rs = new RecordsetClass();
            // Only the first matching row is deleted; if the recordset cannot be opened, nothing
            // happens.
            if (!DB.RsOpen(Datenbank, rs, tabelleUndBedingung)) return;
            if (rs.RecordCount > 0)
            {
                rs.MoveFirst();
                rs.Delete(AffectEnum.adAffectCurrent);
            }
            rs.Close();
        }

        /// <summary>Beendet Abfragen und Zeitgeber und nimmt den Standort aus dem Baum.</summary>
        public void Dispose()
        {
            // Repeated calls do no harm: the cleanup runs once, and removing from the parent does
            // nothing once Parent is null.
            Removing = true;
            if (!disposed)
            {
                disposed = true;
                AutoSave = false;
                // disposed is already true, which CsvExportTimer_Tick checks, and the timer is
                // stopped so no further ticks come.
                csvExportTimer?.Dispose();
                try { TTR?.Dispose(); }
                catch (Exception ex) { Global.Debug(ex); }
            }
            Parent?.Nodes.Remove(this);
        }

        public static Class_Standort Get(TreeNode node)
        {
            // Resolves a tree node to its site: the site itself, a module's site, or the site of a
            // channel's module. Projects and other nodes give null.
            switch (node)
            {
                case Class_Standort standort: return standort;
                case Class_Modul modul: return modul.Standort;
                case Class_Messkanal kanal: return kanal.Modul?.Standort;
                default: return null;
            }
        }

        /// <summary>Standort einer Zeile der Meldungsliste (Spalten Projekt und Standort).</summary>
        public static Class_Standort GetStandort(TreeView treeView, DataGridViewRow meldung)
        {
            try
            {
                // Both lookups use the Name keys set by the Bezeichnung setters. A missing cell,
                // an unknown name or a wrong type all end in null.
                return ((Class_Projekt)treeView.Nodes[(string)meldung.Cells["Column_Meldung_Projekt"].Value])
                    .Nodes[(string)meldung.Cells["Column_Meldung_Standort"].Value] as Class_Standort;
            }
            catch { return null; }
        }
        #endregion

        #region T-Check-Profile
        /// <summary>
        /// Profildatei: Kopfzeile "Slot;Bezeichnung;Anzeigeposition;Min;Max;Vergleich", dann je Profil
        /// eine Zeile (Slot 0..99, Grenzen in °C, ±299 = keine Grenze, Vergleich 0..2 oder Name aus CompareMethodType).
        /// </summary>
        public void SetTcbProfileFileName(string Dateiname)
        {
            // Only a file that loads completely is adopted. The name is then stored, the data
            // module's channels are rebuilt, and every real T-Check module gets DirtyConfig set.
            if (!LoadTcbTemplates(Dateiname, false)) return;
            mTcbProfileFileName = Dateiname;
            UpdateDB("TcbProfileFileName", Dateiname);
            TCheckDataModul?.CreateChannels();
            foreach (Class_TCheckModul modul in Nodes.OfType<Class_TCheckModul>().Where(m => m.IsRealModul)) modul.DirtyConfig = true;
        }

        private bool LoadTcbTemplates(string Dateiname, bool leise)
        {
            // In quiet mode (startup), a file that does not exist also returns false, without a
            // message.
            if (string.IsNullOrEmpty(Dateiname) || (leise && !File.Exists(Dateiname))) return false;
            // Parsing goes into a fresh array that is copied over tcbTemplates only after every
            // line has passed, so a bad file leaves the previous profiles untouched.
            TcbTemplate[] neu = new TcbTemplate[tcbTemplates.Length];
            try
            {
                string[] zeilen = File.ReadAllLines(Dateiname, Encoding.Default);
                // The header line must have at least six fields.
                if (zeilen.Length == 0 || zeilen[0].Split(';').Length < 6)
                {
                    if (!leise) MessageBox.Show(language.Class_Standort_TCP_load_failed_header + "\r\n" + Dateiname, language.Class_Standort_TCP_load_failed, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                for (int i = 1; i < zeilen.Length; i++)
                {
                    if (zeilen[i].Trim() == "") continue;
                    string[] s = zeilen[i].Split(';');
                    TcbTemplate t = new TcbTemplate { ProfileUsed = true };
                    // Example line "3;Cold;2;-20;5;1": slot 3, display index 2, limits -20 and 5,
                    // compare LesserOrEqualToMaxLimitAsSuccess. Enum.TryParse takes a name or a
                    // number, and IsDefined rejects numbers outside 0..2. A slot of 100 or more
                    // fails.
                    if (s.Length < 6 || !byte.TryParse(s[0], out byte slot) || slot >= neu.Length || !int.TryParse(s[2], out t.DisplayIndex)
                        || !short.TryParse(s[3], out t.MinTemperature) || !short.TryParse(s[4], out t.MaxTemperature)
                        || !Enum.TryParse(s[5].Trim(), out t.CompareMethod) || !Enum.IsDefined(typeof(TcbTemplate.CompareMethodType), t.CompareMethod))
                    {
                        // The message shows the 1-based row in the file.
                        if (!leise) MessageBox.Show(language.Class_Standort_TCP_load_checkFormat + "\r\n" + Dateiname + " (" + (i + 1) + ")", language.Class_Standort_TCP_load_failed, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    t.DisplayName = s[1].Trim();
                    // A slot listed twice keeps its later line; slots not listed stay null.
                    neu[slot] = t;
                }
            }
            catch (Exception ex)
            {
                Global.Debug(ex);
                if (!leise) MessageBox.Show(ex.Message, language.Class_Standort_TCP_load_failed, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            Array.Copy(neu, tcbTemplates, neu.Length);
            return true;
        }

        public TcbTemplate GetTcbTemplate(byte Slot)
        {
            // Out-of-range or empty slots yield a fresh default template (unused, limits 299),
            // never null.
            return Slot < tcbTemplates.Length && tcbTemplates[Slot] != null ? tcbTemplates[Slot] : new TcbTemplate();
        }

        /// <summary>
        /// Profilblock für den T-Checker: je Slot 32 Bytes: benutzt (1), Vergleich (1), Min und Max
        /// (Int16, little endian), Anzeigeposition (1), 25 Bytes Name (nullterminiert aufgefüllt).
        /// </summary>
        public List<byte> TcbTemplateBinary()
        {
            // 100 slots of 32 bytes each give 3200 bytes, in slot order.
            List<byte> bytes = new List<byte>();
            for (byte slot = 0; slot < tcbTemplates.Length; slot++)
            {
                TcbTemplate t = GetTcbTemplate(slot);
                bytes.Add((byte)(t.ProfileUsed ? 1 : 0));
                bytes.Add((byte)t.CompareMethod);
                // BitConverter uses the machine's byte order, which is little endian on x86 and
                // x64.
                bytes.AddRange(BitConverter.GetBytes(t.MinTemperature));
                bytes.AddRange(BitConverter.GetBytes(t.MaxTemperature));
                // Clamped to 0..255, so the default index -1 becomes 0.
                bytes.Add((byte)Math.Max(0, Math.Min(255, t.DisplayIndex)));
                byte[] name = new byte[25];
                byte[] text = Encoding.Default.GetBytes(t.DisplayName ?? "");
                // At most 24 name bytes are copied, so the 25th byte always stays 0; a 30-byte
                // name is cut to 24.
                Array.Copy(text, name, Math.Min(text.Length, name.Length - 1));
                bytes.AddRange(name);
            }
            return bytes;
        }

        /// <summary>Legt das Datenmodul an, das die Messkanäle aller T-Checker des Standorts hält.</summary>
        public void NewSiteDataModule(Recordset T_Modul, Recordset T_Messkanal)
        {
            // At most one data module is created per site.
            if (TCheckDataModul != null) return;
            Class_Modul modul = Class_Modul.NewModul(Class_TCheckModul.DataModulID, this, Class_Modul.ModultypenToString(Class_Modul.MODULTYP.TCHECKMODUL),
                true, null, null, false, T_Modul: T_Modul, T_Messkanal: T_Messkanal);
            // Cached before the null check; a result that is not a T-Check module leaves the cache
            // null.
            mTCheckDataModul = modul as Class_TCheckModul;
            if (modul == null) return;
            // The row and its channels go into the recordsets supplied by the caller.
            modul.Save(T_Modul);
            modul.CreateChannels(T_Messkanal);
        }
        #endregion

        #region Logdatenabfrageanalyse, Etiketten, Installationstool
        /// <summary>Soll- und Ist-Datum der letzten Archivabfrage je Sensoraktormodul in Form_Logdatenabfrageanalyse.</summary>
        public void Logdatenabfrageanalyse()
        {
            // Only sensor-actor modules are analysed; if there are none, an information box is
            // shown instead.
            List<Class_Sensoraktormodul> module = Nodes.OfType<Class_Sensoraktormodul>().ToList();
            if (module.Count == 0)
            {
                MessageBox.Show(language.Class_Standort_Keine_Logdatenanalysedaten, language.Form_Logdatenabfrageanalyse_Headline, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            Form_Logdatenabfrageanalyse form = new Form_Logdatenabfrageanalyse();
            // Double-clicking a row selects the module whose serial string matches the row's
            // Column_Seriennummer.
            form.ModulDoubleClick += (sender, row) =>
            {
                Class_Modul m = module.FirstOrDefault(x => x.SeriennummerToString(false) == row.Cells["Column_Seriennummer"].Value as string);
                if (m?.TreeView != null) m.TreeView.SelectedNode = m;
            };
            bool lesefehler = false;
            Global.WaitCursor = true;
            foreach (Class_Sensoraktormodul modul in module)
            {
                // Stops early when the form reports an abort.
                if (form.Abort) break;
                // Default actual date; TTR sites replace it with the values read from the
                // registers.
                DateTime ist = modul.TTRFtpARCHPollDoneDate;
                if (mReceiverTyp == ReceiverType.TTR)
                {
                    // datum packs the day in bits 0-4, the month in bits 5-8 and the year since
                    // 2000 from bit 9 upward; zeit counts 2-second steps. Example: datum 12399
                    // gives year offset 24, month 3, day 15, and zeit 1800 adds 3600 s. A datum of
                    // zero, day 0, or a month outside 1..12 counts as a read error.
                    if (modul.ReadVirtualData(ARCHIV_AUTOREAD, out ushort datum) && modul.ReadVirtualData(ARCHIV_AUTOREAD + 1, out ushort zeit)
                        && datum != 0 && datum % 32 >= 1 && (datum >> 5) % 16 >= 1 && (datum >> 5) % 16 <= 12)
                    {
                        // Impossible days, such as 31 in a 30-day month, throw and are flagged as
                        // read errors too.
                        try { ist = new DateTime(2000 + (datum >> 9), (datum >> 5) % 16, datum % 32, 0, 0, 0, DateTimeKind.Utc).AddSeconds(zeit * 2); }
                        catch (ArgumentOutOfRangeException) { lesefehler = true; }
                    }
                    else lesefehler = true;
                }
                Class_RealerMesskanal de1 = modul.GetRealenMesskanal(Class_TTP.TTX_DATA.eDT_DIG1);
                // int.MinValue marks "no value" and leaves the text empty; otherwise the channel's
                // on or off text is used.
                string de1Text = de1 == null || de1.Wert == int.MinValue ? "" : (de1.Wert != 0 ? de1.graphScale.TextOn : de1.graphScale.TextOff);
                form.Add(modul, SollAuslesedatum(de1), ist, de1Text);
            }
            Global.WaitCursor = false;
            // Read errors are reported once for the whole run.
            if (lesefehler)
                MessageBox.Show(language.Class_Standort_Keine_Read_ArchivAutoread_failed, language.Form_Logdatenabfrageanalyse_Headline, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>Letzter Zeitpunkt, zu dem der TTR nach TTRLogdatenabfrage hätte abfragen sollen (UTC; MinValue = unbekannt).</summary>
        private DateTime SollAuslesedatum(Class_RealerMesskanal de1)
        {
            // The low 4 bits select the mode and the upper bits hold minutes of the day. Example:
            // 6241 = 390<<4 | 1, which is mode 1 at 06:30 local time. Before 06:30, yesterday's
            // 06:30 is returned; the result is converted to UTC.
            switch (mTTRLogdatenabfrage & 0x0F)
            {
                case 1:
                case 3:
                    DateTime heute = DateTime.Now.Date.AddMinutes(mTTRLogdatenabfrage >> 4);
                    return (heute <= DateTime.Now ? heute : heute.AddDays(-1)).ToUniversalTime();
                // Mode 4 takes the DE1 channel's timestamp; all other modes give MinValue.
                case 4:
                    return de1 == null ? DateTime.MinValue : de1.Zeitstempel;
                default:
                    return DateTime.MinValue;
            }
        }

        /// <summary>Druckt je Modul ein Etikett (Bezeichnung, Seriennummer, Standort) auf dem Standarddrucker.</summary>
        public void PrintLabels(Class_Modul Modul = null)
        {
            // Either the single given module or all printable modules; an empty list ends early.
            List<Class_Modul> module = Modul != null ? new List<Class_Modul> { Modul } : ZuDruckendeModule;
            if (module.Count == 0) return;
            int index = 0;
            using (PrintDocument pd = new PrintDocument { DocumentName = language.InstallationToolPrintLables })
            using (Font fett = new Font("Arial", 12, FontStyle.Bold))
            using (Font normal = new Font("Arial", 10))
            {
                // One label per page. The captured index walks the list, and HasMorePages stays
                // true until the last module.
                pd.PrintPage += (sender, e) =>
                {
                    Class_Modul m = module[index++];
                    float x = e.MarginBounds.Left, y = e.MarginBounds.Top;
                    e.Graphics.DrawString(m.Bezeichnung, fett, Brushes.Black, x, y);
                    y += fett.GetHeight(e.Graphics);
                    e.Graphics.DrawString(m.SeriennummerToPointedString(), normal, Brushes.Black, x, y);
                    y += normal.GetHeight(e.Graphics);
                    e.Graphics.DrawString(FullSlashName, normal, Brushes.Black, x, y);
                    e.HasMorePages = index < module.Count;
                };
                // Print errors are logged and shown. The fonts and the document are disposed after
                // Print returns.
                try { pd.Print(); }
                catch (Exception ex)
                {
                    Global.Debug(ex);
                    MessageBox.Show(ex.Message, language.PrintLabels + Bezeichnung, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Schreibt die Module des Standorts für das Installationstool in eine CSV-Datei
        /// (Eigene Dateien\InstallationTool\Projekt_Standort.csv) und als Zeilen in das Blatt
        /// (first: mit Kopfzeile). Gibt den Pfad der Datei zurück, "" wenn nichts exportiert wurde.
        /// </summary>
        public string Export2InstallTool(bool first, Excel.Workbook wb, Excel.Worksheet ws)
        {
            List<Class_Modul> module = ZuDruckendeModule;
            if (module.Count == 0) return "";
            // The same header text is used for the first CSV line and for sheet row 1.
            string[] kopf = language.InstallToolExportHeader.Split(';');
            try
            {
                string verzeichnis = Path.Combine(Global.MyDocuments, "InstallationTool");
                Directory.CreateDirectory(verzeichnis);
                string pfad = Path.Combine(verzeichnis, Projekt.Bezeichnung + "_" + Bezeichnung + ".csv");
                // Sheet row 1 gets the header only when first is true.
                if (first)
                    for (int c = 0; c < kopf.Length; c++) ws.Cells[1, c + 1] = kopf[c];
                // Starts below row 1 and walks down column A to the last filled row, so each call
                // appends. Example: a header plus 4 rows from an earlier site give zeile 5, so the
                // first module goes to row 6.
                int zeile = 1;
                while (((Excel.Range)ws.Cells[zeile + 1, 1]).Value2 != null) zeile++;
                // The CSV file is overwritten on every call, in UTF-8.
                using (StreamWriter sw = new StreamWriter(pfad, false, Encoding.UTF8))
                {
                    sw.WriteLine(language.InstallToolExportHeader);
                    foreach (Class_Modul m in module)
                    {
                        // Six columns: project, site, module, dotted serial number, module type,
                        // and data point ID (empty when null).
                        string[] werte = { Projekt.Bezeichnung, Bezeichnung, m.Bezeichnung, m.SeriennummerToPointedString(), m.ModultypToString(), m.Datenpunktkennung ?? "" };
                        sw.WriteLine(string.Join(";", werte));
                        zeile++;
                        for (int c = 0; c < werte.Length; c++) ws.Cells[zeile, c + 1] = werte[c];
                    }
                }
                return pfad;
            }
            catch (Exception ex)
            {
                // Any file or Excel error is logged and returns "".
                Global.Debug(ex);
                return "";
            }
        }
        #endregion
    }
}
