/*
 * Models a repeater module: it keeps a repeater number that is stored alongside the base module
 * fields, commissions the device through the transceiver, and raises site-wide warnings from
 * repeater status events. Commissioning runs in a fixed order: light the LEDs, let the user pick a
 * repeater, resolve a serial-number conflict, read or write the start date stored in the device,
 * then copy the chosen serial and repeater number into the module and save everything. Warning
 * checks compare three event values against the site receiver's repeater limits, each with its own
 * delay timestamp held in a private ModulAlarmTime instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public class Class_Repeatermodul : Class_Modul
    {
        public override MODULTYP Modultyp
        {
            get
            {
                return MODULTYP.REPEATER;
            }
        }

        /// <summary>
        /// One timestamp per monitored value, passed by reference to the base warning check so each
        /// value's delay runs independently of the other two.
        /// </summary>
        private readonly ModulAlarmTime modulAlarmTime = new ModulAlarmTime();
        /// <summary>
        /// Stays -1 until a repeater is assigned; Inbetriebnahme writes this field directly,
        /// bypassing the setter's Save, and persists it once through SaveAll.
        /// </summary>
        public int mRepeaternummer = -1;

        public int RepeaterNummer
        {
            get
            {
                return mRepeaternummer;
            }
            set
            {
                // Saving only on a real change means reassigning the current number causes no
                // database write.
                if (value == mRepeaternummer)//prevent infinite loop
                {
                    return;
                }

                mRepeaternummer = value;
                Save();
            }
        }

        public Class_Repeatermodul(bool DBact, Class_Standort Standort, string Bezeichnung, uint Seriennummer, ushort Sendeintervall) : base(Standort, Bezeichnung, Seriennummer, Sendeintervall, DBact)
        {
        }

        /// <summary>
        /// Casts Destination to Class_Repeatermodul after the base copy, so the destination must be
        /// a repeater or an InvalidCastException is thrown; assigning RepeaterNummer there also
        /// saves the destination if the number differs.
        /// </summary>
        internal override bool CopyRelevantsTo(Class_Modul Destination, bool Channels = false)
        {
            base.CopyRelevantsTo(Destination, Channels);

            ((Class_Repeatermodul)Destination).RepeaterNummer = RepeaterNummer;

            return true;
        }

        public override bool CreateChannels(ADODB.Recordset T_Messkanal = null)
        {
            // A repeater has no measurement channels, so there is nothing to create and the call
            // always succeeds.
            return true;
        }

        internal override List<object> DbFields
        {
            get
            {
                // The column name is appended at the same position as the value in DbValues, so
                // the two lists must be extended together to stay aligned.
                List<object> _t = base.DbFields;
                _t.Add("Repeaternummer");
                return _t;
            }
        }

        internal override List<object> DbValues
        {
            get
            {
                List<object> _t = base.DbValues;
                _t.Add(mRepeaternummer);
                return _t;
            }
        }

        /// <summary>
        /// inbetriebnahme des repeaters
        /// </summary>
        /// <returns></returns>
        public override bool Inbetriebnahme(bool GoCheck = true)
        {
            // GoCheck is not used; commissioning always runs the full static sequence on this
            // instance.
            return Inbetriebnahme(this);
        }


        /// <summary>
        /// inbetriebnahme des repeaters
        /// </summary>
        /// <returns></returns>
        public static bool Inbetriebnahme(Class_Repeatermodul modul)
        {
            Global.TTP.SetLED(Class_TTP.LEDSTATE.Klammern_an_alle_gruen, 15000);

            // A null result means no repeater was chosen, which aborts before the module is
            // changed.
            Form_Repeater.Repeater repeater = Global.form_repeater.UserSelection((byte)modul.RepeaterNummer);
            if (repeater == null)
            {
                return false;
            }

            string[] placedElsewhere = DB.CheckIfSerialnumberIsPlacedElsewhere(repeater.Seriennummer);
            // If the serial is already used elsewhere and the user declines to replace it, the
            // failure is signalled on the device and commissioning stops.
            if ((placedElsewhere[0] != "") && (!DB.AskIfReplaceSerialnumber(repeater.Seriennummer, placedElsewhere)))
            {
                Global.TTP.SignalState(false);
                return false;
            }
            modul.Platziert = true;

            // The serial is passed by reference, so the value the transceiver calls end up with is
            // the one stored on the module afterwards.
            if (!CommissionStartDate(ref repeater.Seriennummer, modul))
            {
                return false;
            }

            modul.Seriennummer = repeater.Seriennummer;
            modul.mRepeaternummer = repeater.IstRepeaternummer;

            // The result of commissioning is the result of saving the module with its new serial,
            // repeater number and start date.
            return modul.SaveAll();
        }

        /// <summary>
        /// Einbau-Datum, darf nur einmal gesetzt werden
        /// </summary>
        /// <param name="Seriennummer"></param>
        /// <param name="modul"></param>
        /// <returns></returns>
        public static bool CommissionStartDate(ref uint Seriennummer, Class_Modul modul)
        {
            Class_TTP.KANAL kanalGeraet = Class_TTP.KANAL.TRANSCEIVER;

            ushort startDatum;
            // The read outcome and the start date arrive through separate out and ref arguments;
            // on failure the result of the communication-error dialog is returned.
            if (!Global.TTP.ReadNV(0, 5, out startDatum, ref Seriennummer, kanalGeraet, modul.Binary_Mode))
            {
                return Global.MessageBoxKommunikationsfehler("");
            }

            DateTime start;
            // 65535 is treated as no start date stored, so the current UTC date is written once;
            // any other value is kept after confirmation.
            if (startDatum == 65535)
            {
                start = DateTime.UtcNow;
                // Packs the date into 16 bits: day in bits 0–4, month in bits 5–8, years since
                // 2000 from bit 9 on; day 15, month 3 and year offset 24 give 15 + 3·32 + 24·512 =
                // 12399.
                ushort startDatumShort = (ushort)(start.Day + (start.Month * 32) + ((start.Year - 2000) * 512));

                if (!Global.TTP.WriteNV(startDatumShort, 5, ref Seriennummer, kanalGeraet, modul.Binary_Mode))
                {
                    return Global.MessageBoxKommunikationsfehler("");
                }
            }
            else
            {
                // The device already holds a start date; Cancel aborts, OK keeps the stored date
                // instead of overwriting it.
                if (MessageBox.Show(language.Modul_bereits_inbetrieb_genommen, language.Modul_bereits_inbetrieb_genommen_Headline, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                {
                    return false;
                }

                try
                {
                    // Unpacks the same layout: 12399 >> 9 = 24 is the year offset, (12399 >> 5) &
                    // 15 = 3 the month and 12399 & 31 = 15 the day; fields that form no valid date
                    // make the constructor throw, reported as a communication error.
                    start = new DateTime(2000 + (startDatum >> 9), (startDatum >> 5) & 15, startDatum & 31);
                }
                catch (Exception ex)
                {
                    Global.Debug(ex);
                    return Global.MessageBoxKommunikationsfehler(language.Form_Commissioning_label_Startdatum_Text + ": " + ex.Message);
                }
            }

            modul.Startdatum = start;

            return true;
        }

        internal void CheckGlobalWarnings(Repeater_EventArgs e)
        {
            // Events for another repeater number, or arriving while Main is null, are ignored.
            if ((Main == null) || (e.repNum != mRepeaternummer))
            {
                return;
            }

            // Signal quality warns when it falls below the limit (false = undershoot), shown with
            // a percent unit.
            CheckGlobalWarnings(Main, e.signalqualität, Standort.Receiver.GlobalWarnings.Repeater.Grenzwert.Signalstaerke, false,
                              ref modulAlarmTime.Signalstärke, Standort.Receiver.GlobalWarnings.Repeater.Verzoegerung.Signalstaerke,
                              language.Form_LogIt_Grenzwertunterschreitung, language.SignalStrength, "%");

            // The error status warns when it exceeds its limit, hence true here.
            CheckGlobalWarnings(Main, e.fehlerstatus, Standort.Receiver.GlobalWarnings.Repeater.Grenzwert.Fehlerstatus, true,
                              ref modulAlarmTime.Fehlerstatus, Standort.Receiver.GlobalWarnings.Repeater.Verzoegerung.Fehlerstatus,
                              language.Form_LogIt_Grenzwertüberschreitung, language.ErrorStatus, "");

            // Warns when fewer modules than the limit are received directly by this repeater.
            CheckGlobalWarnings(Main, e.empfangeneModule, Standort.Receiver.GlobalWarnings.Repeater.Grenzwert.DirektEmpfangeneModule, false,
                              ref modulAlarmTime.AnzahlModule, Standort.Receiver.GlobalWarnings.Repeater.Verzoegerung.DirektEmpfangeneModule,
                              language.Form_LogIt_Grenzwertunterschreitung, language.DirectlyReceivedModules, "");
        }

        internal static Class_Repeatermodul GetModul(TreeView TreeView, uint Seriennummer)
        {
            // Returns null both when no module has this serial and when the module found is not a
            // repeater, so callers get either a repeater or null.
            Class_Modul modul = Class_Modul.GetModul(TreeView, Seriennummer);
            if (modul == null)
            {
                return null;
            }

            if (modul.Modultyp != MODULTYP.REPEATER)
            {
                return null;
            }

            return (Class_Repeatermodul)modul;
        }
        /// <summary>
        /// Starts each timestamp at DateTime.MinValue, meaning no delay is running yet.
        /// </summary>
        private class ModulAlarmTime
        {
            public DateTime Signalstärke = DateTime.MinValue;
            public DateTime Fehlerstatus = DateTime.MinValue;
            public DateTime AnzahlModule = DateTime.MinValue;
        }
    }
}
