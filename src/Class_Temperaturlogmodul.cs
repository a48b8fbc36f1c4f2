/*
 * Temperature module with a built-in data logger: it keeps the temperature channel of
 * Class_Temperaturmodul and adds a Class_Logger whose fields are stored with the module. Log
 * analysis requires the TMP1 channel and hands decoding to Class_Logger, marshalling the storing
 * path onto the UI thread first.
 */
namespace Seldarel.AlnoNex
{
    using System.Collections.Generic;
    using ADODB;

    public class Class_Temperaturlogmodul : Class_Temperaturmodul
    {
        public override MODULTYP Modultyp
        {
            get
            {
                return MODULTYP.TEMPERATURLOGMODUL;
            }
        }

        public Class_Temperaturlogmodul()
        {
            // The logger is created in both constructors, since DbFields, DbValues and log
            // analysis read it.
            logger = new Class_Logger(this);
        }

        public Class_Temperaturlogmodul(
            bool DBact,
            Class_Standort Standort,
            string Bezeichnung,
            uint Seriennummer,
            ushort Sendeintervall,
            bool CreateChannel = true,
            Recordset T_Modul = null,
            Recordset T_Messkanal = null)
            : base(DBact, Standort, Bezeichnung, Seriennummer, Sendeintervall, false)
        {
            // The base constructor gets CreateChannel false, so saving and channel creation happen
            // only here, after logger is assigned.
            logger = new Class_Logger(this);
            if (CreateChannel)
            {
                Save(T_Modul);
                // base.CreateChannels adds the TMP1 temperature channel at display position 0 if
                // it is missing.
                base.CreateChannels(T_Messkanal);
            }
        }

        internal override bool CopyRelevantsTo(Class_Modul Destination, bool Channels = false)
        {
            base.CopyRelevantsTo(Destination, Channels);
            return true;
        }

        internal override List<object> DbFields
        {
            get
            {
                List<object> dbFelder = base.DbFields;
                // The logger's fields are appended after the base fields; DbValues appends in the
                // same order so names and values stay paired.
                dbFelder.AddRange(logger.DbFields);
                return dbFelder;
            }
        }

        internal override List<object> DbValues
        {
            get
            {
                List<object> dbValues = base.DbValues;
                dbValues.AddRange(logger.DbValues);
                return dbValues;
            }
        }

        public override bool IsLogger
        {
            get
            {
                return true;
            }
        }

        public override bool CanBeLogger
        {
            get
            {
                return true;
            }
        }

        private delegate void AnalyseLogData_delegate(Class_Logger.ReadLogData ReadLogData, byte signalstärke);

        public override void AnalyseLogData(Class_Logger.ReadLogData ReadLogData, byte signalstärke)
        {
            // The readout timer is stopped before analysis, on whichever thread this call arrives.
            Main.ReadoutTimerRun = false;

            if (Main.treeView_Main.InvokeRequired)
            {
                // BeginInvoke returns at once, so the queued call gets a Clone() of the log data
                // rather than the caller's object.
                var workerLogData = (Class_Logger.ReadLogData)ReadLogData.Clone();
                Main.treeView_Main.BeginInvoke(new AnalyseLogData_delegate(AnalyseLogData), workerLogData, signalstärke);
                return;
            }

            Global.WaitCursor = false;
            // Without a TMP1 channel nothing is decoded.
            if (GetRealenMesskanal(Class_TTP.TTX_DATA.eDT_TMP1, 0) == null)
            {
                return;
            }

            List<Class_RealerMesskanal> Kanalliste = GetRealeMesskanäle();
            Class_Logger.AnalyseLogData(Main, ReadLogData, signalstärke, ref Kanalliste);
        }

        /// <summary>
        /// Text dump of the log; returns an empty string when the module has no TMP1 channel.
        /// </summary>
        public override string AnalyseLogData(Class_Logger.ReadLogData ReadLogData)
        {
            if (GetRealenMesskanal(Class_TTP.TTX_DATA.eDT_TMP1, 0) == null)
            {
                return "";
            }

            List<Class_RealerMesskanal> Kanalliste = GetRealeMesskanäle();
            return Class_Logger.AnalyseLogData(ReadLogData, Kanalliste);
        }

        internal override void ShowInfo(string info = "")
        {
            // The module and user information are prefixed to whatever the base ShowInfo displays;
            // the info argument passed in is not used.
            string infoTmp = "\n\r";
            infoTmp = infoTmp + language.Form_LogIt_Modulzusatzinformationen + ": " + ModulzusatzInfo
                      + "\n\r";
            infoTmp = infoTmp + language.Form_LogIt_Benutzerinformationen + ": " + ModulUserInfo + "\n\r";
            base.ShowInfo(infoTmp);
        }
    }
}
