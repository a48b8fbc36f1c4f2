/*
 * Describes a counter module with two counter channels, CNT1 and CNT2, stored at display positions
 * 0 and 1. The module can also act as a data logger. A logger object exists exactly while IsLogger
 * is true. Its database fields and values are appended after the base module's fields and values,
 * plus an IsLogger flag. Log data read from the device is analysed only when both counter channels
 * exist. The void overload moves itself onto the UI thread before it updates the main window. The
 * string overload returns the analysis as text.
 */
using ADODB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Seldarel.AlnoNex
{
    public class Class_Zählermodul : Class_Modul
    {
        //############################################################################################
        // Public methods
        //############################################################################################
        #region --- Public methods ------------------------------------------------------------------

        #region -- override properties --------------------------------------------------------------

        public override Class_Modul.MODULTYP Modultyp => MODULTYP.ZÄHLERMODUL;

        #endregion override properties


        #region -- constructors ----------------------------------------------------------------------

        /// <summary>
        /// empty constructor
        /// </summary>
        public Class_Zählermodul()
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
        public Class_Zählermodul(bool DBact, Class_Standort Standort, string Bezeichnung, UInt32 Seriennummer, UInt16 Sendeintervall,
                                 bool CreateChannel = true, Recordset T_Modul = null, Recordset T_Messkanal = null,
                                 Class_Messkanal.EINHEIT Einheit1 = Class_Messkanal.EINHEIT.KWh, Class_Messkanal.EINHEIT Einheit2 = Class_Messkanal.EINHEIT.KWh)
            : base(Standort, Bezeichnung, Seriennummer, Sendeintervall, DBact)
        {
            // When CreateChannel is false, nothing is written, and the caller must save the module
            // and create its channels later.
            if (CreateChannel)
            {
                Save(T_Modul);
                // Uses the two given units, which default to kWh for both counters.
                CreateChannels(Einheit1, Einheit2, T_Messkanal);
            }
        }

        #endregion constructors


        #region -- public ----------------------------------------------------------------------------

        /// <summary>
        /// Unlike other module types, this performs no module-type check before copying the base
        /// data, and it always reports success.
        /// </summary>
        internal override bool CopyRelevantsTo(Class_Modul Destination, bool Channels = false)
        {
            base.CopyRelevantsTo(Destination, Channels);
            return (true);
        }//CopyRelevantsTo()
        public override bool CreateChannels(Recordset T_Messkanal = null)
        {
            return (
                CreateChannels(Class_Messkanal.EINHEIT.KWh, Class_Messkanal.EINHEIT.KWh, T_Messkanal)
            );
        }//CreateChannels()
        /// <summary>
        /// Each counter channel is created only if missing, so repeated calls add nothing. If CNT1
        /// fails to save, the method returns false at once and CNT2 is not attempted.
        /// </summary>
        public bool CreateChannels(Class_Messkanal.EINHEIT Einheit1, Class_Messkanal.EINHEIT Einheit2, Recordset T_Messkanal = null)
        {
            if (GetRealenMesskanal(Class_TTP.TTX_DATA.eDT_CNT1) == null)
            {
                Class_RealerMesskanal mk1 = new Class_RealerMesskanal(this, Seldarel.AlnoNex.language.Class_TTLNode_Zaehler_1, Class_TTP.TTX_DATA.eDT_CNT1,
                                                                      Class_Messkanal.KANALTYP.ZÄHLER, Einheit1, 0);
                if (!AddAndSaveNewMesskanal(mk1, T_Messkanal))
                {
                    return (false);
                }
            }

            if (GetRealenMesskanal(Class_TTP.TTX_DATA.eDT_CNT2) == null)
            {
                Class_RealerMesskanal mk1 = new Class_RealerMesskanal(this, Seldarel.AlnoNex.language.Class_TTLNode_Zaehler_2, Class_TTP.TTX_DATA.eDT_CNT2,
                                                                      Class_Messkanal.KANALTYP.ZÄHLER, Einheit2, 1);
                if (!AddAndSaveNewMesskanal(mk1, T_Messkanal))
                {
                    return (false);
                }
            }

            return (true);
        }//CreateChannels()


        //IsLogger
        public override bool IsLogger
        {
            get
            {
                return (logger != null);
            }
            set
            {
                // Turning the logger on keeps an existing logger object and its state. A new one
                // is created only when none exists.
                if (value && logger == null)
                {
                    logger = new Class_Logger(this);
                }
                if (!value)
                {
                    // Turning the logger off discards the logger object, and with it the logger
                    // fields in DbFields and DbValues.
                    logger = null;
                }
            }//setter
        }//IsLogger
        public void SetIsLogger(bool islogger)
        {
            IsLogger = islogger;
            // Changes the in-memory state first, then writes only the IsLogger column with the new
            // flag.
            Save(null, "IsLogger", islogger);
        }//SetIsLogger()

        /// <summary>
        /// Logger capability here simply mirrors whether logging is currently switched on.
        /// </summary>
        public override bool CanBeLogger => IsLogger;

        #endregion public


        #endregion --- Public methods ---------------------------------------------------------------

        //############################################################################################
        //############################################################################################
        // Public properties
        //############################################################################################
        #region --- Public properties ---------------------------------------------------------------

        #region -- public --------------------------------------------------------------------------

        internal override List<object> DbFields
        {
            get
            {
                // Entries must line up with DbValues one for one. The IsLogger name pairs with the
                // flag value, and the logger's fields pair with the logger's values. Any change
                // here needs the same change in DbValues.
                List<object> dbFields = base.DbFields;
                dbFields.Add("IsLogger");
                if (logger != null)
                {
                    dbFields.AddRange(logger.DbFields);
                }
                return (dbFields);
            }//getter
        }//DbFields

        internal override List<object> DbValues
        {
            get
            {
                List<object> dbFields = base.DbValues;
                // The flag stored for IsLogger is derived from whether a logger object exists, not
                // from a separate field.
                dbFields.Add(logger != null);
                if (logger != null)
                {
                    dbFields.AddRange(logger.DbValues);
                }
                return (dbFields);
            }//getter
        }//DbValues

        #endregion public

        #endregion --- Public properties ------------------------------------------------------------

        //############################################################################################
        //############################################################################################
        // Public methods
        //############################################################################################
        #region --- Public methods ------------------------------------------------------------------

        #region -- public ----------------------------------------------------------------------------

        private delegate void AnalyseLogData_delegate(Class_Logger.ReadLogData ReadLogData, byte signalstärke);

        // vom FormMain-Tread aus zu starten (BeginInvoke)!!
        public override void AnalyseLogData(Class_Logger.ReadLogData ReadLogData, byte signalstärke)
        {
            // This runs on both passes, so the readout timer is stopped even when the work is
            // handed to the UI thread.
            Main.ReadoutTimerRun = false;
            if(Main.treeView_Main.InvokeRequired)
            {
                //--if InvokeRequired => invoke myself back from the proper thread with a copy of the data
                Class_Logger.ReadLogData logData = (Class_Logger.ReadLogData) ReadLogData.Clone();
                Main.treeView_Main.BeginInvoke(new AnalyseLogData_delegate(AnalyseLogData), new object[] { logData , signalstärke });
                return;
            }

            // Runs only on the UI thread. The wait cursor is cleared even when the analysis below
            // is skipped.
            Global.WaitCursor = false;

            // Without both counter channels, the analysis is silently skipped.
            if (GetRealenMesskanal(Class_TTP.TTX_DATA.eDT_CNT1) == null ||
                GetRealenMesskanal(Class_TTP.TTX_DATA.eDT_CNT2) == null)
            {
                return;
            }
            List<Class_RealerMesskanal> Messkanäle = GetRealeMesskanäle();
            // The channel list is passed by reference, so the shared logger analysis can replace
            // the local list. Any replacement does not reach the module's own channels.
            Class_Logger.AnalyseLogData(Main, ReadLogData, signalstärke, ref Messkanäle);
        }//AnalyseLogData()

        public override string AnalyseLogData(Class_Logger.ReadLogData ReadLogData)
        {
            if (GetRealenMesskanal(Class_TTP.TTX_DATA.eDT_CNT1) == null ||
                GetRealenMesskanal(Class_TTP.TTX_DATA.eDT_CNT2) == null)
            {
                // An empty string signals that the module lacks one of its counter channels.
                return ("");
            }
            List<Class_RealerMesskanal> Messkanäle = GetRealeMesskanäle();
            return (Class_Logger.AnalyseLogData(ReadLogData, Messkanäle));
        }

        #endregion public

        #endregion --- Public methods ---------------------------------------------------------------
    }//class Class_Zählermodul
}//namespace
