/*
 * Describes an analog input module that can measure voltage (0–10 V) or current (0–20 mA or 4–20
 * mA). The module keeps its input mode in the high byte of the 16-bit options word, and the low
 * byte holds other settings that are left alone. The mode can be converted to and from localized
 * display strings. When constructed for the database, the module saves its record and then creates
 * its single analog channel at display position 0. SetAnalogmodulmodus sends the mode to the
 * device. It reads the device's configuration word, merges the mode into it and writes it back.
 */
using System;
using ADODB;

namespace Seldarel.AlnoNex
{
    public class Class_Analogmodul : Class_Modul
    {
        //############################################################################################
        // Public enums
        //############################################################################################
        #region --- Public enums --------------------------------------------------------------------

        public enum ANALOGMODI
        {
            SPANNUNG_0_10_V = 0,
            STROM_0_20_MA = 1,
            STROM_4_20_MA = 3
        }
        /// <summary>
        /// Indexed by the numeric enum value, so slot 2 is an empty placeholder because no mode has
        /// the value 2. For example, STROM_4_20_MA (3) maps to the fourth entry.
        /// </summary>
        static readonly string[] mAnalogmodi2Str = new string[]
            {
                  language.Class_TTLNode_Spannungseingang
                , language.Class_TTLNode_Stromeingang
                , ""
                , language.Class_TTLNode_Stromeingang4
            };
        public static string Analogmodi2String(ANALOGMODI modi)
        {
            // A value outside 0–3 makes the array index throw.
            return (mAnalogmodi2Str[(int)modi]);
        }//Analogmodi2String()

        public static ANALOGMODI String2Analogmodi(string modi)
        {
            if (modi == language.Class_TTLNode_Spannungseingang)
            {
                return (ANALOGMODI.SPANNUNG_0_10_V);
            }
            else if (modi == language.Class_TTLNode_Stromeingang)
            {
                return (ANALOGMODI.STROM_0_20_MA);
            }
            else if (modi == language.Class_TTLNode_Stromeingang4)
            {
                return (ANALOGMODI.STROM_4_20_MA);
            }
            // Any string that matches no known mode, including null or an empty one, falls back to
            // the voltage mode.
            return (ANALOGMODI.SPANNUNG_0_10_V);
        }//String2Analogmodi()

        #endregion --- Public enums -----------------------------------------------------------------

        //############################################################################################
        // Public methods
        //############################################################################################
        #region --- Public methods ------------------------------------------------------------------

        #region -- override properties --------------------------------------------------------------

        public override Class_Modul.MODULTYP Modultyp => MODULTYP.ANALOGMODUL;

        #endregion override properties


        #region -- constructors ----------------------------------------------------------------------

        /// <summary>
        /// empty constructor
        /// </summary>
        public Class_Analogmodul()
        {
        }

        /// <summary>
        /// version for new module added to DB
        /// </summary>
        /// <param name="DBact"></param>
        /// <param name="Standort"></param>
        /// <param name="Bezeichnung"></param>
        /// <param name="Seriennummer"></param>
        /// <param name="Sendeintervall"></param>
        /// <param name="CreateChannel"></param>
        /// <param name="T_Modul"></param>
        /// <param name="T_Messkanal"></param>
        public Class_Analogmodul(bool DBact, Class_Standort Standort, string Bezeichnung, UInt32 Seriennummer, UInt16 Sendeintervall,
                                    bool CreateChannel = true, Class_Messkanal.EINHEIT Einheit = Class_Messkanal.EINHEIT.Volt, Recordset T_Modul = null, Recordset T_Messkanal = null)
            : base(Standort, Bezeichnung, Seriennummer, Sendeintervall, DBact)
        {
            // When CreateChannel is false, nothing is written, and the caller must call Save and
            // CreateChannels itself.
            if (CreateChannel)
            {
                // The module record is written before its channels are created and saved.
                Save(T_Modul);
                CreateChannels(Einheit, T_Messkanal);
            }
        }

        #endregion constructors


        #region -- analogmodul specific --------------------------------------------------------------

        internal override bool CopyRelevantsTo(Class_Modul Destination, bool Channels = false)
        {
            // The cast below depends on this check. A destination of another module type receives
            // nothing and the result is false.
            if (Destination.Modultyp != this.Modultyp)
            {
                return (false);
            }
            base.CopyRelevantsTo(Destination, Channels);
            ((Class_Analogmodul)Destination).Analogmodus = this.Analogmodus;
            return (true);
        }//CopyRelevantsTo()

        public override bool CreateChannels(Recordset T_Messkanal = null)
        {
            return (
                CreateChannels(Class_Messkanal.EINHEIT.Volt, T_Messkanal)
            );
        }//CreateChannels()

        /// <summary>
        /// Only creates the channel when display position 0 is empty. Repeated calls therefore
        /// never add a second analog channel, and they return true without saving anything.
        /// </summary>
        public bool CreateChannels(Class_Messkanal.EINHEIT Einheit = Class_Messkanal.EINHEIT.Volt, Recordset T_Messkanal = null)
        {
            if (GetMesskanalByAnzeigekanalposition(0) == null)
            {
                Class_RealerMesskanal mk1 = new Class_RealerMesskanal(this, Seldarel.AlnoNex.language.Class_TTLNode_Analogeingang, Class_TTP.TTX_DATA.eDT_ANL1,
                                                                      Class_Messkanal.KANALTYP.ANALOGWERT, Einheit, 0);
                // A failure to add or save the new channel is reported as false to the caller.
                if (!AddAndSaveNewMesskanal(mk1, T_Messkanal))
                {
                    return (false);
                }
            }
            return (true);
        }//CreateChannels()

        public ANALOGMODI Analogmodus
        {
            get
            {
                // Example: options 0x0312 shift right to 3, which is STROM_4_20_MA.
                return ((ANALOGMODI)(this.Optionen >> 8));
            }
            set
            {
                // Keeps the low byte and puts the mode in the high byte. Example: mOptionen 0x0012
                // with STROM_4_20_MA gives 0x0312.
                mOptionen = (UInt16)((this.mOptionen & 0x00FF) + (((int)(UInt16)value) << 8));
            }
        }//Analogmodus

        /// <summary>
        /// The argument is boxed so it can be optional. Only an actual ANALOGMODI value changes the
        /// mode; null or any other type sends the mode the module already has.
        /// </summary>
        public bool SetAnalogmodulmodus(object Analogmodus = null)
        {
            UInt32 SerNr = this.Seriennummer;
            if (Analogmodus != null && Analogmodus.GetType()==typeof(ANALOGMODI))
            {
                this.Analogmodus = (ANALOGMODI)Analogmodus;
            }
            UInt16 MkZ3_cfg;
            // Reads word 0 from the device over the inductive interface. The serial number is
            // passed by reference and works on a local copy, so the module's own Seriennummer is
            // not changed by the call.
            if (!Global.TTP.ReadNV(0, 0, out MkZ3_cfg, ref SerNr, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, this.Binary_Mode))
            {
                // Communication failures are shown to the user in a modal box, so this method must
                // run where UI is allowed.
                System.Windows.Forms.MessageBox.Show(language.Form_LogIt_Parametrierung_fehlgeschlagen + " " + language.Form_LogIt_Vorgangsabbruch,
                                language.Form_LogIt_Kommunikationsfehler,
                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return (false);
            }
            // The low byte comes from the device, not from the stored options, so device-side
            // settings survive the write. mOptionen is replaced before the write, so it holds the
            // merged value even if the write below fails.
            this.mOptionen = (UInt16)((MkZ3_cfg & 0x00FF) + (((int)this.Analogmodus) << 8));
            if (!Global.TTP.WriteNV(mOptionen, 0, ref SerNr, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, this.Binary_Mode, true))
            {
                System.Windows.Forms.MessageBox.Show(language.Form_LogIt_Parametrierung_fehlgeschlagen + " " + language.Form_LogIt_Vorgangsabbruch,
                                language.Form_LogIt_Kommunikationsfehler,
                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return (false);
            }

            return (true);
        }//SetAnalogmodulmodus()

        internal override void ShowInfo(string info = "")
        {
            // The text needs at least one channel in Messkanäle, because it reads element 0 for
            // the scaling factor, offset and unit.
            string modus = "\n\r";
            modus += "\n\r" + language.Form_LogIt_Analogeingang + ": " + Analogmodi2String(this.Analogmodus)
                   + "\n\r       " + language.Form_LogIt_Skalierung + ": * " + Messkanäle[0].Skalierung.ToString() + " + " + Messkanäle[0].Offset.ToString()
                   + "\n\r            " + language.Form_LogIt_Einheit + ": " + Messkanäle[0].Einheit_ToString()
                   + "\n\r";
            base.ShowInfo(modus);
        }//ShowInfo()

        #endregion analogmodul specific

        #endregion --- Public methods ---------------------------------------------------------------
    }//class Class_Analogmodul
}//namespace
