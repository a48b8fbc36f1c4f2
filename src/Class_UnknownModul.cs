/*
 * Module of unknown type: it is saved like any other module but gets no channels. CreateChannels
 * always succeeds without adding anything, and copying and database fields are those of
 * Class_Modul.
 */
namespace Seldarel.AlnoNex
{
    using System.Collections.Generic;
    using ADODB;

    public class Class_UnknownModul : Class_Modul
    {
        public override MODULTYP Modultyp
        {
            get
            {
                return MODULTYP.UNBEKANNT;
            }
        }

        public Class_UnknownModul()
        {
        }

        public Class_UnknownModul(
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
                // The module is still saved even though CreateChannels below adds nothing.
                Save(T_Modul);
                CreateChannels(T_Messkanal);
            }
        }

        internal override bool CopyRelevantsTo(Class_Modul Destination, bool Channels = false)
        {
            base.CopyRelevantsTo(Destination, Channels);
            return true;
        }

        /// <summary>
        /// No channels are known for this type, so success is reported without adding any.
        /// </summary>
        public override bool CreateChannels(Recordset T_Messkanal = null)
        {
            return true;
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
