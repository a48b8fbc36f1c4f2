/*
 * Models a measurement channel as a WinForms tree node under a module node and keeps it in step
 * with the ADODB tables T_Messkanal, T_Alarm and T_LogMessdaten. Messkanäle builds channels from a
 * recordset in two passes, real ones first and then virtual ones tied to an already built real
 * one, and fills each with stored attributes and alarms. Raw values are kept unscaled and turned
 * into display values through Skalierung, Offset, rounding and the local temperature unit.
 * CheckAlarm and CalculateAlarm drive per-alarm limit state, using DateTime.MinValue and MaxValue
 * as markers. Logged rows carry SHA-1 hashes that the maintenance routines check while they thin,
 * aggregate or prune the log.
 */
using System;
using Languages = Seldarel.AlnoNex;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ADODB;
using Exception = System.Exception;

namespace Seldarel.AlnoNex
{
    /// <summary>
    /// Abstract base of Class_RealerMesskanal and Class_VirtuellerMesskanal; as a TreeNode its Text
    /// is the channel name and its Parent is normally the owning Class_Modul.
    /// </summary>
    public abstract class Class_Messkanal:TreeNode
    {
        /// <summary>
        /// Values from PROFILLOG through PROFILLOGMAX carry a profile index, which Messkanäle shows
        /// in the tooltip.
        /// </summary>
        public Class_TTP.TTX_DATA Datentyp = Class_TTP.TTX_DATA.NULL;
        /// <summary>
        /// Starts at the marker _INITWERT, so Initialwert stays true until a real value is
        /// assigned; static fields are set before any instance exists, so declaring _INITWERT after
        /// this line does no harm.
        /// </summary>
        private double mWert = _INITWERT;
        /// <summary>
        /// Int32.MinValue as a double (-2147483648) marks "no value yet"; DeleteLogMessdaten writes
        /// the same number back.
        /// </summary>
        private static readonly double _INITWERT = Int32.MinValue;
        public Class_Messkanal.KANALTYP Kanaltyp;
        public Class_Messkanal.EINHEIT Einheit;
        /// <summary>
        /// Module passed at construction; the Modul property prefers the current tree parent and
        /// falls back to this.
        /// </summary>
        private readonly Class_Modul mModul;
        /// <summary>
        /// Chart axis settings, read from the Graph* columns in LoadMesskanalAttribute and written
        /// back through DbValues.
        /// </summary>
        public GraphScale graphScale = new GraphScale();

        /// <summary>
        /// The database stores these as their numeric value (cast straight from the Einheit
        /// column), so the order of members must not change.
        /// </summary>
        public enum EINHEIT
        {
            Unbestimmt,
            KWh,
            m3,
            Prozent,
            Volt,
            Ampere,
            GradCelsius,
            GradFahrenheit,
            Status,
            NichtVorhanden,
            mA,
            mBar,
            Stunden
        }

        /// <summary>
        /// Stored numerically in the Kanaltyp column and cast back on load, so members must keep
        /// their positions.
        /// </summary>
        public enum KANALTYP
        {
            UNKNOWN,
            TEMPERATUR,
            ANALOGWERT,
            STATUS,
            ZÄHLER,
            BETRIEBSSTUNDENZAEHLER,
            FEUCHTE,
            TCB_TEMPERATUR
        }

        /// <summary>
        /// TEMPERATUR and TCB_TEMPERATUR share one label; a number outside the enum falls through
        /// to an empty string.
        /// </summary>
        public static string KanalTypToString(KANALTYP KanalTyp)
        {
            switch (KanalTyp)
            {
                case KANALTYP.UNKNOWN: return Languages.language.Class_TTLNode_Unbestimmt;
                case KANALTYP.TEMPERATUR: return Languages.language.Class_TTLNode_Temperatur;
                case KANALTYP.ANALOGWERT: return Languages.language.Class_TTLNode_Analogeingang;
                case KANALTYP.STATUS: return Languages.language.Class_TTLNode_Status;
                case KANALTYP.ZÄHLER: return Languages.language.Class_TTLNode_Zaehlereingang;
                case KANALTYP.BETRIEBSSTUNDENZAEHLER: return Languages.language.Class_TTLNode_BSZeingang;
                case KANALTYP.FEUCHTE: return Languages.language.Class_TTLNode_Feuchte;
                case KANALTYP.TCB_TEMPERATUR: return Languages.language.Class_TTLNode_Temperatur;
            }

            return "";
        }


        /// <summary>
        /// Alias for TreeNode.Text, so renaming a channel also changes its label in the tree.
        /// </summary>
        public string Bezeichnung
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// Unbestimmt, Status and NichtVorhanden all map to an empty string, so a reverse lookup of
        /// an empty string can't tell these three apart.
        /// </summary>
        private static readonly Dictionary<EINHEIT, string> mEinheit2Str = new Dictionary<EINHEIT, string>
            {
                {EINHEIT.Unbestimmt,""},
                {EINHEIT.KWh,"KWh"},
                {EINHEIT.m3,"m³"},
                {EINHEIT.Prozent,"%"},
                {EINHEIT.Volt,"V"},
                {EINHEIT.Ampere,"A"},
                {EINHEIT.GradCelsius,"°C"},
                {EINHEIT.GradFahrenheit,"°F"},
                {EINHEIT.Status,""},
                {EINHEIT.NichtVorhanden,""},
                {EINHEIT.mA,"mA"},
                {EINHEIT.mBar,"mBar"},
                {EINHEIT.Stunden,"h"}
            };


        /// <summary>
        /// Reads every row of rs, which this method rewinds itself, in two passes, because a
        /// virtual channel needs its reference real channel already in the result. Each channel
        /// gets its attributes and alarms loaded as soon as it is built; a virtual channel whose
        /// reference is missing is logged and skipped. An empty recordset yields an empty list.
        /// </summary>
        internal static List<Class_Messkanal> Messkanäle(Class_Modul Modul, Connection connection, Recordset rs)
        {
            var result = new List<Class_Messkanal>();
            // Bitmask of display positions already taken by earlier real channels in this load:
            // bit n set means position n is in use.
            byte benutzterAnzeigekanal = 0;

            if (rs.RecordCount == 0) return result;


            rs.MoveFirst();
            while (!rs.EOF)
            //Alle realen Kanäle
            {
                var fields = rs.Fields;

                // A BezugskanalID of -1 marks a real channel; every other value points to the real
                // channel a virtual one derives from.
                if ((int) fields["BezugskanalID"].Value == -1)
                {
                    var rm = new Class_RealerMesskanal(
                        Modul,
                        (string) fields["Bezeichnung"].Value,
                        (Class_TTP.TTX_DATA) fields["Datentyp"].Value,
                        (KANALTYP) fields["Kanaltyp"].Value,
                        (EINHEIT) fields["Einheit"].Value,
                        (int) fields["Anzeigekanalposition"].Value,
                        (int) fields["ID"].Value);

                    // Attributes are loaded before the alarms, so Wert, Skalierung and the week
                    // plan are in place by the time alarm rows are applied.
                    LoadMesskanalAttribute(fields, rm);
                    FillMesskanalAlarms(connection, rm);

                    // Keeps display positions 0 and 1 unique: if a second channel also asks for 0,
                    // it moves to (0 + 1) % 2 = 1; if 1 is taken as well it becomes -1 and is not
                    // shown.
                    if (rm.Anzeigekanalposition != -1)
                    {
                        if ((benutzterAnzeigekanal & (byte) (1 << rm.Anzeigekanalposition)) != 0)
                        {
                            rm.Anzeigekanalposition = (rm.Anzeigekanalposition + 1) % 2;
                            if ((benutzterAnzeigekanal & (1 << rm.Anzeigekanalposition)) != 0)
                                rm.Anzeigekanalposition = -1;
                        }

                        benutzterAnzeigekanal |= (byte) (1 << rm.Anzeigekanalposition);
                    }

                    // The two-digit profile number is the distance from PROFILLOG, e.g. PROFILLOG
                    // + 3 gives "Profile-ID: 03".
                    if (rm.Datentyp >= Class_TTP.TTX_DATA.PROFILLOG &&
                        rm.Datentyp <= Class_TTP.TTX_DATA.PROFILLOGMAX)
                        rm.ToolTipText = "Profile-ID: " + (rm.Datentyp - Class_TTP.TTX_DATA.PROFILLOG).ToString("00");

                    result.Add(rm);
                }
                rs.MoveNext();
            }

            // Second pass over the same rows, now that all real channels exist in result.
            rs.MoveFirst();
            while (!rs.EOF)
            //Alle Virtuellen Kanäle
            {
                // The column is read as int and widened to long so it compares directly with ID.
                long BezugskanalID = (int) rs.Fields["BezugskanalID"].Value;

                if (BezugskanalID != -1)
                {
                    var fields = rs.Fields;
                    Class_RealerMesskanal bezugskanal = null;

                    // Only real channels can be a reference; if several share the ID the last one
                    // found wins.
                    foreach (var kanal in result)
                        if (kanal.IsRealerMesskanal() && kanal.ID == BezugskanalID)
                            bezugskanal = (Class_RealerMesskanal) kanal;

                    // Without a reference the row is skipped, so the virtual channel is not
                    // created in this load.
                    if (bezugskanal == null)
                    {
                        Global.Debug("Reference-channel (ID= " + BezugskanalID + ") for virtual channel (" +
                                     Modul.FullSlashName + "\\" + (string) fields["Bezeichnung"].Value +
                                     ") not found!");
                        rs.MoveNext();
                        continue;
                    }

                    var vm = new Class_VirtuellerMesskanal(
                        (string) fields["Bezeichnung"].Value,
                        bezugskanal,
                        (Class_VirtuellerMesskanal.WERTEBILDUNG) fields["Wertebildung"].Value,
                        (string) fields["Parameter"].Value,
                        (int) fields["Anzeigekanalposition"].Value,
                        (int) fields["ID"].Value);

                    LoadMesskanalAttribute(fields, vm);
                    FillMesskanalAlarms(connection, vm);

                    result.Add(vm);
                }

                rs.MoveNext();
            }

            return result;
        }

        /// <summary>
        /// Applies every T_Alarm row of the channel to one of its two alarm slots; an open failure
        /// or an empty result leaves the slots as they are.
        /// </summary>
        private static void FillMesskanalAlarms(Connection connection, Class_Messkanal Messkanal)
        {
            var rsAlarm = new Recordset();
            if (!DB.RsOpen(connection, rsAlarm, "T_Alarm where MesskanalID = " + Messkanal.ID))
                return;

            if (rsAlarm.RecordCount == 0)
            {
                rsAlarm.Close();
                return;
            }


            rsAlarm.MoveFirst();
            while (!rsAlarm.EOF)
            {
                var fieldsAlarm = rsAlarm.Fields;
                // A Typ text equal to the name of AlarmTyp.Alarm selects the alarm slot; any other
                // text, empty included, selects the warning slot.
                var alarm = Messkanal.alarmList[((string) fieldsAlarm["Typ"].Value == AlarmTyp.Alarm.ToString()) ? AlarmTyp.Alarm : AlarmTyp.Warnung];

                // When the slot already carries a nonzero ID, that row is deleted from T_Alarm
                // before SetAlarm fills the slot from the current row, so for each type only the
                // row read last survives.
                if (alarm.ID != 0)
                {
                    connection.Execute("delete from T_Alarm where ID = " + alarm.ID, out _);
                }

                alarm.SetAlarm(fieldsAlarm);
                rsAlarm.MoveNext();
            }
            rsAlarm.Close();
        }

        /// <summary>
        /// Copies one T_Messkanal row onto the channel; the casts expect the columns to hold values
        /// of these exact types, with Offset and AssignedWeekTimePlan being the only ones checked
        /// for another type first.
        /// </summary>
        private static void LoadMesskanalAttribute(Fields fields, Class_Messkanal Messkanal)
        {
            // Assigned through the property, which restarts the overview timer for displayed
            // channels.
            Messkanal.Wert = (double) fields["Wert"].Value;
            Messkanal.mAktiv = (bool) fields["Aktiv"].Value;
            Messkanal.Skalierung = (double) fields["Skalierung"].Value;
            // A non-double Offset (for example a database null) leaves the current Offset, 0 for a
            // new channel.
            if (fields["Offset"].Value.GetType() == typeof(double))
                Messkanal.Offset = (double) fields["Offset"].Value;
            Messkanal.Zeitstempel = (DateTime) fields["Zeitstempel"].Value;
            // Stored timestamps are compared with UTC: one more than five minutes ahead, e.g.
            // 12:10 when UtcNow is 12:00, is discarded and reset to MinValue.
            if(Messkanal.Zeitstempel > DateTime.UtcNow.AddMinutes(5))
            {
                Global.Debug("Class_Messkanal::LoadMesskanalAttribute(" + Messkanal.Zeitstempel.ToString() +
                     ") Time stamp out of range");
                Messkanal.Zeitstempel = DateTime.MinValue;
            }
            // A stored 0 becomes 1, as one quarter-hour block is the finest grouping
            // DbDatenreduktion works with.
            Messkanal.ReduktionsIntervall = (byte) (int) fields["ReduktionsIntervall"].Value;
            if (Messkanal.ReduktionsIntervall == 0) Messkanal.ReduktionsIntervall = 1;
            Messkanal.DateDatenreduziert = (DateTime) fields["DateDatenreduziert"].Value;
            Messkanal.graphScale.TextOff = fields["GraphTextOff"].Value.ToString();
            Messkanal.graphScale.TextOn = fields["GraphTextOn"].Value.ToString();
            Messkanal.graphScale.MinYValue = (double)fields["GraphMin"].Value;
            Messkanal.graphScale.MaxYValue = (double)fields["GraphMax"].Value;
            Messkanal.graphScale.BaseYLine = (double)fields["GraphBaseline"].Value;
            Messkanal.graphScale.Interval = (double)fields["GraphInterval"].Value;

            // A non-string plan value is replaced by an empty string in the field itself before it
            // is read.
            if (!(fields["AssignedWeekTimePlan"].Value is string))
                fields["AssignedWeekTimePlan"].Value = "";

            // Replaces the list created in the constructor with one parsed from the stored plan
            // text.
            Messkanal.avoidWeekTimeTable = new WeekTimeTableList(Messkanal, (string)fields["AssignedWeekTimePlan"].Value);
        }


        /// <summary>
        /// One aggregated log row collected by DbDatenreduktion before it is written back.
        /// </summary>
        private struct Datensatz
        {
            public DateTime zeitstempel;
            public double wert;
            public String bemerkung;
        }

        /// <summary>
        /// How DbDatenreduktion combines the values inside one time group.
        /// </summary>
        public enum DATENREDUKTIONSTYP
        {
            MINIMALWERTBILDUNG,
            MITTELWERTBILDUNG,
            MAXIMALWERTBILDUNG
        }


        /// <summary>
        /// -1 means the channel has no database row yet; the Aktiv setter writes nothing while it
        /// stays -1.
        /// </summary>
        private long mID = -1;

        /// <summary>
        /// Number of 15-minute blocks the stored log is already grouped into.
        /// </summary>
        public int ReduktionsIntervall = 1;


        /// <summary>
        /// Start of the last aggregated group; DbDatenreduktion reads and deletes only after this
        /// point.
        /// </summary>
        public DateTime DateDatenreduziert = DateTime.MinValue;
        /// <summary>
        /// -1 hides the channel from the overview; Messkanäle keeps positions 0 and 1 unique per
        /// module load.
        /// </summary>
        public int Anzeigekanalposition = -1;


        /// <summary>
        /// Debounces overview refreshes: each Wert assignment restarts the 1.5 s interval, so a
        /// burst of updates ends in a single UpdateÜbersicht.
        /// </summary>
        private readonly System.Windows.Forms.Timer Übersichtsformularaktualisierungstimer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Attaches the node to the module and marshals the add onto the tree's UI thread when
        /// needed, so a channel can be created from a background thread. Without a module the node
        /// stays detached and the timer gets no handler; alarmList is created in every case.
        /// </summary>
        public Class_Messkanal(Class_Modul Modul, string Bezeichnung, Class_TTP.TTX_DATA Datentyp, KANALTYP Kanaltyp,
            EINHEIT Einheit, int Anzeigekanalposition, long ID)
            : base(Bezeichnung)
        {
            mID = ID;
            this.Bezeichnung = Bezeichnung;
            this.Anzeigekanalposition = Anzeigekanalposition;
            this.Datentyp = Datentyp;
            this.Kanaltyp = Kanaltyp;
            this.Einheit = Einheit;
            ImageIndex = 4;
            SelectedImageIndex = 5;
            mModul = Modul;
            if (Modul != null)
            {
                if (Modul.Main != null)
                {
                    ContextMenuStrip = Modul.Main.contextMenuStrip_Messkanal;
                    Übersichtsformularaktualisierungstimer.Interval = 1500;
                    Übersichtsformularaktualisierungstimer.Tick+=Übersichtsformularaktualisierungstimer_Tick;
                }

                if (Modul.TreeView != null && Modul.TreeView.InvokeRequired)
                {
                    // Invoke runs synchronously, so the node is in the tree before the constructor
                    // goes on.
                    Modul.TreeView.Invoke(new MethodInvoker(() =>
                    {
                        Global.Debug("Marshalling add channel " + this.FullSlashName);
                        Modul.Nodes.Add(this);
                        return;
                    }));
                }
                else
                    Modul.Nodes.Add(this);

                // Binds a fresh empty week plan to this channel when the module has a location.
                if (Modul.Standort != null) avoidWeekTimeTable = new WeekTimeTableList(this, "");
                ForeColor = Modul.ForeColor;
            }

            alarmList = new AlarmList(this);
        }

        /// <summary>
        /// Removes logged values (all of them, or those at or after from), then resets the
        /// reduction state and current value and saves every field. Exceptions from Execute
        /// propagate; otherwise the result is true.
        /// </summary>
        public bool DeleteLogMessdaten(DateTime? from = null)
        {
            object recordsAffected;

            // DateDiff("s", Zeitstempel, from) is from minus Zeitstempel in seconds, so <= 0
            // selects rows at or after from: with from 10:00 a 10:05 row gives -300 and goes, a
            // 09:55 row gives 300 and stays.
            if (from == null)
                Modul.Standort.Projekt.Datenbank.Execute("Delete from T_LogMessdaten where KanalID = " + ID,
                    out recordsAffected);
            else
                Modul.Standort.Projekt.Datenbank.Execute("Delete from T_LogMessdaten where KanalID = " + ID +
                                                         " and (DateDiff(\"s\",[Zeitstempel], '" + from +
                                                         "') <= 0)",
                    out recordsAffected);
            // Once the log is gone, reduction starts again from an early date and the finest
            // interval.
            DateDatenreduziert = new DateTime(2000, 1, 1);
            ReduktionsIntervall = 1;
            this.Zeitstempel = new DateTime(2000, 1, 1);
            this.Wert = Int32.MinValue;
            // Exact type check, so only a channel whose type is exactly Class_VirtuellerMesskanal
            // has its calculated time reset.
            if (this.GetType() == typeof(Class_VirtuellerMesskanal))
                ((Class_VirtuellerMesskanal)this).CalculatedTime = DateTime.MinValue;
            // An empty field name saves all DbFields and the alarm list.
            this.Save("");

            Global.Debug(FullSlashName + ": " + recordsAffected + " records deleted");
            return true;
        }

        public override String ToString()
        {
            return Bezeichnung;
        }

        /// <summary>
        /// True if either the module's or the channel's own week plan excludes the time.
        /// </summary>
        internal bool IsTimeTableAvoided(DateTime Zeitstempel)
        {
            return Modul.IsTimeTableAvoided(Zeitstempel) || avoidWeekTimeTable.IsTimeTableAvoided(Zeitstempel);
        }

        /// <summary>
        /// Follows the tree: a Class_Modul parent wins, any other parent or none falls back to the
        /// module from the constructor.
        /// </summary>
        public Class_Modul Modul
        {
            get {
                if (Parent == null && mModul == null)
                    return null;

                if (Parent is Class_Modul) return (Class_Modul) Parent;
                return mModul;
            }
        }
        public ADODB.Connection Datenbank => Modul?.Datenbank;

        /// <summary>
        /// Stopping before restarting makes every assignment push the refresh 1.5 s further out;
        /// channels without a display position never start the timer.
        /// </summary>
        public double Wert { get { return mWert; }
            set
            {
                Übersichtsformularaktualisierungstimer.Stop();
                mWert = value;
                if (Anzeigekanalposition != -1)
                    Übersichtsformularaktualisierungstimer.Start();
            }
        }

        /// <summary>
        /// Fires once per burst: the timer stops itself before refreshing, and nothing happens
        /// without a main form.
        /// </summary>
        private void Übersichtsformularaktualisierungstimer_Tick(object sender, EventArgs e)
        {
            Übersichtsformularaktualisierungstimer.Stop();
            if (Modul?.Main == null) return;
            Modul.UpdateÜbersicht(true);
        }

        /// <summary>
        /// Exact comparison works because the marker is assigned unchanged, never computed.
        /// </summary>
        public bool Initialwert
        {
            get { return Wert == _INITWERT; }
        }

        /// <summary>
        /// Every declared member is in the table; a number outside the enum throws
        /// KeyNotFoundException.
        /// </summary>
        public static string Einheit_ToString(EINHEIT Einheit)
        {
            return mEinheit2Str[Einheit];
        }

        public string Einheit_ToString()
        {
            return mEinheit2Str[Einheit];
        }

        /// <summary>
        /// Unknown strings give Unbestimmt; an empty string returns whichever of the three
        /// empty-text units First meets.
        /// </summary>
        public static EINHEIT String2Einheit(string EinheitString)
        {
            if (!mEinheit2Str.ContainsValue(EinheitString))
                return EINHEIT.Unbestimmt;
            return mEinheit2Str.First(x => x.Value == EinheitString).Key;
        }

        /// <summary>
        /// Celsius channels show the user's chosen temperature unit; other units, °F included, use
        /// the fixed text.
        /// </summary>
        public static string Einheit_ToLocalString(EINHEIT Einheit)
        {
            return Einheit == EINHEIT.GradCelsius ? Global.LocalTemperatureUnit : mEinheit2Str[Einheit];
        }

        public string Einheit_ToLocalString()
        {
            return Einheit == EINHEIT.GradCelsius ? Global.LocalTemperatureUnit : mEinheit2Str[Einheit];
        }

        /// <summary>
        /// Same result rules as String2Einheit, done with an explicit loop.
        /// </summary>
        public static EINHEIT String_ToEinheit(string stringEinheit)
        {
            foreach (var item in mEinheit2Str.Keys)
            {
                if (mEinheit2Str[item]==stringEinheit)
                    return item;
            }

            return EINHEIT.Unbestimmt;
        }

        /// <summary>
        /// UNKNOWN and TCB_TEMPERATUR fall to the default and get Unbestimmt.
        /// </summary>
        public static EINHEIT Initialeinheit(KANALTYP kanaltyp)
        {
            switch (kanaltyp)
            {
                case KANALTYP.ANALOGWERT: return EINHEIT.Volt;
                case KANALTYP.BETRIEBSSTUNDENZAEHLER: return EINHEIT.Stunden;
                case KANALTYP.STATUS: return EINHEIT.Status;
                case KANALTYP.TEMPERATUR: return EINHEIT.GradCelsius;
                case KANALTYP.ZÄHLER: return EINHEIT.KWh;
                case KANALTYP.FEUCHTE: return EINHEIT.Prozent;
                default: return EINHEIT.Unbestimmt;
            }
        }

        /// <summary>
        /// Compares against the labels of the current language, so a name stored in another
        /// language gets Unbestimmt.
        /// </summary>
        public static EINHEIT Initialeinheit(string Bezeichnung)
        {
            if (Bezeichnung == Languages.language.Class_TTLNode_Interner_Temperatursensor)
                return EINHEIT.GradCelsius;
            if (Bezeichnung == Languages.language.Class_TTLNode_Status_1)
                return EINHEIT.Status;
            if (Bezeichnung == Languages.language.Class_TTLNode_Status_2)
                return EINHEIT.Status;
            if (Bezeichnung == Languages.language.Class_TTLNode_Zaehler_1)
                return EINHEIT.NichtVorhanden;
            if (Bezeichnung == Languages.language.Class_TTLNode_Zaehler_2)
                return EINHEIT.NichtVorhanden;
            if (Bezeichnung == Languages.language.Class_TTLNode_Analogeingang)
                return EINHEIT.Unbestimmt;
            if (Bezeichnung == Languages.language.Class_TTLNode_PT1000_1)
                return EINHEIT.GradCelsius;
            if (Bezeichnung == Languages.language.Class_TTLNode_PT1000_2)
                return EINHEIT.GradCelsius;
            if (Bezeichnung == Languages.language.Class_TTLNode_Digitalausgang)
                return EINHEIT.NichtVorhanden;
            if (Bezeichnung == Languages.language.Class_TTLNode_Betriebsstundenzaehler_1)
                return EINHEIT.Stunden;
            if (Bezeichnung == Languages.language.Class_TTLNode_Betriebsstundenzaehler_2)
                return EINHEIT.Stunden;

            return EINHEIT.Unbestimmt;
        }

        internal string HashString(DateTime zeitstempel, double messwert)
        {
            return HashString(ID, zeitstempel, messwert);
        }

        /// <summary>
        /// Hashes the invariant-culture text of ID, timestamp and value plus a fixed suffix with
        /// SHA-1 and returns it as Base64. The invariant culture keeps the text the same on every
        /// locale; changing any part of this text makes every stored HashString fail IsManipulated.
        /// </summary>
        internal static string HashString(long ID, DateTime zeitstempel, double messwert)
        {
            using (var sha = new SHA1CryptoServiceProvider())
            {
                var b = Encoding.UTF8.GetBytes(ID.ToString(CultureInfo.InvariantCulture)
                                               + zeitstempel.ToString(CultureInfo.InvariantCulture)
                                               + messwert.ToString(CultureInfo.InvariantCulture)
                                               + "<hash-salt-placeholder>");
                var result =  sha.ComputeHash(b);
                sha.Clear();
                return Convert.ToBase64String(result);
            }
        }

        /// <summary>
        /// A null or empty hashWert never equals the Base64 digest, so such rows count as
        /// manipulated.
        /// </summary>
        public static bool IsManipulated(long ID, DateTime zeitstempel, double messwert, string hashWert)
        {
            return hashWert != HashString(ID, zeitstempel, messwert);
        }

        /// <summary>
        /// Virtual channels are never reported, because their values are derived rather than logged
        /// with a hash.
        /// </summary>
        public bool IsManipulated(DateTime zeitstempel, double messwert, string hashWert)
        {
            if (this is Class_VirtuellerMesskanal) return false;//nicht bei virtuellen Kanälen

            return hashWert != HashString(ID, zeitstempel, messwert);
        }

        /// <summary>
        /// Decimal places for display rounding: fixed per channel type, except ZÄHLER and
        /// TCB_TEMPERATUR, which take them from Skalierung.
        /// </summary>
        public int Dezimals
        {
            get
            {
                switch (Kanaltyp)
                {
                    case KANALTYP.UNKNOWN: return 0;
                    case KANALTYP.TEMPERATUR: return 1;
                    case KANALTYP.STATUS: return 0;
                    case KANALTYP.BETRIEBSSTUNDENZAEHLER: return 2;
                    case KANALTYP.FEUCHTE: return 1;
                    case KANALTYP.ANALOGWERT: return 2;
                    default:
                        // Counts digits after the point of Skalierung: 0.01 gives 4 - 1 - 1 = 2;
                        // 1, or any text without a '.', gives 1.
                        if (!Skalierung.ToString(CultureInfo.InvariantCulture).Contains('.'))
                            return 1;
                        return Skalierung.ToString().Length -
                               Skalierung.ToString(CultureInfo.InvariantCulture).IndexOf('.') - 1;
                }
            }
        }

        /// <summary>
        /// Alarm slots keyed by AlarmTyp, filled by FillMesskanalAlarms and saved by a full Save.
        /// </summary>
        public AlarmList alarmList;
        /// <summary>
        /// Empty default until the constructor or LoadMesskanalAttribute sets a real plan.
        /// </summary>
        internal WeekTimeTableList avoidWeekTimeTable = new WeekTimeTableList();

        public bool CheckAlarm()
        {
            return CheckAlarm(DateTime.UtcNow);
        }

        /// <summary>
        /// Upper and lower limits each follow a small state machine in the alarm's Zeitpunkt field:
        /// MinValue is calm, a real time is a change pending since then, MaxValue is a settled
        /// violation. CalculateAlarm flips the Grenzwertüberschreitung/-unterschreitung flag once
        /// Verzögerung minutes pass after a pending time. The result is always true.
        /// </summary>
        public bool CheckAlarm(DateTime zeitstempel)
        {
            // In °C, as the limits are kept, whatever unit the user shows temperatures in.
            double skalierterWert = ConvertToCelsiusIfTemperature(SkalierterWert());

            foreach (var alarm in alarmList.Values)
            {
                // Starting a violation needs the alarm's time plan, its Active flag and the
                // project's alarm plan; leaving a violation (the else branches) is checked even
                // outside those times.
                bool validTime =
                    alarm.TimePlan.IsPlanTime(zeitstempel)
                    && alarm.Active
                    && Modul.Standort.Projekt.IsAlarmPlanTime(zeitstempel);

                // Above the maximum: a calm alarm records the time and value and so becomes
                // pending; an active violation that was about to end (flag set, real time) is put
                // back to MaxValue.
                if (skalierterWert > alarm.MaxGrenzwert && validTime)
                {
                    if (alarm.Grenzwertüberschreitungszeitpunkt == DateTime.MinValue)
                    {
                        alarm.WertAtGrenzwertüberschreitungszeitpunkt = skalierterWert;
                        alarm.Grenzwertüberschreitungszeitpunkt=zeitstempel;
                    }
                    else
                    if (alarm.Grenzwertüberschreitung && alarm.Grenzwertüberschreitungszeitpunkt != DateTime.MaxValue)
                        alarm.Grenzwertüberschreitungszeitpunkt = DateTime.MaxValue;
                }
                else
                if (skalierterWert <= alarm.MaxGrenzwert)
                {
                    if (alarm.Grenzwertüberschreitungszeitpunkt == DateTime.MaxValue)
                    {
                        alarm.WertAtGrenzwertüberschreitungszeitpunkt = skalierterWert;
                        alarm.Grenzwertüberschreitungszeitpunkt = zeitstempel;
                    }
                    else
                    if (!alarm.Grenzwertüberschreitung && alarm.Grenzwertüberschreitungszeitpunkt != DateTime.MinValue)
                        alarm.Grenzwertüberschreitungszeitpunkt = DateTime.MinValue;
                }

                // Mirrors the maximum logic for the lower limit with the unterschreitung fields.
                if (skalierterWert < alarm.MinGrenzwert && validTime)
                {
                    if (alarm.Grenzwertunterschreitungszeitpunkt == DateTime.MinValue)
                    {
                        alarm.WertAtGrenzwertunterschreitungszeitpunkt = skalierterWert;
                        alarm.Grenzwertunterschreitungszeitpunkt = zeitstempel;
                    }
                    else
                    if (alarm.Grenzwertunterschreitung && alarm.Grenzwertunterschreitungszeitpunkt != DateTime.MaxValue)
                        alarm.Grenzwertunterschreitungszeitpunkt = DateTime.MaxValue;
                }
                else
                if (skalierterWert >= alarm.MinGrenzwert)
                {
                    if (alarm.Grenzwertunterschreitungszeitpunkt == DateTime.MaxValue)
                    {
                        alarm.WertAtGrenzwertunterschreitungszeitpunkt = skalierterWert;
                        alarm.Grenzwertunterschreitungszeitpunkt = zeitstempel;
                    }
                    else
                    if (!alarm.Grenzwertunterschreitung && alarm.Grenzwertunterschreitungszeitpunkt != DateTime.MinValue)
                        alarm.Grenzwertunterschreitungszeitpunkt = DateTime.MinValue;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes one field, or with an empty name every DbFields/DbValues pair plus the alarm
        /// list, to this channel's T_Messkanal row, adding the row when it is missing. A
        /// caller-supplied rs is searched by ID and has its position restored afterwards; otherwise
        /// a recordset is opened and closed here. With DBAct off nothing is written and true is
        /// returned.
        /// </summary>
        public bool Save(string Field = "", object Value = null, Recordset rs = null)
        {
            bool alarmChanged = false;
            if (!mModul.DBAct) return true;
            var oldRsPos = PositionEnum.adPosUnknown;
            bool rsExplicit = false;

            if (rs == null) rs = new Recordset();
            else
            {
                rsExplicit = true;
                oldRsPos = rs.AbsolutePosition;
            }

            // °F is never persisted: the channel is put back to Celsius and the attempt is logged
            // with a stack trace and ten beeps.
            if (Value != null && Value.GetType() == typeof(EINHEIT) && (EINHEIT) Value == EINHEIT.GradFahrenheit)
            {
                Einheit = EINHEIT.GradCelsius;
                Global.Debug("Error: " + FullSlashName + " wanted to write °F to the database. Trace:\r\n" + new StackTrace().ToString());
                for (int i = 0; i < 10; i++)
                    System.Console.Beep();
            }

            object[] Fields = { Field}, Values = { Value};
            if (Field == "")
            {
                // Both lists are built fresh and must match index for index; reading DbValues also
                // applies the °F check.
                Fields = DbFields.ToArray();
                Values = DbValues.ToArray();
                alarmChanged = true;
            }

            if (Modul == null) return false;
            if (Modul.ID == -1) return false;

            if (rsExplicit)
            {
                // Find starts from the first record; no match leaves the cursor at EOF, which the
                // insert check below treats as a missing row.
                if (rs.RecordCount>0)
                {
                    rs.MoveFirst();
                    rs.Find("ID = " + ID, 0, SearchDirectionEnum.adSearchForward);
                }
            }
            else
            {
                if (Modul == null || Modul.Standort == null || Modul.Standort.Projekt == null) return false;
                if (
                    !DB.RsOpen(Modul.Standort.Projekt.Datenbank, rs,
                        "T_Messkanal where ID = " + ID)) return false;
            }

            bool updateOk = true;
            if ((!rsExplicit && rs.RecordCount == 0) || (rsExplicit && rs.EOF))
            {
                rs.AddNew(Fields, Values);
                // The database assigns the key on insert, and reading it back gives the channel
                // its ID.
                ID = (int) (rs.Fields["ID"].Value);
            }
            else
            {
                if (!rsExplicit) rs.MoveFirst();

                // Up to three update attempts, 500 ms apart, blocking the calling thread; only a
                // third failure marks the save as failed.
                for (int i = 0; i < 3; i++)
                {
                    try
                    {
                        rs.Update(Fields, Values);
                    }
                    catch (Exception saveFailed)
                    {
                        Global.Debug(saveFailed);
                        if (i < 2)
                        {
                            Thread.Sleep(500);
                        }
                        else
                            updateOk = false;
                        continue;
                    }
                    break;
                }
            }

            bool result = updateOk;

            // Alarms are saved only in the full-record case, and either failure makes the result
            // false.
            if(alarmChanged)
                result = alarmList.Save() && result;

            // AbsolutePosition reports unknown, BOF and EOF as special values, which can't be
            // assigned back, so only a real record position is restored.
            if (!rsExplicit) rs.Close();
            else
            if(oldRsPos != PositionEnum.adPosUnknown && oldRsPos != PositionEnum.adPosBOF && oldRsPos != PositionEnum.adPosEOF)
                rs.AbsolutePosition = oldRsPos;

            return result;
        }

        /// <summary>
        /// Single-pass save of the given pairs: no retry, no alarm save, and exceptions from the
        /// recordset propagate to the caller.
        /// </summary>
        public bool Save(Object[] Fields, Object[] Values)
        {
            if (!mModul.DBAct) return true;

            Recordset rs = new Recordset();
            if (Modul == null) return false;
            if (Modul.ID == -1)
                return false;

            if (
                !DB.RsOpen(Modul.Standort.Projekt.Datenbank, rs,
                    "T_Messkanal where ID = " + ID)) return false;

            if (rs.RecordCount == 0)
            {
                rs.AddNew(Fields, Values);
                ID = (int) (rs.Fields["ID"].Value);
            }
            else
            {
                rs.MoveFirst();
                rs.Update(Fields, Values);
            }

            rs.Close();
            return true;
        }

        /// <summary>
        /// Deletes the channel row and stops with false unless exactly one row went; log and alarm
        /// rows are removed next, where failures are only logged, and finally the node leaves the
        /// module's tree and channel list.
        /// </summary>
        public bool Delete()
        {
            if (Datenbank == null) return false;
            object recordsAffected;
            Datenbank.Execute("delete from T_Messkanal where ID = " + ID, out recordsAffected, 0);
            if ((int) recordsAffected != 1) return false;
            try
            {
                Datenbank.Execute("delete from T_LogMessdaten where KanalID = " + ID, out recordsAffected, 0);
                Datenbank.Execute("delete from T_Alarm where MesskanalID = " + ID, out recordsAffected, 0);
            }
            catch (Exception e)
            {
                Global.Debug(e);
            }
            Modul.Nodes.Remove(this);
            Modul.Messkanäle.Remove(this);
            return true;
        }

        /// <summary>
        /// Column names that pair index for index with DbValues; an override must extend both lists
        /// in the same order.
        /// </summary>
        internal virtual List<object> DbFields
        {
            get
            {
                return new List<object>
                {
                    "ModulID",
                    "Anzeigekanalposition",
                    "Datentyp",
                    "Kanaltyp",
                    "Bezeichnung",
                    "Wert",
                    "Zeitstempel",
                    "ReduktionsIntervall",
                    "DateDatenreduziert",
                    "Aktiv",
                    "Skalierung",
                    "Offset",
                    "Einheit",
                    "GraphBaseline",
                    "GraphInterval",
                    "GraphMin",
                    "GraphMax",
                    "GraphTextOff",
                    "GraphTextOn"
                };
            }
        }

        /// <summary>
        /// Reading this property can change Einheit, since °F is turned back to Celsius before
        /// values are built.
        /// </summary>
        internal virtual List<object> DbValues
        {
            get
            {
                if (Einheit == EINHEIT.GradFahrenheit)
                {
                    Einheit = EINHEIT.GradCelsius;
                    Global.Debug("Error: " + FullSlashName + " wanted to write °F to the database. Trace:\r\n" + new StackTrace().ToString());
                    for (int i = 0; i < 10; i++)
                        System.Console.Beep();
                }
                return new List<object>
            {
                Modul.ID,
                Anzeigekanalposition,
                Datentyp,
                Kanaltyp,
                Bezeichnung,
                Wert,
                Zeitstempel,
                ReduktionsIntervall,
                DateDatenreduziert,
                mAktiv,
                Skalierung,
                Offset,
                Einheit,
                graphScale.BaseYLineActive ? graphScale.BaseYLine : double.NaN,
                graphScale.Interval,
                graphScale.MinYValue,
                graphScale.MaxYValue,
                graphScale.TextOff,
                graphScale.TextOn
            };
            }
        }

        private bool mAktiv = true;

        /// <summary>
        /// Writes to the database right away, but only for a saved channel and only when the value
        /// changes.
        /// </summary>
        public bool Aktiv
        {
            get { return mAktiv; }
            set
            {
                if (mID != -1 && mAktiv!=value)
                    Save("Aktiv", value);
                mAktiv = value;
            }
        }

        /// <summary>
        /// Assumes the parent is a Class_Modul; any other parent type makes the cast throw.
        /// </summary>
        public string FullBackslashName
        {
            get { return Parent == null ? Bezeichnung : ((Class_Modul) Parent).FullBackslashName + "\\" + Bezeichnung; }
        }

        public string FullSlashName
        {
            get { return Parent == null ? Bezeichnung : ((Class_Modul) Parent).FullSlashName + "/" + Bezeichnung; }
        }

        /// <summary>
        /// Assumes the grandparent is a Class_Standort and the parent a Class_Modul.
        /// </summary>
        public string StandortSlashName
        {
            get
            {
                return Parent != null
                    ? ((Class_Standort) Parent.Parent).Bezeichnung + "/" + ((Class_Modul) Parent).Bezeichnung + "/" +
                      Bezeichnung
                    : Bezeichnung;
            }
        }

        public string ModulSlashName
        {
            get
            {
                return Parent != null
                    ? ((Class_Modul) Parent).Bezeichnung + "/" + Bezeichnung
                    : Bezeichnung;
            }
        }

        /// <summary>
        /// TreeView, project and location roots recurse into their children; a module returns its
        /// child nodes (each must be a channel or the cast throws), a channel returns itself, and
        /// anything else gives an empty list. A container root without children falls through and
        /// also yields an empty list.
        /// </summary>
        public static List<Class_Messkanal> ChildChannels(object root)
        {
            var results = new List<Class_Messkanal>();

            if (!(root is TreeNode) && !(root is TreeView))
                return results;

            TreeNodeCollection nodes = root is TreeNode ? ((TreeNode) root).Nodes : ((TreeView) root).Nodes;
            if (root is TreeView || root is Class_Projekt || root is Class_Standort)
            {
                if (nodes.Count > 0)
                {
                    foreach (TreeNode child in nodes)
                        results.AddRange(ChildChannels(child));
                    return results;
                }
            }

            if (root is Class_Modul) //Module
            {
                results.AddRange(((Class_Modul) root).Nodes.Cast<Class_Messkanal>().ToList());
            }
            else
            if(root is Class_Messkanal) //Messkanal
                results.Add((Class_Messkanal) root);

            return results;
        }

        /// <summary>
        /// Depth-first walk over any node that stops at channel nodes, so children of a channel are
        /// not visited.
        /// </summary>
        internal static List<Class_Messkanal> GetChannels(TreeNode node)
        {
            var result = new List<Class_Messkanal>();

            // if this is a channel: add it to list and return that list
            if (node is Class_Messkanal)
            {
                result.Add((Class_Messkanal)node);
                return result;
            }

            // else add all subnode's channels to this list
            foreach (TreeNode n in node.Nodes)
                result.AddRange(GetChannels(n));

            return result;
        }

        /// <summary>
        /// Exact type match, so a type derived from Class_RealerMesskanal does not count.
        /// </summary>
        internal bool IsRealerMesskanal()
        {
            return GetType() == typeof(Class_RealerMesskanal);
        }

        public bool IsCounter
        {
            get { return Kanaltyp == KANALTYP.ZÄHLER || Kanaltyp == KANALTYP.BETRIEBSSTUNDENZAEHLER; }
        }

        /// <summary>
        /// Celsius values are converted to the local unit without rounding; others are rounded to
        /// Dezimals, e.g. Wert 1234, Skalierung 0.01, Offset 0 with two decimals gives 12.34.
        /// </summary>
        public double SkalierterWert()
        {
            return Einheit == EINHEIT.GradCelsius
                ? Global.ToLocalTemperature(Wert * Skalierung + Offset)
                : Math.Round(Wert * Skalierung + Offset, Dezimals);
        }

        public double SkalierterWert(double Wert)
        {
            return Einheit == EINHEIT.GradCelsius
                ? Global.ToLocalTemperature(Wert * Skalierung + Offset)
                : Math.Round(Wert * Skalierung + Offset, Dezimals);
        }

        public double ConvertToLocalIfTemperature(double Wert)
        {
            return Einheit == EINHEIT.GradCelsius ? Global.ToLocalTemperature(Wert) : Wert;
        }
        /// <summary>
        /// Inverse of ConvertToLocalIfTemperature, used so limits in °C can be compared with
        /// displayed values.
        /// </summary>
        public double ConvertToCelsiusIfTemperature(double Wert)
        {
            return Einheit == EINHEIT.GradCelsius ? Global.ToCelsius(Wert) : Wert;
        }

        public double GerundeterWert(double Wert)
        {
            return Math.Round(Wert, Dezimals);
        }

        /// <summary>
        /// Status channels show TextOn for any nonzero raw value and TextOff for 0; others join the
        /// scaled number, in the current culture's format, directly with the unit, e.g. "21.5°C".
        /// </summary>
        public string SkalierteLokaleWertEinheit
        {
            get
            {
                if (Einheit == EINHEIT.Status)
                {
                    if (Wert != 0)
                        return graphScale.TextOn;
                    else
                        return graphScale.TextOff;
                }

                return SkalierterWert() + Einheit_ToLocalString();
            }
        }

        public bool UpdateDB(Object[] Fields, Object[] Values)
        {
            return DB.Update(this, "T_Messkanal where ID = " + ID, Fields, Values);
        }

        public bool UpdateDB(string Field, object Value)
        {
            object[] Fields = {Field}, Values = {Value};
            return DB.Update(this, "T_Messkanal where ID = " + ID, Fields, Values);
        }

        /// <summary>
        /// Thins log rows from checkDate on: a row less than 15 s after the last kept row is
        /// deleted unless its Bemerkung contains the manual counter text. The -RESETANALYSE switch,
        /// matched in any case, skips the whole run. An exception closes the recordset and the work
        /// is tried once more.
        /// </summary>
        internal void DbKillDoubles(DateTime checkDate)
        {
            if (Environment.CommandLine.ToUpper().Contains("-RESETANALYSE"))
                return;

            var rs = new Recordset();

            for (int retryCounter = 0; retryCounter < 2; retryCounter++)
            {
                try
                {
                    int double_counter = 0;
                    if (Modul == null || Modul.Standort == null || Modul.Standort.Projekt == null) break;
                    if (!DB.RsOpen(Modul.Standort.Projekt.Datenbank, rs,
                        "T_LogMessdaten where KanalID = " + ID + " and (DateDiff(\"s\",[Zeitstempel], '" +
                        checkDate + "') <= 0) order by Zeitstempel")) break;

                    DateTime lasttime = DateTime.MinValue;

                    if (rs.RecordCount > 1)
                    {
                        rs.MoveFirst();
                        lasttime = (DateTime)rs.Fields["Zeitstempel"].Value;
                        rs.MoveNext();
                        while (!rs.EOF)
                        {
                            var tempDate = (DateTime)rs.Fields["Zeitstempel"].Value;
                            bool deleted = false;
                            // Rows 10:00:00, :10, :20, :30 keep :00 and :20 and delete :10 and
                            // :30, since distance is always measured from the last kept row.
                            if ((tempDate - lasttime).TotalSeconds < 15)
                            {
                                if (!(rs.Fields["Bemerkung"].Value.GetType() == typeof(string) &&
                                      ((string)rs.Fields["Bemerkung"].Value).Contains(
                                           Languages.language.Form_LogIt_manuellerZaehlerwert)))
                                {
                                    double_counter++;
                                    deleted = true;
                                    try
                                    {
                                        rs.Delete();
                                        checkDate = tempDate;
                                    }
                                    catch (Exception e)
                                    {
                                        Global.Debug(e);
                                    }
                                }
                            }

                            if (!deleted)
                                lasttime = tempDate;
                            rs.MoveNext();

                            // Lets the UI process messages during a long scan.
                            Application.DoEvents();

                            // After more than 9300 deletions the recordset is reopened from the
                            // last deleted timestamp, and its first row becomes the new baseline.
                            if (!rs.EOF && double_counter > 9300)
                            {
                                double_counter = 0;
                                rs.Close();
                                DB.RsOpen(Modul.Standort.Projekt.Datenbank, rs,
                                    "T_LogMessdaten where KanalID = " + ID + " and (DateDiff(\"s\",[Zeitstempel], '" +
                                    checkDate + "') <= 0) order by Zeitstempel");
                                rs.MoveFirst();
                                lasttime = (DateTime)rs.Fields["Zeitstempel"].Value;
                                rs.MoveNext();
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Global.Debug(e);
                    try
                    {
                        rs.Close();
                    }
                    catch (Exception e2)
                    {
                        Global.Debug(e2);
                    }
                    continue;
                }
                break;
            }

        }

        public long ID
        {
            get { return mID; }
            set { mID = value; }
        }

        /// <summary>
        /// Defaults to 1 so an unscaled channel passes raw values through.
        /// </summary>
        private double mSkalierung = 1;

        public double Skalierung
        {
            get { return mSkalierung; }
            set { mSkalierung = value; }
        }

        private double mOffset;

        public double Offset
        {
            get { return mOffset; }
            set { mOffset = value; }
        }

        private DateTime mZeitstempel = DateTime.MinValue;

        public DateTime Zeitstempel
        {
            get { return mZeitstempel; }
            set { mZeitstempel = value; }
        }

        /// <summary>
        /// Finds a channel from a message grid row by project, location, module name and channel
        /// name, returning null when the serial number differs or any lookup or cast throws.
        /// </summary>
        internal static Class_Messkanal GetMesskanal(TreeView treeView_Main, DataGridViewRow dataGridViewRow)
        {
            try
            {
                Class_Modul modul =
                    ((Class_Standort)
                     (((Class_Projekt) treeView_Main.Nodes[(string) dataGridViewRow.Cells["Column_Meldung_Projekt"].Value])
                      .Nodes[(string) dataGridViewRow.Cells["Column_Meldung_Standort"].Value])).GetModule(
                        (string) dataGridViewRow.Cells["Column_Meldung_Modulbezeichnung"].Value);
                if (modul.SeriennummerToString(false) != (string) dataGridViewRow.Cells["Column_Meldung_Seriennummer"].Value)
                    return null;

                return modul.GetMesskanal((string) dataGridViewRow.Cells["Column_Meldung_Kanal"].Value);
            }

            catch
            {
            }
            return null;
        }

        /// <summary>
        /// With °F display active and AbsolutAbsolutGradCelsius false, a temperature value is
        /// compared with each alarm's limits converted to °F, Active or not; all other cases
        /// compare directly and only against active alarms.
        /// </summary>
        internal bool Grenzwertverletzung(double Wert, bool AbsolutGradCelsius = false)
        {
            if (Kanaltyp == KANALTYP.TEMPERATUR && Global.Fahrenheit && !AbsolutGradCelsius)
            {
                foreach (var a in alarmList.Values) 
                    if (Wert < Global.CelsiusToFahrenheit(a.MinGrenzwert,2) || Wert > Global.CelsiusToFahrenheit(a.MaxGrenzwert))
                        return true;

                return false;
            }

            foreach (var a in alarmList.Values)
                if (a.Active)
                    if (Wert < (a.MinGrenzwert) || Wert > (a.MaxGrenzwert))
                        return true;

            return false;
        }

        /// <summary>
        /// Replays the log from From on to rebuild alarm state: pending times are reset, then for
        /// each row any transition whose delay has elapsed is applied before the row's value is
        /// checked. Messages are emitted only for transitions that began at or before To. With
        /// Verzögerung 10, a 10:00 breach flips at the first row at or after 10:10.
        /// </summary>
        internal void CalculateAlarm(DateTime From, DateTime To)
        {
            if (alarmList.IsClear)
                return;

            var rs = new Recordset();
            if (alarmList.IsClear)
                return;
            foreach (var alarm in alarmList.Values)
            {
                alarm.Grenzwertüberschreitungszeitpunkt = DateTime.MinValue;
                alarm.Grenzwertunterschreitungszeitpunkt = DateTime.MinValue;
            }
            if (
                !DB.RsOpen(Modul.Standort.Projekt.Datenbank, rs,
                    "T_LogMessdaten where KanalID = " + ID + " and (DateDiff(\"s\",[Zeitstempel], '" +
                    From + "') <= 0) order by Zeitstempel")) return;

            if (rs.RecordCount == 0) { rs.Close(); return; }

            rs.MoveFirst();
            // Assigning mWert rather than Wert skips the overview timer during the replay.
            mWert = (double) rs.Fields["Wert"].Value;
            while (!rs.EOF)
            {
                var zeitstempel = (DateTime) rs.Fields["Zeitstempel"].Value;

                foreach (var alarm in alarmList.Values)
                {
                    if (alarm.Grenzwertüberschreitungszeitpunkt != DateTime.MinValue &&
                        alarm.Grenzwertüberschreitungszeitpunkt != DateTime.MaxValue &&
                        zeitstempel >= alarm.Grenzwertüberschreitungszeitpunkt.AddMinutes(alarm.Verzögerung))
                    {
                        // Toggling handles both directions: a pending start turns the flag on, a
                        // pending end turns it off, and the time then becomes MaxValue or MinValue
                        // to match.
                        alarm.Grenzwertüberschreitung = !alarm.Grenzwertüberschreitung;
                        if(alarm.Grenzwertüberschreitungszeitpunkt <= To)
                            Global.Form_LogIt.AddAlarmMeldung(alarm, Alarm.GrenzwertTyp.Grenzwertüberschreitung);
                        alarm.Grenzwertüberschreitungszeitpunkt = alarm.Grenzwertüberschreitung
                            ? DateTime.MaxValue
                            : DateTime.MinValue;
                    }

                    if (alarm.Grenzwertunterschreitungszeitpunkt != DateTime.MinValue &&
                        alarm.Grenzwertunterschreitungszeitpunkt != DateTime.MaxValue &&
                        zeitstempel >= alarm.Grenzwertunterschreitungszeitpunkt.AddMinutes(alarm.Verzögerung))
                    {
                        alarm.Grenzwertunterschreitung = !alarm.Grenzwertunterschreitung;
                        if (alarm.Grenzwertunterschreitungszeitpunkt <= To)
                            Global.Form_LogIt.AddAlarmMeldung(alarm, Alarm.GrenzwertTyp.Grenzwertunterschreitung);
                        alarm.Grenzwertunterschreitungszeitpunkt = alarm.Grenzwertunterschreitung
                            ? DateTime.MaxValue
                            : DateTime.MinValue;
                    }
                }

                mWert = (double)rs.Fields["Wert"].Value;
                CheckAlarm(zeitstempel);

                rs.MoveNext();
            }
        }

        /// <summary>
        /// Groups log rows after DateDatenreduziert into quarter-hour-aligned periods of
        /// quartePeriode blocks and combines each by min, mean or max, counting only rows whose
        /// hash verifies. In one transaction the old rows are deleted and one row per non-empty
        /// period is inserted with a fresh hash; any insert failure rolls everything back. It
        /// finishes by saving the new interval and date.
        /// </summary>
        public bool DbDatenreduktion(DATENREDUKTIONSTYP reduktionstyp, int quartePeriode)
        {
            var datensätze = new List<Datensatz>();
            var neuerDatensatz = new Datensatz();
            var rs = new Recordset();
            DateTime startzeit;
            DateTime endezeit;
            double wert = 0;
            int anzahl = 0;
            String bemerkung = "";

            int Dezimalen = Dezimals;

            // Asking for a coarser grouping than the stored one restarts from the beginning so all
            // data is regrouped.
            if (quartePeriode > ReduktionsIntervall)
                DateDatenreduziert = DateTime.MinValue;

            // Seeds the accumulator so the first value always wins: MinValue for maximum, MaxValue
            // for minimum, 0 for the sum behind the mean.
            switch (reduktionstyp)
            {
                case DATENREDUKTIONSTYP.MAXIMALWERTBILDUNG:
                {
                    wert = double.MinValue;
                    break;
                }
                case DATENREDUKTIONSTYP.MINIMALWERTBILDUNG:
                {
                    wert = double.MaxValue;
                    break;
                }
                case DATENREDUKTIONSTYP.MITTELWERTBILDUNG:
                {
                    wert = 0;
                    break;
                }
            }

            //Reduziert werden in ViertelstundenGruppen: 1/4 Stunden, 1/2 Stunden usw. je nach Reduktionsintervall

            if (Modul == null || Modul.Standort == null || Modul.Standort.Projekt == null ||
                !DB.RsOpen(Modul.Standort.Projekt.Datenbank, rs,
                    "T_LogMessdaten where KanalID = " + ID + " and (DateDiff(\"s\",[Zeitstempel], '" +
                    DateDatenreduziert + "') <= 0) order by Zeitstempel"))
            {
                MessageBox.Show(
                    Languages.language.Form_LogIt_Modulbearbeitung_fehlgeschlagen.Replace("<seriennummer>",
                        Modul.Bezeichnung).Replace("<standort>", Modul.Standort.Bezeichnung),
                    Languages.language.Form_LogIt_Datenbankzugriff_fehlgeschlagen,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Nothing after the last reduction means there is nothing to do, which counts as
            // success.
            if (rs.RecordCount == 0) return true;


            rs.MoveFirst();
            if (!DateTime.TryParse(rs.Fields["Zeitstempel"].Value.ToString(), out var tempTime))
            {
                Global.Debug(new Exception("Can't parse " + rs.Fields["Zeitstempel"].Value));
                rs.Close();
                return false;
            }
            neuerDatensatz.zeitstempel = tempTime;
            neuerDatensatz.bemerkung = "";

            // A first row at 10:37 gives (600 + 37) / 15 = 42, so the grid starts at 42 / 4 = 10 h
            // and (42 % 4) * 15 = 30 min, i.e. 10:30; with quartePeriode 2 the first period ends
            // at 11:00.
            int viertelstundenGruppe = (tempTime.Hour * 60 + tempTime.Minute) / 15; // a viertelstundenGruppe is a count of 15min blocks depending on time
            tempTime = new DateTime(tempTime.Year, tempTime.Month, tempTime.Day,
                viertelstundenGruppe / 4, ((viertelstundenGruppe % 4) * 15), 0);

            startzeit = tempTime;
            endezeit = startzeit.AddMinutes(quartePeriode * 15);
            // Each pass consumes the rows of one period; empty periods emit nothing and just move
            // the window on.
            while (!rs.EOF)
            {
                if (!DateTime.TryParse(rs.Fields["Zeitstempel"].Value.ToString(), out var currentTime))
                {
                    Global.Debug(new Exception("Can't parse " + rs.Fields["Zeitstempel"].Value));
                    rs.MoveNext();
                    continue;
                }

                while(currentTime < endezeit && !rs.EOF) { 
                    // Rows whose hash fails are skipped but still consumed, so they vanish in the
                    // delete below.
                    if(!this.IsManipulated(currentTime, (double)rs.Fields["Wert"].Value, rs.Fields["HashString"].Value.ToString()))
                    {
                        anzahl += 1;
                        switch (reduktionstyp)
                        {
                            case DATENREDUKTIONSTYP.MAXIMALWERTBILDUNG:
                                {
                                    if (wert < (double)rs.Fields["Wert"].Value)
                                    {
                                        wert = (double)rs.Fields["Wert"].Value;
                                    }
                                    break;
                                }
                            case DATENREDUKTIONSTYP.MINIMALWERTBILDUNG:
                                {
                                    if (wert > (double)rs.Fields["Wert"].Value)
                                    {
                                        wert = (double)rs.Fields["Wert"].Value;
                                    }
                                    break;
                                }
                            case DATENREDUKTIONSTYP.MITTELWERTBILDUNG:
                                {
                                    wert += (double)rs.Fields["Wert"].Value;
                                    break;
                                }
                        }
                        // A remark is added only when it is non-empty and not already contained in
                        // the collected text, which also drops remarks that are a substring of an
                        // earlier one.
                        if (rs.Fields["Bemerkung"].Value != null && !bemerkung.Contains(rs.Fields["Bemerkung"].Value.ToString()) && rs.Fields["Bemerkung"].Value.ToString() != "")
                        {
                            if (bemerkung == "") bemerkung = rs.Fields["Bemerkung"].Value.ToString();
                            else bemerkung = bemerkung + " | " + rs.Fields["Bemerkung"].Value.ToString();
                        }
                    }
                    
                    rs.MoveNext();
                    // Rows with unreadable timestamps are logged and passed over before the window
                    // test.
                    while (!rs.EOF)
                        if (DateTime.TryParse(rs.Fields["Zeitstempel"].Value.ToString(), out currentTime))
                            break;
                        else
                        {
                            Global.Debug(new Exception("Can't parse " + rs.Fields["Zeitstempel"].Value));
                            rs.MoveNext();
                        }
                }

                if (anzahl > 0)
                {
                    switch (reduktionstyp)
                    {
                        case DATENREDUKTIONSTYP.MAXIMALWERTBILDUNG:
                        {
                            neuerDatensatz.wert = wert;
                            wert = double.MinValue;
                            break;
                        }
                        case DATENREDUKTIONSTYP.MINIMALWERTBILDUNG:
                        {
                            neuerDatensatz.wert = wert;
                            wert = double.MaxValue;
                            break;
                        }
                        case DATENREDUKTIONSTYP.MITTELWERTBILDUNG:
                        {
                            neuerDatensatz.wert = wert / anzahl;
                            wert = 0;
                            break;
                        }
                    }

                    neuerDatensatz.zeitstempel = startzeit;
                    // Remarks are cut to 255 characters.
                    neuerDatensatz.bemerkung = (bemerkung.Length < 256) ? bemerkung : bemerkung.Substring(0, 255);
                    neuerDatensatz.wert = Math.Round(neuerDatensatz.wert, Dezimalen);
                    datensätze.Add(neuerDatensatz);
                    anzahl = 0;
                    bemerkung = "";
                }

                // Periods stay on the fixed grid from the first row, whether the last period had
                // data or not.
                startzeit = endezeit;
                endezeit = startzeit.AddMinutes(quartePeriode * 15);
            }

            rs.Close();

            // Kept so a rollback can restore the reduction date.
            var bisherDatenreduziert = DateDatenreduziert;
            // Deletion ends where the last emitted period ends; with no period emitted it stops at
            // the first row's own timestamp.
            var löschenBis = datensätze.Count > 0
                ? neuerDatensatz.zeitstempel.AddMinutes(quartePeriode * 15)
                : neuerDatensatz.zeitstempel;
            Modul.Standort.Projekt.Datenbank.BeginTrans();
            try
            {
                // Deletes rows strictly between the previous reduction date and löschenBis, using
                // #month/day/year# literals with minute precision.
                Modul.Standort.Projekt.Datenbank.Execute("DELETE FROM T_LogMessdaten where KanalID = " + ID +
                                            " and Zeitstempel < #" + löschenBis.ToString("MM\\/dd\\/yyyy HH:mm") +
                                            ":0# and Zeitstempel > #" + DateDatenreduziert.ToString("MM\\/dd\\/yyyy HH:mm") +
                                            ":0#", out _, 0);
            }
            catch (Exception e)
            {
                Global.Debug(e);
                Modul.Standort.Projekt.Datenbank.RollbackTrans();
                return false;
            }

            if (!DB.RsOpen(Modul.Standort.Projekt.Datenbank, rs, "T_LogMessdaten"))
            {
                Modul.Standort.Projekt.Datenbank.RollbackTrans();
                return false;
            }
            bool einfügenFehlgeschlagen = false;
            foreach (var datensatz in datensätze)
            {
                try
                {
                    rs.AddNew(new object[] { "KanalID", "Zeitstempel", "Wert", "HashString", "Bemerkung" },
                        new object[] { ID, datensatz.zeitstempel, datensatz.wert, HashString(ID, datensatz.zeitstempel, datensatz.wert), datensatz.bemerkung });
                    // Advances with each inserted row, ending at the start of the last period,
                    // where the next run resumes.
                    DateDatenreduziert = datensatz.zeitstempel;
                }
                catch (COMException e)
                {
                    Global.Debug(e);
                    einfügenFehlgeschlagen = true;
                }
                catch (Exception e)
                {
                    Global.Debug(e);
                    einfügenFehlgeschlagen = true;
                }
            }

            rs.Close();

            // A single failed insert undoes the deletion as well, so the log is left as it was.
            if (einfügenFehlgeschlagen)
            {
                Modul.Standort.Projekt.Datenbank.RollbackTrans();
                DateDatenreduziert = bisherDatenreduziert;
                return false;
            }
            Modul.Standort.Projekt.Datenbank.CommitTrans();

            // Saved by the full Save below together with the new DateDatenreduziert.
            ReduktionsIntervall = quartePeriode;

            Save();
            return true;
        }

        /// <summary>
        /// Removes isolated zero readings on real channels after asking the user. The threshold is
        /// 2.5 times the mean absolute step between consecutive values; an interior 0 is flagged
        /// when it differs from both neighbours by more. Values 20,20,20,20,0,20,20,20,20,20 have
        /// steps summing to 40 over 9, so the threshold is about 11.1 and the 0, 20 away on both
        /// sides, is flagged.
        /// </summary>
        internal void AusreißerLöschen()
        {
            if (!IsRealerMesskanal())
                return;

            var rs = new Recordset();
            var deletePositions = new List<int>();

            if (!DB.RsOpen(Datenbank, rs, "T_LogMessdaten where KanalID = " + ID))
                return;

            var messwerte = new Class_MesswerteRecordset(rs, Class_MesswerteRecordset.SortDirection.Up);
            // Fewer than three values leave no interior point with neighbours on both sides.
            if (messwerte.Count < 3)
            {
                rs.Close();
                return;
            }

            double mittelwertabweichung = 0;
            for (int i = 1; i < messwerte.Count; i++)
                mittelwertabweichung += Math.Abs(messwerte[i].wert - messwerte[i - 1].wert);
            mittelwertabweichung = mittelwertabweichung / (messwerte.Count - 1) * 2.5;

            for (int i = 1; i < messwerte.Count - 1; i++)
            {
                if (messwerte[i].wert == 0 &&
                    Math.Abs(messwerte[i].wert - messwerte[i - 1].wert) > mittelwertabweichung &&
                    Math.Abs(messwerte[i].wert - messwerte[i + 1].wert) > mittelwertabweichung)
                {
                    deletePositions.Add(i);
                }
            }

            if (deletePositions.Count == 0)
            {
                rs.Close();
                return;
            }

            if (MessageBox.Show("Sollen " + deletePositions.Count + " Massdaten gelöscht werden?", FullSlashName,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
            {
                rs.Close();
                return;
            }

            rs.MoveFirst();
            while (!rs.EOF)
            {
                DateTime temp;
                if (DateTime.TryParse(rs.Fields["Zeitstempel"].Value.ToString(), out temp))
                {
                    foreach (var deletePosition in deletePositions)
                    {
                        // Rows are matched by timestamp and value because an index into the
                        // ascending messwerte need not match the recordset order.
                        if (temp == messwerte[deletePosition].zeitstempel &&
                            (double) rs.Fields["Wert"].Value == messwerte[deletePosition].wert)
                        {
                            rs.Delete();
                            // Leaving the foreach right after Remove avoids enumerating a modified
                            // list.
                            deletePositions.Remove(deletePosition);
                            break;
                        }
                    }
                }

                // Stops the scan once every flagged value has been deleted.
                if (deletePositions.Count == 0)
                    break;

                rs.MoveNext();
            }

            rs.Close();
            return;
        }

        public string Accuracy
        {
            get
            {
                // A calibration date on or before 2000-01-01 counts as unknown; otherwise fixed
                // accuracy texts exist only for temperature and humidity, and other types get an
                // empty string.
                if(mModul.Kalibrierdatum <= new DateTime(2000, 1,1))
                    return Languages.language.KalibUnknown;
                switch (Kanaltyp)
                {
                    case KANALTYP.TEMPERATUR:
                        return "± 9.9 [-999..999] " + Einheit_ToLocalString();
                    case KANALTYP.FEUCHTE:
                        return "± 9.9 [0..100] " + Einheit_ToLocalString();
                    default:
                        return "";
                }
            }
        }
    }
}
