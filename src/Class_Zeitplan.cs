/*
 * Holds a weekly alarm schedule and answers whether a moment falls inside one of its enabled
 * windows. There is one from/to time pair for each weekday, plus a working-day pair and a holiday
 * pair, and each pair is switched on by one bit of AlarmActiveMask. The pairs sit in one flat list
 * at index type*2, plus 0 for "Von" or 1 for "Bis". SetPlan and GetPlan find that index from names
 * such as "MontagVon". IsPlanTime reads the pairs through GetPlan and the bits through GetMask.
 * ConfigString, FromSSV/ToSSV and Timeplan convert to and from text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Seldarel.AlnoNex
{


    public class Class_Zeitplan
    {
        /// <summary>
        /// The numeric values are used directly as list pair indexes and as bit positions in
        /// AlarmActiveMask, so they must stay 0 to 8 in this order.
        /// </summary>
        public enum ALARMPLANTYPE
        {
            Montag = 0,
            Dienstag = 1,
            Mittwoch = 2,
            Donnerstag = 3,
            Freitag = 4,
            Samstag = 5,
            Sonntag = 6,
            Werktag = 7,    //Montag - Freitag, wenn nicht im Feiertagstyp
            Feiertag = 8    //gesetzliche Feiertage
        };

        #region private Felder
        /// <summary>
        /// Flat list of 18 entries after construction: entry type*2 is the start and entry type*2+1
        /// is the end, e.g. Freitag (4) uses entries 8 and 9.
        /// </summary>
        private List<TimeSpan> Zeitplan = new List<TimeSpan>();
        /// <summary>
        /// Master switch that IsActivePlanTime checks on top of IsPlanTime; IsPlanTime itself
        /// ignores it.
        /// </summary>
        private bool _active;
        #endregion

        /// <summary>
        /// 127 is binary 1111111, so Montag to Sonntag are enabled and Werktag (bit 7) and Feiertag
        /// (bit 8) are off.
        /// </summary>
        public int AlarmActiveMask = 127;        //default alle aktiv. Gleiche Reihenfolge wie die ALARMPLANTYPEs

        #region public Properties
        /// <summary>
        /// Exposes every list entry as TimeSpan text, in list order, regardless of the mask.
        /// </summary>
        public string[] Timeplan
        {
            get
            {
                List<string> pp = new List<string>();
                foreach (TimeSpan ts in Zeitplan)
                {
                    pp.Add(ts.ToString());
                }
                return pp.ToArray();
            }
            set
            {
                try
                {
                    // The list is cleared before parsing, so a bad string leaves only the entries
                    // parsed before it, and the error is logged.
                    Zeitplan.Clear();
                    foreach (string s in value)
                    {
                        Zeitplan.Add(TimeSpan.Parse(s));
                    }
                }
                catch (Exception e)
                {
                    Global.Debug(e, Global.DebugRegion.None);
                }
            }
        }
        #endregion

        #region statische Methoden
        /// <summary>
        /// Maps a plan type to its localized display name; a value outside the enum gives an empty
        /// string.
        /// </summary>
        public static string AlarmplanTypeToString (ALARMPLANTYPE Alarmtype)
        {
            switch (Alarmtype)
            {
                case ALARMPLANTYPE.Montag:
                    return language.Class_Alarming_Alarmplantype_Montag;
                case ALARMPLANTYPE.Dienstag:
                    return language.Class_Alarming_Alarmplantype_Dienstag;
                case ALARMPLANTYPE.Mittwoch:
                    return language.Class_Alarming_Alarmplantype_Mittwoch;
                case ALARMPLANTYPE.Donnerstag:
                    return language.Class_Alarming_Alarmplantype_Donnerstag;
                case ALARMPLANTYPE.Feiertag:
                    return language.Class_Alarming_Alarmplantype_Feiertag;
                case ALARMPLANTYPE.Samstag:
                    return language.Class_Alarming_Alarmplantype_Samstag;
                case ALARMPLANTYPE.Sonntag:
                    return language.Class_Alarming_Alarmplantype_Sontag;
                case ALARMPLANTYPE.Werktag:
                    return language.Class_Alarming_Alarmplantype_Werktag;
                case ALARMPLANTYPE.Freitag:
                    return language.Class_Alarming_Alarmplantype_Freitag;
            }
            return "";
        }

        #endregion

        #region ctor
        public Class_Zeitplan()
        {
            // Adds one pair per enum value (9 pairs, 18 entries), each covering the whole day from
            // 00:00:00 to 23:59:59.
            for (int i = 0; i < Enum.GetValues(typeof(ALARMPLANTYPE)).Length; ++i)
            {
                Zeitplan.Add(new TimeSpan(0, 0, 0));                //Von
                Zeitplan.Add(new TimeSpan(23, 59, 59));     //Bis
            }
        }
        public Class_Zeitplan(string Config)
        {
            // The field initializer has already created an empty list, and the ConfigString setter
            // fills it. If the string does not have 28 fields, the list stays empty.
            ConfigString = Config;
        }
        #endregion

        #region public Methoden
        public Class_Zeitplan Clone()
        {
            // MemberwiseClone copies the mask and _active, but it would share the list, so the
            // list is copied separately.
            Class_Zeitplan New = (Class_Zeitplan)this.MemberwiseClone();
            New.Zeitplan = new List<TimeSpan>(Zeitplan);
            return New;
        }
        /// <summary>
        /// Finds the pair index by substring match. If several type names occur in typ, the last
        /// one in enum order wins, and "Bis" overrides "Von". Unknown names are ignored without
        /// error.
        /// </summary>
        public void SetPlan (string typ, TimeSpan timeSpan)
        {
            int plantype = -1;
            foreach(ALARMPLANTYPE apt in Enum.GetValues(typeof(ALARMPLANTYPE)))
            {
                if (typ.Contains(apt.ToString()))
                {
                    plantype = (int)apt;
                }
            }
            int fromto = -1;
            if (typ.Contains("Von"))
            {
                fromto = 0;
            }
            if (typ.Contains("Bis"))
            {
                fromto = 1;
            }
            if (plantype != -1 && fromto != -1)
            {
                Zeitplan[(plantype * 2) + fromto] = timeSpan;
            }
        }

        /// <summary>
        /// Uses the same name matching as SetPlan. For an unknown type it returns 00:00:00 when typ
        /// contains "Von", and 23:59:00 otherwise.
        /// </summary>
        public TimeSpan GetPlan (string typ)
        {
            int plantype = -1;
            foreach(ALARMPLANTYPE apt in Enum.GetValues(typeof(ALARMPLANTYPE)))
            {
                if (typ.Contains(apt.ToString()))
                {
                    plantype = (int)apt;
                }
            }
            int fromto = -1;
            if (typ.Contains("Von"))
            {
                fromto = 0;
            }
            if (typ.Contains("Bis"))
            {
                fromto = 1;
            }
            if (plantype != -1 && fromto != -1)
            {
                return Zeitplan[plantype * 2 + fromto];
            }
            if (fromto == 0)
            {
                return new TimeSpan(0, 0, 0);
            }
            return new TimeSpan(23, 59, 0);
        }

        /// <summary>
        /// Needs an exact enum name, unlike SetPlan's substring match. The bit is cleared first, so
        /// the later += acts like a bitwise OR and cannot carry into another bit.
        /// </summary>
        public void SetMask(string typ, bool active)
        {
            foreach (ALARMPLANTYPE apt in Enum.GetValues(typeof(ALARMPLANTYPE)))
            {
                if (apt.ToString() == typ)
                {
                    AlarmActiveMask &= ~(1 << (int)apt);
                    if (active)
                    {
                        AlarmActiveMask += (1 << (int)apt);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Tests bit (int)apt, e.g. Werktag checks 1 &lt;&lt; 7 = 128.
        /// </summary>
        public bool GetMask(ALARMPLANTYPE apt)
        {
            return (AlarmActiveMask & (1 << (int)apt)) != 0;
        }
        public bool GetMask(string typ)
        {
            foreach (ALARMPLANTYPE apt in Enum.GetValues(typeof(ALARMPLANTYPE)))
            {
                if (apt.ToString() == typ)
                {
                    return GetMask(apt);
                }
            }
            return false;
        }

        public bool IsActivePlanTime()
        {
            return IsActivePlanTime(DateTime.Now);
        }

        /// <summary>
        /// True only when the schedule is switched on and the moment lies in an enabled window.
        /// </summary>
        public bool IsActivePlanTime(DateTime Zeitstempel)
        {
            return _active && IsPlanTime(Zeitstempel);
        }

        public bool IsPlanTime(DateTime Zeitstempel)
        {
            // DateTime.ToLocalTime treats a timestamp of Kind Unspecified as UTC and converts it;
            // a Local one is unchanged.
            Zeitstempel = Zeitstempel.ToLocalTime();
            // DayOfWeek counts Sunday as 0, so adding 6 mod 7 shifts to this enum. Sunday gives
            // (0+6)%7=6=Sonntag and Monday gives 0=Montag.
            ALARMPLANTYPE heutePlantyp = (ALARMPLANTYPE)((((int)Zeitstempel.DayOfWeek + 6) % 7));
            // Yesterday's type is needed because a window that passes midnight ends on the
            // following day.
            ALARMPLANTYPE gestrigePlantyp = (ALARMPLANTYPE)((((int)Zeitstempel.AddDays(-1).DayOfWeek + 6) % 7));
            TimeSpan jetzt = Zeitstempel.TimeOfDay.Duration();
            if (GetMask(heutePlantyp))
            {
                TimeSpan von =GetPlan(heutePlantyp.ToString()+ "Von");
                // Adding 59 seconds makes the end minute inclusive: 17:00:00 covers up to
                // 17:00:59, and the default 23:59:59 exceeds any time of day.
                TimeSpan bis = GetPlan(heutePlantyp.ToString() + "Bis").Add(TimeSpan.FromSeconds(59));
                if (von < bis)
                {
                    if (von <= jetzt && bis >= jetzt)
                    {
                        return true;
                    }
                }
                else
                {
                    // Start at or after end means the window wraps past midnight, so today only
                    // the part from the start onward counts. E.g. for 22:00 to 06:00, 23:00
                    // matches here.
                    if (von <= jetzt)
                    {
                        return true;
                    }
                }
            }
            if (GetMask(gestrigePlantyp))
            {
                TimeSpan von = GetPlan(gestrigePlantyp.ToString() + "Von");
                TimeSpan bis = GetPlan(gestrigePlantyp.ToString() + "Bis").Add(TimeSpan.FromSeconds(59));
                // Checks the after-midnight tail of yesterday's wrapping window. With Freitag
                // 22:00 to 06:00, Saturday 03:00 matches because 06:00:59 >= 03:00.
                if (von > bis)
                {
                    if (bis >= jetzt)
                    {
                        return true;
                    }
                }
            }
            if (GetMask(ALARMPLANTYPE.Werktag))
            {
                TimeSpan von = GetPlan(ALARMPLANTYPE.Werktag.ToString() + "Von");
                TimeSpan bis = GetPlan(ALARMPLANTYPE.Werktag.ToString() + "Bis").Add(TimeSpan.FromSeconds(59));
                if (von < bis)
                {
                    // Whether a date counts as a working day comes from Form_LogIt.feiertage, so
                    // this pair applies on any date it accepts, regardless of the weekday bits.
                    if (Form_LogIt.feiertage.IsWerktag(Zeitstempel) && von <= jetzt && bis >= jetzt)
                    {
                        return true;
                    }
                }
                else
                {
                    if (Form_LogIt.feiertage.IsWerktag(Zeitstempel) && von <= jetzt)
                    {
                        return true;
                    }
                    else if (Form_LogIt.feiertage.IsWerktag(Zeitstempel.AddDays(-1)) && bis >= jetzt)
                    {
                        return true;
                    }
                }
            }
            // Works like the working-day block, but the date test is IsFeiertag.
            if (GetMask(ALARMPLANTYPE.Feiertag))
            {
                TimeSpan von = GetPlan(ALARMPLANTYPE.Feiertag.ToString() + "Von");
                TimeSpan bis = GetPlan(ALARMPLANTYPE.Feiertag.ToString() + "Bis").Add(TimeSpan.FromSeconds(59));
                if (von < bis)
                {
                    if (Form_LogIt.feiertage.IsFeiertag(Zeitstempel) && von <= jetzt && bis >= jetzt)
                    {
                        return true;
                    }
                }
                else
                {
                    if (Form_LogIt.feiertage.IsFeiertag(Zeitstempel) && von <= jetzt)
                    {
                        return true;
                    }
                    else if (Form_LogIt.feiertage.IsFeiertag(Zeitstempel.AddDays(-1)) && bis >= jetzt)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Reads two entries per plan type (18 in all), starting at ssvPointer, and advances the
        /// pointer past them. The array must hold at least that many entries from the pointer.
        /// </summary>
        internal bool FromSSV(string[] SSV, ref int ssvPointer)
        {
            bool retVal = true;
            foreach (ALARMPLANTYPE aplantyp in Enum.GetValues(typeof(ALARMPLANTYPE)))
            {
                string von = SSV[ssvPointer++];
                string bis = SSV[ssvPointer++];
                // If neither entry contains ':', the type is treated as empty and switched off.
                if (von.Contains(':') || bis.Contains(':'))
                {
                    bool active = true;
                    DateTime VonDateTime;
                    if (DateTime.TryParse(von, out VonDateTime))
                    {
                        SetPlan(aplantyp + "Von", VonDateTime.TimeOfDay);
                    }
                    else
                    {
                        // If one side fails to parse, the side that did parse is still stored, the
                        // type is switched off and the method returns false.
                        active = false;
                        retVal = false;
                    }
                    DateTime BisDateTime;
                    if (DateTime.TryParse(bis, out BisDateTime))
                    {
                        SetPlan(aplantyp + "Bis", BisDateTime.TimeOfDay);
                    }
                    else
                    {
                        active = false;
                        retVal = false;
                    }
                    SetMask(aplantyp.ToString(), active);
                }
                else
                {
                    SetMask(aplantyp.ToString(), false);
                }
            }
            return retVal;
        }
        public string ToSSV()
        {
            string retVal = "";
            foreach (ALARMPLANTYPE aplantyp in Enum.GetValues(typeof(ALARMPLANTYPE)))
            {
                if (GetMask(aplantyp))
                {
                    // Produces entries such as "08:00:00; 17:00:00; " in enum order, so FromSSV
                    // can read them back by position.
                    retVal += GetPlan(aplantyp + "Von").ToString() + "; " + GetPlan(aplantyp + "Bis").ToString() + "; ";
                }
                else
                {
                    // Disabled types still take two positions. Neither entry contains ':', so
                    // FromSSV reads them back as disabled.
                    retVal += "; ; ";
                }
            }
            if (retVal != "")
            {
                // Cuts the final "; " so the text does not end in an empty field.
                return retVal.Remove(retVal.LastIndexOf("; "));
            }
            return language.Class_Alarming_kein_Alarm;
        }

        /// <summary>
        /// Lists only enabled types, one per line, with the name padded to 12 characters and
        /// tab-separated from and to times. The last CRLF is removed, and if no type is enabled the
        /// localized no-alarm text is returned.
        /// </summary>
        public override string ToString()
        {
            string retVal = "";
            foreach(ALARMPLANTYPE apt in Enum.GetValues(typeof(ALARMPLANTYPE)))
            {
                if (GetMask(apt))
                {
                    retVal += AlarmplanTypeToString(apt).PadRight(12) + "\t" + language.Class_Alarming_Von + " " + GetPlan(apt + "Von").ToString() + "\t" + language.Class_Alarming_Bis + " " + GetPlan(apt + "Bis").ToString() + "\r\n";
                }
            }
            if (retVal != "")
            {
                return retVal.Remove(retVal.LastIndexOf("\r\n"));
            }
            return language.Class_Alarming_kein_Alarm;
        }
        /// <summary>
        /// Same content as ToString, but as an array of lines without tabs. It falls back to a
        /// single no-alarm entry when no type is enabled.
        /// </summary>
        public string[] ToLineString()
        {
            List<string> retVal = new List<string>();
            foreach (ALARMPLANTYPE apt in Enum.GetValues(typeof(ALARMPLANTYPE)))
            {
                if (GetMask(apt))
                {
                    retVal.Add(AlarmplanTypeToString(apt).PadRight(12) + language.Class_Alarming_Von + " " + GetPlan(apt + "Von").ToString() + "  " + language.Class_Alarming_Bis + " " + GetPlan(apt + "Bis").ToString());
                }
            }
            if (retVal.Count > 0)
            {
                return retVal.ToArray();
            }
            string[] a = { language.Class_Alarming_kein_Alarm };
            return a;
        }
        /// <summary>
        /// Compares the mask and all 18 time entries but not _active. Both lists must hold at least
        /// 18 entries.
        /// </summary>
        public bool Equals (Class_Zeitplan ZeitplanB)
        {
            if (ZeitplanB == null)
            {
                return false;
            }
            if (AlarmActiveMask != ZeitplanB.AlarmActiveMask)
            {
                return false;
            }
            for (int i = 0; i < 9 * 2; ++i)
            {
                if (Zeitplan[i] != ZeitplanB.Zeitplan[i])
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region public Property Methoden
        /// <summary>
        /// Format is "Active;bit0;von0;bis0;...;bit8;von8;bis8": 1 + 9*3 = 28 fields. Bits are
        /// written as True/False, and times as hh:mm:ss, which drops any day component.
        /// </summary>
        public string ConfigString
        {
            get
            {
                string Z = "" + _active.ToString() + ";";
                for (int i = 0; i < 9; ++i)
                {
                    Z += ((AlarmActiveMask & (1 << i)) != 0).ToString() + ";";      //i. bit für i.ten timerplantype
                    Z += Zeitplan[i * 2].ToString(@"hh\:mm\:ss") + ";";
                    Z += Zeitplan[i * 2 + 1].ToString(@"hh\:mm\:ss") + ";";
                }
                // Removes the trailing ';' added after the last field.
                return Z.Substring(0, Z.Length - 1);
            }
            set
            {
                // Mask and switch are reset before validating, so a string without exactly 28
                // fields leaves every type disabled and the schedule inactive. The list is left
                // untouched in that case.
                AlarmActiveMask = 0;
                _active = false;

                string[] s = value.Split(';');
                if (s.Length != 28)
                {
                    return;
                }
                _active = s[0] == bool.TrueString;
                Zeitplan.Clear();
                try
                {
                    for (int i = 0; i < 9; ++i)
                    {
                        // Field 1+3i holds bit i, and fields 2+3i and 3+3i hold that type's from
                        // and to times.
                        if (s[1 + (3 * i)] == bool.TrueString)
                        {
                            AlarmActiveMask += 1 << i;
                        }
                        Zeitplan.Add(TimeSpan.Parse(s[2 + (3 * i)]));
                        Zeitplan.Add(TimeSpan.Parse(s[3 + (3 * i)]));
                    }
                }
                catch (Exception ex)
                {
                    // A parse failure is logged, and the list keeps only the entries added before
                    // it.
                    Global.Debug(ex, Global.DebugRegion.None);
                }
            }
        }

        public bool Active
        {
            get
            {
                return _active;
            }
            set
            {
                _active = value;
            }
        }
        #endregion

        /// <summary>
        /// Copies the schedule into an existing instance. It gives the destination its own copy of
        /// the list, so the two objects do not share it afterward.
        /// </summary>
        internal void CopyRelevantsTo(Class_Zeitplan DestZeitplan)
        {
            DestZeitplan.Zeitplan = new List<TimeSpan>(this.Zeitplan);
            DestZeitplan.Active = this._active;
            DestZeitplan.AlarmActiveMask = this.AlarmActiveMask;
        }

    }
}
