/*
 * A virtual measuring channel whose values are derived from the logged data of a real reference
 * channel (Bezugskanal) and appended as rows to T_LogMessdaten under the channel's own ID.
 * Calculate picks one of three algorithms from Wertebildung: per-interval minimum, mean or
 * maximum; a per-interval differential; or a two-stage exponential low-pass with time and value
 * offsets. CalculatedTime records how far results reach, and when it is unknown each algorithm
 * recovers it from the stored rows. GetLowPassParameter fits the low-pass constants against a
 * second channel and saves them. Intervall and Parameter are written to and read back from one
 * semicolon-separated database string.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;
using ADODB;

namespace Seldarel.AlnoNex
{
    public class Class_VirtuellerMesskanal : Class_Messkanal
    {
        #region Fields and Properties

        /// <summary>
        /// Backing field for a single process-wide clipboard slot shared by all instances; the
        /// property only stores and returns the reference.
        /// </summary>
        private static Class_VirtuellerMesskanal _Zwischenablage;
        public static Class_VirtuellerMesskanal Zwischenablage
        {
            get { return _Zwischenablage; }
            set { _Zwischenablage = value; }
        }


        /// <summary>
        /// With Unbestimmt, Calculate falls to its default branch and returns 0.
        /// </summary>
        public WERTEBILDUNG Wertebildung = WERTEBILDUNG.Unbestimmt;

        /// <summary>
        /// For the low-pass, [0] is T1, [1] is T2, [2] is the X-offset in minutes, [3] is the
        /// Y-offset, and after a run [4] holds CalculatedTime as an OLE date while [5] and [6] hold
        /// the two filter states.
        /// </summary>
        public List<double> Parameter = new List<double>(4);
        /// <summary>
        /// Gives at most the first four entries, the filter constants without the run state; a list
        /// of seven yields a new list of four, while an empty list is returned itself and null
        /// stays null.
        /// </summary>
        public List<double> BaseParameter => Parameter == null ? null : Parameter.Count == 0 ? Parameter : Parameter.GetRange(0, Math.Min(4, Parameter.Count));
        /// <summary>
        /// Current states of the first and second filter stage; NaN means not yet seeded, in which
        /// case the first interpolated value becomes both states.
        /// </summary>
        private readonly double[] pt = new double[] { double.NaN, double.NaN };
        /// <summary>
        /// Length of one result step in seconds, since every use goes through AddSeconds.
        /// </summary>
        public uint Intervall = 1;
        public Class_RealerMesskanal Bezugskanal;
        /// <summary>
        /// End of the results computed so far; DateTime.MinValue means unknown, and each Calculate
        /// path then derives it from the stored rows or the source data.
        /// </summary>
        internal DateTime CalculatedTime = DateTime.MinValue;

        #endregion

        #region Constructors, ToString, Clone, CopyKanalRelevantsTo

        /// <summary>
        /// Konstruktor aus der Datenbank
        /// </summary>
        public Class_VirtuellerMesskanal(string Bezeichnung,
                                         Class_RealerMesskanal Bezugskanal,
                                         WERTEBILDUNG Wertebildung,
                                         string Parameter,
                                         int Anzeigekanalposition = -1,
                                         long ID = -1)
            : base(Bezugskanal.Modul, Bezeichnung, Bezugskanal.Datentyp, Bezugskanal.Kanaltyp, Bezugskanal.Einheit, Anzeigekanalposition, ID)
        {
            this.Bezugskanal = Bezugskanal;
            this.Wertebildung = Wertebildung;
            // Expects "Intervall;p0;p1;..." with a comma or a point as decimal mark;
            // "900;1,5;2;30;0,2" gives Intervall 900 and Parameter [1.5, 2, 30, 0.2]. If the first
            // field fails to parse, TryParse leaves Intervall at 0.
            string[] p = Parameter.Replace(",", CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator).Split(';');
            uint.TryParse(p[0], out Intervall);
            for (int i = 1; i < p.Length; i++)
            {
                p[i] = p[i].Replace(",", CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator);
                // Unparseable fields become 0 so every later value keeps its index.
                if (double.TryParse(p[i], NumberStyles.Number, CultureInfo.InvariantCulture, out double parameter))
                    this.Parameter.Add(parameter);
                else
                    this.Parameter.Add(0d);
                // Once the X-offset (index 2) has been added, it is limited to ±120 minutes, so
                // -150 becomes -120; only this constructor applies the limit.
                if (i == 3 && Math.Abs(this.Parameter[2]) > 120d)
                    this.Parameter[2] = Math.Sign(this.Parameter[2]) * 120;
            }
            SetToolTipText();
        }

        public void SetParameter(List<double> parameter)
        {
            // Stores a copy, so later changes to the caller's list do not reach this channel;
            // Intervall and CalculatedTime stay as they are.
            Parameter = new List<double>(parameter);
            SetToolTipText();
        }

        private void SetToolTipText()
        {
            // Only a low-pass channel with at least four parameters gets a tooltip; in every other
            // case the current ToolTipText is left untouched.
            if (Wertebildung == WERTEBILDUNG.Tiefpass && Parameter.Count >= 4)
                ToolTipText = "Tiefpass: " + Environment.NewLine +
                    "T1       = " + Parameter[0].ToString("0.00") + " Min." + Environment.NewLine +
                    "T2       = " + Parameter[1].ToString("0.00") + " Min." + Environment.NewLine +
                    "X-Offset = " + Parameter[2].ToString("0") + " Min." + Environment.NewLine +
                    "Y-Offset = " + Parameter[3].ToString("0.000");
        }

        /// <summary>
        /// Konstruktor aus der Projektdatei
        /// </summary>
        public Class_VirtuellerMesskanal(string Bezeichnung,
                                         Class_RealerMesskanal Bezugskanal,
                                         WERTEBILDUNG Wertebildung,
                                         uint Intervall,
                                         List<double> Parameter,
                                         int Anzeigekanalposition = -1,
                                         long ID = -1)
            : base(Bezugskanal.Modul, Bezeichnung, Bezugskanal.Datentyp, Bezugskanal.Kanaltyp, Bezugskanal.Einheit, Anzeigekanalposition, ID)
        {
            this.Bezugskanal = Bezugskanal;
            this.Wertebildung = Wertebildung;
            this.Intervall = Intervall;
            this.Parameter = new List<double>(Parameter);
            // Unlike the database constructor, this one takes the axis scaling from the reference
            // channel.
            graphScale = Bezugskanal.graphScale.Clone();
            SetToolTipText();
        }

        /// <summary>
        /// Without an argument the copy keeps the same reference channel; with one it is bound to
        /// the given channel. ID is not passed, so the copy gets the constructor default, and
        /// CalculatedTime and the filter states start fresh.
        /// </summary>
        public Class_VirtuellerMesskanal Clone(Class_RealerMesskanal Bezugskanal = null)
        {
            Class_VirtuellerMesskanal k;
            if (Bezugskanal == null)
                k = new Class_VirtuellerMesskanal(Bezeichnung, this.Bezugskanal, Wertebildung, Intervall, Parameter, Anzeigekanalposition);
            else
                k = new Class_VirtuellerMesskanal(Bezeichnung, Bezugskanal, Wertebildung, Intervall, Parameter, Anzeigekanalposition);
            // The alarms are cloned bound to the new channel, and unit, scaling, offset and graph
            // scale overwrite the values the constructor took from the reference channel.
            k.alarmList = alarmList.Clone(k);
            k.Einheit = Einheit;
            k.Skalierung = Skalierung;
            k.Offset = Offset;
            k.graphScale = graphScale.Clone();
            return k;
        }

        /// <summary>
        /// Overwrites every calculation setting of Destination and rebinds it to bezug, while
        /// Destination keeps its own ID and Bezeichnung; the alarm list is rebuilt for bezug from
        /// this channel's alarms.
        /// </summary>
        internal void CopyKanalRelevantsTo(Class_VirtuellerMesskanal Destination, Class_RealerMesskanal bezug)
        {
            Destination.alarmList.Clear();
            Destination.alarmList = new AlarmList(bezug, alarmList);
            Destination.Einheit = Einheit;
            Destination.Skalierung = Skalierung;
            Destination.Offset = Offset;
            Destination.graphScale = graphScale.Clone();
            Destination.Bezugskanal = bezug;
            Destination.Wertebildung = Wertebildung;
            Destination.Intervall = Intervall;
            Destination.Parameter = new List<double>(Parameter);
            Destination.Anzeigekanalposition = Anzeigekanalposition;
        }

        /// <summary>
        /// Maps the mode to its localized display text; any value outside the enum shows the text
        /// for Unbestimmt.
        /// </summary>
        public string WertebildungToString()
        {
            switch (Wertebildung)
            {
                case WERTEBILDUNG.Differenzial:
                    return language.Class_VirtualTTNode_WERTEBILDUNG_Differenzial;
                case WERTEBILDUNG.Maximalwert:
                    return language.Class_VirtualTTNode_WERTEBILDUNG_Maximalwert;
                case WERTEBILDUNG.Minimalwert:
                    return language.Class_VirtualTTNode_WERTEBILDUNG_Minimalwert;
                case WERTEBILDUNG.Mittelwert:
                    return language.Class_VirtualTTNode_WERTEBILDUNG_Mittelwert;
                case WERTEBILDUNG.Tiefpass:
                    return language.Class_VirtualTTNode_WERTEBILDUNG_Tiefpass;
                case WERTEBILDUNG.Unbestimmt:
                    return language.Class_VirtualTTNode_WERTEBILDUNG_Unbestimmt;
                default:
                    return language.Class_VirtualTTNode_WERTEBILDUNG_Unbestimmt;
            }
        }
        #endregion

        #region Recalculate functions


        /// <summary>
        /// Loads all rows of the reference channel in ascending order and passes them to the
        /// overload; it returns 0 when the chain up to the project is incomplete or the recordset
        /// cannot be opened.
        /// </summary>
        public uint Calculate(bool checkAlarm)
        {
            Recordset rs = new RecordsetClass();



            if (Bezugskanal == null ||
                Bezugskanal.Modul == null ||
                Bezugskanal.Modul.Standort == null ||
                Bezugskanal.Modul.Standort.Projekt == null)
                return 0;

            if (!DB.RsOpen(Datenbank, rs, "T_LogMessdaten where KanalID = " + Bezugskanal.ID.ToString()))
                return 0;

            var hostMessdaten = new Class_MesswerteRecordset(rs, Class_MesswerteRecordset.SortDirection.Up);
            return Calculate(hostMessdaten, checkAlarm);
        }

        /// <summary>
        /// Returns the number of rows added. fromDate is used only by the low-pass, where an
        /// earlier date forces a full recalculation.
        /// </summary>
        public uint Calculate(Class_MesswerteRecordset hostMessdaten, bool checkAlarm, DateTime? fromDate = null)
        {
            if (hostMessdaten.Count == 0) return 0;
            switch (Wertebildung)
            {
                case WERTEBILDUNG.Maximalwert:
                case WERTEBILDUNG.Minimalwert:
                case WERTEBILDUNG.Mittelwert:
                    return CalculateAverage(Datenbank, hostMessdaten, checkAlarm);
                case WERTEBILDUNG.Differenzial:
                    return CalculateDifferential(Datenbank, hostMessdaten, checkAlarm);
                case WERTEBILDUNG.Tiefpass:
                    return CalculateLowpass(Datenbank, hostMessdaten, checkAlarm, fromDate);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Each Intervall slot takes the reference value linearly interpolated at the slot time and
        /// runs it through two first-order filters in series. Each filter keeps exp(-T) of the new
        /// value and 1 - exp(-T) of its state, so T1 = 0 follows the input directly, and larger T
        /// gives slower smoothing. Stored rows are shifted by the X-offset in minutes, carry the
        /// Y-offset, and are written only on five-minute marks. The run state goes into
        /// Parameter[4..6] so the next call can continue.
        /// </summary>
        private uint CalculateLowpass(Connection db, Class_MesswerteRecordset hostMessdaten, bool checkAlarm, DateTime? fromDate)
        {

            if (hostMessdaten.Count == 0) return 0;

            uint counter = 0;
            // Raised for the whole run and lowered in the finally block, which also covers the
            // early returns inside the try.
            Modul.Standort.Projekt.PreventDoubleKill = true;
            try
            {
                if (Parameter.Count < 4) return 0;
                Recordset rs = new RecordsetClass();
                double Ymin = 0;
                DateTime Xmin = new DateTime(2000, 1, 1);
                DateTime Xold = new DateTime(2000, 1, 1);
                double Yold = 0;
                uint index = 0, sliceCounter = 0;
                // Weight of the new value in each stage; T1 = 1 gives about 0.368.
                double exponent1 = Math.Exp(-Parameter[0]),
                    exponent2 = Math.Exp(-Parameter[1]);
                bool anythingToAdd = false;
                // Restores the persisted run state: [4] as CalculatedTime, and the two filter
                // states only when at least seven entries exist.
                if (Parameter.Count > 4)
                {
                    CalculatedTime = DateTime.FromOADate(Parameter[4]);
                    if (Parameter.Count > 6)
                    {
                        pt[0] = Parameter[5];
                        pt[1] = Parameter[6];
                    }
                }
                // if loading from Projekt.mdb Parameter[4] would be ok, but from Solar.mdb Parameter[4] is not set... 
                if (fromDate != null && fromDate < CalculatedTime)
                {
                    CalculatedTime = DateTime.MinValue;
                    var sql = "delete from T_LogMessdaten where KanalID = " + ID.ToString();
                    Global.Debug(FullSlashName + ": " + sql);
                    db.Execute(sql, out _);
                }
                // find the end of MesswerteVirtuell
                if (CalculatedTime == DateTime.MinValue)
                {
                    // Its own rows are opened in ascending order so that MoveLast reaches the
                    // newest result.
                    if (!DB.RsOpen(db, rs, "T_LogMessdaten where KanalID = " + ID.ToString() + " order by Zeitstempel"))
                        return 0;
                    if (rs.RecordCount > 0)
                    {
                        rs.MoveLast();
                        // Stored rows carry the X-offset, so it is subtracted to get back to
                        // source time. Both filter stages restart from the last stored value,
                        // with the Y-offset taken off again.
                        CalculatedTime = ((DateTime)rs.Fields["Zeitstempel"].Value).AddMinutes(-Parameter[2]); // X-Offset in Minuten
                        pt[0] = pt[1] = (double)rs.Fields["Wert"].Value - Parameter[3];
                    }
                    else
                    {
                        // With no stored results, the run starts at the first source sample, and
                        // both filter stages start at its scaled value.
                        CalculatedTime = hostMessdaten[0].zeitstempel;
                        pt[0] = pt[1] = Bezugskanal.SkalierterWert(hostMessdaten[0].wert);
                    }
                }
                else
                {
                    // An empty recordset, opened only so that AddNew can append rows.
                    if (!DB.RsOpen(db, rs, "T_LogMessdaten where false"))
                        return 0;
                    // round down to the full minute
                    CalculatedTime = CalculatedTime.AddSeconds(-CalculatedTime.Second);
                }

                // find the TT row valid for results start
                int htMessdatenIndex = hostMessdaten.Count - 1;
                // Nothing is done until the newest source sample reaches the next slot; with
                // CalculatedTime 10:00:00 and Intervall 60, a sample at 10:01:00 or later is
                // needed.
                if (hostMessdaten[htMessdatenIndex].zeitstempel < CalculatedTime.AddSeconds(Intervall))
                {
                    Global.Debug(FullSlashName + ": No new value (time slot not reached)");
                    return 0;
                }
                // Walks back to the last sample at or before CalculatedTime, counting in index the
                // samples after it for the progress display; if none is that early, the first
                // sample is used.
                while (htMessdatenIndex >= 0 && hostMessdaten[htMessdatenIndex].zeitstempel > CalculatedTime)
                {
                    htMessdatenIndex--;
                    index++;
                }
                if (htMessdatenIndex == -1)
                    htMessdatenIndex = 0;
                // Keeps index at least 1, so the progress percentage below never divides by zero.
                if (index == 0)
                    index = 1;
                // Long backlogs of more than 1000 samples show an action entry, which is removed
                // under the same condition after the loop.
                if (index > 1000)
                    Global.actionList.Add(language.TP_Calculate);
                // The anchor sample; each pass interpolates between it and the next sample.
                Xold = hostMessdaten[htMessdatenIndex].zeitstempel;
                Yold = Bezugskanal.SkalierterWert(hostMessdaten[htMessdatenIndex].wert);

                DateTime Xnew;
                double Ynew;
                htMessdatenIndex++;
                // At least one sample after the anchor is needed to interpolate.
                if (htMessdatenIndex >= hostMessdaten.Count)
                    return 0;
                while (htMessdatenIndex < hostMessdaten.Count)
                {
                    Xnew = hostMessdaten[htMessdatenIndex].zeitstempel;
                    Ynew = Bezugskanal.SkalierterWert(hostMessdaten[htMessdatenIndex].wert);
                    // use a rounded time-step values behind the current ones
                    while (Xnew >= CalculatedTime.AddSeconds(Intervall))
                    {
                        // get value for teoretical time (TheoTime) 
                        CalculatedTime = CalculatedTime.AddSeconds(Intervall);
                        // Linear interpolation at the slot time; with Xold 10:00 at 20, Xnew 10:02
                        // at 22 and Intervall 60, the slots 10:01 and 10:02 get 21 and 22. Equal
                        // timestamps take the old value so no division by zero occurs.
                        double theoreticalValue = (Xnew == Xold) ? Yold : Yold + (CalculatedTime - Xold).TotalSeconds * (Ynew - Yold) / (Xnew - Xold).TotalSeconds;
                        if (double.IsNaN(pt[0]))
                            pt[0] = pt[1] = theoreticalValue;
                        // The first stage filters the interpolated value, and the second stage
                        // filters the first stage's output.
                        pt[0] = (1 - exponent1) * pt[0] + theoreticalValue * exponent1;
                        pt[1] = (1 - exponent2) * pt[1] + pt[0] * exponent2;
                        Wert = pt[1] + Parameter[3]; // offset is Temp!
                        Zeitstempel = CalculatedTime;
                        // The five-minute test is made on the shifted time that is stored, while
                        // CheckAlarm gets the unshifted slot time; with Intervall 60, one slot in
                        // five is written.
                        var dt = CalculatedTime.AddMinutes(Parameter[2]);
                        if (dt.Minute % 5 == 0) // nur jede volle 5 Minuten speichern, sonst speicherung viel zu langsam...
                        {
                            rs.AddNew(new string[] { "KanalID", "Zeitstempel", "Wert", "HashString", "Bemerkung" },
                                new object[] { ID, CalculatedTime.AddMinutes(Parameter[2]), Wert, HashString(CalculatedTime.AddMinutes(Parameter[2]), Wert), "" });
                            counter++;
                            if (checkAlarm)
                                CheckAlarm(CalculatedTime);
                        }
                        // Set for every computed slot, even one that is not written, so the filter
                        // state is still saved below.
                        anythingToAdd = true;
                    }
                    Xold = Xnew;
                    Yold = Ynew;
                    htMessdatenIndex++;
                    sliceCounter++;
                    // Below 100 pending samples the bar updates on every sample, otherwise every
                    // index/100 samples; the percentage is computed in integer arithmetic before
                    // the cast.
                    if ((index < 100) || (sliceCounter % (index / 100) == 0))
                        Global.SetProgressBar((double)(100 * sliceCounter / index));
                }
                Global.Debug(FullSlashName + ": " + counter.ToString() + " vitrual values added");
                if (anythingToAdd)
                {
                    // Stores CalculatedTime and both filter states at positions 4 to 6, growing
                    // the list as needed, so DbValues writes them out and the database constructor
                    // reads them back.
                    if (Parameter.Count == 4)
                        Parameter.Add(CalculatedTime.ToOADate());
                    else
                        Parameter[4] = CalculatedTime.ToOADate();
                    if (Parameter.Count == 5)
                        Parameter.Add(pt[0]);
                    else
                        Parameter[5] = pt[0];
                    if (Parameter.Count == 6)
                        Parameter.Add(pt[1]);
                    else
                        Parameter[6] = pt[1];
                    Save();
                }
                Global.SetProgressBar(0);
                if (index > 1000)
                    Global.actionList.Remove(language.TP_Calculate);

                // Closed only when the loop finishes normally; early returns and exceptions skip
                // it.
                if (rs != null)
                    rs.Close();
            }
            catch (Exception ex)
            {
                // Errors are logged, and the count of rows added before the failure is returned.
                Global.Debug(ex);
            }
            finally
            {
                Modul.Standort.Projekt.PreventDoubleKill = false;
            }

            return counter;
        }

        /// <summary>
        /// Stores per Intervall step the change of the reference value, taken at the step's end,
        /// against a running baseline Yold, rounded to two decimals. Steps are aligned to quarter
        /// hours, and values at a step boundary are interpolated linearly between the neighboring
        /// samples.
        /// </summary>
        public uint CalculateDifferential(Connection db, Class_MesswerteRecordset hostMessdaten, bool checkAlarm)
        {
            if (hostMessdaten.Count == 0) return 0;

            Recordset rs = new RecordsetClass();


            Datensatz myStep = new Datensatz();
            DateTime Xnew;
            int value_count = 0;
            DateTime position = DateTime.MinValue, midcoord;
            uint result = 0;

            if (!DB.RsOpen(db, rs,
                "T_LogMessdaten where KanalID = " + ID.ToString() + " order by Zeitstempel"))
                return 0;

            // Resumes at the newest stored row; with no rows, CalculatedTime stays MinValue and
            // the search below drops to the first sample.
            if (CalculatedTime == DateTime.MinValue && rs.RecordCount > 0)
            {
                rs.MoveLast();
                CalculatedTime = (DateTime)rs.Fields["Zeitstempel"].Value;
            }




            int i = hostMessdaten.Count - 1;
            if (hostMessdaten[i].zeitstempel < CalculatedTime.AddSeconds(Intervall))
            {
                Global.Debug(FullSlashName + ": No new value (time slot not reached)");
                return 0;
            }
            // Finds the last sample at or before CalculatedTime, stopping at the first sample.
            while (i > 0 && hostMessdaten[i].zeitstempel > CalculatedTime)
                i--;

            DateTime Xold = hostMessdaten[i].zeitstempel;
            double Yold = Bezugskanal.SkalierterWert(hostMessdaten[i].wert);
            // Counts the quarter hours of the day; 10:37 gives 637 / 15 = 42, which becomes 10:30.
            int hour = (Xold.Hour * 60 + Xold.Minute) / 15;
            position = new DateTime(Xold.Year, Xold.Month, Xold.Day, hour / 4, hour % 4 * 15, 0);
            // A sample after the quarter-hour mark moves the start one interval on, so with
            // Intervall 900, 10:37 starts at 10:45.
            if (Xold > position)
                position = position.AddSeconds(Intervall);
            if (position < CalculatedTime)
                position = position.AddSeconds(Intervall);
            // midcoord is the end of the step that is currently open.
            midcoord = position.AddSeconds(Intervall);

            // anfangswert korrigieren, falls Xold < position
            i++;
            if (i >= hostMessdaten.Count)
                return 0; // nur ein Wert bis zum kommenden Stundenwechsel eingetragen, nichts zu tun..

            DateTime Xtemp = Xold;
            double Ytemp = Yold;
            // Moves the baseline to the value interpolated at the step start; Xold 10:37 at 100
            // and the next sample 10:52 at 130 give 100 + 30 × 8/15 = 116 at 10:45.
            if (Xold < position)
                Yold += (Bezugskanal.SkalierterWert(hostMessdaten[i].wert) - Yold) / (hostMessdaten[i].zeitstempel - Xold).TotalDays * (position - Xold).TotalDays;

            // eigentliches anpassen der Messwerte und berechnung der virtuellen Daten

            while (i < hostMessdaten.Count)
            {
                Xnew = hostMessdaten[i].zeitstempel;
                // Collects the samples inside the open step, keeping the last one in Xtemp and
                // Ytemp; Xnew becomes the first sample at or after midcoord, if there is one.
                while (Xnew < midcoord && i < hostMessdaten.Count)
                {
                    value_count++;
                    Xtemp = Xnew;
                    Ytemp = Bezugskanal.SkalierterWert(hostMessdaten[i].wert);
                    i++;
                    if (i < hostMessdaten.Count)
                        Xnew = hostMessdaten[i].zeitstempel;
                }

                bool closePeriod = false;
                // A step is closed only when a sample lies at or beyond its end; at the end of the
                // data the open step is left unstored.
                if (value_count > 0 || Xnew == midcoord)
                {
                    if (Xnew >= midcoord)
                    {
                        closePeriod = true;
                        if (Xnew == midcoord)
                        {
                            // A sample exactly on the boundary is used as is; otherwise the value
                            // at midcoord is interpolated between the last sample inside the step
                            // and the first one after it.
                            myStep.wert = Bezugskanal.SkalierterWert(hostMessdaten[i].wert) - Yold;
                            Xtemp = Xnew;
                        }
                        else
                            myStep.wert = (Ytemp + (midcoord - Xtemp).TotalDays * (Bezugskanal.SkalierterWert(hostMessdaten[i].wert) - Ytemp) / (Xnew - Xtemp).TotalDays - Yold);
                        myStep.wert = Math.Round(myStep.wert, 2);
                        // The baseline moves on by the rounded step, so the stored steps add up to
                        // the baseline and rounding does not pile up.
                        Yold += myStep.wert;
                        myStep.zeitstempel = midcoord;
                        CalculatedTime = midcoord;
                        // A row is written only when the last sample used differs in time from the
                        // one used at the previous close, although CalculatedTime still advances.
                        if ((Xtemp - Xold).TotalHours != 0)
                        {
                            rs.AddNew(new string[] { "KanalID", "Zeitstempel", "Wert", "HashString", "Bemerkung" },
                                new object[] { ID, myStep.zeitstempel, myStep.wert, HashString(myStep.zeitstempel, myStep.wert), "" });
                            result++;

                            Wert = myStep.wert;
                            Zeitstempel = myStep.zeitstempel;
                            if (checkAlarm)
                                CheckAlarm(Zeitstempel);
                        }
                        Xold = Xtemp;
                        value_count = 0;
                    }
                }
                // A step without samples moves the baseline along the slope to the next sample;
                // the slope is per day, and Intervall / 86400 gives the step length in days, so a
                // slope of 96 per day and Intervall 900 add 1.
                if (!closePeriod && (Xnew - Xtemp).TotalDays != 0 && i < hostMessdaten.Count)
                    Yold += (float)Intervall / 86400f * ((Bezugskanal.SkalierterWert(hostMessdaten[i].wert) - Ytemp) / (Xnew - Xtemp).TotalDays);

                // Moves to the next step whether or not a row was written.
                position = midcoord;
                midcoord = position.AddSeconds(Intervall);
            }
            Global.Debug(FullSlashName + ": " + result.ToString() + " vitrual values added");
            return result;
        }


        /// <summary>
        /// Minimum, mean or maximum of the reference channel's values per interval, skipping
        /// manipulated values and stored at the interval's start, as the data reduction does. The
        /// intervals start at the quarter hour of the first value; one is stored when a later value
        /// closes it, and CalculatedTime keeps the start of the open one.
        /// </summary>
        private uint CalculateAverage(Connection db, Class_MesswerteRecordset hostMessdaten, bool checkAlarm)
        {
            Recordset rs = new RecordsetClass();
            // An empty recordset, opened only so that AddNew can append rows.
            if (!DB.RsOpen(db, rs, "T_LogMessdaten where false"))
                return 0;
            if (CalculatedTime == DateTime.MinValue)
            {
                // Resumes one interval after the channel's newest stored value.
                Command command = new Command();
                command.ActiveConnection = db;
                command.CommandText = "select Zeitstempel from T_LogMessdaten where KanalID = ? order by Zeitstempel desc";
                command.CommandType = CommandTypeEnum.adCmdText;
                // The channel ID is passed as an ADO parameter, and descending order puts the
                // newest row first.
                command.Parameters.Append(command.CreateParameter("KanalID", DataTypeEnum.adInteger, ParameterDirectionEnum.adParamInput, 0, ID));
                object parameters = Type.Missing;
                Recordset letzter = command.Execute(out _, ref parameters, (int)CommandTypeEnum.adCmdText);
                // With no stored rows, CalculatedTime stays MinValue, and the interval start is
                // taken from the first usable value.
                if (!letzter.EOF)
                    CalculatedTime = ((DateTime)letzter.Fields["Zeitstempel"].Value).AddSeconds(Intervall);
            }
            uint result = 0;
            DateTime start = CalculatedTime;
            AverageBuilder avg = new AverageBuilder();
            foreach (MesswerteRecord messwert in hostMessdaten)
            {
                // Skips values before the resume point and values the reference channel reports as
                // manipulated.
                if (messwert.zeitstempel < CalculatedTime || Bezugskanal.IsManipulated(messwert.zeitstempel, messwert.wert, messwert.hash))
                    continue;
                if (start == DateTime.MinValue)
                    start = messwert.zeitstempel.Date.AddMinutes((messwert.zeitstempel.Hour * 60 + messwert.zeitstempel.Minute) / 15 * 15);
                if (messwert.zeitstempel >= start.AddSeconds(Intervall))
                {
                    // An interval without accepted values produces no row.
                    if (avg.AvgCnt(ID) > 0)
                    {
                        // Minimum and maximum modes take the extreme value and every other mode
                        // takes the mean, rounded to the channel's Dezimals.
                        Wert = Math.Round(Wertebildung == WERTEBILDUNG.Minimalwert ? avg.MinVal(ID) : Wertebildung == WERTEBILDUNG.Maximalwert ? avg.MaxVal(ID) : avg.Avg(ID), Dezimals);
                        Zeitstempel = start;
                        rs.AddNew(new string[] { "KanalID", "Zeitstempel", "Wert", "HashString", "Bemerkung" },
                            new object[] { ID, Zeitstempel, Wert, HashString(Zeitstempel, Wert), "" });
                        result++;
                        if (checkAlarm)
                            CheckAlarm(Zeitstempel);
                    }
                    // On to the interval that holds this value; empty ones in between are skipped.
                    start = start.AddSeconds(Math.Floor((messwert.zeitstempel - start).TotalSeconds / Intervall) * Intervall);
                    CalculatedTime = start;
                    // A new builder for the new interval; values are keyed by this channel's ID.
                    avg = new AverageBuilder();
                }
                // Added after any close, so the value that closes an interval counts toward the
                // next one.
                avg.Add(ID, Bezugskanal.SkalierterWert(messwert.wert));
            }
            rs.Close();
            Global.Debug(FullSlashName + ": " + result.ToString() + " vitrual values added");
            return result;
        }

        /// <summary>
        /// Fits T1, T2, a time shift in minutes and a Y-offset so that the low-pass of
        /// Bezugskanal's data best matches ReferenceChannel's data. It reads both series, estimates
        /// the offset from their means, alternates searches over T1 with the shift and over T2,
        /// then refines the offset, and stores the results in Parameter[0..3]. It returns false on
        /// missing data or channels; exceptions are logged, and the method then returns true.
        /// </summary>
        public bool GetLowPassParameter(Class_RealerMesskanal ReferenceChannel)
        {
            if (ReferenceChannel == null)
                return false;
            // The graph scale is taken from ReferenceChannel before any check, so it changes even
            // when the method returns false.
            graphScale = ReferenceChannel.graphScale.Clone();
            Global.Debug("Get low pass parameter for " + FullSlashName + " with " + ReferenceChannel.FullSlashName + " as reference.");
            if (Bezugskanal == null ||
                Bezugskanal.Modul == null ||
                Bezugskanal.Modul.Standort == null ||
                Bezugskanal.Modul.Standort.Projekt == null)
                return false;
            try
            {
                List<Datensatz> listHost = new List<Datensatz>();
                List<Datensatz> listReference = new List<Datensatz>();

                // The finally block removes this action entry and resets the progress bar on every
                // exit, including the early returns.
                Global.actionList.Add(language.TP_Parameter_Calculate);
                Datensatz step = new Datensatz();                                         // temporäre Datensatzstruktur

                Recordset rs = new RecordsetClass();
                // listHost receives ReferenceChannel's values; listReference below receives
                // Bezugskanal's values.
                if (!DB.RsOpen(Bezugskanal.Modul.Standort.Projekt.Datenbank, rs, "T_LogMessdaten where KanalID = " + ReferenceChannel.ID.ToString() + " order by Zeitstempel"))
                    return false;
                if (rs.RecordCount < 3)
                    return false;
                Global.SetProgressBar(1);


                // Nur die Messwerte bis 50 Minuten vor dem kleinsten Messwert des Gerätes nehmen, da neue Messdaten kommen könnten!!
                DateTime lastd1 = DateTime.MinValue; // Zur Kontrolle, ob zwei Werte den gleichen Zeitstempel haben
                rs.MoveFirst();
                while (!rs.EOF)
                {
                    Datensatz tempStep = new Datensatz();
                    tempStep.zeitstempel = (DateTime)rs.Fields["Zeitstempel"].Value;       // Zeitstempel und Wert speichern
                    tempStep.wert = ReferenceChannel.SkalierterWert((double)rs.Fields["Wert"].Value);
                    step = tempStep;
                    // Rows come in timestamp order, so duplicates are adjacent, and only the first
                    // value per timestamp is kept.
                    if (step.zeitstempel != lastd1)                                        // nur hinzufügen, wenn keine Doopelter Zeitstempel vorliegt
                        listHost.Add(step);
                    lastd1 = step.zeitstempel;
                    rs.MoveNext();
                }
                rs.Close();
                Global.SetProgressBar(2);
                rs = new RecordsetClass();
                // Selects Bezugskanal rows from 50 minutes before ReferenceChannel's first value
                // onward; DateDiff in seconds from Zeitstempel to that time is at most 0 exactly
                // then.
                if (!DB.RsOpen(Bezugskanal.Modul.Standort.Projekt.Datenbank, rs,
                        "T_LogMessdaten where KanalID = " + Bezugskanal.ID.ToString() +
                        " and (DateDiff(\"s\",[Zeitstempel], '" + listHost[0].zeitstempel.AddMinutes(-50).ToString() + "') <= 0)" +
                        " order by Zeitstempel"))
                    return false;
                Global.SetProgressBar(3);
                if (rs.RecordCount < 3)
                    return false;
                // Nur die Daten holen, für die beide Kanäle Messwerte liegen
                DateTime lastd2 = DateTime.MinValue; // Zur Kontrolle, ob zwei Werte den gleichen Zeitstempel haben
                rs.MoveFirst();
                Datensatz dsLast = listHost.Last();
                // Bezugskanal values are read up to 20 minutes past ReferenceChannel's last value.
                DateTime maxD = dsLast.zeitstempel.AddMinutes(20);
                while (!rs.EOF)
                {
                    Datensatz tempStep = new Datensatz();
                    tempStep.zeitstempel = (DateTime)rs.Fields["Zeitstempel"].Value;           // Zeitstempel und Wert speichern
                    if (tempStep.zeitstempel >= maxD)
                        break;
                    tempStep.wert = Bezugskanal.SkalierterWert((double)rs.Fields["Wert"].Value);
                    if (tempStep.zeitstempel != lastd2)                                        // nur hinzufügen, wenn keine Doopelter Zeitstempel vorliegt
                        listReference.Add(tempStep);
                    lastd2 = tempStep.zeitstempel;
                    rs.MoveNext();
                }
                rs.Close();
                if (listReference.Count < 3)
                    return false;
                Global.SetProgressBar(4);
                // nach der letzten / ersten Zeile nach einer Verschiebung Ausschau halten
                DateTime beginn = (listReference[0].zeitstempel > listHost[0].zeitstempel) ? listReference[0].zeitstempel : listHost[0].zeitstempel;
                DateTime ende = (listReference.Last().zeitstempel < listHost.Last().zeitstempel) ? listReference.Last().zeitstempel : listHost.Last().zeitstempel;
                TimeSpan diff = ende - beginn;  // Differenz berechnen
                // The shift bound is the overlap of both series in minutes divided by 20, so 4
                // hours of overlap gives 12. LowPassError applies shifts in minutes and also trims
                // that many minutes from both ends of the compared range.
                UInt16 maxTimeShift = (UInt16)(diff.TotalMinutes / 20); // Anzahl der maximal zu verschiebenden Spalten berechnen
                if (maxTimeShift > 30)
                    maxTimeShift = 30;          // maximal 30 * 20 Minuten = 10 Stunden
                if (ende < beginn)               // danach stimmt etwas nicht !!!
                    maxTimeShift = 0; ;          // Verschiebung auf Null


                // Ersten Offsetwert berechnen
                double u = 0; // Temp - Abweichung von Mittelwert
                // Starting offset: mean of ReferenceChannel minus mean of Bezugskanal, limited to
                // ±19.999.
                u = listHost.Sum(x => x.wert) / listHost.Count - listReference.Sum(x => x.wert) / listReference.Count;
                if (Math.Abs(u) > 19.999)
                    u = Math.Sign(u) * 19.999;

                // Optimierung

                // zunächst die Faktoren bestimmen
                int TimeShift = 0;
                int progressCounter = 5;
                double t1 = 0, t2 = 0, MinError = Double.MaxValue, LastError;
                // Coordinate search: T1 and the shift are chosen for the current T2, then T2 is
                // chosen for that T1 and shift. The loop repeats while the mean of both errors
                // keeps falling, with one progress tick per round.
                do
                {
                    LastError = MinError;
                    MinError = (FindMinLpT1(ref listReference, ref listHost, 0, 10, t2, u, out TimeShift, out t1, maxTimeShift) +
                                FindMinLpT2(ref listReference, ref listHost, t1, 0, 10, u, TimeShift, out t2, maxTimeShift)) / 2;
                    Global.Debug(t1.ToString("0.000") + " / " + t2.ToString("0.000") + " / " + TimeShift.ToString("0") + " / " + u.ToString("0.000") + " = " + MinError.ToString("0.000"));
                    Global.SetProgressBar(progressCounter++);
                } while (MinError < LastError);
                Global.Debug(t1.ToString("0.000") + " / " + t2.ToString("0.000") + " / " + TimeShift.ToString("0") + " / " + u.ToString("0.000") + " = " + MinError.ToString("0.000"));
                Global.SetProgressBar(progressCounter++);
                // Lets the user interface process pending messages before the offset search.
                Application.DoEvents();

                // The offset search starts from its own range near -10 and ignores the mean-based
                // estimate; its result is limited to ±19.999 again.
                double result = FindMinOffset(listReference, listHost, t1, t2, out u, TimeShift, maxTimeShift);
                if (Math.Abs(u) > 19.999)
                    u = Math.Sign(u) * 19.999;
                Global.Debug("Low pass parameter for " + FullSlashName + ": " + t1.ToString("0.000") + " / " + t2.ToString("0.000") + " / " + TimeShift.ToString("0") + " / " + u.ToString("0.000"));

                // Sichern
                while (Parameter.Count < 4)
                    Parameter.Add(0d);
                Parameter[0] = t1;
                Parameter[1] = t2;
                Parameter[2] = TimeShift;
                Parameter[3] = u;

                Save();
                SetToolTipText();
            }
            catch (Exception ex)
            {
                Global.Debug(ex);
            }
            finally
            {
                Global.actionList.Remove(language.TP_Parameter_Calculate);
                Global.SetProgressBar(0);
            }

            return true;
        }

        /// <summary>
        /// Line search with halving steps. Starting at 4.096, each round moves back one step,
        /// halves it and walks upward while the error at offset + step falls, until the step drops
        /// to about 0.001. The first round therefore tries -10, then -7.952 and upward in steps of
        /// 2.048. It returns the smallest error reached and leaves the offset in the out parameter.
        /// </summary>
        private double FindMinOffset(List<Datensatz> hostData, List<Datensatz> refData, double t1, double t2, out double offset, int timeShift, UInt16 maxTimeShift)
        {
            double step = 4.096;   // Anfangswerte für Schrittweite
            double min = Double.MaxValue;   // Vergleichswert, anfangs unendlich groß 
            double lastMin = Double.MaxValue;
            offset = 0.5 * step - 10;
            while (step > 0.001)
            {
                offset -= step;
                step /= 2;
                lastMin = min;
                double temp;
                while ((temp = LowPassError(hostData, refData, t1, t2, offset + step, timeShift, maxTimeShift)) < lastMin)
                {
                    min = lastMin;
                    lastMin = temp;
                    offset += step;
                }
            }
            return lastMin;
        }

        /// <summary>
        /// Grid search for T1 over [from, to], clipped to 0..10, in ten steps. For each T1 it tries
        /// shifts from 2 - maxTimeShift to maxTimeShift in steps of 4, then every shift within ±2
        /// of the best shift so far. Each recursion level searches ±half a step around the best T1
        /// with a step ten times finer, until the step is no larger than 0.01.
        /// </summary>
        private double FindMinLpT1(ref List<Datensatz> hostData, ref List<Datensatz> refData, double from, double to, double t2, double offset, out int timeShift, out double t1, UInt16 maxTimeShift)
        {
            timeShift = 0;
            if (from < 0)
                from = 0;
            if (to > 10)
                to = 10;
            double step = (to - from) / 10;
            double min = Double.MaxValue;   // Vergleichswert, anfangs unendlich groß
            t1 = from;
            for (double k = from; k <= to; k += step)
            {
                if (k >= 0)
                {
                    double temp;
                    // With maxTimeShift 12, the coarse pass tries -10, -6, -2, 2, 6 and 10; the
                    // fine pass then fills in the neighbors and skips any shift beyond the bound.
                    for (int i = 2 - maxTimeShift; i <= maxTimeShift; i += 4)
                    {
                        temp = LowPassError(hostData, refData, k, t2, offset, i, maxTimeShift);
                        if (temp < min)
                        {
                            min = temp;
                            timeShift = i;
                            t1 = k;
                        }
                    }
                    for (int i = timeShift - 2; i <= timeShift + 2; i++)
                    {
                        if (Math.Abs(i) > maxTimeShift)
                            continue;
                        temp = LowPassError(hostData, refData, k, t2, offset, i, maxTimeShift);
                        if (temp < min)
                        {
                            min = temp;
                            timeShift = i;
                            t1 = k;
                        }
                    }
                }
            }
            if (step > 0.01)
                return FindMinLpT1(ref hostData, ref refData, t1 - step / 2, t1 + step / 2, t2, offset, out timeShift, out t1, maxTimeShift);
            else
                return min;
        }
        /// <summary>
        /// Same grid-and-zoom search as FindMinLpT1, but only over T2, with T1 and the shift fixed.
        /// </summary>
        private double FindMinLpT2(ref List<Datensatz> hostData, ref List<Datensatz> refData, double t1, double from, double to, double offset, int timeShift, out double t2, UInt16 maxTimeShift)
        {
            if (from < 0)
                from = 0;
            if (to > 10)
                to = 10;
            double step = (to - from) / 10;
            double min = Double.MaxValue;   // Vergleichswert, anfangs unendlich groß
            t2 = from;
            for (double k = from; k <= to; k += step)
            {
                if (k >= 0)
                {
                    double temp = LowPassError(hostData, refData, t1, k, offset, timeShift, maxTimeShift);
                    if (temp < min)
                    {
                        min = temp;
                        t2 = k;
                    }
                }
            }
            if (step > 0.01)
                return FindMinLpT2(ref hostData, ref refData, t1, t2 - step / 2, t2 + step / 2, offset, timeShift, out t2, maxTimeShift);
            else
                return min;
        }

        // assumption refData is longer than hostData by 20 to 60 Minutes
        private double LowPassError(List<Datensatz> hostData, List<Datensatz> refData, double t1, double t2, double offset, int timeShift, UInt16 maxTimeShift)
        {
            int anz = 0;

            double exponent1 = Math.Exp(-t1);
            double exponent2 = Math.Exp(-t2);
            double result = 0;
            double t1val = hostData[0].wert;
            double t2val = hostData[0].wert;
            double Yold = 0, Ynew = 0;
            Ynew = hostData[0].wert;
            double lastT2val = hostData[0].wert;
            // The first grid point is the first host time with its seconds removed and the shift
            // applied; one interval is subtracted because the loop advances before each use.
            DateTime theoryTime = hostData[0].zeitstempel.AddSeconds(-hostData[0].zeitstempel.Second).AddMinutes(timeShift).AddSeconds(-Intervall);
            DateTime zeitOld = hostData[0].zeitstempel.AddMinutes(timeShift);
            DateTime zeitStart = hostData[0].zeitstempel.AddMinutes(maxTimeShift);
            DateTime zeitEnd = hostData.Last().zeitstempel.AddMinutes(-maxTimeShift);

            int readindex = 0;
            // Skips refData points before the shifted start; if every point is earlier, 0 is
            // returned.
            while (refData[readindex].zeitstempel < zeitOld)
            {
                readindex++;
                if (readindex == refData.Count)
                    return result;
            }
            for (int i = 1; i < hostData.Count; i++)
            {
                Datensatz step = hostData[i];
                DateTime zeitNew = step.zeitstempel.AddMinutes(timeShift);
                while (zeitNew >= theoryTime.AddSeconds(Intervall))
                {
                    theoryTime = theoryTime.AddSeconds(Intervall);

                    Yold = ((zeitNew == zeitOld) ? Ynew : Ynew + (theoryTime - zeitOld).TotalSeconds * (hostData[i].wert - Ynew) / (zeitNew - zeitOld).TotalSeconds);
                    t1val = (1 - exponent1) * t1val + Yold * exponent1;
                    t2val = (1 - exponent2) * t2val + t1val * exponent2;

                    // At most one refData point is used per grid step, namely the next one the
                    // grid has reached.
                    if (theoryTime >= refData[readindex].zeitstempel)
                    {
                        if ((refData[readindex].zeitstempel > zeitStart) && (refData[readindex].zeitstempel < zeitEnd))
                        {
                            // Interpolates the filter output back to the refData time: with
                            // Intervall 60, grid time 10:05, refData at 10:04:30, current output
                            // 21 and previous output 20, it gives 21 - 1 × 30 / 60 = 20.5.
                            double tempT1 = t2val - (t2val - lastT2val) * (theoryTime - refData[readindex].zeitstempel).TotalSeconds / Intervall;
                            result += Math.Pow(tempT1 + offset - refData[readindex].wert, 2);
                            anz++;
                        }
                        readindex++;
                        if (readindex == refData.Count)
                        {
                            if (anz != 0)
                                return result / anz;
                            else
                                return 0;
                        }
                    }
                    lastT2val = t2val;
                }
                Ynew = hostData[i].wert;
                zeitOld = zeitNew;
            }
            if (anz != 0)
                return result / anz;
            else
                return 0;
        }
        #endregion

        /// <summary>
        /// Owner module serial number
        /// </summary>
        public UInt32 Seriennummer => Modul?.Seriennummer ?? 0;

        #region database reading/writing
        internal override List<object> DbFields
        {
            get
            {
                List<object> fields = base.DbFields;
                // Adds three columns; their order has to match the three values appended in
                // DbValues.
                fields.AddRange(new string[] { "BezugskanalID", "Wertebildung", "Parameter" });
                return fields;
            }
        }

        internal override List<object> DbValues
        {
            get
            {
                // Builds "Intervall;p0;p1;..." including any run state, and turns the current
                // culture's decimal mark into a point, so under a comma culture "60;1,5;2;30;0,2"
                // becomes "60;1.5;2;30;0.2", which the database constructor parses back.
                string parameterString = Intervall.ToString() + ";" + string.Join(";", Parameter.ToArray());
                parameterString = parameterString.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator);
                List<object> values = base.DbValues;
                values.AddRange(new object[] { Bezugskanal.ID, Wertebildung, parameterString });
                return values;
            }
        }
        #endregion

        #region small data structures
        /// <summary>
        /// Without explicit values, the members are numbered 0 to 5 in declaration order.
        /// </summary>
        public enum WERTEBILDUNG
        {
            Minimalwert,
            Mittelwert,
            Maximalwert,
            Differenzial,
            Tiefpass,
            Unbestimmt,
        }

        /// <summary>
        /// Timestamp and scaled value pair used by the differential and the parameter fit.
        /// </summary>
        private struct Datensatz
        {
            public DateTime zeitstempel;
            public double wert;
        }
        #endregion
    }


}
