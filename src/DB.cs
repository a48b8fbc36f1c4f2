/*
 * Keeps one Jet database file per project, named GSL_<project>.mdb in the folder that Path
 * resolves, and reaches it through ADODB connections and recordsets built on the PROVIDER prefix.
 * Schema and Indizes hold the full table layout: Create builds a new file from them, and Update
 * brings an existing file up to date by adding only the tables and columns it lacks. The open
 * helpers close and reopen a connection or recordset as needed and turn failures into false plus a
 * debug line. The option, row-update and serial-number lookups all build on RsOpen and its static
 * cursor, so RecordCount can be checked before MoveFirst. A project's long-lived Datenbank
 * connection is shared with Pack, which must close it to compact the file and reopens it
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ADODB;

namespace Seldarel.AlnoNex
{
    /// <summary>
    /// The project databases: one Jet file GSL_&lt;Projekt&gt;.mdb per project in DB.Path, reached
    /// through ADODB; options as Key/Value rows in T_Options.
    /// </summary>
    public static class DB
    {
        /// <summary>Counters of direct inserts into T_LogMessdaten ([0] memory card, [1] live values).</summary>
        public static int[] InsertIntoT_LogMessdaten = new int[2];

        /// <summary>
        /// Connection string prefix to which the full file path is appended directly; the same
        /// prefix serves ADODB opens, ADOX creation and JRO compaction.
        /// </summary>
        const string PROVIDER = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";

        #region Schema
        /// <summary>Every table with its columns in Jet DDL; Create makes them all, Update adds what an older file lacks.</summary>
        static readonly string[][] Schema =
        {
            new[] { "T_Standorte", "[ID] COUNTER PRIMARY KEY", "[Bezeichnung] TEXT(255)", "[FtpPort] LONG", "[Pollzyklus] LONG", "[PollDoneDate] DATETIME",
                "[FtpUser] TEXT(255)", "[FtpPassword] TEXT(255)", "[ConfigPort] LONG", "[LvrComPort] LONG", "[LvrMaschinenTyp] TEXT(255)",
                "[TTRFtpPollDoneDate] DATETIME", "[CsvDataExport] YESNO DEFAULT 0", "[CsvDataExportPath] TEXT(255)", "[CsvDataExportCycle] LONG",
                "[CsvDataExportDoneDateTime] DATETIME", "[ReceiverID] LONG", "[ReceiverTyp] LONG", "[TTRFtpPollzyklus] LONG", "[TTRComBaud] LONG",
                "[TTRPoll] YESNO DEFAULT 0", "[TTRAutoConfig] YESNO DEFAULT 0", "[TTRAutoConfigSaveInterval] LONG", "[TTRLogdatenabfrage] LONG",
                "[TTRLogzyklus] LONG", "[TTRWiederbeschaffungsintervall] LONG", "[TTRComModbusAdresse] LONG", "[TTRAlarmPlan] MEMO",
                "[ModbusAdresse] LONG", "[ModbusBaudrate] LONG", "[ModbusParity] LONG", "[TcbProfileFileName] TEXT(255)", "[EmailAccount] MEMO",
                "[AssignedWeekTimePlan] MEMO" },
            new[] { "T_Modul", "[ID] COUNTER PRIMARY KEY", "[Seriennummer] LONG DEFAULT 0", "[BinaryMode] SHORT DEFAULT 2", "[Bezeichnung] TEXT(255)",
                "[Datenpunktkennung] TEXT(255)", "[StandortID] LONG", "[Feldstärke] LONG DEFAULT 0", "[Platziert] YESNO DEFAULT 0",
                "[Batteriekapazitaet] LONG DEFAULT 0", "[Modulzusatzinfo] MEMO", "[ModulUserinfo] MEMO", "[Startdatum] DATETIME", "[Kalibrierdatum] DATETIME",
                "[Sendeintervall] LONG DEFAULT 0", "[StammdatenID] LONG DEFAULT 0", "[Hardwarekonfiguration] LONG DEFAULT 0",
                "[Anwendungskonfiguration] LONG DEFAULT 0", "[Logkonfiguration] LONG DEFAULT 0", "[Archivsendezeit_0] LONG DEFAULT 0",
                "[Archivsendezeit_1] LONG DEFAULT 0", "[Optionen] LONG DEFAULT 0", "[Firmwareversion] TEXT(255)", "[DirtyConfig] YESNO DEFAULT 0",
                "[ReadOutDate] DATETIME", "[TTRFtpARCHPollDoneDate] DATETIME", "[Repeaternummer] LONG DEFAULT 0", "[SAMTemperaturEin] DOUBLE",
                "[SAMTemperaturAus] DOUBLE", "[SAMCoolingOff] LONG DEFAULT 0", "[SAMCoolingOn] LONG DEFAULT 0", "[SAMCoolingOffMax] DOUBLE",
                "[SAMCoolingOnMin] DOUBLE", "[SAMParameterField] LONG DEFAULT 0", "[SAMNv27] LONG DEFAULT 0", "[SAMIsAlarmMelder] YESNO DEFAULT 0",
                "[LastValueAddChannelID] LONG DEFAULT 0", "[IsLogger] YESNO DEFAULT 0", "[AssignedWeekTimePlan] MEMO" },
            new[] { "T_Messkanal", "[ID] COUNTER PRIMARY KEY", "[ModulID] LONG", "[Anzeigekanalposition] LONG DEFAULT 0", "[Datentyp] LONG DEFAULT 0",
                "[Kanaltyp] LONG DEFAULT 0", "[Einheit] LONG DEFAULT 0", "[Wertebildung] LONG DEFAULT 0", "[Bezeichnung] TEXT(255)", "[Wert] DOUBLE",
                "[Zeitstempel] DATETIME", "[ReduktionsIntervall] LONG DEFAULT 0", "[DateDatenreduziert] DATETIME", "[Aktiv] YESNO DEFAULT 0",
                "[Skalierung] DOUBLE", "[Offset] DOUBLE", "[GraphBaseline] DOUBLE", "[GraphInterval] DOUBLE", "[GraphMin] DOUBLE", "[GraphMax] DOUBLE",
                "[GraphTextOff] TEXT(255)", "[GraphTextOn] TEXT(255)", "[BezugskanalID] LONG DEFAULT -1", "[Parameter] MEMO", "[AssignedWeekTimePlan] MEMO" },
            new[] { "T_LogMessdaten", "[ID] COUNTER PRIMARY KEY", "[KanalID] LONG", "[Zeitstempel] DATETIME", "[Wert] DOUBLE", "[HashString] TEXT(255)",
                "[Bemerkung] MEMO", "[Paketfolgenummer] LONG", "[Signalstärke] LONG", "[Quittiert] TEXT(255)" },
            new[] { "T_Meldungen", "[ID] COUNTER PRIMARY KEY", "[Seriennummer] LONG", "[Bezeichnung] TEXT(255)", "[Standort] TEXT(255)",
                "[Zeitstempel] DATETIME", "[Kanal] TEXT(255)", "[Meldung] MEMO", "[Wert] DOUBLE", "[MinGrenzwert] DOUBLE", "[MaxGrenzwert] DOUBLE",
                "[Einheit] TEXT(255) DEFAULT ''", "[Alarm] YESNO DEFAULT 0", "[Quittiert] TEXT(255)", "[Bemerkung] MEMO" },
            new[] { "T_Alarm", "[ID] COUNTER PRIMARY KEY", "[MesskanalID] LONG", "[Typ] TEXT(255)", "[MaxGrenzwert] DOUBLE", "[MinGrenzwert] DOUBLE",
                "[Verzögerung] LONG DEFAULT 0", "[ActiveMask] LONG DEFAULT 0", "[Active] YESNO DEFAULT 0" }
                // The alarm time plans: Zeiplan<day>Von/Bis for every Class_Zeitplan.ALARMPLANTYPE.
                .Concat(Enum.GetNames(typeof(Class_Zeitplan.ALARMPLANTYPE)).SelectMany(t => new[] { "[Zeiplan" + t + "Von] DATETIME", "[Zeiplan" + t + "Bis] DATETIME" })).ToArray(),
            new[] { "T_Options", "[ID] COUNTER PRIMARY KEY", "[Key] TEXT(255)", "[Value] MEMO" },
            new[] { "T_Receiver", "[ID] COUNTER PRIMARY KEY", "[Seriennummer] LONG DEFAULT 0", "[Bezeichnung] TEXT(255)", "[TTRUrl] TEXT(255)",
                "[DeltaUrl] TEXT(255)", "[DeltaTTR_Type] LONG", "[LogItEmailAdresse] TEXT(255)", "[LogItWarnmeldungen] YESNO DEFAULT 0",
                "[LogItAlarmmeldungen] YESNO DEFAULT 0", "[ExternEmailAdresseWarnung] TEXT(255)", "[ExternEmailAdresseAlarm] TEXT(255)",
                "[ExternWarnmeldungen] YESNO DEFAULT 0", "[ExternAlarmmeldungen] YESNO DEFAULT 0", "[SmsEmailAdresse] TEXT(255)",
                "[SmsTelefonnummerWarnung] TEXT(255)", "[SmsTelefonnummerAlarm] TEXT(255)", "[SmsWarnmeldungen] YESNO DEFAULT 0",
                "[SmsAlarmmeldungen] YESNO DEFAULT 0", "[AbsenderWarnung] TEXT(255)", "[AbsenderAlarm] TEXT(255)", "[LVRPollIpTable] YESNO DEFAULT 0",
                "[CsvExportFolder] TEXT(255)", "[GlobalWarningActive] YESNO DEFAULT 0", "[RepeaterGrenzwertSignalstaerke] LONG DEFAULT 0",
                "[RepeaterGrenzwertFehlerstatus] LONG DEFAULT 0", "[RepeaterGrenzwertDirektEmpfangeneModule] LONG DEFAULT 0",
                "[RepeaterVerzoegerungSignalstaerke] LONG DEFAULT 0", "[RepeaterVerzoegerungFehlerstatus] LONG DEFAULT 0",
                "[RepeaterVerzoegerungDirektEmpfangeneModule] LONG DEFAULT 0", "[ModuleGrenzwertSignalstaerke] LONG DEFAULT 0",
                "[ModuleGrenzwertUebertragungsqualitaet] LONG DEFAULT 0", "[ModuleGrenzwertBatteriezustand] LONG DEFAULT 0",
                "[ModuleVerzoegerungSignalstaerke] LONG DEFAULT 0", "[ModuleVerzoegerungUebertragungsqualitaet] LONG DEFAULT 0",
                "[ModuleVerzoegerungBatteriezustand] LONG DEFAULT 0", "[FtpUpload] MEMO", "[EmailUpload] MEMO", "[ModuleAutoDefine] YESNO DEFAULT 0",
                "[TTR_NV11_AlarmDelay] LONG DEFAULT 0", "[PollDoneDays] MEMO", "[DeleteArchFiles] YESNO DEFAULT 0", "[AutoReduce] LONG DEFAULT 0" },
            new[] { "T_Report", "[ID] COUNTER PRIMARY KEY", "[ReportNode] MEMO", "[Type] TEXT(255)", "[Intervall] TEXT(255)", "[FromDate] DATETIME",
                "[ToDate] DATETIME", "[MeasuringTime] TEXT(255)", "[TimeFrameIndex] TEXT(255)", "[LimitViolation] YESNO DEFAULT 0",
                "[CarpetPlot] YESNO DEFAULT 0", "[ChannelList] MEMO", "[UserDefTimes] MEMO", "[ExcelList] MEMO", "[ExcelChannelDef] YESNO DEFAULT 0",
                "[Path] TEXT(255)" },
        };

        /// <summary>
        /// Each statement must name its table as " ON T_X " with single spaces on both sides,
        /// because CreateIndizes picks the statements for a set of tables by that exact substring.
        /// </summary>
        static readonly string[] Indizes =
        {
            "CREATE INDEX IX_LogMessdaten_KanalID ON T_LogMessdaten ([KanalID])",
            "CREATE INDEX IX_LogMessdaten_Zeitstempel ON T_LogMessdaten ([Zeitstempel])",
            "CREATE INDEX IX_Modul_StandortID ON T_Modul ([StandortID])",
            "CREATE INDEX IX_Messkanal_ModulID ON T_Messkanal ([ModulID])",
            "CREATE INDEX IX_Alarm_MesskanalID ON T_Alarm ([MesskanalID])",
        };

        /// <summary>
        /// The column definitions of a Schema entry: element 0 is the table name, and the rest are
        /// ready-made DDL fragments.
        /// </summary>
        static IEnumerable<string> Columns(string[] table) => table.Skip(1);

        /// <summary>
        /// The bracketed name at the start of a column definition. For "[Feldstärke] LONG DEFAULT
        /// 0", ']' is at index 11, so Substring(1, 10) gives Feldstärke. Every Schema column must
        /// start with '[' for this to hold.
        /// </summary>
        static string ColumnName(string column) => column.Substring(1, column.IndexOf(']') - 1);
        #endregion

        #region Paths
        /// <summary>
        /// The databases' folder: DBPATH=&lt;folder&gt; on the command line, else the registry option
        /// DB_PATH, else AlnoNex in the user's documents.
        /// </summary>
        public static string Path
        {
            // Computed anew on every read, so each ProjektFileName call checks the command line
            // and the registry again.
            get
            {
                // Skip(1) drops the program path. Leading '-' or '/' are ignored and the key is
                // case-insensitive, so "/dbpath=C:\Projekte\" yields C:\Projekte. Removing the
                // trailing separator keeps ProjektFileName from doubling it.
                foreach (string arg in Environment.GetCommandLineArgs().Skip(1))
                    if (arg.TrimStart('-', '/').StartsWith("DBPATH=", StringComparison.OrdinalIgnoreCase))
                        return arg.Substring(arg.IndexOf('=') + 1).TrimEnd('\\', '/');
                // A non-empty DB_PATH from the registry comes next and is trimmed the same way;
                // otherwise the default folder under the user's documents is used.
                string path = Global.RegistryGetOption("DB_PATH");
                return path != "" ? path.TrimEnd('\\', '/') : System.IO.Path.Combine(Global.MyDocuments, "AlnoNex");
            }
        }

        /// <summary>
        /// Path has no trailing separator, so project Halle maps to &lt;Path&gt;\GSL_Halle.mdb;
        /// ProjectName undoes this mapping.
        /// </summary>
        public static string ProjektFileName(string projectName) => Path + System.IO.Path.DirectorySeparatorChar + "GSL_" + projectName + ".mdb";

        /// <summary>"GSL_Halle.mdb" gives "Halle".</summary>
        public static string ProjectName(string fileName)
        {
            // Only the file-name part counts, so full paths are accepted too.
            fileName = System.IO.Path.GetFileName(fileName);
            // Both affixes are compared case-sensitively. For GSL_Halle.mdb, length 13 minus the
            // 4-character prefix and the 4-character extension gives Substring(4, 5). Any other
            // name, such as Halle.mdb, falls back to the name without its extension.
            return fileName.StartsWith("GSL_") && fileName.EndsWith(".mdb") ? fileName.Substring(4, fileName.Length - 8) : System.IO.Path.GetFileNameWithoutExtension(fileName);
        }

        /// <summary>Creates the folder if needed and checks that it can be written; null (after a message) if not.</summary>
        public static DirectoryInfo PrepareDBDirectory()
        {
            string path = Path;
            try
            {
                // CreateDirectory does nothing when the folder already exists, so this path also
                // covers an existing folder.
                DirectoryInfo directory = Directory.CreateDirectory(path);
                // Writing and deleting a scratch file proves that the folder accepts new files and
                // deletions, which Create and Pack rely on; any failure lands in the catch.
                string test = System.IO.Path.Combine(directory.FullName, "~zugriffstest.tmp");
                File.WriteAllText(test, "");
                File.Delete(test);
                return directory;
            }
            catch (Exception ex)
            {
                // The failure is logged and shown together with the folder path; callers get null
                // and must not go on using the folder.
                Global.Debug(ex);
                MessageBox.Show(language.DB_NoAccessToPath + "\r\n" + path + "\r\n" + ex.Message, language.DB_NoAccessToPathCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }
        #endregion

        #region Open
        /// <summary>Opens (or reopens) cn on the project's database file.</summary>
        public static bool DbOpen(Connection cn, string projectName) => OpenFile(cn, ProjektFileName(projectName));

        /// <summary>Opens cn on the database of the project the node belongs to.</summary>
        public static bool DbOpen(Connection cn, System.Windows.Forms.TreeNode node)
        {
            // A node reaches a file only through its project's Bezeichnung. A node with no project
            // gives false after logging, and a null node is logged with an empty path.
            Class_Projekt projekt = Class_Projekt.Get(node);
            if (projekt != null) return DbOpen(cn, projekt.Bezeichnung);
            Global.Debug("DbOpen: no project for " + node?.FullPath);
            return false;
        }
        /// <summary>
        /// A lower-case alias that forwards unchanged; rsOpen, dbGetOption, dbSetOption and
        /// dbDeleteOption follow the same pattern.
        /// </summary>
        public static bool dbOpen(Connection cn, System.Windows.Forms.TreeNode node) => DbOpen(cn, node);

        /// <summary>
        /// Shared by DbOpen, Create and Update. Any ADO error, such as a missing file, is logged
        /// and returned as false instead of being thrown.
        /// </summary>
        static bool OpenFile(Connection cn, string file)
        {
            try
            {
                // An open connection is closed first, since ADO refuses to Open a connection that
                // is already open. This is what lets DbOpen switch a connection to another
                // project.
                if (cn.State != (int)ObjectStateEnum.adStateClosed) cn.Close();
                cn.Open(PROVIDER + file, null, null, 0);
                return true;
            }
            catch (Exception ex)
            {
                Global.Debug("DbOpen(" + file + "): " + ex.Message);
                return false;
            }
        }

        /// <summary>Opens rs on "T_X [where ...] [order by ...]" with a static cursor.</summary>
        public static bool RsOpen(Connection cn, Recordset rs, string source)
        {
            try
            {
                // Same reopen rule as for connections, so one Recordset object can be reused for
                // several queries, as CheckIfSerialnumberIsPlacedElsewhere does.
                if (rs.State != (int)ObjectStateEnum.adStateClosed) rs.Close();
                // source is appended after SELECT * FROM, so it may carry a where or order by
                // clause. The static cursor gives a real RecordCount, which callers check before
                // MoveFirst. The pessimistic lock lets the same recordset write through Update,
                // AddNew and Delete.
                rs.Open("SELECT * FROM " + source, cn, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockPessimistic, -1);
                return true;
            }
            catch (Exception ex)
            {
                Global.Debug("RsOpen(" + source + "): " + ex.Message);
                return false;
            }
        }
        public static bool rsOpen(Connection cn, Recordset rs, string source) => RsOpen(cn, rs, source);

        /// <summary>Like RsOpen; a closed connection is first opened on the node's project.</summary>
        public static bool DbRsOpen(Connection cn, Recordset rs, System.Windows.Forms.TreeNode node, string source)
        {
            // An already open connection is used as it is, even if it points at another project's
            // file.
            if (cn.State == (int)ObjectStateEnum.adStateClosed && !DbOpen(cn, node)) return false;
            return RsOpen(cn, rs, source);
        }

        /// <summary>Writes the fields of the first row of source ("T_X where ID = n") in the owner's project.</summary>
        public static bool Update(System.Windows.Forms.TreeNode owner, string source, object[] fields, object[] values)
        {
            // Writes go through the project's own long-lived connection, so that connection must
            // already be open; otherwise RsOpen fails and false is returned.
            Class_Projekt projekt = Class_Projekt.Get(owner);
            if (projekt == null) return false;
            Recordset rs = new RecordsetClass();
            if (!RsOpen(projekt.Datenbank, rs, source)) return false;
            try
            {
                // An empty result is not an error but still reports false; the finally closes the
                // recordset on this path too.
                if (rs.RecordCount == 0) return false;
                rs.MoveFirst();
                // Only the first row is changed, even when source matches several. Fields and
                // values pair up by index, e.g. {"Bezeichnung"} with {"Halle"}.
                rs.Update(fields, values);
                return true;
            }
            catch (Exception ex)
            {
                Global.Debug("Update(" + source + "): " + ex.Message);
                return false;
            }
            finally { rs.Close(); }
        }
        #endregion

        #region Options (T_Options)
        /// <summary>Runs action on the T_Options row with this key (or on no row: the recordset at EOF).</summary>
        static bool OptionRow(Connection cn, string key, Action<Recordset, bool> action)
        {
            // Every option access reads the whole T_Options table and searches it in memory, so
            // the key comparison is ordinal and case-sensitive and the key never goes into SQL.
            Recordset rs = new RecordsetClass();
            if (!RsOpen(cn, rs, "T_Options")) return false;
            try
            {
                // found keeps the result of the last comparison. The loop stops on the first
                // matching row and leaves the recordset on it, so with duplicate keys only the
                // first one is seen.
                bool found = false;
                // The count check keeps MoveFirst from running on an empty table, where ADO raises
                // an error; an empty table just calls action with found false.
                if (rs.RecordCount > 0)
                {
                    rs.MoveFirst();
                    while (!rs.EOF && !(found = rs.Fields["Key"].Value as string == key)) rs.MoveNext();
                }
                // action runs before the finally closes the recordset, so it must do all its
                // reading and writing inside. Any exception it throws is logged and turned into
                // false.
                action(rs, found);
                return true;
            }
            catch (Exception ex)
            {
                Global.Debug("T_Options " + key + ": " + ex.Message);
                return false;
            }
            finally { rs.Close(); }
        }

        /// <summary>The option's value, "" when it is missing.</summary>
        public static string DbGetOption(Connection cn, string key)
        {
            // A missing key, a null Value and a failed open all give "", so callers cannot tell
            // these cases apart.
            string value = "";
            OptionRow(cn, key, (rs, found) => { if (found) value = rs.Fields["Value"].Value as string ?? ""; });
            return value;
        }
        public static string DbGetOption(Class_Projekt projekt, string key) => DbGetOption(projekt.Datenbank, key);
        /// <summary>
        /// Opens a separate connection to the named project; a failed open makes WithProject return
        /// null, which becomes "".
        /// </summary>
        public static string dbGetOption(string projectName, string key) => WithProject(projectName, cn => DbGetOption(cn, key)) ?? "";

        public static bool DbSetOption(Connection cn, string key, string value)
            => OptionRow(cn, key, (rs, found) =>
            {
                // Overwrites the first matching row, or else appends a new Key/Value row. Passing
                // the field and value arrays posts the change at once, with no separate Update
                // call.
                if (found) rs.Update(new object[] { "Value" }, new object[] { value });
                else rs.AddNew(new object[] { "Key", "Value" }, new object[] { key, value });
            });
        public static bool DbSetOption(Class_Projekt projekt, string key, string value) => DbSetOption(projekt.Datenbank, key, value);
        /// <summary>
        /// Opens and closes its own connection on every call; returns false if the file cannot be
        /// opened.
        /// </summary>
        public static bool DbSetOption(string projectName, string key, string value) => WithProject(projectName, cn => DbSetOption(cn, key, value));
        public static bool dbSetOption(string projectName, string key, string value) => DbSetOption(projectName, key, value);

        /// <summary>
        /// Deletes only the current row, which is the first match. A missing key still returns
        /// true, since OptionRow reports success whenever the table could be read.
        /// </summary>
        public static bool DbDeleteOption(Class_Projekt projekt, string key)
            => OptionRow(projekt.Datenbank, key, (rs, found) => { if (found) rs.Delete(AffectEnum.adAffectCurrent); });
        public static bool dbDeleteOption(Class_Projekt projekt, string key) => DbDeleteOption(projekt, key);

        /// <summary>All options whose key starts with prefix (key → value).</summary>
        public static Dictionary<string, string> DbGetOptions(Class_Projekt projekt, string prefix)
        {
            // Returned even when T_Options cannot be opened, so the result is never null.
            var options = new Dictionary<string, string>();
            Recordset rs = new RecordsetClass();
            if (!RsOpen(projekt.Datenbank, rs, "T_Options")) return options;
            try
            {
                // An empty prefix matches every text key, and non-text or null keys are skipped. A
                // key repeated in the table keeps the value of its last row.
                if (rs.RecordCount > 0)
                    for (rs.MoveFirst(); !rs.EOF; rs.MoveNext())
                        if (rs.Fields["Key"].Value is string key && key.StartsWith(prefix))
                            options[key] = rs.Fields["Value"].Value as string ?? "";
            }
            catch (Exception ex) { Global.Debug(ex); }
            finally { rs.Close(); }
            return options;
        }

        /// <summary>Runs work on an own connection to the project's file.</summary>
        static T WithProject<T>(string projectName, Func<Connection, T> work)
        {
            // A fresh connection per call leaves the project's shared connection untouched. It is
            // closed in the finally even when work throws.
            Connection cn = new ConnectionClass();
            // A failed open returns the default of T: null for strings and arrays, false for bool.
            if (!DbOpen(cn, projectName)) return default(T);
            try { return work(cn); }
            finally { cn.Close(); }
        }
        #endregion

        #region Create, update, compact
        /// <summary>Creates GSL_&lt;name&gt;.mdb with all tables; false if it exists or fails.</summary>
        public static bool Create(string projectName)
        {
            string file = ProjektFileName(projectName);
            // An existing file is never overwritten; the user is told and false is returned.
            if (File.Exists(file))
            {
                MessageBox.Show(language.Form_LogIt_DB_existiert_bereits.Replace("<filename>", System.IO.Path.GetFileName(file)), language.Form_LogIt_Projekt_anlegen, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Created before the try so the catch can close it.
            Connection cn = new ConnectionClass();
            try
            {
                // The folder may not exist yet; CreateDirectory is harmless when it does.
                Directory.CreateDirectory(Path);
                // ADOX creates the empty Jet file, and the catalog is released before ADODB opens
                // the file for the DDL.
                ADOX.Catalog catalog = new ADOX.Catalog();
                catalog.Create(PROVIDER + file);
                Global.ReleaseObject(catalog);

                // A failed open of the new file is turned into an exception, so the same cleanup
                // deletes the file.
                if (!OpenFile(cn, file)) throw new IOException(language.DBOpen_Failed + " " + file);
                // One CREATE TABLE per Schema entry, e.g. CREATE TABLE T_Options ([ID] COUNTER
                // PRIMARY KEY, [Key] TEXT(255), [Value] MEMO).
                foreach (string[] table in Schema)
                    cn.Execute("CREATE TABLE " + table[0] + " (" + string.Join(", ", Columns(table)) + ")", out object _, -1);
                // All tables are new here, so every index in Indizes is created.
                CreateIndizes(cn, Schema.Select(t => t[0]));
                cn.Close();
                Global.Debug("Created " + file);
                return true;
            }
            catch (Exception ex)
            {
                Global.Debug(ex);
                // Cleanup closes the connection and deletes the half-built file, so a retry does
                // not hit the exists check. Errors in the cleanup are swallowed so the original
                // message is the one shown.
                try { if (cn.State != (int)ObjectStateEnum.adStateClosed) cn.Close(); File.Delete(file); } catch (Exception) { }
                MessageBox.Show(language.Class_PriroRoDB_Anlegefehler + "\r\n" + ex.Message, language.Form_LogIt_Projekt_anlegen, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        static void CreateIndizes(Connection cn, IEnumerable<string> tables)
        {
            // Picks the statements whose text contains " ON <table> "; e.g. tables {T_Modul}
            // selects only IX_Modul_StandortID. Each statement runs on its own, and a failure is
            // only logged, so one rejected index does not stop the others.
            foreach (string sql in Indizes.Where(i => tables.Any(t => i.Contains(" ON " + t + " "))))
            {
                try { cn.Execute(sql, out object _, -1); }
                catch (Exception ex) { Global.Debug(sql + ": " + ex.Message); }
            }
        }

        /// <summary>Adds to a (possibly older) database file the tables and columns it lacks.</summary>
        public static bool Update(string mdbFile)
        {
            // Works on its own connection to the given file, which the finally closes whatever
            // happens.
            Connection cn = new ConnectionClass();
            if (!OpenFile(cn, mdbFile)) return false;
            try
            {
                var neueTabellen = new List<string>();
                foreach (string[] table in Schema)
                {
                    // A query with where false returns no rows but fails if the table is missing,
                    // so it tests existence without reading any data.
                    if (!Readable(cn, "SELECT * FROM " + table[0] + " where false"))
                    {
                        // A missing table is created whole from its Schema entry and remembered
                        // for index creation.
                        cn.Execute("CREATE TABLE " + table[0] + " (" + string.Join(", ", Columns(table)) + ")", out object _, -1);
                        neueTabellen.Add(table[0]);
                        Global.Debug(mdbFile + ": table " + table[0] + " added");
                        continue;
                    }
                    // The COUNTER primary key is not probed. Every other column is checked by name
                    // and, if missing, added with its full Schema definition including DEFAULT.
                    // Existing columns are not compared, so a type change in Schema does not reach
                    // older files.
                    foreach (string column in Columns(table).Where(c => !c.Contains(" COUNTER")))
                        if (!Readable(cn, "SELECT [" + ColumnName(column) + "] FROM " + table[0] + " where false"))
                        {
                            cn.Execute("ALTER TABLE " + table[0] + " ADD COLUMN " + column, out object _, -1);
                            Global.Debug(mdbFile + ": column " + table[0] + "." + ColumnName(column) + " added");
                        }
                }
                // Indexes are created only for tables added in this run; tables that already
                // existed keep the indexes they have.
                CreateIndizes(cn, neueTabellen);
                return true;
            }
            catch (Exception ex)
            {
                Global.Debug(ex);
                return false;
            }
            finally { cn.Close(); }
        }

        /// <summary>
        /// True when the query opens. Any exception counts as false, and the probe recordset is
        /// closed at once.
        /// </summary>
        static bool Readable(Connection cn, string sql)
        {
            Recordset rs = new RecordsetClass();
            try
            {
                rs.Open(sql, cn, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockPessimistic, -1);
                rs.Close();
                return true;
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// Compacts the project's file (JRO) and reopens its connection. Without force the
        /// compaction waits for no long action to be running (it needs the file to itself).
        /// </summary>
        public static void Pack(Class_Projekt projekt, bool force)
        {
            // Without force, compaction is skipped and the entries are logged while
            // Global.actionList has any. The connection stays open in that case.
            if (!force && Global.actionList.Count > 0)
            {
                Global.Debug("Pack " + projekt.Bezeichnung + " skipped: " + string.Join(", ", Global.actionList));
                return;
            }
            string file = ProjektFileName(projekt.Bezeichnung);
            // Compaction writes to a sibling file. A leftover from an earlier attempt is deleted
            // first, because the target of CompactDatabase must not exist.
            string temp = file + ".pack";
            Global.WaitCursor = true;
            try
            {
                // The shared connection is closed so the compaction has the file to itself.
                if (projekt.Datenbank.State != (int)ObjectStateEnum.adStateClosed) projekt.Datenbank.Close();
                if (File.Exists(temp)) File.Delete(temp);
                JRO.JetEngine engine = new JRO.JetEngine();
                engine.CompactDatabase(PROVIDER + file, PROVIDER + temp);
                Global.ReleaseObject(engine);
                // The size is taken before the original is deleted, so the log can show e.g.
                // 12000000 -> 3000000 bytes.
                long vorher = new FileInfo(file).Length;
                // Delete followed by Move replaces the original with the compacted copy. If the
                // compaction itself failed, the original is still in place.
                File.Delete(file);
                File.Move(temp, file);
                Global.Debug("Pack " + file + ": " + vorher + " -> " + new FileInfo(file).Length + " bytes");
            }
            catch (Exception ex)
            {
                Global.Debug(ex);
                // Only a forced pack reports the failure to the user; an automatic one just logs
                // it.
                if (force) MessageBox.Show(language.Form_LogIt_Datenbankfehler + "\r\n" + ex.Message, projekt.Bezeichnung, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs after both success and failure, so the project's connection is open again
                // afterwards on whichever file now holds the data.
                DbOpen(projekt.Datenbank, projekt.Bezeichnung);
                Global.WaitCursor = false;
            }
        }
        #endregion

        #region Serial numbers placed in other projects
        /// <summary>
        /// Looks through the project files in Path (except the project exclude) for a placed module
        /// with this serial number: {project, site}, or {""} if there is none.
        /// </summary>
        public static string[] CheckIfSerialnumberIsPlacedElsewhere(uint seriennummer, string exclude = "")
        {
            // A missing folder counts as not found and gives the same one-element result {""}.
            if (!Directory.Exists(Path)) return new[] { "" };
            // Files come in whatever order the file system returns them, and the first project
            // with a match wins.
            foreach (FileInfo file in new DirectoryInfo(Path).GetFiles("GSL_*.mdb"))
            {
                string projekt = ProjectName(file.Name);
                // exclude is compared case-sensitively with the project name derived from the file
                // name, so the caller's own project is not reported.
                if (projekt == exclude) continue;
                // Each project file is opened on its own connection through its name, which maps
                // back to the same file in Path.
                string[] found = WithProject(projekt, cn =>
                {
                    int standortID = -1;
                    Recordset rs = new RecordsetClass();
                    if (!RsOpen(cn, rs, "T_Modul")) return null;
                    // A linear search for a module that matches the serial number, is placed and
                    // has an integer StandortID; the loop stops after the first hit. Seriennummer
                    // is a signed LONG, so the uint cast compares bit patterns: a stored -1
                    // matches 4294967295.
                    if (rs.RecordCount > 0)
                        for (rs.MoveFirst(); !rs.EOF && standortID == -1; rs.MoveNext())
                            if (rs.Fields["Seriennummer"].Value is int s && (uint)s == seriennummer
                                && rs.Fields["Platziert"].Value is bool p && p && rs.Fields["StandortID"].Value is int id)
                                standortID = id;
                    rs.Close();
                    // No placed module, or no readable site table, returns null, so the search
                    // moves on to the next file.
                    if (standortID == -1 || !RsOpen(cn, rs, "T_Standorte")) return null;
                    string standort = "";
                    // The site's Bezeichnung is looked up by ID. If no row matches, the site stays
                    // "" but the project is still reported.
                    if (rs.RecordCount > 0)
                        for (rs.MoveFirst(); !rs.EOF; rs.MoveNext())
                            if (rs.Fields["ID"].Value is int id && id == standortID) standort = rs.Fields["Bezeichnung"].Value as string ?? "";
                    rs.Close();
                    return new[] { projekt, standort };
                });
                if (found != null) return found;
            }
            return new[] { "" };
        }

        /// <summary>Asks whether the module placed at projectSite {project, site} may be taken over.</summary>
        public static bool AskIfReplaceSerialnumber(uint seriennummer, string[] projectSite)
        {
            // Fills the placeholders of the localized text. A one-element array, such as the
            // not-found result, gives an empty site.
            string text = language.ModulSchonPlatziertInProjektStandort
                .Replace("<seriennummer>", Class_Modul.SeriennummerToString(seriennummer, false))
                .Replace("<projekt>", projectSite[0])
                .Replace("<standort>", projectSite.Length > 1 ? projectSite[1] : "");
            // Only a Yes answer returns true.
            return MessageBox.Show(text, language.Form_Commissioning_ModulPlatziert, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }
        #endregion
    }
}
