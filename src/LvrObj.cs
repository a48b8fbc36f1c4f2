/*
 * Holds polling settings and run-time state tied to one Class_Standort. CsvInsertData bundles a
 * CSV text with its file date and the LvrObj it belongs to. The first constructor sets the FTP
 * poll cycle and credentials; the second sets LVRCommPort instead and leaves the FTP fields at
 * their initial values. Url, FtpPort and Active are all read through standort.
 * IpTableTimeStampChanged remembers, per IP-table entry id, the last seen time of day so callers
 * can detect changes, and the reset methods clear that memory.
 */
using System;

namespace Seldarel.AlnoNex
{
    public class CsvInsertData
    {
        public string csvData;
        public DateTime fileDate;
        public LvrObj pollobj;
        public CsvInsertData(string csvData, DateTime fileDate, LvrObj pollobj)
        {
            this.csvData = csvData;
            this.fileDate = fileDate;
            this.pollobj = pollobj;
        }
    }

    public class LvrObj
    {
        public Class_LVR.MaschinenTypen Maschinentyp;

        public Class_Standort standort;
        public uint FtpPollzyklus;
        public DateTime FtpPollTime;
        public string FtpUser = "";
        public string FtpPassword = "";
        public bool dirtyDone;
        public ushort ConfigPort;
        public ushort LVRCommPort;
        public bool IpTablePoll;
        public bool Break = false;
        /// <summary>
        /// True once Break has been set and isAktive has gone false.
        /// </summary>
        public bool AllStoped
        {
            get { return Break && !isAktive; }
        }
        public bool isAktive = false;
        public string Url
        {
            get { return standort.Receiver.ParentDeltaUrl; }
        }
        public ushort FtpPort
        {
            get { return standort.Receiver.ParentFtpPort; }
        }
        public uint FailLogPollCounter = 0;
        public uint FailIpPollCounter = 0;
        /// <summary>
        /// Maps an IP-table entry id to the time of day last seen for it. Every access is made
        /// under a lock on this dictionary.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<ulong, TimeSpan> _IpTableTimeStamp = new System.Collections.Generic.Dictionary<ulong, TimeSpan>();
        public string CsvExportFolder = "";
        public bool ModuleAutoDefine;
        public LvrObj(Class_Standort Standort, uint Pollzyklus, string FtpUser, string FtpPassword, ushort ConfigPort, Class_LVR.MaschinenTypen Maschinentyp, bool IpTablePoll, string CsvExportFolder, bool ModuleAutoDefine)
        {
            this.standort = Standort;
            this.FtpPollzyklus = Pollzyklus;
            this.FtpUser = FtpUser;
            this.FtpPassword = FtpPassword;
            this.ConfigPort = ConfigPort;
            this.Maschinentyp = Maschinentyp;
            this.IpTablePoll = IpTablePoll;
            this.CsvExportFolder = CsvExportFolder;
            this.ModuleAutoDefine = ModuleAutoDefine;
            this.FtpPollTime = DateTime.Now;
        }
        public bool Active
        {
            get { return standort.ReceiverTyp == Class_Standort.ReceiverType.DELTA && standort.Projekt.Active && Global.Master; }
        }

        public LvrObj(Class_Standort Standort, ushort ConfigPort, ushort LVRCommPort, Class_LVR.MaschinenTypen Maschinentyp, bool IpTablePoll, string CsvExportFolder)
        {
            standort = Standort;
            this.ConfigPort = ConfigPort;
            this.LVRCommPort = LVRCommPort;
            this.Maschinentyp = Maschinentyp;
            this.IpTablePoll = IpTablePoll;
            this.CsvExportFolder = CsvExportFolder;
            this.FtpPollTime = DateTime.Now;
        }

        /// <summary>
        /// The first call for an id records a baseline and returns false. Later calls return true
        /// when the time of day differs, and store the new value. Only TimeOfDay is compared, so
        /// 10:15 on two different days counts as unchanged, while 10:15 followed by 10:20 counts as
        /// changed. TimeStamp is set in every case.
        /// </summary>
        public bool IpTableTimeStampChanged(Class_LVR.IpTable IpTable, ulong ip_id, out DateTime TimeStamp)
        {
            bool Changed = false;
            TimeStamp = IpTable.Zeitstempel(ip_id);
            TimeSpan ts = TimeStamp.TimeOfDay;
            lock (_IpTableTimeStamp)
            {
                if (_IpTableTimeStamp.ContainsKey(ip_id))
                {
                    Changed = _IpTableTimeStamp[ip_id] != ts;
                    _IpTableTimeStamp[ip_id] = ts;
                }
                else
                {
                    _IpTableTimeStamp.Add(ip_id, ts);
                }
            }
            return Changed;
        }

        public static void IpTableTimeStampChangedReset(Class_Standort Standort, System.Collections.Generic.Dictionary<string, LvrObj> LvrList)
        {
            // The key is the project's Bezeichnung concatenated directly with the Standort ID. A
            // Standort with no entry is ignored.
            if (LvrList.ContainsKey(Standort.Projekt.Bezeichnung + Standort.ID))
                LvrList[Standort.Projekt.Bezeichnung + Standort.ID].IpTableTimeStampChangedReset();
        }

        /// <summary>
        /// After clearing, the next call for each id only records a new baseline and returns false.
        /// </summary>
        public void IpTableTimeStampChangedReset()
        {
            lock (_IpTableTimeStamp)
                _IpTableTimeStamp.Clear();
        }
    }
}
