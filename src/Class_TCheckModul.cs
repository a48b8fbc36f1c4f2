/*
 * Models a T-Check module and the site's single data module, which share this class and are told
 * apart only by the reserved serial DataModulID. Real modules hold no channels of their own: the
 * constructor, Messkanäle and CreateChannels create the site's data module on demand and route
 * channel access to its list, so every real T-Check module at a site works on the same channel
 * list. The class also uploads a template profile and firmware images in 128-byte blocks by
 * polling the transceiver for the block the device asks for next, and buffers incoming telegram
 * data in two calls before turning it into a measurement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using static Seldarel.AlnoNex.Class_TTP;

namespace Seldarel.AlnoNex
{
    public class Class_TCheckModul : Class_Modul
    {
        /// <summary>
        /// Reserved serial (int.MaxValue) that marks the site's data module; IsDataModul,
        /// CopyRelevantsTo and Messkanäle all key off it.
        /// </summary>
        public const uint DataModulID = 2147483647u;

        public override MODULTYP Modultyp
        {
            get
            {
                return MODULTYP.TCHECKMODUL;
            }
        }

        /// <summary>
        /// Channel ID that Hauptkanalwerte resolves to pick the value shown for the module; stored
        /// with the module through DbFields and DbValues.
        /// </summary>
        private long _LastValueAddChannelID;
        public long LastValueAddChannelID
        {
            get
            {
                return _LastValueAddChannelID;
            }
            set
            {
                _LastValueAddChannelID = value;
            }
        }

        public Class_TCheckModul(bool DBact, Class_Standort Standort, string Bezeichnung, uint Seriennummer, ushort Sendeintervall, bool CreateChannel = true, ADODB.Recordset T_Modul = null, ADODB.Recordset T_Messkanal = null) : base(Standort, Bezeichnung, Seriennummer, Sendeintervall, DBact)
        {
            // Creates the site's data module only when channels are wanted, a site exists and none
            // is registered yet, so at most one is made per site through this path.
            if (CreateChannel && Standort != null && Standort.TCheckDataModul == null)
            {
                NewSiteDataModule(T_Modul, T_Messkanal);
            }

            // Every T-Check module counts as placed as soon as it is constructed.
            Platziert = true;
        }

        private void NewSiteDataModule(ADODB.Recordset T_Modul = null, ADODB.Recordset T_Messkanal = null)
        {
            Standort.NewSiteDataModule(T_Modul, T_Messkanal);
        }

        public override bool Delete()
        {
            bool _l = base.Delete();
            // The site reference is cleared only when deleting the data module succeeded, so a
            // failed delete leaves the site pointing to it.
            if (_l && IsDataModul)
            {
                Standort.TCheckDataModul = null;
            }
            return _l;
        }

        /// <summary>
        /// Bit flags reported by the device; only man_stop and in_range are read here.
        /// </summary>
        [Flags]
        private enum FLAG : int { cmp_ok = 0b1, in_range = 0b10, man_stop = 0b100, vertex_stop = 0b1000 };

        internal static string FlagsToString(ushort flags)
        {
            // Example: flags 0b0110 has man_stop and in_range set and gives "M / OK"; 0b0001 gives
            // "A / Fail".
            return (((FLAG)flags).HasFlag(FLAG.man_stop) ? "M" : "A") + " / " + (((FLAG)flags).HasFlag(FLAG.in_range) ? "OK" : "Fail");
        }

        public override List<Class_Messkanal> Messkanäle
        {
            get
            {
                // Only the data module owns a list; a real module returns the site data module's
                // list, creating that module first if needed, and null when it has no site.
                if (IsDataModul)
                {
                    return base.Messkanäle;
                }
                else if (Standort == null)
                {
                    return null;
                }
                else
                {
                    if (Standort.TCheckDataModul == null)
                    {
                        NewSiteDataModule(null, null);
                    }
                    return Standort.TCheckDataModul.Messkanäle;
                }
            }
        }

        internal override void DBReadMesskanäle(ADODB.Connection connection)
        {
            // Real modules have no stored channels of their own; only the data module loads its
            // channels from the database.
            if (!IsDataModul)
            {
                return;
            }

            // The list is cleared first so reloading does not duplicate channels; a null result
            // leaves it empty.
            Messkanäle.Clear();
            var kanäle = DBReadMesskanäle(connection, ID, this);
            if (kanäle != null) Messkanäle.AddRange(kanäle);
        }

        public override string[] Hauptkanalwerte
        {
            get
            {
                // Defaults of "-" for value and name are returned when LastValueAddChannelID
                // matches no channel; the third entry always stays empty.
                string[] _l = new string[] { "-", "-", "" };
                Class_Messkanal mk = GetMesskanal(LastValueAddChannelID);
                if (mk == null)
                {
                    return _l;
                }
                _l[0] = mk.SkalierteLokaleWertEinheit;
                _l[1] = mk.Bezeichnung;

                return _l;
            }
        }

        public override bool SetModulKonfiguration(ushort Hardwarekonfiguration, ushort Anwendungskonfiguration, ushort Logkonfiguration, ushort archivSendezeit1, ushort archivSendezeit2, bool quiet = false, bool WriteParametersToModule = true, bool CreateChannels = true, ADODB.Recordset T_Messkanal = null)
        {
            // The base result is not used; this override reports true and, when parameters are
            // written, also uploads the template profile, whose result is not used either.
            base.SetModulKonfiguration(Hardwarekonfiguration, Anwendungskonfiguration, Logkonfiguration, archivSendezeit1, archivSendezeit2, quiet, WriteParametersToModule, CreateChannels, T_Messkanal);

            if (WriteParametersToModule)
            {
                DownloadProfile();
            }
            return true;
        }

        internal override List<object> DbFields
        {
            get
            {
                List<object> _l = base.DbFields;
                // Column and value are appended at the same position, so DbFields and DbValues
                // must change together.
                _l.AddRange(new List<object>() { "LastValueAddChannelID" });
                return _l;
            }
        }

        internal override List<object> DbValues
        {
            get
            {
                List<object> _l = base.DbValues;
                _l.AddRange(new List<object>() { LastValueAddChannelID });
                return _l;
            }
        }


        /// <summary>
        /// Time of the last query that returned true via Shift; MinValue closes the window.
        /// </summary>
        private DateTime lastModifierShiftTime = DateTime.MinValue;

        public override bool Funkverbindung
        {
            get
            {
                // Without Global.Master there is never a radio connection; otherwise it is granted
                // by holding Shift alone or within 2.5 minutes of the last grant unless Control is
                // held. Each grant renews the window: Shift at minute 0, a plain query at minute 2
                // still returns true and extends to minute 4.5; holding Control or waiting longer
                // returns false and resets the timestamp.
                if (!Global.Master)
                {

                    return false;
                }
                else if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Shift || ((DateTime.Now - lastModifierShiftTime).TotalMinutes < 2.5 && System.Windows.Forms.Control.ModifierKeys != System.Windows.Forms.Keys.Control))
                {
                    lastModifierShiftTime = DateTime.Now;
                    return true;
                }
                else
                {
                    lastModifierShiftTime = DateTime.MinValue;
                    return false;
                }
            }
        }

        public override bool CanBeLogger
        {
            get
            {
                // Only a real module can act as a logger; the data module cannot.
                return !IsDataModul;
            }
        }


        public bool DownloadProfile()
        {
            // The version is compared numerically by its components, so "0.9" sorts below "0.18".
            if(IsVersionBelow(Firmwareversion, "0.18"))
            {
                System.Windows.Forms.MessageBox.Show(Standort.Projekt.Form_LogIt, language.TcbMinVersion,  "T-Checker " + language.Firmwareupdate, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return false;
            }

            // DirtyConfig is cleared only when the device confirmed the complete upload.
            bool success = WriteProfileBlocks();
            if (success)
            {
                DirtyConfig = false;
            }
            return success;
        }

        private static bool IsVersionBelow(string version, string minimum)
        {
            // Version.TryParse compares component by component; if either string fails to parse,
            // the fallback is plain string comparison, where "0.9" sorts above "0.18".
            if (Version.TryParse(version, out Version v) && Version.TryParse(minimum, out Version m))
            {
                return v < m;
            }
            return version.CompareTo(minimum) < 0;
        }

        private bool WriteProfileBlocks()
        {
            // The template binary is served in 128-byte blocks; block numbers from the device
            // start at 432, so block n maps to byte offset (n − 432)·128.
            List<byte> bytes = Standort.TcbTemplateBinary();

            // Starting at -220 and counting to 100 allows 320 polls before the first served block;
            // each served block resets the counter to 0, leaving 100 polls for the next request.
            int stopcounter = -220;
            // Integer division: for 1000 bytes this is 7, so accepted block numbers run from 432
            // to 440 and the progress bar may pass 100 on the last block.
            int max_blockcount = bytes.Count / 128;
            int last_blockcount = 432 + max_blockcount;

            Form_TimedMessage form_Info = Form_TimedMessage.Show(Standort.Projekt.Form_LogIt, language.Profilupdate, language.Form_LogIt_StartTcbUpload, 30);
            ushort blocknr;
            bool downloadstart;
            // The outputs of this call with serial 0 are overwritten by the loop before they are
            // read.
            Global.TTP.GetRequestedTcbBlock(0, out blocknr, out downloadstart);
            Global.actionList.Add(language.Class_Modul_TCB_Write_Template.Replace("<modul>", FullSlashName));

            Thread.Sleep(1000);
            while (stopcounter++ < 100)
            {
                if (Global.TTP.GetRequestedTcbBlock(Seriennummer, out blocknr, out downloadstart))
                {
                    if (downloadstart)
                    {
                        if (blocknr == 2)
                        {
                            // Announces the transfer once the device starts at block 2; the count
                            // has 32768 added, which sets the top bit, so 1000 bytes give 32768 +
                            // 7 + 1 = 32776.
                            Global.TTP.BinarySendCommand(Class_TTP.PTYPE.ecFUINI, Seriennummer, (ushort)(32768 + ((bytes.Count / 128) + 1)), 194, Class_TTP.KANAL.TRANSCEIVER);
                        }
                    }
                    else
                    {
                        // 0xFFFF from the device ends the transfer; only this value makes the
                        // method return true.
                        if (blocknr == 0xffff)
                        {
                            Global.TTPBeep();
                            break;
                        }
                        else
                        if (blocknr >= 432 && blocknr <= last_blockcount + 1) // last block is check block
                        {
                            byte[] senddata = new byte[128];
                            int num = ((blocknr - 432) * 128); //offset
                            // Copies at most 128 bytes; a last partial block keeps zeros in its
                            // unused tail.
                            Buffer.BlockCopy(bytes.ToArray(), num, senddata, 0, ((bytes.Count - num) >= 128 ? 128 : bytes.Count - num));

                            Global.TTP.BinarySendCommandPutblock(Class_TTP.PTYPE.ecFUBL, Seriennummer, blocknr, 130, senddata, Class_TTP.KANAL.TRANSCEIVER, false, 2);
                            stopcounter = 0;
                            Global.SetProgressBar(100d * (blocknr - 432) / max_blockcount);

                            // The start message is closed on the first served block and not shown
                            // again.
                            if (form_Info != null)
                            {
                                form_Info.CloseForm();
                                form_Info = null;
                            }
                        }
                    }
                }
            }
            // The action entry and progress bar are reset whether the upload finished or the poll
            // counter ran out.
            Global.actionList.Remove(language.Class_Modul_TCB_Write_Template.Replace("<modul>", FullSlashName));
            Global.SetProgressBar(0);

            return blocknr == 0xffff;
        }

        public bool FirmwareUpdate(string filePath)
        {
            if (IsVersionBelow(Firmwareversion, "0.18"))
            {
                System.Windows.Forms.MessageBox.Show(Standort.Projekt.Form_LogIt, language.TcbMinVersion, "T-Checker " + language.Firmwareupdate, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return false;
            }

            System.IO.FileStream fs;
            try
            {
                fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            }
            catch (Exception ex)
            {
                Global.Debug(ex);
                System.Windows.Forms.MessageBox.Show(ex.Message, language.TCBFirmware_Uebertragung_Fehlgeschlagen_Header, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }

            System.IO.BinaryReader bReader = new System.IO.BinaryReader(fs);
            long tmp_FileLange = new System.IO.FileInfo(filePath).Length;

            // Drops the first 6 bytes of the file; only the remainder is split into blocks.
            byte[] host_arr = new byte[tmp_FileLange - 6];
            Buffer.BlockCopy(bReader.ReadBytes((int)tmp_FileLange), 6, host_arr, 0, host_arr.Length);
            tmp_FileLange -= 6;

            bReader.Close();

            List<byte[]> sendblocks = new List<byte[]>();
            bool last_block = false;
            int blocksize = 128;
            byte[] tmp_SendArray = new byte[blocksize];

            int blockpointer;
            int blockcounter;
            blockcounter = 0;


            Global.actionList.Add(language.Firmwareupdate);
            // Fills 128-byte blocks; after a full block, if fewer than 128 bytes remain, blocksize
            // shrinks to the remaining count: a 300-byte payload gives blocks of 128, 128 and 44
            // bytes.
            for (blockpointer = 0; blockpointer < tmp_FileLange; blockpointer++)
            {
                tmp_SendArray[blockcounter] = host_arr[blockpointer];
                blockcounter++;

                if (blockcounter >= blocksize)
                {
                    sendblocks.Add(tmp_SendArray);
                    tmp_SendArray = new byte[blocksize];
                    blockcounter = 0;
                    if (blockpointer + blocksize > host_arr.Length && !last_block)
                    {
                        last_block = true;
                        blocksize = (host_arr.Length - 1) - blockpointer;
                    }
                }
            }
            //Block auffüllen, Checksumme nicht darstellbar mit 128 Bytes Blocklänge
            for (int i = sendblocks[sendblocks.Count - 1].Length; i < sendblocks[sendblocks.Count - 2].Length; i++)
            {
                sendblocks[sendblocks.Count - 1][i] = sendblocks[sendblocks.Count - 2][i];
            }

            Form_TimedMessage form_Info = Form_TimedMessage.Show(Standort.Projekt.Form_LogIt, language.Firmwareupdate, language.Form_LogIt_StartTcbUpload, 30);

            // The firmware block count is announced before polling, and again when the device
            // signals start with block 1.
            Global.TTP.BinarySendCommand(Class_TTP.PTYPE.ecFUINI, Seriennummer, (ushort)sendblocks.Count, 130, Class_TTP.KANAL.TRANSCEIVER);
            Thread.Sleep(1000);
            int stopcounter = -220;
            ushort TcbBlockNr = 0;
            // Same poll budget as the profile upload: 320 polls to the first request, 100 after
            // each served block.
            while (stopcounter++ < 100)
            {
                if (Global.TTP.GetRequestedTcbBlock(Seriennummer, out TcbBlockNr, out bool downloadstart))
                {
                    if (downloadstart)
                    {
                        if (TcbBlockNr == 1)
                        {
                            Global.TTP.BinarySendCommand(Class_TTP.PTYPE.ecFUINI, Seriennummer, (ushort)sendblocks.Count, 194, Class_TTP.KANAL.TRANSCEIVER);
                        }
                    }
                    else
                    {
                        if (TcbBlockNr == 0xffff)
                        {
                            break;
                        }
                        else
                            if (TcbBlockNr < sendblocks.Count)
                        {
                            Global.TTP.BinarySendCommandPutblock(Class_TTP.PTYPE.ecFUBL, Seriennummer, TcbBlockNr, 130, sendblocks[TcbBlockNr], Class_TTP.KANAL.TRANSCEIVER, false, 2);
                            Global.Debug("FW-Block: " + (TcbBlockNr + 1) + " of " + sendblocks.Count);
                            Global.SetProgressBar(100d * TcbBlockNr / sendblocks.Count);
                            stopcounter = 0;

                            if (form_Info != null)
                            {
                                form_Info.CloseForm();
                                form_Info = null;
                            }
                        }
                    }
                }
            }
            Global.SetProgressBar(0);
            Global.actionList.Remove(language.Firmwareupdate);

            // The LEDs show success or failure depending on whether the device finished with
            // 0xFFFF.
            Global.TTP.SetLED(TcbBlockNr == 0xffff ? Class_TTP.LEDSTATE.Alle_Klammern_aus : Class_TTP.LEDSTATE.invalid, 15000);

            if (TcbBlockNr == 0xffff)
            {
                Global.TTPBeep();
            }

            return TcbBlockNr == 0xffff;
        }
        public static bool IsSeriennumerFromDataModul(uint Seriennummer)
        {
            // A serial identifies the data module only if it equals DataModulID exactly.
            return Seriennummer == DataModulID;
        }

        public bool IsDataModul
        {
            get
            {
                return IsSeriennumerFromDataModul(Seriennummer);
            }
        }

        public bool IsRealModul
        {
            get
            {
                return !IsDataModul;
            }
        }

        internal override bool CopyRelevantsTo(Class_Modul Destination, bool Channels = false)
        {
            base.CopyRelevantsTo(Destination, Channels);
            // The data module's reserved serial is forced onto the destination so the copy still
            // counts as the site's data module.
            if (IsDataModul)
            {
                Destination.Seriennummer = DataModulID;
            }

            return true;
        }

        public override bool CreateChannels(ADODB.Recordset T_Messkanal = null)
        {
            // Ensures the site's data module exists, since Messkanäle on a real module reads that
            // module's list.
            if (Standort.TCheckDataModul == null)
            {
                NewSiteDataModule(null, null);
            }

            // Walks all 100 template slots; slot li maps to channel type TCB_TEMPLATE_1 + li,
            // created or updated when the profile is used and deleted when it is not.
            for (byte li = 0; li < 100; li++)
            {
                Class_Standort.TcbTemplate _f = Standort.GetTcbTemplate(li);
                Class_Messkanal _g = GetMesskanal(Class_TTP.TTX_DATA.TCB_TEMPLATE_1 + li);
                if (_f.ProfileUsed)
                {
                    bool _j = false;
                    if (_g == null)
                    {
                        // A new channel is only added to the list after it is saved, tracked by
                        // _j; an existing one just gets its name and display position refreshed.
                        _g = new Class_RealerMesskanal(this, _f.DisplayName, Class_TTP.TTX_DATA.TCB_TEMPLATE_1 + li, Class_Messkanal.KANALTYP.TEMPERATUR, Class_Messkanal.EINHEIT.GradCelsius, _f.DisplayIndex, -1);
                        _j = true;
                    }
                    else
                    {
                        _g.Bezeichnung = _f.DisplayName;
                        _g.Anzeigekanalposition = _f.DisplayIndex;
                    }

                    _g.Aktiv = true;

                    // Template limits become alarm limits only when their magnitude is below 299,
                    // otherwise NaN; a minimum of 5 gives 5, a minimum of -300 gives NaN. Compare
                    // methods not listed leave the limits unchanged.
                    switch (_f.CompareMethod)
                    {
                        case Class_Standort.TcbTemplate.CompareMethodType.GreaterOrEqualToMinLimitAsSuccess:
                            {
                                // For "at least minimum" the template minimum goes into the
                                // alarm's MaxGrenzwert and the alarm's minimum is set to NaN.
                                _g.alarmList[AlarmTyp.Alarm].MinGrenzwert = double.NaN;
                                if (Math.Abs(_f.MinTemperature) < 299d)
                                {
                                    _g.alarmList[AlarmTyp.Alarm].MaxGrenzwert = _f.MinTemperature;
                                }
                                else
                                {
                                    _g.alarmList[AlarmTyp.Alarm].MaxGrenzwert = double.NaN;
                                }

                                break;
                            }
                        case Class_Standort.TcbTemplate.CompareMethodType.LesserOrEqualToMaxLimitAsSuccess:
                            {
                                // For "at most maximum" the template maximum goes into the alarm's
                                // MinGrenzwert and the alarm's maximum is set to NaN.
                                _g.alarmList[AlarmTyp.Alarm].MaxGrenzwert = double.NaN;
                                if (Math.Abs(_f.MaxTemperature) < 299d)
                                {
                                    _g.alarmList[AlarmTyp.Alarm].MinGrenzwert = _f.MaxTemperature;
                                }
                                else
                                {
                                    _g.alarmList[AlarmTyp.Alarm].MinGrenzwert = double.NaN;
                                }
                                break;
                            }
                        case Class_Standort.TcbTemplate.CompareMethodType.InRangeMinMaxAsSuccess:
                            {
                                // For "within range" the template minimum and maximum go directly
                                // into the alarm's minimum and maximum.
                                if (Math.Abs(_f.MinTemperature) < 299d)
                                {
                                    _g.alarmList[AlarmTyp.Alarm].MinGrenzwert = _f.MinTemperature;
                                }
                                else
                                {
                                    _g.alarmList[AlarmTyp.Alarm].MinGrenzwert = double.NaN;
                                }

                                if (Math.Abs(_f.MaxTemperature) < 299d)
                                {
                                    _g.alarmList[AlarmTyp.Alarm].MaxGrenzwert = _f.MaxTemperature;
                                }
                                else
                                {
                                    _g.alarmList[AlarmTyp.Alarm].MaxGrenzwert = double.NaN;
                                }
                                break;
                            }
                    }

                    _g.Save();

                    if (_j)
                    {
                        Messkanäle.Add(_g);
                    }
                }
                else
                {
                    // An unused profile slot removes its existing channel, if any.
                    _g?.Delete();
                }
            }

            return true;
        }


        private struct Telegram
        {
            public TTX_DATA Datentyp;
            public bool CheckAlarm;
            public byte Signalstärke;
            public object Batt;
            public int Paketfolgenummer;

            public DateTime Zeitstempel;
            public double Messwert;
        };

        /// <summary>
        /// One buffer per module, shared by EData and both ECont overloads; a second telegram
        /// started before ECont() commits overwrites the first.
        /// </summary>
        Telegram telegram;

        /// <summary>
        /// TCB speichert die Verarbeitung von Telegram, Zeitstempel, und Werte weil die Parameter nur einmal von der meldung entfernt werden könnnen.
        /// </summary>
        /// <param name="Datentyp"></param>
        /// <param name="CheckAlarm"></param>
        /// <param name="Signalstärke"></param>
        /// <param name="Batt"></param>
        /// <param name="Paketfolgenummer"></param>
        /// <returns></returns>
        public bool EData(TTX_DATA Datentyp, bool CheckAlarm, byte Signalstärke, object Batt, int Paketfolgenummer)
        {
            // First step: keeps the telegram's header fields until ECont() turns them into a
            // measurement.
            telegram.Datentyp = Datentyp;
            telegram.CheckAlarm = CheckAlarm;
            telegram.Signalstärke = Signalstärke;
            telegram.Batt = Batt;
            telegram.Paketfolgenummer = Paketfolgenummer;
            return true;
        }

        public bool ECont(DateTime Zeitstempel, double Messwert)
        {
            // Second step: only stores time and value; nothing is recorded until ECont() without
            // arguments is called.
            telegram.Zeitstempel = Zeitstempel;
            telegram.Messwert = Messwert;
            return true;
        }

        public bool ECont()
        {
            // Commits the buffered telegram, so EData and ECont(Zeitstempel, Messwert) must have
            // run first or fields from an older telegram, or defaults, are used.
            return AddMesswert(telegram.Messwert, telegram.Zeitstempel, telegram.Datentyp, telegram.CheckAlarm, telegram.Signalstärke, telegram.Batt, telegram.Paketfolgenummer);
        }
    }
}
