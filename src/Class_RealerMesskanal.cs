/*
 * Represents a measurement channel tied to a physical module. It turns raw readings into stored
 * values, rebuilds wide counter values from 15-bit raw counts, and appends accepted samples to
 * T_LogMessdaten. UpdateMesswert only refreshes the current Wert and Zeitstempel. AddMesswert also
 * filters by time table, reduction date and repeats, checks alarms and writes the log row. Both
 * methods share mWertLock and the last packet sequence number held by IsDoublePaketfolgenummer, so
 * a number passed to one is compared with the number last passed to either.
 * ZählermodulZählwertSetzen lets a user preset a counter over the inductive interface, addressing
 * it through PhysikalischerKanal, and then records the value through AddMesswert.
 */
using ADODB;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public class Class_RealerMesskanal : Class_Messkanal
    {
        /// <summary>
        /// Last packet sequence number seen. Its start value of -1 cannot equal any byte, so the
        /// first number after construction is never reported as a repeat.
        /// </summary>
        private int mPaketfolgenummer = -1;
        public DateTime Korrekturzeitstempel = DateTime.MaxValue;
        /// <summary>
        /// Serializes the read-modify-write of Wert and Zeitstempel in UpdateMesswert and
        /// AddMesswert. This matters for counters, because their new value is built from the old
        /// one.
        /// </summary>
        private readonly object mWertLock = new object();
        public DateTime rejectTimeStampDebugOutput = DateTime.MinValue;

        public Class_RealerMesskanal(Class_Modul Modul, string Bezeichnung, Class_TTP.TTX_DATA Datentyp, KANALTYP Kanaltyp, EINHEIT Einheit, int Anzeigekanalposition = -1, long ID = -1)
            : base(Modul, Bezeichnung, Datentyp, Kanaltyp, Einheit, Anzeigekanalposition, ID)
        {
            // Operating-hours counters get a scaling of 1/3600 in place of whatever the base
            // constructor set.
            if (Kanaltyp == KANALTYP.BETRIEBSSTUNDENZAEHLER)
            {
                Skalierung = 0.0002777777777777778;
            }
        }

        /// <summary>
        /// Builds the copy without passing ID, so it gets the constructor default of -1. Unit,
        /// scaling, offset, graph scale, alarms and avoided time tables then come from
        /// CopyRelevantsTo.
        /// </summary>
        internal Class_RealerMesskanal Clone(Class_Modul Modul)
        {
            var clone = new Class_RealerMesskanal(Modul, Bezeichnung, Datentyp, Kanaltyp, Einheit, Anzeigekanalposition);
            CopyRelevantsTo(clone);
            return clone;
        }

        /// <summary>
        /// graphScale is copied through its Clone method, while alarms and time tables are copied
        /// into the lists the target already holds.
        /// </summary>
        internal void CopyRelevantsTo(Class_RealerMesskanal clone)
        {
            clone.Einheit = Einheit;
            clone.Skalierung = Skalierung;
            clone.Offset = Offset;
            clone.graphScale = graphScale.Clone();
            alarmList.CopyRelevantsTo(clone.alarmList);
            avoidWeekTimeTable.CopyTo(clone.avoidWeekTimeTable);
        }

        /// <summary>
        /// Compares only with the immediately preceding number and then stores the new one, so
        /// every call changes state. The sequence 5, 5 reports a repeat, but 5, 6, 5 does not.
        /// </summary>
        public bool IsDoublePaketfolgenummer(byte paketfolgenummer)
        {
            bool result = paketfolgenummer == mPaketfolgenummer;
            mPaketfolgenummer = paketfolgenummer;
            return result;
        }

        internal override List<object> DbFields => base.DbFields;

        internal override List<object> DbValues => base.DbValues;

        /// <summary>
        /// Index, 0 or 1, of the module input this channel uses, or -1 when the combination of
        /// module type and data type is not listed. ZählermodulZählwertSetzen treats -1 as
        /// unwritable and otherwise derives the write address from this value.
        /// </summary>
        public int PhysikalischerKanal
        {
            get
            {
                ushort appconf;
                switch (Modul.Modultyp)
                {
                    case Class_Modul.MODULTYP.ANALOGMODUL:
                        return 0;
                    case Class_Modul.MODULTYP.MIXEDSIGNALMODUL:
                        appconf = ((Class_Mixedsignalmodul)Modul).Anwendungskonfiguration;
                        switch (Datentyp)
                        {
                            // CNT1 is on input 0 only when bits 7 to 9 of the application
                            // configuration equal 0x180 or 0x100. For example, 0x1A5 masks to
                            // 0x180 and gives 0, while 0x2A5 masks to 0x280 and gives 1.
                            case Class_TTP.TTX_DATA.eDT_CNT1: if ((appconf & 0x380) == 0x180 || (appconf & 0x380) == 0x100) return 0; else return 1;
                            case Class_TTP.TTX_DATA.eDT_CNT2: return 1;
                            case Class_TTP.TTX_DATA.eDT_DIG1: return 0;
                            case Class_TTP.TTX_DATA.eDT_DIG2: return 1;
                            // TMP1 uses input 0 when bit 0 of the configuration is set, else input
                            // 1.
                            case Class_TTP.TTX_DATA.eDT_TMP1: if ((appconf & 0x1) == 0x1) return 0; else return 1;
                            case Class_TTP.TTX_DATA.eDT_TMP2: return 1;
                        }
                        break;
                    case Class_Modul.MODULTYP.SENSORAKTORMODUL:
                        switch (Datentyp)
                        {
                            case Class_TTP.TTX_DATA.eDT_TMP1: return 0;
                            case Class_TTP.TTX_DATA.eDT_TMP2: return 1;
                            case Class_TTP.TTX_DATA.eDT_DIG1: return 0;
                            case Class_TTP.TTX_DATA.eDT_DIG2: return 1;
                        }
                        break;
                    case Class_Modul.MODULTYP.STATUSMODUL:
                        return 0;
                    case Class_Modul.MODULTYP.TEMPERATURLOGMODUL:
                        return 0;
                    case Class_Modul.MODULTYP.TEMPERATURMODUL:
                        return 0;
                    case Class_Modul.MODULTYP.ZÄHLERMODUL:
                        switch (Datentyp)
                        {
                            case Class_TTP.TTX_DATA.eDT_CNT1: return 0;
                            case Class_TTP.TTX_DATA.eDT_CNT2: return 1;
                        }
                        break;
                }
                // Reached by unlisted data types of the mixed-signal, sensor-actuator and counter
                // modules, and by any other module type.
                return -1;
            }
        }

        /// <summary>
        /// Lets the user change scaling and unit of a counter or operating-hours channel. If the
        /// send box is ticked, it also writes a new count to the module after a password check and
        /// a go confirmation.
        /// </summary>
        public void ZählermodulZählwertSetzen()
        {
            if (Kanaltyp != KANALTYP.ZÄHLER && Kanaltyp != KANALTYP.BETRIEBSSTUNDENZAEHLER)
                return;
            var password = "";
            var frm = new Form_Zaehlerparameter();
            uint serial = Modul.Seriennummer;
            frm.textBox_Wert.Text = Wert.ToString(); // uint für Zählerprecision ungeeignet
            frm.Einheit = Einheit;
            frm.Faktor = Skalierung;
            if (DialogResult.Cancel == frm.ShowDialog())
                return;
            Skalierung = frm.Faktor;
            Einheit = frm.Einheit;
            // Scaling and unit are saved as soon as the dialog is confirmed, even when no value is
            // sent or a later step aborts.
            UpdateDB(new string[] { "Skalierung", "Einheit" }, new object[] { Skalierung, Einheit });
            // The password prompt appears only when a value is to be sent; cancelling it aborts.
            if (frm.checkBox_doSendWert.Checked && InputBox.ShowPassword(language.Form_LogIt_Zählerwert_Setzen, language.Form_LogIt_Funktion_passwortgeschützt, ref password, 50) != DialogResult.OK)
                return;
            // The entry is compared with the Password option read from the registry.
            if (frm.checkBox_doSendWert.Checked && password != Global.RegistryGetOption("Password"))
            {
                MessageBox.Show(language.Form_LogIt_Vorgangsabbruch, language.Form_LogIt_Falsches_Passwort, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (frm.checkBox_doSendWert.Checked)
            {
                uint wertUint;
                // Only whole numbers from 0 to uint.MaxValue pass. Text such as 12.5 or -3 shows
                // the input error and aborts.
                if (!uint.TryParse(frm.textBox_Wert.Text, out wertUint))
                {
                    MessageBox.Show(language.Form_LogIt_zähwert_setzen_fehleingabe.Replace("<wert>", frm.textBox_Wert.Text) + language.Form_LogIt_Vorgangsabbruch,
                        language.Form_LogIt_Fehlerhafte_Eingabe, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (!Form_Press_GO.GetGo(""))
                    return;
                // Only the low 16 bits reach the module, and the address argument is the physical
                // input plus 20. For example, 70000 (0x11170) on input 1 sends 4464 (0x1170) with
                // address 21.
                if (PhysikalischerKanal == -1 || !Global.TTP.WriteNV((ushort)(wertUint & 0x0000FFFF), (byte)(PhysikalischerKanal + 20), ref serial, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, Modul.Binary_Mode))
                {
                    MessageBox.Show(language.Form_LogIt_Zählwertübertragung_fehlgeschlagen.Replace("<kanal>", Bezeichnung) + "\n\r" + language.Form_LogIt_Vorgangsabbruch, language.Form_LogIt_Kommunikationsfehler,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Wert is set to the full value before AddMesswert, so the counter rebuild there
                // reproduces it. For 70000 the low 15 bits are 4464, equal to the stored ones, so
                // no wrap is added and the result stays 70000.
                Wert = wertUint;
                UpdateDB("Wert", wertUint);
                AddMesswert(wertUint, DateTime.UtcNow, false, 0, -1, language.Form_LogIt_manuellerZaehlerwert);
                Global.TTPSignalState(true);
            }
        }

        /// <summary>
        /// Speichern des Messwertes beim LogIt für spätere Messungen unabhängig von Datenbankbewraitung
        /// \par Diese Methode braucht ein explizites Speichern über Class_Modul.Save 
        /// </summary>
        internal bool UpdateMesswert(double Messwert, int Paketfolgenummer = -1)
        {
            // A repeated packet number returns false before the value is touched.
            if (Paketfolgenummer != -1 && IsDoublePaketfolgenummer((byte)Paketfolgenummer))
                return false;
            lock (mWertLock)
            {
                try
                {
                    var wert = Messwert;
                    if (Kanaltyp == KANALTYP.ZÄHLER || Kanaltyp == KANALTYP.BETRIEBSSTUNDENZAEHLER)
                    {
                        // Counter readings carry only 15 bits, so the upper bits come from the
                        // stored Wert. A raw value below the stored low bits counts as a wrap and
                        // adds 0x8000. For example, with stored 32784 (0x8010) and raw 5, 16 > 5
                        // gives 65552, which masks to 65536, plus 5 gives 65541.
                        wert = Wert;
                        Int32 messwert_int = (Int32)Messwert & 0x7FFF;
                        // Int32.MinValue in Wert is treated as a count starting at zero.
                        if (wert == Int32.MinValue)
                            wert = 0;
                        if (((Int64)wert & 0x7FFF) > messwert_int)
                            wert += 0x8000;
                        wert = ((Int64)wert & 0xFFFF8000) + messwert_int;
                    }
                    else if (Kanaltyp == KANALTYP.ANALOGWERT && Modul.Modultyp == Class_Modul.MODULTYP.ANALOGMODUL)
                    {
                        wert = Messwert * .001; //mV Werte in V in der DB
                        wert = Math.Round(wert, 4);
                    }
                    else if (Kanaltyp == KANALTYP.TEMPERATUR || Kanaltyp == KANALTYP.FEUCHTE)
                    {
                        // Raw 2345 becomes 23.45 before rounding to Dezimals.
                        wert = Math.Round(Messwert / 100.0, Dezimals); // hundertstel Grad
                    }
                    else
                    {
                        wert = Math.Round(Messwert, Dezimals);
                    }
                    // The time of the call is stored, not a time carried by the reading.
                    Zeitstempel = DateTime.UtcNow;
                    Wert = wert;
                    Save(new string[] { "Zeitstempel", "Wert" }, new object[] { Zeitstempel, Wert });
                }
                catch (Exception e)
                {
                    Global.Debug("Class_Messkanal::addMesswert(): first part: " + e.Message);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Accepts a timestamped reading and updates the current value when the reading is newer.
        /// It optionally checks alarms and appends the reading to T_LogMessdaten. Returns false
        /// when the reading is filtered out or conversion throws, otherwise true.
        /// </summary>
        internal bool AddMesswert(double messwert, DateTime zeitstempel, bool checkAlarm, byte signalstärke = 0, int paketfolgenummer = -1, string bemerkung = "")
        {
            double wert = 0;
            // These three checks drop, without any change, readings that fall in an avoided time
            // window, lie at or before the date up to which data was already reduced, or carry a
            // repeated packet number.
            if (IsTimeTableAvoided(zeitstempel))
                return false;
            if (zeitstempel <= DateDatenreduziert)
                return false;

            if (paketfolgenummer != -1 && IsDoublePaketfolgenummer((byte)paketfolgenummer))
                return false;

            lock (mWertLock)
            {
                try
                {
                    if (Kanaltyp == KANALTYP.ZÄHLER || Kanaltyp == KANALTYP.BETRIEBSSTUNDENZAEHLER)
                    {
                        wert = Wert;
                        // Same 15-bit counter rebuild as in UpdateMesswert, based on the current
                        // Wert.
                        Int32 messwert_int = (Int32)messwert & 0x7FFF;
                        if (wert == Int32.MinValue)
                            wert = 0;
                        if (((Int64)wert & 0x7FFF) > messwert_int)
                            wert += 0x8000;
                        wert = ((Int64)wert & 0xFFFF8000) + messwert_int;
                    }
                    else if (Kanaltyp == KANALTYP.ANALOGWERT && Modul.Modultyp == Class_Modul.MODULTYP.ANALOGMODUL)
                    {
                        // The parameter itself is overwritten; for example, 1234.56 becomes
                        // 1.23456 and rounds to 1.2346.
                        messwert = messwert * .001; //mV Werte in V in der DB
                        wert = Math.Round(messwert, 4);
                    }
                    else if (Kanaltyp == KANALTYP.TEMPERATUR || Kanaltyp == KANALTYP.FEUCHTE)
                    {
                        wert = Math.Round(messwert / 100.0, Dezimals); // hundertstel Grad
                    }
                    else
                    {
                        wert = Math.Round(messwert, Dezimals);
                    }


                    // An identical reading, with the same time and converted value, returns false
                    // and is not logged again.
                    if (zeitstempel == Zeitstempel && Wert == wert)
                        return false;
                    // Older readings still go to the log table below but leave the current Wert
                    // and Zeitstempel unchanged.
                    if (zeitstempel > Zeitstempel)
                    {
                        Zeitstempel = zeitstempel;
                        Wert = wert;
                        // TCheck modules record which channel received the latest value.
                        if (Modul.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL)
                        {
                            ((Class_TCheckModul)Modul).LastValueAddChannelID = ID;
                        }
                        Save(new string[] { "Zeitstempel", "Wert" }, new object[] { Zeitstempel, Wert });
                    }
                }
                catch (Exception e)
                {
                    Global.Debug("Class_Messkanal::addMesswert(): first part: " + e.Message);
                    return false;
                }
                // When requested, the alarm check runs for every accepted reading, including older
                // ones that did not become the current value.
                if (checkAlarm)
                    CheckAlarm(zeitstempel);
                var tries = 10;
                // Incremented once per reading, not once per insert attempt.
                DB.InsertIntoT_LogMessdaten[1]++;
                // The timestamp is formatted with the system culture and the value with the
                // invariant culture, so the decimal separator is a dot. Single quotes in the
                // remark are doubled so it stays a valid SQL literal.
                var statement = "insert into T_LogMessdaten (KanalID, Zeitstempel, Wert, HashString, Paketfolgenummer, Signalstärke, Bemerkung) values (" + ID.ToString() +
                    ", '" + zeitstempel.ToString(Global.SystemCulture) + "'," + wert.ToString(
                        CultureInfo.InvariantCulture) +
                    ", '" + HashString(zeitstempel, wert) +
                    "', " + paketfolgenummer + ", " + signalstärke + ", '" + (bemerkung ?? "").Replace("'", "''") + "')";
                // Makes up to ten attempts. After a failure the error and statement are logged
                // when tries is 1; otherwise the loop waits 500 ms. The method returns true even
                // if every attempt fails.
                while (tries-- > 0)
                {
                    try
                    {
                        Modul.Standort.Projekt.Datenbank.Execute(statement, out object n, -1);
                        break;
                    }
                    catch (Exception e)
                    {
                        if (tries == 1)
                        {
                            Global.Debug(e);
                            Global.Debug("SQL-Statement: " + Environment.NewLine + statement);
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(500);
                        }
                    }
                }
            }
            return true;
        }

        public bool RecalculateLogCounterMesurementData(Form_LogIt Main)
        {
            return true;
        }

        /// <summary>
        /// Chosen by module type and then by data type. TCheck modules always give 7, and unmatched
        /// combinations give 0.
        /// </summary>
        public byte IPID_WertOffset
        {
            get
            {
                switch (Modul.Modultyp)
                {
                    case Class_Modul.MODULTYP.TEMPERATURMODUL:
                    case Class_Modul.MODULTYP.TEMPERATURLOGMODUL:
                        if (Datentyp == Class_TTP.TTX_DATA.eDT_TMP1)
                            return 6;
                        break;
                    case Class_Modul.MODULTYP.SENSORAKTORMODUL:
                    case Class_Modul.MODULTYP.MIXEDSIGNALMODUL:
                        // TMP1, TMP2, CNT1 and CNT2 map to 8, 9, 10 and 12. A status channel gets
                        // 14 only when its data type is none of these.
                        if (Datentyp == Class_TTP.TTX_DATA.eDT_TMP1)
                            return 8;
                        else if (Datentyp == Class_TTP.TTX_DATA.eDT_TMP2)
                            return 9;
                        else if (Datentyp == Class_TTP.TTX_DATA.eDT_CNT1)
                            return 10;
                        else if (Datentyp == Class_TTP.TTX_DATA.eDT_CNT2)
                            return 12;
                        else if (Kanaltyp == KANALTYP.STATUS)
                            return 14;
                        break;
                    case Class_Modul.MODULTYP.STATUSMODUL:
                        if (Datentyp == Class_TTP.TTX_DATA.eDT_DIG1 || Datentyp == Class_TTP.TTX_DATA.eDT_DIG2)
                            return 6;
                        break;
                    case Class_Modul.MODULTYP.ZÄHLERMODUL:
                        if (Datentyp == Class_TTP.TTX_DATA.eDT_CNT1)
                            return 6;
                        else if (Datentyp == Class_TTP.TTX_DATA.eDT_CNT2)
                            return 8;
                        break;
                    case Class_Modul.MODULTYP.ANALOGMODUL:
                        if (Datentyp == Class_TTP.TTX_DATA.eDT_ANL1)
                            return 6;
                        break;
                    case Class_Modul.MODULTYP.TCHECKMODUL:
                        return 7;
                }
                return 0;
            }
        }

        /// <summary>
        /// A receiver setting of 0 disables reduction; any other value is passed on as the
        /// parameter of average-based reduction.
        /// </summary>
        internal void AutoReduce()
        {
            if (Modul.Standort.Receiver.AutoReduce == 0)
                return;
            DbDatenreduktion(DATENREDUKTIONSTYP.MITTELWERTBILDUNG, Modul.Standort.Receiver.AutoReduce);
        }
    }
}
