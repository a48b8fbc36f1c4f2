/*
 * Manages module templates ("patterns") kept among the project's master-data modules and marked by
 * a Datenpunktkennung of "ModulPattern". ModulPatternList finds, adds, removes and lists those
 * entries through the project. ModulPattern wraps its own template module, built from parameters
 * or copied from an existing module. Nearly all of its properties read and write that template.
 * CopyTo pushes the template's settings onto a real module.
 */
using PdfSharp;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;

namespace Seldarel.AlnoNex {
    public class ModulPatternList {
        /// <summary>
        /// Project holding the master-data modules; every lookup and change here goes through it.
        /// </summary>
        readonly Class_Projekt Projekt;

        public ModulPatternList(Class_Projekt Projekt) {
            this.Projekt = Projekt;
        }

        #region public static
        /// <summary>
        /// Returns false for null, so a failed lookup result can be passed in directly.
        /// </summary>
        public static bool IsPattern(Class_Modul Modul) {
            if (Modul == null) {
                return false;
            }
            return Modul.Datenpunktkennung == ModulPattern.DATENPUNKTKENNUNG;
        }

        #endregion public static

        #region internal
        /// <summary>
        /// The &amp;&amp; short-circuits, so RemoveStammdatenModul runs only when the lookup yields
        /// a pattern-marked module; otherwise the result is false.
        /// </summary>
        internal bool Remove(string PatternName) {
            return IsPattern(Projekt.StammdatenModul(PatternName, ModulPattern.DATENPUNKTKENNUNG)) && Projekt.RemoveStammdatenModul(PatternName, ModulPattern.DATENPUNKTKENNUNG);
        }
        #endregion internal

        #region public
        /// <summary>
        /// Returns null when the name is not found or the entry is not pattern-marked; otherwise
        /// returns a new ModulPattern copied from the stored module.
        /// </summary>
        public ModulPattern Get(string PatternName) {
            Class_Modul modulNode = Projekt.StammdatenModul(PatternName, ModulPattern.DATENPUNKTKENNUNG);
            if (IsPattern(modulNode)) {
                return new ModulPattern(modulNode, false);
            }
            return null;
        }

        /// <summary>
        /// Scans every master-data module, not just patterns, and returns the Bezeichnung of the
        /// first one whose settings all equal the pattern's. Compared are type, hardware and
        /// application configuration, log configuration, send interval, both archive send times,
        /// and, for analog modules, the analog mode. Returns an empty string when nothing matches.
        /// </summary>
        public string Get(ModulPattern modulPattern) {
            foreach (Class_Modul modulNode in Projekt.Stammdatenmodule) {
                if ((modulNode.Modultyp == modulPattern.Modultyp) &&
                    (modulNode.Hardwarekonfiguration == modulPattern.Hardwarekonfiguration)) {
                    // The cast to Class_Analogmodul is reached only for analog modules, thanks to
                    // the short-circuit ||.
                    if ((modulNode.Modultyp != Class_Modul.MODULTYP.ANALOGMODUL)
                        || (((Class_Analogmodul)modulNode).Analogmodus == modulPattern.Analogmodus)) {
                        if ((modulNode.Anwendungskonfiguration == modulPattern.Anwendungskonfiguration) &&
                            (modulNode.Logkonfiguration == modulPattern.Logkonfiguration) &&
                            (modulNode.Modultyp == modulPattern.Modultyp) &&
                            (modulNode.Sendeintervall == modulPattern.Sendeintervall) &&
                            (modulNode.Archivsendezeit[0] == modulPattern.Archivsendezeit[0]) &&
                            (modulNode.Archivsendezeit[1] == modulPattern.Archivsendezeit[1])) {

                            // Channels are compared by index over the module's channel list; one
                            // mismatch in scale, alarms, unit, scaling or offset rejects this
                            // module, and the scan moves on.
                            bool allCorrect = true;

                            for (int i = 0; i < modulNode.Messkanäle.Count; i++) {
                                Class_Messkanal Messkanal1 = modulNode.Messkanäle[i];
                                Class_Messkanal Messkanal2 = modulPattern.Messkanäle[i];
                                if (!Messkanal1.graphScale.Equals(Messkanal2.graphScale)
                                    || !Messkanal1.alarmList.Equals(Messkanal2.alarmList)
                                     || (Messkanal1.Einheit != Messkanal2.Einheit)
                                     || (Messkanal1.Skalierung != Messkanal2.Skalierung)
                                     || (Messkanal1.Offset != Messkanal2.Offset)) {
                                    allCorrect = false;
                                    break;
                                }
                            }

                            if (allCorrect) {
                                return modulNode.Bezeichnung;
                            }
                        }
                    }
                }
            }
            return "";
        }

        public bool Add(ModulPattern modulPattern) {
            return Projekt.AddModulPattern(modulPattern.VorlageModul, true);
        }

        /// <summary>
        /// Derives the configuration code from the module, then filters as in the overload below.
        /// </summary>
        public string[] PatternNameList(Class_Modul Modul) => PatternNameList(Class_Modul.Konfigurationskennung(Modul));

        /// <summary>
        /// Collects the names of pattern-marked modules whose hardware configuration equals the
        /// given code; returns an empty array when none match.
        /// </summary>
        public string[] PatternNameList(ushort Modulkonfiguration) {
            List<string> nameList = new List<string>();

            foreach (Class_Modul modulNode in Projekt.Stammdatenmodule) {
                if (IsPattern(modulNode) &&
                    (modulNode.Hardwarekonfiguration == Modulkonfiguration)) {
                    nameList.Add(modulNode.Bezeichnung);
                }
            }
            return nameList.ToArray();
        }
        #endregion public
    }

    public class ModulPattern {
        /// <summary>
        /// Template module owned by this pattern; the properties below forward to it.
        /// </summary>
        readonly Class_Modul vorlageModul;
        public const string DATENPUNKTKENNUNG = "ModulPattern";

        /// <summary>
        /// NaN arguments mean "keep the module's own value" for limits and graph scale.
        /// Sendeintervall defaults to 18.
        /// </summary>
        public ModulPattern(Class_Standort Standort, Class_Modul.MODULTYP Modultyp, ushort Sendeintervall = 18, ushort Hardwarekonfiguration = 0, ushort Anwendungskonfiguration = 0, ushort Logkonfiguration = 0, string PatternName = "", double MinGrenzwert = double.NaN, double MaxGrenzwert = double.NaN, double BaseYLine = double.NaN, double MinYValue = double.NaN, double MaxYValue = double.NaN) {
            vorlageModul = Class_Modul.NewModul(Modultyp, null, "", true, null, null, true, null, null, 0, 0, 0, 0, 0, Sendeintervall);

            // For mixed-signal and TCheck modules, the configuration or location is assigned
            // before CreateChannels is called.
            if (Modultyp == Class_Modul.MODULTYP.MIXEDSIGNALMODUL) {
                vorlageModul.Hardwarekonfiguration = Hardwarekonfiguration;
                vorlageModul.Anwendungskonfiguration = Anwendungskonfiguration;
                vorlageModul.CreateChannels(null);
            } else if (Modultyp == Class_Modul.MODULTYP.TCHECKMODUL) {
                vorlageModul.Standort = Standort;
                vorlageModul.CreateChannels(null);
            } else {
                // 0 and 0xffff count as unset and are replaced by the type's configuration code;
                // any other value is used as given.
                if ((Hardwarekonfiguration == 0) || (Hardwarekonfiguration == 0xffff))
                    vorlageModul.Hardwarekonfiguration = Class_Modul.Konfigurationskennung(Modultyp);
                else
                    vorlageModul.Hardwarekonfiguration = Hardwarekonfiguration;
            }

            // The default name is the type text. For mixed-signal modules, the hardware argument
            // is appended as four hex digits, e.g. 0x12 gives " 0012".
            if (PatternName == "") {
                vorlageModul.Bezeichnung = vorlageModul.ModultypToString();
                if (vorlageModul.Modultyp == Class_Modul.MODULTYP.MIXEDSIGNALMODUL) {
                    vorlageModul.Bezeichnung += (" " + string.Format("{0:x4}", Hardwarekonfiguration));
                }
            } else {
                vorlageModul.Bezeichnung = PatternName;
            }

            // This marker is what makes IsPattern true for the template.
            vorlageModul.Datenpunktkennung = DATENPUNKTKENNUNG;

            // Limits are applied to every alarm of each real channel, and scale values to each
            // channel's graph scale.
            foreach (Class_RealerMesskanal MesskanalG in vorlageModul.GetRealeMesskanäle()) {
                foreach (Alarm alarm in MesskanalG.alarmList.Values) {
                    if (!double.IsNaN(MinGrenzwert)) { alarm.MinGrenzwert = MinGrenzwert; }
                    if (!double.IsNaN(MaxGrenzwert)) { alarm.MaxGrenzwert = MaxGrenzwert; }
                }
                if (!double.IsNaN(BaseYLine)) { MesskanalG.graphScale.BaseYLine = BaseYLine; }
                if (!double.IsNaN(MinYValue)) { MesskanalG.graphScale.MinYValue = MinYValue; }
                if (!double.IsNaN(MaxYValue)) { MesskanalG.graphScale.MaxYValue = MaxYValue; }
            }

            // Zero falls back to the hardware configuration, e.g. hardware 0x0203 gives
            // application configuration 0x0203.
            vorlageModul.Anwendungskonfiguration = Anwendungskonfiguration;
            if (Anwendungskonfiguration == 0) {
                vorlageModul.Anwendungskonfiguration = (ushort)(vorlageModul.Hardwarekonfiguration);
            }

            // Assigned last, so these values win over anything set during module creation.
            vorlageModul.Sendeintervall = Sendeintervall;
            vorlageModul.Logkonfiguration = Logkonfiguration;
        }

        /// <summary>
        /// Configuration values go straight to NewModul; the analog mode takes effect only for
        /// analog modules, as the Analogmodus setter ignores other types.
        /// </summary>
        public ModulPattern(string PatternName, Class_Modul.MODULTYP Modultyp, ushort Hardwarekonfiguration, ushort Anwendungskonfiguration, ushort Logkonfiguration, Class_Analogmodul.ANALOGMODI Analogmodus, ushort Sendeintervall) {
            vorlageModul = Class_Modul.NewModul(Modultyp, null, PatternName, true, null, null, true, null, null, Hardwarekonfiguration, Anwendungskonfiguration, Logkonfiguration, 0, 0, Sendeintervall);
            this.Analogmodus = Analogmodus;
            vorlageModul.Sendeintervall = Sendeintervall;
        }

        /// <summary>
        /// Creates a new module of the same type and name, copies the relevant settings into it,
        /// then sets the pattern marker.
        /// </summary>
        public ModulPattern(Class_Modul VorlageModul, bool DBact = false) {
            vorlageModul = Class_Modul.NewModul(VorlageModul.Modultyp, null, VorlageModul.Bezeichnung, DBact);
            VorlageModul.CopyRelevantsTo(vorlageModul, true);
            vorlageModul.Datenpunktkennung = DATENPUNKTKENNUNG;
        }

        /// <summary>
        /// Copies through the constructor above, so the clone owns a separate template module.
        /// </summary>
        public ModulPattern Clone() {
            return new ModulPattern(vorlageModul, false);
        }

        /// <summary>
        /// The top 3 bits of Logkonfiguration. Setting keeps the low 13 bits, e.g. 0x6005 with
        /// value 5 gives 0x0005 + 0xA000 = 0xA005. Bits of value above 7 are lost by the ushort
        /// cast.
        /// </summary>
        public byte Archivierungsintervallcode {
            get { return (byte)(Logkonfiguration >> 13); }
            set { vorlageModul.Logkonfiguration = (ushort)((Logkonfiguration & 0x1fff) + (value << 13)); }
        }

        /// <summary>
        /// Bit 14 (0x4000) of Anwendungskonfiguration; 0xbfff clears it. For example, 0x0203 set to
        /// true becomes 0x4203.
        /// </summary>
        public bool ArchivSendenAktiv {
            get { return ((Anwendungskonfiguration >> 14) & 0x01) != 0; }
            set { vorlageModul.Anwendungskonfiguration = (value ? (ushort)(Anwendungskonfiguration | 0x4000) : (ushort)(Anwendungskonfiguration & 0xbfff)); }
        }

        public Class_Messkanal GetMesskanal(string Bezeichnung) {
            return vorlageModul.GetMesskanal(Bezeichnung);
        }

        /// <summary>
        /// Writes the template's relevant settings onto the given module.
        /// </summary>
        internal void CopyTo(Class_Modul modulNode) {
            vorlageModul.CopyRelevantsTo(modulNode, true);
        }

        /// <summary>
        /// Only for mixed-signal templates: stores the new application configuration and rebuilds
        /// the channels from scratch. Returns false, with nothing changed, for other types.
        /// </summary>
        internal bool CreateMixedSignalModulMesskanalPattern(ushort Anwendungskonfiguration) {
            if (Modultyp != Class_Modul.MODULTYP.MIXEDSIGNALMODUL)
                return false;

            vorlageModul.Anwendungskonfiguration = Anwendungskonfiguration;
            vorlageModul.Messkanäle.Clear();
            vorlageModul.CreateChannels(null);

            return true;
        }
        #region public properties
        public Class_Modul VorlageModul { get { return vorlageModul; } }
        public Class_Modul.MODULTYP Modultyp { get { return vorlageModul.Modultyp; } }
        public string Bezeichnung {
            get { return vorlageModul.Bezeichnung; }
            set { vorlageModul.Bezeichnung = value; }
        }
        public ushort Hardwarekonfiguration { get { return vorlageModul.Hardwarekonfiguration; } }
        public ushort Anwendungskonfiguration {
            get { return vorlageModul.Anwendungskonfiguration; }
            set { vorlageModul.Anwendungskonfiguration = value; }
        }
        public ushort Logkonfiguration {
            get { return vorlageModul.Logkonfiguration; }
            set { vorlageModul.Logkonfiguration = value; }
        }
        public ushort Sendeintervall {
            get { return vorlageModul.Sendeintervall; }
            set { vorlageModul.Sendeintervall = value; }
        }
        public ushort[] Archivsendezeit => vorlageModul.Archivsendezeit;
        public List<Class_Messkanal> Messkanäle => vorlageModul.Messkanäle;
        public TimeSpan[] ArchivSendTimeSpan => vorlageModul.ArchivSendTimeSpan;
        public uint Seriennummer {
            get { return vorlageModul.Seriennummer; }
            set { vorlageModul.Seriennummer = value; }
        }
        public Class_Standort Standort {
            get { return vorlageModul.Standort; }
            set { vorlageModul.Standort = value; }
        }
        /// <summary>
        /// Non-analog templates report SPANNUNG_0_10_V, and setting the mode on them does nothing.
        /// </summary>
        public Class_Analogmodul.ANALOGMODI Analogmodus {
            get {
                if (vorlageModul.Modultyp == Class_Modul.MODULTYP.ANALOGMODUL) {
                    return ((Class_Analogmodul)vorlageModul).Analogmodus;
                }
                return Class_Analogmodul.ANALOGMODI.SPANNUNG_0_10_V;
            }
            set {
                if (vorlageModul.Modultyp != Class_Modul.MODULTYP.ANALOGMODUL) {
                    return;
                }
                ((Class_Analogmodul)vorlageModul).Analogmodus = value;
            }
        }
        #endregion public properties
        /// <summary>
        /// Delegates saving to the template module.
        /// </summary>
        internal void SaveAll() {
            vorlageModul.SaveAll();
        }
    }
}
