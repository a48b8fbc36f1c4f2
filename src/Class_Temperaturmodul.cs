/*
 * Basic temperature module with one channel: an internal temperature sensor (TMP1, degrees
 * Celsius) at display position 0. The storing constructor saves the module before creating the
 * channel.
 */
namespace Seldarel.AlnoNex
{
    using System.Collections.Generic;
    using ADODB;

    public class Class_Temperaturmodul : Class_Modul
    {
        public override MODULTYP Modultyp
        {
            get
            {
                return MODULTYP.TEMPERATURMODUL;
            }
        }

        public Class_Temperaturmodul()
        {
        }

        public Class_Temperaturmodul(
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
            if (CreateChannel)
            {
                Save(T_Modul);
                CreateChannels(T_Messkanal);
            }
        }

        internal override bool CopyRelevantsTo(Class_Modul Destination, bool Channels = false)
        {
            base.CopyRelevantsTo(Destination, Channels);
            return true;
        }

        public override bool CreateChannels(Recordset T_Messkanal = null)
        {
            // Any channel at position 0 counts as present, so an existing module is not given a
            // second one.
            if (GetMesskanalByAnzeigekanalposition(0) != null)
            {
                return true;
            }

            var Messkanal = new Class_RealerMesskanal(
                this,
                language.Class_TTLNode_Interner_Temperatursensor,
                Class_TTP.TTX_DATA.eDT_TMP1,
                Class_Messkanal.KANALTYP.TEMPERATUR,
                Class_Messkanal.EINHEIT.GradCelsius,
                0);
            // Returns the result of adding and saving the new channel.
            return AddAndSaveNewMesskanal(Messkanal, T_Messkanal);
        }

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
