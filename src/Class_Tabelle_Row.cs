/*
 * Builds the rows of a table view of one channel's measurements and records gaps between
 * consecutive timestamps in static state. Init selects the channel, sets the largest allowed gap
 * and clears the previous gap list. Each row built afterwards evaluates its limit against that
 * channel and compares its time with the row built before it. Rows must therefore be created in
 * time order after one Init call, and only one channel's table can be built at a time. SetColumns
 * names and labels the five grid columns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public class Class_Tabelle_Row
    {
        /// <summary>
        /// Timestamp of the previously constructed row. Init resets it to DateTime.MinValue, so the
        /// first row after Init is compared with year 1 and, for present-day dates, always counts
        /// as a gap.
        /// </summary>
        public static DateTime LastTimestamp = DateTime.MinValue;
        private static Class_Messkanal Messkanal = null;
        /// <summary>
        /// Largest allowed distance in seconds between neighbouring rows.
        /// </summary>
        private static uint maxLücke;
        /// <summary>
        /// Filled in pairs: the current row's time followed by the previous row's time.
        /// </summary>
        public static List<DateTime> Tabellenansichtslücken = new List<DateTime>();
        public static string TabCol_Timestamp = "TabCol_Timestamp";
        public static string TabCol_Messwert = "TabCol_Messwert";
        public static string TabCol_Grenzwert = "TabCol_Grenzwert";
        public static string TabCol_Manipuliert = "TabCol_Manipuliert";
        public static string TabCol_Bemerkung = "TabCol_Bemerkung";
        private readonly DateTime _TimeStamp;
        private readonly double _Wert;
        private readonly bool _Grenzwertverletzung;
        private readonly bool _Manipulated;
        private string _Bemerkung;

        public static void Init(Class_Messkanal Messkanal)
        {
            Class_Tabelle_Row.Messkanal = Messkanal;
            if (Messkanal.Modul.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL)
            {
                // TCheck channels use the uint maximum, so only spans over about 136 years count
                // as gaps.
                Class_Tabelle_Row.maxLücke = UInt32.MaxValue;
            }
            else
            {
                // A ReduktionsIntervall of 4 gives 4 × 900 + 1 = 3601 s. From 73 upward (73 × 900
                // + 1 = 65701) the cap of 65535 s applies.
                Class_Tabelle_Row.maxLücke = (ushort)Math.Min(Messkanal.ReduktionsIntervall * 15 * 60 + 1, ushort.MaxValue); //eine Inksrementstufe plus ungenauigkeit
            }
            Class_Tabelle_Row.LastTimestamp = DateTime.MinValue;
            Class_Tabelle_Row.Tabellenansichtslücken.Clear();
        }

        /// <summary>
        /// Init must have run first, since the limit check and gap check use the static channel.
        /// </summary>
        public Class_Tabelle_Row(DateTime TimeStamp, double Wert, bool Manipulated, string Bemerkung)
        {
            _TimeStamp = TimeStamp;
            _Wert = Wert;
            _Bemerkung = Bemerkung;
            _Grenzwertverletzung = Messkanal.Grenzwertverletzung(Wert);
            _Manipulated = Manipulated;

            // Math.Abs lets the check work whether rows arrive in ascending or descending time
            // order. With a 3601 s limit, rows at 10:00:00 and 11:00:02 (3602 s apart) form a gap.
            if (Math.Abs((Class_Tabelle_Row.LastTimestamp - TimeStamp).TotalSeconds) > Class_Tabelle_Row.maxLücke)
            {
                Class_Tabelle_Row.Tabellenansichtslücken.AddRange(new DateTime[] { TimeStamp, Class_Tabelle_Row.LastTimestamp });
                // If the moment maxLücke seconds after this row falls in an avoided time table,
                // that table's name is appended to the remark, separated from any existing text by
                // " | ".
                if (Messkanal.IsTimeTableAvoided(TimeStamp.AddSeconds(Class_Tabelle_Row.maxLücke).ToUniversalTime()))
                {
                    _Bemerkung += (_Bemerkung == "" ? "" : " | ") + WeekTimeTableList.LastTimeTableAvoidedName;
                }
            }
            LastTimestamp = TimeStamp;
        }

        public DateTime Messzeitpunkt
        { get { return _TimeStamp; } }

        public double Messwert
        { get { return _Wert; } }

        public bool GW_Überschr
        { get { return _Grenzwertverletzung; } }

        public bool Manipuliert
        { get { return _Manipulated; } }

        public string Bemerkung
        {
            get { return _Bemerkung; }
            set { _Bemerkung = value; }
        }

        /// <summary>
        /// Expects at least five columns in the order time, value, limit violation, manipulated,
        /// remark. The unit is shown only when a channel is given, and the manipulated column only
        /// when Manipulierung is true.
        /// </summary>
        internal static void SetColumns(DataGridView dataGridView_Tabellenansicht, Class_Messkanal Messkanal, bool Manipulierung)
        {
            dataGridView_Tabellenansicht.Columns[0].Name = Class_Tabelle_Row.TabCol_Timestamp;
            dataGridView_Tabellenansicht.Columns[0].HeaderText = language.Form_LogIt_Messzeitpunkt;
            dataGridView_Tabellenansicht.Columns[0].DefaultCellStyle.Format = "G";
            dataGridView_Tabellenansicht.Columns[0].MinimumWidth = 80;
            dataGridView_Tabellenansicht.Columns[1].Name = Class_Tabelle_Row.TabCol_Messwert;
            dataGridView_Tabellenansicht.Columns[1].HeaderText = language.Form_LogIt_Messwert + (Messkanal == null ? "" : " [" + Messkanal.Einheit_ToLocalString() + "]");
            dataGridView_Tabellenansicht.Columns[1].MinimumWidth = 60;
            dataGridView_Tabellenansicht.Columns[2].Name = Class_Tabelle_Row.TabCol_Grenzwert;
            dataGridView_Tabellenansicht.Columns[2].HeaderText = language.Form_LogIt_Grenzwertverletzung;
            dataGridView_Tabellenansicht.Columns[2].MinimumWidth = 60;
            dataGridView_Tabellenansicht.Columns[3].Name = Class_Tabelle_Row.TabCol_Manipuliert;
            dataGridView_Tabellenansicht.Columns[3].HeaderText = language.Form_LogIt_Manipuliert;
            dataGridView_Tabellenansicht.Columns[3].Visible = Manipulierung;
            dataGridView_Tabellenansicht.Columns[3].MinimumWidth = 60;
            dataGridView_Tabellenansicht.Columns[4].Name = Class_Tabelle_Row.TabCol_Bemerkung;
            dataGridView_Tabellenansicht.Columns[4].HeaderText = language.Form_LogIt_Bemerkung;
            Global.RestoreColumnDividerWidth(dataGridView_Tabellenansicht);
        }

        /// <summary>
        /// Compares by reference with the channel set by the last Init.
        /// </summary>
        internal static bool IsMesskanal(Class_Messkanal Messkanal)
        {
            return Class_Tabelle_Row.Messkanal == Messkanal;
        }
    }
}
