/*
 * Models the alarm configuration of one measuring channel: each Alarm holds a lower and an upper
 * threshold, where NaN means undefined, plus a delay, an active flag and a time plan, and
 * AlarmList keys these by AlarmTyp so that Alarm and Warning entries always exist. Settings come
 * in from ADODB rows through AlarmList.SetAlarm into Alarm.SetAlarm. They are written back through
 * AlarmList.Save into Alarm.Save, and travel as semicolon-separated text through ToSSV and
 * FromSSV. Each Alarm keeps a back reference to its list, which Save uses to reach the channel ID,
 * so cloning and Add repoint that reference to the owning list.
 */
using System;
using System.Collections.Generic;
using ADODB;


namespace Seldarel.AlnoNex
{
  public class Alarm
  {
    public ulong ID;

    public AlarmTyp Typ;
    public bool Active;
    public string LocalMaxGrenzwert
    {
      get { return Global.ToLocalTemperatureString(MaxGrenzwert, 1); }
    }
    public string LocalMinGrenzwert
    {
      get { return Global.ToLocalTemperatureString(MinGrenzwert, 1); }
    }
    /// <summary>
    /// NaN stands for "no threshold"; Equals, ToString, ToSSV and IsClear all treat NaN as
    /// undefined rather than as a number.
    /// </summary>
    public double MaxGrenzwert = double.NaN;
    public double MinGrenzwert = double.NaN;
    public Int32 Verzögerung;
    public double WertAtGrenzwertüberschreitungszeitpunkt = 0;
    public double WertAtGrenzwertunterschreitungszeitpunkt = 0;
    public DateTime Grenzwertüberschreitungszeitpunkt = DateTime.MinValue;
    public DateTime Grenzwertunterschreitungszeitpunkt = DateTime.MinValue;
    public bool Grenzwertüberschreitung;
    public bool Grenzwertunterschreitung;
    public Class_Zeitplan TimePlan = new Class_Zeitplan();
    public AlarmList alarmList;

    /// <summary>
    /// A new alarm is active but has both thresholds NaN, so it cannot trigger until a limit is
    /// set.
    /// </summary>
    public Alarm(AlarmList alarmList, AlarmTyp alarmTyp)
    {
      this.alarmList = alarmList;
      this.Typ = alarmTyp;
      Active = true;
    }

    /// <summary>
    /// Copies only configuration (thresholds, delay, active flag, time plan); ID and the exceedance
    /// state fields keep their defaults. Without an explicit list, the copy points back at the
    /// source's list.
    /// </summary>
    internal Alarm Clone(AlarmList BackRefAlarmList = null)
    {
      return new Alarm(BackRefAlarmList ?? this.alarmList, Typ)
      {
        MaxGrenzwert = MaxGrenzwert,
        MinGrenzwert = MinGrenzwert,
        Verzögerung = Verzögerung,
        TimePlan = TimePlan.Clone(),
        Active = Active,
      };
    }

    internal string TypString
    {
      get
      {
        switch (Typ)
        {
          case AlarmTyp.Warning: return language.Warnung;
          case AlarmTyp.Alarm: return language.Alarm;
          default:
            break;
        }
        return language.Unbekannt;
      }
    }

    public enum GrenzwertTyp
    {
      Grenzwertüberschreitung,
      Grenzwertunterschreitung
    };

    /// <summary>
    /// Returns the AlarmTyp whose integer value equals Prio, checking every enum member, or Unknown
    /// when none matches.
    /// </summary>
    internal static AlarmTyp LvrGwPrio2Typ(UInt16 Prio)
    {
      foreach (AlarmTyp typ in Enum.GetValues(typeof(AlarmTyp)))
      {
        if ((int)typ == Prio)
        {
          return typ;
        }
      }
      return AlarmTyp.Unknown;
    }
    /// <summary>
    /// The column names must stay in the same order as DbValues, because both arrays are handed
    /// together to AddNew and Update. Each ALARMPLANTYPE adds two columns, "Zeiplan&lt;type&gt;Von"
    /// and "Zeiplan&lt;type&gt;Bis".
    /// </summary>
    private object[] DbFields
    {
      get
      {
        List<object> fields = new List<object> { "MesskanalID", "Typ", "MaxGrenzwert", "MinGrenzwert", "Verzögerung", "ActiveMask", "Active" };
        foreach (Class_Zeitplan.ALARMPLANTYPE type in Enum.GetValues(typeof(Class_Zeitplan.ALARMPLANTYPE)))
        {
          fields.Add("Zeiplan" + type.ToString() + "Von");
          fields.Add("Zeiplan" + type.ToString() + "Bis");
        }
        return fields.ToArray();
      }
    }

    /// <summary>
    /// The Typ parameter, not the field, is written as the enum name, so the row carries whatever
    /// type key the list saved it under.
    /// </summary>
    private object[] DbValues(AlarmTyp Typ)
    {
      List<object> fields = new List<object> { alarmList.Messkanal.ID, Typ.ToString(), MaxGrenzwert, MinGrenzwert, Verzögerung, TimePlan.AlarmActiveMask, Active };
      foreach (Class_Zeitplan.ALARMPLANTYPE type in Enum.GetValues(typeof(Class_Zeitplan.ALARMPLANTYPE)))
      {
        fields.Add(TimePlan.GetPlan(type.ToString() + "Von").ToString());
        fields.Add(TimePlan.GetPlan(type.ToString() + "Bis").ToString());
      }
      return fields.ToArray();
    }

    /// <summary>
    /// Reads one T_Alarm row. A threshold column that does not hold a double (for example a
    /// database null) becomes NaN. A COMException on the time-plan columns is swallowed per plan
    /// type, so that entry keeps its previous value.
    /// </summary>
    internal void SetAlarm(Fields fields)
    {
      ID = (ulong)(int)(fields["ID"].Value);
      MaxGrenzwert = fields["MaxGrenzwert"].Value.GetType() == typeof(double) ? (double)fields["MaxGrenzwert"].Value : double.NaN;
      MinGrenzwert = fields["MinGrenzwert"].Value.GetType() == typeof(double) ? (double)fields["MinGrenzwert"].Value : double.NaN;
      Verzögerung = (int)fields["Verzögerung"].Value;
      TimePlan.AlarmActiveMask = (int)fields["ActiveMask"].Value;
      Active = (bool)fields["Active"].Value;
      foreach (Class_Zeitplan.ALARMPLANTYPE type in Enum.GetValues(typeof(Class_Zeitplan.ALARMPLANTYPE)))
      {
        try
        {
          // Only the time-of-day part of the stored DateTime is used as the plan boundary.
          TimePlan.SetPlan(type.ToString() + "Von", ((DateTime)fields["Zeiplan" + type.ToString() + "Von"].Value).TimeOfDay.Duration());
          TimePlan.SetPlan(type.ToString() + "Bis", ((DateTime)fields["Zeiplan" + type.ToString() + "Bis"].Value).TimeOfDay.Duration());
        }
        catch (System.Runtime.InteropServices.COMException)
        {
          // Felder existieren nicht in alter Datenbank-Version
        }
      }
    }

    /// <summary>
    /// Compares configuration only, with two NaN thresholds counted as equal; Typ, ID and
    /// exceedance state are ignored.
    /// </summary>
    public bool Equals(Alarm alarmB)
    {
      if (alarmB == null) return false;
      if ((MinGrenzwert == alarmB.MinGrenzwert
        || (Double.IsNaN(MinGrenzwert)
         && Double.IsNaN(alarmB.MinGrenzwert)))
          &&
        (MaxGrenzwert == alarmB.MaxGrenzwert
        || (Double.IsNaN(MaxGrenzwert)
         && Double.IsNaN(alarmB.MaxGrenzwert)))
          &&
        (Active == alarmB.Active)
        && (Verzögerung == alarmB.Verzögerung)
        && (TimePlan.Equals(alarmB.TimePlan)))
        return true;
      return false;
    }

    /// <summary>
    /// Wird bei Änderungen in DB gerufen, via AlarmList.Save()
    /// </summary>
    /// <param name="connection"></param>
    /// <returns></returns>
    internal bool Save(Connection connection, AlarmTyp typ)
    {
      Recordset rs = new Recordset();
      // Opens the row matching this alarm's ID. A failed open is the only case where Save reports
      // false.
      if (!DB.RsOpen(connection, rs, "T_Alarm where ID = " + ID))
        return false;

      // When no row matches, a row is inserted and the generated ID is read back, so later saves
      // update it instead of inserting again.
      if (rs.RecordCount == 0)
      {
        // A channel ID of -1 only produces a debug message; the row is still inserted.
        if (alarmList.Messkanal.ID == -1) Global.Debug("error: alarmList.Messkanal.ID == -1", Global.DebugRegion.None);
        rs.AddNew(DbFields, DbValues(typ));
        ID = (ulong)(int)rs.Fields["ID"].Value;
      }
      else
      {
        rs.MoveFirst();
        rs.Update(DbFields, DbValues(typ));
      }
      rs.Close();

      return true;
    }

    /// <summary>
    /// Copies the same configuration set as Clone into an existing alarm, leaving the target's ID,
    /// type and back reference untouched.
    /// </summary>
    internal void CopyRelevantsTo(Alarm alarm)
    {
      alarm.MaxGrenzwert = MaxGrenzwert;
      alarm.MinGrenzwert = MinGrenzwert;
      alarm.Verzögerung = Verzögerung;
      alarm.Active = Active;
      TimePlan.CopyRelevantsTo(alarm.TimePlan);
    }
  }

  public class AlarmList : Dictionary<AlarmTyp, Alarm>
  {
    /// <summary>
    /// Warnung und Alarm sind in der Liste enthalten (leere Einträge mit sinnvollen Standard-Werten
    /// </summary>

    public Class_Messkanal mMesskanal;
    public Class_Messkanal Messkanal
    {
      get { return mMesskanal; }
    }

    /// <summary>
    /// Both standard entries are created immediately, so lookups by Alarm or Warning succeed on a
    /// fresh list.
    /// </summary>
    public AlarmList(Class_Messkanal messkanal)
    {
      mMesskanal = messkanal;
      Add(AlarmTyp.Alarm);
      Add(AlarmTyp.Warning);
    }

    /// <summary>
    /// erstellt tiefe Kopie der AlarmList, mit alle Alarmen
    /// Warnung und Alarm sind in der Liste enthalten (leere Einträge mit sinnvollen Standard-Werten
    /// </summary>
    /// <param name="alarmList"></param>
    public AlarmList(Class_Messkanal messkanal, AlarmList alarmList)
    {
      mMesskanal = messkanal;
      // Every source entry is cloned with its back reference set to this new list. The following
      // Add calls then only fill in a standard type the source lacked.
      foreach (AlarmTyp type in alarmList.Keys)
      {
        this.Add(type, alarmList[type].Clone(BackRefAlarmList: this));
      }
      Add(AlarmTyp.Alarm);
      Add(AlarmTyp.Warning);
    }

    public bool Equals(AlarmList AlarmListB)
    {
      // Lists of different size are unequal; otherwise each key's alarm is compared with
      // Alarm.Equals.
      if (Count != AlarmListB.Count) return false;
      foreach (AlarmTyp type in Keys)
      {
        if (!this[type].Equals(AlarmListB[type]))
          return false;
      }
      return true;
    }

    internal void SetAlarm(Fields fields)
    {
      // Only a Typ column exactly equal to the Alarm enum name maps to Alarm; any other text is
      // read as Warning.
      AlarmTyp typ = ((string)fields["Typ"].Value == AlarmTyp.Alarm.ToString()) ? AlarmTyp.Alarm : AlarmTyp.Warning;
      if (!ContainsKey(typ))
        this.Add(typ, new Alarm(this, typ));
      this[typ].SetAlarm(fields);
    }

    /// <summary>
    /// Speichert Daten (für im Design/Wizard erstellte Alarme) in neue Datenbank
    /// via Alarm.Save()
    /// </summary>
    /// <returns></returns>
    internal bool Save()
    {
      bool Fehler = false;
      // Without a complete channel, module, site and project chain there is no connection, so
      // nothing is saved.
      if (mMesskanal == null
        || mMesskanal.Modul == null
        || mMesskanal.Modul.Standort == null
        || mMesskanal.Modul.Standort.Projekt == null)
        return false;
      // Every entry is saved even after a failure; the result is false if any single save failed.
      foreach (AlarmTyp typ in this.Keys)
      {
        if (!this[typ].Save(mMesskanal.Modul.Standort.Projekt.Datenbank, typ))
          Fehler = true;
      }
      return !Fehler;
    }

    /// <summary>
    /// A fresh Alarm is built on each call but inserted only when the type is missing. An existing
    /// entry just has its back reference pointed at this list.
    /// </summary>
    internal void Add(AlarmTyp alarmTyp)
    {
      Alarm alarm = new Alarm(this, alarmTyp);
      if (!ContainsKey(alarmTyp))
        this.Add(alarmTyp, alarm);
      if (this[alarmTyp].alarmList != this) // Backreference korrigieren
        this[alarmTyp].alarmList = this;
    }

    public static List<AlarmTyp> StandartAlarmTypeList
    {
      get
      {
        // A new list is returned on each call; its Alarm-then-Warning order fixes the block order
        // in ToString and ToSSV.
        return new List<AlarmTyp> { AlarmTyp.Alarm, AlarmTyp.Warning };
      }
    }

    /// <summary>
    /// erstellt tiefe Kopie der AlarmList, mit alle Alarmen
    /// Warnung und Alarm sind in der Liste enthalten
    /// !!!
    /// Status wird nicht übernommen!
    /// !!!
    /// </summary>
    /// <param name="messkanal"></param>
    internal AlarmList Clone(Class_Messkanal messkanal)
    {
      return new AlarmList(messkanal, this);
    }

    /// <summary>
    /// Gibt string zurück, der Zeilenweise alle enthaltenen Alarm-Eigenschaften anzeigt.
    /// Auf 2--zeichen-Einrückung wird verzichtet
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      // Builds one block per standard type, with undefined thresholds shown as the localized "not
      // defined" text.
      string ret = "";
      foreach (AlarmTyp Typ in StandartAlarmTypeList)
      {
        Alarm alarm = this[Typ];
        ret += (Typ == AlarmTyp.Alarm ? language.Alarm : language.Warnung) + ": " + "\n" +
        language.Class_Alarm_Mail_Active + ": " + alarm.Active.ToString() + "\n" +
        language.Class_Alarm_Mail_Minimalgrenzwert + ": " + ((Double.IsNaN(alarm.MinGrenzwert)) ? language.Nicht_definiert : alarm.MinGrenzwert.ToString()) + "\n" +
        language.Class_Alarm_Mail_Maximalgrenzwert + ": " + ((Double.IsNaN(alarm.MaxGrenzwert)) ? language.Nicht_definiert : alarm.MaxGrenzwert.ToString()) + "\n" +
        language.Verzoegerung + ": " + alarm.Verzögerung.ToString() + "\n" +
        alarm.TimePlan.ToString() + "\n";
      }
      return ret;
    }

    /// <summary>
    /// Consumes groups of fields (type label, Active, Min, Max, delay), and then the time plan
    /// reads its own fields by advancing Index. A label containing the localized Alarm text selects
    /// Alarm, otherwise Warning. A failed parse marks the result false but parsing continues, and
    /// TryParse leaves the field at its default (false or 0) rather than NaN.
    /// </summary>
    internal bool FromSSV(string[] SSV)
    {
      int Index = 0;
      bool success = true;
      while (SSV.Length > Index)
      {
        AlarmTyp alarmTyp = (AlarmTyp)(SSV[Index++].Contains(language.Alarm) ? AlarmTyp.Alarm : AlarmTyp.Warning);
        Alarm alarm = this[alarmTyp];
        if (!bool.TryParse(SSV[Index++], out alarm.Active))
          success = false;
        if (SSV[Index++].Contains(language.Nicht_definiert))
          alarm.MinGrenzwert = double.NaN;
        else if (!double.TryParse(SSV[Index - 1], out alarm.MinGrenzwert))
          success = false;
        if (SSV[Index++].Contains(language.Nicht_definiert))
          alarm.MaxGrenzwert = double.NaN;
        else if (!double.TryParse(SSV[Index - 1], out alarm.MaxGrenzwert))
          success = false;
        if (!Int32.TryParse(SSV[Index++], out alarm.Verzögerung))
          success = false;
        if (!alarm.TimePlan.FromSSV(SSV, ref Index))
          success = false;
      }
      return success;
    }

    /// <summary>
    /// Writes fields in exactly the order FromSSV reads them, joined by "; ", then strips the
    /// trailing separator. An Alarm with Max 30 and no Min yields "&lt;Alarm&gt;; True; &lt;not
    /// defined&gt;; 30; &lt;delay&gt;; &lt;plan&gt;".
    /// </summary>
    public string ToSSV()
    {
      string ret = "";
      foreach (AlarmTyp Typ in StandartAlarmTypeList)
      {
        Alarm alarm = this[Typ];
        ret += (Typ == AlarmTyp.Alarm ? language.Alarm : language.Warnung) + "; " +
        alarm.Active.ToString() + "; " +
        ((Double.IsNaN(alarm.MinGrenzwert)) ? language.Nicht_definiert : alarm.MinGrenzwert.ToString()) + "; " +
        ((Double.IsNaN(alarm.MaxGrenzwert)) ? language.Nicht_definiert : alarm.MaxGrenzwert.ToString()) + "; " +
        alarm.Verzögerung.ToString() + "; " +
        alarm.TimePlan.ToSSV() + "; ";
      }
      if (ret != "") return ret.Remove(ret.LastIndexOf("; "));
      return "";
    }

    /// <summary>
    /// Each alarm is copied into the destination entry of the same Typ, so the destination needs a
    /// matching key for every entry here.
    /// </summary>
    internal void CopyRelevantsTo(AlarmList DestinationAlarmList)
    {
      foreach (Alarm alarm in this.Values)
      {
        alarm.CopyRelevantsTo(DestinationAlarmList[alarm.Typ]);
      }
    }

    /// <summary>
    /// True when no active alarm has any threshold; inactive alarms are ignored. Example: an
    /// inactive Warning with Max 30 and an active Alarm with both thresholds NaN gives true.
    /// </summary>
    public bool IsClear
    {
      get
      {
        foreach (Alarm alarm in this.Values)
        {
          if (alarm.Active)
          {
            if (!Double.IsNaN(alarm.MinGrenzwert) || !Double.IsNaN(alarm.MaxGrenzwert)) return false;
          }
        }
        return true;
      }
    }
  }
}
