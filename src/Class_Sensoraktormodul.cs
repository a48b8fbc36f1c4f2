/*
 * Models a sensor-actuator module that has two temperature channels, two status inputs and one
 * digital output. It keeps its control parameters locally and transfers the changed ones to the
 * device. SetRegelparameter copies edited values from Form_Reglerparameter, marks each changed
 * value as a bit in ParameterField and calls DoRegelparameter. DoRegelparameter sends the pending
 * values over the inductive interface, or over radio when Funkverbindung holds, and clears each
 * bit once the device echoes the value. While bits stay pending, ParameterTimer calls
 * DoRegelparameter again every 150 seconds until the field is empty or DoParameterFailed is
 * raised. ReadRegelparameter reads the values back, and the Db and logger overrides persist the
 * state and hand log data to Class_Sensoraktormodullogger.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    /// <summary>
    /// The shared lock Critical and ParameterTimer connect the transfers started from the UI with
    /// those started by the timer.
    /// </summary>
    public class Class_Sensoraktormodul : Class_Modul
    {
        /// <summary>
        /// Flags of NV 27 as held in mNV27. Only the low byte is sent to the device; abs_relais
        /// (0x100) sits above it and is handled by the separate relay command.
        /// </summary>
        [Flags]
        public enum NV27Flags
        {
            none = 0,
            inv = 0x01,
            heiz = 0x02,
            rcv_wd = 0x04,
            tuer_logik_aus = 0x08,
            res_tuer = 0x10,
            disable_contr = 0x20,
            bit6 = 0x40,
            bit7 = 0x80,
            abs_relais = 0x100,
        }

        /// <summary>
        /// One bit per parameter that is waiting for transfer in ParameterField. All (0x01FF) is
        /// the OR of all nine bits, so masking with it tests whether anything is still pending.
        /// </summary>
        public enum Parameter
        {
            TemperaturAus = 1,
            TemperaturEin = 2,
            CoolingOff = 4,
            CoolingOn = 8,
            CoolingOffMax = 16,
            CoolingOnMin = 32,
            Abtauen = 64,
            RelaisAbsolutschaltung = 128,
            Regelung = 256,
            All = 0x01FF,
        }
        /// <summary>
        /// Relay mode chosen in the form; any value other than controlled marks
        /// RelaisAbsolutschaltung for transfer in SetRegelparameter.
        /// </summary>
        public enum Relaisschaltung
        { 
            controlled = 0, 
            on = 1, 
            off = 2 
        }

        /// <summary>
        /// These defaults match the values ReadRegelparameter returns when a read fails: 127.0 for
        /// CoolingOffMax and -55.0 for CoolingOnMin.
        /// </summary>
        private double mCoolingOffMax = 127.0;
        private double mCoolingOnMin = -55.0;
        /// <summary>
        /// Persisted through DbFields/DbValues; it stays DateTime.MinValue until it is assigned.
        /// </summary>
        public DateTime TTRFtpARCHPollDoneDate = DateTime.MinValue;
        /// <summary>
        /// Raised by DoRegelparameterFinal when parameters are still pending after more than 24
        /// transfer attempts.
        /// </summary>
        public event EventHandler DoParameterFailed;
        /// <summary>
        /// DoRegelparameter holds this lock for its whole run, so a run is serialized against any
        /// other thread that locks the same public object.
        /// </summary>
        public object Critical = new object();
        /// <summary>
        /// A WinForms timer, so Tick runs on the UI thread. DoRegelparameter stops it and sets the
        /// interval to 150 000 ms; DoRegelparameterFinal and the ParameterField setter start it
        /// again.
        /// </summary>
        public System.Windows.Forms.Timer ParameterTimer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Times of the last Funkverbindung reads that Shift or Control forced. A read within 2.5
        /// minutes of one of these keeps the forced answer.
        /// </summary>
        private DateTime lastModifierShiftTime = DateTime.MinValue;
        private DateTime lastModifierControlTime = DateTime.MinValue;

        /// <summary>
        /// Sets up no logger, no timer handler and no hardware configuration.
        /// </summary>
        public Class_Sensoraktormodul()
        {
        }
        /// <summary>
        /// Stores the failure handler and creates the logger. When CreateChannel is set, it saves
        /// the module and then creates its channels, using the given recordsets if any. The
        /// ParameterTimer handler is attached in this constructor only.
        /// </summary>
        public Class_Sensoraktormodul(bool DBact, Class_Standort Standort, string Bezeichnung, UInt32 Seriennummer, UInt16 Sendeintervall, EventHandler DoParameterFailed, bool CreateChannel = true, ADODB.Recordset T_Modul = null, ADODB.Recordset T_Messkanal = null)
            : base(Standort, Bezeichnung, Seriennummer, Sendeintervall, DBact)
        {
            this.DoParameterFailed = DoParameterFailed;
            logger = new Class_Sensoraktormodullogger(this);

            if (CreateChannel)
            {
                Save(T_Modul);
                CreateChannels(T_Messkanal);
            }

            ParameterTimer.Tick += new EventHandler(ParameterTimer_Tick);

            // The hardware configuration is derived from the module type after any channels have
            // been created.
            Hardwarekonfiguration = Konfigurationskennung(MODULTYP.SENSORAKTORMODUL);
        }

        public override MODULTYP Modultyp
        {
            get
            {
                return MODULTYP.SENSORAKTORMODUL;
            }
        }

        /// <summary>
        /// Copies the configuration to Destination with WriteParametersToModule false and channel
        /// creation on, then the base data, then the control values and NV27. If Destination is not
        /// a Class_Sensoraktormodul, the casts throw InvalidCastException after the configuration
        /// and base copy have already been made. Returns true whenever it gets to the end.
        /// </summary>
        internal override bool CopyRelevantsTo(Class_Modul Destination, bool Channels = false)
        {
            Destination.SetModulKonfiguration(Hardwarekonfiguration, Anwendungskonfiguration, Logkonfiguration, Archivsendezeit[0], Archivsendezeit[1], false, false, true);

            base.CopyRelevantsTo(Destination, Channels);

            ((Class_Sensoraktormodul)Destination).TemperaturEin = TemperaturEin;
            ((Class_Sensoraktormodul)Destination).TemperaturAus = TemperaturAus;
            ((Class_Sensoraktormodul)Destination).CoolingOff = CoolingOff;
            ((Class_Sensoraktormodul)Destination).CoolingOn = CoolingOn;
            ((Class_Sensoraktormodul)Destination).CoolingOffMax = CoolingOffMax;
            ((Class_Sensoraktormodul)Destination).CoolingOnMin = CoolingOnMin;
            ((Class_Sensoraktormodul)Destination).IsAlarmMelder = IsAlarmMelder;
            ((Class_Sensoraktormodul)Destination).mNV27 = mNV27;

            return true;
        }
        public override int LoggerWordsPerDay
        {
            get
            {
                return 288;
            }
        }
        /// <summary>
        /// Adds each of the five channels only when it is missing. The two temperature channels are
        /// found by display position 0 and 1; the three status channels are found by their
        /// localized name and get position -1. The first AddAndSaveNewMesskanal that fails returns
        /// false and leaves the channels created before it in place. A later call fills in only the
        /// channels still missing.
        /// </summary>
        public override bool CreateChannels(ADODB.Recordset T_Messkanal = null)
        {
            if (GetMesskanalByAnzeigekanalposition(0) == null)
            {
                Class_RealerMesskanal tmpMesskanal1 = new Class_RealerMesskanal(this, language.Class_TTLNode_PT1000_1, Class_TTP.TTX_DATA.eDT_TMP1, Class_Messkanal.KANALTYP.TEMPERATUR, Class_Messkanal.EINHEIT.GradCelsius, 0);
                if (!AddAndSaveNewMesskanal(tmpMesskanal1, T_Messkanal)) return false;
            }
            if (GetMesskanalByAnzeigekanalposition(1) == null)
            {
                Class_RealerMesskanal tmpMesskanal2 = new Class_RealerMesskanal(this, language.Class_TTLNode_PT1000_2, Class_TTP.TTX_DATA.eDT_TMP2, Class_Messkanal.KANALTYP.TEMPERATUR, Class_Messkanal.EINHEIT.GradCelsius, 1);
                if (!AddAndSaveNewMesskanal(tmpMesskanal2, T_Messkanal)) return false;
            }
            if (GetMesskanal(language.Class_TTLNode_Status_1) == null)
            {
                Class_RealerMesskanal tmpMesskanal3 = new Class_RealerMesskanal(this, language.Class_TTLNode_Status_1, Class_TTP.TTX_DATA.eDT_DIG1, Class_Messkanal.KANALTYP.STATUS, Class_Messkanal.EINHEIT.Status, -1);
                if (!AddAndSaveNewMesskanal(tmpMesskanal3, T_Messkanal)) return false;
            }
            if (GetMesskanal(language.Class_TTLNode_Status_2) == null)
            {
                Class_RealerMesskanal tmpMesskanal4 = new Class_RealerMesskanal(this, language.Class_TTLNode_Status_2, Class_TTP.TTX_DATA.eDT_DIG2, Class_Messkanal.KANALTYP.STATUS, Class_Messkanal.EINHEIT.Status, -1);
                if (!AddAndSaveNewMesskanal(tmpMesskanal4, T_Messkanal)) return false;
            }
            if (GetMesskanal(language.Class_TTLNode_Digitalausgang) == null)
            {
                Class_RealerMesskanal tmpMesskanal5 = new Class_RealerMesskanal(this, language.Class_TTLNode_Digitalausgang, Class_TTP.TTX_DATA.eDT_DIO1, Class_Messkanal.KANALTYP.STATUS, Class_Messkanal.EINHEIT.Status, -1);
                if (!AddAndSaveNewMesskanal(tmpMesskanal5, T_Messkanal)) return false;
            }
            
            return true;
        }
        /// <summary>
        /// Clears the pending parameters before the base delete. Because the value is 0, the setter
        /// does not start the timer.
        /// </summary>
        public override bool Delete()
        {
            ParameterField = 0;

            return base.Delete();
        }

        /// <summary>
        /// True when the bit for FieldPos is set; passing All gives true when any parameter is
        /// pending.
        /// </summary>
        public bool GetParameter(Parameter FieldPos)
        {
            return ((mParameterField & (UInt32)FieldPos) != 0);
        }
        /// <summary>
        /// Changes mParameterField directly and bypasses the ParameterField setter, so it never
        /// starts ParameterTimer. Example: clearing CoolingOn (8) from 0x0C uses the mask
        /// 0xFFFFFFF7 and leaves 0x04.
        /// </summary>
        public void SetParameter(Parameter FieldPos, bool value)
        {
            if (value)
            {
                mParameterField |= (UInt32)FieldPos;
            }
            else
            {
                mParameterField &= (UInt32)(~FieldPos);
            }
        }

        /// <summary>
        /// Configuration presets; SetInitialKonfiguration writes SAMAnwendungskonfiguration and
        /// SAMLogkonfiguration_Min.
        /// </summary>
        public const ushort SAMLogkonfiguration_All = 0x4492;
        public const ushort SAMLogkonfiguration_Min = 0x0012;
        public const ushort SAMAnwendungskonfiguration = 0xA492;

        private double mTemperaturEin;
        private double mTemperaturAus;
        /// <summary>
        /// Bit set of Parameter values that still have to be transferred. It is saved with the
        /// module as SAMParameterField.
        /// </summary>
        private UInt32 mParameterField = 0;
        /// <summary>
        /// Number of DoRegelparameter runs since SetRegelparameter last reset it;
        /// DoRegelparameterFinal compares it with 24.
        /// </summary>
        public byte ParameterSetTry = 0;
        private UInt32 mCoolingOff;
        private UInt32 mCoolingOn;
        private UInt32 mAbtauen;
        /// <summary>
        /// Uses the NV27Flags layout. The low byte is what goes to and comes from NV 27;
        /// ReadRegelparameter carries bit 8 (abs_relais) over from this local value.
        /// </summary>
        private ushort mNV27;
        public bool IsAlarmMelder = false;

        /// <summary>
        /// Setting a nonzero value on the master starts ParameterTimer if it is not already
        /// running. Setting 0 does not stop a timer that is running.
        /// </summary>
        public UInt32 ParameterField
        {
            get { return mParameterField; }
            set 
            { 
                mParameterField = value;
                if (!ParameterTimer.Enabled && mParameterField > 0 && Global.Master)
                {
                    ParameterTimer.Start();
                }
            }
        }
        /// <summary>
        /// Copies each value from the form that differs from the local one and marks it pending. It
        /// then resets the try counter, runs one transfer with Configurator false and saves.
        /// Because of Configurator false, DoRegelparameterFinal decides at the end of that run
        /// whether the timer retries.
        /// </summary>
        public void SetRegelparameter(Form_Reglerparameter fMfm)
        {
            if (TemperaturEin != fMfm.SollEin)
            {
                TemperaturEin = fMfm.SollEin;
                SetParameter(Parameter.TemperaturEin, true);
            }
            if (TemperaturAus != fMfm.SollAus)
            {
                TemperaturAus = fMfm.SollAus;
                SetParameter(Parameter.TemperaturAus, true);
            }

            // For the three time values, a zero from the form leaves the local value and its flag
            // untouched. A nonzero value is marked pending even when it equals the current one.
            if (fMfm.CoolingOn != 0)
            {
                CoolingOn = fMfm.CoolingOn;
                SetParameter(Parameter.CoolingOn, true);
            }
            if (fMfm.CoolingOff != 0)
            {
                CoolingOff = fMfm.CoolingOff;
                SetParameter(Parameter.CoolingOff, true);
            }


            if (CoolingOffMax != fMfm.CoolingOffMax)
            {
                CoolingOffMax = fMfm.CoolingOffMax;
                SetParameter(Parameter.CoolingOffMax, true);
            }

            if (CoolingOnMin != fMfm.CoolingOnMin)
            {
                CoolingOnMin = fMfm.CoolingOnMin;
                SetParameter(Parameter.CoolingOnMin, true);
            }

            if(fMfm.Abtauen != 0)
            {
                Abtauen = fMfm.Abtauen;
                SetParameter(Parameter.Abtauen, true);
            }

            // Only the low bytes are compared, because only they are sent as NV 27. A change in
            // abs_relais alone does not mark Regelung: 0x0102 and 0x0002 compare equal here.
            ushort tmpNV27 = fMfm.NV27;
            if ((byte)tmpNV27 != (byte)mNV27)
            {
                SetParameter(Parameter.Regelung, true);
            }
            // The relay command is queued for every mode other than controlled, whether or not it
            // changed. Which command is sent depends on the abs_relais bit of the new mNV27.
            if (fMfm.Relais != Relaisschaltung.controlled)
            {
                SetParameter(Parameter.RelaisAbsolutschaltung, true);
            }
            // Assigned only after the comparison above, which needs the old low byte, and before
            // DoRegelparameter, which sends from mNV27.
            mNV27 = tmpNV27;
            ParameterSetTry = 0;
            DoRegelparameter(false);
            Save();
        }
        /// <summary>
        /// These are sent as raw 16-bit words through eAUX1 index 3 (CoolingOff) and 4 (CoolingOn),
        /// without scaling.
        /// </summary>
        public UInt32 CoolingOff { get { return mCoolingOff; } set { mCoolingOff = value; } }
        public UInt32 CoolingOn { get { return mCoolingOn; } set { mCoolingOn = value; } }

        /// <summary>
        /// Transferred as hundredths cast through short. Example: -55.0 becomes -5500 and is sent
        /// as the ushort 60036; ReadRegelparameter turns 60036 back into -55.0 through the same
        /// short cast.
        /// </summary>
        public double CoolingOffMax { get { return mCoolingOffMax; } set { mCoolingOffMax = value; } }
        public double CoolingOnMin { get { return mCoolingOnMin; } set { mCoolingOnMin = value; } }

        /// <summary>
        /// Sent as Math.Round(value * 100). Example: 4.25 is sent as 425 and counts as transferred
        /// only when the device echoes 425.
        /// </summary>
        public double TemperaturEin { get { return mTemperaturEin; } set { mTemperaturEin = value; } }
        public double TemperaturAus { get { return mTemperaturAus; } set { mTemperaturAus = value; } }

        public ushort NV27 { get { return mNV27; } set { mNV27 = value; } }
        /// <summary>
        /// Joins localized texts for the set flags with " | ". Example: 0x22 (heiz and
        /// disable_contr) gives the heating text, the door-logic-on text and the
        /// controller-disabled text.
        /// </summary>
        public static string NV27_ToString(ushort NV27)
        {
            string Rueckgabe = "";

            if ((NV27 & (ushort)NV27Flags.inv) != 0) Rueckgabe += (language.Class_Sensoraktormodul_NV27_inv + " | ");
            // The heating/cooling part, the door-logic part and the controller part are always
            // present, each as one of two texts. The inv, rcv_wd and res_tuer parts appear only
            // when their bits are set.
            if ((NV27 & (ushort)NV27Flags.heiz) != 0) Rueckgabe += (language.Class_Sensoraktormodul_NV27_heizen + " | ");
            else Rueckgabe += (language.Class_Sensoraktormodul_NV27_kuehlen + " | ");
            if ((NV27 & (ushort)NV27Flags.rcv_wd) != 0) Rueckgabe += (language.Class_Sensoraktormodul_NV27_rcv_wd + " | ");
            if ((NV27 & (ushort)NV27Flags.tuer_logik_aus) != 0) Rueckgabe += (language.Class_Sensoraktormodul_NV27_tuer_logik_aus + " | ");
            else Rueckgabe += (language.Class_Sensoraktormodul_NV27_tuer_logik_ein + " | ");
            if ((NV27 & (ushort)NV27Flags.res_tuer) != 0) Rueckgabe += (language.Class_Sensoraktormodul_NV27_res_tuer + " | ");
            // The controller part always comes last and has no separator after it.
            if ((NV27 & (ushort)NV27Flags.disable_contr) != 0) Rueckgabe += (language.Class_Sensoraktormodul_NV27_disable_contr);
            else Rueckgabe += (language.Class_Sensoraktormodul_NV27_enable_contr);

            return Rueckgabe;
        }
        /// <summary>
        /// Sent unscaled through eAUX1 index 5.
        /// </summary>
        public UInt32 Abtauen { get { return mAbtauen; } set { mAbtauen = value; } }

        /// <summary>
        /// Decides whether DoRegelparameter sends eAUX1 values over radio. On a non-master it is
        /// always false. On the master, holding Shift or Control forces the answer. Otherwise the
        /// answer comes from the first status channel.
        /// </summary>
        public override bool Funkverbindung
        {
            get
            {
                if (!Global.Master) return false;

                // Shift forces true. The forced state lasts for 2.5 minutes after the last read
                // that returned it, and each such read renews it. Holding Control ends it.
                if (Control.ModifierKeys == Keys.Shift || ((DateTime.Now - lastModifierShiftTime).TotalMinutes < 2.5 && Control.ModifierKeys != Keys.Control))
                {
                    lastModifierShiftTime = DateTime.Now;
                    return true;
                }
                else
                {
                    // Leaving the Shift branch ends its hold at once, so a later read needs Shift
                    // again.
                    lastModifierShiftTime = DateTime.MinValue;

                    // Control forces false and holds that answer the same way for 2.5 minutes.
                    if (Control.ModifierKeys == Keys.Control || (DateTime.Now - lastModifierControlTime).TotalMinutes < 2.5)
                    {
                        lastModifierControlTime = DateTime.Now;
                        return false;
                    }

                    // Without forcing, a status value of 1 means there is a link, but only if the
                    // reading is less than 30 minutes old against UtcNow. A missing channel or an
                    // older reading gives false.
                    Class_Messkanal channel = GetRealenMesskanal(Class_TTP.TTX_DATA.eDT_DIG1);
                    if (channel != null && (DateTime.UtcNow - channel.Zeitstempel).TotalMinutes < 30.0)
                    {
                        return (channel.Wert == 1);
                    }

                    return false;
                }
            }
        }

        /// <summary>
        /// Timer retry: DoRegelparameter runs with its defaults, so it saves and ends with
        /// DoRegelparameterFinal, which decides whether the timer starts again.
        /// </summary>
        private void ParameterTimer_Tick(object sender, EventArgs e)
        {
            DoRegelparameter();
        }
        /// <summary>
        /// Reads the control values back from the device. The outputs start at the defaults, and
        /// each successful read overwrites its output and, for the four temperature values, the
        /// matching field. A failed read makes the result false while the other reads still run,
        /// and Save runs in every case. The out parameters hide the properties of the same names,
        /// so the code uses the m-prefixed fields and this.NV27.
        /// </summary>
        public bool ReadRegelparameter(out double CoolingOffMax, out double CoolingOnMin, out double TemperaturAus, out double TemperaturEin, out int Vorrangzeit, out int AbtauZeit, out ushort NV27, Class_TTP.KANAL kanal)
        {
            bool Rueckgabe = true;
            ushort value = 0;

            CoolingOffMax = 127.0;
            CoolingOnMin = -55.0;
            TemperaturAus = TemperaturEin = Vorrangzeit = AbtauZeit = 0;
            // The default keeps only the local abs_relais bit, because that bit is not part of the
            // value read from NV 27.
            NV27 = (ushort)(this.NV27 & (ushort)NV27Flags.abs_relais);


            // NV 29 and 28 hold the limits as signed hundredths, so a raw 60036 becomes
            // (short)-5500, which is -55.0.
            if (ReadParameter(0, 29, ref value, kanal))
            {
                CoolingOffMax = (short)value / 100.0;
                mCoolingOffMax = CoolingOffMax;
            }
            else Rueckgabe = false;

            if (ReadParameter(0, 28, ref value, kanal))
            {
                CoolingOnMin = (short)value / 100.0;
                mCoolingOnMin = CoolingOnMin;
            }
            else Rueckgabe = false;

            if (EAux1ReadParameter(1, out value, kanal))
            {
                TemperaturAus = (short)value / 100.0;
                mTemperaturAus = TemperaturAus;
            }
            else Rueckgabe = false;

            if (EAux1ReadParameter(2, out value, kanal))
            {
                TemperaturEin = (short)value / 100.0;
                mTemperaturEin = TemperaturEin;
            }
            else Rueckgabe = false;

            // Vorrangzeit comes from index 3, or from index 4 when that read fails; the result is
            // false only if both reads fail. Neither Vorrangzeit nor AbtauZeit is kept in a field.
            if (EAux1ReadParameter(3, out value, kanal))
            {
                Vorrangzeit = value;
            }
            else if (EAux1ReadParameter(4, out value, kanal))
            {
                Vorrangzeit = value;
            }
            else Rueckgabe = false;

            if (EAux1ReadParameter(5, out value, kanal))
            {
                AbtauZeit = value;
            }
            else Rueckgabe = false;

            if (ReadParameter(0, 27, ref value, kanal))
            {
                // The value read is combined with the local abs_relais bit by addition and stored
                // through the property.
                NV27 = (ushort)(value + (this.NV27 & (ushort)NV27Flags.abs_relais));
                this.NV27 = NV27; // notwendig bei PPL-Diag
            }
            else Rueckgabe = false;

            Save();
            return Rueckgabe;
        }

        /// <summary>
        /// Transfers each pending parameter in a fixed order. NV 27 goes first, then the relay
        /// command. Next come a check and writes of the NV 29/28 limits. Last come the two
        /// temperatures and the three time values through eAUX1 indices 1–5. With Configurator true
        /// the radio path is never chosen and DoRegelparameterFinal is skipped, so no retry is
        /// scheduled. Returns true only when no Parameter bit is left set.
        /// </summary>
        public bool DoRegelparameter(bool Configurator = false, bool doSave = true)
        {
            // Stopping first keeps a tick from starting a new run during this transfer. The
            // 150-second interval set here is the one DoRegelparameterFinal's restart uses.
            ParameterTimer.Stop();
            ParameterTimer.Interval = 150000;
            lock (Critical)
            {
                UInt32 localSeriennummer = Seriennummer;
                // localConfigurator selects radio (SendModulMessage) for the eAUX1 values and is
                // true only when Configurator is false and a radio link exists. useComControl also
                // lets configurator mode send eAUX1 values inductively without a placed
                // configurator. Each read of Funkverbindung may renew the modifier timestamps.
                bool localConfigurator = !Configurator && Funkverbindung;
                bool useComControl = Funkverbindung || Configurator;
                // OK only when the check that asks the user nothing (false) reports the
                // configurator as placed; otherwise Ignore.
                System.Windows.Forms.DialogResult dialogResult = ConfiguratorIsPlaced(false) ? System.Windows.Forms.DialogResult.OK : System.Windows.Forms.DialogResult.Ignore;
                // Counted on every run, including runs that find nothing pending.
                ParameterSetTry++;
                // The same text is removed from the action list at the end of the run.
                Global.actionList.Add(language.Class_TTLNode_Übertrage_Regelparameter + " " + FullSlashName);

                // Bei 868MHz muss zuerst NV27 übertragen werden. Wird die LWL-Schnittstelle angelegt, versucht der VK das NV27 jedoch zu lesen.
                // Da das einen für 868 MHz nicht vorgesehenen Programmpfad aufruft, bricht im VK die Übertragung mit einem Fehler ab.
                Class_TTP.KANAL kanal;
                if (GetParameter(Parameter.Regelung))
                {
                    // Only the low byte is written; bit 8 (abs_relais) is handled by the relay
                    // step below.
                    ushort value = (byte)mNV27;
                    if (dialogResult != System.Windows.Forms.DialogResult.OK)
                    {
                        // While the configurator is not placed, the user is asked for GO. GO
                        // repeats the placement check with user interaction; declining abandons
                        // the NV 27 and relay transfers.
                        while (dialogResult != System.Windows.Forms.DialogResult.OK)
                        {
                            if (Form_Press_GO.GetGo())
                            {
                                dialogResult = ConfiguratorIsPlaced(true) ? System.Windows.Forms.DialogResult.OK : System.Windows.Forms.DialogResult.Ignore;
                            }
                            else
                            {
                                // On declining, the disable_contr bit of mNV27 is flipped and both
                                // Regelung and RelaisAbsolutschaltung are dropped, so the timer
                                // does not retry either of them.
                                mNV27 ^= (ushort)NV27Flags.disable_contr;
                                SetParameter(Parameter.Regelung, false);
                                SetParameter(Parameter.RelaisAbsolutschaltung, false);
                                break;
                            }
                        }
                    }
                    if (dialogResult == System.Windows.Forms.DialogResult.OK)
                    {
                        // NV 27 is written only over the inductive interface. Success also
                        // requires the device to echo the low byte that was sent.
                        if (Global.TTP.SendMessage(Seriennummer, Class_TTP.PTYPE.ecNVW, ref value, 27, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE) && value == (byte)mNV27)
                        {
                            SetParameter(Parameter.Regelung, false);
                            Global.Debug(language.Class_TTLNode_setNV27_erfolgreich.Replace("<modul>", SeriennummerToString(false)));
                        }
                        else
                        {
                            Global.Debug(language.Class_TTLNode_setNV27_fehler.Replace("<modul>", SeriennummerToString(false)));
                        }
                        // The pause with DoEvents spaces the device messages while UI messages are
                        // still processed. The later steps use the same pattern.
                        System.Threading.Thread.Sleep(1000);
                        Application.DoEvents();
                    }
                }

                if (GetParameter(Parameter.RelaisAbsolutschaltung))
                {
                    ushort value = 0;
                    bool OK = false;

                    if (localConfigurator)
                    {
                        // Over radio, a cleared abs_relais selects index 3 and a set one selects
                        // index 4. The inductive branch below uses the same mapping.
                        OK = SendModulMessage(Class_TTP.PTYPE.eAUX1, ref value, (ushort)((mNV27 & (ushort)NV27Flags.abs_relais) == 0 ? 3 : 4), true);
                    }
                    else
                    {
                        OK = Global.TTP.SendMessage(Seriennummer, Class_TTP.PTYPE.eAUX1, ref value, (byte)((mNV27 & (ushort)NV27Flags.abs_relais) == 0 ? 3 : 4), Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE);
                    }
                    // The relay command counts as done only when the call succeeds and the echoed
                    // value is 0; otherwise the bit stays pending for the next run.
                    if (OK && value == 0)
                    {
                        SetParameter(Parameter.RelaisAbsolutschaltung, false);
                        Global.Debug(language.Class_TTLNode_SetRelayAbs_erfolgreich.Replace("<modul>", SeriennummerToString(false)));
                    }
                    else
                    {
                        Global.Debug(language.Class_TTLNode_SetRelayAbs_fehler.Replace("<modul>", SeriennummerToString(false)));
                    }
                    System.Threading.Thread.Sleep(1000);
                    Application.DoEvents();
                }
                // kanal is used only for the limit reads below; the limit writes always use the
                // inductive interface.
                kanal = localConfigurator ? Class_TTP.KANAL.FUNK : Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE;
                // Compares NV 29/28 on the device with the local limits when they are not already
                // pending. Example: a local CoolingOffMax of 127.0 is expected as 12700. A
                // mismatch is queued for writing when the configurator is placed. With a radio
                // link alone, only a message is added, because the writes below need a placed
                // configurator.
                if ((dialogResult == System.Windows.Forms.DialogResult.OK || localConfigurator))
                {
                    UInt16 value;
                    if (!GetParameter(Parameter.CoolingOffMax) && Global.TTP.ReadNV(0, 29, out value, ref localSeriennummer, kanal, Binary_Mode ) && value != (ushort)(short)(CoolingOffMax * 100.0))
                    {
                        if (dialogResult == System.Windows.Forms.DialogResult.OK)
                        {
                            SetParameter(Parameter.CoolingOffMax, true);
                        }
                        else
                        {
                            Main.AddMeldung(this, language.Class_Modul_CoolingOffMax_fehler, true);
                        }
                    }
                    if (!GetParameter(Parameter.CoolingOnMin) && Global.TTP.ReadNV(0, 28, out value, ref localSeriennummer, kanal, Binary_Mode) && value != (ushort)(short)(CoolingOnMin * 100.0))
                    {
                        if (dialogResult == System.Windows.Forms.DialogResult.OK)
                        {
                            SetParameter(Parameter.CoolingOnMin, true);
                        }
                        else
                        {
                            Main.AddMeldung(this, language.Class_Modul_CoolingOnMin_fehler, true);
                        }
                    }
                }
                // If the configurator is not placed, the user is asked for GO, and declining drops
                // the pending limit without writing it. The placement check repeats for as long as
                // it returns Retry.
                if (GetParameter(Parameter.CoolingOffMax))
                {
                    if ((dialogResult == System.Windows.Forms.DialogResult.OK) || Form_Press_GO.GetGo())
                    {
                        do
                        {
                            dialogResult = ConfiguratorIsPlaced();
                        } while (dialogResult == System.Windows.Forms.DialogResult.Retry);

                        if (dialogResult == System.Windows.Forms.DialogResult.OK)
                        {
                            // The write counts as successful only when WriteNV succeeds and the
                            // value is echoed. On failure the user chooses: Retry loops, Abort
                            // clears the bit as if the write were done, and Ignore leaves the loop
                            // with the bit still pending.
                            bool OK = false;
                            do
                            {
                                ushort value = (ushort)(short)(CoolingOffMax * 100.0);
                                OK = Global.TTP.WriteNV(ref value, 29, ref localSeriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, Binary_Mode, 2);
                                if (!OK || value != (ushort)(short)(CoolingOffMax * 100.0))
                                {
                                    OK = false;
                                    DialogResult result = MessageBox.Show(language.Class_TTLNode_AusschaltzeitMaxTemp_fehler.Replace("<modul>", SeriennummerToString(false)), language.Class_TTLNode_Regelparameter_Uebertragungsfehler, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                                    if (result == DialogResult.Abort) OK = true;
                                    if (result == DialogResult.Ignore) break;
                                }
                                else Global.Debug(language.Class_TTLNode_AusschaltzeitMaxTemp_erfolgreich.Replace("<modul>", SeriennummerToString(false)));

                                if (OK)
                                {
                                    SetParameter(Parameter.CoolingOffMax, false);
                                }
                            } while (!OK);
                        }
                    }
                    else
                    {
                        SetParameter(Parameter.CoolingOffMax, false);
                    }
                    System.Threading.Thread.Sleep(500);
                }
                // Same flow as CoolingOffMax but for NV 28, except that placement is checked again
                // only when it is not already OK.
                if (GetParameter(Parameter.CoolingOnMin))
                {
                    if ((dialogResult == System.Windows.Forms.DialogResult.OK) || Form_Press_GO.GetGo())
                    {
                        if (dialogResult != System.Windows.Forms.DialogResult.OK)
                        {
                            do
                            {
                                dialogResult = ConfiguratorIsPlaced();
                            } while (dialogResult == System.Windows.Forms.DialogResult.Retry);
                        }
                        if (dialogResult == System.Windows.Forms.DialogResult.OK)
                        {
                            bool OK = false;
                            do
                            {
                                ushort value = (ushort)(short)(CoolingOnMin * 100.0);
                                OK = Global.TTP.WriteNV(ref value, 28, ref localSeriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, Binary_Mode, 2);
                                if (!OK || value != (ushort)(short)(CoolingOnMin * 100.0))
                                {
                                    OK = false;
                                    DialogResult result = MessageBox.Show(language.Class_TTLNode_EinschaltzeitMinTemp_fehler.Replace("<modul>", SeriennummerToString(false)), language.Class_TTLNode_Regelparameter_Uebertragungsfehler, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                                    if (result == DialogResult.Abort) OK = true;
                                    if (result == DialogResult.Ignore) break;
                                }
                                else Global.Debug(language.Class_TTLNode_EinschaltzeitMinTemp_erfolgreich.Replace("<modul>", SeriennummerToString(false)));

                                if (OK)
                                {
                                    SetParameter(Parameter.CoolingOnMin, false);
                                }
                            } while (!OK);
                        }
                    }
                    else
                    {
                        SetParameter(Parameter.CoolingOnMin, false);
                    }
                    System.Threading.Thread.Sleep(500);
                }

                // Temperatures are sent when the configurator is placed or useComControl holds.
                // They go as rounded hundredths through eAUX1 index 1 (off) and 2 (on), and a bit
                // is cleared only when the device echoes the same word. A failed or mismatched
                // transfer leaves the bit for the next run.
                if (GetParameter(Parameter.TemperaturAus) && (dialogResult == System.Windows.Forms.DialogResult.OK || useComControl))
                {
                    ushort value = (ushort)Math.Round(TemperaturAus * 100.0);
                    bool OK = false;
                    if (localConfigurator)
                    {
                        OK = SendModulMessage(Class_TTP.PTYPE.eAUX1, ref value, 1, true);
                    }
                    else
                    {
                        OK = Global.TTP.SendMessage(Seriennummer, Class_TTP.PTYPE.eAUX1, ref value, 1, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE);
                    }
                    if (OK)
                    {
                        if (value == (ushort)Math.Round(TemperaturAus * 100.0))
                        {
                            SetParameter(Parameter.TemperaturAus, false);
                            Global.Debug(language.Class_TTLNode_Ausschalttemperatur_erfolgreich.Replace("<modul>", SeriennummerToString(false)));
                        }
                        else
                        {
                            Global.Debug(language.Class_TTLNode_Ausschalttemperatur_fehler.Replace("<modul>", SeriennummerToString(false)));
                        }
                    }
                    else
                    {
                        Global.Debug(language.Class_TTLNode_Ausschalttemperatur_fehler.Replace("<modul>", SeriennummerToString(false)));
                    }
                    System.Threading.Thread.Sleep(1000);
                    Application.DoEvents();
                }
                // Same as TemperaturAus, using index 2. No pause follows here; the pause before
                // the time values takes its place.
                if (GetParameter(Parameter.TemperaturEin) && (dialogResult == System.Windows.Forms.DialogResult.OK || useComControl))
                {
                    ushort value = (ushort)Math.Round(TemperaturEin * 100.0);
                    bool OK = false;
                    if (localConfigurator)
                    {
                        OK = SendModulMessage(Class_TTP.PTYPE.eAUX1, ref value, 2, true);
                    }
                    else
                    {
                        OK = Global.TTP.SendMessage(Seriennummer, Class_TTP.PTYPE.eAUX1, ref value, 2, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE);
                    }
                    if (OK)
                    {
                        if (value == (ushort)Math.Round(TemperaturEin * 100.0))
                        {
                            SetParameter(Parameter.TemperaturEin, false);
                            Global.Debug(language.Class_TTLNode_Einschalttemperatur_erfolgreich.Replace("<modul>", SeriennummerToString(false)));
                        }
                        else
                        {
                            Global.Debug(language.Class_TTLNode_Einschalttemperatur_fehler.Replace("<modul>", SeriennummerToString(false)));
                        }
                    }
                    else
                    {
                        Global.Debug(language.Class_TTLNode_Einschalttemperatur_fehler.Replace("<modul>", SeriennummerToString(false)));
                    }
                }
                // && binds tighter than ||, so this gives one pause when either time value is
                // pending, before the first of them is sent.
                if (GetParameter(Parameter.CoolingOff) && CoolingOff >= 0 || GetParameter(Parameter.CoolingOn) && CoolingOn >= 0)
                {
                    if (dialogResult == System.Windows.Forms.DialogResult.OK || useComControl)
                    {
                        System.Threading.Thread.Sleep(1000);
                        Application.DoEvents();
                    }
                }
                // Sent after a cast through short, through eAUX1 index 3, and confirmed by the
                // echoed word.
                if (GetParameter(Parameter.CoolingOff) && (dialogResult == System.Windows.Forms.DialogResult.OK || useComControl))
                {
                    if (CoolingOff >= 0)
                    {
                        ushort value = (ushort)(short)CoolingOff;
                        bool OK = false;
                        if (localConfigurator)
                        {
                            OK = SendModulMessage(Class_TTP.PTYPE.eAUX1, ref value, 3, true);
                        }
                        else
                        {
                            OK = Global.TTP.SendMessage(Seriennummer, Class_TTP.PTYPE.eAUX1, ref value, 3, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE);
                        }
                        if (OK)
                        {
                            if (value == (ushort)(short)CoolingOff)
                            {
                                SetParameter(Parameter.CoolingOff, false);
                                Global.Debug(language.Class_TTLNode_Ausschaltzeit_erfolgreich.Replace("<modul>", SeriennummerToString(false)));
                            }
                            else
                            {
                                Global.Debug(language.Class_TTLNode_Ausschaltzeit_fehler.Replace("<modul>", SeriennummerToString(false)));
                            }
                        }
                        else
                        {
                            Global.Debug(language.Class_TTLNode_Ausschaltzeit_fehler.Replace("<modul>", SeriennummerToString(false)));
                        }
                    }
                    else
                    {
                        SetParameter(Parameter.CoolingOff, false);
                    }
                }
                // Uses index 4 and comes after a shorter 250 ms pause.
                if (GetParameter(Parameter.CoolingOn) && (dialogResult == System.Windows.Forms.DialogResult.OK || useComControl))
                {
                    System.Threading.Thread.Sleep(250);
                    Application.DoEvents();
                    if (CoolingOn >= 0)
                    {
                        ushort value = (ushort)(short)CoolingOn;
                        bool OK = false;
                        if (localConfigurator)
                        {
                            OK = SendModulMessage(Class_TTP.PTYPE.eAUX1, ref value, 4, true);
                        }
                        else
                        {
                            OK = Global.TTP.SendMessage(Seriennummer, Class_TTP.PTYPE.eAUX1, ref value, 4, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE);
                        }
                        if (OK)
                        {
                            if (value == (ushort)(short)CoolingOn)
                            {
                                SetParameter(Parameter.CoolingOn, false);
                                Global.Debug(language.Class_TTLNode_Einschaltzeit_erfolgreich.Replace("<modul>", SeriennummerToString(false)));
                            }
                            else
                            {
                                Global.Debug(language.Class_TTLNode_Einschaltzeit_fehler.Replace("<modul>", SeriennummerToString(false)));
                            }
                        }
                        else
                        {
                            Global.Debug(language.Class_TTLNode_Einschaltzeit_fehler.Replace("<modul>", SeriennummerToString(false)));
                        }
                    }
                    else
                    {
                        SetParameter(Parameter.CoolingOn, false);
                    }
                }
                // Uses index 5 and is confirmed the same way as the other time values.
                if (GetParameter(Parameter.Abtauen) && (dialogResult == System.Windows.Forms.DialogResult.OK || useComControl))
                {
                    System.Threading.Thread.Sleep(250);
                    Application.DoEvents();
                    if (Abtauen >= 0)
                    {
                        ushort value = (ushort)(short)Abtauen;
                        bool OK = false;
                        if (localConfigurator)
                        {
                            OK = SendModulMessage(Class_TTP.PTYPE.eAUX1, ref value, 5, true);
                        }
                        else
                        {
                            OK = Global.TTP.SendMessage(Seriennummer, Class_TTP.PTYPE.eAUX1, ref value, 5, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE);
                        }
                        if (OK)
                        {
                            if (value == (ushort)(short)Abtauen)
                            {
                                SetParameter(Parameter.Abtauen, false);
                                Global.Debug(language.Class_TTLNode_Abtauen_erfolgreich.Replace("<modul>", SeriennummerToString(false)));
                            }
                            else
                            {
                                Global.Debug(language.Class_TTLNode_Abtauen_fehler.Replace("<modul>", SeriennummerToString(false)));
                            }
                        }
                        else
                        {
                            Global.Debug(language.Class_TTLNode_Abtauen_fehler.Replace("<modul>", SeriennummerToString(false)));
                        }
                    }
                    else
                    {
                        SetParameter(Parameter.Abtauen, false);
                    }
                }
                // With doSave false, the updated ParameterField is not saved by this run.
                if (doSave) Save();
                // In configurator mode this run neither schedules a retry nor raises
                // DoParameterFailed.
                if (!Configurator) DoRegelparameterFinal();
                Global.actionList.Remove(language.Class_TTLNode_Übertrage_Regelparameter + " " + FullSlashName);
                // Only the nine Parameter bits count; when none is pending the result is true.
                return !GetParameter(Parameter.All);
            }
        }

        /// <summary>
        /// When bits remain, the timer is restarted while ParameterSetTry is at most 24. The run
        /// from SetRegelparameter is try 1, so if nothing succeeds, timer runs 2 to 25 follow 150 s
        /// apart. After try 25, DoParameterFailed is raised instead, about an hour after the first
        /// attempt. When all bits are clear nothing happens.
        /// </summary>
        private void DoRegelparameterFinal()
        {
            if (ParameterField != 0)
            {
                if (ParameterSetTry <= 24)
                {
                    ParameterTimer.Start();
                }
                else
                {
                    DoParameterFailed?.Invoke(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Column names are appended after the base and logger columns. DbValues must add its
        /// values in exactly the same order, because the entries are paired by position.
        /// </summary>
        internal override List<object> DbFields
        {
            get
            {
                List<object> Rueckgabe = base.DbFields;

                Rueckgabe.AddRange(logger.DbFields);

                Rueckgabe.AddRange(new List<object>
                        {
                        "SAMTemperaturEin",
                        "SAMTemperaturAus",
                        "SAMCoolingOff",
                        "SAMCoolingOn",
                        "SAMCoolingOffMax",
                        "SAMCoolingOnMin",
                        "SAMParameterField",
                        "SAMNv27",
                        "SAMIsAlarmMelder",
                        "TTRFtpARCHPollDoneDate"
                        });

                return Rueckgabe;
            }
        }
        /// <summary>
        /// Values in the same order as DbFields. NV27 is stored from mNV27, including the
        /// abs_relais bit.
        /// </summary>
        internal override List<object> DbValues
        {
            get
            {
                List<object> Rueckgabe = base.DbValues;

                Rueckgabe.AddRange(logger.DbValues);

                Rueckgabe.AddRange(new List<object>
                        {
                        TemperaturEin,
                        TemperaturAus,
                        CoolingOff,
                        CoolingOn,
                        CoolingOffMax,
                        CoolingOnMin,
                        ParameterField,
                        mNV27,
                        IsAlarmMelder,
                        TTRFtpARCHPollDoneDate
                        });

                return Rueckgabe;
            }
        }

        /// <summary>
        /// Because IsLogger is true, CanBeLogger is true too and SetModulKonfiguration keeps a
        /// logger.
        /// </summary>
        public override bool IsLogger { get { return true; } }
        public override bool CanBeLogger { get { return IsLogger; } }
        /// <summary>
        /// Clears ReadoutTimerRun first. When called from a thread other than the tree view's, it
        /// queues itself there with a clone of the data, so the queued call works on its own copy,
        /// and returns. On the UI thread it resets the wait cursor and hands the data to the logger
        /// class with a null channel list passed by ref.
        /// </summary>
        public override void AnalyseLogData(Class_Logger.ReadLogData ReadLogData, byte signalstärke)
        {
            Main.ReadoutTimerRun = false;

          if (Main.treeView_Main.InvokeRequired)
            {
                Class_Logger.ReadLogData LocalReadLogData = (Class_Logger.ReadLogData)ReadLogData.Clone();
                Main.treeView_Main.BeginInvoke(new AnalyseLogData_delegate(AnalyseLogData), new object[] { LocalReadLogData, signalstärke });
                return;
            }

            Global.WaitCursor = false;

            List<Class_RealerMesskanal> affectedChannels = null;
            Class_Sensoraktormodullogger.AnalyseLogData(Main, ReadLogData, signalstärke, ref affectedChannels);
        }
        /// <summary>
        /// Returns an empty string when any of the five channels is missing; otherwise returns the
        /// logger's analysis text.
        /// </summary>
        public override string AnalyseLogData(Class_Logger.ReadLogData ReadLogData)
        {
            List<Class_RealerMesskanal> affectedChannels = LogDataMesskanal;
            if (affectedChannels == null) return "";

            return Class_Sensoraktormodullogger.AnalyseLogData(ReadLogData, affectedChannels);
        }


        /// <summary>
        /// Forwards to the logger class together with this module. affectedChannels is passed on
        /// without ref.
        /// </summary>
        public override void AnalyseLogData(string[][] csvData, Form_LogIt Main, int progressBar_from, int progressBar_span, ref List<Class_RealerMesskanal> affectedChannels, bool initialauslesung, ref DateTime checkDate, ADODB.Recordset T_LogMessdaten)
        {
            Class_Sensoraktormodullogger.AnalyseLogData(this, csvData, Main, progressBar_from, progressBar_span, affectedChannels, initialauslesung, ref checkDate, T_LogMessdaten);
        }
        /// <summary>
        /// Reads a value from the site's TTR over Modbus at this module's Modbus address. ReadType
        /// refreshes the TTR's type before the checks. The result is false, with value 0, when
        /// there is no TTR, when it is not a TTR4 in Modbus mode, or when the Modbus address is 0.
        /// It is also false when ReadData fails.
        /// </summary>
        public bool ReadVirtualData(ushort adr, out UInt16 value)
        {
            value = 0;

            if (Standort == null || !Standort.HasTTR) return false;
            Standort.AssignedTTR.ReadType();
            if (Standort.AssignedTTR.comMode != TTR.ComMode.Modbus
                || Standort.AssignedTTR.type != TTR.TTRType.TTR4 || ModbusAdresse == 0 || !Standort.AssignedTTR.ReadData(adr, out value, ModbusAdresse))
                return false;

            return true;
        }

        /// <summary>
        /// Returns the five channels in the fixed order TMP1, TMP2, DIG1, DIG2, DIO1, or null when
        /// any of them is missing.
        /// </summary>
        private List<Class_RealerMesskanal> LogDataMesskanal
        {
            get
            {
                if (GetRealenMesskanal(Class_TTP.TTX_DATA.eDT_TMP1) == null || GetRealenMesskanal(Class_TTP.TTX_DATA.eDT_TMP2) == null) return null;
                if (GetRealenMesskanal(Class_TTP.TTX_DATA.eDT_DIG1) == null || GetRealenMesskanal(Class_TTP.TTX_DATA.eDT_DIG2) == null) return null;
                if (GetRealenMesskanal(Class_TTP.TTX_DATA.eDT_DIO1) == null) return null;
                return new List<Class_RealerMesskanal>
                                            {
                                                GetRealenMesskanal(Class_TTP.TTX_DATA.eDT_TMP1),
                                                GetRealenMesskanal(Class_TTP.TTX_DATA.eDT_TMP2),
                                                GetRealenMesskanal(Class_TTP.TTX_DATA.eDT_DIG1),
                                                GetRealenMesskanal(Class_TTP.TTX_DATA.eDT_DIG2),
                                                GetRealenMesskanal(Class_TTP.TTX_DATA.eDT_DIO1)
                                            };
            }
        }

        /// <summary>
        /// When WriteParametersToModule is set, writes to the device first and returns false on
        /// failure without changing any local state. It then stores the configuration, creates
        /// missing channels if asked and makes sure a logger exists.
        /// </summary>
        public override bool SetModulKonfiguration(ushort Hardwarekonfiguration, ushort Anwendungskonfiguration, ushort Logkonfiguration, ushort archivSendezeit1, ushort archivSendezeit2, bool quiet = false, bool WriteParametersToModule = true, bool CreateChannels = true, ADODB.Recordset T_Messkanal = null)
        {
            if (WriteParametersToModule && !WriteKonfigurationToModule(Seriennummer, Binary_Mode, Anwendungskonfiguration, Logkonfiguration, archivSendezeit1, archivSendezeit2, quiet))
            {
                return false;
            }

            // SMS-Option war noch nicht vorhanden und wurde jetzt nachgerüstet
            if ((Hardwarekonfiguration & (0x0380)) == 0 && (Hardwarekonfiguration & (0x1C00)) == (0x1C00))
            {
                // When hardware bits 7–9 are clear and bits 10–12 are all set, application bits
                // 10–12 move down to bits 7–9. Example: 0x1C00 becomes (0x1C00 & 0xE3FF) + (0x1C00
                // >> 3) = 0x0380.
                Anwendungskonfiguration = (ushort)((Anwendungskonfiguration & 0xE3FF) + ((Anwendungskonfiguration & 0x1C00) >> 3));
            }

            this.Hardwarekonfiguration = Hardwarekonfiguration;
            this.Anwendungskonfiguration = Anwendungskonfiguration;
            this.Logkonfiguration = Logkonfiguration;
            this.Archivsendezeit[0] = archivSendezeit1;
            this.Archivsendezeit[1] = archivSendezeit2;

            if (CreateChannels) this.CreateChannels(T_Messkanal);

            // A logger is created only when none exists, so an existing one keeps its state.
            if (IsLogger && logger == null) logger = new Class_Sensoraktormodullogger(this);
            else if (!IsLogger) logger = null;

            return true;
        }

        /// <summary>
        /// Builds the info text from the NV27 flags, the limits and the configuration, then passes
        /// it to the base ShowInfo. The Form_Reglerparameter created here is used only to reuse its
        /// caption and label texts.
        /// </summary>
        internal override void ShowInfo(string info = "")
        {
            string Meldung = "\n\r";

            Meldung += language.Form_LogIt_Reglerparameter + "\n\r";
            Meldung += NV27_ToString(NV27) + "\n\r";
            Form_Reglerparameter frmReglerparameter = new Form_Reglerparameter(this, false);
            Meldung += frmReglerparameter.groupBox_Regelgrenzen.Text + ":\n\r";
            Meldung += "\t" + frmReglerparameter.label_Solltemperatur_Aus.Text + " " + TemperaturAus.ToString() + frmReglerparameter.label_T1.Text + "\n\r";
            Meldung += "\t" + frmReglerparameter.label_SolltemperaturEin.Text + " " + TemperaturEin.ToString() + frmReglerparameter.label_T2.Text + "\n\r";
            Meldung += frmReglerparameter.groupBox_Vorrangschaltung.Text + ":\n\r";
            // A tab is added after each line break inside the localized text, so its lines indent
            // under the heading.
            Meldung += "\t" + language.Class_Modul_RegelparameterVorrangschaltung.Replace("<max>", CoolingOffMax.ToString()).Replace("<min>", CoolingOnMin.ToString()).Replace("\r\n", "\r\n\t") + "\n\r\n\r";

            Meldung += language.Form_LogIt_Modulzusatzinformationen + ": " + ModulzusatzInfo + "\n\r";
            Meldung += language.Form_LogIt_Benutzerinformationen + ": " +ModulUserInfo + "\n\r";

            // The configuration strings come from the mixed-signal module's formatter. Entries 3
            // and 4 hold the two send times, which are shown only when bit 0x4000 of the
            // application configuration is set.
            string[] saKonfiguration = Class_Mixedsignalmodul.UniversalmodulKonfiguration2String(Hardwarekonfiguration, Anwendungskonfiguration, Logkonfiguration, Archivsendezeit[0], Archivsendezeit[1]);
            Meldung += "\n\r" + language.Class_Modul_Modultyp_SENSORAKTORMODUL +":\n\r";
            Meldung += language.Form_LogIt_Hardwarekonfiguration + ": " + saKonfiguration[0] + "\n\r";
            Meldung += language.Form_LogIt_Anwendungskonfiguration + ": " + saKonfiguration[1] + "\n\r";
            Meldung += language.Form_LogIt_Log_Konfiguration + ": " + saKonfiguration[2] + "\n\r";
            if ((Anwendungskonfiguration & 0x4000) != 0)
                Meldung += language.Form_LogIt_Log_Sendezeit + ": " + saKonfiguration[3] + " / " + saKonfiguration[4] + "\n\r";

            base.ShowInfo(Meldung);
        }

        /// <summary>
        /// Resets the application and log configuration to the presets and leaves the hardware
        /// configuration untouched. Saves only when save is true.
        /// </summary>
        internal void SetInitialKonfiguration(bool save)
        {
            Anwendungskonfiguration = SAMAnwendungskonfiguration;
            Logkonfiguration = SAMLogkonfiguration_Min;
            if (save) this.Save();
        }

        /// <summary>
        /// Matches the two-argument AnalyseLogData overload so that it can be queued with
        /// BeginInvoke.
        /// </summary>
        private delegate void AnalyseLogData_delegate(Class_Logger.ReadLogData ReadLogData, byte signalstärke);
    }
}
