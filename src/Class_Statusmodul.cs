/*
 * Status module with two binary status channels: DIG1 at display position 0 and DIG2 at position
 * 1. The storing constructor saves the module and then creates its channels. CreateChannels adds
 * only positions that are still empty, so calling it again leaves existing channels alone.
 */
namespace Seldarel.AlnoNex
{
    using System.Collections.Generic;
    using ADODB;

    public class Class_Statusmodul : Class_Modul
    {
        public override MODULTYP Modultyp
        {
            get
            {
                return MODULTYP.STATUSMODUL;
            }
        }

        public Class_Statusmodul()
        {
        }

        public Class_Statusmodul(
            bool DBact,
            Class_Standort Standort,
            string Bezeichnung,
            uint Seriennummer,
            ushort Sendeintervall,
            bool CreateChannel = true,
            Recordset T_Modul = null,
            Recordset T_Messkanal = null)
            : base(Standort, Bezeichnung, Seriennummer, Sendeintervall, DBact)
        {
            // With CreateChannel false the module is neither saved nor given channels here.
            if (CreateChannel)
            {
                Save(T_Modul);
                CreateChannels(T_Messkanal);
            }
        }

        /// <summary>
        /// The base result is ignored; this override always reports true.
        /// </summary>
        internal override bool CopyRelevantsTo(Class_Modul Destination, bool Channels = false)
        {
            base.CopyRelevantsTo(Destination, Channels);
            return true;
        }

        public override bool CreateChannels(Recordset T_Messkanal = null)
        {
            // Stops at the first failed add: if the DIG1 channel cannot be saved, position 1 is
            // not attempted.
            if (GetMesskanalByAnzeigekanalposition(0) == null)
            {
                var Messkanal = new Class_RealerMesskanal(
                    this,
                    language.Class_TTLNode_Status_1,
                    Class_TTP.TTX_DATA.eDT_DIG1,
                    Class_Messkanal.KANALTYP.STATUS,
                    Class_Messkanal.EINHEIT.Status,
                    0);
                if (AddAndSaveNewMesskanal(Messkanal, T_Messkanal) == false)
                {
                    return false;
                }
            }

            if (GetMesskanalByAnzeigekanalposition(1) == null)
            {
                var Messkanal2 = new Class_RealerMesskanal(
                    this,
                    language.Class_TTLNode_Status_2,
                    Class_TTP.TTX_DATA.eDT_DIG2,
                    Class_Messkanal.KANALTYP.STATUS,
                    Class_Messkanal.EINHEIT.Status,
                    1);
                if (AddAndSaveNewMesskanal(Messkanal2, T_Messkanal) == false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// No fields are added beyond those of Class_Modul.
        /// </summary>
        internal override List<object> DbFields
        {
            get
            {
                return base.DbFields;
            }
        }

        internal override List<object> DbValues
        {
            get
            {
                return base.DbValues;
            }
        }
    }
}
